namespace BrineBex.GeneratedForms
{
    partial class Batting_Scoresheet
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this._dataGridView = new System.Windows.Forms.DataGridView();
            this.tbcol_ID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tbcol_InningsID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tbcol_BatsmenNumber = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cbcol_PlayerID = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.cbcol_HowOutID = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.cbcol_BowlerID = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.cbcol_FielderID = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.tbcol_BallsFaced = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tbcol_RunsScored = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tbcol_DotBalls = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tbcol_ones = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tbcol_twos = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tbcol_threes = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tbcol_fours = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tbcol_sixes = new System.Windows.Forms.DataGridViewTextBoxColumn();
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
            this.tbcol_BatsmenNumber,
            this.cbcol_PlayerID,
            this.cbcol_HowOutID,
            this.cbcol_BowlerID,
            this.cbcol_FielderID,
            this.tbcol_BallsFaced,
            this.tbcol_RunsScored,
            this.tbcol_DotBalls,
            this.tbcol_ones,
            this.tbcol_twos,
            this.tbcol_threes,
            this.tbcol_fours,
            this.tbcol_sixes});
            this._dataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this._dataGridView.Location = new System.Drawing.Point(0, 0);
            this._dataGridView.MultiSelect = false;
            this._dataGridView.Name = "_dataGridView";
            this._dataGridView.Size = new System.Drawing.Size(1094, 637);
            this._dataGridView.TabIndex = 0;
            this._dataGridView.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this._dataGridView_CellEndEdit);
            this._dataGridView.MouseClick += new System.Windows.Forms.MouseEventHandler(this._dataGridView_MouseClick);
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
            // tbcol_BatsmenNumber
            // 
            this.tbcol_BatsmenNumber.HeaderText = "Num.";
            this.tbcol_BatsmenNumber.Name = "tbcol_BatsmenNumber";
            this.tbcol_BatsmenNumber.Width = 50;
            this.tbcol_BatsmenNumber.ReadOnly = true;
            // 
            // cbcol_PlayerID
            // 
            this.cbcol_PlayerID.HeaderText = "Batsmen";
            this.cbcol_PlayerID.Name = "cbcol_PlayerID";
            this.cbcol_PlayerID.Width = 150;
            // 
            // cbcol_HowOutID
            // 
            this.cbcol_HowOutID.HeaderText = "Dismissal";
            this.cbcol_HowOutID.Name = "cbcol_HowOutID";
            this.cbcol_HowOutID.Width = 90;
            // 
            // cbcol_BowlerID
            // 
            this.cbcol_BowlerID.HeaderText = "Bowler";
            this.cbcol_BowlerID.Name = "cbcol_BowlerID";
            this.cbcol_BowlerID.Width = 150;
            // 
            // cbcol_FielderID
            // 
            this.cbcol_FielderID.HeaderText = "Fielder";
            this.cbcol_FielderID.Name = "cbcol_FielderID";
            this.cbcol_FielderID.Width = 150;
            // 
            // tbcol_BallsFaced
            // 
            this.tbcol_BallsFaced.HeaderText = "Balls Faced";
            this.tbcol_BallsFaced.Name = "tbcol_BallsFaced";
            this.tbcol_BallsFaced.Width = 75;
            // 
            // tbcol_RunsScored
            // 
            this.tbcol_RunsScored.HeaderText = "Runs";
            this.tbcol_RunsScored.Name = "tbcol_RunsScored";
            this.tbcol_RunsScored.Width = 75;
            // 
            // tbcol_DotBalls
            // 
            this.tbcol_DotBalls.HeaderText = "Dot Balls";
            this.tbcol_DotBalls.Name = "tbcol_DotBalls";
            this.tbcol_DotBalls.Width = 75;
            // 
            // tbcol_ones
            // 
            this.tbcol_ones.HeaderText = "1\'s";
            this.tbcol_ones.Name = "tbcol_ones";
            this.tbcol_ones.Width = 50;
            // 
            // tbcol_twos
            // 
            this.tbcol_twos.HeaderText = "2\'s";
            this.tbcol_twos.Name = "tbcol_twos";
            this.tbcol_twos.Width = 50;
            // 
            // tbcol_threes
            // 
            this.tbcol_threes.HeaderText = "3\'s";
            this.tbcol_threes.Name = "tbcol_threes";
            this.tbcol_threes.Width = 50;
            // 
            // tbcol_fours
            // 
            this.tbcol_fours.HeaderText = "4\'s";
            this.tbcol_fours.Name = "tbcol_fours";
            this.tbcol_fours.Width = 50;
            // 
            // tbcol_sixes
            // 
            this.tbcol_sixes.HeaderText = "6\'s";
            this.tbcol_sixes.Name = "tbcol_sixes";
            this.tbcol_sixes.Width = 50;
            // 
            // cms_RowMenu
            // 
            this.cms_RowMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmi_DeleteRow});
            this.cms_RowMenu.Name = "cms_ItemMenu";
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
            // Batting_Scoresheet
            // 
            this.Controls.Add(this._dataGridView);
            this.Name = "Batting_Scoresheet";
            this.Size = new System.Drawing.Size(1094, 637);
            ((System.ComponentModel.ISupportInitialize)(this._dataGridView)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.DataGridViewTextBoxColumn tbcol_ID;
        private System.Windows.Forms.DataGridViewTextBoxColumn tbcol_InningsID;
        private System.Windows.Forms.DataGridViewTextBoxColumn tbcol_BatsmenNumber;
        private System.Windows.Forms.DataGridViewComboBoxColumn cbcol_PlayerID;
        private System.Windows.Forms.DataGridViewComboBoxColumn cbcol_HowOutID;
        private System.Windows.Forms.DataGridViewComboBoxColumn cbcol_BowlerID;
        private System.Windows.Forms.DataGridViewComboBoxColumn cbcol_FielderID;
        private System.Windows.Forms.DataGridViewTextBoxColumn tbcol_BallsFaced;
        private System.Windows.Forms.DataGridViewTextBoxColumn tbcol_RunsScored;
        private System.Windows.Forms.DataGridViewTextBoxColumn tbcol_DotBalls;
        private System.Windows.Forms.DataGridViewTextBoxColumn tbcol_ones;
        private System.Windows.Forms.DataGridViewTextBoxColumn tbcol_twos;
        private System.Windows.Forms.DataGridViewTextBoxColumn tbcol_threes;
        private System.Windows.Forms.DataGridViewTextBoxColumn tbcol_fours;
        private System.Windows.Forms.DataGridViewTextBoxColumn tbcol_sixes;
        private System.Windows.Forms.DataGridView _dataGridView;
        private System.Drawing.Point lastHit;
        private System.Windows.Forms.ContextMenuStrip cms_RowMenu;
        private System.Windows.Forms.ToolStripMenuItem tsmi_DeleteRow;
        private System.Windows.Forms.ToolStripMenuItem tsmi_SetNull;
    }
}
