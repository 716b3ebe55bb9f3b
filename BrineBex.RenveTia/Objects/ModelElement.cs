/*
 * Numbers the kinds of model element, with None as 0 and each later kind one higher.
 */
using System;
using BrineBex.RenveTia.Objects;

namespace BrineBex.RenveTia.Objects
{
    public enum ModelElement
    {
        None = 0,
        Model = 1,
        Database = 2,
        Table = 3,
        Column = 4,
        DataRow = 5,
        Value = 6,
        Structure = 7,
        Folder = 8,
        SubFolder = 9,
        Enum = 10
    }
}
