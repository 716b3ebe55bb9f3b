/*
 * A WinForms panel that edits one facility record, with a club picked from a drop-down and three
 * text fields, plus a second tab that holds the facility's bookings. The parameterless constructor
 * builds the controls and fills the club list, and the keyed constructor then loads the facility
 * row and creates the bookings control. Edits set a shared changesMade flag, Save clears it after
 * writing, and ChangesPending combines it with the bookings control's own pending state.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using BrineBex.RenveTia.Objects;
using BrineBex.Controls;
using BrineBex.ModelEngine.FolderTools;

namespace BrineBex.GeneratedForms
{
	public class Facilities : UserControl, GeneratedForm
	{
		#region Control Declarations
		private Label lbl_ClubID;
		private ComboBox cb_ClubID;
		private Label lbl_Name;
		private TextBox tb_Name;
		private Label lbl_Location;
		private TextBox tb_Location;
		private Label lbl_Details;
		private TextBox tb_Details;
		private TabPage tp_Facilities;
		private TableLayoutPanel _tableLayoutPanel;
		private TabControl _tabControl;
		#endregion

		public string ParentKey
		{
			set
			{
				// A null parent key leaves the current club selection unchanged.
				if (value == null)
					return;
				else
					cb_ClubID.SelectedValue = value;
			}
		}

		#region Table Declarations
		private TabPage tp_Facility_Bookings;
		private Guid keyVal;
		#endregion

		#region Child Tables Declarations
		/// <summary>
		/// Created only by the keyed constructor, so it stays null for a new facility; Save and
		/// ChangesPending both check for that.
		/// </summary>
		private UserControl uc_Facility_Bookings;  
		#endregion

		private bool changesMade = false;
		public Facilities()
		{
			InitializeComponent();
			AddDefaultValues_ClubID();
			// A blank form starts as changed so a new record counts as pending even before any
			// edit; the keyed constructor clears this again once its fields are filled.
			changesMade = true;
		}
		/// <summary>
		/// The key must be a Guid string, or new Guid throws before anything is read; the chained
		/// constructor runs first so the club list exists before a club is selected.
		/// </summary>
		public Facilities(string key)
			: this()
		{
			keyVal = new Guid(key);
			#region Main Row Population in constructor
			object[] x = GlobalObjectsSQL.ExecuteSingleTableRead(new string[] { "ID", "ClubID", "Name", "Location", "Details" }, "Facilities", "ID = '" + key + "'");
			// The read returns a list of rows; only the first row is used for the fields below.
			if (x.Length > 0)
				x = (object[])x[0];
			// Indexes 1 to 4 follow the column order requested above, with index 0 being the ID.
			cb_ClubID.SelectedValue = x[1].ToString();
			tb_Name.Text = x[2].ToString();
			tb_Location.Text = x[3].ToString();
			tb_Details.Text = x[4].ToString();
			#endregion
			#region Child Tables Row Population in constructor
			// Bookings are filtered by this facility's ID, and the facility name from index 2 is
			// passed as the second argument.
			uc_Facility_Bookings = new Facility_Bookings(GlobalObjectsSQL.ExecuteSingleTableRead(new string[] { "ID", "FacilitiesID", "BookingOwner", "BookingTeam", "StartTime", "EndTime", "Details" }, "FacilityBookings", "FacilitiesID = '" + x[0].ToString() + "'"), x[2].ToString());
			uc_Facility_Bookings.Dock = DockStyle.Fill;
			tp_Facility_Bookings.Controls.Add(uc_Facility_Bookings);
			#endregion
			// Filling the fields above fires TextChanged and SelectedIndexChanged, which set the
			// flag, so it is cleared here and loading alone does not count as a change.
			changesMade = false;
		}
		
		#region Methods
		private void AddDefaultValues_ClubID()
		{
			// The first returned element is used as both the display column and the sort column,
			// and the second is appended after the table name in the read.
			object[] keys = FolderEngine.DecryptDisplayCode("Name","Club");
			object[] tables = GlobalObjectsSQL.ExecuteSingleTableRead( new string[] { keys[0].ToString(), "Club.ID" }, "Club " + keys[1].ToString(), "", keys[0].ToString() + " asc");
			cb_ClubID.Items.Clear();
			
			DisplayValueObject[] array = new DisplayValueObject[tables.Length];
			for (int i = 0; i < tables.Length; i++)
			{
				object[] row = (object[])tables[i];
				// Club IDs are stored as Guids and shown as strings so they match the combo's
				// string values.
				array[i] = new DisplayValueObject(row[0].ToString(), ((Guid)row[1]).ToString());
			}
			// Binding through DisplayMember and ValueMember makes SelectedValue the club ID string
			// that the parent key and Save use.
			cb_ClubID.DataSource = array;
			cb_ClubID.DisplayMember = "Display";
			cb_ClubID.ValueMember = "Value";
			
		}
		
		#endregion
		
		#region Component Designer generated code

		private void InitializeComponent()
		{
			this.lbl_ClubID = new System.Windows.Forms.Label();
			this.cb_ClubID = new System.Windows.Forms.ComboBox();
			this.lbl_Name = new System.Windows.Forms.Label();
			this.tb_Name = new System.Windows.Forms.TextBox();
			this.lbl_Location = new System.Windows.Forms.Label();
			this.tb_Location = new System.Windows.Forms.TextBox();
			this.lbl_Details = new System.Windows.Forms.Label();
			this.tb_Details = new System.Windows.Forms.TextBox();
			this.tp_Facilities = new System.Windows.Forms.TabPage();
			this.tp_Facility_Bookings = new System.Windows.Forms.TabPage();
			this._tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
			this._tabControl = new System.Windows.Forms.TabControl();
			this._tableLayoutPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// _tableLayoutPanel
			// 
			this._tableLayoutPanel.AutoScroll = true;
			this._tableLayoutPanel.ColumnCount = 2;
			this._tableLayoutPanel.ColumnStyles.Add(new ColumnStyle());
			this._tableLayoutPanel.ColumnStyles.Add(new ColumnStyle());
			this._tableLayoutPanel.Controls.Add(this.lbl_ClubID, 0, 0);
			this._tableLayoutPanel.Controls.Add(this.cb_ClubID, 1, 0);
			this._tableLayoutPanel.Controls.Add(this.lbl_Name, 0, 1);
			this._tableLayoutPanel.Controls.Add(this.tb_Name, 1, 1);
			this._tableLayoutPanel.Controls.Add(this.lbl_Location, 0, 2);
			this._tableLayoutPanel.Controls.Add(this.tb_Location, 1, 2);
			this._tableLayoutPanel.Controls.Add(this.lbl_Details, 0, 3);
			this._tableLayoutPanel.Controls.Add(this.tb_Details, 1, 3);
			this._tableLayoutPanel.RowCount = 4;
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
			this.cb_ClubID.SelectedIndexChanged += GenericItem_Changed;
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
			this.tb_Name.MaxLength = 255;
			this.tb_Name.Size = new Size(250, 60);
			this.tb_Name.ScrollBars = ScrollBars.Vertical;
			this.tb_Name.TabIndex = 1;
			this.tb_Name.TextChanged += GenericItem_Changed;
			// 
			// lbl_Location
			// 
			this.lbl_Location.Name = "lbl_Location";
			this.lbl_Location.Text = "Location";
			this.lbl_Location.AutoSize = true;
			this.lbl_Location.TabIndex = 2;
			// 
			// tb_Location
			// 
			this.tb_Location.Name = "tb_Location";
			this.tb_Location.Multiline = true;
			this.tb_Location.MaxLength = 255;
			this.tb_Location.Size = new Size(250, 60);
			this.tb_Location.ScrollBars = ScrollBars.Vertical;
			this.tb_Location.TabIndex = 3;
			this.tb_Location.TextChanged += GenericItem_Changed;
			// 
			// lbl_Details
			// 
			this.lbl_Details.Name = "lbl_Details";
			this.lbl_Details.Text = "Details";
			this.lbl_Details.AutoSize = true;
			this.lbl_Details.TabIndex = 4;
			// 
			// tb_Details
			// 
			this.tb_Details.Name = "tb_Details";
			this.tb_Details.Multiline = true;
			this.tb_Details.MaxLength = 255;
			this.tb_Details.Size = new Size(250, 60);
			this.tb_Details.ScrollBars = ScrollBars.Vertical;
			this.tb_Details.TabIndex = 5;
			this.tb_Details.TextChanged += GenericItem_Changed;
			// 
			// tp_Facilities
			// 
			this.tp_Facilities.Name = "tp_Facilities";
			this.tp_Facilities.Text = "Facilities";
			this.tp_Facilities.Padding = new Padding(3);
			this.tp_Facilities.UseVisualStyleBackColor = true;
			// 
			// tp_Facility_Bookings
			// 
			this.tp_Facility_Bookings.Name = "tp_Facility_Bookings";
			this.tp_Facility_Bookings.Text = "Facility Bookings";
			this.tp_Facility_Bookings.Padding = new Padding(3);
			this.tp_Facility_Bookings.UseVisualStyleBackColor = true;
			// 
			// _tabControl
			// 
			this._tabControl.Controls.Add(this.tp_Facilities);
			this._tabControl.Controls.Add(this.tp_Facility_Bookings);
			this._tabControl.Dock = DockStyle.Fill;
			this._tabControl.Name = "_tabControl";
			this._tabControl.SelectedIndex = 0;
			// 
			// Facilities
			// 
			this.Controls.Add(this._tabControl);
			this.tp_Facilities.Controls.Add(this._tableLayoutPanel);
			this.Name = "Facilities";
			this._tableLayoutPanel.ResumeLayout(false);
			this._tableLayoutPanel.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		/// <summary>
		/// A new facility's insert writes no bookings, since that control is only created for keyed
		/// panels; on update, the bookings rows are collected before the facility row is written.
		/// </summary>
		public void Save()
		{
			// An empty key means the facility has never been saved; insert it and keep the
			// generated ID so the next save updates instead.
			if (keyVal.Equals(Guid.Empty))
			{
				// The final argument names the key column whose generated value is returned as
				// newPK.
				object newPK = GlobalObjectsSQL.ExecuteSingleRowInsert("Facilities", new string[] { "ClubID", "Name", "Location", "Details" }, new object[] { cb_ClubID.SelectedValue, tb_Name.Text, tb_Location.Text, tb_Details.Text }, "ID");
				keyVal = new Guid(newPK.ToString());
			}
			else
			{
				object[] _tables = uc_Facility_Bookings == null ? new object[0] : ((GeneratedTab)uc_Facility_Bookings).Save();
				GlobalObjectsSQL.ExecuteSingleRowUpdate("Facilities", new string[] { "ClubID", "Name", "Location", "Details" }, new object[] { cb_ClubID.SelectedValue, tb_Name.Text, tb_Location.Text, tb_Details.Text }, "ID", keyVal.ToString());
				foreach (object _item in _tables)
				{
					if (_item == null)
						continue;
					object[] item = (object[])_item;
					// A single-element row carries only an ID and marks a booking to delete.
					if (item.Length == 1)
					{
						GlobalObjectsSQL.ExecuteNonQueryCommand("DELETE FROM FacilityBookings WHERE ID ='" + item[0].ToString() + "'");
						continue;	
					}
					List<object> obj = new List<object>();
					obj.AddRange(item);
					// Each booking row arrives as ID, FacilitiesID, then data; overwriting index 1
					// with this facility's key and dropping the ID leaves exactly the six
					// insert/update columns.
					obj[1] = keyVal.ToString();
					obj.RemoveAt(0);
					object[] itemToSave = obj.ToArray();
					// A null ID means the booking has no database row yet, so it is inserted
					// rather than updated.
					if (item[0] == null)
						GlobalObjectsSQL.ExecuteSingleRowInsert("FacilityBookings", new string[] { "FacilitiesID", "BookingOwner", "BookingTeam", "StartTime", "EndTime", "Details" }, itemToSave, null);
					else
						GlobalObjectsSQL.ExecuteSingleRowUpdate("FacilityBookings", new string[] { "FacilitiesID", "BookingOwner", "BookingTeam", "StartTime", "EndTime", "Details" }, itemToSave, "ID ='" + item[0].ToString() + "'");
				}
			}
			changesMade = false;
		}
		public bool ChangesPending()
		{
			// The bookings control exists only when the panel was opened with a key, so a new
			// record reports just its own flag.
			if (uc_Facility_Bookings == null)
				return changesMade;
			return changesMade || ((GeneratedTab)uc_Facility_Bookings).ChangesPending();
		}
		/// <summary>
		/// Any club selection or text edit marks the panel as changed until the next Save or a
		/// keyed load.
		/// </summary>
		private void GenericItem_Changed(object sender, EventArgs e)
		{
			if (!changesMade)
				changesMade = true;
		}
	}
}
