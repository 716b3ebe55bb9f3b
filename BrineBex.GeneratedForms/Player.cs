/*
 * Edits one player with a club drop-down and three text boxes on the first tab, and lists that
 * player's TeamPlayer rows on a second tab. The parameterless constructor builds the controls and
 * loads the clubs. The array constructor fills the fields from a row ordered ID, ClubID,
 * FirstName, LastName, DisplayName, and the key constructor reads that row by ID and records it as
 * saved. Save inserts or updates the row and records the values it wrote; ChangesPending compares
 * the current fields against that record.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using BrineBex.RenveTia.Objects;
using BrineBex.ModelEngine.FolderTools;

namespace BrineBex.GeneratedForms
{
	public class Player : UserControl, GeneratedForm
	{

		private Label lbl_ClubID;
		private ComboBox cb_ClubID;
		private Label lbl_FirstName;
		private TextBox tb_FirstName;
		private Label lbl_LastName;
		private TextBox tb_LastName;
		private Label lbl_DisplayName;
		private TextBox tb_DisplayName;
		private TabPage tp_Player;
		private TabPage tp_Players_In_Team;
		private UserControl uc_Players_In_Team;
		private TableLayoutPanel _tableLayoutPanel;
		private TabControl _tabControl;
		public Player() 
		{
			InitializeComponent();
			AddDefaultValues_ClubID();
		}

		public Player(object[] data) : this()
		{
			// ClubID goes through ToString so it matches the Guid text the drop-down uses as item
			// values.
			cb_ClubID.SelectedValue = data[1].ToString(); 
			tb_FirstName.Text = (string)data[2];
			tb_LastName.Text = (string)data[3];
			tb_DisplayName.Text = (string)data[4];
			// data[0] serves only to filter TeamPlayer rows; each ' in it is doubled, so a quote
			// inside the ID stays within the quoted literal.
			this.uc_Players_In_Team = new Players_In_Team(GlobalObjectsSQL.ExecuteSingleTableRead(null, "TeamPlayer", "PlayerID = '" + data[0].ToString().Replace("'", "''") + "'"));
			this.uc_Players_In_Team.Dock = DockStyle.Fill;
			this.tp_Players_In_Team.Controls.Add(this.uc_Players_In_Team);
		}

		/// <summary>
		/// The first row of the query result feeds the array constructor, which fills the controls
		/// before keyVal and savedValues are set below.
		/// </summary>
		public Player(string key) : this((object[])GlobalObjectsSQL.ExecuteReaderQueryCommand("SELECT ID, ClubID, FirstName, LastName, DisplayName FROM Player WHERE ID = @ID",
			new Dictionary<string, object> { { "@ID", key } })[0])
		{
			keyVal = new Guid(key);
			// The loaded values are what ChangesPending compares against.
			savedValues = GetValues();
		}

		/// <summary>
		/// Guid.Empty marks a player not yet stored; the first Save replaces it with the inserted
		/// ID.
		/// </summary>
		private Guid keyVal = Guid.Empty;
		/// <summary>
		/// Stays null for a new player, which ChangesPending reports as pending.
		/// </summary>
		private object[] savedValues;

		public string ParentKey
		{
			// A player is added under its club; a null key leaves the first club selected.
			set
			{
				if (value != null)
					cb_ClubID.SelectedValue = value;
			}
		}

		/// <summary>
		/// Runs after InitializeComponent because it binds cb_ClubID, which only exists once the
		/// controls are built.
		/// </summary>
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
				valueObjects[i] = new DisplayValueObject(row[0].ToString(), ((Guid)row[1]).ToString());
			}
			
			cb_ClubID.DataSource = valueObjects;
			cb_ClubID.DisplayMember = "Display";
			cb_ClubID.ValueMember = "Value";
		}
		
		private void InitializeComponent()
		{
			this.lbl_ClubID = new Label();
			this.cb_ClubID = new ComboBox();
			this.lbl_FirstName = new Label();
			this.tb_FirstName = new TextBox();
			this.lbl_LastName = new Label();
			this.tb_LastName = new TextBox();
			this.lbl_DisplayName = new Label();
			this.tb_DisplayName = new TextBox();
			this.tp_Player = new TabPage();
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
			this._tableLayoutPanel.Controls.Add(this.lbl_FirstName, 0, 1);
			this._tableLayoutPanel.Controls.Add(this.tb_FirstName, 1, 1);
			this._tableLayoutPanel.Controls.Add(this.lbl_LastName, 0, 2);
			this._tableLayoutPanel.Controls.Add(this.tb_LastName, 1, 2);
			this._tableLayoutPanel.Controls.Add(this.lbl_DisplayName, 0, 3);
			this._tableLayoutPanel.Controls.Add(this.tb_DisplayName, 1, 3);
			this._tableLayoutPanel.RowCount = 5;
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
			// lbl_FirstName
			// 
			this.lbl_FirstName.Name = "lbl_FirstName";
			this.lbl_FirstName.Text = "FirstName";
			this.lbl_FirstName.AutoSize = true;
			this.lbl_FirstName.TabIndex = 2;
			// 
			// tb_FirstName
			// 
			this.tb_FirstName.Name = "tb_FirstName";
			this.tb_FirstName.Multiline = true;
			this.tb_FirstName.Size = new Size(250, 60);
			this.tb_FirstName.ScrollBars = ScrollBars.Vertical;
			this.tb_FirstName.TabIndex = 3;
			// 
			// lbl_LastName
			// 
			this.lbl_LastName.Name = "lbl_LastName";
			this.lbl_LastName.Text = "LastName";
			this.lbl_LastName.AutoSize = true;
			this.lbl_LastName.TabIndex = 4;
			// 
			// tb_LastName
			// 
			this.tb_LastName.Name = "tb_LastName";
			this.tb_LastName.Multiline = true;
			this.tb_LastName.Size = new Size(250, 60);
			this.tb_LastName.ScrollBars = ScrollBars.Vertical;
			this.tb_LastName.TabIndex = 5;
			// 
			// lbl_DisplayName
			// 
			this.lbl_DisplayName.Name = "lbl_DisplayName";
			this.lbl_DisplayName.Text = "DisplayName";
			this.lbl_DisplayName.AutoSize = true;
			this.lbl_DisplayName.TabIndex = 6;
			// 
			// tb_DisplayName
			// 
			this.tb_DisplayName.Name = "tb_DisplayName";
			this.tb_DisplayName.Multiline = true;
			this.tb_DisplayName.Size = new Size(250, 60);
			this.tb_DisplayName.ScrollBars = ScrollBars.Vertical;
			this.tb_DisplayName.TabIndex = 7;
			// 
			// tp_Player
			// 
			this.tp_Player.Name = "tp_Player";
			this.tp_Player.Text = "Player";
			this.tp_Player.Padding = new Padding(3);
			this.tp_Player.UseVisualStyleBackColor = true;
			// 
			// tp_Players_In_Team
			// 
			this.tp_Players_In_Team.Name = "tp_Players_In_Team";
			this.tp_Players_In_Team.Text = "Players In Team";
			this.tp_Players_In_Team.Padding = new Padding(3);
			this.tp_Players_In_Team.UseVisualStyleBackColor = true;
			
			this._tabControl.Controls.Add(this.tp_Player);
			this._tabControl.Controls.Add(this.tp_Players_In_Team);
			this._tabControl.Dock = DockStyle.Fill;
			this._tabControl.Name = "_tabControl";
			this._tabControl.SelectedIndex = 0;
			this.Controls.Add(this._tabControl);
			this.tp_Player.Controls.Add(this._tableLayoutPanel);
			
			// 
			// Player
			// 
			this.Name = "Player";
			this._tableLayoutPanel.ResumeLayout(false);
			this._tableLayoutPanel.PerformLayout();
			
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		/// <summary>
		/// Index order matches the column list in Save and the entries of savedValues, so position
		/// i always means the same field; SelectedValue is the club's Guid text, or null when no
		/// club is selected.
		/// </summary>
		private object[] GetValues()
		{
			var values = new object[4];
			values[0] = cb_ClubID.SelectedValue;
			values[1] = tb_FirstName.Text;
			values[2] = tb_LastName.Text;
			values[3] = tb_DisplayName.Text;
			
			return values;
		}

		/// <summary>
		/// Saves the player's own fields; team membership is edited and saved on the Team form, so
		/// the Players In Team tab here is shown only.
		/// </summary>
		public void Save()
		{
			object[] values = GetValues();
			// An empty key means the player is new; the returned ID makes the next Save an update.
			if (keyVal.Equals(Guid.Empty))
				keyVal = new Guid(GlobalObjectsSQL.ExecuteSingleRowInsert("Player", new string[] { "ClubID", "FirstName", "LastName", "DisplayName" }, values, "ID").ToString());
			else
				GlobalObjectsSQL.ExecuteSingleRowUpdate("Player", new string[] { "ClubID", "FirstName", "LastName", "DisplayName" }, values, "ID", keyVal.ToString());
			// After this, ChangesPending returns false until a field is edited again.
			savedValues = values;
		}

		public bool ChangesPending()
		{
			// A new player is pending until its first Save; a stored one when a field differs from
			// what was loaded or last saved.
			if (savedValues == null)
				return true;
			object[] values = GetValues();
			// Strings compare by value, so editing FirstName from "Ann" to "Anna" returns true at
			// i = 1, while retyping "Ann" counts as unchanged.
			for (int i = 0; i < values.Length; i++)
				if (!object.Equals(values[i], savedValues[i]))
					return true;
			return false;
		}
	}
}
