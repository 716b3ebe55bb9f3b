/*
 * A tab control that edits rows of grade, game and round in a grid. The constructor builds the
 * grid and fills both combo columns from the Grade and Game tables, then the array constructor
 * adds one row per incoming entry. Ending a cell edit sets a flag that ChangesPending reports
 * until Save clears it.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using BrineBex.RenveTia.Objects;

namespace BrineBex.GeneratedForms
{
    public class GradeDraw : UserControl, GeneratedTab
    {
        #region utility methods
        private DataGridViewComboBoxColumn cbcol_GradeID;
        private DataGridViewComboBoxColumn cbcol_GameID;
        private DataGridViewTextBoxColumn tbcol_Round;
        private DataGridView _dataGridView;
        private bool changesMade;


        public GradeDraw()
		{
			InitializeComponent();
			// This flag is set whenever a cell edit ends.
			_dataGridView.CellEndEdit += delegate { changesMade = true; };

			// The combo items are loaded before the array constructor adds rows, so stored IDs can
			// match loaded item values.
			AddDefaultValues_GradeID();
			AddDefaultValues_GameID();	
		}

		public GradeDraw(object[] array)
			: this()
		{
		    for (var i = 0; i < array.Length; i++)
		    {
		        // Each entry must be an object array with at least three items. All three are
		        // stored as strings.
		        var item = (object[]) array[i];
		        _dataGridView.Rows.Add();
		        // Rows[i] is the row just added, because the grid starts empty and users cannot
		        // add rows.
		        _dataGridView.Rows[i].Cells[0].Value = item[0].ToString();
		        _dataGridView.Rows[i].Cells[1].Value = item[1].ToString();
		        _dataGridView.Rows[i].Cells[2].Value = item[2].ToString();
		    }
		}

		private void AddDefaultValues_GradeID()
	    {
	        var values = GlobalObjectsSQL.ExecuteSingleTableRead(new[] {"Name", "ID"}, "Grade", "");
	        cbcol_GradeID.Items.Clear();

	        for (var i = 0; i < values.Length; i++)
	        {
	            var item = (object[]) values[i];
				// The combo value is the Guid's string form, so incoming IDs must use the same
				// format. A non-Guid ID throws when cast.
				cbcol_GradeID.Items.Add(new DisplayValueObject(item[0].ToString(), ((Guid)item[1]).ToString()));
	        }

	        cbcol_GradeID.DisplayMember = "Display";
	        cbcol_GradeID.ValueMember = "Value";
	    }
	    private void AddDefaultValues_GameID()
	    {
	        var values = GlobalObjectsSQL.ExecuteSingleTableRead(new[] {"GameDate1", "ID"}, "Game", "");
	        cbcol_GameID.Items.Clear();

	        for (var i = 0; i < values.Length; i++)
	        {
	            var item = (object[]) values[i];
				cbcol_GameID.Items.Add(new DisplayValueObject(item[0].ToString(), ((Guid)item[1]).ToString()));
	        }

	        cbcol_GameID.DisplayMember = "Display";
	        cbcol_GameID.ValueMember = "Value";
	    }

		// ReSharper disable SuggestUseVarKeywordEvident
		private void InitializeComponent()
        {
            cbcol_GradeID = new System.Windows.Forms.DataGridViewComboBoxColumn();
            cbcol_GameID = new System.Windows.Forms.DataGridViewComboBoxColumn();
            tbcol_Round = new System.Windows.Forms.DataGridViewTextBoxColumn();
            _dataGridView = new System.Windows.Forms.DataGridView();
            this.SuspendLayout();
            // 
            // _dataGridView
            // 
            this._dataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this._dataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            cbcol_GradeID,
            cbcol_GameID,
            tbcol_Round});
            this._dataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this._dataGridView.Name = "_dataGridView";
            this._dataGridView.AutoSize = true;
            this._dataGridView.TabIndex = 0;
			this._dataGridView.AllowUserToAddRows = false;
			this._dataGridView.AllowUserToDeleteRows = false;
			this._dataGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;

			cbcol_GradeID.Name = "cbcol_GradeID";
			cbcol_GradeID.HeaderText="GradeID";

			cbcol_GameID.Name = "cbcol_GameID";
			cbcol_GameID.HeaderText="GameID";

			tbcol_Round.Name = "tbcol_Round";
			tbcol_Round.HeaderText="Round";

            // 
            // GradeDraw
            // 
            this.Controls.Add(this._dataGridView);
			this.Name = "GradeDraw";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
		// ReSharper restore SuggestUseVarKeywordEvident
        #region write method

        /// <summary>
        /// Returns every row's cells in column order (GradeID, GameID, Round), a blank cell as
        /// null; Grade writes them with the grade.
        /// </summary>
        public virtual object[] Save()
        {
            // Ends an open cell edit, so a half-typed value is included in the result.
            _dataGridView.EndEdit();
            changesMade = false;
            return _dataGridView.Rows.Cast<DataGridViewRow>()
                .Select(row => (object)row.Cells.Cast<DataGridViewCell>().Select(c => "".Equals(c.Value) ? null : c.Value).ToArray()).ToArray();
        }

        public bool ChangesPending()
        {
            return changesMade;
        }
    
        #endregion
    }
}
