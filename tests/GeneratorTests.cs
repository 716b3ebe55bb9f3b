/*
 * Tests that a form and tab built by FormGenerator and TabGenerator, once added to a renamed copy
 * of the example model and compiled, load records, track pending changes, and write edits and
 * inserts back to the database. They also check that the example model's Game form saves games and
 * their attachments. Each test gets its own ExampleModel from the constructor, which also points
 * the static GlobalSystemSettings at that model; Dispose clears those settings. GenerateEvents
 * must run before a generated form is loaded, because it inserts the rows the tests read and
 * compiles the assembly that holds the forms.
 */
using System;
using System.IO;
using System.Windows.Forms;
using BrineBex.ModelEngine.DatabaseTools;
using BrineBex.ModelEngine.FolderTools;
using BrineBex.ModelEngine.FormTools;
using BrineBex.RenveTia.Objects;
using Xunit;

namespace BrineBex.Tests
{
    /// <summary>
    /// FormGenerator and TabGenerator on a copy of the example model: the Events folder's form
    /// with its Event Description tab, both generated, added to the model and compiled; and the
    /// Game form the example model ships, which FormGenerator wrote.
    /// </summary>
    public class GeneratorTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance of this class for each test, so every test works on its own
        /// copy of the example model, disposed in Dispose.
        /// </summary>
        private readonly ExampleModel model = new ExampleModel();
        /// <summary>
        /// Keys of the club, event and event description rows that GenerateEvents inserts; the
        /// tests compare the saved rows against them.
        /// </summary>
        private Guid club, evnt, comment;

        public GeneratorTests()
        {
            // A model name of its own gives the compiled forms an assembly name no earlier test
            // has loaded into this process, so its types are the ones generated here.
            model.Edit("<Model Name=\"CricketClub\"", "<Model Name=\"Gen" + Guid.NewGuid().ToString("N") + "\"");
            // Adds a Dress_Code VARCHAR(50) column with no Null attribute after EndTime in the
            // Event table, so the generated form gets a tb_Dress_Code box that the first test
            // fills and reads back.
            model.Edit("<Column Name=\"EndTime\" Type=\"DATETIME\" Null=\"false\" />", "<Column Name=\"EndTime\" Type=\"DATETIME\" Null=\"false\" />\n      <Column Name=\"Dress_Code\" Type=\"VARCHAR\" Length=\"50\" />");
            // Runs after both edits, so whatever Connect reads from the model file already has the
            // new model name and the extra column.
            model.Connect(true);
            // The generators write into the model folder; tabs find their table's columns
            // through the model file, and Game_Attachments its images in the model folder.
            GlobalSystemSettings.SystemFolderPath = Path.GetDirectoryName(model.ModelFile);
            GlobalSystemSettings.ModelFilePath = model.ModelFile;
        }

        public void Dispose()
        {
            // These settings are static and shared by every test in the process, so they are reset
            // before the model's folder is disposed.
            GlobalSystemSettings.SystemFolderPath = null;
            GlobalSystemSettings.ModelFilePath = null;
            model.Dispose();
        }

        /// <summary>
        /// Generates Events (a field per column, ClubID a list of clubs, and the Event
        /// Description tab) and Event_Description, adds both to the model, saves it, compiles.
        /// </summary>
        private FormEngine GenerateEvents()
        {
            // The club is inserted first because Event.ClubID refers to it, and the event comes
            // before its description, whose EventID refers to the event.
            club = Insert("Club", new[] { "Name", "Abbrev", "IsManaged" }, "Dunes CC", "DCC", true);
            evnt = Insert("Event", new[] { "ClubID", "Name", "Location", "StartTime", "EndTime" }, club.ToString(), "Quiz night", "Clubrooms", new DateTime(2024, 3, 1, 19, 0, 0), new DateTime(2024, 3, 1, 22, 0, 0));
            // CommentNumber 0 and the comment text are what the tab test later finds in grid cell
            // 3 and in the saved row.
            comment = Insert("EventDescription", new[] { "EventID", "CommentNumber", "Comment" }, evnt.ToString(), 0, "Bring a plate");

            TableDefinition table = new DBStructureEngine(model.ModelFile).GetTableByName("Event");
            FormGenerator form = new FormGenerator("Events", new FolderEngine(model.ModelFile).GetFolderDefinitionByName("Events"), table);
            // Starting at 1 gives column 0 no field; i is passed on as each input's index, so the
            // fields follow the table's column order.
            for (int i = 1; i < table.ColumnCount; i++)
            {
                ColumnDefinition column = table.ColumnArray[i];
                form.AddComponent_Label(column.Name);
                // A foreign key column becomes a combo box filled from the referenced table,
                // showing its Name column and using the referenced key column as the value, so
                // ClubID lists clubs by name.
                if (column.ForeignKey != null)
                {
                    form.AddComponent_ComboBox(column.Name, i);
                    form.AddDefaultValues(column.Name, column.ForeignKey.Table, "Name", column.ForeignKey.Column);
                }
                else if (column.Type == ColumnType.Datetime)
                    form.AddComponent_DateTimePicker(column.Name, i);
                else
                    form.AddComponent_TextBox(column.Name, column.Length, i);
            }
            // Links a tab to EventDescription rows through their EventID column; the tab test
            // finds the tab control by this same "Event Description" name.
            form.AddTab("Event Description", "EventDescription", "EventID", 0);

            TabGenerator tab = new TabGenerator("Event_Description", "Event Description");
            // Columns are added in the order ID, EventID, CommentNumber, Comment, which makes
            // Comment cell 3 of each grid row in the tab test.
            tab.AddColumn_Id("ID");
            tab.AddColumn_Id("EventID");
            tab.AddColumn_TextBox("CommentNumber");
            tab.AddColumn_TextBox("Comment");

            // A form's Resource entries are kept when the model is saved.
            string image = Path.Combine(Path.GetDirectoryName(model.ModelFile), "Images", "OK.bmp");
            model.Edit("File=\"Forms/Game.cs\">", "File=\"Forms/Game.cs\">\n      <Resource>" + image + "</Resource>");
            FormEngine engine = new FormEngine(model.ModelFile);
            engine.AddFormDefinition(form.WriteSourceCode());
            engine.AddFormDefinition(tab.WriteSourceCode());
            engine.SaveModelFile();
            // The model file now names the tab's source file, and the Resource line written into
            // it before this FormEngine read it is still there after the save.
            Assert.Contains("Event_Description_Form.cs", File.ReadAllText(model.ModelFile));
            Assert.Contains("<Resource>" + image + "</Resource>", File.ReadAllText(model.ModelFile));
            // A new FormEngine reads the model file back from disk, so the compile uses the saved
            // definitions and not only the ones held in memory.
            engine = new FormEngine(model.ModelFile);
            engine.CompileNewAssembly();
            return engine;
        }

        [Fact]
        public void GeneratedForm_OpensARecord_SavesAnEdit_AndAddsUnderItsParent()
        {
            FormEngine engine = GenerateEvents();

            // The object array carries the record key as a string, and the form opens that event.
            UserControl events = engine.LoadControl("Events", new object[] { evnt.ToString() });
            // The form's type must come from an assembly under this test's model folder, so it is
            // the one compiled just now and not a same-named assembly loaded earlier.
            Assert.StartsWith(model.Folder, events.GetType().Assembly.Location);
            Assert.Equal("Quiz night", Find<TextBox>(events, "tb_Name").Text);
            // A freshly loaded record has no pending changes; one text edit is enough to set the
            // flag, and Save clears it.
            Assert.False(((GeneratedForm)events).ChangesPending());
            Find<TextBox>(events, "tb_Name").Text = "Trivia night";
            Assert.True(((GeneratedForm)events).ChangesPending());
            Find<TextBox>(events, "tb_Dress_Code").Text = "Smart";
            ((GeneratedForm)events).Save();
            Assert.False(((GeneratedForm)events).ChangesPending());
            // ClubID comes back as the club's Guid, so the combo box kept its value through the
            // save while Name and Dress_Code took the edits.
            object[] row = Row("Event", "Name, ClubID, Location, Dress_Code", " WHERE ID = @p0", evnt);
            Assert.Equal(new object[] { "Trivia night", club, "Clubrooms", "Smart" }, row);

            // A new record under the club: ParentKey picks the club, Save inserts the row
            UserControl added = engine.LoadControl("Events");
            ((GeneratedForm)added).ParentKey = club.ToString();
            Find<TextBox>(added, "tb_Name").Text = "Working bee";
            ((GeneratedForm)added).Save();
            // Only Name and ParentKey were set on this form; Row's Assert.Single also checks that
            // exactly one event has that name.
            Assert.Equal(new object[] { club }, Row("Event", "ClubID", " WHERE Name = @p0", "Working bee"));

            // A record with NULL fields opens with them empty or at their defaults
            Guid bare = Insert("Event", new[] { "ClubID", "Name", "StartTime", "EndTime" }, club.ToString(), "Open day", DateTime.Today, DateTime.Today);
            UserControl opened = engine.LoadControl("Events", new object[] { bare.ToString() });
            // The NULL Location shows as an empty string rather than failing the load.
            Assert.Equal(new[] { "Open day", "" }, new[] { Find<TextBox>(opened, "tb_Name").Text, Find<TextBox>(opened, "tb_Location").Text });
        }

        [Fact]
        public void GeneratedTab_ShowsItsRows_AndAnEditIsSavedWithItsRecord()
        {
            FormEngine engine = GenerateEvents();

            UserControl events = engine.LoadControl("Events", new object[] { evnt.ToString() });
            UserControl tab = Find<UserControl>(events, "Event Description");
            Assert.IsAssignableFrom<GeneratedTab>(tab);
            // A new instance of the tab's type, built with an empty argument array and outside any
            // form, has the generated size of 750 by 600.
            Assert.Equal(new System.Drawing.Size(750, 600), ((Control)Activator.CreateInstance(tab.GetType(), new object[] { new object[0] })).Size);
            DataGridView grid = Find<DataGridView>(tab, "_dataGridView");
            // Only the single description row inserted for this event appears in the grid.
            Assert.Equal(1, grid.Rows.Count);
            Assert.Equal("Bring a plate", grid.Rows[0].Cells[3].Value);
            Assert.False(((GeneratedTab)tab).ChangesPending());

            grid.Rows[0].Cells[3].Value = "Bring a plate and a chair";
            Assert.True(((GeneratedTab)tab).ChangesPending());
            // An edit inside the tab also makes the owning form report pending changes, and the
            // form's Save is what writes the tab's row.
            Assert.True(((GeneratedForm)events).ChangesPending());
            ((GeneratedForm)events).Save();
            Assert.False(((GeneratedForm)events).ChangesPending());
            // The row is read back by the description's own key; EventID and CommentNumber are
            // unchanged, and only Comment took the edit.
            Assert.Equal(new object[] { evnt, 0, "Bring a plate and a chair" }, Row("EventDescription", "EventID, CommentNumber, Comment", " WHERE ID = @p0", comment));
        }

        [Fact]
        public void ShippedGameForm_AddsAGame_AndSavesAnAttachmentWithIt()
        {
            FormEngine engine = new FormEngine(model.ModelFile);
            // Loads the Game form that is already compiled for the example model instead of
            // compiling; nothing is generated in this test.
            engine.LoadExistingAssembly();
            Assert.Equal("Game", engine.GetDefinitionByFolderName("Game").Name);

            UserControl game = engine.LoadControl("Game");
            Find<DateTimePicker>(game, "dtp_GameDate1").Value = new DateTime(2024, 1, 13);
            ((GeneratedForm)game).Save();
            // The Game table is read with no where clause and the first row is taken as the game
            // just saved; element 0 is its ID and element 1 is GameDate1.
            object[] saved = (object[])GlobalObjectsSQL.ExecuteSingleTableRead(new[] { "ID", "GameDate1" }, "Game", "")[0];
            // Only the date is compared, since the picker's value can also hold a time of day.
            Assert.Equal(new DateTime(2024, 1, 13), ((DateTime)saved[1]).Date);

            // A game with no date opens
            Guid undated = Insert("Game", new[] { "GameDate1" }, DBNull.Value);
            // Opening the undated game must not by itself count as a change.
            Assert.False(((GeneratedForm)engine.LoadControl("Game", new object[] { undated.ToString() })).ChangesPending());

            // Attachments are a tab of a saved game: open it, add one as the Add button does
            game = engine.LoadControl("Game", new object[] { saved[0].ToString() });
            Assert.Equal(new DateTime(2024, 1, 13), Find<DateTimePicker>(game, "dtp_GameDate1").Value.Date);
            UserControl attachments = Find<UserControl>(game, "Game_Attachments");
            Find<TextBox>(attachments, "tb_Name").Text = "Scorebook";
            Find<TextBox>(attachments, "tb_Path").Text = "/scans/scorebook.pdf";
            // Index 0 of cb_Type is saved as the FileType "Document", as the row check below
            // shows.
            Find<ComboBox>(attachments, "cb_Type").SelectedIndex = 0;
            // The click handler is non-public, so it is called through reflection with a null
            // sender and null event args.
            attachments.GetType().GetMethod("b_AddAttachment_Click", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(attachments, new object[] { null, null });
            Assert.True(((GeneratedForm)game).ChangesPending());
            ((GeneratedForm)game).Save();
            // With no where clause, Row's Assert.Single requires this attachment to be the only
            // row in GameAttachments, linked by GameID to the saved game.
            Assert.Equal(new object[] { saved[0], "Scorebook", "Document", "/scans/scorebook.pdf" }, Row("GameAttachments", "GameID, Name, FileType, FilePath", ""));

            // Deleted from the menu of the reopened game, the attachment is a change and goes
            game = engine.LoadControl("Game", new object[] { saved[0].ToString() });
            // The game is hosted in a shown Form while the attachment row is deleted, and it is
            // saved inside the using block before the host and its controls are disposed.
            using (Form host = new Form { Controls = { game } })
            {
                host.Show();
                Dialogs.DeleteRow(Find<UserControl>(game, "Game_Attachments"), 0);
                Assert.True(((GeneratedForm)game).ChangesPending());
                ((GeneratedForm)game).Save();
            }
            // After the save, GameAttachments has no rows at all.
            Assert.Empty(ExampleModel.Query("SELECT ID FROM GameAttachments"));
        }

        private static Guid Insert(string table, string[] columns, params object[] values)
        {
            // ExecuteSingleRowInsert is asked to return the ID column, and its result is turned
            // into a Guid through its string form.
            return new Guid(GlobalObjectsSQL.ExecuteSingleRowInsert(table, columns, values, "ID").ToString());
        }

        private static object[] Row(string table, string columns, string where, params object[] values)
        {
            // Assert.Single makes each Row call also check that the query returns exactly one row;
            // the values fill the @p0 placeholder used in where.
            return Assert.Single(ExampleModel.Query("SELECT " + columns + " FROM " + table + where, values));
        }

        private static T Find<T>(Control parent, string name) where T : Control
        {
            // Searches all descendants, so controls inside tabs and panels are found; the first
            // match is used and must be of type T.
            Control[] found = parent.Controls.Find(name, true);
            Assert.NotEmpty(found);
            return Assert.IsAssignableFrom<T>(found[0]);
        }
    }
}
