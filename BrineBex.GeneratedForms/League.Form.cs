/*
 * Fills the League form's season drop-down: each Season row is read with a display column and its
 * ID, turned into a DisplayValueObject, and bound so the visible text is the display column and
 * the value is the ID.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using BrineBex.RenveTia.Objects;
using BrineBex.ModelEngine.FolderTools;

namespace BrineBex.GeneratedForms
{
	public partial class League : UserControl
	{
		private void AddDefaultValues_SeasonID() 
		{
			object[] code;
			object[] datasource;
			DisplayValueObject[] valueObjects;
			
			code = FolderEngine.DecryptDisplayCode("Eval('Year' - 'PeriodID.Prompt(Period.ID,Period.Name)')", "Season");
			// The first element returned by DecryptDisplayCode is read as the display column
			// beside Season.ID, the second is appended after the table name, and the empty filter
			// reads every row.
			datasource = GlobalObjectsSQL.ExecuteSingleTableRead(new string[]{code[0].ToString(), "Season.ID"}, "Season " + code[1].ToString(), "");
			
			cb_SeasonID.Items.Clear();
			valueObjects = new DisplayValueObject[datasource.Length];	
			for(int i = 0; i < datasource.Length; i++)
			{
				object[] row = (object[])datasource[i];
				// row[1] must be a Guid or the cast throws; it is stored as text so the item value
				// can be matched against a Guid's string form.
				valueObjects[i] = new DisplayValueObject(row[0].ToString(), ((Guid)row[1]).ToString());
			}
			
			cb_SeasonID.DataSource = valueObjects;
			cb_SeasonID.DisplayMember = "Display";
			cb_SeasonID.ValueMember = "Value";
		}
	}
}
