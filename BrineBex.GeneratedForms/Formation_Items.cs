/*
 * Lets the user edit the eleven player-and-position slots of one formation in a grid whose combo
 * columns list formations, players and positions read from the database in name order. The caller
 * either builds a blank control or passes stored rows to the array constructor, then calls Save to
 * get back the filled rows in the same four-value layout. Cell indexes 0 to 3 follow the column
 * order set in InitializeComponent: ID, FormationID, PlayerID, PositionID. The changesMade flag is
 * set by cell edits, cleared by loading and saving, and read by ChangesPending.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using BrineBex.RenveTia.Objects;

namespace BrineBex.GeneratedForms
{
    public class Formation_Items : System.Windows.Forms.UserControl, GeneratedTab
    {
        #region  Generated Variables

        private System.Windows.Forms.DataGridView _dataGridView;
        private System.Windows.Forms.DataGridViewTextBoxColumn tbcol_ID;
        private System.Windows.Forms.DataGridViewComboBoxColumn cbcol_FormationID;
        private System.Windows.Forms.DataGridViewComboBoxColumn cbcol_PlayerID;
        private System.Windows.Forms.DataGridViewComboBoxColumn cbcol_PositionID;
        /// <summary>
        /// True while the grid holds edits that Save has not yet returned; a new blank control
        /// starts as pending.
        /// </summary>
        private bool changesMade = false;
        #endregion

        public Formation_Items()
        {
            InitializeComponent();

            AddDefaultValues_FormationID();
            AddDefaultValues_PlayerID();
            AddDefaultValues_PositionID();
            
            // A formation always has eleven slots, so eleven empty rows are created, and the grid
            // settings stop users from adding or deleting rows.
            for (int i = 0; i < 11; i++)
                _dataGridView.Rows.Add();

            changesMade = true;
        }

        /// <summary>
        /// Runs the parameterless constructor first, so the eleven rows and the choice lists exist
        /// before stored values are copied in.
        /// </summary>
        public Formation_Items(object[] array): this()
        {
            if (array.Length > 11)
                throw new Exception("More that 11 formation items should not exist for a formation:\nData Corruption Error");

            for (int i = 0; i < 11; i++)
            {
                // Rows past the stored count stay blank; for example, 9 items fill rows 0 to 8 and
                // leave rows 9 and 10 empty.
                if (i < array.Length)
                {
                    object[] temp = (object[])array[i];
                    // Values are stored as strings to match the string Value of the combo items,
                    // which are built with each ID's ToString; a null field leaves the cell empty.
                    _dataGridView.Rows[i].Cells[0].Value = temp[0]?.ToString();
                    _dataGridView.Rows[i].Cells[1].Value = temp[1]?.ToString();
                    _dataGridView.Rows[i].Cells[2].Value = temp[2]?.ToString();
                    _dataGridView.Rows[i].Cells[3].Value = temp[3]?.ToString();
                }
            }

            // Filling the rows is not a user change, so the pending flag is cleared afterwards.
            changesMade = false;
        }

        #region  Default Values Methods
        private void AddDefaultValues_FormationID()
        {
            // The ID is cast to Guid before conversion, so this read expects Formation IDs to be
            // Guid values.
            object[] results = GlobalObjectsSQL.ExecuteSingleTableRead(new string[] { "[Name]", "[ID]" }, "Formation", "", "[Name] asc");
            cbcol_FormationID.Items.Clear();
            for (int i = 0; i < results.Length; i++)
            {
                object[] temp = (object[])results[i];
                cbcol_FormationID.Items.Add(new DisplayValueObject(temp[0].ToString(), ((Guid)temp[1]).ToString()));
            }

            cbcol_FormationID.DisplayMember = "Display";
            cbcol_FormationID.ValueMember = "Value";
        }
        private void AddDefaultValues_PlayerID()
        {
            object[] results = GlobalObjectsSQL.ExecuteSingleTableRead(new string[] { "[DisplayName]", "[ID]" }, "[Player]", "", "[DisplayName] asc");
            DisplayValueObject[] values = new DisplayValueObject[results.Length];

            for (int i = 0; i < results.Length; i++)
            {
                object[] temp = (object[])results[i];
                values[i] = new DisplayValueObject(temp[0].ToString(), temp[1].ToString());
            }

            cbcol_PlayerID.DisplayMember = "Display";
            cbcol_PlayerID.ValueMember = "Value";
            cbcol_PlayerID.DataSource = values;
        }
        private void AddDefaultValues_PositionID()
        {
            object[] results = GlobalObjectsSQL.ExecuteSingleTableRead(new string[] { "Name", "ID" }, "Position", "", "[Name] asc");
            DisplayValueObject[] values = new DisplayValueObject[results.Length];

            for (int i = 0; i < results.Length; i++)
            {
                object[] temp = (object[])results[i];
                values[i] = new DisplayValueObject(temp[0].ToString(), temp[1].ToString());
            }

            cbcol_PositionID.DisplayMember = "Display";
            cbcol_PositionID.ValueMember = "Value";
            cbcol_PositionID.DataSource = values;
        }
        #endregion

        #region  Component Designer generated code.
        private void InitializeComponent()
        {
            this.tbcol_ID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cbcol_FormationID = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.cbcol_PlayerID = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.cbcol_PositionID = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this._dataGridView = new System.Windows.Forms.DataGridView();
            ((System.ComponentModel.ISupportInitialize)(this._dataGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // tbcol_ID
            // 
            this.tbcol_ID.HeaderText = "ID";
            this.tbcol_ID.Name = "tbcol_ID";
            this.tbcol_ID.ReadOnly = true;
            this.tbcol_ID.Visible = false;
            // 
            // cbcol_FormationID
            // 
            this.cbcol_FormationID.HeaderText = "FormationID";
            this.cbcol_FormationID.Name = "cbcol_FormationID";
            this.cbcol_FormationID.Visible = false;
            // 
            // cbcol_PlayerID
            // 
            this.cbcol_PlayerID.HeaderText = "Player";
            this.cbcol_PlayerID.Name = "cbcol_PlayerID";
            // 
            // cbcol_PositionID
            // 
            this.cbcol_PositionID.HeaderText = "Position";
            this.cbcol_PositionID.Name = "cbcol_PositionID";
            // 
            // _dataGridView
            // 
            this._dataGridView.AllowUserToAddRows = false;
            this._dataGridView.AllowUserToDeleteRows = false;
            this._dataGridView.AllowUserToOrderColumns = true;
            this._dataGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this._dataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this._dataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.tbcol_ID,
            this.cbcol_FormationID,
            this.cbcol_PlayerID,
            this.cbcol_PositionID});
            this._dataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this._dataGridView.Location = new System.Drawing.Point(0, 0);
            this._dataGridView.Name = "_dataGridView";
            this._dataGridView.Size = new System.Drawing.Size(566, 342);
            this._dataGridView.TabIndex = 0;
            this._dataGridView.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.GenericItem_Changed);
            // 
            // Formation_Items
            // 
            this.Controls.Add(this._dataGridView);
            this.Name = "Formation_Items";
            this.Size = new System.Drawing.Size(566, 342);
            ((System.ComponentModel.ISupportInitialize)(this._dataGridView)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        public Object[] Save()
        {
            // Commits the cell being edited so that its value is included in the rows read below.
            this._dataGridView.EndEdit();
            List<object[]> myList = new List<object[]>();
            foreach(DataGridViewRow row in _dataGridView.Rows)
            {
                // A row is skipped only when both player and position are empty. A row with either
                // one is kept, and its ID and formation cells may still be null.
                if (row.Cells[2].Value == null && row.Cells[3].Value == null)
                {
                    //do nothing, invalid entry
                }
                else
                {
                    myList.Add(new object[] { row.Cells[0].Value, row.Cells[1].Value, row.Cells[2].Value, row.Cells[3].Value });
                }
            }

            changesMade = false;
            // Each entry is a four-element array in column order, which is the shape the array
            // constructor reads back.
            return myList.ToArray();
        }

        public bool ChangesPending()
        {
            return changesMade;
        }

        #region  Events
        private void GenericItem_Changed(object sender, DataGridViewCellEventArgs e)
        {
            // Any finished cell edit marks changes as pending, even if the value was not altered.
            if (!changesMade)
                changesMade = true;
        }
        #endregion
    }
}
