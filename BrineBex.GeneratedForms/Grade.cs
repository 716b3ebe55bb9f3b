/*
 * Edits one grade record and shows its draw and points table on extra tabs. The parameterless
 * constructor fills the league and match type combos from their lookup tables. The key constructor
 * then reads the grade row, sets the editors, and builds both tab controls for that grade's ID.
 * Every editor change sets one shared flag through GenericItem_Changed, and the constructors set
 * or clear that flag once loading ends. ChangesPending combines the flag with the tabs' own
 * pending state. Save rewrites each tab's rows for the grade, then inserts or updates the grade
 * row, with Guid.Empty marking a grade that is not yet stored.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using BrineBex.RenveTia.Objects;
using BrineBex.ModelEngine.FolderTools;
namespace BrineBex.GeneratedForms
{
    /// <summary>
    /// Editor for one Grade row; an empty key means the row is new and Save inserts it.
    /// </summary>
    public partial class Grade : UserControl, GeneratedForm
    {
        Label lbl_LeagueID;
        ComboBox cb_LeagueID;
        Label lbl_Name;
        TextBox tb_Name;
        Label lbl_MatchTypeID;
        ComboBox cb_MatchTypeID;
        Label lbl_IsJunior;
        CheckBox chkb_IsJunior;
        TabPage tp_Grade;
        TabPage tp_GradeTable;
        TableLayoutPanel _tableLayoutPanel;
        TabControl _tabControl;
        /// <summary>
        /// Assigning SelectedValue only finds a league because the parameterless constructor has
        /// already bound the combo.
        /// </summary>
        public string ParentKey
        {
            set
            {
                if (value == null)
                    return;
                // A null parent key leaves the default league selection unchanged.
                cb_LeagueID.SelectedValue = value;
            }
        }
        /// <summary>
        /// new Guid() equals Guid.Empty, which Save reads as a grade that has not been inserted
        /// yet.
        /// </summary>
        Guid keyVal = new Guid();
        bool changesMade = false;
        /// <summary>
        /// Stays null for a new grade, so SaveTab and ChangesPending test for null before casting
        /// it to GeneratedTab.
        /// </summary>
        UserControl uc_GradeTable = null;
        public Grade()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            AddDefaultValues_LeagueID();
            AddDefaultValues_MatchTypeID();
            // A blank form counts as changed, so a new grade is reported as pending until saved.
            changesMade = true;
        }
        public Grade(string key) : this()
        {
            // The key must parse as a Guid, so a malformed key throws FormatException here, before
            // it reaches the filter string.
            keyVal = new Guid(key);
            object[] Vals = GlobalObjectsSQL.ExecuteSingleTableRead(null, "Grade", "ID = '" + key + "'");
            if (Vals.Length > 0)
            {
                // The read returns rows; the first row's columns are ID, LeagueID, Name,
                // MatchTypeID and IsJunior in that order.
                Vals = (object[])Vals[0];
            }
            // If no row matched, Vals is still the empty result, and this index throws.
            cb_LeagueID.SelectedValue = Vals[1].ToString();
            tb_Name.Text = (string)Vals[2];
            cb_MatchTypeID.SelectedValue = Vals[3].ToString();
            chkb_IsJunior.Checked = (bool)Vals[4];
            // The points table tab exists only for a stored grade, since it needs the grade's ID.
            uc_GradeTable = new GradeTable(Vals[0].ToString());
            uc_GradeTable.Dock = DockStyle.Fill;
            tp_GradeTable.Controls.Add(uc_GradeTable);
            // The draw is read with a parameter for the grade ID, and its columns GradeID, GameID
            // and Round are the same ones SaveTab writes back.
            uc_GradeDraw = new GradeDraw(GlobalObjectsSQL.ExecuteReaderQueryCommand("SELECT GradeID, GameID, Round FROM GradeDraw WHERE GradeID = @GradeID",
                new Dictionary<string, object> { { "@GradeID", Vals[0].ToString() } }));
            uc_GradeDraw.Dock = DockStyle.Fill;
            tp_GradeDraw.Controls.Add(uc_GradeDraw);
            // Setting the controls above fires GenericItem_Changed, so the flag is reset only
            // after loading finishes.
            changesMade = false;
        }
        private void AddDefaultValues_LeagueID()
        {
            // code[0] is used both as the display column and as the ascending sort key, and
            // code[1] is appended after the table name.
            object[] code = FolderEngine.DecryptDisplayCode("Name", "League");
            // Values are Guids rendered as strings, which is why ParentKey and the loader assign
            // SelectedValue as strings.
            object[] Vals = GlobalObjectsSQL.ExecuteSingleTableRead(new string[] { code[0].ToString(), "League.ID" }, "League " + code[1].ToString(), "", code[0].ToString() + " asc");
            cb_LeagueID.Items.Clear();
            DisplayValueObject[] DispVals = new DisplayValueObject[Vals.Length];
            // Each result row is a two-field array holding display text and then a Guid, so a
            // league named "Seniors" becomes an item that shows "Seniors" and has its ID string as
            // its value.
            for (int valsCtr = 0; valsCtr < Vals.Length; valsCtr++)
            {
                object[] valsInst = (object[])Vals[valsCtr];
                DispVals[valsCtr] = new DisplayValueObject(valsInst[0].ToString(), ((Guid)valsInst[1]).ToString());
            }
            // Setting DisplayMember and ValueMember after binding makes SelectedValue return the
            // Value string of the chosen item.
            cb_LeagueID.DataSource = DispVals;
            cb_LeagueID.DisplayMember = "Display";
            cb_LeagueID.ValueMember = "Value";
        }
        private void AddDefaultValues_MatchTypeID()
        {
            object[] code = FolderEngine.DecryptDisplayCode("MatchType", "MatchType");
            object[] Vals = GlobalObjectsSQL.ExecuteSingleTableRead(new string[] { code[0].ToString(), "MatchType.ID" }, "MatchType " + code[1].ToString(), "", code[0].ToString() + " asc");
            cb_MatchTypeID.Items.Clear();
            DisplayValueObject[] DispVals = new DisplayValueObject[Vals.Length];
            for (int valsCtr = 0; valsCtr < Vals.Length; valsCtr++)
            {
                object[] valsInst = (object[])Vals[valsCtr];
                DispVals[valsCtr] = new DisplayValueObject(valsInst[0].ToString(), ((Guid)valsInst[1]).ToString());
            }
            cb_MatchTypeID.DataSource = DispVals;
            cb_MatchTypeID.DisplayMember = "Display";
            cb_MatchTypeID.ValueMember = "Value";
        }
        /// <summary>
        /// Places four label and editor pairs in a two-column table on the first tab and adds empty
        /// draw and points table tabs, which the record constructors fill. Every editor is wired to
        /// GenericItem_Changed.
        /// </summary>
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
            this.tp_Grade = new System.Windows.Forms.TabPage();
            this.tp_GradeDraw = new System.Windows.Forms.TabPage();
            this.tp_GradeTable = new System.Windows.Forms.TabPage();
            this._tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._tabControl = new System.Windows.Forms.TabControl();
            this._tableLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // " _tableLayoutPanel"
            this._tableLayoutPanel.AutoScroll = true;
            this._tableLayoutPanel.ColumnCount = 2;
            this._tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._tableLayoutPanel.Controls.Add(this.lbl_LeagueID, 0, 0);
            this._tableLayoutPanel.Controls.Add(this.cb_LeagueID, 1, 0);
            this._tableLayoutPanel.Controls.Add(this.lbl_Name, 0, 1);
            this._tableLayoutPanel.Controls.Add(this.tb_Name, 1, 1);
            this._tableLayoutPanel.Controls.Add(this.lbl_MatchTypeID, 0, 2);
            this._tableLayoutPanel.Controls.Add(this.cb_MatchTypeID, 1, 2);
            this._tableLayoutPanel.Controls.Add(this.lbl_IsJunior, 0, 3);
            this._tableLayoutPanel.Controls.Add(this.chkb_IsJunior, 1, 3);
            this._tableLayoutPanel.RowCount = 5;
            this._tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tableLayoutPanel.Name = "_tableLayoutPanel";
            this._tableLayoutPanel.AutoSize = true;
            this._tableLayoutPanel.TabIndex = 0;
            // "lbl_LeagueID"
            this.lbl_LeagueID.Name = "lbl_LeagueID";
            this.lbl_LeagueID.Text = "League";
            this.lbl_LeagueID.AutoSize = true;
            this.lbl_LeagueID.TabIndex = 0;
            // "cb_LeagueID"
            this.cb_LeagueID.Name = "cb_LeagueID";
            this.cb_LeagueID.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_LeagueID.Size = new System.Drawing.Size(250, 23);
            this.cb_LeagueID.TabIndex = 1;
            this.cb_LeagueID.SelectedIndexChanged += new System.EventHandler(GenericItem_Changed);
            // "lbl_Name"
            this.lbl_Name.Name = "lbl_Name";
            this.lbl_Name.Text = "Name";
            this.lbl_Name.AutoSize = true;
            this.lbl_Name.TabIndex = 2;
            // "tb_Name"
            this.tb_Name.Name = "tb_Name";
            this.tb_Name.Multiline = true;
            this.tb_Name.MaxLength = 255;
            this.tb_Name.Size = new System.Drawing.Size(250, 60);
            this.tb_Name.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.tb_Name.TabIndex = 3;
            this.tb_Name.TextChanged += new System.EventHandler(GenericItem_Changed);
            // "lbl_MatchTypeID"
            this.lbl_MatchTypeID.Name = "lbl_MatchTypeID";
            this.lbl_MatchTypeID.Text = "Match Type";
            this.lbl_MatchTypeID.AutoSize = true;
            this.lbl_MatchTypeID.TabIndex = 4;
            // "cb_MatchTypeID"
            this.cb_MatchTypeID.Name = "cb_MatchTypeID";
            this.cb_MatchTypeID.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_MatchTypeID.Size = new System.Drawing.Size(250, 23);
            this.cb_MatchTypeID.TabIndex = 5;
            this.cb_MatchTypeID.SelectedIndexChanged += new System.EventHandler(GenericItem_Changed);
            // "lbl_IsJunior"
            this.lbl_IsJunior.Name = "lbl_IsJunior";
            this.lbl_IsJunior.Text = "Junior Grade";
            this.lbl_IsJunior.AutoSize = true;
            this.lbl_IsJunior.TabIndex = 6;
            // "chkb_IsJunior"
            this.chkb_IsJunior.Name = "chkb_IsJunior";
            this.chkb_IsJunior.Checked = false;
            this.chkb_IsJunior.Size = new System.Drawing.Size(250, 20);
            this.chkb_IsJunior.TabIndex = 7;
            this.chkb_IsJunior.CheckedChanged += new System.EventHandler(GenericItem_Changed);
            // "tp_Grade"
            this.tp_Grade.Name = "tp_Grade";
            this.tp_Grade.Text = "Grade";
            this.tp_Grade.Padding = new System.Windows.Forms.Padding(3);
            this.tp_Grade.UseVisualStyleBackColor = true;
            // "tp_GradeDraw"
            this.tp_GradeDraw.Name = "tp_GradeDraw";
            this.tp_GradeDraw.Text = "Draw";
            this.tp_GradeDraw.Padding = new System.Windows.Forms.Padding(3);
            this.tp_GradeDraw.UseVisualStyleBackColor = true;
            // "tp_GradeTable"
            this.tp_GradeTable.Name = "tp_GradeTable";
            this.tp_GradeTable.Text = "Points Table";
            this.tp_GradeTable.Padding = new System.Windows.Forms.Padding(3);
            this.tp_GradeTable.UseVisualStyleBackColor = true;
            // "_tabControl"
            this._tabControl.Controls.Add(this.tp_Grade);
            this._tabControl.Controls.Add(this.tp_GradeDraw);
            this._tabControl.Controls.Add(this.tp_GradeTable);
            this._tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tabControl.Name = "_tabControl";
            this._tabControl.SelectedIndex = 0;
            // "Grade"
            this.Controls.Add(this._tabControl);
            this.tp_Grade.Controls.Add(this._tableLayoutPanel);
            this.Name = "Grade";
            this._tableLayoutPanel.ResumeLayout(false);
            this._tableLayoutPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        public void Save()
        {
            // The points table and the draw are saved before the grade row itself.
            SaveTab(uc_GradeTable, "GradeTable", new string[] { "GradeID", "TeamID", "GamesPlayed", "Wins", "Losses", "Draws", "Points" });
            // For a new grade both tabs are null, so neither SaveTab call writes anything and only
            // the grade row is inserted.
            SaveTab(uc_GradeDraw, "GradeDraw", new string[] { "GradeID", "GameID", "Round" });
            object keyObj;
            // Guid.Empty marks a grade not yet in the database; the key returned by the insert
            // replaces it so a later Save updates instead.
            if (keyVal.Equals(Guid.Empty))
            {
                keyObj = GlobalObjectsSQL.ExecuteSingleRowInsert("Grade", new string[] { "LeagueID", "Name", "MatchTypeID", "IsJunior" }, new object[] { cb_LeagueID.SelectedValue, tb_Name.Text, cb_MatchTypeID.SelectedValue, chkb_IsJunior.Checked }, "ID");
                keyVal = new Guid(keyObj.ToString());
            }
            else
            {
                GlobalObjectsSQL.ExecuteSingleRowUpdate("Grade", new string[] { "LeagueID", "Name", "MatchTypeID", "IsJunior" }, new object[] { cb_LeagueID.SelectedValue, tb_Name.Text, cb_MatchTypeID.SelectedValue, chkb_IsJunior.Checked }, "ID", keyVal.ToString());
            }
            changesMade = false;
        }
        /// <summary>
        /// A tab of a stored grade holds all the grade's rows of its table: they replace the
        /// stored ones.
        /// </summary>
        private void SaveTab(UserControl tab, string table, string[] columns)
        {
            if (tab == null) return;
            // The cast throws InvalidCastException if the tab does not implement GeneratedTab.
            // Each returned row must be an object array in the same order as columns.
            object[] rows = ((GeneratedTab)tab).Save();
            // Every stored row for this grade is deleted before any insert, so a tab that returns
            // no rows leaves the grade with none in that table.
            GlobalObjectsSQL.ExecuteNonQueryCommand("DELETE FROM " + table + " WHERE GradeID = @GradeID", new Dictionary<string, object> { { "@GradeID", keyVal.ToString() } });
            foreach (object row in rows)
                GlobalObjectsSQL.ExecuteSingleRowInsert(table, columns, (object[])row, null);
        }
        public bool ChangesPending()
        {
            // The record constructors create both tab controls together, so a null points table
            // also means there is no draw tab to ask.
            if (uc_GradeTable == null)
                return changesMade;
            // Unsaved edits on the points table and draw tabs also count as pending.
            return changesMade || ((GeneratedTab)uc_GradeTable).ChangesPending() || ((GeneratedTab)uc_GradeDraw).ChangesPending();
        }
        /// <summary>
        /// Every editor's change event leads here. Only the constructors and Save set or clear the
        /// flag directly.
        /// </summary>
        private void GenericItem_Changed(object sender, EventArgs e)
        {
            if (!changesMade)
                changesMade = true;
        }
    }
}
