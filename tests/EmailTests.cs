/*
 * Tests the SendEmail dialog against a minimal SMTP responder on a loopback TcpListener. Listen
 * answers one session on a pool thread and records each line the client sends. Send fills the
 * dialog's text boxes and clicks Send while a timer closes and collects each message box.
 * PointServerAt aims the static Email.Server at the listener's port; since that setting is shared
 * by every test, each test that sets it puts null back in a finally block. The listener is started
 * before the click, so the client's connection waits in its backlog until Listen accepts it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using BrineBex.ModelEngine.DatabaseTools;
using BrineBex.RenveTia.Objects;
using Xunit;

namespace BrineBex.Tests
{
    public class EmailTests
    {
        /// <summary>
        /// Answers one SMTP session minimally and returns the lines the client sent.
        /// </summary>
        static Task<List<string>> Listen(TcpListener listener)
        {
            // The blocking accept and reads run on a pool thread, which keeps the test thread free
            // to drive the dialog and pump its messages.
            return Task.Run(() =>
            {
                List<string> lines = new List<string>();
                using (TcpClient client = listener.AcceptTcpClient())
                using (StreamReader reader = new StreamReader(client.GetStream()))
                using (StreamWriter writer = new StreamWriter(client.GetStream()) { AutoFlush = true, NewLine = "\r\n" })
                {
                    // A client that connects and then stops sending makes ReadLine throw after 10
                    // 000 ms, so the task faults instead of hanging. The caller also bounds its
                    // wait with its own 10 s delay.
                    client.ReceiveTimeout = 10000;
                    // An SMTP client sends its first command only after this 220 greeting.
                    writer.WriteLine("220 test");
                    bool data = false;
                    for (string line; (line = reader.ReadLine()) != null; lines.Add(line))
                        if (data) { if (line == ".") { data = false; writer.WriteLine("250 queued"); } }
                        else if (line.StartsWith("DATA")) { data = true; writer.WriteLine("354 go on"); }
                        else writer.WriteLine(line.StartsWith("QUIT") ? "221 bye" : "250 ok");
                }
                // The client, reader and writer are already disposed here, so the session is over
                // when the task completes.
                return lines;
            });
        }

        /// <summary>
        /// Shows the dialog with these fields and clicks Send; each message box it opens is closed
        /// and its text returned.
        /// </summary>
        static List<string> Send(SendEmail dialog, params string[] fields)
        {
            // Show is modeless, so PerformClick below returns to this method instead of waiting in
            // a modal loop of the dialog itself.
            dialog.Show();
            // The fields come as name/value pairs, e.g. "tb_Subject", "Draw" sets tb_Subject's
            // text to "Draw". An odd count reads past the end of the array.
            for (int i = 0; i < fields.Length; i += 2)
                MainWindowTests.Field<TextBox>(dialog, fields[i]).Text = fields[i + 1];
            List<string> shown = new List<string>();
            using (Timer timer = new Timer { Interval = 100 })
            {
                // A Windows Forms timer ticks only while messages are pumped, which here means
                // inside the modal loop of a message box opened by the click.
                timer.Tick += (s, e) =>
                {
                    // ToList takes a snapshot because Close removes the box from
                    // Application.OpenForms while the loop runs.
                    foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
                    {
                        shown.Add(MainWindowTests.Field<string>(box, "msgbox_text"));
                        box.Close();
                    }
                };
                // The timer must run before the click, because each message box blocks
                // PerformClick until it is closed.
                timer.Start();
                MainWindowTests.Field<Button>(dialog, "b_Send").PerformClick();
            }
            // Holds the texts in the order the boxes were closed; it is empty if the click opened
            // none.
            return shown;
        }

        /// <summary>
        /// The host and port are read from the model's own server options, and the assertion fails
        /// fast if the example model's setting changes. Only the port is then swapped, so the host
        /// still resolves to loopback.
        /// </summary>
        static void PointServerAt(ExampleModel model, int port)
        {
            Email.Server = new DBStructureEngine(model.ModelFile).Options_EmailServer;
            Assert.Equal("127.0.0.1:2525", Email.Server.Host + ":" + Email.Server.Port);
            Email.Server.Port = port;
        }

        [Fact]
        public async Task Send_DeliversToCcBccAndAttachment()
        {
            using (ExampleModel model = new ExampleModel())
            {
                // Port 0 lets the system pick a free port, which is read back from LocalEndpoint.
                TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
                listener.Start();
                try
                {
                    PointServerAt(model, ((IPEndPoint)listener.LocalEndpoint).Port);
                    string attachment = Path.Combine(model.Folder, "draw.txt");
                    // The attachment is written inside the model's temporary folder, so it is
                    // deleted with that folder.
                    File.WriteAllText(attachment, "Round 1: Bute v Kiama");
                    Task<List<string>> session = Listen(listener);
                    // As Team's "Send Email To Players..." builds it; a player without an address adds none.
                    SendEmail dialog = new SendEmail(new[] { "ann@example.org", "", "bob@example.org" });
                    // Exactly one box, the success message, is expected. The Single check below
                    // shows that the trailing ';' in the attachment list still yields one
                    // attachment.
                    Assert.Equal(new[] { "Email(s) have been sent successfully." },
                        Send(dialog, "tb_Cc", "coach@example.org", "tb_Bcc", "sec@example.org", "tb_Subject", "Draw", "tb_Body", "Attached.", "tb_Attachments", attachment + ";"));
                    // On success the dialog closes and disposes itself, so this test has no using
                    // block for it.
                    Assert.True(dialog.IsDisposed);

                    // If the session has not finished within 10 s, WhenAny returns the delay task
                    // and Assert.Same fails instead of waiting forever.
                    Assert.Same(session, await Task.WhenAny(session, Task.Delay(10000)));
                    List<string> lines = await session;
                    Assert.Contains("MAIL FROM:<club@example.org>", lines);
                    // Sorting ignores the order the client sends recipients in. The empty address
                    // adds no RCPT line, and the Bcc address gets a RCPT line even though no Bcc
                    // header is sent.
                    Assert.Equal(new[] { "RCPT TO:<ann@example.org>", "RCPT TO:<bob@example.org>", "RCPT TO:<coach@example.org>", "RCPT TO:<sec@example.org>" },
                        lines.Where(l => l.StartsWith("RCPT TO:")).OrderBy(l => l));
                    Assert.Contains(lines, l => l.StartsWith("Cc: ") && l.Contains("coach@example.org"));
                    Assert.DoesNotContain(lines, l => l.StartsWith("Bcc"));
                    Assert.Contains("Subject: Draw", lines);
                    Assert.Single(lines, l => l.Contains("attachment") && l.Contains("draw.txt"));
                    // "Round 1: Bute v Kiama" is 21 bytes, which is 28 base64 characters, short
                    // enough to arrive as one body line.
                    Assert.Contains(Convert.ToBase64String(File.ReadAllBytes(attachment)), lines);
                }
                finally
                {
                    // Stopping the listener frees the port, and resetting Email.Server keeps later
                    // tests from inheriting this port.
                    listener.Stop();
                    Email.Server = null;
                }
            }
        }

        /// <summary>
        /// With nothing picked there is no address in the To field, so Send is refused before any
        /// connection is made.
        /// </summary>
        [Fact]
        public void Send_WithoutRecipientAsksForOne()
        {
            // As Club's "Send Email..." builds it: staff and players grouped, nothing picked yet.
            SendEmail dialog = new SendEmail(new List<string> { "Staff Members", "Players" },
                new List<string[]> { new[] { "Ann Lee" }, new[] { "Bob Hay" } }, new List<string[]> { new[] { "ann@example.org" }, new[] { "bob@example.org" } });
            // The refused dialog stays open, so the test disposes it here.
            using (dialog)
            {
                Assert.Equal(new[] { "Please specify at least one recipient." }, Send(dialog, "tb_Subject", "Nets", "tb_Body", "Tuesday."));
                Assert.True(dialog.Visible);
            }
        }

        [Fact]
        public void Send_ServerNotRunningShowsErrorAndStaysOpen()
        {
            using (ExampleModel model = new ExampleModel())
            {
                TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
                listener.Start();
                int port = ((IPEndPoint)listener.LocalEndpoint).Port;
                // Nothing listens on this port after Stop, so the client's connection is refused.
                listener.Stop();
                PointServerAt(model, port);
                try
                {
                    using (SendEmail dialog = new SendEmail("ann@example.org"))
                    {
                        // Assert.Single both checks that exactly one box was shown and returns its
                        // text.
                        string error = Assert.Single(Send(dialog, "tb_Subject", "Nets", "tb_Body", "Tuesday."));
                        Assert.DoesNotContain("successfully", error);
                        Assert.True(dialog.Visible);
                        // After the failure the To field still holds the address in the form
                        // "address; ".
                        Assert.Equal("ann@example.org; ", MainWindowTests.Field<TextBox>(dialog, "tb_To").Text);
                    }
                }
                finally
                {
                    Email.Server = null;
                }
            }
        }
    }
}
