using BrineBex.RenveTia.Objects;
using BrineBex.ModelEngine;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace BrineBex.GeneratedForms
{
    /// <summary>
    /// Grid panel for bowling and fielding figures per player. Cell indexes follow the designer
    /// column order, with the hidden ID first.
    /// </summary>
    public class Bowling_Scoresheet : System.Windows.Forms.UserControl
    {
        private System.Windows.Forms.DataGridViewTextBoxColumn idcol_ID;
        private System.Windows.Forms.DataGridViewComboBoxColumn cbcol_InningsID;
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
        private System.Windows.Forms.DataGridView _dataGridView;

        public Bowling_Scoresheet()
        {
            InitializeComponent();
            AddDefaultValues_InningsID();
            AddDefaultValues_PlayerID();
        }

        /// <summary>
        /// Fills one grid row per record in the given array. Each record must be an object array of
        /// at least thirteen fields in column order. No padding rows are added, so an empty array
        /// leaves the grid empty.
        /// </summary>
        public Bowling_Scoresheet(object[] array) : this()
        {
            for (var i = 0; i < array.Length; i++)
            {
                var o = (object[])array[i];
                _dataGridView.Rows.Add();
                // Every field is stored as its ToString text, so the innings and player cells hold
                // ID strings that must match the combo values. A null field throws.
                _dataGridView.Rows[i].Cells[0].Value = o[0].ToString();
                _dataGridView.Rows[i].Cells[1].Value = o[1].ToString();
                _dataGridView.Rows[i].Cells[2].Value = o[2].ToString();
                _dataGridView.Rows[i].Cells[3].Value = o[3].ToString();
                _dataGridView.Rows[i].Cells[4].Value = o[4].ToString();
                _dataGridView.Rows[i].Cells[5].Value = o[5].ToString();
                _dataGridView.Rows[i].Cells[6].Value = o[6].ToString();
                _dataGridView.Rows[i].Cells[7].Value = o[7].ToString();
                _dataGridView.Rows[i].Cells[8].Value = o[8].ToString();
                _dataGridView.Rows[i].Cells[9].Value = o[9].ToString();
                _dataGridView.Rows[i].Cells[10].Value = o[10].ToString();
                _dataGridView.Rows[i].Cells[11].Value = o[11].ToString();
                _dataGridView.Rows[i].Cells[12].Value = o[12].ToString();
            }
        }
        
        private void AddDefaultValues_InningsID()
        {
            
            // The filter is empty, so every innings is listed. Each ID must be a Guid, because the
            // cast below throws on anything else.
            var array1 = GlobalObjectsSQL.ExecuteSingleTableRead(new[] { "Innings", "ID" }, "Innings", "");
            cbcol_InningsID.Items.Clear();
            for (var i = 0; i < array1.Length; i++)
            {
                var array = (object[])array1[i];
                cbcol_InningsID.Items.Add(new DisplayValueObject(array[0].ToString(), ((Guid)array[1]).ToString()));
            }
            cbcol_InningsID.DisplayMember = "Display";
            cbcol_InningsID.ValueMember = "Value";
            
        }
        
        private void AddDefaultValues_PlayerID()
        {
            
            // Lists every player, with the display name shown and the Guid string stored as the
            // cell value.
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

        private void InitializeComponent()
        {
            this.idcol_ID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cbcol_InningsID = new System.Windows.Forms.DataGridViewComboBoxColumn();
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
			// tbcol_OversBowled
			// 
			this.tbcol_OversBowled.Name = "tbcol_OversBowled";
			this.tbcol_OversBowled.HeaderText = "OversBowled";
			
			// 
			// tbcol_Maidens
			// 
			this.tbcol_Maidens.Name = "tbcol_Maidens";
			this.tbcol_Maidens.HeaderText = "Maidens";
			
			// 
			// tbcol_DotBalls
			// 
			this.tbcol_DotBalls.Name = "tbcol_DotBalls";
			this.tbcol_DotBalls.HeaderText = "DotBalls";
			
			// 
			// tbcol_Runs
			// 
			this.tbcol_Runs.Name = "tbcol_Runs";
			this.tbcol_Runs.HeaderText = "Runs";
			
			// 
			// tbcol_Wickets
			// 
			this.tbcol_Wickets.Name = "tbcol_Wickets";
			this.tbcol_Wickets.HeaderText = "Wickets";
			
			// 
			// tbcol_Wides
			// 
			this.tbcol_Wides.Name = "tbcol_Wides";
			this.tbcol_Wides.HeaderText = "Wides";
			
			// 
			// tbcol_NoBalls
			// 
			this.tbcol_NoBalls.Name = "tbcol_NoBalls";
			this.tbcol_NoBalls.HeaderText = "NoBalls";
			
			// 
			// tbcol_Catches
			// 
			this.tbcol_Catches.Name = "tbcol_Catches";
			this.tbcol_Catches.HeaderText = "Catches";
			
			// 
			// tbcol_Stumpings
			// 
			this.tbcol_Stumpings.Name = "tbcol_Stumpings";
			this.tbcol_Stumpings.HeaderText = "Stumpings";
			
			// 
			// tbcol_RunOuts
			// 
			this.tbcol_RunOuts.Name = "tbcol_RunOuts";
			this.tbcol_RunOuts.HeaderText = "RunOuts";
			
			// 
			// Bowling_Scoresheet
			// 
			this.Controls.Add(this._dataGridView);
			this.Name = "Bowling Scoresheet";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		
		
		public virtual object[] Save()
		{
            return null;
		}
		
        }
}
