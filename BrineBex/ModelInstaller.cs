/*
 * Runs a wizard dialog in one of two modes: it installs a model from a zip archive, or it removes
 * an installed model's database, registry entries and files. The constructor picks the mode from a
 * function string, builds only that mode's panels on top of a shared banner, body and button
 * frame, and calls b_Next_Click once to show the first panel. Each Next click runs the current
 * panel's Complete step and then the next panel's Load step; it advances stage and swaps the panel
 * in p_body only when both return true. Finish runs whatever Complete steps are still due and
 * closes with OK, while Cancel closes with Abort. Callers read ModelPath and ImportTables once the
 * dialog has closed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Ionic.Zip;
using BrineBex.ModelEngine.DatabaseTools;
using BrineBex.RenveTia.Objects;
using BrineBex.RenveTia.Logs;

namespace BrineBex
{
    /// <summary>
    /// One instance holds the state of a single wizard run in its fields, and stage only ever
    /// grows, so each install or delete needs a new instance. The button handlers branch only on
    /// function and stage.
    /// </summary>
    public class ModelInstaller : Form
    {
        /// <summary>
        /// Mode names for the constructor. They are compared with string.Equals, which is ordinal
        /// and case-sensitive, so a lower-case "install" matches neither mode.
        /// </summary>
        public static readonly string FUNCTION_INSTALL_NEW = "INSTALL";
        public static readonly string FUNCTION_DELETE_EXISTING = "DELETE"; 

        private IContainer components = null;

        /// <summary>
        /// Shared frame built by InitializeComponent in both modes: a banner row, the p_body row
        /// that hosts one step panel at a time, and the bottom row with the Next, Finish and Cancel
        /// buttons.
        /// </summary>
        private TableLayoutPanel tableLayoutPanel1;
        private PictureBox pb_banner;
        private Panel p_body;
        private Panel p_bottom;
        private Button b_Finish;
        private Button b_Cancel;
        private Button b_Next;
        /// <summary>
        /// Step 1 of installation: the zip file, an optional zip password, the target folder, and a
        /// progress bar that Install_Complete_Stage_1 moves through 0, 10, 20 and 100.
        /// </summary>
        private Panel p_Install_1;
        private Label lbl_I1_1;
        private Button b_Install_1_Browse;
        private Label lbl_I1_2;
        private TextBox tb_Install_1_ZipFile;
        private Label lbl_I1_3;
        private Label lbl_I1_4;
        private TextBox tb_Install_1_ZipPass;
        private Button b_Install_1_Folder;
        private TextBox tb_Install_1_SaveFolder;
        private ProgressBar prog_Install_Zip;
        /// <summary>
        /// Mode of this run. The constructor overwrites this default with its argument, and
        /// b_Next_Click and b_Finish_Click compare it against the two constants on every click.
        /// </summary>
        private string function = ModelInstaller.FUNCTION_INSTALL_NEW;
        /// <summary>
        /// Index of the wizard step. It starts at 0, where no panel is shown, and each successful
        /// Next adds one, so in either mode 1, 2 and 3 mean that the first, second or third panel
        /// is on screen.
        /// </summary>
        private int stage = 0;
        /// <summary>
        /// Step 2 of installation: model name, database name and folder, plus SQL server, user and
        /// password. Install_Load_Stage_2 prefills these from the model before the panel appears.
        /// </summary>
        private Panel p_Install_2;
        private Label lbl_I2_1;
        private Label lbl_I2_2;
        private TextBox tb_Install_2_DbName;
        private Label lbl_I2_3;
        private TextBox tb_Install_2_ModelName;
        private TextBox tb_Install_2_Server;
        private Label lbl_I2_6;
        private Label lbl_I2_5;
        private Button b_Install_2_Folder;
        private TextBox tb_Install_2_DbPath;
        private Label lbl_I2_4;
        private CheckBox cb_Install_2_Default;
        private TextBox tb_Install_2_Pwd;
        private Label lbl_I2_8;
        private TextBox tb_Install_2_Uid;
        private Label lbl_I2_7;
        /// <summary>
        /// Step 3 of installation: an optional data file whose tables Install_Complete_Stage_3
        /// reads into importTables.
        /// </summary>
        private Panel p_Install_3;
        private Label lbl_I3_1;
        private Label lbl_I3_2;
        private TextBox tb_Install_3_DataFile;
        private Button b_Install_3_DataFile;

        /// <summary>
        /// Step 1 of deletion: the model is chosen either from the registry list in the combo box
        /// or from a model file path, and the two radio buttons switch between these sources.
        /// </summary>
        private Panel p_Delete_1;
        private ComboBox cb_Delete_1_RegModels;
        private RadioButton rb_Delete_1_UseReg;
        /// <summary>
        /// Step 2 of deletion: which parts to remove. The Select All and Files boxes change other
        /// boxes through their CheckedChanged handlers.
        /// </summary>
        private Panel p_Delete_2;
        private CheckBox cb_Delete_2_All;
        private Label lbl_D2_1;
        private RadioButton rb_Delete_1_UseFile;
        private CheckBox cb_Delete_2_Files;
        private CheckBox cb_Delete_2_Reg;
        private CheckBox cb_Delete_2_Logs;
        private CheckBox cb_Delete_2_Db;
        private CheckBox cb_Delete_2_Model;
        /// <summary>
        /// Step 3 of deletion: an optional export of all table data to a file before anything is
        /// removed, plus the progress bar for the deletion itself.
        /// </summary>
        private Panel p_Delete_3;
        private CheckBox cb_Delete_3_Export;
        private Label lbl_D3_1;
        private Button b_Delete_3_Save;
        private TextBox tb_Delete_3_File;
        private ProgressBar prog_Delete_3;
        private Button b_Delete_1_Browse;
        private TextBox tb_Delete_1_File;

        /// <summary>
        /// Folder the archive was extracted into. Install_Complete_Stage_1 sets it and
        /// Install_Load_Stage_2 requires it. The folder is created before extraction starts, so
        /// after a failed extraction it stays on disk and a retry picks the next numbered name.
        /// </summary>
        private string savePath = null;
        /// <summary>
        /// Full path of the model file. Installation finds or picks it in Install_Load_Stage_2;
        /// deletion takes it from the registry entry or the file box in Delete_Complete_Stage_1.
        /// Callers read it through ModelPath.
        /// </summary>
        private string modelPath = null;
        /// <summary>
        /// Engine for the selected model. Installation creates it in Install_Load_Stage_2 and
        /// reuses it in Install_Complete_Stage_2; deletion creates a fresh one on each call of
        /// Delete_Complete_Stage_3.
        /// </summary>
        private DBStructureEngine databaseEngine = null;
        /// <summary>
        /// Tables read from the optional data file. It is null when no file was given or when the
        /// wizard finished before step 3.
        /// </summary>
        private TableData[] importTables = null;
        /// <summary>
        /// Deletion choices in a fixed order: [0] database, [1] registry keys, [2] all files, [3]
        /// log file, [4] model file. This differs from the order of the boxes on screen, so any new
        /// entry must keep the indices that Delete_Complete_Stage_3 reads.
        /// </summary>
        private bool[] toDel = null;

        /// <summary>
        /// The mode check runs first, so exactly one builder adds its panels to the shared frame. A
        /// null function throws at the first Equals call, before any control exists.
        /// </summary>
        public ModelInstaller(string function)
        {
            if(function.Equals(ModelInstaller.FUNCTION_INSTALL_NEW))
                InitializeComponent_Installation();
            else if (function.Equals(ModelInstaller.FUNCTION_DELETE_EXISTING))
                InitializeComponent_Deletion();

            // Assigned after the panels are built but before b_Next_Click, which reads it to
            // choose the install or delete branch. Resetting stage to 0 makes that first call take
            // the no-validation opening step.
            this.function = function;
            stage = 0;
            b_Next_Click(null, null);
        }

        /// <summary>
        /// Builds the shared frame first and then the three installation panels. The panels are
        /// created and laid out here but not added to p_body; b_Next_Click adds them one at a time
        /// and clears the previous one.
        /// </summary>
        private void InitializeComponent_Installation()
        {
            InitializeComponent();

            this.p_Install_1 = new System.Windows.Forms.Panel();
            this.b_Install_1_Folder = new System.Windows.Forms.Button();
            this.tb_Install_1_SaveFolder = new System.Windows.Forms.TextBox();
            this.lbl_I1_4 = new System.Windows.Forms.Label();
            this.lbl_I1_3 = new System.Windows.Forms.Label();
            this.tb_Install_1_ZipPass = new System.Windows.Forms.TextBox();
            this.b_Install_1_Browse = new System.Windows.Forms.Button();
            this.lbl_I1_2 = new System.Windows.Forms.Label();
            this.tb_Install_1_ZipFile = new System.Windows.Forms.TextBox();
            this.lbl_I1_1 = new System.Windows.Forms.Label();
            this.prog_Install_Zip = new System.Windows.Forms.ProgressBar();
            // Each SuspendLayout is paired with ResumeLayout and PerformLayout after that panel's
            // children are configured, so the children are laid out once rather than after every
            // property set.
            this.p_Install_1.SuspendLayout();

            this.p_Install_2 = new System.Windows.Forms.Panel();
            this.tb_Install_2_DbName = new System.Windows.Forms.TextBox();
            this.lbl_I2_3 = new System.Windows.Forms.Label();
            this.tb_Install_2_ModelName = new System.Windows.Forms.TextBox();
            this.lbl_I2_2 = new System.Windows.Forms.Label();
            this.lbl_I2_1 = new System.Windows.Forms.Label();
            this.lbl_I2_4 = new System.Windows.Forms.Label();
            this.tb_Install_2_DbPath = new System.Windows.Forms.TextBox();
            this.b_Install_2_Folder = new System.Windows.Forms.Button();
            this.lbl_I2_5 = new System.Windows.Forms.Label();
            this.lbl_I2_6 = new System.Windows.Forms.Label();
            this.tb_Install_2_Server = new System.Windows.Forms.TextBox();
            this.lbl_I2_7 = new System.Windows.Forms.Label();
            this.tb_Install_2_Uid = new System.Windows.Forms.TextBox();
            this.lbl_I2_8 = new System.Windows.Forms.Label();
            this.tb_Install_2_Pwd = new System.Windows.Forms.TextBox();
            this.cb_Install_2_Default = new System.Windows.Forms.CheckBox();
            this.p_Install_2.SuspendLayout();

            this.p_Install_3 = new System.Windows.Forms.Panel();
            this.tb_Install_3_DataFile = new System.Windows.Forms.TextBox();
            this.lbl_I3_1 = new System.Windows.Forms.Label();
            this.lbl_I3_2 = new System.Windows.Forms.Label();
            this.b_Install_3_DataFile = new System.Windows.Forms.Button();
            this.p_Install_3.SuspendLayout();

            //
            // p_Install_1
            //
            this.p_Install_1.Controls.Add(this.prog_Install_Zip);
            this.p_Install_1.Controls.Add(this.b_Install_1_Folder);
            this.p_Install_1.Controls.Add(this.tb_Install_1_SaveFolder);
            this.p_Install_1.Controls.Add(this.lbl_I1_4);
            this.p_Install_1.Controls.Add(this.lbl_I1_3);
            this.p_Install_1.Controls.Add(this.tb_Install_1_ZipPass);
            this.p_Install_1.Controls.Add(this.b_Install_1_Browse);
            this.p_Install_1.Controls.Add(this.lbl_I1_2);
            this.p_Install_1.Controls.Add(this.tb_Install_1_ZipFile);
            this.p_Install_1.Controls.Add(this.lbl_I1_1);
            this.p_Install_1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.p_Install_1.Location = new System.Drawing.Point(0, 0);
            this.p_Install_1.Margin = new System.Windows.Forms.Padding(0);
            this.p_Install_1.Name = "p_Install_1";
            // 494 by 344 is the body cell of the frame: the 464-pixel-high client area minus the
            // 70-pixel banner row and the 50-pixel button row. Dock Fill keeps the panel matched
            // to the cell once it is added to p_body.
            this.p_Install_1.Size = new System.Drawing.Size(494, 344);
            this.p_Install_1.TabIndex = 0;
            // 
            // b_Install_1_Folder
            // 
            this.b_Install_1_Folder.Location = new System.Drawing.Point(460, 190);
            this.b_Install_1_Folder.Name = "b_Install_1_Folder";
            this.b_Install_1_Folder.Size = new System.Drawing.Size(22, 23);
            this.b_Install_1_Folder.TabIndex = 5;
            this.b_Install_1_Folder.Text = "...";
            this.b_Install_1_Folder.UseVisualStyleBackColor = true;
            this.b_Install_1_Folder.Click += new System.EventHandler(this.b_Install_1_Folder_Click);
            // 
            // tb_Install_1_SaveFolder
            // 
            this.tb_Install_1_SaveFolder.Location = new System.Drawing.Point(12, 192);
            this.tb_Install_1_SaveFolder.Name = "tb_Install_1_SaveFolder";
            this.tb_Install_1_SaveFolder.Size = new System.Drawing.Size(442, 20);
            this.tb_Install_1_SaveFolder.TabIndex = 4;
            // The default target is the user's Documents folder plus BrineBex\Models.
            // Install_Complete_Stage_1 adds a subfolder for each archive under whatever this box
            // holds, and the box can also be typed into directly.
            this.tb_Install_1_SaveFolder.Text = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\BrineBex\\Models";
            // 
            // lbl_I1_4
            // 
            this.lbl_I1_4.AutoSize = true;
            this.lbl_I1_4.Location = new System.Drawing.Point(13, 176);
            this.lbl_I1_4.Name = "label4";
            this.lbl_I1_4.Size = new System.Drawing.Size(137, 13);
            this.lbl_I1_4.TabIndex = 0;
            this.lbl_I1_4.Text = "Folder to Save Model Data:";
            // 
            // lbl_I1_3
            // 
            this.lbl_I1_3.AutoSize = true;
            this.lbl_I1_3.Location = new System.Drawing.Point(13, 82);
            this.lbl_I1_3.Name = "label3";
            this.lbl_I1_3.Size = new System.Drawing.Size(93, 13);
            this.lbl_I1_3.TabIndex = 0;
            this.lbl_I1_3.Text = "Zip File Password:";
            // 
            // tb_Install_1_ZipPass
            // 
            this.tb_Install_1_ZipPass.Location = new System.Drawing.Point(12, 98);
            this.tb_Install_1_ZipPass.Name = "tb_Install_1_ZipPass";
            this.tb_Install_1_ZipPass.Size = new System.Drawing.Size(189, 20);
            this.tb_Install_1_ZipPass.TabIndex = 3;
            // Masked entry. Its text is copied to the archive only when the box is not exactly
            // empty.
            this.tb_Install_1_ZipPass.UseSystemPasswordChar = true;
            // 
            // b_Install_1_Browse
            // 
            this.b_Install_1_Browse.Location = new System.Drawing.Point(460, 57);
            this.b_Install_1_Browse.Name = "b_Install_1_Browse";
            this.b_Install_1_Browse.Size = new System.Drawing.Size(22, 23);
            this.b_Install_1_Browse.TabIndex = 2;
            this.b_Install_1_Browse.Text = "...";
            this.b_Install_1_Browse.UseVisualStyleBackColor = true;
            this.b_Install_1_Browse.Click += new System.EventHandler(this.b_Install_1_Browse_Click);
            // 
            // lbl_I1_2
            // 
            this.lbl_I1_2.AutoSize = true;
            this.lbl_I1_2.Location = new System.Drawing.Point(13, 43);
            this.lbl_I1_2.Name = "label2";
            this.lbl_I1_2.Size = new System.Drawing.Size(119, 13);
            this.lbl_I1_2.TabIndex = 0;
            this.lbl_I1_2.Text = "Select Zip File to Install:";
            // 
            // tb_Install_1_ZipFile
            // 
            this.tb_Install_1_ZipFile.Location = new System.Drawing.Point(12, 59);
            this.tb_Install_1_ZipFile.Name = "tb_Install_1_ZipFile";
            this.tb_Install_1_ZipFile.Size = new System.Drawing.Size(442, 20);
            this.tb_Install_1_ZipFile.TabIndex = 1;
            // 
            // lbl_I1_1
            // 
            this.lbl_I1_1.AutoSize = true;
            this.lbl_I1_1.Location = new System.Drawing.Point(13, 4);
            this.lbl_I1_1.Name = "label1";
            this.lbl_I1_1.Size = new System.Drawing.Size(297, 26);
            this.lbl_I1_1.TabIndex = 0;
            this.lbl_I1_1.Text = "This Wizard will install a new BrineBex Model in your system.\r\nPlease follow the instructions.";
            // 
            // prog_Install_Zip
            // 
            this.prog_Install_Zip.Location = new System.Drawing.Point(12, 299);
            this.prog_Install_Zip.Name = "prog_Install_Zip";
            this.prog_Install_Zip.Size = new System.Drawing.Size(470, 23);
            this.prog_Install_Zip.TabIndex = 6;


            this.p_Install_1.ResumeLayout(false);
            this.p_Install_1.PerformLayout();

            //
            // p_Install_2
            //

            this.p_Install_2.Controls.Add(this.cb_Install_2_Default);
            this.p_Install_2.Controls.Add(this.tb_Install_2_Pwd);
            this.p_Install_2.Controls.Add(this.lbl_I2_8);
            this.p_Install_2.Controls.Add(this.tb_Install_2_Uid);
            this.p_Install_2.Controls.Add(this.lbl_I2_7);
            this.p_Install_2.Controls.Add(this.tb_Install_2_Server);
            this.p_Install_2.Controls.Add(this.lbl_I2_6);
            this.p_Install_2.Controls.Add(this.lbl_I2_5);
            this.p_Install_2.Controls.Add(this.b_Install_2_Folder);
            this.p_Install_2.Controls.Add(this.tb_Install_2_DbPath);
            this.p_Install_2.Controls.Add(this.lbl_I2_4);
            this.p_Install_2.Controls.Add(this.tb_Install_2_DbName);
            this.p_Install_2.Controls.Add(this.lbl_I2_3);
            this.p_Install_2.Controls.Add(this.tb_Install_2_ModelName);
            this.p_Install_2.Controls.Add(this.lbl_I2_2);
            this.p_Install_2.Controls.Add(this.lbl_I2_1);
            this.p_Install_2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.p_Install_2.Location = new System.Drawing.Point(0, 0);
            this.p_Install_2.Name = "p_Install_2";
            this.p_Install_2.Size = new System.Drawing.Size(494, 344);
            this.p_Install_2.TabIndex = 0;
            // 
            // tb_Install_2_DbName
            // 
            this.tb_Install_2_DbName.Location = new System.Drawing.Point(12, 76);
            this.tb_Install_2_DbName.Name = "tb_Install_2_DbName";
            this.tb_Install_2_DbName.Size = new System.Drawing.Size(470, 20);
            this.tb_Install_2_DbName.TabIndex = 8;
            // 
            // lbl_I2_3
            // 
            this.lbl_I2_3.AutoSize = true;
            this.lbl_I2_3.Location = new System.Drawing.Point(12, 60);
            this.lbl_I2_3.Name = "lbl_I2_3";
            this.lbl_I2_3.Size = new System.Drawing.Size(87, 13);
            this.lbl_I2_3.TabIndex = 0;
            this.lbl_I2_3.Text = "Database Name:";
            // 
            // tb_Install_2_ModelName
            // 
            this.tb_Install_2_ModelName.Location = new System.Drawing.Point(12, 37);
            this.tb_Install_2_ModelName.Name = "tb_Install_2_ModelName";
            this.tb_Install_2_ModelName.Size = new System.Drawing.Size(470, 20);
            this.tb_Install_2_ModelName.TabIndex = 7;
            // 
            // lbl_I2_2
            // 
            this.lbl_I2_2.AutoSize = true;
            this.lbl_I2_2.Location = new System.Drawing.Point(12, 21);
            this.lbl_I2_2.Name = "lbl_I2_2";
            this.lbl_I2_2.Size = new System.Drawing.Size(70, 13);
            this.lbl_I2_2.TabIndex = 0;
            this.lbl_I2_2.Text = "Model Name:";
            // 
            // lbl_I2_1
            // 
            this.lbl_I2_1.AutoSize = true;
            this.lbl_I2_1.Location = new System.Drawing.Point(12, 4);
            this.lbl_I2_1.Name = "lbl_I2_1";
            this.lbl_I2_1.Size = new System.Drawing.Size(145, 13);
            this.lbl_I2_1.TabIndex = 0;
            this.lbl_I2_1.Text = "BrineBex Model File Details:";
            // 
            // lbl_I2_4
            // 
            this.lbl_I2_4.AutoSize = true;
            this.lbl_I2_4.Location = new System.Drawing.Point(12, 99);
            this.lbl_I2_4.Name = "lbl_I2_4";
            this.lbl_I2_4.Size = new System.Drawing.Size(128, 13);
            this.lbl_I2_4.TabIndex = 0;
            this.lbl_I2_4.Text = "Database Save Location:";
            // 
            // tb_Install_2_DbPath
            // 
            this.tb_Install_2_DbPath.Location = new System.Drawing.Point(12, 115);
            this.tb_Install_2_DbPath.Name = "tb_Install_2_DbPath";
            this.tb_Install_2_DbPath.Size = new System.Drawing.Size(442, 20);
            this.tb_Install_2_DbPath.TabIndex = 9;
            // 
            // b_Install_2_Folder
            // 
            this.b_Install_2_Folder.Location = new System.Drawing.Point(460, 113);
            this.b_Install_2_Folder.Name = "button1";
            this.b_Install_2_Folder.Size = new System.Drawing.Size(22, 23);
            this.b_Install_2_Folder.TabIndex = 10;
            this.b_Install_2_Folder.Text = "...";
            this.b_Install_2_Folder.UseVisualStyleBackColor = true;
            this.b_Install_2_Folder.Click += new System.EventHandler(this.b_Install_2_Folder_Click);
            // 
            // lbl_I2_5
            // 
            this.lbl_I2_5.AutoSize = true;
            this.lbl_I2_5.Location = new System.Drawing.Point(12, 138);
            this.lbl_I2_5.Name = "lbl_I2_5";
            this.lbl_I2_5.Size = new System.Drawing.Size(209, 13);
            this.lbl_I2_5.TabIndex = 0;
            this.lbl_I2_5.Text = "Provider Information (SQL Connection Info)";
            // 
            // lbl_I2_6
            // 
            this.lbl_I2_6.AutoSize = true;
            this.lbl_I2_6.Location = new System.Drawing.Point(12, 151);
            this.lbl_I2_6.Name = "lbl_I2_6";
            this.lbl_I2_6.Size = new System.Drawing.Size(41, 13);
            this.lbl_I2_6.TabIndex = 0;
            this.lbl_I2_6.Text = "Server:";
            // 
            // tb_Install_2_Server
            // 
            this.tb_Install_2_Server.Location = new System.Drawing.Point(12, 167);
            this.tb_Install_2_Server.Name = "tb_Install_2_Server";
            this.tb_Install_2_Server.Size = new System.Drawing.Size(470, 20);
            this.tb_Install_2_Server.TabIndex = 11;
            // 
            // lbl_I2_7
            // 
            this.lbl_I2_7.AutoSize = true;
            this.lbl_I2_7.Location = new System.Drawing.Point(12, 190);
            this.lbl_I2_7.Name = "lbl_I2_7";
            this.lbl_I2_7.Size = new System.Drawing.Size(63, 13);
            this.lbl_I2_7.TabIndex = 0;
            this.lbl_I2_7.Text = "User Name:";
            // 
            // tb_Install_2_Uid
            // 
            this.tb_Install_2_Uid.Location = new System.Drawing.Point(12, 206);
            this.tb_Install_2_Uid.Name = "tb_Install_2_Uid";
            this.tb_Install_2_Uid.Size = new System.Drawing.Size(470, 20);
            this.tb_Install_2_Uid.TabIndex = 12;
            // 
            // lbl_I2_8
            // 
            this.lbl_I2_8.AutoSize = true;
            this.lbl_I2_8.Location = new System.Drawing.Point(12, 229);
            this.lbl_I2_8.Name = "lbl_I2_8";
            this.lbl_I2_8.Size = new System.Drawing.Size(56, 13);
            this.lbl_I2_8.TabIndex = 0;
            this.lbl_I2_8.Text = "Password:";
            // 
            // tb_Install_2_Pwd
            // 
            this.tb_Install_2_Pwd.Location = new System.Drawing.Point(12, 245);
            this.tb_Install_2_Pwd.Name = "tb_Install_2_Pwd";
            this.tb_Install_2_Pwd.Size = new System.Drawing.Size(470, 20);
            // Masked like the zip password. Install_Load_Stage_2 fills it from the model's default
            // provider when one exists.
            this.tb_Install_2_Pwd.UseSystemPasswordChar = true;
            this.tb_Install_2_Pwd.TabIndex = 13;
            // 
            // cb_Install_2_Default
            // 
            this.cb_Install_2_Default.AutoSize = true;
            this.cb_Install_2_Default.Location = new System.Drawing.Point(13, 272);
            this.cb_Install_2_Default.Name = "cb_Install_2_Default";
            this.cb_Install_2_Default.Size = new System.Drawing.Size(143, 17);
            this.cb_Install_2_Default.TabIndex = 15;
            this.cb_Install_2_Default.Text = "Save connection details.";
            this.cb_Install_2_Default.UseVisualStyleBackColor = true;
            // Checked by default, so unless the user clears it, Install_Complete_Stage_2 replaces
            // the model's provider list with the single provider built from these fields.
            this.cb_Install_2_Default.Checked = true;


            this.p_Install_2.ResumeLayout(false);
            this.p_Install_2.PerformLayout();

            //
            // p_Install_3
            //

            this.p_Install_3.Controls.Add(this.tb_Install_3_DataFile);
            this.p_Install_3.Controls.Add(this.lbl_I3_1);
            this.p_Install_3.Controls.Add(this.lbl_I3_2);
            this.p_Install_3.Controls.Add(this.b_Install_3_DataFile);
            this.p_Install_3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.p_Install_3.Location = new System.Drawing.Point(0, 0);
            this.p_Install_3.Name = "p_Install_3";
            this.p_Install_3.Size = new System.Drawing.Size(494, 344);
            this.p_Install_3.TabIndex = 0;
            // 
            // lbl_I3_1
            // 
            this.lbl_I3_1.AutoSize = true;
            this.lbl_I3_1.Location = new System.Drawing.Point(12, 4);
            this.lbl_I3_1.Name = "lbl_I3_1";
            this.lbl_I3_1.TabIndex = 0;
            this.lbl_I3_1.Text = "To Import any initial data select a data file.";
            // 
            // lbl_I3_2
            // 
            this.lbl_I3_2.AutoSize = true;
            this.lbl_I3_2.Location = new System.Drawing.Point(12, 21);
            this.lbl_I3_2.Name = "lbl_I3_2";
            this.lbl_I3_2.Size = new System.Drawing.Size(70, 13);
            this.lbl_I3_2.TabIndex = 0;
            this.lbl_I3_2.Text = "BrineBex Data File (.esd):";
            // 
            // tb_Install_3_DataFile
            // 
            this.tb_Install_3_DataFile.Location = new System.Drawing.Point(12, 37);
            this.tb_Install_3_DataFile.Name = "tb_Install_3_DataFile";
            this.tb_Install_3_DataFile.Size = new System.Drawing.Size(442, 20);
            this.tb_Install_3_DataFile.TabIndex = 14;
            // 
            // b_Install_3_DataFile
            // 
            this.b_Install_3_DataFile.Location = new System.Drawing.Point(460, 35);
            this.b_Install_3_DataFile.Name = "b_Install_3_DataFile";
            this.b_Install_3_DataFile.Size = new System.Drawing.Size(22, 23);
            this.b_Install_3_DataFile.TabIndex = 15;
            this.b_Install_3_DataFile.Text = "...";
            this.b_Install_3_DataFile.UseVisualStyleBackColor = true;
            this.b_Install_3_DataFile.Click += new System.EventHandler(b_Install_3_DataFile_Click);

            this.p_Install_3.ResumeLayout(false);
            this.p_Install_3.PerformLayout();
        }

        /// <summary>
        /// Builds the shared frame and the three deletion panels. As in the installation builder,
        /// nothing is added to p_body here, and the combo box has no data until Delete_Load_Stage_1
        /// runs in the opening step.
        /// </summary>
        private void InitializeComponent_Deletion()
        {
            InitializeComponent(); 

            this.p_Delete_1 = new System.Windows.Forms.Panel();
            this.b_Delete_1_Browse = new System.Windows.Forms.Button();
            this.tb_Delete_1_File = new System.Windows.Forms.TextBox();
            this.rb_Delete_1_UseFile = new System.Windows.Forms.RadioButton();
            this.cb_Delete_1_RegModels = new System.Windows.Forms.ComboBox();
            this.rb_Delete_1_UseReg = new System.Windows.Forms.RadioButton();
            this.p_Delete_2 = new System.Windows.Forms.Panel();
            this.lbl_D2_1 = new System.Windows.Forms.Label();
            this.cb_Delete_2_All = new System.Windows.Forms.CheckBox();
            this.cb_Delete_2_Db = new System.Windows.Forms.CheckBox();
            this.cb_Delete_2_Logs = new System.Windows.Forms.CheckBox();
            this.cb_Delete_2_Reg = new System.Windows.Forms.CheckBox();
            this.cb_Delete_2_Files = new System.Windows.Forms.CheckBox();
            this.cb_Delete_2_Model = new System.Windows.Forms.CheckBox();
            this.p_Delete_3 = new System.Windows.Forms.Panel();
            this.prog_Delete_3 = new System.Windows.Forms.ProgressBar();
            this.b_Delete_3_Save = new System.Windows.Forms.Button();
            this.tb_Delete_3_File = new System.Windows.Forms.TextBox();
            this.cb_Delete_3_Export = new System.Windows.Forms.CheckBox();
            this.lbl_D3_1 = new System.Windows.Forms.Label();
            this.p_Delete_1.SuspendLayout();
            this.p_Delete_2.SuspendLayout();
            this.p_Delete_3.SuspendLayout();

            // 
            // p_Delete_1
            // 
            this.p_Delete_1.Controls.Add(this.b_Delete_1_Browse);
            this.p_Delete_1.Controls.Add(this.tb_Delete_1_File);
            this.p_Delete_1.Controls.Add(this.rb_Delete_1_UseFile);
            this.p_Delete_1.Controls.Add(this.cb_Delete_1_RegModels);
            this.p_Delete_1.Controls.Add(this.rb_Delete_1_UseReg);
            this.p_Delete_1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.p_Delete_1.Location = new System.Drawing.Point(0, 0);
            this.p_Delete_1.Name = "p_Delete_1";
            this.p_Delete_1.Size = new System.Drawing.Size(494, 344);
            this.p_Delete_1.TabIndex = 0;
            // 
            // b_Delete_1_Browse
            // 
            this.b_Delete_1_Browse.Location = new System.Drawing.Point(457, 171);
            this.b_Delete_1_Browse.Name = "b_Delete_1_Browse";
            this.b_Delete_1_Browse.Size = new System.Drawing.Size(25, 23);
            this.b_Delete_1_Browse.TabIndex = 4;
            this.b_Delete_1_Browse.Text = "...";
            this.b_Delete_1_Browse.UseVisualStyleBackColor = true;
            this.b_Delete_1_Browse.Click += new System.EventHandler(this.b_Delete_1_Browse_Click);
            // 
            // tb_Delete_1_File
            // 
            this.tb_Delete_1_File.Location = new System.Drawing.Point(51, 173);
            this.tb_Delete_1_File.Name = "tb_Delete_1_File";
            this.tb_Delete_1_File.Size = new System.Drawing.Size(400, 20);
            this.tb_Delete_1_File.TabIndex = 3;
            // 
            // rb_Delete_1_UseFile
            // 
            this.rb_Delete_1_UseFile.AutoSize = true;
            this.rb_Delete_1_UseFile.Location = new System.Drawing.Point(13, 150);
            this.rb_Delete_1_UseFile.Name = "rb_Delete_1_UseFile";
            this.rb_Delete_1_UseFile.Size = new System.Drawing.Size(85, 17);
            this.rb_Delete_1_UseFile.TabIndex = 2;
            this.rb_Delete_1_UseFile.TabStop = true;
            this.rb_Delete_1_UseFile.Text = "Select BrineBex Model from file:";
            this.rb_Delete_1_UseFile.UseVisualStyleBackColor = true;
            this.rb_Delete_1_UseFile.CheckedChanged += new System.EventHandler(this.rb_Delete_1_UseFile_CheckedChanged);
            // 
            // cb_Delete_1_RegModels
            // 
            this.cb_Delete_1_RegModels.FormattingEnabled = true;
            this.cb_Delete_1_RegModels.Location = new System.Drawing.Point(51, 27);
            this.cb_Delete_1_RegModels.Name = "cb_Delete_1_RegModels";
            this.cb_Delete_1_RegModels.Size = new System.Drawing.Size(431, 21);
            this.cb_Delete_1_RegModels.TabIndex = 1;
            // 
            // rb_Delete_1_UseReg
            // 
            this.rb_Delete_1_UseReg.AutoSize = true;
            this.rb_Delete_1_UseReg.Location = new System.Drawing.Point(13, 4);
            this.rb_Delete_1_UseReg.Name = "rb_Delete_1_UseReg";
            this.rb_Delete_1_UseReg.Size = new System.Drawing.Size(85, 17);
            this.rb_Delete_1_UseReg.TabIndex = 0;
            this.rb_Delete_1_UseReg.TabStop = true;
            this.rb_Delete_1_UseReg.Text = "Select BrineBex Model from recently used:";
            this.rb_Delete_1_UseReg.UseVisualStyleBackColor = true;
            this.rb_Delete_1_UseReg.CheckedChanged += new System.EventHandler(this.rb_Delete_1_UseReg_CheckedChanged);

            this.p_Delete_1.ResumeLayout(false);
            this.p_Delete_1.PerformLayout();

            // 
            // p_Delete_2
            // 
            this.p_Delete_2.Controls.Add(this.cb_Delete_2_Model);
            this.p_Delete_2.Controls.Add(this.cb_Delete_2_Files);
            this.p_Delete_2.Controls.Add(this.cb_Delete_2_Reg);
            this.p_Delete_2.Controls.Add(this.cb_Delete_2_Logs);
            this.p_Delete_2.Controls.Add(this.cb_Delete_2_Db);
            this.p_Delete_2.Controls.Add(this.cb_Delete_2_All);
            this.p_Delete_2.Controls.Add(this.lbl_D2_1);
            this.p_Delete_2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.p_Delete_2.Location = new System.Drawing.Point(0, 0);
            this.p_Delete_2.Name = "p_Delete_2";
            this.p_Delete_2.Size = new System.Drawing.Size(494, 344);
            this.p_Delete_2.TabIndex = 0;
            // 
            // lbl_D2_1
            // 
            this.lbl_D2_1.AutoSize = true;
            this.lbl_D2_1.Location = new System.Drawing.Point(12, 4);
            this.lbl_D2_1.Name = "lbl_D2_1";
            this.lbl_D2_1.Size = new System.Drawing.Size(35, 13);
            this.lbl_D2_1.TabIndex = 0;
            this.lbl_D2_1.Text = "Select the components you would like to remove:";
            // 
            // cb_Delete_2_All
            // 
            this.cb_Delete_2_All.AutoSize = true;
            this.cb_Delete_2_All.Location = new System.Drawing.Point(12, 45);
            this.cb_Delete_2_All.Name = "cb_Delete_2_All";
            this.cb_Delete_2_All.Size = new System.Drawing.Size(80, 17);
            this.cb_Delete_2_All.TabIndex = 1;
            this.cb_Delete_2_All.Text = "Select All";
            this.cb_Delete_2_All.UseVisualStyleBackColor = true;
            // Only Select All and Files have CheckedChanged handlers; the Database, Registry Keys,
            // Log Files and Model File boxes are read only when Delete_Complete_Stage_2 takes its
            // snapshot.
            this.cb_Delete_2_All.CheckedChanged += new System.EventHandler(this.cb_Delete_2_All_CheckedChanged);
            // 
            // cb_Delete_2_Db
            // 
            this.cb_Delete_2_Db.AutoSize = true;
            this.cb_Delete_2_Db.Location = new System.Drawing.Point(41, 68);
            this.cb_Delete_2_Db.Name = "cb_Delete_2_Db";
            this.cb_Delete_2_Db.Size = new System.Drawing.Size(80, 17);
            this.cb_Delete_2_Db.TabIndex = 2;
            this.cb_Delete_2_Db.Text = "Database";
            this.cb_Delete_2_Db.UseVisualStyleBackColor = true;
            // 
            // cb_Delete_2_Reg
            // 
            this.cb_Delete_2_Reg.AutoSize = true;
            this.cb_Delete_2_Reg.Location = new System.Drawing.Point(41, 92);
            this.cb_Delete_2_Reg.Name = "cb_Delete_2_Reg";
            this.cb_Delete_2_Reg.Size = new System.Drawing.Size(80, 17);
            this.cb_Delete_2_Reg.TabIndex = 4;
            this.cb_Delete_2_Reg.Text = "Registry Keys";
            this.cb_Delete_2_Reg.UseVisualStyleBackColor = true;
            // 
            // cb_Delete_2_Files
            // 
            this.cb_Delete_2_Files.AutoSize = true;
            this.cb_Delete_2_Files.Location = new System.Drawing.Point(41, 116);
            this.cb_Delete_2_Files.Name = "cb_Delete_2_Files";
            this.cb_Delete_2_Files.Size = new System.Drawing.Size(80, 17);
            this.cb_Delete_2_Files.TabIndex = 5;
            this.cb_Delete_2_Files.Text = "Files";
            this.cb_Delete_2_Files.UseVisualStyleBackColor = true;
            this.cb_Delete_2_Files.CheckedChanged += new System.EventHandler(this.cb_Delete_2_Files_CheckedChanged);
            // 
            // cb_Delete_2_Logs
            // 
            this.cb_Delete_2_Logs.AutoSize = true;
            this.cb_Delete_2_Logs.Location = new System.Drawing.Point(70, 140);
            this.cb_Delete_2_Logs.Name = "cb_Delete_2_Logs";
            this.cb_Delete_2_Logs.Size = new System.Drawing.Size(80, 17);
            this.cb_Delete_2_Logs.TabIndex = 3;
            this.cb_Delete_2_Logs.Text = "Log Files";
            this.cb_Delete_2_Logs.UseVisualStyleBackColor = true;
            // 
            // cb_Delete_2_Model
            // 
            this.cb_Delete_2_Model.AutoSize = true;
            this.cb_Delete_2_Model.Location = new System.Drawing.Point(70, 163);
            this.cb_Delete_2_Model.Name = "cb_Delete_2_Model";
            this.cb_Delete_2_Model.Size = new System.Drawing.Size(80, 17);
            this.cb_Delete_2_Model.TabIndex = 6;
            this.cb_Delete_2_Model.Text = "Model File";
            this.cb_Delete_2_Model.UseVisualStyleBackColor = true;

            this.p_Delete_2.ResumeLayout(false);
            this.p_Delete_2.PerformLayout();

            // 
            // p_Delete_3
            // 
            this.p_Delete_3.Controls.Add(this.prog_Delete_3);
            this.p_Delete_3.Controls.Add(this.b_Delete_3_Save);
            this.p_Delete_3.Controls.Add(this.tb_Delete_3_File);
            this.p_Delete_3.Controls.Add(this.cb_Delete_3_Export);
            this.p_Delete_3.Controls.Add(this.lbl_D3_1);
            this.p_Delete_3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.p_Delete_3.Location = new System.Drawing.Point(0, 0);
            this.p_Delete_3.Name = "p_Delete_3";
            this.p_Delete_3.Size = new System.Drawing.Size(494, 344);
            this.p_Delete_3.TabIndex = 0;
            // 
            // prog_Delete_3
            // 
            this.prog_Delete_3.Location = new System.Drawing.Point(12, 308);
            this.prog_Delete_3.Name = "prog_Delete_3";
            this.prog_Delete_3.Size = new System.Drawing.Size(470, 23);
            this.prog_Delete_3.TabIndex = 4;
            // 
            // b_Delete_3_Save
            // 
            this.b_Delete_3_Save.Location = new System.Drawing.Point(457, 71);
            this.b_Delete_3_Save.Name = "b_Delete_3_Save";
            this.b_Delete_3_Save.Size = new System.Drawing.Size(25, 23);
            this.b_Delete_3_Save.TabIndex = 3;
            this.b_Delete_3_Save.Text = "...";
            this.b_Delete_3_Save.UseVisualStyleBackColor = true;
            // The export path box and its button start disabled to match the unchecked export box.
            // cb_Delete_3_Export_CheckedChanged enables and disables them together.
            this.b_Delete_3_Save.Enabled = false;
            this.b_Delete_3_Save.Click += new System.EventHandler(this.b_Delete_3_Save_Click);
            // 
            // tb_Delete_3_File
            // 
            this.tb_Delete_3_File.Location = new System.Drawing.Point(46, 73);
            this.tb_Delete_3_File.Name = "tb_Delete_3_File";
            this.tb_Delete_3_File.Size = new System.Drawing.Size(405, 20);
            this.tb_Delete_3_File.TabIndex = 2;
            this.tb_Delete_3_File.Enabled = false;
            // 
            // cb_Delete_3_Export
            // 
            this.cb_Delete_3_Export.AutoSize = true;
            this.cb_Delete_3_Export.Checked = false;
            this.cb_Delete_3_Export.Location = new System.Drawing.Point(12, 50);
            this.cb_Delete_3_Export.Name = "cb_Delete_3_Export";
            this.cb_Delete_3_Export.Size = new System.Drawing.Size(153, 17);
            this.cb_Delete_3_Export.TabIndex = 1;
            this.cb_Delete_3_Export.Text = "Export Data Before Delete.";
            this.cb_Delete_3_Export.UseVisualStyleBackColor = true;
            this.cb_Delete_3_Export.CheckedChanged += new System.EventHandler(this.cb_Delete_3_Export_CheckedChanged);
            // 
            // lbl_D3_1
            // 
            this.lbl_D3_1.AutoSize = true;
            this.lbl_D3_1.Location = new System.Drawing.Point(9, 9);
            this.lbl_D3_1.Name = "lbl_D3_1";
            this.lbl_D3_1.Size = new System.Drawing.Size(422, 26);
            this.lbl_D3_1.TabIndex = 0;
            this.lbl_D3_1.Text = "This section will allow you to export a copy of the database before performing the delete.\nThis export file can be later imported to another system.";

            this.p_Delete_3.ResumeLayout(false);
            this.p_Delete_3.PerformLayout();
        }

        /// <summary>
        /// Standard form disposal: the component container is disposed only when managed disposal
        /// is requested and the container exists, and then the base Form releases its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the frame both modes share: a one-column TableLayoutPanel whose three rows are 70
        /// pixels, the remaining space, and 50 pixels. They hold the banner image from the form's
        /// resources, p_body and the button bar. Finish starts disabled, and b_Next_Click enables
        /// it only on panels where finishing is allowed. The form has no control box, and Esc is
        /// routed to the Cancel button.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ModelInstaller));
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.pb_banner = new System.Windows.Forms.PictureBox();
            this.p_body = new System.Windows.Forms.Panel();
            this.p_bottom = new System.Windows.Forms.Panel();
            this.b_Finish = new System.Windows.Forms.Button();
            this.b_Cancel = new System.Windows.Forms.Button();
            this.b_Next = new System.Windows.Forms.Button();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pb_banner)).BeginInit();
            this.p_body.SuspendLayout();
            this.p_bottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.pb_banner, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.p_body, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.p_bottom, 0, 2);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 70F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(494, 464);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // pb_banner
            // 
            this.pb_banner.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pb_banner.Image = ((System.Drawing.Image)(resources.GetObject("pb_banner.Image")));
            this.pb_banner.Location = new System.Drawing.Point(0, 0);
            this.pb_banner.Margin = new System.Windows.Forms.Padding(0);
            this.pb_banner.Name = "pb_banner";
            this.pb_banner.Size = new System.Drawing.Size(494, 70);
            this.pb_banner.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pb_banner.TabIndex = 0;
            this.pb_banner.TabStop = false;
            // 
            // p_body
            // 
            this.p_body.Dock = System.Windows.Forms.DockStyle.Fill;
            this.p_body.Location = new System.Drawing.Point(0, 70);
            this.p_body.Margin = new System.Windows.Forms.Padding(0);
            this.p_body.Name = "p_body";
            this.p_body.Size = new System.Drawing.Size(494, 344);
            this.p_body.TabIndex = 1;
            // 
            // p_bottom
            // 
            this.p_bottom.Controls.Add(this.b_Finish);
            this.p_bottom.Controls.Add(this.b_Cancel);
            this.p_bottom.Controls.Add(this.b_Next);
            this.p_bottom.Dock = System.Windows.Forms.DockStyle.Fill;
            this.p_bottom.Location = new System.Drawing.Point(0, 414);
            this.p_bottom.Margin = new System.Windows.Forms.Padding(0);
            this.p_bottom.Name = "p_bottom";
            this.p_bottom.Size = new System.Drawing.Size(494, 50);
            this.p_bottom.TabIndex = 2;
            // 
            // b_Finish
            // 
            this.b_Finish.Enabled = false;
            this.b_Finish.Location = new System.Drawing.Point(326, 15);
            this.b_Finish.Name = "b_Finish";
            this.b_Finish.Size = new System.Drawing.Size(75, 23);
            this.b_Finish.TabIndex = 2;
            this.b_Finish.Text = "Finish";
            this.b_Finish.UseVisualStyleBackColor = true;
            this.b_Finish.Click += new System.EventHandler(this.b_Finish_Click);
            // 
            // b_Cancel
            // 
            this.b_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.b_Cancel.Location = new System.Drawing.Point(407, 15);
            this.b_Cancel.Name = "b_Cancel";
            this.b_Cancel.Size = new System.Drawing.Size(75, 23);
            this.b_Cancel.TabIndex = 3;
            this.b_Cancel.Text = "Cancel";
            this.b_Cancel.UseVisualStyleBackColor = true;
            this.b_Cancel.Click += new System.EventHandler(this.b_Cancel_Click);
            // 
            // b_Next
            // 
            this.b_Next.Location = new System.Drawing.Point(245, 15);
            this.b_Next.Name = "b_Next";
            this.b_Next.Size = new System.Drawing.Size(75, 23);
            this.b_Next.TabIndex = 1;
            this.b_Next.Text = "Next >";
            this.b_Next.UseVisualStyleBackColor = true;
            this.b_Next.Click += new System.EventHandler(this.b_Next_Click);
            // 
            // ModelInstaller
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.b_Cancel;
            this.ClientSize = new System.Drawing.Size(494, 464);
            this.ControlBox = false;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "ModelInstaller";
            this.Text = "Model Installer";
            this.tableLayoutPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pb_banner)).EndInit();
            this.p_body.ResumeLayout(false);
            this.p_bottom.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #region INSTALL
        /// <summary>
        /// Fills the zip path box from a file dialog; cancelling leaves the box unchanged. The path
        /// is checked only for existence, and only later, in Install_Complete_Stage_1.
        /// </summary>
        private void b_Install_1_Browse_Click(object sender, EventArgs e)
        {
            OpenFileDialog ofd = new OpenFileDialog(); 
            ofd.Title = "Open Zip File";
            ofd.Filter = "Zip|*.zip|All files|*.*";
            ofd.Multiselect = false;
            if (ofd.ShowDialog() == DialogResult.OK)
            {
                tb_Install_1_ZipFile.Text = ofd.FileName;
            }
        }

        /// <summary>
        /// Opens the folder dialog at the current box text, so the default Documents path is
        /// preselected. Cancelling keeps the box as it is.
        /// </summary>
        private void b_Install_1_Folder_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog fbd = new FolderBrowserDialog();
            fbd.Description = "Save Model Data";
            fbd.ShowNewFolderButton = true;
            fbd.SelectedPath = tb_Install_1_SaveFolder.Text;
            if (fbd.ShowDialog() == DialogResult.OK)
            {
                tb_Install_1_SaveFolder.Text = fbd.SelectedPath;
            }
        }

        /// <summary>
        /// Validates step 1 and extracts the archive, and returns true only after a full
        /// extraction. The checks run in order: the zip file must exist, then the trimmed folder
        /// text must be non-empty. Every failure is reported in a message box and returns false,
        /// which keeps the wizard on step 1.
        /// </summary>
        private bool Install_Complete_Stage_1()
        {
            // Reset first so that a retry starts the bar at zero and not at the 100 left by the
            // previous attempt's finally block.
            prog_Install_Zip.Value = 0; 

            if (!File.Exists(tb_Install_1_ZipFile.Text))
            {
                MessageBox.Show("The zip file selected could not be found.");
                return false;
            }
            else if (tb_Install_1_SaveFolder.Text.Trim().Equals(""))
            {
                MessageBox.Show("The save folder cannot be empty.");
                return false;
            }
            else
            {
                prog_Install_Zip.Value = 10;

                ZipFile zip = null;
                try
                {
                    zip = ZipFile.Read(tb_Install_1_ZipFile.Text);
                    FileInfo zipFile = new FileInfo(zip.Name);
                    // The target is the save folder plus the archive's file name without its
                    // extension. For example, C:\In\Survey.zip with the folder D:\Models gives
                    // D:\Models\Survey.
                    savePath = tb_Install_1_SaveFolder.Text + "\\" + zipFile.Name.Substring(0, zipFile.Name.Length - zipFile.Extension.Length);
                    // Collision counter: if D:\Models\Survey already exists the next candidate is
                    // D:\Models\Survey (1), then Survey (2), and so on until a name is free. An
                    // earlier install in a sibling folder is therefore not extracted over.
                    int a = 1;
                    while (Directory.Exists(savePath))
                    {
                        savePath = tb_Install_1_SaveFolder.Text + "\\" + zipFile.Name.Substring(0, zipFile.Name.Length - zipFile.Extension.Length) + " (" + a + ")";
                        a++;
                    }
                    // CreateDirectory also creates missing parents. The default
                    // "<Documents>\BrineBex\Models" does not have to exist beforehand.
                    Directory.CreateDirectory(savePath);

                    prog_Install_Zip.Value = 20;

                    // Exact comparison with the empty string, so a password made only of spaces is
                    // still applied to the archive.
                    if (!tb_Install_1_ZipPass.Text.Equals(""))
                        zip.Password = tb_Install_1_ZipPass.Text;

                    try
                    {
                        // The base path ends in a separator so the prefix test matches whole
                        // folders. With the base D:\Models\Survey\, an entry that resolves to
                        // D:\Models\Survey2\x fails the test; without the trailing separator it
                        // would pass.
                        string baseDir = Path.GetFullPath(savePath).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
                        // Every entry is checked before ExtractAll runs. An entry that resolves
                        // outside the folder, such as ..\x.txt, therefore throws before any file
                        // is written, and the inner catch reports it.
                        foreach (ZipEntry entry in zip)
                        {
                            string target = Path.GetFullPath(Path.Combine(savePath, entry.FileName));
                            // Compared ignoring case, which matches Windows path rules. Both sides
                            // come from GetFullPath, so any .. segments are already resolved.
                            if (!target.StartsWith(baseDir, StringComparison.OrdinalIgnoreCase))
                                throw new IOException("The archive entry \"" + entry.FileName + "\" lies outside the extraction folder.");
                        }
                        // Overwriting can be silent because the target folder was created fresh
                        // above. Any collision can only come from within the archive itself, for
                        // example the same name listed twice.
                        zip.ExtractAll(savePath, ExtractExistingFileAction.OverwriteSilently);
                    }
                    catch (Exception e)
                    {
                        // Handles path-check and extraction errors. The folder created above stays
                        // on disk, and the wizard remains on step 1.
                        MessageBox.Show("Extraction has failed:\n" + e.GetType().Name + ":\n" + e.Message, "Extraction Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }
                    finally
                    {
                        // Runs on success and on failure, so a failed attempt also leaves a full
                        // bar until the next attempt resets it.
                        prog_Install_Zip.Value = 100;
                    }
                }
                catch (Exception e)
                {
                    // The outer handler covers ZipFile.Read on a file that cannot be read as an
                    // archive, the folder creation, and the password assignment.
                    MessageBox.Show("Extraction has failed:\n" + e.GetType().Name + ":\n" + e.Message, "Extraction Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
                finally
                {
                    // The archive handle is released on every path, including the return from the
                    // inner catch, because the finally block runs before the return completes.
                    if (zip != null)
                        zip.Dispose();
                    
                }
                // Reached only when neither the inner nor the outer try ended in an exception.
                return true;
            }
        }

        /// <summary>
        /// Model file path chosen by the wizard, which the caller reads after the dialog closes. It
        /// is null if the wizard never reached the step that sets it.
        /// </summary>
        public string ModelPath
        {
            get { return modelPath; }
        }

        /// <summary>
        /// Prepares step 2: finds the model file under the extraction folder, builds the engine
        /// from it and prefills the step-2 fields. It returns false, keeping step 1 on screen, when
        /// savePath is unset or the user cancels the fallback file dialog.
        /// </summary>
        private bool Install_Load_Stage_2()
        {
            if (savePath == null)
            {
                MessageBox.Show("An Error has occured: The path the zip file was extracted to cannot be found.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            else
            {
                // The search is depth-first. If no .esm file is found, the user may pick any file,
                // including one outside the extracted folder, and that file's folder then becomes
                // the engine's ModelPath.
                modelPath = Find_Model_File(savePath); 
                if (modelPath == null)
                {
                    MessageBox.Show("An BrineBex Model file (.esm) could not be found within the  extracted files.\nPlease select the model file.", "File Not Found", MessageBoxButtons.OK, MessageBoxIcon.Warning);

                    OpenFileDialog ofd = new OpenFileDialog();
                    ofd.Title = "Open Model File";
                    ofd.Filter = "BrineBex Model|*.esm|XML|*.xml|All files|*.*";
                    ofd.Multiselect = false;
                    if (ofd.ShowDialog() == DialogResult.OK)
                    {
                        modelPath = ofd.FileName;
                    }
                    else
                    {
                        return false;   
                    }
                }

                databaseEngine = new DBStructureEngine(modelPath);
                // The engine's ModelPath is the folder that holds the model file. For example,
                // D:\Models\Survey\model\x.esm gives D:\Models\Survey\model, which is not
                // necessarily savePath.
                databaseEngine.ModelPath = new FileInfo(modelPath).Directory.FullName; 

                tb_Install_2_ModelName.Text = databaseEngine.ModelName; 
                tb_Install_2_DbName.Text = databaseEngine.DatabaseName;
                tb_Install_2_DbPath.Text = databaseEngine.DatabasePath;
                
                // The connection fields are prefilled only when the model has a default provider;
                // otherwise they stay empty for the user to type.
                Provider defaultProv = databaseEngine.GetDefaultProvider();
                if (defaultProv != null)
                {
                    tb_Install_2_Server.Text = defaultProv.Server;
                    tb_Install_2_Uid.Text = defaultProv.UserId;
                    tb_Install_2_Pwd.Text = defaultProv.Password; 
                }
                return true;
            }
        }

        /// <summary>
        /// Depth-first search for the first file whose extension is .esm in any letter case, so
        /// x.ESM also matches. A folder's own files are checked before its subfolders, so a
        /// top-level model wins over a nested one; among siblings the order is whatever GetFiles
        /// and GetDirectories return. It returns null when no folder in the tree holds one.
        /// </summary>
        private string Find_Model_File(string path)
        {
            DirectoryInfo di = new DirectoryInfo(path);
            FileInfo[] fis = di.GetFiles();
            DirectoryInfo[] dis = di.GetDirectories();
            foreach(FileInfo fi in fis)
            {
                if (fi.Extension.ToLower().Equals(".esm"))
                {
                    return fi.FullName;
                }
            }
            for (int a = 0; a < dis.Length; a++)
            {
                string res = Find_Model_File(dis[a].FullName);
                if (res != null)
                    return res;
            }
            return null;
        }

        /// <summary>
        /// Same pattern as the step-1 folder button: the dialog starts at the current text, and the
        /// text is kept if the user cancels.
        /// </summary>
        private void b_Install_2_Folder_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog fbd = new FolderBrowserDialog();
            fbd.Description = "Save Db Data";
            fbd.ShowNewFolderButton = true;
            fbd.SelectedPath = tb_Install_2_DbPath.Text;
            if (fbd.ShowDialog() == DialogResult.OK)
                tb_Install_2_DbPath.Text = fbd.SelectedPath;
        }

        /// <summary>
        /// Completes step 2 by validating the fields, testing the connection, saving the model and
        /// updating the database. The model name, database name, database path and server must be
        /// non-empty after trimming; the user and password may be empty. Any false return keeps the
        /// wizard on step 2.
        /// </summary>
        private bool Install_Complete_Stage_2()
        {
            if (tb_Install_2_ModelName.Text.Trim().Equals(""))
            {
                MessageBox.Show("Model Name cannot be empty.");
                return false;
            }
            else if (tb_Install_2_DbName.Text.Trim().Equals(""))
            {
                MessageBox.Show("Database Name cannot be empty.");
                return false;
            }
            else if (tb_Install_2_DbPath.Text.Trim().Equals(""))
            {
                MessageBox.Show("Database save path cannot be empty.");
                return false;
            }
            else if (tb_Install_2_Server.Text.Trim().Equals(""))
            {
                MessageBox.Show("Server Name cannot be empty.");
                return false;
            }

            // The typed values are put on the engine first so that the provider built below uses
            // the edited database name and not the one read from the model.
            databaseEngine.ModelName = tb_Install_2_ModelName.Text;
            databaseEngine.DatabaseName = tb_Install_2_DbName.Text;
            databaseEngine.DatabasePath = tb_Install_2_DbPath.Text;
            Provider defaultProv = new Provider("Default", tb_Install_2_Server.Text, databaseEngine.DatabaseName, tb_Install_2_Uid.Text, tb_Install_2_Pwd.Text, true);

            if (!GlobalObjectsSQL.TestConnection(defaultProv))
            {
                MessageBox.Show("Connection to database server {" + defaultProv.Server + "} has failed.", "Connection Failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            // When this box is cleared, the model keeps its existing providers, but this run still
            // connects through the provider typed on the form.
            if (cb_Install_2_Default.Checked)
                databaseEngine.SetProviders(new Provider[] { defaultProv });

            // Order matters here: the model is saved and the global connection string is set
            // before UpdateDatabaseAgainstModel runs. If the update throws, the saved changes
            // remain and the wizard stays on step 2, and pressing Next or Finish again repeats the
            // whole sequence, connection test included.
            databaseEngine.SaveChanges();
            GlobalObjectsSQL.SetConnectionString(defaultProv);
            try
            {
                databaseEngine.UpdateDatabaseAgainstModel();
            }
            catch (Exception e)
            {
                MessageBox.Show("An " + e.GetType().Name + " occured while updating database.\n\n" + e.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Tables to import after installation, or null. Only Install_Complete_Stage_3 fills it.
        /// </summary>
        public TableData[] ImportTables
        {
            get { return importTables; }
        }

        /// <summary>
        /// Only sets the box. The file is read when Finish is pressed on step 3.
        /// </summary>
        private void b_Install_3_DataFile_Click(object sender, EventArgs e)
        {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Title = "Import Data";
            ofd.Filter = "BrineBex Data|*.esd|XML|*.xml|All files|*.*";
            ofd.Multiselect = false; 
            if (ofd.ShowDialog() == DialogResult.OK)
                tb_Install_3_DataFile.Text = ofd.FileName; 
        }

        /// <summary>
        /// An empty box means no import, and ImportTables is null. A file DataEngine.Import cannot
        /// read is reported and keeps the wizard on this panel.
        /// </summary>
        private bool Install_Complete_Stage_3()
        {
            // Because of Trim, a box holding only spaces counts as empty, while a non-empty path
            // is passed on untrimmed.
            if (!tb_Install_3_DataFile.Text.Trim().Equals(""))
            {
                try
                {
                    importTables = DataEngine.Import(tb_Install_3_DataFile.Text);
                }
                catch (Exception e)
                {
                    MessageBox.Show("An " + e.GetType().Name + " occured while reading the data file.\n\n" + e.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
            }
            else
            {
                // Keeps the property null whenever the box is empty, so the caller can tell that
                // no import was requested.
                importTables = null;
            }
            return true;
        }
        #endregion

        #region DELETE
        /// <summary>
        /// Keeps the two radio choices exclusive and enables only the inputs of the checked one.
        /// Each handler acts only when its own button becomes checked, so the handler of the button
        /// being unchecked does nothing and the pair does not undo each other.
        /// </summary>
        private void rb_Delete_1_UseReg_CheckedChanged(object sender, EventArgs e)
        {
            if (rb_Delete_1_UseReg.Checked)
            {
                cb_Delete_1_RegModels.Enabled = true;
                tb_Delete_1_File.Enabled = false;
                rb_Delete_1_UseFile.Checked = false;
                b_Delete_1_Browse.Enabled = false;
            }
        }

        private void rb_Delete_1_UseFile_CheckedChanged(object sender, EventArgs e)
        {
            if (rb_Delete_1_UseFile.Checked)
            {
                tb_Delete_1_File.Enabled = true;
                b_Delete_1_Browse.Enabled = true;
                cb_Delete_1_RegModels.Enabled = false;
                rb_Delete_1_UseReg.Checked = false;
            }
        }

        /// <summary>
        /// Fills the model path box. Delete_Complete_Stage_1 uses the text as typed and checks only
        /// that it is not blank.
        /// </summary>
        private void b_Delete_1_Browse_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFileDialog1 = new OpenFileDialog(); 
            openFileDialog1.Title = "Open Model File";
            openFileDialog1.Filter = "BrineBex Model|*.esm|XML|*.xml|All files|*.*";
            openFileDialog1.Multiselect = false;
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
                tb_Delete_1_File.Text = openFileDialog1.FileName;
                
        }

        /// <summary>
        /// Runs in the opening step, before the first deletion panel is shown. When models are
        /// registered, it selects the registry option and fills the combo box; otherwise it selects
        /// the file option, whose handler enables the path box. It returns true on every path.
        /// </summary>
        private bool Delete_Load_Stage_1()
        {
            if (GlobalRegistrySettings.ModelCount > 0)
            {
                rb_Delete_1_UseReg.Checked = true;
                // Names and paths are paired by index: entry a shows ModelNames[a] and carries
                // ModelPaths[a] as its value, for a from 0 to ModelCount - 1. For example, with
                // two models, entries 0 and 1 are built.
                DisplayValueObject[] combData = new DisplayValueObject[GlobalRegistrySettings.ModelCount];
                
                String[] names = GlobalRegistrySettings.ModelNames;
                String[] paths = GlobalRegistrySettings.ModelPaths;  
                for (int a = 0; a < GlobalRegistrySettings.ModelCount; a++)
                    combData[a] = new DisplayValueObject(names[a], paths[a]);
              
                // Display and Value name the DisplayValueObject properties that the combo box
                // shows and returns. Delete_Complete_Stage_1 gets the path by casting SelectedItem
                // and reading Value.
                cb_Delete_1_RegModels.DataSource = combData;
                cb_Delete_1_RegModels.DisplayMember = "Display";
                cb_Delete_1_RegModels.ValueMember = "Value";
            }
            else
            {
                rb_Delete_1_UseFile.Checked = true;
            }
            return true;
        }

        /// <summary>
        /// Requires a selection for whichever option is checked: a combo item for the registry
        /// option, or non-blank text for the file option. The chosen path goes into modelPath. With
        /// neither radio button checked, the method returns false without showing a message.
        /// </summary>
        private bool Delete_Complete_Stage_1()
        {
            if ((rb_Delete_1_UseReg.Checked && cb_Delete_1_RegModels.SelectedItem == null) || (rb_Delete_1_UseFile.Checked && (tb_Delete_1_File.Text.Trim().Equals(""))))
            {
                MessageBox.Show("A Model must be selected from the before continuing.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            else
            {
                if (rb_Delete_1_UseReg.Checked)
                {
                    modelPath = ((DisplayValueObject)cb_Delete_1_RegModels.SelectedItem).Value;
                }
                else if (rb_Delete_1_UseFile.Checked)
                {
                    modelPath = tb_Delete_1_File.Text;
                }
                else
                return false;
            }
            return true;
            
        }

        /// <summary>
        /// Only turns the five boxes on; clearing Select All leaves them as they are. Checking
        /// Files from here also fires that box's handler, which locks Logs and Model.
        /// </summary>
        private void cb_Delete_2_All_CheckedChanged(object sender, EventArgs e)
        {
            if (cb_Delete_2_All.Checked)
            {
                cb_Delete_2_Db.Checked = true;
                cb_Delete_2_Logs.Checked = true;
                cb_Delete_2_Reg.Checked = true;
                cb_Delete_2_Files.Checked = true;
                cb_Delete_2_Model.Checked = true;
            }
        }

        /// <summary>
        /// Files removes the engine's whole ModelPath folder in Delete_Complete_Stage_3, so Logs
        /// and Model are forced on and locked while it is checked. Clearing it unlocks them but
        /// leaves them checked.
        /// </summary>
        private void cb_Delete_2_Files_CheckedChanged(object sender, EventArgs e)
        {
            if (cb_Delete_2_Files.Checked)
            {
                cb_Delete_2_Logs.Checked = true;
                cb_Delete_2_Logs.Enabled = false;

                cb_Delete_2_Model.Checked = true;
                cb_Delete_2_Model.Enabled = false; 
            }
            else
            {
                cb_Delete_2_Logs.Enabled = true;
                cb_Delete_2_Model.Enabled = true;
            }
        }

        /// <summary>
        /// Entry check for step 2: it only confirms that step 1 produced a model path.
        /// </summary>
        private bool Delete_Load_Stage_2()
        {
            if (modelPath != null)
                return true; 
            else
                return false;
        }

        /// <summary>
        /// Rejects an empty selection and then snapshots the boxes into toDel. A second call, such
        /// as the one Finish makes on step 2, rebuilds the array from the current boxes.
        /// </summary>
        private bool Delete_Complete_Stage_2()
        {
            if (!cb_Delete_2_Db.Checked && !cb_Delete_2_Logs.Checked && !cb_Delete_2_Reg.Checked && !cb_Delete_2_Files.Checked && !cb_Delete_2_Model.Checked)
            {
                MessageBox.Show("At least one of the components must be selected.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            toDel = new Boolean[] {cb_Delete_2_Db.Checked, cb_Delete_2_Reg.Checked, cb_Delete_2_Files.Checked, cb_Delete_2_Logs.Checked, cb_Delete_2_Model.Checked};
            return true;
        }

        /// <summary>
        /// The export file box and its button are usable only while export is checked.
        /// </summary>
        private void cb_Delete_3_Export_CheckedChanged(object sender, EventArgs e)
        {
            if (cb_Delete_3_Export.Checked)
            {
                tb_Delete_3_File.Enabled = true;
                b_Delete_3_Save.Enabled = true;
            }
            else
            {
                tb_Delete_3_File.Enabled = false;
                b_Delete_3_Save.Enabled = false;
            }
        }

        /// <summary>
        /// Only picks the export file name; nothing is written until Delete_Complete_Stage_3 runs.
        /// </summary>
        private void b_Delete_3_Save_Click(object sender, EventArgs e)
        {
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.Title = "Save Data Dialog";
            sfd.Filter = "BrineBex Data|*.esd|XML|*.xml|All files|*.*";
            sfd.DefaultExt = "xml";
            if (sfd.ShowDialog() == DialogResult.OK)
                tb_Delete_3_File.Text = sfd.FileName;
        }

        /// <summary>
        /// Entry check for step 3: true once Delete_Complete_Stage_2 has recorded the choices.
        /// </summary>
        bool Delete_Load_Stage_3()
        {
            if (toDel != null)
                return true;
            else return false;
        }

        /// <summary>
        /// Carries out the deletion in a fixed order: optional export, database, registry key, then
        /// files, with the progress bar moving through 0, 20, 40, 60 and 100. Only a missing export
        /// path or a failed export returns false. Registry and file errors are shown, but the
        /// method still returns true, so the wizard closes with OK.
        /// </summary>
        private bool Delete_Complete_Stage_3()
        {
            // When Finish calls this from step 2, the step-3 panel was never shown. The export box
            // then keeps its unchecked default, so both this check and the export are skipped.
            if (cb_Delete_3_Export.Checked && tb_Delete_3_File.Text.Trim().Equals(""))
            {
                MessageBox.Show("Please select a file location for the export data", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            prog_Delete_3.Value = 0;  
            // A fresh engine is built from modelPath on every call, whether step 1 took the path
            // from the registry or from a file.
            databaseEngine = new DBStructureEngine(modelPath);

            // The program may not have opened this model in this run, so the wizard connects
            // with the model's own default provider and database, as LoadModelFile does.
            GlobalObjectsSQL.SetConnectionString(databaseEngine.GetDefaultProvider());
            GlobalObjectsSQL.DatabaseName = databaseEngine.DatabaseName;

            // The export runs before anything is removed: every table of the model, in the
            // model's order, so parents come before children when the file is imported again.
            // If it fails, nothing is deleted and the wizard stays on this panel.
            if (cb_Delete_3_Export.Checked)
            {
                try
                {
                    // Only tables with at least one row are collected. A model whose tables are
                    // all empty therefore passes an empty array to DataEngine.Export.
                    List<TableData> data = new List<TableData>();
                    foreach (TableDefinition tableDefinition in databaseEngine.GetTableDefinitions())
                    {
                        TableData tableData = new TableData(tableDefinition.Name, tableDefinition.GetColumnNames(), tableDefinition.GetColumnTypes());
                        // Each item returned for the table is cast to object[] and added as one
                        // row of tableData, whose columns come from the same table definition.
                        foreach (object o in GlobalObjectsSQL.ExecuteSingleTableRead(tableDefinition.GetColumnNames(), tableDefinition.Name, ""))
                            tableData.AddRow((object[])o);
                        if (tableData.Rows.Length > 0)
                            data.Add(tableData);
                    }
                    DataEngine.Export(data.ToArray(), tb_Delete_3_File.Text);
                }
                catch (Exception e)
                {
                    MessageBox.Show("An " + e.GetType().Name + " occured while exporting the data.\n\n" + e.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
            }

            // Index 0 is the Database box. This step runs after any export has succeeded.
            if(toDel[0])
                databaseEngine.DeleteDatabase();
            prog_Delete_3.Value = 20;

            if (toDel[1])
            {
                try
                {
                    // The key is identified by the model name stored in the model file, not by the
                    // name shown in the combo box on step 1.
                    GlobalRegistrySettings.DeleteModelKey(databaseEngine.ModelName);
                }
                catch (Exception e)
                {
                    MessageBox.Show("Registry key delete failed.\n" + e.GetType().Name + "\n" + e.Message);

                }
            }
            prog_Delete_3.Value = 40;
            // Indexes 2 to 4 are Files, Logs and Model. Files takes precedence: it deletes the
            // ModelPath folder recursively, and the separate log and model deletions run only when
            // Files is off. An exception from any deletion in this block is reported and skips the
            // deletions after it.
            if (toDel[2] || toDel[3] || toDel[4])
            {
                try
                {
                    if (toDel[2])
                        new DirectoryInfo(databaseEngine.ModelPath).Delete(true);   
                    else
                    {
                        // The log is BrineBex.log in the ModelPath folder, which also holds the
                        // model and its other files, so only that file goes.
                        if(toDel[3])
                            File.Delete(Path.Combine(databaseEngine.ModelPath, LogWriter.FileName));
                        if(toDel[4])
                        {
                            // Deletes the exact file chosen in step 1, wherever it lies.
                            File.Delete(modelPath);
                        }
                    }
                }
                catch (Exception e)
                {
                    MessageBox.Show("An Error has occured while deleting the files:\n" + e.GetType().Name + "\n" + e.Message, "Error deleting files", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                // The bar is set to 60 only when a file option was chosen; otherwise it jumps from
                // 40 to 100.
                prog_Delete_3.Value = 60;
            }
            prog_Delete_3.Value = 100;
            return true;
        }
        #endregion

        /// <summary>
        /// Advances the wizard one step in the current mode. Each case validates the current panel
        /// with its Complete method and then prepares the next panel with its Load method. Only
        /// when both succeed does it move stage forward and swap the panel. A false result leaves
        /// stage and panel unchanged, so the user can correct the input and press Next again.
        /// </summary>
        private void b_Next_Click(object sender, EventArgs e)
        {
            if (function.Equals(ModelInstaller.FUNCTION_INSTALL_NEW))
            {
                switch (stage)
                {
                    // Stage 0 is reached only from the constructor, because stage only ever grows.
                    // It shows the first panel with nothing to validate.
                    case 0:
                        stage++;
                        p_body.Controls.Clear();
                        p_body.Controls.Add(p_Install_1);
                        b_Next.Enabled = true;
                        b_Finish.Enabled = false;
                        break;
                    case 1:
                        // The && short-circuits, so step 2 is loaded only after a successful
                        // extraction. If extraction succeeds but loading fails, stage stays at 1,
                        // and the next Next extracts the archive again into a new numbered folder.
                        if(Install_Complete_Stage_1() && Install_Load_Stage_2())
                        {
                            stage++;
                            p_body.Controls.Clear();
                            p_body.Controls.Add(p_Install_2);
                            b_Next.Enabled = true;
                            // Finish is allowed from step 2, which skips the optional data import
                            // and leaves ImportTables null.
                            b_Finish.Enabled = true;

                        }
                        break;
                    case 2:
                        if(Install_Complete_Stage_2())
                        {
                            stage++;
                            p_body.Controls.Clear();
                            p_body.Controls.Add(p_Install_3);
                            // Step 3 is the last installation panel, so Next is turned off and
                            // only Finish remains.
                            b_Next.Enabled = false;
                            b_Finish.Enabled = true;  
                        }
                        break;
                }
            }
            else if (function.Equals(ModelInstaller.FUNCTION_DELETE_EXISTING))
            {
                switch (stage)
                {
                    case 0:
                        
                        // Delete_Load_Stage_1 sets the radio buttons and fills the combo box
                        // before the panel is shown.
                        if (Delete_Load_Stage_1())
                        {
                            stage++;
                            p_body.Controls.Clear();
                            p_body.Controls.Add(p_Delete_1);
                            b_Next.Enabled = true;
                            b_Finish.Enabled = false;
                        }
                        break;
                    case 1:
                        // Delete_Load_Stage_2 only checks that Delete_Complete_Stage_1 set
                        // modelPath, which it does whenever it returns true.
                        if (Delete_Complete_Stage_1() && Delete_Load_Stage_2())
                        {
                            stage++;
                            p_body.Controls.Clear();
                            p_body.Controls.Add(p_Delete_2);
                            b_Next.Enabled = true;
                            b_Finish.Enabled = true;
                        }
                        break;
                    case 2:
                        if (Delete_Complete_Stage_2() && Delete_Load_Stage_3())
                        {
                            stage++;
                            p_body.Controls.Clear();
                            p_body.Controls.Add(p_Delete_3);
                            b_Next.Enabled = false;
                            b_Finish.Enabled = true;  
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Finishes from the current stage by running every Complete step not yet run, then closes
        /// with OK. On the installation's step 2 that means Install_Complete_Stage_2 with no
        /// import. On the deletion's step 2 it means Delete_Complete_Stage_2 followed by
        /// Delete_Complete_Stage_3. Stages where Finish is disabled have no case.
        /// </summary>
        private void b_Finish_Click(object sender, EventArgs e)
        {
            if (function.Equals(ModelInstaller.FUNCTION_INSTALL_NEW))
            {
                switch (stage)
                 {
                     case 2:
                         if(Install_Complete_Stage_2())
                         {
                             DialogResult = DialogResult.OK;
                             Close();
                         }
                         break;
                     case 3:
                         if(Install_Complete_Stage_3())
                         {
                             DialogResult = DialogResult.OK;
                             Close();

                         }
                         break;
                 }
            }
            else if (function.Equals(ModelInstaller.FUNCTION_DELETE_EXISTING))
            {
                switch (stage)
                {
                    case 2:
                        // The && makes the deletion run only after the choices have been validated
                        // and recorded in toDel, with the step-3 controls at their defaults.
                        if (Delete_Complete_Stage_2() && Delete_Complete_Stage_3())
                        {
                            DialogResult = DialogResult.OK;
                            Close();
                        }
                        break;
                    case 3:
                        if (Delete_Complete_Stage_3())
                        {
                            DialogResult = DialogResult.OK;
                            Close();

                        }
                        break;

                }
            }
        }

        /// <summary>
        /// Cancel reports Abort rather than Cancel. The button's own DialogResult of Cancel is set
        /// on the form before this Click handler runs, and this handler then replaces it. Esc
        /// reaches this handler too, because the form's CancelButton is this button.
        /// </summary>
        private void b_Cancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Abort;
            Close();
        }
    }
}
