/*
 * Edits one row of the Club table in a user control. Constructing with a key string loads that
 * row's columns into the text boxes and checkbox, while the parameterless constructor starts a
 * blank record. Every edit handler funnels into GenericItem_Changed, which raises the changesMade
 * flag that ChangesPending reports. Save requires a non-blank name and abbreviation, then inserts
 * or updates; for unmanaged clubs it also ensures a player named "Generic Player" exists. The
 * email button gathers staff and player addresses into two groups for the SendEmail dialog.
 */
using System;
using System.Windows.Forms;

using BrineBex.RenveTia;
using BrineBex.RenveTia.Objects;
using System.Collections.Generic;

namespace BrineBex.GeneratedForms
{
    public partial class Club : UserControl, GeneratedForm
    {
        // Initialization code
        // Constructors
        // Methods

        #region Initialization code

        private Guid keyVal = Guid.Empty;
        private Boolean changesMade = false;

        public string ParentKey
        {
            set { /* Nothing to do...*/ }
        }

        #endregion

        #region Constructors

        public Club()
        {
            InitializeComponent();
            // A brand-new club has nothing stored yet, so it reports pending changes before any
            // edit.
            changesMade = true;
        }

        public Club(String key)
            : this()
        {
            // The key must parse as a Guid, otherwise this throws before any read happens.
            keyVal = new Guid(key);

            // The column order fixes the indexes used below: 0 is ID, 1 Name, 2 Abbrev, through 8
            // IsManaged.
            Object[] tableData = GlobalObjectsSQL.ExecuteSingleTableRead(
                new String[] { "ID", "Name", "Abbrev", "URL", "LogoURL", "PhoneNumber", "FaxNumber", "Details", "IsManaged" },
                "Club", "ID = '" + key + "'");

            // The read returns an array of rows; when a row came back, the first row's column
            // array replaces the outer array.
            if (tableData.Length > 0)
                tableData = (Object[])tableData[0];

            tb_Name.Text = tableData[1].ToString();
            tb_Abbrev.Text = tableData[2].ToString();
            // Nullable columns come back as DBNull and are shown as null text; Name and Abbrev are
            // read without this check.
            tb_URL.Text = tableData[3].GetType().Equals(typeof(DBNull)) ? null : tableData[3].ToString();
            tb_LogoURL.Text = tableData[4].GetType().Equals(typeof(DBNull)) ? null : tableData[4].ToString();
            tb_PhoneNumber.Text = tableData[5].GetType().Equals(typeof(DBNull)) ? null : tableData[5].ToString();
            tb_FaxNumber.Text = tableData[6].GetType().Equals(typeof(DBNull)) ? null : tableData[6].ToString();
            tb_Details.Text = tableData[7].GetType().Equals(typeof(DBNull)) ? null : tableData[7].ToString();
            chkb_IsManaged.Checked = (Boolean)tableData[8];

            // Filling the boxes and checkbox above fired their change handlers, so the flag is
            // reset last to leave a freshly loaded club unchanged.
            changesMade = false;
        }

        #endregion

        #region Methods

        public void Save()
        {
            // Trimming rejects whitespace-only input, e.g. "   " becomes "" and shows the message;
            // nothing is written and changesMade keeps its value.
            if (tb_Name.Text.Trim().Equals(""))
                MessageBox.Show("Club name cannot be empty.");
            else if (tb_Abbrev.Text.Trim().Equals(""))
                MessageBox.Show("Club name abbreviation cannot be empty.");
            else
            {
                Object newGuid;

                // Guid.Empty marks a club not yet stored; the insert returns the generated ID,
                // kept in keyVal so a later Save updates instead of inserting again.
                if (keyVal.Equals(Guid.Empty))
                {
                    newGuid = GlobalObjectsSQL.ExecuteSingleRowInsert("Club",
                        new String[] { "Name", "Abbrev", "URL", "LogoURL", "PhoneNumber", "FaxNumber", "Details", "IsManaged" },
                        new Object[] { tb_Name.Text, tb_Abbrev.Text, tb_URL.Text, tb_LogoURL.Text, tb_PhoneNumber.Text, tb_FaxNumber.Text, tb_Details.Text, chkb_IsManaged.Checked },
                        "ID");
                    keyVal = new Guid(newGuid.ToString());
                }
                else
                    GlobalObjectsSQL.ExecuteSingleRowUpdate("Club",
                        new String[] { "Name", "Abbrev", "URL", "LogoURL", "PhoneNumber", "FaxNumber", "Details", "IsManaged" },
                        new Object[] { tb_Name.Text, tb_Abbrev.Text, tb_URL.Text, tb_LogoURL.Text, tb_PhoneNumber.Text, tb_FaxNumber.Text, tb_Details.Text, chkb_IsManaged.Checked },
                        "ID", keyVal);

                if (!chkb_IsManaged.Checked)
                    AddGenericPlayer();

                changesMade = false;
            }
        }

        public Boolean ChangesPending()
        {
            return changesMade;
        }

        /// <summary>
        /// Runs after keyVal holds the club's ID; it inserts a blank-named generic player only when
        /// the lookup finds none, so repeated saves add no duplicates.
        /// </summary>
        private void AddGenericPlayer()
        {
            if (chkb_IsManaged.Checked)
                return;

            // Check if a "generic player" exists.
            var clubResult = GlobalObjectsSQL.ExecuteSingleTableRead(new String[] { "ID", "DisplayName" }, "Player", "ClubID = '" + keyVal.ToString() + "' AND DisplayName = 'Generic Player'");

            // Add a "generic player" if no results were returned.
            if (clubResult.Length == 0)
                GlobalObjectsSQL.ExecuteSingleRowInsert("Player",
                    new[] { "ClubID", "FirstName", "LastName", "DisplayName", "BowlerTypeID" },
                    new Object[] { keyVal.ToString(), "", "", "Generic Player", DBNull.Value }, null);
        }

        #endregion

        #region Event responders

        /// <summary>
        /// Builds three parallel lists with one entry per group: index 0 holds staff, index 1
        /// players.
        /// </summary>
        private void b_SendEmail_Click(object sender, EventArgs e)
        {
            List<String> groupTitles = new List<String>();
            List<String[]> groupMembers = new List<String[]>();
            List<String[]> toEmails = new List<String[]>();
            Object[] tableData;
            List<String> members, emails;

            // Collect all the staff members in the club...
            tableData = GlobalObjectsSQL.ExecuteSingleTableRead(
                new[] { "DisplayName", "EmailAddress" },
                "StaffMembers", "ClubID = '" + keyVal.ToString() + "'");

            // Filter the staff members that have an email, and remove duplicate emails
            members = new List<String>();
            emails = new List<String>();
            // Empty addresses are skipped, and a repeated address keeps only its first name; e.g.
            // two staff sharing one address give one name and one address.
            foreach (Object entry in tableData)
                if (!(entry as Object[]).GetValue(1).ToString().Equals("") && !emails.Contains((entry as Object[]).GetValue(1).ToString()))
                {
                    emails.Add((entry as Object[]).GetValue(1).ToString());
                    members.Add((entry as Object[]).GetValue(0).ToString());
                }

            // Add the groups
            groupTitles.Add("Staff Members"); groupMembers.Add(members.ToArray()); toEmails.Add(emails.ToArray());
            // ToArray copied the contents, so the lists can be reused; since emails is cleared,
            // duplicates are only removed within a group.
            members.Clear(); emails.Clear();


            // Repeat for Players...
            tableData = GlobalObjectsSQL.ExecuteSingleTableRead(
                new[] { "DisplayName", "EmailAddress" },
                "Player", "ClubID = '" + keyVal.ToString() + "'");

            foreach (Object entry in tableData)
                if (!(entry as Object[]).GetValue(1).ToString().Equals("") && !emails.Contains((entry as Object[]).GetValue(1).ToString()))
                {
                    emails.Add((entry as Object[]).GetValue(1).ToString());
                    members.Add((entry as Object[]).GetValue(0).ToString());
                }

            groupTitles.Add("Players"); groupMembers.Add(members.ToArray()); toEmails.Add(emails.ToArray());

            // Open the send email dialog
            using (Form sendEmail = new SendEmail(groupTitles, groupMembers, toEmails))
                sendEmail.ShowDialog();
        }

        private void b_Browse_Click(object sender, EventArgs e)
        {
            OpenFileDialog fileBrowser = new OpenFileDialog();
            fileBrowser.Filter = "JPEG|*.jpg;*jpeg;*.jpe|Bitmap|*.bmp|PNG|*.png|GIF|*.gif|All Files|*.*";
            fileBrowser.Multiselect = false;
            fileBrowser.Title = "Open Logo File";

            // Only OK changes the path; assigning it fires tb_LogoURL_TextChanged, which refreshes
            // the preview.
            if (fileBrowser.ShowDialog() == DialogResult.OK)
            {
                tb_LogoURL.Text = fileBrowser.FileName;
            }
            fileBrowser.Dispose();

        }

        private void tb_LogoURL_TextChanged(object sender, EventArgs e)
        {
            GenericItem_Changed(null, null);
            // The picture box loads the image from this text, whether a file path or a URL.
            this.pb_Logo.ImageLocation = tb_LogoURL.Text;
        }

        private void GenericItem_Changed(object sender, EventArgs e)
        {
            // Once raised, the flag stays raised until a load or Save resets it.
            if (!changesMade) changesMade = true;
        }

        private void chkb_IsManaged_CheckedChanged(object sender, EventArgs e)
        {
            // The Send Email button is shown only while the club is marked as managed.
            b_SendEmail.Visible = chkb_IsManaged.Checked;
            GenericItem_Changed(sender, e);
        }

        #endregion

    }
}
