using BrineBex.RenveTia.Objects;
using BrineBex.ModelEngine;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace BrineBex.GeneratedForms
{
    /// <summary>
    /// Grid panel for batting figures, one row per player entry. The designer column order fixes
    /// the cell index of each field that the loading constructor writes.
    /// </summary>
    public class Batting_Scoresheet : System.Windows.Forms.UserControl
    {
        private System.Windows.Forms.DataGridViewTextBoxColumn idcol_ID;
        private System.Windows.Forms.DataGridViewComboBoxColumn cbcol_InningsID;
        private System.Windows.Forms.DataGridViewComboBoxColumn cbcol_PlayerID;
        private System.Windows.Forms.DataGridViewTextBoxColumn tbcol_BatsmenNumber;
        private System.Windows.Forms.DataGridViewTextBoxColumn tbcol_RunsScored;
        private System.Windows.Forms.DataGridViewTextBoxColumn tbcol_BallsFaced;
        private System.Windows.Forms.DataGridViewComboBoxColumn cbcol_HowOutID;
        private System.Windows.Forms.DataGridViewComboBoxColumn cbcol_BowlerID;
        private System.Windows.Forms.DataGridViewComboBoxColumn cbcol_FielderID;
        private System.Windows.Forms.DataGridView _dataGridView;

        public Batting_Scoresheet()
        {
            InitializeComponent();
            AddDefaultValues_InningsID();
            AddDefaultValues_PlayerID();
            AddDefaultValues_HowOutID();
            AddDefaultValues_BowlerID();
            AddDefaultValues_FielderID();
        }

        /// <summary>
        /// Loads the saved rows whose given column equals the key, then pads the grid to twelve
        /// rows. The column name goes into the filter unescaped, so it must come from code and not
        /// from user input.
        /// </summary>
        public Batting_Scoresheet(string column, string key) : this()
        {
            // Single quotes are doubled so the key can sit inside the quoted literal of the
            // filter; a null key becomes an empty string rather than throwing.
            var safeKey = (key ?? "").Replace("'", "''");
            var objArray = GlobalObjectsSQL.ExecuteSingleTableRead(null, "BattingScoreSheet", column + " = '" + safeKey + "'");
            for (var i = 0; i < objArray.Length; i++)
            {
                var o = (object[])objArray[i];
                // Rows are added one at a time. Because AllowUserToAddRows is off there is no
                // trailing new row, so row i is always the one just added.
                _dataGridView.Rows.Add();
                // Cell i takes field i of the record, so the table's field order must match the
                // grid's column order, with the hidden ID first.
                _dataGridView.Rows[i].Cells[0].Value = o[0].ToString();
                _dataGridView.Rows[i].Cells[1].Value = o[1].ToString();
                _dataGridView.Rows[i].Cells[2].Value = o[2].ToString();
                _dataGridView.Rows[i].Cells[3].Value = o[3].ToString();
                _dataGridView.Rows[i].Cells[4].Value = o[4].ToString();
                _dataGridView.Rows[i].Cells[5].Value = o[5].ToString();
                _dataGridView.Rows[i].Cells[6].Value = o[6].ToString();
                _dataGridView.Rows[i].Cells[7].Value = o[7].ToString();
                _dataGridView.Rows[i].Cells[8].Value = o[8].ToString();
            }
            // Pads up to twelve rows in all. With five saved rows, seven blank rows are added;
            // with twelve or more, none are added and the grid holds every saved row.
            for (var i = objArray.Length; i < 12; i++)
            {
                _dataGridView.Rows.Add();
                // Padding rows get an ID of "-1", which marks them apart from rows read from the
                // table.
                _dataGridView.Rows[i].Cells[0].Value = "-1";
            }
        }
        
        /// <summary>
        /// Fills the innings combo with innings names shown and ID strings as values. It must run
        /// after InitializeComponent, which creates the column.
        /// </summary>
        private void AddDefaultValues_InningsID()
        {
            
            var array1 = GlobalObjectsSQL.ExecuteSingleTableRead(new[] { "Innings", "ID" }, "Innings", "");
            cbcol_InningsID.Items.Clear();
            for (var i = 0; i < array1.Length; i++)
            {
                var array = (object[])array1[i];
                // The ID field is cast to Guid, so a non-Guid or null ID throws here. Its string
                // form is what a cell value must match for the combo to show that entry.
                cbcol_InningsID.Items.Add(new DisplayValueObject(array[0].ToString(), ((Guid)array[1]).ToString()));
            }
            cbcol_InningsID.DisplayMember = "Display";
            cbcol_InningsID.ValueMember = "Value";
            
        }
        
        private void AddDefaultValues_PlayerID()
        {
            
            var array1 = GlobalObjectsSQL.ExecuteSingleTableRead(new[] { "DisplayName", "ID" }, "Player", "");
            cbcol_PlayerID.Items.Clear();
            for (var i = 0; i < array1.Length; i++)
            {
                var array = (object[])array1[i];
                cbcol_PlayerID.Items.Add(new DisplayValueObject(array[0].ToString(), ((Guid)array[1]).ToString()));
            }
            cbcol_PlayerID.DisplayMember = "Display";
            cbcol_PlayerID.ValueMember = "Value";
            
        }
        
        private void AddDefaultValues_HowOutID()
        {
            
            var array1 = GlobalObjectsSQL.ExecuteSingleTableRead(new[] { "String", "ID" }, "HowOut", "");
            cbcol_HowOutID.Items.Clear();
            for (var i = 0; i < array1.Length; i++)
            {
                var array = (object[])array1[i];
                cbcol_HowOutID.Items.Add(new DisplayValueObject(array[0].ToString(), ((Guid)array[1]).ToString()));
            }
            cbcol_HowOutID.DisplayMember = "Display";
            cbcol_HowOutID.ValueMember = "Value";
            
        }
        
        private void AddDefaultValues_BowlerID()
        {
            
            // The bowler and fielder lists read the same player table as the player column, so
            // each combo can show any player.
            var array1 = GlobalObjectsSQL.ExecuteSingleTableRead(new[] { "DisplayName", "ID" }, "Player", "");
            cbcol_BowlerID.Items.Clear();
            for (var i = 0; i < array1.Length; i++)
            {
                var array = (object[])array1[i];
                cbcol_BowlerID.Items.Add(new DisplayValueObject(array[0].ToString(), ((Guid)array[1]).ToString()));
            }
            cbcol_BowlerID.DisplayMember = "Display";
            cbcol_BowlerID.ValueMember = "Value";
            
        }
        
        private void AddDefaultValues_FielderID()
        {
            
            var array1 = GlobalObjectsSQL.ExecuteSingleTableRead(new[] { "DisplayName", "ID" }, "Player", "");
            cbcol_FielderID.Items.Clear();
            for (var i = 0; i < array1.Length; i++)
            {
                var array = (object[])array1[i];
                cbcol_FielderID.Items.Add(new DisplayValueObject(array[0].ToString(), ((Guid)array[1]).ToString()));
            }
            cbcol_FielderID.DisplayMember = "Display";
            cbcol_FielderID.ValueMember = "Value";
            
        }

        private void InitializeComponent()
        {
            this.idcol_ID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cbcol_InningsID = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.cbcol_PlayerID = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.tbcol_BatsmenNumber = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tbcol_RunsScored = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tbcol_BallsFaced = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cbcol_HowOutID = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.cbcol_BowlerID = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.cbcol_FielderID = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this._dataGridView = new System.Windows.Forms.DataGridView();
            this.SuspendLayout();
            // 
            // _dataGridView
            // 
            this._dataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this._dataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
             this.idcol_ID,
             this.cbcol_InningsID,
             this.cbcol_PlayerID,
             this.tbcol_BatsmenNumber,
             this.tbcol_RunsScored,
             this.tbcol_BallsFaced,
             this.cbcol_HowOutID,
             this.cbcol_BowlerID,
             this.cbcol_FielderID});
            this._dataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this._dataGridView.Name = "_dataGridView";
            this._dataGridView.AutoSize = true;
            this._dataGridView.TabIndex = 0;
			this._dataGridView.AllowUserToAddRows = false;
			this._dataGridView.AllowUserToDeleteRows = false;
			this._dataGridView.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
			// 
			// idcol_ID
			// 
			this.idcol_ID.Name = "tbcol_ID";
			this.idcol_ID.HeaderText = "ID";
			this.idcol_ID.Visible = false;
			this.idcol_ID.ReadOnly = true;
			
			// 
			// cbcol_InningsID
			// 
			this.cbcol_InningsID.Name = "cbcol_InningsID";
			this.cbcol_InningsID.HeaderText = "InningsID";
			
			// 
			// cbcol_PlayerID
			// 
			this.cbcol_PlayerID.Name = "cbcol_PlayerID";
			this.cbcol_PlayerID.HeaderText = "PlayerID";
			
			// 
			// tbcol_BatsmenNumber
			// 
			this.tbcol_BatsmenNumber.Name = "tbcol_BatsmenNumber";
			this.tbcol_BatsmenNumber.HeaderText = "BatsmenNumber";
			
			// 
			// tbcol_RunsScored
			// 
			this.tbcol_RunsScored.Name = "tbcol_RunsScored";
			this.tbcol_RunsScored.HeaderText = "RunsScored";
			
			// 
			// tbcol_BallsFaced
			// 
			this.tbcol_BallsFaced.Name = "tbcol_BallsFaced";
			this.tbcol_BallsFaced.HeaderText = "BallsFaced";
			
			// 
			// cbcol_HowOutID
			// 
			this.cbcol_HowOutID.Name = "cbcol_HowOutID";
			this.cbcol_HowOutID.HeaderText = "HowOutID";
			
			// 
			// cbcol_BowlerID
			// 
			this.cbcol_BowlerID.Name = "cbcol_BowlerID";
			this.cbcol_BowlerID.HeaderText = "BowlerID";
			
			// 
			// cbcol_FielderID
			// 
			this.cbcol_FielderID.Name = "cbcol_FielderID";
			this.cbcol_FielderID.HeaderText = "FielderID";
			
			// 
			// Batting_Scoresheet
			// 
			this.Controls.Add(this._dataGridView);
			this.Name = "Batting Scoresheet";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		
		
		public virtual object[] Save()
		{
            return null;
		}
		
        }
}
