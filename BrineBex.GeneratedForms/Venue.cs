/*
 * Shows and edits one Venue row (name, location, comments, latitude and longitude) and, on
 * request, displays a map and weather panel for the entered coordinates. The key constructor loads
 * the row for a Guid string. The parameterless constructor starts an unsaved record whose key
 * stays Guid.Empty. Save inserts or updates depending on that key. The changesMade flag is set by
 * every field's change event, cleared after loading and saving, and read by ChangesPending.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using BrineBex.RenveTia.Objects;

namespace BrineBex.GeneratedForms
{
    public class Venue : System.Windows.Forms.UserControl, GeneratedForm
    {
        #region  Generated Variables

        private System.Windows.Forms.TableLayoutPanel _tableLayoutPanel;
        private System.Windows.Forms.Label lbl_Name;
        private System.Windows.Forms.TextBox tb_Name;
        private System.Windows.Forms.Label lbl_Location;
        private System.Windows.Forms.TextBox tb_Location;
        private System.Windows.Forms.Label lbl_Comments;
        private System.Windows.Forms.TextBox tb_Comments;
        private System.Windows.Forms.Label lbl_Latitude;
        private System.Windows.Forms.NumericUpDown nud_Latitude;
        private System.Windows.Forms.Label lbl_Longitude;
        private System.Windows.Forms.NumericUpDown nud_Longitude;
        /// <summary>
        /// Primary key of the shown row; Guid.Empty marks a record that has not been inserted yet.
        /// </summary>
        private System.Guid keyVal;
        private Button b_GotoMap;
        private WebBrowser webBrowser;
        private Panel p_weather;

        private bool changesMade = false;
        #endregion

        public string ParentKey
        {
            // The assigned value is discarded.
            set { }
        }

        public Venue()
        {
            InitializeComponent();
            // A blank form counts as having pending changes.
            changesMade = true;
        }

        public Venue(string key): this()
        {
            // The Guid constructor throws on a string that is not a valid Guid, before any read
            // happens.
            this.keyVal = new Guid(key);
            object[] values = GlobalObjectsSQL.ExecuteSingleTableRead(new string[] { "ID", "Name", "Location", "Comments", "Latitude", "Longitude" }, "Venue", "ID = '" + this.keyVal.ToString() + "'");
            if (values.Length > 0)
            {
                // The read returns an array of rows, and the first row replaces it. Its fields
                // follow the requested column order, so index 0 is ID and indexes 1 to 5 are the
                // editable fields.
                values = (object[])values[0];
            }
            tb_Name.Text = values[1].ToString();
            tb_Location.Text = values[2].ToString();
            tb_Comments.Text = values[3].ToString();
            // NumericUpDown throws if the assigned value falls outside its range, which is -90 to
            // 90 for latitude and -180 to 180 for longitude.
            nud_Latitude.Value = Convert.ToDecimal(values[4]);
            nud_Longitude.Value = Convert.ToDecimal(values[5]);
 
            // The assignments above fire the change handlers and set the flag, so it is cleared
            // here once loading is done.
            changesMade = false;
        }

        #region  Component Designer generated code.
        private void InitializeComponent()
        {
            this.lbl_Name = new System.Windows.Forms.Label();
            this.tb_Name = new System.Windows.Forms.TextBox();
            this.lbl_Location = new System.Windows.Forms.Label();
            this.tb_Location = new System.Windows.Forms.TextBox();
            this.lbl_Comments = new System.Windows.Forms.Label();
            this.tb_Comments = new System.Windows.Forms.TextBox();
            this.lbl_Latitude = new System.Windows.Forms.Label();
            this.nud_Latitude = new System.Windows.Forms.NumericUpDown();
            this.lbl_Longitude = new System.Windows.Forms.Label();
            this.nud_Longitude = new System.Windows.Forms.NumericUpDown();
            this._tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.b_GotoMap = new System.Windows.Forms.Button();
            this.webBrowser = new System.Windows.Forms.WebBrowser();
            this.p_weather = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize) (this.nud_Latitude)).BeginInit();
            ((System.ComponentModel.ISupportInitialize) (this.nud_Longitude)).BeginInit();
            this._tableLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // lbl_Name
            // 
            this.lbl_Name.AutoSize = true;
            this.lbl_Name.Location = new System.Drawing.Point(3, 0);
            this.lbl_Name.Name = "lbl_Name";
            this.lbl_Name.Size = new System.Drawing.Size(35, 13);
            this.lbl_Name.TabIndex = 0;
            this.lbl_Name.Text = "Name";
            // 
            // tb_Name
            // 
            this.tb_Name.Location = new System.Drawing.Point(101, 3);
            this.tb_Name.MaxLength = 255;
            this.tb_Name.Multiline = true;
            this.tb_Name.Name = "tb_Name";
            this.tb_Name.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.tb_Name.Size = new System.Drawing.Size(250, 60);
            this.tb_Name.TabIndex = 1;
            this.tb_Name.TextChanged += new System.EventHandler(this.GenericItem_Changed);
            // 
            // lbl_Location
            // 
            this.lbl_Location.AutoSize = true;
            this.lbl_Location.Location = new System.Drawing.Point(3, 66);
            this.lbl_Location.Name = "lbl_Location";
            this.lbl_Location.Size = new System.Drawing.Size(48, 13);
            this.lbl_Location.TabIndex = 2;
            this.lbl_Location.Text = "Location";
            // 
            // tb_Location
            // 
            this.tb_Location.Location = new System.Drawing.Point(101, 69);
            this.tb_Location.MaxLength = 255;
            this.tb_Location.Multiline = true;
            this.tb_Location.Name = "tb_Location";
            this.tb_Location.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.tb_Location.Size = new System.Drawing.Size(250, 60);
            this.tb_Location.TabIndex = 3;
            this.tb_Location.TextChanged += new System.EventHandler(this.GenericItem_Changed);
            // 
            // lbl_Comments
            // 
            this.lbl_Comments.AutoSize = true;
            this.lbl_Comments.Location = new System.Drawing.Point(3, 132);
            this.lbl_Comments.Name = "lbl_Comments";
            this.lbl_Comments.Size = new System.Drawing.Size(56, 13);
            this.lbl_Comments.TabIndex = 4;
            this.lbl_Comments.Text = "Comments";
            // 
            // tb_Comments
            // 
            this.tb_Comments.Location = new System.Drawing.Point(101, 135);
            this.tb_Comments.MaxLength = 255;
            this.tb_Comments.Multiline = true;
            this.tb_Comments.Name = "tb_Comments";
            this.tb_Comments.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.tb_Comments.Size = new System.Drawing.Size(250, 60);
            this.tb_Comments.TabIndex = 5;
            this.tb_Comments.TextChanged += new System.EventHandler(this.GenericItem_Changed);
            // 
            // lbl_Latitude
            // 
            this.lbl_Latitude.AutoSize = true;
            this.lbl_Latitude.Location = new System.Drawing.Point(3, 198);
            this.lbl_Latitude.Name = "lbl_Latitude";
            this.lbl_Latitude.Size = new System.Drawing.Size(45, 13);
            this.lbl_Latitude.TabIndex = 6;
            this.lbl_Latitude.Text = "Latitude";
            // 
            // nud_Latitude
            // 
            this.nud_Latitude.DecimalPlaces = 6;
            this.nud_Latitude.Location = new System.Drawing.Point(101, 201);
            this.nud_Latitude.Maximum = new decimal(new int[] {
            90,
            0,
            0,
            0});
            this.nud_Latitude.Minimum = new decimal(new int[] {
            90,
            0,
            0,
            -2147483648});
            this.nud_Latitude.Name = "nud_Latitude";
            this.nud_Latitude.Size = new System.Drawing.Size(250, 20);
            this.nud_Latitude.TabIndex = 7;
            this.nud_Latitude.ValueChanged += new System.EventHandler(this.GenericItem_Changed);
            // 
            // lbl_Longitude
            // 
            this.lbl_Longitude.AutoSize = true;
            this.lbl_Longitude.Location = new System.Drawing.Point(3, 224);
            this.lbl_Longitude.Name = "lbl_Longitude";
            this.lbl_Longitude.Size = new System.Drawing.Size(54, 13);
            this.lbl_Longitude.TabIndex = 8;
            this.lbl_Longitude.Text = "Longitude";
            // 
            // nud_Longitude
            // 
            this.nud_Longitude.DecimalPlaces = 6;
            this.nud_Longitude.Location = new System.Drawing.Point(101, 227);
            this.nud_Longitude.Maximum = new decimal(new int[] {
            180,
            0,
            0,
            0});
            this.nud_Longitude.Minimum = new decimal(new int[] {
            180,
            0,
            0,
            -2147483648});
            this.nud_Longitude.Name = "nud_Longitude";
            this.nud_Longitude.Size = new System.Drawing.Size(250, 20);
            this.nud_Longitude.TabIndex = 9;
            this.nud_Longitude.ValueChanged += new System.EventHandler(this.GenericItem_Changed);
            // 
            // _tableLayoutPanel
            // 
            this._tableLayoutPanel.AutoScroll = true;
            this._tableLayoutPanel.AutoSize = true;
            this._tableLayoutPanel.ColumnCount = 2;
            this._tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this._tableLayoutPanel.Controls.Add((System.Windows.Forms.Control) (this.lbl_Name), 0, 0);
            this._tableLayoutPanel.Controls.Add((System.Windows.Forms.Control) (this.tb_Name), 1, 0);
            this._tableLayoutPanel.Controls.Add((System.Windows.Forms.Control) (this.lbl_Location), 0, 1);
            this._tableLayoutPanel.Controls.Add((System.Windows.Forms.Control) (this.tb_Location), 1, 1);
            this._tableLayoutPanel.Controls.Add((System.Windows.Forms.Control) (this.lbl_Comments), 0, 2);
            this._tableLayoutPanel.Controls.Add((System.Windows.Forms.Control) (this.tb_Comments), 1, 2);
            this._tableLayoutPanel.Controls.Add((System.Windows.Forms.Control) (this.lbl_Latitude), 0, 3);
            this._tableLayoutPanel.Controls.Add((System.Windows.Forms.Control) (this.nud_Latitude), 1, 3);
            this._tableLayoutPanel.Controls.Add((System.Windows.Forms.Control) (this.lbl_Longitude), 0, 4);
            this._tableLayoutPanel.Controls.Add((System.Windows.Forms.Control) (this.nud_Longitude), 1, 4);
            this._tableLayoutPanel.Controls.Add((System.Windows.Forms.Control) (this.b_GotoMap), 0, 5);
            this._tableLayoutPanel.Controls.Add((System.Windows.Forms.Control) (this.webBrowser), 1, 5);
            this._tableLayoutPanel.Controls.Add((System.Windows.Forms.Control) (this.p_weather), 1, 6);
            this._tableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._tableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this._tableLayoutPanel.Name = "_tableLayoutPanel";
            this._tableLayoutPanel.RowCount = 7;
            this._tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this._tableLayoutPanel.Size = new System.Drawing.Size(842, 716);
            this._tableLayoutPanel.TabIndex = 0;
            // 
            // b_GotoMap
            // 
            this.b_GotoMap.AutoSize = true;
            this.b_GotoMap.Location = new System.Drawing.Point(3, 253);
            this.b_GotoMap.Name = "b_GotoMap";
            this.b_GotoMap.Size = new System.Drawing.Size(92, 23);
            this.b_GotoMap.TabIndex = 10;
            this.b_GotoMap.Text = "Display On Map";
            this.b_GotoMap.Click += new System.EventHandler(this.b_GotoMap_Click);
            // 
            // webBrowser
            // 
            this.webBrowser.AllowWebBrowserDrop = false;
            this.webBrowser.Location = new System.Drawing.Point(101, 253);
            this.webBrowser.Name = "webBrowser";
            this.webBrowser.Size = new System.Drawing.Size(455, 405);
            this.webBrowser.TabIndex = 11;
            this.webBrowser.Visible = false;
            // 
            // p_weather
            // 
            this.p_weather.Name = "p_weather";
            this.p_weather.Size = new System.Drawing.Size(455, 250);
            this.p_weather.Visible = false;
            // 
            // Venue
            // 
            this.Controls.Add(this._tableLayoutPanel);
            this.Name = "Venue";
            this.Size = new System.Drawing.Size(842, 716);
            ((System.ComponentModel.ISupportInitialize) (this.nud_Latitude)).EndInit();
            ((System.ComponentModel.ISupportInitialize) (this.nud_Longitude)).EndInit();
            this._tableLayoutPanel.ResumeLayout(false);
            this._tableLayoutPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        #region  Events
        private void b_GotoMap_Click(object sender, EventArgs e)
        {
            webBrowser.Visible = true;
            // Builds inline HTML with an iframe centred on the current coordinates, plus a link to
            // a larger map of the same point; the browser is made visible first because it starts
            // hidden.
            webBrowser.DocumentText = "<html><body><iframe width=\"425\" height=\"350\" frameborder=\"0\" scrolling=\"no\"" +
            "marginheight=\"0\" marginwidth=\"0\" src=\"http://maps.google.co.nz/maps?f=q&amp;source=s_q&amp;hl=en&amp;geocode=&amp;" +
            "&q=" + nud_Latitude.Value + "," + nud_Longitude.Value + "&amp;ie=UTF8&amp;&ll=" + nud_Latitude.Value + "," + nud_Longitude.Value + "&amp;spn=0.017477,0.019183&amp;z=14" +
            "&amp;output=embed" +
            "\"></iframe><br /><small><a href=\"http://maps.google.co.nz/maps?f=q&amp;source=embed&amp;hl=en&amp;geocode=&amp;&q=" + nud_Latitude.Value + "," + nud_Longitude.Value +
            "&amp;ie=UTF8&amp;&ll=" + nud_Latitude.Value + "," + nud_Longitude.Value + "&amp;spn=0.017477,0.019183&amp;z=14\" style=\"color:#0000FF;text-align:left\">View Larger Map</a></small></body></html>";

            // Both weather lookups receive the location as "latitude,longitude", built from the
            // decimal values.
            Conditions currentConditions = Weather.GetConditions("" + nud_Latitude.Value + "," + nud_Longitude.Value);
            Conditions[] forecast = Weather.GetForecast("" + nud_Latitude.Value + "," + nud_Longitude.Value);

            p_weather.Visible = true;

            // Clearing first makes a repeated click replace the previous weather display instead
            // of stacking controls.
            p_weather.Controls.Clear();

            PictureBox pb = new PictureBox();
            pb.Size = new Size(75,75);
            pb.ImageLocation = currentConditions.Icon;
            pb.Location = new Point(5, 5);
            pb.SizeMode = PictureBoxSizeMode.Zoom;
            
            Label currConditionsLabel = new Label();
            currConditionsLabel.Text = "Location: " + currentConditions.City + ", " + currentConditions.Country + "\nCurrent Conditions: "+ currentConditions.Condition + "\nTemp: " + currentConditions.TempC + "°C" + "\nWind: " + currentConditions.Wind_Dir + ", " + currentConditions.Wind_Mph + " mph";
            currConditionsLabel.Location = new Point(80, 5);
            currConditionsLabel.AutoSize = true;
            currConditionsLabel.Font = new Font("Calibri", 10.5f, FontStyle.Bold);

            p_weather.Controls.Add(pb);
            p_weather.Controls.Add(currConditionsLabel);

            // i is the forecast column, and each column is 75 pixels wide. For example, the third
            // entry (i = 2) has its icon at x = 150, y = 85 and its text at y = 140, below the
            // 50-pixel icon.
            int i = 0;
            foreach(Conditions con in forecast)
            {
                PictureBox imgOne = new PictureBox();
                imgOne.Size = new Size(50, 50);
                imgOne.ImageLocation = con.Icon;
                imgOne.Location = new Point(i*75, 85);
                imgOne.SizeMode = PictureBoxSizeMode.Zoom;

                Label dayOfWeek = new Label();
                dayOfWeek.Text = con.DayOfWeek + "\n" + con.Condition + "\n" + con.Low +"/"+con.High+ "°C";
                dayOfWeek.Location = new Point(i*75, 140);
                dayOfWeek.AutoSize = true;
                // The width cap wraps text within its column so that neighbouring days do not
                // overlap.
                dayOfWeek.MaximumSize = new Size(75, 110);
                dayOfWeek.Font = new Font("Calibri", 10f, FontStyle.Regular);

                p_weather.Controls.Add(imgOne);
                p_weather.Controls.Add(dayOfWeek);
                i++;
            }
        }
        #endregion

        #region  Save
        public virtual void Save()
        { 
            //check to see if it is a new record
            if (keyVal.Equals(Guid.Empty))
            {
                // The insert returns the new ID, which becomes keyVal, so a later Save updates
                // this row instead of inserting another.
                Object test = GlobalObjectsSQL.ExecuteSingleRowInsert("Venue", new string[]{ "Name", "Location", "Comments", "Latitude", "Longitude" }, new object[]{ this.tb_Name.Text, this.tb_Location.Text, this.tb_Comments.Text, this.nud_Latitude.Value, this.nud_Longitude.Value }, "ID");
                this.keyVal = new Guid(test.ToString());
            }
            else
            {
                // An existing row is updated in place, matched on the ID column.
                GlobalObjectsSQL.ExecuteSingleRowUpdate("Venue", new string[] { "Name", "Location", "Comments", "Latitude", "Longitude" }, new object[]{ this.tb_Name.Text, this.tb_Location.Text, this.tb_Comments.Text, this.nud_Latitude.Value, this.nud_Longitude.Value }, "ID", this.keyVal.ToString());
            }
            changesMade = false;
        }
        #endregion

        public bool ChangesPending()
        {
            return changesMade;
        }

        private void GenericItem_Changed(object sender, EventArgs e)
        {
            // Any edit to a field sets the flag, even one that is later typed back to the old
            // value.
            if (!changesMade)
                changesMade = true;
        }
    }
}
