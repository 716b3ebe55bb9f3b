// A stand-in for SQL Server, which cannot be had here: an ADO.NET provider that runs the T-SQL
// BrineBex sends on SQLite (Mono.Data.Sqlite). Each database is one SQLite file (its .mdf); the
// master catalog (sysdatabases) is a SQLite file in DataFolder. It answers this machine only.
// TSql.cs rewrites what SQLite lacks; everything else goes to SQLite as it is.
using System;
using System.Configuration;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Net;
using Mono.Data.Sqlite;

namespace SqlServer
{
    /// <summary>The provider factory that DbProviderFactories finds through the config file.</summary>
    public sealed class SqlServerFactory : DbProviderFactory
    {
        public static readonly SqlServerFactory Instance = new SqlServerFactory();
        static string dataFolder;

        /// <summary>Folder of the master catalog: appSettings "SqlServerDataFolder" (environment
        /// variables expanded), else LocalApplicationData/BrineBex/SqlServer.</summary>
        public static string DataFolder
        {
            get
            {
                if (dataFolder == null)
                {
                    string s = ConfigurationManager.AppSettings["SqlServerDataFolder"];
                    dataFolder = string.IsNullOrEmpty(s)
                        ? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "BrineBex", "SqlServer")
                        : Environment.ExpandEnvironmentVariables(s);
                }
                return dataFolder;
            }
            set { dataFolder = value; }
        }

        public override DbConnection CreateConnection() { return new SqlServerConnection(); }
    }

    /// <summary>An error as SQL Server would report it.</summary>
    [Serializable]
    public sealed class SqlServerException : DbException
    {
        public SqlServerException(string message, Exception inner = null) : base(message, inner) { }
    }

    public sealed class SqlServerConnection : DbConnection
    {
        string connectionString = "", server = "", database = "master";
        internal SqliteConnection Inner;

        /// <summary>Reads Data Source and Initial Catalog; the login keywords are accepted and ignored.</summary>
        public override string ConnectionString
        {
            get { return connectionString; }
            set
            {
                var b = new DbConnectionStringBuilder { ConnectionString = value ?? "" };
                object v;
                connectionString = value ?? "";
                server = b.TryGetValue("Data Source", out v) ? Convert.ToString(v) : "";
                database = b.TryGetValue("Initial Catalog", out v) ? Convert.ToString(v) : "master";
            }
        }

        public override string Database { get { return database; } }
        public override string DataSource { get { return server; } }
        /// <summary>
        /// A fixed version string, returned even while the connection is closed; SQL Server's
        /// SqlConnection reports the version of the instance it is connected to and throws when
        /// closed.
        /// </summary>
        public override string ServerVersion { get { return "10.50.1600"; } }
        public override ConnectionState State
        {
            get { return Inner != null && Inner.State == ConnectionState.Open ? ConnectionState.Open : ConnectionState.Closed; }
        }
        internal bool IsMaster { get { return database.Equals("master", StringComparison.OrdinalIgnoreCase); } }

        public override void Open()
        {
            if (State == ConnectionState.Open) throw new InvalidOperationException("The connection is already open.");
            if (!IsLocal(server))
                throw new SqlServerException("A network-related or instance-specific error occurred while establishing a connection to SQL Server. " +
                    "The server was not found or was not accessible. Verify that the instance name is correct and that SQL Server is configured " +
                    "to allow remote connections. (provider: Named Pipes Provider, error: 40 - Could not open a connection to SQL Server)");
            Inner = Connect(":memory:");
            if (IsMaster) return;
            var file = new SqliteCommand("SELECT filename FROM master.sysdatabases WHERE name = @n", Inner);
            file.Parameters.Add(new SqliteParameter("@n", database));
            string path = file.ExecuteScalar() as string;
            Close();
            if (path == null || !File.Exists(path))
                throw new SqlServerException("Cannot open database \"" + database + "\" requested by the login. The login failed.");
            Inner = Connect(path);
        }

        static SqliteConnection Connect(string file)
        {
            Directory.CreateDirectory(SqlServerFactory.DataFolder);
            string master = Path.Combine(SqlServerFactory.DataFolder, "master.sqlite");
            var c = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = file, BinaryGUID = false }.ToString());
            c.Open();
            try
            {
                var attach = new SqliteCommand("ATTACH DATABASE @master AS master; PRAGMA foreign_keys = ON; " +
                    "CREATE TABLE IF NOT EXISTS master.sysdatabases (name varchar(128) COLLATE NOCASE PRIMARY KEY, dbid smallint, " +
                    "crdate datetime, filename varchar(260))", c);
                attach.Parameters.Add(new SqliteParameter("@master", master));
                attach.ExecuteNonQuery();
            }
            catch { c.Dispose(); throw; }
            return c;
        }

        static bool IsLocal(string server)
        {
            string s = server.Trim();
            int cut = s.IndexOfAny(new[] { '\\', ',' });
            if (cut >= 0) s = s.Substring(0, cut);
            s = s.Trim();
            foreach (string local in new[] { "", ".", "(local)", "localhost", "127.0.0.1", "::1", Environment.MachineName, Dns.GetHostName() })
                if (s.Equals(local, StringComparison.OrdinalIgnoreCase)) return true;
            return false;
        }

        public override void Close()
        {
            if (Inner != null) Inner.Dispose();
            Inner = null;
        }

        /// <summary>
        /// ChangeDatabase and BeginDbTransaction throw here, while SqlConnection switches the
        /// database and begins transactions; so no transaction spans commands, and the
        /// DbTransaction set on a command is stored but never used.
        /// </summary>
        public override void ChangeDatabase(string databaseName) { throw new NotSupportedException(); }
        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel) { throw new NotSupportedException(); }
        protected override DbCommand CreateDbCommand() { return new SqlServerCommand { Connection = this }; }
        protected override void Dispose(bool disposing) { if (disposing) Close(); base.Dispose(disposing); }
    }

    public sealed class SqlServerCommand : DbCommand
    {
        readonly SqliteCommand inner = new SqliteCommand();

        public override string CommandText { get; set; }
        /// <summary>
        /// Stored and never read, so no command times out, while SqlCommand defaults this to 30
        /// seconds. CommandType is likewise ignored: the text is always translated as a batch and
        /// never called as a stored procedure.
        /// </summary>
        public override int CommandTimeout { get; set; }
        public override CommandType CommandType { get; set; }
        public override UpdateRowSource UpdatedRowSource { get; set; }
        public override bool DesignTimeVisible { get; set; }
        protected override DbConnection DbConnection { get; set; }
        protected override DbParameterCollection DbParameterCollection { get { return inner.Parameters; } }
        protected override DbTransaction DbTransaction { get; set; }

        /// <summary>
        /// Both do nothing, where SqlCommand tries to cancel the running command and to prepare it
        /// on the server.
        /// </summary>
        public override void Cancel() { }
        public override void Prepare() { }
        protected override DbParameter CreateDbParameter() { return new SqliteParameter(); }

        public override int ExecuteNonQuery() { return Run(c => c.ExecuteNonQuery()); }
        public override object ExecuteScalar() { return Run(c => c.ExecuteScalar()); }
        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior) { return Run(c => (DbDataReader)c.ExecuteReader(behavior)); }

        /// <summary>Translates the batch (running what is not plain SQL itself) and runs the rest on SQLite.</summary>
        T Run<T>(Func<SqliteCommand, T> execute)
        {
            var connection = DbConnection as SqlServerConnection;
            if (connection == null || connection.State != ConnectionState.Open)
                throw new InvalidOperationException("The command requires an open SqlServerConnection.");
            try
            {
                inner.Connection = connection.Inner;
                inner.CommandText = new TSql(connection, CommandText ?? "").Translate();
                return execute(inner);
            }
            catch (SqliteException e)
            {
                throw new SqlServerException(e.Message.Replace(Environment.NewLine, " ") + " [statement: " + CommandText + "]", e);
            }
        }
    }
}
