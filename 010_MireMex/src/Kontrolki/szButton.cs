/*
 * Draws a custom push button whose rounded frame is painted pixel by pixel and changes look with
 * mouse state. The constructor fills twelve 3x3 corner patterns of hex colors. OnPaint picks a
 * frame palette from the mouseOver and mouseDown flags, or draws no frame when the button is
 * transparent and not hovered. It then places corners with PutRegion, straight rows with DrawLine
 * and vertical gradients from Gradient, and finally draws the optional image and the text. The
 * mouse and state overrides update the flags and invalidate either the control or the parent area
 * beneath it, so undrawn pixels are refreshed from the parent.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Globalization;

using Lib;

namespace MireMex.Kontrolki
{
    /// <summary>
    /// DefaultEvent makes Click the event the designer wires up when the control is double-clicked.
    /// </summary>
    [DefaultEvent("Click")]
    public class szButton : UserControl
    {

        /// <summary>
        /// When true and the mouse is not over the button, OnPaint draws no frame at all, only the
        /// image and text.
        /// </summary>
        private bool transparent;
        public bool Transparent
        {
            get { return transparent; }
            // Both branches turn SupportsTransparentBackColor off and set a black BackColor; only
            // the repaint target below depends on the new value.
            set
            {
                transparent = value;
                if (value)
                {
                    SetStyle(ControlStyles.SupportsTransparentBackColor, false);
                    this.BackColor = Color.Black;
                }
                else
                {
                    SetStyle(ControlStyles.SupportsTransparentBackColor, false);
                    this.BackColor = Color.Black;
                }
               // With no parent, or when switching to non-transparent, only the control itself is
               // repainted.
               if(value && Parent !=null)  Parent.Invalidate(Bounds, true);
               else Invalidate();        
            }
        }

        /// <summary>
        /// Adds an extended window style bit to whatever the base class returns, keeping the other
        /// bits untouched.
        /// </summary>
        protected override CreateParams CreateParams {
            get {
                CreateParams cp = base.CreateParams;
                cp.ExStyle |= 0x20;
                return cp;
            }
        }

        /// <summary>
        /// Each list holds three strings, one per pixel row from top to bottom; each string has
        /// three comma-separated six-digit hex RGB entries or the marker TRANSP, one per column.
        /// The right and bottom patterns mirror the left and top ones: entries are reversed for
        /// right corners and rows are reversed for bottom corners.
        /// </summary>
        private List<string>
            blueCornerLeftTop, blueCornerRightTop, blueCornerLeftBottom, blueCornerRightBottom,
            yellowCornerLeftTop, yellowCornerRightTop, yellowCornerLeftBottom, yellowCornerRightBottom,
            redCornerLeftTop, redCornerRightTop, redCornerLeftBottom, redCornerRightBottom;

        private Image backgroundImageInactive;
        /// <summary>
        /// Drawn in place of BackgroundImage only while the control is disabled; if it is null, the
        /// normal image is used.
        /// </summary>
        public Image BackgroundImageInactive
        {
            get { return backgroundImageInactive; }
            set { backgroundImageInactive = value; }
        }

        /// <summary>
        /// Set by mouse enter and leave and by mouse down and up; together they choose the frame
        /// palette in OnPaint.
        /// </summary>
        bool mouseOver = false;
        bool mouseDown = false;
        /// <summary>
        /// Opaque is set so the control does not erase its own background, and pixels it leaves
        /// unpainted are repainted by the parent instead.
        /// </summary>
        public szButton()
        {
            MenadzerJezykow.Instance.ApplyForControl(this);
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            SetStyle(ControlStyles.Opaque, true);
            this.BackColor = Color.Transparent;
            transparent = true;
            // Minimum and maximum sizes both carry height 21, which matches the paint layout:
            // fixed rows 0 to 19 plus a bottom band at h-3 to h-1.
            MinimumSize = new Size(1,21);
            MaximumSize = new Size(999999,21);
            Height = 23; Width = 75;
            blueCornerLeftTop = new List<string>();
            blueCornerLeftTop.Add("TRANSP,6693B5,4283B3");
            blueCornerLeftTop.Add("6693B5,699DC3,DFEBF3");
            blueCornerLeftTop.Add("3E80B2,DFEBF3,F7FBFE");
            blueCornerRightTop = new List<string>();
            blueCornerRightTop.Add("4283B3,6693B5,TRANSP");
            blueCornerRightTop.Add("DFEBF3,699DC3,6693B5");
            blueCornerRightTop.Add("F7FBFE,DFEBF3,3E80B2");
            blueCornerLeftBottom = new List<string>();
            blueCornerLeftBottom.Add("3E80B2,DFEBF3,F7FBFE");
            blueCornerLeftBottom.Add("6693B5,699DC3,DFEBF3");
            blueCornerLeftBottom.Add("TRANSP,6693B5,4283B3");
            blueCornerRightBottom = new List<string>();
            blueCornerRightBottom.Add("F7FBFE,DFEBF3,3E80B2");
            blueCornerRightBottom.Add("DFEBF3,699DC3,6693B5");
            blueCornerRightBottom.Add("4283B3,6693B5,TRANSP");
            yellowCornerLeftTop = new List<string>();
            yellowCornerLeftTop.Add("TRANSP,B88A01,9D7601");
            yellowCornerLeftTop.Add("AA8001,C49401,FFE9A6");
            yellowCornerLeftTop.Add("997301,FFEBAE,FFFAEC");
            yellowCornerRightTop = new List<string>();
            yellowCornerRightTop.Add("9D7601,B88A01,TRANSP");
            yellowCornerRightTop.Add("FFE9A6,C49401,AA8001");
            yellowCornerRightTop.Add("FFFAEC,FFEBAE,997301");
            yellowCornerLeftBottom = new List<string>();
            yellowCornerLeftBottom.Add("997301,FFEBAE,FFFAEC");
            yellowCornerLeftBottom.Add("AA8001,C49401,FFE9A6");
            yellowCornerLeftBottom.Add("TRANSP,B88A01,9D7601");
            yellowCornerRightBottom = new List<string>();
            yellowCornerRightBottom.Add("FFFAEC,FFEBAE,997301");
            yellowCornerRightBottom.Add("FFE9A6,C49401,AA8001");
            yellowCornerRightBottom.Add("9D7601,B88A01,TRANSP");
            redCornerLeftTop = new List<string>();
            redCornerLeftTop.Add("TRANSP,FF6123,FB4801");
            redCornerLeftTop.Add("FF5410,FF6D34,FFE1D5");
            redCornerLeftTop.Add("F44601,FFE4D9,FFF9F7");
            redCornerRightTop = new List<string>();
            redCornerRightTop.Add("FB4801,FF6123,TRANSP");
            redCornerRightTop.Add("FFE1D5,FF6D34,FF5410");
            redCornerRightTop.Add("FFF9F7,FFE4D9,F44601");
            redCornerLeftBottom = new List<string>();
            redCornerLeftBottom.Add("F44601,FFE4D9,FFF9F7");
            redCornerLeftBottom.Add("FF5410,FF6D34,FFE1D5");
            redCornerLeftBottom.Add("TRANSP,FF6123,FB4801");
            redCornerRightBottom = new List<string>();
            redCornerRightBottom.Add("FFF9F7,FFE4D9,F44601");
            redCornerRightBottom.Add("FFE1D5,FF6D34,FF5410");
            redCornerRightBottom.Add("FB4801,FF6123,TRANSP");
        }

        /// <summary>
        /// Returns a pen interpolated channel by channel between two six-digit hex RGB colors, at
        /// fraction step/size, capped at 1 when step exceeds size. Example: FFD2C0 to FFBFA6 at
        /// step 4 of 8 gives red 255, green 210 + round(-19 * 0.5) = 200 (Math.Round sends -9.5 to
        /// the even -10), and blue 192 + round(-26 * 0.5) = 179. The caller must dispose the pen.
        /// </summary>
        private Pen Gradient(string from, string to, float step, float size)
        {
            int a1 = int.Parse(from.Substring(0, 2), NumberStyles.HexNumber);
            int a2 = int.Parse(from.Substring(2, 2), NumberStyles.HexNumber);
            int a3 = int.Parse(from.Substring(4, 2), NumberStyles.HexNumber);
            int b1 = int.Parse(to.Substring(0, 2), NumberStyles.HexNumber);
            int b2 = int.Parse(to.Substring(2, 2), NumberStyles.HexNumber);
            int b3 = int.Parse(to.Substring(4, 2), NumberStyles.HexNumber);
            // Each channel stays within the two endpoint values because the fraction never exceeds
            // 1 and step is never negative in OnPaint, so FromArgb gets values from 0 to 255.
            return new Pen(Color.FromArgb(a1 + Convert.ToInt32(Math.Round((float)(b1 - a1) * (step > size ? 1 : step / size), 0)), a2 + Convert.ToInt32(Math.Round((float)(b2 - a2) * (step > size ? 1 : step / size), 0)), a3 + Convert.ToInt32(Math.Round((float)(b3 - a3) * (step > size ? 1 : step / size), 0))));
        }

        /// <summary>
        /// Returns null for the TRANSP marker so PutRegion can leave that pixel to the parent; the
        /// callers in OnPaint pass only literal colors and dispose the pen straight away.
        /// </summary>
        private Pen Pioro(string from)
        {
            if (from != "TRANSP") return new Pen(Color.FromArgb(int.Parse(from.Substring(0, 2), NumberStyles.HexNumber), int.Parse(from.Substring(2, 2), NumberStyles.HexNumber), int.Parse(from.Substring(4, 2), NumberStyles.HexNumber))); else
            {
                return null;
            }
        }

        /// <summary>
        /// Parses six hex digits into an opaque Color the same way Pioro does, without the TRANSP
        /// case.
        /// </summary>
        private Color Kolor(string from)
        {
            return Color.FromArgb(int.Parse(from.Substring(0, 2), NumberStyles.HexNumber), int.Parse(from.Substring(2, 2), NumberStyles.HexNumber), int.Parse(from.Substring(4, 2), NumberStyles.HexNumber));
        }

        /// <summary>
        /// Clips a line to the paint clip rectangle by clamping its endpoints. The clamping keeps y
        /// unchanged only for the horizontal lines OnPaint passes. Example: clip Left 10, Width 20
        /// and a line from x 3 to x 71 is drawn from x 10 to x 30.
        /// </summary>
        private void DrawLine(Graphics _graphics, Rectangle _clip, Pen p, int bx, int by, int ex, int ey)
        {
            // The right and bottom limits are Left+Width and Top+Height, one past the last clip
            // pixel, so an edge one pixel outside is still drawn.
            if (ex < _clip.Left || bx > _clip.Left + _clip.Width || ey < _clip.Top || by > _clip.Top + _clip.Height) return;
            _graphics.DrawLine(p, Math.Max(bx, _clip.Left), Math.Max(by, _clip.Top), Math.Min(ex, _clip.Left + _clip.Width), Math.Min(ey, _clip.Top + _clip.Height));
        }
        /// <summary>
        /// Sets one pixel by drawing a line just under half a pixel long with the 1-pixel pen;
        /// pixels outside the clip rectangle are skipped.
        /// </summary>
        private void PutPixel(Graphics _graphics, Rectangle _clip, Pen p, int x, int y)
        {
            if (x < _clip.Left || x > _clip.Left + _clip.Width || y < _clip.Top || y > _clip.Top + _clip.Height) return;
            _graphics.DrawLine(p, new PointF(x, y), new PointF(x + 0.499f, y + 0.499f));
        }

        /// <summary>
        /// Paints a w by h pattern from one of the corner lists, with its top-left corner at x,y.
        /// The whole region must fit inside the clip rectangle, otherwise nothing is drawn, not
        /// even the visible part.
        /// </summary>
        private void PutRegion(Graphics _graphics, Rectangle _clip, List<string> p, int x, int y, int w, int h)
        {
            if (x < _clip.Left || x + w - 1 > _clip.Left + _clip.Width || y < _clip.Top || y + h - 1 > _clip.Top + _clip.Height) return;
            for (int i = x; i < x + w; i++)
                for (int j = y; j < y + h; j++)
                    if (i>=_clip.Left && i<=_clip.Left+_clip.Width && j>=_clip.Top && j<=_clip.Top+_clip.Height)
                {
                    // Row j-y picks the string, and column i-x picks the entry at offset 7*(i-x),
                    // since each entry is six hex digits plus a comma.
                    Pen pio = Pioro(p[j - y].Substring(7 * (i - x), 6));
                    if (pio != null)
                    {
                        _graphics.DrawLine(pio, new PointF(i, j), new PointF(i + 0.499f, j + 0.499f));
                        pio.Dispose();
                    }
                    else
                    {
                        // A TRANSP pixel is not painted here; instead the parent repaints that
                        // single pixel, translated into parent coordinates by the control's Left
                        // and Top.
                        Parent.Invalidate(new Rectangle(Left + i, Top + j, 1, 1));
                    }
                }

        }
        /// <summary>
        /// The frame is drawn for three states: red when hovered and pressed, yellow when hovered,
        /// and blue when not hovered and not transparent. Each frame has 3x3 corners, top rows 0 to
        /// 2, an 8-row gradient band from row 3, a 9-row band from row 11 and bottom rows h-3 to
        /// h-1. Text and image are drawn in every state.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            Pen p;
            int w = Width, h = Height;
            // A zero-size control paints nothing; the w-3 and w-4 offsets below also rely on a
            // non-trivial width.
            if (w < 1) return; if (h < 1) return;
            // The top and bottom straight rows run from x 3 to w-4, between the 3-pixel corners,
            // and are drawn last in each band so the order of steps sets which color wins on
            // overlap.
            if (mouseOver)
            {
                if (mouseDown)
                {
                    PutRegion(e.Graphics, e.ClipRectangle, redCornerLeftTop, 0, 0, 3, 3);
                    PutRegion(e.Graphics, e.ClipRectangle, redCornerRightTop, w - 3, 0, 3, 3);
                    PutRegion(e.Graphics, e.ClipRectangle, redCornerLeftBottom, 0, h - 3, 3, 3);
                    PutRegion(e.Graphics, e.ClipRectangle, redCornerRightBottom, w - 3, h - 3, 3, 3);
                    p = Pioro("F04501"); DrawLine(e.Graphics, e.ClipRectangle, p, 3, 0, w - 4, 0); p.Dispose();
                    p = Pioro("FFFCFA"); DrawLine(e.Graphics, e.ClipRectangle, p, 3, 1, w - 4, 1); p.Dispose();
                    p = Pioro("FFF0E9"); DrawLine(e.Graphics, e.ClipRectangle, p, 3, 2, w - 4, 2); p.Dispose();
                    // Outer columns 0 and w-1 keep one border color because from and to are equal;
                    // columns 1 and w-2 and the fill line from x 2 to w-3 blend over steps 0 to 7
                    // of 8, so the last row stops one step short of the target color.
                    for (int i = 0; i < 8; i++)
                    {
                        p = Gradient("F04501", "F04501", (float)i, 8); PutPixel(e.Graphics, e.ClipRectangle, p, 0, i + 3); p.Dispose();
                        p = Gradient("FFFCFA", "FFF9F7", (float)i, 8); PutPixel(e.Graphics, e.ClipRectangle, p, 1, i + 3); p.Dispose();
                        p = Gradient("FFF0E9", "FFE4D9", (float)i, 8); DrawLine(e.Graphics, e.ClipRectangle, p, 2, i + 3, w - 3, i + 3); p.Dispose();
                        p = Gradient("FFFCFA", "FFF9F7", (float)i, 8); PutPixel(e.Graphics, e.ClipRectangle, p, w - 2, i + 3); p.Dispose();
                        p = Gradient("F04501", "F04501", (float)i, 8); PutPixel(e.Graphics, e.ClipRectangle, p, w - 1, i + 3); p.Dispose();
                    }
                    // This loop runs 9 times against size 8, so its last row, i = 8, reaches the
                    // target color exactly.
                    for (int i = 0; i < 9; i++)
                    {
                        p = Gradient("F04501", "F04501", (float)i, 8); PutPixel(e.Graphics, e.ClipRectangle, p, 0, i + 11); p.Dispose();
                        p = Gradient("FFF5F1", "FFF0E9", (float)i, 8); PutPixel(e.Graphics, e.ClipRectangle, p, 1, i + 11); p.Dispose();
                        p = Gradient("FFD2C0", "FFBFA6", (float)i, 8); DrawLine(e.Graphics, e.ClipRectangle, p, 2, i + 11, w - 3, i + 11); p.Dispose();
                        p = Gradient("FFF5F1", "FFF0E9", (float)i, 8); PutPixel(e.Graphics, e.ClipRectangle, p, w - 2, i + 11); p.Dispose();
                        p = Gradient("F04501", "F04501", (float)i, 8); PutPixel(e.Graphics, e.ClipRectangle, p, w - 1, i + 11); p.Dispose();
                    }
                    // With height 21 these bottom rows 18 to 20 are drawn after the second band,
                    // which also covers rows 18 and 19, so the bottom colors win there.
                    p = Pioro("FFBDA2"); DrawLine(e.Graphics, e.ClipRectangle, p, 3, h - 3, w - 4, h - 3); p.Dispose();
                    p = Pioro("FFEFE8"); DrawLine(e.Graphics, e.ClipRectangle, p, 3, h - 2, w - 4, h - 2); p.Dispose();
                    p = Pioro("F04501"); DrawLine(e.Graphics, e.ClipRectangle, p, 3, h - 1, w - 4, h - 1); p.Dispose();
                }
                else
                {
                    PutRegion(e.Graphics, e.ClipRectangle, yellowCornerLeftTop, 0, 0, 3, 3);
                    PutRegion(e.Graphics, e.ClipRectangle, yellowCornerRightTop, w - 3, 0, 3, 3);
                    PutRegion(e.Graphics, e.ClipRectangle, yellowCornerLeftBottom, 0, h - 3, 3, 3);
                    PutRegion(e.Graphics, e.ClipRectangle, yellowCornerRightBottom, w - 3, h - 3, 3, 3);
                    p = Pioro("967101"); DrawLine(e.Graphics, e.ClipRectangle, p, 3, 0, w - 4, 0); p.Dispose();
                    p = Pioro("FFFCF4"); DrawLine(e.Graphics, e.ClipRectangle, p, 3, 1, w - 4, 1); p.Dispose();
                    p = Pioro("FFF3D1"); DrawLine(e.Graphics, e.ClipRectangle, p, 3, 2, w - 4, 2); p.Dispose();
                    for (int i = 0; i < 8; i++)
                    {
                        p = Gradient("967101", "967101", (float)i, 8); PutPixel(e.Graphics, e.ClipRectangle, p, 0, i + 3); p.Dispose();
                        p = Gradient("FFFCF4", "FFFAEC", (float)i, 8); PutPixel(e.Graphics, e.ClipRectangle, p, 1, i + 3); p.Dispose();
                        p = Gradient("FFF3D1", "FFEBAE", (float)i, 8); DrawLine(e.Graphics, e.ClipRectangle, p, 2, i + 3, w - 3, i + 3); p.Dispose();
                        p = Gradient("FFFCF4", "FFFAEC", (float)i, 8); PutPixel(e.Graphics, e.ClipRectangle, p, w - 2, i + 3); p.Dispose();
                        p = Gradient("967101", "967101", (float)i, 8); PutPixel(e.Graphics, e.ClipRectangle, p, w - 1, i + 3); p.Dispose();
                    }
                    for (int i = 0; i < 9; i++)
                    {
                        p = Gradient("967101", "967101", (float)i, 8); PutPixel(e.Graphics, e.ClipRectangle, p, 0, i + 11); p.Dispose();
                        p = Gradient("FFF7E1", "FFF3D1", (float)i, 8); PutPixel(e.Graphics, e.ClipRectangle, p, 1, i + 11); p.Dispose();
                        p = Gradient("FFDE7B", "FFD044", (float)i, 8); DrawLine(e.Graphics, e.ClipRectangle, p, 2, i + 11, w - 3, i + 11); p.Dispose();
                        p = Gradient("FFF7E1", "FFF3D1", (float)i, 8); PutPixel(e.Graphics, e.ClipRectangle, p, w - 2, i + 11); p.Dispose();
                        p = Gradient("967101", "967101", (float)i, 8); PutPixel(e.Graphics, e.ClipRectangle, p, w - 1, i + 11); p.Dispose();
                    }
                    p = Pioro("FFCF3C"); DrawLine(e.Graphics, e.ClipRectangle, p, 3, h - 3, w - 4, h - 3); p.Dispose();
                    p = Pioro("FFF2CD"); DrawLine(e.Graphics, e.ClipRectangle, p, 3, h - 2, w - 4, h - 2); p.Dispose();
                    p = Pioro("967101"); DrawLine(e.Graphics, e.ClipRectangle, p, 3, h - 1, w - 4, h - 1); p.Dispose();
                }
            }
            else
            {
                // A transparent, non-hovered button skips the frame, and because of the Opaque
                // style the parent's pixels show through.
                if (!transparent)
                {
                    PutRegion(e.Graphics, e.ClipRectangle, blueCornerLeftTop, 0, 0, 3, 3);
                    PutRegion(e.Graphics, e.ClipRectangle, blueCornerRightTop, w - 3, 0, 3, 3);
                    PutRegion(e.Graphics, e.ClipRectangle, blueCornerLeftBottom, 0, h - 3, 3, 3);
                    PutRegion(e.Graphics, e.ClipRectangle, blueCornerRightBottom, w - 3, h - 3, 3, 3);
                    p = Pioro("3C7FB1"); DrawLine(e.Graphics, e.ClipRectangle, p, 3, 0, w - 4, 0); p.Dispose();
                    p = Pioro("FAFDFE"); DrawLine(e.Graphics, e.ClipRectangle, p, 3, 1, w - 4, 1); p.Dispose();
                    p = Pioro("EAF6FD"); DrawLine(e.Graphics, e.ClipRectangle, p, 3, 2, w - 4, 2); p.Dispose();
                    for (int i = 0; i < 8; i++)
                    {
                        p = Gradient("3C7FB1", "3C7FB1", (float)i, 8); PutPixel(e.Graphics, e.ClipRectangle, p, 0, i + 3); p.Dispose();
                        p = Gradient("F9FDFE", "F5FBFE", (float)i, 8); PutPixel(e.Graphics, e.ClipRectangle, p, 1, i + 3); p.Dispose();
                        p = Gradient("E8F6FD", "D9F0FC", (float)i, 8); DrawLine(e.Graphics, e.ClipRectangle, p, 2, i + 3, w - 3, i + 3); p.Dispose();
                        p = Gradient("F9FDFE", "F5FBFE", (float)i, 8); PutPixel(e.Graphics, e.ClipRectangle, p, w - 2, i + 3); p.Dispose();
                        p = Gradient("3C7FB1", "3C7FB1", (float)i, 8); PutPixel(e.Graphics, e.ClipRectangle, p, w - 1, i + 3); p.Dispose();
                    }
                    for (int i = 0; i < 9; i++)
                    {
                        p = Gradient("3C7FB1", "3C7FB1", (float)i, 8); PutPixel(e.Graphics, e.ClipRectangle, p, 0, i + 11); p.Dispose();
                        p = Gradient("EFF9FE", "E9F6FD", (float)i, 8); PutPixel(e.Graphics, e.ClipRectangle, p, 1, i + 11); p.Dispose();
                        p = Gradient("BEE6FD", "A9DBF6", (float)i, 8); DrawLine(e.Graphics, e.ClipRectangle, p, 2, i + 11, w - 3, i + 11); p.Dispose();
                        p = Gradient("EFF9FE", "E9F6FD", (float)i, 8); PutPixel(e.Graphics, e.ClipRectangle, p, w - 2, i + 11); p.Dispose();
                        p = Gradient("3C7FB1", "3C7FB1", (float)i, 8); PutPixel(e.Graphics, e.ClipRectangle, p, w - 1, i + 11); p.Dispose();
                    }
                    p = Pioro("A7D9F5"); DrawLine(e.Graphics, e.ClipRectangle, p, 3, h - 3, w - 4, h - 3); p.Dispose();
                    p = Pioro("E8F5FC"); DrawLine(e.Graphics, e.ClipRectangle, p, 3, h - 2, w - 4, h - 2); p.Dispose();
                    p = Pioro("3E80B2"); DrawLine(e.Graphics, e.ClipRectangle, p, 3, h - 1, w - 4, h - 1); p.Dispose();
                }

            }
            // The text color is fixed, regardless of ForeColor.
            Brush ink = new SolidBrush(Color.FromArgb(21, 66, 139));
            SizeF stringSize = e.Graphics.MeasureString(Text, this.Font);
            if (BackgroundImage != null)
            {
                int picTop = (Height - BackgroundImage.Height) / 2;
                // The image is vertically centred; it is also horizontally centred when there is
                // no text, otherwise it sits 4 pixels from the left. Example: width 75 and a
                // 16-pixel image with empty text gives picLeft (75-16)/2 = 29.
                int picLeft = (Text == "" ? (Width - BackgroundImage.Width) / 2 : 4);
                float txtTop = (Height - stringSize.Height) / 2;
                if (!Enabled && backgroundImageInactive != null) e.Graphics.DrawImageUnscaled(BackgroundImageInactive, new Point(picLeft, picTop));
                else e.Graphics.DrawImageUnscaled(BackgroundImage, new Point(picLeft, picTop));
                // Text starts 4 pixels after the image's right edge and is vertically centred on
                // its own measured height.
                e.Graphics.DrawString(Text, Font, ink, new PointF(4 + BackgroundImage.Width + 4, txtTop));
            }
            else
            {
                // Without an image the text is centred both ways using MeasureString, so the
                // result can be fractional.
                float txtTop = (Height - stringSize.Height) / 2;
                float txtLeft = (Width - stringSize.Width) / 2;
                e.Graphics.DrawString(Text, Font, ink, new PointF(txtLeft, txtTop));

            }
            ink.Dispose();

        }

        /// <summary>
        /// Repainting the parent over this control's bounds, children included, refreshes the
        /// pixels this control leaves undrawn.
        /// </summary>
        protected override void OnBackColorChanged(EventArgs e)
        {
            if (Parent != null) Parent.Invalidate(this.Bounds, true);
            base.OnBackColorChanged(e);
        }

        /// <summary>
        /// Transparent pixels show the parent's color, so the control is repainted when that color
        /// changes.
        /// </summary>
        protected override void OnParentBackColorChanged(EventArgs e)
        {
            Invalidate();
            base.OnParentBackColorChanged(e);
        }


        /// <summary>
        /// A repaint is needed so the inactive image can swap in or out.
        /// </summary>
        protected override void OnEnabledChanged(EventArgs e)
        {
            Invalidate();
            base.OnEnabledChanged(e);
        }

        /// <summary>
        /// Hovering always draws a full frame, so invalidating the control alone is enough.
        /// </summary>
        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            mouseOver = true;
            Invalidate();
        }

        /// <summary>
        /// After leaving, a transparent button draws no frame, so the parent must repaint the area
        /// where the hover frame was; with Opaque set, the control would not clear it itself.
        /// </summary>
        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            mouseOver = false;
            // This branch reads Parent without a null check, unlike the Transparent setter and
            // OnBackColorChanged.
            if (transparent)
            {
                Parent.Invalidate(this.Bounds, true);
            }
            else Invalidate();
        }

        /// <summary>
        /// Switches the hovered frame from the yellow palette to the red one on the next paint.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            mouseDown = true;
            Invalidate();
        }

        /// <summary>
        /// Clearing the flag restores the yellow frame while the pointer is still over the button.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            mouseDown = false;
            Invalidate();
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // szButton
            // 			
            this.Name = "szButton";
            this.ResumeLayout(false);

        }
    }
    //end class
}//end namespace
