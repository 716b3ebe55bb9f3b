using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.Text;
using BrineBex.RenveTia.Logs;

namespace BrineBex.RenveTia.Objects
{
    /// <summary>
    /// The program's data layer: T-SQL to SQL Server through the ADO.NET provider that the
    /// program's config names (appSettings "DbProvider", System.Data.SqlClient when absent).
    /// The connection string comes from the last provider set and DatabaseName (null: master).
    /// Rows come back as object[] of object[], with DBNull for NULL.
    /// </summary>
    public static class GlobalObjectsSQL
    {
        private static Provider provider;

        /// <summary>
        /// The database the statements run in; null means the server's master database.
        /// </summary>
        public static string DatabaseName { get; set; }

        /// <summary>
        /// Connects again with the last provider and the open model's database.
        /// </summary>
        public static void SetConnectionString()
        {
            SetConnectionString(provider);
        }

        public static void SetConnectionString(Provider value)
        {
            provider = value;
            DatabaseName = GlobalSystemSettings.DatabaseName ?? (value == null ? null : value.Database);
        }

        /// <summary>
        /// True when the provider's server answers (on its master database).
        /// </summary>
        public static bool TestConnection(Provider value)
        {
            if (value == null) return false;
            try
            {
                using (DbConnection connection = Open(value, null)) return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static int ExecuteNonQueryCommand(string script)
        {
            return ExecuteNonQueryCommand(script, null);
        }

        /// <summary>
        /// Runs a script batch by batch; batches are separated by the word GO. Named parameters
        /// (such as "@EventID") take the given values.
        /// </summary>
        public static int ExecuteNonQueryCommand(string script, IDictionary<string, object> parameters)
        {
            int count = 0;
            foreach (string batch in SplitBatches(script))
                using (DbConnection connection = Open(provider, DatabaseName))
                using (DbCommand command = CreateCommand(connection, batch, null))
                {
                    AddParameters(command, parameters);
                    count += command.ExecuteNonQuery();
                }
            return count;
        }

        public static object[] ExecuteReaderQueryCommand(string command)
        {
            return ExecuteReaderQueryCommand(command, null);
        }

        /// <summary>
        /// Runs a query whose named parameters (such as "@ClubID") take the given values.
        /// </summary>
        public static object[] ExecuteReaderQueryCommand(string command, IDictionary<string, object> parameters)
        {
            List<object> rows = new List<object>();
            using (DbConnection connection = Open(provider, DatabaseName))
            using (DbCommand cmd = CreateCommand(connection, command, null))
            {
                AddParameters(cmd, parameters);
                using (DbDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        object[] row = new object[reader.FieldCount];
                        reader.GetValues(row);
                        rows.Add(row);
                    }
                }
            }
            return rows.ToArray();
        }

        /// <summary>
        /// The first column of the first row, or null when there is no row.
        /// </summary>
        public static object ExecuteScalarQueryCommand(string command)
        {
            using (DbConnection connection = Open(provider, DatabaseName))
            using (DbCommand cmd = CreateCommand(connection, command, null))
                return cmd.ExecuteScalar();
        }

        public static object[] ExecuteSingleTableRead(string[] columns, string table, string where)
        {
            return ExecuteSingleTableRead(columns, table, where, null);
        }

        /// <summary>
        /// Reads the columns (all when null) of a table or join text, with an optional WHERE and
        /// ORDER BY text.
        /// </summary>
        public static object[] ExecuteSingleTableRead(string[] columns, string table, string where, string orderBy)
        {
            string sql = "SELECT " + (columns == null ? "*" : string.Join(", ", columns)) + " FROM " + table;
            if (!string.IsNullOrEmpty(where)) sql += " WHERE " + where;
            if (!string.IsNullOrEmpty(orderBy)) sql += " ORDER BY " + orderBy;
            return ExecuteReaderQueryCommand(sql);
        }

        /// <summary>
        /// Inserts one row; returns the inserted value of returnColumn (such as a new ID from its
        /// NEWID() default), or null when no column is asked for.
        /// </summary>
        public static object ExecuteSingleRowInsert(string table, string[] columns, object[] values, string returnColumn)
        {
            StringBuilder names = new StringBuilder();
            StringBuilder places = new StringBuilder();
            for (int i = 0; i < columns.Length; i++)
            {
                names.Append(i > 0 ? ", " : "").Append(Quote(columns[i]));
                places.Append(i > 0 ? ", " : "").Append("@p" + i);
            }
            string sql = "INSERT INTO " + Quote(table) + " (" + names + ")" +
                (returnColumn == null ? "" : " OUTPUT INSERTED." + Quote(returnColumn)) + " VALUES (" + places + ")";
            using (DbConnection connection = Open(provider, DatabaseName))
            using (DbCommand cmd = CreateCommand(connection, sql, values))
            {
                if (returnColumn == null)
                {
                    cmd.ExecuteNonQuery();
                    return null;
                }
                return cmd.ExecuteScalar();
            }
        }

        /// <summary>
        /// Updates the row whose keyColumn holds keyValue.
        /// </summary>
        public static int ExecuteSingleRowUpdate(string table, string[] columns, object[] values, string keyColumn, object keyValue)
        {
            object[] all = new object[values.Length + 1];
            values.CopyTo(all, 0);
            all[values.Length] = keyValue;
            return Update(table, columns, all, Quote(keyColumn) + " = @p" + values.Length);
        }

        /// <summary>
        /// Updates the rows that meet the WHERE text.
        /// </summary>
        public static int ExecuteSingleRowUpdate(string table, string[] columns, object[] values, string where)
        {
            return Update(table, columns, values, where);
        }

        /// <summary>
        /// True when the database holds an object of that name and type (USER_TABLE,
        /// FOREIGN_KEY_CONSTRAINT, DEFAULT_CONSTRAINT, ...).
        /// </summary>
        public static bool CheckObjectExists(string name, string type)
        {
            using (DbConnection connection = Open(provider, DatabaseName))
            using (DbCommand cmd = CreateCommand(connection,
                "SELECT COUNT(*) FROM sys.objects WHERE name = @p0 AND type_desc = @p1", new object[] { name, type }))
                return Convert.ToInt32(cmd.ExecuteScalar()) > 0;
        }

        /// <summary>
        /// The value as a T-SQL literal, for callers that build SQL text.
        /// </summary>
        public static string ReturnForDataEntry(object value)
        {
            if (value == null || value is DBNull) return "NULL";
            if (value is bool) return (bool)value ? "1" : "0";
            if (value is DateTime) return "'" + ((DateTime)value).ToString("yyyy-MM-ddTHH:mm:ss.fff", CultureInfo.InvariantCulture) + "'";
            if (value is IFormattable && !(value is Guid)) return ((IFormattable)value).ToString(null, CultureInfo.InvariantCulture);
            return "'" + value.ToString().Replace("'", "''") + "'";
        }

        private static int Update(string table, string[] columns, object[] values, string where)
        {
            StringBuilder sets = new StringBuilder();
            for (int i = 0; i < columns.Length; i++)
                sets.Append(i > 0 ? ", " : "").Append(Quote(columns[i]) + " = @p" + i);
            using (DbConnection connection = Open(provider, DatabaseName))
            using (DbCommand cmd = CreateCommand(connection, "UPDATE " + Quote(table) + " SET " + sets + " WHERE " + where, values))
                return cmd.ExecuteNonQuery();
        }

        private static string Quote(string name)
        {
            return name.StartsWith("[") ? name : "[" + name + "]";
        }

        private static DbConnection Open(Provider value, string database)
        {
            if (value == null)
                throw new InvalidOperationException("No database provider has been set.");
            string invariant = ConfigurationManager.AppSettings["DbProvider"] ?? "System.Data.SqlClient";
            DbConnectionStringBuilder builder = new DbConnectionStringBuilder();
            builder["Data Source"] = value.Server;
            if (database != null) builder["Initial Catalog"] = database;
            if (string.IsNullOrEmpty(value.UserId))
                builder["Integrated Security"] = "True";
            else
            {
                builder["User ID"] = value.UserId;
                builder["Password"] = value.Password ?? "";
            }
            DbConnection connection = DbProviderFactories.GetFactory(invariant).CreateConnection();
            connection.ConnectionString = builder.ConnectionString;
            connection.Open();
            return connection;
        }

        private static DbCommand CreateCommand(DbConnection connection, string sql, object[] values)
        {
            if (GlobalSystemSettings.LogSql)
                LogWriter.WriteToLog(sql, LogType.Sql);
            DbCommand command = connection.CreateCommand();
            command.CommandText = sql;
            if (values != null)
                for (int i = 0; i < values.Length; i++)
                    AddParameter(command, "@p" + i, values[i]);
            return command;
        }

        private static void AddParameters(DbCommand command, IDictionary<string, object> parameters)
        {
            if (parameters != null)
                foreach (KeyValuePair<string, object> parameter in parameters)
                    AddParameter(command, parameter.Key, parameter.Value);
        }

        private static void AddParameter(DbCommand command, string name, object value)
        {
            DbParameter parameter = command.CreateParameter();
            parameter.ParameterName = name;
            parameter.Value = value ?? DBNull.Value;
            command.Parameters.Add(parameter);
        }

        /// <summary>
        /// Splits a script on the batch separator GO, a word of its own outside quoted text.
        /// </summary>
        private static string[] SplitBatches(string script)
        {
            List<string> batches = new List<string>();
            int start = 0;
            bool quoted = false;
            for (int i = 0; i < script.Length; i++)
            {
                if (script[i] == '\'') quoted = !quoted;
                else if (!quoted && string.Compare(script, i, "GO", 0, 2, StringComparison.OrdinalIgnoreCase) == 0
                    && (i == 0 || char.IsWhiteSpace(script[i - 1]))
                    && (i + 2 == script.Length || char.IsWhiteSpace(script[i + 2])))
                {
                    batches.Add(script.Substring(start, i - start));
                    start = i + 2;
                }
            }
            batches.Add(script.Substring(start));
            return batches.FindAll(b => b.Trim().Length > 0).ToArray();
        }
    }
}
