namespace BrineBex.RenveTia.Objects {
	/// <summary>
	/// Holds the information of how to create an enumeration folder in the DataModel Model.dll.
	/// </summary>
	public class EnumFolderDefinition : GenericFolderDefinition{
		/// <summary>
		/// Epression defining the display value to enumerate.
		/// </summary>
		private string display;

		/// <summary>
		/// Name of the folder.
		/// </summary>
		private string name;

		/// <summary>
		/// Expression defining the value to enumerate.
		/// </summary>
		private string value;

		/// <summary>
		/// Table name in the sql database that contains the folders.
		/// </summary>
		private string tableName;

		/// <summary>
		/// Gets or sets the name of the folder.
		/// </summary>
		public string Name {
			get { return name; }
			set { name = value; }
		}

		/// <summary>
		/// Gets or sets the table name in the database that contains the values.
		/// </summary>
		public string TableName {
			get { return tableName; }
			set { tableName = value; }
		}

		/// <summary>
		/// Gets or sets the display expression.
		/// </summary>
		public string DisplayExp {
			get { return display; }
			set { display = value; }
		}

		/// <summary>
		/// Gets or sets the value expression.
		/// </summary>
		public string ValueExp {
			// The field shares its name with the setter keyword, so this.value is needed to reach
			// the field.
			get { return this.value; }
			set { this.value = value; }
		}

		/// <summary>
		/// Minimal constructor of the EnumerationFolder class.
		/// </summary>
		/// <param name="name">Name of the folder.</param>
		/// <param name="tableName">SQL Table name.</param>
		/// <param name="display">Expression that defines the display values to enumerate.</param>
		/// <param name="value">Expression that defines the values to enumerate.</param>
		public EnumFolderDefinition(string name, string tableName, string display, string value) {
			// Unlike FolderDefinition, this type has no level, and the display and value
			// expressions are always kept as passed.
			this.name = name;
			this.tableName = tableName;
			this.display = display;
			this.value = value;
		}
	}
}
