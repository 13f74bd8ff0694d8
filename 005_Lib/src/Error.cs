/*
 * A modal dialog that shows an error description beside an icon and can expand a read-only panel
 * with the exception's details. The static Show overloads build the form and block in ShowDialog.
 * The constructor enlarges the form when the description wraps past the label. The details link
 * toggles a 200-pixel enlargement that creates or removes the details text box. PrepareDetailsText
 * produces the text used both in that box and in the clipboard copy.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Text;
using System.Media;
using System.Text;
using System.Windows.Forms;

namespace Lib
{
    public class Error : Form
    {
        /// <summary>
        /// Created anew on every expansion and removed from Controls on every collapse.
        /// </summary>
        private TextBox tbDetails;
        /// <summary>
        /// When null, the details link is hidden and PrepareDetailsText returns an empty string.
        /// </summary>
        private Exception exception;
        /// <summary>
        /// Selects which branch of the toggle runs, so it must match the current 200-pixel layout
        /// offset.
        /// </summary>
        private bool detailsVisible = false;
        private Label lOpisBledu;
        private PictureBox pbError;
        private Panel pnlPrzyciski;
        private Button bOK;
        private LinkLabel llPokazSzczegoly;
        private LinkLabel llKopiujDoSchowka;
        private System.ComponentModel.IContainer components = null;

        public static readonly IManagerJezykow Lang = MenadzerJezykow.ForDialog(MenadzerJezykow.Project.Lib, typeof(Lib.Error));

        public Error(string opisBledu, Exception ex)
        {
            InitializeComponent();
            // Runs after InitializeComponent because it needs the controls to exist.
            MenadzerJezykow.Instance.ApplyForForm(MenadzerJezykow.Project.Lib, this);

            llPokazSzczegoly.Visible = ex != null;

            this.lOpisBledu.Text = opisBledu;
            this.exception = ex;

            // Measures the description wrapped at the label's width. For example, a height of 58.4
            // against the label's 32 rounds to 58, so the form grows by 26. The label is anchored
            // top and bottom, so it stretches by the same amount.
            Graphics g = this.lOpisBledu.CreateGraphics();
            SizeF tsize = g.MeasureString(this.lOpisBledu.Text, this.lOpisBledu.Font, this.lOpisBledu.Width);
            if (tsize.Height > this.lOpisBledu.Height) this.Height += Convert.ToInt32(Math.Round(tsize.Height)) - this.lOpisBledu.Height;
        }

        static public void Show(string opisBledu, Exception ex, bool topMost)
        {
            // Overrides the designer's TopMost = true; the two-argument overload passes false.
            Error showError = new Error(opisBledu, ex) { TopMost = topMost};
            showError.ShowDialog();
        }

        static public void Show(string opisBledu, Exception ex)
        {
            Show(opisBledu, ex, false);
        }

        private void ShowError_Resize(object sender, EventArgs e)
        {
        }

        private void bOK_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void llPokazSzczegoly_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            int currentLabelHeight = this.lOpisBledu.Height;

            if (detailsVisible)
            {
                // Moving by 100 while the size changes by 200 keeps the form centred.
                this.Location = new System.Drawing.Point(this.Location.X + 100, this.Location.Y + 100);

                this.Width -= 200;
                this.Height -= 200;
                
                // The links are anchored to the bottom and follow the height change. This offset
                // returns them to the same distance from the top.
                this.llPokazSzczegoly.Top += 200;
                this.llKopiujDoSchowka.Top += 200;

                this.Controls.Remove(tbDetails);
            }
            else
            {
                this.Location = new System.Drawing.Point(this.Location.X - 100, this.Location.Y - 100);

                this.Width += 200;
                this.Height += 200;

                this.llPokazSzczegoly.Top -= 200;
                this.llKopiujDoSchowka.Top -= 200;

                tbDetails = new TextBox();
                // Placed just below the details link and inset by the icon's left margin (27) on
                // both sides. Its height of 195 fits in the 200 pixels added.
                tbDetails.Location = new System.Drawing.Point(pbError.Left, llPokazSzczegoly.Top + llPokazSzczegoly.Height);
                tbDetails.Width = this.ClientSize.Width - 2*pbError.Left;
                tbDetails.Height = 195;
                tbDetails.Multiline = true;
                tbDetails.Font = new Font(new FontFamily(GenericFontFamilies.Monospace), 9);
                tbDetails.Text = PrepareDetailsText();
                tbDetails.ScrollBars = ScrollBars.Vertical;
                tbDetails.ReadOnly = true;
                tbDetails.Anchor = (((AnchorStyles.Bottom | AnchorStyles.Left) | AnchorStyles.Right));
                this.Controls.Add(tbDetails);
            }

            this.lOpisBledu.Height = currentLabelHeight;

            // Flipped only after the layout matches the new state.
            detailsVisible = !detailsVisible;
        }

        private void ShowError_Shown(object sender, EventArgs e)
        {
            SystemSounds.Beep.Play();
        }

        private void llKopiujDoSchowka_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Builds a fixed header line, the description, a blank line, then the details text,
            // which is empty when there is no exception.
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("Błąd w Ixdavel:");
            sb.AppendLine(this.lOpisBledu.Text);
            sb.AppendLine();
            sb.Append(PrepareDetailsText());

            Clipboard.SetText(sb.ToString());
            MessageBox.Show(Lang.GetMsg("TekstZostalSkopiowanyDoSchowka"));
        }

        private string PrepareDetailsText()
        {
            // Walks the InnerException chain from the outermost exception inward. Each exception
            // gets its message, and its stack trace and source only when they are non-empty, with
            // a blank line between exceptions.
            if (this.exception == null) return "";

            StringBuilder sb = new StringBuilder();
            Exception ex = this.exception;
            while (ex != null)
            {
                sb.AppendLine("Message:");
                sb.AppendLine("--------");
                sb.AppendLine(ex.Message);

                if (!String.IsNullOrEmpty(ex.StackTrace))
                {
                    sb.AppendLine();
                    sb.AppendLine("Exception stack trace:");
                    sb.AppendLine("----------------------");
                    sb.AppendLine(ex.StackTrace);
                }

                if (!String.IsNullOrEmpty(ex.Source))
                {
                    sb.AppendLine();
                    sb.AppendLine("Exception source:");
                    sb.AppendLine("-----------------");
                    sb.AppendLine(ex.Source);
                }

                ex = ex.InnerException;
                if (ex != null) sb.AppendLine();
            }

            // Appends the call stack at the moment this method runs, inside a link-click handler,
            // not at the point where the exception was thrown.
            StackTrace st = new StackTrace();
            string st_s = st.ToString();
            if (!String.IsNullOrEmpty(st_s))
            {
                sb.AppendLine();
                sb.AppendLine("Application stack trace:");
                sb.AppendLine("------------------------");
                sb.AppendLine(st_s);
            }

            return sb.ToString();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// With ControlBox false the title bar has no close button, so the OK button in the
        /// bottom-docked panel closes the dialog.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Error));
            this.lOpisBledu = new System.Windows.Forms.Label();
            this.pbError = new System.Windows.Forms.PictureBox();
            this.pnlPrzyciski = new System.Windows.Forms.Panel();
            this.bOK = new System.Windows.Forms.Button();
            this.llPokazSzczegoly = new System.Windows.Forms.LinkLabel();
            this.llKopiujDoSchowka = new System.Windows.Forms.LinkLabel();
            ((ISupportInitialize)(this.pbError)).BeginInit();
            this.pnlPrzyciski.SuspendLayout();
            this.SuspendLayout();
            // 
            // lOpisBledu
            // 
            this.lOpisBledu.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lOpisBledu.Location = new System.Drawing.Point(65, 26);
            this.lOpisBledu.Name = "lOpisBledu";
            this.lOpisBledu.Size = new System.Drawing.Size(360, 32);
            this.lOpisBledu.TabIndex = 0;
            this.lOpisBledu.Text = "Opis błędu";
            // 
            // pbError
            // 
            this.pbError.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pbError.BackgroundImage")));
            this.pbError.Location = new System.Drawing.Point(27, 26);
            this.pbError.Name = "pbError";
            this.pbError.Size = new System.Drawing.Size(32, 32);
            this.pbError.TabIndex = 1;
            this.pbError.TabStop = false;
            // 
            // pnlPrzyciski
            // 
            this.pnlPrzyciski.BackColor = System.Drawing.SystemColors.Control;
            this.pnlPrzyciski.Controls.Add(this.bOK);
            this.pnlPrzyciski.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlPrzyciski.Location = new System.Drawing.Point(0, 89);
            this.pnlPrzyciski.Name = "pnlPrzyciski";
            this.pnlPrzyciski.Size = new System.Drawing.Size(464, 49);
            this.pnlPrzyciski.TabIndex = 2;
            // 
            // bOK
            // 
            this.bOK.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
            this.bOK.Location = new System.Drawing.Point(377, 14);
            this.bOK.Name = "bOK";
            this.bOK.Size = new System.Drawing.Size(75, 23);
            this.bOK.TabIndex = 0;
            this.bOK.Text = "OK";
            this.bOK.UseVisualStyleBackColor = true;
            this.bOK.Click += new System.EventHandler(this.bOK_Click);
            // 
            // llPokazSzczegoly
            // 
            this.llPokazSzczegoly.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
            this.llPokazSzczegoly.AutoSize = true;
            this.llPokazSzczegoly.Location = new System.Drawing.Point(127, 73);
            this.llPokazSzczegoly.Name = "llPokazSzczegoly";
            this.llPokazSzczegoly.Size = new System.Drawing.Size(119, 13);
            this.llPokazSzczegoly.TabIndex = 3;
            this.llPokazSzczegoly.TabStop = true;
            this.llPokazSzczegoly.Text = "Pokaż szczegóły błędu";
            this.llPokazSzczegoly.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llPokazSzczegoly_LinkClicked);
            // 
            // llKopiujDoSchowka
            // 
            this.llKopiujDoSchowka.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
            this.llKopiujDoSchowka.AutoSize = true;
            this.llKopiujDoSchowka.Location = new System.Drawing.Point(24, 73);
            this.llKopiujDoSchowka.Name = "llKopiujDoSchowka";
            this.llKopiujDoSchowka.Size = new System.Drawing.Size(97, 13);
            this.llKopiujDoSchowka.TabIndex = 4;
            this.llKopiujDoSchowka.TabStop = true;
            this.llKopiujDoSchowka.Text = "Kopiuj do schowka";
            this.llKopiujDoSchowka.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llKopiujDoSchowka_LinkClicked);
            // 
            // Error
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(464, 138);
            this.ControlBox = false;
            this.Controls.Add(this.llKopiujDoSchowka);
            this.Controls.Add(this.llPokazSzczegoly);
            this.Controls.Add(this.pnlPrzyciski);
            this.Controls.Add(this.pbError);
            this.Controls.Add(this.lOpisBledu);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Error";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Błąd";
            this.TopMost = true;
            this.Shown += new System.EventHandler(this.ShowError_Shown);
            this.Resize += new System.EventHandler(this.ShowError_Resize);
            ((ISupportInitialize)(this.pbError)).EndInit();
            this.pnlPrzyciski.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
