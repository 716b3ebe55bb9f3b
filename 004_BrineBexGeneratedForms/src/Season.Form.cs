using System;
using System.Drawing;
using System.Windows.Forms;

using BrineBex.RenveTia.Objects;
using BrineBex.ModelEngine.FolderTools;

namespace BrineBex.GeneratedForms
{
	/// <summary>
	/// Panel for one Season record; Save returns values in field order without the ID column.
	/// </summary>
	public class Season : UserControl
	{

		private Label lbl_Year;
		private NumericUpDown nud_Year;
		private Label lbl_PeriodID;
		private ComboBox cb_PeriodID;
		private TableLayoutPanel _tableLayoutPanel;
		public Season() 
		{
			InitializeComponent();
			AddDefaultValues_PeriodID();
		}

		public Season(object[] data) : this()
		{
			// data[0] is the record ID and is skipped; index 1 is Year, index 2 the Period ID.
			nud_Year.Value = System.Convert.ToDecimal(data[1]);
			// Matches by string because the dropdown values are Guid strings built in
			// AddDefaultValues_PeriodID.
			cb_PeriodID.SelectedValue = data[2].ToString(); 
		}

		private void AddDefaultValues_PeriodID() 
		{
			object[] code;
			object[] datasource;
			DisplayValueObject[] valueObjects;
			
			// code[0] is used as the display column and code[1] is appended after the table name
			// in the read.
			code = FolderEngine.DecryptDisplayCode("Name", "Period");
			datasource = GlobalObjectsSQL.ExecuteSingleTableRead(new string[]{code[0].ToString(), "Period.ID"}, "Period " + code[1].ToString(), "");
			
			cb_PeriodID.Items.Clear();
			valueObjects = new DisplayValueObject[datasource.Length];	
			for(int i = 0; i < datasource.Length; i++)
			{
				object[] row = (object[])datasource[i];
				// Each row holds the display text at index 0 and a Guid ID at index 1; the cast
				// throws if the ID is not a Guid.
				valueObjects[i] = new DisplayValueObject(row[0].ToString(), ((Guid)row[1]).ToString());
			}
			
			cb_PeriodID.DataSource = valueObjects;
			cb_PeriodID.DisplayMember = "Display";
			cb_PeriodID.ValueMember = "Value";
		}
		
		private void InitializeComponent()
		{
			this.lbl_Year = new Label();
			this.nud_Year = new NumericUpDown();
			this.lbl_PeriodID = new Label();
			this.cb_PeriodID = new ComboBox();
			this._tableLayoutPanel = new TableLayoutPanel();
			this._tableLayoutPanel.SuspendLayout();
			this.SuspendLayout();
			
			this._tableLayoutPanel.ColumnCount = 2;
			this._tableLayoutPanel.ColumnStyles.Add(new ColumnStyle());
			this._tableLayoutPanel.ColumnStyles.Add(new ColumnStyle());
			this._tableLayoutPanel.Controls.Add(this.lbl_Year, 0, 0);
			this._tableLayoutPanel.Controls.Add(this.nud_Year, 1, 0);
			this._tableLayoutPanel.Controls.Add(this.lbl_PeriodID, 0, 1);
			this._tableLayoutPanel.Controls.Add(this.cb_PeriodID, 1, 1);
			this._tableLayoutPanel.RowCount = 3;
			this._tableLayoutPanel.RowStyles.Add(new RowStyle());
			this._tableLayoutPanel.RowStyles.Add(new RowStyle());
			this._tableLayoutPanel.RowStyles.Add(new RowStyle());
			this._tableLayoutPanel.Dock = DockStyle.Fill;
			this._tableLayoutPanel.Name = "_tableLayoutPanel";
			this._tableLayoutPanel.AutoSize = true;
			this._tableLayoutPanel.TabIndex = 0;
			
			// 
			// lbl_Year
			// 
			this.lbl_Year.Name = "lbl_Year";
			this.lbl_Year.Text = "Year";
			this.lbl_Year.AutoSize = true;
			this.lbl_Year.TabIndex = 0;
			// 
			// nud_Year
			// 
			this.nud_Year.Name = "nud_Year";
			this.nud_Year.Size = new Size(250, 20);
			this.nud_Year.DecimalPlaces = 0;
			this.nud_Year.Maximum = decimal.MaxValue;
			this.nud_Year.TabIndex = 1;
			// 
			// lbl_PeriodID
			// 
			this.lbl_PeriodID.Name = "lbl_PeriodID";
			this.lbl_PeriodID.Text = "PeriodID";
			this.lbl_PeriodID.AutoSize = true;
			this.lbl_PeriodID.TabIndex = 2;
			// 
			// cb_PeriodID
			// 
			this.cb_PeriodID.Name = "cb_PeriodID";
			this.cb_PeriodID.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cb_PeriodID.Size = new Size(250, 23);
			this.cb_PeriodID.TabIndex = 3;
			
			
			// 
			// Season
			// 
			this.Controls.Add(this._tableLayoutPanel);
			this.Name = "Season";
			this._tableLayoutPanel.ResumeLayout(false);
			this._tableLayoutPanel.PerformLayout();
			
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		/// <summary>
		/// Returns Year then Period ID, with no record ID.
		/// </summary>
		public virtual object[] Save()
		{
			var values = new object[2];
			values[0] = nud_Year.Value;
			values[1] = cb_PeriodID.SelectedValue;
			
			return values;
		}
	}
}
