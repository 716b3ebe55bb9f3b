using System;
using System.Linq;

namespace BrineBex.RenveTia.Objects {
	/// <summary>
	/// Definition used to create providers for use in the DataModel Data.dll.
	/// </summary>
	public class Provider {
		/// <summary>
		/// Name of this provider.
		/// </summary>
		private string name = null;

		/// <summary>
		/// Name of the database server.
		/// </summary>
		private string server = null;

		/// <summary>
		/// Name of the database.
		/// </summary>
		private string database = null;

		/// <summary>
		/// User Id used to connect to the database.
		/// </summary>
		private string uid = null;

		/// <summary>
		/// Password to connect to the database.
		/// </summary>
		private string pwd = null;

		/// <summary>
		/// True if this is the default provider.
		/// </summary>
		private bool isDefault = false;

		/// <summary>
		/// Gets or sets the name of this provider.
		/// </summary>
		public string Name {
			get { return name; }
			set { name = value; }
		}

		/// <summary>
		/// Gets or sets the name of the server.
		/// </summary>
		public string Server {
			get { return server; }
			set { server = value; }
		}

		/// <summary>
		/// Gets or sets the name of the database.
		/// </summary>
		public string Database {
			get { return database; }
			set { database = value; }
		}

		/// <summary>
		/// Gets or sets the user Id used to connect to the database.
		/// </summary>
		public string UserId {
			get { return uid; }
			set { uid = value; }
		}
		
		/// <summary>
		/// Gets or sets the password used to connect to the database.
		/// </summary>
		public string Password {
			get { return pwd; }
			set { pwd = value; }
		}
		
		/// <summary>
		/// Gets or sets if this is the default provider.
		/// </summary>
		public bool IsDefault {
			get { return isDefault; }
			set { isDefault = value; }
		}

		/// <summary>
		/// Initial constructor of the Provider class.
		/// </summary>
		public Provider() {
		}

		/// <summary>
		/// Constructor using all the providers information.
		/// </summary>
		/// <param name="name">Provider Name.</param>
		/// <param name="server">Database server name.</param>
		/// <param name="database">Database name,</param>
		/// <param name="uid">User id to connect to the database.</param>
		/// <param name="pwd">Password to connect to the database.</param>
		/// <param name="isdefault">True if this is the default provider.</param>
		public Provider(string name, string server, string database, string uid, string pwd, bool isdefault) {
			this.name = name;
			this.server = server;
			this.database = database;
			this.uid = uid;
			this.pwd = pwd;
			this.isDefault = isdefault;
		}
			
		/// <summary>
		/// Constructor using all the providers information.
		/// </summary>
		/// <param name="name">Provider Name.</param>
		/// <param name="server">Database server name.</param>
		/// <param name="database">Database name,</param>
		/// <param name="isdefault">True if this is the default provider.</param>
		public Provider(string name, string server, string database, bool isdefault) {
			this.name = name;
			this.server = server;
			this.database = database;
			this.isDefault = isdefault;
		}

		/// <summary>
		/// Creates a provider from the provider string.
		/// </summary>
		/// <param name="provider">Provider string of "key:value" pairs separated by ';'.</param>
		public Provider(string provider) {
			// A null string throws here. Each entry is trimmed, so "; " separators work. Keys and
			// values are not trimmed around the colon, so "Name : A" gives the key "NAME ", which
			// matches nothing.
			foreach (string item in provider.Split(';')) {
				string nitem = item.Trim();
				string[] keyvalue = nitem.Split(':');
				// An entry without a colon, or one whose value itself holds a colon, splits into
				// other than two parts and is ignored.
				if (keyvalue.Length == 2) {
					// Keys are case-insensitive and unknown keys are ignored. A repeated key keeps
					// its last value.
					switch (keyvalue[0].ToUpper()) {
						case "NAME":
							this.name = keyvalue[1];
							break;
						case "SERVER":
							this.server = keyvalue[1];
							break;
						case "DATABASE":
							this.database = keyvalue[1];
							break;
						case "USERID":
						case "USER ID":
						case "UID":
							this.uid = keyvalue[1];
							break;
						case "PASSWORD":
						case "PASS":
						case "PWD":
							this.pwd = keyvalue[1];
							break;
						case "DEFAULT":
						case "ISDEFAULT":
							// Only "true", in any case, sets the flag. Any other value sets it to
							// false.
							this.isDefault = keyvalue[1].ToLower() == "true" ? true : false;
							break;
						default:
							break;
					}
				}
			}
		}
		
		/// <summary>
		/// Creates the string used by the DataModel Reader.dll tool to find which database server to use.
		/// </summary>
		/// <returns>The providers formatted to a string value for the DataModell Reader.dll.</returns>
		public override string ToString() {
			// Null fields print as empty text. For example, a provider with only the name A set
			// gives "Name:A; Server:; Database:; UserId:; Password:; IsDefault:False". The string
			// constructor reads that back with empty strings, not null, for the other fields.
			return "Name:" + name + "; Server:" + server + "; Database:" + database 
				+ "; UserId:" + uid + "; Password:" + pwd + "; IsDefault:" + isDefault;
		}
	}
}
