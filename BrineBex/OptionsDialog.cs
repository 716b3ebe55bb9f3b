/*
 * Builds a modal options dialog in code and binds its four tabs to two engines that the caller
 * must supply. General and Email values are copied from databaseEngine into the controls on
 * opening, and copied back only on OK before SaveOptions runs. Validate and Update on the Database
 * tab act on the database at once. Apply and Remove send folder edits straight to folderEngine and
 * rebuild the list from it. A flag records that folder edits were made, and the close handler
 * calls CancelChangesToFile whenever the result is not OK.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using BrineBex.RenveTia.Objects;
using BrineBex.ModelEngine.DatabaseTools;
using BrineBex.ModelEngine.FolderTools;

namespace BrineBex
{
    /// <summary>
    /// Edits the open model's options, checks and updates its database, and edits its folder
    /// and enum folder definitions. OK saves all of it to the model file; Cancel drops the
    /// folder changes (the database update, once run, stays).
    /// </summary>
    public class OptionsDialog : Form
    {
        #region Variables

        /// <summary>
        /// Neither engine can be null: the constructor refuses that, and every tab reads or writes
        /// through one of them.
        /// </summary>
        private DBStructureEngine databaseEngine;
        private FolderEngine folderEngine;

        // One entry per item of lb_Folders: a FolderDefinition or an EnumFolderDefinition.
        private List<object> definitions = new List<object>();
        /// <summary>
        /// Set by Apply and Remove, and read only on OK to decide whether SaveModelFile runs.
        /// </summary>
        private bool foldersChanged = false;

        private CheckBox cb_Recursive;
        private CheckBox cb_LogSql;
        private CheckBox cb_SaveAuto;
        private CheckBox cb_SaveRequest;

        private TextBox tb_Host;
        private NumericUpDown nud_Port;
        private CheckBox cb_Ssl;
        private TextBox tb_From;
        private CheckBox cb_DefaultCredentials;
        private TextBox tb_Account;
        private TextBox tb_Password;

        private TextBox tb_DatabaseResult;

        private ListBox lb_Folders;
        private TextBox tb_DisplayExp;
        private TextBox tb_ValueExp;

        #endregion

        #region Constructor

        public OptionsDialog(DBStructureEngine databaseEngine, FolderEngine folderEngine)
        {
            // The caller shows the message as it is, so it names no parameter.
            if (databaseEngine == null || folderEngine == null)
                throw new ArgumentNullException(null, "No model file is open.");

            this.databaseEngine = databaseEngine;
            this.folderEngine = folderEngine;

            // The fields are set before the layout, which reads ModelName and DatabaseName. The
            // layout comes before the two loads, which fill its controls.
            InitializeComponent();
            LoadOptions();
            LoadDefinitions();
        }

        #endregion

        #region Layout

        /// <summary>
        /// Places controls at fixed pixel positions in a fixed-size dialog. It also hooks the
        /// credentials checkbox, the folder list selection and the close handler that discards
        /// folder edits.
        /// </summary>
        private void InitializeComponent()
        {
            this.Text = "Options - " + databaseEngine.ModelName;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ClientSize = new Size(480, 380);

            TabControl tabs = new TabControl();
            tabs.Location = new Point(8, 8);
            tabs.Size = new Size(464, 330);
            this.Controls.Add(tabs);

            // General
            TabPage general = AddTab(tabs, "General");
            cb_Recursive = AddCheckBox(general, "Export records recursively (with their sub folders)", 15);
            cb_LogSql = AddCheckBox(general, "Log SQL statements", 45);
            cb_SaveAuto = AddCheckBox(general, "Save changes automatically", 75);
            cb_SaveRequest = AddCheckBox(general, "Ask before saving changes", 105);

            // Email
            TabPage email = AddTab(tabs, "Email");
            tb_Host = (TextBox)AddRow(email, "Host:", new TextBox(), 15);
            nud_Port = (NumericUpDown)AddRow(email, "Port:", new NumericUpDown(), 45);
            nud_Port.Minimum = 1;
            nud_Port.Maximum = 65535;
            nud_Port.Width = 80;
            cb_Ssl = AddCheckBox(email, "Use SSL", 75);
            tb_From = (TextBox)AddRow(email, "From address:", new TextBox(), 105);
            cb_DefaultCredentials = AddCheckBox(email, "Use default credentials", 135);
            tb_Account = (TextBox)AddRow(email, "Account:", new TextBox(), 165);
            tb_Password = (TextBox)AddRow(email, "Password:", new TextBox(), 195);
            tb_Password.UseSystemPasswordChar = true;
            cb_DefaultCredentials.CheckedChanged += (sender, e) =>
                tb_Account.Enabled = tb_Password.Enabled = !cb_DefaultCredentials.Checked;

            // Database
            TabPage database = AddTab(tabs, "Database");
            Label lbl_Database = new Label();
            lbl_Database.Text = "Database: " + databaseEngine.DatabaseName;
            lbl_Database.Location = new Point(10, 15);
            lbl_Database.Size = new Size(250, 20);
            database.Controls.Add(lbl_Database);
            AddButton(database, "Validate", new Point(280, 10), b_Validate_Click);
            AddButton(database, "Update", new Point(365, 10), b_Update_Click);
            tb_DatabaseResult = new TextBox();
            tb_DatabaseResult.Multiline = true;
            tb_DatabaseResult.ReadOnly = true;
            tb_DatabaseResult.ScrollBars = ScrollBars.Both;
            tb_DatabaseResult.WordWrap = false;
            tb_DatabaseResult.Location = new Point(10, 45);
            tb_DatabaseResult.Size = new Size(435, 245);
            database.Controls.Add(tb_DatabaseResult);

            // Folders
            TabPage folders = AddTab(tabs, "Folders");
            lb_Folders = new ListBox();
            lb_Folders.Location = new Point(10, 10);
            lb_Folders.Size = new Size(435, 160);
            lb_Folders.SelectedIndexChanged += lb_Folders_SelectedIndexChanged;
            folders.Controls.Add(lb_Folders);
            tb_DisplayExp = (TextBox)AddRow(folders, "Display:", new TextBox(), 185);
            tb_ValueExp = (TextBox)AddRow(folders, "Value:", new TextBox(), 215);
            AddButton(folders, "Apply", new Point(280, 250), b_Apply_Click);
            AddButton(folders, "Remove", new Point(365, 250), b_Remove_Click);

            Button b_OK = AddButton(this, "OK", new Point(316, 348), b_OK_Click);
            Button b_Cancel = AddButton(this, "Cancel", new Point(397, 348), b_Cancel_Click);
            this.AcceptButton = b_OK;
            this.CancelButton = b_Cancel;
            this.FormClosing += (sender, e) =>
            {
                // Closing by the window's own button counts as Cancel.
                if (this.DialogResult != DialogResult.OK)
                    folderEngine.CancelChangesToFile();
            };
        }

        private static TabPage AddTab(TabControl tabs, string text)
        {
            TabPage page = new TabPage(text);
            tabs.TabPages.Add(page);
            return page;
        }

        /// <summary>
        /// Every checkbox sits at x 10 and spans the tab, and callers step the top by 30 pixels per
        /// row.
        /// </summary>
        private static CheckBox AddCheckBox(Control parent, string text, int top)
        {
            CheckBox checkBox = new CheckBox();
            checkBox.Text = text;
            checkBox.Location = new Point(10, top);
            checkBox.Size = new Size(430, 22);
            parent.Controls.Add(checkBox);
            return checkBox;
        }

        private static Control AddRow(Control parent, string caption, Control control, int top)
        {
            // The caption is drawn 3 pixels lower than its control so the text lines up with the
            // input box. The control is returned so the caller can cast it back to its type.
            Label label = new Label();
            label.Text = caption;
            label.Location = new Point(10, top + 3);
            label.Size = new Size(90, 20);
            parent.Controls.Add(label);

            control.Location = new Point(105, top);
            control.Size = new Size(340, 20);
            parent.Controls.Add(control);
            return control;
        }

        /// <summary>
        /// A standard-size button on the parent; the program's other code-built dialogs use it too.
        /// </summary>
        internal static Button AddButton(Control parent, string text, Point location, EventHandler click)
        {
            Button button = new Button();
            button.Text = text;
            button.Location = location;
            button.Size = new Size(75, 23);
            button.Click += click;
            parent.Controls.Add(button);
            return button;
        }

        #endregion

        #region Options

        private void LoadOptions()
        {
            cb_Recursive.Checked = databaseEngine.Options_Recursive;
            cb_LogSql.Checked = databaseEngine.Options_LogSql;
            cb_SaveAuto.Checked = databaseEngine.Option_Save_Auto;
            cb_SaveRequest.Checked = databaseEngine.Option_Save_Request;

            EmailServer server = databaseEngine.Options_EmailServer;
            tb_Host.Text = server == null ? "" : server.Host;
            // NumericUpDown throws if Value falls outside 1 to 65535, so a missing server or a
            // stored port such as 0 shows 25 instead.
            nud_Port.Value = server == null || server.Port < 1 || server.Port > 65535 ? 25 : server.Port;
            cb_Ssl.Checked = server != null && server.EnableSsl;
            tb_From.Text = server == null ? "" : server.FromAddress;
            // With no server, default credentials start checked, so the account and password boxes
            // open disabled.
            cb_DefaultCredentials.Checked = server == null || server.UseDefaultCredentials;
            tb_Account.Text = server == null ? "" : server.AccountName;
            tb_Password.Text = server == null ? "" : server.Password;
            // Sets Enabled directly instead of relying on CheckedChanged, which fires only when
            // Checked actually changes value.
            tb_Account.Enabled = tb_Password.Enabled = !cb_DefaultCredentials.Checked;
        }

        private void StoreOptions()
        {
            databaseEngine.Options_Recursive = cb_Recursive.Checked;
            databaseEngine.Options_LogSql = cb_LogSql.Checked;
            databaseEngine.Option_Save_Auto = cb_SaveAuto.Checked;
            databaseEngine.Option_Save_Request = cb_SaveRequest.Checked;

            // Without a host, a model that had no email option keeps none.
            EmailServer server = databaseEngine.Options_EmailServer;
            if (server != null || tb_Host.Text.Trim().Length > 0)
            {
                if (server == null)
                    server = new EmailServer();

                // From here the existing server object, or a new one, takes every field from the
                // controls.
                server.Host = tb_Host.Text.Trim();
                server.Port = (int)nud_Port.Value;
                server.EnableSsl = cb_Ssl.Checked;
                // A blank or whitespace From address is stored as null, not as "".
                server.FromAddress = tb_From.Text.Trim().Length == 0 ? null : tb_From.Text.Trim();
                server.UseDefaultCredentials = cb_DefaultCredentials.Checked;
                // With default credentials, the account and password are both cleared to null. An
                // empty password becomes null even when credentials are used.
                server.AccountName = cb_DefaultCredentials.Checked ? null : tb_Account.Text;
                server.Password = cb_DefaultCredentials.Checked || tb_Password.Text.Length == 0 ? null : tb_Password.Text;

                // The same object goes to the model's option and to Email.Server.
                databaseEngine.Options_EmailServer = server;
                Email.Server = server;
            }

            // Runs whether or not the email block did, so the SQL logging flag always follows the
            // checkbox.
            GlobalSystemSettings.LogSql = cb_LogSql.Checked;
        }

        #endregion

        #region Database

        private void b_Validate_Click(object sender, EventArgs e)
        {
            try
            {
                // A null result and an empty array both count as a match.
                string[] differences = databaseEngine.ValidateDatabaseAgainstModel();
                tb_DatabaseResult.Text = differences == null || differences.Length == 0
                    ? "The database matches the model."
                    : String.Join(Environment.NewLine, differences);
            }
            catch (Exception ex)
            {
                // Failures are reported in the result box instead of being thrown, so the dialog
                // stays open.
                tb_DatabaseResult.Text = "Validation failed: " + ex.GetType().Name + Environment.NewLine + ex.Message;
            }
        }

        private void b_Update_Click(object sender, EventArgs e)
        {
            // Answering No returns before the database is touched.
            if (MessageBox.Show("Bring the database " + databaseEngine.DatabaseName + " up to the model now?",
                "Update Database", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return;

            try
            {
                this.Cursor = Cursors.WaitCursor;
                databaseEngine.UpdateDatabaseAgainstModel();
                tb_DatabaseResult.Text = "The database has been updated.";
                // Validation runs straight after and overwrites the "updated" text with its own
                // result.
                b_Validate_Click(sender, e);
            }
            catch (Exception ex)
            {
                tb_DatabaseResult.Text = "Update failed: " + ex.GetType().Name + Environment.NewLine + ex.Message;
            }
            finally
            {
                // Restored in finally, so the wait cursor also ends after a failed update.
                this.Cursor = Cursors.Default;
            }
        }

        #endregion

        #region Folders

        /// <summary>
        /// Folders are listed first, then enums, with each list cleared and refilled in step so an
        /// index means the same item in both. With 3 folders and 2 enums, index 4 is the second
        /// enum.
        /// </summary>
        private void LoadDefinitions()
        {
            definitions.Clear();
            lb_Folders.Items.Clear();

            foreach (FolderDefinition folder in folderEngine.GetFolderDefinitions())
            {
                definitions.Add(folder);
                // Level is cast to int and shown plus one, so level 0 appears as level 1.
                lb_Folders.Items.Add("Folder: " + folder.Name + " (" + folder.TableName + ", level " + ((int)folder.Level + 1) + ")");
            }
            foreach (EnumFolderDefinition folder in folderEngine.GetEnumFolderDefinitions())
            {
                definitions.Add(folder);
                lb_Folders.Items.Add("Enum: " + folder.Name + " (" + folder.TableName + ")");
            }
            // Called directly so the boxes match the rebuilt list whether or not clearing it
            // raised the event.
            lb_Folders_SelectedIndexChanged(null, null);
        }

        private void lb_Folders_SelectedIndexChanged(object sender, EventArgs e)
        {
            // An index of -1 gives no definition, which empties and disables both boxes.
            object definition = lb_Folders.SelectedIndex < 0 ? null : definitions[lb_Folders.SelectedIndex];
            FolderDefinition folder = definition as FolderDefinition;
            EnumFolderDefinition enumFolder = definition as EnumFolderDefinition;

            tb_DisplayExp.Text = folder != null ? folder.DisplayExp : enumFolder != null ? enumFolder.DisplayExp : "";
            tb_ValueExp.Text = folder != null ? folder.ValueExp : enumFolder != null ? enumFolder.ValueExp : "";
            tb_DisplayExp.Enabled = tb_ValueExp.Enabled = definition != null;
        }

        private void b_Apply_Click(object sender, EventArgs e)
        {
            int index = lb_Folders.SelectedIndex;
            if (index < 0) return;

            // The edited copy is put in the original's place; Replace would remove the definition
            // and add it at the end, moving the folder in the tree.
            FolderDefinition folder = definitions[index] as FolderDefinition;
            if (folder != null)
            {
                // Name, table, level, order and sub folders come from the original; only the two
                // expressions come from the boxes.
                FolderDefinition edited = new FolderDefinition(folder.Name, folder.TableName);
                edited.Level = folder.Level;
                edited.OrderBy = folder.OrderBy;
                edited.SubFolders = folder.SubFolders;
                edited.DisplayExp = tb_DisplayExp.Text;
                edited.ValueExp = tb_ValueExp.Text;

                FolderDefinition[] folders = folderEngine.GetFolderDefinitions();
                // Array.IndexOf finds the original in the engine's array, and the copy takes that
                // same slot.
                folders[Array.IndexOf(folders, folder)] = edited;
                folderEngine.SetFolderDefinitions(folders);
            }
            else
            {
                EnumFolderDefinition enumFolder = (EnumFolderDefinition)definitions[index];
                EnumFolderDefinition edited = new EnumFolderDefinition(enumFolder.Name, enumFolder.TableName, 
                    tb_DisplayExp.Text, tb_ValueExp.Text);

                EnumFolderDefinition[] enums = folderEngine.GetEnumFolderDefinitions();
                enums[Array.IndexOf(enums, enumFolder)] = edited;
                // An enum edit keeps only name and table from the original, plus the two
                // expressions.
                folderEngine.SetEnumFolderDefinition(enums);
            }

            foldersChanged = true;
            LoadDefinitions();
            // The rebuilt list has the same order, so the old index selects the edited item, and
            // the handler shows its new expressions.
            lb_Folders.SelectedIndex = index;
        }

        private void b_Remove_Click(object sender, EventArgs e)
        {
            int index = lb_Folders.SelectedIndex;
            if (index < 0) return;

            if (MessageBox.Show("Remove " + lb_Folders.SelectedItem + " from the model?", "Remove Folder",
                MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return;

            FolderDefinition folder = definitions[index] as FolderDefinition;
            if (folder != null)
                folderEngine.RemoveFolderByName(folder.Name);
            else
                folderEngine.RemoveEnumFolderByName(((EnumFolderDefinition)definitions[index]).Name);

            foldersChanged = true;
            // No item is reselected afterwards, so the expression boxes end empty and disabled.
            LoadDefinitions();
        }

        #endregion

        #region OK / Cancel

        private void b_OK_Click(object sender, EventArgs e)
        {
            try
            {
                // The controls are copied into the engine before SaveOptions so the saved file
                // holds the new values.
                StoreOptions();
                databaseEngine.SaveOptions();
                // The structure is rewritten only when a definition was changed.
                if (foldersChanged)
                    folderEngine.SaveModelFile();
            }
            catch (Exception ex)
            {
                MessageBox.Show("The options could not be saved.\n\n" + ex.GetType().Name + ": " + ex.Message,
                    "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Returning without a DialogResult keeps the dialog open for another try.
                return;
            }

            // Setting DialogResult closes the modal form, and the close handler sees OK and keeps
            // the folder edits.
            this.DialogResult = DialogResult.OK;
        }

        private void b_Cancel_Click(object sender, EventArgs e)
        {
            // The FormClosing handler drops the folder changes.
            this.DialogResult = DialogResult.Cancel;
        }

        #endregion
    }
}
