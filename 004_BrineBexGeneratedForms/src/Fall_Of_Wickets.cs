using BrineBex.RenveTia.Objects;
using BrineBex.ModelEngine;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace BrineBex.GeneratedForms
{
    /// <summary>
    /// Grid panel for fall of wickets. It has seven columns, hidden ID first, with wicket number
    /// placed before the player.
    /// </summary>
    public class Fall_Of_Wickets : System.Windows.Forms.UserControl
    {
        private System.Windows.Forms.DataGridViewTextBoxColumn idcol_ID;
        private System.Windows.Forms.DataGridViewComboBoxColumn cbcol_InningsID;
        private System.Windows.Forms.DataGridViewTextBoxColumn tbcol_WicketNumber;
        private System.Windows.Forms.DataGridViewComboBoxColumn cbcol_PlayerID;
        private System.Windows.Forms.DataGridViewTextBoxColumn tbcol_PlayerScore;
        private System.Windows.Forms.DataGridViewTextBoxColumn tbcol_TeamScore;
        private System.Windows.Forms.DataGridViewTextBoxColumn tbcol_OversBowled;
        private System.Windows.Forms.DataGridView _dataGridView;

        public Fall_Of_Wickets()
        {
            InitializeComponent();
            AddDefaultValues_InningsID();
            AddDefaultValues_PlayerID();
        }

        /// <summary>
        /// Fills one row per record. Each record needs at least seven fields, in the column order
        /// given in InitializeComponent. Unlike the batting panel, no blank rows are added.
        /// </summary>
        public Fall_Of_Wickets(object[] array) : this()
        {
            for (var i = 0; i < array.Length; i++)
            {
                var o = (object[])array[i];
                _dataGridView.Rows.Add();
                // Field 3 is the player ID and field 1 the innings ID; as strings, both must match
                // the combo values to show a name.
                _dataGridView.Rows[i].Cells[0].Value = o[0].ToString();
                _dataGridView.Rows[i].Cells[1].Value = o[1].ToString();
                _dataGridView.Rows[i].Cells[2].Value = o[2].ToString();
                _dataGridView.Rows[i].Cells[3].Value = o[3].ToString();
                _dataGridView.Rows[i].Cells[4].Value = o[4].ToString();
                _dataGridView.Rows[i].Cells[5].Value = o[5].ToString();
                _dataGridView.Rows[i].Cells[6].Value = o[6].ToString();
            }
        }
        
        private void AddDefaultValues_InningsID()
        {
            
            // Loads all innings. The cast of the ID to Guid throws if the column holds another
            // type.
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
            this.tbcol_WicketNumber = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cbcol_PlayerID = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.tbcol_PlayerScore = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tbcol_TeamScore = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tbcol_OversBowled = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._dataGridView = new System.Windows.Forms.DataGridView();
            this.SuspendLayout();
            // 
            // _dataGridView
            // 
            this._dataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this._dataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
             this.idcol_ID,
             this.cbcol_InningsID,
             this.tbcol_WicketNumber,
             this.cbcol_PlayerID,
             this.tbcol_PlayerScore,
             this.tbcol_TeamScore,
             this.tbcol_OversBowled});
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
			// tbcol_WicketNumber
			// 
			this.tbcol_WicketNumber.Name = "tbcol_WicketNumber";
			this.tbcol_WicketNumber.HeaderText = "WicketNumber";
			
			// 
			// cbcol_PlayerID
			// 
			this.cbcol_PlayerID.Name = "cbcol_PlayerID";
			this.cbcol_PlayerID.HeaderText = "PlayerID";
			
			// 
			// tbcol_PlayerScore
			// 
			this.tbcol_PlayerScore.Name = "tbcol_PlayerScore";
			this.tbcol_PlayerScore.HeaderText = "PlayerScore";
			
			// 
			// tbcol_TeamScore
			// 
			this.tbcol_TeamScore.Name = "tbcol_TeamScore";
			this.tbcol_TeamScore.HeaderText = "TeamScore";
			
			// 
			// tbcol_OversBowled
			// 
			this.tbcol_OversBowled.Name = "tbcol_OversBowled";
			this.tbcol_OversBowled.HeaderText = "OversBowled";
			
			// 
			// Fall_Of_Wickets
			// 
			this.Controls.Add(this._dataGridView);
			this.Name = "Fall Of Wickets";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		
		
		public virtual object[] Save()
		{
            return null;
		}
		
        }
}
