/*
 * Shows a bowling scoresheet grid filled from rows the caller has already read, instead of
 * querying by key itself. Each row is an object array whose first thirteen values become the
 * thirteen cells as strings.
 */
using BrineBex.RenveTia.Objects;
using BrineBex.ModelEngine;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace BrineBex.GeneratedForms
{
    public partial class Bowling_Scoresheet : System.Windows.Forms.UserControl
    {
        public Bowling_Scoresheet()
        {
            InitializeComponent();
            AddDefaultValues_PlayerID();
        }

        public Bowling_Scoresheet(object[] array) : this()
        {
            // The array must be non-null, and an empty array leaves the grid without rows. Rows
            // are indexed by i, which assumes the grid starts empty, and each element must be an
            // object[] with at least thirteen non-null values for the cast and ToString.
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
                _dataGridView.Rows[i].Cells[7].Value = o[7].ToString();
                _dataGridView.Rows[i].Cells[8].Value = o[8].ToString();
                _dataGridView.Rows[i].Cells[9].Value = o[9].ToString();
                _dataGridView.Rows[i].Cells[10].Value = o[10].ToString();
                _dataGridView.Rows[i].Cells[11].Value = o[11].ToString();
                _dataGridView.Rows[i].Cells[12].Value = o[12].ToString();
            }
        }
        
        }
}
