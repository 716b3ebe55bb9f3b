/*
 * Shows one grade's team results in an editable grid and returns the edited rows for saving. The
 * key constructor queries the rows, the array constructor fills one grid row per record as
 * strings, and the default constructor sets up change tracking. Save commits any open edit, clears
 * the change flag and returns the rows, while ChangesPending reports whether a cell was edited
 * since construction or the last Save.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing.Imaging;
using System.Windows.Forms;
using BrineBex.ModelEngine;
using BrineBex;
using BrineBex.GeneratedForms;
using BrineBex.RenveTia;
using BrineBex.RenveTia.Objects;

namespace BrineBex.GeneratedForms
{
    public partial class GradeTable : UserControl, GeneratedTab

    {

        /// <summary>
        /// Set by any finished cell edit and cleared only by Save.
        /// </summary>
        private bool changesMade;

        public GradeTable() : base()
        {
            InitializeComponent();
            _dataGridView.CellEndEdit += delegate { changesMade = true; };
        }

        public GradeTable(Object[] array)
            : this()
        {
            for (int i = 0; i < array.Length; i++)
            {
                // Each element must be an Object[] of at least seven values in column order, and a
                // null value would throw in ToString.
                Object[] temp = (Object[])array[i];
                // Rows[i] is the row just added, because the grid starts empty and shows no
                // new-row placeholder.
                _dataGridView.Rows.Add();

                this._dataGridView.Rows[i].Cells[0].Value = temp[0].ToString();
                this._dataGridView.Rows[i].Cells[1].Value = temp[1].ToString();
                this._dataGridView.Rows[i].Cells[2].Value = temp[2].ToString();
                this._dataGridView.Rows[i].Cells[3].Value = temp[3].ToString();
                this._dataGridView.Rows[i].Cells[4].Value = temp[4].ToString();
                this._dataGridView.Rows[i].Cells[5].Value = temp[5].ToString();
                this._dataGridView.Rows[i].Cells[6].Value = temp[6].ToString();
            }
        }

        /// <summary>
        /// Loads the table rows of the grade whose ID is key, in the grid's column order.
        /// </summary>
        public GradeTable(String key)
            : this(GlobalObjectsSQL.ExecuteReaderQueryCommand("SELECT GradeID, TeamID, GamesPlayed, Wins, Losses, Draws, Points FROM GradeTable WHERE GradeID = @GradeID",
                new Dictionary<String, Object> { { "@GradeID", key } }))
        {
        }

        /// <summary>
        /// Returns every row's cells in column order (GradeID, TeamID, then the results), a blank
        /// cell as null; Grade writes them with the grade.
        /// </summary>
        public virtual Object[] Save()
        {
            _dataGridView.EndEdit();
            // Cleared after EndEdit because ending an open edit raises CellEndEdit, which would
            // set the flag again.
            changesMade = false;
            return _dataGridView.Rows.Cast<DataGridViewRow>()
                .Select(row => (Object)row.Cells.Cast<DataGridViewCell>().Select(c => "".Equals(c.Value) ? null : c.Value).ToArray()).ToArray();
        }

        public bool ChangesPending()
        {
            return changesMade;
        }
    }
}
