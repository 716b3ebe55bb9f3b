namespace BrineBex.GeneratedForms
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using BrineBex.RenveTia.Objects;
    using BrineBex.ModelEngine.FolderTools;

    public class Grade : System.Windows.Forms.UserControl
    {

        // Control fields based on visible columns for user editing.
        private System.Windows.Forms.Label lbl_LeagueID;
        private System.Windows.Forms.ComboBox cb_LeagueID;
        private System.Windows.Forms.Label lbl_Name;
        private System.Windows.Forms.TextBox tb_Name;
        private System.Windows.Forms.Label lbl_MatchTypeID;
        private System.Windows.Forms.ComboBox cb_MatchTypeID;
        private System.Windows.Forms.Label lbl_IsJunior;
        private System.Windows.Forms.CheckBox chkb_IsJunior;

        private System.Windows.Forms.TabControl _tabControl;
        private System.Windows.Forms.TabPage tp_Grade;
        private System.Windows.Forms.TabPage tp_GradeDraw;
        private System.Windows.Forms.TabPage tp_GradeTable;

        /// <summary>
        /// Created only by the data constructor. With the parameterless constructor, the draw and
        /// table tabs stay empty.
        /// </summary>
        private System.Windows.Forms.UserControl uc_GradeDraw;
        private System.Windows.Forms.UserControl uc_GradeTable;

        private System.Windows.Forms.TableLayoutPanel _tableLayoutPanel;

        public Grade()
        {
            InitializeComponent();

            AddDefaultValues_LeagueID();
            AddDefaultValues_MatchTypeID();
        }

        /// <summary>
        /// Expects data[0] grade ID, data[1] league ID, data[2] name, data[3] match type ID and
        /// data[4] junior flag. Chaining to this() fills both combo boxes before SelectedValue is
        /// set, so the IDs can match an item.
        /// </summary>
        public Grade(object[] data)
            : this()
        {
            // Filling the controls with data.
            cb_LeagueID.SelectedValue = data[1].ToString();
            tb_Name.Text = (String)data[2];
            cb_MatchTypeID.SelectedValue = data[3].ToString();
            chkb_IsJunior.Checked = (Boolean)data[4];

            // Single quotes in the grade ID are doubled so the ID stays inside the quoted filter
            // literal.
            uc_GradeDraw = new GradeDraw(
                (object[])GlobalObjectsSQL.ExecuteSingleTableRead(null, "GradeDraw", "GradeID = '" + data[0].ToString().Replace("'", "''") + "'"));
            uc_GradeDraw.Dock = DockStyle.Fill;
            tp_GradeDraw.Controls.Add(uc_GradeDraw);

            uc_GradeTable = new GradeTable(
                (object[])GlobalObjectsSQL.ExecuteSingleTableRead(null, "GradeTable", "GradeID = '" + data[0].ToString().Replace("'", "''") + "'"));
            uc_GradeTable.Dock = DockStyle.Fill;
            tp_GradeTable.Controls.Add(uc_GradeTable);

        }

        private void AddDefaultValues_LeagueID()
        {
            object[] result = FolderEngine.DecryptDisplayCode("Name", "League");

            // The loop below depends on this column order: the display column first, then the ID
            // as a Guid.
            object[] AL = GlobalObjectsSQL.ExecuteSingleTableRead(new string[]{result[0].ToString(), "League.ID"}
                , "League " + result[1].ToString(), "");

            cb_LeagueID.Items.Clear();
            DisplayValueObject[] dvo = new DisplayValueObject[AL.Length];
            for (Int32 i = 0; i < AL.Length; i++)
            {
                // Name is the First element in the returned object.

                object[] data = (object[])AL[i];

                // Adding a display value - first object,
                // And the second one - the actual value.

                dvo[i] = new DisplayValueObject(
                    data[0].ToString(), ((Guid)data[1]).ToString());
            }

            // fill the combo box up
            cb_LeagueID.DataSource = dvo;
            // The value is the Guid's string form, so SelectedValue holds a string. The
            // constructor sets it from ToString() to match.
            cb_LeagueID.DisplayMember = "Display";
            cb_LeagueID.ValueMember = "Value";
        }

        
        private void AddDefaultValues_MatchTypeID()
        {
            object[] result = FolderEngine.DecryptDisplayCode("MatchType", "MatchType");

            object[] AL = GlobalObjectsSQL.ExecuteSingleTableRead(new string[]{result[0].ToString(), "MatchType.ID"}
                , "MatchType " + result[1].ToString(), "");

            cb_MatchTypeID.Items.Clear();
            DisplayValueObject[] dvo = new DisplayValueObject[AL.Length];
            for (Int32 i = 0; i < AL.Length; i++)
            {
                // Name is the First element in the returned object.

                object[] data = (object[])AL[i];

                // Adding a display value - first object,
                // And the second one - the actual value.

                dvo[i] = new DisplayValueObject(
                    data[0].ToString(), ((Guid)data[1]).ToString());
            }

            // fill the combo box up
            cb_MatchTypeID.DataSource = dvo;
            cb_MatchTypeID.DisplayMember = "Display";
            cb_MatchTypeID.ValueMember = "Value";
        }


        private void InitializeComponent()
        {
            this.lbl_LeagueID = new System.Windows.Forms.Label();
            this.cb_LeagueID = new System.Windows.Forms.ComboBox();
            this.lbl_Name = new System.Windows.Forms.Label();
            this.tb_Name = new System.Windows.Forms.TextBox();
            this.lbl_MatchTypeID = new System.Windows.Forms.Label();
            this.cb_MatchTypeID = new System.Windows.Forms.ComboBox();
            this.lbl_IsJunior = new System.Windows.Forms.Label();
            this.chkb_IsJunior = new System.Windows.Forms.CheckBox();

            this._tabControl = new System.Windows.Forms.TabControl();
            this.tp_Grade = new System.Windows.Forms.TabPage();
            this.tp_GradeDraw = new System.Windows.Forms.TabPage();
            this.tp_GradeTable = new System.Windows.Forms.TabPage();

            this._tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._tableLayoutPanel.SuspendLayout();
            this.SuspendLayout();

            // Table Layout Panel
            this._tableLayoutPanel.ColumnCount = 2;
            this._tableLayoutPanel.ColumnStyles.Add(new ColumnStyle());
            this._tableLayoutPanel.ColumnStyles.Add(new ColumnStyle());
            this._tableLayoutPanel.Controls.Add((Control)this.lbl_LeagueID, 0, 0);
			this._tableLayoutPanel.Controls.Add((Control)this.cb_LeagueID, 1, 0);
			this._tableLayoutPanel.Controls.Add((Control)this.lbl_Name, 0, 1);
			this._tableLayoutPanel.Controls.Add((Control)this.tb_Name, 1, 1);
			this._tableLayoutPanel.Controls.Add((Control)this.lbl_MatchTypeID, 0, 2);
			this._tableLayoutPanel.Controls.Add((Control)this.cb_MatchTypeID, 1, 2);
			this._tableLayoutPanel.Controls.Add((Control)this.lbl_IsJunior, 0, 3);
			this._tableLayoutPanel.Controls.Add((Control)this.chkb_IsJunior, 1, 3);
			this._tableLayoutPanel.RowCount = 5;
			this._tableLayoutPanel.RowStyles.Add(new RowStyle());
			this._tableLayoutPanel.RowStyles.Add(new RowStyle());
			this._tableLayoutPanel.RowStyles.Add(new RowStyle());
			this._tableLayoutPanel.RowStyles.Add(new RowStyle());
			this._tableLayoutPanel.RowStyles.Add(new RowStyle());
			this._tableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this._tableLayoutPanel.Name = ("_tableLayoutPanel");
			this._tableLayoutPanel.AutoSize = (true);
			this._tableLayoutPanel.TabIndex = (0);

            // LeagueID Label
			this.lbl_LeagueID.Name = ("lbl_LeagueID");
			this.lbl_LeagueID.Text = ("LeagueID");
            this.lbl_LeagueID.AutoSize = (true);
			this.lbl_LeagueID.TabIndex = (0);

            // LeagueID ComboBox
			this.cb_LeagueID.Name = ("cb_LeagueID");
			this.cb_LeagueID.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cb_LeagueID.Size = new System.Drawing.Size(250, 23);
			this.cb_LeagueID.TabIndex = (1);

            // Name Label
			this.lbl_Name.Name = ("lbl_Name");
			this.lbl_Name.Text = ("Name");
            this.lbl_Name.AutoSize = (true);
			this.lbl_Name.TabIndex = (2);

            // Name TextBox
			this.tb_Name.Name = ("tb_Name");
            this.tb_Name.Multiline = (true);
			this.tb_Name.Size = new System.Drawing.Size(250, 60);
			this.tb_Name.ScrollBars = ScrollBars.Vertical;
			this.tb_Name.TabIndex = (3);

            // MatchTypeID Label
			this.lbl_MatchTypeID.Name = ("lbl_MatchTypeID");
			this.lbl_MatchTypeID.Text = ("MatchTypeID");
            this.lbl_MatchTypeID.AutoSize = (true);
			this.lbl_MatchTypeID.TabIndex = (4);

            // MatchTypeID ComboBox
			this.cb_MatchTypeID.Name = ("cb_MatchTypeID");
			this.cb_MatchTypeID.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cb_MatchTypeID.Size = new System.Drawing.Size(250, 23);
			this.cb_MatchTypeID.TabIndex = (5);

            // IsJunior Label
			this.lbl_IsJunior.Name = ("lbl_IsJunior");
			this.lbl_IsJunior.Text = ("IsJunior");
            this.lbl_IsJunior.AutoSize = (true);
			this.lbl_IsJunior.TabIndex = (6);

            // IsJunior CheckBox
			this.chkb_IsJunior.Name = ("chkb_IsJunior");
			this.chkb_IsJunior.Checked = (false);
			this.chkb_IsJunior.Size = new System.Drawing.Size(250, 20);
			this.chkb_IsJunior.TabIndex = (7);

            this.tp_Grade.Name = ("tp_Grade");
			this.tp_Grade.Text = ("Grade");
			this.tp_Grade.Padding = new System.Windows.Forms.Padding(3);
			this.tp_Grade.UseVisualStyleBackColor = (true);

            this.tp_GradeDraw.Name = ("tp_GradeDraw");
			this.tp_GradeDraw.Text = ("GradeDraw");
			this.tp_GradeDraw.Padding = new System.Windows.Forms.Padding(3);
			this.tp_GradeDraw.UseVisualStyleBackColor = (true);

            this.tp_GradeTable.Name = ("tp_GradeTable");
			this.tp_GradeTable.Text = ("GradeTable");
			this.tp_GradeTable.Padding = new System.Windows.Forms.Padding(3);
			this.tp_GradeTable.UseVisualStyleBackColor = (true);

            // Grade _tabControl
			this._tabControl.Controls.Add((System.Windows.Forms.Control)this.tp_Grade);
			this._tabControl.Controls.Add((System.Windows.Forms.Control)this.tp_GradeDraw);
			this._tabControl.Controls.Add((System.Windows.Forms.Control)this.tp_GradeTable);
			this._tabControl.Dock = DockStyle.Fill;
			this._tabControl.Name = ("_tabControl");
			this._tabControl.SelectedIndex = (0);
			this.Controls.Add((System.Windows.Forms.Control)this._tabControl);

            this.tp_Grade.Controls.Add((System.Windows.Forms.Control)this._tableLayoutPanel);

            // Grade
            this.Name = ("Grade");
            this._tableLayoutPanel.ResumeLayout(false);
            this._tableLayoutPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Returns league, name, match type and junior flag, in that order. The grade ID is not
        /// included, so every index is one lower than in the constructor's input.
        /// </summary>
        public virtual object[] Save()
        {
            object[] data = new object[4];

            data[0] = cb_LeagueID.SelectedValue;
            data[1] = tb_Name.Text;
            data[2] = cb_MatchTypeID.SelectedValue;
            data[3] = chkb_IsJunior.Checked;

            return data;
        }
    }
}
