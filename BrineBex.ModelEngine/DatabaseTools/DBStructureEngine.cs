/*
 * Turns a model held by DatabaseToolsXml (database name and path, tables, columns, keys, providers
 * and options) into SQL Server scripts and runs some of them. It can create, attach, detach, drop,
 * validate and update a database. Model data is read through the xmlTools field. Server work goes
 * through the static GlobalObjectsSQL, whose DatabaseName property picks the target database; it
 * is switched to "master" or null for server-level statements. UpdateDatabaseAgainstModel creates
 * the database if it is missing, then runs the script from GetUpdateScriptDatabaseAgainstModel.
 * That script starts with CreateTables output and then compares each existing column with the
 * model.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Collections;
using BrineBex.RenveTia.Objects;

namespace BrineBex.ModelEngine.DatabaseTools
{
    public class DBStructureEngine
    {
        #region Constructor   ----------------------------------------------------

        /// <summary>
        /// Holds the loaded model. Edits made through this class's setters stay in this instance
        /// until SaveChanges writes them, because SetXMLPath replaces it with a fresh load from the
        /// file.
        /// </summary>
        private DatabaseToolsXml xmlTools = null;

        /// <summary>
        /// Constructor
        /// Sets the XML Path.
        /// </summary>
        public DBStructureEngine(string xmlPath)
        {
            // Loading goes through SetXMLPath, so construction and the reloads done by SaveChanges
            // and CancelChanges share one path.
            SetXMLPath(xmlPath);
        }

        /// <summary>
        /// Sets the XML Path.
        /// </summary>
        public void SetXMLPath(string xmlPath)
        {
            // The new instance replaces the old one, and any unsaved edits held by the old one are
            // dropped.
            xmlTools = new DatabaseToolsXml(xmlPath);
        }
        #endregion

        #region Database Structure Methods   -------------------------------------

        /// <summary>
        /// Gets or Sets the XML's database name.
        /// </summary>
        public string DatabaseName
        {
            // These four properties return null or ignore the assignment when xmlTools is null.
            // Every other member uses xmlTools directly.
            get { return xmlTools == null ? null : xmlTools.DatabaseName; }
            set { if (xmlTools != null) xmlTools.DatabaseName = value; }
        }

        /// <summary>
        /// Gets or Sets the XML's database path.
        /// </summary>
        public string DatabasePath
        {
            get { return xmlTools == null ? null : xmlTools.DatabasePath; }
            set { if (xmlTools != null) xmlTools.DatabasePath = value; }
        }

        /// <summary>
        /// Gets or Sets the XML's model name.
        /// </summary>
        public string ModelName
        {
            get { return xmlTools == null ? null : xmlTools.ModelName; }
            set { if (xmlTools != null) xmlTools.ModelName = value; }
        }

        /// <summary>
        /// Gets or Sets the XML's model path.
        /// </summary>
        public string ModelPath
        {
            get { return xmlTools == null ? null : xmlTools.ModelPath; }
            set { if (xmlTools != null) xmlTools.ModelPath = value; }
        }

        /// <summary>
        /// Gets a list of the table names.
        /// </summary>
        public string[] GetTableNames()
        {
            return xmlTools.GetTableNames();
        }

        /// <summary>
        /// Gets a table definition by name.
        /// Returns null if none were found.
        /// </summary>
        public TableDefinition GetTableByName(string name)
        {
            return xmlTools.GetTable(name);
        }

        /// <summary>
        /// Gets the table definitions.
        /// </summary>
        public TableDefinition[] GetTableDefinitions()
        {
            return xmlTools.Tables;
        }

        /// <summary>
        /// Saves any changes.
        /// </summary>
        public void SaveChanges()
        {
            // The save must come before the reload; in the reverse order the reload would discard
            // the edits before they were written.
            xmlTools.SaveFile();
            SetXMLPath(xmlTools.XmlFilePath);
        }

        /// <summary>
        /// Cancels any changes.
        /// </summary>
        public void CancelChanges()
        {
            // Reloading the same file throws away in-memory edits made since the last save.
            SetXMLPath(xmlTools.XmlFilePath);
        }

        /// <summary>
        /// Create Database SQL script
        /// </summary>
        public string CreateDatabase()
        {
            if (xmlTools == null)
            {
                throw new NullReferenceException("xmlReader object is null");
            }

            string name = xmlTools.DatabaseName;
            string path = xmlTools.DatabasePath;

            // Finds a file name not yet taken. Example: with name "Shop", if Shop.mdf or
            // ShopLog.ldf exists, it tries Shop(1).mdf and Shop(1)Log.ldf, then Shop(2), until
            // neither the data file nor the log file exists. The check uses File.Exists, so it
            // looks at the file system of this process.
            int dbModifier = 0;
            while (File.Exists(path + "\\" + name + (dbModifier > 0 ? "(" + dbModifier + ")" : "") + ".mdf") ||
                    File.Exists(path + "\\" + name + (dbModifier > 0 ? "(" + dbModifier + ")" : "") + "Log.ldf"))
            {
                dbModifier += 1;
            }

            // Only the file names carry the "(n)" suffix; the database and logical names stay as
            // name, and the log's logical name is name_Log. Sizes are fixed: the data file starts
            // at 5MB with a 100MB cap, and the log starts at 1MB with a 10MB cap, both growing by
            // 10%. The script is only returned; UpdateDatabaseAgainstModel runs it.
            return "CREATE DATABASE " + name +
                        " ON PRIMARY (NAME = " + name +
                        ", FILENAME = '" + path + "\\" + name + (dbModifier > 0 ? "(" + dbModifier + ")" : "") + ".mdf'" +
                        ", SIZE = 5MB , MAXSIZE = 100MB , FILEGROWTH = 10% ) " +
                        "LOG ON (NAME = " + name + "_Log , FILENAME = '" + path + "\\" + name + (dbModifier > 0 ? "(" + dbModifier + ")" : "") + "Log.ldf'" +
                        " , SIZE = 1MB , MAXSIZE = 10MB , FILEGROWTH = 10% )";
        }

        /// <summary>
        /// Attaches the database file using the xml configuration's database name.
        /// </summary>
        public void AttachDatabase(string filepath)
        {
            string name = xmlTools.DatabaseName;
            // Nothing happens, and nothing is reported, when filepath is null or empty or a
            // database with the model's name already exists.
            if (filepath != null && !filepath.Equals("") && !CheckDatabaseExists(name)) 
            {
                // CREATE DATABASE ... FOR ATTACH has to run from master; the target database is
                // set back afterwards even when the attach fails, and the failure is thrown on.
                GlobalObjectsSQL.DatabaseName = "master";
                try
                {
                    // Single quotes in filepath are doubled so the path stays one string literal.
                    // The database name from the model is inserted unchanged.
                    GlobalObjectsSQL.ExecuteNonQueryCommand("CREATE DATABASE " + name + " ON PRIMARY (FILENAME = '" + filepath.Replace("'", "''") + "') FOR ATTACH");
                }
                finally { GlobalObjectsSQL.DatabaseName = name; }
            }
        }

        /// <summary>
        /// Create tables SQL script
        /// </summary>
        public string[] CreateTables()
        {
            if (xmlTools == null)
            {
                throw new NullReferenceException("xmlReader object is null");
            }

            // Produces one CREATE TABLE per missing table, followed by the foreign keys. Keys are
            // gathered and emitted after every table so that a key can refer to a table created
            // later in the same array.
            TableDefinition[] tables = xmlTools.Tables;
            List<string> fKeyNames = new List<string>();
            List<string> fKeysCreation = new List<string>();
            List<string> SqlArray = new List<string>();
            foreach (TableDefinition table in tables)
            {
                // A table that already exists is skipped as a whole, so foreign keys declared on
                // its columns are never collected here.
                if (GlobalObjectsSQL.CheckObjectExists(table.Name, "USER_TABLE")) continue;

                List<string> pKeyNames = new List<string>();
                string sql = "CREATE TABLE [dbo].[" + table.Name + "](";
                foreach (ColumnDefinition column in table.ColumnArray)
                {
                    sql += "[" + column.Name + "]";
                    // A column type outside these six cases adds no type text to the definition.
                    switch (column.Type)
                    {
                        case ColumnType.GUID:
                            sql += " [uniqueidentifier]"; break;
                        case ColumnType.Varchar:
                            sql += " [varchar](" + column.Length + ") COLLATE Latin1_General_CI_AS"; break;
                        case ColumnType.Bit:
                            sql += " [bit]"; break;
                        case ColumnType.Datetime:
                            sql += " [datetime]"; break;
                        case ColumnType.Float:
                            sql += " [float]"; break;
                        case ColumnType.Int:
                            sql += " [int]"; break;
                    }
                    if (column.DefaultValue != null)
                    {
                        // A default of NEWID(), in any case and ignoring surrounding spaces, stays
                        // a function call. Any other default becomes a quoted literal; for example
                        // "0" gives DEFAULT ('0'). The constraint is named DF_table_column, the
                        // same name the update script looks for.
                        string defVal = column.DefaultValue.Trim().ToUpper().Equals("NEWID()") ? column.DefaultValue : "'" + column.DefaultValue + "'";
                        sql += " CONSTRAINT [DF_" + table.Name + "_" + column.Name + "]  DEFAULT (" + defVal + ")";
                    }
                    sql += column.Nullable ? " NULL" : " NOT NULL";
                    if (column.PrimaryKey) pKeyNames.Add(column.Name);
                    if (column.ForeignKey != null)
                    {
                        // fKeyNames and fKeysCreation are parallel lists: entry i of the first is
                        // the constraint name of statement i in the second. The final loop depends
                        // on that pairing.
                        fKeyNames.Add("FK_" + table.Name + "_" + column.Name + "_" + column.ForeignKey.Table + "_" + column.ForeignKey.Column);
                        fKeysCreation.Add("ALTER TABLE [dbo].[" + table.Name + "] WITH CHECK ADD  CONSTRAINT [FK_" + table.Name + "_" + column.Name + "_" + column.ForeignKey.Table + "_" + column.ForeignKey.Column + "] " +
                                            "FOREIGN KEY([" + column.Name + "]) REFERENCES [dbo].[" + column.ForeignKey.Table +
                                            "] ([" + column.ForeignKey.Column + "]) GO ALTER TABLE [dbo].[" + table.Name +
                                            "] CHECK CONSTRAINT [FK_" + table.Name + "_" + column.Name + "_" + column.ForeignKey.Table + "_" + column.ForeignKey.Column + "]");
                    }
                    sql += ",";
                }
                if (pKeyNames.Count > 0)
                {
                    // Key columns appear in declaration order. Example: key columns Id and Code
                    // give "([Id] ASC,[Code] ASC)".
                    sql += " CONSTRAINT [PK_" + table.Name + "] PRIMARY KEY CLUSTERED (";
                    for (int i = 0; i < pKeyNames.Count; i++)
                    {
                        sql += "[" + pKeyNames[i] + "] ASC";
                        if (i + 1 < pKeyNames.Count) sql += ",";
                    }
                    sql += ") WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) ON [PRIMARY]";
                }
                sql += ") ON [PRIMARY]";
                SqlArray.Add(sql);
            }
            // Each collected key statement is appended only if no FOREIGN_KEY_CONSTRAINT with its
            // name exists yet.
            for(int i = 0; i < fKeyNames.Count; i++ )
            {
                if (!GlobalObjectsSQL.CheckObjectExists(fKeyNames[i], "FOREIGN_KEY_CONSTRAINT"))
                    SqlArray.Add(fKeysCreation[i]);
            }
            // Returns an empty array when every table already exists and no new key is needed.
            return SqlArray.ToArray();
        }

        /// <summary>
        /// Delete database.
        /// Returns true if database was deleted successfullly.
        /// </summary>
        public bool DeleteDatabase()
        {
            if (xmlTools == null)
            {
                throw new NullReferenceException("xmlReader object is null");
            }
            // The drop is issued from master. The result is read back by name, and
            // CheckDatabaseExists restores DatabaseName to the value it found, so it is "master"
            // on return.
            string name = xmlTools.DatabaseName;
            GlobalObjectsSQL.DatabaseName = "master";
            GlobalObjectsSQL.ExecuteNonQueryCommand("Drop DATABASE " + name);

            return !CheckDatabaseExists(name);
        }

        /// <summary>
        /// Detach database.
        /// Returns true if database was detached successfullly.
        /// </summary>
        public bool DetachDatabase()
        {
            if (xmlTools == null)
            {
                throw new NullReferenceException("xmlReader object is null");
            }
            // Works the same way as DeleteDatabase, but runs sp_detach_db, so the database files
            // stay on disk. The result is true when the name no longer appears on the server.
            string name = xmlTools.DatabaseName;
            GlobalObjectsSQL.DatabaseName = "master";
            GlobalObjectsSQL.ExecuteNonQueryCommand("sp_detach_db " + name);

            return !CheckDatabaseExists(name);
        }

        /// <summary>
        /// Checks if the database exists
        /// </summary>
        public bool CheckDatabaseExists(string dbName)
        {
            // Single quotes in the name are doubled inside the literal, and a null name is
            // replaced by an empty string before quoting.
            string SQL = "select * from master.dbo.sysdatabases where name='" + (dbName ?? "").Replace("'", "''") + "'";

            string oldDB = GlobalObjectsSQL.DatabaseName;
            // Clearing DatabaseName runs the query without choosing a database; the query names
            // master.dbo itself. The previous target is put back afterwards for the caller.
            GlobalObjectsSQL.DatabaseName = null;
            object ret = GlobalObjectsSQL.ExecuteScalarQueryCommand(SQL);
            GlobalObjectsSQL.DatabaseName = oldDB;

            // A null scalar means no row matched. Any returned value counts as the database
            // existing.
            if (ret == null)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Checks if the database exists
        /// </summary>
        public bool CheckDatabaseExists()
        {
            // Uses the model's database name, read through the DatabaseName property.
            return CheckDatabaseExists(DatabaseName);
        }

        /// <summary>
        /// Validate the current GlobalObjectsSQL.DatabaseName against the model
        /// </summary>
        public string[] ValidateDatabaseAgainstModel()
        {
            if (xmlTools == null)
            {
                throw new NullReferenceException("xmlReader object is null");
            }

            // Collects readable messages. A missing database yields that single message and no
            // table checks.
            List<string> ErrorList = new List<string>();

            TableDefinition[] tables = xmlTools.Tables;
            if (!CheckDatabaseExists(xmlTools.DatabaseName))
            {
                ErrorList.Add("Database [" + xmlTools.DatabaseName + "] Doesn't exist.");
                return ErrorList.ToArray();
            }

            //records to loop through
            foreach (TableDefinition table in tables)
            {
                string tableName = table.Name;
                ColumnDefinition[] columns = table.ColumnArray;

                //Select the columns and types from current database for use in validation
                ArrayList DBNames = new ArrayList();
                ArrayList DBTypeList = new ArrayList();
                ArrayList DBColNullable = new ArrayList();
                // Returns one row per column of the named table, each an object array of name,
                // xtype and isnullable, read by position below.
                object[] retVal = GlobalObjectsSQL.ExecuteReaderQueryCommand("select col.[name], col.xtype, col.isnullable from sysobjects obj inner join syscolumns col on obj.id = col.id where obj.name = '" + (tableName ?? "").Replace("'", "''") + "'");
                if (retVal.Length > 0)
                {
                    foreach (object vals in retVal)
                    {
                        object[] valArr = (object[])vals;
                        DBNames.Add((String)valArr[0]);
                        // Maps the xtype byte to a type-name string that is then compared with
                        // column.GetTypeInDBType(). Any other xtype throws and ends the whole
                        // validation.
                        switch ((byte)valArr[1])
                        {
                            case 36:
                                DBTypeList.Add("uniqueidentifier");
                                break;
                            case 56:
                                DBTypeList.Add("int");
                                break;
                            case 61:
                                DBTypeList.Add("datetime");
                                break;
                            case 62:
                                DBTypeList.Add("float");
                                break;
                            case 104:
                                DBTypeList.Add("bit");
                                break;
                            case 167:
                                DBTypeList.Add("varchar");
                                break;
                            default:
                                throw new Exception("Returned column type not recognised");
                        }
                        // An isnullable of 0 or 1 becomes false or true.
                        switch ((int)valArr[2])
                        {
                            case 0:
                                DBColNullable.Add(false);
                                break;
                            case 1:
                                DBColNullable.Add(true);
                                break;
                        }
                    }
                }
                else
                {
                    // After this message, every model column of the table is also reported
                    // missing, because DBNames stays empty.
                    ErrorList.Add("Table \"" + tableName + "\" doesn't exist.");
                }

                //Validate types and existence
                foreach (ColumnDefinition column in columns)
                {
                    // The match is by exact string equality. The index found is used for all three
                    // parallel lists, which were filled in the same row order.
                    if (DBNames.Contains(column.Name))
                    {
                        int index = DBNames.IndexOf(column.Name);
                        if (!DBTypeList[index].Equals(column.GetTypeInDBType()))
                        {
                            ErrorList.Add("Table \"" + tableName + "\": Column \"" + column.Name + "\" type is incorrect: Should be \"" + column.GetTypeInDBType() + "\", is \"" + DBTypeList[index] + "\"");
                        }
                        if (!DBColNullable[index].Equals(column.Nullable))
                        {
                            ErrorList.Add("Table \"" + tableName + "\": Column \"" + column.Name + "\": nullable should be \"" + column.Nullable + "\", is \"" + DBColNullable[index] + "\"");
                        }
                    }
                    else
                    {
                        ErrorList.Add("Table \"" + tableName + "\": Column \"" + column.Name + "\" doesn't exist.");
                    }
                }
            }


            // Returns null, not an empty array, when nothing differs, so callers must test for
            // null.
            if (ErrorList.Count > 0)
            {
                return ErrorList.ToArray();
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Get String of sql required to bring database up to date with the model
        /// </summary>
        public string[] GetUpdateScriptDatabaseAgainstModel()
        {
            List<string> SqlArray = new List<string>();
            List<string> SqlFinalArr = new List<string>();

            if (xmlTools == null)
            {
                throw new NullReferenceException("xmlReader object is null");
            }

            //execute overwrite script if db doesnt exist.
            TableDefinition[] tables = xmlTools.Tables;
            // When the database is missing, only its creation script is returned and no table
            // scripts. Table scripts need a second call once the database exists, which is why
            // UpdateDatabaseAgainstModel creates it first.
            if (!CheckDatabaseExists(xmlTools.DatabaseName))
            {
                return new string[] { CreateDatabase() };
            }
            // Tables missing on the server return no rows from the column query below and get no
            // ALTER statements, so only these CREATE TABLE statements cover them.
            SqlArray.AddRange(CreateTables());
            



            //records to loop through
            foreach (TableDefinition table in tables)
            {
                string tableName = table.Name;
                ColumnDefinition[] columns = table.ColumnArray;

                //Select the columns and types from current database for use in validation
                List<string> DBNames = new List<string>();
                List<string> DBTypeList = new List<string>();
                List<bool> DBColNullable = new List<bool>();
                List<int> DBColLength = new List<int>();
                // Same column query as in validation, plus col.length for the varchar comparison.
                Object[] retVal = GlobalObjectsSQL.ExecuteReaderQueryCommand("select col.[name], col.xtype, col.isnullable, col.length from sysobjects obj inner join syscolumns col on obj.id = col.id where obj.name = '" + (tableName ?? "").Replace("'", "''") + "'");
                if (retVal.Length > 0)
                {
                    foreach (object vals in retVal)
                    {
                        object[] valArr = (object[])vals;
                        DBNames.Add((String)valArr[0]);
                        switch ((byte)valArr[1])
                        {
                            case 36:
                                DBTypeList.Add("uniqueidentifier");
                                break;
                            case 56:
                                DBTypeList.Add("int");
                                break;
                            case 61:
                                DBTypeList.Add("datetime");
                                break;
                            case 62:
                                DBTypeList.Add("float");
                                break;
                            case 104:
                                DBTypeList.Add("bit");
                                break;
                            case 167:
                                DBTypeList.Add("varchar");
                                break;
                            default:
                                throw new Exception("Returned column type not recognised");
                        }
                        switch ((int)valArr[2])
                        {
                            case 0:
                                DBColNullable.Add(false);
                                break;
                            case 1:
                                DBColNullable.Add(true);
                                break;
                        }
                        // Positive lengths are stored as they are; anything else becomes -1.
                        // The length is compared only for Text columns.
                        if ((Int16)valArr[3] > 0)
                            DBColLength.Add(Convert.ToInt32((Int16)valArr[3]));
                        else
                            DBColLength.Add(-1);
                    }

                    //Validate types and existence
                    foreach (ColumnDefinition column in columns)
                    {
                        if (DBNames.Contains(column.Name))
                        {
                            int index = DBNames.IndexOf(column.Name);
                            // A difference in type or nullability, or a length difference on a
                            // varchar column, triggers one ALTER COLUMN. Example: model
                            // varchar(50) NOT NULL against a server length of 30 gives "Alter
                            // table [dbo].[T] Alter Column C varchar(50) NOT NULL".
                            if (!DBTypeList[index].Equals(column.GetTypeInDBType()) ||
                                !DBColNullable[index].Equals(column.Nullable) ||
                                (column.Type == ColumnType.Varchar && DBColLength[index] != column.Length))
                            {
                                SqlArray.Add("Alter table [dbo].[" + tableName + "] Alter Column " + column.Name + " " +
                                    column.GetTypeInDBType() + (column.Type == ColumnType.Varchar ? "(" + column.Length + ")" : "") +
                                    " " + ((column.Nullable) ? "NULL" : "NOT NULL"));
                                if (column.DefaultValue != null)
                                {
                                    // The existing default constraint with the same name is
                                    // dropped before the column is altered, since the server
                                    // refuses to alter a column its default depends on, and
                                    // adding it twice would collide.
                                    if (GlobalObjectsSQL.CheckObjectExists("DF_" + tableName + "_" + column.Name, "DEFAULT_CONSTRAINT"))
                                    {
                                        // Inserting at Count - 1 puts the DROP directly before the
                                        // ALTER COLUMN just added, so the order becomes drop
                                        // default, alter column, add default.
                                        SqlArray.Insert(SqlArray.Count - 1, "Alter table [" + tableName + "] DROP CONSTRAINT [DF_" + tableName + "_" + column.Name + "]");
                                    }

                                    // Unlike CreateTables, quoting here depends on the column
                                    // type: a GUID default goes in unquoted (NEWID() stays a
                                    // call), and any other default is quoted, so 0 becomes DEFAULT
                                    // ('0').
                                    SqlArray.Add("Alter table [" + tableName + "] ADD  CONSTRAINT [DF_" + tableName + "_" + column.Name + "] DEFAULT (" + (column.Type != ColumnType.GUID ? "'" : "") + column.DefaultValue + (column.Type != ColumnType.GUID ? "'" : "") + ") for [" + column.Name + "]");
                                }
                            }
                        }
                        else
                        {
                            // A model column absent on the server is added with the same type,
                            // length and nullability text as the ALTER branch.
                            SqlArray.Add("Alter table [dbo].[" + tableName + "] Add " + column.Name + " " +
                                    column.GetTypeInDBType() + (column.Type == ColumnType.Varchar ? "(" + column.Length + ")" : "") +
                                    " " + ((column.Nullable) ? "NULL" : "NOT NULL"));
                            if (column.DefaultValue != null)
                            {
                                SqlArray.Add("Alter table [" + tableName + "] ADD  CONSTRAINT [DF_" + tableName + "_" + column.Name + "] DEFAULT (" + (column.Type != ColumnType.GUID ? "'" : "") + column.DefaultValue + (column.Type != ColumnType.GUID ? "'" : "") + ") for [" + column.Name + "]");
                            }
                            // Foreign keys are generated only for columns added here, not for
                            // altered columns. They go to SqlFinalArr so they run after every
                            // column addition.
                            if (column.ForeignKey != null)
                            {
                                SqlFinalArr.Add("ALTER TABLE [dbo].[" + tableName + "] WITH CHECK ADD  CONSTRAINT [FK_" + tableName + "_" + column.Name + "_" + column.ForeignKey.Table + "_" + column.ForeignKey.Column + "] " +
                                                "FOREIGN KEY([" + column.Name + "]) REFERENCES [dbo].[" + column.ForeignKey.Table +
                                                "] ([" + column.ForeignKey.Column + "]) GO ALTER TABLE [dbo].[" + tableName +
                                                "] CHECK CONSTRAINT [FK_" + tableName + "_" + column.Name + "_" + column.ForeignKey.Table + "_" + column.ForeignKey.Column + "]");
                            }

                        }
                    }
                }
            }

            // Key statements go last, after all tables and columns they may reference have been
            // created or added.
            foreach (string sqlLine in SqlFinalArr) SqlArray.Add(sqlLine);


            // Returns null when there is nothing to change; UpdateDatabaseAgainstModel returns
            // early on null.
            if (SqlArray.Count > 0)
            {
                return SqlArray.ToArray();
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Updates the current database (GlobalObjectsSQL.DatabaseName) to the model 
        /// </summary>
        public void UpdateDatabaseAgainstModel()
        {

            if (!CheckDatabaseExists(xmlTools.DatabaseName))
            {
                // With DatabaseName null, CREATE DATABASE runs without a database chosen.
                // Afterwards GlobalObjectsSQL is pointed at the new database so the table scripts
                // run inside it. If the database already exists, the current DatabaseName is used
                // unchanged.
                GlobalObjectsSQL.DatabaseName = null;
                GlobalObjectsSQL.ExecuteNonQueryCommand(CreateDatabase());
                GlobalObjectsSQL.DatabaseName = xmlTools.DatabaseName;
            }

            string[] sqlArr = GetUpdateScriptDatabaseAgainstModel();
            if (sqlArr == null) return;
            foreach (string sql in sqlArr)
            {
                // Statements run one at a time in the order built: new tables, column changes,
                // then foreign keys.
                GlobalObjectsSQL.ExecuteNonQueryCommand(sql);
            }
        }

        /// <summary>
        /// Set the application data providers.
        /// </summary>
        public void SetProviders(Provider[] value)
        {
            xmlTools.DataProviders = value;
        }

        /// <summary>
        /// Gets an array of the data providers declared in configuration file.
        /// </summary>
        public Provider[] GetProviders()
        {
            return xmlTools.DataProviders;
        }

        /// <summary>
        /// Gets the default provider.
        /// </summary>
        public Provider GetDefaultProvider()
        {
            // The first provider with IsDefault set wins. If none is set, the first provider is
            // returned, and null only when the array is empty.
            foreach (Provider p in xmlTools.DataProviders)
            {
                if (p.IsDefault) return p;
            }

            return xmlTools.DataProviders.Length > 0 ? xmlTools.DataProviders[0] : null;
        }
        #endregion


        #region Options   ----------------------------------------------------

        /// <summary>
        /// Gets or Sets the option for recursion.
        /// </summary>
        public bool Options_Recursive
        {
            get { return xmlTools.Option_Recursive; }
            set { xmlTools.Option_Recursive = value; }
        }

        /// <summary>
        /// Gets or Sets the email server option.
        /// </summary>
        public EmailServer Options_EmailServer
        {
            get { return xmlTools.Option_EmailServer; }
            set { xmlTools.Option_EmailServer = value; }
        }

        /// <summary>
        /// Gets or Sets the option for logging sql.
        /// </summary>
        public bool Options_LogSql
        {
            get { return xmlTools.Option_LogSql; }
            set { xmlTools.Option_LogSql = value; }
        }

        /// <summary>
        /// Gets or sets whether or not to autmatically save data.
        /// </summary>
        public bool Option_Save_Auto
        {
            get { return xmlTools.Option_Save_Auto; }
            set { xmlTools.Option_Save_Auto = value; }
        }

        /// <summary>
        /// Gets or sets whether or not to save data when the application requests.
        /// </summary>
        public bool Option_Save_Request
        {
            get { return xmlTools.Option_Save_Request; }
            set { xmlTools.Option_Save_Request = value; }
        }

        /// <summary>
        /// Save Options
        /// </summary>
        public void SaveOptions()
        {
            // Option setters only change xmlTools. This call hands them to xmlTools.SaveOptions
            // for writing.
            xmlTools.SaveOptions();
        }
        #endregion
    }
}
