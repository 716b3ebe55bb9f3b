/*
 * Holds a dataset definition: its name, data source name and command text, lists of fields and
 * query parameters, and a DataTable slot for results.
 */
using System.Collections.Generic;
using System.Data;

namespace BrineBex.RenveTia.Objects
{
    public class ES_R_DataSet
    {
        private string name;
        private string data_source_name;
        private string command_text;
        private List<ES_R_DataField> fields = new List<ES_R_DataField>();
        private List<ES_R_QueryParameter> parameters = new List<ES_R_QueryParameter>();
        private DataTable table;

        public string Name { get { return name; } set { name = value; } }
        public string DataSourceName { get { return data_source_name; } set { data_source_name = value;} }
        public string CommandText { get { return command_text; } set { command_text = value; } }
        public DataTable Table { get { return table; } set { table = value; } }

        /// <summary>
        /// Fields and Parameters are get-only but return the live lists, so callers add or remove
        /// entries directly, and the lists are never null.
        /// </summary>
        public List<ES_R_DataField> Fields
        {
            get { return fields; }
        }
        public List<ES_R_QueryParameter> Parameters
        {
            get { return parameters; }
        }

        public ES_R_DataSet()
        { }
    }
}
