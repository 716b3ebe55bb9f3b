using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;

namespace BrineBex.GeneratedForms
{
    public class Club : UserControl
    {
        #region Fields

        // Label: lbl_Name, Control: tb_Name
        private Label lbl_Name;
        private TextBox tb_Name;

        // Label: lbl_Abbrev, Control: tb_Abbrev
        private Label lbl_Abbrev;
        private TextBox tb_Abbrev;

        // Label: lbl_URL, Control: tb_URL
        private Label lbl_URL;
        private TextBox tb_URL;

        // Label: lbl_LogoURL, Control: tb_LogoURL
        private Label lbl_LogoURL;
        private TextBox tb_LogoURL;

        // Label: lbl_PhoneNumber, Control: tb_PhoneNumber
        private Label lbl_PhoneNumber;
        private TextBox tb_PhoneNumber;

        // Label: lbl_FaxNumber, Control: tb_FaxNumber
        private Label lbl_FaxNumber;
        private TextBox tb_FaxNumber;

        // Label: lbl_Details, Control: tb_Details
        private Label lbl_Details;
        private TextBox tb_Details;

        // Label: lbl_IsManaged, Control: chkb_IsManaged
        private Label lbl_IsManaged;
        private CheckBox chkb_IsManaged;

        private TableLayoutPanel _tableLayoutPanel;

        #endregion // Fields

        #region Construction

        public Club() : base()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Expects at least nine elements, and index 0 is not read. Indices 1 and 2 must hold
        /// strings and index 8 a bool, because they are cast without a DBNull check.
        /// </summary>
        public Club(object[] data)
            : this()
        {
            tb_Name.Text = (string)data[1];
            tb_Abbrev.Text = (string)data[2];
            // Indices 3 to 7 may hold DBNull, which shows as a blank box. They must not be null,
            // or GetType throws.
            tb_URL.Text = data[3].GetType().Equals(typeof(DBNull)) ? string.Empty : (string)data[3];
            tb_LogoURL.Text = data[4].GetType().Equals(typeof(DBNull)) ? string.Empty : (string)data[4];
            tb_PhoneNumber.Text = data[5].GetType().Equals(typeof(DBNull)) ? string.Empty : (string)data[5];
            tb_FaxNumber.Text = data[6].GetType().Equals(typeof(DBNull)) ? string.Empty : (string)data[6];
            tb_Details.Text = data[7].GetType().Equals(typeof(DBNull)) ? string.Empty : (string)data[7];
            chkb_IsManaged.Checked = (bool)data[8];
        }

        #endregion // Construction

        #region Designer

        private void InitializeComponent()
        {
            lbl_Name = new System.Windows.Forms.Label();
            tb_Name = new System.Windows.Forms.TextBox();
            lbl_Abbrev = new System.Windows.Forms.Label();
            tb_Abbrev = new System.Windows.Forms.TextBox();
            lbl_URL = new System.Windows.Forms.Label();
            tb_URL = new System.Windows.Forms.TextBox();
            lbl_LogoURL = new System.Windows.Forms.Label();
            tb_LogoURL = new System.Windows.Forms.TextBox();
            lbl_PhoneNumber = new System.Windows.Forms.Label();
            tb_PhoneNumber = new System.Windows.Forms.TextBox();
            lbl_FaxNumber = new System.Windows.Forms.Label();
            tb_FaxNumber = new System.Windows.Forms.TextBox();
            lbl_Details = new System.Windows.Forms.Label();
            tb_Details = new System.Windows.Forms.TextBox();
            lbl_IsManaged = new System.Windows.Forms.Label();
            chkb_IsManaged = new System.Windows.Forms.CheckBox();
            _tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            _tableLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // _tableLayoutPanel
            // 
            _tableLayoutPanel.ColumnCount = 2;
            _tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            _tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            _tableLayoutPanel.Controls.Add(this.lbl_Name, 0, 0);
            _tableLayoutPanel.Controls.Add(this.tb_Name, 1, 0);
            _tableLayoutPanel.Controls.Add(this.lbl_Abbrev, 0, 1);
            _tableLayoutPanel.Controls.Add(this.tb_Abbrev, 1, 1);
            _tableLayoutPanel.Controls.Add(this.lbl_URL, 0, 2);
            _tableLayoutPanel.Controls.Add(this.tb_URL, 1, 2);
            _tableLayoutPanel.Controls.Add(this.lbl_LogoURL, 0, 3);
            _tableLayoutPanel.Controls.Add(this.tb_LogoURL, 1, 3);
            _tableLayoutPanel.Controls.Add(this.lbl_PhoneNumber, 0, 4);
            _tableLayoutPanel.Controls.Add(this.tb_PhoneNumber, 1, 4);
            _tableLayoutPanel.Controls.Add(this.lbl_FaxNumber, 0, 5);
            _tableLayoutPanel.Controls.Add(this.tb_FaxNumber, 1, 5);
            _tableLayoutPanel.Controls.Add(this.lbl_Details, 0, 6);
            _tableLayoutPanel.Controls.Add(this.tb_Details, 1, 6);
            _tableLayoutPanel.Controls.Add(this.lbl_IsManaged, 0, 7);
            _tableLayoutPanel.Controls.Add(this.chkb_IsManaged, 1, 7);
            _tableLayoutPanel.RowCount = 9;
            _tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            _tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            _tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            _tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            _tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            _tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            _tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            _tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            _tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            _tableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            _tableLayoutPanel.Name = "_tableLayoutPanel";
            _tableLayoutPanel.AutoSize = true;
            _tableLayoutPanel.TabIndex = 0;
            // 
            // lbl_Name
            // 
            this.lbl_Name.Name = "lbl_Name";
            this.lbl_Name.Text = "Name";
            this.lbl_Name.AutoSize = true;
            this.lbl_Name.TabIndex = 0;
            // 
            // tb_Name
            // 
            this.tb_Name.Name = "tb_Name";
            this.tb_Name.Multiline = true;
            this.tb_Name.Size = new System.Drawing.Size(250, 60);
            this.tb_Name.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.tb_Name.TabIndex = 1;
            // 
            // lbl_Abbrev
            // 
            this.lbl_Abbrev.Name = "lbl_Abbrev";
            this.lbl_Abbrev.Text = "Abbrev";
            this.lbl_Abbrev.AutoSize = true;
            this.lbl_Abbrev.TabIndex = 2;
            // 
            // tb_Abbrev
            // 
            this.tb_Abbrev.Name = "tb_Abbrev";
            this.tb_Abbrev.Multiline = false;
            this.tb_Abbrev.Size = new System.Drawing.Size(250, 20);
            this.tb_Abbrev.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.tb_Abbrev.TabIndex = 3;
            // 
            // lbl_URL
            // 
            this.lbl_URL.Name = "lbl_URL";
            this.lbl_URL.Text = "URL";
            this.lbl_URL.AutoSize = true;
            this.lbl_URL.TabIndex = 4;
            // 
            // tb_URL
            // 
            this.tb_URL.Name = "tb_URL";
            this.tb_URL.Multiline = true;
            this.tb_URL.Size = new System.Drawing.Size(250, 60);
            this.tb_URL.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.tb_URL.TabIndex = 5;
            // 
            // lbl_LogoURL
            // 
            this.lbl_LogoURL.Name = "lbl_LogoURL";
            this.lbl_LogoURL.Text = "LogoURL";
            this.lbl_LogoURL.AutoSize = true;
            this.lbl_LogoURL.TabIndex = 6;
            // 
            // tb_LogoURL
            // 
            this.tb_LogoURL.Name = "tb_LogoURL";
            this.tb_LogoURL.Multiline = true;
            this.tb_LogoURL.Size = new System.Drawing.Size(250, 60);
            this.tb_LogoURL.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.tb_LogoURL.TabIndex = 7;
            // 
            // lbl_PhoneNumber
            // 
            this.lbl_PhoneNumber.Name = "lbl_PhoneNumber";
            this.lbl_PhoneNumber.Text = "PhoneNumber";
            this.lbl_PhoneNumber.AutoSize = true;
            this.lbl_PhoneNumber.TabIndex = 8;
            // 
            // tb_PhoneNumber
            // 
            this.tb_PhoneNumber.Name = "tb_PhoneNumber";
            this.tb_PhoneNumber.Multiline = true;
            this.tb_PhoneNumber.Size = new System.Drawing.Size(250, 60);
            this.tb_PhoneNumber.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.tb_PhoneNumber.TabIndex = 9;
            // 
            // lbl_FaxNumber
            // 
            this.lbl_FaxNumber.Name = "lbl_FaxNumber";
            this.lbl_FaxNumber.Text = "FaxNumber";
            this.lbl_FaxNumber.AutoSize = true;
            this.lbl_FaxNumber.TabIndex = 10;
            // 
            // tb_FaxNumber
            // 
            this.tb_FaxNumber.Name = "tb_FaxNumber";
            this.tb_FaxNumber.Multiline = true;
            this.tb_FaxNumber.Size = new System.Drawing.Size(250, 60);
            this.tb_FaxNumber.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.tb_FaxNumber.TabIndex = 11;
            // 
            // lbl_Details
            // 
            this.lbl_Details.Name = "lbl_Details";
            this.lbl_Details.Text = "Details";
            this.lbl_Details.AutoSize = true;
            this.lbl_Details.TabIndex = 12;
            // 
            // tb_Details
            // 
            this.tb_Details.Name = "tb_Details";
            this.tb_Details.Multiline = true;
            this.tb_Details.Size = new System.Drawing.Size(250, 60);
            this.tb_Details.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.tb_Details.TabIndex = 13;
            // 
            // lbl_IsManaged
            // 
            this.lbl_IsManaged.Name = "lbl_IsManaged";
            this.lbl_IsManaged.Text = "IsManaged";
            this.lbl_IsManaged.AutoSize = true;
            this.lbl_IsManaged.TabIndex = 14;
            // 
            // chkb_IsManaged
            // 
            this.chkb_IsManaged.Name = "chkb_IsManaged";
            this.chkb_IsManaged.Checked = true;
            this.chkb_IsManaged.Size = new System.Drawing.Size(250, 20);
            this.chkb_IsManaged.TabIndex = 15;
            // 
            // Club
            // 
            this.Controls.Add(this._tableLayoutPanel);
            this.Name = "Club";
            _tableLayoutPanel.ResumeLayout(false);
            _tableLayoutPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion // Designer

        /// <summary>
        /// Returns each value one position lower than the constructor reads it, with no leading
        /// slot. For example, the name is at 0 here but at 1 there. Blank fields come back as empty
        /// strings, never as DBNull.
        /// </summary>
        public virtual object[] Save()
        {
            object[] data = new object[8];
            data[0] = tb_Name.Text;
            data[1] = tb_Abbrev.Text;
            data[2] = tb_URL.Text;
            data[3] = tb_LogoURL.Text;
            data[4] = tb_PhoneNumber.Text;
            data[5] = tb_FaxNumber.Text;
            data[6] = tb_Details.Text;
            data[7] = chkb_IsManaged.Checked;
            return data;
        }
    }
}
