/*
 * Reads and writes the model file's root attributes and its Forms element: the model name and
 * folder, the compiled assembly's file name and a list of form definitions. Init parses each Form
 * by its Type: File entries point at a source file, Source entries first have their inline code
 * written out to a .cs file, and Compiled entries keep only name and folder. Edits change the
 * in-memory list; SaveFile rebuilds the Forms element from it, saves and re-runs Init, and
 * CancelChanges re-runs Init to drop edits.
 */
using System;
using System.Collections.Generic;
using BrineBex.RenveTia.Objects;
using System.Xml;
using System.IO;

namespace BrineBex.ModelEngine.FormTools
{
    class FormToolsXml
    {
        private String xmlFilePath;
        private String modelname;
        /// <summary>
        /// Absolute model folder, resolved by Init from the root's Path attribute.
        /// </summary>
        private String modelpath;
        /// <summary>
        /// File name of the compiled forms DLL from the Forms element's Assembly attribute; null
        /// when that attribute is absent.
        /// </summary>
        private String assemblyname;

        public String ModelPath
        {
            // Appends a backslash to the stored value on read so callers can concatenate file
            // names; for example C:\Models\Sales becomes C:\Models\Sales\. Init sets it afresh on
            // every reload.
            get
            {
                if (!modelpath.EndsWith("\\"))
                    modelpath += "\\";
                return modelpath;
            }
        }

        public String ModelName
        {
            get
            {
                return modelname;
            }
        }

        private List<FormDefinition> formDefinitions = new List<FormDefinition>();
        /// <summary>
        /// Get returns a new array each call; set copies the given items into a new list.
        /// </summary>
        public FormDefinition[] FormDefinitions
        {
            get { return this.formDefinitions.ToArray(); }
            set
            {
                this.formDefinitions = new List<FormDefinition>();
                this.formDefinitions.AddRange(value);
            }
        }

        public String XmlFilePath
        {
            get { return xmlFilePath; }
            set { this.xmlFilePath = value; }
        }

        public String AssemblyName
        {
            get { return assemblyname; }
            set { this.assemblyname = value; }
        }

        /// <summary>
        /// Only the reader's BaseURI is kept, as a URI string; Init then loads the file, so load
        /// errors surface from the constructor.
        /// </summary>
        public FormToolsXml(String path)
        {
            XmlTextReader r = new XmlTextReader(path);
            xmlFilePath = r.BaseURI;
            r.Close();
            Init();
        }

        /// <summary>
        /// Looks up value.Name among existing definitions' Folder values, ignoring case; on a match
        /// that definition is replaced in place, otherwise value is appended.
        /// </summary>
        public void AddFormDefinition(FormDefinition value)
        {
            if (FormDefinitionExists(value.Name))
                ReplaceFormDefinitionByFolderName(value, value.Name);
            else
                this.formDefinitions.Add(value);
        }

        /// <summary>
        /// Puts value at the position of the first definition whose Folder matches name, ignoring
        /// case. For example, with [A, B, C] and B matching at 1, Insert gives [A, value, B, C] and
        /// RemoveAt(2) leaves [A, value, C]. With no match FindIndex gives -1 and Insert throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public void ReplaceFormDefinitionByFolderName(FormDefinition value, String name)
        {
            int ind = this.formDefinitions.FindIndex(
                delegate(FormDefinition fdef)
                {
                    return fdef.Folder.ToUpper().Equals(name.ToUpper());                    
                });
            this.formDefinitions.Insert(ind, value);
            this.formDefinitions.RemoveAt(ind + 1);
        }

        /// <summary>
        /// Compares formname against each definition's Folder, ignoring case.
        /// </summary>
        public bool FormDefinitionExists(String formname)
        {
            int ind = this.formDefinitions.FindIndex(
                delegate(FormDefinition fdef)
                {
                    return fdef.Folder.ToUpper().Equals(formname.ToUpper());
                });

            if (ind == -1)
                return false;
            return true;
        }

        /// <summary>
        /// Name and Path on the root are required, since a missing one makes .Value throw.
        /// assemblyname is set only inside a Forms element, so a file without one keeps the
        /// previous value.
        /// </summary>
        private void Init()
        {
            XmlDocument xmldoc = new XmlDocument();
            xmldoc.XmlResolver = null;
            xmldoc.Load(XmlFilePath);
            XmlNode root = xmldoc.DocumentElement;

            modelname = root.Attributes["Name"].Value;
            modelpath = root.Attributes["Path"].Value;
            // A relative Path is the model's folder as seen from the model file.
            modelpath = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(new Uri(XmlFilePath).LocalPath), modelpath));

            formDefinitions.Clear();
            // Definitions from every Forms element are appended, and the Assembly attribute of the
            // last one read wins.
            foreach (XmlNode node in root.ChildNodes)
                if (node.Name.ToUpper() == "FORMS")
                {
                    assemblyname = node.Attributes["Assembly"] == null ? null :
                                                        node.Attributes["Assembly"].Value;
                    foreach (XmlNode node1 in node.ChildNodes)
                        if (node1.Name.ToUpper() == "FORM")
                        {
                            if (node1.Attributes["Type"] == null)
                                throw new Exception("Type tag is required for Form controls.");
                            // Type is matched ignoring case; a Form with any other Type is skipped
                            // without error.
                            switch (node1.Attributes["Type"].Value.ToUpper())
                            {
                                case "FILE":
                                    formDefinitions.Add(DoFileRead(node1));
                                    break;
                                case "SOURCE":
                                    formDefinitions.Add(DoSourceRead(node1));
                                    break;
                                case "COMPILED":
                                    formDefinitions.Add(DoCompiledRead(node1));
                                    break;
                            }
                        }
                }
        }

        /// <summary>
        /// File-type forms: Name, Folder and File are required. CompileParameter and Resource
        /// children must have text, their order is kept, and other children are ignored.
        /// </summary>
        private FormDefinition DoFileRead(XmlNode node1)
        {
            List<String> compileParam = new List<String>();
            List<String> resources = new List<String>();

            foreach (XmlNode node2 in node1.ChildNodes)
                if (node2.Name.ToUpper() == "COMPILEPARAMETER")
                {
                    if (node2.InnerText == null || node2.InnerText == "")
                        throw new Exception("Compile Parameter cannot be null.");
                    compileParam.Add(node2.InnerText);
                }
                else if (node2.Name.ToUpper() == "RESOURCE")
                {
                    if (node2.InnerText == null || node2.InnerText == "")
                        throw new Exception("Resource Parameter cannot be null.");
                    resources.Add(node2.InnerText);
                }

            return new FormDefinition(node1.Attributes["Name"].Value,
                                                  node1.Attributes["Folder"].Value,
                                                  node1.Attributes["File"].Value,
                                                  compileParam.ToArray(),
                                                  resources.ToArray()
                                                  );
        }

        /// <summary>
        /// Source-type forms: String children are written one per line, in order, to a .cs file
        /// that the definition then points at like a File form. The path is SystemFolderPath joined
        /// directly to "&lt;Name&gt;_Form.cs" with no separator added; for Name Orders it ends in
        /// Orders_Form.cs.
        /// </summary>
        private FormDefinition DoSourceRead(XmlNode node1)
        {
            TextWriter tw = null;
            String format = BrineBex.RenveTia.Objects.GlobalSystemSettings.SystemFolderPath;
            String name = node1.Attributes["Name"].Value;
            String folder = node1.Attributes["Folder"].Value;
            // Name and Folder are read first, so a missing one throws before the file is created.
            // The writer overwrites any existing file of that name.
            tw = new StreamWriter(format + name + "_Form.cs", false);
            List<String> compileParam = new List<String>();
            List<String> resources = new List<String>();

            foreach (XmlNode node2 in node1.ChildNodes)
            {
                if (node2.Name.ToUpper() == "COMPILEPARAMETER")
                {
                    if (node2.InnerText == null || node2.InnerText == "")
                        throw new Exception("Compile Parameter cannot be null.");
                    compileParam.Add(node2.InnerText);
                }
                else if (node2.Name.ToUpper() == "RESOURCE")
                {
                    if (node2.InnerText == null || node2.InnerText == "")
                        throw new Exception("Resource Parameter cannot be null.");
                    resources.Add(node2.InnerText);
                }
                else if (node2.Name.ToUpper() == "STRING")
                {
                    // An empty String element still yields an empty line.
                    tw.WriteLine(node2.InnerText == null ? "" : node2.InnerText);
                }

            }
            tw.Close();

            return new FormDefinition(name, folder, format + name + "_Form.cs",
                                                              compileParam.ToArray(),
                                                              resources.ToArray());
        }

        /// <summary>
        /// Compiled-type forms carry only Name and Folder and no source path, so CompileFormFile
        /// skips them.
        /// </summary>
        private FormDefinition DoCompiledRead(XmlNode node1)
        {
            return new FormDefinition(node1.Attributes["Name"].Value,
                                      node1.Attributes["Folder"].Value);
        }

        /// <summary>
        /// Rebuilds the first Forms element from the current list and AssemblyName and writes the
        /// file; the rest of the file is reloaded from disk and kept.
        /// </summary>
        public void SaveFile()
        {
            XmlDocument xmldoc = new XmlDocument();
            xmldoc.XmlResolver = null;
            xmldoc.Load(XmlFilePath);
            XmlNode root = xmldoc.DocumentElement;

            foreach (XmlNode node in root.ChildNodes)
                if (node.Name.ToUpper() == "FORMS")
                {
                    XmlNode forms = xmldoc.CreateNode(XmlNodeType.Element, "Forms", "");

                    // Omitted when null, so a model that was never compiled stays without it and
                    // LoadExistingAssembly compiles on its next call.
                    if (assemblyname != null)
                    {
                        XmlAttribute form = xmldoc.CreateAttribute("Assembly");
                        form.Value = this.assemblyname;
                        forms.Attributes.Append(form);
                    }

                    foreach (FormDefinition form in this.FormDefinitions)
                    {
                        XmlNode node2 = xmldoc.CreateNode(XmlNodeType.Element, "Form", "");
                        XmlAttribute name = xmldoc.CreateAttribute("Name");
                        XmlAttribute folder = xmldoc.CreateAttribute("Folder");
                        XmlAttribute type = xmldoc.CreateAttribute("Type");
                        XmlAttribute file = xmldoc.CreateAttribute("File");

                        name.Value = form.Name;
                        folder.Value = form.Folder;

                        node2.Attributes.Append(name);
                        node2.Attributes.Append(folder);

                        // Definitions without FilePath are written as Compiled and all others as
                        // File, including those read as Source, so after a save the String content
                        // lives only in the generated .cs file the entry points at.
                        if (form.FilePath == null || form.FilePath == "")
                        {
                            type.Value = "Compiled";
                            node2.Attributes.Append(type);
                        }
                        else
                        {
                            type.Value = "File";
                            file.Value = form.FilePath;
                            node2.Attributes.Append(type);
                            node2.Attributes.Append(file);
                            foreach (String s in form.CompileParameters)
                            {
                                XmlNode c = xmldoc.CreateNode(XmlNodeType.Element, "CompileParameter", "");
                                c.InnerText = s;
                                node2.AppendChild(c);
                            }
                            foreach (String s in form.Resources)
                            {
                                XmlNode r = xmldoc.CreateNode(XmlNodeType.Element, "Resource", "");
                                r.InnerText = s;
                                node2.AppendChild(r);
                            }
                        }

                        forms.AppendChild(node2);
                    }

                    root.ReplaceChild(forms, node);

                    // XmlFilePath is a URI string; LocalPath gives the file system path.
                    xmldoc.Save(new Uri(this.XmlFilePath).LocalPath);

                    // Reloading makes the list and fields match what was just written.
                    Init();

                    return;
                }

            // Nothing is written when the root lacks a Forms child.
            throw new Exception("File must contain a <forms> node.");
        }

        /// <summary>
        /// Discards in-memory edits, including an AssemblyName set by a compile, by re-reading the
        /// file.
        /// </summary>
        public void CancelChanges()
        {
            Init();
        }
    }
}
