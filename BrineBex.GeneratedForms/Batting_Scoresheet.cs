/*
 * Shows and edits one innings' batting card as eleven fixed grid rows, one per batting position.
 * The constructor fills the combo columns from the database: batting-team players for the batsman,
 * dismissal types, and bowling-team players for bowler and fielder. It then copies each stored row
 * array into the row given by its batting position. Edits, Set to Null and Delete Row all set
 * changesMade through _dataGridView_CellEndEdit. Save first runs ParseGrid's duplicate and not-out
 * checks, then turns the grid back into an eleven-entry array in the constructor's input layout
 * and clears changesMade.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using BrineBex.RenveTia.Objects;

namespace BrineBex.GeneratedForms
{
    public partial class Batting_Scoresheet : UserControl, GeneratedTab
    {
        /// <summary>
        /// array holds one object[] per stored row: [0] row ID, [1] innings ID, [2] player ID, [3]
        /// batting position, [4] runs, [5] balls faced, [6] to [11] the dot ball, 1s, 2s, 3s, 4s
        /// and 6s counts, [12] dismissal ID, and [13] and [14] the player IDs shown in the Bowler
        /// and Fielder columns.
        /// </summary>
        public Batting_Scoresheet(object[] array, string inningsID)
        {
            // Set before InitializeComponent and the AddDefaultValues calls, because those calls
            // read it to choose which team's players to list.
            this.inningsID = inningsID;
            InitializeComponent();

            // The returned ID lists let the loop below spot stored players that are missing from
            // the combo items.
            List<string> playerIDS = AddDefaultValues_PlayerID();
            AddDefaultValues_HowOutID();
            List<string> others = AddDefaultValues_BowlerID_FielderID();

            // There are always eleven rows. Batting positions 1 to 11 go in column 2, and Save and
            // Delete Row read that column as the row's position.
            for (int i = 0; i < 11; i++)
            {
                _dataGridView.Rows.Add();
                _dataGridView.Rows[i].Cells[2].Value = i + 1; //For Batsmen Number
            }

            for (int i = 0; i < array.Length; i++)
            {
                object[] rowArray = (object[])array[i];
                // Batting position 1 maps to row 0. A position outside 1 to 11 indexes past the
                // rows and throws.
                int index = (int)rowArray[3] - 1;

                object value;
                // A combo cell's value must match one of its column's items. A stored player who
                // is not in the team list is looked up by ID and added, then remembered so a later
                // row does not look them up again.
                if (!playerIDS.Contains(rowArray[2].ToString()))
                {
                    value = GlobalObjectsSQL.ExecuteScalarQueryCommand("SELECT DisplayName FROM Player WHERE ID='" + rowArray[2].ToString().Replace("'", "''") + "'");
                    cbcol_PlayerID.Items.Add(new DisplayValueObject(value.ToString(), rowArray[2].ToString()));
                    playerIDS.Add(rowArray[2].ToString());
                }

                // Bowler and Fielder share one item list, so a player found in either ID column is
                // added to both columns. DBNull IDs are skipped.
                if(rowArray[13].GetType() != typeof(System.DBNull) && !others.Contains(rowArray[13].ToString()))
                {
                    value = GlobalObjectsSQL.ExecuteScalarQueryCommand("SELECT DisplayName FROM Player WHERE ID='" + rowArray[13].ToString().Replace("'", "''") + "'");
                    cbcol_BowlerID.Items.Add(new DisplayValueObject(value.ToString(), rowArray[13].ToString()));
                    cbcol_FielderID.Items.Add(new DisplayValueObject(value.ToString(), rowArray[13].ToString()));
                    others.Add(rowArray[13].ToString());
                }

                if (rowArray[14].GetType() != typeof(System.DBNull) && !others.Contains(rowArray[14].ToString()))
                {
                    value = GlobalObjectsSQL.ExecuteScalarQueryCommand("SELECT DisplayName FROM Player WHERE ID='" + rowArray[14].ToString().Replace("'", "''") + "'");
                    cbcol_BowlerID.Items.Add(new DisplayValueObject(value.ToString(), rowArray[14].ToString()));
                    cbcol_FielderID.Items.Add(new DisplayValueObject(value.ToString(), rowArray[14].ToString()));
                    others.Add(rowArray[14].ToString());
                }

                // Runs and balls faced swap places here: rowArray[5] goes to Balls Faced and
                // rowArray[4] to Runs, the same mapping Save reverses. DBNull counts show as 0 and
                // DBNull IDs as an empty cell.
                _dataGridView.Rows[index].Cells[0].Value = rowArray[0].ToString();
                _dataGridView.Rows[index].Cells[1].Value = rowArray[1].ToString();
                _dataGridView.Rows[index].Cells[3].Value = rowArray[2].ToString();
                _dataGridView.Rows[index].Cells[4].Value = rowArray[12].GetType() == typeof(System.DBNull) ? null : rowArray[12].ToString();
                _dataGridView.Rows[index].Cells[5].Value = rowArray[13].GetType() == typeof(System.DBNull) ? null : rowArray[13].ToString();
                _dataGridView.Rows[index].Cells[6].Value = rowArray[14].GetType() == typeof(System.DBNull) ? null : rowArray[14].ToString();
                _dataGridView.Rows[index].Cells[7].Value = (rowArray[5].GetType() == typeof(System.DBNull) ? 0 : (int)rowArray[5]).ToString();
                _dataGridView.Rows[index].Cells[8].Value = (rowArray[4].GetType() == typeof(System.DBNull) ? 0 : (int)rowArray[4]).ToString();
                _dataGridView.Rows[index].Cells[9].Value = (rowArray[6].GetType() == typeof(System.DBNull) ? 0 : (int)rowArray[6]).ToString();
                _dataGridView.Rows[index].Cells[10].Value = (rowArray[7].GetType() == typeof(System.DBNull) ? 0 : (int)rowArray[7]).ToString();
                _dataGridView.Rows[index].Cells[11].Value = (rowArray[8].GetType() == typeof(System.DBNull) ? 0 : (int)rowArray[8]).ToString();
                _dataGridView.Rows[index].Cells[12].Value = (rowArray[9].GetType() == typeof(System.DBNull) ? 0 : (int)rowArray[9]).ToString();
                _dataGridView.Rows[index].Cells[13].Value = (rowArray[10].GetType() == typeof(System.DBNull) ? 0 : (int)rowArray[10]).ToString();
                _dataGridView.Rows[index].Cells[14].Value = (rowArray[11].GetType() == typeof(System.DBNull) ? 0 : (int)rowArray[11]).ToString();
            }

            // Loading the grid counts as no pending change.
            changesMade = false;
        }

        /// <summary>
        /// If the innings row is found, the list is limited to that innings' batting team, joined
        /// through TeamPlayer and ordered by player number. Otherwise every player is listed by
        /// display name. Quotes in IDs are doubled before they go into the SQL text.
        /// </summary>
        private List<string> AddDefaultValues_PlayerID()
        {
            string newTable = "";
            string newWhere = "";
            string orderBy = "Player.DisplayName asc";

            if (inningsID != null)
            {
                object[] result = GlobalObjectsSQL.ExecuteSingleTableRead(new string[] { "ID", "BattingTeamID" }, "Innings", "ID = '" + inningsID.Replace("'", "''") + "'");
                if (result.Length > 0)
                {
                    newTable = " JOIN TeamPlayer ON (Player.ID = TeamPlayer.PlayerID)";
                    newWhere = "TeamPlayer.TeamID = '" + ((object[])result[0]).GetValue(1).ToString().Replace("'", "''") + "'";
                    orderBy = "TeamPlayer.PlayerNumber asc";
                }
            }

            List<string> a = new List<string>();
            object[] availablePlayers = GlobalObjectsSQL.ExecuteSingleTableRead(new string[] { "DisplayName", "Player.ID" }, "Player" + newTable, newWhere, orderBy);
            cbcol_PlayerID.Items.Clear();
            for (int i = 0; i < availablePlayers.Length; i++)
            {
                object[] array = (object[])availablePlayers[i];
                cbcol_PlayerID.Items.Add(new DisplayValueObject(array[0].ToString(), ((Guid)array[1]).ToString()));
                a.Add(((Guid)array[1]).ToString());
            }
            // Each item holds the display name and the GUID as a string. These two settings make a
            // cell show the name while its Value is that string.
            cbcol_PlayerID.DisplayMember = "Display";
            cbcol_PlayerID.ValueMember = "Value";

            // The returned list holds the same ID strings in the same order as the items.
            return a;
        }

        private void AddDefaultValues_HowOutID()
        {
            // Every HowOut row becomes a dismissal choice, showing its String column and storing
            // its ID.
            object[] availablePlayers = GlobalObjectsSQL.ExecuteSingleTableRead(new string[] { "String", "ID" }, "HowOut", "");
            cbcol_HowOutID.Items.Clear();
            for (int i = 0; i < availablePlayers.Length; i++)
            {
                object[] array = (object[])availablePlayers[i];
                cbcol_HowOutID.Items.Add(new DisplayValueObject(array[0].ToString(), ((Guid)array[1]).ToString()));
            }
            cbcol_HowOutID.DisplayMember = "Display";
            cbcol_HowOutID.ValueMember = "Value";
        }

        //Bowler and Fielder IDs
        private List<string> AddDefaultValues_BowlerID_FielderID()
        {
            // Uses the same filtering as AddDefaultValues_PlayerID, but keyed on the innings'
            // BowlingTeamID.
            string newTable = "";
            string newWhere = "";
            string orderBy = "Player.DisplayName asc";

            if (inningsID != null)
            {
                //Get Bowling Team
                object[] result = GlobalObjectsSQL.ExecuteSingleTableRead(new string[] { "ID", "BowlingTeamID" }, "Innings", "ID = '" + inningsID.Replace("'", "''") + "'");
                if (result.Length > 0)
                {
                    newTable = " JOIN TeamPlayer ON (Player.ID = TeamPlayer.PlayerID)";
                    newWhere = "TeamPlayer.TeamID = '" + ((object[])result[0]).GetValue(1).ToString().Replace("'", "''") + "'";
                    orderBy = "TeamPlayer.PlayerNumber asc";
                }
            }

            List<string> a = new List<string>();
            object[] availablePlayers = GlobalObjectsSQL.ExecuteSingleTableRead(new string[] { "DisplayName", "Player.ID" }, "Player" + newTable, newWhere, orderBy);

            // Each player goes into both the Bowler and Fielder columns, and the single returned
            // list tracks both.
            for (int i = 0; i < availablePlayers.Length; i++)
            {
                object[] array = (object[])availablePlayers[i];
                cbcol_BowlerID.Items.Add(new DisplayValueObject(array[0].ToString(), ((Guid)array[1]).ToString()));
                cbcol_FielderID.Items.Add(new DisplayValueObject(array[0].ToString(), ((Guid)array[1]).ToString()));
                a.Add(((Guid)array[1]).ToString());
            }

            cbcol_BowlerID.DisplayMember = "Display";
            cbcol_BowlerID.ValueMember = "Value";

            cbcol_FielderID.DisplayMember = "Display";
            cbcol_FielderID.ValueMember = "Value";

            return a;
        }

        /// <summary>
        /// Only a right click on a cell or a row header opens the menu. A cell offers Delete Row
        /// and Set to Null, a row header only Delete Row, so the menu items are rebuilt on each
        /// click.
        /// </summary>
        private void _dataGridView_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                DataGridView.HitTestInfo hit = _dataGridView.HitTest(e.X, e.Y);

                if (hit.Type == DataGridViewHitTestType.Cell)
                {
                    // The click point is kept because the menu handlers hit-test it again to find
                    // the row and cell.
                    lastHit = new Point(e.X, e.Y);
                    cms_RowMenu.Items.Clear();
                    cms_RowMenu.Items.AddRange(new ToolStripItem[] { tsmi_DeleteRow, tsmi_SetNull });
                    // Grid coordinates are used on the parent; they line up because the grid fills
                    // the control from (0, 0).
                    cms_RowMenu.Show(_dataGridView.Parent, new Point(e.X, e.Y));
                }
                else if (hit.Type == DataGridViewHitTestType.RowHeader)
                {
                    lastHit = new Point(e.X, e.Y);
                    cms_RowMenu.Items.Clear();
                    cms_RowMenu.Items.AddRange(new ToolStripItem[] { tsmi_DeleteRow });
                    cms_RowMenu.Show(_dataGridView.Parent, new Point(e.X, e.Y));
                }
            }
        }

        private void tsmi_SetNull_Click(object sender, EventArgs e)
        {
            // Re-hit-tests the saved point, so the cell cleared is the one under the right click.
            DataGridView.HitTestInfo hit = _dataGridView.HitTest(lastHit.X, lastHit.Y);
            if (hit.Type == DataGridViewHitTestType.Cell)
            {
                _dataGridView.Rows[hit.RowIndex].Cells[hit.ColumnIndex].Value = null;
                // Called with null arguments only to set changesMade; the null event args skip the
                // blank-to-null step.
                _dataGridView_CellEndEdit(null, null);
            }
        }

        private void tsmi_Delete_Click(object sender, EventArgs e)
        {
            DataGridView.HitTestInfo hit = _dataGridView.HitTest(lastHit.X, lastHit.Y);
            if (hit.Type == DataGridViewHitTestType.Cell || hit.Type == DataGridViewHitTestType.RowHeader)
            {
                if (MessageBox.Show("Are you sure want to delete this Row?", "Confirm Delete", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    // Every cell becomes null except two. The row ID in column 0 is kept so Save
                    // still reports the row. The batting position in column 2 is rebuilt from the
                    // row index, so row 4 gets 5.
                    object[] array = new object[_dataGridView.Rows[hit.RowIndex].Cells.Count];
                    if (_dataGridView.Rows[hit.RowIndex].Cells[0].Value != null)
                        array[0] = _dataGridView.Rows[hit.RowIndex].Cells[0].Value;
                    array[2] = hit.RowIndex + 1;
                    _dataGridView.Rows[hit.RowIndex].SetValues(array);
                    _dataGridView.EndEdit();
                    _dataGridView_CellEndEdit(null, null);
                }
            }
        }

        #region implementing GeneratedTab Interface

        /// <summary>
        /// Set by any finished edit, Set to Null or Delete Row; cleared by the constructor and by
        /// Save. ChangesPending reports it.
        /// </summary>
        private bool changesMade;
        /// <summary>
        /// Innings row ID. When it is null, both player lists show every player.
        /// </summary>
        private string inningsID;

        private void _dataGridView_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            // A cleared cell holds null, the blank that Save reads.
            if (e != null && Convert.ToString(_dataGridView[e.ColumnIndex, e.RowIndex].Value) == "")
                _dataGridView[e.ColumnIndex, e.RowIndex].Value = null;
            // Any finished edit marks the sheet changed, even one that left the value as it was.
            if (!changesMade)
                changesMade = true;
        }

        /// <summary>
        /// Commits any edit in progress so the checks and the result see it. If ParseGrid returns
        /// false because the user declined its warnings, the exception stops the save and
        /// changesMade stays set.
        /// </summary>
        public object[] Save()
        {
            _dataGridView.EndEdit();
            if (!ParseGrid())
                throw new Exception("Grid Not Parsed");

            DataGridViewRowCollection rows = _dataGridView.Rows;
            
            // One entry per batting position: index q holds row q.
            object[] resultArray = new object[11];

            for (int q = 0; q < 11; q++)
            {
                DataGridViewCellCollection rowCells = rows[q].Cells;

                // A row with a player becomes a fifteen-slot array laid out like the constructor's
                // input, with the innings ID left null. Blank count cells give 0: Runs 12 with
                // Balls Faced blank gives [4] = 12 and [5] = 0. Text that is not a whole number
                // makes Convert.ToInt32 throw.
                if (rowCells[3].Value != null)
                {
                    resultArray[q] = new object[] 
                    { 
                        rowCells[0].Value,
                        null,
                        rowCells[3].Value,
                        Convert.ToInt32(rowCells[2].Value), 
                        Convert.ToInt32(rowCells[8].Value == null ? "0" : rowCells[8].Value.ToString()),
                        Convert.ToInt32(rowCells[7].Value == null ? "0" : rowCells[7].Value.ToString()),
                        Convert.ToInt32(rowCells[9].Value == null ? "0" : rowCells[9].Value.ToString()),
                        Convert.ToInt32(rowCells[10].Value == null ? "0" : rowCells[10].Value.ToString()),
                        Convert.ToInt32(rowCells[11].Value == null ? "0" : rowCells[11].Value.ToString()),
                        Convert.ToInt32(rowCells[12].Value == null ? "0" : rowCells[12].Value.ToString()),
                        Convert.ToInt32(rowCells[13].Value == null ? "0" : rowCells[13].Value.ToString()),
                        Convert.ToInt32(rowCells[14].Value == null ? "0" : rowCells[14].Value.ToString()),
                        rowCells[4].Value,
                        rowCells[5].Value,
                        rowCells[6].Value
                    };
                }
                else if (rowCells[0].Value != null)
                {
                    // A row with no player but a row ID, as Delete Row leaves it, yields a
                    // one-element array holding only that ID. A row with neither yields null.
                    resultArray[q] = new object[] { rowCells[0].Value };
                }
                else
                    resultArray[q] = null;
            }

            changesMade = false;

            return resultArray;
        }

        /// <summary>
        /// Collects warnings rather than hard errors. It returns true when there are none, or when
        /// the user answers Yes to continue despite them.
        /// </summary>
        public bool ParseGrid()
        {
            string errors = "";
            int notOut = 0;

            for (int q = 0; q < _dataGridView.Rows.Count; q++)
            {
                // Rows whose shown player name is Generic Player, in any letter case, may repeat
                // and are left out of both checks.
                if (_dataGridView.Rows[q].Cells[3].FormattedValue != null && _dataGridView.Rows[q].Cells[3].FormattedValue.ToString().ToLower().Equals("generic player"))
                {
                    continue;
                }
                object playerID = _dataGridView.Rows[q].Cells[3].Value;

                if (playerID == null)
                    continue;

                // Each row is compared only with later rows, so a player on three rows gives three
                // messages: two from the first row and one from the second.
                for (int i = q + 1; i < _dataGridView.Rows.Count; i++)
                {
                    if (_dataGridView.Rows[i].Cells[3].Value != null && _dataGridView.Rows[i].Cells[3].Value.Equals(playerID))
                    {
                        errors += "Player '" + _dataGridView.Rows[i].Cells[3].FormattedValue.ToString() + "' contains dupluicate entries.\n\n";
                    }
                }

                // Counts dismissals shown as not out, in any letter case. More than two on the
                // sheet adds a warning.
                if (_dataGridView.Rows[q].Cells[4].FormattedValue.ToString().ToLower().Equals("not out"))
                    notOut++;
            }

            if (notOut > 2)
                errors += "More than 2 players are set to not out.\n\n";

            if (errors.Equals(""))
                return true;
            return (System.Windows.Forms.MessageBox.Show("The Following Warnings have been found in the batting score sheet:\n\n"
                                                         + errors + "Do you wish to continue?", "Table Conflicts", System.Windows.Forms.MessageBoxButtons.YesNo, MessageBoxIcon.Question)
                                                         == System.Windows.Forms.DialogResult.Yes);
        }

        public bool ChangesPending()
        {
            return changesMade;
        }

        #endregion
    }
}
