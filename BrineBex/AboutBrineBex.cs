/*
 * Builds the About dialog in code: a bold name label, a version label taken from the executing
 * assembly, and a single OK button. That button is both the accept and the cancel button, so Enter
 * and Esc both close the window with DialogResult OK.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace BrineBex
{
    /// <summary>
    /// The Help > About window: the program's name and version.
    /// </summary>
    public class AboutBrineBex : Form
    {
        public AboutBrineBex()
        {
            this.Text = "About BrineBex";
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.ClientSize = new Size(300, 120);

            Label lbl_Name = new Label();
            lbl_Name.Text = "BrineBex";
            lbl_Name.Font = new Font(this.Font.FontFamily, 14F, FontStyle.Bold);
            lbl_Name.Location = new Point(12, 12);
            lbl_Name.Size = new Size(276, 28);
            this.Controls.Add(lbl_Name);

            Label lbl_Version = new Label();
            lbl_Version.Text = "Version " + Assembly.GetExecutingAssembly().GetName().Version;
            lbl_Version.Location = new Point(12, 48);
            lbl_Version.Size = new Size(276, 20);
            this.Controls.Add(lbl_Version);

            // The click handler closes the form, which also ends a ShowDialog call.
            Button b_OK = OptionsDialog.AddButton(this, "OK", new Point(213, 85), (sender, e) => this.Close());
            b_OK.DialogResult = DialogResult.OK;

            this.AcceptButton = b_OK;
            this.CancelButton = b_OK;
        }
    }
}
