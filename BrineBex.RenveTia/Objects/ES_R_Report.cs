using System;
using System.Collections.Generic;
using System.Data;
using System.Text.RegularExpressions;

namespace BrineBex.RenveTia.Objects
{
    /// <summary>
    /// One report of the model: its .rdlc file, the data sets to fill for it, and what the file
    /// defines. The lists exist from construction; DataSetsToRun is replaced by the report engine.
    /// </summary>
    public class ES_R_Report
    {
        private string name;
        private string path;
        private List<string> data_sets_to_run = new List<string>();
        private List<ES_R_DataSource> data_sources = new List<ES_R_DataSource>();
        private List<ES_R_DataSet> data_sets = new List<ES_R_DataSet>();
        private List<ES_R_ReportParameter> report_parameters = new List<ES_R_ReportParameter>();

        public string Name { get { return name; } set { name = value; } }
        public string Path { get { return path; } set { path = value; } }
        public List<string> DataSetsToRun { get { return data_sets_to_run; } set { data_sets_to_run = value; } }
        public List<ES_R_DataSource> DataSources { get { return data_sources; } }
        public List<ES_R_DataSet> DataSets { get { return data_sets; } }
        public List<ES_R_ReportParameter> ReportParameters { get { return report_parameters; } }

        /// <summary>
        /// Runs the named data set's CommandText (name ignores case) with its query parameters and
        /// returns the rows as a DataTable whose columns are the data set's Fields in order. The
        /// table is also stored in the data set's Table. A query parameter whose value is
        /// "=Parameters!X.Value" (or ".Label") gets that report parameter's Value (or Label); any
        /// other value is passed as its text without a leading "=". Null goes as DBNull.
        /// </summary>
        public DataTable GetTableForDataSet(string name)
        {
            ES_R_DataSet dataset = data_sets.Find(d => d.Name != null && d.Name.ToUpper().Equals(name.ToUpper()));
            if (dataset == null)
                throw new Exception("Data set '" + name + "' is not defined in report '" + this.name + "'.");

            Dictionary<string, object> parameters = new Dictionary<string, object>();
            foreach (ES_R_QueryParameter qp in dataset.Parameters)
            {
                string expression = (qp.Value ?? "").Trim();
                object value = expression.StartsWith("=") ? expression.Substring(1) : expression;
                Match match = Regex.Match(expression, @"^=\s*Parameters!(\w+)\.(Value|Label)$", RegexOptions.IgnoreCase);
                if (match.Success)
                {
                    ES_R_ReportParameter rp = report_parameters.Find(p => p.Name.ToUpper().Equals(match.Groups[1].Value.ToUpper()));
                    if (rp == null)
                        throw new Exception("Query parameter '" + qp.Name + "' refers to undefined report parameter '" + match.Groups[1].Value + "'.");
                    value = match.Groups[2].Value.ToUpper() == "LABEL" ? rp.Label : rp.Value;
                }
                parameters[qp.Name.StartsWith("@") ? qp.Name : "@" + qp.Name] = value ?? DBNull.Value;
            }

            object[] rows = GlobalObjectsSQL.ExecuteReaderQueryCommand(dataset.CommandText, parameters);

            // A column takes the type of its first non-null value, else the field's type.
            DataTable table = new DataTable(dataset.Name);
            for (int c = 0; c < dataset.Fields.Count; c++)
            {
                Type type = dataset.Fields[c].Type ?? typeof(string);
                foreach (object[] row in rows)
                    if (c < row.Length && row[c] != null && row[c] != DBNull.Value) { type = row[c].GetType(); break; }
                table.Columns.Add(dataset.Fields[c].Name, type);
            }
            foreach (object[] row in rows)
            {
                DataRow dataRow = table.NewRow();
                for (int c = 0; c < table.Columns.Count && c < row.Length; c++)
                    dataRow[c] = row[c] ?? DBNull.Value;
                table.Rows.Add(dataRow);
            }

            dataset.Table = table;
            return table;
        }
    }

    /// <summary>
    /// The reports of a model, in the order the model file lists them.
    /// </summary>
    public class ES_R_ReportCollection : List<ES_R_Report>
    {
    }
}
