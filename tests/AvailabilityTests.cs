/*
 * Drives the availability calendar of the Team and Facilities forms end to end. Each test inserts
 * rows through ExampleModel's helpers, then calls Open, which hosts the form in a shown window,
 * finds the calendar in its control tree and selects its tab. The test then compares what the
 * calendar drew, read back by Drawn, and the saved rows, read back by Rows, as plain strings.
 * Every window opened is kept in hosts and disposed after the test. All dates are laid out from
 * this week's Monday, where the calendar first opens.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using BrineBex.Controls;
using BrineBex.RenveTia.Objects;
using Xunit;
using static BrineBex.Tests.ExampleModel;

namespace BrineBex.Tests
{
    /// <summary>
    /// The availability calendar inside the example model's Team and Facilities forms, reached
    /// through the forms' control trees: what it holds and draws for the shown week, and the
    /// bookings saved with the facility.
    /// </summary>
    public class AvailabilityTests : IClassFixture<FormsFixture>, IDisposable
    {
        /// <summary>
        /// Shared by the class's tests; supplies the loaded engine and the role ID given to each
        /// team player.
        /// </summary>
        readonly FormsFixture fx;
        /// <summary>
        /// Every host window Open shows; Dispose closes them all, so one test's windows don't
        /// outlive it.
        /// </summary>
        readonly List<Form> hosts = new List<Form>();
        // This week's Monday, where a new calendar opens in Week mode.
        static readonly DateTime Monday = DateTime.Today.AddDays(-(((int)DateTime.Today.DayOfWeek + 6) % 7));

        public AvailabilityTests(FormsFixture fx) { this.fx = fx; }

        public void Dispose() { foreach (Form host in hosts) host.Dispose(); }


        static string[] Rows(string table, string column, string where, params object[] values)
        {
            return Query("SELECT " + column + " FROM " + table + " WHERE " + where + " ORDER BY " + column, values).Select(r => r[0].ToString()).ToArray();
        }

        /// <summary>Opens the form as the main window does and shows the tab that holds its calendar.</summary>
        AvailabilityControl Open(string form, string key)
        {
            // The key is the ID that Insert returned, so the form opens on that team or facility.
            UserControl control = fx.Engine.LoadControl(fx.Engine.GetDefinitionByFolderName(form).Name, new object[] { key });
            Form host = new Form { Size = new Size(1000, 700), Text = form };
            control.Dock = DockStyle.Fill;
            host.Controls.Add(control);
            host.Show();
            hosts.Add(host);
            // Assumes the form holds a calendar; if it does not, calendar is null and the next
            // line throws.
            AvailabilityControl calendar = Find(control);
            // Climbs from the calendar to the TabPage that contains it and selects that page in
            // its TabControl. With no TabPage above the calendar, page becomes null and the loop
            // throws.
            Control page = calendar.Parent;
            while (!(page is TabPage)) page = page.Parent;
            ((TabControl)page.Parent).SelectedTab = (TabPage)page;
            // Runs the queued window messages so the tab selection is handled before the test
            // reads the calendar.
            Application.DoEvents();
            return calendar;
        }

        /// <summary>
        /// Depth-first search in control order; returns the first AvailabilityControl found, or
        /// null when the tree holds none.
        /// </summary>
        static AvailabilityControl Find(Control parent)
        {
            foreach (Control child in parent.Controls)
            {
                AvailabilityControl found = child as AvailabilityControl ?? Find(child);
                if (found != null) return found;
            }
            return null;
        }

        /// <summary>Each row as drawn: contact name, then each block as its first and last day of the week.</summary>
        static string[] Drawn(AvailabilityControl calendar)
        {
            // Row i's label and panel describe the same contact.
            Label[] names = (Label[])Dialogs.Get(calendar, "lbls_row_names");
            Panel[] panels = (Panel[])Dialogs.Get(calendar, "panels_rows");
            // Block starts and ends are fractions of the shown period, so times 7 gives days in
            // Week mode. Ann's block runs from Tuesday 00:00 to one second before Thursday, which
            // is 1/7 to just under 3/7 and prints through 0.## as "1-3". In Day mode a whole day
            // runs 0 to 1, which prints as "0-7".
            return names.Select((label, i) => label.Text + string.Concat(((List<decimal>)Dialogs.Get(panels[i], "list_start")).Select((start, j) =>
                string.Format(" {0:0.##}-{1:0.##}", start * 7, ((List<decimal>)Dialogs.Get(panels[i], "list_end"))[j] * 7)))).ToArray();
        }

        [Fact]
        public void Team_ShowsEachPlayersUnavailableDaysWeekByWeek()
        {
            string club = Insert("Club", "Name,Abbrev,IsManaged", "Avail CC", "AVC", true);
            string team = Insert("Team", "ClubID,Name,IsManaged", club, "Avail XI", true);
            string ann = Insert("Player", "ClubID,DisplayName", club, "Ann"), bob = Insert("Player", "ClubID,DisplayName", club, "Bob");
            Insert("TeamPlayer", "TeamID,PlayerID,PlayerNumber,RoleID", team, ann, 1, fx.Role);
            Insert("TeamPlayer", "TeamID,PlayerID,PlayerNumber,RoleID", team, bob, 2, fx.Role);
            // Ann is away from Tuesday to the end of Wednesday, and Bob for all of next Monday;
            // each EndDate stops one second before midnight.
            Insert("PlayerAvailability", "PlayerID,StartDate,EndDate,Comments", ann, Monday.AddDays(1), Monday.AddDays(3).AddSeconds(-1), "Exams");
            Insert("PlayerAvailability", "PlayerID,StartDate,EndDate,Comments", bob, Monday.AddDays(7), Monday.AddDays(8).AddSeconds(-1), "Away");

            AvailabilityControl calendar = Open("Team", team);
            // Kept so the test can check these labels are disposed once the calendar moves to
            // another week.
            Label[] first = (Label[])Dialogs.Get(calendar, "lbls_row_names");
            Assert.Equal(AvailabilityMode.Week, calendar.Mode);
            Assert.Equal(Monday, calendar.StartDate);
            Assert.Equal(new[] { "Ann", "Bob" }, calendar.Contacts.Select(c => c.Name));
            // Only Ann's block falls in this week; Bob's row is drawn empty.
            Assert.Equal(new[] { "Ann 1-3", "Bob" }, Drawn(calendar));

            ((Button)Dialogs.Get(calendar, "b_Date_Next")).PerformClick();
            Assert.Equal(Monday.AddDays(7), calendar.StartDate);
            // Next moves one week on: Bob's day is now the first day, 0-1, and Ann's block has
            // left the view.
            Assert.Equal(new[] { "Ann", "Bob 0-1" }, Drawn(calendar));
            // The old row labels are disposed, so rows are built anew for each period rather than
            // reused.
            Assert.All(first, label => Assert.True(label.IsDisposed));
            // A new mode with the same players is drawn over the new period: Bob's day fills the day view.
            calendar.Mode = AvailabilityMode.Day;
            Assert.Equal(new[] { "Ann", "Bob 0-7" }, Drawn(calendar));
            calendar.Mode = AvailabilityMode.Week;
            calendar.MoveToPrevious();
            calendar.MoveToPrevious();
            // Neither block falls in the period reached after the two steps back.
            Assert.Equal(new[] { "Ann", "Bob" }, Drawn(calendar));
        }

        [Fact]
        public void Facility_ShowsItsBookings_AndSavesAddedAndDeletedOnes()
        {
            string club = Insert("Club", "Name,Abbrev,IsManaged", "Ground CC", "GRC", true);
            string team = Insert("Team", "ClubID,Name,IsManaged", club, "Ground XI", true);
            // Two facilities of one club, each with one booking this week.
            string nets = Insert("Facilities", "ClubID,Name", club, "Nets"), square = Insert("Facilities", "ClubID,Name", club, "Square");
            string fields = "FacilitiesID,BookingOwner,BookingTeam,StartTime,EndTime,Details";
            Insert("FacilityBookings", fields, nets, "Coach", team, Monday.AddDays(1).AddHours(17), Monday.AddDays(1).AddHours(19), "Practice");
            Insert("FacilityBookings", fields, square, "Groundsman", team, Monday.AddDays(3).AddHours(10), Monday.AddDays(3).AddHours(12), "Rolling");

            AvailabilityControl calendar = Open("Facilities", nets);
            // The calendar lists both facilities of the club, not only the one opened.
            Assert.Equal(new[] { "Nets", "Square" }, calendar.Contacts.Select(c => c.Name));
            // Nets' booking on Tuesday from 17:00 to 19:00 is 1 + 17/24 = 1.708 to 1 + 19/24 =
            // 1.792 days, shown as 1.71-1.79. Square's Thursday booking from 10:00 to 12:00 is
            // 3.42-3.5.
            Assert.Equal(new[] { "Nets 1.71-1.79", "Square 3.42-3.5" }, Drawn(calendar));

            // Delete the Coach booking from its row header's menu, add the Captain's, and Save.
            UserControl bookings = (UserControl)calendar.Parent.Parent.Parent;
            DataGridView grid = (DataGridView)Dialogs.Get(bookings, "_dataGridView");
            Dialogs.DeleteRow(bookings, 0);
            // After the delete, the tab reports unsaved changes even though nothing has been
            // written yet.
            Assert.True(((GeneratedTab)bookings).ChangesPending());
            Dialogs.Call(bookings, "tsmi_AddNew_Click", null, EventArgs.Empty);
            // With the Coach row deleted, the added row is grid row 0; its first two cells are
            // left null.
            grid.Rows[0].SetValues(null, null, "Captain", team, Monday.AddDays(2).AddHours(17), Monday.AddDays(2).AddHours(18), "Nets");
            ((GeneratedForm)calendar.FindForm().Controls[0]).Save();

            // Only the Captain's booking remains for Nets. The calendar redraws it as Wednesday
            // 17:00 to 18:00, which is 2.71-2.75.
            Assert.Equal(new[] { "Captain" }, Rows("FacilityBookings", "BookingOwner", "FacilitiesID = @p0", nets));
            Assert.Equal(new[] { "Nets 2.71-2.75", "Square 3.42-3.5" }, Drawn(calendar));
        }

        [Fact]
        public void Facility_RefusesABookingThatEndsBeforeItStarts()
        {
            string club = Insert("Club", "Name,Abbrev,IsManaged", "Backward CC", "BWC", true);
            string nets = Insert("Facilities", "ClubID,Name", club, "Back Nets");
            AvailabilityControl calendar = Open("Facilities", nets);
            // The generated form is the host window's only control. Below, it is moved into the
            // main window so that saving goes through the main window's Save handler.
            UserControl form = (UserControl)calendar.FindForm().Controls[0];
            UserControl bookings = (UserControl)calendar.Parent.Parent.Parent;
            // This row starts at 18:00 on Monday and ends at 17:00, an hour before it starts.
            Dialogs.Call(bookings, "tsmi_AddNew_Click", null, EventArgs.Empty);
            ((DataGridView)Dialogs.Get(bookings, "_dataGridView")).Rows[0].SetValues(null, null, "Owner", null, Monday.AddHours(18), Monday.AddHours(17), "Backwards");

            using (Form window = new global::BrineBex.BrineBex())
            using (Dialogs dialogs = new Dialogs(DialogResult.OK))
            {
                ((SplitContainer)Dialogs.Get(window, "splitContainer1")).Panel2.Controls.Add(form);
                Dialogs.Call(window, "tsb_Control_Save_Click", null, EventArgs.Empty);
                // Saving raises exactly one message, and it holds the end-before-start text.
                Assert.Contains("End time must be equal to or after the start time", Assert.Single(dialogs.Messages));
            }
            // The refused row was not written for the facility.
            Assert.Empty(Rows("FacilityBookings", "BookingOwner", "FacilitiesID = @p0", nets));
        }
    }
}
