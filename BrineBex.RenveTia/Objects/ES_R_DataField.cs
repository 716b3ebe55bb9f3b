/*
 * Describes one field of a dataset by three settable values: a name, a data field string and a
 * .NET Type.
 */
using System;

namespace BrineBex.RenveTia.Objects
{
    public class ES_R_DataField
    {
        private string name;
        private string data_field;
        private Type type;

        public string Name { get { return name; } set { name = value; } }
        public string DataField { get { return data_field; } set { data_field = value; } }
        public Type Type { get { return type; } set { type = value; } }

    }
}
