/*
 * Exercises the database layer against an ExampleModel that each test creates for itself.
 * DBStructureEngine creates, validates, updates, detaches, attaches and deletes the model's
 * database. GlobalObjectsSQL inserts, updates, reads and runs scripts over the connection that
 * model.Connect leaves in place. Where a test needs a difference, it edits the model file's text
 * and then builds a new DBStructureEngine from ModelFile so the edit is read. Validation and the
 * update script both return null when database and model agree, and the tests use that as the
 * check that an update is complete.
 */
using System;
using System.IO;
using System.Linq;
using BrineBex.ModelEngine.DatabaseTools;
using BrineBex.RenveTia.Logs;
using BrineBex.RenveTia.Objects;
using Xunit;

namespace BrineBex.Tests
{
    /// <summary>
    /// There is no fixture: each test opens and disposes its own ExampleModel and works on that
    /// model's database.
    /// </summary>
    public class DatabaseTests
    {
        [Fact]
        public void Create_BuildsDatabaseFileTablesAndForeignKeys()
        {
            using (ExampleModel model = new ExampleModel())
            {
                // Connect(false) returns an engine without creating the database, as the next
                // assertion shows; UpdateDatabaseAgainstModel then creates it.
                DBStructureEngine engine = model.Connect(false);
                Assert.False(engine.CheckDatabaseExists());
                engine.UpdateDatabaseAgainstModel();

                Assert.True(engine.CheckDatabaseExists());
                // The data file is named after the model and placed in a folder of that name under
                // the model folder.
                Assert.True(File.Exists(Path.Combine(model.Folder, "CricketClub", "CricketClub.mdf")));
                Assert.Null(engine.ValidateDatabaseAgainstModel());
                ForeignKey key = engine.GetTableByName("Team").ColumnArray.First(c => c.Name == "ClubID").ForeignKey;
                Assert.Equal("Club", key.Table);
                Assert.Equal("ID", key.Column);
                // The constraint name joins table, column, referenced table and referenced column.
                Assert.True(GlobalObjectsSQL.CheckObjectExists("FK_Team_ClubID_Club_ID", "FOREIGN_KEY_CONSTRAINT"));
                // A Team whose ClubID matches no Club row is refused, so the key is enforced in
                // the database and not only recorded in the model.
                Assert.ThrowsAny<Exception>(() => GlobalObjectsSQL.ExecuteSingleRowInsert("Team",
                    new[] { "ClubID", "Name", "IsManaged" }, new object[] { Guid.NewGuid().ToString(), "Orphans", false }, "ID"));
            }
        }

        [Fact]
        public void Create_NumbersTheFileWhenTheMdfExists()
        {
            using (ExampleModel model = new ExampleModel())
            {
                // An empty file already holds the default name, so creation picks
                // CricketClub(1).mdf rather than reuse that name.
                File.WriteAllText(Path.Combine(model.Folder, "CricketClub", "CricketClub.mdf"), "");
                DBStructureEngine engine = model.Connect(true);
                Assert.True(engine.CheckDatabaseExists());
                Assert.True(File.Exists(Path.Combine(model.Folder, "CricketClub", "CricketClub(1).mdf")));
            }
        }

        [Fact]
        public void Validate_NamesEachDifference()
        {
            using (ExampleModel model = new ExampleModel())
            {
                model.Connect(true);
                // Edit replaces text in the model file; here it inserts an Umpire table, which the
                // database lacks, before Period.
                model.Edit("<Table Name=\"Period\">", "<Table Name=\"Umpire\"><Column Name=\"ID\" Type=\"GUID\" Null=\"false\" /></Table><Table Name=\"Period\">");
                // Venue's Comments becomes INT, Latitude loses Null="false" and so should be
                // nullable, and Altitude is added.
                model.Edit("<Column Name=\"Comments\" Type=\"VARCHAR\" Length=\"255\" />\n      <Column Name=\"Latitude\" Type=\"FLOAT\" Null=\"false\" />",
                    "<Column Name=\"Comments\" Type=\"INT\" />\n      <Column Name=\"Latitude\" Type=\"FLOAT\" />\n      <Column Name=\"Altitude\" Type=\"FLOAT\" />");
                string[] errors = new DBStructureEngine(model.ModelFile).ValidateDatabaseAgainstModel();

                // The array is compared in order, so the order of messages is asserted too. A
                // missing table is followed by each of its missing columns, and type names appear
                // in lower case.
                Assert.Equal(new[]
                {
                    "Table \"Umpire\" doesn't exist.",
                    "Table \"Umpire\": Column \"ID\" doesn't exist.",
                    "Table \"Venue\": Column \"Comments\" type is incorrect: Should be \"int\", is \"varchar\"",
                    "Table \"Venue\": Column \"Latitude\": nullable should be \"True\", is \"False\"",
                    "Table \"Venue\": Column \"Altitude\" doesn't exist.",
                }, errors);
            }
        }

        [Fact]
        public void Update_AltersColumnsAndKeepsRowsAndConstraints()
        {
            using (ExampleModel model = new ExampleModel())
            {
                model.Connect(true);
                // Passing "ID" as the last argument returns that column's value for the new row;
                // the next line passes null and ignores the result.
                object club = GlobalObjectsSQL.ExecuteSingleRowInsert("Club", new[] { "Name", "Abbrev", "IsManaged" }, new object[] { "Bute", "BCC", true }, "ID");
                GlobalObjectsSQL.ExecuteSingleRowInsert("Team", new[] { "ClubID", "Name", "Abbrev", "IsManaged" }, new object[] { club, "Firsts", "1st", true }, null);
                // Team's Abbrev grows from 10 to 20 characters and becomes NOT NULL with default
                // 'T', and a nullable INT column, Founded, is added.
                model.Edit("<Column Name=\"Abbrev\" Type=\"VARCHAR\" Length=\"10\" />", "<Column Name=\"Abbrev\" Type=\"VARCHAR\" Length=\"20\" Null=\"false\" Default=\"T\" />\n      <Column Name=\"Founded\" Type=\"INT\" />");
                DBStructureEngine engine = new DBStructureEngine(model.ModelFile);

                // The script is a string array with one statement per element, checked here by
                // exact text.
                string[] script = engine.GetUpdateScriptDatabaseAgainstModel();
                Assert.Contains("Alter table [dbo].[Team] Add Founded int NULL", script);
                Assert.Contains("Alter table [dbo].[Team] Alter Column Abbrev varchar(20) NOT NULL", script);
                engine.UpdateDatabaseAgainstModel();

                Assert.Null(engine.ValidateDatabaseAgainstModel());
                // After the update the script is null, so a second update has nothing left to run.
                Assert.Null(engine.GetUpdateScriptDatabaseAgainstModel());
                object[] team = (object[])GlobalObjectsSQL.ExecuteSingleTableRead(new[] { "Name", "Abbrev", "Founded" }, "Team", "")[0];
                // The existing row keeps its Abbrev of "1st" and gets NULL in the new column.
                Assert.Equal(new object[] { "Firsts", "1st", DBNull.Value }, team);
                GlobalObjectsSQL.ExecuteSingleRowInsert("Team", new[] { "ClubID", "Name", "IsManaged" }, new object[] { club, "Seconds", true }, null);
                // A row inserted without Abbrev takes the default 'T'.
                Assert.Equal("T", ExampleModel.Query("SELECT Abbrev FROM Team WHERE Name = @p0", "Seconds")[0][0]);
                // Deleting clubs fails while Team rows refer to them, which shows the foreign key
                // survived the column changes.
                Assert.ThrowsAny<Exception>(() => GlobalObjectsSQL.ExecuteNonQueryCommand("DELETE FROM Club"));

                // A column whose default stays changes: the default goes before the column is altered.
                model.Edit("Length=\"20\" Null=\"false\" Default=\"T\"", "Length=\"30\" Null=\"false\" Default=\"T\"");
                engine = new DBStructureEngine(model.ModelFile);
                // The whole array must match, so the exact text must stay as shown, including the
                // doubled space in the ADD statement, and so must the order: drop, alter, add.
                Assert.Equal(new[] { "Alter table [Team] DROP CONSTRAINT [DF_Team_Abbrev]", "Alter table [dbo].[Team] Alter Column Abbrev varchar(30) NOT NULL",
                    "Alter table [Team] ADD  CONSTRAINT [DF_Team_Abbrev] DEFAULT ('T') for [Abbrev]" }, engine.GetUpdateScriptDatabaseAgainstModel());
                engine.UpdateDatabaseAgainstModel();
                Assert.Null(engine.ValidateDatabaseAgainstModel());
            }
        }

        [Fact]
        public void DeleteDetachAttach()
        {
            using (ExampleModel model = new ExampleModel())
            {
                DBStructureEngine engine = model.Connect(true);
                string file = Path.Combine(model.Folder, "CricketClub", "CricketClub.mdf");

                // Detaching leaves the .mdf on disk, so the database can be attached again by
                // path.
                Assert.True(engine.DetachDatabase());
                Assert.True(File.Exists(file));
                engine.AttachDatabase(file);
                Assert.True(engine.CheckDatabaseExists());
                Assert.Null(engine.ValidateDatabaseAgainstModel());

                // Deleting removes the file as well, so a later attach of that path throws.
                Assert.True(engine.DeleteDatabase());
                Assert.False(File.Exists(file));
                Assert.False(engine.CheckDatabaseExists());
                Assert.ThrowsAny<Exception>(() => engine.AttachDatabase(file));
            }
        }

        [Fact]
        public void Rows_InsertUpdateAndRead()
        {
            using (ExampleModel model = new ExampleModel())
            {
                model.Connect(true);
                // Asking for "ID" back returns the new row's key as a Guid.
                object id = GlobalObjectsSQL.ExecuteSingleRowInsert("Venue", new[] { "Name", "Latitude", "Longitude" }, new object[] { "Oval", -33.5, 151.25 }, "ID");
                Assert.IsType<Guid>(id);
                GlobalObjectsSQL.ExecuteSingleRowInsert("Venue", new[] { "Name", "Latitude", "Longitude" }, new object[] { "Park", 1.0, 2.0 }, null);
                // With a key column and value, the update changes that one row; the next call
                // passes a whole condition instead. The quote in "it's flat" reads back unchanged.
                GlobalObjectsSQL.ExecuteSingleRowUpdate("Venue", new[] { "Location" }, new object[] { "North" }, "ID", id.ToString());
                GlobalObjectsSQL.ExecuteSingleRowUpdate("Venue", new[] { "Comments" }, new object[] { "it's flat" }, "Name = 'Park'");

                // Rows come ordered by Name DESC, so Park precedes Oval. Columns never set read
                // back as DBNull.Value, and FLOAT columns read back as double.
                object[] rows = GlobalObjectsSQL.ExecuteSingleTableRead(new[] { "Name", "Location", "Comments", "Latitude" }, "Venue", "", "Name DESC");
                Assert.Equal(new object[] { "Park", DBNull.Value, "it's flat", 1.0 }, (object[])rows[0]);
                Assert.Equal(new object[] { "Oval", "North", DBNull.Value, -33.5 }, (object[])rows[1]);
                // A null column list reads every column; the first one is ID, which is matched
                // here against the returned key.
                Assert.Equal(id, ((object[])GlobalObjectsSQL.ExecuteSingleTableRead(null, "Venue", "Name = 'Oval'")[0])[0]);

                // A fixed time, so the DateTime read back can be compared exactly.
                DateTime start = new DateTime(2026, 12, 14, 10, 30, 0);
                object club = GlobalObjectsSQL.ExecuteSingleRowInsert("Club", new[] { "Name", "Abbrev", "IsManaged" }, new object[] { "Bute", "BCC", true }, "ID");
                GlobalObjectsSQL.ExecuteSingleRowInsert("Event", new[] { "ClubID", "Name", "StartTime", "EndTime" }, new object[] { club.ToString(), "Dinner", start, start.AddHours(2) }, null);
                // The scalar query returns the ID of the only Event row.
                GlobalObjectsSQL.ExecuteSingleRowInsert("EventDescription", new[] { "EventID", "CommentNumber" }, new object[] { GlobalObjectsSQL.ExecuteScalarQueryCommand("SELECT ID FROM Event"), 3 }, null);
                // The table argument can be a join expression; the bit, datetime and int columns
                // come back as bool, DateTime and int.
                Assert.Equal(new object[] { true, start, 3 }, (object[])GlobalObjectsSQL.ExecuteSingleTableRead(new[] { "IsManaged", "StartTime", "CommentNumber" },
                    "Club join Event on Event.ClubID = Club.ID join EventDescription on EventDescription.EventID = Event.ID", "")[0]);
                // When no row matches, the scalar query returns null; the doubled quote keeps
                // Lord's inside the literal.
                Assert.Null(GlobalObjectsSQL.ExecuteScalarQueryCommand("SELECT Name FROM Venue WHERE Name = 'Lord''s'"));
            }
        }

        [Fact]
        public void Script_RunsBatchBetweenGoWords()
        {
            using (ExampleModel model = new ExampleModel())
            {
                model.Connect(true);
                // GO on its own line and a trailing " GO" each end a batch, but the "go" inside
                // the string 'go on' does not.
                GlobalObjectsSQL.ExecuteNonQueryCommand("INSERT INTO Period (Name) VALUES ('go on')\nGO\nINSERT INTO Period (Name) VALUES ('Summer') GO");
                Assert.Equal(new object[] { new object[] { "go on" }, new object[] { "Summer" } },
                    GlobalObjectsSQL.ExecuteSingleTableRead(new[] { "Name" }, "Period", null, "Name"));
            }
        }

        [Fact]
        public void TestConnection_NoProvider_IsFalse()
        {
            // With no provider, the connection test returns false rather than throwing.
            Assert.False(GlobalObjectsSQL.TestConnection(null));
        }

        [Fact]
        public void LogSql_WritesEachStatement()
        {
            using (ExampleModel model = new ExampleModel())
            {
                DBStructureEngine engine = model.Connect(true);
                // The log is written next to the model, and LogSql makes each statement get
                // written to it. Close flushes the file before it is read.
                LogWriter.SetFilePath(engine.ModelPath);
                GlobalSystemSettings.LogSql = true;
                GlobalObjectsSQL.ExecuteSingleTableRead(new[] { "Name" }, "Club", "");
                LogWriter.Close();
                // Each logged statement follows "Sql" and a tab. An empty condition adds no WHERE
                // clause, so the text ends at the table name.
                Assert.Contains(File.ReadAllLines(Path.Combine(model.Folder, "CricketClub", LogWriter.FileName)), l => l.Contains("Sql\tSELECT Name FROM Club"));
            }
        }
    }
}
