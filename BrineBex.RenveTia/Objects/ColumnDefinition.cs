using System;

namespace BrineBex.RenveTia.Objects {
	/// <summary>
	/// Object that contains information about a sql table column.
	/// </summary>
	public class ColumnDefinition {
		/// <summary>
		/// Canonical name of the column.
		/// </summary>
		private string name;

		/// <summary>
		/// Sql data type of the column.
		/// </summary>
		private ColumnType type;

		/// <summary>
		/// True if Primary key.
		/// </summary>
		private bool primaryKey;

		/// <summary>
		/// True if nullable.
		/// </summary>
		private bool nullable;

		/// <summary>
		/// Default Value of the column.
		/// </summary>
		private string defaultValue;

		/// <summary>
		/// Reference to the foreign key.
		/// </summary>
		private ForeignKey foreignKey;

		/// <summary>
		/// If there is a length component to this column.
		/// </summary>
		private int length;

		/// <summary>
		/// Gets or sets the name of the column.
		/// </summary>
		public string Name {
			get { return name; }
			set { name = value; }
		}

		/// <summary>
		/// Gets or sets the database type of this column.
		/// </summary>
		public ColumnType Type {
			get { return type; }
			set { type = value; }
		}

		/// <summary>
		/// Gets or sets if this column is a primary key.
		/// </summary>
		public bool PrimaryKey {
			get { return primaryKey; }
			set { primaryKey = value; }
		}

		/// <summary>
		/// Gets or sets if this column is nullable.
		/// </summary>
		public bool Nullable {
			get { return nullable; }
			set { nullable = value; }
		}

		/// <summary>
		/// Gets or sets the default value of this column.
		/// </summary>
		public string DefaultValue {
			get { return defaultValue; }
			set { defaultValue = value; }
		}

		/// <summary>
		/// Gets or sets the Foreign key object for the column. Returns null if there is no foreign key.
		/// </summary>
		public ForeignKey ForeignKey {
			get { return foreignKey; }
			set { foreignKey = value; }
		}

		/// <summary>
		/// Gets or sets the length of the column.
		/// </summary>
		public int Length {
			get { return length; }
			set { length = value; }
		}

		/// <summary>
		/// Full constuctor for creating a column definition;
		/// </summary>
		/// <param name="name">Column Name.</param>
		/// <param name="type">Data type of the column.</param>
		/// <param name="primaryKey">If true then this column is the primary key.</param>
		/// <param name="nullable">Is this column nullable.</param>
		/// <param name="defaultValue">Default value of this column.</param>
		/// <param name="foreignKey">Foreign key of this column.</param>
		/// <param name="length">If this column should have a length.</param>
		public ColumnDefinition(string name, ColumnType type, bool primaryKey, bool nullable, string defaultValue, ForeignKey foreignKey, int length) {
			this.name = name;
			this.type = type;
			this.primaryKey = primaryKey;
			this.nullable = nullable;
			this.defaultValue = defaultValue;
			this.foreignKey = foreignKey;
			// Length is stored for any type. Nothing here ties it to Varchar.
			this.length = length;
		}

		/// <summary>
		/// Returns the data type of this column in a sql database string format.
		/// </summary>
		/// <returns>String of the sql database type, or null if the type is unknown.</returns>
		public string GetTypeInDBType() {
			// Length is not appended, so Varchar gives "varchar" with no size. Unknown types give
			// null, which callers must handle.
			switch (type) {
				case ColumnType.GUID:
					return "uniqueidentifier";
				case ColumnType.Int:
					return "int";
				case ColumnType.Float:
					return "float";
				case ColumnType.Bit:
					return "bit";
				case ColumnType.Datetime:
					return "datetime";
				case ColumnType.Varchar:
					return "varchar";
				default:
					return null;
			}
		}

		/// <summary>
		/// Gets the datatype of this column i the DataModel Model.dll object string format.
		/// </summary>
		/// <returns>String of the type that the column uses in the Model.dll object.</returns>
		public string GetTypeInModelType() {
			// Only GUID differs from the database name. The rest match GetTypeInDBType.
			switch (type) {
				case ColumnType.GUID:
					return "GUID";
				case ColumnType.Int:
					return "int";
				case ColumnType.Float:
					return "float";
				case ColumnType.Bit:
					return "bit";
				case ColumnType.Datetime:
					return "datetime";
				case ColumnType.Varchar:
					return "varchar";
				default:
					return null;
			}
		}

		/// <summary>
		/// Returns if this column is primary key and what type of key.
		/// </summary>
		/// <returns>"PK", "FK", "PK,FK" or an empty string.</returns>
		public string GetKeys() {
			string toStr = "";
			// A primary key that also has a foreign key gives "PK,FK". A foreign key alone gives
			// "FK", and neither gives an empty string.
			toStr += this.PrimaryKey ? "PK" : "";
			toStr += (this.ForeignKey == null) ? "" : this.PrimaryKey ? ",FK" : "FK";
			return toStr;
		}

	}
}
