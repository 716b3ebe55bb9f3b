/*
 * Shows fall-of-wickets data in a grid, copying caller-supplied rows in order. Each row is one
 * object array whose first seven values are written as strings into the seven cells.
 */
using BrineBex.RenveTia.Objects;
using BrineBex.ModelEngine;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace BrineBex.GeneratedForms
{
    public partial class Fall_Of_Wickets : System.Windows.Forms.UserControl
    {
        public Fall_Of_Wickets()
        {
            InitializeComponent();
            AddDefaultValues_PlayerID();
        }

        public Fall_Of_Wickets(object[] array) : this()
        {
            // An empty array adds no rows. Each element must be an object[] with at least seven
            // non-null values, or the cast, the index or ToString throws.
            for (var i = 0; i < array.Length; i++)
            {
                var o = (object[])array[i];
                _dataGridView.Rows.Add();
                _dataGridView.Rows[i].Cells[0].Value = o[0].ToString();
                _dataGridView.Rows[i].Cells[1].Value = o[1].ToString();
                _dataGridView.Rows[i].Cells[2].Value = o[2].ToString();
                _dataGridView.Rows[i].Cells[3].Value = o[3].ToString();
                _dataGridView.Rows[i].Cells[4].Value = o[4].ToString();
                _dataGridView.Rows[i].Cells[5].Value = o[5].ToString();
                _dataGridView.Rows[i].Cells[6].Value = o[6].ToString();
            }
        }
        
        }
}
