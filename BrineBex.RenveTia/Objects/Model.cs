/*
 * Declares column data types and parameter kinds, each with alias names sharing values.
 */
using System.Windows.Forms;
using BrineBex.RenveTia.Objects;

namespace BrineBex.RenveTia.Objects
{
    public enum ColumnType
    {
        GUID = 0,
        Varchar = 1,
        Int = 2,
        Float = 3,
        Bit = 4,
        Datetime = 5,
        /// <summary>
        /// Upper-case names share the codes above, so VARCHAR equals Varchar (1).
        /// </summary>
        VARCHAR = Varchar, INT = Int, FLOAT = Float, BIT = Bit, DATETIME = Datetime
    }

    public enum ES_R_ParameterTypes
    {
        DataSetReference = 0,
        /// <summary>
        /// ParameterList is an alias; both names are 0.
        /// </summary>
        ParameterList = DataSetReference,
        ParameterValues = 1
    }
}
