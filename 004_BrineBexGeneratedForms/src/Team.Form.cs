using System;
using System.Drawing;
using System.Windows.Forms;

using BrineBex.RenveTia.Objects;
using BrineBex.ModelEngine.FolderTools;

namespace BrineBex.GeneratedForms
{
	public class Team : UserControl
	{

		private Label lbl_ClubID;
		private ComboBox cb_ClubID;
		private Label lbl_GradeID;
		private ComboBox cb_GradeID;
		private Label lbl_Name;
		private TextBox tb_Name;
		private Label lbl_Abbrev;
		private TextBox tb_Abbrev;
		private Label lbl_IsManaged;
		private CheckBox chkb_IsManaged;
		private TabPage tp_Team;
		private TabPage tp_Players_In_Team;
		private UserControl uc_Players_In_Team;
		private TableLayoutPanel _tableLayoutPanel;
		private TabControl _tabControl;
		public Team() 
		{
			InitializeComponent();
			AddDefaultValues_ClubID();
			AddDefaultValues_GradeID();
		}

		public Team(object[] data) : this()
		{
			// data[0] is the Team ID, used only for the membership query below; the fields start
			// at index 1.
			cb_ClubID.SelectedValue = data[1].ToString(); 
			cb_GradeID.SelectedValue = data[2].ToString(); 
			tb_Name.Text = (string)data[3];
			tb_Abbrev.Text = (string)data[4];
			// Direct casts throw if a column holds DBNull or another type.
			chkb_IsManaged.Checked = (bool)data[5];
			// The membership tab is filled only in edit mode; a new Team leaves that tab empty.
			// Quotes in the ID are doubled before it goes into the filter.
			this.uc_Players_In_Team = new Players_In_Team(GlobalObjectsSQL.ExecuteSingleTableRead(null, "TeamPlayer", "TeamID = '" + data[0].ToString().Replace("'", "''") + "'"));
			this.uc_Players_In_Team.Dock = DockStyle.Fill;
			this.tp_Players_In_Team.Controls.Add(this.uc_Players_In_Team);
		}

		private void AddDefaultValues_ClubID() 
		{
			object[] code;
			object[] datasource;
			DisplayValueObject[] valueObjects;
			
			code = FolderEngine.DecryptDisplayCode("Name", "Club");
			datasource = GlobalObjectsSQL.ExecuteSingleTableRead(new string[]{code[0].ToString(), "Club.ID"}, "Club " + code[1].ToString(), "");
			
			cb_ClubID.Items.Clear();
			valueObjects = new DisplayValueObject[datasource.Length];	
			for(int i = 0; i < datasource.Length; i++)
			{
				object[] row = (object[])datasource[i];
				// Row index 0 is the display text and index 1 the Guid ID.
				valueObjects[i] = new DisplayValueObject(row[0].ToString(), ((Guid)row[1]).ToString());
			}
			
			cb_ClubID.DataSource = valueObjects;
			cb_ClubID.DisplayMember = "Display";
			cb_ClubID.ValueMember = "Value";
		}
		
		private void AddDefaultValues_GradeID() 
		{
			object[] code;
			object[] datasource;
			DisplayValueObject[] valueObjects;
			
			code = FolderEngine.DecryptDisplayCode("Name", "Grade");
			datasource = GlobalObjectsSQL.ExecuteSingleTableRead(new string[]{code[0].ToString(), "Grade.ID"}, "Grade " + code[1].ToString(), "");
			
			cb_GradeID.Items.Clear();
			valueObjects = new DisplayValueObject[datasource.Length];	
			for(int i = 0; i < datasource.Length; i++)
			{
				object[] row = (object[])datasource[i];
				// Same row shape as the Club lookup: display text, then Guid ID.
				valueObjects[i] = new DisplayValueObject(row[0].ToString(), ((Guid)row[1]).ToString());
			}
			
			cb_GradeID.DataSource = valueObjects;
			cb_GradeID.DisplayMember = "Display";
			cb_GradeID.ValueMember = "Value";
		}
		
		private void InitializeComponent()
		{
			this.lbl_ClubID = new Label();
			this.cb_ClubID = new ComboBox();
			this.lbl_GradeID = new Label();
			this.cb_GradeID = new ComboBox();
			this.lbl_Name = new Label();
			this.tb_Name = new TextBox();
			this.lbl_Abbrev = new Label();
			this.tb_Abbrev = new TextBox();
			this.lbl_IsManaged = new Label();
			this.chkb_IsManaged = new CheckBox();
			this.tp_Team = new TabPage();
			this.tp_Players_In_Team = new TabPage();
			this._tableLayoutPanel = new TableLayoutPanel();
			this._tabControl = new TabControl();
			this._tableLayoutPanel.SuspendLayout();
			this.SuspendLayout();
			
			this._tableLayoutPanel.ColumnCount = 2;
			this._tableLayoutPanel.ColumnStyles.Add(new ColumnStyle());
			this._tableLayoutPanel.ColumnStyles.Add(new ColumnStyle());
			this._tableLayoutPanel.Controls.Add(this.lbl_ClubID, 0, 0);
			this._tableLayoutPanel.Controls.Add(this.cb_ClubID, 1, 0);
			this._tableLayoutPanel.Controls.Add(this.lbl_GradeID, 0, 1);
			this._tableLayoutPanel.Controls.Add(this.cb_GradeID, 1, 1);
			this._tableLayoutPanel.Controls.Add(this.lbl_Name, 0, 2);
			this._tableLayoutPanel.Controls.Add(this.tb_Name, 1, 2);
			this._tableLayoutPanel.Controls.Add(this.lbl_Abbrev, 0, 3);
			this._tableLayoutPanel.Controls.Add(this.tb_Abbrev, 1, 3);
			this._tableLayoutPanel.Controls.Add(this.lbl_IsManaged, 0, 4);
			this._tableLayoutPanel.Controls.Add(this.chkb_IsManaged, 1, 4);
			this._tableLayoutPanel.RowCount = 6;
			this._tableLayoutPanel.RowStyles.Add(new RowStyle());
			this._tableLayoutPanel.RowStyles.Add(new RowStyle());
			this._tableLayoutPanel.RowStyles.Add(new RowStyle());
			this._tableLayoutPanel.RowStyles.Add(new RowStyle());
			this._tableLayoutPanel.RowStyles.Add(new RowStyle());
			this._tableLayoutPanel.RowStyles.Add(new RowStyle());
			this._tableLayoutPanel.Dock = DockStyle.Fill;
			this._tableLayoutPanel.Name = "_tableLayoutPanel";
			this._tableLayoutPanel.AutoSize = true;
			this._tableLayoutPanel.TabIndex = 0;
			
			// 
			// lbl_ClubID
			// 
			this.lbl_ClubID.Name = "lbl_ClubID";
			this.lbl_ClubID.Text = "ClubID";
			this.lbl_ClubID.AutoSize = true;
			this.lbl_ClubID.TabIndex = 0;
			// 
			// cb_ClubID
			// 
			this.cb_ClubID.Name = "cb_ClubID";
			this.cb_ClubID.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cb_ClubID.Size = new Size(250, 23);
			this.cb_ClubID.TabIndex = 1;
			// 
			// lbl_GradeID
			// 
			this.lbl_GradeID.Name = "lbl_GradeID";
			this.lbl_GradeID.Text = "GradeID";
			this.lbl_GradeID.AutoSize = true;
			this.lbl_GradeID.TabIndex = 2;
			// 
			// cb_GradeID
			// 
			this.cb_GradeID.Name = "cb_GradeID";
			this.cb_GradeID.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cb_GradeID.Size = new Size(250, 23);
			this.cb_GradeID.TabIndex = 3;
			// 
			// lbl_Name
			// 
			this.lbl_Name.Name = "lbl_Name";
			this.lbl_Name.Text = "Name";
			this.lbl_Name.AutoSize = true;
			this.lbl_Name.TabIndex = 4;
			// 
			// tb_Name
			// 
			this.tb_Name.Name = "tb_Name";
			this.tb_Name.Multiline = true;
			this.tb_Name.Size = new Size(250, 60);
			this.tb_Name.ScrollBars = ScrollBars.Vertical;
			this.tb_Name.TabIndex = 5;
			// 
			// lbl_Abbrev
			// 
			this.lbl_Abbrev.Name = "lbl_Abbrev";
			this.lbl_Abbrev.Text = "Abbrev";
			this.lbl_Abbrev.AutoSize = true;
			this.lbl_Abbrev.TabIndex = 6;
			// 
			// tb_Abbrev
			// 
			this.tb_Abbrev.Name = "tb_Abbrev";
			this.tb_Abbrev.Multiline = false;
			this.tb_Abbrev.Size = new Size(250, 20);
			this.tb_Abbrev.ScrollBars = ScrollBars.None;
			this.tb_Abbrev.TabIndex = 7;
			// 
			// lbl_IsManaged
			// 
			this.lbl_IsManaged.Name = "lbl_IsManaged";
			this.lbl_IsManaged.Text = "IsManaged";
			this.lbl_IsManaged.AutoSize = true;
			this.lbl_IsManaged.TabIndex = 8;
			// 
			// chkb_IsManaged
			// 
			this.chkb_IsManaged.Name = "chkb_IsManaged";
			this.chkb_IsManaged.Checked = true;
			this.chkb_IsManaged.Size = new Size(250, 20);
			this.chkb_IsManaged.TabIndex = 9;
			// 
			// tp_Team
			// 
			this.tp_Team.Name = "tp_Team";
			this.tp_Team.Text = "Team";
			this.tp_Team.Padding = new Padding(3);
			this.tp_Team.UseVisualStyleBackColor = true;
			// 
			// tp_Players_In_Team
			// 
			this.tp_Players_In_Team.Name = "tp_Players_In_Team";
			this.tp_Players_In_Team.Text = "Players In Team";
			this.tp_Players_In_Team.Padding = new Padding(3);
			this.tp_Players_In_Team.UseVisualStyleBackColor = true;
			
			this._tabControl.Controls.Add(this.tp_Team);
			this._tabControl.Controls.Add(this.tp_Players_In_Team);
			this._tabControl.Dock = DockStyle.Fill;
			this._tabControl.Name = "_tabControl";
			this._tabControl.SelectedIndex = 0;
			this.Controls.Add(this._tabControl);
			this.tp_Team.Controls.Add(this._tableLayoutPanel);
			
			// 
			// Team
			// 
			this.Name = "Team";
			this._tableLayoutPanel.ResumeLayout(false);
			this._tableLayoutPanel.PerformLayout();
			
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		/// <summary>
		/// Returns the five fields in the same order as data[1..5], without the ID.
		/// </summary>
		public virtual object[] Save()
		{
			var values = new object[5];
			values[0] = cb_ClubID.SelectedValue;
			values[1] = cb_GradeID.SelectedValue;
			values[2] = tb_Name.Text;
			values[3] = tb_Abbrev.Text;
			values[4] = chkb_IsManaged.Checked;
			
			return values;
		}
	}
}
