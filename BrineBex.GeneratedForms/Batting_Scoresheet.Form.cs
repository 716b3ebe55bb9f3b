/*
 * Shows a batting scoresheet as a grid. The parameterless constructor builds the designer controls
 * and fills the player-choice columns. The keyed constructor then reads the matching
 * BattingScoreSheet rows into the grid and pads it to twelve rows. The bowler and fielder columns
 * each load every Player record as a display name paired with its Guid text, so a cell shows a
 * name but holds an ID.
 */
using BrineBex.RenveTia.Objects;
using BrineBex.ModelEngine;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace BrineBex.GeneratedForms
{
    public partial class Batting_Scoresheet : System.Windows.Forms.UserControl
    {
        public Batting_Scoresheet()
        {
            // Runs before the fillers because they write into column objects that
            // InitializeComponent creates.
            InitializeComponent();
            AddDefaultValues_PlayerID();
            AddDefaultValues_HowOutID();
            AddDefaultValues_BowlerID();
            AddDefaultValues_FielderID();
        }

        public Batting_Scoresheet(string column, string key) : this()
        {
            // Single quotes in the key are doubled so it stays inside the quoted SQL literal, and
            // a null key becomes an empty string.
            var safeKey = (key ?? "").Replace("'", "''");
            var objArray = GlobalObjectsSQL.ExecuteSingleTableRead(null, "BattingScoreSheet", column + " = '" + safeKey + "'");
            for (var i = 0; i < objArray.Length; i++)
            {
                var o = (object[])objArray[i];
                // Rows are indexed by i, which relies on the grid holding no rows yet; each of the
                // first nine fields must be non-null because ToString is called on it.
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
            }
            // Pads to twelve rows, each marked "-1" in its first cell: with 9 rows read, rows 9 to
            // 11 are added; with twelve or more, none are.
            for (var i = objArray.Length; i < 12; i++)
            {
                _dataGridView.Rows.Add();
                _dataGridView.Rows[i].Cells[0].Value = "-1";
            }
        }
        
        private void AddDefaultValues_BowlerID()
        {
            
            // The empty filter reads every player, so each of the two filler methods runs its own
            // full query.
            var players = GlobalObjectsSQL.ExecuteSingleTableRead(new[] { "DisplayName", "ID" }, "Player", "");
            cbcol_BowlerID.Items.Clear();
            for (var i = 0; i < players.Length; i++)
            {
                var player = (object[])players[i];
                // The ID field must be a Guid or the cast throws, and its text becomes the value
                // the cell stores.
                cbcol_BowlerID.Items.Add(new DisplayValueObject(player[0].ToString(), ((Guid)player[1]).ToString()));
            }
            cbcol_BowlerID.DisplayMember = "Display";
            cbcol_BowlerID.ValueMember = "Value";
            
        }
        
        private void AddDefaultValues_FielderID()
        {
            
            var players = GlobalObjectsSQL.ExecuteSingleTableRead(new[] { "DisplayName", "ID" }, "Player", "");
            cbcol_FielderID.Items.Clear();
            for (var i = 0; i < players.Length; i++)
            {
                var player = (object[])players[i];
                cbcol_FielderID.Items.Add(new DisplayValueObject(player[0].ToString(), ((Guid)player[1]).ToString()));
            }
            cbcol_FielderID.DisplayMember = "Display";
            cbcol_FielderID.ValueMember = "Value";
            
        }
        }
}
