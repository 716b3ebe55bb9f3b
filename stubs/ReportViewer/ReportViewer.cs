// Stand-in for Microsoft.Reporting.WinForms (ReportViewer), which no package registry serves.
// It carries only the members BrineBex uses. It is not a renderer: it reads the report parameters
// from the .rdlc file, and RefreshReport lists the parameter values and each data source's rows.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Xml;

namespace Microsoft.Reporting.WinForms
{
    public enum ProcessingMode { Local }

    public class LocalProcessingException : Exception
    {
        public LocalProcessingException(string message, Exception inner) : base(message, inner) { }
    }

    public class ReportDataSource
    {
        public ReportDataSource(string name) { Name = name; }
        public string Name { get; set; }
        /// <summary>
        /// Normally a DataTable; anything a DataGridView can bind to is shown.
        /// </summary>
        public object Value { get; set; }
    }

    public class ReportParameter
    {
        public ReportParameter(string name, string value)
        {
            Name = name;
            Value = value;
        }
        public string Name { get; set; }
        public string Value { get; set; }
    }

    public class ReportParameterInfo
    {
        public string Name { get; internal set; }
        public string Prompt { get; internal set; }
        public bool Nullable { get; internal set; }
        public bool AllowBlank { get; internal set; }
    }

    public sealed class ReportParameterInfoCollection : ReadOnlyCollection<ReportParameterInfo>
    {
        internal ReportParameterInfoCollection(IList<ReportParameterInfo> list) : base(list) { }

        /// <summary>
        /// Looks a parameter up by name, ignoring case; null when there is none.
        /// </summary>
        public ReportParameterInfo this[string name]
        {
            get
            {
                foreach (ReportParameterInfo info in this)
                    if (string.Equals(info.Name, name, StringComparison.OrdinalIgnoreCase)) return info;
                return null;
            }
        }
    }

    public class LocalReport
    {
        private readonly List<ReportDataSource> dataSources = new List<ReportDataSource>();
        private readonly Dictionary<string, string> values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public string ReportPath { get; set; }
        public bool EnableHyperlinks { get; set; }
        public List<ReportDataSource> DataSources { get { return dataSources; } }

        /// <summary>
        /// The value last set for each parameter, by name.
        /// </summary>
        internal Dictionary<string, string> Values { get { return values; } }

        /// <summary>
        /// Reads the ReportParameter elements of the file at ReportPath. Elements are matched by
        /// local name, so any RDL namespace is accepted. A missing or unreadable file throws
        /// LocalProcessingException.
        /// </summary>
        public ReportParameterInfoCollection GetParameters()
        {
            List<ReportParameterInfo> list = new List<ReportParameterInfo>();
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            try { doc.Load(ReportPath); }
            catch (Exception ex)
            {
                throw new LocalProcessingException("An error occurred during local report processing.", ex);
            }
            foreach (XmlNode group in doc.DocumentElement.ChildNodes)
            {
                if (group.LocalName != "ReportParameters") continue;
                foreach (XmlNode node in group.ChildNodes)
                {
                    if (node.LocalName != "ReportParameter") continue;
                    ReportParameterInfo info = new ReportParameterInfo();
                    info.Name = node.Attributes["Name"] == null ? "" : node.Attributes["Name"].Value;
                    foreach (XmlNode sub in node.ChildNodes)
                    {
                        string text = sub.InnerText.Trim();
                        if (sub.LocalName == "Prompt") info.Prompt = text;
                        else if (sub.LocalName == "Nullable") info.Nullable = text.ToLower() == "true";
                        else if (sub.LocalName == "AllowBlank") info.AllowBlank = text.ToLower() == "true";
                    }
                    list.Add(info);
                }
            }
            return new ReportParameterInfoCollection(list);
        }

        /// <summary>
        /// Stores the values; a name the report does not define throws LocalProcessingException.
        /// </summary>
        public void SetParameters(params ReportParameter[] parameters)
        {
            ReportParameterInfoCollection infos = GetParameters();
            foreach (ReportParameter parameter in parameters)
            {
                if (infos[parameter.Name] == null)
                    throw new LocalProcessingException("An attempt was made to set a report parameter '"
                        + parameter.Name + "' that is not defined in this report.", null);
                values[parameter.Name] = parameter.Value;
            }
        }
    }

    public class ReportViewer : UserControl
    {
        private LocalReport localReport = new LocalReport();
        private readonly Panel page = new Panel();

        public ReportViewer()
        {
            page.Dock = DockStyle.Fill;
            page.AutoScroll = true;
            page.BackColor = Color.White;
            Controls.Add(page);
        }

        public ProcessingMode ProcessingMode { get; set; }
        public LocalReport LocalReport { get { return localReport; } }

        /// <summary>
        /// Drops the report, its data sources and parameter values, and clears the display.
        /// </summary>
        public void Reset()
        {
            localReport = new LocalReport();
            ProcessingMode = ProcessingMode.Local;
            page.Controls.Clear();
        }

        /// <summary>
        /// Shows a label with the report file and its parameter values, then for each data source
        /// a label and a read-only grid of its rows, top to bottom.
        /// </summary>
        public void RefreshReport()
        {
            page.Controls.Clear();
            if (string.IsNullOrEmpty(localReport.ReportPath)) return;

            StringBuilder text = new StringBuilder("Report: " + System.IO.Path.GetFileName(localReport.ReportPath));
            try
            {
                foreach (ReportParameterInfo info in localReport.GetParameters())
                {
                    string value;
                    localReport.Values.TryGetValue(info.Name, out value);
                    text.Append(Environment.NewLine + info.Name + " = " + (value ?? "(null)"));
                }
            }
            catch (LocalProcessingException ex)
            {
                text.Append(Environment.NewLine + ex.Message + " " + ex.InnerException.Message);
            }
            AddToPage(new Label { Name = "lbl_Parameters", Text = text.ToString(), AutoSize = true });

            foreach (ReportDataSource source in localReport.DataSources)
            {
                DataGridView grid = new DataGridView();
                grid.Name = "dgv_" + source.Name;
                grid.ReadOnly = true;
                grid.AllowUserToAddRows = false;
                grid.AllowUserToDeleteRows = false;
                grid.Height = 200;
                grid.DataSource = source.Value;
                int rows = source.Value is System.Data.DataTable ? ((System.Data.DataTable)source.Value).Rows.Count : grid.Rows.Count;
                AddToPage(new Label { Name = "lbl_" + source.Name, Text = source.Name + " (" + rows + " rows)", AutoSize = true, Padding = new Padding(0, 8, 0, 2) });
                AddToPage(grid);
            }
        }

        private void AddToPage(Control control)
        {
            control.Dock = DockStyle.Top;
            page.Controls.Add(control);
            // The control docked last lies lowest, so each new one goes to the front.
            control.BringToFront();
        }
    }
}
