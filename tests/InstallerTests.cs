/*
 * Drives the ModelInstaller wizard's install and delete functions by setting its private text
 * boxes, radio buttons, check boxes and combo boxes through reflection and pressing its Next and
 * Finish buttons. Each test then checks the panel the wizard is on, the message boxes it showed,
 * and the files, database, registry entries and data it leaves behind. Click answers message boxes
 * from a timer, because a click can open a modal box that would otherwise block the test. Every
 * helper that presses a button returns the texts of the boxes shown, so an empty list means no
 * message. Install and Registered set up the starting state on an ExampleModel copy, and the last
 * two tests run the wizard from the main window's menu handlers with the same timer technique.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BrineBex.ModelEngine.DatabaseTools;
using BrineBex.RenveTia.Objects;
using Ionic.Zip;
using Xunit;

namespace BrineBex.Tests
{
    /// <summary>
    /// Model > Install New and Model > Delete Existing, the wizard driven through its buttons on
    /// temporary folders.
    /// </summary>
    public class InstallerTests
    {
        /// <summary>
        /// The example model's zip is read from the test run's base directory; the install tests
        /// unpack it into temporary folders.
        /// </summary>
        static readonly string Zip = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CricketClub.zip");

        /// <summary>
        /// Clicks the button and answers each message box it shows; returns their texts. The timer
        /// ticks inside the message box's modal loop (Mono's MessageBox is a Form).
        /// </summary>
        internal static List<string> Click(Button button, DialogResult answer = DialogResult.OK)
        {
            List<string> shown = new List<string>();
            // A Windows Forms timer ticks on the UI thread, so its handler can run while
            // PerformClick is still inside a box; disposing it after the click stops any further
            // ticks.
            using (Timer timer = new Timer { Interval = 50 })
            {
                timer.Tick += (s, e) =>
                {
                    // ToList takes a snapshot first, because setting DialogResult closes a box and
                    // changes Application.OpenForms during the loop.
                    foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
                    {
                        // The box's text is read from its private msgbox_text field through the
                        // reflection helper in MainWindowTests.
                        shown.Add(MainWindowTests.Field<string>(box, "msgbox_text"));
                        // Setting DialogResult on a modal form closes it and hands the answer back
                        // to the code that showed it.
                        box.DialogResult = answer;
                    }
                };
                timer.Start();
                button.PerformClick();
            }
            return shown;
        }

        /// <summary>
        /// Reads a private field of the wizard by name, such as one of its controls.
        /// </summary>
        static T Get<T>(ModelInstaller wizard, string name) { return MainWindowTests.Field<T>(wizard, name); }

        /// <summary>
        /// Returns the name of the current panel, taken as the first control in p_body, for example
        /// p_Install_2.
        /// </summary>
        static string Panel(ModelInstaller wizard) { return Get<Panel>(wizard, "p_body").Controls[0].Name; }

        static List<string> Next(ModelInstaller wizard) { return Click(Get<Button>(wizard, "b_Next")); }

        static List<string> Finish(ModelInstaller wizard) { return Click(Get<Button>(wizard, "b_Finish")); }

        static ModelInstaller Wizard(string function)
        {
            ModelInstaller wizard = new ModelInstaller(function);
            // Shown without a modal loop, so the test keeps control and can press the wizard's
            // buttons itself.
            wizard.Show();
            return wizard;
        }

        /// <summary>The install wizard on its first panel, the example zip to be saved under folder.</summary>
        static ModelInstaller Install(string zip, string folder)
        {
            // The zip and the save folder are only typed in here; nothing is checked until the
            // first Next.
            ModelInstaller wizard = Wizard(ModelInstaller.FUNCTION_INSTALL_NEW);
            Get<TextBox>(wizard, "tb_Install_1_ZipFile").Text = zip;
            Get<TextBox>(wizard, "tb_Install_1_SaveFolder").Text = folder;
            return wizard;
        }

        [Fact]
        public void Install_ToTheEnd_CreatesTheDatabaseAndHandsBackTheSampleData()
        {
            using (ExampleModel model = new ExampleModel())
            using (ModelInstaller wizard = Install(Zip, model.Folder + "\\Models"))
            {
                // The model is unpacked into a CricketClub folder under the chosen save folder,
                // named after the model in the zip.
                string folder = Path.Combine(model.Folder, "Models", "CricketClub");
                Assert.Empty(Next(wizard));
                Assert.Equal("p_Install_2", Panel(wizard));
                // After the first Next, ModelPath points at the .esm inside the new folder, and
                // the connection panel is filled with the model's name and that folder.
                Assert.Equal(Path.Combine(folder, "CricketClub.esm"), wizard.ModelPath);
                Assert.Equal("CricketClub", Get<TextBox>(wizard, "tb_Install_2_ModelName").Text);
                Assert.Equal("CricketClub", Get<TextBox>(wizard, "tb_Install_2_DbName").Text);
                Assert.Equal(folder, Get<TextBox>(wizard, "tb_Install_2_DbPath").Text);

                Assert.Empty(Next(wizard));
                Assert.Equal("p_Install_3", Panel(wizard));
                // Next on the connection panel has already written the database file into the
                // model folder, before Finish is pressed.
                Assert.True(File.Exists(Path.Combine(folder, "CricketClub.mdf")));
                // A file that is not data is reported and keeps the panel.
                Get<TextBox>(wizard, "tb_Install_3_DataFile").Text = Path.Combine(folder, "CricketClub.mdf");
                Assert.Contains("occured while reading the data file.", Assert.Single(Finish(wizard)));
                Assert.Equal("p_Install_3", Panel(wizard));
                Get<TextBox>(wizard, "tb_Install_3_DataFile").Text = Path.Combine(folder, "CricketClub.esd");
                // A real data file lets Finish close the wizard with no message.
                Assert.Empty(Finish(wizard));

                Assert.Equal(DialogResult.OK, wizard.DialogResult);
                Assert.True(new DBStructureEngine(wizard.ModelPath).CheckDatabaseExists());
                // ImportTables holds the sample data parsed from the .esd: 30 tables and 86 rows
                // in all.
                TableData[] data = wizard.ImportTables;
                Assert.Equal(30, data.Length);
                Assert.Equal(86, data.Sum(t => t.Rows.Length));
                // The sample data goes in as the main window inserts it, parents before children.
                foreach (TableData table in data)
                    foreach (RowData row in table.Rows)
                        GlobalObjectsSQL.ExecuteSingleRowInsert(table.Name, table.ColumnNames, row.Items, null);
                // The example data has 8 players, and the BBCC club row keeps its name and
                // IsManaged flag.
                Assert.Equal(8, GlobalObjectsSQL.ExecuteSingleTableRead(null, "Player", "").Length);
                Assert.Equal(new object[] { "Brine Bay Cricket Club", true },
                    ExampleModel.Query("SELECT Name, IsManaged FROM Club WHERE Abbrev = @p0", "BBCC")[0]);
            }
        }

        [Fact]
        public void Install_FinishAtConnectionPanel_CreatesTheDatabaseWithoutImport()
        {
            using (ExampleModel model = new ExampleModel())
            using (ModelInstaller wizard = Install(Zip, Path.Combine(model.Folder, "Models")))
            {
                Assert.Empty(Next(wizard));
                // Finish on the connection panel closes the wizard without reaching the data
                // panel.
                Assert.Empty(Finish(wizard));
                Assert.Equal(DialogResult.OK, wizard.DialogResult);
                // Without the data panel, ImportTables stays null while the database is still
                // created.
                Assert.Null(wizard.ImportTables);
                Assert.True(new DBStructureEngine(wizard.ModelPath).CheckDatabaseExists());
            }
        }

        [Fact]
        public void Install_IntoAnExistingFolderName_NumbersTheFolder()
        {
            using (ExampleModel model = new ExampleModel())
            using (ModelInstaller wizard = Install(Zip, model.Folder))
            {
                // ExampleModel already holds <Folder>/CricketClub.
                Assert.Empty(Next(wizard));
                // Because the CricketClub folder already exists under the save folder, the model
                // goes into "CricketClub (1)" instead, and its .esm is there.
                Assert.Equal(Path.Combine(model.Folder, "CricketClub (1)", "CricketClub.esm"), wizard.ModelPath);
                Assert.True(File.Exists(wizard.ModelPath));
            }
        }

        [Fact]
        public void Install_MissingZipOrEmptyFolder_StaysOnFirstPanel()
        {
            using (ExampleModel model = new ExampleModel())
            {
                using (ModelInstaller wizard = Install(Path.Combine(model.Folder, "none.zip"), model.Folder))
                {
                    Assert.Equal(new[] { "The zip file selected could not be found." }, Next(wizard));
                    Assert.Equal("p_Install_1", Panel(wizard));
                }
                // A save folder of spaces only counts as empty.
                using (ModelInstaller wizard = Install(Zip, "  "))
                {
                    Assert.Equal(new[] { "The save folder cannot be empty." }, Next(wizard));
                    Assert.Equal("p_Install_1", Panel(wizard));
                }
                // A file that is not a zip is reported, and nothing is created.
                using (ModelInstaller wizard = Install(model.ModelFile, Path.Combine(model.Folder, "Models")))
                {
                    Assert.StartsWith("Extraction has failed:", Assert.Single(Next(wizard)));
                    Assert.Equal("p_Install_1", Panel(wizard));
                    // The Models folder named as the save folder was never created.
                    Assert.False(Directory.Exists(Path.Combine(model.Folder, "Models")));
                }
            }
        }

        /// <summary>
        /// Each case spoils one box on the connection panel; Next and Finish then show the same
        /// single message, the wizard stays on its panel, and no database file is written.
        /// </summary>
        [Theory]
        [InlineData("tb_Install_2_ModelName", "", "Model Name cannot be empty.")]
        [InlineData("tb_Install_2_DbName", " ", "Database Name cannot be empty.")]
        [InlineData("tb_Install_2_Server", "db.example.org", "Connection to database server {db.example.org} has failed.")]
        public void Install_ConnectionPanelMistake_StaysOnItsPanel(string box, string text, string message)
        {
            using (ExampleModel model = new ExampleModel())
            using (ModelInstaller wizard = Install(Zip, Path.Combine(model.Folder, "Models")))
            {
                Assert.Empty(Next(wizard));
                Get<TextBox>(wizard, box).Text = text;
                Assert.Equal(new[] { message }, Next(wizard));
                Assert.Equal(new[] { message }, Finish(wizard));
                Assert.Equal("p_Install_2", Panel(wizard));
                // The missing .mdf shows that the database step did not run.
                Assert.False(File.Exists(Path.Combine(model.Folder, "Models", "CricketClub", "CricketClub.mdf")));
            }
        }

        [Fact]
        public void Install_ZipEntryOutsideTheFolder_StopsTheExtraction()
        {
            using (ExampleModel model = new ExampleModel())
            {
                string zip = Path.Combine(model.Folder, "Evil.zip"), folder = Path.Combine(model.Folder, "Models");
                using (ZipFile file = new ZipFile())
                {
                    file.AddEntry("Evil.esm", "<Model />");
                    // An entry name that climbs out of the extraction folder.
                    file.AddEntry("../outside.txt", "x");
                    file.Save(zip);
                }
                // Reading the zip back confirms that the entry kept its ../ prefix when saved, so
                // the check below tests the wizard's handling of it.
                using (ZipFile file = ZipFile.Read(zip))
                    Assert.Contains(file.Entries, e => e.FileName == "../outside.txt");
                using (ModelInstaller wizard = Install(zip, folder))
                {
                    List<string> shown = Next(wizard);
                    Assert.StartsWith("Extraction has failed:", Assert.Single(shown));
                    // The message names the offending entry.
                    Assert.Contains("../outside.txt", shown[0]);
                    Assert.Equal("p_Install_1", Panel(wizard));
                }
                Assert.False(File.Exists(Path.Combine(folder, "outside.txt")));
                // No file is left anywhere under the folder, so Evil.esm, added before the bad
                // entry, is not left behind either.
                Assert.Empty(Directory.GetFiles(folder, "*", SearchOption.AllDirectories));
            }
        }

        /// <summary>
        /// A copy of the example model under a model name of its own, registered, with its
        /// database and the sample data and a log file; then no connection, as at the start.
        /// </summary>
        static string Registered(ExampleModel model)
        {
            // A unique model name keeps this registry key apart from other models and from other
            // test runs.
            string name = "Test" + Guid.NewGuid().ToString("N");
            model.Edit("<Model Name=\"CricketClub\"", "<Model Name=\"" + name + "\"");
            model.Connect(true);
            // Fills the new database with the sample data, 86 rows, which the delete tests expect
            // to find in their export.
            foreach (TableData table in DataEngine.Import(Path.Combine(model.Folder, "CricketClub", "CricketClub.esd")))
                foreach (RowData row in table.Rows)
                    GlobalObjectsSQL.ExecuteSingleRowInsert(table.Name, table.ColumnNames, row.Items, null);
            // A log file in the model folder gives the Logs option something to delete.
            File.WriteAllText(Path.Combine(model.Folder, "CricketClub", "BrineBex.log"), "log");
            // Registering the name puts the model in the wizard's list of registered models and in
            // the main window's recent menu.
            GlobalRegistrySettings.CreateNewModelKey(name, model.ModelFile);
            GlobalSystemSettings.DatabaseName = null;
            GlobalObjectsSQL.SetConnectionString(null);
            return name;
        }

        static void Choose(ModelInstaller wizard, ExampleModel model, string name, bool fromRecent)
        {
            if (fromRecent)
            {
                ComboBox models = Get<ComboBox>(wizard, "cb_Delete_1_RegModels");
                // Single fails the test unless exactly one registered entry shows this name.
                models.SelectedItem = models.Items.Cast<DisplayValueObject>().Single(o => o.Display == name);
            }
            else
            {
                Get<RadioButton>(wizard, "rb_Delete_1_UseFile").Checked = true;
                // With the file option, only the model file path is used and name is ignored.
                Get<TextBox>(wizard, "tb_Delete_1_File").Text = model.ModelFile;
            }
        }

        /// <summary>
        /// Each case ticks one component; only the registry case picks the model from the
        /// registered list, and the others open it by file.
        /// </summary>
        [Theory]
        [InlineData("cb_Delete_2_Db", false)]
        [InlineData("cb_Delete_2_Reg", true)]
        [InlineData("cb_Delete_2_Files", false)]
        [InlineData("cb_Delete_2_Logs", false)]
        [InlineData("cb_Delete_2_Model", false)]
        [InlineData("cb_Delete_2_All", false)]
        public void Delete_RemovesWhatIsTicked_AfterExportingTheData(string box, bool fromRecent)
        {
            using (ExampleModel model = new ExampleModel())
            {
                string name = Registered(model), folder = Path.GetDirectoryName(model.ModelFile), export = Path.Combine(model.Folder, "export.esd");
                // Built while the model file still exists, because several cases delete it before
                // the database check.
                DBStructureEngine engine = new DBStructureEngine(model.ModelFile);
                try
                {
                    using (ModelInstaller wizard = Wizard(ModelInstaller.FUNCTION_DELETE_EXISTING))
                    {
                        Choose(wizard, model, name, fromRecent);
                        Assert.Empty(Next(wizard));
                        Get<CheckBox>(wizard, box).Checked = true;
                        Assert.Empty(Next(wizard));
                        Assert.Equal("p_Delete_3", Panel(wizard));
                        Get<CheckBox>(wizard, "cb_Delete_3_Export").Checked = true;
                        Get<TextBox>(wizard, "tb_Delete_3_File").Text = export;
                        Assert.Empty(Finish(wizard));
                        Assert.Equal(DialogResult.OK, wizard.DialogResult);
                    }
                    // cb_Delete_2_All covers every component, and deleting the files also removes
                    // the log and model file inside the folder.
                    bool all = box == "cb_Delete_2_All", files = all || box == "cb_Delete_2_Files";
                    // The export holds all 86 sample rows, so it was written before anything was
                    // deleted.
                    Assert.Equal(86, DataEngine.Import(export).Sum(t => t.Rows.Length));
                    Assert.Equal(!(all || box == "cb_Delete_2_Db"), engine.CheckDatabaseExists());
                    // Reloads the settings so the check sees the registry as it is now, not the
                    // list read when the model was registered.
                    GlobalRegistrySettings.Load();
                    Assert.Equal(!(all || box == "cb_Delete_2_Reg"), GlobalRegistrySettings.ModelNames.Contains(name));
                    Assert.Equal(!files, Directory.Exists(folder));
                    Assert.Equal(!(files || box == "cb_Delete_2_Logs"), File.Exists(Path.Combine(folder, "BrineBex.log")));
                    Assert.Equal(!(files || box == "cb_Delete_2_Model"), File.Exists(model.ModelFile));
                }
                finally
                {
                    // Removes the key in every case, including those where the wizard left it in
                    // place.
                    GlobalRegistrySettings.DeleteModelKey(name);
                }
            }
        }

        [Fact]
        public void Delete_Mistakes_StayOnTheirPanel()
        {
            using (ExampleModel model = new ExampleModel())
            using (ModelInstaller wizard = Wizard(ModelInstaller.FUNCTION_DELETE_EXISTING))
            {
                Get<RadioButton>(wizard, "rb_Delete_1_UseFile").Checked = true;
                // The file option with an empty path is refused on the first panel.
                Assert.Equal(new[] { "A Model must be selected from the before continuing." }, Next(wizard));
                Assert.Equal("p_Delete_1", Panel(wizard));

                Choose(wizard, model, null, false);
                Assert.Empty(Next(wizard));
                // The second panel refuses to go on with no component ticked.
                Assert.Equal(new[] { "At least one of the components must be selected." }, Next(wizard));
                Assert.Equal("p_Delete_2", Panel(wizard));

                Get<CheckBox>(wizard, "cb_Delete_2_Model").Checked = true;
                Assert.Empty(Next(wizard));
                Get<CheckBox>(wizard, "cb_Delete_3_Export").Checked = true;
                // Ticking the export with no file path is refused on the last panel.
                Assert.Equal(new[] { "Please select a file location for the export data" }, Finish(wizard));
                Assert.Equal("p_Delete_3", Panel(wizard));
                // The model file still exists, so Finish deleted nothing after the refusal.
                Assert.True(File.Exists(model.ModelFile));
            }
        }

        [Fact]
        public void MainWindow_InstallNew_OpensTheModelWithTheSampleData()
        {
            using (ExampleModel model = new ExampleModel())
            {
                string name = "Test" + Guid.NewGuid().ToString("N"), folder = Path.Combine(model.Folder, "Models", "CricketClub");
                List<string> shown = new List<string>();
                try
                {
                    using (Form window = new global::BrineBex.BrineBex())
                    {
                        // Makes sure the wizard is filled in only once, on the first tick after it
                        // opens; later ticks only answer message boxes.
                        bool driven = false;
                        using (Timer timer = new Timer { Interval = 50 })
                        {
                            timer.Tick += (s, e) =>
                            {
                                foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
                                {
                                    shown.Add(MainWindowTests.Field<string>(box, "msgbox_text"));
                                    box.DialogResult = DialogResult.OK;
                                }
                                // The menu handler opens the wizard itself, so the tick looks for
                                // it among the open forms.
                                ModelInstaller wizard = Application.OpenForms.OfType<ModelInstaller>().FirstOrDefault();
                                if (wizard == null || driven) return;
                                driven = true;
                                // All three panels are filled and their buttons pressed within one
                                // tick, following the same path as the first install test but with
                                // a model name of its own.
                                Get<TextBox>(wizard, "tb_Install_1_ZipFile").Text = Zip;
                                Get<TextBox>(wizard, "tb_Install_1_SaveFolder").Text = Path.Combine(model.Folder, "Models");
                                Get<Button>(wizard, "b_Next").PerformClick();
                                Get<TextBox>(wizard, "tb_Install_2_ModelName").Text = name;
                                Get<Button>(wizard, "b_Next").PerformClick();
                                Get<TextBox>(wizard, "tb_Install_3_DataFile").Text = Path.Combine(folder, "CricketClub.esd");
                                Get<Button>(wizard, "b_Finish").PerformClick();
                            };
                            timer.Start();
                            // The handler is non-public and is called through reflection; it
                            // returns only after the wizard has closed, and the timer fills the
                            // wizard in the meantime.
                            typeof(global::BrineBex.BrineBex).GetMethod("installNewToolStripMenuItem_Click", BindingFlags.Instance | BindingFlags.NonPublic)
                                .Invoke(window, new object[] { null, EventArgs.Empty });
                        }
                        // Proves the timer found the wizard and drove it.
                        Assert.True(driven);
                        // The main window opened the installed model and inserted the sample data,
                        // adding the new name to the recent menu and filling the folder tree.
                        Assert.Equal(Path.Combine(folder, "CricketClub.esm"), GlobalSystemSettings.ModelFilePath);
                        Assert.Equal(8, GlobalObjectsSQL.ExecuteSingleTableRead(null, "Player", "").Length);
                        Assert.Contains(MainWindowTests.Field<ToolStripMenuItem>(window, "recentToolStripMenuItem").DropDownItems.Cast<ToolStripItem>(), i => i.Text == name);
                        Assert.NotEmpty(MainWindowTests.Field<TreeView>(window, "treeView_Folders").Nodes);
                    }
                }
                finally
                {
                    GlobalRegistrySettings.DeleteModelKey(name);
                    // ModelFilePath is static, so it is cleared here along with the registry key.
                    GlobalSystemSettings.ModelFilePath = null;
                }
                // Checked after cleanup so the key is always removed; no message box appeared at
                // any point.
                Assert.Empty(shown);
            }
        }

        [Fact]
        public void MainWindow_DeleteExisting_RefreshesTheRecentMenu()
        {
            using (ExampleModel model = new ExampleModel())
            {
                string name = Registered(model);
                try
                {
                    using (Form window = new global::BrineBex.BrineBex())
                    {
                        ToolStripMenuItem recent = MainWindowTests.Field<ToolStripMenuItem>(window, "recentToolStripMenuItem");
                        // The registered model is in the recent menu before the delete.
                        Assert.Contains(recent.DropDownItems.Cast<ToolStripItem>(), i => i.Text == name);
                        bool driven = false;
                        using (Timer timer = new Timer { Interval = 50 })
                        {
                            timer.Tick += (s, e) =>
                            {
                                ModelInstaller wizard = Application.OpenForms.OfType<ModelInstaller>().FirstOrDefault();
                                if (wizard == null || driven) return;
                                driven = true;
                                Choose(wizard, model, name, true);
                                Get<Button>(wizard, "b_Next").PerformClick();
                                // Only the registry entry is ticked, so the model's files stay in
                                // place.
                                Get<CheckBox>(wizard, "cb_Delete_2_Reg").Checked = true;
                                Get<Button>(wizard, "b_Finish").PerformClick();
                            };
                            timer.Start();
                            // Reflection again calls the non-public handler, which returns after
                            // the timer has finished the wizard.
                            typeof(global::BrineBex.BrineBex).GetMethod("deleteExistingToolStripMenuItem_Click", BindingFlags.Instance | BindingFlags.NonPublic)
                                .Invoke(window, new object[] { null, EventArgs.Empty });
                        }
                        Assert.True(driven);
                        // The same menu item no longer lists the name, so the main window rebuilt
                        // its recent menu after the wizard closed.
                        Assert.DoesNotContain(recent.DropDownItems.Cast<ToolStripItem>(), i => i.Text == name);
                        // The model file is still on disk, since only the registry component was
                        // removed.
                        Assert.True(File.Exists(model.ModelFile));
                    }
                }
                finally
                {
                    GlobalRegistrySettings.DeleteModelKey(name);
                }
            }
        }
    }
}
