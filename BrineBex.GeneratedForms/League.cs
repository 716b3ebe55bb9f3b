/*
 * Edits one League row through a Name text box and a Season drop-down list. The key constructor
 * chains to the blank one, so the controls exist and AddDefaultValues_SeasonID has run before the
 * row is read by ID and its values are put into the controls. Both controls send their change
 * events to GenericItem_Changed, which sets the pending flag. Save inserts or updates the row from
 * the current control values and clears that flag, and ChangesPending reports it to the host.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using BrineBex.RenveTia.Objects;
using BrineBex.Controls.ESSubControls;


namespace BrineBex.GeneratedForms
{
    /// <summary>
    /// Editor panel for one League row: its Name and its Season.
    /// </summary>
    public partial class League : UserControl, GeneratedForm
    {
        private Label lbl_Name;
        private TextBox tb_Name;
        private Label lbl_SeasonID;
        private ComboBox cb_SeasonID;

        /// <summary>
        /// Set either from the key constructor's argument or from the ID returned by the first
        /// insert in Save.
        /// </summary>
        private Guid keyVal;
        private TableLayoutPanel _tableLayoutPanel;

		public string ParentKey{ 
            set{
            }
        }
		
        private bool changesMade = false;

        /// <summary>
        /// Blank constructor
        /// </summary>
        public League(){
            InitializeComponent();
            AddDefaultValues_SeasonID();
            // A new, unsaved league counts as changed until its first Save.
            this.changesMade = true;
        }

        /// <summary>
        /// Record constructor
        /// </summary>
        public League(string key):this(){
            this.keyVal = new Guid(key);
            object[] results = GlobalObjectsSQL.ExecuteSingleTableRead(new string[] { "ID", "Name", "SeasonID" }, "League", "ID = '" + key + "'");
            // The read returns one object[] per matching row. The first row's array replaces
            // results, so index 1 is Name and index 2 is SeasonID, in the order the columns were
            // requested.
            if (results.Length > 0) results = (object[])results[0];
            tb_Name.Text = results[1].ToString();
            cb_SeasonID.SelectedValue = results[2].ToString();
            // Filling the text box raises TextChanged, so the flag is cleared only after loading.
            this.changesMade = false;
        }

        private void InitializeComponent()
        {
            this.lbl_Name = new System.Windows.Forms.Label();
            this.tb_Name = new System.Windows.Forms.TextBox();
            this.lbl_SeasonID = new System.Windows.Forms.Label();
            this.cb_SeasonID = new System.Windows.Forms.ComboBox();
            this._tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this._tableLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // lbl_Name
            // 
            this.lbl_Name.AutoSize = true;
            this.lbl_Name.Location = new System.Drawing.Point(3, 0);
            this.lbl_Name.Name = "lbl_Name";
            this.lbl_Name.Size = new System.Drawing.Size(35, 13);
            this.lbl_Name.TabIndex = 0;
            this.lbl_Name.Text = "Name";
            // 
            // tb_Name
            // 
            this.tb_Name.Location = new System.Drawing.Point(52, 3);
            this.tb_Name.MaxLength = 255;
            this.tb_Name.Multiline = true;
            this.tb_Name.Name = "tb_Name";
            this.tb_Name.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.tb_Name.Size = new System.Drawing.Size(250, 60);
            this.tb_Name.TabIndex = 1;
            this.tb_Name.TextChanged += new System.EventHandler(this.GenericItem_Changed);
            // 
            // lbl_SeasonID
            // 
            this.lbl_SeasonID.AutoSize = true;
            this.lbl_SeasonID.Name = "lbl_SeasonID";
            this.lbl_SeasonID.TabIndex = 2;
            this.lbl_SeasonID.Text = "SeasonID";
            // 
            // cb_SeasonID
            // 
            this.cb_SeasonID.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cb_SeasonID.Name = "cb_SeasonID";
            this.cb_SeasonID.Size = new System.Drawing.Size(250, 23);
            this.cb_SeasonID.TabIndex = 3;
            this.cb_SeasonID.SelectedIndexChanged += new System.EventHandler(this.GenericItem_Changed);
            // 
            // _tableLayoutPanel
            // 
            this._tableLayoutPanel.AutoScroll = true;
            this._tableLayoutPanel.AutoSize = true;
            this._tableLayoutPanel.ColumnCount = 2;
            this._tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._tableLayoutPanel.Controls.Add(this.lbl_Name, 0, 0);
            this._tableLayoutPanel.Controls.Add(this.tb_Name, 1, 0);
            this._tableLayoutPanel.Controls.Add(this.lbl_SeasonID, 0, 1);
            this._tableLayoutPanel.Controls.Add(this.cb_SeasonID, 1, 1);
            this._tableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this._tableLayoutPanel.Name = "_tableLayoutPanel";
            this._tableLayoutPanel.RowCount = 3;
            this._tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tableLayoutPanel.Size = new System.Drawing.Size(541, 343);
            this._tableLayoutPanel.TabIndex = 0;
            // 
            // League
            // 
            this.Controls.Add(this._tableLayoutPanel);
            this.Name = "League";
            this.Size = new System.Drawing.Size(541, 343);
            this._tableLayoutPanel.ResumeLayout(false);
            this._tableLayoutPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }





        public virtual void Save(){

            // Guid.Empty means the row has not been inserted yet. Storing the new ID makes the
            // next Save an update.
            if (this.keyVal.Equals(Guid.Empty))
            {
                // The value returned for the "ID" column is parsed into keyVal below.
                object id = GlobalObjectsSQL.ExecuteSingleRowInsert("League", new string[]{"Name", "SeasonID"}, 
                    new object[]{tb_Name.Text, cb_SeasonID.SelectedValue}, "ID");

                this.keyVal = new Guid(id.ToString());
            }
            else
            {
                GlobalObjectsSQL.ExecuteSingleRowUpdate("League", new string[]{"Name", "SeasonID"}, 
                    new object[]{tb_Name.Text, cb_SeasonID.SelectedValue}, "ID", this.keyVal.ToString());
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
