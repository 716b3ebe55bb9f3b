/*
 * Runs a form for writing and sending an email with recipients, subject, body and attached file
 * paths. Constructors either prefill the To box or load named address groups for an EmailAddresses
 * dialog that rewrites the To, Cc and Bcc boxes. Send checks the fields, calls Email.SendMessage
 * and closes the form only if that call does not throw.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace BrineBex.RenveTia.Objects
{
    public partial class SendEmail
    {
        public SendEmail()
        {
            InitializeComponent();
        }
        /// <summary>
        /// All three lists need equal counts, and each itemNames[i] must match itemAddresses[i] in
        /// length, or an Exception is thrown. groupList and itemList are filled in step, so index i
        /// in one matches index i in the other.
        /// </summary>
        public SendEmail(List<string> groupNames, List<string[]> itemNames, List<string[]> itemAddresses)
            : this()
        {
            if (groupNames.Count != itemNames.Count || groupNames.Count != itemAddresses.Count)
                throw new Exception("The number of email groups do not match the number of items groups.");

            for (int i = 0; i < groupNames.Count; i++)
            {
                groupList.Add(groupNames[i]);
                string[] items = itemNames[i];
                string[] addresses = itemAddresses[i];
                if(items.Length != addresses.Length)
                    throw new Exception("The number of email address do not match the number of items in the group.");

                DisplayValueObject[] group = new DisplayValueObject[items.Length];
                for (int j = 0; j < items.Length; j++)
                    group[j] = new DisplayValueObject(items[j], addresses[j]);
                itemList.Add(group);
            }
        }

        public SendEmail(string[] to)
            : this()
        {
            tb_To.Text = "";
            // Blank or whitespace entries are skipped, and the rest are kept untrimmed and
            // followed by "; ", so {"a@x", " ", "b@y"} gives "a@x; b@y; ".
            foreach (string s in to)
                tb_To.Text += (s.Trim().Equals("") ? "" : s + "; ");
        }
        public SendEmail(string to)
            : this(new string[]{to})
        {}

        private void b_Cancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void b_Send_Click(object sender, EventArgs e)
        {
            // Only an empty To box blocks sending. An empty subject or body just asks for
            // confirmation, and answering No returns without sending.
            if (tb_To.Text.Trim().Equals(""))
            {
                MessageBox.Show("Please specify at least one recipient.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            if (tb_Subject.Text.Trim().Equals(""))
            {
                DialogResult result = MessageBox.Show("Send this message without a subject?", "Warning", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (result == DialogResult.No)
                    return;
            }
            if (tb_Body.Text.Trim().Equals(""))
            {
                DialogResult result = MessageBox.Show("Send this message without text in the body?", "Warning", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (result == DialogResult.No)
                    return;
            }
            try
            {
                // Each added file ends with ';', so "a.txt;b.txt;" splits into "a.txt", "b.txt"
                // and an empty entry, and an empty box gives one empty entry.
                Email.SendMessage(tb_Subject.Text, tb_Body.Text, tb_To.Text, tb_Cc.Text, tb_Bcc.Text, tb_Attachments.Text.Split(';'));
                MessageBox.Show("Email(s) have been sent successfully.");
                this.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + ": \n" + ex.InnerException);
            }
        }

        private void b_AddAttachment_Click(object sender, EventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Title = "Add Attachments";
            dlg.Multiselect = true;
            if(dlg.ShowDialog() == DialogResult.OK)
            {
                // Paths are appended after any already there, and cancelling the dialog leaves the
                // box unchanged.
                foreach(string s in dlg.FileNames)
                    this.tb_Attachments.Text += s + ";";
            }
        }

        private void b_AddressManager_Click(object sender, EventArgs e)
        {
            EmailAddresses ea = new EmailAddresses(this.tb_To.Text, this.tb_Cc.Text, this.tb_Bcc.Text);
            // The To, Cc and Bcc buttons share this handler. Groups are passed in their stored
            // order, which relies on groupList and itemList having equal length.
            for (int i = 0; i < groupList.Count; i++)
                ea.AddGroup(groupList[i], itemList[i]);

            if (ea.ShowDialog() == DialogResult.OK)
            {
                this.tb_To.Text = ea.To;
                this.tb_Cc.Text = ea.Cc;
                this.tb_Bcc.Text = ea.Bcc;
            }
        }
    }
}
