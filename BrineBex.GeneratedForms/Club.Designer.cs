namespace BrineBex.GeneratedForms
{
    partial class Club
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lbl_Name = new System.Windows.Forms.Label();
            this.tb_Name = new System.Windows.Forms.TextBox();
            this.lbl_Abbrev = new System.Windows.Forms.Label();
            this.tb_Abbrev = new System.Windows.Forms.TextBox();
            this.lbl_URL = new System.Windows.Forms.Label();
            this.tb_URL = new System.Windows.Forms.TextBox();
            this.lbl_LogoURL = new System.Windows.Forms.Label();
            this.tb_LogoURL = new System.Windows.Forms.TextBox();
            this.lbl_PhoneNumber = new System.Windows.Forms.Label();
            this.tb_PhoneNumber = new System.Windows.Forms.TextBox();
            this.lbl_FaxNumber = new System.Windows.Forms.Label();
            this.tb_FaxNumber = new System.Windows.Forms.TextBox();
            this.lbl_Details = new System.Windows.Forms.Label();
            this.tb_Details = new System.Windows.Forms.TextBox();
            this.lbl_IsManaged = new System.Windows.Forms.Label();
            this.chkb_IsManaged = new System.Windows.Forms.CheckBox();
            this._tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.b_Browse = new System.Windows.Forms.Button();
            this.b_SendEmail = new System.Windows.Forms.Button();
            this.pb_Logo = new System.Windows.Forms.PictureBox();
            this._splitContainer = new System.Windows.Forms.SplitContainer();
            this._tableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pb_Logo)).BeginInit();
            this._splitContainer.Panel1.SuspendLayout();
            this._splitContainer.Panel2.SuspendLayout();
            this._splitContainer.SuspendLayout();
            this.SuspendLayout();
            // 
            // lbl_Name
            // 
            this.lbl_Name.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lbl_Name.AutoSize = true;
            this.lbl_Name.Location = new System.Drawing.Point(48, 0);
            this.lbl_Name.Name = "lbl_Name";
            this.lbl_Name.Size = new System.Drawing.Size(35, 13);
            this.lbl_Name.TabIndex = 0;
            this.lbl_Name.Text = "Name";
            // 
            // tb_Name
            // 
            this.tb_Name.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tb_Name.Location = new System.Drawing.Point(89, 3);
            this.tb_Name.MaxLength = 255;
            this.tb_Name.Multiline = true;
            this.tb_Name.Name = "tb_Name";
            this.tb_Name.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.tb_Name.Size = new System.Drawing.Size(250, 60);
            this.tb_Name.TabIndex = 1;
            this.tb_Name.TextChanged += new System.EventHandler(this.GenericItem_Changed);
            // 
            // lbl_Abbrev
            // 
            this.lbl_Abbrev.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lbl_Abbrev.AutoSize = true;
            this.lbl_Abbrev.Location = new System.Drawing.Point(39, 66);
            this.lbl_Abbrev.Name = "lbl_Abbrev";
            this.lbl_Abbrev.Size = new System.Drawing.Size(44, 13);
            this.lbl_Abbrev.TabIndex = 2;
            this.lbl_Abbrev.Text = "Abbrev.";
            // 
            // tb_Abbrev
            // 
            this.tb_Abbrev.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tb_Abbrev.Location = new System.Drawing.Point(89, 69);
            this.tb_Abbrev.MaxLength = 255;
            this.tb_Abbrev.Name = "tb_Abbrev";
            this.tb_Abbrev.Size = new System.Drawing.Size(250, 20);
            this.tb_Abbrev.TabIndex = 3;
            this.tb_Abbrev.TextChanged += new System.EventHandler(this.GenericItem_Changed);
            // 
            // lbl_URL
            // 
            this.lbl_URL.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lbl_URL.AutoSize = true;
            this.lbl_URL.Location = new System.Drawing.Point(54, 92);
            this.lbl_URL.Name = "lbl_URL";
            this.lbl_URL.Size = new System.Drawing.Size(29, 13);
            this.lbl_URL.TabIndex = 4;
            this.lbl_URL.Text = "URL";
            // 
            // tb_URL
            // 
            this.tb_URL.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tb_URL.Location = new System.Drawing.Point(89, 95);
            this.tb_URL.MaxLength = 255;
            this.tb_URL.Name = "tb_URL";
            this.tb_URL.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.tb_URL.Size = new System.Drawing.Size(250, 20);
            this.tb_URL.TabIndex = 5;
            this.tb_URL.TextChanged += new System.EventHandler(this.GenericItem_Changed);
            // 
            // lbl_LogoURL
            // 
            this.lbl_LogoURL.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lbl_LogoURL.AutoSize = true;
            this.lbl_LogoURL.Location = new System.Drawing.Point(3, 118);
            this.lbl_LogoURL.Name = "lbl_LogoURL";
            this.lbl_LogoURL.Size = new System.Drawing.Size(80, 13);
            this.lbl_LogoURL.TabIndex = 6;
            this.lbl_LogoURL.Text = "Club Logo URL";
            // 
            // tb_LogoURL
            // 
            this.tb_LogoURL.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tb_LogoURL.Location = new System.Drawing.Point(89, 121);
            this.tb_LogoURL.MaxLength = 255;
            this.tb_LogoURL.Name = "tb_LogoURL";
            this.tb_LogoURL.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.tb_LogoURL.Size = new System.Drawing.Size(250, 20);
            this.tb_LogoURL.TabIndex = 7;
            this.tb_LogoURL.TextChanged += new System.EventHandler(this.tb_LogoURL_TextChanged);
            // 
            // lbl_PhoneNumber
            // 
            this.lbl_PhoneNumber.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lbl_PhoneNumber.AutoSize = true;
            this.lbl_PhoneNumber.Location = new System.Drawing.Point(5, 147);
            this.lbl_PhoneNumber.Name = "lbl_PhoneNumber";
            this.lbl_PhoneNumber.Size = new System.Drawing.Size(78, 13);
            this.lbl_PhoneNumber.TabIndex = 8;
            this.lbl_PhoneNumber.Text = "Phone Number";
            // 
            // tb_PhoneNumber
            // 
            this.tb_PhoneNumber.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tb_PhoneNumber.Location = new System.Drawing.Point(89, 150);
            this.tb_PhoneNumber.MaxLength = 255;
            this.tb_PhoneNumber.Name = "tb_PhoneNumber";
            this.tb_PhoneNumber.Size = new System.Drawing.Size(250, 20);
            this.tb_PhoneNumber.TabIndex = 9;
            this.tb_PhoneNumber.TextChanged += new System.EventHandler(this.GenericItem_Changed);
            // 
            // lbl_FaxNumber
            // 
            this.lbl_FaxNumber.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lbl_FaxNumber.AutoSize = true;
            this.lbl_FaxNumber.Location = new System.Drawing.Point(19, 173);
            this.lbl_FaxNumber.Name = "lbl_FaxNumber";
            this.lbl_FaxNumber.Size = new System.Drawing.Size(64, 13);
            this.lbl_FaxNumber.TabIndex = 10;
            this.lbl_FaxNumber.Text = "Fax Number";
            // 
            // tb_FaxNumber
            // 
            this.tb_FaxNumber.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tb_FaxNumber.Location = new System.Drawing.Point(89, 176);
            this.tb_FaxNumber.MaxLength = 255;
            this.tb_FaxNumber.Name = "tb_FaxNumber";
            this.tb_FaxNumber.Size = new System.Drawing.Size(250, 20);
            this.tb_FaxNumber.TabIndex = 11;
            this.tb_FaxNumber.TextChanged += new System.EventHandler(this.GenericItem_Changed);
            // 
            // lbl_Details
            // 
            this.lbl_Details.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lbl_Details.AutoSize = true;
            this.lbl_Details.Location = new System.Drawing.Point(44, 199);
            this.lbl_Details.Name = "lbl_Details";
            this.lbl_Details.Size = new System.Drawing.Size(39, 13);
            this.lbl_Details.TabIndex = 12;
            this.lbl_Details.Text = "Details";
            // 
            // tb_Details
            // 
            this.tb_Details.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tb_Details.Location = new System.Drawing.Point(89, 202);
            this.tb_Details.MaxLength = 255;
            this.tb_Details.Multiline = true;
            this.tb_Details.Name = "tb_Details";
            this.tb_Details.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.tb_Details.Size = new System.Drawing.Size(250, 60);
            this.tb_Details.TabIndex = 13;
            this.tb_Details.TextChanged += new System.EventHandler(this.GenericItem_Changed);
            // 
            // lbl_IsManaged
            // 
            this.lbl_IsManaged.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lbl_IsManaged.AutoSize = true;
            this.lbl_IsManaged.Location = new System.Drawing.Point(7, 265);
            this.lbl_IsManaged.Name = "lbl_IsManaged";
            this.lbl_IsManaged.Size = new System.Drawing.Size(76, 13);
            this.lbl_IsManaged.TabIndex = 14;
            this.lbl_IsManaged.Text = "Managed Club";
            // 
            // chkb_IsManaged
            // 
            this.chkb_IsManaged.Checked = true;
            this.chkb_IsManaged.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkb_IsManaged.Location = new System.Drawing.Point(89, 268);
            this.chkb_IsManaged.Name = "chkb_IsManaged";
            this.chkb_IsManaged.Size = new System.Drawing.Size(250, 20);
            this.chkb_IsManaged.TabIndex = 15;
            this.chkb_IsManaged.CheckedChanged += new System.EventHandler(this.chkb_IsManaged_CheckedChanged);
            // 
            // _tableLayoutPanel
            // 
            this._tableLayoutPanel.AutoScroll = true;
            this._tableLayoutPanel.AutoSize = true;
            this._tableLayoutPanel.ColumnCount = 3;
            this._tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._tableLayoutPanel.Controls.Add(this.lbl_Name, 0, 0);
            this._tableLayoutPanel.Controls.Add(this.tb_Name, 1, 0);
            this._tableLayoutPanel.Controls.Add(this.lbl_Abbrev, 0, 1);
            this._tableLayoutPanel.Controls.Add(this.tb_Abbrev, 1, 1);
            this._tableLayoutPanel.Controls.Add(this.lbl_URL, 0, 2);
            this._tableLayoutPanel.Controls.Add(this.tb_URL, 1, 2);
            this._tableLayoutPanel.Controls.Add(this.lbl_LogoURL, 0, 3);
            this._tableLayoutPanel.Controls.Add(this.tb_LogoURL, 1, 3);
            this._tableLayoutPanel.Controls.Add(this.lbl_PhoneNumber, 0, 4);
            this._tableLayoutPanel.Controls.Add(this.tb_PhoneNumber, 1, 4);
            this._tableLayoutPanel.Controls.Add(this.lbl_FaxNumber, 0, 5);
            this._tableLayoutPanel.Controls.Add(this.tb_FaxNumber, 1, 5);
            this._tableLayoutPanel.Controls.Add(this.lbl_Details, 0, 6);
            this._tableLayoutPanel.Controls.Add(this.tb_Details, 1, 6);
            this._tableLayoutPanel.Controls.Add(this.lbl_IsManaged, 0, 7);
            this._tableLayoutPanel.Controls.Add(this.chkb_IsManaged, 1, 7);
            this._tableLayoutPanel.Controls.Add(this.b_Browse, 2, 3);
            this._tableLayoutPanel.Controls.Add(this.b_SendEmail, 1, 8);
            this._tableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this._tableLayoutPanel.Name = "_tableLayoutPanel";
            this._tableLayoutPanel.RowCount = 11;
            this._tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tableLayoutPanel.Size = new System.Drawing.Size(475, 398);
            this._tableLayoutPanel.TabIndex = 0;
            // 
            // b_Browse
            // 
            this.b_Browse.Location = new System.Drawing.Point(345, 121);
            this.b_Browse.Name = "b_Browse";
            this.b_Browse.Size = new System.Drawing.Size(75, 23);
            this.b_Browse.TabIndex = 17;
            this.b_Browse.Text = "Browse";
            this.b_Browse.UseVisualStyleBackColor = true;
            this.b_Browse.Click += new System.EventHandler(this.b_Browse_Click);
            // 
            // b_SendEmail
            // 
            this.b_SendEmail.Location = new System.Drawing.Point(89, 352);
            this.b_SendEmail.Name = "b_SendEmail";
            this.b_SendEmail.Size = new System.Drawing.Size(135, 23);
            this.b_SendEmail.TabIndex = 22;
            this.b_SendEmail.Text = "Send Email...";
            this.b_SendEmail.UseVisualStyleBackColor = true;
            this.b_SendEmail.Click += new System.EventHandler(this.b_SendEmail_Click);
            // 
            // pb_Logo
            // 
            this.pb_Logo.Dock = System.Windows.Forms.DockStyle.Top;
            this.pb_Logo.Location = new System.Drawing.Point(0, 0);
            this.pb_Logo.Name = "pb_Logo";
            this.pb_Logo.Size = new System.Drawing.Size(105, 150);
            this.pb_Logo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pb_Logo.TabIndex = 16;
            this.pb_Logo.TabStop = false;
            // 
            // _splitContainer
            // 
            this._splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this._splitContainer.Location = new System.Drawing.Point(0, 0);
            this._splitContainer.Name = "_splitContainer";
            // 
            // _splitContainer.Panel1
            // 
            this._splitContainer.Panel1.Controls.Add(this._tableLayoutPanel);
            // 
            // _splitContainer.Panel2
            // 
            this._splitContainer.Panel2.Controls.Add(this.pb_Logo);
            this._splitContainer.Size = new System.Drawing.Size(584, 398);
            this._splitContainer.SplitterDistance = 475;
            this._splitContainer.TabIndex = 0;
            // 
            // Club
            // 
            this.Controls.Add(this._splitContainer);
            this.Name = "Club";
            this.Size = new System.Drawing.Size(584, 398);
            this._tableLayoutPanel.ResumeLayout(false);
            this._tableLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pb_Logo)).EndInit();
            this._splitContainer.Panel1.ResumeLayout(false);
            this._splitContainer.Panel1.PerformLayout();
            this._splitContainer.Panel2.ResumeLayout(false);
            this._splitContainer.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Label lbl_Name;
        private System.Windows.Forms.TextBox tb_Name;
        private System.Windows.Forms.Label lbl_Abbrev;
        private System.Windows.Forms.TextBox tb_Abbrev;
        private System.Windows.Forms.Label lbl_URL;
        private System.Windows.Forms.TextBox tb_URL;
        private System.Windows.Forms.Label lbl_LogoURL;
        private System.Windows.Forms.TextBox tb_LogoURL;
        private System.Windows.Forms.Label lbl_PhoneNumber;
        private System.Windows.Forms.TextBox tb_PhoneNumber;
        private System.Windows.Forms.Label lbl_FaxNumber;
        private System.Windows.Forms.TextBox tb_FaxNumber;
        private System.Windows.Forms.Label lbl_Details;
        private System.Windows.Forms.TextBox tb_Details;
        private System.Windows.Forms.Label lbl_IsManaged;
        private System.Windows.Forms.CheckBox chkb_IsManaged;
        private System.Windows.Forms.SplitContainer _splitContainer;
        private System.Windows.Forms.PictureBox pb_Logo;
        private System.Windows.Forms.Button b_Browse;
        private System.Windows.Forms.Button b_SendEmail;
        private System.Windows.Forms.TableLayoutPanel _tableLayoutPanel;
    }
}
