namespace BrineBex.RenveTia.Objects {
	/// <summary>
	/// A text shown to the user with the value it stands for; combo boxes bind to both properties.
	/// </summary>
	public class DisplayValueObject {
		private string display;
		private string value;

		public string Display {
			get { return display; }
			set { display = value; }
		}

		public string Value {
			get { return value; }
			set { this.value = value; }
		}

		public DisplayValueObject(string display, string value) {
			this.display = display;
			this.value = value;
		}

		public override string ToString() {
			return display;
		}
	}
}
