/*
 * Edits one Team row through club and grade pickers, name, abbreviation, a logo path with a
 * preview, and a managed flag, plus tabs for the team's players and their availability. The
 * parameterless constructor fills both pickers and marks the form dirty. The keyed constructor
 * chains to it, loads the row by ID, builds the players and availability tabs, and then clears the
 * dirty flag. Save inserts or updates the Team row, then either rewrites the TeamPlayer rows from
 * the players tab or links the club's generic player. The changesMade flag is set by
 * GenericItem_Changed and cleared by Save, and ChangesPending reports it to the host.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

using BrineBex.RenveTia;
using BrineBex.RenveTia.Objects;
using BrineBex.ModelEngine;
using BrineBex.ModelEngine.FolderTools;


namespace BrineBex.GeneratedForms
{
	public partial class Team : UserControl, GeneratedForm
	{
		private System.Windows.Forms.Label lbl_ClubID;
		private System.Windows.Forms.ComboBox cb_ClubID;
		private System.Windows.Forms.Label lbl_GradeID;
		private System.Windows.Forms.ComboBox cb_GradeID;
		private System.Windows.Forms.Label lbl_Name;
		private System.Windows.Forms.TextBox tb_Name;
		private System.Windows.Forms.Label lbl_Abbrev;
		private System.Windows.Forms.TextBox tb_Abbrev;
		private System.Windows.Forms.Label lbl_LogoURL;
		private System.Windows.Forms.TextBox tb_LogoURL;
		private System.Windows.Forms.Label lbl_IsManaged;
		private System.Windows.Forms.CheckBox chkb_IsManaged;
		private System.Windows.Forms.TabPage tp_Team;
		private System.Windows.Forms.TabPage tp_Players_In_Team;
		private System.Windows.Forms.TabPage tp_Player_Availability;
		
		/// <summary>
		/// Guid.Empty until a row is loaded or first inserted. Save uses it to choose between
		/// insert and update, and every TeamPlayer query filters on it.
		/// </summary>
		private System.Guid keyVal;
		
		public String ParentKey
		{
			// A null key is ignored so the club chosen by default stays selected.
			set {
				if(value == null) return;
				// The value is matched against the picker's Value members, which are Guid strings
				// built in AddDefaultValues_ClubID, so the key must be in Guid.ToString() form to
				// select anything.
				cb_ClubID.SelectedValue = value;
			}
		}

		/// <summary>
		/// Stays null for a new team. Save and ChangesPending cast it to GeneratedTab.
		/// </summary>
		private System.Windows.Forms.UserControl uc_Players_In_Team;
		/// <summary>
		/// Assigned only by Add_Availability_Control, so it exists only for a loaded team.
		/// </summary>
		private BrineBex.Controls.AvailabilityControl uc_Player_Availability;
		public Team()
		{
			// The controls must exist before the pickers are bound. Binding selects the first item
			// of each list as the default, and that selection fires GenericItem_Changed.
			InitializeComponent();
			AddDefaultValues_ClubID();
			AddDefaultValues_GradeID();
			
			// A new team starts as having unsaved changes, so the host will ask to save it even if
			// nothing is typed.
			changesMade = true;
		}
		
		/// <summary>
		/// Calls this() first so both combo boxes hold their lists before SelectedValue is set;
		/// otherwise the stored IDs would not match any item.
		/// </summary>
		public Team(String key) : this()
		{
			
			// Throws FormatException if key is not a Guid string, before any query runs.
			this.keyVal = new Guid(key);
			
			Object[] results = GlobalObjectsSQL.ExecuteSingleTableRead(new String[] {"ID","ClubID","GradeID","Name","Abbrev","LogoURL","IsManaged"}, "Team", "ID = '" + key + "'");
			if(results.Length > 0)
			{
				// Each result row is itself an Object[], so this unwraps the first row; the
				// indexes below follow the column order in the read above.
				results = (Object[])results[0];
			}
			
			this.cb_ClubID.SelectedValue = results[1].ToString();
			this.cb_GradeID.SelectedValue = results[2].ToString();
			this.tb_Name.Text = results[3].ToString();
			this.tb_Abbrev.Text = results[4].ToString();
			// A database null logo becomes empty text rather than the string form of DBNull.
			tb_LogoURL.Text = (results[5].GetType().Equals(typeof(System.DBNull))) ? null : results[5].ToString();
			// Requires a non-null bit in IsManaged. The checkbox starts checked, so loading false
			// fires chkb_IsManaged_CheckedChanged, which hides the Players and Availability tabs.
			this.chkb_IsManaged.Checked = (Boolean)results[6];

			
			// The players tab is only built for an existing team. For a new team
			// uc_Players_In_Team stays null, and Save and ChangesPending both skip it.
			this.uc_Players_In_Team = new Players_In_Team((Object[])GlobalObjectsSQL.ExecuteSingleTableRead(new String[] {"TeamID", "PlayerID", "PlayerNumber", "RoleID"}, "TeamPlayer", "TeamID = '" + results[0].ToString() + "' Order by [PlayerNumber] asc"), this.keyVal.ToString());
			uc_Players_In_Team.Dock = DockStyle.Fill;
			this.tp_Players_In_Team.Controls.Add( uc_Players_In_Team );

			// Must follow the assignment of keyVal, because its player query filters on that key.
			Add_Availability_Control();
			// Loading values into the controls fires GenericItem_Changed, so the flag is reset
			// only after every field and tab is filled.
			changesMade = false;
		}
		
		
		/// <summary>
		/// The first element from DecryptDisplayCode is both the display column and the sort order;
		/// the second is appended to the table clause. Items are Name/ID pairs, with the Guid
		/// stored as a string.
		/// </summary>
		private void AddDefaultValues_ClubID()
		{
			Object[] nameElements = FolderEngine.DecryptDisplayCode("Name", "Club");
			// The where clause is empty, so every club is listed, sorted ascending by the display
			// column.
			Object[] resultsSrc = GlobalObjectsSQL.ExecuteSingleTableRead(new String[] {nameElements[0].ToString(), "Club.ID"}, "Club " + nameElements[1].ToString(), "", nameElements[0].ToString() + " asc");
			this.cb_ClubID.Items.Clear();
			
			DisplayValueObject[] picker = new DisplayValueObject[resultsSrc.Length];
			for(int i=0; i < resultsSrc.Length; i++)
			{
				Object[] resultSrc = (Object[])resultsSrc[i];
				// The ID column is cast to Guid and stored as text. For example, a row ("A", some
				// Guid) becomes Display "A" with Value equal to that Guid's string, so
				// SelectedValue, which Save writes to ClubID, is a string.
				picker[i] = new DisplayValueObject(resultSrc[0].ToString(),((Guid)resultSrc[1]).ToString());
			}
			
			this.cb_ClubID.DataSource = picker;
			this.cb_ClubID.DisplayMember = "Display";
			this.cb_ClubID.ValueMember = "Value";
		}
		
		
		/// <summary>
		/// Same pattern as AddDefaultValues_ClubID, applied to the Grade table and cb_GradeID.
		/// </summary>
		private void AddDefaultValues_GradeID()
		{
			Object[] nameElements = FolderEngine.DecryptDisplayCode("Name", "Grade");
			Object[] resultsSrc = GlobalObjectsSQL.ExecuteSingleTableRead(new String[] {nameElements[0].ToString(), "Grade.ID"}, "Grade " + nameElements[1].ToString(), "", nameElements[0].ToString() + " asc");
			this.cb_GradeID.Items.Clear();
			
			DisplayValueObject[] picker = new DisplayValueObject[resultsSrc.Length];
			for(int i=0; i < resultsSrc.Length; i++)
			{
				Object[] resultSrc = (Object[])resultsSrc[i];
				picker[i] = new DisplayValueObject(resultSrc[0].ToString(),((Guid)resultSrc[1]).ToString());
			}
			
			this.cb_GradeID.DataSource = picker;
			this.cb_GradeID.DisplayMember = "Display";
			this.cb_GradeID.ValueMember = "Value";
		}
		
		/// <summary>
		/// Builds three tabs: Details, Players and Availability. Details splits into a three-column
		/// table (label, input, browse button) and the logo preview. The pickers and the name and
		/// abbreviation boxes report to GenericItem_Changed, the logo box to
		/// tb_LogoURL_TextChanged, and the checkbox to chkb_IsManaged_CheckedChanged. Checked is
		/// set before that handler is attached, so the initial true value raises no event.
		/// </summary>
		void InitializeComponent()
		{
			this.lbl_ClubID = new System.Windows.Forms.Label();
			this.cb_ClubID = new System.Windows.Forms.ComboBox();
			this.lbl_GradeID = new System.Windows.Forms.Label();
			this.cb_GradeID = new System.Windows.Forms.ComboBox();
			this.lbl_Name = new System.Windows.Forms.Label();
			this.tb_Name = new System.Windows.Forms.TextBox();
			this.lbl_Abbrev = new System.Windows.Forms.Label();
			this.tb_Abbrev = new System.Windows.Forms.TextBox();
			this.lbl_LogoURL = new System.Windows.Forms.Label();
			this.tb_LogoURL = new System.Windows.Forms.TextBox();
			this.lbl_IsManaged = new System.Windows.Forms.Label();
			this.chkb_IsManaged = new System.Windows.Forms.CheckBox();
			this.tp_Team = new System.Windows.Forms.TabPage();
			this._splitContainer = new System.Windows.Forms.SplitContainer();
			this._tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
			this.tp_Players_In_Team = new System.Windows.Forms.TabPage();
			this.tp_Player_Availability = new System.Windows.Forms.TabPage();
			this._tabControl = new System.Windows.Forms.TabControl();
			this.pb_Logo = new System.Windows.Forms.PictureBox();
			this.b_BrowseLogoURL = new System.Windows.Forms.Button();
			this.b_SendEmail = new System.Windows.Forms.Button();
			this.tp_Team.SuspendLayout();
			this._splitContainer.Panel1.SuspendLayout();
			this._splitContainer.Panel2.SuspendLayout();
			this._splitContainer.SuspendLayout();
			this._tableLayoutPanel.SuspendLayout();
			this._tabControl.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pb_Logo)).BeginInit();
			this.SuspendLayout();
			// 
			// lbl_ClubID
			// 
			this.lbl_ClubID.AutoSize = true;
			this.lbl_ClubID.Location = new System.Drawing.Point(3, 0);
			this.lbl_ClubID.Name = "lbl_ClubID";
			this.lbl_ClubID.Size = new System.Drawing.Size(39, 13);
			this.lbl_ClubID.TabIndex = 0;
			this.lbl_ClubID.Text = "Club";
			// 
			// cb_ClubID
			// 
			this.cb_ClubID.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cb_ClubID.Location = new System.Drawing.Point(69, 3);
			this.cb_ClubID.Name = "cb_ClubID";
			this.cb_ClubID.Size = new System.Drawing.Size(250, 21);
			this.cb_ClubID.TabIndex = 1;
			this.cb_ClubID.SelectedIndexChanged += new System.EventHandler(this.GenericItem_Changed);
			// 
			// lbl_GradeID
			// 
			this.lbl_GradeID.AutoSize = true;
			this.lbl_GradeID.Location = new System.Drawing.Point(3, 27);
			this.lbl_GradeID.Name = "lbl_GradeID";
			this.lbl_GradeID.Size = new System.Drawing.Size(47, 13);
			this.lbl_GradeID.TabIndex = 2;
			this.lbl_GradeID.Text = "Grade";
			// 
			// cb_GradeID
			// 
			this.cb_GradeID.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cb_GradeID.Location = new System.Drawing.Point(69, 30);
			this.cb_GradeID.Name = "cb_GradeID";
			this.cb_GradeID.Size = new System.Drawing.Size(250, 21);
			this.cb_GradeID.TabIndex = 3;
			this.cb_GradeID.SelectedIndexChanged += new System.EventHandler(this.GenericItem_Changed);
			// 
			// lbl_Name
			// 
			this.lbl_Name.AutoSize = true;
			this.lbl_Name.Location = new System.Drawing.Point(3, 54);
			this.lbl_Name.Name = "lbl_Name";
			this.lbl_Name.Size = new System.Drawing.Size(35, 13);
			this.lbl_Name.TabIndex = 4;
			this.lbl_Name.Text = "Name";
			// 
			// tb_Name
			// 
			this.tb_Name.Location = new System.Drawing.Point(69, 57);
			this.tb_Name.MaxLength = 255;
			this.tb_Name.Multiline = true;
			this.tb_Name.Name = "tb_Name";
			this.tb_Name.ScrollBars = ScrollBars.Vertical;
			this.tb_Name.Size = new System.Drawing.Size(250, 60);
			this.tb_Name.TabIndex = 5;
			this.tb_Name.TextChanged += new System.EventHandler(this.GenericItem_Changed);
			// 
			// lbl_Abbrev
			// 
			this.lbl_Abbrev.AutoSize = true;
			this.lbl_Abbrev.Location = new System.Drawing.Point(3, 120);
			this.lbl_Abbrev.Name = "lbl_Abbrev";
			this.lbl_Abbrev.Size = new System.Drawing.Size(41, 13);
			this.lbl_Abbrev.TabIndex = 6;
			this.lbl_Abbrev.Text = "Abbrev.";
			// 
			// tb_Abbrev
			// 
			this.tb_Abbrev.Location = new System.Drawing.Point(69, 123);
			this.tb_Abbrev.MaxLength = 10;
			this.tb_Abbrev.Multiline = true;
			this.tb_Abbrev.Name = "tb_Abbrev";
			this.tb_Abbrev.Size = new System.Drawing.Size(250, 20);
			this.tb_Abbrev.TabIndex = 7;
			this.tb_Abbrev.TextChanged += new System.EventHandler(this.GenericItem_Changed);
			// 
			// lbl_LogoURL
			// 
			this.lbl_LogoURL.AutoSize = true;
			this.lbl_LogoURL.Location = new System.Drawing.Point(3, 146);
			this.lbl_LogoURL.Name = "lbl_LogoURL";
			this.lbl_LogoURL.Size = new System.Drawing.Size(53, 13);
			this.lbl_LogoURL.TabIndex = 8;
			this.lbl_LogoURL.Text = "Logo (URL)";
			// 
			// tb_LogoURL
			// 
			this.tb_LogoURL.Location = new System.Drawing.Point(69, 149);
			this.tb_LogoURL.MaxLength = 255;
			this.tb_LogoURL.Multiline = true;
			this.tb_LogoURL.Name = "tb_LogoURL";
			this.tb_LogoURL.ScrollBars = ScrollBars.Vertical;
			this.tb_LogoURL.Size = new System.Drawing.Size(250, 60);
			this.tb_LogoURL.TabIndex = 9;
			this.tb_LogoURL.TextChanged += new System.EventHandler(this.tb_LogoURL_TextChanged);
			// 
			// lbl_IsManaged
			// 
			this.lbl_IsManaged.AutoSize = true;
			this.lbl_IsManaged.Location = new System.Drawing.Point(3, 212);
			this.lbl_IsManaged.Name = "lbl_IsManaged";
			this.lbl_IsManaged.Size = new System.Drawing.Size(60, 13);
			this.lbl_IsManaged.TabIndex = 10;
			this.lbl_IsManaged.Text = "Managed Team";
			// 
			// chkb_IsManaged
			// 
			this.chkb_IsManaged.Checked = true;
			this.chkb_IsManaged.CheckState = CheckState.Checked;
			this.chkb_IsManaged.Location = new System.Drawing.Point(69, 215);
			this.chkb_IsManaged.Name = "chkb_IsManaged";
			this.chkb_IsManaged.Size = new System.Drawing.Size(250, 20);
			this.chkb_IsManaged.TabIndex = 11;
			this.chkb_IsManaged.CheckedChanged += new System.EventHandler(this.chkb_IsManaged_CheckedChanged);
			// 
			// tp_Team
			// 
			this.tp_Team.Controls.Add(this._splitContainer);
			this.tp_Team.Location = new System.Drawing.Point(4, 22);
			this.tp_Team.Name = "tp_Team";
			this.tp_Team.Padding = new Padding(3);
			this.tp_Team.Size = new System.Drawing.Size(561, 484);
			this.tp_Team.TabIndex = 0;
			this.tp_Team.Text = "Details";
			this.tp_Team.UseVisualStyleBackColor = true;
			// 
			// _splitContainer
			// 
			this._splitContainer.Dock = DockStyle.Fill;
			this._splitContainer.Location = new System.Drawing.Point(3, 3);
			this._splitContainer.Name = "_splitContainer";
			// 
			// _splitContainer.Panel1
			// 
			this._splitContainer.Panel1.Controls.Add(this._tableLayoutPanel);
			// 
			// _splitContainer.Panel2
			// 
			this._splitContainer.Panel2.Controls.Add(this.pb_Logo);
			this._splitContainer.Size = new System.Drawing.Size(555, 478);
			this._splitContainer.SplitterDistance = 452;
			this._splitContainer.TabIndex = 0;
			// 
			// _tableLayoutPanel
			// 
			this._tableLayoutPanel.AutoScroll = true;
			this._tableLayoutPanel.AutoSize = true;
			this._tableLayoutPanel.ColumnCount = 3;
			this._tableLayoutPanel.ColumnStyles.Add(new ColumnStyle());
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
			this._tableLayoutPanel.Controls.Add(this.lbl_LogoURL, 0, 4);
			this._tableLayoutPanel.Controls.Add(this.tb_LogoURL, 1, 4);
			this._tableLayoutPanel.Controls.Add(this.b_BrowseLogoURL, 2, 4);
			this._tableLayoutPanel.Controls.Add(this.lbl_IsManaged, 0, 5);
			this._tableLayoutPanel.Controls.Add(this.chkb_IsManaged, 1, 5);
			this._tableLayoutPanel.Controls.Add(this.b_SendEmail, 1, 6);
			this._tableLayoutPanel.Dock = DockStyle.Fill;
			this._tableLayoutPanel.Location = new System.Drawing.Point(0, 0);
			this._tableLayoutPanel.Name = "_tableLayoutPanel";
			this._tableLayoutPanel.RowCount = 7;
			this._tableLayoutPanel.RowStyles.Add(new RowStyle());
			this._tableLayoutPanel.RowStyles.Add(new RowStyle());
			this._tableLayoutPanel.RowStyles.Add(new RowStyle());
			this._tableLayoutPanel.RowStyles.Add(new RowStyle());
			this._tableLayoutPanel.RowStyles.Add(new RowStyle());
			this._tableLayoutPanel.RowStyles.Add(new RowStyle());
			this._tableLayoutPanel.RowStyles.Add(new RowStyle());
			this._tableLayoutPanel.Size = new System.Drawing.Size(452, 478);
			this._tableLayoutPanel.TabIndex = 0;

			// 
			// tp_Players_In_Team
			// 
			this.tp_Players_In_Team.Location = new System.Drawing.Point(4, 22);
			this.tp_Players_In_Team.Name = "tp_Players_In_Team";
			this.tp_Players_In_Team.Padding = new Padding(3);
			this.tp_Players_In_Team.Size = new System.Drawing.Size(561, 484);
			this.tp_Players_In_Team.TabIndex = 1;
			this.tp_Players_In_Team.Text = "Players In Team";
			this.tp_Players_In_Team.UseVisualStyleBackColor = true;
			// 
			// tp_Player_Availability
			// 
			this.tp_Player_Availability.Location = new System.Drawing.Point(4, 22);
			this.tp_Player_Availability.Name = "tp_Player_Availability";
			this.tp_Player_Availability.Padding = new Padding(3);
			this.tp_Player_Availability.Size = new System.Drawing.Size(561, 484);
			this.tp_Player_Availability.TabIndex = 2;
			this.tp_Player_Availability.Text = "Player Availability";
			this.tp_Player_Availability.UseVisualStyleBackColor = true;
			// 
			// _tabControl
			// 
			this._tabControl.Controls.Add(this.tp_Team);
			this._tabControl.Controls.Add(this.tp_Players_In_Team);
			this._tabControl.Controls.Add(this.tp_Player_Availability);
			this._tabControl.Dock = DockStyle.Fill;
			this._tabControl.Location = new System.Drawing.Point(0, 0);
			this._tabControl.Name = "_tabControl";
			this._tabControl.SelectedIndex = 0;
			this._tabControl.Size = new System.Drawing.Size(569, 510);
			this._tabControl.TabIndex = 0;
			// 
			// pb_Logo
			// 
			this.pb_Logo.SizeMode = PictureBoxSizeMode.Zoom;
			this.pb_Logo.Dock = DockStyle.Top;
			this.pb_Logo.Location = new System.Drawing.Point(0, 0);
			this.pb_Logo.Name = "pb_Logo";
			this.pb_Logo.Size = new System.Drawing.Size(99, 133);
			this.pb_Logo.TabIndex = 0;
			this.pb_Logo.TabStop = false;
			// 
			// b_BrowseLogoURL
			// 
			this.b_BrowseLogoURL.Location = new System.Drawing.Point(503, 227);
			this.b_BrowseLogoURL.Name = "b_BrowseLogoURL";
			this.b_BrowseLogoURL.Size = new System.Drawing.Size(75, 23);
			this.b_BrowseLogoURL.TabIndex = 7;
			this.b_BrowseLogoURL.Text = "Browse";
			this.b_BrowseLogoURL.UseVisualStyleBackColor = true;
			this.b_BrowseLogoURL.Click += new System.EventHandler(this.b_BrowseLogoURL_Click);
			// 
			// b_SendEmail_Players
			// 
			this.b_SendEmail.Location = new System.Drawing.Point(503, 227);
			this.b_SendEmail.Name = "b_SendEmail_Players";
			this.b_SendEmail.AutoSize = true;
			this.b_SendEmail.TabIndex = 22;
			this.b_SendEmail.Text = "Send Email To Players...";
			this.b_SendEmail.UseVisualStyleBackColor = true;
			this.b_SendEmail.Click += new System.EventHandler(this.b_SendEmail_Click);
			// 
			// Team
			// 
			
			this.Controls.Add(this._tabControl);
			this.Name = "Team";
			this.Size = new System.Drawing.Size(569, 510);
			this.tp_Team.ResumeLayout(false);
			this._splitContainer.Panel1.ResumeLayout(false);
			this._splitContainer.Panel1.PerformLayout();
			this._splitContainer.Panel2.ResumeLayout(false);
			this._splitContainer.ResumeLayout(false);
			this._tableLayoutPanel.ResumeLayout(false);
			this._tableLayoutPanel.PerformLayout();
			this._tabControl.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pb_Logo)).EndInit();
			this.ResumeLayout(false);

		}
		
		
		void b_SendEmail_Click(object sender, EventArgs e)
		{
			// One address is collected per TeamPlayer row of this team, so an unsaved team
			// (Guid.Empty) yields an empty list.
			Object[] players = GlobalObjectsSQL.ExecuteSingleTableRead(new String[] {"[Player].[EmailAddress]"},"[TeamPlayer] Join [Player] on [TeamPlayer].[PlayerID] = [Player].[ID]", "TeamPlayer.TeamID = '" + keyVal.ToString() + "'");
					
			string[] recipients = new string[players.Length];
			
			for(int i = 0; i < players.Length; i++)
			{
				// Each row holds only the address column. A database null address becomes an empty
				// string, because DBNull.ToString() returns String.Empty.
				recipients[i] = ((Object[])players[i]).GetValue(0).ToString();
			}
			
			// The dialog is modal and is disposed as soon as it closes.
			using (SendEmail sendEmail = new SendEmail(recipients))
				sendEmail.ShowDialog();
		}
		
		private void b_BrowseLogoURL_Click(object sender, EventArgs e)
		{
			OpenFileDialog ofd = new OpenFileDialog();
			ofd.Filter = "JPEG|*.jpg;*jpeg;*.jpe" +
				"|Bitmap|*.bmp" +
				"|PNG|*.png" +
				"|GIF|*.gif" +
				"|All Files|*.*";
			ofd.Multiselect = false;
			ofd.Title = "Open Logo File";
			
			if(ofd.ShowDialog() == DialogResult.OK)
			{
				// Setting the text fires tb_LogoURL_TextChanged, which updates the preview and
				// marks the form dirty.
				tb_LogoURL.Text = ofd.FileName;
			}
			ofd.Dispose();
		}
		
		public void Save()
		{
			
			// For a new team the players tab does not exist, so this stays empty. A managed save
			// then deletes nothing and inserts no player rows.
			Object[] UC_players_In_Team_children = new Object[0];
			// The child tab's rows are collected first; they are only written once the team's key
			// is known.
			if(this.uc_Players_In_Team != null) UC_players_In_Team_children = ((GeneratedTab)this.uc_Players_In_Team).Save();
			
			Object newOrExistingKey;
			Object[] aUC_players_In_Team_child;
			
			// Guid.Empty means the team is not stored yet. The insert returns the new ID, which is
			// kept so later saves update this row and the player rows use it.
			if(this.keyVal.Equals(Guid.Empty))
			{
				newOrExistingKey =
					GlobalObjectsSQL.ExecuteSingleRowInsert(
						"Team",
						new String[]{
							"ClubID",
							"GradeID",
							"Name",
							"Abbrev",
							"LogoURL",
							"IsManaged"
						},
						new Object[]{
							this.cb_ClubID.SelectedValue,
							this.cb_GradeID.SelectedValue,
							this.tb_Name.Text,
							this.tb_Abbrev.Text,
							this.tb_LogoURL.Text,
							this.chkb_IsManaged.Checked
						},
						"ID"
					);
				
				// The returned key is read through its string form, so it must parse as a Guid.
				this.keyVal = new Guid(newOrExistingKey.ToString());
			}
			else
			{
				// Matches the row on ID using the key kept from load or from the first insert.
				GlobalObjectsSQL.ExecuteSingleRowUpdate(
						"Team",
						new String[]{
							"ClubID",
							"GradeID",
							"Name",
							"Abbrev",
							"LogoURL",
							"IsManaged"
						},
						new Object[]{
							this.cb_ClubID.SelectedValue,
							this.cb_GradeID.SelectedValue,
							this.tb_Name.Text,
							this.tb_Abbrev.Text,
							this.tb_LogoURL.Text,
							this.chkb_IsManaged.Checked
						},
						"ID",
						this.keyVal.ToString()
					);
			}

			// A managed team's player list is fully replaced: all its rows are deleted and then
			// the tab's rows are inserted again.
			if(this.chkb_IsManaged.Checked)
			{
				// Remove all from TeamPlayer where TeamID = keyVal
				GlobalObjectsSQL.ExecuteNonQueryCommand("DELETE FROM [TeamPlayer] WHERE TeamID = '" + this.keyVal + "'");
			
				// Load all from UC_players_In_Team_children and load into TeamPlayer, with TeamID = keyVal
				foreach(Object UC_players_In_Team_child in UC_players_In_Team_children)
				{
					// Each child row must be an Object[] whose four values follow the TeamID,
					// PlayerID, PlayerNumber, RoleID order of the insert below.
					aUC_players_In_Team_child = (Object[])UC_players_In_Team_child;
					// A failing row is reported and skipped, so the remaining players are still
					// inserted.
					try
					{
						GlobalObjectsSQL.ExecuteSingleRowInsert(
							"TeamPlayer",
							new String[]{
								"TeamID",
								"PlayerID",
								"PlayerNumber",
								"RoleID"
							},
							aUC_players_In_Team_child,
							null
						);
					}
					catch(Exception ex)
					{
						// Element 2 is PlayerNumber, following the TeamPlayer column order.
						MessageBox.Show("Possible duplicate entry in row " + aUC_players_In_Team_child[2].ToString() + ".\n\nMessage: " + ex.Message + "\n\n" + ex.InnerException, ex.GetType().ToString(), MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
					
				}
			}
			else
			{
				// An unmanaged team is linked to its club's "Generic Player". Existing TeamPlayer
				// rows are left in place.
				Object[] genericPlayer = GlobalObjectsSQL.ExecuteSingleTableRead(new String[]{"ID"}, "Player", "ClubID = '" + this.cb_ClubID.SelectedValue + "' AND DisplayName = 'Generic Player'");
				if(genericPlayer.Length > 0)
				{
					// Only the first matching generic player is used. A null column list is passed
					// for this existence check.
					Object[] existingLink = GlobalObjectsSQL.ExecuteSingleTableRead(null, "TeamPlayer", "TeamID = '" + this.keyVal.ToString() + "' AND PlayerID = '" + ((object[])genericPlayer[0]).GetValue(0).ToString() + "'");
					// The placeholder is added only once, with PlayerNumber 0.
					if(existingLink.Length == 0)
					{
						// RoleID is left out of this insert.
						GlobalObjectsSQL.ExecuteSingleRowInsert( "TeamPlayer", new String[]{"TeamID", "PlayerID", "PlayerNumber"}, new Object[]{this.keyVal.ToString(), ((object[])genericPlayer[0]).GetValue(0).ToString(), 0 }, null);
					}
				}
				else
				{
					// Without that player the team row is still saved, but nothing is added to
					// TeamPlayer.
					MessageBox.Show("Generic Player not found:\n\tAn un-managed team must belong to an un-managed club.\n\tPlease save the club as un-managed first.");
				}
			}
			
			// Cleared after either branch, including when some player rows failed and were
			// reported.
			this.changesMade = false;
		}
		
		void tb_LogoURL_TextChanged(object sender, EventArgs e)
		{
			// Blank text leaves the previous image shown. The text is still saved as typed.
			if(!this.tb_LogoURL.Text.Trim().Equals("")) this.pb_Logo.ImageLocation = this.tb_LogoURL.Text;
			// Called directly with null arguments; GenericItem_Changed reads neither of them.
			GenericItem_Changed(null, null);
		}
		
		
		/// <summary>
		/// Starts true for a new team and false after a load. It covers only this form's own
		/// fields.
		/// </summary>
		Boolean changesMade;
		public Boolean ChangesPending()
		{
			// Changes are pending if this form or the players tab reports them.
			return (this.uc_Players_In_Team == null) ? changesMade : changesMade || ((GeneratedTab)(this.uc_Players_In_Team)).ChangesPending();
		}
		private System.Windows.Forms.TableLayoutPanel _tableLayoutPanel;
		private System.Windows.Forms.TabControl _tabControl;
		private System.Windows.Forms.PictureBox pb_Logo;
		private System.Windows.Forms.Button b_BrowseLogoURL;
		private System.Windows.Forms.SplitContainer _splitContainer;
		private Button b_SendEmail;
		
		/// <summary>
		/// This also runs when the keyed constructor loads a false IsManaged, so an unmanaged team
		/// opens with only the Details tab.
		/// </summary>
		void chkb_IsManaged_CheckedChanged(object sender, EventArgs e)
		{
			// Emailing only makes sense for a managed team, which has real players.
			this.b_SendEmail.Visible = this.chkb_IsManaged.Checked;
			
			// The tabs are cleared and re-added so they always appear in the order Details,
			// Players, Availability.
			_tabControl.Controls.Clear();
			
			_tabControl.Controls.Add(tp_Team);
			
			if(!chkb_IsManaged.Checked)
			{
				_tabControl.Controls.Remove(tp_Players_In_Team);
				_tabControl.Controls.Remove(tp_Player_Availability);
			}
			else
			{
				_tabControl.Controls.Add(tp_Players_In_Team);
				_tabControl.Controls.Add(tp_Player_Availability);
			}
			
			GenericItem_Changed(null, null);
		}
		
		/// <summary>
		/// Handles the pickers and the name and abbreviation boxes. The logo and checkbox handlers
		/// call it with null arguments.
		/// </summary>
		void GenericItem_Changed(object sender, EventArgs e)
		{
			// The flag only ever goes from false to true here; Save and the keyed constructor
			// clear it.
			if(!changesMade) changesMade = true;
		}
		
		/// <summary>
		/// Builds one read-only contact per player, ordered by PlayerNumber. Each availability
		/// record becomes an "unavailable" task spanning StartDate to EndDate.
		/// </summary>
		private void Add_Availability_Control()
		{
			BrineBex.Controls.AvailabilityContactCollection contacts = new BrineBex.Controls.AvailabilityContactCollection();
			
			// Called only from the keyed constructor, so keyVal already holds the loaded team's ID
			// here.
			Object[] players = GlobalObjectsSQL.ExecuteSingleTableRead(new String[] {"Player.ID", "Player.DisplayName"},"TeamPlayer join Player on TeamPlayer.PlayerID = Player.ID", "TeamPlayer.TeamID = '" + keyVal.ToString() + "'", "TeamPlayer.PlayerNumber asc");
			for(int i = 0; i < players.Length; i++)
			{
			
				Object[] player = (Object[])players[i];
				
				// Runs one query per player, so the number of reads grows with the size of the
				// team.
				Object[] availabilities = GlobalObjectsSQL.ExecuteSingleTableRead(new String[] {"PlayerID", "StartDate", "EndDate", "Comments"}, "PlayerAvailability", "PlayerID = '" + player[0].ToString() + "'");
				BrineBex.Controls.AvailabilityContact contact = new BrineBex.Controls.AvailabilityContact(player[1].ToString());
				foreach(Object record in availabilities)
				{
					Object[] availability = (Object[])record;
					// StartDate and EndDate must be non-null dates for these casts to work. A null
					// Comments value becomes empty text. A player shown as X gets the title
					// "Player X unavailable."
					contact.Tasks.Add(new BrineBex.Controls.AvailabilityTask( (DateTime)availability[1],  (DateTime)availability[2], "Player " + player[1].ToString() + " unavailable.", availability[3].ToString() ));
				}
				contacts.Add(contact);
			}
			
			uc_Player_Availability = new BrineBex.Controls.AvailabilityControl();
			
			// The contacts come from the team's TeamPlayer rows, so users cannot add, delete or
			// edit them here.
			uc_Player_Availability.AllowUserToAddContacts = false;
			uc_Player_Availability.AllowUserToDeleteContacts = false;
			uc_Player_Availability.AllowUserToEditContacts = false;
						
			uc_Player_Availability.Dock = DockStyle.Fill;
			
			uc_Player_Availability.Contacts = contacts;
			// Opens in week view.
			uc_Player_Availability.Mode = BrineBex.Controls.AvailabilityMode.Week; 
			
			this.tp_Player_Availability.Controls.Add( uc_Player_Availability );
		}
		
	}
	
}
