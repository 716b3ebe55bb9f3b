using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace BrineBex.Tests
{
    /// <summary>
    /// Answers the modal dialogs a call opens on the test thread, in order, from a timer that ticks
    /// inside their modal loop: a DialogResult closes a message box (or any form) with it, a string
    /// is typed into a file dialog and accepted, an Action&lt;Form&gt; works the form itself.
    /// Messages holds the text of each message box shown.
    /// </summary>
    public sealed class Dialogs : IDisposable
    {
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
        readonly Queue<object> answers;
        readonly Dictionary<Form, DateTime> answered = new Dictionary<Form, DateTime>();
        readonly Timer timer = new Timer { Interval = 50 };
        public readonly List<string> Messages = new List<string>();

        public Dialogs(params object[] answers)
        {
            this.answers = new Queue<object>(answers);
            timer.Tick += (sender, e) =>
            {
                // A dialog still open long after its answer (its closing fails) is disposed.
                foreach (Form stuck in answered.Where(a => a.Key.Visible && a.Value < DateTime.Now.AddSeconds(-10)).Select(a => a.Key).ToArray())
                    stuck.Dispose();
                Form form = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible && !answered.ContainsKey(f));
                if (form == null) return;
                answered[form] = DateTime.Now;
                // A dialog the test did not expect is cancelled, so a failing call cannot hang.
                object answer = this.answers.Count > 0 ? this.answers.Dequeue() : DialogResult.Cancel;
                object owner = Get(form, "owner");
                if (form.GetType().Name == "MessageBoxForm") Messages.Add((string)Get(form, "msgbox_text"));
                if (owner is FileDialog && answer is string)
                {
                    ((ComboBox)Get(owner, "fileNameComboBox")).Text = (string)answer;
                    Call(owner, "OnClickOpenSaveButton", null, EventArgs.Empty);
                }
                else if (answer is Action<Form>)
                    form.BeginInvoke((MethodInvoker)(() =>
                    {
                        ((Action<Form>)answer)(form);
                        // A form the action left open (its OK refused) is cancelled.
                        if (form.Visible && form.DialogResult == DialogResult.None) form.DialogResult = DialogResult.Cancel;
                    }));
                else
                    form.DialogResult = (DialogResult)answer;
            };
            timer.Start();
        }

        /// <summary>Queues more answers.</summary>
        public void Expect(params object[] more)
        {
            foreach (object answer in more) answers.Enqueue(answer);
        }

        /// <summary>All answers were used.</summary>
        public bool Done { get { return answers.Count == 0; } }

        internal static object Get(object owner, string name)
        {
            for (Type t = owner.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo field = t.GetField(name, Any);
                if (field != null) return field.GetValue(owner);
            }
            return null;
        }

        internal static void Call(object owner, string name, params object[] args)
        {
            for (Type t = owner.GetType(); t != null; t = t.BaseType)
            {
                MethodInfo method = t.GetMethod(name, Any | BindingFlags.DeclaredOnly);
                if (method != null) { method.Invoke(owner, args); return; }
            }
            throw new MissingMethodException(owner.GetType().Name, name);
        }

        /// <summary>Brings the tab pages holding the control to the front, as a user's click does.</summary>
        public static void Front(Control control)
        {
            for (Control page = control; page != null; page = page.Parent)
                if (page is TabPage) ((TabControl)page.Parent).SelectedTab = (TabPage)page;
        }

        /// <summary>
        /// Deletes a row of a tab's grid through its context menu, as after a right-click on the
        /// row's first shown cell, answering Yes to the confirmation.
        /// </summary>
        public static void DeleteRow(UserControl tab, int row)
        {
            Front(tab);
            DataGridView grid = (DataGridView)Get(tab, "_dataGridView");
            Rectangle cell = grid.GetCellDisplayRectangle(grid.Columns.Cast<DataGridViewColumn>().First(c => c.Visible).Index, row, false);
            tab.GetType().GetField("lastHit", Any).SetValue(tab, new Point(cell.X + 2, cell.Y + 2));
            using (new Dialogs(DialogResult.Yes))
                Call(tab, "tsmi_Delete_Click", null, EventArgs.Empty);
        }

        public void Dispose()
        {
            timer.Dispose();
        }
    }
}
