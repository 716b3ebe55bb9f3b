/*
 * Tests generated forms through FormEngine. FormsFixture builds one model copy per test class: it
 * creates the database, loads the forms assembly, and inserts lookup rows whose IDs the tests
 * place in combo boxes and grid cells. Each test inserts its own rows through ExampleModel.Insert,
 * then opens a record with Open or starts a new one under a parent with New. It edits controls or
 * grid cells, saves, and reads the stored values back with Rows and Value. All tests share the
 * fixture's database, so each one creates distinctly named rows and queries only by its own keys
 * or names.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BrineBex.ModelEngine.FormTools;
using BrineBex.RenveTia.Objects;
using Xunit;
using static BrineBex.Tests.ExampleModel;

namespace BrineBex.Tests
{
    /// <summary>
    /// One copy of the example model for the whole class: its database created and its forms
    /// compiled on first load, as the main window does, with the lookup rows the forms pick from.
    /// </summary>
    public sealed class FormsFixture : IDisposable
    {
        /// <summary>
        /// The field initializer runs before the constructor body, so the model copy exists before
        /// Connect is called.
        /// </summary>
        public readonly ExampleModel Model = new ExampleModel();
        public readonly FormEngine Engine;
        /// <summary>
        /// Each holds the ID string returned by Insert for one lookup row.
        /// </summary>
        public readonly string Period, MatchType, Role, HowOut, Position, BowlerType;

        public FormsFixture()
        {
            // Connect(true) creates the database from the model before any form loads. The
            // engine's ModelPath is kept in the global setting for the class's lifetime and
            // cleared in Dispose.
            GlobalSystemSettings.SystemFolderPath = Model.Connect(true).ModelPath;
            Engine = new FormEngine(Model.ModelFile);
            // On first load this compiles the forms; FirstLoad_CompilesFormsAndRecordsTheAssembly
            // checks the resulting dll and the record of it in the model file.
            Engine.LoadExistingAssembly();
            // The lookup rows can only be inserted after the database exists, i.e. after
            // Connect(true) above.
            Period = Insert("Period", "Name", "Summer");
            MatchType = Insert("MatchType", "MatchType", "One Day");
            Role = Insert("Role", "String", "Batsman");
            HowOut = Insert("HowOut", "String", "bowled");
            Position = Insert("Position", "Name", "Slip");
            BowlerType = Insert("BowlerType", "String", "Fast");
        }

        public void Dispose()
        {
            // The global is cleared before the model's Dispose, which deletes the folder this path
            // points into.
            GlobalSystemSettings.SystemFolderPath = null;
            Model.Dispose();
        }
    }

    /// <summary>
    /// Each folder's form through FormEngine as the main window uses it: open a record and see its
    /// values and its tabs' rows, Add New under a parent, edit, Save, and read the rows back.
    /// </summary>
    public class FormTests : IClassFixture<FormsFixture>, IDisposable
    {
        readonly FormsFixture fx;
        /// <summary>
        /// Every host window a test creates is collected here. xUnit builds a new FormTests per
        /// test, so Dispose closes only that test's windows.
        /// </summary>
        readonly List<Form> hosts = new List<Form>();

        public FormTests(FormsFixture fx) { this.fx = fx; }

        public void Dispose() { foreach (Form host in hosts) host.Dispose(); }

        static object[][] Rows(string table, string columns, string where, params object[] values)
        {
            return Query("SELECT " + columns + " FROM " + table + " WHERE " + where, values);
        }

        /// <summary>
        /// Fails unless the query returns exactly one row, then returns that row's first column as
        /// the database typed it (int, double, Guid, string).
        /// </summary>
        static object Value(string table, string column, string where, params object[] values)
        {
            return Assert.Single(Rows(table, column, where, values))[0];
        }

        /// <summary>
        /// Reads a field by name through Dialogs.Get, which also searches base types. When no field
        /// matches, a reference T comes back null.
        /// </summary>
        static T Get<T>(object owner, string name) { return (T)Dialogs.Get(owner, name); }

        /// <summary>
        /// Reaches a tab's grid in two steps: first the tab's user control field on the form, then
        /// that control's _dataGridView field.
        /// </summary>
        static DataGridView Grid(UserControl form, string tab) { return Get<DataGridView>(Get<UserControl>(form, tab), "_dataGridView"); }

        /// <summary>
        /// The abbreviation is the name's first three characters, e.g. "Mistake CC" gives "Mis". A
        /// name shorter than three characters throws.
        /// </summary>
        static string Club(string name) { return Insert("Club", "Name,Abbrev,IsManaged", name, name.Substring(0, 3), true); }

        static string Team(string club, string name) { return Insert("Team", "ClubID,Name,IsManaged", club, name, true); }

        /// <summary>
        /// The player's display name is the given name and the last name is empty, so names passed
        /// here must be unique only within the test.
        /// </summary>
        static string Player(string club, string name) { return Insert("Player", "ClubID,FirstName,LastName,DisplayName", club, name, "", name); }

        /// <summary>Clears a cell as a user does, through its editing control.</summary>
        static void Clear(DataGridView grid, int row, int column)
        {
            // Selects the tab pages holding the grid first, as a user would see the cell before
            // editing it.
            Dialogs.Front(grid);
            grid.CurrentCell = grid.Rows[row].Cells[column];
            // Unlike setting Value to null directly, the empty text goes through the editing
            // control and EndEdit's commit, as typed input does.
            grid.BeginEdit(true);
            grid.EditingControl.Text = "";
            grid.EndEdit();
        }

        /// <summary>
        /// The assertion turns a save that was refused or left changes behind into a test failure.
        /// </summary>
        static void Save(UserControl form)
        {
            ((GeneratedForm)form).Save();
            Assert.False(((GeneratedForm)form).ChangesPending());
        }

        /// <summary>
        /// Hosting the control in a shown window gives it handles, so its bindings and grids fill
        /// as they do in the main window. Dock fills the host.
        /// </summary>
        UserControl Host(UserControl form)
        {
            Form host = new Form();
            form.Dock = DockStyle.Fill;
            host.Controls.Add(form);
            host.Show();
            hosts.Add(host);
            return form;
        }

        /// <summary>
        /// The key is passed as the control's constructor argument. The check shows that loading a
        /// record alone leaves nothing pending.
        /// </summary>
        UserControl Open(string folder, string key)
        {
            UserControl form = Host(fx.Engine.LoadControl(fx.Engine.GetDefinitionByFolderName(folder).Name, new object[] { key }));
            Assert.False(((GeneratedForm)form).ChangesPending());
            return form;
        }

        /// <summary>
        /// ParentKey is set before Host shows the form. The add-new tests then check that the saved
        /// row's parent column equals this key; Club, League, Season and Venue pass null.
        /// </summary>
        UserControl New(string folder, string parentKey)
        {
            UserControl form = fx.Engine.LoadControl(fx.Engine.GetDefinitionByFolderName(folder).Name);
            ((GeneratedForm)form).ParentKey = parentKey;
            return Host(form);
        }

        [Fact]
        public void FirstLoad_CompilesFormsAndRecordsTheAssembly()
        {
            // The first load wrote the compiled assembly next to the model file and recorded its
            // name in the model file. A second engine loading that existing assembly must still
            // produce a GeneratedForm.
            Assert.True(File.Exists(Path.Combine(fx.Model.Folder, "CricketClub", "BrineBex.GeneratedForms.CricketClub.dll")));
            Assert.Contains("Assembly=\"BrineBex.GeneratedForms.CricketClub.dll\"", File.ReadAllText(fx.Model.ModelFile));
            FormEngine engine = new FormEngine(fx.Model.ModelFile);
            engine.LoadExistingAssembly();
            Assert.IsAssignableFrom<GeneratedForm>(engine.LoadControl(engine.GetDefinitionByFolderName("Club").Name));
        }

        [Fact]
        public void Club_OpensAddsAndEdits()
        {
            string key = Insert("Club", "Name,Abbrev,URL,IsManaged", "Alpha CC", "ALP", "http://alpha", true);
            UserControl club = Open("Club", key);
            Assert.Equal("Alpha CC", Get<TextBox>(club, "tb_Name").Text);
            Assert.Equal("http://alpha", Get<TextBox>(club, "tb_URL").Text);
            Assert.True(Get<CheckBox>(club, "chkb_IsManaged").Checked);
            Get<TextBox>(club, "tb_Details").Text = "Founded 1890";
            // Typing into a bound text box alone is enough to mark the form as changed.
            Assert.True(((GeneratedForm)club).ChangesPending());
            Save(club);
            Assert.Equal("Founded 1890", Value("Club", "Details", "ID = @p0", key));

            UserControl added = New("Club", null);
            Get<TextBox>(added, "tb_Name").Text = "Beta CC";
            Get<TextBox>(added, "tb_Abbrev").Text = "BET";
            Save(added);
            // The new club is found by its name, because New returns no key.
            Assert.Equal("BET", Value("Club", "Abbrev", "Name = @p0", "Beta CC"));
        }

        [Fact]
        public void HarmlessMistakes_GiveTheirMessageAndSaveNothing()
        {
            UserControl club = New("Club", null);
            Get<TextBox>(club, "tb_Abbrev").Text = "NON";
            // Dialogs answers OK to the message box the refused Save opens and records its text.
            using (Dialogs dialogs = new Dialogs(DialogResult.OK))
            {
                ((GeneratedForm)club).Save();
                Assert.Equal(new[] { "Club name cannot be empty." }, dialogs.Messages);
            }
            // Nothing with the typed abbreviation was stored, so the refusal saved no partial row.
            Assert.Empty(Rows("Club", "ID", "Abbrev = @p0", "NON"));

            // The Event form refuses by throwing; the main window's Save shows the message.
            UserControl ev = New("Events", Club("Mistake CC"));
            Get<TextBox>(ev, "tb_Name").Text = "Backwards";
            // An end date of yesterday puts the end before the start, which triggers the form's
            // refusal.
            Get<DateTimePicker>(ev, "dtp_EndDate").Value = DateTime.Today.AddDays(-1);
            using (Form window = new global::BrineBex.BrineBex())
            using (Dialogs dialogs = new Dialogs(DialogResult.OK))
            {
                // The form is placed in the window's second panel before the window's toolbar Save
                // handler is called directly.
                Get<SplitContainer>(window, "splitContainer1").Panel2.Controls.Add(ev);
                Dialogs.Call(window, "tsb_Control_Save_Click", null, EventArgs.Empty);
                // Exactly one message box is expected, and the Event's message is only part of its
                // text.
                Assert.Contains("End Date must be later than Start Date.", Assert.Single(dialogs.Messages));
            }
            Assert.Empty(Rows("Event", "ID", "Name = @p0", "Backwards"));
        }

        [Fact]
        public void League_OpensAddsAndEdits_WithItsSeason()
        {
            // A second season gives the combo box another value to switch to.
            string season = Insert("Season", "Year,PeriodID", 2018, fx.Period), later = Insert("Season", "Year,PeriodID", 2019, fx.Period);
            string key = Insert("League", "Name,SeasonID", "Premier", season);
            UserControl league = Open("League", key);
            Assert.Equal("Premier", Get<TextBox>(league, "tb_Name").Text);
            // The combo box holds keys as strings, while the database returns the column as a
            // Guid. That is why the row check below uses new Guid(later) and the add-new check
            // uses ToString.
            Assert.Equal(season, Get<ComboBox>(league, "cb_SeasonID").SelectedValue);
            Get<ComboBox>(league, "cb_SeasonID").SelectedValue = later;
            Assert.True(((GeneratedForm)league).ChangesPending());
            Get<TextBox>(league, "tb_Name").Text = "Premier Reserve";
            Save(league);
            Assert.Equal(new object[] { "Premier Reserve", new Guid(later) }, Rows("League", "Name,SeasonID", "ID = @p0", key)[0]);

            UserControl added = New("League", null);
            Get<TextBox>(added, "tb_Name").Text = "Midweek";
            Get<ComboBox>(added, "cb_SeasonID").SelectedValue = season;
            Save(added);
            Assert.Equal(season, Value("League", "SeasonID", "Name = @p0", "Midweek").ToString());
        }

        [Fact]
        public void Season_OpensAddsAndEdits()
        {
            string key = Insert("Season", "Year,PeriodID", 2020, fx.Period);
            UserControl season = Open("Season", key);
            // NumericUpDown.Value is decimal, hence 2020m.
            Assert.Equal(2020m, Get<NumericUpDown>(season, "nud_Year").Value);
            Assert.Equal(fx.Period, Get<ComboBox>(season, "cb_PeriodID").SelectedValue);
            Get<NumericUpDown>(season, "nud_Year").Value = 2022;
            Save(season);
            // The Year column comes back as an int, so the NumericUpDown's decimal 2022 was stored
            // as a whole number.
            Assert.Equal(2022, Value("Season", "Year", "ID = @p0", key));

            UserControl added = New("Season", null);
            Get<NumericUpDown>(added, "nud_Year").Value = 2023;
            Get<ComboBox>(added, "cb_PeriodID").SelectedValue = fx.Period;
            Save(added);
            Assert.Equal(fx.Period, Value("Season", "PeriodID", "Year = @p0", 2023).ToString());
        }

        [Fact]
        public void Grade_OpensAddsAndEdits_WithItsDrawAndPointsTable()
        {
            string league = Insert("League", "Name", "Grade League");
            string grade = Insert("Grade", "LeagueID,Name,MatchTypeID,IsJunior", league, "First Grade", fx.MatchType, false);
            string team = Insert("Team", "ClubID,GradeID,Name,IsManaged", Club("Grade CC"), grade, "Grade XI", true);
            string game = Insert("Game", "GameDate1", new DateTime(2024, 1, 6));
            Insert("GradeTable", "GradeID,TeamID,GamesPlayed,Wins,Losses,Draws,Points", grade, team, 3, 2, 1, 0, 8);
            // One row each in the points table and the draw, so both grid tabs open with a row to
            // edit.
            Insert("GradeDraw", "GradeID,GameID,Round", grade, game, 1);
            UserControl form = Open("Grade", grade);
            Assert.Equal("First Grade", Get<TextBox>(form, "tb_Name").Text);
            Assert.Equal(league, Get<ComboBox>(form, "cb_LeagueID").SelectedValue);
            DataGridView table = Grid(form, "uc_GradeTable"), draw = Grid(form, "uc_GradeDraw");
            // The grid cells hold text, so the stored Points of 8 reads as "8". Writing "11" below
            // is saved back as the integer 11.
            Assert.Equal("8", table.Rows[0].Cells[6].Value);
            Assert.Equal(game, draw.Rows[0].Cells[1].Value);
            table.Rows[0].Cells[6].Value = "11";
            draw.Rows[0].Cells[2].Value = "2";
            Get<CheckBox>(form, "chkb_IsJunior").Checked = true;
            Save(form);
            Assert.Equal(11, Value("GradeTable", "Points", "GradeID = @p0", grade));
            Assert.Equal(2, Value("GradeDraw", "Round", "GradeID = @p0", grade));
            Assert.Equal(true, Value("Grade", "IsJunior", "ID = @p0", grade));

            // The parent key passed to New becomes the new grade's LeagueID.
            UserControl added = New("Grade", league);
            Get<TextBox>(added, "tb_Name").Text = "Second Grade";
            Save(added);
            Assert.Equal(league, Value("Grade", "LeagueID", "Name = @p0", "Second Grade").ToString());
        }

        [Fact]
        public void Team_OpensAddsAndEdits_WithPlayersInTeam()
        {
            string club = Club("Team CC");
            string ann = Player(club, "Ann"), bob = Player(club, "Bob");
            string team = Insert("Team", "ClubID,Name,Abbrev,IsManaged", club, "Team XI", "TXI", true);
            Insert("TeamPlayer", "TeamID,PlayerID,PlayerNumber,RoleID", team, ann, 1, fx.Role);
            UserControl form = Open("Team", team);
            Assert.Equal("Team XI", Get<TextBox>(form, "tb_Name").Text);
            Assert.Equal(club, Get<ComboBox>(form, "cb_ClubID").SelectedValue);
            DataGridView players = Grid(form, "uc_Players_In_Team");
            Assert.Equal(ann, players.Rows[0].Cells[2].Value);
            // Row 1 is the grid's row after Ann's. Filling its player and role cells adds Bob to
            // the team.
            players.Rows[1].Cells[2].Value = bob;
            players.Rows[1].Cells[3].Value = fx.Role;
            Get<TextBox>(form, "tb_Abbrev").Text = "T11";
            Save(form);
            Assert.Equal("T11", Value("Team", "Abbrev", "ID = @p0", team));
            // Ordering by PlayerNumber lists Bob second, so the number given to his row, which the
            // test does not set, sorts after Ann's 1.
            Assert.Equal(new[] { ann, bob }, Rows("TeamPlayer", "PlayerID", "TeamID = @p0 ORDER BY PlayerNumber", team).Select(r => r[0].ToString()));

            UserControl added = New("Team", club);
            Get<TextBox>(added, "tb_Name").Text = "Second XI";
            Save(added);
            Assert.Equal(club, Value("Team", "ClubID", "Name = @p0", "Second XI").ToString());
        }

        [Fact]
        public void Player_OpensAddsAndEdits()
        {
            string club = Club("Player CC");
            string player = Insert("Player", "ClubID,FirstName,LastName,DisplayName", club, "Cat", "Smith", "C Smith");
            Insert("TeamPlayer", "TeamID,PlayerID,PlayerNumber,RoleID", Team(club, "Player XI"), player, 3, fx.Role);
            UserControl form = Open("Player", player);
            Assert.Equal("Smith", Get<TextBox>(form, "tb_LastName").Text);
            Assert.Equal(club, Get<ComboBox>(form, "cb_ClubID").SelectedValue);
            // The membership inserted with player number 3 is expected at grid index 2.
            Assert.Equal(player, Grid(form, "uc_Players_In_Team").Rows[2].Cells[2].Value);
            Get<TextBox>(form, "tb_LastName").Text = "Smythe";
            Save(form);
            Assert.Equal("Smythe", Value("Player", "LastName", "ID = @p0", player));

            UserControl added = New("Player", club);
            Get<TextBox>(added, "tb_FirstName").Text = "Dee";
            Get<TextBox>(added, "tb_DisplayName").Text = "D Jones";
            Save(added);
            Assert.Equal(club, Value("Player", "ClubID", "DisplayName = @p0", "D Jones").ToString());
        }

        [Fact]
        public void Venue_OpensAddsAndEdits()
        {
            string key = Insert("Venue", "Name,Location,Comments,Latitude,Longitude", "Basin Reserve", "Wellington", "Historic", -41.3, 174.78);
            UserControl venue = Open("Venue", key);
            Assert.Equal("Basin Reserve", Get<TextBox>(venue, "tb_Name").Text);
            // The stored -41.3 reaches the control as the decimal -41.3m.
            Assert.Equal(-41.3m, Get<NumericUpDown>(venue, "nud_Latitude").Value);
            Get<TextBox>(venue, "tb_Comments").Text = "Windy";
            Save(venue);
            Assert.Equal("Windy", Value("Venue", "Comments", "ID = @p0", key));

            UserControl added = New("Venue", null);
            Get<TextBox>(added, "tb_Name").Text = "Eden Park";
            Get<NumericUpDown>(added, "nud_Latitude").Value = -36.875m;
            Save(added);
            // -36.875 is exact in binary, so the stored double compares equal.
            Assert.Equal(-36.875, Value("Venue", "Latitude", "Name = @p0", "Eden Park"));
        }

        [Fact]
        public void Events_OpensAddsAndEdits()
        {
            string club = Club("Event CC");
            string key = Insert("Event", "ClubID,Name,Location,StartTime,EndTime", club, "Dinner", "Hall", new DateTime(2024, 3, 1, 18, 0, 0), new DateTime(2024, 3, 1, 22, 0, 0));
            Insert("EventDescription", "EventID,CommentNumber,Comment", key, 0, "Black tie");
            // The description is stored as numbered comment rows. Joined in CommentNumber order,
            // "Black tie" and " and tails" make the text checked below.
            Insert("EventDescription", "EventID,CommentNumber,Comment", key, 1, " and tails");
            UserControl ev = Open("Events", key);
            Assert.Equal("Dinner", Get<TextBox>(ev, "tb_Name").Text);
            Assert.Equal(18, Get<DateTimePicker>(ev, "dtp_StartTime").Value.Hour);
            Assert.Equal("Black tie and tails", Get<TextBox>(ev, "tb_Description").Text);
            // A shorter description leaves no rows of the longer one.
            Get<TextBox>(ev, "tb_Description").Text = "Smart casual";
            Save(ev);
            // Value's single-row check shows that only one comment row is left after saving the
            // shorter text.
            Assert.Equal("Smart casual", Value("EventDescription", "Comment", "EventID = @p0", key));

            UserControl added = New("Events", club);
            Get<TextBox>(added, "tb_Name").Text = "Quiz";
            Save(added);
            Assert.Equal(club, Value("Event", "ClubID", "Name = @p0", "Quiz").ToString());
        }

        [Fact]
        public void Facilities_OpensAddsAndEdits_WithBookings()
        {
            string club = Club("Facility CC");
            string team = Team(club, "Nets XI");
            string key = Insert("Facilities", "ClubID,Name,Location,Details", club, "Nets", "North", "Two lanes");
            Insert("FacilityBookings", "FacilitiesID,BookingOwner,BookingTeam,StartTime,EndTime,Details", key, "Coach", team,
                new DateTime(2024, 4, 2, 17, 0, 0), new DateTime(2024, 4, 2, 19, 0, 0), "Practice");
            Insert("FacilityBookings", "FacilitiesID,BookingOwner,StartTime,EndTime,Details", key, "Umpire",
                new DateTime(2024, 4, 1, 9, 0, 0), new DateTime(2024, 4, 1, 10, 0, 0), "No team");
            UserControl form = Open("Facilities", key);
            Assert.Equal("Nets", Get<TextBox>(form, "tb_Name").Text);
            DataGridView bookings = Grid(form, "uc_Facility_Bookings");
            Assert.Equal("Coach", bookings.Rows[0].Cells[2].Value);
            bookings.Rows[0].Cells[6].Value = "Fielding";
            // Calls the handler of the tab's Add New menu item, which appends the row filled at
            // index 2.
            Dialogs.Call(Get<UserControl>(form, "uc_Facility_Bookings"), "tsmi_AddNew_Click", null, EventArgs.Empty);
            // SetValues fills the cells by position. The team cell at index 3 is left null so it
            // can be picked through the drop-down below.
            bookings.Rows[2].SetValues(null, null, "Captain", null, new DateTime(2024, 4, 3, 17, 0, 0), new DateTime(2024, 4, 3, 18, 0, 0), "Nets");
            // The new booking's team is picked in the grid's drop-down, as a user does.
            bookings.CurrentCell = bookings.Rows[2].Cells[3];
            bookings.BeginEdit(false);
            ComboBox pick = (ComboBox)bookings.EditingControl;
            // FindStringExact returns the index of the item whose text is exactly the team's name.
            pick.SelectedIndex = pick.FindStringExact("Nets XI");
            bookings.EndEdit();
            Save(form);
            // The form is reopened and saved again without edits. The three distinct owners below
            // show that this second save added and removed no bookings.
            Save(Open("Facilities", key));
            // The booking with no team reads back with an empty third part, because a null
            // concatenates as an empty string.
            Assert.Equal(new[] { "Captain:Nets:" + team, "Coach:Fielding:" + team, "Umpire:No team:" },
                Rows("FacilityBookings", "BookingOwner,Details,BookingTeam", "FacilitiesID = @p0 ORDER BY BookingOwner", key).Select(r => r[0] + ":" + r[1] + ":" + r[2]));

            UserControl added = New("Facilities", club);
            Get<TextBox>(added, "tb_Name").Text = "Pavilion";
            Save(added);
            Get<TextBox>(added, "tb_Details").Text = "Bar";
            // The second Save on the same form must update the row the first Save inserted, as
            // Value's single-row check on Pavilion shows.
            Save(added);
            Assert.Equal("Bar", Value("Facilities", "Details", "Name = @p0 AND ClubID = @p1", "Pavilion", club));
        }

        [Fact]
        public void Formations_OpensAddsAndEdits_WithItems()
        {
            string club = Club("Formation CC");
            string team = Team(club, "Field XI");
            string dan = Player(club, "Dan"), eve = Player(club, "Eve");
            string key = Insert("Formation", "TeamID,Name,Description,BatsmanType,BowlerArm,BowlerTypeID", team, "Attack", "Two slips", "LH", "RH,OW", fx.BowlerType);
            Insert("FormationElement", "FormationID,PlayerID,PositionID", key, dan, fx.Position);
            UserControl form = Open("Formations", key);
            Assert.Equal("Attack", Get<TextBox>(form, "tb_Name").Text);
            Assert.Equal("LH", Get<ComboBox>(form, "cb_BatsmanType").SelectedValue);
            DataGridView items = Grid(form, "uc_Formation_Items");
            Assert.Equal(dan, items.Rows[0].Cells[2].Value);
            // Fills the grid's next row to add a second formation element for Eve.
            items.Rows[1].SetValues(null, null, eve, fx.Position);
            Get<TextBox>(form, "tb_Description").Text = "Three slips";
            Save(form);
            Assert.Equal("Three slips", Value("Formation", "Description", "ID = @p0", key));
            // Two rows: Dan's original element and Eve's new one.
            Assert.Equal(2, Rows("FormationElement", "ID", "FormationID = @p0", key).Length);

            UserControl added = New("Formations", team);
            Get<TextBox>(added, "tb_Name").Text = "Defence";
            Grid(added, "uc_Formation_Items").Rows[0].SetValues(null, null, eve, fx.Position);
            // The rows a tab's Save returns load back into it.
            GeneratedTab tab = Get<GeneratedTab>(added, "uc_Formation_Items");
            // The tab's type is rebuilt with its Save output as the constructor argument, and Eve
            // must appear in that new instance's first row.
            Assert.Equal(eve, Get<DataGridView>(Activator.CreateInstance(tab.GetType(), new object[] { tab.Save() }), "_dataGridView").Rows[0].Cells[2].Value);
            Save(added);
            // The new formation's ID is looked up by name and team, then used to find its element.
            string defence = Value("Formation", "ID", "Name = @p0 AND TeamID = @p1", "Defence", team).ToString();
            Assert.Equal(eve, Value("FormationElement", "PlayerID", "FormationID = @p0", defence).ToString());
        }

        [Fact]
        public void Innings_OpensAddsAndEdits_WithItsFourScoreTabs()
        {
            string club = Club("Innings CC");
            string home = Team(club, "Home XI"), away = Team(club, "Away XI");
            string fay = Player(club, "Fay"), gus = Player(club, "Gus"), hal = Player(club, "Hal");
            Insert("TeamPlayer", "TeamID,PlayerID,PlayerNumber", home, fay, 1);
            Insert("TeamPlayer", "TeamID,PlayerID,PlayerNumber", home, gus, 2);
            Insert("TeamPlayer", "TeamID,PlayerID,PlayerNumber", away, hal, 1);
            string game = Insert("Game", "GameDate1", new DateTime(2024, 5, 4));
            // The away team bowls and the home team bats, in the first innings of the game.
            string key = Insert("Innings", "GameID,BowlingTeamID,BattingTeamID,Innings,TotalRuns,TotalOvers", game, away, home, 1, 120, 20.0);
            string where = "InningsID = @p0";
            Insert("BattingScoreSheet", "InningsID,PlayerID,BatsmenNumber,RunsScored,BallsFaced,HowOutID,BowlerID", key, fay, 1, 10, 12, fx.HowOut, hal);
            Insert("BowlingScoreSheet", "InningsID,PlayerID,OversBowled,Maidens,DotBalls,Runs,Wickets,Wides,NoBalls,Catches,Stumpings,RunOuts", key, hal, 4.0, 0, 10, 20, 1, 0, 0, 0, 0, 0.0);
            Insert("FallOfWickets", "InningsID,WicketNumber,PlayerID,PlayerScore,TeamScore,OversBowled", key, 1, fay, 10, 15, 3.2);
            // One row for each of the four score tabs, so each grid opens with a row to check and
            // edit.
            Insert("Partnerships", "InningsID,WicketNumber,PlayerOneID,PlayerOneScore,PlayerTwoID,PlayerTwoScore,Runs,Overs", key, 1, fay, 10, gus, 4, 15, 3.2);
            UserControl form = Open("Innings", key);
            Assert.Equal(120m, Get<NumericUpDown>(form, "nud_TotalRuns").Value);
            Assert.Equal(home, Get<ComboBox>(form, "cb_BattingTeamID").SelectedValue);
            DataGridView batting = Grid(form, "uc_Batting_Scoresheet"), bowling = Grid(form, "uc_Bowling_Scoresheet"),
                wickets = Grid(form, "uc_Fall_Of_Wickets"), partnerships = Grid(form, "uc_Partnerships");
            // The cell indices follow each tab's column layout: player at 3 and runs at 8 for
            // batting, and player at 2 for bowling.
            Assert.Equal(fay, batting.Rows[0].Cells[3].Value);
            Assert.Equal("10", batting.Rows[0].Cells[8].Value);
            Assert.Equal(hal, bowling.Rows[0].Cells[2].Value);
            Assert.Equal(fay, wickets.Rows[0].Cells[3].Value);
            Assert.Equal(gus, partnerships.Rows[0].Cells[5].Value);
            batting.Rows[0].Cells[8].Value = "25";
            // Gus is added as a second batsman with no runs entered. He reads back below as "2:0":
            // number 2 and 0 runs.
            batting.Rows[1].Cells[3].Value = gus;
            bowling.Rows[0].Cells[6].Value = "30";
            wickets.Rows[1].Cells[3].Value = gus;
            // The second wicket is Gus's, at 9.4 overs.
            wickets.Rows[1].Cells[6].Value = "9.4";
            partnerships.Rows[0].Cells[7].Value = "40";
            Get<NumericUpDown>(form, "nud_TotalRuns").Value = 150;
            Save(form);
            Assert.Equal(150, Value("Innings", "TotalRuns", "ID = @p0", key));
            // Each string is "BatsmenNumber:RunsScored" in batting order.
            Assert.Equal(new[] { "1:25", "2:0" }, Rows("BattingScoreSheet", "BatsmenNumber,RunsScored", where + " ORDER BY BatsmenNumber", key).Select(r => r[0] + ":" + r[1]));
            Assert.Equal(30, Value("BowlingScoreSheet", "Runs", where, key));
            Assert.Equal(new[] { "1:" + fay, "2:" + gus }, Rows("FallOfWickets", "WicketNumber,PlayerID", where + " ORDER BY WicketNumber", key).Select(r => r[0] + ":" + r[1]));
            Assert.Equal(40, Value("Partnerships", "Runs", where, key));
            // Reopened, with a batsman who has no dismissal, it saves again; a stored wicket whose
            // overs are cleared is deleted, a score cleared by the user saves as 0 (Mono refuses
            // to clear a number the sheet loaded, so the bowling figure is typed first), and a row
            // deleted from a tab's menu is a change and is deleted.
            UserControl reopened = Open("Innings", key);
            foreach (string tab in new[] { "uc_Batting_Scoresheet", "uc_Fall_Of_Wickets", "uc_Partnerships" })
            {
                // Deletes row 1, Gus's batting row and Gus's wicket, from the batting and wickets
                // tabs, and row 0, the only partnership, from the partnerships tab. The tab's name
                // is passed as the assertion message so a failure names the tab.
                Dialogs.DeleteRow(Get<UserControl>(reopened, tab), tab == "uc_Partnerships" ? 0 : 1);
                Assert.True(Get<GeneratedTab>(reopened, tab).ChangesPending(), tab);
            }
            // After the deletion Fay's wicket is the only one left, so clearing its overs leaves
            // the wickets table empty.
            Grid(reopened, "uc_Fall_Of_Wickets").Rows[0].Cells[6].Value = null;
            // Clearing Fay's runs through the editing control stores 0 for her.
            Clear(Grid(reopened, "uc_Batting_Scoresheet"), 0, 8);
            Grid(reopened, "uc_Bowling_Scoresheet").Rows[0].Cells[6].Value = "31";
            Clear(Grid(reopened, "uc_Bowling_Scoresheet"), 0, 6);
            Save(reopened);
            Assert.Empty(Rows("FallOfWickets", "ID", where, key));
            Assert.Equal(0, Value("BowlingScoreSheet", "Runs", where, key));
            // Only Fay's batting row remains after Gus's was deleted, with 0 runs.
            Assert.Equal(new[] { fay + ":0" }, Rows("BattingScoreSheet", "PlayerID,RunsScored", where, key).Select(r => r[0] + ":" + r[1]));
            Assert.Empty(Rows("Partnerships", "ID", where, key));

            UserControl added = New("Innings", game);
            Get<ComboBox>(added, "cb_BattingTeamID").SelectedValue = away;
            // Innings number 2 tells this row apart from the game's first innings when it is
            // looked up below.
            Get<NumericUpDown>(added, "nud_Innings").Value = 2;
            Save(added);
            Assert.Equal(away, Value("Innings", "BattingTeamID", "GameID = @p0 AND Innings = @p1", game, 2).ToString());
        }
    }
}
