using System.Collections.Generic;

namespace BrineBex.RenveTia.Objects {
	/// <summary>
	/// An object definition that is used to create sub folder in another object definition.
	/// </summary>
	public class SubFolderObj {
		/// <summary>
		/// Name of the sub folder in canonical format.
		/// </summary>
		private string name;

		/// <summary>
		/// List of sub folders of this object.
		/// </summary>
		private System.Collections.ArrayList folders = new System.Collections.ArrayList();

		// Gets or sets the name of this object.
		public string Name {
			get { return name; }
			set { name = value; }
		}

		/// <summary>
		/// Initial constructor used to create an new object.
		/// </summary>
		/// <param name="name">Name of the object.</param>
		public SubFolderObj(string name) {
			this.name = name;
		}

		/// <summary>
		/// Adds a sub folder to this object.
		/// </summary>
		/// <param name="item">Folder to add.</param>
		public void AddFolder(FolderObj item) {
			// Folders keep the order in which they are added. The list holds FolderObj items, not
			// SubFolderDefinition.
			folders.Add(item);
		}
	}
}
