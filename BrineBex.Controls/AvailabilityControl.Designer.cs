using System;
using System.Drawing;
using System.Windows.Forms;

namespace BrineBex.Controls
{
    partial class AvailabilityControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private BrineBex.Controls.AvailabilityContactCollection contacts = new AvailabilityContactCollection( );
        private System.Windows.Forms.TableLayoutPanel table_base;
        private System.Windows.Forms.Panel panel_mode;
        private System.Windows.Forms.Panel panel_date;
        private System.Windows.Forms.Button b_Date_Next;
        private System.Windows.Forms.Button b_Date_Prev;
        private System.Windows.Forms.TableLayoutPanel table_body;
        private System.Windows.Forms.Label[] lbls_header = new System.Windows.Forms.Label[0];
        private System.Windows.Forms.Label[] lbls_row_names = new System.Windows.Forms.Label[0];
        private System.Windows.Forms.TableLayoutPanel table_header;
        private AvailabilityPanel[ ] panels_rows = new AvailabilityPanel[0];
        private System.Windows.Forms.Button b_Mode_Year;
        private System.Windows.Forms.Button b_Mode_Month;
        private System.Windows.Forms.Button b_Mode_Day;
        private System.Windows.Forms.Button b_Mode_Week;
        private System.Windows.Forms.DateTimePicker dtp_Date;
        private System.Windows.Forms.Button b_GoTo;
        private System.DateTime start_date = DateTime.Now;
        private AvailabilityMode mode = AvailabilityMode.Week;
        private bool mutil_select = false;
        private bool allow_edit = true;
        private bool allow_add = true;
        private bool allow_delete = true;
        private Color row_background = Color.AliceBlue;
        private Color row_foreground = Color.Black;
        private Color row_alternate_background = Color.White;
        private Color row_alternate_foreground = Color.Black;
        private Font row_font = DefaultFont;
        private Color header_background = SystemColors.GradientActiveCaption;
        private Color header_foreground = Color.DarkBlue;
        private Color selection_background = Color.Black;
        private Color selection_foreground = Color.White;
        private Font header_font = DefaultFont;
        private BorderStyle header_border_style = BorderStyle.None;
        private Point hit_location = new Point( -1 , -1 );


        public bool AllowUserToAddContacts
        {
            get { return allow_add; }
            set { allow_add = value; }
        }

        public bool AllowUserToEditContacts
        {
            get { return allow_edit; }
            set { allow_edit = value; }
        }

        public bool AllowUserToDeleteContacts
        {
            get { return allow_delete; }
            set { allow_delete = value; }
        }

        public bool MutilSelect
        {
            get { return mutil_select; }
            set { mutil_select = value; }
        }

        public Color RowBackgroundColor
        {
            get { return row_background; }
            set { row_background = value; }
        }

        public Color AlternateRowBackgroundColor
        {
            get { return row_alternate_background; }
            set { row_alternate_background = value; }
        }

        public Color RowColor
        {
            get { return row_foreground; }
            set { row_foreground = value; }
        }

        public Color AlternateRowColor
        {
            get { return row_alternate_foreground; }
            set { row_alternate_foreground = value; }
        }

        public Color HeaderBackgroundColor
        {
            get { return header_background; }
            set { header_background = value; }
        }

        public Color HeaderColor
        {
            get { return header_foreground; }
            set { header_foreground = value; }
        }

        public Color SelectedRowBackgroundColor
        {
            get { return selection_background; }
            set { selection_background = value; }
        }

        public Color SelectedRowColor
        {
            get { return selection_foreground; }
            set { selection_foreground = value; }
        }

        public Font HeaderFont
        {
            get { return header_font; }
            set { header_font = value; }
        }

        public Font RowFont
        {
            get { return row_font; }
            set { row_font = value; }
        }

        public BorderStyle HeaderBorderStyle
        {
            get { return header_border_style; }
            set { header_border_style = value; }
        }

        public DateTime StartDate
        {
            get { return start_date; }
            set { start_date = value; }
        }

        public AvailabilityMode Mode
        {
            get { return mode; }
            set
            {
                mode = value;
                RefreshControl( true );
            }
        }

        public AvailabilityContactCollection Contacts
        {
            get { return contacts; }
            set
            {
                contacts = value;
                RefreshControl( true );
            }
        }

        public int ContactCount
        {
            get { return contacts.Count; }
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if ( disposing && ( components != null ) )
            {
                components.Dispose( );
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent( )
        {
            this.table_base = new System.Windows.Forms.TableLayoutPanel( );
            this.panel_mode = new System.Windows.Forms.Panel( );
            this.b_Mode_Year = new System.Windows.Forms.Button( );
            this.b_Mode_Month = new System.Windows.Forms.Button( );
            this.b_Mode_Day = new System.Windows.Forms.Button( );
            this.b_Mode_Week = new System.Windows.Forms.Button( );
            this.panel_date = new System.Windows.Forms.Panel( );
            this.b_GoTo = new System.Windows.Forms.Button( );
            this.dtp_Date = new System.Windows.Forms.DateTimePicker( );
            this.b_Date_Next = new System.Windows.Forms.Button( );
            this.b_Date_Prev = new System.Windows.Forms.Button( );
            this.table_body = new System.Windows.Forms.TableLayoutPanel( );
            this.table_header = new System.Windows.Forms.TableLayoutPanel( );
            this.table_base.SuspendLayout( );
            this.panel_mode.SuspendLayout( );
            this.panel_date.SuspendLayout( );
            this.table_body.SuspendLayout( );
            this.SuspendLayout( );
            // 
            // table_base
            // 
            this.table_base.ColumnCount = 1;
            this.table_base.ColumnStyles.Add( new System.Windows.Forms.ColumnStyle( System.Windows.Forms.SizeType.Percent , 100F ) );
            this.table_base.Controls.Add( this.panel_mode , 0 , 0 );
            this.table_base.Controls.Add( this.panel_date , 0 , 1 );
            this.table_base.Controls.Add( this.table_body , 0 , 2 );
            this.table_base.Dock = System.Windows.Forms.DockStyle.Fill;
            this.table_base.Location = new System.Drawing.Point( 0 , 0 );
            this.table_base.Margin = new System.Windows.Forms.Padding( 0 );
            this.table_base.Name = "table_base";
            this.table_base.RowCount = 3;
            this.table_base.RowStyles.Add( new System.Windows.Forms.RowStyle( System.Windows.Forms.SizeType.Absolute , 30F ) );
            this.table_base.RowStyles.Add( new System.Windows.Forms.RowStyle( System.Windows.Forms.SizeType.Absolute , 30F ) );
            this.table_base.RowStyles.Add( new System.Windows.Forms.RowStyle( System.Windows.Forms.SizeType.Absolute , 20F ) );
            this.table_base.Size = new System.Drawing.Size( 929 , 623 );
            this.table_base.TabIndex = 0;
            // 
            // panel_mode
            // 
            this.panel_mode.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.panel_mode.Controls.Add( this.b_Mode_Year );
            this.panel_mode.Controls.Add( this.b_Mode_Month );
            this.panel_mode.Controls.Add( this.b_Mode_Day );
            this.panel_mode.Controls.Add( this.b_Mode_Week );
            this.panel_mode.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel_mode.Location = new System.Drawing.Point( 0 , 0 );
            this.panel_mode.Margin = new System.Windows.Forms.Padding( 0 );
            this.panel_mode.Name = "panel_mode";
            this.panel_mode.Size = new System.Drawing.Size( 929 , 30 );
            this.panel_mode.TabIndex = 0;
            // 
            // b_Mode_Year
            // 
            this.b_Mode_Year.FlatAppearance.BorderSize = 0;
            this.b_Mode_Year.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.ActiveCaption;
            this.b_Mode_Year.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.b_Mode_Year.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.b_Mode_Year.Font = new System.Drawing.Font( "Calibri" , 11F , System.Drawing.FontStyle.Bold );
            this.b_Mode_Year.Location = new System.Drawing.Point( 225 , 0 );
            this.b_Mode_Year.Margin = new System.Windows.Forms.Padding( 0 );
            this.b_Mode_Year.Name = "b_Mode_Year";
            this.b_Mode_Year.Size = new System.Drawing.Size( 75 , 30 );
            this.b_Mode_Year.TabIndex = 4;
            this.b_Mode_Year.Text = "Year";
            this.b_Mode_Year.UseVisualStyleBackColor = true;
            this.b_Mode_Year.Click += new System.EventHandler( this.b_Mode_Year_Click );
            // 
            // b_Mode_Month
            // 
            this.b_Mode_Month.FlatAppearance.BorderSize = 0;
            this.b_Mode_Month.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.ActiveCaption;
            this.b_Mode_Month.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.b_Mode_Month.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.b_Mode_Month.Font = new System.Drawing.Font( "Calibri" , 11F , System.Drawing.FontStyle.Bold );
            this.b_Mode_Month.Location = new System.Drawing.Point( 150 , 0 );
            this.b_Mode_Month.Margin = new System.Windows.Forms.Padding( 0 );
            this.b_Mode_Month.Name = "b_Mode_Month";
            this.b_Mode_Month.Size = new System.Drawing.Size( 75 , 30 );
            this.b_Mode_Month.TabIndex = 3;
            this.b_Mode_Month.Text = "Month";
            this.b_Mode_Month.UseVisualStyleBackColor = true;
            this.b_Mode_Month.Click += new System.EventHandler( this.b_Mode_Month_Click );
            // 
            // b_Mode_Day
            // 
            this.b_Mode_Day.FlatAppearance.BorderSize = 0;
            this.b_Mode_Day.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.ActiveCaption;
            this.b_Mode_Day.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.b_Mode_Day.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.b_Mode_Day.Font = new System.Drawing.Font( "Calibri" , 11F , System.Drawing.FontStyle.Bold );
            this.b_Mode_Day.Location = new System.Drawing.Point( 0 , 0 );
            this.b_Mode_Day.Margin = new System.Windows.Forms.Padding( 0 );
            this.b_Mode_Day.Name = "b_Mode_Day";
            this.b_Mode_Day.Size = new System.Drawing.Size( 75 , 30 );
            this.b_Mode_Day.TabIndex = 2;
            this.b_Mode_Day.Text = "Day";
            this.b_Mode_Day.UseVisualStyleBackColor = true;
            this.b_Mode_Day.Click += new System.EventHandler( this.b_Mode_Day_Click );
            // 
            // b_Mode_Week
            // 
            this.b_Mode_Week.FlatAppearance.BorderSize = 0;
            this.b_Mode_Week.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.ActiveCaption;
            this.b_Mode_Week.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.b_Mode_Week.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.b_Mode_Week.Font = new System.Drawing.Font( "Calibri" , 11F , System.Drawing.FontStyle.Bold );
            this.b_Mode_Week.Location = new System.Drawing.Point( 75 , 0 );
            this.b_Mode_Week.Margin = new System.Windows.Forms.Padding( 0 );
            this.b_Mode_Week.Name = "b_Mode_Week";
            this.b_Mode_Week.Size = new System.Drawing.Size( 75 , 30 );
            this.b_Mode_Week.TabIndex = 1;
            this.b_Mode_Week.Text = "Week";
            this.b_Mode_Week.UseVisualStyleBackColor = true;
            this.b_Mode_Week.Click += new System.EventHandler( this.b_Mode_Week_Click );
            // 
            // panel_date
            // 
            this.panel_date.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.panel_date.Controls.Add( this.b_GoTo );
            this.panel_date.Controls.Add( this.dtp_Date );
            this.panel_date.Controls.Add( this.b_Date_Next );
            this.panel_date.Controls.Add( this.b_Date_Prev );
            this.panel_date.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel_date.Location = new System.Drawing.Point( 0 , 30 );
            this.panel_date.Margin = new System.Windows.Forms.Padding( 0 );
            this.panel_date.Name = "panel_date";
            this.panel_date.Size = new System.Drawing.Size( 929 , 30 );
            this.panel_date.TabIndex = 1;
            // 
            // b_GoTo
            // 
            this.b_GoTo.Location = new System.Drawing.Point( 359 , 5 );
            this.b_GoTo.Name = "b_GoTo";
            this.b_GoTo.Size = new System.Drawing.Size( 36 , 20 );
            this.b_GoTo.TabIndex = 4;
            this.b_GoTo.Text = "Go";
            this.b_GoTo.UseVisualStyleBackColor = true;
            this.b_GoTo.Click += new System.EventHandler( this.b_GoTo_Click );
            // 
            // dtp_Date
            // 
            this.dtp_Date.Location = new System.Drawing.Point( 153 , 5 );
            this.dtp_Date.Name = "dtp_Date";
            this.dtp_Date.Size = new System.Drawing.Size( 200 , 20 );
            this.dtp_Date.TabIndex = 3;
            // 
            // b_Date_Next
            // 
            this.b_Date_Next.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.b_Date_Next.FlatAppearance.BorderSize = 0;
            this.b_Date_Next.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.ActiveCaption;
            this.b_Date_Next.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.b_Date_Next.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.b_Date_Next.Font = new System.Drawing.Font( "Calibri" , 11F , System.Drawing.FontStyle.Bold );
            this.b_Date_Next.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.b_Date_Next.Location = new System.Drawing.Point( 75 , 0 );
            this.b_Date_Next.Margin = new System.Windows.Forms.Padding( 0 );
            this.b_Date_Next.Name = "b_Date_Next";
            this.b_Date_Next.Size = new System.Drawing.Size( 75 , 30 );
            this.b_Date_Next.TabIndex = 1;
            this.b_Date_Next.Text = "Next";
            this.b_Date_Next.UseVisualStyleBackColor = false;
            this.b_Date_Next.Click += new System.EventHandler( this.b_Date_Next_Click );
            // 
            // b_Date_Prev
            // 
            this.b_Date_Prev.FlatAppearance.BorderSize = 0;
            this.b_Date_Prev.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.ActiveCaption;
            this.b_Date_Prev.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.b_Date_Prev.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.b_Date_Prev.Font = new System.Drawing.Font( "Calibri" , 11F , System.Drawing.FontStyle.Bold );
            this.b_Date_Prev.Location = new System.Drawing.Point( 0 , 0 );
            this.b_Date_Prev.Margin = new System.Windows.Forms.Padding( 0 );
            this.b_Date_Prev.Name = "b_Date_Prev";
            this.b_Date_Prev.Size = new System.Drawing.Size( 75 , 30 );
            this.b_Date_Prev.TabIndex = 0;
            this.b_Date_Prev.Text = "Previous";
            this.b_Date_Prev.UseVisualStyleBackColor = true;
            this.b_Date_Prev.Click += new System.EventHandler( this.b_Date_Prev_Click );
            // 
            // table_body
            // 
            this.table_body.AutoScroll = true;
            this.table_body.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.Single;
            this.table_body.ColumnCount = 2;
            this.table_body.ColumnStyles.Add( new System.Windows.Forms.ColumnStyle( System.Windows.Forms.SizeType.Percent , 20F ) );
            this.table_body.ColumnStyles.Add( new System.Windows.Forms.ColumnStyle( System.Windows.Forms.SizeType.Percent , 80F ) );
            this.table_body.Controls.Add( this.table_header , 1 , 0 );
            this.table_body.Dock = System.Windows.Forms.DockStyle.Fill;
            this.table_body.Location = new System.Drawing.Point( 0 , 60 );
            this.table_body.Margin = new System.Windows.Forms.Padding( 0 );
            this.table_body.Name = "table_body";
            this.table_body.RowCount = 2;
            this.table_body.RowStyles.Add( new System.Windows.Forms.RowStyle( System.Windows.Forms.SizeType.Absolute , 25F ) );
            this.table_body.RowStyles.Add( new System.Windows.Forms.RowStyle( System.Windows.Forms.SizeType.Absolute , 20F ) );
            this.table_body.Size = new System.Drawing.Size( 929 , 563 );
            this.table_body.TabIndex = 3;
            this.table_body.Click += new System.EventHandler( this.table_body_Click );
            // 
            // table_header
            // 
            this.table_header.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.table_header.ColumnCount = 1;
            this.table_header.ColumnStyles.Add( new System.Windows.Forms.ColumnStyle( System.Windows.Forms.SizeType.Percent , 100F ) );
            this.table_header.Dock = System.Windows.Forms.DockStyle.Fill;
            this.table_header.Location = new System.Drawing.Point( 187 , 1 );
            this.table_header.Margin = new System.Windows.Forms.Padding( 0 );
            this.table_header.Name = "table_header";
            this.table_header.RowCount = 1;
            this.table_header.RowStyles.Add( new System.Windows.Forms.RowStyle( System.Windows.Forms.SizeType.Percent , 100F ) );
            this.table_header.Size = new System.Drawing.Size( 741 , 25 );
            this.table_header.TabIndex = 3;
            // 
            // AvailabilityControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF( 6F , 13F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add( this.table_base );
            this.Name = "AvailabilityControl";
            this.Size = new System.Drawing.Size( 929 , 623 );
            this.table_base.ResumeLayout( false );
            this.panel_mode.ResumeLayout( false );
            this.panel_date.ResumeLayout( false );
            this.table_body.ResumeLayout( false );
            this.ResumeLayout( false );

        }
        #endregion
    }
}
