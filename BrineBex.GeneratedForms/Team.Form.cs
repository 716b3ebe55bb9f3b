/*
 * Fills a Team form from a row ordered ID, ClubID, GradeID, Name, Abbrev, IsManaged, and places
 * the team's TeamPlayer rows on the Players In Team tab.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using BrineBex.RenveTia.Objects;
using BrineBex.ModelEngine.FolderTools;

namespace BrineBex.GeneratedForms
{
	public partial class Team : UserControl
	{
		public Team(object[] data) : this()
		{
			cb_ClubID.SelectedValue = data[1].ToString(); 
			cb_GradeID.SelectedValue = data[2].ToString(); 
			tb_Name.Text = (string)data[3];
			tb_Abbrev.Text = (string)data[4];
			// data[5] must be a boxed bool, or the unboxing cast throws.
			chkb_IsManaged.Checked = (bool)data[5];
			// The same read as on the Player form, but filtered by TeamID.
			this.uc_Players_In_Team = new Players_In_Team(GlobalObjectsSQL.ExecuteSingleTableRead(null, "TeamPlayer", "TeamID = '" + data[0].ToString().Replace("'", "''") + "'"));
			this.uc_Players_In_Team.Dock = DockStyle.Fill;
			this.tp_Players_In_Team.Controls.Add(this.uc_Players_In_Team);
		}
	}
}
