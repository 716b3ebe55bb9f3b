/*
 * Shows the file attachments of games in a grid, with a form below it for adding new rows and a
 * right-click menu for opening or removing a row. The array constructor fills the grid from
 * five-value rows. Save first deletes the database rows whose IDs were queued by Delete, then
 * returns a snapshot of the grid. Edits, adds and deletes all set the changesMade flag, which
 * ChangesPending reports and Save clears. A right-click stores the click point in lastHit, and the
 * menu handlers then hit-test that point to find their row, so the menu only acts after a
 * right-click on a cell.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using BrineBex.RenveTia.Objects;

namespace BrineBex.GeneratedForms
{
    /// <summary>
    /// Save and ChangesPending are the members that meet the GeneratedTab contract; everything else
    /// is internal to the grid and form.
    /// </summary>
    public class Game_Attachments : UserControl, GeneratedTab
    {
        /// <summary>
        /// The order in which the six columns are added in InitializeComponent fixes the cell
        /// indexes used throughout: 0 ID, 1 game, 2 name, 3 type, 4 path, 5 exists icon.
        /// </summary>
        private System.Windows.Forms.DataGridViewTextBoxColumn tbcol_ID;
        private System.Windows.Forms.DataGridViewComboBoxColumn cbcol_GameID;
        private System.Windows.Forms.DataGridViewTextBoxColumn tbcol_Name;
        private System.Windows.Forms.DataGridViewTextBoxColumn tbcol_FileType;
        private System.Windows.Forms.DataGridViewTextBoxColumn tbcol_FilePath;
        private System.Windows.Forms.DataGridViewImageColumn FileExists;
        private DataGridView _dataGridView;
        private Panel panel1;
        private Label label4;
        private Label label3;
        private Button b_Clear;
        private Button b_AddAttachment;
        private Button b_Browse;
        private TextBox tb_Path;
        private ComboBox cb_Type;
        private Label label2;
        private Label label1;
        private TextBox tb_Name;
        /// <summary>
        /// Starts at (0, 0) and is overwritten only by a right-click on a cell, which is also the
        /// only way the menu opens.
        /// </summary>
        private Point lastHit = new Point();
        /// <summary>
        /// Both bitmaps load during field initialization, before the constructor body runs, so a
        /// missing image file makes the control fail to construct.
        /// </summary>
        private Bitmap okImage = new Bitmap(System.IO.File.OpenRead(GlobalSystemSettings.SystemFolderPath + @"\Images\OK.bmp"));
        private Bitmap failImage = new Bitmap(System.IO.File.OpenRead(GlobalSystemSettings.SystemFolderPath + @"\Images\Critical.bmp"));
        private ContextMenuStrip cms_ItemMenu;
        private System.ComponentModel.IContainer components;
        private ToolStripMenuItem tsmi_OpenFile;
        private ToolStripMenuItem tsmi_OpenFolder;
        private ToolStripMenuItem tsmi_Delete;
        private ToolStripSeparator toolStripSeparator1;
        /// <summary>
        /// Database IDs of rows removed from the grid since the last Save, kept as strings for the
        /// DELETE statement.
        /// </summary>
        private List<string> keysToDelete = new List<string>();
        private SplitContainer _splitContainer;

        private bool changesMade = false;

        /// <summary>
        /// InitializeComponent must run before AddDefaultValues_GameID because it creates the combo
        /// column that method fills.
        /// </summary>
        public Game_Attachments()
        {
            InitializeComponent();
            AddDefaultValues_GameID();
            okImage.MakeTransparent(Color.Magenta);
            failImage.MakeTransparent(Color.Magenta);

            // Set so that a tab built with no data counts as unsaved. The array constructor clears
            // it again once loading is done.
            changesMade = true;
        }
        /// <summary>
        /// Each element must be an object[] of at least five values. Writing to Rows[i] works
        /// because the grid starts empty and disallows the extra new-row line, so the row just
        /// added is always at index i.
        /// </summary>
        public Game_Attachments(object[] array)
            : this()
        {
            for (int i = 0; i < array.Length; i++)
            {
                object[] row = (object[])array[i];
                _dataGridView.Rows.Add();
                _dataGridView.Rows[i].Cells[0].Value = row[0].ToString();
                _dataGridView.Rows[i].Cells[1].Value = row[1].ToString();
                _dataGridView.Rows[i].Cells[2].Value = row[2].ToString();
                _dataGridView.Rows[i].Cells[3].Value = row[3].ToString();
                _dataGridView.Rows[i].Cells[4].Value = row[4].ToString();
                // Runs again on every loop pass and rechecks all rows added so far. With n rows
                // this means n(n+1)/2 file checks.
                CheckIfFilesExist();
            }

            changesMade = false;
        }

        /// <summary>
        /// Rewrites the icon of every row, not just new ones. Nothing calls it after a path is
        /// edited in the grid, so an edited path keeps its old icon until the next load or Add.
        /// </summary>
        private void CheckIfFilesExist()
        {
            for (int i = 0; i < _dataGridView.Rows.Count; i++)
            {
                // The grid disallows user-added rows, so every row has a path in cell 4. A null
                // there would throw.
                if (System.IO.File.Exists(_dataGridView.Rows[i].Cells[4].Value.ToString()))
                    _dataGridView.Rows[i].Cells[5].Value = okImage;
                else
                    _dataGridView.Rows[i].Cells[5].Value = failImage;
            }
        }
        private void AddDefaultValues_GameID()
        {
            // Games are listed newest first. The date text is displayed and the Guid string is
            // stored as the value.
            object[] games = GlobalObjectsSQL.ExecuteSingleTableRead(new string[] { "GameDate1", "ID" }, "Game", "", "GameDate1 desc");
            cbcol_GameID.Items.Clear();
            for (int i = 0; i < games.Length; i++)
            {
                // Each result row holds the date at index 0 and the ID at index 1; the cast throws
                // if the ID column does not hold a Guid.
                object[] game = (object[])games[i];

                cbcol_GameID.Items.Add(new DisplayValueObject(game[0].ToString(), ((Guid)game[1]).ToString()));

            }
            // Cells in this column hold the Value, so game values loaded into cell 1 are matched
            // against these Guid strings.
            cbcol_GameID.DisplayMember = "Display";
            cbcol_GameID.ValueMember = "Value";
        }
        #region Component Designer generated code

        /// <summary>
        /// Builds the layout: the grid above the split and the add form below it. The column order
        /// in AddRange decides every cell index used elsewhere.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.tbcol_ID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cbcol_GameID = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.tbcol_Name = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tbcol_FileType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tbcol_FilePath = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._dataGridView = new System.Windows.Forms.DataGridView();
            this.FileExists = new System.Windows.Forms.DataGridViewImageColumn();
            this._splitContainer = new System.Windows.Forms.SplitContainer();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.b_Clear = new System.Windows.Forms.Button();
            this.b_AddAttachment = new System.Windows.Forms.Button();
            this.b_Browse = new System.Windows.Forms.Button();
            this.tb_Path = new System.Windows.Forms.TextBox();
            this.cb_Type = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.tb_Name = new System.Windows.Forms.TextBox();
            this.cms_ItemMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmi_OpenFile = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmi_OpenFolder = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmi_Delete = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this._dataGridView)).BeginInit();
            this._splitContainer.Panel1.SuspendLayout();
            this._splitContainer.Panel2.SuspendLayout();
            this._splitContainer.SuspendLayout();
            this.panel1.SuspendLayout();
            this.cms_ItemMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // tbcol_ID
            // 
            this.tbcol_ID.HeaderText = "ID";
            this.tbcol_ID.Name = "tbcol_ID";
            this.tbcol_ID.ReadOnly = true;
            this.tbcol_ID.Visible = false;
            // 
            // cbcol_GameID
            // 
            this.cbcol_GameID.HeaderText = "GameID";
            this.cbcol_GameID.Name = "cbcol_GameID";
            this.cbcol_GameID.ReadOnly = true;
            this.cbcol_GameID.Visible = false;
            // 
            // tbcol_Name
            // 
            this.tbcol_Name.HeaderText = "Name";
            this.tbcol_Name.Name = "tbcol_Name";
            // 
            // tbcol_FileType
            // 
            this.tbcol_FileType.HeaderText = "FileType";
            this.tbcol_FileType.Name = "tbcol_FileType";
            // 
            // tbcol_FilePath
            // 
            this.tbcol_FilePath.HeaderText = "FilePath";
            this.tbcol_FilePath.Name = "tbcol_FilePath";
            // 
            // _dataGridView
            // 
            this._dataGridView.AllowUserToAddRows = false;
            this._dataGridView.AllowUserToDeleteRows = false;
            this._dataGridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this._dataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this._dataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.tbcol_ID,
            this.cbcol_GameID,
            this.tbcol_Name,
            this.tbcol_FileType,
            this.tbcol_FilePath,
            this.FileExists});
            this._dataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this._dataGridView.Location = new System.Drawing.Point(0, 0);
            this._dataGridView.Name = "_dataGridView";
            this._dataGridView.Size = new System.Drawing.Size(609, 205);
            this._dataGridView.TabIndex = 1;
            this._dataGridView.MouseClick += new System.Windows.Forms.MouseEventHandler(this._dataGridView_MouseClick);
            this._dataGridView.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this._dataGridView_CellEndEdit);
            // 
            // FileExists
            // 
            this.FileExists.HeaderText = "Exists";
            this.FileExists.Name = "FileExists";
            this.FileExists.ReadOnly = true;
            // 
            // _splitContainer
            // 
            this._splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this._splitContainer.Location = new System.Drawing.Point(0, 0);
            this._splitContainer.Name = "_splitContainer";
            this._splitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // _splitContainer.Panel1
            // 
            this._splitContainer.Panel1.Controls.Add(this._dataGridView);
            // 
            // _splitContainer.Panel2
            // 
            this._splitContainer.Panel2.Controls.Add(this.panel1);
            this._splitContainer.Size = new System.Drawing.Size(609, 413);
            this._splitContainer.SplitterDistance = 205;
            this._splitContainer.TabIndex = 0;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.label4);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Controls.Add(this.b_Clear);
            this.panel1.Controls.Add(this.b_AddAttachment);
            this.panel1.Controls.Add(this.b_Browse);
            this.panel1.Controls.Add(this.tb_Path);
            this.panel1.Controls.Add(this.cb_Type);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.tb_Name);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(609, 204);
            this.panel1.TabIndex = 0;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(3, 57);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(48, 13);
            this.label4.TabIndex = 9;
            this.label4.Text = "File Path";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(3, 83);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(31, 13);
            this.label3.TabIndex = 8;
            this.label3.Text = "Type";
            // 
            // b_Clear
            // 
            this.b_Clear.Location = new System.Drawing.Point(387, 107);
            this.b_Clear.Name = "b_Clear";
            this.b_Clear.Size = new System.Drawing.Size(75, 23);
            this.b_Clear.TabIndex = 7;
            this.b_Clear.Text = "Clear";
            this.b_Clear.UseVisualStyleBackColor = true;
            this.b_Clear.Click += new System.EventHandler(this.b_Clear_Click);
            // 
            // b_AddAttachment
            // 
            this.b_AddAttachment.Location = new System.Drawing.Point(306, 107);
            this.b_AddAttachment.Name = "b_AddAttachment";
            this.b_AddAttachment.Size = new System.Drawing.Size(75, 23);
            this.b_AddAttachment.TabIndex = 6;
            this.b_AddAttachment.Text = "Add";
            this.b_AddAttachment.UseVisualStyleBackColor = true;
            this.b_AddAttachment.Click += new System.EventHandler(this.b_AddAttachment_Click);
            // 
            // b_Browse
            // 
            this.b_Browse.Location = new System.Drawing.Point(387, 52);
            this.b_Browse.Name = "b_Browse";
            this.b_Browse.Size = new System.Drawing.Size(75, 23);
            this.b_Browse.TabIndex = 4;
            this.b_Browse.Text = "Browse";
            this.b_Browse.UseVisualStyleBackColor = true;
            this.b_Browse.Click += new System.EventHandler(this.b_Browse_Click);
            // 
            // tb_Path
            // 
            this.tb_Path.Location = new System.Drawing.Point(79, 54);
            this.tb_Path.Name = "tb_Path";
            this.tb_Path.Size = new System.Drawing.Size(302, 20);
            this.tb_Path.TabIndex = 3;
            // 
            // cb_Type
            // 
            this.cb_Type.FormattingEnabled = true;
            this.cb_Type.Items.AddRange(new object[] {
            "Document",
            "Picture",
            "Video",
            "Other"});
            this.cb_Type.Location = new System.Drawing.Point(79, 80);
            this.cb_Type.Name = "cb_Type";
            this.cb_Type.Size = new System.Drawing.Size(302, 21);
            this.cb_Type.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cb_Type.TabIndex = 5;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(3, 31);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(35, 13);
            this.label2.TabIndex = 0;
            this.label2.Text = "Name";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(3, 6);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(108, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Add New Attachment";
            // 
            // tb_Name
            // 
            this.tb_Name.Location = new System.Drawing.Point(79, 28);
            this.tb_Name.Name = "tb_Name";
            this.tb_Name.Size = new System.Drawing.Size(302, 20);
            this.tb_Name.TabIndex = 2;
            // 
            // cms_ItemMenu
            // 
            this.cms_ItemMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmi_OpenFile,
            this.tsmi_OpenFolder,
            this.toolStripSeparator1,
            this.tsmi_Delete});
            this.cms_ItemMenu.Name = "cms_ItemMenu";
            this.cms_ItemMenu.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            this.cms_ItemMenu.ShowImageMargin = false;
            this.cms_ItemMenu.Size = new System.Drawing.Size(149, 76);
            // 
            // tsmi_OpenFile
            // 
            this.tsmi_OpenFile.Name = "tsmi_OpenFile";
            this.tsmi_OpenFile.Size = new System.Drawing.Size(148, 22);
            this.tsmi_OpenFile.Text = "Open File";
            this.tsmi_OpenFile.Click += new System.EventHandler(this.tsmi_OpenFile_Click);
            // 
            // tsmi_OpenFolder
            // 
            this.tsmi_OpenFolder.Name = "tsmi_OpenFolder";
            this.tsmi_OpenFolder.Size = new System.Drawing.Size(148, 22);
            this.tsmi_OpenFolder.Text = "Open File Location";
            this.tsmi_OpenFolder.Click += new System.EventHandler(this.tsmi_OpenFolder_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(145, 6);
            // 
            // tsmi_Delete
            // 
            this.tsmi_Delete.Name = "tsmi_Delete";
            this.tsmi_Delete.Size = new System.Drawing.Size(148, 22);
            this.tsmi_Delete.Text = "Delete";
            this.tsmi_Delete.Click += new System.EventHandler(this.tsmi_Delete_Click);
            // 
            // Game_Attachments
            // 
            this.Controls.Add(this._splitContainer);
            this.Name = "Game_Attachments";
            this.Size = new System.Drawing.Size(609, 413);
            ((System.ComponentModel.ISupportInitialize)(this._dataGridView)).EndInit();
            this._splitContainer.Panel1.ResumeLayout(false);
            this._splitContainer.Panel2.ResumeLayout(false);
            this._splitContainer.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.cms_ItemMenu.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        #region GeneratedTab Members

        public object[] Save()
        {
            // Deletes run before the row snapshot is built. The list is cleared only after the
            // delete call returns, so if that call throws, the keys stay queued for the next Save.
            if (keysToDelete.Count > 0)
            {
                // Two queued keys "a" and "o'b" give: ID = 'a' OR ID = 'o''b'. Doubling a single
                // quote keeps it inside the SQL string literal.
                string where = "";
                for (int i = 0; i < keysToDelete.Count; i++)
                {
                    where += "ID = '" + keysToDelete[i].Replace("'", "''") + "'";
                    if (i < keysToDelete.Count - 1)
                        where += " OR ";
                }
                GlobalObjectsSQL.ExecuteNonQueryCommand("Delete From [GameAttachments] Where " + where);
                // A new list replaces the old one, so the keys just deleted are not sent again.
                keysToDelete = new List<string>();
            }

            List<object> _ret = new List<object>();
            // The exists icon in cell 5 is left out, so each snapshot row has five values.
            foreach (DataGridViewRow _row in _dataGridView.Rows)
            {
                // Cell 1 (the game) is always saved as null; the caller supplies the game link. A
                // null ID in cell 0 marks a row added in this session, so it needs an insert and
                // not an update.
                _ret.Add(new object[] { _row.Cells[0].Value, null, _row.Cells[2].Value, _row.Cells[3].Value, _row.Cells[4].Value });
            }

            // Cleared whether or not anything changed, so ChangesPending is false right after any
            // Save.
            changesMade = false;
            return _ret.ToArray();
        }

        /// <summary>
        /// True for a tab built with no data until its first Save, and true after any edit, add or
        /// delete.
        /// </summary>
        public bool ChangesPending()
        {
            return changesMade;
        }
        #endregion

        /// <summary>
        /// Senders and arguments are unused, which is why the other handlers call it with null,
        /// null.
        /// </summary>
        private void GenericItem_Changed(object sender, EventArgs e)
        {
            if (!changesMade)
                changesMade = true;
        }

        /// <summary>
        /// CellEndEdit fires when editing ends even if the value was left the same, so just
        /// entering and leaving a cell marks the tab as changed.
        /// </summary>
        private void _dataGridView_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            GenericItem_Changed(null, null);
        }

        private void b_Browse_Click(object sender, EventArgs e)
        {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Title = "Add Attachment";
            ofd.Multiselect = false;
            // Filter entries come in label|pattern pairs separated by "|", and several patterns
            // within one entry are separated by ";".
            ofd.Filter = "All Files(*.*)|*.*|Picture|*.jpg;*jpeg;*.jpe;*.bmp;*.png;*.gif|Video|*.avi;*.mpg;*.mpeg|Documents|*.doc;*.docx;*.pdf;*.xls;*.xlsx";
            if (ofd.ShowDialog() == DialogResult.OK)
            {
                tb_Path.Text = ofd.FileName;
                // The type is guessed only when the user has not already picked one. The match is
                // case-sensitive, so ".JPG" falls to "Other".
                if (cb_Type.SelectedIndex == -1)
                {
                    int t = ofd.FileName.LastIndexOf('.');
                    // LastIndexOf never returns a value at or past the string length, so only the
                    // -1 check can fire. The early return also skips filling in the default name
                    // below.
                    if (t == -1 || t >= ofd.FileName.Length)
                        return;

                    // The text from the last dot on, so "C:\a\b.png" gives ".png". For
                    // "C:\my.dir\file" it gives ".dir\file", which falls to Other.
                    switch (ofd.FileName.Substring(ofd.FileName.LastIndexOf('.')))
                    {
                        case ".jpg":
                        case ".jpeg":
                        case ".jpe":
                        case ".bmp":
                        case ".png":
                        case ".gif":
                            // Indexes follow the order of the cb_Type items: Document 0, Picture
                            // 1, Video 2, Other 3.
                            cb_Type.SelectedIndex = 1;
                            break;
                        case ".mpg":
                        case ".mpeg":
                        case ".avi":
                            cb_Type.SelectedIndex = 2;
                            break;
                        case ".doc":
                        case ".docx":
                        case ".pdf":
                        case ".xls":
                        case ".xlsx":
                            cb_Type.SelectedIndex = 0;
                            break;
                        default:
                            cb_Type.SelectedIndex = 3;
                            break;
                    }
                }
                // The default name is filled in only when the name box is empty or blank, so a
                // name the user typed is kept.
                if (tb_Name.Text.Trim().Equals(""))
                {
                    int dot = ofd.SafeFileName.LastIndexOf('.');
                    // The dot > 0 test keeps names such as ".profile" whole instead of cutting
                    // them to an empty string. "report.v2.pdf" becomes "report.v2".
                    tb_Name.Text = dot > 0 ? ofd.SafeFileName.Substring(0, dot) : ofd.SafeFileName;
                }
            }
        }

        /// <summary>
        /// When no type is chosen, cb_Type.Text is empty, so the row is added with an empty type.
        /// </summary>
        private void b_AddAttachment_Click(object sender, EventArgs e)
        {
            if (tb_Name.Text.Trim().Equals("") || tb_Path.Text.Trim().Equals(""))
            {
                MessageBox.Show("The Name or File Path cannot be empty for new attachments.");
            }
            else
            {
                // The ID and game cells start null. Save uses the null ID to recognise the row as
                // new.
                _dataGridView.Rows.Add(new object[] { null, null, tb_Name.Text, cb_Type.Text, tb_Path.Text, null });

                // Clearing the form is safe at this point because the new row already holds its
                // own copies of the texts.
                b_Clear_Click(null, null);
                GenericItem_Changed(null, null);
                // Sets the icon of the new row; every other row is checked again as well.
                CheckIfFilesExist();
            }
        }

        private void b_Clear_Click(object sender, EventArgs e)
        {
            tb_Name.Text = "";
            tb_Path.Text = "";
            // Resetting to -1 lets the next Browse guess the type again.
            cb_Type.SelectedIndex = -1;
        }

        /// <summary>
        /// With UseShellExecute the path opens in the program Windows has registered for its
        /// extension; Start throws if the file cannot be opened.
        /// </summary>
        private void tsmi_OpenFile_Click(object sender, EventArgs e)
        {
            DataGridView.HitTestInfo hit = _dataGridView.HitTest(lastHit.X, lastHit.Y);
            if (hit.Type == DataGridViewHitTestType.Cell)
            {
                System.Diagnostics.Process P = new System.Diagnostics.Process();
                System.Diagnostics.ProcessStartInfo SI = new System.Diagnostics.ProcessStartInfo(_dataGridView.Rows[hit.RowIndex].Cells[4].Value.ToString());
                SI.UseShellExecute = true;
                SI.WindowStyle = System.Diagnostics.ProcessWindowStyle.Normal;
                P.StartInfo = SI;
                P.Start();
            }
        }

        private void tsmi_OpenFolder_Click(object sender, EventArgs e)
        {
            DataGridView.HitTestInfo hit = _dataGridView.HitTest(lastHit.X, lastHit.Y);
            if (hit.Type == DataGridViewHitTestType.Cell)
            {
                string path = _dataGridView.Rows[hit.RowIndex].Cells[4].Value.ToString();
                // The folder holding the file; a bare file name has none and gives "".
                path = System.IO.Path.GetDirectoryName(path);
                // Explorer is started from the Windows folder that WINDIR names.
                string winDirPath = System.Environment.GetEnvironmentVariable("WINDIR");
                System.Diagnostics.Process prc = new System.Diagnostics.Process();
                prc.StartInfo.FileName = winDirPath + @"\explorer.exe";
                // Embedded quotes are removed before the path is wrapped in quotes, so a path
                // containing spaces is passed to Explorer as one argument.
                prc.StartInfo.Arguments = "\"" + path.Replace("\"", "") + "\"";
                prc.Start();
            }
        }

        /// <summary>
        /// Only the grid row is removed at once. The database row goes at the next Save, and the
        /// file on disk is left untouched.
        /// </summary>
        private void tsmi_Delete_Click(object sender, EventArgs e)
        {
            DataGridView.HitTestInfo hit = _dataGridView.HitTest(lastHit.X, lastHit.Y);
            if (hit.Type == DataGridViewHitTestType.Cell)
            {
                if( MessageBox.Show("Are you sure want to delete this attachment?\n(The file will not be deleted)", "Confirm Delete", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes )
                {
                    // Rows added since the last save have no ID yet, so there is nothing to delete
                    // in the database. Only rows with an ID are queued for deletion.
                    if (_dataGridView.Rows[hit.RowIndex].Cells[0].Value != null)
                        keysToDelete.Add(_dataGridView.Rows[hit.RowIndex].Cells[0].Value.ToString());
                    // The row is removed after its ID is read, since RemoveAt makes the index
                    // point to a different row.
                    _dataGridView.Rows.RemoveAt(hit.RowIndex);
                    GenericItem_Changed(null, null);
                }
            }
        }

        /// <summary>
        /// Only right-clicks are handled here; left-clicks go on to the grid as normal.
        /// </summary>
        private void _dataGridView_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                DataGridView.HitTestInfo hit = _dataGridView.HitTest(e.X, e.Y);
                if (hit.Type == DataGridViewHitTestType.Cell)
                {
                    // Keeps the click point in grid coordinates so the menu handlers can hit-test
                    // the same row again. Each handler repeats the hit test and acts only when the
                    // point still falls on a cell.
                    lastHit = new Point(e.X, e.Y);
                    // The menu opens relative to the grid's parent while passing grid coordinates.
                    // Both share the origin because the grid is docked to fill its panel at (0,
                    // 0).
                    cms_ItemMenu.Show(_dataGridView.Parent, new Point(e.X, e.Y));
                }
            }
        }
    }
}
