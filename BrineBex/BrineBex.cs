using System;
using System.Collections.Generic;
using System.Windows.Forms;
using BrineBex.RenveTia.Objects;
using BrineBex.ModelEngine.DatabaseTools;
using BrineBex.ModelEngine.FolderTools;
using BrineBex.ModelEngine.FormTools;
using BrineBex.RenveTia.Codes;
using System.Data;
using BrineBex.ModelEngine.ReportTools;
using BrineBex.RenveTia.Logs;

using Microsoft.Reporting.WinForms;

namespace BrineBex
{
    public partial class BrineBex : Form
    {
        #region Variables

        private DBStructureEngine databaseEngine;
        private FolderEngine folderEngine;
        private FormEngine formEngine;
        private ReportEngine reportEngine;

        #endregion

        #region Constructor

        /// <summary>
        /// Builds the window with no model open. The Recent menu is filled from the registry, and
        /// every command that needs a model starts disabled.
        /// </summary>
        public BrineBex()
        {
            InitializeComponent();
            // Mono's ToolStripPanel keeps the menu row's height, which hides the toolbars' row.
            toolStripContainer1.TopToolStripPanel.MinimumSize = new System.Drawing.Size(0, menuStrip1.Height + toolStrip_Item.Height);
            // It also leaves Cancel Changes over Save Changes unless the strip is laid out once more.
            toolStrip_Control.PerformLayout();

            CheckRegistry();

            this.SetControlsState(false);
        }

        /// <summary>
        /// Chains to the default constructor first, so the Recent menu and the disabled state exist
        /// before the file is loaded. A load that fails leaves the window in that no-model state.
        /// </summary>
        public BrineBex(string filename) 
            : this()
        {
            LoadModelFile(filename);
        }

        #endregion

        #region Methods

        #region Tool Strip/Menu Events

        #region General

        /// <summary>
        /// Rebuilds the Recent submenu from the registry. It runs at startup, after every
        /// successful load and after the delete wizard, so the submenu is cleared first to avoid
        /// doubled entries.
        /// </summary>
        private void CheckRegistry()
        {
            GlobalRegistrySettings.Load();

            // Each call makes its own pair of lists, and the click handlers below capture them. An
            // entry therefore keeps the paths that were read when it was built.
            List<string> filepaths = new List<string>();
            List<string> filenames = new List<string>();

            recentToolStripMenuItem.DropDownItems.Clear();
            if (GlobalRegistrySettings.ModelCount > 0)
            {
                recentToolStripMenuItem.Enabled = true;

                filepaths.AddRange(GlobalRegistrySettings.ModelPaths);
                filenames.AddRange(GlobalRegistrySettings.ModelNames);

                for (int i = 0; i < filenames.Count; i++)
                {
                    // The item text is the model name, and the click handler maps it back to a
                    // path with IndexOf. If two models share a name, both entries open the first
                    // matching path.
                    ToolStripItem toolStripItem = new ToolStripMenuItem(filenames[i]);
                    toolStripItem.Click += (sender, e) => 
                    {
                        // The pending-changes check can refuse the close. If ModelFilePath is
                        // still set afterwards, the user kept the current model, so the open is
                        // abandoned.
                        if (GlobalSystemSettings.ModelFilePath != null)
                            this.closeToolStripMenuItem_Click(null, e);
                        if (GlobalSystemSettings.ModelFilePath != null)
                            return;

                        this.LoadModelFile(filepaths[filenames.IndexOf(sender.ToString())]);
                    };
                    recentToolStripMenuItem.DropDownItems.Add(toolStripItem);
                }
            }
            else
            {
                recentToolStripMenuItem.Enabled = false;
            }
        }

        #endregion

        #region File

        private void openToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Same close-then-check pattern as the Recent entries: a refused close leaves
            // ModelFilePath set and stops the open.
            if (GlobalSystemSettings.ModelFilePath != null)
                this.closeToolStripMenuItem_Click(null, e);
            if (GlobalSystemSettings.ModelFilePath != null)
                return;

            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Title = "Open Model File";
            dialog.Filter = @"BrineBex Model|*.esm|XML|*.xml|All files|*.*";
            dialog.Multiselect = false;
            if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                LoadModelFile(dialog.FileName);
        }
        /// <summary>
        /// Loads a model and makes it current. Any exception during setup is reported, and the
        /// method returns before SetControlsState(true), so the model commands stay disabled.
        /// </summary>
        private void LoadModelFile(string filename)
        {
            try
            {
                // Set first, because the engines below are built from this path. The open and
                // Recent handlers also test this value to tell whether a model is loaded.
                GlobalSystemSettings.ModelFilePath = filename;

                //Get the database Engine loaded.
                databaseEngine = new DBStructureEngine(GlobalSystemSettings.ModelFilePath);
                GlobalSystemSettings.DatabaseName = databaseEngine.DatabaseName;
                GlobalSystemSettings.ModelName = databaseEngine.ModelName;
                GlobalSystemSettings.SystemFolderPath = databaseEngine.ModelPath;

                GlobalSystemSettings.LogSql = databaseEngine.Options_LogSql;

                // Needs SystemFolderPath, which only exists once the database engine has read the
                // model.
                LogWriter.SetFilePath(GlobalSystemSettings.SystemFolderPath);

                formEngine = new FormEngine(GlobalSystemSettings.ModelFilePath);
                folderEngine = new FolderEngine(GlobalSystemSettings.ModelFilePath);
                reportEngine = new ReportEngine(GlobalSystemSettings.ModelFilePath);

                Provider provider = GetProvider();

                // Null means the user cancelled the provider dialog. The close resets the globals,
                // and the thrown exception goes to the catch below, which shows the message and
                // skips enabling the controls.
                if (provider == null)
                {
                    closeToolStripMenuItem_Click(null, null);
                    throw new NullReferenceException();
                }

                GlobalObjectsSQL.SetConnectionString(provider);

                //Do a setup of the rest of the system based on the created engine
                if (databaseEngine.Options_EmailServer != null)
                    Email.Server = databaseEngine.Options_EmailServer;

                //Do the LoadExistingAssembly before adding the model key to the registry as
                //this operation can change the database name.
                formEngine.LoadExistingAssembly();

                GlobalRegistrySettings.CreateNewModelKey(databaseEngine.ModelName, filename);
                CheckRegistry();
            }
            catch (Exception ex)
            {
                MessageBox.Show("An " + ex.GetType().Name +
                    " occured while loading the file {" + filename + "}.\n\n" +
                    ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);

                return;
            }

            // Only reached when every setup step above succeeded.
            SetControlsState(true);

            // Without a database, the tree and the reports would have nothing to read, so a note
            // goes in the right panel instead. The Options OK handler removes that Label later.
            if (!databaseEngine.CheckDatabaseExists())
            {
                Label label = new Label();
                label.Text = "The Database doesn't exist or cannot be found.\n" +
                    "To create a new one please go to Tools > Options.\n" +
                    "From the Database options select Update.";
                label.AutoSize = true;

                splitContainer1.Panel2.Controls.Clear();
                splitContainer1.Panel2.Controls.Add(label);
            }
            else
            {
                RefreshTreeNodes();
                RefreshReports();
            }
        }

        /// <summary>
        /// Keeps asking for a provider until one connects. Returns null only when the user cancels
        /// the dialog. Each accepted choice is written back to the model before the next test.
        /// </summary>
        private Provider GetProvider()
        {
            Provider provider = databaseEngine.GetDefaultProvider();

            while (!GlobalObjectsSQL.TestConnection(provider))
            {
                GetProviders getProviders = new GetProviders(databaseEngine.GetProviders());
                if(provider == null)
                    getProviders.Message = "No providers have been set.";
                else
                    getProviders.Message = "Connection to " + provider.Name + " has failed.";
                
                if (getProviders.ShowDialog() == DialogResult.OK)
                {
                    provider = getProviders.Selection;
                    // The chosen provider is pointed at this model's database, whatever database
                    // it held before.
                    provider.Database = databaseEngine.DatabaseName;

                    databaseEngine.SetProviders(getProviders.Providers);
                    getProviders.Dispose();
                    databaseEngine.SaveChanges();
                }
                else
                {
                    getProviders.Dispose();
                    return null;
                }
            }

            return provider;
        }

        /// <summary>
        /// Rebuilds the tree from scratch. Sub-folders that AfterSelect added to item nodes are
        /// lost and are loaded again when the item is next selected.
        /// </summary>
        private void RefreshTreeNodes()
        {
            treeView_Folders.Nodes.Clear();

            // Level one folders are listed before level two, which fixes their order in the tree.
            object[] level1objects = folderEngine.GetLevelOneFolders();
            object[] level2objects = folderEngine.GetLevelTwoFolders();

            List<object> objects = new List<object>();
            objects.AddRange(level1objects);
            objects.AddRange(level2objects);

            //Add all level tree top nodes
            TreeNode subLevel = null;
            // The list is a flat sequence: a string names a folder heading, and the FolderObj[]
            // that follows holds its items. A heading is added only once its array arrives. An
            // array with no string before it would meet a null subLevel.
            foreach (object o in objects.ToArray())
            {
                if (o.GetType().Equals(typeof(string)))
                {
                    subLevel = new TreeNode();
                    subLevel.Name = (string)o;
                    subLevel.Text = (string)o;
                    // Image index 0 marks a folder heading. Everywhere else, a node with
                    // ImageIndex != 0 is treated as an item whose Name is a key and whose parent's
                    // Name is the folder name.
                    subLevel.ImageIndex = 0;
                    subLevel.SelectedImageIndex = 0;
                }
                else if (o.GetType().Equals(typeof(FolderObj[])))
                {
                    object[] objs = (object[])o;

                    foreach (object ob in objs)
                    {
                        FolderObj folderObj = (FolderObj)ob;
                        TreeNode child = new TreeNode();
                        child.Name = folderObj.Key;
                        child.Text = folderObj.Display;
                        // Item nodes use image 2. The Name holds the item key and the Text holds
                        // the display value.
                        child.ImageIndex = 2;
                        child.SelectedImageIndex = 2;
                        subLevel.Nodes.Add(child);
                    }

                    treeView_Folders.Nodes.Add(subLevel);
                    subLevel = null;
                }
            }
        }

        #endregion

        #region Reports

        private void RefreshReports()
        {
            lb_Reports.Items.Clear();
            
            lb_Reports.Items.AddRange(reportEngine.ReportNames);
        }

        #endregion

        #region Folders

        /// <summary>
        /// Shows the form for the selected item and lazily adds its sub-folders. It reads
        /// SelectedNode rather than e because tsb_TreeView_Click calls it with null arguments.
        /// </summary>
        private void treeView_Folders_AfterSelect(object sender, TreeViewEventArgs e)
        {
            //New method of adding forms to the splitcontainer
            //New method assumes that the forms are dynamically created and do not use
            //the designer to build themselves

            TreeNode node = this.treeView_Folders.SelectedNode;

            if (node == null) return;

            if (node.ImageIndex != 0)
            {
                // Passing null lets auto-save run. False means the user cancelled or a save
                // failed, so the current form stays.
                if (!Close_Current_Control(null))
                    return;

                string folderName = node.Parent.Name;
                string key = node.Name;

                object[] args = new object[] { key };

                // The item key is passed as the form's only constructor argument.
                UserControl uc = formEngine.LoadControl(formEngine.GetDefinitionByFolderName(folderName).Name, args);
                uc.Dock = DockStyle.Fill;

                splitContainer1.Panel2.Controls.Clear();
                splitContainer1.Panel2.Controls.Add(uc);
            }

            //New Method of adding folders to the Folder tree structure
            //returns key displays in the folder object list so it does not have
            //to get sub folders every time
            if (node.GetNodeCount(false) == 0 && node.ImageIndex != 0)
            {
                // Only a node with no children is queried, so sub-folders are fetched once per
                // node until the tree is rebuilt. An item that has no sub-folders is queried again
                // each time it is selected.
                string folder = node.Parent.Name;
                string key = node.Name;

                object[] subFolders = folderEngine.GetSubFolderObjects(folder, key);
                TreeNode subLevel = null;
                foreach (object o in subFolders)
                {
                    if (o.GetType().Equals(typeof(string)))
                    {
                        subLevel = new TreeNode();
                        subLevel.Name = (string)o;
                        subLevel.Text = (string)o;
                        subLevel.ImageIndex = 0;
                        subLevel.SelectedImageIndex = 0;
                    }
                    else if (o.GetType().Equals(typeof(FolderObj[])))
                    {
                        object[] objs = (object[])o;

                        foreach (object ob in objs)
                        {
                            FolderObj folderObj = (FolderObj)ob;
                            TreeNode child = new TreeNode();
                            child.Name = folderObj.Key;
                            child.Text = folderObj.Display;
                            child.ImageIndex = 2;
                            child.SelectedImageIndex = 2;
                            subLevel.Nodes.Add(child);
                        }

                        // Sub-folder headings hang under the selected item, so the items beneath
                        // them get that heading as parent. The folder-name lookup above therefore
                        // keeps working one level down.
                        this.treeView_Folders.SelectedNode.Nodes.Add(subLevel);
                        subLevel = null;
                    }
                }
            }
        }

        #endregion

        #region File Menu
        
        /// <summary>
        /// Closes the model unless the pending-changes check refuses. Callers detect a refusal by
        /// ModelFilePath still being non-null, so it must be cleared only after that check passes.
        /// </summary>
        private void closeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!Close_Current_Control(null))
                return;

            databaseEngine = null;
            folderEngine = null;
            formEngine = null;

            GlobalSystemSettings.ModelFilePath = null;
            GlobalSystemSettings.DatabaseName = null;
            GlobalSystemSettings.ModelName = null;
            GlobalSystemSettings.SystemFolderPath = null;
            GlobalObjectsSQL.SetConnectionString();

            LogWriter.Close();
            
            treeView_Folders.Nodes.Clear();
            treeView_Folders.SelectedNode = null;
            SetControlsState(false);
        }
        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        private void BrineBex_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Passing null means closing the window auto-saves when that option is on. A cancelled
            // prompt or a failed save keeps the window open.
            if (!Close_Current_Control(null))
                e.Cancel = true;
        }

        #endregion

        #region Tools Menu
        
        private void optionsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OptionsDialog optionsDialog;
            try
            {
                // An ArgumentNullException from the dialog constructor is taken to mean no model
                // is loaded.
                optionsDialog = new OptionsDialog(databaseEngine, folderEngine);
            }
            catch (ArgumentNullException ex)
            {
                //Open file not yet loaded
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            switch (optionsDialog.ShowDialog())
            { 
                case DialogResult.Cancel:
                    break;
                case DialogResult.OK:
                    this.RefreshTreeNodes();
                    // The database may have just been created: fill the reports, drop the "no database" note.
                    this.RefreshReports();
                    // Only a Label is removed; a form that is already showing stays in place.
                    if (splitContainer1.Panel2.Controls.Count > 0 && splitContainer1.Panel2.Controls[0] is Label)
                        splitContainer1.Panel2.Controls.Clear();
                    break;
            }
        }

        #endregion

        #region Help Menu

        private void aboutToolStripMenuItem_Click(System.Object sender, System.EventArgs e)
        {
            AboutBrineBex aboutdialog = new AboutBrineBex();

            // Shown modeless, so each click opens another About window.
            aboutdialog.Show();
        }

        #endregion

        #region ToolStrips

        #region tsb_Item
        
        /// <summary>
        /// Opens an empty form for the folder under the selection, first lifting an item node to
        /// its heading. If that heading has a parent, it is the owning item, and its key becomes
        /// the new record's ParentKey. Top-level headings give a null key.
        /// </summary>
        private void tsb_Item_Add_Click(object sender, EventArgs e)
        {
            //On Clicking the Add button on the tool strip
            //Create a new object form
            TreeNode node = this.treeView_Folders.SelectedNode;

            if (node == null) return;
            if (node.ImageIndex != 0)
                node = node.Parent;

            string folderName = node.Name;
            string key = null;
            if (node.Parent != null)
                key = node.Parent.Name;

            // The result is cast to GeneratedForm below, so this folder's definition must produce
            // one.
            UserControl uc = formEngine.LoadControl(formEngine.GetDefinitionByFolderName(folderName).Name);

            uc.Dock = DockStyle.Fill;

            ((GeneratedForm)uc).ParentKey = key;

            this.splitContainer1.Panel2.Controls.Clear();
            this.splitContainer1.Panel2.Controls.Add(uc);
        }

        private void tsb_Item_Delete_Click(object sender, EventArgs e)
        {
            TreeNode node = this.treeView_Folders.SelectedNode;

            if (node == null) return;

            // Folder headings cannot be deleted, only items.
            if (node.ImageIndex == 0) return;

            string folderName = node.Parent.Name;
            string key = node.Name;

            DialogResult dialogResult = MessageBox.Show(@"Are you sure you want to permanently delete the " + folderName +
                " item \"" + node.Text + "\"?" + "\n\nThis action will also delete any sub folder items.\nThis action cannot be undone.",
                @"Confirm Action", MessageBoxButtons.YesNo, MessageBoxIcon.Question);

            if (dialogResult == DialogResult.Yes)
            {
                try
                {
                    //Remove folder item
                    folderEngine.RemoveFolderObject(folderName, key);
                }
                catch (Exception ex)
                {
                    MessageBox.Show("The Delete has failed:\nThe most likely cause, is that the item has dependancies \n" +
                        "(i.e. It is in use by a non-subfolder item). The dependent items must be removed first.\n\n" +
                        ex.GetType().ToString() + ":\n" + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                //Clear all views
                this.splitContainer1.Panel2.Controls.Clear();

                //Reload the treeview
                this.RefreshTreeNodes();
            }
        }

        #endregion

        #region tsb_Control
        
        /// <summary>
        /// Saves the displayed form, then rebuilds the tree and walks back down to the node that
        /// was selected. Anything in the panel other than a GeneratedForm is ignored.
        /// </summary>
        private void tsb_Control_Save_Click(object sender, EventArgs e)
        {
            if (splitContainer1.Panel2.Controls.Count > 0 && splitContainer1.Panel2.Controls[0] is GeneratedForm)
            {
                GeneratedForm generatedForm = (GeneratedForm)splitContainer1.Panel2.Controls[0];
               
                try
                {
                    generatedForm.Save();
                }
                catch (Exception ex)
                {
                    MessageBox.Show("An Error has occured during Save operation:\n" +
                        ex.GetType().ToString() + ":\n\t" + ex.Message + "\n\t" +
                        ex.InnerException,
                        "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);

                    return;
                }

                //Reload the current selected folder tree view path
                //Get the path
                List<string> selected = new List<string>();

                //Get the Node switching parent until the next is null
                TreeNode currentNode = this.treeView_Folders.SelectedNode;
                // Collects node texts from the root down, e.g. ["Customers", "Acme", "Orders",
                // "Order 12"]. SelectedNode must not be null here.
                while (currentNode.Parent != null)
                {
                    selected.Insert(0, currentNode.Text);
                    currentNode = currentNode.Parent;
                }
                selected.Insert(0, currentNode.Text);
                
                this.RefreshTreeNodes();

                TreeNodeCollection nodeCollection = treeView_Folders.Nodes;
                int i = 0;
                // Matches one level at a time on trimmed, lower-cased Text. Setting SelectedNode
                // fires AfterSelect, which reloads the form and lazily fills that node's
                // sub-folders, so the next level exists to be matched. The walk stops after the
                // last element or at the first level with no match, leaving the deepest match
                // selected.
                while (nodeCollection != null)
                {
                    Boolean found = false;
                    foreach (TreeNode tn in nodeCollection)
                    {
                        if (selected[i].ToLower().Trim().Equals(tn.Text.ToLower().Trim()))
                        {
                            this.treeView_Folders.SelectedNode = tn;
                            nodeCollection = tn.Nodes;
                            i++;
                            found = true;
                            break;
                        }
                    }

                    if (i == selected.Count || !found)
                        nodeCollection = null;
                }

                if (this.treeView_Folders.SelectedNode != null)
                    this.treeView_Folders.SelectedNode.Expand();
            }
        }

        /// <summary>
        /// A non-null sender rules out auto-save, and on success the panel and the selection are
        /// cleared.
        /// </summary>
        private void tsb_Control_Cancel_Click(object sender, EventArgs e)
        {
            Close_Current_Control(sender);
        }

        /// <summary>
        /// Returns false to veto a selection change, a close or an exit. A null sender allows
        /// auto-save and leaves the panel for the caller. A non-null sender comes from Cancel,
        /// which clears the panel on success.
        /// </summary>
        private Boolean Close_Current_Control(object sender)
        {
            if (splitContainer1.Panel2.Controls.Count > 0)
            {
                GeneratedForm generatedForm;
                try
                {
                    // Anything other than a GeneratedForm, such as the no-database Label, returns
                    // true at once, before the clearing at the end.
                    generatedForm = (GeneratedForm)splitContainer1.Panel2.Controls[0];
                }
                catch(InvalidCastException)
                {
                    //If the control cannot be cast as a generatedform
                    //Then it is not a generated form, and therefore has no
                    //access to the following methods
                    //Return normally
                    return true;
                }

                //Check for changes pending
                if (generatedForm.ChangesPending())
                {
                    // Only the null-sender path auto-saves. When auto-save does not apply and
                    // Option_Save_Request is off, pending changes are dropped without a prompt.
                    // Answering No also drops them.
                    if (sender == null && databaseEngine.Option_Save_Auto)
                    {
                        //Auto save has triggered by switching selected node
                        //Do a save in this situation
                        try
                        {
                            generatedForm.Save();
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show("An Error has occured during save operation:\n" +
                            ex.GetType().ToString() + ":\n\t" + ex.Message + "\n\t" + ex.InnerException,
                                "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);

                            // A failed save vetoes the caller, so the form and its edits stay on
                            // screen.
                            return false;
                        }
                    }
                    else if (databaseEngine.Option_Save_Request)
                    {
                        //Else ask for confirmation
                        DialogResult dialogResult = MessageBox.Show("Save Changes to item?", "Save Changes",
                            MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);

                        if (dialogResult == System.Windows.Forms.DialogResult.Yes)
                        {
                            try
                            {
                                generatedForm.Save();
                            }
                            catch (Exception ex)
                            {
                                MessageBox.Show("An Error has occured during Save operation:\n" + ex.GetType().ToString() + ":\n\t" + ex.Message + "\n\t" +
                                    ex.InnerException,
                                    "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);

                                return false;
                            }
                        }
                        else if (dialogResult == System.Windows.Forms.DialogResult.Cancel)
                        {
                            // Cancel selection change
                            return false;
                        }
                    }
                }
            }

            //if sender was not null then this method was called by the control
            if (sender == null) return true;

            treeView_Folders.SelectedNode = null;
            splitContainer1.Panel2.Controls.Clear();
            return true;
        }

        #endregion

        #region tsb_Export
        
        /// <summary>
        /// Exports the selected item, or every item currently loaded under a selected heading.
        /// Options_Recursive decides whether sub-folders follow.
        /// </summary>
        private void tsb_Export_Click(object sender, EventArgs e)
        {
            TreeNode node = this.treeView_Folders.SelectedNode;

            List<TableData> data = new List<TableData>();

            if (node == null) return;
                       
            if (node.ImageIndex != 0)
            {
                string folder = node.Parent.Name;
                string key = node.Name;

                data.AddRange(GetExportData(folder, key, databaseEngine.Options_Recursive));
                LogWriter.WriteToLog("Export Item [" + folder + "] - key {" + key + "}", LogType.DataTransfer);
            }
            else
            {
                string folder = node.Name;
                foreach(TreeNode n in node.Nodes)
                {
                    string key = n.Name;
                    data.AddRange(GetExportData(folder, key, databaseEngine.Options_Recursive));
                    LogWriter.WriteToLog("Export Item [" + folder + "] - key {" + key + "}", LogType.DataTransfer);
                }
            }

            // Nothing is offered for saving when no rows were gathered.
            if (data.Count > 0)
            {
                SaveFileDialog saveDialog = new SaveFileDialog();
                saveDialog.Title = "Save Data Dialog";
                saveDialog.Filter = @"BrineBex Data|*.esd|XML|*.xml|All files|*.*";
                if (saveDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    // The same table can be collected many times through lookups and sub-folders,
                    // so tables are merged before writing.
                    DataEngine.Export(RemoveDuplicates(data.ToArray()), saveDialog.FileName);
                }
            }
        }

        /// <summary>
        /// Doubles single quotes so a value can sit inside a '...' SQL literal, e.g. O'Brien
        /// becomes O''Brien. Null passes through as null.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Collects the rows of one folder item, the rows its foreign keys point to, and, when
        /// recursive is set, its sub-folder items. If the folder has a ValueExp, key is a value
        /// compared with it. Otherwise key is used as the whole WHERE text, which is how the
        /// last-level branch below builds it.
        /// </summary>
        private TableData[] GetExportData(string folder, string key, Boolean recursive)
        {
            //This method reads out the data requested. Based on the Folder name being passed as the export critera,
            //The selection will add the TableData for all objects that are related to this folder item based on the
            //form definition bottom and lookup values.

            List<TableData> allData = new List<TableData>();
            // Folder definitions are tried before enum definitions of the same name.
            GenericFolderDefinition folderDefinition = folderEngine.GetFolderDefinitionByName(folder);

            // if null try enums
            if (folderDefinition == null)
                folderDefinition = folderEngine.GetEnumDefinitionByName(folder);

            TableDefinition tableDefinition = databaseEngine.GetTableByName(folderDefinition.TableName);

            // Query
            string valueExp = folderDefinition.ValueExp;
            // With ValueExp "Id" and key "abc", the condition is Id = 'abc'.
            object[] tableData = GlobalObjectsSQL.ExecuteSingleTableRead(tableDefinition.GetColumnNames(), tableDefinition.Name,
                (valueExp != null && key != null) ? valueExp + " = '" + EscapeSql(key) + "'" : key);

            TableData td = new TableData(tableDefinition.Name, tableDefinition.GetColumnNames(), tableDefinition.GetColumnTypes());
          
            foreach (object row in tableData)
            {
                td.AddRow((object[])row);

                //Get all values that are related to this data via form definition lookup fields
                for (int i = 0; i < tableDefinition.ColumnCount; i++)
                {
                    // Null foreign keys are skipped. Referenced rows are exported with recursive
                    // false, so a lookup brings in the referenced item and its own lookups, but
                    // not its sub-folders.
                    if (tableDefinition.ColumnArray[i].ForeignKey != null &&
                        ((object[])row).GetValue(i).GetType() != typeof(System.DBNull))
                    {
                        //Get the table from the column definition
                        TableDefinition tableDef = databaseEngine.GetTableByName(
                            tableDefinition.ColumnArray[i].ForeignKey.Table);

                        //Get the folder from the table definition
                        GenericFolderDefinition folderDef = folderEngine.GetFolderDefinitionByTable(tableDef.Name);

                        // if null try enums
                        if (folderDef == null)
                            folderDef = folderEngine.GetEnumDefinitionByTable(tableDef.Name);

                        //Get the fetch keys from the folder 
                        object[] fetchKeys = FolderEngine.DecryptDisplayCode(folderDef.ValueExp, tableDef.Name);

                        //Get the table data
                        object[] foreignRows = GlobalObjectsSQL.ExecuteSingleTableRead(new string[] { (string)fetchKeys[0] }, "[" + tableDef.Name + "]" + (string)fetchKeys[1],
                            "[" + tableDef.Name + "].[" + tableDefinition.ColumnArray[i].ForeignKey.Column + "] = '" +
                            EscapeSql(((object[])row).GetValue(i).ToString()) + "'");

                        // Element 0 of the fetch keys is the column read, and element 1 is
                        // appended after the table name. The first column of each referenced row
                        // is then used as that folder's key.
                        foreach (object foreignRow in foreignRows)
                            allData.AddRange(GetExportData(folderDef.Name, ((object[])foreignRow).GetValue(0).ToString(), false));
                    }
                }
            }
            // The table is added after its lookups, so referenced tables sit earlier in the array
            // than the rows that refer to them. RemoveDuplicates keeps first positions.
            allData.Add(td);

            if (recursive)
            {
                // The sub-folder calls pass the recursive flag on for levels 1 to 3, and false at
                // the last level.
                SubFolderDefinition[] subFolders = ((FolderDefinition)folderDefinition).SubFolders;

                // for each SubFolder
                foreach (SubFolderDefinition subFolder in subFolders)
                {
                    FolderDefinition subFolderDefinition = folderEngine.GetFolderDefinitionByName(subFolder.Name);

                    // For a last-level folder the condition reads like [Lines].[OrderId] = 'abc'.
                    // Other levels first join to the parent table to list the sub-folder keys.
                    if (subFolderDefinition.Level == FolderLevel.Last)
                    {
                        // Level 4: no Value expression, so the key is a WHERE text
                        allData.AddRange(GetExportData(subFolderDefinition.Name, "[" + subFolderDefinition.TableName + "].[" +
                            subFolder.Column + "] = '" + EscapeSql(key) + "'", false));
                    }
                    else
                    {
                        // Levels 1 to 3: each sub-folder record is exported by its key
                        object[] subFolderData = GlobalObjectsSQL.ExecuteSingleTableRead(new string[] { subFolderDefinition.TableName + "." +
                        subFolderDefinition.ValueExp },
                        (subFolderDefinition.TableName + " join " + folderDefinition.TableName + " on " +
                        folderDefinition.TableName + "." + subFolder.ForeignColumn + "=" + subFolderDefinition.TableName +
                        "." + subFolder.Column),
                        folderDefinition.TableName + "." + valueExp + " = '" + EscapeSql(key) + "'");

                        foreach (object o in subFolderData)
                        {
                            allData.AddRange(GetExportData(subFolderDefinition.Name, ((object[])o).GetValue(0).ToString(), recursive));
                        }
                    }
                }
            }

            return allData.ToArray();
        }

        /// <summary>
        /// Merges tables whose names match case-insensitively into the first one seen, adding only
        /// rows that RowExists does not find. The order of first appearance is kept, and that first
        /// TableData is changed in place. Example: [A{1}, B{2}, a{1,3}] gives [A{1,3}, B{2}].
        /// </summary>
        private TableData[] RemoveDuplicates(TableData[] value)
        {
            List<TableData> returnValues = new List<TableData>();

            for (int i = 0; i < value.Length; i++)
            {
                Boolean added = false;
                for (int j = 0; j < returnValues.Count; j++)
                {
                    if (value[i].Name.ToLower().Equals(returnValues[j].Name.ToLower()))
                    {
                        added = true;
                        foreach (RowData rd in value[i].Rows)
                        {
                            if (!returnValues[j].RowExists(rd.Items))
                                returnValues[j].AddRow(rd.Items);
                        }
                    }
                }

                if (!added)
                    returnValues.Add(value[i]);
            }

            return returnValues.ToArray();
        }

        #endregion

        #region tsb_ReportsView / TreeView

        /// <summary>
        /// Runs a report: reset the viewer, ask for parameters, attach data sets, then apply the
        /// parameters. It is called with null arguments when switching to the reports view, so it
        /// returns quietly when nothing is selected.
        /// </summary>
        private void lb_Reports_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.lb_Reports.SelectedItem == null) return;

            string reportname = (string)this.lb_Reports.SelectedItem;
            ES_R_Report esReport = this.reportEngine.GetReport(reportname);

            string path = esReport.Path;

            // Reset Parameters collection first
            for (int i = 0; i < esReport.ReportParameters.Count; i++)
                esReport.ReportParameters[i].Value = null;


            // Reset drops the previous report's data sources and parameters. Otherwise
            // DataSources.Add below would stack up sources from earlier runs.
            this.reportViewer1.Reset();

            this.reportViewer1.ProcessingMode = ProcessingMode.Local;
            this.reportViewer1.LocalReport.EnableHyperlinks = true;
            this.reportViewer1.LocalReport.ReportPath = path; 

            ParametersDisplay pd = new ParametersDisplay(esReport);
            pd.ParameterInfo = this.reportViewer1.LocalReport.GetParameters();

            if (pd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                ES_R_ReportParameter[] parameters = pd.Parameters;

                // Values are copied by position, so the dialog must return parameters in the same
                // order as esReport.ReportParameters.
                for (int i = 0; i < parameters.Length; i++)
                    esReport.ReportParameters[i].Value = parameters[i].Value;
            }
            else
            {
                // Cancelling leaves the viewer reset and empty.
                return;
            }

            foreach (string datasetname in esReport.DataSetsToRun)
            {
                ReportDataSource source = new ReportDataSource(datasetname);
                source.Value = esReport.GetTableForDataSet(datasetname);
                this.reportViewer1.LocalReport.DataSources.Add(source);
            }

            try
            {
                // Parameters are matched to the report's own names case-insensitively, and a null
                // value is passed on as null.
                foreach (ReportParameterInfo info in this.reportViewer1.LocalReport.GetParameters())
                {
                    foreach (ES_R_ReportParameter parameter in esReport.ReportParameters)
                    {
                        if (info.Name.ToLower().Equals(parameter.Name.ToLower()))
                            this.reportViewer1.LocalReport.SetParameters(new ReportParameter(parameter.Name, 
                                parameter.Value == null ? null : parameter.Value.ToString()));
                    }
                }
            }
            catch (Microsoft.Reporting.WinForms.LocalProcessingException ex)
            {
                // The report is still refreshed after a parameter error.
                MessageBox.Show(ex.Message + "\n" + ex.InnerException, ex.GetType().ToString(), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            this.reportViewer1.RefreshReport();
        }
        
        /// <summary>
        /// Puts the report list in the left panel and the viewer in the right. The item and save
        /// buttons are switched off while reports are shown.
        /// </summary>
        private void tsb_ReportsView_Click(object sender, EventArgs e)
        {
            tsb_ReportsView.Enabled = false;
            tsb_TreeView.Enabled = true;
            tsb_Item_Add.Enabled = false;
            tsb_Item_Delete.Enabled = false;
            tsb_Export.Enabled = false;
            tsb_Control_Save.Enabled = false;
            tsb_Control_Cancel.Enabled = false;

            splitContainer1.Panel1.Controls.Clear();
            splitContainer1.Panel2.Controls.Clear();

            splitContainer1.Panel1.Controls.Add(this.lb_Reports);
            splitContainer1.Panel2.Controls.Add(this.reportViewer1);
            
            // Re-runs the report still selected in the list, if any.
            lb_Reports_SelectedIndexChanged(null, null);
        }
        /// <summary>
        /// Enables every toolbar button unconditionally. SetControlsState relies on calling this
        /// first and then overriding the states.
        /// </summary>
        private void tsb_TreeView_Click(object sender, EventArgs e)
        {
            tsb_ReportsView.Enabled = true;
            tsb_TreeView.Enabled = false;
            tsb_Item_Add.Enabled = true;
            tsb_Item_Delete.Enabled = true;
            tsb_Export.Enabled = true;
            tsb_Control_Save.Enabled = true;
            tsb_Control_Cancel.Enabled = true;

            splitContainer1.Panel1.Controls.Clear();
            splitContainer1.Panel2.Controls.Clear();

            splitContainer1.Panel1.Controls.Add(this.treeView_Folders);

            // Reloads the form for the node that is still selected, since Panel2 was just cleared.
            treeView_Folders_AfterSelect(null, null);
        }

        #endregion

        #endregion

        private void BrineBex_Load(object sender, EventArgs e)
        {
            this.reportViewer1.RefreshReport();
        }

        #region Import/Export Menu

        /// <summary>
        /// Imports a data file. DataCheck filters and remaps the rows, and the rest are inserted
        /// table by table in file order.
        /// </summary>
        private void importToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Title = "Import Data";
            dialog.Filter = @"BrineBex Data|*.esd|XML|*.xml|All files|*.*";
            dialog.Multiselect = false;
            if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                TableData[] td = DataCheck(DataEngine.Import(dialog.FileName));
                foreach (TableData data in td)
                {
                    foreach (RowData rd in data.Rows)
                    {
                        GlobalObjectsSQL.ExecuteSingleRowInsert(data.Name, data.ColumnNames, rd.Items, null);
                    }
                }
            }

            this.RefreshTreeNodes();
        }

        /// <summary>
        /// Works through each table in turn. Tables the model doesn't know are emptied, and rows
        /// already in the database are dropped. A row whose display value matches an existing
        /// record under another ID makes the user choose between remapping and inserting. Returns
        /// the same array, edited in place.
        /// </summary>
        private TableData[] DataCheck(TableData[] data)
        {
            //Export Data Table & Column addition method (1)
            //This handles whether the data being added to the system already exists or whether
            //It is a duplicate under a different Guid
            //Should it exist, the user is presented with the option of modifying the database to
            //Account for this inconsistency, or inserting the duplicate as is.

            for (int i = 0; i < data.Length; i++)
            {
                string value = null;
                string toDisplay = null;
                string tableName = null;

                TableDefinition tabledefinition = databaseEngine.GetTableByName(data[i].Name);
                GenericFolderDefinition folderDefinition = folderEngine.GetFolderDefinitionByTable(data[i].Name);

                // Find foldier definition if null try enums
                if (folderDefinition == null)
                    folderDefinition = folderEngine.GetEnumDefinitionByTable(data[i].Name);

                if (folderDefinition == null)
                {
                    // Table cannot be found via folder definitions
                    MessageBox.Show("Table {" + data[i].Name + "} could not be found in the model.\nThis table import will be skipped.");
                    // Replaced with an empty table rather than removed, so indexes into data stay
                    // valid for the remap loop below.
                    data[i] = new TableData(data[i].Name);
                    continue;
                }

                // Column of the ValueExp in the import data, used for the ID in log lines and in
                // remapping.
                int id = data[i].ColumnIndex(folderDefinition.ValueExp);
                value = folderDefinition.ValueExp;
                toDisplay = folderDefinition.DisplayExp;
                tableName = folderDefinition.TableName;

                for (int j = 0; j < data[i].Rows.Length; j++)
                {
                    // Without both expressions, the row is matched on every primary-key column,
                    // e.g. ColA = <v1> AND ColB = <v2>. value is reset for each row so the clauses
                    // don't pile up.
                    if (folderDefinition.ValueExp == null || toDisplay == null)
                    {
                        // Do the primary key checking method
                        value = "";
                        for (int k = 0; k < tabledefinition.ColumnCount; k++)
                        {
                            if (tabledefinition.ColumnArray[k].PrimaryKey)
                            {
                                if (value.Length > 0)
                                        value += " AND ";                                        

                                value += tabledefinition.ColumnArray[k].Name + " = " +
                                    GlobalObjectsSQL.ReturnForDataEntry(data[i].GetItem(j, tabledefinition.ColumnArray[k].Name));
                            }
                        }

                        if (GlobalObjectsSQL.ExecuteSingleTableRead(null, data[i].Name, value).Length > 0)
                        {
                            // Item already exists
                            // Skip import of this item
                            LogWriter.WriteToLog("Import: Item already exists: [" + folderDefinition.Name +
                                "] - " + value, LogType.DataTransfer);
                            // Rows are only marked here. RemoveNullRows compacts them after the
                            // loop, so j keeps pointing at the right row.
                            data[i].SetNullRow(j);
                        }
                    }
                    else
                    {
                        //Set Get the export and display expressions using the single value method
                        object[] exist = GlobalObjectsSQL.ExecuteSingleTableRead(null, data[i].Name,
                            value + " = " + DataEngine.GetExpression(data[i], j, value));

                        if (exist.Length > 0)
                        {
                            // Item already exists
                            // Skip import of this item

                            LogWriter.WriteToLog("Import: Item already exists: [" + folderDefinition.Name +
                                "] - " + value + " = {" +
                                data[i].Rows[j].Items[id].ToString() + "}", LogType.DataTransfer);

                            data[i].SetNullRow(j);
                        }
                        else
                        {
                            //Execute the display query
                            object[] displayQueryGen = FolderEngine.DecryptDisplayCode(toDisplay, tableName);
                            object[] valueQueryGen = FolderEngine.DecryptDisplayCode(value, tableName);

                            // Looks for an existing record with the same display value, reading
                            // its value column at index 0 and its display column at index 1.
                            string[] columns = new string[] { (string)valueQueryGen[0], (string)displayQueryGen[0] };
                            string tables = tableName + " " + (string)displayQueryGen[1] + (string)valueQueryGen[1];
                            string constraints = (string)displayQueryGen[0] + " = " + 
                                DataEngine.GetExpression(data[i], data[i].Rows[j], toDisplay);

                            object[] displayExist = GlobalObjectsSQL.ExecuteSingleTableRead(columns, tables, constraints);

                            if (displayExist.Length > 0)
                            {
                                displayExist = (object[])displayExist[0];

                                DialogResult dr = MessageBox.Show("Item " + data[i].Name.ToUpper() + " - '" +
                                displayExist[1] + "' already exists but with a different ID.\n\n" +
                                "Would you like the import items ID to be changed to the existing one?\n\n" +
                                "Selecting no will add the import item as is (possibly creating a duplicate),\n" +
                                "Selecting Yes will skip the current item and change any references in the import data " +
                                "to the existing ID", "Info", MessageBoxButtons.YesNo, MessageBoxIcon.Information);

                                LogWriter.WriteToLog("Import: Possible Duplicate: [" + folderDefinition.Name +
                                    "] - " + toDisplay + " = '" + displayExist[1] + "'", LogType.DataTransfer);

                                if (dr == System.Windows.Forms.DialogResult.Yes)
                                {
                                    // Replace all item guids with the new guid
                                    // in the import data
                                    for (int k = 0; k < data.Length; k++)
                                    {
                                        // Only other tables are rewritten. Both IDs must parse as
                                        // a Guid, or the Guid constructor throws. Tables that were
                                        // checked earlier still get the new ID before insertion.
                                        if (i != k)
                                        {
                                            data[k].ReplaceGuid(new Guid(
                                                data[i].Rows[j].Items[id].ToString()), new Guid(displayExist[0].ToString())
                                            );
                                        }
                                    }

                                    LogWriter.WriteToLog("Import: Replace Guid: Old {" +
                                        data[i].Rows[j].Items[id].ToString() + "} - New {" + displayExist[0].ToString() + "}", LogType.DataTransfer);

                                    // Remove the import item
                                    data[i].SetNullRow(j);
                                }
                                else if (dr == System.Windows.Forms.DialogResult.No)
                                {
                                    //Do nothing, import should occur as planned
                                    LogWriter.WriteToLog("Import: Item Added: folder [" + folderDefinition.Name + "] - Key {" + 
                                        data[i].Rows[j].Items[id].ToString() + "}", 
                                        LogType.DataTransfer);
                                }
                            }
                            else
                            {
                                LogWriter.WriteToLog("Import: Item Added: folder [" + folderDefinition.Name + "] - Key {" +
                                       data[i].Rows[j].Items[id].ToString() + "}",
                                       LogType.DataTransfer);
                            }
                        }
                    }
                }

                data[i].RemoveNullRows();
            }

            return data;
        }

        private void selectionToolStripMenuItem_Click(object sender, EventArgs e)
        {
            tsb_Export_Click(sender, e);
        }

        /// <summary>
        /// Exports every enum table that has at least one row.
        /// </summary>
        private void enumsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            EnumFolderDefinition[] enumFolderDefinitions = folderEngine.GetEnumFolderDefinitions();

            List<TableData> value = new List<TableData>();

            foreach (EnumFolderDefinition enumFolderDefinition in enumFolderDefinitions)
            {
                TableDefinition tableDefinition = databaseEngine.GetTableByName(enumFolderDefinition.TableName);

                TableData tableData = new TableData(tableDefinition.Name, tableDefinition.GetColumnNames(), tableDefinition.GetColumnTypes());

                object[] data = GlobalObjectsSQL.ExecuteSingleTableRead(tableDefinition.GetColumnNames(), tableDefinition.Name,
                    "");

                foreach (object o in data)
                {
                    tableData.AddRow((object[])o);
                }

                if(tableData.Rows.Length > 0)
                    value.Add(tableData);
            }

            if (value.Count > 0)
            {
                SaveFileDialog saveDialog = new SaveFileDialog();
                saveDialog.Title = "Save Data Dialog";
                saveDialog.Filter = @"BrineBex Data|*.esd|XML|*.xml|All files|*.*";
                saveDialog.DefaultExt = "xml";
                if (saveDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    DataEngine.Export(RemoveDuplicates(value.ToArray()), saveDialog.FileName);
                }
            }
        }

        /// <summary>
        /// Exports all enum tables plus every item under the tree's top-level headings, always
        /// recursive. It walks the tree's current nodes, so an empty tree exports enums only.
        /// </summary>
        private void allDataToolStripMenuItem_Click(object sender, EventArgs e)
        {
            List<TableData> value = new List<TableData>();

            // Get Enums
            EnumFolderDefinition[] enumFolderDefinitions = folderEngine.GetEnumFolderDefinitions();

            foreach (EnumFolderDefinition enumFolderDefinition in enumFolderDefinitions)
            {
                TableDefinition tableDefinition = databaseEngine.GetTableByName(enumFolderDefinition.TableName);

                TableData tableData = new TableData(tableDefinition.Name, tableDefinition.GetColumnNames(), tableDefinition.GetColumnTypes());

                object[] data = GlobalObjectsSQL.ExecuteSingleTableRead(tableDefinition.GetColumnNames(), tableDefinition.Name,
                    "");

                foreach (object o in data)
                {
                    tableData.AddRow((object[])o);
                }

                if (tableData.Rows.Length > 0)
                    value.Add(tableData);
            }

            // Get Folders
            foreach (TreeNode node in treeView_Folders.Nodes)
            {
                string folder = node.Name;
                foreach (TreeNode subNode in node.Nodes)
                {
                    string key = subNode.Name;

                    value.AddRange(GetExportData(folder, key, true));
                }
            }

            if (value.Count > 0)
            {
                SaveFileDialog saveDialog = new SaveFileDialog();
                saveDialog.Title = "Save Data Dialog";
                saveDialog.Filter = @"BrineBex Data|*.esd|XML|*.xml|All files|*.*";
                saveDialog.DefaultExt = "xml";
                if (saveDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    DataEngine.Export(RemoveDuplicates(value.ToArray()), saveDialog.FileName);
                }
            }
        }

        #endregion

        /// <summary>
        /// Also switches back to the tree view. tsb_TreeView_Click enables every button, so it runs
        /// first and the assignments below then set the real state.
        /// </summary>
        private void SetControlsState(Boolean enable)
        {
            this.tsb_TreeView_Click(null, null);

            this.closeToolStripMenuItem.Enabled = enable;
            this.importToolStripMenuItem.Enabled = enable;
            this.exportToolStripMenuItem.Enabled = enable;

            this.tsb_Item_Add.Enabled = enable;
            this.tsb_Item_Delete.Enabled = enable;
            this.tsb_Export.Enabled = enable;

            this.tsb_Control_Save.Enabled = enable;
            this.tsb_Control_Cancel.Enabled = enable;

            this.tsb_ReportsView.Enabled = enable;

            this.optionsToolStripMenuItem.Enabled = enable;
        }
        /// <summary>
        /// Installs a model through the wizard and loads it. Any tables the wizard supplies are
        /// passed through DataCheck and then inserted.
        /// </summary>
        private void installNewToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ModelInstaller installer = new ModelInstaller(ModelInstaller.FUNCTION_INSTALL_NEW);

            if (installer.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                LoadModelFile(installer.ModelPath);

                if (installer.ImportTables != null)
                {
                    TableData[] td = DataCheck(installer.ImportTables);

                    foreach (TableData data in td)
                    {
                        foreach (RowData rd in data.Rows)
                        {
                            GlobalObjectsSQL.ExecuteSingleRowInsert(data.Name, data.ColumnNames, rd.Items, null);
                        }
                    }

                    this.RefreshTreeNodes();
                }
            }
        }
        /// <summary>
        /// The user must agree to close an open model first. Answering No returns without opening
        /// the wizard.
        /// </summary>
        private void deleteExistingToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (GlobalSystemSettings.ModelFilePath != null)
            {
                if (MessageBox.Show("Continuing into the delete model dialog will close the currently opened model.\nDo you want to continue?",
                    @"Close Model File", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
                    closeToolStripMenuItem_Click(null, e);
                else
                    return;
            }

            ModelInstaller installer = new ModelInstaller(ModelInstaller.FUNCTION_DELETE_EXISTING);

            installer.ShowDialog();
            // The wizard may have removed the model's registry entry.
            CheckRegistry();
        }

        #endregion

        #endregion
    }
}
