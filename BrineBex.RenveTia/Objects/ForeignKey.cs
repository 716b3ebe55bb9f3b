namespace BrineBex.RenveTia.Objects {
	/// <summary>
	/// The table and column a foreign key column refers to.
	/// </summary>
	public class ForeignKey {
		private string table;
		private string column;

		public string Table {
			get { return table; }
			set { table = value; }
		}

		public string Column {
			get { return column; }
			set { column = value; }
		}

		public ForeignKey(string table, string column) {
			this.table = table;
			this.column = column;
		}

		public override string ToString() {
			return table + "." + column;
		}
	}
}
