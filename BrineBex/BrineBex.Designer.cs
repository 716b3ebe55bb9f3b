namespace BrineBex
{
    partial class BrineBex
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BrineBex));
            this.toolStripContainer1 = new System.Windows.Forms.ToolStripContainer();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.treeView_Folders = new System.Windows.Forms.TreeView();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.closeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.recentToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.importToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.selectionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.enumsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.allDataToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.installNewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteExistingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.optionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStrip_Item = new System.Windows.Forms.ToolStrip();
            this.tsb_Item_Add = new System.Windows.Forms.ToolStripButton();
            this.tsb_Item_Delete = new System.Windows.Forms.ToolStripButton();
            this.tsb_Export = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.tsb_ReportsView = new System.Windows.Forms.ToolStripButton();
            this.tsb_TreeView = new System.Windows.Forms.ToolStripButton();
            this.toolStrip_Control = new System.Windows.Forms.ToolStrip();
            this.tsb_Control_Save = new System.Windows.Forms.ToolStripButton();
            this.tsb_Control_Cancel = new System.Windows.Forms.ToolStripButton();
            this.lb_Reports = new System.Windows.Forms.ListBox();
            this.reportViewer1 = new Microsoft.Reporting.WinForms.ReportViewer();
            this.toolStripContainer1.BottomToolStripPanel.SuspendLayout();
            this.toolStripContainer1.ContentPanel.SuspendLayout();
            this.toolStripContainer1.TopToolStripPanel.SuspendLayout();
            this.toolStripContainer1.SuspendLayout();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            this.toolStrip_Item.SuspendLayout();
            this.toolStrip_Control.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStripContainer1
            // 
            this.toolStripContainer1.BottomToolStripPanel.Controls.Add(this.statusStrip1);
            this.toolStripContainer1.ContentPanel.Controls.Add(this.splitContainer1);
            this.toolStripContainer1.ContentPanel.Size = new System.Drawing.Size(722, 443);
            this.toolStripContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolStripContainer1.Location = new System.Drawing.Point(0, 0);
            this.toolStripContainer1.Name = "toolStripContainer1";
            this.toolStripContainer1.RightToolStripPanelVisible = false;
            this.toolStripContainer1.Size = new System.Drawing.Size(722, 539);
            this.toolStripContainer1.TabIndex = 3;
            this.toolStripContainer1.Text = "toolStripContainer1";
            this.toolStripContainer1.TopToolStripPanel.Controls.Add(this.menuStrip1);
            this.toolStripContainer1.TopToolStripPanel.Controls.Add(this.toolStrip_Item);
            this.toolStripContainer1.TopToolStripPanel.Controls.Add(this.toolStrip_Control);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Dock = System.Windows.Forms.DockStyle.None;
            this.statusStrip1.Location = new System.Drawing.Point(0, 0);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(722, 22);
            this.statusStrip1.TabIndex = 0;
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Panel1.Controls.Add(this.treeView_Folders);
            this.splitContainer1.Panel2.AutoScroll = true;
            this.splitContainer1.Size = new System.Drawing.Size(722, 443);
            this.splitContainer1.SplitterDistance = 162;
            this.splitContainer1.TabIndex = 0;
            // 
            // treeView_Folders
            // 
            this.treeView_Folders.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeView_Folders.FullRowSelect = true;
            this.treeView_Folders.HideSelection = false;
            this.treeView_Folders.ImageIndex = 2;
            this.treeView_Folders.ImageList = this.imageList1;
            this.treeView_Folders.Location = new System.Drawing.Point(0, 0);
            this.treeView_Folders.Name = "treeView_Folders";
            this.treeView_Folders.SelectedImageKey = "Folder_Green.png";
            this.treeView_Folders.Size = new System.Drawing.Size(162, 443);
            this.treeView_Folders.TabIndex = 0;
            this.treeView_Folders.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeView_Folders_AfterSelect);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "1281310717_Vista Live Folder.png");
            this.imageList1.Images.SetKeyName(1, "1281310807_Fav.png");
            this.imageList1.Images.SetKeyName(2, "1281310827_Desktop.png");
            this.imageList1.Images.SetKeyName(3, "Folder_Green.png");
            this.imageList1.Images.SetKeyName(4, "Globe.ico");
            this.imageList1.Images.SetKeyName(5, "Journal.ico");
            // 
            // menuStrip1
            // 
            this.menuStrip1.Dock = System.Windows.Forms.DockStyle.None;
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.editToolStripMenuItem,
            this.toolsToolStripMenuItem,
            this.helpToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(722, 24);
            this.menuStrip1.TabIndex = 0;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.openToolStripMenuItem,
            this.closeToolStripMenuItem,
            this.toolStripSeparator2,
            this.recentToolStripMenuItem,
            this.toolStripSeparator4,
            this.importToolStripMenuItem,
            this.exportToolStripMenuItem,
            this.toolStripSeparator1,
            this.exitToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(37, 20);
            this.fileToolStripMenuItem.Text = "&File";
            // 
            // openToolStripMenuItem
            // 
            this.openToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("openToolStripMenuItem.Image")));
            this.openToolStripMenuItem.Name = "openToolStripMenuItem";
            this.openToolStripMenuItem.Size = new System.Drawing.Size(119, 22);
            this.openToolStripMenuItem.Text = "&Open";
            this.openToolStripMenuItem.Click += new System.EventHandler(this.openToolStripMenuItem_Click);
            // 
            // closeToolStripMenuItem
            // 
            this.closeToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("closeToolStripMenuItem.Image")));
            this.closeToolStripMenuItem.Name = "closeToolStripMenuItem";
            this.closeToolStripMenuItem.Size = new System.Drawing.Size(119, 22);
            this.closeToolStripMenuItem.Text = "&Close";
            this.closeToolStripMenuItem.Click += new System.EventHandler(this.closeToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(116, 6);
            // 
            // recentToolStripMenuItem
            // 
            this.recentToolStripMenuItem.Name = "recentToolStripMenuItem";
            this.recentToolStripMenuItem.Size = new System.Drawing.Size(119, 22);
            this.recentToolStripMenuItem.Text = "&Recent";
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(116, 6);
            // 
            // importToolStripMenuItem
            // 
            this.importToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("importToolStripMenuItem.Image")));
            this.importToolStripMenuItem.Name = "importToolStripMenuItem";
            this.importToolStripMenuItem.Size = new System.Drawing.Size(119, 22);
            this.importToolStripMenuItem.Text = "Import...";
            this.importToolStripMenuItem.Click += new System.EventHandler(this.importToolStripMenuItem_Click);
            // 
            // exportToolStripMenuItem
            // 
            this.exportToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.selectionToolStripMenuItem,
            this.enumsToolStripMenuItem,
            this.allDataToolStripMenuItem});
            this.exportToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("exportToolStripMenuItem.Image")));
            this.exportToolStripMenuItem.Name = "exportToolStripMenuItem";
            this.exportToolStripMenuItem.Size = new System.Drawing.Size(119, 22);
            this.exportToolStripMenuItem.Text = "Export";
            // 
            // selectionToolStripMenuItem
            // 
            this.selectionToolStripMenuItem.Name = "selectionToolStripMenuItem";
            this.selectionToolStripMenuItem.Size = new System.Drawing.Size(122, 22);
            this.selectionToolStripMenuItem.Text = "Selection";
            this.selectionToolStripMenuItem.Click += new System.EventHandler(this.selectionToolStripMenuItem_Click);
            // 
            // enumsToolStripMenuItem
            // 
            this.enumsToolStripMenuItem.Name = "enumsToolStripMenuItem";
            this.enumsToolStripMenuItem.Size = new System.Drawing.Size(122, 22);
            this.enumsToolStripMenuItem.Text = "Enums";
            this.enumsToolStripMenuItem.Click += new System.EventHandler(this.enumsToolStripMenuItem_Click);
            // 
            // allDataToolStripMenuItem
            // 
            this.allDataToolStripMenuItem.Name = "allDataToolStripMenuItem";
            this.allDataToolStripMenuItem.Size = new System.Drawing.Size(122, 22);
            this.allDataToolStripMenuItem.Text = "All Data";
            this.allDataToolStripMenuItem.Click += new System.EventHandler(this.allDataToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(116, 6);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("exitToolStripMenuItem.Image")));
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new System.Drawing.Size(119, 22);
            this.exitToolStripMenuItem.Text = "&Exit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // editToolStripMenuItem
            // 
            this.editToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.installNewToolStripMenuItem,
            this.deleteExistingToolStripMenuItem});
            this.editToolStripMenuItem.Name = "editToolStripMenuItem";
            this.editToolStripMenuItem.Size = new System.Drawing.Size(53, 20);
            this.editToolStripMenuItem.Text = "&Model";
            // 
            // installNewToolStripMenuItem
            // 
            this.installNewToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("installNewToolStripMenuItem.Image")));
            this.installNewToolStripMenuItem.Name = "installNewToolStripMenuItem";
            this.installNewToolStripMenuItem.Size = new System.Drawing.Size(159, 22);
            this.installNewToolStripMenuItem.Text = "&Install New...";
            this.installNewToolStripMenuItem.Click += new System.EventHandler(this.installNewToolStripMenuItem_Click);
            // 
            // deleteExistingToolStripMenuItem
            // 
            this.deleteExistingToolStripMenuItem.Name = "deleteExistingToolStripMenuItem";
            this.deleteExistingToolStripMenuItem.Size = new System.Drawing.Size(159, 22);
            this.deleteExistingToolStripMenuItem.Text = "&Delete Existing...";
            this.deleteExistingToolStripMenuItem.Click += new System.EventHandler(this.deleteExistingToolStripMenuItem_Click);
            // 
            // toolsToolStripMenuItem
            // 
            this.toolsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.optionsToolStripMenuItem,
            this.toolStripSeparator3});
            this.toolsToolStripMenuItem.Name = "toolsToolStripMenuItem";
            this.toolsToolStripMenuItem.Size = new System.Drawing.Size(48, 20);
            this.toolsToolStripMenuItem.Text = "&Tools";
            // 
            // optionsToolStripMenuItem
            // 
            this.optionsToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("optionsToolStripMenuItem.Image")));
            this.optionsToolStripMenuItem.Name = "optionsToolStripMenuItem";
            this.optionsToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.optionsToolStripMenuItem.Text = "&Options...";
            this.optionsToolStripMenuItem.Click += new System.EventHandler(this.optionsToolStripMenuItem_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(149, 6);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.aboutToolStripMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(44, 20);
            this.helpToolStripMenuItem.Text = "&Help";
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Size = new System.Drawing.Size(116, 22);
            this.aboutToolStripMenuItem.Text = "&About...";
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            // 
            // toolStrip_Item
            // 
            this.toolStrip_Item.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStrip_Item.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsb_Item_Add,
            this.tsb_Item_Delete,
            this.tsb_Export,
            this.toolStripSeparator5,
            this.tsb_ReportsView,
            this.tsb_TreeView});
            this.toolStrip_Item.Location = new System.Drawing.Point(3, 24);
            this.toolStrip_Item.Name = "toolStrip_Item";
            this.toolStrip_Item.Size = new System.Drawing.Size(229, 25);
            this.toolStrip_Item.TabIndex = 2;
            // 
            // tsb_Item_Add
            // 
            this.tsb_Item_Add.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsb_Item_Add.Image = ((System.Drawing.Image)(resources.GetObject("tsb_Item_Add.Image")));
            this.tsb_Item_Add.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsb_Item_Add.Name = "tsb_Item_Add";
            this.tsb_Item_Add.Size = new System.Drawing.Size(23, 22);
            this.tsb_Item_Add.Text = "Add New";
            this.tsb_Item_Add.Click += new System.EventHandler(this.tsb_Item_Add_Click);
            // 
            // tsb_Item_Delete
            // 
            this.tsb_Item_Delete.BackColor = System.Drawing.SystemColors.Control;
            this.tsb_Item_Delete.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsb_Item_Delete.Image = ((System.Drawing.Image)(resources.GetObject("tsb_Item_Delete.Image")));
            this.tsb_Item_Delete.ImageTransparentColor = System.Drawing.Color.Black;
            this.tsb_Item_Delete.Name = "tsb_Item_Delete";
            this.tsb_Item_Delete.Size = new System.Drawing.Size(23, 22);
            this.tsb_Item_Delete.Text = "Delete Selected";
            this.tsb_Item_Delete.Click += new System.EventHandler(this.tsb_Item_Delete_Click);
            // 
            // tsb_Export
            // 
            this.tsb_Export.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsb_Export.Image = ((System.Drawing.Image)(resources.GetObject("tsb_Export.Image")));
            this.tsb_Export.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsb_Export.Name = "tsb_Export";
            this.tsb_Export.Size = new System.Drawing.Size(23, 22);
            this.tsb_Export.Text = "Export";
            this.tsb_Export.Click += new System.EventHandler(this.tsb_Export_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(6, 25);
            // 
            // tsb_ReportsView
            // 
            this.tsb_ReportsView.Image = ((System.Drawing.Image)(resources.GetObject("tsb_ReportsView.Image")));
            this.tsb_ReportsView.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsb_ReportsView.Name = "tsb_ReportsView";
            this.tsb_ReportsView.Size = new System.Drawing.Size(67, 22);
            this.tsb_ReportsView.Text = "Reports";
            this.tsb_ReportsView.Click += new System.EventHandler(this.tsb_ReportsView_Click);
            // 
            // tsb_TreeView
            // 
            this.tsb_TreeView.Enabled = false;
            this.tsb_TreeView.Image = ((System.Drawing.Image)(resources.GetObject("tsb_TreeView.Image")));
            this.tsb_TreeView.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsb_TreeView.Name = "tsb_TreeView";
            this.tsb_TreeView.Size = new System.Drawing.Size(75, 22);
            this.tsb_TreeView.Text = "TreeView";
            this.tsb_TreeView.Click += new System.EventHandler(this.tsb_TreeView_Click);
            // 
            // toolStrip_Control
            // 
            this.toolStrip_Control.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStrip_Control.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsb_Control_Save,
            this.tsb_Control_Cancel});
            this.toolStrip_Control.Location = new System.Drawing.Point(92, 49);
            this.toolStrip_Control.Name = "toolStrip_Control";
            this.toolStrip_Control.Size = new System.Drawing.Size(58, 25);
            this.toolStrip_Control.TabIndex = 1;
            // 
            // tsb_Control_Save
            // 
            this.tsb_Control_Save.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsb_Control_Save.Image = ((System.Drawing.Image)(resources.GetObject("tsb_Control_Save.Image")));
            this.tsb_Control_Save.ImageTransparentColor = System.Drawing.Color.Black;
            this.tsb_Control_Save.Name = "tsb_Control_Save";
            this.tsb_Control_Save.Size = new System.Drawing.Size(23, 22);
            this.tsb_Control_Save.Text = "Save Changes";
            this.tsb_Control_Save.Click += new System.EventHandler(this.tsb_Control_Save_Click);
            // 
            // tsb_Control_Cancel
            // 
            this.tsb_Control_Cancel.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsb_Control_Cancel.Image = ((System.Drawing.Image)(resources.GetObject("tsb_Control_Cancel.Image")));
            this.tsb_Control_Cancel.ImageTransparentColor = System.Drawing.Color.White;
            this.tsb_Control_Cancel.Name = "tsb_Control_Cancel";
            this.tsb_Control_Cancel.Size = new System.Drawing.Size(23, 22);
            this.tsb_Control_Cancel.Text = "Cancel Changes";
            this.tsb_Control_Cancel.Click += new System.EventHandler(this.tsb_Control_Cancel_Click);
            // 
            // lb_Reports
            // 
            this.lb_Reports.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lb_Reports.Location = new System.Drawing.Point(0, 0);
            this.lb_Reports.Name = "lb_Reports";
            this.lb_Reports.Size = new System.Drawing.Size(120, 95);
            this.lb_Reports.TabIndex = 0;
            this.lb_Reports.SelectedIndexChanged += new System.EventHandler(this.lb_Reports_SelectedIndexChanged);
            // 
            // reportViewer1
            // 
            this.reportViewer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.reportViewer1.Location = new System.Drawing.Point(0, 0);
            this.reportViewer1.Name = "reportViewer1";
            this.reportViewer1.Size = new System.Drawing.Size(556, 443);
            this.reportViewer1.TabIndex = 0;
            // 
            // BrineBex
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(722, 539);
            this.Controls.Add(this.toolStripContainer1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "BrineBex";
            this.Text = "BrineBex";
            this.Load += new System.EventHandler(this.BrineBex_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.BrineBex_FormClosing);
            this.toolStripContainer1.BottomToolStripPanel.ResumeLayout(false);
            this.toolStripContainer1.BottomToolStripPanel.PerformLayout();
            this.toolStripContainer1.ContentPanel.ResumeLayout(false);
            this.toolStripContainer1.TopToolStripPanel.ResumeLayout(false);
            this.toolStripContainer1.TopToolStripPanel.PerformLayout();
            this.toolStripContainer1.ResumeLayout(false);
            this.toolStripContainer1.PerformLayout();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.toolStrip_Item.ResumeLayout(false);
            this.toolStrip_Item.PerformLayout();
            this.toolStrip_Control.ResumeLayout(false);
            this.toolStrip_Control.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.ToolStripContainer toolStripContainer1;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.TreeView treeView_Folders;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem editToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStrip toolStrip_Control;
        private System.Windows.Forms.ToolStripButton tsb_Control_Save;
        private System.Windows.Forms.ToolStripButton tsb_Control_Cancel;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.ToolStripMenuItem openToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem closeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem recentToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem optionsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
        private System.Windows.Forms.ToolStrip toolStrip_Item;
        private System.Windows.Forms.ToolStripButton tsb_Item_Add;
        private System.Windows.Forms.ToolStripButton tsb_Item_Delete;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripButton tsb_Export;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem importToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exportToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem selectionToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem enumsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem allDataToolStripMenuItem;
        private System.Windows.Forms.ToolStripButton tsb_ReportsView;
        private System.Windows.Forms.ToolStripButton tsb_TreeView;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ListBox lb_Reports;
        private System.Windows.Forms.ToolStripMenuItem installNewToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem deleteExistingToolStripMenuItem;
        private Microsoft.Reporting.WinForms.ReportViewer reportViewer1;
    }
}
