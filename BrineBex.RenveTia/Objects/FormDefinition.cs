using System;
using System.Collections.Generic;

namespace BrineBex.RenveTia.Objects {
	/// <summary>
	/// Object that contains a definition of a Form in the DataModel Model.dll object.
	/// </summary>
	public class FormDefinition {
		/// <summary>
		/// Name of the form.
		/// </summary>
		private string name;

		/// <summary>
		/// SQL Folder that contains this form.
		/// </summary>
		private string folder;

		/// <summary>
		/// Path of the location of the form file used to build the .dll .
		/// </summary>
		private string filePath;

		/// <summary>
		/// List of parameters used when building the form class.
		/// </summary>
		private string[] compileParameters;

		/// <summary>
		/// List of resource files to compile with the form.
		/// </summary>
		private string[] resources;

		/// <summary>
		/// Gets or sets the name of this form.
		/// </summary>
		public string Name {
			get { return name; }
			set { name = value; }
		}

		/// <summary>
		/// Gets or sets the folder of this form.
		/// </summary>
		public string Folder {
			get { return folder; }
			set { folder = value; }
		}

		/// <summary>
		/// Gets or sets the file path of this form.
		/// </summary>
		public string FilePath {
			get { return filePath; }
			set { filePath = value; }
		}

		/// <summary>
		/// Gets or sets the compile parameters used for this form.
		/// </summary>
		public string[] CompileParameters {
			get { return compileParameters; }
			set { compileParameters = value; }
		}

		/// <summary>
		/// Gets or sets the resources that should be compiled with the form class.
		/// </summary>
		public string[] Resources {
			get { return resources; }
			set { resources = value; }
		}

		/// <summary>
		/// Smallest constructor used for objects of this type.
		/// </summary>
		/// <param name="name">Name of the form.</param>
		/// <param name="folder">Folder the form should be in.</param>
		public FormDefinition(string name, string folder) {
			// The three- and five-argument constructors both chain here, so every constructor
			// rejects a null name or folder. The setters do no such check, so Name and Folder can
			// still be set to null later.
			if(name == null)
				throw new NullReferenceException("Form name cannot be null");

			if(folder == null)
				throw new NullReferenceException("Folder name cannot be null");
			
			this.name = name;
			this.folder = folder;
		}

		/// <summary>
		/// Initial constructor used for objects of this type.
		/// </summary>
		/// <param name="name">Name of the form.</param>
		/// <param name="folder">Folder the form should be in.</param>
		/// <param name="filepath">Path to the form file.</param>
		public FormDefinition(string name, string folder, string filepath) : this(name, folder) {
			// The compile parameters and resources stay null with this constructor.
			filePath = filepath;
		}

		/// <summary>
		/// Initial constructor used for objects of this type.
		/// </summary>
		/// <param name="name">Name of the form.</param>
		/// <param name="folder">Folder the form should be in.</param>
		/// <param name="filepath">Path to the form file.</param>
		/// <param name="compileparameters">Parameters used when building the form class.</param>
		/// <param name="resources">List of resource files to be compiled with the forms class.</param>
		public FormDefinition(string name, string folder, string filepath, string[] compileparameters
			, string[] resources) : this(name, folder) {
			filePath = filepath;
			// The arrays are stored as given, so later changes the caller makes to them show
			// through this object.
			compileParameters = compileparameters;
			this.resources = resources;
		}
	}
}
