/*
 * Edits one Innings record. The constructors fill three choice lists from the Game and Team
 * tables. The keyed constructor also loads a stored row into the fields and builds four child
 * score tabs for that innings. Save collects rows from the child tabs, inserts or updates the
 * innings row, then writes the child rows under the innings ID. ChangesPending asks each child
 * tab, then compares the current fields against the savedValues snapshot taken at load or at the
 * last Save.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using BrineBex.RenveTia.Objects;
using BrineBex.ModelEngine.FolderTools;

namespace BrineBex.GeneratedForms
{
    /// <summary>
    /// Holds the edited innings in keyVal and savedValues. It stores and reads its choice-list
    /// values as Guid strings.
    /// </summary>
    public class Innings : UserControl, GeneratedForm
    {
        /// <summary>
        /// This path is for a new innings: keyVal stays empty, savedValues stays null and no score
        /// tabs are built. The list filling must come after InitializeComponent, because it uses
        /// the combo boxes created there.
        /// </summary>
        public Innings()
        {
            InitializeComponent();
            AddDefaultValues_GameID();
            AddDefaultValues_BowlingTeamID();
            AddDefaultValues_BattingTeamID();
        }

        /// <summary>
        /// Chains to this() so the three lists are bound before SelectedValue is assigned; a value
        /// can only be selected if it is already in the bound list.
        /// </summary>
        public Innings(String key) : this()
        {
            keyVal = new Guid(key);
            // The key is written into the filter text with its single quotes doubled by EscapeSql.
            Array getKey = GlobalObjectsSQL.ExecuteSingleTableRead(null, "Innings", "ID = '" + EscapeSql(key) + "'");

            // The read yields an array of rows, and only the first row is kept.
            if(getKey.Length>0)
                getKey = (Array)getKey.GetValue(0);

            // DBNull cells become null, so Convert.ToDecimal below turns a null numeric column
            // into 0.
            for (int ctr = 0; ctr < getKey.Length; ctr++)
                getKey.SetValue(getKey.GetValue(ctr).GetType() == typeof(DBNull) ? null : getKey.GetValue(ctr), ctr);

            // Cell 0 is the ID and cells 1–10 follow the order of InningsColumns. Each ID is
            // converted to a string because ValueMember holds Guid strings.
            cb_GameID.SelectedValue = getKey.GetValue(1).ToString();

            cb_BowlingTeamID.SelectedValue = getKey.GetValue(2).ToString();

            cb_BattingTeamID.SelectedValue = getKey.GetValue(3).ToString();

            nud_Innings.Value = Convert.ToDecimal(getKey.GetValue(4));

            nud_Byes.Value = Convert.ToDecimal(getKey.GetValue(5));

            nud_LegByes.Value = Convert.ToDecimal(getKey.GetValue(6));

            nud_Penalty.Value = Convert.ToDecimal(getKey.GetValue(7));

            nud_TotalRuns.Value = Convert.ToDecimal(getKey.GetValue(8));

            nud_TotalWickets.Value = Convert.ToDecimal(getKey.GetValue(9));

            nud_TotalOvers.Value = Convert.ToDecimal(getKey.GetValue(10));

            // One parameter dictionary is shared by the batting and partnerships queries; the
            // innings ID is passed as a string.
            Dictionary<String, Object> inningsID = new Dictionary<String, Object> { { "@InningsID", getKey.GetValue(0).ToString() } };
            // Each child tab receives its rows plus the innings ID string. The tab is filled to
            // its page before being added.
            uc_Batting_Scoresheet = new Batting_Scoresheet(GlobalObjectsSQL.ExecuteReaderQueryCommand("SELECT * FROM BattingScoreSheet WHERE InningsID = @InningsID", inningsID), getKey.GetValue(0).ToString());
            uc_Batting_Scoresheet.Dock = DockStyle.Fill;
            tp_Batting_Scoresheet.Controls.Add(uc_Batting_Scoresheet);

            // The bowling and fall-of-wickets reads use a filter string instead of a parameter, so
            // the ID is escaped here.
            uc_Bowling_Scoresheet = new Bowling_Scoresheet(GlobalObjectsSQL.ExecuteSingleTableRead(null, "BowlingScoreSheet", "InningsID = '" + EscapeSql(getKey.GetValue(0).ToString()) + "'"), getKey.GetValue(0).ToString());
            uc_Bowling_Scoresheet.Dock = DockStyle.Fill;
            tp_Bowling_Scoresheet.Controls.Add(uc_Bowling_Scoresheet);

            uc_Fall_Of_Wickets = new Fall_Of_Wickets(GlobalObjectsSQL.ExecuteSingleTableRead(null, "FallOfWickets", "InningsID = '" + EscapeSql(getKey.GetValue(0).ToString()) + "'"), getKey.GetValue(0).ToString());
            uc_Fall_Of_Wickets.Dock = DockStyle.Fill;
            tp_Fall_Of_Wickets.Controls.Add(uc_Fall_Of_Wickets);

            uc_Partnerships = new Partnerships(GlobalObjectsSQL.ExecuteReaderQueryCommand("SELECT * FROM Partnerships WHERE InningsID = @InningsID", inningsID), getKey.GetValue(0).ToString());
            uc_Partnerships.Dock = DockStyle.Fill;
            tp_Partnerships.Controls.Add(uc_Partnerships);

            // The loaded values are what ChangesPending compares against.
            savedValues = GetValues();
        }

        /// <summary>
        /// Empty means the innings is not stored yet. The keyed constructor or the first Save sets
        /// it.
        /// </summary>
        private Guid keyVal = Guid.Empty;
        /// <summary>
        /// Holds a snapshot in GetValues order. It is null until a row is loaded or saved.
        /// </summary>
        private Object[] savedValues;

        /// <summary>
        /// Write-only property; there is no getter.
        /// </summary>
        public String ParentKey
        {
            // An innings is added under its game; a null key leaves the first game selected.
            set
            {
                if (value != null)
                    cb_GameID.SelectedValue = value;
            }
        }

        /// <summary>
        /// Doubles each single quote, so O'Brien becomes O''Brien; a null input gives an empty
        /// string.
        /// </summary>
        private static String EscapeSql(String value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }

        private void AddDefaultValues_GameID()
        {
            // Of the two entries returned, the first is used as the display column and the second
            // is appended after the table name in the FROM text.
            Array selectedTables = FolderEngine.DecryptDisplayCode("GameDate1", "Game");

            Array DBCells = GlobalObjectsSQL.ExecuteSingleTableRead(
                new String[]
                {
                    selectedTables.GetValue(0).ToString(),
                    "Game.ID"
                },
                "Game " + selectedTables.GetValue(1).ToString(),
                ""
            );

            cb_GameID.Items.Clear();

            // Each row gives a DisplayValueObject: cell 0 is the display text and cell 1 is the
            // ID. The cast requires the ID to come back as a Guid.
            DisplayValueObject[] arrayOfChoice = new DisplayValueObject[DBCells.Length];
            for (int ctr = 0; ctr < DBCells.Length; ctr++)
            {
                var cells = (Array)DBCells.GetValue(ctr);
                arrayOfChoice[ctr] = new DisplayValueObject(cells.GetValue(0).ToString(), ((Guid)cells.GetValue(1)).ToString());
            }

            // DisplayMember and ValueMember name properties of DisplayValueObject; SelectedValue
            // then returns the Guid string.
            cb_GameID.DataSource = arrayOfChoice;
            cb_GameID.DisplayMember = "Display";
            cb_GameID.ValueMember = "Value";
        }

        /// <summary>
        /// Same steps as the Game list, over the Team table.
        /// </summary>
        private void AddDefaultValues_BowlingTeamID()
        {
            Array selectedTables = FolderEngine.DecryptDisplayCode("Name", "Team");

            Array DBCells = GlobalObjectsSQL.ExecuteSingleTableRead(
                new String[]
                {
                    selectedTables.GetValue(0).ToString(),
                    "Team.ID"
                },
                "Team " + selectedTables.GetValue(1).ToString(),
                ""
            );

            cb_BowlingTeamID.Items.Clear();

            DisplayValueObject[] arrayOfChoice = new DisplayValueObject[DBCells.Length];
            for (int ctr = 0; ctr < DBCells.Length; ctr++)
            {
                var cells = (Array)DBCells.GetValue(ctr);
                arrayOfChoice[ctr] = new DisplayValueObject(cells.GetValue(0).ToString(), ((Guid)cells.GetValue(1)).ToString());
            }

            cb_BowlingTeamID.DataSource = arrayOfChoice;
            cb_BowlingTeamID.DisplayMember = "Display";
            cb_BowlingTeamID.ValueMember = "Value";
        }

        /// <summary>
        /// Builds its own array instead of reusing the bowling list. Two ComboBoxes bound to one
        /// list in the same BindingContext share a position, which would tie the two team
        /// selections together.
        /// </summary>
        private void AddDefaultValues_BattingTeamID()
        {
            Array selectedTables = FolderEngine.DecryptDisplayCode("Name", "Team");

            Array DBCells = GlobalObjectsSQL.ExecuteSingleTableRead(
                new String[]
                {
                    selectedTables.GetValue(0).ToString(),
                    "Team.ID"
                },
                "Team " + selectedTables.GetValue(1).ToString(),
                ""
            );

            cb_BattingTeamID.Items.Clear();

            DisplayValueObject[] arrayOfChoice = new DisplayValueObject[DBCells.Length];
            for (int ctr = 0; ctr < DBCells.Length; ctr++)
            {
                var cells = (Array)DBCells.GetValue(ctr);
                arrayOfChoice[ctr] = new DisplayValueObject(cells.GetValue(0).ToString(), ((Guid)cells.GetValue(1)).ToString());
            }

            cb_BattingTeamID.DataSource = arrayOfChoice;
            cb_BattingTeamID.DisplayMember = "Display";
            cb_BattingTeamID.ValueMember = "Value";
        }
        
        #region CodeDOM Generated Component Code
        
        //Required by CodeDOM parser
        private void InitializeComponent() 
        {
            this.lbl_GameID = new Label();
            this.cb_GameID = new ComboBox();
            this.lbl_BowlingTeamID = new Label();
            this.cb_BowlingTeamID = new ComboBox();
            this.lbl_BattingTeamID = new Label();
            this.cb_BattingTeamID = new ComboBox();
            this.lbl_Innings = new Label();
            this.nud_Innings = new NumericUpDown();
            this.lbl_Byes = new Label();
            this.nud_Byes = new NumericUpDown();
            this.lbl_LegByes = new Label();
            this.nud_LegByes = new NumericUpDown();
            this.lbl_Penalty = new Label();
            this.nud_Penalty = new NumericUpDown();
            this.lbl_TotalRuns = new Label();
            this.nud_TotalRuns = new NumericUpDown();
            this.lbl_TotalWickets = new Label();
            this.nud_TotalWickets = new NumericUpDown();
            this.lbl_TotalOvers = new Label();
            this.nud_TotalOvers = new NumericUpDown();
            this.tp_Innings = new TabPage();
            this.tp_Batting_Scoresheet = new TabPage();
            this.tp_Bowling_Scoresheet = new TabPage();
            this.tp_Fall_Of_Wickets = new TabPage();
            this.tp_Partnerships = new TabPage();
            this._tableLayoutPanel = new TableLayoutPanel();
            this._tabControl = new TabControl();
            this._tableLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            //
            //_tableLayoutPanel
            //
			this._tableLayoutPanel.ColumnCount = 2;
			this._tableLayoutPanel.ColumnStyles.Add(new ColumnStyle());
			this._tableLayoutPanel.ColumnStyles.Add(new ColumnStyle());
			this._tableLayoutPanel.Controls.Add(this.lbl_GameID, 0, 0);
			this._tableLayoutPanel.Controls.Add(this.cb_GameID, 1, 0);
			this._tableLayoutPanel.Controls.Add(this.lbl_BowlingTeamID, 0, 1);
			this._tableLayoutPanel.Controls.Add(this.cb_BowlingTeamID, 1, 1);
			this._tableLayoutPanel.Controls.Add(this.lbl_BattingTeamID, 0, 2);
			this._tableLayoutPanel.Controls.Add(this.cb_BattingTeamID, 1, 2);
			this._tableLayoutPanel.Controls.Add(this.lbl_Innings, 0, 3);
			this._tableLayoutPanel.Controls.Add(this.nud_Innings, 1, 3);
			this._tableLayoutPanel.Controls.Add(this.lbl_Byes, 0, 4);
			this._tableLayoutPanel.Controls.Add(this.nud_Byes, 1, 4);
			this._tableLayoutPanel.Controls.Add(this.lbl_LegByes, 0, 5);
			this._tableLayoutPanel.Controls.Add(this.nud_LegByes, 1, 5);
			this._tableLayoutPanel.Controls.Add(this.lbl_Penalty, 0, 6);
			this._tableLayoutPanel.Controls.Add(this.nud_Penalty, 1, 6);
			this._tableLayoutPanel.Controls.Add(this.lbl_TotalRuns, 0, 7);
			this._tableLayoutPanel.Controls.Add(this.nud_TotalRuns, 1, 7);
			this._tableLayoutPanel.Controls.Add(this.lbl_TotalWickets, 0, 8);
			this._tableLayoutPanel.Controls.Add(this.nud_TotalWickets, 1, 8);
			this._tableLayoutPanel.Controls.Add(this.lbl_TotalOvers, 0, 9);
			this._tableLayoutPanel.Controls.Add(this.nud_TotalOvers, 1, 9);
			this._tableLayoutPanel.RowCount = 11;
			this._tableLayoutPanel.RowStyles.Add(new RowStyle());
			this._tableLayoutPanel.RowStyles.Add(new RowStyle());
			this._tableLayoutPanel.RowStyles.Add(new RowStyle());
			this._tableLayoutPanel.RowStyles.Add(new RowStyle());
			this._tableLayoutPanel.RowStyles.Add(new RowStyle());
			this._tableLayoutPanel.RowStyles.Add(new RowStyle());
			this._tableLayoutPanel.RowStyles.Add(new RowStyle());
			this._tableLayoutPanel.RowStyles.Add(new RowStyle());
			this._tableLayoutPanel.RowStyles.Add(new RowStyle());
			this._tableLayoutPanel.RowStyles.Add(new RowStyle());
			this._tableLayoutPanel.RowStyles.Add(new RowStyle());
			this._tableLayoutPanel.Dock = DockStyle.Fill;
			this._tableLayoutPanel.Name = "_tableLayoutPanel";
			this._tableLayoutPanel.AutoSize = true;
			this._tableLayoutPanel.TabIndex = 0;
            //
            //lbl_GameID
            //
            this.lbl_GameID.Name = "lbl_GameID";
            this.lbl_GameID.Text = "GameID";
            this.lbl_GameID.AutoSize = true;
            this.lbl_GameID.TabIndex = 0;
            //
            //cb_GameID
            //
            this.cb_GameID.Name = "cb_GameID";
            this.cb_GameID.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cb_GameID.Size = new Size(250, 23);
            this.cb_GameID.TabIndex = 1;
            //
            //lbl_BowlingTeamID
            //
            this.lbl_BowlingTeamID.Name = "lbl_BowlingTeamID";
            this.lbl_BowlingTeamID.Text = "BowlingTeamID";
            this.lbl_BowlingTeamID.AutoSize = true;
            this.lbl_BowlingTeamID.TabIndex = 2;
            //
            //cb_BowlingTeamID
            //
            this.cb_BowlingTeamID.Name = "cb_BowlingTeamID";
            this.cb_BowlingTeamID.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cb_BowlingTeamID.Size = new Size(250, 23);
            this.cb_BowlingTeamID.TabIndex = 3;
            //
            //lbl_BattingTeamID
            //
            this.lbl_BattingTeamID.Name = "lbl_BattingTeamID";
            this.lbl_BattingTeamID.Text = "BattingTeamID";
            this.lbl_BattingTeamID.AutoSize = true;
            this.lbl_BattingTeamID.TabIndex = 4;
            //
            //cb_BattingTeamID
            //
            this.cb_BattingTeamID.Name = "cb_BattingTeamID";
            this.cb_BattingTeamID.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cb_BattingTeamID.Size = new Size(250, 23);
            this.cb_BattingTeamID.TabIndex = 5;
            //
            //lbl_Innings
            //
            this.lbl_Innings.Name = "lbl_Innings";
            this.lbl_Innings.Text = "Innings";
            this.lbl_Innings.AutoSize = true;
            this.lbl_Innings.TabIndex = 6;
            //
            //nud_Innings
            //
            this.nud_Innings.Name = "nud_Innings";
            this.nud_Innings.Size = new Size(250, 20);
            this.nud_Innings.DecimalPlaces = 0;
            this.nud_Innings.Maximum = Decimal.MaxValue;this.nud_Innings.TabIndex = 7;
            //
            //lbl_Byes
            //
            this.lbl_Byes.Name = "lbl_Byes";
            this.lbl_Byes.Text = "Byes";
            this.lbl_Byes.AutoSize = true;
            this.lbl_Byes.TabIndex = 8;
            //
            //nud_Byes
            //
            this.nud_Byes.Name = "nud_Byes";
            this.nud_Byes.Size = new Size(250, 20);
            this.nud_Byes.DecimalPlaces = 0;
            this.nud_Byes.Maximum = Decimal.MaxValue;this.nud_Byes.TabIndex = 9;
            //
            //lbl_LegByes
            //
            this.lbl_LegByes.Name = "lbl_LegByes";
            this.lbl_LegByes.Text = "LegByes";
            this.lbl_LegByes.AutoSize = true;
            this.lbl_LegByes.TabIndex = 10;
            //
            //nud_LegByes
            //
            this.nud_LegByes.Name = "nud_LegByes";
            this.nud_LegByes.Size = new Size(250, 20);
            this.nud_LegByes.DecimalPlaces = 0;
            this.nud_LegByes.Maximum = Decimal.MaxValue;this.nud_LegByes.TabIndex = 11;
            //
            //lbl_Penalty
            //
            this.lbl_Penalty.Name = "lbl_Penalty";
            this.lbl_Penalty.Text = "Penalty";
            this.lbl_Penalty.AutoSize = true;
            this.lbl_Penalty.TabIndex = 12;
            //
            //nud_Penalty
            //
            this.nud_Penalty.Name = "nud_Penalty";
            this.nud_Penalty.Size = new Size(250, 20);
            this.nud_Penalty.DecimalPlaces = 0;
            this.nud_Penalty.Maximum = Decimal.MaxValue;this.nud_Penalty.TabIndex = 13;
            //
            //lbl_TotalRuns
            //
            this.lbl_TotalRuns.Name = "lbl_TotalRuns";
            this.lbl_TotalRuns.Text = "TotalRuns";
            this.lbl_TotalRuns.AutoSize = true;
            this.lbl_TotalRuns.TabIndex = 14;
            //
            //nud_TotalRuns
            //
            this.nud_TotalRuns.Name = "nud_TotalRuns";
            this.nud_TotalRuns.Size = new Size(250, 20);
            this.nud_TotalRuns.DecimalPlaces = 0;
            this.nud_TotalRuns.Maximum = Decimal.MaxValue;this.nud_TotalRuns.TabIndex = 15;
            //
            //lbl_TotalWickets
            //
            this.lbl_TotalWickets.Name = "lbl_TotalWickets";
            this.lbl_TotalWickets.Text = "TotalWickets";
            this.lbl_TotalWickets.AutoSize = true;
            this.lbl_TotalWickets.TabIndex = 16;
            //
            //nud_TotalWickets
            //
            this.nud_TotalWickets.Name = "nud_TotalWickets";
            this.nud_TotalWickets.Size = new Size(250, 20);
            this.nud_TotalWickets.DecimalPlaces = 0;
            this.nud_TotalWickets.Maximum = Decimal.MaxValue;this.nud_TotalWickets.TabIndex = 17;
            //
            //lbl_TotalOvers
            //
            this.lbl_TotalOvers.Name = "lbl_TotalOvers";
            this.lbl_TotalOvers.Text = "TotalOvers";
            this.lbl_TotalOvers.AutoSize = true;
            this.lbl_TotalOvers.TabIndex = 18;
            //
            //nud_TotalOvers
            //
            this.nud_TotalOvers.Name = "nud_TotalOvers";
            this.nud_TotalOvers.Size = new Size(250, 20);
            this.nud_TotalOvers.DecimalPlaces = 2;
            this.nud_TotalOvers.Maximum = Decimal.MaxValue;this.nud_TotalOvers.TabIndex = 19;
            //
            //tp_Innings
            //
            this.tp_Innings.Name = "tp_Innings";
            this.tp_Innings.Text = "Innings";
            this.tp_Innings.Padding = new Padding(3);
            this.tp_Innings.UseVisualStyleBackColor = true;
            //
            //tp_Batting_Scoresheet
            //
            this.tp_Batting_Scoresheet.Name = "tp_Batting_Scoresheet";
            this.tp_Batting_Scoresheet.Text = "Batting Scoresheet";
            this.tp_Batting_Scoresheet.Padding = new Padding(3);
            this.tp_Batting_Scoresheet.UseVisualStyleBackColor = true;
            //
            //tp_Bowling_Scoresheet
            //
            this.tp_Bowling_Scoresheet.Name = "tp_Bowling_Scoresheet";
            this.tp_Bowling_Scoresheet.Text = "Bowling Scoresheet";
            this.tp_Bowling_Scoresheet.Padding = new Padding(3);
            this.tp_Bowling_Scoresheet.UseVisualStyleBackColor = true;
            //
            //tp_Fall_Of_Wickets
            //
            this.tp_Fall_Of_Wickets.Name = "tp_Fall_Of_Wickets";
            this.tp_Fall_Of_Wickets.Text = "Fall Of Wickets";
            this.tp_Fall_Of_Wickets.Padding = new Padding(3);
            this.tp_Fall_Of_Wickets.UseVisualStyleBackColor = true;
            //
            //tp_Partnerships
            //
            this.tp_Partnerships.Name = "tp_Partnerships";
            this.tp_Partnerships.Text = "Partnerships";
            this.tp_Partnerships.Padding = new Padding(3);
            this.tp_Partnerships.UseVisualStyleBackColor = true;
            //
            //_tabControl
            //
            this._tabControl.Controls.Add(this.tp_Innings);
            this._tabControl.Controls.Add(this.tp_Batting_Scoresheet);
            this._tabControl.Controls.Add(this.tp_Bowling_Scoresheet);
            this._tabControl.Controls.Add(this.tp_Fall_Of_Wickets);
            this._tabControl.Controls.Add(this.tp_Partnerships);
            this._tabControl.Dock = DockStyle.Fill;
            this._tabControl.Name = "_tabControl";
            this._tabControl.SelectedIndex = 0;
            //
            // Innings
            //
            this.Controls.Add(this._tabControl);
            this.tp_Innings.Controls.Add(this._tableLayoutPanel);
            this.Name = "Innings";
            this._tableLayoutPanel.ResumeLayout(false);
            this._tableLayoutPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        
        private Label lbl_GameID;
        private ComboBox cb_GameID;
        private Label lbl_BowlingTeamID;
        private ComboBox cb_BowlingTeamID;
        private Label lbl_BattingTeamID;
        private ComboBox cb_BattingTeamID;
        private Label lbl_Innings;
        private NumericUpDown nud_Innings;
        private Label lbl_Byes;
        private NumericUpDown nud_Byes;
        private Label lbl_LegByes;
        private NumericUpDown nud_LegByes;
        private Label lbl_Penalty;
        private NumericUpDown nud_Penalty;
        private Label lbl_TotalRuns;
        private NumericUpDown nud_TotalRuns;
        private Label lbl_TotalWickets;
        private NumericUpDown nud_TotalWickets;
        private Label lbl_TotalOvers;
        private NumericUpDown nud_TotalOvers;
        private TabPage tp_Innings;
        private TabPage tp_Batting_Scoresheet;
        private TabPage tp_Bowling_Scoresheet;
        private TabPage tp_Fall_Of_Wickets;
        private TabPage tp_Partnerships;
        /// <summary>
        /// These stay null for a new innings, and SaveTab and ChangesPending check for that.
        /// </summary>
        private UserControl uc_Batting_Scoresheet;
        private UserControl uc_Bowling_Scoresheet;
        private UserControl uc_Fall_Of_Wickets;
        private UserControl uc_Partnerships;
        private TableLayoutPanel _tableLayoutPanel;
        private TabControl _tabControl;
        #endregion
        
        /// <summary>
        /// The order must match InningsColumns, because Save passes both arrays to the insert and
        /// update side by side. Combo entries are Guid strings or null; numeric entries are
        /// decimals.
        /// </summary>
        private Object[] GetValues()
        {
            Object[] readyToSend = new Object[10];
            readyToSend.SetValue(cb_GameID.SelectedValue, 0);
            readyToSend.SetValue(cb_BowlingTeamID.SelectedValue, 1);
            readyToSend.SetValue(cb_BattingTeamID.SelectedValue, 2);
            readyToSend.SetValue(nud_Innings.Value, 3);
            readyToSend.SetValue(nud_Byes.Value, 4);
            readyToSend.SetValue(nud_LegByes.Value, 5);
            readyToSend.SetValue(nud_Penalty.Value, 6);
            readyToSend.SetValue(nud_TotalRuns.Value, 7);
            readyToSend.SetValue(nud_TotalWickets.Value, 8);
            readyToSend.SetValue(nud_TotalOvers.Value, 9);
            
            return readyToSend;
        }

        /// <summary>
        /// This is column order for the Innings row, paired by index with GetValues.
        /// </summary>
        private static readonly String[] InningsColumns = { "GameID", "BowlingTeamID", "BattingTeamID", "Innings", "Byes", "LegByes", "Penalty", "TotalRuns", "TotalWickets", "TotalOvers" };

        public void Save()
        {
            // Every tab is read before anything is written, so a score sheet whose warnings the
            // user declines stops the whole save.
            Object[] batting = SaveTab(uc_Batting_Scoresheet), bowling = SaveTab(uc_Bowling_Scoresheet),
                wickets = SaveTab(uc_Fall_Of_Wickets), partnerships = SaveTab(uc_Partnerships);
            // The field values are taken after the tabs are read but before any write.
            Object[] values = GetValues();

            // An empty key means the innings is new; the returned ID makes the next Save an update.
            if (keyVal.Equals(Guid.Empty))
                keyVal = new Guid(GlobalObjectsSQL.ExecuteSingleRowInsert("Innings", InningsColumns, values, "ID").ToString());
            else
                GlobalObjectsSQL.ExecuteSingleRowUpdate("Innings", InningsColumns, values, "ID", keyVal.ToString());

            // Each column list starts with InningsID because WriteTabRows drops a row's own ID and
            // puts keyVal in the first value slot.
            WriteTabRows("BattingScoreSheet", new String[] { "InningsID", "PlayerID", "BatsmenNumber", "RunsScored", "BallsFaced", "DotBalls", "Ones", "Twos", "Threes", "Fours", "Sixes", "HowOutID", "BowlerID", "FielderID" }, batting);
            WriteTabRows("BowlingScoreSheet", new String[] { "InningsID", "PlayerID", "OversBowled", "Maidens", "DotBalls", "Runs", "Wickets", "Wides", "NoBalls", "Catches", "Stumpings", "RunOuts" }, bowling);
            WriteTabRows("FallOfWickets", new String[] { "InningsID", "WicketNumber", "PlayerID", "PlayerScore", "TeamScore", "OversBowled" }, wickets);
            WriteTabRows("Partnerships", new String[] { "InningsID", "WicketNumber", "PlayerOneID", "PlayerOneScore", "PlayerTwoID", "PlayerTwoScore", "Runs", "Overs" }, partnerships);
            // The snapshot is updated only after every write has been made.
            savedValues = values;
        }

        private static Object[] SaveTab(UserControl tab)
        {
            // A new innings has no score tabs yet.
            return tab == null ? new Object[0] : ((GeneratedTab)tab).Save();
        }

        /// <summary>
        /// Writes the rows a score tab's Save returned: null is an unused row and a lone ID a
        /// deleted one; a full row (ID, InningsID, values...) is inserted when its ID is null and
        /// updated otherwise.
        /// </summary>
        private void WriteTabRows(String table, String[] columns, Object[] rows)
        {
            // A row of length 1 is a delete; any longer row is an insert or an update.
            foreach (Object entry in rows)
            {
                Object[] row = (Object[])entry;
                if (row == null)
                    continue;
                if (row.Length == 1)
                {
                    GlobalObjectsSQL.ExecuteNonQueryCommand("DELETE FROM " + table + " WHERE ID = @ID", new Dictionary<String, Object> { { "@ID", row[0].ToString() } });
                    continue;
                }
                // For a batting row of 15 cells (ID, InningsID, 13 values), this copies 14 cells,
                // and index 0 is then overwritten. So a new innings's rows carry its fresh key.
                Object[] values = new Object[row.Length - 1];
                Array.Copy(row, 1, values, 0, values.Length);
                values[0] = keyVal.ToString();
                // A null ID inserts with no return column; otherwise the row's own ID selects the
                // row to update.
                if (row[0] == null)
                    GlobalObjectsSQL.ExecuteSingleRowInsert(table, columns, values, null);
                else
                    GlobalObjectsSQL.ExecuteSingleRowUpdate(table, columns, values, "ID", row[0].ToString());
            }
        }

        /// <summary>
        /// Child tabs are checked first, so an edit in any score sheet counts even when the innings
        /// fields are unchanged.
        /// </summary>
        public bool ChangesPending()
        {
            foreach (UserControl tab in new UserControl[] { uc_Batting_Scoresheet, uc_Bowling_Scoresheet, uc_Fall_Of_Wickets, uc_Partnerships })
                if (tab != null && ((GeneratedTab)tab).ChangesPending())
                    return true;
            // A new innings is pending until its first Save; a stored one when a field differs
            // from what was loaded or last saved.
            if (savedValues == null)
                return true;
            Object[] values = GetValues();
            // Object.Equals compares the boxed decimals and strings by value, so a decimal 2.50
            // equals 2.5 and an unchanged selection matches.
            for (int ctr = 0; ctr < values.Length; ctr++)
                if (!Object.Equals(values[ctr], savedValues[ctr]))
                    return true;
            return false;
        }
    }
}
