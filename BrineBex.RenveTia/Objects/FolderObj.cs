using System.Collections.Generic;

namespace BrineBex.RenveTia.Objects {
	/// <summary>
	/// One record shown in a folder: its display text, its key and the folder it belongs to, with
	/// the records of its sub folders grouped by sub folder name.
	/// </summary>
	public class FolderObj {
		private string display;
		private string key;
		private FolderDefinition definition;
		private List<SubFolderObj> subFolders = new List<SubFolderObj>();

		public string Display {
			get { return display; }
		}

		public string Key {
			get { return key; }
		}

		public FolderDefinition Definition {
			get { return definition; }
		}

		public FolderObj(string display, string key, FolderDefinition definition) {
			this.display = display;
			this.key = key;
			this.definition = definition;
		}

		/// <summary>
		/// Adds a record to the named sub folder, creating the sub folder on its first record.
		/// </summary>
		public void AddSubFolderItem(string folderName, FolderObj item) {
			SubFolderObj subFolder = subFolders.Find(s => s.Name == folderName);
			if (subFolder == null) {
				subFolder = new SubFolderObj(folderName);
				subFolders.Add(subFolder);
			}
			subFolder.AddFolder(item);
		}
	}
}
