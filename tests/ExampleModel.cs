using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BrineBex.ModelEngine.DatabaseTools;
using BrineBex.RenveTia.Objects;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BrineBex.Tests
{
    /// <summary>
    /// A copy of the built example model in a temporary folder, with the SQL Server stand-in's
    /// catalog there too; the folder goes when the test is done, and the registry's CricketClub
    /// entry, which the program writes on opening the model, is put back as it was.
    /// </summary>
    public sealed class ExampleModel : IDisposable
    {
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "brinebex-" + Guid.NewGuid().ToString("N"));
        public readonly string ModelFile;
        readonly string registered;

        public ExampleModel()
        {
            GlobalRegistrySettings.Load();
            int index = Array.IndexOf(GlobalRegistrySettings.ModelNames, "CricketClub");
            registered = index < 0 ? null : GlobalRegistrySettings.ModelPaths[index];
            string source = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CricketClub");
            foreach (string file in Directory.GetFiles(source, "*", SearchOption.AllDirectories))
            {
                string target = Path.Combine(Folder, "CricketClub", file.Substring(source.Length + 1));
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(file, target);
            }
            ModelFile = Path.Combine(Folder, "CricketClub", "CricketClub.esm");
            SqlServer.SqlServerFactory.DataFolder = Path.Combine(Folder, "master");
            Directory.CreateDirectory(SqlServer.SqlServerFactory.DataFolder);
        }

        /// <summary>
        /// Opens the model's database as the main window does, creating it first when asked.
        /// </summary>
        public DBStructureEngine Connect(bool create)
        {
            DBStructureEngine engine = new DBStructureEngine(ModelFile);
            GlobalSystemSettings.DatabaseName = engine.DatabaseName;
            GlobalObjectsSQL.SetConnectionString(engine.GetDefaultProvider());
            if (create) engine.UpdateDatabaseAgainstModel();
            return engine;
        }

        /// <summary>Inserts a row (columns separated by commas) and returns its new ID.</summary>
        public static string Insert(string table, string columns, params object[] values)
        {
            return GlobalObjectsSQL.ExecuteSingleRowInsert(table, columns.Split(','), values, "ID").ToString();
        }

        /// <summary>The rows of a query whose values are the parameters @p0, @p1, ...</summary>
        public static object[][] Query(string sql, params object[] values)
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            for (int i = 0; i < values.Length; i++) parameters["@p" + i] = values[i];
            return GlobalObjectsSQL.ExecuteReaderQueryCommand(sql, parameters).Cast<object[]>().ToArray();
        }

        public void Edit(string oldText, string newText)
        {
            string text = File.ReadAllText(ModelFile);
            Assert.Contains(oldText, text);
            File.WriteAllText(ModelFile, text.Replace(oldText, newText));
        }

        public void Dispose()
        {
            global::BrineBex.RenveTia.Logs.LogWriter.Close();
            GlobalSystemSettings.DatabaseName = null;
            GlobalSystemSettings.LogSql = false;
            GlobalObjectsSQL.SetConnectionString(null);
            if (registered == null) GlobalRegistrySettings.DeleteModelKey("CricketClub");
            else GlobalRegistrySettings.CreateNewModelKey("CricketClub", registered);
            Directory.Delete(Folder, true);
        }
    }
}
