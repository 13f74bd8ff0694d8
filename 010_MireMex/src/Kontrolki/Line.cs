/*
 * A user control that paints a two-pixel separator line, horizontal along its top edge or vertical
 * along its left edge, with each pixel row or column in its own colour; setting any property
 * repaints it.
 */
using System.Drawing;

namespace MireMex.Kontrolki
{
    /// <summary>
    /// Kontrolka służąca do rysowania lini poziomej lub pionowej
    /// </summary>
    class Line : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// The defaults give a white line above or left of a black one.
        /// </summary>
        private bool horizontal = true;
        private Color upperLeftColor = Color.White;
        private Color downRightColor = Color.Black;

        /// <summary>
        /// Określa czy linia jest pozioma czy pionowa
        /// </summary>
        public bool Horizontal
        {
            get { return horizontal; }
            set
            {
                horizontal = value;
                // Invalidate queues a repaint so the change shows without waiting for another
                // redraw.
                Invalidate();
            }
        }
        public Color UpperLeftColor
        {
            get { return upperLeftColor; }
            set
            {
                upperLeftColor = value;
                Invalidate();
            }
        }
        public Color DownRightColor
        {
            get { return downRightColor; }
            set
            {
                downRightColor = value;
                Invalidate();
            }
        }

        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
        {
            // The first colour goes on row or column 0 and the second on row or column 1; an end
            // point at Width or Height lies one pixel outside the control and is clipped.
            Pen p1 = new Pen(upperLeftColor);
            Pen p2 = new Pen(downRightColor);
            if (horizontal)
            {
                e.Graphics.DrawLine(p1, new Point(0, 0), new Point(this.Width, 0));
                e.Graphics.DrawLine(p2, new Point(0, 1), new Point(this.Width, 1));
            }
            else
            {
                e.Graphics.DrawLine(p1, new Point(0, 0), new Point(0, this.Height));
                e.Graphics.DrawLine(p2, new Point(1, 0), new Point(1, this.Height));
            }
            p1.Dispose();
            p2.Dispose();
        }
    }
}
