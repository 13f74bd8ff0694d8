/*
 * A form that lists the entries of Log.Pozycje as stacked labels inside an auto-scrolling panel.
 * The list is rebuilt when the form opens and again after the clear button empties the log.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Lib.LogObjects
{
    public class ZawartoscLogu : Form
    {
        private Button bWyczysc;
        private Panel pnlZawartosc;
        private System.ComponentModel.IContainer components = null;

        public ZawartoscLogu()
        {
            InitializeComponent();
            WyswietlZawartosc();
        }

        /// <summary>
        /// Lays out each entry top to bottom: a bold date label 120 pixels wide at x = 10, the
        /// category and source label to its right, then the indented content label. For example,
        /// with top = 10 the content sits at y = 45; a measured height of 30 gives 35, so the next
        /// entry starts at 90.
        /// </summary>
        private void WyswietlZawartosc()
        {
            // Clearing first keeps a rebuild from duplicating the labels.
            pnlZawartosc.Controls.Clear();
            int top = 10;
            foreach (Pozycja p in Log.Pozycje)
            {
                Label lData = new Label();
                lData.Font = new Font(this.Font, FontStyle.Bold);
                lData.Text = p.Data.ToString("yyyy-MM-dd HH:mm:ss");
                lData.Location = new Point(10, top);
                lData.AutoSize = false;
                lData.Width = 120;
                lData.Height = 25;

                Label lSkat = new Label();
                lSkat.Text = p.Kategoria.ToString() + " - " + p.Zrodlo;
                lSkat.Location = new Point(lData.Location.X + lData.Width + 10, top);
                lSkat.AutoSize = false;
                lSkat.Width = pnlZawartosc.Width - lSkat.Location.X - 10;
                lSkat.Height = 25;

                Label lTresc = new Label();
                lTresc.Text = p.Tresc;
                lTresc.Location = new Point(20, lData.Location.Y + lData.Height + 10);
                lTresc.AutoSize = false;
                lTresc.Width = pnlZawartosc.Width - 40;
                // Sizes the label to the content wrapped at its width, plus 5 pixels.
                lTresc.Height = Conv.ToInt32(this.pnlZawartosc.CreateGraphics().MeasureString(p.Tresc, lTresc.Font, lTresc.Width).Height+5);

                top = lTresc.Location.Y + lTresc.Height + 10;

                pnlZawartosc.Controls.Add(lData);
                pnlZawartosc.Controls.Add(lSkat);
                pnlZawartosc.Controls.Add(lTresc);
            }
        }

        private void bWyczysc_Click(object sender, EventArgs e)
        {
            // Rebuilding right after the clear leaves the panel showing whatever Log.Pozycje now
            // holds.
            Log.Wyczysc();
            WyswietlZawartosc();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.bWyczysc = new System.Windows.Forms.Button();
            this.pnlZawartosc = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // bWyczysc
            // 
            this.bWyczysc.Location = new System.Drawing.Point(12, 12);
            this.bWyczysc.Name = "bWyczysc";
            this.bWyczysc.Size = new System.Drawing.Size(75, 23);
            this.bWyczysc.TabIndex = 1;
            this.bWyczysc.Text = "Wyczyść";
            this.bWyczysc.UseVisualStyleBackColor = true;
            this.bWyczysc.Click += new System.EventHandler(this.bWyczysc_Click);
            // 
            // pnlZawartosc
            // 
            this.pnlZawartosc.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlZawartosc.AutoScroll = true;
            this.pnlZawartosc.Location = new System.Drawing.Point(12, 41);
            this.pnlZawartosc.Name = "pnlZawartosc";
            this.pnlZawartosc.Size = new System.Drawing.Size(651, 433);
            this.pnlZawartosc.TabIndex = 3;
            // 
            // ZawartoscLogu
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(675, 486);
            this.Controls.Add(this.pnlZawartosc);
            this.Controls.Add(this.bWyczysc);
            this.Name = "ZawartoscLogu";
            this.Text = "Zawartość logu błędów";
            this.ResumeLayout(false);
        }
    }
}
