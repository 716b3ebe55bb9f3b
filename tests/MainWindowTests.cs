using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BrineBex.ModelEngine.DatabaseTools;
using BrineBex.ModelEngine.FolderTools;
using BrineBex.ModelEngine.FormTools;
using BrineBex.RenveTia.Objects;
using Xunit;
using static BrineBex.Tests.ExampleModel;

namespace BrineBex.Tests
{
    /// <summary>
    /// One copy of the example model for the class: its forms compiled once, its database created
    /// and seeded (a Condition on Club's Events sub-folder: shown for managed clubs only).
    /// </summary>
    public sealed class MainWindowFixture : IDisposable
    {
        public readonly ExampleModel Model = new ExampleModel();
        public readonly string Summer, Alpha, Zeta, Coach;

        public MainWindowFixture()
        {
            // The Condition goes into the model file before the database is connected and the
            // forms are loaded, so every window opened later reads it. Alpha (IsManaged true) then
            // shows an Events sub-folder and Zeta does not.
            Model.Edit("Name=\"Events\" Column=\"ClubID\" ForeignColumn=\"ID\"", "Name=\"Events\" Column=\"ClubID\" ForeignColumn=\"ID\" Condition=\"IsManaged = 1\"");
            Model.Connect(true);
            new FormEngine(Model.ModelFile).LoadExistingAssembly();

            Summer = Insert("Period", "Name", "Summer");
            string winter = Insert("Period", "Name", "Winter");
            string season = Insert("Season", "Year,PeriodID", 2026, Summer);
            // The 2025 Winter season is inserted after 2026 Summer. The tree must still list it
            // first.
            Insert("Season", "Year,PeriodID", 2025, winter);
            string league = Insert("League", "Name,SeasonID", "Premier", season);
            string grade = Insert("Grade", "LeagueID,Name,IsJunior", league, "A Grade", false);
            // Zeta is inserted before Alpha, so the ordinal order checked in the tree test cannot
            // come from insertion order.
            Zeta = Insert("Club", "Name,Abbrev,IsManaged", "Zeta", "Z", false);
            Alpha = Insert("Club", "Name,Abbrev,IsManaged", "Alpha", "A", true);
            Insert("Team", "ClubID,GradeID,Name,IsManaged", Alpha, grade, "Alpha 1sts", true);
            // Coach's ID is reused by the import test as a row that already exists.
            Coach = Insert("StaffMembers", "ClubID,DisplayName", Alpha, "Coach");
        }

        /// <summary>A copy of the model file beside it (same forms), with one text replaced.</summary>
        public string Copy(string name, string oldText, string newText)
        {
            string file = Path.Combine(Path.GetDirectoryName(Model.ModelFile), name + ".esm");
            // If oldText is not in the file, Replace changes nothing and the copy is silently
            // identical. Passing "<Options>" for both texts is a deliberate way to get an
            // unchanged copy under a new name.
            File.WriteAllText(file, File.ReadAllText(Model.ModelFile).Replace(oldText, newText));
            return file;
        }

        public void Dispose()
        {
            Model.Dispose();
        }
    }

    public class MainWindowTests : IClassFixture<MainWindowFixture>
    {
        readonly MainWindowFixture fx;

        public MainWindowTests(MainWindowFixture fixture)
        {
            fx = fixture;
        }

        internal static T Field<T>(object owner, string name)
        {
            // A wrong field name makes GetField return null, which fails with
            // NullReferenceException rather than an assertion message.
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
        }

        static TreeView Tree(Form window) { return Field<TreeView>(window, "treeView_Folders"); }
        static Control Panel(Form window) { return Field<SplitContainer>(window, "splitContainer1").Panel2; }
        static void Click(object owner, string handler) { Dialogs.Call(owner, handler, null, EventArgs.Empty); }
        static string[] Texts(TreeNodeCollection nodes) { return nodes.Cast<TreeNode>().Select(n => n.Text).ToArray(); }
        static TreeNode Node(TreeNodeCollection nodes, string text) { return nodes.Cast<TreeNode>().Single(n => n.Text == text); }
        static object[] Rows(string sql, params object[] values) { return Query(sql, values); }
        static T Get<T>(object owner, string name) { return (T)Dialogs.Get(owner, name); }

        static TreeNode Select(Form window, params string[] path)
        {
            TreeNodeCollection nodes = Tree(window).Nodes;
            TreeNode node = null;
            foreach (string text in path)
            {
                node = Node(nodes, text);
                // Each level is selected before its Nodes are read, so the walk also reaches
                // children the window adds only when a node is selected. Node uses Single, so a
                // missing or duplicated text throws.
                Tree(window).SelectedNode = node;
                nodes = node.Nodes;
            }
            return node;
        }

        /// <summary>Shown, as the tree raises its selection events only then.</summary>
        static Form Open(string file)
        {
            Form window = new global::BrineBex.BrineBex(file);
            window.Show();
            return window;
        }

        /// <summary>A file in the fixture's folder, which goes with it.</summary>
        string Temp(string name)
        {
            return Path.Combine(fx.Model.Folder, Guid.NewGuid().ToString("N") + name);
        }

        [Fact]
        public void WithoutModel_ModelCommandsAreDisabled()
        {
            using (Form window = new global::BrineBex.BrineBex())
            {
                foreach (string name in new[] { "closeToolStripMenuItem", "importToolStripMenuItem", "exportToolStripMenuItem", "optionsToolStripMenuItem" })
                    Assert.False(Field<ToolStripMenuItem>(window, name).Enabled, name);
                foreach (string name in new[] { "tsb_Item_Add", "tsb_Item_Delete", "tsb_Export", "tsb_Control_Save", "tsb_Control_Cancel", "tsb_ReportsView" })
                    Assert.False(Field<ToolStripButton>(window, name).Enabled, name);
            }
        }

        [Fact]
        public void RecentModels_FollowRegistryKeys()
        {
            // A unique name keeps this key apart from real entries and from other runs. The path
            // is only stored, never opened.
            string name = "Test" + Guid.NewGuid().ToString("N");
            GlobalRegistrySettings.CreateNewModelKey(name, "/tmp/" + name + ".esm");
            try
            {
                GlobalRegistrySettings.Load();
                int index = Array.IndexOf(GlobalRegistrySettings.ModelNames, name);
                Assert.True(index >= 0);
                Assert.Equal("/tmp/" + name + ".esm", GlobalRegistrySettings.ModelPaths[index]);
                using (Form window = new global::BrineBex.BrineBex())
                    Assert.Contains(Field<ToolStripMenuItem>(window, "recentToolStripMenuItem").DropDownItems.Cast<ToolStripItem>(), i => i.Text == name);
            }
            finally
            {
                // The key is removed even when an assertion fails, and the reload below checks
                // that it is gone.
                GlobalRegistrySettings.DeleteModelKey(name);
            }
            GlobalRegistrySettings.Load();
            Assert.DoesNotContain(name, GlobalRegistrySettings.ModelNames);
        }

        [Fact]
        public void Open_UnreachableServerOrNoDatabase_OptionsUpdateCreatesIt()
        {
            using (Dialogs dialogs = new Dialogs())
            using (Form window = new global::BrineBex.BrineBex())
            {
                Click(window, "optionsToolStripMenuItem_Click");
                Assert.Equal(new[] { "No model file is open." }, dialogs.Messages);

                string why = null;
                // The provider dialog is cancelled, and its message is captured for the assertion.
                dialogs.Expect((Action<Form>)(f => { why = ((GetProviders)f).Message; f.DialogResult = DialogResult.Cancel; }), DialogResult.OK);
                Dialogs.Call(window, "LoadModelFile", fx.Copy("Away", "Server=\"localhost\"", "Server=\"db.example.org\""));
                Assert.Equal("Connection to localhost has failed.", why);
                // After the failed load, no model is recorded as open and Close stays disabled.
                Assert.Null(GlobalSystemSettings.ModelFilePath);
                Assert.False(Field<ToolStripMenuItem>(window, "closeToolStripMenuItem").Enabled);

                // The Fresh database does not exist, so the panel points to Tools > Options. Save
                // then has nothing to add to the tree.
                Dialogs.Call(window, "LoadModelFile", fx.Copy("Fresh", "<Database Name=\"CricketClub\"", "<Database Name=\"Fresh\""));
                Assert.Contains("Tools > Options", Panel(window).Controls[0].Text);
                Click(window, "tsb_Control_Save_Click");
                Assert.Empty(Tree(window).Nodes);

                // Update and then OK create the database. Yes answers the prompt that follows.
                dialogs.Expect((Action<Form>)(f => { Click(f, "b_Update_Click"); Click(f, "b_OK_Click"); }), DialogResult.Yes);
                Click(window, "optionsToolStripMenuItem_Click");
                Assert.True(dialogs.Done);
                // Top-level folders keep the model's order, unlike records, which are sorted.
                Assert.Equal(new[] { "Club", "League", "Season", "Venue", "Game", "Team", "Player" }, Texts(Tree(window).Nodes));
                Assert.Empty(Panel(window).Controls);
                Assert.NotEmpty(Field<ListBox>(window, "lb_Reports").Items);
            }
        }

        [Fact]
        public void Tree_SortsRecords_SelectOpensFormAndConditionalSubFolders()
        {
            using (Dialogs dialogs = new Dialogs())
            using (Form window = Open(fx.Model.ModelFile))
            {
                Assert.True(Field<ToolStripContainer>(window, "toolStripContainer1").TopToolStripPanel.Height >= Field<ToolStrip>(window, "toolStrip_Item").Bottom);
                Assert.True(Field<ToolStripButton>(window, "tsb_Control_Cancel").Bounds.Left >= Field<ToolStripButton>(window, "tsb_Control_Save").Bounds.Right);
                string[] clubs = Texts(Node(Tree(window).Nodes, "Club").Nodes);
                // Records are compared with ordinal order.
                Assert.Equal(clubs.OrderBy(c => c, StringComparer.Ordinal), clubs);
                string[] seasons = Texts(Node(Tree(window).Nodes, "Season").Nodes);
                Assert.True(Array.IndexOf(seasons, "2025 - Winter") < Array.IndexOf(seasons, "2026 - Summer"));

                TreeNode alpha = Select(window, "Club", "Alpha");
                Assert.Equal("Club", Panel(window).Controls[0].GetType().Name);
                Assert.Equal(new[] { "Team", "Player", "Events", "Facilities" }, Texts(alpha.Nodes));
                Assert.Contains("Alpha 1sts", Texts(Node(alpha.Nodes, "Team").Nodes));
                // Zeta is not managed, so the Condition hides its Events sub-folder.
                Assert.Equal(new[] { "Team", "Player", "Facilities" }, Texts(Select(window, "Club", "Zeta").Nodes));
                Assert.Empty(dialogs.Messages);
            }
        }

        [Fact]
        public void Close_WithRecordSelected_EmptiesTree_RecentOpensAgain()
        {
            using (Dialogs dialogs = new Dialogs())
            using (Form window = Open(fx.Model.ModelFile))
            {
                Select(window, "Club", "Alpha");
                Click(window, "closeToolStripMenuItem_Click");
                Assert.Empty(Tree(window).Nodes);
                Assert.Null(GlobalSystemSettings.ModelFilePath);
                // The recent item is named after the database, CricketClub, and reopens the closed
                // model.
                Field<ToolStripMenuItem>(window, "recentToolStripMenuItem").DropDownItems.Cast<ToolStripItem>().Single(i => i.Text == "CricketClub").PerformClick();
                Assert.Contains("Alpha", Texts(Node(Tree(window).Nodes, "Club").Nodes));
                Assert.Empty(dialogs.Messages);
            }
        }

        [Fact]
        public void AddSave_UnderParent_ReselectsNode_AndUnsavedChangesAskOrAutoSave()
        {
            using (Dialogs dialogs = new Dialogs())
            using (Form window = Open(fx.Model.ModelFile))
            {
                Select(window, "Club", "Alpha", "Team");
                Click(window, "tsb_Item_Add_Click");
                Control team = Panel(window).Controls[0];
                // Adding under Alpha's Team sub-folder presets the club to Alpha.
                Assert.Equal(fx.Alpha, Get<ComboBox>(team, "cb_ClubID").SelectedValue.ToString());
                Get<TextBox>(team, "tb_Name").Text = "Alpha 2nds";
                Get<CheckBox>(team, "chkb_IsManaged").Checked = true;
                Click(window, "tsb_Control_Save_Click");

                Assert.Single(Rows("SELECT ID FROM Team WHERE Name = @p0 AND ClubID = @p1", "Alpha 2nds", fx.Alpha));
                TreeNode selected = Tree(window).SelectedNode;
                // After the save, the selection returns to the Team sub-folder under Alpha, and
                // the new record is listed there.
                Assert.Equal(new[] { "Team", "Alpha" }, new[] { selected.Text, selected.Parent.Text });
                Assert.Contains("Alpha 2nds", Texts(selected.Nodes));

                // Request: No keeps the change unsaved; with Auto the switch saves it.
                Select(window, "Club", "Alpha");
                Get<TextBox>(Panel(window).Controls[0], "tb_Details").Text = "not saved";
                // No answers the save prompt raised by switching records, so "not saved" never
                // reaches the database.
                dialogs.Expect(DialogResult.No);
                Select(window, "Club", "Zeta");
                Assert.Equal(new[] { "Save Changes to item?" }, dialogs.Messages);
                // With auto-save on, switching saves without a prompt, so the message count stays
                // at one.
                Field<DBStructureEngine>(window, "databaseEngine").Option_Save_Auto = true;
                Get<TextBox>(Panel(window).Controls[0], "tb_Details").Text = "auto";
                Select(window, "Club", "Alpha");
                Assert.Single(dialogs.Messages);
                Assert.Empty(Rows("SELECT ID FROM Club WHERE Details = @p0", "not saved"));
                Assert.Single(Rows("SELECT ID FROM Club WHERE Details = @p0 AND ID = @p1", "auto", fx.Zeta));

                // Open with a change pending, Cancel at the prompt: the model stays open.
                Field<DBStructureEngine>(window, "databaseEngine").Option_Save_Auto = false;
                Get<TextBox>(Panel(window).Controls[0], "tb_Details").Text = "pending";
                // Cancel answers the save prompt and the copy would answer the file dialog. The
                // original model must stay open.
                dialogs.Expect(DialogResult.Cancel, fx.Copy("Other", "<Options>", "<Options>"));
                Click(window, "openToolStripMenuItem_Click");
                Assert.Equal(fx.Model.ModelFile, GlobalSystemSettings.ModelFilePath);
            }
        }

        [Fact]
        public void Delete_RemovesSubFolderRecords_RefusesRecordInUse()
        {
            // Club's value expression in the EVAL form, as other folders' display expressions
            using (Dialogs dialogs = new Dialogs())
            using (Form window = Open(fx.Copy("EvalKey", "Level=\"1\" Display=\"Name\" Value=\"ID\">\n      <SubFolder Name=\"Team\"", "Level=\"1\" Display=\"Name\" Value=\"EVAL('ID')\">\n      <SubFolder Name=\"Team\"")))
            {
                // These rows go straight into the database after the window is open, so the tree
                // needs RefreshTreeNodes to show them.
                string delta = Insert("Club", "Name,Abbrev,IsManaged", "Delta", "D", true);
                Insert("Team", "ClubID,Name,IsManaged", delta, "Delta XI", true);
                Insert("Player", "ClubID,DisplayName", delta, "Delta Player");
                Insert("Facilities", "ClubID,Name", delta, "Nets");
                Dialogs.Call(window, "RefreshTreeNodes");

                Select(window, "Club", "Delta");
                dialogs.Expect(DialogResult.Yes);
                Click(window, "tsb_Item_Delete_Click");
                // Deleting the club also removes the records in its Team, Player and Facilities
                // sub-folders.
                foreach (string table in new[] { "Team", "Player", "Facilities" })
                    Assert.Empty(Rows("SELECT ID FROM " + table + " WHERE ClubID = @p0", delta));
                Assert.Empty(Rows("SELECT ID FROM Club WHERE ID = @p0", delta));
                Assert.DoesNotContain("Delta", Texts(Node(Tree(window).Nodes, "Club").Nodes));

                string[] before = Tree(window).Nodes.Cast<TreeNode>().SelectMany(n => Texts(n.Nodes)).ToArray();
                Select(window, "Season", "2026 - Summer");
                // Yes confirms the delete and OK dismisses the failure. The season is still
                // referenced by League Premier.
                dialogs.Expect(DialogResult.Yes, DialogResult.OK);
                Click(window, "tsb_Item_Delete_Click");
                Assert.Equal(3, dialogs.Messages.Count);
                Assert.StartsWith("The Delete has failed", dialogs.Messages[2]);
                // A failed delete leaves every folder's records as they were.
                Assert.Equal(before, Tree(window).Nodes.Cast<TreeNode>().SelectMany(n => Texts(n.Nodes)).ToArray());
            }
        }

        [Fact]
        public void Export_RecordFolderEnumsAll_ReadBack()
        {
            using (Dialogs dialogs = new Dialogs())
            using (Form window = Open(fx.Model.ModelFile))
            {
                // Each export queues its target file for the save dialog and reads the file back
                // as "Table:RowCount".
                Func<string, string, string[]> export = (handler, name) =>
                {
                    string file = Temp(name);
                    dialogs.Expect(file);
                    Click(window, handler);
                    return DataEngine.Import(file).Select(t => t.Name + ":" + t.Rows.Length).ToArray();
                };
                Select(window, "Club", "Alpha");
                string[] record = export("tsb_Export_Click", "record.esd");
                Assert.Contains("Club:1", record);
                Assert.Contains(record, t => t.StartsWith("StaffMembers:"));
                // A single-record export also carries the rows it references through Team up to
                // Period.
                foreach (string table in new[] { "Team", "Grade", "League", "Season", "Period" })
                    Assert.Contains(record, t => t.StartsWith(table + ":"));

                Select(window, "Season");
                // A folder export holds every season, not only the selected one.
                Assert.Contains(export("selectionToolStripMenuItem_Click", "folder.esd"), t => t.StartsWith("Season:") && t != "Season:1");
                // The enums export holds only Period, with both seeded rows.
                Assert.Equal(new[] { "Period:2" }, export("enumsToolStripMenuItem_Click", "enums.esd"));
                Assert.Contains(export("allDataToolStripMenuItem_Click", "all.esd"), t => t.StartsWith("StaffMembers:"));
                Assert.Contains("\tDataTransfer\tExport Item [Club] - key {" + fx.Alpha + "}", File.ReadAllText(Path.Combine(fx.Model.Folder, "CricketClub", "BrineBex.log")));
            }
        }

        [Fact]
        public void Import_SkipsExistingAndUnknownTables_MapsDuplicateIdOnYes()
        {
            using (Dialogs dialogs = new Dialogs())
            using (Form window = Open(fx.Copy("Import", "<Folder Name=\"Staff Members\" Table=\"StaffMembers\" Level=\"4\" />", "<Folder Name=\"Staff\" Table=\"StaffMembers\" Level=\"3\" Display=\"DisplayName\" />\n    <Folder Name=\"Staff Members\" Table=\"StaffMembers\" Level=\"4\" />")))
            {
                DBStructureEngine engine = Field<DBStructureEngine>(window, "databaseEngine");
                // Rows passed to the returned table must follow the model's column order and
                // types, because the names and types come from the table definition.
                Func<string, object[][], TableData> table = (name, rows) =>
                {
                    TableDefinition definition = engine.GetTableByName(name);
                    TableData data = new TableData(name, definition.GetColumnNames(), definition.GetColumnTypes());
                    foreach (object[] row in rows) data.AddRow(row);
                    return data;
                };
                Guid period = Guid.NewGuid(), helper = Guid.NewGuid(), club = Guid.NewGuid();
                // The copy's Staff folder, found first for StaffMembers, has a display and no value expression.
                // A table the model lacks is skipped, and the others are imported.
                TableData ghost = new TableData("Ghost", new[] { "ID" }, new[] { ColumnType.GUID });
                ghost.AddRow(new object[] { Guid.NewGuid() });
                string file = Temp("import.esd");
                DataEngine.Export(new[] {
                    table("Club", new[] { new object[] { club, "Gamma", "G", DBNull.Value, DBNull.Value, DBNull.Value, DBNull.Value, DBNull.Value, true } }),
                    table("Period", new[] { new object[] { period, "Summer" } }),
                    table("Season", new[] { new object[] { Guid.NewGuid(), 2027, period } }),
                    table("StaffMembers", new[] { new object[] { new Guid(fx.Coach), new Guid(fx.Alpha), "Coach", DBNull.Value },
                        new object[] { helper, new Guid(fx.Alpha), "Helper", DBNull.Value } }), ghost }, file);

                // Each value is read back with its column's type.
                TableData[] read = DataEngine.Import(file);
                // Import returns tables in the order they were exported: read[0] is Club and
                // read[2] is Season.
                Assert.Equal(new object[] { 2027, true }, new[] { read[2].GetItem(0, "Year"), read[0].GetItem(0, "IsManaged") });
                // The first answer is the file for the open dialog. Yes answers the duplicate-ID
                // prompt.
                dialogs.Expect(file, DialogResult.Yes);
                Click(window, "importToolStripMenuItem_Click");

                Assert.Contains(dialogs.Messages, m => m.Contains("'Summer' already exists but with a different ID"));
                Assert.Contains(dialogs.Messages, m => m.StartsWith("Table {Ghost} could not be found in the model."));
                Assert.Single(Rows("SELECT ID FROM Period WHERE Name = @p0", "Summer"));
                // The imported 2027 season must reference the seeded Summer period, not the ID
                // written in the file.
                Assert.Single(Rows("SELECT ID FROM Season WHERE Year = @p0 AND PeriodID = @p1", 2027, fx.Summer));
                Assert.Single(Rows("SELECT ID FROM StaffMembers WHERE ID = @p0", helper));
                Assert.Single(Rows("SELECT ID FROM StaffMembers WHERE DisplayName = @p0", "Coach"));
                // The bool true is stored as 1.
                Assert.Single(Rows("SELECT ID FROM Club WHERE ID = @p0 AND IsManaged = @p1", club, 1));
                string log = File.ReadAllText(Path.Combine(fx.Model.Folder, "CricketClub", "BrineBex.log"));
                // The skip is logged under [Staff], not [Staff Members], because the copy's Staff
                // folder is found first for StaffMembers.
                Assert.Contains("\tDataTransfer\tImport: Item already exists: [Staff] - ID = '" + fx.Coach + "'", log);
                Assert.Contains("\tDataTransfer\tImport: Replace Guid: Old {" + period + "} - New {" + fx.Summer + "}", log);
                Assert.Contains("2027 - Summer", Texts(Node(Tree(window).Nodes, "Season").Nodes));
            }
        }

        [Fact]
        public void Options_SavesOptionsAndFolderEdit_CancelDropsIt()
        {
            string file = fx.Copy("Options", "<Options>", "<Options>");
            // Venue is picked by the list's display text, so the edit depends on that exact
            // format.
            Func<string, Action<Form>> edit = (display) => f =>
            {
                ListBox folders = Get<ListBox>(f, "lb_Folders");
                folders.SelectedIndex = folders.Items.IndexOf("Folder: Venue (Venue, level 1)");
                Get<TextBox>(f, "tb_DisplayExp").Text = display;
                Click(f, "b_Apply_Click");
            };
            using (Dialogs dialogs = new Dialogs())
            using (Form window = Open(file))
            {
                dialogs.Expect((Action<Form>)(f =>
                {
                    Get<CheckBox>(f, "cb_Recursive").Checked = false;
                    Get<CheckBox>(f, "cb_LogSql").Checked = true;
                    Get<CheckBox>(f, "cb_SaveAuto").Checked = true;
                    Get<TextBox>(f, "tb_Host").Text = "mail.example.org";
                    edit("Location")(f);
                    Click(f, "b_OK_Click");
                }));
                Click(window, "optionsToolStripMenuItem_Click");
                // GlobalSystemSettings.LogSql is static, so it is switched back off to keep later
                // tests from logging SQL.
                GlobalSystemSettings.LogSql = false;

                // The file is read again to prove the options were written, not just held in
                // memory.
                DBStructureEngine saved = new DBStructureEngine(file);
                Assert.Equal(new object[] { false, true, true, "mail.example.org" }, new object[] { saved.Options_Recursive, saved.Options_LogSql, saved.Option_Save_Auto, saved.Options_EmailServer.Host });
                FolderEngine folders = new FolderEngine(file);
                Assert.Equal("Location", folders.GetFolderDefinitionByName("Venue").DisplayExp);
                // Saving the Venue edit must keep other definitions intact: enum display, order-by
                // and the Condition.
                Assert.Equal("Name", folders.GetEnumDefinitionByName("Period").DisplayExp);
                Assert.Equal("Innings.Innings asc", folders.GetFolderDefinitionByName("Innings").OrderBy);
                Assert.Equal("IsManaged = 1", folders.GetFolderDefinitionByName("Club").GetSubfolderByName("Events").Condition);
                Assert.Contains("\tSql\tSELECT", File.ReadAllText(Path.Combine(fx.Model.Folder, "CricketClub", "BrineBex.log")));

                // Cancel must drop the edit both in the open window and in the file.
                dialogs.Expect((Action<Form>)(f => { edit("Name")(f); Click(f, "b_Cancel_Click"); }));
                Click(window, "optionsToolStripMenuItem_Click");
                Assert.Equal("Location", Field<FolderEngine>(window, "folderEngine").GetFolderDefinitionByName("Venue").DisplayExp);
                Assert.Equal("Location", new FolderEngine(file).GetFolderDefinitionByName("Venue").DisplayExp);
                Assert.Empty(dialogs.Messages);
            }
        }
    }
}
