using System;
using System.Windows.Forms;
using BrineBex.RenveTia.Objects;

namespace BrineBex.GeneratedForms
{
    public class Players_In_Team : UserControl
    {
        public Players_In_Team()
        {
            InitializeComponent();
        }

        public Players_In_Team(Object[] array) : this()
        {
            for (int ctr = 0; ctr < array.Length; ctr++)
            {
                // Each element needs three non-null cells: TeamID, PlayerID, PlayerNumber, in
                // column order.
                Array rel = ((Array)array.GetValue(ctr));

                // Rows[ctr] is the row just added only because the grid starts empty and
                // AllowUserToAddRows is false, so no blank new row sits at the end.
                _dataGridView.Rows.Add();
                _dataGridView.Rows[ctr].Cells[0].Value = rel.GetValue(0).ToString();
                _dataGridView.Rows[ctr].Cells[1].Value = rel.GetValue(1).ToString();
                _dataGridView.Rows[ctr].Cells[2].Value = rel.GetValue(2).ToString();
            }
        }

        #region CodeDOM Generated Component Code

        //Required by CodeDOM parser
        private void InitializeComponent()
        {
            this.idcol_TeamID = new DataGridViewTextBoxColumn();
            this.idcol_PlayerID = new DataGridViewTextBoxColumn();
            this.tbcol_PlayerNumber = new DataGridViewTextBoxColumn();
            this._dataGridView = new DataGridView();
            this.SuspendLayout();
            //
            //idcol_TeamID
            //
            this.idcol_TeamID.Name = "tbcol_TeamID";
            this.idcol_TeamID.HeaderText = "TeamID";
            this.idcol_TeamID.Visible = false;
            this.idcol_TeamID.ReadOnly = true;
            //
            //idcol_PlayerID
            //
            this.idcol_PlayerID.Name = "tbcol_PlayerID";
            this.idcol_PlayerID.HeaderText = "PlayerID";
            this.idcol_PlayerID.Visible = false;
            this.idcol_PlayerID.ReadOnly = true;
            //
            //tbcol_PlayerNumber
            //
            this.tbcol_PlayerNumber.Name = "tbcol_PlayerNumber";
            this.tbcol_PlayerNumber.HeaderText = "PlayerNumber";
            //
            //_dataGridView
            //
            this._dataGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this._dataGridView.Columns.AddRange
            (new DataGridViewColumn[]
              {
                  this.idcol_TeamID,
                  this.idcol_PlayerID,
                  this.tbcol_PlayerNumber
              }
            );
            this._dataGridView.Dock = DockStyle.Fill;
            this._dataGridView.Name = "_dataGridView";
            this._dataGridView.AutoSize = true;
            this._dataGridView.TabIndex = 0;
            this._dataGridView.AllowUserToAddRows = false;
            this._dataGridView.AllowUserToDeleteRows = false;
            this._dataGridView.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            //
            // Players In Team
            //
            this.Controls.Add(this._dataGridView);
            this.Name = "Players In Team";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private DataGridViewTextBoxColumn idcol_TeamID;
        private DataGridViewTextBoxColumn idcol_PlayerID;
        private DataGridViewTextBoxColumn tbcol_PlayerNumber;
        private DataGridView _dataGridView;
        #endregion

        public virtual Object[] Save()
        {
            return null;
        }
    }
}
