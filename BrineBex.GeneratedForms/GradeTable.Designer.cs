#pragma warning disable 1591

namespace BrineBex.GeneratedForms
{
    partial class GradeTable
    {
        #region Control Declarations

        /// <summary>
        /// Declared in grid column order. The constructor fills cells 0 to 6 by position, so
        /// GradeID and TeamID must stay first and the five result columns must keep this sequence.
        /// </summary>
        private System.Windows.Forms.DataGridViewTextBoxColumn idcol_GradeID;
        private System.Windows.Forms.DataGridViewTextBoxColumn idcol_TeamID;
        private System.Windows.Forms.DataGridViewTextBoxColumn tbcol_GamesPlayed;
        private System.Windows.Forms.DataGridViewTextBoxColumn tbcol_Wins;
        private System.Windows.Forms.DataGridViewTextBoxColumn tbcol_Losses;
        private System.Windows.Forms.DataGridViewTextBoxColumn tbcol_Draws;
        private System.Windows.Forms.DataGridViewTextBoxColumn tbcol_Points;
        private System.Windows.Forms.DataGridView             _dataGridView;

        #endregion
    }
}

namespace BrineBex.GeneratedForms
{
    partial class GradeTable
    {
        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.idcol_GradeID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.idcol_TeamID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tbcol_GamesPlayed = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tbcol_Wins = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tbcol_Losses = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tbcol_Draws = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tbcol_Points = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._dataGridView = new System.Windows.Forms.DataGridView();
            this.SuspendLayout();
            // 
            // tbcol_GradeID
                                       this.idcol_GradeID.Name = "tbcol_GradeID";
                                       this.idcol_GradeID.HeaderText = "GradeID";
                                       this.idcol_GradeID.Visible = false;
                                       this.idcol_GradeID.ReadOnly = true;

            // 
            // tbcol_TeamID
                                       this.idcol_TeamID.Name = "tbcol_TeamID";
                                       this.idcol_TeamID.HeaderText = "TeamID";
                                       this.idcol_TeamID.Visible = false;
                                       this.idcol_TeamID.ReadOnly = true;

            // 
            // tbcol_GamesPlayed
            // 
                                       this.tbcol_GamesPlayed.Name = "tbcol_GamesPlayed";
                                       this.tbcol_GamesPlayed.HeaderText = "GamesPlayed";
            // 
            // tbcol_Wins
            // 
                                       this.tbcol_Wins.Name = "tbcol_Wins";
                                       this.tbcol_Wins.HeaderText = "Wins";
            // 
            // tbcol_Losses
            // 
                                       this.tbcol_Losses.Name = "tbcol_Losses";
                                       this.tbcol_Losses.HeaderText = "Losses";
            // 
            // tbcol_Draws
            // 
                                       this.tbcol_Draws.Name = "tbcol_Draws";
                                       this.tbcol_Draws.HeaderText = "Draws";
            // 
            // tbcol_Points
            // 
                                       this.tbcol_Points.Name = "tbcol_Points";
                                       this.tbcol_Points.HeaderText = "Points";
            //
            // dataGridView
            //
                _dataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
                _dataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
                                              this.idcol_GradeID,
                                              this.idcol_TeamID,
                                              this.tbcol_GamesPlayed,
                                              this.tbcol_Wins,
                                              this.tbcol_Losses,
                                              this.tbcol_Draws,
                                              this.tbcol_Points});
                _dataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
                _dataGridView.Name = "_dataGridView";
                _dataGridView.AutoSize = true;
                _dataGridView.TabIndex = 0;
                _dataGridView.AllowUserToAddRows = false;
                _dataGridView.AllowUserToDeleteRows = false;
                _dataGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            
            // 
            // GradeTable
            // 
            this.Controls.Add(_dataGridView);
            this.Name = "GradeTable";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}

#pragma warning restore 1591
