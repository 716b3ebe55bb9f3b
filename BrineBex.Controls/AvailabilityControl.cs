/*
 * Displays contacts as rows against a time axis of one day, week, month or year, with each
 * contact's tasks drawn as bars on a per-row AvailabilityPanel. Every view change goes through
 * RefreshControl, which first snaps start_date to the start of the period, then rebuilds the
 * header labels for the mode, then rebuilds or repaints the contact rows. Task positions are
 * fractions of the period span, computed in RefreshTable and handed to the panel. Clicks on the
 * body or on name labels are mapped to a table cell by a hit test and update contact selection;
 * right clicks also open a context menu built from the allow flags.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace BrineBex.Controls
{
    public partial class AvailabilityControl : UserControl
    {
        /// <summary>
        /// Defaults to the current time and the week view; all four constructors funnel into the
        /// two-argument one.
        /// </summary>
        public AvailabilityControl()
            : this( DateTime.Now , AvailabilityMode.Week  )
        {
        }

        public AvailabilityControl( DateTime date ) 
            : this( date , AvailabilityMode.Week )
        {
            
        }

        public AvailabilityControl( AvailabilityMode mode )
            : this( DateTime.Now , mode )
        {
        }


        /// <summary>
        /// The mode is written to the field rather than the Mode property, so no refresh runs
        /// before the date is in place; the single explicit refresh at the end then snaps the start
        /// date and builds the header and rows.
        /// </summary>
        public AvailabilityControl( DateTime date , AvailabilityMode mode )
        {
            this.InitializeComponent( );
            this.mode = mode;
            // The picker gets the raw date here; Refresh_StartDate later overwrites it with the
            // snapped start.
            this.dtp_Date.Value = date;
            this.start_date = date;
            this.RefreshControl( true );
        }

        /// <summary>
        /// With redraw true, every row label and panel is recreated. With false, only the selection
        /// styling changes and existing panels repaint, unless the contact count changed, in which
        /// case RefreshContacts rebuilds anyway.
        /// </summary>
        private void RefreshControl( bool redraw )
        {
            // refresh start date
            this.Refresh_StartDate( );
            // Refresh Header of AvailabilityControl
            switch ( this.mode )
            {
                case AvailabilityMode.Day:
                    this.Refresh_Header_Day( );
                    break;
                case AvailabilityMode.Week:
                    this.Refresh_Header_Week( );
                    break;
                case AvailabilityMode.Month:
                    this.Refresh_Header_Month( );
                    break;
                case AvailabilityMode.Year:
                    this.Refresh_Header_Year( );
                    break;
            }
            // Refresh Contact Table of AvailabilityControl
            this.RefreshContacts( redraw );
        }

        /// <summary>
        /// Normalizes start_date in place: it drops the time of day, then moves to the first day of
        /// the week (Monday), month or year for those modes, while Day mode keeps the date. Example
        /// in Week mode: a Thursday at 14:30 becomes Thursday 00:00, then the loop steps back three
        /// days to Monday 00:00.
        /// </summary>
        private void Refresh_StartDate( )
        {
            this.start_date = new DateTime( start_date.Year , start_date.Month , start_date.Day , 0,0,0 );
            switch ( this.mode )
            {
                case AvailabilityMode.Week:
                    while ( this.start_date.DayOfWeek != DayOfWeek.Monday )
                        this.start_date = this.start_date.AddDays( -1 );
                    break;
                case AvailabilityMode.Month:
                    this.start_date = new DateTime( start_date.Year , start_date.Month , 1 , 0 , 0 , 0 );
                    break;
                case AvailabilityMode.Year:
                    this.start_date = new DateTime( start_date.Year , 1 , 1 , 0 , 0 , 0);
                    break;
            }
            // Keeping the picker in step matters because the mode buttons read their new start
            // from it.
            this.dtp_Date.Value = start_date;
        }

        /// <summary>
        /// The header table always has one more column than it has labels, with the last column
        /// styled at 0%. The counts 25, 8, 13 and 29 to 32 differ between modes, so each
        /// ColumnCount check tells whether the current header already matches and can be kept. The
        /// designer starts the header at one column, so the first refresh always builds it.
        /// </summary>
        private void Refresh_Header_Day( )
        {
            if ( this.table_header.ColumnCount != 25 )
            {
                this.table_header.Controls.Clear( );
                this.lbls_header = new Label[24];
                this.table_header.ColumnStyles.Clear( );
                this.table_header.ColumnCount = 25;
                for ( int i = 0 ; i < 24 ; i++ )
                {
                    // Each of the 24 hour columns takes an equal percentage share, about 4.17%.
                    this.table_header.ColumnStyles.Add( new ColumnStyle( SizeType.Percent , (float) ( 100F / 24F ) ) );
                    // Labels read 0:00 through 23:00.
                    this.lbls_header[i] = this.GetHeaderLabel( i + ":00" );
                    this.table_header.Controls.Add( this.lbls_header[i] , i , 0 );
                }
                this.table_header.ColumnStyles.Add( new ColumnStyle( SizeType.Percent , 0 ) );
            }
        }

        private void Refresh_Header_Week( )
        {
            if ( this.table_header.ColumnCount != 8 )
            {
                this.table_header.Controls.Clear( );
                this.lbls_header = new Label[7];
                this.table_header.ColumnCount = 8;
                this.table_header.ColumnStyles.Clear( );
                // Labels start on Monday, matching the Monday that Refresh_StartDate snaps to in
                // Week mode.
                this.lbls_header[0] = this.GetHeaderLabel( "Monday" );
                this.lbls_header[1] = this.GetHeaderLabel( "Tuesday" );
                this.lbls_header[2] = this.GetHeaderLabel( "Wednesday" );
                this.lbls_header[3] = this.GetHeaderLabel( "Thursday" );
                this.lbls_header[4] = this.GetHeaderLabel( "Friday" );
                this.lbls_header[5] = this.GetHeaderLabel( "Saturday" );
                this.lbls_header[6] = this.GetHeaderLabel( "Sunday" );


                for ( int i = 0 ; i < 7 ; i++ )
                {
                    this.table_header.ColumnStyles.Add( new ColumnStyle( SizeType.Percent , (float) ( 100F / 7F ) ) );
                    this.table_header.Controls.Add( this.lbls_header[i] , i , 0);
                }
                this.table_header.ColumnStyles.Add( new ColumnStyle( SizeType.Percent , 0 ) );
            }
        }

        /// <summary>
        /// The month's day count comes from going to the first, adding a month and stepping back
        /// one day. For a 30-day month, the 1st becomes the 1st of the next month, then the 30th,
        /// so days is 30 and the header needs 31 columns. Months of equal length keep the existing
        /// labels, since those only hold day numbers.
        /// </summary>
        private void Refresh_Header_Month( )
        {
            int days;
            DateTime tmp = new DateTime( start_date.Year , start_date.Month, 1 );
            tmp = tmp.AddMonths( 1 );
            tmp = tmp.AddDays( -1 );
            days = tmp.Day;
            if ( this.table_header.ColumnCount != days + 1 )
            {
                this.table_header.Controls.Clear( );
                this.table_header.ColumnCount = days + 1;
                this.table_header.ColumnStyles.Clear( );
                this.lbls_header = new Label[days];
                for ( int i = 0 ; i < days ; i++ )
                {
                    // With 31 days, each column gets 100/31, about 3.23%.
                    this.table_header.ColumnStyles.Add( new ColumnStyle( SizeType.Percent , (float) ( 100F / days ) ) );
                    this.lbls_header [i] = this.GetHeaderLabel( ( i + 1 ).ToString( ) );
                    this.table_header.Controls.Add( this.lbls_header [i] , i , 0 );
                }
                this.table_header.ColumnStyles.Add( new ColumnStyle( SizeType.Percent , 0 ) );
            }
        }

        /// <summary>
        /// Month names are fixed English text, independent of the current culture.
        /// </summary>
        private void Refresh_Header_Year( )
        {
            if ( this.table_header.ColumnCount != 13 )
            {
                this.table_header.Controls.Clear( );
                this.table_header.ColumnCount = 13;
                this.table_header.ColumnStyles.Clear( );
                this.lbls_header = new Label[12];

                this.lbls_header[0] = this.GetHeaderLabel( "January" );
                this.lbls_header[1] = this.GetHeaderLabel( "February" );
                this.lbls_header[2] = this.GetHeaderLabel( "March" );
                this.lbls_header[3] = this.GetHeaderLabel( "April" );
                this.lbls_header[4] = this.GetHeaderLabel( "May" );
                this.lbls_header[5] = this.GetHeaderLabel( "June" );
                this.lbls_header[6] = this.GetHeaderLabel( "July" );
                this.lbls_header[7] = this.GetHeaderLabel( "August" );
                this.lbls_header[8] = this.GetHeaderLabel( "September" );
                this.lbls_header[9] = this.GetHeaderLabel( "October" );
                this.lbls_header[10] = this.GetHeaderLabel( "November" );
                this.lbls_header[11] = this.GetHeaderLabel( "December" );
                

                for ( int i = 0 ; i < 12 ; i++ )
                {
                    this.table_header.ColumnStyles.Add( new ColumnStyle( SizeType.Percent , (float) ( 100F / 12F ) ) );
                    this.table_header.Controls.Add( this.lbls_header[i] , i , 0 );
                }
                this.table_header.ColumnStyles.Add( new ColumnStyle( SizeType.Percent , 0 ) );
            }
        }

        
        /// <summary>
        /// The rebuild path lays the body out as a 25-pixel header row, one 20-pixel row per
        /// contact and a trailing 0-height row, giving ContactCount + 2 rows. Each contact row
        /// holds its name label in column 0 and its panel in column 1. Odd indexes use the
        /// alternate row colors, and selected contacts get the selection colors in bold.
        /// </summary>
        private void RefreshContacts( bool redraw )
        {
            // A changed contact count forces a rebuild even when redraw is false, because the
            // label and panel arrays would no longer match the collection.
            if ( redraw  || this.lbls_row_names.Length != this.ContactCount )
            {
                // create table
                this.table_body.RowCount = this.ContactCount + 2;
                // The old row labels and panels are disposed; Clear also removes table_header, so
                // the header is re-added in row 0, column 1, right after.
                for ( int i = this.table_body.Controls.Count - 1 ; i >= 0 ; i-- )
                    if ( this.table_body.Controls [i] != this.table_header ) this.table_body.Controls [i].Dispose( );
                this.table_body.Controls.Clear( );
                // Row styles are rebuilt in the same order as the rows they size: the header
                // first, then the contacts, then the trailing row.
                this.table_body.RowStyles.Clear( );
                this.table_body.RowStyles.Add( new RowStyle( SizeType.Absolute , 25 ) );
                this.table_body.Controls.Add( this.table_header , 1 , 0 );

                this.lbls_row_names = new Label[this.ContactCount];
                this.panels_rows = new AvailabilityPanel[ ContactCount];
                for (int i = 0 ; i < ContactCount ; i ++ )
                {
                    this.table_body.RowStyles.Add( new RowStyle( SizeType.Absolute , 20 ) );
                    this.lbls_row_names [i] = this.GetContactLabel( this.contacts [i].Name ,  ( i % 2 ) == 1 );
                    if ( this.contacts [i].Selected )
                    {
                        this.lbls_row_names [i].BackColor = this.selection_background;
                        this.lbls_row_names [i].ForeColor = this.selection_foreground;
                        this.lbls_row_names[i].Font = new Font( this.row_font, FontStyle.Bold);
                    }
                    this.table_body.Controls.Add( this.lbls_row_names [i] , 0 , i + 1 );
                    // With true, RefreshTable creates the panel for row i and fills in its bars,
                    // so this call must come after the label and row style for that row are in
                    // place.
                    this.RefreshTable( true , i );
                }                
                this.table_body.RowStyles.Add( new RowStyle( SizeType.Absolute , 0 ) );
            }
            else
            {
                // The fast path restyles only labels whose selection state changed and repaints
                // each existing panel, without recomputing its bars.
                for ( int i = 0 ; i < ContactCount ; i++ )
                {
                    if ( this.contacts [i].Selected )
                    {
                        this.lbls_row_names [i].BackColor = this.selection_background;
                        this.lbls_row_names [i].ForeColor = this.selection_foreground;
                        this.lbls_row_names [i].Font = new Font( this.row_font, FontStyle.Bold);
                    }
                    else if ( this.lbls_row_names [i].BackColor == this.selection_background)
                    {
                        // A label counts as previously selected when its background equals
                        // selection_background; it then gets its normal or alternate row colors
                        // back by index parity.
                        this.lbls_row_names [i].BackColor = ( i % 2 == 1 ) ? this.row_alternate_background : this.row_background;
                        this.lbls_row_names [i].ForeColor = ( i % 2 == 1 ) ? this.row_alternate_foreground : this.row_foreground;
                        this.lbls_row_names [i].Font = this.row_font;
                    }
                    this.RefreshTable( false , i );
                }
            }
        }

        /// <summary>
        /// On a rebuild, this creates the row's panel and converts each task into left and right
        /// fractions of the visible period. With redraw false, it only repaints the existing panel.
        /// </summary>
        private void RefreshTable( bool redraw , int row )
        {
            Int32 width = Convert.ToInt32(this.Size.Width * 0.8 ); // end table at 80% of the width

            if ( redraw )
            {
                this.panels_rows [row] = new AvailabilityPanel( );
                this.panels_rows [row].BackColor = ( row % 2 == 1 ) ? this.row_alternate_background : this.row_background;
                this.table_body.Controls.Add( this.panels_rows [row] , 1 , row + 1);
            }
            else
            {
                this.panels_rows [row].Refresh( );
                return;
            }

            #region Calculate Rectangle Area x,y width,height

            // endDate is the last second of the period. In Week mode, a Monday 00:00 start gives
            // the following Sunday 23:59:59. For Month and Year, the first day at 23:59:59 is
            // pushed one month or year forward and then back one day, landing on the last day. The
            // default branch matches Week.
            DateTime endDate;
            switch ( this.mode )
            {
                case AvailabilityMode.Day :
                    endDate = new DateTime( this.start_date.Year , this.start_date.Month , this.start_date.Day , 23 , 59 , 59);
                    break;
                case AvailabilityMode.Week :
                    endDate = new DateTime( this.start_date.Year , this.start_date.Month , this.start_date.Day , 23 , 59 , 59 );
                    endDate = endDate.AddDays( 6 );
                    break;
                case AvailabilityMode.Month :
                    endDate = new DateTime( this.start_date.Year , this.start_date.Month , 1 , 23 , 59 , 59 );
                    endDate = endDate.AddMonths( 1 );
                    endDate = endDate.AddDays( -1 );
                    break;
                case AvailabilityMode.Year :
                    endDate = new DateTime( this.start_date.Year , 1 , 1 , 23 , 59 , 59 );
                    endDate = endDate.AddYears( 1 );
                    endDate = endDate.AddDays( -1 );
                    break;
                default:
                    endDate = new DateTime( this.start_date.Year , this.start_date.Month , this.start_date.Day , 23 , 59 , 59 );
                    endDate = endDate.AddDays( 6 );
                    break;
            }
            // total is the period length in ticks; for a week, it is seven days minus one second.
            Int64 total = endDate.Ticks - start_date.Ticks;
            // The panel was just created, so after clearing it holds only the bars added below.
            this.panels_rows[row].ClearRectangles( );

            foreach ( AvailabilityTask avail in this.contacts[row].Tasks )
            {
                #region Task Boundries
                // Fractions are clamped to 0 or 1 when a task starts or ends outside the period.
                // Example in Week mode: a task from Tuesday 00:00 to Wednesday 00:00 gives s of
                // one day and e of two days, so xl is about 0.143 and xr about 0.286 of the row.
                Int64 s = avail.Start.Ticks - this.start_date.Ticks;
                Int64 e = avail.End.Ticks - this.start_date.Ticks;
                decimal xl , xr;
                if ( avail.Start.CompareTo( start_date ) < 0 )
                    xl = 0M;
                else
                    if ( avail.Start.CompareTo( endDate ) >= 0 )
                        xl = 1M;
                    else
                        xl = s / (decimal) total;


                if ( avail.End.CompareTo( start_date ) < 0 )
                    xr = 0M;
                else
                    if ( avail.End.CompareTo( endDate ) >= 0 )
                        xr = 1M;
                    else
                        xr = e / (decimal) total;

                //Ignoring this task because is not between the selected periode of time
                if ( xl >= 1M || xr <= 0M || xl >= xr )
                    continue;
                #endregion

                // The text passed with the bar lists the subject, the start, then either the end
                // time or an all-day note, then the message, separated by newlines; the times use
                // DateTime.ToString in the current culture.
                this.panels_rows [row].AddNewRectangle( xl , xr , avail.Color , "Subject: " + avail.Subject + "\nStart Time: " + avail.Start.ToString( ) + "\n" + ( ( !avail.AllDay ) ? ( "End Time: " + avail.End.ToString( ) ) : ( "All day task: true" ) ) + "\nMessage: " + avail.Message );
            }
            #endregion
        }

        /// <summary>
        /// Header labels take the header colors, font and border style as they are at creation.
        /// Later changes to those properties reach only headers built afterwards, which happens
        /// only when the column count changes.
        /// </summary>
        private Label GetHeaderLabel( string text )
        {
            Label tmp = new Label( );
            tmp.Dock = DockStyle.Fill;
            tmp.Margin = new Padding( 0 ) ;
            tmp.Text = text;
            tmp.TextAlign = ContentAlignment.MiddleCenter;
            tmp.BackColor = this.header_background;
            tmp.ForeColor = this.header_foreground;
            tmp.Font = this.header_font;
            tmp.BorderStyle = this.header_border_style;
            return tmp;
        }

        /// <summary>
        /// Each name label forwards its clicks to table_body_Click so that selection works where
        /// the label covers the cell; the handler recognizes label clicks by sender type. Row
        /// colors are read at creation, as with the headers.
        /// </summary>
        private Label GetContactLabel( string text , bool alternate_row )
        {
            Label tmp = new Label( );
            tmp.Dock = DockStyle.Fill;
            tmp.Margin = new Padding( 0 );
            tmp.Text = text;
            tmp.TextAlign = ContentAlignment.MiddleLeft;
            tmp.BackColor = alternate_row ? this.row_alternate_background : this.row_background;
            tmp.ForeColor = alternate_row ? this.row_alternate_foreground : this.row_foreground;
            tmp.Font = row_font;
            tmp.Click += new EventHandler( table_body_Click );
            return tmp;
        }

        #region Mode Changed Events
        private void b_Mode_Day_Click( object sender , EventArgs e )
        {
            if ( this.Mode == AvailabilityMode.Day )
                return;
            // The field is set directly instead of Mode, because the Mode setter would run a
            // redraw from the old start first. The picker date becomes the new
            // start, which is then snapped.
            this.mode = AvailabilityMode.Day;
            this.StartDate = this.dtp_Date.Value;
            this.RefreshControl( true );
        }

        /// <summary>
        /// Same steps as the Day handler: set the field, take the picker date as the new start,
        /// then rebuild so that the start snaps to Monday.
        /// </summary>
        private void b_Mode_Week_Click( object sender , EventArgs e )
        {
            if ( this.Mode == AvailabilityMode.Week )
                return;
            this.mode = AvailabilityMode.Week;
            this.StartDate = this.dtp_Date.Value;
            this.RefreshControl( true );
        }

        private void b_Mode_Month_Click( object sender , EventArgs e )
        {
            if ( this.Mode == AvailabilityMode.Month )
                return;
            // Same steps as the Day handler; the rebuild snaps the picker date to the first of its
            // month.
            this.mode = AvailabilityMode.Month;
            this.StartDate = this.dtp_Date.Value;
            this.RefreshControl( true );
        }

        private void b_Mode_Year_Click( object sender , EventArgs e )
        {
            if ( this.Mode == AvailabilityMode.Year )
                return;
            // Same steps as the Day handler; the rebuild snaps the picker date to the first day of
            // its year.
            this.mode = AvailabilityMode.Year;
            this.StartDate = this.dtp_Date.Value;
            this.RefreshControl( true );
        }
        #endregion 

        #region Date Manual Changed Events
        private void b_Date_Prev_Click( object sender , EventArgs e )
        {
            this.MoveToPrevious( );
        }

        private void b_Date_Next_Click( object sender , EventArgs e )
        {
            this.MoveToNext( );
        }

        /// <summary>
        /// The StartDate setter only stores the value, so an explicit refresh is needed to snap it
        /// and redraw.
        /// </summary>
        private void b_GoTo_Click( object sender , EventArgs e )
        {
            this.StartDate = this.dtp_Date.Value;
            this.RefreshControl( true );
        }
        #endregion
        #region Context Menu Strip Events
        private void _tsmi_Delete_Click( object sender , EventArgs e )
        {
        }

        private void _tsmi_Edit_Click( object sender , EventArgs e )
        {
        }

        private void _tsmi_Add_Click( object sender , EventArgs e )
        {
        }
        #endregion

        #region Table Body Click & Hit Test Events
        /// <summary>
        /// Returns the clicked cell as (column, row), or (-1, -1) when the point lies in no cell.
        /// It walks the rows and, inside each row, the columns, summing heights and widths from the
        /// DisplayRectangle origin, so it measures in the table's scrolled coordinates. Example
        /// with origin 0 and row heights 25, 20 and 20: a click at y = 50 skips 0–24 and 25–44 and
        /// falls in row 2.
        /// </summary>
        private Point table_body_HitTest( MouseEventArgs e )
        {
            Int32 retValue_Y = 0; //This is the row where the click happened;
            Int32 roundValue_Y = this.table_body.DisplayRectangle.Y; //This is the top Y Coordenate ( Range between Top and Top + Height) to Click and Detect

            Int32 heights;
            Int32 retValue_X;
            Int32 roundValue_X;
            Int32 widths;
            Rectangle rec;
            Int32[] _heights = this.table_body.GetRowHeights( );
            for ( Int32 i = 0 ; i < _heights.Length; i ++ )
            {
                heights = _heights [i];
                retValue_X = 0;
                roundValue_X = this.table_body.DisplayRectangle.X; //This is the left most X Coordenate ( Rage between left and, left + Width) to Click and Detect

                Int32[] _widths = this.table_body.GetColumnWidths( );
                for ( Int32 j = 0 ; j < _widths.Length; j++ )
                {
                    widths = _widths[j];
                    rec = new Rectangle( roundValue_X , roundValue_Y , widths , heights);

                    if ( rec.Contains( e.Location ) )
                        return new Point( retValue_X , retValue_Y);
                    roundValue_X += widths;
                    retValue_X++;
                }
                roundValue_Y += heights;
                retValue_Y++;
            }
            return new Point( -1 , -1 );
        }

        /// <summary>
        /// Converts the click to table_body coordinates and finds the cell. A left or right click
        /// on a name label updates the selection, and a right click then opens a context menu.
        /// </summary>
        private void table_body_Click( object sender , EventArgs e )
        {
            MouseEventArgs mre = (MouseEventArgs) e;
            Boolean fromLabel = sender.GetType( ).Equals( typeof( Label ) );
            Point clickedPoint = new Point( -1 , -1 );
            if ( fromLabel )
            {
                // The label reports coordinates relative to itself, so they are mapped through
                // screen coordinates into table_body's client space before the hit test.
                Point newLocation = this.table_body.PointToClient( ( (Control) sender ).PointToScreen( new Point( mre.X , mre.Y ) ) );
                clickedPoint = this.table_body_HitTest( new MouseEventArgs( MouseButtons.None , 1 , newLocation.X , newLocation.Y , 0 ) );
            }
            else
                clickedPoint = this.table_body_HitTest( mre );

            if ( clickedPoint.Equals( new Point( -1 , -1 ) ) )
                return;

            Int32 x = clickedPoint.X;
            // Row 0 is the header, so body row r corresponds to contact r - 1; in the example
            // above, row 2 is contact 1.
            Int32 y = clickedPoint.Y - 1;
            if ( mre.Button == MouseButtons.Left || mre.Button == MouseButtons.Right )
            {
                if ( fromLabel )
                {
                    // In single-select mode, every contact is cleared first so that exactly one
                    // stays selected.
                    if ( !this.mutil_select )
                    {
                        for ( Int32 i = 0 ; i < this.ContactCount ; i ++ )
                        {
                            this.contacts [i].Selected = false;
                        }
                    }
           
                    this.contacts [y].Selected = true;
                    // false keeps the existing rows, restyling only the selection and repainting
                    // the panels.
                    this.RefreshControl( false );
                }
            }
            

            if ( mre.Button == MouseButtons.Right )
            {
                ContextMenuStrip cms = new ContextMenuStrip( );
                ToolStripMenuItem tsmi_Add = new ToolStripMenuItem( );
                ToolStripMenuItem tsmi_Edit = new ToolStripMenuItem( );
                ToolStripMenuItem tsmi_Delete = new ToolStripMenuItem( );
                ToolStripSeparator tss = new ToolStripSeparator();

                tsmi_Add.Text = "Add New...";
                tsmi_Add.Click += new EventHandler( this._tsmi_Add_Click );
                tsmi_Add.Enabled = this.allow_add;

                tsmi_Edit.Text = "Edit";
                tsmi_Edit.Click += new EventHandler( this._tsmi_Edit_Click );
                tsmi_Edit.Enabled = this.allow_edit;

                tsmi_Delete.Text = "Delete";
                tsmi_Delete.Click += new EventHandler( this._tsmi_Delete_Click );
                tsmi_Delete.Enabled = this.allow_delete;

                // On a name label, each allowed action is added, followed by a separator when at
                // least one was added. On the body, only Add is offered, and if Add is disallowed
                // no menu is shown.
                if ( fromLabel )
                {
                    if ( this.allow_add )
                        cms.Items.Add( tsmi_Add );
                    if ( allow_edit )
                        cms.Items.Add( tsmi_Edit );
                    if ( allow_delete )
                        cms.Items.Add( tsmi_Delete );
                    if ( allow_add || allow_edit || allow_delete )
                        cms.Items.Add( tss );
                }
                else if ( allow_add )
                    cms.Items.AddRange( new ToolStripItem [] { tsmi_Add } );
                else
                    return;

                cms.RenderMode = ToolStripRenderMode.Professional;
                cms.ShowImageMargin = false;
                // The menu is positioned in the sender's coordinates, using the original click
                // point rather than the converted one.
                cms.Show( (Control) sender , new Point( mre.X , mre.Y ) );
            }
        }
        #endregion

        #region Public Methods ( Business Logic )
        /// <summary>
        /// Moves start_date one period forward and rebuilds. In Week mode, a Monday start advances
        /// seven days, while any other day advances only to the next Monday. Month and Year first
        /// reset to the first day of the period, so the result is the first day of the next period.
        /// </summary>
        public void MoveToNext( )
        {
            switch ( this.Mode )
            {
                case AvailabilityMode.Day :
                    this.start_date = this.start_date.AddDays( 1 );
                    break;
                case AvailabilityMode.Week:
                    if ( this.start_date.DayOfWeek == DayOfWeek.Monday )
                        this.start_date = this.start_date.AddDays( 7 );
                    else
                        while ( this.start_date.DayOfWeek != DayOfWeek.Monday)
                            this.start_date = this.start_date.AddDays( 1 );
                    break;
                case AvailabilityMode.Month:
                    this.start_date = new DateTime( this.start_date.Year , this.start_date.Month , 1 , 0 , 0 , 0  );
                    this.start_date = this.start_date.AddMonths( 1 );
                    break;
                case AvailabilityMode.Year:
                    this.start_date = new DateTime( this.start_date.Year, 1, 1, 0 , 0 , 0);
                    this.start_date = this.start_date.AddYears( 1 );
                    break;
            }
            this.RefreshControl( true );
        }

        /// <summary>
        /// Mirrors MoveToNext, except that in Week mode a non-Monday start first steps back to its
        /// own Monday and then seven more days, landing on the Monday of the previous week.
        /// </summary>
        public void MoveToPrevious()
        {

            switch ( this.Mode )
            {
                case AvailabilityMode.Day :
                    this.start_date = this.start_date.AddDays( -1 );
                    break;
                case AvailabilityMode.Week:
                    if ( this.start_date.DayOfWeek == DayOfWeek.Monday )
                        this.start_date = this.start_date.AddDays( -7 );
                    else
                    {
                        while ( this.start_date.DayOfWeek != DayOfWeek.Monday )
                            this.start_date = this.start_date.AddDays( -1 );
                        this.start_date = this.start_date.AddDays( -7 );
                    }
                    break;
                case AvailabilityMode.Month:
                    this.start_date = new DateTime( this.start_date.Year , this.start_date.Month , 1 , 0 , 0 , 0 );
                    this.start_date = this.start_date.AddMonths( -1 );
                    break;
                case AvailabilityMode.Year:
                    this.start_date = new DateTime( this.start_date.Year , 1 , 1 , 0 , 0 , 0 );
                    this.start_date = this.start_date.AddYears( -1 );
                    break;
            }
            this.RefreshControl( true );
        }


        /// <summary>
        /// Changes only the contact flags; the view updates on the next refresh.
        /// </summary>
        public void ClearSelection( )
        {
            for ( Int32 i = 0 ; i < this.ContactCount; i ++ )
                if ( this.contacts[i].Selected )
                    this.contacts[i].Selected = false;
        }

        /// <summary>
        /// Matching trims both names and ignores case, and every contact with that name is
        /// selected. In single-select mode, each match clears the earlier ones, so only the last
        /// match stays selected.
        /// </summary>
        public void Select( String name )
        {
            for ( Int32 i = 0 ; i < this.ContactCount; i ++ )
                if ( name.Trim( ).ToUpper().Equals( this.contacts[i].Name.Trim() .ToUpper()) )
                    Select( i );
        }

        /// <summary>
        /// Throws for an index outside 0 to ContactCount - 1. Like ClearSelection, it does not
        /// refresh the view.
        /// </summary>
        public void Select( Int32 index )
        {
            if ( index >= this.ContactCount || index < 0 )
                throw new IndexOutOfRangeException( "Index is out of range. Must be between 0 and " + this.ContactCount );

            if ( this.MutilSelect )
            {
                //Select the Contact Only
                this.contacts[index].Selected = true;
            }
            else
            {
                //Clear All Selection and Excute the Function Over this function
                this.ClearSelection( );
                this.contacts [index].Selected = true;
            }
        }
        #endregion
    }
}
