using System;
using System.Linq;

namespace BrineBex.RenveTia.Objects {
	/// <summary>
	/// Object containing the definition of a sql table.
	/// </summary>
	public class TableDefinition {
		/// <summary>
		/// Name of the table.
		/// </summary>
		private string name = null;

		/// <summary>
		/// Columns in the table.
		/// </summary>
		private System.Collections.ArrayList columnArray = new System.Collections.ArrayList();

		/// <summary>
		/// Number of columns in the table.
		/// </summary>
		private int columnCount = 0;

		/// <summary>
		/// Gets or sets the name of the table.
		/// </summary>
		public string Name {
			get{return name;}
			set {name = value;}
		}

		/// <summary>
		/// Gets the columns in a array format.
		/// </summary>
		public ColumnDefinition[] ColumnArray {
			get { return (ColumnDefinition[]) columnArray.ToArray(typeof(ColumnDefinition)); }
		}

		/// <summary>
		/// Gets the number of columns in the table.
		/// </summary>
		public int ColumnCount {
			get { return columnCount; }
		}

		/// <summary>
		/// Initial constructor for the table definition. Requies a name for the table.
		/// </summary>
		/// <param name="name">Name of the table in the sql database.</param>
		public TableDefinition(string name) {
			this.name = name;
		}

		/// <summary>
		/// Adds a column to the table definition.
		/// </summary>
		/// <param name="column">Definition of the column to add.</param>
		public void AddColumn(ColumnDefinition column) {
			if (column == null)
				throw new NullReferenceException("New column cannot be null");
			// The count is kept beside the list. AddColumn is the only place that changes either
			// one, so the two stay equal.
			columnArray.Add(column);
			columnCount++;
		}

		/// <summary>
		/// Returns true if the passed name is the same as the name of a column in this table.
		/// </summary>
		/// <param name="name">Name of a column.</param>
		/// <returns>True if the name is the same.</returns>
		public bool ColumnExists(string name) {
			foreach (ColumnDefinition cd in ColumnArray) {
				// Names match case-sensitively, unlike TableData.ColumnIndex, which ignores case
				// and surrounding spaces. A column with a null Name throws here.
				if (cd.Name.Equals(name))
					return true;
			}
			return false;
		}

		/// <summary>
		/// Gets the names of the columns in a string[] array.
		/// </summary>
		/// <returns>Returns the names of the columns.</returns>
		public string[] GetColumnNames() {
			// Arrays are sized from columnCount, so a table with no columns gives an empty array.
			string[] toStr = new string[columnCount];
			for (int i = 0; i < columnCount; i++) {
				toStr[i] = ColumnArray[i].Name;
			}
			return toStr;
		}

		/// <summary>
		/// Gets the column types in a list.
		/// </summary>
		/// <returns>Returns the types of the columns.</returns>
		public ColumnType[] GetColumnTypes(){
			ColumnType[] toRet = new ColumnType[columnCount];
			for (int i = 0; i < columnCount; i++) {
				toRet[i] = ColumnArray[i].Type;
			}
			return toRet;
		}
	}
}
