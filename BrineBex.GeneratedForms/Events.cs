/*
 * Edits one Event record in a WinForms control. The parameterless constructor builds the controls
 * and fills the club list. The keyed constructor then loads the event row and its ordered
 * description rows into the controls, and Save writes them back. Start and end times are each
 * split across a date picker and a time picker, and the description is stored as rows of up to 255
 * characters. Every input's change event sets a flag that ChangesPending reports, and Save clears
 * it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using BrineBex.RenveTia.Objects;
namespace BrineBex.GeneratedForms
{
    public class Events : UserControl, GeneratedForm
    {
        private Label lbl_ClubID;
        private ComboBox cb_ClubID;
        private Label lbl_Name;
        private TextBox tb_Name;
        private Label lbl_Location;
        private TextBox tb_Location;
        private Label lbl_StartTime;
        private DateTimePicker dtp_StartDate;
        private DateTimePicker dtp_StartTime;
        private Label lbl_EndTime;
        private DateTimePicker dtp_EndDate;
        private DateTimePicker dtp_EndTime;
        private Label lbl_Description;
        private TextBox tb_Description;
        /// <summary>
        /// Stays at the default Guid.Empty for a new record. It is set from the key argument or
        /// from the ID returned by the first insert.
        /// </summary>
        private Guid keyVal;
        private TableLayoutPanel _tableLayoutPanel;
        /// <summary>
        /// Write-only, and compared against the combo box's Value member. A club is selected only
        /// if the value matches one of the Guid strings loaded by AddDefaultValues_ClubID.
        /// </summary>
        public string ParentKey
        {
            set
            {
                // A null key leaves the current club selection unchanged.
                if (value == null) return;
                cb_ClubID.SelectedValue = value;
            }
        }
        /// <summary>
        /// Set by the constructors, GenericItem_Changed and Save, and read by ChangesPending.
        /// </summary>
        private bool changesMade = false;
        /// <summary>
        /// Builds the controls before filling the club list, because AddDefaultValues_ClubID binds
        /// to cb_ClubID.
        /// </summary>
        public Events()
        {
            InitializeComponent();
            AddDefaultValues_ClubID();
            // A new record counts as pending even before any edit.
            changesMade = true;
        }
        /// <summary>
        /// Chains to the parameterless constructor so the club list exists before ClubID is
        /// selected below.
        /// </summary>
        public Events(string key)
            : this()
        {
            // Parsing comes first, so a key that is not in Guid format throws before either read
            // runs.
            keyVal = new Guid(key);
            object[] record = GlobalObjectsSQL.ExecuteSingleTableRead(new string[] { "ID", "ClubID", "Name", "Location", "StartTime", "EndTime" }, "Event", "ID = '" + key + "'");
            // Rows are ordered by CommentNumber so that joining them in the loop below rebuilds
            // the text in its saved order.
            object[] arrchildrenCommentDescription = GlobalObjectsSQL.ExecuteSingleTableRead(new string[] { "EventID", "CommentNumber", "Comment" }, "EventDescription", "EventID = '" + key + "' Order by [CommentNumber] asc");
            // Each element of the read result is one row as an object[]. Only the first row is
            // used.
            if (record.Length > 0)
            {
                record = (object[])record[0];
            }
            // Indexes follow the requested column order: 1 ClubID, 2 Name, 3 Location, 4
            // StartTime, 5 EndTime. Index 0, the ID, is not read.
            cb_ClubID.SelectedValue = record[1].ToString();
            tb_Name.Text = record[2].ToString();
            tb_Location.Text = record[3].ToString();
            // Both pickers in a pair get the same value. One shows its date part and the other its
            // time part.
            DateTime StartTime = (DateTime)record[4];
            DateTime EndTime = (DateTime)record[5];
            dtp_StartDate.Value = StartTime;
            dtp_StartTime.Value = StartTime;
            dtp_EndDate.Value = EndTime;
            dtp_EndTime.Value = EndTime;
            tb_Description.Text = "";
            // Index 2 of each row is the Comment column.
            foreach (object CommentDescription in arrchildrenCommentDescription)
            {
                object[] EventDescription = (object[])CommentDescription;
                tb_Description.Text += EventDescription[2].ToString();
            }
            // Filling the controls above fires GenericItem_Changed, so the flag is cleared only
            // after loading.
            changesMade = false;
        }
        private void AddDefaultValues_ClubID()
        {
            // Element 0 of the result is used as both the display column and the sort column.
            // Element 1 is appended after the table name in the FROM text.
            object[] decrCodeClubID = BrineBex.ModelEngine.FolderTools.FolderEngine.DecryptDisplayCode("Name", "Club");
            object[] arrdataClubID = GlobalObjectsSQL.ExecuteSingleTableRead(new string[] { decrCodeClubID[0].ToString(), "Club.ID" }, "Club " + decrCodeClubID[1].ToString(), "", decrCodeClubID[0].ToString() + " asc");
            cb_ClubID.Items.Clear();
            DisplayValueObject[] entriesClubID = new DisplayValueObject[arrdataClubID.Length];
            // Each club row gives one entry, with the display text from column 0 and the ID from
            // column 1.
            for (int i = 0; i < arrdataClubID.Length; i++)
            {
                object[] entryClubID = (object[])arrdataClubID[i];
                // The value is the Guid as a string, matching the strings assigned to
                // SelectedValue elsewhere.
                entriesClubID[i] = new DisplayValueObject(entryClubID[0].ToString(), ((Guid)entryClubID[1]).ToString());
            }
            // Data binding replaces the item list, and the Display and Value members name the
            // DisplayValueObject properties to show and return.
            cb_ClubID.DataSource = entriesClubID;
            cb_ClubID.DisplayMember = "Display";
            cb_ClubID.ValueMember = "Value";
        }
        /// <summary>
        /// Lays out a three-column, six-row table. Labels go in column 0, inputs in column 1 and
        /// time pickers in column 2, and the text boxes span two columns. Each input's change event
        /// is wired to GenericItem_Changed.
        /// </summary>
        private void InitializeComponent()
        {
            this.lbl_ClubID = new System.Windows.Forms.Label();
            this.cb_ClubID = new System.Windows.Forms.ComboBox();
            this.lbl_Name = new System.Windows.Forms.Label();
            this.tb_Name = new System.Windows.Forms.TextBox();
            this.lbl_Location = new System.Windows.Forms.Label();
            this.tb_Location = new System.Windows.Forms.TextBox();
            this.lbl_StartTime = new System.Windows.Forms.Label();
            this.dtp_StartDate = new System.Windows.Forms.DateTimePicker();
            this.dtp_StartTime = new System.Windows.Forms.DateTimePicker();
            this.lbl_EndTime = new System.Windows.Forms.Label();
            this.dtp_EndDate = new System.Windows.Forms.DateTimePicker();
            this.dtp_EndTime = new System.Windows.Forms.DateTimePicker();
            this.lbl_Description = new System.Windows.Forms.Label();
            this.tb_Description = new System.Windows.Forms.TextBox();
            this._tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._tableLayoutPanel.SuspendLayout();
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
            // lbl_Name
            // 
            this.lbl_Name.AutoSize = true;
            this.lbl_Name.Location = new System.Drawing.Point(3, 0);
            this.lbl_Name.Name = "lbl_Name";
            this.lbl_Name.Size = new System.Drawing.Size(35, 13);
            this.lbl_Name.TabIndex = 2;
            this.lbl_Name.Text = "Name";
            // 
            // tb_Name
            // 
            this._tableLayoutPanel.SetColumnSpan(this.tb_Name, 2);
            this.tb_Name.Location = new System.Drawing.Point(61, 3);
            this.tb_Name.MaxLength = 255;
            this.tb_Name.Multiline = true;
            this.tb_Name.Name = "tb_Name";
            this.tb_Name.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.tb_Name.Size = new System.Drawing.Size(381, 60);
            this.tb_Name.TabIndex = 3;
            this.tb_Name.TextChanged += new System.EventHandler(this.GenericItem_Changed);
            // 
            // lbl_Location
            // 
            this.lbl_Location.AutoSize = true;
            this.lbl_Location.Location = new System.Drawing.Point(3, 66);
            this.lbl_Location.Name = "lbl_Location";
            this.lbl_Location.Size = new System.Drawing.Size(48, 13);
            this.lbl_Location.TabIndex = 4;
            this.lbl_Location.Text = "Location";
            // 
            // tb_Location
            // 
            this._tableLayoutPanel.SetColumnSpan(this.tb_Location, 2);
            this.tb_Location.Location = new System.Drawing.Point(61, 69);
            this.tb_Location.MaxLength = 255;
            this.tb_Location.Multiline = true;
            this.tb_Location.Name = "tb_Location";
            this.tb_Location.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.tb_Location.Size = new System.Drawing.Size(381, 60);
            this.tb_Location.TabIndex = 5;
            this.tb_Location.TextChanged += new System.EventHandler(this.GenericItem_Changed);
            // 
            // lbl_StartTime
            // 
            this.lbl_StartTime.AutoSize = true;
            this.lbl_StartTime.Location = new System.Drawing.Point(3, 132);
            this.lbl_StartTime.Name = "lbl_StartTime";
            this.lbl_StartTime.Size = new System.Drawing.Size(52, 13);
            this.lbl_StartTime.TabIndex = 6;
            this.lbl_StartTime.Text = "Start Time";
            // 
            // dtp_StartDate
            // 
            this.dtp_StartDate.Location = new System.Drawing.Point(61, 135);
            this.dtp_StartDate.Name = "dtp_StartDate";
            this.dtp_StartDate.Size = new System.Drawing.Size(250, 20);
            this.dtp_StartDate.TabIndex = 7;
            this.dtp_StartDate.Value = System.DateTime.Now;
            this.dtp_StartDate.ValueChanged += new System.EventHandler(this.GenericItem_Changed);
            // 
            // dtp_StartTime
            // 
            this.dtp_StartTime.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this.dtp_StartTime.Location = new System.Drawing.Point(317, 135);
            this.dtp_StartTime.Name = "dtp_StartTime";
            this.dtp_StartTime.ShowUpDown = true;
            this.dtp_StartTime.Size = new System.Drawing.Size(125, 20);
            this.dtp_StartTime.TabIndex = 8;
            this.dtp_StartTime.Value = System.DateTime.Today;
            this.dtp_StartTime.ValueChanged += new System.EventHandler(this.GenericItem_Changed);
            // 
            // lbl_EndTime
            // 
            this.lbl_EndTime.AutoSize = true;
            this.lbl_EndTime.Location = new System.Drawing.Point(3, 158);
            this.lbl_EndTime.Name = "lbl_EndTime";
            this.lbl_EndTime.Size = new System.Drawing.Size(49, 13);
            this.lbl_EndTime.TabIndex = 9;
            this.lbl_EndTime.Text = "End Time";
            // 
            // dtp_EndDate
            // 
            this.dtp_EndDate.Location = new System.Drawing.Point(61, 161);
            this.dtp_EndDate.Name = "dtp_EndDate";
            this.dtp_EndDate.Size = new System.Drawing.Size(250, 20);
            this.dtp_EndDate.TabIndex = 10;
            this.dtp_EndDate.Value = System.DateTime.Now;
            this.dtp_EndDate.ValueChanged += new System.EventHandler(this.GenericItem_Changed);
            // 
            // dtp_EndTime
            // 
            this.dtp_EndTime.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this.dtp_EndTime.Location = new System.Drawing.Point(317, 161);
            this.dtp_EndTime.Name = "dtp_EndTime";
            this.dtp_EndTime.ShowUpDown = true;
            this.dtp_EndTime.Size = new System.Drawing.Size(125, 20);
            this.dtp_EndTime.TabIndex = 11;
            this.dtp_EndTime.Value = new System.DateTime(System.DateTime.Now.Year, System.DateTime.Now.Month, System.DateTime.Now.Day, 0, 0, 0, 0);
            this.dtp_EndTime.ValueChanged += new System.EventHandler(this.GenericItem_Changed);
            // 
            // lbl_Description
            // 
            this.lbl_Description.AutoSize = true;
            this.lbl_Description.Location = new System.Drawing.Point(3, 0);
            this.lbl_Description.Name = "lbl_Description";
            this.lbl_Description.Size = new System.Drawing.Size(35, 13);
            this.lbl_Description.TabIndex = 12;
            this.lbl_Description.Text = "Description";
            // 
            // tb_Description
            // 
            this._tableLayoutPanel.SetColumnSpan(this.tb_Description, 2);
            this.tb_Description.Location = new System.Drawing.Point(61, 3);
            this.tb_Description.Multiline = true;
            this.tb_Description.Name = "tb_Description";
            this.tb_Description.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.tb_Description.Size = new System.Drawing.Size(381, 150);
            this.tb_Description.TabIndex = 13;
            this.tb_Description.TextChanged += new System.EventHandler(this.GenericItem_Changed);
            // 
            // _tableLayoutPanel
            // 
            this._tableLayoutPanel.AutoScroll = true;
            this._tableLayoutPanel.AutoSize = true;
            this._tableLayoutPanel.ColumnCount = 3;
            this._tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._tableLayoutPanel.Controls.Add(this.lbl_ClubID, 0, 0);
            this._tableLayoutPanel.Controls.Add(this.cb_ClubID, 1, 0);
            this._tableLayoutPanel.Controls.Add(this.lbl_Name, 0, 1);
            this._tableLayoutPanel.Controls.Add(this.tb_Name, 1, 1);
            this._tableLayoutPanel.Controls.Add(this.lbl_Location, 0, 2);
            this._tableLayoutPanel.Controls.Add(this.tb_Location, 1, 2);
            this._tableLayoutPanel.Controls.Add(this.lbl_StartTime, 0, 3);
            this._tableLayoutPanel.Controls.Add(this.dtp_StartDate, 1, 3);
            this._tableLayoutPanel.Controls.Add(this.dtp_StartTime, 2, 3);
            this._tableLayoutPanel.Controls.Add(this.lbl_EndTime, 0, 4);
            this._tableLayoutPanel.Controls.Add(this.dtp_EndDate, 1, 4);
            this._tableLayoutPanel.Controls.Add(this.dtp_EndTime, 2, 4);
            this._tableLayoutPanel.Controls.Add(this.lbl_Description, 0, 5);
            this._tableLayoutPanel.Controls.Add(this.tb_Description, 1, 5);
            this._tableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this._tableLayoutPanel.Name = "_tableLayoutPanel";
            this._tableLayoutPanel.RowCount = 6;
            this._tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tableLayoutPanel.Size = new System.Drawing.Size(525, 436);
            this._tableLayoutPanel.TabIndex = 0;
            // 
            // Events
            // 
            this.Controls.Add(this._tableLayoutPanel);
            this.Name = "Events";
            this.Size = new System.Drawing.Size(525, 436);
            this._tableLayoutPanel.ResumeLayout(false);
            this._tableLayoutPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        /// <summary>
        /// Any exception here, including the date check, reaches the caller and leaves changesMade
        /// set.
        /// </summary>
        public void Save()
        {
            // The date comes from the date picker and the time from the time picker. Milliseconds
            // are dropped.
            DateTime StartTime = new DateTime(dtp_StartDate.Value.Year, dtp_StartDate.Value.Month, dtp_StartDate.Value.Day, dtp_StartTime.Value.Hour, dtp_StartTime.Value.Minute, dtp_StartTime.Value.Second);
            DateTime EndTime = new DateTime(dtp_EndDate.Value.Year, dtp_EndDate.Value.Month, dtp_EndDate.Value.Day, dtp_EndTime.Value.Hour, dtp_EndTime.Value.Minute, dtp_EndTime.Value.Second);
            // This check runs before any write. An end equal to the start is allowed.
            if (EndTime.CompareTo(StartTime) < 0) throw new Exception("End Date must be later than Start Date.");
            object returnVal;
            // Guid.Empty marks a record not yet saved. The ID returned by the insert is kept, so
            // later saves update the row and the description chunks key on it.
            if (keyVal.Equals(Guid.Empty))
            {
                // The final argument names the column whose value the insert returns. That value
                // is the new ID.
                returnVal = GlobalObjectsSQL.ExecuteSingleRowInsert("Event", new string[] { "ClubID", "Name", "Location", "StartTime", "EndTime" }, new object[] { cb_ClubID.SelectedValue, tb_Name.Text, tb_Location.Text, StartTime, EndTime }, "ID");
                keyVal = new Guid(returnVal.ToString());
            }
            else
            {
                GlobalObjectsSQL.ExecuteSingleRowUpdate("Event", new string[] { "ClubID", "Name", "Location", "StartTime", "EndTime" }, new object[] { cb_ClubID.SelectedValue, tb_Name.Text, tb_Location.Text, StartTime, EndTime }, "ID", keyVal.ToString());
            }
            // Ceiling division gives the number of 255-character chunks. For example, 600
            // characters gives 600 / 255 = 2 with remainder 90, so 3 parts of 255, 255 and 90. An
            // empty description gives 0 parts and writes no rows.
            int parts = tb_Description.Text.Length / 255;
            // The remainder check adds the partial last chunk. An exact multiple, such as 510
            // characters, gives 2 parts with no extra.
            if (tb_Description.Text.Length % 255 > 0) parts++;
            for (int i = 0; i < parts; i++)
            {
                // Each chunk is keyed by EventID and CommentNumber. An existing row is updated,
                // otherwise a new one is inserted.
                if (GlobalObjectsSQL.ExecuteSingleTableRead(null, "EventDescription", "EventID = '" + keyVal.ToString() + "' AND CommentNumber = " + i).Length > 0)
                {
                    // Math.Min trims the last chunk to the characters that remain.
                    GlobalObjectsSQL.ExecuteSingleRowUpdate("EventDescription", new string[] { "EventID", "CommentNumber", "Comment" }, new object[] { keyVal.ToString(), i, tb_Description.Text.Substring(i * 255, Math.Min(tb_Description.Text.Length - i * 255, 255)) }, "EventID = '" + keyVal.ToString() + "' AND CommentNumber = " + i);
                }
                else
                {
                    // The null return column means no value is wanted from this insert.
                    GlobalObjectsSQL.ExecuteSingleRowInsert("EventDescription", new string[] { "EventID", "CommentNumber", "Comment" }, new object[] { keyVal.ToString(), i, tb_Description.Text.Substring(i * 255, Math.Min(tb_Description.Text.Length - i * 255, 255)) }, null);
                }
            }
            // Rows from parts on are left from a longer description.
            GlobalObjectsSQL.ExecuteNonQueryCommand("DELETE FROM EventDescription WHERE EventID = @EventID AND CommentNumber >= @Parts",
                new Dictionary<string, object> { { "@EventID", keyVal.ToString() }, { "@Parts", parts } });
            // Reached only when every write above completes.
            changesMade = false;
        }
        /// <summary>
        /// True for a new, unsaved control, and after any edit since loading or since the last
        /// Save.
        /// </summary>
        public bool ChangesPending()
        {
            return changesMade;
        }
        private void GenericItem_Changed(object sender, EventArgs e)
        {
            // Only sets the flag. Clearing it is left to the keyed constructor and Save.
            if (!changesMade) changesMade = true;
        }
    }
}
