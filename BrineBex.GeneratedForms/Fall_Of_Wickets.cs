/*
 * Shows a fixed ten-row grid of fall-of-wicket records for one innings, with a player drop-down
 * filled from the database and limited to the batting team's players when the innings row is
 * found. The constructor numbers the rows 1 to 10 and then places each supplied record in the row
 * matching its wicket number. It first adds any player missing from the drop-down by looking up
 * that player's display name. Cell edits, "Set to Null" and row deletion all end in the
 * CellEndEdit handler, which raises the changes flag. Save reads the ten rows back into an array
 * and clears that flag, which ChangesPending reports.
 */
#region Using directives

using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

using BrineBex.RenveTia.Objects;

#endregion

namespace BrineBex.GeneratedForms
{	
	public partial class Fall_Of_Wickets : UserControl, GeneratedTab
	{
		#region global Variables

		private DataGridViewTextBoxColumn tbcol_ID;
		private DataGridViewTextBoxColumn tbcol_InningsID;
		private DataGridViewTextBoxColumn tbcol_WicketNumber;
		private DataGridViewComboBoxColumn cbcol_PlayerID;
		private DataGridViewTextBoxColumn tbcol_PlayerScore;
		private DataGridViewTextBoxColumn tbcol_TeamScore;
		private DataGridViewTextBoxColumn tbcol_OversBowled;
		private DataGridView _dataGridView;
		/// <summary>
		/// Where the last right-click landed, so the menu handlers can hit-test the same cell or
		/// row again.
		/// </summary>
		private Point lastHit;
		private ContextMenuStrip cms_RowMenu;
		private System.ComponentModel.IContainer components;
		private ToolStripMenuItem tsmi_DeleteRow;
		private ToolStripMenuItem tsmi_SetNull;
		private bool changesMade;
		/// <summary>
		/// When null, the player list is not filtered by team.
		/// </summary>
		private string inningsID = null;

		#endregion
		#region	Constructors

		public Fall_Of_Wickets( object [] array, string inningsID )
		{
			this.inningsID = inningsID;
			// Must run before AddDefaultValues_PlayerID, which fills cbcol_PlayerID, a column
			// created here.
			InitializeComponent();

			List<string> cachedIDs = AddDefaultValues_PlayerID();
			// The grid always holds ten rows, one per wicket, with the 1-based wicket number in
			// column 2.
			for( int i = 0; i < 10; i++ )
			{
				_dataGridView.Rows.Add();
				_dataGridView.Rows[i].Cells[2].Value = i + 1;
			}
			for( int i = 0; i < array.Length; i++ )
			{
				object [] row = (object [] )array[i];
				// Wicket numbers are 1-based, so wicket 3 goes to row index 2; a number outside 1
				// to 10 throws.
				int insertIndex = (int)row[2] - 1;
				// A player outside the team list gets its own drop-down item, so the combo cell
				// has a matching value to show.
				if( !cachedIDs.Contains( row[3].ToString() ) )
				{
					object scalarResult = GlobalObjectsSQL.ExecuteScalarQueryCommand( "SELECT DisplayName FROM Player WHERE ID='" + row[3].ToString().Replace( "'", "''" ) + "'" );
					cbcol_PlayerID.Items.Add( new DisplayValueObject( scalarResult.ToString(), row[3].ToString() ) );
					cachedIDs.Add( row[3].ToString() );
				}
				_dataGridView.Rows[insertIndex].Cells[0].Value = row[0].ToString();
				_dataGridView.Rows[insertIndex].Cells[1].Value = row[1].ToString();
				_dataGridView.Rows[insertIndex].Cells[3].Value = row[3].ToString();
				// Database nulls appear as 0 or 0.0 in the grid.
				_dataGridView.Rows[insertIndex].Cells[4].Value = ( row[4].GetType() == typeof( System.DBNull ) ? 0 : (int)row[4] );
				_dataGridView.Rows[insertIndex].Cells[5].Value = ( row[5].GetType() == typeof( System.DBNull ) ? 0 : (int)row[5] );
				_dataGridView.Rows[insertIndex].Cells[6].Value = ( row[6].GetType() == typeof( System.DBNull ) ? 0.0 : (double)row[6] );
			}
			changesMade = false;
		}
		#endregion

		List<string> AddDefaultValues_PlayerID()
		{
			string joinString = "";
			string whereString = "";
			string orderByString = "Player.DisplayName asc";
			if( inningsID != null )
			{
				// If the innings row exists, the list is joined to TeamPlayer, filtered to the
				// batting team and ordered by player number; otherwise every player is listed by
				// display name.
				object[] teams = GlobalObjectsSQL.ExecuteSingleTableRead( new string [] { "ID", "BattingTeamID" }, "Innings", "ID = '" + inningsID.Replace( "'", "''" ) + "'" );
				if( teams.Length > 0 )
				{
					joinString = " JOIN TeamPlayer ON (Player.ID = TeamPlayer.PlayerID)";
					whereString = "TeamPlayer.TeamID = '" + ((object[])teams[0]).GetValue( 1 ).ToString().Replace( "'", "''" ) + "'";
					orderByString = "TeamPlayer.PlayerNumber asc";
				}
			}
			List<string> cachedIDs = new List<string>();
			object [] queryResult = GlobalObjectsSQL.ExecuteSingleTableRead( new string [] { "DisplayName", "Player.ID" }, "Player" + joinString, whereString, orderByString );
			cbcol_PlayerID.Items.Clear();
			for( int i = 0; i < queryResult.Length; i++ )
			{
				object [] currRow = (object [] )queryResult[i];
				// Values are stored as Guid strings so they match the row[3].ToString() values the
				// constructor compares and assigns.
				cbcol_PlayerID.Items.Add( new DisplayValueObject( currRow[0].ToString(), ((Guid)currRow[1]).ToString() ) );
				cachedIDs.Add( ( (Guid)currRow[1]).ToString() );
			}
			// Binds the drop-down to the Display and Value properties of each DisplayValueObject.
			cbcol_PlayerID.DisplayMember = "Display";
			cbcol_PlayerID.ValueMember = "Value";
			
			return cachedIDs;
		}

		#region Component Designer generated code
		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer might
		/// not be able to load this method if it was changed manually.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.tbcol_ID = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.tbcol_InningsID = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.tbcol_WicketNumber = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.cbcol_PlayerID = new System.Windows.Forms.DataGridViewComboBoxColumn();
			this.tbcol_PlayerScore = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.tbcol_TeamScore = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.tbcol_OversBowled = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this._dataGridView = new System.Windows.Forms.DataGridView();
			this.cms_RowMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.tsmi_DeleteRow = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmi_SetNull = new System.Windows.Forms.ToolStripMenuItem();
			((System.ComponentModel.ISupportInitialize)(this._dataGridView)).BeginInit();
			this.cms_RowMenu.SuspendLayout();
			this.SuspendLayout();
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
			// tbcol_WicketNumber
			// 
			this.tbcol_WicketNumber.HeaderText = "Wicket No.";
			this.tbcol_WicketNumber.Name = "tbcol_WicketNumber";
			this.tbcol_WicketNumber.ReadOnly = true;
			this.tbcol_WicketNumber.Width = 133;
			// 
			// cbcol_PlayerID
			// 
			this.cbcol_PlayerID.HeaderText = "Player";
			this.cbcol_PlayerID.Name = "cbcol_PlayerID";
			this.cbcol_PlayerID.Width = 134;
			// 
			// tbcol_PlayerScore
			// 
			this.tbcol_PlayerScore.HeaderText = "Player Score";
			this.tbcol_PlayerScore.Name = "tbcol_PlayerScore";
			this.tbcol_PlayerScore.Width = 133;
			// 
			// tbcol_TeamScore
			// 
			this.tbcol_TeamScore.HeaderText = "Team Score";
			this.tbcol_TeamScore.Name = "tbcol_TeamScore";
			this.tbcol_TeamScore.Width = 134;
			// 
			// tbcol_OversBowled
			// 
			this.tbcol_OversBowled.HeaderText = "Overs Bowled";
			this.tbcol_OversBowled.Name = "tbcol_OversBowled";
			this.tbcol_OversBowled.Width = 133;
			// 
			// _dataGridView
			// 
			this._dataGridView.AllowUserToAddRows = false;
			this._dataGridView.AllowUserToDeleteRows = false;
			this._dataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this._dataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.tbcol_ID,
            this.tbcol_InningsID,
            this.tbcol_WicketNumber,
            this.cbcol_PlayerID,
            this.tbcol_PlayerScore,
            this.tbcol_TeamScore,
            this.tbcol_OversBowled});
			this._dataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
			this._dataGridView.Location = new System.Drawing.Point(0, 0);
			this._dataGridView.Name = "_dataGridView";
			this._dataGridView.Size = new System.Drawing.Size(710, 414);
			this._dataGridView.TabIndex = 0;
			this._dataGridView.MouseClick += new System.Windows.Forms.MouseEventHandler(this._dataGridView_MouseClick);
			this._dataGridView.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this._dataGridView_CellEndEdit);
			// 
			// cms_RowMenu
			// 
			this.cms_RowMenu.Name = "cms_RowMenu";
			this.cms_RowMenu.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
			this.cms_RowMenu.ShowImageMargin = false;
			this.cms_RowMenu.Size = new System.Drawing.Size(83, 26);
			// 
			// tsmi_DeleteRow
			// 
			this.tsmi_DeleteRow.Name = "tsmi_DeleteRow";
			this.tsmi_DeleteRow.Size = new System.Drawing.Size(82, 22);
			this.tsmi_DeleteRow.Text = "&Delete Row";
			this.tsmi_DeleteRow.Click += new System.EventHandler(this.tsmi_Delete_Click);
			// 
			// tsmi_SetNull
			// 
			this.tsmi_SetNull.Name = "tsmi_SetNull";
			this.tsmi_SetNull.Size = new System.Drawing.Size(82, 22);
			this.tsmi_SetNull.Text = "Set to &Null";
			this.tsmi_SetNull.Click += new System.EventHandler(this.tsmi_SetNull_Click);
			// 
			// Fall_Of_Wickets
			// 
			this.Controls.Add(this._dataGridView);
			this.Name = "Fall_Of_Wickets";
			this.Size = new System.Drawing.Size(710, 414);
			((System.ComponentModel.ISupportInitialize)(this._dataGridView)).EndInit();
			this.cms_RowMenu.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region Event Handling

		private void _dataGridView_MouseClick(object sender, MouseEventArgs e)
		{
			if( e.Button == MouseButtons.Right )
			{
				DataGridView.HitTestInfo hit = _dataGridView.HitTest( e.X, e.Y );
				if( hit.Type == DataGridViewHitTestType.Cell )
				{
					lastHit = new Point( e.X, e.Y );
					cms_RowMenu.Items.Clear();
					cms_RowMenu.Items.AddRange( new ToolStripItem [] { tsmi_DeleteRow, tsmi_SetNull } );
					// A data cell offers both Delete and Set to Null; a row header offers only
					// Delete.
					cms_RowMenu.Show( _dataGridView.Parent, new Point( e.X, e.Y ) );
				}
				else if( hit.Type == DataGridViewHitTestType.RowHeader )
				{
					lastHit = new Point( e.X, e.Y );
					cms_RowMenu.Items.Clear();
					cms_RowMenu.Items.AddRange( new ToolStripItem [] { tsmi_DeleteRow } );
					cms_RowMenu.Show( _dataGridView.Parent, new Point( e.X, e.Y ) );
				}
			}
		}

		private void tsmi_SetNull_Click(object sender, EventArgs e)
		{
			DataGridView.HitTestInfo hit = _dataGridView.HitTest( lastHit.X, lastHit.Y );
			if( hit.Type == DataGridViewHitTestType.Cell )
			{
				// The handler is then called with null arguments, so it skips the blank check and
				// only marks changes.
				_dataGridView.Rows[hit.RowIndex].Cells[hit.ColumnIndex].Value = null;
				_dataGridView_CellEndEdit( null, null );
			}
		}

		private void tsmi_Delete_Click(object sender, EventArgs e)
		{
			DataGridView.HitTestInfo hit = _dataGridView.HitTest( lastHit.X, lastHit.Y );
			if( hit.Type == DataGridViewHitTestType.Cell || hit.Type == DataGridViewHitTestType.RowHeader )
			{
				if( MessageBox.Show( "Are you sure want to delete this row?", "Confirm Delete", MessageBoxButtons.YesNo, MessageBoxIcon.Question ) == DialogResult.Yes )
				{
					// The row is blanked, not removed, so the grid keeps ten rows. Its ID and
					// wicket number are kept, so Save later returns just the ID for this row.
					object [] delVals = new object[_dataGridView.Rows[hit.RowIndex].Cells.Count];
					if( _dataGridView.Rows[hit.RowIndex].Cells[0].Value != null )
						delVals[0] = _dataGridView.Rows[hit.RowIndex].Cells[0].Value;
					delVals[2] = hit.RowIndex + 1;
					_dataGridView.Rows[hit.RowIndex].SetValues( delVals );
					_dataGridView.EndEdit();
					_dataGridView_CellEndEdit( null, null );
				}
			}
		}

		private void _dataGridView_CellEndEdit(object sender, DataGridViewCellEventArgs e)
		{
			// A cleared cell holds null, the blank that Save reads.
			if( e != null && Convert.ToString( _dataGridView[e.ColumnIndex, e.RowIndex].Value ) == "" )
				_dataGridView[e.ColumnIndex, e.RowIndex].Value = null;
			if( !changesMade )
				changesMade = true;
		}
		
		#endregion eventhandling.

		#region Casting to the right format.

		public object [] Save()
		{
			 _dataGridView.EndEdit();
			// One slot per row: null when the row has neither overs nor ID, a one-element ID array
			// when overs is blank but an ID exists, and otherwise a seven-element array whose
			// index 1 stays null.
			object [] result = new object[10];
			for( int i = 0; i < 10; i++ )
			{
				DataGridViewCellCollection cArr = _dataGridView.Rows[i].Cells;
				// The overs cell alone decides whether the row counts as a recorded wicket.
				if( cArr[6].Value != null )
				{
					result[i] = new object[7];
					((object[])result[i])[0] = cArr[0].Value;
					((object[])result[i])[2] = cArr[2].Value;
					((object[])result[i])[3] = cArr[3].Value;
					((object[])result[i])[4] = Convert.ToInt32( cArr[4].Value == null ? "0" : cArr[4].Value );
					((object[])result[i])[5] = Convert.ToInt32( cArr[5].Value == null ? "0" : cArr[5].Value );
					double overs = Convert.ToDouble( cArr[6].Value == null ? "0.0" : cArr[6].Value );
					// A fractional part above .5 rounds up to the next whole over, so 12.6 becomes
					// 13.0. Anything else is rounded to one decimal, so 12.34 becomes 12.3.
					if( Math.Round( overs - Math.Floor( overs ), 1 ) > 0.5 )
						overs = Math.Floor( overs ) + 1.0;
					else
						overs = Math.Round( overs, 1 );
					((object[])result[i])[6] = overs;
				}
				else if( cArr[0].Value == null )
					result[i] = null;
				else
					result[i] = new object[1] { cArr[0].Value };
			}
			// Clearing the flag here means ChangesPending reports only edits made after the last
			// save.
			changesMade = false;
			return result;
		}

		#endregion

		#region	Track changes pending.

		public bool ChangesPending()
		{
			return changesMade;
		}

		#endregion
	}
}
