/*
 * Shows the ten partnerships of one innings as grid rows, one per wicket number, and turns edits
 * back into slot arrays for the caller. The constructor first builds the columns, then loads the
 * player list into both combo columns, then creates rows numbered 1 to 10, and finally places each
 * input row by its wicket number. A right-click remembers its grid position, and the menu handlers
 * hit-test that point again to clear one cell or blank a whole row. Grid edits and menu actions
 * set a shared pending-changes flag. The constructor and Save clear it, and ChangesPending reports
 * it.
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
	/// <summary>
	/// Grid tab for the ten partnerships of an innings, one row per wicket number, with two player
	/// combos that share the same list of items.
	/// </summary>
	public class Partnerships : UserControl, GeneratedTab 
	{
		#region Private Variables
		
		/// <summary>
		/// Hidden column 0 holds the stored row ID. Save uses whether it is null to choose between
		/// a null slot and an ID-only slot.
		/// </summary>
		private DataGridViewTextBoxColumn tbcol_ID;
		private DataGridViewTextBoxColumn tbcol_InningsID;
		private DataGridViewTextBoxColumn tbcol_WicketNumber;
		private DataGridViewComboBoxColumn cbcol_PlayerOneID;
		private DataGridViewTextBoxColumn tbcol_PlayerOneScore;
		private DataGridViewComboBoxColumn cbcol_PlayerTwoID;
		private DataGridViewTextBoxColumn tbcol_PlayerTwoScore;
		private DataGridViewTextBoxColumn tbcol_Runs;
		private DataGridViewTextBoxColumn tbcol_Overs;
		private DataGridView _dataGridView;
		/// <summary>
		/// Grid position of the last right-click on a cell or row header, read later by both menu
		/// handlers.
		/// </summary>
		private Point lastHit;
		private ContextMenuStrip cms_RowMenu;
		private System.ComponentModel.IContainer components;
		private ToolStripMenuItem tsmi_DeleteRow;
		private ToolStripMenuItem tsmi_SetNull;
		/// <summary>
		/// Set by CellEndEdit, which the menu handlers also call. Cleared at the end of the
		/// constructor and by Save.
		/// </summary>
		private bool changesMade;
		/// <summary>
		/// When null, the player combos list every player instead of one team's roster.
		/// </summary>
		private string inningsID = null;
		
		#endregion
		#region Constructors

		public Partnerships( object [] array, string inningsID )
		{
			this.inningsID = inningsID;
			// Must run before the player list is loaded, because it creates the combo columns that
			// the list fills.
			InitializeComponent();

			// The combo items have to exist before cells receive player IDs. The returned IDs tell
			// the loop below which stored partners still need a lookup.
			List<string> cachedIDs = AddDefaultValues_PlayerIDs();

			for( int i = 0; i < 10; i++ )
			{
				_dataGridView.Rows.Add();
				// Every row gets its wicket number, including rows that never receive input, so
				// all ten rows always exist for Save.
				_dataGridView.Rows[i].Cells[2].Value = i + 1;
			}
			// Index 2 of each input row is the wicket number and picks the grid row; out-of-range
			// numbers throw. Scores, runs and overs are cast directly, so a DBNull in any of them
			// throws here.
			for( int i = 0; i < array.Length; i++ )
			{
				object [] row = (object [] )array[i];
				// For example, wicket number 3 goes to grid row 2.
				int insertIndex = (int)row[2] - 1;
				// Either partner may be missing from the roster; each is looked up once and added
				// to both combo columns, so either player can sit in either column.
				if( !cachedIDs.Contains( row[3].ToString() ) )
				{
					// Single quotes in the ID are doubled so the value stays inside the SQL string
					// literal.
					object scalarResult = GlobalObjectsSQL.ExecuteScalarQueryCommand("SELECT DisplayName FROM Player WHERE ID='" + row[3].ToString().Replace( "'", "''" ) + "'");
					cbcol_PlayerOneID.Items.Add( new DisplayValueObject( scalarResult.ToString(),row[3].ToString() ) );
					cbcol_PlayerTwoID.Items.Add( new DisplayValueObject( scalarResult.ToString(), row[3].ToString() ) );
					cachedIDs.Add( row[3].ToString() );
				}
				if( !cachedIDs.Contains( row[5].ToString() ) )
				{
					object scalarResult =  GlobalObjectsSQL.ExecuteScalarQueryCommand("SELECT DisplayName FROM Player WHERE ID='" + row[5].ToString().Replace( "'", "''" ) + "'");
					cbcol_PlayerOneID.Items.Add( new DisplayValueObject( scalarResult.ToString(),row[5].ToString() ) );
					cbcol_PlayerTwoID.Items.Add( new DisplayValueObject( scalarResult.ToString(), row[5].ToString() ) );
					cachedIDs.Add( row[5].ToString() );
				}
				// Columns 0 and 1 hold the IDs as strings, and Save returns column 0 as it is.
				// Save never copies column 1.
				_dataGridView.Rows[insertIndex].Cells[0].Value = row[0].ToString();
				_dataGridView.Rows[insertIndex].Cells[1].Value = row[1].ToString();
				_dataGridView.Rows[insertIndex].Cells[3].Value = row[3].ToString();
				_dataGridView.Rows[insertIndex].Cells[4].Value = (int)row[4];
				_dataGridView.Rows[insertIndex].Cells[5].Value = row[5].ToString();
				_dataGridView.Rows[insertIndex].Cells[6].Value = (int)row[6];
				_dataGridView.Rows[insertIndex].Cells[7].Value = (int)row[7];
				_dataGridView.Rows[insertIndex].Cells[8].Value = (double)row[8];
			}
			changesMade = false;
		}
		#endregion

		/// <summary>
		/// Unlike the wickets tab, the combo items are not cleared first, so calling this a second
		/// time would add duplicates.
		/// </summary>
		List<string> AddDefaultValues_PlayerIDs()
		{
			string joinString = "";
			string whereString = "";
			string orderByString = "Player.DisplayName asc"; 

			if( inningsID != null )
			{
				// Index 1 of the returned row is BattingTeamID, which the team filter below reads.
				object[] teams = GlobalObjectsSQL.ExecuteSingleTableRead( new string [] { "ID", "BattingTeamID" }, "Innings", "ID = '" + inningsID.Replace( "'", "''" ) + "'" );
				// If no innings row matches, the filter is left empty and every player is listed
				// by display name.
				if( teams.Length > 0 )
				{
					joinString = " JOIN TeamPlayer ON (Player.ID = TeamPlayer.PlayerID)";
					whereString = "TeamPlayer.TeamID = '" + ((object [])teams[0]).GetValue( 1 ).ToString().Replace( "'", "''" ) + "'";
					orderByString = "TeamPlayer.PlayerNumber asc";
				}
			}

			List<string> cachedIDs = new List<string>();
			object [] queryResult = GlobalObjectsSQL.ExecuteSingleTableRead( new string [] { "DisplayName", "Player.ID" }, "Player" + joinString, whereString, orderByString );
			for( int i = 0; i < queryResult.Length; i++ )
			{
				object [] currRow = (object [] )queryResult[i];
				// Player.ID is cast to Guid, so the query must return it as a Guid. Its string
				// form is what input rows are compared against.
				cbcol_PlayerOneID.Items.Add( new DisplayValueObject( currRow[0].ToString(), ((Guid)currRow[1]).ToString() ) );
				cbcol_PlayerTwoID.Items.Add( new DisplayValueObject( currRow[0].ToString(), ((Guid)currRow[1]).ToString() ) );
				cachedIDs.Add( ( (Guid)currRow[1]).ToString() );
			}
			// Each cell shows the item's Display text but stores its Value string, which is the
			// player ID.
			cbcol_PlayerOneID.DisplayMember = "Display";
			cbcol_PlayerOneID.ValueMember = "Value";
			cbcol_PlayerTwoID.DisplayMember = "Display";
			cbcol_PlayerTwoID.ValueMember = "Value";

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
			this.cbcol_PlayerOneID = new System.Windows.Forms.DataGridViewComboBoxColumn();
			this.tbcol_PlayerOneScore = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.cbcol_PlayerTwoID = new System.Windows.Forms.DataGridViewComboBoxColumn();
			this.tbcol_PlayerTwoScore = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.tbcol_Runs = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.tbcol_Overs = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this._dataGridView = new System.Windows.Forms.DataGridView();
			this.cms_RowMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.tsmi_DeleteRow = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmi_SetNull = new System.Windows.Forms.ToolStripMenuItem();
			((System.ComponentModel.ISupportInitialize)(this._dataGridView)).BeginInit();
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
			this.tbcol_WicketNumber.HeaderText = "WicketNumber";
			this.tbcol_WicketNumber.Name = "tbcol_WicketNumber";
			this.tbcol_WicketNumber.Width = 113;
			this.tbcol_WicketNumber.ReadOnly = true;
			// 
			// cbcol_PlayerOneID
			// 
			this.cbcol_PlayerOneID.HeaderText = "PlayerOneID";
			this.cbcol_PlayerOneID.Name = "cbcol_PlayerOneID";
			this.cbcol_PlayerOneID.Width = 114;
			// 
			// tbcol_PlayerOneScore
			// 
			this.tbcol_PlayerOneScore.HeaderText = "PlayerOneScore";
			this.tbcol_PlayerOneScore.Name = "tbcol_PlayerOneScore";
			this.tbcol_PlayerOneScore.Width = 113;
			// 
			// cbcol_PlayerTwoID
			// 
			this.cbcol_PlayerTwoID.HeaderText = "PlayerTwoID";
			this.cbcol_PlayerTwoID.Name = "cbcol_PlayerTwoID";
			this.cbcol_PlayerTwoID.Width = 113;
			// 
			// tbcol_PlayerTwoScore
			// 
			this.tbcol_PlayerTwoScore.HeaderText = "PlayerTwoScore";
			this.tbcol_PlayerTwoScore.Name = "tbcol_PlayerTwoScore";
			this.tbcol_PlayerTwoScore.Width = 113;
			// 
			// tbcol_Runs
			// 
			this.tbcol_Runs.HeaderText = "Runs";
			this.tbcol_Runs.Name = "tbcol_Runs";
			this.tbcol_Runs.Width = 113;
			// 
			// tbcol_Overs
			// 
			this.tbcol_Overs.HeaderText = "Overs";
			this.tbcol_Overs.Name = "tbcol_Overs";
			this.tbcol_Overs.Width = 98;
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
            this.cbcol_PlayerOneID,
            this.tbcol_PlayerOneScore,
            this.cbcol_PlayerTwoID,
            this.tbcol_PlayerTwoScore,
            this.tbcol_Runs,
            this.tbcol_Overs});
			this._dataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
			this._dataGridView.Location = new System.Drawing.Point(0, 0);
			this._dataGridView.Name = "_dataGridView";
			this._dataGridView.Size = new System.Drawing.Size(934, 440);
			this._dataGridView.TabIndex = 0;
			this._dataGridView.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this._dataGridView_CellEndEdit);
			this._dataGridView.MouseClick += new System.Windows.Forms.MouseEventHandler(this._dataGridView_MouseClick);
			// 
			// cms_RowMenu
			// 
			this.cms_RowMenu.Name = "cms_RowMenu";
			this.cms_RowMenu.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
			this.cms_RowMenu.ShowImageMargin = false;
			this.cms_RowMenu.AutoSize = true;
			// 
			// tsmi_DeleteRow
			// 
			this.tsmi_DeleteRow.Name = "tsmi_DeleteRow";
			this.tsmi_DeleteRow.Size = new System.Drawing.Size(148, 22);
			this.tsmi_DeleteRow.Text = "&Delete Row";
			this.tsmi_DeleteRow.Click += new System.EventHandler(this.tsmi_Delete_Click);
			// 
			// tsmi_SetNull
			// 
			this.tsmi_SetNull.Name = "tsmi_SetNull";
			this.tsmi_SetNull.Size = new System.Drawing.Size(148, 22);
			this.tsmi_SetNull.Text = "Set to &Null";
			this.tsmi_SetNull.Click += new System.EventHandler(this.tsmi_SetNull_Click);
			// 
			// Partnerships
			// 
			this.Controls.Add(this._dataGridView);
			this.Name = "Partnerships";
			this.Size = new System.Drawing.Size(934, 440);
			((System.ComponentModel.ISupportInitialize)(this._dataGridView)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		#region Event Handling

		/// <summary>
		/// Over a cell, the menu offers delete and set-null. Over a row header it offers only
		/// delete, and elsewhere nothing opens. The grid fills its parent from (0, 0), so the click
		/// point is also valid in parent coordinates.
		/// </summary>
		private void _dataGridView_MouseClick(object sender, MouseEventArgs e)
		{
			if( e.Button == MouseButtons.Right )
			{
				DataGridView.HitTestInfo hit = _dataGridView.HitTest( e.X, e.Y );
				if( hit.Type == DataGridViewHitTestType.Cell )
				{
					lastHit = new Point( e.X, e.Y );
					// The same menu strip is reused with either one or two items, so it is cleared
					// first.
					cms_RowMenu.Items.Clear();
					cms_RowMenu.Items.AddRange( new ToolStripItem [] { tsmi_DeleteRow, tsmi_SetNull } );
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
				_dataGridView.Rows[hit.RowIndex].Cells[hit.ColumnIndex].Value = null;
				// Null arguments skip the blank-to-null step and only mark the tab as changed.
				_dataGridView_CellEndEdit( null, null );
			}
		}

		private void tsmi_Delete_Click(object sender, EventArgs e)
		{
			DataGridView.HitTestInfo hit = _dataGridView.HitTest( lastHit.X, lastHit.Y );
			if( hit.Type == DataGridViewHitTestType.Cell || hit.Type == DataGridViewHitTestType.RowHeader )
			{
				if( MessageBox.Show( "Are you sure want to delete this Row?", "Confirm Delete", MessageBoxButtons.YesNo, MessageBoxIcon.Question ) == DialogResult.Yes )
				{
					// The array has one entry per cell, nine here, and all stay null except the ID
					// and wicket number. A deleted stored row comes back from Save as {ID}, while
					// a deleted row that had no ID becomes a null slot.
					object [] delVals = new object[_dataGridView.Rows[hit.RowIndex].Cells.Count];
					if( _dataGridView.Rows[hit.RowIndex].Cells[0].Value != null )
						delVals[0] = _dataGridView.Rows[hit.RowIndex].Cells[0].Value;
					delVals[2] = hit.RowIndex + 1;
					_dataGridView.Rows[hit.RowIndex].SetValues( delVals );
					// Commits any edit still open in the grid, so the blanked values are the ones
					// Save reads.
					_dataGridView.EndEdit();
					_dataGridView_CellEndEdit( null, null );
				}
			}
		}

		/// <summary>
		/// Called by the grid with real arguments and by the menu handlers with null.
		/// </summary>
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
			 // Commits a cell still being edited so its typed value is read below.
			 _dataGridView.EndEdit();
			// Eleven slots are made but only ten are filled, so the last slot is always null.
			object [] result = new object[11];
			for( int i = 0; i < 10; i++ )
			{
				DataGridViewCellCollection cArr = _dataGridView.Rows[i].Cells;
				// A row is saved in full only when both partners are chosen; a stored row missing
				// a partner is returned as its ID alone.
				if( cArr[3].Value != null && cArr[5].Value != null ) 
				{
					// Index 1 is never set, so the innings ID is left null in each full row.
					result[i] = new object[9];
					((object[])result[i])[0] = cArr[0].Value;
					((object[])result[i])[2] = Convert.ToInt32( cArr[2].Value );
					((object[])result[i])[3] = cArr[3].Value;
					((object[])result[i])[4] = Convert.ToInt32( cArr[4].Value == null ? "0" : cArr[4].Value );
					((object[])result[i])[5] = cArr[5].Value;
					((object[])result[i])[6] = Convert.ToInt32( cArr[6].Value == null ? "0" : cArr[6].Value );
					((object[])result[i])[7] = Convert.ToInt32( cArr[7].Value == null ? "0" : cArr[7].Value );
					// Blank score, run and overs cells are saved as zero. Text that does not parse
					// as a number throws here.
					double overs = Convert.ToDouble( cArr[8].Value == null ? "0.0" : cArr[8].Value );
					// Overs are rounded the same way as on the wickets tab: 8.7 becomes 9.0 and
					// 8.25 becomes 8.2 or 8.3, depending on how the double rounds.
					if( Math.Round( overs - Math.Floor( overs ), 1 ) > 0.5 )
						overs = Math.Floor( overs ) + 1.0;
					else
						overs = Math.Round( overs, 1 );
					((object[])result[i])[8] = overs;
				}
				else if( cArr[0].Value == null )
					result[i] = null;
				else
					result[i] = new object[1] { cArr[0].Value };
			}
			// Only a successful pass through all ten rows clears the flag. An exception above
			// leaves it set.
			changesMade = false;
			return result;
		}

		#endregion

		#region	Track changes pending.

		/// <summary>
		/// True after any edit or menu action since construction or the last Save.
		/// </summary>
		public bool ChangesPending()
		{
			return changesMade;
		}

		#endregion
	}
}
