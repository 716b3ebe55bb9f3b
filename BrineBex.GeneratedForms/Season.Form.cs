/*
 * Fills a Season form from a row whose second column is the year and whose third is the period ID.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using BrineBex.RenveTia.Objects;
using BrineBex.ModelEngine.FolderTools;

namespace BrineBex.GeneratedForms
{
	public partial class Season : UserControl
	{
		public Season(object[] data) : this()
		{
			nud_Year.Value = System.Convert.ToDecimal(data[1]);
			cb_PeriodID.SelectedValue = data[2].ToString(); 
		}
	}
}
