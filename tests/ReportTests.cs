/*
 * UI tests that drive the main window's report list against a freshly seeded example model and
 * inspect the resulting report viewer. Run seeds two clubs, their players and two Avon events,
 * opens the main window and switches it to the reports view. While selecting a report blocks in
 * the parameters dialog, Run uses an Application.Idle hook to let each test answer that dialog. It
 * then passes the viewer to the test's check.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using BrineBex.RenveTia.Objects;
using Microsoft.Reporting.WinForms;
using Xunit;

namespace BrineBex.Tests
{
    public class ReportTests
    {
        /// <summary>
        /// Picks the report in the main window's Reports list; its handler shows ParametersDisplay,
        /// which answer fills while it is open (a message box over it is closed). check gets the
        /// viewer and whether a message box came up.
        /// </summary>
        static void Run(string report, Action<ParametersDisplay> answer, Action<ReportViewer, bool> check)
        {
            using (ExampleModel model = new ExampleModel())
            {
                model.Connect(true);
                // Avon's id is kept so that Avon alone gets a player and both events, while Brent
                // gets just one player; the returned string is used directly as ClubID.
                string avon = ExampleModel.Insert("Club", "Name,Abbrev,IsManaged", "Avon", "AV", true);
                ExampleModel.Insert("Player", "ClubID,DisplayName", ExampleModel.Insert("Club", "Name,Abbrev,IsManaged", "Brent", "BR", false), "B. Best");
                ExampleModel.Insert("Player", "ClubID,DisplayName", avon, "A. Ames");
                // Nets is on 2024-05-01 and Dinner on 2024-09-01, so a 2024-06-01 start date keeps
                // only Dinner.
                ExampleModel.Insert("Event", "ClubID,Name,StartTime,EndTime", avon, "Nets", new DateTime(2024, 5, 1, 18, 0, 0), new DateTime(2024, 5, 1, 20, 0, 0));
                ExampleModel.Insert("Event", "ClubID,Name,StartTime,EndTime", avon, "Dinner", new DateTime(2024, 9, 1, 19, 0, 0), new DateTime(2024, 9, 1, 23, 0, 0));
                using (Form window = new global::BrineBex.BrineBex(model.ModelFile))
                {
                    window.Show();
                    Dialogs.Call(window, "tsb_ReportsView_Click", null, EventArgs.Empty);
                    bool answered = false, boxed = false;
                    // Idle fires while the modal dialog pumps messages. The answered flag makes
                    // answer run once. After that, any top form that is neither the main window
                    // nor the dialog counts as a message box: it is closed and recorded in boxed.
                    EventHandler idle = (s, e) =>
                    {
                        // The last open form is taken as the one on top.
                        Form top = Application.OpenForms.Cast<Form>().Last();
                        if (top is ParametersDisplay && !answered) { answered = true; answer((ParametersDisplay)top); }
                        else if (answered && top != window && !(top is ParametersDisplay)) { boxed = true; top.Close(); }
                    };
                    Application.Idle += idle;
                    // Setting SelectedItem runs the selection handler synchronously, and it
                    // returns only once the dialog closes. The finally block unhooks Idle so the
                    // handler cannot leak into later tests.
                    try { MainWindowTests.Field<ListBox>(window, "lb_Reports").SelectedItem = report; }
                    finally { Application.Idle -= idle; }
                    // This fails the test if the parameters dialog never appeared.
                    Assert.True(answered);
                    check(MainWindowTests.Field<ReportViewer>(window, "reportViewer1"), boxed);
                }
            }
        }

        /// <summary>
        /// The search includes nested controls, and Single throws if the name is missing or occurs
        /// twice.
        /// </summary>
        static T Input<T>(Form dialog, string name) where T : Control { return (T)dialog.Controls.Find(name, true).Single(); }

        static string Shown(ReportViewer viewer) { return viewer.Controls.Find("lbl_Parameters", true).Single().Text; }

        [Fact]
        public void PlayersOfAClub_ShowsThePlayersOfTheChosenClub()
        {
            object avon = null;
            Run("Players of a club", d =>
            {
                ComboBox clubs = Input<ComboBox>(d, "cb_ClubID");
                // Items come in the order Avon, Brent, so index 0 selects Avon. Its SelectedValue
                // is saved for the label check.
                Assert.Equal(new[] { "Avon", "Brent" }, clubs.Items.Cast<object>().Select(clubs.GetItemText));
                clubs.SelectedIndex = 0;
                avon = clubs.SelectedValue;
                Input<Button>(d, "b_OK").PerformClick();
            }, (viewer, boxed) =>
            {
                DataTable players = (DataTable)viewer.LocalReport.DataSources.Single(s => s.Name == "Players").Value;
                // B. Best belongs to Brent, so the single matching row must be A. Ames.
                Assert.Equal("A. Ames", players.Rows.Cast<DataRow>().Single()["DisplayName"]);
                Assert.Contains("ClubID = " + avon, Shown(viewer));
            });
        }

        [Fact]
        public void EventsFromADate_ShowsTheEventsFromIt()
        {
            Run("Events from a date", d =>
            {
                Input<TextBox>(d, "tb_FromDate").Text = "2024-06-01";
                Input<Button>(d, "b_OK").PerformClick();
            }, (viewer, boxed) =>
            {
                DataTable events = (DataTable)viewer.LocalReport.DataSources.Single().Value;
                Assert.Equal("Dinner", events.Rows.Cast<DataRow>().Single()["Name"]);
                Assert.Contains("FromDate = 2024-06-01", Shown(viewer));
            });
        }

        [Fact]
        public void BlankRequiredParameter_IsRefused_AndCancelLeavesTheReportUnrun()
        {
            Run("Events from a date", d =>
            {
                Input<Button>(d, "b_OK").PerformClick();
                // A DialogResult of None shows that OK left the dialog open with the required date
                // blank. The message box raised meanwhile is closed by the idle hook.
                Assert.Equal(DialogResult.None, d.DialogResult);
                Input<Button>(d, "b_Cancel").PerformClick();
            }, (viewer, boxed) =>
            {
                Assert.True(boxed);
                // After Cancel, no data source was added and no parameters label exists.
                Assert.Empty(viewer.LocalReport.DataSources);
                Assert.Empty(viewer.Controls.Find("lbl_Parameters", true));
            });
        }
    }
}
