/*
 * Fills a Grade control from one record array, then loads the GradeDraw and GradeTable rows whose
 * GradeID matches the record's first element and docks each into its own tab.
 */
namespace BrineBex.GeneratedForms
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using BrineBex.RenveTia.Objects;
    using BrineBex.ModelEngine.FolderTools;

    public partial class Grade : System.Windows.Forms.UserControl
    {
        private System.Windows.Forms.TabPage tp_GradeDraw;

        /// <summary>
        /// Created only by the record constructors. With the parameterless constructor, the draw and
        /// table tabs stay empty.
        /// </summary>
        private System.Windows.Forms.UserControl uc_GradeDraw;

        /// <summary>
        /// Expects data[0] as the grade id, data[1] and data[3] as string-compared selection
        /// values, data[2] as a string and data[4] as a boxed bool; other types make the casts
        /// throw.
        /// </summary>
        public Grade(object[] data)
            : this()
        {
            // Filling the controls with data.
            cb_LeagueID.SelectedValue = data[1].ToString();
            tb_Name.Text = (String)data[2];
            cb_MatchTypeID.SelectedValue = data[3].ToString();
            chkb_IsJunior.Checked = (Boolean)data[4];

            // Single quotes in the id are doubled for the SQL literal, so an id of 7'a gives
            // GradeID = '7''a'.
            uc_GradeDraw = new GradeDraw(
                GlobalObjectsSQL.ExecuteSingleTableRead(null, "GradeDraw", "GradeID = '" + data[0].ToString().Replace("'", "''") + "'"));
            uc_GradeDraw.Dock = DockStyle.Fill;
            tp_GradeDraw.Controls.Add(uc_GradeDraw);

            uc_GradeTable = new GradeTable(
                GlobalObjectsSQL.ExecuteSingleTableRead(null, "GradeTable", "GradeID = '" + data[0].ToString().Replace("'", "''") + "'"));
            uc_GradeTable.Dock = DockStyle.Fill;
            tp_GradeTable.Controls.Add(uc_GradeTable);

        }
    }
}
