using System;
using System.Collections.Generic;
using System.Linq;

namespace BrineBex.RenveTia.Objects {
	/// <summary>
	/// Contains all the rows in a sql table used for comparison with a FolderData object.
	/// </summary>
	public class TableData {
		/// <summary>
		/// Canonical name of the table.
		/// </summary>
		private string name;

		/// <summary>
		/// Array of names of the columns, in order corrisponding to the rows.
		/// </summary>
		private List<string> colNames = new List<string>();

		/// <summary>
		/// Array of column types, in order corrisponding to the columns.
		/// </summary>
		private List<ColumnType> colTypes = new List<ColumnType>();

		/// <summary>
		/// List of the rows in this data container.
		/// </summary>
		private List<RowData> dataRows = new List<RowData>();

		/// <summary>
		/// Number of columns in this data container.
		/// </summary>
		private int colCount = 0;

		/// <summary>
		/// Gets the name of the table.
		/// </summary>
		public string Name {
			get { return name; }
		}

		/// <summary>
		/// Gets the number of columns in this container.
		/// </summary>
		public int ColumnCount {
			get { return this.colCount; } 
		}

		/// <summary>
		/// Gets all the column names for this table.
		/// </summary>
		public string[] ColumnNames {
			get { return colNames.ToArray(); }
		}
		
		/// <summary>
		/// Gets all the column types for this table.
		/// </summary>
		public ColumnType[] ColumnTypes {
			get { return colTypes.ToArray(); }
		}

		/// <summary>
		/// Gets all the rows for this table.
		/// </summary>
		public RowData[] Rows {
			get { return dataRows.ToArray(); }
		}

		/// <summary>
		/// Initiates a blank version of this object using the name of the table. Objects initiated with this way must 
		/// define the columns and the row values seperately.
		/// </summary>
		/// <param name="name">Name of the sql table.</param>
		public TableData(string name) {
			this.name = name;
		}

		/// <summary>
		/// Initates a a complete object that requires no more information to be defined. Requires any blank 
		/// arrays of 0 length to also be precreated even if there are no rows.
		/// </summary>
		/// <param name="name">Name of the sql table.</param>
		/// <param name="colNames">Column names of the table.</param>
		/// <param name="colTypes">Column types of the table.</param>
		public TableData(string name, string[] colNames, ColumnType[] colTypes) {
			this.name = name;
			// Both arrays must be non-empty and of equal length, so a table built this way always
			// has at least one column.
			if (colNames == null || colNames.Length == 0)
				throw new Exception("Parameter colNames must not be null and must have atleast 1 item.");
			if (colTypes == null || colTypes.Length == 0)
				throw new Exception("Parameter colTypes must not be null and must have atleast 1 item.");
			if (colNames.Length != colTypes.Length)
				throw new Exception("Parameters colTypes and colNames must have the same number of items.");
			this.colNames.AddRange(colNames);
			this.colTypes.AddRange(colTypes);
			// Names and types stay in matching order, so index i of each describes the same
			// column.
			this.colCount = this.colNames .Count;
		}

		/// <summary>
		/// Add a column definition, this can only be used on a blank TableData object.
		/// </summary>
		/// <param name="value">Column Name.</param>
		/// <param name="type">Column Type.</param>
		public void AddColumnDefinition(string value, ColumnType type){
			// Rows already added are not extended. Columns must be added before any row for the
			// row lengths to match the column count.
			colNames.Add(value);
			colTypes.Add(type);
			colCount++;
		}
		
		/// <summary>
		/// Adds a single row of information, this object must be populated with the correct amount of items to enter in the row.
		/// </summary>
		/// <param name="items">Values of the row, one per column.</param>
		public void AddRow(object[] items) {
			// A row must hold exactly one item per column. A null array throws here.
			if (items.Length != colCount)
				throw new Exception("The number of items being added must equal the number of rows.");
			dataRows.Add(new RowData(items));
		}

		/// <summary>
		/// Adds a single row of information, this object must be populated with the correct amount of items to enter in the row.
		/// </summary>
		/// <param name="items">Row with one value per column.</param>
		public void AddRow(RowData items) {
			if (items.Count != colCount)
				throw new Exception("The number of items being added must equal the number of rows.");
			dataRows.Add(items);
		}

		/// <summary>
		/// Returns true if there is a row with the same values.
		/// </summary>
		/// <param name="values">Values to compare to the rows.</param>
		/// <returns>True if a row with the values exists.</returns>
		public bool RowExists(object[] values) {
			foreach (RowData rd in Rows) {
				// Comparison is left to RowData.Equals with the raw array. A row set to null by
				// SetNullRow throws here.
				if (rd.Equals(values)) {
					return true;
				}
			}
			return false;
		}
		
		/// <summary>
		/// Gets the index position of the column by its name.
		/// </summary>
		/// <param name="name">Name of the column to find the index position of.</param>
		/// <returns>int referring to the index of the object in the collection.</returns>
		public int ColumnIndex(string name) {
			// Matching ignores case and surrounding spaces, and the first match wins. The result
			// is -1 for a null name or when nothing matches.
			if (name == null) return -1;
			for (int i = 0; i < this.ColumnCount; i++)
				if (this.ColumnNames[i].Trim().ToLower().Equals(name.Trim().ToLower())) return i;
			return -1;
		}

		/// <summary>
		/// Sets the row at this index to null.
		/// </summary>
		/// <param name="index">Index position of the row.</param>
		public void SetNullRow(int index) {
			// Setting a row to null instead of removing it keeps the other row indexes unchanged
			// while a caller walks the rows. RemoveNullRows compacts the list afterward.
			this.dataRows[index] = null;
		}

		/// <summary>
		/// Removes all the rows that have been set to null.
		/// </summary>
		public void RemoveNullRows() {
			this.dataRows.RemoveAll(NullRow);
		}

		/// <summary>
		/// Returns true if the row is null.
		/// </summary>
		/// <param name="rd">RowData item to check.</param>
		/// <returns>True if the row is null.</returns>
		private static bool NullRow(RowData rd) {
			if (rd == null) return true;
			return false;
		}
		
		/// <summary>
		/// Replaces all occurrances of this GUID with another.
		/// </summary>
		/// <param name="existing">Existing GUID.</param>
		/// <param name="newVal">New GUID.</param>
		public void ReplaceGuid(Guid existing, Guid newVal) {
			// Every row is dereferenced, so call RemoveNullRows first if any row was set to null.
			foreach (RowData rd in this.dataRows) {
				rd.ReplaceGuid(existing, newVal);
			}
		}

		/// <summary>
		/// Gets an item from the container.
		/// </summary>
		/// <param name="row">Index position row.</param>
		/// <param name="column">Index position column.</param>
		/// <returns>The object of the index position</returns>
		public object GetItem(int row, int column) {
			// A row or column index at or past the end gives null instead of throwing.
			if (column >= this.colCount || row >= this.Rows.Length) return null;
			else return this.Rows[row].Items[column];
		}
	
		/// <summary>
		/// Gets an item from the contrainer.
		/// </summary>
		/// <param name="row">Index position row.</param>
		/// <param name="column">Name of the column to return value from.</param>
		/// <returns>The object of the index position or null if the column does not exist.</returns>
		public object GetItem(int row, string column) {
			int c = this.ColumnIndex(column);
			return (c == -1) ? null : GetItem(row, c);
		}

		/// <summary>
		/// Gets the type for the column in a native C# type.
		/// </summary>
		/// <param name="index">Index position of the colum to check type for</param>
		/// <returns>Type of the column.</returns>
		public Type GetColumnType(int index) {
			// Types not listed fall back to string. An index outside the columns throws.
			switch (this.ColumnTypes[index]) {
				case ColumnType.GUID:
					return typeof(Guid);
				case ColumnType.Varchar:
					return typeof(string);
				case ColumnType.Datetime:
					return typeof(DateTime);
				case ColumnType.Bit:
					return typeof(bool);
				case ColumnType.Float:
					return typeof(float);
				case ColumnType.Int:
					return typeof(int);
				default:
					return typeof(string);
			}
		}
		
	}
}
