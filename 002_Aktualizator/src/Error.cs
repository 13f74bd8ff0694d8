/*
 * Shows a modal, always-on-top error dialog built from a caller's message and an exception. The
 * constructor turns the exception chain into text with UtworzOpisBledu. Any text between
 * <opisBledu> markers is appended to the message, and everything else is kept in a details text
 * box that the link toggles into view. The form grows once at construction to fit the message,
 * then grows or shrinks by fixed amounts on each link click, with detailsVisible tracking the
 * state.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Media;


namespace Aktualizator
{
    public partial class Error : Form
    {
        public Error(String komunikat, Exception ex)
        {
            InitializeComponent();

            String opis, szczegoly;

            // Both outputs start empty and at most one of them is filled, so a null exception
            // leaves both empty and hides the details link.
            UtworzOpisBledu(ex, out opis, out szczegoly);

            llPokazSzczegoly.Visible = szczegoly != "";
            // Example: "Update failed" with opis "No disk" gives "Update failed. No disk"; a
            // message already ending in a period gets only a space; an empty opis leaves the
            // message unchanged.
            lOpisBledu.Text = komunikat + (opis != "" ? (komunikat.EndsWith(".") ? " " : ". ") + opis : "");
            // The details box is built here rather than in InitializeComponent and joins Controls
            // only when details are shown.
            tbDetails = new TextBox();
            tbDetails.Text = szczegoly;
            exception = ex;

            Graphics g = lOpisBledu.CreateGraphics();
            // Wrapping at the label's width makes size.Height the height the wrapped text needs.
            SizeF size = g.MeasureString(lOpisBledu.Text, lOpisBledu.Font, lOpisBledu.Width);



            // Example: a measured height of 64 against the 32-pixel label grows the form by 32;
            // the label is anchored top and bottom, so it stretches by the same amount.
            if (size.Height > lOpisBledu.Height) this.Height += Convert.ToInt32(Math.Round(size.Height)) - lOpisBledu.Height;
        }

        public static void Show(String opisBledu, Exception ex)
        {
            Error error = new Error(opisBledu, ex);
            error.ShowDialog();
        }

        private void ShowError_Resize(object sender, EventArgs e)
        {
        }

        private void bOK_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void llPokazSzczegoly_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Resizing the form stretches the top-and-bottom-anchored label, so its height is
            // saved here and restored after the resize.
            Int32 lHeight = lOpisBledu.Height;

            if (detailsVisible)
            {
                // Moving by 100 on each axis while changing the size by 200 keeps the form's
                // centre in place.
                Location = new Point(Location.X + 100, Location.Y + 100);
                Width -= 200;
                Height -= 200;
                // The link is anchored to the bottom, so shrinking the form pulls it up 200; this
                // offset cancels that and keeps it under the description.
                llPokazSzczegoly.Top += 200;
                Controls.Remove(tbDetails);
            }
            else
            {
                Location = new Point(Location.X - 100, Location.Y - 100);
                Width += 200;
                Height += 200;
                llPokazSzczegoly.Top -= 200;

                // The box sits just under the link and is indented by the icon's left margin on
                // both sides; its 195-pixel height fits in the 200 pixels added above.
                tbDetails.Location = new Point(pbError.Left, llPokazSzczegoly.Top + llPokazSzczegoly.Height);
                tbDetails.Width = ClientSize.Width - 2 * pbError.Left;
                tbDetails.Height = 195;
                tbDetails.Multiline = true;
                tbDetails.Font = new Font(new FontFamily(System.Drawing.Text.GenericFontFamilies.Monospace), 9);
                tbDetails.ScrollBars = ScrollBars.Vertical;
                tbDetails.ReadOnly = true;
                tbDetails.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;

                Controls.Add(tbDetails);
            }              
            lOpisBledu.Height = lHeight;
            detailsVisible = !detailsVisible;
        }

        private void ShowError_Shown(object sender, EventArgs e)
        {
            SystemSounds.Beep.Play();
        }

        /// <summary>
        /// Walks the exception and then each InnerException, outermost first, appending a message,
        /// stack trace and source block for every level.
        /// </summary>
        private void UtworzOpisBledu(Exception exception, out String opisBledu, out String szczegolyBledu)
        {
            opisBledu = "";
            szczegolyBledu = "";
           

            String opisy = "";

            Exception ex = exception;

            while (ex != null)
            {
                opisy += "\r\n\r\n" +
                         "Message:\r\n" +
                         "--------\r\n" +
                         ex.Message +
                         "\r\n\r\n" +
                         "Stack trace:\r\n" +
                         "------------\r\n" +
                         ex.StackTrace +                          "\r\n\r\n" +
                         "Source:\r\n" +
                         "-------\r\n" +
                         ex.Source;

                ex = ex.InnerException;
            }

            // Example: a message containing "x <opisBledu>No file</opisBledu>" yields the
            // description "No file" and empty details; without both markers, the whole text
            // becomes details.
            if (opisy.Contains("<opisBledu>") && opisy.Contains("</opisBledu>"))
            {
                opisy = opisy.Substring(opisy.IndexOf("<opisBledu>") + "<opisBledu>".Length);
                opisy = opisy.Substring(0, opisy.IndexOf("</opisBledu>"));

                opisBledu = opisy;
            }
            else
                szczegolyBledu = opisy;
        }
    }
}
