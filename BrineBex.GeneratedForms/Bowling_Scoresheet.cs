/*
 * A WinForms control for viewing and editing up to 11 bowling records of one innings in a fixed
 * 11-row grid. The constructor loads the player choices for the combo column and then fills the
 * rows from the given records. It adds a combo item for any stored player the choice list lacks.
 * Cell edits and the right-click menu actions all set the changesMade flag, which ChangesPending
 * reports. Save commits the open edit and runs ParseGrid's duplicate-player warning. It then turns
 * each row into a full record, an ID-only array or null, and clears the flag.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using BrineBex.RenveTia.Objects;
using BrineBex.ModelEngine;

namespace BrineBex.GeneratedForms
{
    public partial class Bowling_Scoresheet : System.Windows.Forms.UserControl, GeneratedTab
	{
		/// <summary>
		/// The columns are added to the grid in field order, so cell index 0 is ID, 2 is the player
		/// and 12 is RunOuts; the constructor and Save address cells only by these indexes.
		/// </summary>
		private System.Windows.Forms.DataGridView _dataGridView;
		private System.Windows.Forms.DataGridViewTextBoxColumn tbcol_ID;
		private System.Windows.Forms.DataGridViewTextBoxColumn tbcol_InningsID;
		private System.Windows.Forms.DataGridViewComboBoxColumn cbcol_PlayerID;
		private System.Windows.Forms.DataGridViewTextBoxColumn tbcol_OversBowled;
		private System.Windows.Forms.DataGridViewTextBoxColumn tbcol_Maidens;
		private System.Windows.Forms.DataGridViewTextBoxColumn tbcol_DotBalls;
		private System.Windows.Forms.DataGridViewTextBoxColumn tbcol_Runs;
		private System.Windows.Forms.DataGridViewTextBoxColumn tbcol_Wickets;
		private System.Windows.Forms.DataGridViewTextBoxColumn tbcol_Wides;
		private System.Windows.Forms.DataGridViewTextBoxColumn tbcol_NoBalls;
		private System.Windows.Forms.DataGridViewTextBoxColumn tbcol_Catches;
		private System.Windows.Forms.DataGridViewTextBoxColumn tbcol_Stumpings;
		private System.Windows.Forms.DataGridViewTextBoxColumn tbcol_RunOuts;
        /// <summary>
        /// The point of the last right-click that opened the menu. The menu handlers hit-test it
        /// again to find which cell or row the chosen action applies to.
        /// </summary>
        private Point lastHit;

        private ContextMenuStrip cms_RowMenu;
        private System.ComponentModel.IContainer components;
        private ToolStripMenuItem tsmi_DeleteRow;
        private ToolStripMenuItem tsmi_SetNull;
        /// <summary>
        /// Set by any edit path and cleared only at the end of the constructor and by a successful
        /// Save.
        /// </summary>
        private bool changesMade;

        private string inningsID;

		/// <summary>
		/// Each element of array must be an object[] of at least 13 values in column order. Index 3
		/// and 12 must be boxed doubles and 4 to 11 boxed ints, or the unboxing casts throw. More
		/// than 11 elements would index past the 11 rows.
		/// </summary>
		public Bowling_Scoresheet(object[] array, string inningsID)
		{
            this.inningsID = inningsID;
            InitializeComponent();

            List<string> playerIDList = AddDefaultValues_PlayerID();
            
            _dataGridView.Rows.Add(11);
           
			for(int i=0; i < array.Length; i++)
			{
                object[] current = (object[])array[i];
                // A stored player missing from the loaded choices gets its own combo item, looked
                // up by ID, so the combo cell can display the stored value. The list is updated so
                // a player repeated in later rows is looked up only once.
                if (!playerIDList.Contains(current[2].ToString()))
                {
                    object displayName = GlobalObjectsSQL.ExecuteScalarQueryCommand("SELECT DisplayName FROM Player WHERE ID='" + current[2].ToString().Replace("'", "''") + "'");
                    cbcol_PlayerID.Items.Add(new DisplayValueObject(displayName.ToString(), current[2].ToString()));
                    playerIDList.Add(current[2].ToString());
                }
                _dataGridView.Rows[i].Cells[0].Value = current[0].ToString();
                _dataGridView.Rows[i].Cells[1].Value = current[1].ToString();
                _dataGridView.Rows[i].Cells[2].Value = current[2].ToString();
                _dataGridView.Rows[i].Cells[3].Value = (double)current[3];
                _dataGridView.Rows[i].Cells[4].Value = (int)current[4];
                _dataGridView.Rows[i].Cells[5].Value = (int)current[5];
                _dataGridView.Rows[i].Cells[6].Value = (int)current[6];
                _dataGridView.Rows[i].Cells[7].Value = (int)current[7];
                _dataGridView.Rows[i].Cells[8].Value = (int)current[8];
                _dataGridView.Rows[i].Cells[9].Value = (int)current[9];
                _dataGridView.Rows[i].Cells[10].Value = (int)current[10];
                _dataGridView.Rows[i].Cells[11].Value = (int)current[11];
                _dataGridView.Rows[i].Cells[12].Value = (double)current[12];
			}
            // Filling cells in code does not raise CellEndEdit, so a freshly loaded sheet starts
            // with no pending changes.
            changesMade = false;
		}

        /// <summary>
        /// Builds the player combo items and returns their ID strings. If inningsID is null or
        /// matches no Innings row, every player is offered, sorted by display name. Otherwise only
        /// players of that innings' bowling team are offered, joined through TeamPlayer and sorted
        /// by player number. Quotes in IDs are doubled before being placed in the SQL text.
        /// </summary>
        private List<string> AddDefaultValues_PlayerID()
        {
            string joinCondition = "";
            string condition = "";
            string sortCondition = "Player.DisplayName asc";

            if (inningsID != null)
            {
                object[] rec = GlobalObjectsSQL.ExecuteSingleTableRead(new string[] { "ID", "BowlingTeamID" }, "Innings", "ID = '" + inningsID.Replace("'", "''") + "'");

                if (rec.Length > 0)
                {
                    joinCondition = " JOIN TeamPlayer ON (Player.ID = TeamPlayer.PlayerID)";
                    condition = "TeamPlayer.TeamID = '" + ((Object[])rec[0]).GetValue(1).ToString().Replace("'", "''") + "'";
                    sortCondition = "TeamPlayer.PlayerNumber asc";
                }
            }

            List<string> idStrings = new List<string>();
            object[] retVal = GlobalObjectsSQL.ExecuteSingleTableRead(new string[] { "DisplayName", "Player.ID" }, "Player" + joinCondition, condition, sortCondition);
            cbcol_PlayerID.Items.Clear();

            for (int i = 0; i < retVal.Length; i++)
            {
                object[] current = (object[])retVal[i];
                // The ID column is cast to Guid, and its string form becomes the combo value,
                // matching the strings the constructor writes into cell 2.
                cbcol_PlayerID.Items.Add(new DisplayValueObject(current[0].ToString(), ((Guid)current[1]).ToString()));
                idStrings.Add(((Guid)current[1]).ToString());
            }

            cbcol_PlayerID.DisplayMember = "Display";
            cbcol_PlayerID.ValueMember = "Value";
            return idStrings;
        }

		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this._dataGridView = new System.Windows.Forms.DataGridView();
            this.tbcol_ID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tbcol_InningsID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cbcol_PlayerID = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.tbcol_OversBowled = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tbcol_Maidens = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tbcol_DotBalls = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tbcol_Runs = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tbcol_Wickets = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tbcol_Wides = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tbcol_NoBalls = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tbcol_Catches = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tbcol_Stumpings = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tbcol_RunOuts = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cms_RowMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmi_DeleteRow = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmi_SetNull = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this._dataGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // _dataGridView
            // 
            this._dataGridView.AllowUserToAddRows = false;
            this._dataGridView.AllowUserToDeleteRows = false;
            this._dataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this._dataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.tbcol_ID,
            this.tbcol_InningsID,
            this.cbcol_PlayerID,
            this.tbcol_OversBowled,
            this.tbcol_Maidens,
            this.tbcol_DotBalls,
            this.tbcol_Runs,
            this.tbcol_Wickets,
            this.tbcol_Wides,
            this.tbcol_NoBalls,
            this.tbcol_Catches,
            this.tbcol_Stumpings,
            this.tbcol_RunOuts});
            this._dataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this._dataGridView.Location = new System.Drawing.Point(0, 0);
            this._dataGridView.Name = "_dataGridView";
            this._dataGridView.Size = new System.Drawing.Size(981, 542);
            this._dataGridView.TabIndex = 0;
            this._dataGridView.MouseClick += new System.Windows.Forms.MouseEventHandler(this._dataGridView_MouseClick);
            this._dataGridView.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this._dataGridView_CellEndEdit);
            // 
            // tbcol_ID
            // 
            this.tbcol_ID.HeaderText = "ID";
            this.tbcol_ID.Name = "tbcol_ID";
            this.tbcol_ID.ReadOnly = true;
            this.tbcol_ID.Visible = false;
            // 
            // tbcol_InningsID
            // 
            this.tbcol_InningsID.HeaderText = "InningsID";
            this.tbcol_InningsID.Name = "tbcol_InningsID";
            this.tbcol_InningsID.ReadOnly = true;
            this.tbcol_InningsID.Visible = false;
            // 
            // cbcol_PlayerID
            // 
            this.cbcol_PlayerID.HeaderText = "Player";
            this.cbcol_PlayerID.Name = "cbcol_PlayerID";
            this.cbcol_PlayerID.Width = 150;
            // 
            // tbcol_OversBowled
            // 
            this.tbcol_OversBowled.HeaderText = "Overs";
            this.tbcol_OversBowled.Name = "tbcol_OversBowled";
            // 
            // tbcol_Maidens
            // 
            this.tbcol_Maidens.HeaderText = "Maidens";
            this.tbcol_Maidens.Name = "tbcol_Maidens";
            // 
            // tbcol_DotBalls
            // 
            this.tbcol_DotBalls.HeaderText = "DotBalls";
            this.tbcol_DotBalls.Name = "tbcol_DotBalls";
            // 
            // tbcol_Runs
            // 
            this.tbcol_Runs.HeaderText = "Runs";
            this.tbcol_Runs.Name = "tbcol_Runs";
            // 
            // tbcol_Wickets
            // 
            this.tbcol_Wickets.HeaderText = "Wickets";
            this.tbcol_Wickets.Name = "tbcol_Wickets";
            // 
            // tbcol_Wides
            // 
            this.tbcol_Wides.HeaderText = "Wides";
            this.tbcol_Wides.Name = "tbcol_Wides";
            // 
            // tbcol_NoBalls
            // 
            this.tbcol_NoBalls.HeaderText = "NoBalls";
            this.tbcol_NoBalls.Name = "tbcol_NoBalls";
            // 
            // tbcol_Catches
            // 
            this.tbcol_Catches.HeaderText = "Catches";
            this.tbcol_Catches.Name = "tbcol_Catches";
            // 
            // tbcol_Stumpings
            // 
            this.tbcol_Stumpings.HeaderText = "Stumpings";
            this.tbcol_Stumpings.Name = "tbcol_Stumpings";
            // 
            // tbcol_RunOuts
            // 
            this.tbcol_RunOuts.HeaderText = "RunOuts";
            this.tbcol_RunOuts.Name = "tbcol_RunOuts";
            // 
            // cms_RowMenu
            // 
            this.cms_RowMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmi_DeleteRow});
            this.cms_RowMenu.Name = "cms_ItemMenu";
            this.cms_RowMenu.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            this.cms_RowMenu.ShowImageMargin = false;
            this.cms_RowMenu.Size = new System.Drawing.Size(36, 4);
            // 
            // tsmi_DeleteRow
            // 
            this.tsmi_DeleteRow.Name = "tsmi_DeleteRow";
            this.tsmi_DeleteRow.Size = new System.Drawing.Size(127, 22);
            this.tsmi_DeleteRow.Text = "&Delete Row";
            this.tsmi_DeleteRow.Click += new System.EventHandler(this.tsmi_Delete_Click);
            // 
            // tsmi_SetNull
            // 
            this.tsmi_SetNull.Name = "tsmi_SetNull";
            this.tsmi_SetNull.Size = new System.Drawing.Size(127, 22);
            this.tsmi_SetNull.Text = "Set to &Null";
            this.tsmi_SetNull.Click += new System.EventHandler(this.tsmi_SetNull_Click);
            // 
            // Bowling_Scoresheet
            // 
            this.Controls.Add(this._dataGridView);
            this.Name = "Bowling_Scoresheet";
            this.Size = new System.Drawing.Size(981, 542);
            ((System.ComponentModel.ISupportInitialize)(this._dataGridView)).EndInit();
            this.ResumeLayout(false);

		}

        /// <summary>
        /// Only right-clicks open the menu. A cell gets Delete and Set to Null, while a row header
        /// gets only Delete. Clicks elsewhere do nothing.
        /// </summary>
        private void _dataGridView_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Right)
            {
                DataGridView.HitTestInfo info = _dataGridView.HitTest(e.X, e.Y);

                if (info.Type == DataGridViewHitTestType.Cell)
                {
                    this.lastHit = new Point(e.X, e.Y);
                    // The menu items are rebuilt on each click, since the two hit types offer
                    // different sets of actions.
                    cms_RowMenu.Items.Clear();
                    cms_RowMenu.Items.AddRange(new ToolStripItem[] { tsmi_DeleteRow, tsmi_SetNull });
                    // The grid fills this control from (0, 0), so its mouse coordinates also place
                    // the menu correctly in the parent.
                    cms_RowMenu.Show(_dataGridView.Parent, new Point(e.X, e.Y));
                }
                else if (info.Type == DataGridViewHitTestType.RowHeader)
                {
                    this.lastHit = new Point(e.X, e.Y);
                    cms_RowMenu.Items.Clear();
                    cms_RowMenu.Items.AddRange(new ToolStripItem[] { tsmi_DeleteRow });
                    cms_RowMenu.Show(_dataGridView.Parent, new Point(e.X, e.Y));
                }
            }

        }

        private void tsmi_SetNull_Click(object sender, EventArgs e)
        {
            DataGridView.HitTestInfo info = _dataGridView.HitTest(this.lastHit.X, this.lastHit.Y);

            if (info.Type == DataGridViewHitTestType.Cell)
            {
                _dataGridView.CurrentCell = _dataGridView.Rows[info.RowIndex].Cells[info.ColumnIndex];
                // The cell is emptied directly, which does not raise CellEndEdit. The handler is
                // therefore called by hand with null arguments, so it only marks changes and skips
                // the blank check.
                _dataGridView.Rows[info.RowIndex].Cells[info.ColumnIndex].Value = null;
                _dataGridView.UpdateCellValue(info.ColumnIndex, info.RowIndex);
                _dataGridView_CellEndEdit(null, null);
            }
        }

        private void tsmi_Delete_Click(object sender, EventArgs e)
        {
            DataGridView.HitTestInfo info = _dataGridView.HitTest(this.lastHit.X, this.lastHit.Y);

            if (info.Type == DataGridViewHitTestType.Cell || info.Type == DataGridViewHitTestType.RowHeader)
            {
                if (MessageBox.Show("Are you sure want to delete this Row?", "Confirm Delete", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    // Every cell becomes null except the ID in cell 0. Save then reports the row
                    // as a one-element array holding only that ID, or as null if the row never had
                    // an ID.
                    object[] cellValues = new object[_dataGridView.Rows[info.RowIndex].Cells.Count];
                    if (_dataGridView.Rows[info.RowIndex].Cells[0].Value != null)
                        cellValues[0] = _dataGridView.Rows[info.RowIndex].Cells[0].Value;

                    _dataGridView.Rows[info.RowIndex].SetValues(cellValues);
                    _dataGridView_CellEndEdit(null, null);
                }
            }
        }

        private void _dataGridView_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            // A cleared cell holds null, the blank that Save reads as 0.
            if (e != null && Convert.ToString(_dataGridView[e.ColumnIndex, e.RowIndex].Value) == "")
                _dataGridView[e.ColumnIndex, e.RowIndex].Value = null;
            // Reached both from real edit ends and from the menu actions.
            if(!this.changesMade)
                this.changesMade = true;
        }

        public object[] Save()
        {
            // The cell still being edited is committed first, so ParseGrid checks it too.
            // ParseGrid can show a dialog, and this exception is thrown when the user declines to
            // continue. It is thrown before anything is built or the flag is cleared, so pending
            // changes stay marked.
            _dataGridView.EndEdit();
            if (!ParseGrid())
                throw new Exception("Grid Not Parsed");

            // One entry per grid row, in row order, whether or not the row holds data.
            object[] retVal = new object[11];

            for (int r = 0; r < 11; r++)
            {
                DataGridViewCellCollection cells = _dataGridView.Rows[r].Cells;

                // A row with a player yields the full 13-value record, with the innings slot left
                // null. Blank numbers become 0, so a cleared Maidens cell gives 0 and an Overs
                // cell of "4.2" gives 4.2. Text that does not parse makes Convert throw, leaving
                // the flag set.
                if (cells[2].Value != null)
                {
                    retVal[r] = new object[] { 
                            cells[0].Value, 
                            null,
                            cells[2].Value.ToString(), 
                            Convert.ToDouble(cells[3].Value == null ? "0" : cells[3].Value.ToString()), 
                            Convert.ToInt32(cells[4].Value == null ? "0" : cells[4].Value.ToString()), 
                            Convert.ToInt32(cells[5].Value == null ? "0" : cells[5].Value.ToString()), 
                            Convert.ToInt32(cells[6].Value == null ? "0" : cells[6].Value.ToString()), 
                            Convert.ToInt32(cells[7].Value == null ? "0" : cells[7].Value.ToString()),    
                            Convert.ToInt32(cells[8].Value == null ? "0" : cells[8].Value.ToString()),    
                            Convert.ToInt32(cells[9].Value == null ? "0" : cells[9].Value.ToString()),    
                            Convert.ToInt32(cells[10].Value == null ? "0" : cells[10].Value.ToString()),    
                            Convert.ToInt32(cells[11].Value == null ? "0" : cells[11].Value.ToString()), 
                            Convert.ToDouble(cells[12].Value == null ? "0" : cells[12].Value.ToString()) 
                    };
                }
                else if (cells[0].Value == null)
                {
                    // No player and no ID means an untouched empty row.
                    retVal[r] = null;
                }
                else
                {
                    // An ID without a player is a row cleared by Delete Row or by nulling its
                    // player cell.
                    retVal[r] = new object[] { cells[0].Value };
                }
            }

            this.changesMade = false;
            return retVal;
        }

        /// <summary>
        /// Compares each row's player value with every later row and collects one warning per later
        /// match. For example, the same player in rows 1, 4 and 7 gives three warnings: row 1
        /// matches 4 and 7, and row 4 matches 7. Rows with no player are skipped, as are rows whose
        /// displayed name is "generic player" in any case. With no warnings it returns true without
        /// asking the user. Otherwise it returns the user's Yes or No answer.
        /// </summary>
        public bool ParseGrid()
        {
            string returnString = "";
            
            for (int i = 0; i < _dataGridView.Rows.Count; i++)
            {
                // Don't check equal for generic player
                if (_dataGridView.Rows[i].Cells[2].FormattedValue != null && _dataGridView.Rows[i].Cells[2].FormattedValue.ToString().ToLower().Equals("generic player"))
                {
                    continue;
                }

                object currentValue = _dataGridView.Rows[i].Cells[2].Value;

                if (currentValue == null)
                    continue;

                for (int j = i + 1; j < _dataGridView.Rows.Count; j++)
                {
                    if (_dataGridView.Rows[j].Cells[2].Value != null && _dataGridView.Rows[j].Cells[2].Value.Equals(currentValue))
                    {
                        returnString += "Player '" + _dataGridView.Rows[j].Cells[2].FormattedValue.ToString() + "' contains dupluicate entries.\n\n";
                    }
                }
                
            }
            if (returnString.Equals(""))
                return true;
            else
                return MessageBox.Show("The Following Warnings have been found in the bowling score sheet:\n\n" + returnString + "Do you wish to continue?", "Table Conflicts", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
        }
        #region GeneratedTab Members

        /// <summary>
        /// True after any edit until the next successful Save.
        /// </summary>
        public bool ChangesPending()
        {
            return changesMade;
        }

        #endregion
    }
}
