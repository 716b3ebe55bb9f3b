/*
 * Loads an XML model file into memory and writes edits back to it. The root must be a Model
 * element: its Database child supplies the database name and path plus Provider and Table/Column
 * entries, and its Options child supplies export, email, log and save settings. The constructor
 * and the XmlFilePath setter both run CancelChanges, which reads the structure through Init and
 * then the settings through ReadOptions, so each instance starts filled from disk. Callers change
 * values through the properties. SaveFile then rewrites the root's Name and Path and the Database
 * element, and SaveOptions rewrites the Options element. Each of them reloads the file and
 * replaces only its own element, so the other one stays as it is on disk.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using BrineBex.RenveTia.Objects;


namespace BrineBex.ModelEngine.DatabaseTools
{
    /// <summary>
    /// This class is used to access the model file. Can be used to get and set any part of the model file.
    /// Model file is in xml format.
    /// </summary>
    internal class DatabaseToolsXml
    {
        /// <summary>
        /// Model file location
        /// </summary> 
        string xmlFilePath = null;

        /// <summary>
        /// Model name
        /// </summary>
        string modelName = null;

        /// <summary>
        /// Model create path
        /// </summary>
        string modelPath = null;
        
        /// <summary>
        /// Database name
        /// </summary>
        string databaseName = null;

        /// <summary>
        /// Database save location
        /// </summary>
        string databasePath = null;

        /// <summary>
        /// List of tables
        /// </summary>
        List<TableDefinition> tableArray = new List<TableDefinition>();

        /// <summary>
        /// List of providers
        /// </summary>
        List<Provider> providerArray = new List<Provider>();


        /*****************MODEL FILE OPTIONS*************/
        bool option_recursive = false;
        /// <summary>
        /// These start values are the same ones ReadOptions resets to before reading, so a file
        /// with no Options element leaves every option at these values.
        /// </summary>
        bool option_logSql = false;
        /// <summary>
        /// Null means no Email element was read; SaveOptions then writes no Email element, and
        /// setting this to null removes that element on the next save.
        /// </summary>
        EmailServer option_emailserver = null;
        bool option_save_auto = false;
        bool option_save_request = false;
        /**********************************************/
        
        /// <summary>
        /// Returns true if sql should be logged.
        /// </summary>
        public bool Option_LogSql
        {
            get { return option_logSql; }
            set { option_logSql = value; }
        }
        /// <summary>
        /// Returns the email server informations.
        /// </summary>
        public EmailServer Option_EmailServer
        {
            get { return option_emailserver; }
            set { option_emailserver = value; }
        }
        /// <summary>
        /// Returns true if export is to be performed recursive.
        /// </summary>
        public bool Option_Recursive
        {
            get { return option_recursive; }
            set { option_recursive = value; }
        }
        /// <summary>
        /// Returns true of import default is to save Automatically .
        /// </summary>
        public bool Option_Save_Auto
        {
            get { return option_save_auto; }
            set { option_save_auto = value; }
        }
        /// <summary>
        /// Returns true if the Save Confirmation is needed on import.
        /// </summary>
        public bool Option_Save_Request
        {
            // ReadOptions sets this true when a Save element lacks Request, but false when there
            // is no Save element at all.
            get { return option_save_request; }
            set { option_save_request = value; }
        }

        /// <summary>
        /// Returns or sets the model name.
        /// </summary>
        public string ModelName
        {
            get { return modelName; }
            set { modelName = value; }
        }
        /// <summary>
        /// Returns or sets the Database name
        /// </summary>
        public string DatabaseName
        {
            get { return databaseName; }
            set { databaseName = value; }
        }
        /// <summary>
        /// Returns or sets the database save path
        /// </summary>
        public string DatabasePath
        {
            get { return databasePath; }
            set { databasePath = value; }
        }
        /// <summary>
        /// Return the tables count
        /// </summary>
        public int TableCount
        {
            // Counts the in-memory list, so it reflects tables assigned through Tables since the
            // last load.
            get { return tableArray.Count; }
        }
        /// <summary>
        /// Returns the tables list
        /// </summary>
        public TableDefinition[] Tables
        {
            get
            {
                // ToArray returns a new array on each call, so adding, removing or reordering
                // entries in it does not change the stored list; assign the array back through the
                // setter to apply such edits.
                return tableArray.ToArray();
            }
            set
            {
                // Replaces rather than appends: a fresh list drops all previous tables. A null
                // value makes AddRange throw ArgumentNullException after the old list has already
                // been swapped for the empty one.
                tableArray = new List<TableDefinition>();
                tableArray.AddRange(value);
            }
        }
        /// <summary>
        /// Returns or sets data providers list
        /// </summary>
        public Provider[] DataProviders
        {
            get
            {
                return providerArray.ToArray();
            }
            set
            {
                // Same rule as Tables: the previous providers are dropped, and a null value leaves
                // an empty list and throws.
                providerArray = new List<Provider>();
                providerArray.AddRange(value);
            }
        }
        /// <summary>
        /// Gets or sets model xml file path.
        /// </summary>
        public string XmlFilePath
        {
            get { return xmlFilePath; }
            set
            {
                // Assigning a path reloads everything from that file at once through CancelChanges
                // and discards unsaved in-memory edits; a missing or malformed file throws here,
                // while the field already holds the new path.
                xmlFilePath = value;
                CancelChanges();
            }
        }
        /// <summary>
        /// Returns or sets the model path
        /// </summary>
        public string ModelPath
        {
            get { return modelPath; }
            set { modelPath = value; }
        }

        
        /// <summary>
        /// Instantiate class
        /// </summary>
        /// <param name="path">Path of model file</param>
        public DatabaseToolsXml(string path)
        {
            // The file is read immediately, so it must exist and have a Model root; a null path
            // throws NullReferenceException from Init.
            xmlFilePath = path;
            CancelChanges();
        }

        /// <summary>
        /// Checks whether table exists
        /// </summary>
        /// <param name="name">Name of the table</param>
        /// <returns>Returns true if table exists</returns>
        public bool TableExists(string name)
        {
            // Uses case-sensitive Equals and stops at the first match; Tables hands the loop a
            // copy of the list.
            foreach (TableDefinition table in Tables)
                if (table.Name.Equals(name)) return true;
            return false;
        }
        /// <summary>
        /// Returns table object
        /// </summary>
        /// <param name="name">Name of the table</param>
        /// <returns>Returns the table definition that matches the name</returns>
        public TableDefinition GetTable(string name)
        {
            // When names are duplicated, the first table in list order is returned.
            foreach (TableDefinition table in Tables)
                if (table.Name.Equals(name)) return table;
            return null;
        }
        /// <summary>
        /// Gets table definition from index
        /// </summary>
        /// <param name="index">Index</param>
        /// <returns>Returns the table definition that matches the given index</returns>
        public TableDefinition GetTable(int index)
        {
            // Out-of-range indices, negatives included, give null instead of an exception.
            if (index >= tableArray.Count || index < 0) return null;
            return tableArray[index];
        }
        /// <summary>
        /// Gets all table names in an array
        /// </summary>
        /// <returns>Returns list of table names</returns>
        public string[] GetTableNames()
        {
            // Names come out in list order, which is the order of the Table elements in the file
            // unless Tables was reassigned.
            String[] result = new String[TableCount];
            for (int i = 0; i < TableCount; i++)
                result[i] = tableArray[i].Name;
            return result;
        }

        /// <summary>
        /// A relative path in the model file is taken from the model file's folder.
        /// </summary>
        private string FromModelFolder(string path)
        {
            // Path.Combine returns path unchanged when it is rooted, so absolute paths pass
            // through as they are; e.g. "data\db" next to C:\models\m.xml gives C:\models\data\db,
            // and GetFullPath collapses any ".." segments.
            return System.IO.Path.GetFullPath(System.IO.Path.Combine(System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(xmlFilePath)), path));
        }

        /// <summary>
        /// Initializes model variables which are read from the xml.
        /// </summary>
        private void Init()
        {
            if (XmlFilePath == null)
                throw new NullReferenceException("Error: Model file not selected.");

            XmlDocument doc = new XmlDocument();
            // With no resolver, loading does not fetch external DTDs or entities that the file
            // refers to.
            doc.XmlResolver = null;
            doc.Load(XmlFilePath);
            XmlNode modelNode = doc.DocumentElement;

            // The root name is compared ignoring case, so <model> also passes; element names
            // further down are matched the same way.
            if (modelNode.Name.ToUpper() != "MODEL")
                throw new Exception("Model file format incorrect.");

            // Name is optional and stays null when absent.
            modelName = modelNode.Attributes["Name"] == null ? null : modelNode.Attributes["Name"].Value;
            // A Path attribute is resolved against the model file's folder; without one, modelPath
            // stays null and gets no backslash.
            modelPath = modelNode.Attributes["Path"] == null ? null : FromModelFolder(modelNode.Attributes["Path"].Value);
            // Makes the path end in a backslash, e.g. Path="out" next to C:\models\m.xml gives
            // C:\models\out\.
            if (modelPath != null && !modelPath.EndsWith("\\"))
                modelPath += "\\";
            // Clearing first keeps repeated CancelChanges calls from duplicating entries.
            // databaseName and databasePath are not reset, so a file without a Database element
            // keeps their previous values.
            tableArray.Clear();
            providerArray.Clear();

            //Get Database and Table info from File
            foreach (XmlNode databaseNode in modelNode.ChildNodes)
            {
                // Every Database element is read. Providers and tables from all of them
                // accumulate, while the name and path come from the last one.
                if (databaseNode.Name.ToUpper() == "DATABASE")
                {
                    // Name and Path are required here: a missing one makes the indexer return
                    // null, and the .Value access throws NullReferenceException.
                    databaseName = databaseNode.Attributes["Name"].Value;
                    databasePath = FromModelFolder(databaseNode.Attributes["Path"].Value);

                    foreach (XmlNode node in databaseNode.ChildNodes)
                    {
                        switch (node.Name.ToUpper())
                        {
                            case "PROVIDER":
                                Provider provider = new Provider();
                                // Each provider is tagged with the name of the Database element
                                // that holds it.
                                provider.Database = databaseName;
                                provider.Name = node.Attributes["Name"] == null ? null : node.Attributes["Name"].Value;
                                provider.Server = node.Attributes["Server"] == null ? null : node.Attributes["Server"].Value;
                                provider.UserId = node.Attributes["UserId"] == null ? null : node.Attributes["UserId"].Value;
                                provider.Password = node.Attributes["Password"] == null ? null : node.Attributes["Password"].Value;
                                // Only a Default attribute equal to "true", ignoring case, sets
                                // IsDefault; any other text leaves it at its initial value.
                                if (node.Attributes["Default"] != null && node.Attributes.GetNamedItem("Default").Value.ToUpper().Equals("TRUE"))
                                    provider.IsDefault = true;
                                providerArray.Add(provider);
                                break;
                            case "TABLE":
                                // A Table must have a Name; child elements other than Column are
                                // skipped.
                                TableDefinition table = new TableDefinition(node.Attributes["Name"].Value);
                                //Get columns for current table.
                                foreach (XmlNode columnNode in node.ChildNodes)
                                {
                                    if (columnNode.Name.ToUpper() == "COLUMN")
                                    {
                                        //Column properties.
                                        string name = columnNode.Attributes["Name"] == null ? null : columnNode.Attributes["Name"].Value;
                                        ColumnType type;
                                        // Type is required and matched ignoring case. DECIMAL and
                                        // FLOAT both become ColumnType.FLOAT, so a DECIMAL column
                                        // is written back by SaveFile as whatever
                                        // GetTypeInModelType gives for FLOAT.
                                        switch (columnNode.Attributes["Type"].Value.ToUpper())
                                        {
                                            case "BIT": type = ColumnType.BIT; break;
                                            case "DATETIME": type = ColumnType.DATETIME; break;
                                            case "DECIMAL":
                                            case "FLOAT": type = ColumnType.FLOAT; break;
                                            case "GUID": type = ColumnType.GUID; break;
                                            case "INT": type = ColumnType.INT; break;
                                            case "VARCHAR": type = ColumnType.VARCHAR; break;
                                            default:
                                                // An unrecognised type aborts the load. Tables
                                                // completed before this one stay in tableArray,
                                                // because the list is cleared only at the start.
                                                throw new NullReferenceException("Column type not found");
                                        }
                                        // Key is checked by substring after upper-casing, so
                                        // Key="pk" and Key="PK,FK" both mark the column as
                                        // primary.
                                        bool isPrimary = columnNode.Attributes["Key"] == null ? false : columnNode.Attributes["Key"].Value.ToUpper().Contains("PK");
                                        // Only the text FALSE, ignoring case, makes a column
                                        // non-nullable; a missing attribute or any other value,
                                        // e.g. Null="no", gives true. SaveFile writes
                                        // bool.ToString(), True or False, which reads back the
                                        // same.
                                        bool isNullable = columnNode.Attributes["Null"] == null ? true : columnNode.Attributes["Null"].Value.ToUpper().Equals("FALSE") ? false : true;
                                        string defaultValue = columnNode.Attributes["Default"] == null ? null : columnNode.Attributes["Default"].Value;
                                        ForeignKey foreignKey = null;
                                        // A foreign key needs both FK in Key and a ForeignKey
                                        // attribute; either one alone leaves foreignKey null.
                                        if (columnNode.Attributes["Key"] != null && columnNode.Attributes["Key"].Value.ToUpper().Contains("FK")
                                            && columnNode.Attributes["ForeignKey"] != null)
                                        {
                                            string table_column = columnNode.Attributes["ForeignKey"].Value;
                                            // ForeignKey is split as Table.Column: "Orders.Id"
                                            // gives table Orders and column Id. Tokens after the
                                            // second are ignored, and text without a dot makes
                                            // tableToks[1] throw IndexOutOfRangeException.
                                            string[] tableToks = table_column.Split('.');
                                            foreignKey = new ForeignKey(tableToks[0], tableToks[1]);
                                        }
                                        // -1 stands for no length, and SaveFile omits Length for
                                        // -1, so the value survives a save and reload. Non-numeric
                                        // text throws FormatException.
                                        int length = columnNode.Attributes["Length"] == null ? -1 : Convert.ToInt32(columnNode.Attributes["Length"].Value);

                                        //Creates column object and adds to table definition
                                        ColumnDefinition column = new ColumnDefinition(name, type, isPrimary, isNullable, defaultValue, foreignKey, length);
                                        table.AddColumn(column);
                                    }
                                }
                                tableArray.Add(table);
                                break;
                        }
                    }
                }
            }
            return;
        }

        /// <summary>
        /// Saves model changes to model file.
        /// </summary>
        public void SaveFile()
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            // The file is loaded from disk again, so everything outside the Database element, such
            // as Options, is saved as it is on disk rather than rebuilt from memory.
            doc.Load(XmlFilePath);
            XmlNode modelNode = doc.DocumentElement;

            // The root must already carry Name and Path attributes, or the indexer returns null
            // and this throws. modelPath is written as Init stored it: a full path ending in a
            // backslash.
            modelNode.Attributes["Name"].Value = modelName;
            modelNode.Attributes["Path"].Value = modelPath;

            foreach (XmlNode modelChildNode in modelNode.ChildNodes)
            {
                // Only the first Database element is rebuilt, because of the break after saving;
                // if the file has none, nothing is written.
                if (modelChildNode.Name.ToUpper() == "DATABASE")
                {
                    //Database section
                    XmlNode database = doc.CreateNode(XmlNodeType.Element, "Database", "");
                    XmlAttribute dbName = doc.CreateAttribute("Name");
                    XmlAttribute dbPath = doc.CreateAttribute("Path");
                    dbName.Value = databaseName;
                    dbPath.Value = databasePath;
                    database.Attributes.Append(dbName);
                    database.Attributes.Append(dbPath);

                    //Data Provider section
                    foreach (Provider provider in DataProviders)
                    {
                        // Providers are written in list order, read from a copy returned by
                        // DataProviders.
                        XmlNode providerNode = doc.CreateNode(XmlNodeType.Element, "Provider", "");
                        XmlAttribute attName = doc.CreateAttribute("Name");
                        XmlAttribute attServer = doc.CreateAttribute("Server");
                        XmlAttribute attUserId = doc.CreateAttribute("UserId");
                        XmlAttribute attPassword = doc.CreateAttribute("Password");
                        XmlAttribute attDefault = doc.CreateAttribute("Default");
                        attName.Value = provider.Name;
                        attServer.Value = provider.Server;
                        attUserId.Value = provider.UserId;
                        attPassword.Value = provider.Password;
                        attDefault.Value = provider.IsDefault ? "true" : "false";
                        providerNode.Attributes.Append(attName);
                        providerNode.Attributes.Append(attServer);
                        // UserId and Password are written only when UserId is non-empty, so a
                        // provider without a user id has neither attribute in the file, and Init
                        // then reads both as null.
                        if (provider.UserId != null && !provider.UserId.Equals(""))
                        {
                            providerNode.Attributes.Append(attUserId);
                            providerNode.Attributes.Append(attPassword);
                        }
                        providerNode.Attributes.Append(attDefault);
                        database.AppendChild(providerNode);
                    }

                    //Table (and columns) section
                    foreach (TableDefinition table in Tables)
                    {
                        XmlNode tableNode = doc.CreateNode(XmlNodeType.Element, "Table", "");
                        XmlAttribute tableName = doc.CreateAttribute("Name");
                        tableName.Value = table.Name;
                        tableNode.Attributes.Append(tableName);

                        foreach (ColumnDefinition column in table.ColumnArray)
                        {
                            XmlNode columnNode = doc.CreateNode(XmlNodeType.Element, "Column", "");

                            XmlAttribute attName = doc.CreateAttribute("Name");
                            XmlAttribute attType = doc.CreateAttribute("Type");
                            XmlAttribute attKey = doc.CreateAttribute("Key");
                            XmlAttribute attNull = doc.CreateAttribute("Null");
                            XmlAttribute attDefault = doc.CreateAttribute("Default");
                            XmlAttribute attForeignKey = doc.CreateAttribute("ForeignKey");
                            XmlAttribute attLength = doc.CreateAttribute("Length");

                            //Sets attribute values
                            attName.Value = column.Name;
                            attType.Value = column.GetTypeInModelType();
                            // Null is always written, while Key, Default, ForeignKey and Length
                            // are added only when they carry a value.
                            attNull.Value = column.Nullable.ToString();
                            columnNode.Attributes.Append(attName);
                            columnNode.Attributes.Append(attType);
                            columnNode.Attributes.Append(attNull);

                            attKey.Value = column.GetKeys();
                            // An empty string from GetKeys leaves Key out, and Init then treats
                            // the column as neither primary nor foreign.
                            if (!attKey.Value.Equals(""))
                                columnNode.Attributes.Append(attKey);
                            attDefault.Value = column.DefaultValue;
                            if (column.DefaultValue != null)
                                columnNode.Attributes.Append(attDefault);
                            if (column.ForeignKey != null)
                            {
                                // Init splits this text at '.', taking the table and then the
                                // column, so it reloads only if ForeignKey.ToString produces that
                                // form.
                                attForeignKey.Value = column.ForeignKey.ToString();
                                columnNode.Attributes.Append(attForeignKey);
                            }
                            attLength.Value = column.Length.ToString();
                            if (column.Length != -1)
                                columnNode.Attributes.Append(attLength);

                            tableNode.AppendChild(columnNode);
                        }
                        database.AppendChild(tableNode);
                    }
                    //Replaces current database with modified database
                    modelNode.ReplaceChild(database, modelChildNode);
                    // ReplaceChild puts the new element at the old one's position, and the file is
                    // overwritten in place.
                    doc.Save(XmlFilePath);
                    break;
                }
            }
            return;
        }

        /// <summary>
        /// Cancels(resets) changes to Xml file which are modified and not yet to be saved
        /// </summary>
        public void CancelChanges()
        {
            // Init runs before ReadOptions, and each loads the file on its own; an exception from
            // Init leaves the options as they were before the call.
            Init();
            ReadOptions();
        }
        /// <summary>
        /// Reads Settings Options from the Model File
        /// </summary>
        private void ReadOptions()
        {
            if (XmlFilePath == null)
                throw new NullReferenceException("Error: Model file not selected.");

            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(XmlFilePath);
            XmlNode modelNode = doc.DocumentElement;

            if (modelNode.Name.ToUpper() != "MODEL")
                throw new Exception("Model file format incorrect.");

            // Options the file lacks take the values a new instance starts with.
            option_recursive = false;
            option_logSql = false;
            option_emailserver = null;
            option_save_auto = false;
            option_save_request = false;
            foreach (XmlNode optionsNode in modelNode.ChildNodes)
            {
                if (optionsNode.Name.ToUpper() == "OPTIONS")
                {
                    foreach (XmlNode option in optionsNode.ChildNodes)
                    {
                        switch (option.Name.ToUpper())
                        {
                            case "EXPORT":
                                try
                                {
                                    // Only this option tolerates bad text: a Recursive value other
                                    // than True or False, ignoring case, falls back to false. Bad
                                    // values in the other options throw FormatException out of
                                    // ReadOptions.
                                    option_recursive = option.Attributes["Recursive"] == null ? false : Convert.ToBoolean(option.Attributes["Recursive"].Value);
                                }
                                catch (FormatException)
                                {
                                    option_recursive = false;
                                }
                                break;

                            case "EMAIL":
                                // An Email element always creates an EmailServer, even without
                                // Host. In that case its other properties keep their initial
                                // values, and SaveOptions still writes an Email element back.
                                option_emailserver = new EmailServer();
                                if (option.Attributes["Host"] == null) break;
                                option_emailserver.Host = option.Attributes["Host"].Value.ToString();
                                // Port defaults to 25 and SSL to false when their attributes are
                                // absent.
                                option_emailserver.Port = option.Attributes["Port"] == null ? 25 : Convert.ToInt32(option.Attributes["Port"].Value);
                                option_emailserver.EnableSsl = option.Attributes["SSL"] == null ? false : Convert.ToBoolean(option.Attributes["SSL"].Value);
                                option_emailserver.FromAddress = option.Attributes["FromAddress"] == null ? null : option.Attributes["FromAddress"].Value.ToString();
                                // Without AccountName the default credentials are used, and any
                                // Password attribute is ignored.
                                if (option.Attributes["AccountName"] == null)
                                    option_emailserver.UseDefaultCredentials = true;
                                else
                                {
                                    option_emailserver.UseDefaultCredentials = false;
                                    option_emailserver.AccountName = option.Attributes["AccountName"].Value.ToString();
                                    option_emailserver.Password = option.Attributes["Password"] == null ? null : option.Attributes["Password"].Value.ToString();
                                }
                                break;

                            case "LOG":
                                option_logSql = option.Attributes["Sql"] == null ? false : Convert.ToBoolean(option.Attributes["Sql"].Value);
                                break;

                            case "SAVE":
                                option_save_auto = option.Attributes["Auto"] == null ? false : Convert.ToBoolean(option.Attributes["Auto"].Value);
                                // Request defaults to true when the Save element lacks it, while
                                // the reset above gives false when there is no Save element; e.g.
                                // <Save Auto="true"/> yields Auto true and Request true.
                                option_save_request = option.Attributes["Request"] == null ? true : Convert.ToBoolean(option.Attributes["Request"].Value);
                                break;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Writes the Options to the Model File.
        /// </summary>
        public void SaveOptions() 
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(XmlFilePath);
            XmlNode modelNode = doc.DocumentElement;

            // Only an existing Options element is replaced; a file without one is not changed by
            // this method.
            foreach (XmlNode optionsChildNode in modelNode.ChildNodes)
            {
                if (optionsChildNode.Name.ToUpper() == "OPTIONS")
                {
                    XmlNode options = doc.CreateNode(XmlNodeType.Element, "Options", "");
                    
                    // Export, Log and Save are always written. bool.ToString() gives True or
                    // False, which Convert.ToBoolean reads back.
                    XmlNode optExport = doc.CreateNode(XmlNodeType.Element, "Export", "");
                    XmlAttribute optExport_Recursive = doc.CreateAttribute("Recursive");
                    optExport_Recursive.Value = option_recursive.ToString();
                    optExport.Attributes.Append(optExport_Recursive);
                    options.AppendChild(optExport);

                    if (option_emailserver != null)
                    {
                        XmlNode optEmail = doc.CreateNode(XmlNodeType.Element, "Email", "");
                        XmlAttribute optEmail_Host = doc.CreateAttribute("Host");
                        XmlAttribute optEmail_SSL = doc.CreateAttribute("SSL");
                        XmlAttribute optEmail_Port = doc.CreateAttribute("Port");
                        XmlAttribute optEmail_Account = doc.CreateAttribute("AccountName");
                        XmlAttribute optEmail_Password = doc.CreateAttribute("Password");
                        XmlAttribute optEmail_From = doc.CreateAttribute("FromAddress");
                        optEmail_Host.Value = option_emailserver.Host;
                        optEmail_SSL.Value = option_emailserver.EnableSsl.ToString();
                        optEmail_Port.Value = option_emailserver.Port.ToString();
                        optEmail_Account.Value = option_emailserver.AccountName;
                        optEmail_Password.Value = option_emailserver.Password;
                        optEmail_From.Value = option_emailserver.FromAddress;
                        optEmail.Attributes.Append(optEmail_Host);
                        optEmail.Attributes.Append(optEmail_SSL);
                        optEmail.Attributes.Append(optEmail_Port);
                        // FromAddress, AccountName and Password are omitted when null. AccountName
                        // and Password are also omitted when default credentials are on, in line
                        // with ReadOptions choosing UseDefaultCredentials from whether AccountName
                        // is present.
                        if (option_emailserver.FromAddress != null)
                            optEmail.Attributes.Append(optEmail_From);
                        if (option_emailserver.UseDefaultCredentials == false)
                        {
                            if (option_emailserver.AccountName != null)
                                optEmail.Attributes.Append(optEmail_Account);
                            if (option_emailserver.Password != null)
                                optEmail.Attributes.Append(optEmail_Password);
                        }
                        options.AppendChild(optEmail);
                    }

                    XmlNode optLog = doc.CreateNode(XmlNodeType.Element, "Log", "");
                    XmlAttribute optLog_Sql = doc.CreateAttribute("Sql");
                    optLog_Sql.Value = option_logSql.ToString();
                    optLog.Attributes.Append(optLog_Sql);
                    options.AppendChild(optLog);

                    XmlNode optSave = doc.CreateNode(XmlNodeType.Element, "Save", "");
                    XmlAttribute optSave_Auto = doc.CreateAttribute("Auto");
                    XmlAttribute optSave_Request = doc.CreateAttribute("Request");
                    optSave_Auto.Value = option_save_auto.ToString();
                    optSave_Request.Value = option_save_request.ToString();
                    optSave.Attributes.Append(optSave_Auto);
                    optSave.Attributes.Append(optSave_Request);
                    options.AppendChild(optSave);

                    // The rebuilt Options element takes the old one's place, and the file is saved
                    // right away.
                    modelNode.ReplaceChild(options, optionsChildNode);
                    doc.Save(XmlFilePath);
                }
            }
        }
    }
}
