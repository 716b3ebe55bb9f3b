using System.Linq;

namespace BrineBex.RenveTia.Objects {
	/// <summary>
	/// An object that contains information of a sub-folder. (A list of objects from another table that are linked to this object.) 
	/// </summary>
	public class SubFolderDefinition {
		/// <summary>
		/// Cannonical name of the table.
		/// </summary>
		private string name;

		/// <summary>
		/// Name of the column in the current object that will be used to join with another.
		/// </summary>
		private string column;

		/// <summary>
		/// Name of the column in the other table that this object is joining with.
		/// </summary>
		private string foreignColumn;

		/// <summary>
		/// Condition to use on the joins of the objects.
		/// </summary>
		private string condition;

		/// <summary>
		/// Gets or sets the cannonical name of the sub folder.
		/// </summary>
		public string Name { 
			get { return name; }
			set { name = value; }
		}

		/// <summary>
		/// Gets or sets the column in the current table that will join with this one.
		/// </summary>
		public string Column {
			get { return column; }
			set { column = value; }
		}
		
		/// <summary>
		/// Gets or sets the column in the foreign table to join with.
		/// </summary>
		public string ForeignColumn {
			get { return foreignColumn; }
			set { foreignColumn = value; }
		}

		/// <summary>
		/// Gets or sets the condition to use when joining the tables.
		/// </summary>
		public string Condition {
			get { return condition; }
			set { condition = value; }
		}

		/// <summary>
		/// Initiations a sub folder object.
		/// </summary>
		/// <param name="name">Cannonical name of the table.</param>
		/// <param name="column">Column of the current table linking to the foreign one.</param>
		/// <param name="foreignColumn">Column in the foreign table that the link will connect to.</param>
		/// <param name="condition">Condition to use when joining.</param>
		public SubFolderDefinition(string name, string column, string foreignColumn, string condition) {
			// No value is checked here, so any field may be null. FolderDefinition matches sub
			// folders on Name and calls ToUpper on it, so a null Name throws during those lookups.
			this.name = name;
			this.column = column;
			this.foreignColumn = foreignColumn;
			this.condition = condition;
		}
	}
}
