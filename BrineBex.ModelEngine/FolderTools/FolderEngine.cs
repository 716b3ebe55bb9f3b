using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using BrineBex.RenveTia.Objects;
using BrineBex.RenveTia.ClassExtensions;

namespace BrineBex.ModelEngine.FolderTools
{
    /// <summary>
    /// Handles all FolderEngine Issues
    /// </summary>
    public class FolderEngine
    {
        /// <summary>
        /// Holds the in-memory model. All edits go into it and reach the file only through
        /// SaveModelFile.
        /// </summary>
        private FolderToolsXml xmlFtObj;
        private string xmlPath;

        #region Constructors
        /// <summary>
        /// Creates a new instance of the folder tools
        /// </summary>
        /// <param name="xmlPath"></param>
        public FolderEngine(string xmlPath)
        {
            SetXMLPath(xmlPath);
            // Every query method relies on the shared connection string set here.
            GlobalObjectsSQL.SetConnectionString();
        } 
        #endregion



        #region Definitions
        #region Set Functions
        /// <summary>
        /// Sets the path to the model file
        /// </summary>
        /// <param name="xmlPath"></param>
        public void SetXMLPath(string xmlPath)
        {
            this.xmlPath = xmlPath;
            // Pointing at a new path replaces the FolderToolsXml instance, so unsaved edits to the
            // previous one are dropped.
            xmlFtObj = new FolderToolsXml(this.xmlPath);
        }

        /// <summary>
        /// Sets the folder definitions for the model
        /// </summary>
        /// <param name="value"></param>
        public void SetFolderDefinitions(FolderDefinition[] value)
        {
            // Every entry is checked before assignment, so a null anywhere leaves the current
            // definitions unchanged. A null array throws at the foreach.
            foreach (FolderDefinition folder in value)
	        {
                if (folder == null)
                    throw new NullReferenceException("Folder definition cannot be null.");
            }

            xmlFtObj.Folders = value;
        } 

        /// <summary>
        /// Sets the enum folder definitions for the model
        /// </summary>
        /// <param name="value"></param>
        public void SetEnumFolderDefinition(EnumFolderDefinition[] value)
        {
            foreach (EnumFolderDefinition folder in value)
            {
                if (folder == null)
                    throw new NullReferenceException("Enum folder definition cannot be null.");
            }

            xmlFtObj.EnumFolders = value;
        } 
        #endregion

        #region Add Functions
        /// <summary>
        /// Adds a new folder definition
        /// </summary>
        /// <param name="value"></param>
        public void AddNewFolder(FolderDefinition value)
        {
            if (value == null)
                throw new NullReferenceException("Folder definition cannot be null.");

            xmlFtObj.AddFolder(value);
        }

        /// <summary>
        /// Adds a new enum folder definition
        /// </summary>
        /// <param name="value"></param>
        public void AddEnumFolder(EnumFolderDefinition value)
        {
            if (value == null)
                throw new NullReferenceException("Enum folder definition cannot be null.");

            xmlFtObj.AddEnumFolder(value);
        } 
        #endregion

        #region Remove and Replace Functions
        /// <summary>
        /// Removes a folder definition based on the folder first level name
        /// </summary>
        /// <param name="name"></param>
        public void RemoveFolderByName(string name)
        {
            xmlFtObj.RemoveFolderByName(name);
        }

        /// <summary>
        /// Removes a folder definition based on the folder table name
        /// </summary>
        /// <param name="tablename"></param>
        public void RemoveFolderByTableName(string tablename)
        {
            xmlFtObj.RemoveFolderByTableName(tablename);
        }

        /// <summary>
        /// Replaces an existing folder by name with a new definition
        /// </summary>
        /// <param name="value"></param>
        /// <param name="name"></param>
        public void ReplaceFolderByName(FolderDefinition value, string name)
        {
            // Nothing is removed or added when no existing folder has that name.
            if (xmlFtObj.FolderExistsByName(name))
            {
                xmlFtObj.RemoveFolderByName(name);
                xmlFtObj.AddFolder(value);
            }
        }

        /// <summary>
        /// Replaces an existing folder by table with a new definition
        /// </summary>
        /// <param name="value"></param>
        /// <param name="tablename"></param>
        public void ReplaceFolderByTableName(FolderDefinition value, string tablename)
        {
            if (xmlFtObj.FolderExistsByTable(tablename))
            {
                xmlFtObj.RemoveFolderByTableName(tablename);
                xmlFtObj.AddFolder(value);
            }
        }

        /// <summary>
        /// Removes an enum folder definition based on the folder first level name
        /// </summary>
        /// <param name="name"></param>
        public void RemoveEnumFolderByName(string name)
        {
            xmlFtObj.RemoveEnumFolderByName(name);
        }

        /// <summary>
        /// Removes an enum folder definition based on the folder table name
        /// </summary>
        /// <param name="tablename"></param>
        public void RemoveEnumFolderByTableName(string tablename)
        {
            xmlFtObj.RemoveEnumFolderByTableName(tablename);
        }

        /// <summary>
        /// Replaces an existing enum folder by name with a new definition
        /// </summary>
        /// <param name="value"></param>
        /// <param name="name"></param>
        public void ReplaceEnumFolderByName(EnumFolderDefinition value, string name)
        {
            if (xmlFtObj.EnumFolderExistsByName(name))
            {
                xmlFtObj.RemoveEnumFolderByName(name);
                xmlFtObj.AddEnumFolder(value);
            }
        }

        /// <summary>
        /// Replaces an existing enum folder by table with a new definition
        /// </summary>
        /// <param name="value"></param>
        /// <param name="tablename"></param>
        public void ReplaceEnumFolderByTableName(EnumFolderDefinition value, string tablename)
        {
            if (xmlFtObj.EnumFolderExistsByTable(tablename))
            {
                xmlFtObj.RemoveEnumFolderByTableName(tablename);
                xmlFtObj.AddEnumFolder(value);
            }
        }

        /// <summary>
        /// Removes a folder object by searching for the key throughout any folder / sub folder
        /// IE. Removing a file that no longer exists
        /// </summary>
        /// <param name="folder"></param>
        /// <param name="key"></param>
        public void RemoveFolderObject(string folder, string key)
        {
            // GetSubFolderObjects returns a flat list that alternates a folder name and that
            // folder's FolderObj[]. The string sets foldername for the array that follows it.
            // Children are deleted recursively before the row for key itself.
            object[] folders = GetSubFolderObjects(folder, key);
            string foldername = "";

            foreach (object o in folders)
            {
                if (o.GetType().Equals(typeof(string)))
                {
                    foldername = (string)o;
                }
                else if (o.GetType().Equals(typeof(FolderObj[])))
                {
                    // A FolderObj[] can be cast to object[] through array covariance.
                    object[] children = (object[])o;
                    foreach (FolderObj f in children)
                    {
                        RemoveFolderObject(foldername, f.Key);
                    }
                }
            }

            FolderDefinition definition = GetFolderDefinitionByName(folder);
            if (definition != null)
            {
                // The key column is element 0 of DecryptDisplayCode for the value expression, and
                // the key is quote-escaped. When no definition has this name, nothing is deleted.
                GlobalObjectsSQL.ExecuteNonQueryCommand("DELETE FROM " + definition.TableName + " WHERE " + DecryptDisplayCode(definition.ValueExp, definition.TableName)[0] + " = '" + EscapeSqlValue(key) + "'");
            }
            
        } 
        #endregion

        #region Saving File
        /// <summary>
        /// Saves the current model to the specified xml file
        /// </summary>
        public void SaveModelFile()
        {
            xmlFtObj.SaveFile();
        }

        /// <summary>
        /// Canels any changes made to the Model
        /// </summary>
        public void CancelChangesToFile()
        {
            xmlFtObj.CancelChanges();
        }

        /// <summary>
        /// Returns a reference to the xml file folder definitions
        /// </summary>
        /// <returns></returns>
        public FolderDefinition[] GetFolderDefinitions()
        {
            return xmlFtObj.Folders;
        }

        /// <summary>
        /// Returns a folder definition that has the specified top / first level name
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public FolderDefinition GetFolderDefinitionByName(string value)
        {
            if (xmlFtObj.FolderExistsByName(value))
                return xmlFtObj.GetFolderbyName(value);

            return null;
        }

        /// <summary>
        /// Returns a folder definition that has the specified table name
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public FolderDefinition GetFolderDefinitionByTable(string value)
        {
            if (xmlFtObj.FolderExistsByTable(value))
                return xmlFtObj.GetFolderByTable(value);

            return null;
        }

        /// <summary>
        /// Returns a enum folder definition that has the specified top / first level name
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public EnumFolderDefinition GetEnumDefinitionByName(string value)
        {
            if (xmlFtObj.EnumFolderExistsByName(value))
                return xmlFtObj.GetEnumFolderbyName(value);

            return null;
        }

        /// <summary>
        /// Returns a enum folder definition that has the specified table name
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public EnumFolderDefinition GetEnumDefinitionByTable(string value)
        {
            if (xmlFtObj.EnumFolderExistsByTable(value))
                return xmlFtObj.GetEnumFolderByTable(value);

            return null;
        }

        /// <summary>
        /// Returns a reference to the xml file enum folder definitions
        /// </summary>
        /// <returns></returns>
        public EnumFolderDefinition[] GetEnumFolderDefinitions()
        {
            return xmlFtObj.EnumFolders;
        }
        #endregion
        #endregion

        /// <summary>
        /// Returns all the Folder Names that are set
        /// </summary>
        /// <returns></returns>
        public string[] GetFolderNames()
        {
            FolderDefinition[] values = xmlFtObj.Folders;
            string[] names = new string[values.Length];

            for (int count = 0; count < values.Length; count++)
            {
                names[count] = values[count].Name;
            }

            return names;
        }

        #region Folder Methods
        /// <summary>
        /// Gets all first level folders
        /// </summary>
        /// <returns></returns>
        public object[] GetLevelOneFolders()
        {
            // The result alternates name and children, e.g. ["Files", FolderObj[3], "Clients",
            // FolderObj[0]]. A TOP folder with no records still gets an empty array.
            List<object> folders = new List<object>();
            foreach (FolderDefinition fd in xmlFtObj.Folders)
            {
                List<FolderObj> children = new List<FolderObj>();
                if (fd.Level.Equals(FolderLevel.TOP))
                {
                    object[] records = GetAllRecords(fd);
                    foreach (object rec in records)
                    {
                        object[] cols = (object[])rec;
                        // Each record is [desc, key] in the column order aliased by GetAllRecords.
                        FolderObj fObj = new FolderObj(cols[0].ToString(), cols[1].ToString(), fd);
                        fObj = AddSubFolderForObj(fObj);
                        children.Add(fObj);
                    }

                    folders.Add(fd.Name);
                    folders.Add(children.ToArray());                    
                }
            }

            return folders.ToArray();
        }

        /// <summary>
        /// Gets all second level folders
        /// </summary>
        /// <returns></returns>
        public object[] GetLevelTwoFolders()
        {
            List<object> folders = new List<object>();
            foreach (FolderDefinition fd in xmlFtObj.Folders)
            {
                List<FolderObj> children = new List<FolderObj>();
                if (fd.Level.Equals(FolderLevel.MIDDLE))
                {
                    object[] records = GetAllRecords(fd);
                    foreach (object rec in records)
                    {
                        object[] cols = (object[])rec;
                        FolderObj fObj = new FolderObj(cols[0].ToString(), cols[1].ToString(), fd);
                        fObj = AddSubFolderForObj(fObj);
                        children.Add(fObj);
                    }

                    folders.Add(fd.Name);
                    folders.Add(children.ToArray());
                }
            }

            return folders.ToArray();
        }
        #endregion

        #region Object Methods
        /// <summary>
        /// Adds the Sub Folder Objects to the given folder object if they exist
        /// IE. A file might only have notes and no tables
        /// </summary>
        /// <param name="fobj"></param>
        /// <returns></returns>
        private FolderObj AddSubFolderForObj(FolderObj fobj)
        {
            // Walks the sub folder tree depth-first and fills fobj in place. BOTTOM level
            // definitions are skipped, so recursion ends there or where a query returns no
            // records.
            foreach (SubFolderDefinition sub in fobj.Definition.SubFolders)
            {
                FolderDefinition def = xmlFtObj.GetFolderbyName(sub.Name);

                if (def.Level == FolderLevel.BOTTOM)
                    continue;

                object[] records = GetRecordsFor(fobj.Definition, sub, fobj.Key);

                foreach (object obj in records)
                {
                    object[] objs = (object[])obj;

                    FolderObj new_F = new FolderObj(objs[0].ToString(), objs[1].ToString(), def);
                    // The return value can be ignored because the method fills and returns the
                    // same instance it was given.
                    AddSubFolderForObj(new_F);
                    fobj.AddSubFolderItem(sub.Name, new_F);
                }
            }

            return fobj;
        }

        /// <summary>
        /// Returns a sub folder object with its children
        /// </summary>
        /// <param name="foldername"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        public object[] GetSubFolderObjects(string foldername, string key)
        {
            FolderDefinition def = GetFolderDefinitionByName(foldername);
            List<object> folders = new List<object>();

            // A foldername with no definition makes def null, and this line then throws a
            // NullReferenceException.
            foreach (SubFolderDefinition subFolder in def.SubFolders)
            {
                FolderDefinition newDef = GetFolderDefinitionByName(subFolder.Name);

                if (newDef.Level == FolderLevel.BOTTOM)
                    continue;

                // The condition is SQL text appended to a query on the parent table. When the
                // parent row with this key does not meet it, the whole sub folder is left out
                // rather than returned empty.
                if (subFolder.Condition != null)
                {
                    object[] isCond = GlobalObjectsSQL.ExecuteReaderQueryCommand("Select * From [" + def.TableName + "] Where " + DecryptDisplayCode(def.ValueExp, def.TableName)[0] + " = '"+ EscapeSqlValue(key) + "' AND " + subFolder.Condition);
                    if (isCond.Length == 0)
                        continue;
                }

                List<FolderObj> children = new List<FolderObj>();
                object[] records = GetRecordsFor(def, subFolder, key);

                foreach (object obj in records)
                {
                    object[] objs = (object[])obj;

                    FolderObj new_F = new FolderObj(objs[0].ToString(), objs[1].ToString(), newDef);
                    new_F = AddSubFolderForObj(new_F);
                    children.Add(new_F);
                }

                // Uses the same name/children pairing as GetLevelOneFolders, which
                // RemoveFolderObject depends on.
                folders.Add(newDef.Name);
                folders.Add(children.ToArray());
            }

            return folders.ToArray();
        }
        #endregion

        #region SQL Methods
        /// <summary>
        /// Escapes a value so it can be placed inside a quoted SQL string literal
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string EscapeSqlValue(string value)
        {
            if (value == null)
                return null;

            // A quote inside a '...' literal is written twice, so it's becomes it''s. Null is
            // returned as null, which the callers' string concatenation turns into an empty
            // literal ''.
            return value.Replace("'", "''");
        }

        /// <summary>
        /// Decodes the display and value code into proper SQL
        /// (Preferibly to be used when getting key / desc values from a SQL Query)
        /// </summary>
        public static object[] DecryptDisplayCode(string expression, string table)
        {
            if (expression == null || table == null)
                throw new NullReferenceException("Decoder: expression or table cannot be null");

            // Handles the EVAL(...) form. The prefix is checked case-insensitively, and the last
            // character is dropped as the closing bracket. Splitting on quotes alternates text
            // outside quotes (even entries, literals) with text inside quotes (odd entries, column
            // references). Example: EVAL('Code'-'Name') on table T splits into ["", "Code", "-",
            // "Name", ""]. That gives '' + (cast([T].[Code] as varchar)) + '-' + (cast([T].[Name]
            // as varchar)) + ''.
            if (expression.Length > 5 && expression.Substring(0, 5).ToUpper().Equals("EVAL("))
            {
                string exp = expression.Substring(5, expression.Length - 6);
                string[] volitiles = exp.Split('\'');

                string getString = "";
                string innerJoins = "";

                for (int entry = 0; entry < volitiles.Length; entry++)
                {
                    if (entry > 0 && entry < volitiles.Length)
                        getString += " + ";

                    switch (entry % 2)
                    {
                        case 0:
                            //Static Value
                            getString += "'" + volitiles[entry] + "'";
                            break;
                        case 1:
                            
                            if (volitiles[entry].Contains(".Prompt("))
                            {
                                //Inner Join
                                string thisTable = volitiles[entry].Substring(0, volitiles[entry].IndexOf(".Prompt("));
                                // Example: OwnerId.Prompt(Person.Id,Person.Name) at entry 1 gives
                                // thisTable "OwnerId", thisColumn "Person", thisKeyCol "Id" and
                                // joinKeyCol "Name". The part of the second argument before its
                                // dot is not used.
                                string volString = volitiles[entry].Substring(volitiles[entry].IndexOf(".Prompt(") + 8, volitiles[entry].Length - 1 - 8 - thisTable.Length); // 8 = .Prompt( length + 1 for the end )

                                string[] colNames = volString.Split(',');
                                string thisColumn = colNames[0].Split('.')[0];
                                string thisKeyCol = colNames[0].Split('.')[1];
                                string joinKeyCol = colNames[1].Split('.')[1];

                                // The entry index suffix gives each join its own alias, here
                                // [Person1], so the same table can be joined more than once in one
                                // expression.
                                getString += "(cast([" + thisColumn + entry + "].[" + joinKeyCol + "] as varchar))";
                                // This yields Inner join [Person] as [Person1] on
                                // ([T].[OwnerId]=[Person1].[Id]). Join clauses are concatenated
                                // with no separator.
                                innerJoins += "Inner join [" + thisColumn + "] as [" + thisColumn + entry + "] on ([" + table + "].[" + thisTable + "]=[" + thisColumn + entry + "].[" + thisKeyCol + "])";
                            }
                            else
                            {
                                getString += "(cast([" + table + "].[" + volitiles[entry] + "] as varchar))";
                            }
                            
                            break;
                    }
                }

                // The result is always [select expression, join clauses, ""]. Callers use only
                // elements 0 and 1.
                return new object[]{getString, innerJoins, ""};
            }
            else
            {
                // A plain expression is one column name, e.g. Id on Orders gives [Orders].[Id]
                // with no joins.
                return new object[] { "[" + table + "].[" + expression + "]",  "", "" };
            }
        }

        /// <summary>
        /// Gets all the records in a top level folder
        /// </summary>
        /// <param name="definition"></param>
        /// <returns></returns>
        public object[] GetAllRecords(FolderDefinition definition)
        {
            object[] dated = DecryptDisplayCode(definition.DisplayExp, definition.TableName);
            object[] valued = DecryptDisplayCode(definition.ValueExp, definition.TableName);

            // [desc] is column 0 and [key] column 1 of each record, which the FolderObj builders
            // index by position. Joins from both expressions come before ORDER BY, and rows are
            // sorted by the display expression.
            string command = "SELECT " + dated[0] + " as [desc], " + valued[0] + " as [key] FROM " + definition.TableName + " " + dated[1] + " " + valued[1] + " ORDER BY " + dated[0] + " asc";


            return GlobalObjectsSQL.ExecuteReaderQueryCommand(command);
        }

        /// <summary>
        /// Gets all the records in a sub level folder
        /// </summary>
        /// <param name="topDefinition"></param>
        /// <param name="subDefinition"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        public object[] GetRecordsFor(FolderDefinition topDefinition, SubFolderDefinition subDefinition, string key)
        {
            // The sub folder's own definition supplies the selected columns. The parent table is
            // inner joined, and the key filter sits inside the ON clause, so only rows linked to
            // that parent key come back. Example: Column "FileId", ForeignColumn "Id", key "42"
            // gives inner join Files on (Notes.FileId = Files.Id AND Files.Id = '42').
            FolderDefinition definition = xmlFtObj.GetFolderbyName(subDefinition.Name);
            object[] dated = DecryptDisplayCode(definition.DisplayExp, definition.TableName);
            object[] valued = DecryptDisplayCode(definition.ValueExp, definition.TableName);

            string command = "SELECT "
                + dated[0]
                + " as [desc], " 
                + valued[0]
                + " as [key] FROM " 
                + definition.TableName 
                + (dated[1].ToString() == "" ? "" : " " + dated[1]) 
                + (valued[1].ToString() == "" ? "" : " " + valued[1])
                + " inner join " 
                + topDefinition.TableName 
                + " on (" 
                + definition.TableName 
                + "." 
                + subDefinition.Column 
                + " = " 
                + topDefinition.TableName
                + "." 
                + subDefinition.ForeignColumn 
                + " AND " 
                + topDefinition.TableName 
                + "." 
                + subDefinition.ForeignColumn 
                + " = '" 
                + EscapeSqlValue(key) 
                + "') ORDER BY " 
                + (definition.OrderBy == null ? dated[0] + " asc" : definition.OrderBy);


            return GlobalObjectsSQL.ExecuteReaderQueryCommand(command);
        }
        #endregion
    }
}
