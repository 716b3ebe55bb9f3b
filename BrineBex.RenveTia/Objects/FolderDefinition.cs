using System;
using System.Linq;

namespace BrineBex.RenveTia.Objects {
	/// <summary>
	/// An object that contains the information of how to build the folder that will be create with the DataModel Model.dll.
	/// </summary>
	public class FolderDefinition : GenericFolderDefinition{
		/// <summary>
		/// Name of this object.
		/// </summary>
		private string name;

		/// <summary>
		/// SQL Table name of this object.
		/// </summary>
		private string tableName;

		/// <summary>
		/// The subfolders that will be nested under this object.
		/// </summary>
		private System.Collections.ArrayList subFolders = new System.Collections.ArrayList(); 

		/// <summary>
		/// The expression used to define the content that will display in a parent folder for this object.
		/// </summary>
		private string displayExp;

		/// <summary>
		/// The expression used to define the value used in a parent folder for this object.
		/// </summary>
		private string valueExp;

		/// <summary>
		/// The level in which this object resides.
		/// </summary>
		private FolderLevel level;

		/// <summary>
		/// The order by clause to use in the query.
		/// </summary>
		private string orderBy = null;

		/// <summary>
		/// Gets or sets the order by clause for the query.
		/// </summary>
		public string OrderBy {
			get { return orderBy; }
			set { orderBy = value; }
		}

		/// <summary>
		/// Gets a SubFolderDefinition[] of all the sub folders for this object.
		/// </summary>
		public SubFolderDefinition[] SubFolders {
			// Each read builds a new array, so changing that array does not change this folder.
			// Use AddSubFolder or set the whole array instead.
			get { return (SubFolderDefinition[]) subFolders.ToArray(typeof(SubFolderDefinition)); }
			set {
				// The old list is dropped before any check, so a null element part way through
				// leaves only the items before it. A null array throws from the foreach.
				subFolders = new System.Collections.ArrayList();
				foreach(SubFolderDefinition fic in value) {
					if(fic == null)
						throw new NullReferenceException("Sub folder cannot be null");
					subFolders.Add(fic);
				}
			}
		}

		/// <summary>
		/// Gets or sets the Name of this object. 
		/// </summary>
		public string Name {
			get { return name; }
			set { this.name = value; }
		}

		/// <summary>
		/// Gets or sets the Table name in the sql database that corresponds to this object.
		/// </summary>
		public string TableName {
			get { return tableName; }
			set { tableName = value; }
		}

		/// <summary>
		/// Gets or sets the folow level of this object.
		/// </summary>
		public FolderLevel Level {
			get { return level; }
			set { level = value; }
		}

		/// <summary>
		/// Gets or sets the expression that will be used as the content of a parent folder for this object.
		/// </summary>
		public string DisplayExp {
			get { return displayExp; }
			set { displayExp = value; }
		}
		
		/// <summary>
		/// Gets or sets the expression that will be used as the value of a parent folder for this object.
		/// </summary>
		public string ValueExp {
			get { return valueExp; }
			set { valueExp = value; }
		}

		/// <summary>
		/// Smallest constructor that will initiate an object with just a name and a table name. If this is the constructor that is used
		/// the object will be a 4th level folder.
		/// </summary>
		/// <param name="name">Name of the object.</param>
		/// <param name="tableName">Table in the sql database that corresponds to this object.</param>
		public FolderDefinition(string name, string tableName) {
			// The display and value expressions stay null with this constructor.
			this.name = name;
			this.tableName = tableName;
			this.level = FolderLevel.Four;
		}
		
		/// <summary>
		/// Constructor that will initiate an object with a name, a table name and a level. The display and value
		/// expressions are only kept when the level is not the 4th level.
		/// </summary>
		/// <param name="name">Name of the object.</param>
		/// <param name="tableName">Table in the sql database that corresponds to this object.</param>
		/// <param name="level">Folder level of the object.</param>
		/// <param name="display">Display expression used in a parent folder.</param>
		/// <param name="value">Value expression used in a parent folder.</param>
		public FolderDefinition(string name, string tableName, FolderLevel level, string display, string value) {
			this.name = name;
			this.tableName = tableName;
			this.level = level;
			// For level Four the display and value arguments are dropped, so both expressions stay
			// null.
			if(!level.Equals(FolderLevel.Four)) {
				displayExp = display;
				valueExp = value;
			}
		}

		/// <summary>
		/// Add a sub folder to this object.
		/// </summary>
		/// <param name="value">Sub folder to add.</param>
		public void AddSubFolder(SubFolderDefinition value) {
			if(value == null)
				throw new Exception("Cannot add null as a subfolder");
			subFolders.Add(value);
		}

		/// <summary>
		/// Gets a sub folder by its name.
		/// </summary>
		/// <param name="name">Name of the object to retrieve.</param>
		/// <returns>Returns the object or null if it can not find it.</returns>
		public SubFolderDefinition GetSubfolderByName(string name) {
			// Names compare case-insensitively through ToUpper, and the first match wins. A null
			// name throws here.
			foreach(SubFolderDefinition sfd in SubFolders) {
				if(sfd.Name.ToUpper().Equals(name.ToUpper())) return sfd;
			}
			return null;
		}

		/// <summary>
		/// Replaces a sub folder with another one.
		/// </summary>
		/// <param name="name">Name of the object to replace.</param>
		/// <param name="value">Object to replace the other one with.</param>
		public void ReplaceSubFolderByName(string name, SubFolderDefinition value) {
			for(int i=0;i<SubFolders.Length; ++i) {
				// Inserting at i and then removing i+1 keeps the replacement in the old position.
				// Every sub folder with a matching name is replaced, and no match leaves the list
				// unchanged.
				if(SubFolders[i].Name.ToUpper().Equals(name.ToUpper())) {
					subFolders.Insert(i, value);
					subFolders.RemoveAt(i+1);
				}
			}
		}

		/// <summary>
		/// Remove a sub folder from the sub folders of this object.
		/// </summary>
		/// <param name="name">Name of the object ot remove</param>
		public void RemoveSubFolderByName(string name) {
			for(int i=SubFolders.Length-1;i>=0; --i) {
				// Matching is case-insensitive, the same as in GetSubfolderByName.
				if(SubFolders[i].Name.ToUpper().Equals(name.ToUpper())) {
					subFolders.RemoveAt(i);
				}
			}
		}
	}
}
