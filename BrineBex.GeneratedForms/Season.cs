/*
 * Edits one Season row through a Year number box and a Period drop-down list. The period options
 * come from a Period query whose display column and table expression come from
 * FolderEngine.DecryptDisplayCode. Each option shows that display value and stores its ID. The key
 * constructor chains to the blank one, loads Year and PeriodID by ID, and then clears the change
 * flag that the control events set. Save writes the two control values as an insert or as an
 * update, depending on whether keyVal is still empty.
 */
using System;
using System.Windows.Forms;
using BrineBex.RenveTia.Objects;
using BrineBex.ModelEngine.FolderTools;

namespace BrineBex.GeneratedForms
{
    /// <summary>
    /// Editor panel for one Season row. A blank panel starts with changes pending, and a panel
    /// built from a key starts clean.
    /// </summary>
    public partial class Season : UserControl, GeneratedForm
    {
        
        private Label lbl_Year;
        private NumericUpDown nud_Year;
        private Label lbl_PeriodID;
        private ComboBox cb_PeriodID;

        private Guid keyVal;
        private TableLayoutPanel _tableLayoutPanel;
        private bool changesMade;
        public string ParentKey{ 
            set{
            }
        }
        

        public Season()
        {
            InitializeComponent();

            AddDefaultValues_PeriodID();
            // A new, unsaved season counts as changed, so ChangesPending reports true until the
            // first Save.
            changesMade = true;
           }
        public Season(string key) : this()
        {
            keyVal = new Guid(key);
            // Rows come back as object arrays holding the columns in the order requested: ID,
            // Year, PeriodID.
            object[] results = GlobalObjectsSQL.ExecuteSingleTableRead(new string[] {"ID","Year","PeriodID"}, "Season", "ID = '" + key + "'");
            if (results.Length > 0) results = (object[])results[0];
            // NumericUpDown.Value is a decimal, so the stored year is converted before it is
            // assigned.
            nud_Year.Value = Convert.ToDecimal( results[1]);
            // The period list is already loaded by the chained constructor, so this value can
            // match one of its options.
            cb_PeriodID.SelectedValue = results[2].ToString();
            // Setting the controls above fires GenericItem_Changed, so the flag must be cleared
            // last.
            this.changesMade = false;
        }

        private void AddDefaultValues_PeriodID() {
            // Element 0 is used as both the display column and the sort key. Element 1 is appended
            // after "Period " in the table expression.
            object[] encryption = FolderEngine.DecryptDisplayCode("Name", "Period");
            object[] results = GlobalObjectsSQL.ExecuteSingleTableRead(new string[] { encryption[0].ToString() , "Period.ID"}, 
                "Period " + encryption[1].ToString(),"", encryption[0].ToString() + " asc");
            cb_PeriodID.Items.Clear();
            DisplayValueObject[] options = new DisplayValueObject[results.Length];
            for (int i = 0; i < results.Length; i++)
            {
                // Each result row is [display text, Guid ID]. The ID is stored as a string so it
                // matches the string that the key constructor assigns to SelectedValue.
                object[] temp = (object[])results[i];
                options[i] = new DisplayValueObject(temp[0].ToString(), ((Guid)temp[1]).ToString());
            }

            cb_PeriodID.DataSource = options;
            cb_PeriodID.DisplayMember = "Display";
            cb_PeriodID.ValueMember = "Value";
        }

        private void InitializeComponent()
        {
            this.lbl_Year = new System.Windows.Forms.Label();
            this.nud_Year = new System.Windows.Forms.NumericUpDown();
            this.lbl_PeriodID = new System.Windows.Forms.Label();
            this.cb_PeriodID = new System.Windows.Forms.ComboBox();
            this._tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._tableLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // _tableLayoutPanel
            // 
            this._tableLayoutPanel.AutoScroll = true;
            this._tableLayoutPanel.ColumnCount = 2;
            this._tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._tableLayoutPanel.Controls.Add(this.lbl_Year, 0, 0);
            this._tableLayoutPanel.Controls.Add(this.nud_Year, 1, 0);
            this._tableLayoutPanel.Controls.Add(this.lbl_PeriodID, 0, 1);
            this._tableLayoutPanel.Controls.Add(this.cb_PeriodID, 1, 1);
            this._tableLayoutPanel.RowCount = 3;
            this._tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tableLayoutPanel.Name = "_tableLayoutPanel";
            this._tableLayoutPanel.AutoSize = true;
            this._tableLayoutPanel.TabIndex = 0;
            // 
            // lbl_Year
            // 
            this.lbl_Year.Name = "lbl_Year";
            this.lbl_Year.Text = "Year";
            this.lbl_Year.AutoSize = true;
            this.lbl_Year.TabIndex = 0;
            // 
            // nud_Year
            // 
            this.nud_Year.Name = "nud_Year";
            this.nud_Year.Size = new System.Drawing.Size(250, 20);
            this.nud_Year.DecimalPlaces = 0;
            this.nud_Year.Maximum = new decimal(new int[] {
            -1,
            -1,
            -1,
            0});
            this.nud_Year.TabIndex = 1;
            this.nud_Year.ValueChanged += new System.EventHandler(this.GenericItem_Changed);
            // 
            // lbl_PeriodID
            // 
            this.lbl_PeriodID.Name = "lbl_PeriodID";
            this.lbl_PeriodID.Text = "Period";
            this.lbl_PeriodID.AutoSize = true;
            this.lbl_PeriodID.TabIndex = 2;
            // 
            // cb_PeriodID
            // 
            this.cb_PeriodID.Name = "cb_PeriodID";
            this.cb_PeriodID.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_PeriodID.Size = new System.Drawing.Size(250, 23);
            this.cb_PeriodID.TabIndex = 3;
            this.cb_PeriodID.SelectedIndexChanged += new System.EventHandler(this.GenericItem_Changed);
            // 
            // Season
            // 
            this.Controls.Add(this._tableLayoutPanel);
            this.Name = "Season";
            this._tableLayoutPanel.ResumeLayout(false);
            this._tableLayoutPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }






        public virtual void Save()
        {
            // An empty key means no row exists yet. The returned ID is kept so that later saves
            // update this row instead of inserting again.
            if (this.keyVal.Equals(Guid.Empty))
            {
                // Year is sent as the decimal from the number box, and PeriodID as the selected
                // option's string value.
                object id = GlobalObjectsSQL.ExecuteSingleRowInsert("Season", new string[] { "Year", "PeriodID"},
                new object[] {  nud_Year.Value, cb_PeriodID.SelectedValue }, "ID");
                this.keyVal = new Guid(id.ToString());
            }
            else
            {
                GlobalObjectsSQL.ExecuteSingleRowUpdate("Season", new string[] { "Year", "PeriodID"},
                new object[] {  nud_Year.Value, cb_PeriodID.SelectedValue }, "ID", this.keyVal.ToString());
            }
            this.changesMade = false;
        }


        public bool ChangesPending()
        {
            return changesMade;
        }

        private void GenericItem_Changed(object sender, EventArgs e)
        {
            if (!changesMade) changesMade = true;
        }
    }
}
