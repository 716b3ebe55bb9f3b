/*
 * Keeps an editable, in-memory copy of the Folder and Enum entries found under a model file's
 * Structure element and writes them back. The constructor turns the given path into a URI string
 * and calls Init, which parses the file and refills both lists. Lookups and removals scan array
 * copies of those lists, while add and insert edit the lists directly. SaveFile reloads the file,
 * swaps its first Structure element for one rebuilt from the lists, saves and runs Init again.
 * CancelChanges just runs Init, so after either call the lists match the file on disk.
 */
using System;
using System.Collections.Generic;
using BrineBex.RenveTia.Objects;
using System.Xml;

namespace BrineBex.ModelEngine.FolderTools
{
    class FolderToolsXml
    {
        /// <summary>
        /// Holds the model file as a URI string (the reader's BaseURI), not a plain path; SaveFile
        /// turns it back into a local path before writing.
        /// </summary>
        private String xmlFilePath = null;

        public String XmlFilePath
        {
            get { return xmlFilePath; }
            set { this.xmlFilePath = value; }
        }

        /// <summary>
        /// Working copy of the Folder entries in file order; Init clears and refills it, and all
        /// edits stay here until SaveFile writes them.
        /// </summary>
        private List<FolderDefinition> folders = new List<FolderDefinition>();
        /// <summary>
        /// Each get returns a new array, so changing the array leaves the list alone, though the
        /// definitions inside are the same objects. Set replaces the list with a copy of the given
        /// items.
        /// </summary>
        public FolderDefinition[] Folders
        {
            get { return this.folders.ToArray(); }
            set { 
                this.folders = new List<FolderDefinition>();
                this.folders.AddRange(value); 
            }
        }

        /// <summary>
        /// Working copy of the Enum entries, kept the same way as the folder list.
        /// </summary>
        private List<EnumFolderDefinition> enums = new List<EnumFolderDefinition>();

        public EnumFolderDefinition[] EnumFolders
        {
            get { return this.enums.ToArray(); }
            set
            {
                this.enums = new List<EnumFolderDefinition>();
                this.enums.AddRange(value);
            }
        }

        /// <summary>
        /// The XmlTextReader is used only to turn path into its BaseURI and is closed at once; Init
        /// then loads the file through XmlDocument, so a file that cannot be parsed makes the
        /// constructor throw.
        /// </summary>
        public FolderToolsXml(String path)
        {
            XmlTextReader r = new XmlTextReader(path);
            xmlFilePath = r.BaseURI;
            r.Close();
            Init();
        }

        /// <summary>
        /// Matches by exact, case-sensitive equality on Name, scanning in list order; the table
        /// lookups below do the same on TableName.
        /// </summary>
        public bool FolderExistsByName(String name)
        {
            foreach (FolderDefinition f in Folders)
                if (f.Name.Equals(name))
                    return true;
            return false;
        }

        public bool FolderExistsByTable(String tablename)
        {
            foreach (FolderDefinition f in Folders)
                if (f.TableName.Equals(tablename))
                    return true;
            return false;
        }

        /// <summary>
        /// Returns the first definition whose Name matches, or null when none does.
        /// </summary>
        public FolderDefinition GetFolderbyName(String name)
        {
            foreach (FolderDefinition f in Folders)
                if (f.Name.Equals(name))
                    return f;
            return null;
        }

        public FolderDefinition GetFolderByTable(String tablename)
        {
            foreach (FolderDefinition f in Folders)
                if (f.TableName.Equals(tablename))
                    return f;
            return null;
        }

        public void AddFolder(FolderDefinition value)
        {
            this.folders.Add(value);
        }

        /// <summary>
        /// index must lie between 0 and the list's count; List.Insert throws
        /// ArgumentOutOfRangeException otherwise.
        /// </summary>
        public void InsertFolder(int index, FolderDefinition value)
        {
            this.folders.Insert(index, value);
        }

        /// <summary>
        /// Loops over the array copy from Folders, so removing from the underlying list mid-loop
        /// does not break the enumeration, and every match is removed, not just the first.
        /// </summary>
        public void RemoveFolderByName(String name)
        {
            foreach (FolderDefinition f in Folders)
                if (f.Name.Equals(name))
                    this.folders.Remove(f);
        }

        /// <summary>
        /// Same copy-then-remove pattern keyed on TableName; a name with no match leaves the list
        /// unchanged.
        /// </summary>
        public void RemoveFolderByTableName(String tablename)
        {
            foreach (FolderDefinition f in Folders)
                if (f.TableName.Equals(tablename))
                    this.folders.Remove(f);
        }

        /// <summary>
        /// The enum lookups mirror the folder ones: exact, case-sensitive, first match in list
        /// order.
        /// </summary>
        public bool EnumFolderExistsByName(String name)
        {
            foreach (EnumFolderDefinition f in EnumFolders)
                if (f.Name.Equals(name))
                    return true;
            return false;
        }

        public bool EnumFolderExistsByTable(String tablename)
        {
            foreach (EnumFolderDefinition f in EnumFolders)
                if (f.TableName.Equals(tablename))
                    return true;
            return false;
        }

        public EnumFolderDefinition GetEnumFolderbyName(String name)
        {
            foreach (EnumFolderDefinition f in EnumFolders)
                if (f.Name.Equals(name))
                    return f;
            return null;
        }

        public EnumFolderDefinition GetEnumFolderByTable(String tablename)
        {
            foreach (EnumFolderDefinition f in EnumFolders)
                if (f.TableName.Equals(tablename))
                    return f;
            return null;
        }

        public void AddEnumFolder(EnumFolderDefinition value)
        {
            this.enums.Add(value);
        }

        public void InsertEnumFolder(int index, EnumFolderDefinition value)
        {
            this.enums.Insert(index, value);
        }

        /// <summary>
        /// Like RemoveFolderByName, it iterates the EnumFolders copy so that all matching entries
        /// can be removed from enums.
        /// </summary>
        public void RemoveEnumFolderByName(String name)
        {
            foreach (EnumFolderDefinition f in EnumFolders)
                if (f.Name.Equals(name))
                    this.enums.Remove(f);
        }

        public void RemoveEnumFolderByTableName(String tablename)
        {
            foreach (EnumFolderDefinition f in EnumFolders)
                if (f.TableName.Equals(tablename))
                    this.enums.Remove(f);
        }



        /// <summary>
        /// Rebuilds both lists from the file on disk, discarding whatever they held; SaveFile and
        /// CancelChanges rely on this to bring memory back in step with the file.
        /// </summary>
        private void Init()
        {
            if (XmlFilePath == null)
                throw new NullReferenceException("Error: Model file not selected.");

            XmlDocument xmldoc = new XmlDocument();
            // With no resolver, DTDs or external entities named in the file are not fetched while
            // loading.
            xmldoc.XmlResolver = null;
            xmldoc.Load(XmlFilePath);
            XmlNode root = xmldoc.DocumentElement;

            folders.Clear();
            enums.Clear();
            // Every Structure child of the root is read and its entries appended, so several
            // Structure elements merge into one list; element names are matched ignoring case,
            // attribute names are not.
            foreach (XmlNode node in root.ChildNodes)
                if (node.Name.ToUpper() == "STRUCTURE")
                {
                    foreach (XmlNode node1 in node.ChildNodes)
                        if (node1.Name.ToUpper() == "FOLDER")
                        {
                            // Name and Table are optional here and become null when absent.
                            String name = node1.Attributes["Name"] == null ? null :
                                                                  node1.Attributes["Name"].Value;
                            String table = node1.Attributes["Table"] == null ? null :
                                                                   node1.Attributes["Table"].Value;
                            // Level is required, since a missing attribute makes .Value throw.
                            // Values outside 1 to 4 keep the Level1 default; for example Level="7"
                            // is read as Level1.
                            FolderLevel lvl = FolderLevel.Level1;
                            switch (node1.Attributes["Level"].Value)
                            {
                                case "1":
                                    lvl = FolderLevel.Level1;
                                    break;
                                case "2":
                                    lvl = FolderLevel.Level2;
                                    break;
                                case "3":
                                    lvl = FolderLevel.Level3;
                                    break;
                                case "4":
                                    lvl = FolderLevel.Last;
                                    break;
                            }

                            // A level-4 (Last) folder keeps only name and table; its Display,
                            // Value, Orderby and SubFolder children are not read.
                            if (lvl == FolderLevel.Last)
                            {
                                folders.Add(new FolderDefinition(
                                    name,
                                    table));
                            }
                            else
                            {
                                FolderDefinition fd = new FolderDefinition(
                                    name,
                                    table,
                                    lvl,
                                    node1.Attributes["Display"] == null ?
                                        null :
                                        node1.Attributes["Display"].Value,
                                    node1.Attributes["Value"] == null ?
                                        null :
                                        node1.Attributes["Value"].Value
                                    );

                                // Orderby is optional; SaveFile writes it back when set.
                                fd.OrderBy = node1.Attributes["Orderby"] == null ? null : node1.Attributes["Orderby"].Value;
                                // Name, Column and ForeignColumn are required on each SubFolder;
                                // Condition may be absent and then stays null.
                                foreach (XmlNode node2 in node1.ChildNodes)
                                    if (node2.Name.ToUpper() == "SUBFOLDER")
                                    {
                                        fd.AddSubFolder(new SubFolderDefinition(node2.Attributes["Name"].Value,
                                                                                node2.Attributes["Column"].Value,
                                                                                node2.Attributes["ForeignColumn"].Value,
                                                                                node2.Attributes["Condition"] == null ?
                                                                                    null :
                                                                                    node2.Attributes["Condition"].Value)
                                        );
                                    }

                                folders.Add(fd);
                            }
                        }
                        else if (node1.Name.ToUpper() == "ENUM")
                        {
                            // Enum entries need all four attributes; a missing one makes .Value
                            // throw and stops the whole load.
                            enums.Add(new EnumFolderDefinition(
                                node1.Attributes["Name"].Value,
                                node1.Attributes["Table"].Value,
                                node1.Attributes["Display"].Value,
                                node1.Attributes["Value"].Value
                                ));
                        }
                }
        }

        /// <summary>
        /// Reloads the file rather than keeping Init's document, so everything outside the
        /// Structure element is written back as it currently is on disk.
        /// </summary>
        public void SaveFile()
        {
            XmlDocument xmldoc = new XmlDocument();
            xmldoc.XmlResolver = null;
            xmldoc.Load(XmlFilePath);
            XmlNode root = xmldoc.DocumentElement;

            foreach (XmlNode node in root.ChildNodes)
                if (node.Name.ToUpper() == "STRUCTURE")
                {
                    // A fresh Structure element is built from the lists and swapped in for the old
                    // one, so entries removed in memory disappear from the file; only the first
                    // Structure child is replaced.
                    XmlNode struc = xmldoc.CreateNode(XmlNodeType.Element, "Structure", "");
                    foreach (FolderDefinition f in Folders)
                    {
                        XmlNode node2 = xmldoc.CreateNode(XmlNodeType.Element, "Folder", "");
                        XmlAttribute name = xmldoc.CreateAttribute("Name");
                        XmlAttribute table = xmldoc.CreateAttribute("Table");
                        XmlAttribute display = xmldoc.CreateAttribute("Display");
                        XmlAttribute value = xmldoc.CreateAttribute("Value");
                        XmlAttribute lvl = xmldoc.CreateAttribute("Level");

                        name.Value = f.Name;
                        table.Value = f.TableName;
                        display.Value = f.DisplayExp;
                        value.Value = f.ValueExp;

                        // Last-level folders are written with only Name, Table and Level="4",
                        // matching what Init reads back for them.
                        if (f.Level.Equals(FolderLevel.Last))
                        {
                            lvl.Value = "4";
                            
                            node2.Attributes.Append(name);
                            node2.Attributes.Append(table);
                            node2.Attributes.Append(lvl);
                        }
                        else
                        {
                            // Levels 1 to 3 map back to "1" to "3", and Display and Value are
                            // written along with them.
                            switch (f.Level)
                            {
                                case FolderLevel.Level1:
                                    lvl.Value = "1";
                                    break;
                                case FolderLevel.Level2:
                                    lvl.Value = "2";
                                    break;
                                case FolderLevel.Level3:
                                    lvl.Value = "3";
                                    break;
                            }

                            node2.Attributes.Append(name);
                            node2.Attributes.Append(table);
                            node2.Attributes.Append(display);
                            node2.Attributes.Append(value);
                            node2.Attributes.Append(lvl);
                        }
                        // Written only when set, so a folder read without Orderby still has no
                        // such attribute after a save.
                        if (f.OrderBy != null) ((XmlElement)node2).SetAttribute("Orderby", f.OrderBy);

                        foreach (SubFolderDefinition sf in f.SubFolders)
                        {
                            XmlNode node3 = xmldoc.CreateNode(XmlNodeType.Element, "SubFolder", "");
                            XmlAttribute sub_name = xmldoc.CreateAttribute("Name");
                            XmlAttribute sub_column = xmldoc.CreateAttribute("Column");
                            XmlAttribute sub_foreigncolumn = xmldoc.CreateAttribute("ForeignColumn");

                            sub_name.Value = sf.Name;
                            sub_column.Value = sf.Column;
                            sub_foreigncolumn.Value = sf.ForeignColumn;

                            node3.Attributes.Append(sub_name);
                            node3.Attributes.Append(sub_column);
                            node3.Attributes.Append(sub_foreigncolumn);
                            // Condition is likewise optional and omitted when null.
                            if (sf.Condition != null) ((XmlElement)node3).SetAttribute("Condition", sf.Condition);
                            node2.AppendChild(node3);
                        }

                        struc.AppendChild(node2);
                    }

                    foreach (EnumFolderDefinition f in EnumFolders)
                    {
                        // Init requires all four attributes.
                        XmlNode node2 = xmldoc.CreateNode(XmlNodeType.Element, "Enum", "");
                        XmlAttribute name = xmldoc.CreateAttribute("Name");
                        XmlAttribute table = xmldoc.CreateAttribute("Table");

                        name.Value = f.Name;
                        table.Value = f.TableName;

                        node2.Attributes.Append(name);
                        node2.Attributes.Append(table);
                        ((XmlElement)node2).SetAttribute("Display", f.DisplayExp);
                        ((XmlElement)node2).SetAttribute("Value", f.ValueExp);

                        struc.AppendChild(node2);
                    }

                    // ReplaceChild puts the new Structure at the old one's position among the
                    // root's children.
                    root.ReplaceChild(struc, node);

                    // XmlFilePath is a URI string, so LocalPath turns it back into a file system
                    // path for Save.
                    xmldoc.Save(new Uri(this.XmlFilePath).LocalPath);

                    // Re-reading after the save makes the lists hold fresh objects parsed from
                    // what was just written.
                    Init();

                    return;
                }

            // Reached only when the root has no Structure child; nothing is written in that case.
            throw new Exception("File must contain a structure node.");
        }

        /// <summary>
        /// Discards unsaved edits to both lists by reloading them from the file.
        /// </summary>
        public void CancelChanges()
        {
            Init();
        }
    }
}
