/*
 * Runs a modal provider editor. The constructor copies each non-null Provider into a private list,
 * and the list box stays index-aligned with that list, so item i shows providers[i]. Selecting an
 * item loads its fields through UpdateFields, and typing writes them back through StoreFields; the
 * loading flag keeps these two from triggering each other. On OK the selection must have a server,
 * and it alone is marked default; callers then read Selection and Providers.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using BrineBex.RenveTia.Objects;

namespace BrineBex
{
    /// <summary>
    /// Lets the user pick the provider (database server connection) to use, edit the providers
    /// and add new ones. The edits are made on copies, so Cancel leaves the model untouched.
    /// </summary>
    public class GetProviders : Form
    {
        #region Variables

        private List<Provider> providers = new List<Provider>();
        /// <summary>
        /// True while code, not the user, changes the fields or the list; SelectedIndexChanged and
        /// StoreFields both do nothing while it is set.
        /// </summary>
        private bool loading = false;

        private Label lbl_Message;
        private ListBox lb_Providers;
        private TextBox tb_Name;
        private TextBox tb_Server;
        private TextBox tb_UserId;
        private TextBox tb_Password;

        #endregion

        #region Constructor

        public GetProviders(Provider[] providers)
        {
            if (providers != null)
            {
                foreach (Provider p in providers)
                {
                    // Null entries are dropped, so indexes here can differ from those of the array
                    // passed in.
                    if (p != null)
                        this.providers.Add(new Provider(p.Name, p.Server, p.Database, p.UserId, p.Password, p.IsDefault));
                }
            }

            InitializeComponent();

            foreach (Provider p in this.providers)
                lb_Providers.Items.Add(ItemText(p));

            // Preselects the first provider marked default, else the first one; with an empty list
            // the selection stays -1.
            int selected = this.providers.FindIndex(p => p.IsDefault);
            if (selected < 0 && this.providers.Count > 0)
                selected = 0;
            lb_Providers.SelectedIndex = selected;
            // Needed for an empty list: setting SelectedIndex to -1 there raises no change, so the
            // fields would otherwise stay enabled.
            UpdateFields();
        }

        #endregion

        #region Properties

        /// <summary>
        /// The reason the dialog was opened, shown at its top.
        /// </summary>
        public string Message
        {
            get { return lbl_Message.Text; }
            set { lbl_Message.Text = value; }
        }

        /// <summary>
        /// The provider picked (one of Providers).
        /// </summary>
        public Provider Selection
        {
            // Returns the edited copy, not the object passed in, or null when nothing is selected.
            get { return lb_Providers.SelectedIndex < 0 ? null : providers[lb_Providers.SelectedIndex]; }
        }

        /// <summary>
        /// The edited providers.
        /// </summary>
        public Provider[] Providers
        {
            // A new array on each call, holding the same edited Provider objects.
            get { return providers.ToArray(); }
        }

        #endregion

        #region Methods

        private void InitializeComponent()
        {
            this.Text = "Database Providers";
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ClientSize = new Size(470, 290);

            lbl_Message = new Label();
            lbl_Message.Location = new Point(12, 9);
            lbl_Message.Size = new Size(446, 30);
            lbl_Message.Font = new Font(this.Font, FontStyle.Bold);
            this.Controls.Add(lbl_Message);

            lb_Providers = new ListBox();
            lb_Providers.Location = new Point(12, 45);
            lb_Providers.Size = new Size(160, 180);
            lb_Providers.SelectedIndexChanged += (sender, e) =>
            {
                if (!loading)
                    UpdateFields();
            };
            this.Controls.Add(lb_Providers);

            OptionsDialog.AddButton(this, "New", new Point(12, 230), b_New_Click);
            OptionsDialog.AddButton(this, "Remove", new Point(97, 230), b_Remove_Click);

            tb_Name = AddField("Name:", 45);
            tb_Server = AddField("Server:", 75);
            tb_UserId = AddField("User Id:", 105);
            tb_Password = AddField("Password:", 135);
            tb_Password.UseSystemPasswordChar = true;

            Label lbl_Note = new Label();
            lbl_Note.Text = "The selected provider becomes the default.";
            lbl_Note.Location = new Point(185, 170);
            lbl_Note.Size = new Size(273, 40);
            this.Controls.Add(lbl_Note);

            Button b_OK = OptionsDialog.AddButton(this, "OK", new Point(302, 258), b_OK_Click);
            Button b_Cancel = OptionsDialog.AddButton(this, "Cancel", new Point(383, 258), null);
            b_Cancel.DialogResult = DialogResult.Cancel;

            this.AcceptButton = b_OK;
            this.CancelButton = b_Cancel;
        }

        private TextBox AddField(string caption, int top)
        {
            Label label = new Label();
            label.Text = caption;
            label.Location = new Point(185, top + 3);
            label.Size = new Size(65, 20);
            this.Controls.Add(label);

            TextBox textBox = new TextBox();
            textBox.Location = new Point(255, top);
            textBox.Size = new Size(203, 20);
            // Each keystroke writes all four fields back into the selected provider.
            textBox.TextChanged += (sender, e) => StoreFields();
            this.Controls.Add(textBox);
            return textBox;
        }

        private static string ItemText(Provider provider)
        {
            return String.IsNullOrEmpty(provider.Name) ? "(no name)" : provider.Name;
        }

        /// <summary>
        /// Shows the selected provider in the fields.
        /// </summary>
        private void UpdateFields()
        {
            Provider provider = Selection;

            // Each assignment below raises TextChanged; without the flag, setting Name first would
            // store the new name beside the previous provider's server and user.
            loading = true;
            tb_Name.Text = provider == null ? "" : provider.Name;
            tb_Server.Text = provider == null ? "" : provider.Server;
            tb_UserId.Text = provider == null ? "" : provider.UserId;
            tb_Password.Text = provider == null ? "" : provider.Password;
            loading = false;

            tb_Name.Enabled = tb_Server.Enabled = tb_UserId.Enabled = tb_Password.Enabled = provider != null;
        }

        /// <summary>
        /// Copies the fields into the selected provider.
        /// </summary>
        private void StoreFields()
        {
            Provider provider = Selection;
            if (loading || provider == null) return;

            provider.Name = tb_Name.Text;
            provider.Server = tb_Server.Text;
            // An empty user id is stored as null, which makes GlobalObjectsSQL connect with
            // integrated security.
            provider.UserId = tb_UserId.Text.Length == 0 ? null : tb_UserId.Text;
            provider.Password = tb_Password.Text.Length == 0 ? null : tb_Password.Text;

            // Renaming the list item must not reload the fields being typed in.
            int index = lb_Providers.SelectedIndex;
            loading = true;
            lb_Providers.Items[index] = ItemText(provider);
            if (lb_Providers.SelectedIndex != index)
                lb_Providers.SelectedIndex = index;
            loading = false;
        }

        private void b_New_Click(object sender, EventArgs e)
        {
            Provider current = Selection;
            // New providers point at localhost, take the selected provider's database, and are
            // numbered from the list size, for example "Provider 4" when three exist; after a
            // removal a name can repeat.
            Provider provider = new Provider("Provider " + (providers.Count + 1), "localhost", 
                current == null ? null : current.Database, false);

            providers.Add(provider);
            lb_Providers.Items.Add(ItemText(provider));
            // Selecting the new item raises SelectedIndexChanged, which loads its values into the
            // fields.
            lb_Providers.SelectedIndex = providers.Count - 1;
            tb_Name.Focus();
        }

        private void b_Remove_Click(object sender, EventArgs e)
        {
            int index = lb_Providers.SelectedIndex;
            if (index < 0) return;

            providers.RemoveAt(index);
            lb_Providers.Items.RemoveAt(index);
            // Keeps the same position, or moves to the new last item when the last was removed,
            // and becomes -1 once the list is empty; UpdateFields is called directly so the fields
            // follow even when no change event fires.
            lb_Providers.SelectedIndex = Math.Min(index, providers.Count - 1);
            UpdateFields();
        }

        private void b_OK_Click(object sender, EventArgs e)
        {
            Provider selection = Selection;
            if (selection == null || String.IsNullOrEmpty(selection.Server))
            {
                MessageBox.Show("Select a provider with a server name.", "Providers", 
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            // Only the selection ends up marked default; every other provider's flag is cleared.
            foreach (Provider p in providers)
                p.IsDefault = p == selection;

            this.DialogResult = DialogResult.OK;
        }

        #endregion
    }
}
