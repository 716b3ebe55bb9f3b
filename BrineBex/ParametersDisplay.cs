using System;
using System.Drawing;
using System.Windows.Forms;
using BrineBex.RenveTia.Objects;
using Microsoft.Reporting.WinForms;

namespace BrineBex
{
    /// <summary>
    /// Asks for a report's parameters before the report runs: a ComboBox of the data set's rows for
    /// a parameter whose values come from a data set, a TextBox otherwise. OK writes Value and Label
    /// into the dialog's own parameters, which Parameters returns in report order.
    /// </summary>
    public class ParametersDisplay : Form
    {
        private ES_R_Report report;
        private ES_R_ReportParameter[] parameters;
        private ReportParameterInfoCollection parameterInfo;

        private TableLayoutPanel tlp_Parameters;
        private FlowLayoutPanel flp_Buttons;
        private Button b_OK;
        private Button b_Cancel;
        private Label[] prompts;
        private Control[] inputs;

        public ParametersDisplay(ES_R_Report report)
        {
            this.report = report;
            int count = report.ReportParameters.Count;

            this.Text = "Parameters - " + report.Name;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ClientSize = new Size(420, Math.Min(60 + 30 * count, 500));

            this.tlp_Parameters = new TableLayoutPanel();
            this.tlp_Parameters.Name = "tlp_Parameters";
            this.tlp_Parameters.Dock = DockStyle.Fill;
            this.tlp_Parameters.AutoScroll = true;
            this.tlp_Parameters.ColumnCount = 2;
            this.tlp_Parameters.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            this.tlp_Parameters.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));

            this.b_OK = new Button();
            this.b_OK.Name = "b_OK";
            this.b_OK.Text = "OK";
            this.b_OK.Click += new EventHandler(this.b_OK_Click);
            this.b_Cancel = new Button();
            this.b_Cancel.Name = "b_Cancel";
            this.b_Cancel.Text = "Cancel";
            this.b_Cancel.DialogResult = DialogResult.Cancel;

            this.flp_Buttons = new FlowLayoutPanel();
            this.flp_Buttons.Dock = DockStyle.Bottom;
            this.flp_Buttons.FlowDirection = FlowDirection.RightToLeft;
            this.flp_Buttons.Height = 35;
            this.flp_Buttons.Controls.Add(this.b_Cancel);
            this.flp_Buttons.Controls.Add(this.b_OK);

            this.Controls.Add(this.tlp_Parameters);
            this.Controls.Add(this.flp_Buttons);
            this.AcceptButton = this.b_OK;
            this.CancelButton = this.b_Cancel;

            // Inputs join the form before a ComboBox gets its DataSource, so it has a binding
            // context and its rows are there before the form is shown.
            this.prompts = new Label[count];
            this.inputs = new Control[count];
            this.parameters = new ES_R_ReportParameter[count];
            for (int i = 0; i < count; i++)
            {
                ES_R_ReportParameter parameter = report.ReportParameters[i];
                parameters[i] = new ES_R_ReportParameter();
                parameters[i].Name = parameter.Name;
                prompts[i] = new Label();
                prompts[i].Name = "lbl_" + parameter.Name;
                prompts[i].Text = string.IsNullOrEmpty(parameter.Prompt) ? parameter.Name : parameter.Prompt;
                prompts[i].AutoSize = true;
                prompts[i].Anchor = AnchorStyles.Left;

                if (!string.IsNullOrEmpty(parameter.Dataset_Name))
                {
                    ComboBox combo = new ComboBox();
                    combo.Name = "cb_" + parameter.Name;
                    combo.DropDownStyle = ComboBoxStyle.DropDownList;
                    inputs[i] = combo;
                }
                else
                {
                    inputs[i] = new TextBox();
                    inputs[i].Name = "tb_" + parameter.Name;
                }
                inputs[i].Dock = DockStyle.Fill;
                this.tlp_Parameters.RowStyles.Add(new RowStyle(SizeType.AutoSize));
                this.tlp_Parameters.Controls.Add(prompts[i], 0, i);
                this.tlp_Parameters.Controls.Add(inputs[i], 1, i);

                if (inputs[i] is ComboBox)
                {
                    ComboBox combo = (ComboBox)inputs[i];
                    combo.DisplayMember = parameter.Dataset_LabelField;
                    combo.ValueMember = parameter.Dataset_ValueField;
                    combo.DataSource = report.GetTableForDataSet(parameter.Dataset_Name);
                }
            }
            // An empty last row takes the spare height, so the inputs stay together at the top.
            this.tlp_Parameters.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tlp_Parameters.RowCount = count + 1;
        }

        /// <summary>
        /// The viewer's view of the report's parameters. Where it has a prompt for a parameter,
        /// that prompt is shown, and its AllowBlank and Nullable decide whether a value is required.
        /// </summary>
        public ReportParameterInfoCollection ParameterInfo
        {
            get { return parameterInfo; }
            set
            {
                parameterInfo = value;
                for (int i = 0; i < prompts.Length; i++)
                {
                    ReportParameterInfo info = GetInfo(report.ReportParameters[i]);
                    if (info != null && !string.IsNullOrEmpty(info.Prompt)) prompts[i].Text = info.Prompt;
                }
            }
        }

        /// <summary>
        /// One parameter per report parameter, by name and in report order; after OK, Value and Label
        /// hold the inputs.
        /// </summary>
        public ES_R_ReportParameter[] Parameters
        {
            get { return parameters; }
        }

        private ReportParameterInfo GetInfo(ES_R_ReportParameter parameter)
        {
            return parameterInfo == null ? null : parameterInfo[parameter.Name];
        }

        /// <summary>
        /// Checks every input first and writes nothing unless all pass. A blank input is refused
        /// unless the parameter allows blank ("" is kept) or is nullable (null is kept); an Int32
        /// parameter must be a whole number.
        /// </summary>
        private void b_OK_Click(object sender, EventArgs e)
        {
            int count = report.ReportParameters.Count;
            object[] values = new object[count];
            object[] labels = new object[count];
            for (int i = 0; i < count; i++)
            {
                ES_R_ReportParameter parameter = report.ReportParameters[i];
                ReportParameterInfo info = GetInfo(parameter);
                bool allowBlank = info == null ? parameter.AllowBlank : info.AllowBlank;
                bool nullable = info == null ? parameter.Nullable : info.Nullable;
                string text;

                if (inputs[i] is ComboBox)
                {
                    ComboBox combo = (ComboBox)inputs[i];
                    values[i] = combo.SelectedIndex < 0 ? null : combo.SelectedValue;
                    text = combo.SelectedIndex < 0 ? "" : combo.GetItemText(combo.SelectedItem);
                }
                else
                {
                    text = inputs[i].Text;
                    values[i] = text;
                    int number;
                    if (text.Length > 0 && parameter.Type == typeof(int))
                    {
                        if (!int.TryParse(text.Trim(), out number))
                        {
                            Refuse(i, "'" + prompts[i].Text + "' must be a whole number.");
                            return;
                        }
                        values[i] = number;
                    }
                }

                if (values[i] == null || text.Length == 0)
                {
                    if (nullable) values[i] = null;
                    else if (allowBlank && !(inputs[i] is ComboBox)) values[i] = "";
                    else
                    {
                        Refuse(i, "Please enter a value for '" + prompts[i].Text + "'.");
                        return;
                    }
                }
                labels[i] = values[i] == null ? null : text;
            }

            for (int i = 0; i < count; i++)
            {
                parameters[i].Value = values[i];
                parameters[i].Label = labels[i];
            }
            this.DialogResult = DialogResult.OK;
        }

        private void Refuse(int index, string message)
        {
            MessageBox.Show(this, message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            inputs[index].Focus();
        }
    }
}
