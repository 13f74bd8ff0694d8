/*
 * Small dialog that lists the publication modes held by MenadzerKonfiguracji.ListaTrybowPublikacji
 * and closes as soon as the user clicks the list. The list shows each mode's Nazwa, and
 * WybranyElement maps the selected text back to a mode by using its lower-cased form as the
 * dictionary key.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using MireMex.Managers;

namespace MireMex.Model.Publikacja
{
    /// <summary>
    /// Wybór trybu publikacji
    /// </summary>
    public class WyborTrybuPublikacji : Form
    {
        #region Pola prywatne
        private System.Windows.Forms.ListBox lbTrybyPubl;

        private System.ComponentModel.IContainer components = null;
        #endregion Pola prywatne

        #region Konstruktory
        public WyborTrybuPublikacji()
        {
            InitializeComponent();
            Lib.MenadzerJezykow.Instance.ApplyForForm(this);

            // One item per key, in the dictionary's enumeration order.
            foreach (string key in  MenadzerKonfiguracji.Instance.ListaTrybowPublikacji.Keys)
                lbTrybyPubl.Items.Add(MenadzerKonfiguracji.Instance.ListaTrybowPublikacji[key].Nazwa);
        }
        #endregion

        #region Wlasciwosci
        private string NazwaWybranego
        {
            get { return lbTrybyPubl.SelectedItem as string; }
            set 
            { 
                // A name that is not in the list is ignored, leaving the previous selection.
                if(lbTrybyPubl.Items.Contains(value))
                    lbTrybyPubl.SelectedItem = value;
            }
        }
        /// <summary>
        /// Zwraca wybrany tryb publikacji lub ustawia go.
        /// </summary>
        public TrybPublikacji WybranyElement
        {
            get
            {
                // The lookup expects keys to be lower-cased display names: a selected item Pelny
                // is found under key pelny, and a name with no such key yields null.
                if (MenadzerKonfiguracji.Instance.ListaTrybowPublikacji.ContainsKey(NazwaWybranego.ToLower()))
                    return MenadzerKonfiguracji.Instance.ListaTrybowPublikacji[NazwaWybranego.ToLower()];
                else
                    return null;
            }
            set
            {
                NazwaWybranego = value.Nazwa;
            }

        }
        #endregion Wlasciwosci

        /// <summary>
        /// Any click closes the dialog: OK when an item is selected, Cancel when the click left
        /// nothing selected.
        /// </summary>
        private void lbTrybyPubl_Click(object sender, EventArgs e)
        {
            if (NazwaWybranego == null)
                DialogResult = DialogResult.Cancel;
            else
                DialogResult = DialogResult.OK;

            this.Close();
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WyborTrybuPublikacji));
            this.lbTrybyPubl = new System.Windows.Forms.ListBox();
            this.SuspendLayout();
            // 
            // lbTrybyPubl
            // 
            this.lbTrybyPubl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbTrybyPubl.FormattingEnabled = true;
            this.lbTrybyPubl.IntegralHeight = false;
            this.lbTrybyPubl.Location = new System.Drawing.Point(0, 0);
            this.lbTrybyPubl.Name = "lbTrybyPubl";
            this.lbTrybyPubl.Size = new System.Drawing.Size(161, 96);
            this.lbTrybyPubl.TabIndex = 0;
            this.lbTrybyPubl.Click += new System.EventHandler(this.lbTrybyPubl_Click);
            // 
            // WyborTrybuPublikacji
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(161, 96);
            this.Controls.Add(this.lbTrybyPubl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Name = "WyborTrybuPublikacji";
            this.ShowInTaskbar = false;
            this.Text = "Wybierz tryb publikacji";
            this.ResumeLayout(false);

        }
    }
}
