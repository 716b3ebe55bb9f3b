using System;
using System.Drawing;
using System.Windows.Forms;

using BrineBex.RenveTia.Objects;
using BrineBex.ModelEngine.FolderTools;

namespace BrineBex.GeneratedForms
{
	public class League : UserControl
	{

		private Label lbl_Name;
		private TextBox tb_Name;
		private Label lbl_SeasonID;
		private ComboBox cb_SeasonID;
		private TableLayoutPanel _tableLayoutPanel;
		public League() 
		{
			InitializeComponent();
			AddDefaultValues_SeasonID();
		}

		public League(string key) : this()
		{
			// Single quotes are doubled so the key stays inside the quoted literal; a null key
			// becomes an empty string.
			object[] tableValues = GlobalObjectsSQL.ExecuteSingleTableRead(null, "League", "ID = '" + (key ?? string.Empty).Replace("'", "''") + "'");
			tb_Name.Text = (string)tableValues[1];
			// Index 0 is the ID; the Season ID is compared as a string to match the Guid-string
			// values.
			cb_SeasonID.SelectedValue = tableValues[2].ToString(); 
		}

		private void AddDefaultValues_SeasonID() 
		{
			object[] code;
			object[] datasource;
			DisplayValueObject[] valueObjects;
			
			// The display expression combines Year with the linked Period name, so each Season
			// reads as year plus period.
			code = FolderEngine.DecryptDisplayCode("Eval('Year' - 'PeriodID.Prompt(Period.ID,Period.Name)')", "Season");
			datasource = GlobalObjectsSQL.ExecuteSingleTableRead(new string[]{code[0].ToString(), "Season.ID"}, "Season " + code[1].ToString(), "");
			
			cb_SeasonID.Items.Clear();
			valueObjects = new DisplayValueObject[datasource.Length];	
			for(int i = 0; i < datasource.Length; i++)
			{
				object[] row = (object[])datasource[i];
				// Row index 0 is the display text and index 1 the Guid ID.
				valueObjects[i] = new DisplayValueObject(row[0].ToString(), ((Guid)row[1]).ToString());
			}
			
			cb_SeasonID.DataSource = valueObjects;
			cb_SeasonID.DisplayMember = "Display";
			cb_SeasonID.ValueMember = "Value";
		}
		
		private void InitializeComponent()
		{
			this.lbl_Name = new Label();
			this.tb_Name = new TextBox();
			this.lbl_SeasonID = new Label();
			this.cb_SeasonID = new ComboBox();
			this._tableLayoutPanel = new TableLayoutPanel();
			this._tableLayoutPanel.SuspendLayout();
			this.SuspendLayout();
			
			this._tableLayoutPanel.ColumnCount = 2;
			this._tableLayoutPanel.ColumnStyles.Add(new ColumnStyle());
			this._tableLayoutPanel.ColumnStyles.Add(new ColumnStyle());
			this._tableLayoutPanel.Controls.Add(this.lbl_Name, 0, 0);
			this._tableLayoutPanel.Controls.Add(this.tb_Name, 1, 0);
			this._tableLayoutPanel.Controls.Add(this.lbl_SeasonID, 0, 1);
			this._tableLayoutPanel.Controls.Add(this.cb_SeasonID, 1, 1);
			this._tableLayoutPanel.RowCount = 3;
			this._tableLayoutPanel.RowStyles.Add(new RowStyle());
			this._tableLayoutPanel.RowStyles.Add(new RowStyle());
			this._tableLayoutPanel.RowStyles.Add(new RowStyle());
			this._tableLayoutPanel.Dock = DockStyle.Fill;
			this._tableLayoutPanel.Name = "_tableLayoutPanel";
			this._tableLayoutPanel.AutoSize = true;
			this._tableLayoutPanel.TabIndex = 0;
			
			// 
			// lbl_Name
			// 
			this.lbl_Name.Name = "lbl_Name";
			this.lbl_Name.Text = "Name";
			this.lbl_Name.AutoSize = true;
			this.lbl_Name.TabIndex = 0;
			// 
			// tb_Name
			// 
			this.tb_Name.Name = "tb_Name";
			this.tb_Name.Multiline = true;
			this.tb_Name.Size = new Size(250, 60);
			this.tb_Name.ScrollBars = ScrollBars.Vertical;
			this.tb_Name.TabIndex = 1;
			// 
			// lbl_SeasonID
			// 
			this.lbl_SeasonID.Name = "lbl_SeasonID";
			this.lbl_SeasonID.Text = "SeasonID";
			this.lbl_SeasonID.AutoSize = true;
			this.lbl_SeasonID.TabIndex = 2;
			// 
			// cb_SeasonID
			// 
			this.cb_SeasonID.Name = "cb_SeasonID";
			this.cb_SeasonID.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cb_SeasonID.Size = new Size(250, 23);
			this.cb_SeasonID.TabIndex = 3;
			
			
			// 
			// League
			// 
			this.Controls.Add(this._tableLayoutPanel);
			this.Name = "League";
			this._tableLayoutPanel.ResumeLayout(false);
			this._tableLayoutPanel.PerformLayout();
			
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		/// <summary>
		/// Returns Name then Season ID, with no record ID.
		/// </summary>
		public virtual object[] Save()
		{
			var values = new object[2];
			values[0] = tb_Name.Text;
			values[1] = cb_SeasonID.SelectedValue;
			
			return values;
		}
	}
}
