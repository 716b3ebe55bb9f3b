/*
 * Shows one facility's bookings in an editable grid above a week-view availability control. The
 * constructor fills the team choices and the grid, then draws the scheduler. Cell edits and row
 * deletions set a shared pending flag. The right-click menu adds rows or queues the hidden IDs of
 * deleted rows in a list. Save issues one DELETE for the queued IDs, then hands every grid row
 * back to the caller as an object array. RefreshScheduler rebuilds the scheduler from the grid
 * plus the bookings of the other facilities in the same club.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using BrineBex.RenveTia.Objects;
using BrineBex.Controls;
using System.Collections.Generic;
namespace BrineBex.GeneratedForms
{
	public class Facility_Bookings : UserControl, GeneratedTab
	{
		private DataGridViewTextBoxColumn tbcol_FacilitiesID;
		private DataGridViewTextBoxColumn tbcol_BookingOwner;
		private DataGridViewComboBoxColumn cbcol_BookingTeam;
		private DataGridViewTextBoxColumn tbcol_StartTime;
		private DataGridViewTextBoxColumn tbcol_EndTime;
		private DataGridViewTextBoxColumn tbcol_Details;
		private DataGridViewTextBoxColumn tbcol_ID;
		private SplitContainer _splitContainer;
		private AvailabilityControl _scheduler;
		private DataGridView _dataGridView;
		private ContextMenuStrip cms_ItemMenu;
		private System.ComponentModel.IContainer components;
		private ToolStripMenuItem tsmi_AddNew;
		private ToolStripMenuItem tsmi_Delete;
		private string facility_Name;
		private bool changesMade = false;
		/// <summary>
		/// Grid-relative point of the last right-click; the Delete handler hit-tests it again to
		/// find its row. It is (-1,-1) until the first right-click.
		/// </summary>
		private Point lastHit = new Point(-1, -1);
		/// <summary>
		/// Nothing here sets this false, so RefreshScheduler also loads the other facilities'
		/// bookings.
		/// </summary>
		private bool showForAllFacilities = true;
		/// <summary>
		/// Hidden IDs of deleted rows, kept until Save deletes them from FacilityBookings.
		/// </summary>
		List<string> keysToDelete = new List<string>();
		/// <summary>
		/// Each array element must be an object[] in grid column order: ID, FacilitiesID, owner,
		/// team, start, end, details. A null entry throws on ToString.
		/// </summary>
		public Facility_Bookings(object[] array, string name)
		{
			this.InitializeComponent();
			// Team items are loaded before the rows so the combo column has its choices when team
			// values are written.
			AddDefaultValues_BookingTeam();
			facility_Name = name;
			for (int i = 0; i < array.Length; i++)
			{
				object[] row = (object[])array[i];
				_dataGridView.Rows.Add();
				// Rows[i] matches the row just added because the grid starts empty and shows no
				// new-row placeholder.
				_dataGridView.Rows[i].Cells[0].Value = row[0].ToString();
				_dataGridView.Rows[i].Cells[1].Value = row[1].ToString();
				_dataGridView.Rows[i].Cells[2].Value = row[2].ToString();
				_dataGridView.Rows[i].Cells[3].Value = row[3].ToString();
				_dataGridView.Rows[i].Cells[4].Value = row[4].ToString();
				_dataGridView.Rows[i].Cells[5].Value = row[5].ToString();
				_dataGridView.Rows[i].Cells[6].Value = row[6].ToString();
			}
			RefreshScheduler();
			// Rows loaded here count as unchanged, so only later user actions make ChangesPending
			// true.
			changesMade = false;
		}
		/// <summary>
		/// Doubles single quotes so a value can sit inside a quoted SQL literal, for example O'Neil
		/// becomes O''Neil. Null becomes an empty string.
		/// </summary>
		private static string SqlEscape(string value)
		{
			return value == null ? "" : value.Replace("'", "''");
		}
		private void AddDefaultValues_BookingTeam()
		{


			// The empty filter reads Name and ID from every Team row. The ID must be a Guid or the
			// cast below throws. Each item shows the name and carries the Guid's text as its
			// value.
			var allRows = GlobalObjectsSQL.ExecuteSingleTableRead(
				new[] { "Name", "ID" },
				"Team",
				"");
			{
				cbcol_BookingTeam.Items.Clear();
				for (int i = 0; i < allRows.Length; i++)
				{
                    object[] team = (object[])allRows[i];
					cbcol_BookingTeam.Items.Add(new DisplayValueObject(team[0].ToString(), ((Guid)team[1]).ToString()));
				}
				cbcol_BookingTeam.DisplayMember = "Display";
				cbcol_BookingTeam.ValueMember = "Value";
			}
		}
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			BrineBex.Controls.AvailabilityContactCollection localContacts = new BrineBex.Controls.AvailabilityContactCollection();
			this.tbcol_ID = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.tbcol_FacilitiesID = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.tbcol_BookingOwner = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.cbcol_BookingTeam = new System.Windows.Forms.DataGridViewComboBoxColumn();
			this.tbcol_StartTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.tbcol_EndTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.tbcol_Details = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._dataGridView = new System.Windows.Forms.DataGridView();
            this._scheduler = new BrineBex.Controls.AvailabilityControl();
            this._splitContainer = new System.Windows.Forms.SplitContainer();
            this.cms_ItemMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmi_AddNew = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmi_Delete = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this._dataGridView)).BeginInit();
            this._splitContainer.Panel1.SuspendLayout();
            this._splitContainer.Panel2.SuspendLayout();
            this._splitContainer.SuspendLayout();
            this.cms_ItemMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // tbcol_ID
            // 
            this.tbcol_ID.HeaderText = "ID";
            this.tbcol_ID.Name = "tbcol_ID";
            this.tbcol_ID.ReadOnly = true;
            this.tbcol_ID.Visible = false;
            // 
            // tbcol_FacilitiesID
            // 
            this.tbcol_FacilitiesID.HeaderText = "FacilitiesID";
            this.tbcol_FacilitiesID.Name = "tbcol_FacilitiesID";
            this.tbcol_FacilitiesID.ReadOnly = true;
            this.tbcol_FacilitiesID.Visible = false;
            // 
            // tbcol_BookingOwner
            // 
            this.tbcol_BookingOwner.HeaderText = "BookingOwner";
            this.tbcol_BookingOwner.Name = "tbcol_BookingOwner";
            // 
            // cbcol_BookingTeam
            // 
            this.cbcol_BookingTeam.HeaderText = "BookingTeam";
            this.cbcol_BookingTeam.Name = "cbcol_BookingTeam";
            // 
            // tbcol_StartTime
            // 
            this.tbcol_StartTime.HeaderText = "StartTime";
            this.tbcol_StartTime.Name = "tbcol_StartTime";
            this.tbcol_StartTime.ValueType = typeof(DateTime);
            // 
            // tbcol_EndTime
            // 
            this.tbcol_EndTime.HeaderText = "EndTime";
            this.tbcol_EndTime.Name = "tbcol_EndTime";
            this.tbcol_EndTime.ValueType = typeof(DateTime);
            // 
            // tbcol_Details
            // 
            this.tbcol_Details.HeaderText = "Details";
            this.tbcol_Details.Name = "tbcol_Details";
            // 
            // _dataGridView
            // 
            this._dataGridView.AllowUserToAddRows = false;
            this._dataGridView.AllowUserToDeleteRows = false;
            this._dataGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this._dataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this._dataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.tbcol_ID,
            this.tbcol_FacilitiesID,
            this.tbcol_BookingOwner,
            this.cbcol_BookingTeam,
            this.tbcol_StartTime,
            this.tbcol_EndTime,
            this.tbcol_Details});
            this._dataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this._dataGridView.Location = new System.Drawing.Point(0, 0);
            this._dataGridView.Name = "_dataGridView";
            this._dataGridView.Size = new System.Drawing.Size(150, 50);
            this._dataGridView.TabIndex = 0;
            this._dataGridView.MouseClick += new System.Windows.Forms.MouseEventHandler(this._dataGridView_MouseClick);
            this._dataGridView.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this._dataGridView_CellEndEdit);
            // 
            // _scheduler
            // 
            this._scheduler.AllowUserToAddContacts = false;
            this._scheduler.AllowUserToDeleteContacts = false;
            this._scheduler.AllowUserToEditContacts = false;
            this._scheduler.Contacts = localContacts;
            this._scheduler.Dock = System.Windows.Forms.DockStyle.Fill;
            this._scheduler.Location = new System.Drawing.Point(0, 0);
            this._scheduler.Mode = BrineBex.Controls.AvailabilityMode.Week;
            this._scheduler.MutilSelect = false;
            this._scheduler.Name = "_scheduler";
            this._scheduler.Size = new System.Drawing.Size(150, 46);
            this._scheduler.TabIndex = 0;
            // 
            // _splitContainer
            // 
            this._splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this._splitContainer.Name = "_splitContainer";
            this._splitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // _splitContainer.Panel1
            // 
            this._splitContainer.Panel1.Controls.Add(this._dataGridView);
            // 
            // _splitContainer.Panel2
            // 
            this._splitContainer.Panel2.Controls.Add(this._scheduler);
            // 
            // cms_ItemMenu
            // 
            this.cms_ItemMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmi_AddNew,
            this.tsmi_Delete});
            this.cms_ItemMenu.Name = "cms_ItemMenu";
            this.cms_ItemMenu.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            this.cms_ItemMenu.ShowImageMargin = false;
            // 
            // tsmi_AddNew
            // 
            this.tsmi_AddNew.Name = "tsmi_AddNew";
            this.tsmi_AddNew.Size = new System.Drawing.Size(148, 22);
            this.tsmi_AddNew.Text = "Add New";
            this.tsmi_AddNew.Click += new System.EventHandler(this.tsmi_AddNew_Click);
            // 
            // tsmi_Delete
            // 
            this.tsmi_Delete.Name = "tsmi_Delete";
            this.tsmi_Delete.Size = new System.Drawing.Size(148, 22);
            this.tsmi_Delete.Text = "Delete";
            this.tsmi_Delete.Click += new System.EventHandler(this.tsmi_Delete_Click);
            // 
            // Facility_Bookings
            // 
            this.Controls.Add(this._splitContainer);
            this.Name = "Facility_Bookings";
            this.Size = new System.Drawing.Size(912, 452);
            ((System.ComponentModel.ISupportInitialize)(this._dataGridView)).EndInit();
            this._splitContainer.Panel1.ResumeLayout(false);
            this._splitContainer.Panel2.ResumeLayout(false);
            this._splitContainer.ResumeLayout(false);
            this.cms_ItemMenu.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		/// <summary>
		/// Also called directly, with null arguments, after a row is deleted.
		/// </summary>
		private void _dataGridView_CellEndEdit(object sender, DataGridViewCellEventArgs e)
		{
			if (!changesMade)
				changesMade = true;
		}
		private void _dataGridView_MouseClick(object sender, MouseEventArgs e)
		{
			// A right-click on a row header offers Add and Delete. Anywhere else it offers only
			// Add. The shared items are re-added on each click.
			if (e.Button == MouseButtons.Right)
			{
				var hit = _dataGridView.HitTest(e.X, e.Y);
				if (hit.Type == DataGridViewHitTestType.RowHeader)
				{
					lastHit = new Point(e.X, e.Y);
					cms_ItemMenu.Items.Clear();
					cms_ItemMenu.Items.AddRange(new ToolStripItem[]
					{
						tsmi_AddNew,
						tsmi_Delete
					});
					// The grid fills Panel1 from (0,0), so grid coordinates also place the menu
					// correctly within the parent.
					cms_ItemMenu.Show(_dataGridView.Parent, new Point(e.X, e.Y));
				}
				else
				{
					lastHit = new Point(e.X, e.Y);
					cms_ItemMenu.Items.Clear();
					cms_ItemMenu.Items.AddRange(new ToolStripItem[]
					{
					tsmi_AddNew,
					});
					cms_ItemMenu.Show(_dataGridView.Parent, new Point(e.X, e.Y));
				}
			}
		}
		private void tsmi_Delete_Click(object sender, EventArgs e)
		{
			DataGridView.HitTestInfo hit = _dataGridView.HitTest(lastHit.X, lastHit.Y);
			// Both a cell and a row header at the stored point resolve to a row. Other hit types
			// do nothing.
			if (hit.Type == DataGridViewHitTestType.Cell || hit.Type == DataGridViewHitTestType.RowHeader)
			{
				DialogResult dialogResult = MessageBox.Show("Are you sure want to delete this booking?\n", "Confirm Delete", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
				if (dialogResult == DialogResult.Yes)
				{
					// A row added through Add New has no ID yet. It is just removed and nothing is
					// queued for the database.
					if (_dataGridView.Rows[hit.RowIndex].Cells[0].Value != null)
						keysToDelete.Add(_dataGridView.Rows[hit.RowIndex].Cells[0].Value.ToString());

					_dataGridView.Rows.RemoveAt(hit.RowIndex);
					_dataGridView_CellEndEdit(null, null);
				}
			}
		}
		private void tsmi_AddNew_Click(object sender, EventArgs e)
		{
			_dataGridView.Rows.Add();
		}
		public object[] Save()
		{
			// A booking that ends before it starts throws here, before anything is deleted.
			this.RefreshScheduler();
			if (keysToDelete.Count > 0)
			{
				// Joins the queued IDs into one condition. For IDs a and b this gives ID = 'a' OR
				// ID = 'b'.
				string whereClause = "";
				for (int i = 0; i < keysToDelete.Count; i++)
				{
					whereClause += ("ID = '" + SqlEscape(keysToDelete[i]) + "'");

					if (i < keysToDelete.Count - 1)
						whereClause += " OR ";
				}

				GlobalObjectsSQL.ExecuteNonQueryCommand("Delete From [FacilityBookings] Where " + whereClause);
				keysToDelete = new List<string>();
			}

			List<object> returnValues = new List<object>();
		    foreach (DataGridViewRow dataGridViewRow in _dataGridView.Rows)
		    {
		        // Output keeps the grid column order. FacilitiesID is left null, and the team
		        // becomes its ID. Start and end become DateTime values, or null when the text does
		        // not parse.
		        returnValues.Add(new object[]
		        {
		            dataGridViewRow.Cells[0].Value,
		            null,
		            dataGridViewRow.Cells[2].Value,
		            BookingTeamID(dataGridViewRow.Cells[3].Value),
		            DateTime.TryParse(dataGridViewRow.Cells[4].Value?.ToString(), out var resultStart) ? resultStart : (DateTime?) null,
		            DateTime.TryParse(dataGridViewRow.Cells[5].Value?.ToString(), out var resultEnd) ? resultEnd : (DateTime?) null,
		            dataGridViewRow.Cells[6].Value
		        });
		    }

		    if (keysToDelete.Count > 0)
			{
				foreach (string str in keysToDelete)
				{
					returnValues.Add(new object[]
					{
						str
					});
				}

				keysToDelete = new List<string>();
			}

			changesMade = false;
			return returnValues.ToArray();
		}
		/// <summary>
		/// The team ID of a booking-team cell, or null when it holds no team. Mono's combo cell
		/// keeps the picked item's text, not its ValueMember, so the team is found among the items.
		/// </summary>
		private object BookingTeamID(object cell)
		{
			// Matching either the stored ID or the shown name resolves both a loaded value and a
			// value the user picked. If two teams share a name, the first listed wins.
			foreach (DisplayValueObject team in cbcol_BookingTeam.Items)
				if (team.Value.Equals(cell?.ToString()) || team.Display.Equals(cell?.ToString())) return team.Value;
			return null;
		}
		public bool ChangesPending()
		{
			return changesMade;
		}
		/// <summary>
		/// The first contact comes from the grid rather than the database, so unsaved edits show in
		/// the schedule. A row whose start does not parse is skipped.
		/// </summary>
		public void RefreshScheduler()
		{
			_scheduler.Contacts.Clear();
			BrineBex.Controls.AvailabilityContactCollection temp = new BrineBex.Controls.AvailabilityContactCollection();
			temp.Add(new BrineBex.Controls.AvailabilityContact(facility_Name));
		    foreach (DataGridViewRow dataGridViewRow in _dataGridView.Rows)
		    {
		        if (DateTime.TryParse(dataGridViewRow.Cells[4].Value?.ToString(), out var start))
		        {
		            // A missing or unparsable end falls back to the task constructor that takes
		            // only a start.
		            if (dataGridViewRow.Cells[5].Value != null && DateTime.TryParse(dataGridViewRow.Cells[5].Value.ToString(), out var end))
		                temp[0].Tasks.Add(new BrineBex.Controls.AvailabilityTask(start, end, dataGridViewRow.Cells[2].Value == null ? "" : dataGridViewRow.Cells[2].Value.ToString(), dataGridViewRow.Cells[6].Value == null ? "" : dataGridViewRow.Cells[6].Value.ToString()));
		            else
		                temp[0].Tasks.Add(new BrineBex.Controls.AvailabilityTask(start, dataGridViewRow.Cells[2].Value == null ? "" : dataGridViewRow.Cells[2].Value.ToString(), dataGridViewRow.Cells[6].Value == null ? "" : dataGridViewRow.Cells[6].Value.ToString()));
		        }
		    }

		    if (showForAllFacilities)
			{
			    // Finds this facility by exact name. If no row or more than one row matches, only
			    // this facility's own bookings are shown.
			    var allFacilities =
			        GlobalObjectsSQL.ExecuteSingleTableRead(new[] {"ID", "ClubID", "Name"}, "Facilities",
			            "[Name] = '" + SqlEscape(facility_Name) + "'");
			    if (allFacilities.Length == 1)
				{
					// Loads the other facilities with the same ClubID, excluding this one, in name
					// order. Each becomes its own contact built from its stored bookings.
					object[] otherFacilities = GlobalObjectsSQL.ExecuteSingleTableRead(new string[]
					{
						"ID",
						"Name"
					}, "Facilities", string.Concat(new string[]
					{
						"[ClubID] = '",
                        SqlEscape(((Object[])allFacilities[0])[1].ToString()),
						"' AND NOT (ID = '",
						SqlEscape(((Object[])allFacilities[0])[0].ToString()),
						"')"
					}), "[Name] asc");
					for (int j = 0; j < otherFacilities.Length; j++)
					{
						object[] facility = (object[])otherFacilities[j];
						object[] bookings = GlobalObjectsSQL.ExecuteSingleTableRead(new string[]
						{
							"ID",
							"FacilitiesID",
							"BookingOwner",
							"BookingTeam",
							"StartTime",
							"EndTime",
							"Details"
						}, "FacilityBookings", "FacilitiesID = '" + SqlEscape(facility[0].ToString()) + "'");
						BrineBex.Controls.AvailabilityContact availabilityContact = new BrineBex.Controls.AvailabilityContact(facility[1].ToString());
						for (int k = 0; k < bookings.Length; k++)
						{
                            object[] booking = (object[])bookings[k];
							if (DateTime.TryParse(booking[4].ToString(), out var start))
							{
								DateTime end;
								if (DateTime.TryParse(booking[5].ToString(), out end))
								{
									availabilityContact.Tasks.Add(new BrineBex.Controls.AvailabilityTask(start, end, booking[2].ToString(), booking[6].ToString()));
								}
								else
								{
									availabilityContact.Tasks.Add(new BrineBex.Controls.AvailabilityTask(start, booking[2].ToString(), booking[6].ToString()));
								}
							}
						}
						temp.Add(availabilityContact);
					}
				}
			}
			// The cleared collection is replaced with the newly built one, so the scheduler shows
			// the complete rebuilt set at once.
			_scheduler.Contacts = temp;
		}
	}
}
