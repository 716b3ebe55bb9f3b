using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;

namespace BrineBex.Controls
{
    /// <summary>
    /// Draws coloured blocks across its width from fractional start/end positions and shows a
    /// block's note on click. The four lists are parallel: index i in each describes the same
    /// block.
    /// </summary>
    class AvailabilityPanel:Panel
    {
        List<decimal> list_start = new List<decimal>();
        List<decimal> list_end = new List<decimal>();
        List<Color> list_colour = new List<Color>();

        List<string> list_tooltips = new List<string>();

        public AvailabilityPanel()
        {
            this.Dock = DockStyle.Fill;
            this.Margin = new System.Windows.Forms.Padding(0);

            this.MouseClick += new MouseEventHandler(AvailabilityPanel_MouseClick);
        }

        void AvailabilityPanel_MouseClick(object sender, MouseEventArgs e)
        {
            
            //Find any tooltips that should be on
            for (int i=0;i<list_start.Count;i++)
            {
                //work out position and width
                int pos = Convert.ToInt32(this.Width * list_start[i]);
                // Same geometry as OnPaint, so a click hits exactly the drawn block. E.g. width
                // 200, start 0.25, end 0.5 gives pos 50, width 50.
                int width = Convert.ToInt32(this.Width * (list_end[i] - list_start[i]));

                //make raectangle
                Rectangle r = new Rectangle(pos,0,width, 20);

                // Overlapping blocks each match, so one click can open several tooltips.
                if (r.Contains(e.Location))
                {
                    // A new ToolTip is created on every hit and shown for 5000 ms at the click
                    // point.
                    ToolTip tt = new ToolTip();

                    tt.Show(list_tooltips[i], this, e.X,e.Y,5000);
                    
                    
                }

            }
        }

        /// <summary>
        /// Adds a coloured rectange on the control
        /// </summary>
        /// <param name="startPos">A decimal between 0 and 1 where the rectange starts, e.g. 0.4 starts the rectange 40% from the left</param>
        /// <param name="endPos">A decmial between 0 and 1 where the rectangle ends</param>
        /// <param name="colour">The colour of the rectangle</param>
        /// <param name="tooltip">The tooltip of the rectangle</param>
        public void AddNewRectangle(decimal startPos, decimal endPos, Color colour,string tooltip)
        {
            // Bounds are inclusive, so 0 and 1 are accepted; equal start and end make a zero-width
            // block that is never drawn or clicked.
            if(startPos <0 || startPos >1)
                throw new ArgumentOutOfRangeException("start position must be between 0 and 1", "AvailabilityPanel control: error adding new rectangle");

            if (endPos < 0 || endPos > 1)
                throw new ArgumentOutOfRangeException("end position must be between 0 and 1", "AvailabilityPanel control: error adding new rectangle");

            if (startPos > endPos)
                throw new ArgumentOutOfRangeException("end position must be after start position", "AvailabilityPanel control: error adding new rectangle");

            

            // All four lists must grow together or indexing by i in OnPaint and the click handler
            // goes out of step.
            list_start.Add(startPos);
            list_end.Add(endPos);
            list_colour.Add(colour);
            list_tooltips.Add(tooltip);

            
            // Refresh forces an immediate repaint so the new block appears at once.
            this.Refresh();
        }

        /// <summary>
        /// Removes all rectangles on the control
        /// </summary>
        public void ClearRectangles()
        {
            // Replacing the lists keeps them the same length (all zero), preserving the
            // parallel-list rule.
            list_start = new List<decimal>();
            list_end = new List<decimal>();
            list_colour = new List<Color>();
            list_tooltips = new List<string>();

            this.Refresh();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            // Blocks paint in insertion order, so later blocks cover earlier ones where they
            // overlap. Height is fixed at 20 pixels whatever the panel height.
            for (int i = 0; i < list_start.Count; i++)
            {
                //work out width and position
                int pos = Convert.ToInt32(this.Width * list_start[i]);
                int width = Convert.ToInt32(this.Width * (list_end[i] - list_start[i]));

                //make raectangle
                Rectangle r = new Rectangle(pos, 0, width, 20);

                //draw rectangle
                using (SolidBrush brush = new SolidBrush(list_colour[i]))
                    e.Graphics.FillRectangle(brush, r);

            }
        }
    }
}
