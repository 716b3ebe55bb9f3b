/*
 * Shows a fixed grid of numbered player slots for one team, where each slot can be given a player
 * and a role from drop-down lists filled by database reads. A record array loaded through the
 * constructor puts each [team ID, player ID, number, role ID] entry into the slot with that
 * number. Save reads back the slots that have both a player and a role, in the same layout. A
 * changesMade flag is set by edits and clearing, reset by loading and saving, and reported through
 * ChangesPending.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using BrineBex.RenveTia.Objects;
using BrineBex.Controls.ESSubControls;

namespace BrineBex.GeneratedForms
{
    public partial class Players_In_Team : UserControl, GeneratedTab
    {

        private DataGridViewComboBoxColumn cbcol_PlayerID;
        private DataGridViewTextBoxColumn tbcol_PlayerNumber;
        private DataGridViewComboBoxColumn cbcol_RoleID;
		
        private DataGridViewTextBoxColumn tbcol_TeamID;
        private DataGridView _dataGridView;
        /// <summary>
        /// Guid.Empty means no team is known; the player list is then unfiltered and Save returns
        /// nothing.
        /// </summary>
        private System.Guid teamID = System.Guid.Empty;

        /// <summary>
        /// Grid-relative point of the last right-click, hit-tested again when the menu item is
        /// clicked.
        /// </summary>
        private Point lastHit;
        private ContextMenuStrip cms_RowMenu;
        private IContainer components;
        private ToolStripMenuItem tsmi_SetNull;
        private bool changesMade;

        /// <summary>
        /// Number of slots in the grid, and the highest player number a loaded record may have.
        /// </summary>
        private int maxPlayers = 100;

        #region Black


        public string TeamID
        {
            get { return teamID.ToString(); }
            // Guid's constructor throws on null or text that is not a GUID; a valid value reloads
            // the player choices for the new team.
            set
            {
                teamID = new Guid(value);
                // We initialize it here because the ParentField may be set 
                AddDefaultValues_PlayerID();
            }
        }

        public Players_In_Team()
        {
            InitializeComponent();

            AddDefaultValues_PlayerID();
            AddDefaultValues_RoleID();
            // A grid built without records counts as changed until something is loaded or saved.
            this.changesMade = true;
        }

        #endregion
        #region Record

        public Players_In_Team(object[] array)
            : this(array, null)
        {

        }

        /// <summary>
        /// A team ID passed here takes precedence over the one found in the records.
        /// </summary>
        public Players_In_Team(object[] array, string teamID)
            : this()
        {
            if (teamID != null)
            {
                this.teamID = new Guid(teamID);
                // We initialize it here because the ParentField may be set 
                AddDefaultValues_PlayerID();
            }
            else if (array.Length > 0)
            {
                // Each record is an object[] whose first element is the team ID, so the first
                // record supplies it.
                this.teamID = new Guid(((object[])array[0]).GetValue(0).ToString());
                // We initialize it here because the ParentField may be set 
                AddDefaultValues_PlayerID();
            }



            // Slots must exist before records are placed, since records are written by row index.
            this._dataGridView.Rows.Add(this.maxPlayers);
            // Must add rows manually
            for (int rowIndex = 0; rowIndex < maxPlayers; rowIndex++)
            {
                // Column 1 shows the slot number, so row 0 is number 1 and row 99 is number 100.
                _dataGridView.Rows[rowIndex].Cells[1].Value = rowIndex + 1;
            }


            // This function will throw an exception if there are invalid rows in the array.
            for (int row = 0; row < array.Length; row++)
            {
                object[] result = (object[])array[row];
                // Element 2 is the player number; a record numbered 7 is written to row index 6,
                // whose number cell shows 7.
                int rowIndex = (int)result[2];
                // Number 0 has no slot, so such a record is skipped.
                if (rowIndex == 0) continue;

                if (rowIndex > maxPlayers)
                    throw new Exception("Row number must be less than " + maxPlayers.ToString() + ".\nError Corrupt data.");

                // Element 0 goes to the hidden team column, element 1 to the player column and
                // element 3 to the role column.
                _dataGridView.Rows[rowIndex - 1].Cells[0].Value = result[0].ToString();
                _dataGridView.Rows[rowIndex - 1].Cells[2].Value = result[1].ToString();
                _dataGridView.Rows[rowIndex - 1].Cells[3].Value = result[3].ToString();
            }


        // Loading the records does not count as a change.
        this.changesMade = false;
        }
        #endregion


        private void AddDefaultValues_PlayerID()
        {
            object[] results;

            // With no team, all players are offered sorted by display name; with a team, only
            // players whose club matches that team's club.
            if (this.teamID.Equals(System.Guid.Empty))
            {
                results = GlobalObjectsSQL.ExecuteSingleTableRead(new string[] { "DisplayName", "ID" }, 
                    "Player", "", "DisplayName asc");
            }
            else
            {
                results = GlobalObjectsSQL.ExecuteSingleTableRead(new string[] { "Player.DisplayName", "Player.ID" }, 
                    "Player INNER JOIN Team On Team.ClubID = Player.ClubID",
                    "Team.ID = '" + this.teamID.ToString() + "'");
            }

            // Each result row is [display text, Guid]; the Guid is stored as a string so it
            // matches the string cell values written when loading.
            DisplayValueObject[] options = new DisplayValueObject[results.Length];
            for (int i = 0; i < results.Length; i++)    
            {
                object[] temp = (object[])results[i];
                options[i] = new DisplayValueObject(temp[0].ToString(), ((Guid)temp[1]).ToString());
            }

            // Display and Value are the DisplayValueObject properties the combo column shows and
            // stores.
            this.cbcol_PlayerID.DisplayMember = "Display";
            this.cbcol_PlayerID.ValueMember = "Value";
            this.cbcol_PlayerID.DataSource = options;
        }
        /// <summary>
        /// Fills the role column from every Role row, sorted by its String field, in the same way
        /// as the player list.
        /// </summary>
        private void AddDefaultValues_RoleID()
        {
            object[] results = GlobalObjectsSQL.ExecuteSingleTableRead(new string[] { "String", "ID" },
                "Role", "", "String asc");
            DisplayValueObject[] options = new DisplayValueObject[results.Length];
            for (int i = 0; i < results.Length; i++)
            {
                object[] temp = (object[])results[i];
                options[i] = new DisplayValueObject(temp[0].ToString(), ((Guid)temp[1]).ToString());
            }

            this.cbcol_RoleID.DisplayMember = "Display";
            this.cbcol_RoleID.ValueMember = "Value";
            this.cbcol_RoleID.DataSource = options;
        }

        #region Designer method



        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tbcol_TeamID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cbcol_PlayerID = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.tbcol_PlayerNumber = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cbcol_RoleID = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this._dataGridView = new System.Windows.Forms.DataGridView();
            this.cms_RowMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmi_SetNull = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this._dataGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // tbcol_TeamID
            // 
            this.tbcol_TeamID.HeaderText = "TeamID";
            this.tbcol_TeamID.Name = "tbcol_TeamID";
            this.tbcol_TeamID.ReadOnly = true;
            this.tbcol_TeamID.Visible = false;
            // 
            // cbcol_PlayerID
            // 
            this.cbcol_PlayerID.HeaderText = "PlayerID";
            this.cbcol_PlayerID.Name = "tbcol_PlayerID";
            // 
            // tbcol_PlayerNumber
            // 
            this.tbcol_PlayerNumber.HeaderText = "PlayerNumber";
            this.tbcol_PlayerNumber.Name = "tbcol_PlayerNumber";
            this.tbcol_PlayerNumber.ReadOnly = true;
            // cbcol_RoleID
            // 
            this.cbcol_RoleID.HeaderText = "RoleID";
            this.cbcol_RoleID.Name = "cbcol_RoleID";
            // 
            // _dataGridView
            // 
            this._dataGridView.AllowUserToOrderColumns = true;
            this._dataGridView.AllowUserToDeleteRows = false;
            this._dataGridView.AllowUserToAddRows = false;
            this._dataGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this._dataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this._dataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.tbcol_TeamID,
            this.tbcol_PlayerNumber,
this.cbcol_PlayerID,
this.cbcol_RoleID
});
            this._dataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this._dataGridView.Location = new System.Drawing.Point(0, 0);
            this._dataGridView.Name = "_dataGridView";
            this._dataGridView.Size = new System.Drawing.Size(1224, 706);
            this._dataGridView.TabIndex = 0;
            this._dataGridView.CellEndEdit += new DataGridViewCellEventHandler(_dataGridView_CellEndEdit);
            this._dataGridView.MouseClick += new MouseEventHandler(_dataGridView_MouseClick);
            // 
            // cms_RowMenu
            // 
            this.cms_RowMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmi_SetNull});
            this.cms_RowMenu.Name = "cms_ItemMenu";
            this.cms_RowMenu.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            this.cms_RowMenu.ShowImageMargin = false;
            this.cms_RowMenu.AutoSize = true;
            // 
            // tsmi_SetNull
            // 
            this.tsmi_SetNull.Name = "tsmi_SetNull";
            this.tsmi_SetNull.Size = new System.Drawing.Size(148, 22);
            this.tsmi_SetNull.Text = "Set to &Null";
            this.tsmi_SetNull.Click += new System.EventHandler(tsmi_SetNull_Click);
            // 
            // Players_In_Team
            // 
            this.Controls.Add(this._dataGridView);
            this.Name = "Players_In_Team";
            this.Size = new System.Drawing.Size(1224, 706);
            ((System.ComponentModel.ISupportInitialize)(this._dataGridView)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Only right-clicks on the player or role column open the menu; the hidden team column and
        /// the number column are left alone.
        /// </summary>
        private void _dataGridView_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                DataGridView.HitTestInfo hitTest = this._dataGridView.HitTest(e.X, e.Y);
                // The first columns are the ID and number.  We don't want to allow changes to them.
                if (hitTest.Type == DataGridViewHitTestType.Cell && hitTest.ColumnIndex > 1)
                {

                    this.lastHit = new Point(e.X, e.Y);

                    this.cms_RowMenu.Items.Clear();

                    this.cms_RowMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmi_SetNull});
                    this.cms_RowMenu.Show(this._dataGridView.Parent, new Point(e.X, e.Y));
                }
            }
        }

        private void tsmi_SetNull_Click(object sender, EventArgs e)
        {
            // The menu click has no cell of its own, so the saved right-click point finds the cell
            // to clear.
            DataGridView.HitTestInfo hitTest = this._dataGridView.HitTest(lastHit.X, lastHit.Y);
            if (hitTest.Type == DataGridViewHitTestType.Cell)
            {
                this._dataGridView.Rows[hitTest.RowIndex].Cells[hitTest.ColumnIndex].Value = null;
                // Calls the edit handler directly so that clearing a cell also marks the grid as
                // changed; the handler ignores its arguments.
                _dataGridView_CellEndEdit(null, null);
            }
        }

        private void _dataGridView_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            if (!this.changesMade) this.changesMade = true;
        }


        #region Save


        /// <summary>
        /// Returns one [team ID, player ID, number, role ID] record per filled slot, the same
        /// layout the record constructor reads.
        /// </summary>
        public object[] Save()
        {
            // Without a team nothing is returned and the pending-change flag is left as it is.
            if (this.teamID.Equals(System.Guid.Empty))
                return new object[] { };

            // Commits any cell still being edited, so its value is included.
            _dataGridView.EndEdit();


            List<object[]> records = new List<object[]>();
            foreach (DataGridViewRow row in _dataGridView.Rows)
            {
                // A slot is only saved when it has both a player and a role; slots with just one
                // of them are dropped.
                if (row.Cells[2].Value != null && row.Cells[3].Value != null)
                {
                    records.Add(new object[] { teamID.ToString(), 
            row.Cells[2].Value.ToString(),  row.Cells[1].Value ,  row.Cells[3].Value.ToString()});
                }
            }


            
            // After a save the grid counts as unchanged until the next edit.
            this.changesMade = false;
            return records.ToArray();


        }




        #endregion

        #region GeneratedTab Members

        public bool ChangesPending()
        {
            return changesMade;
        }

        #endregion
    }
}
