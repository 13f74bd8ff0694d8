/*
 * Dialog that lets the user pick which workbook sheets to publish. The caller fills NazwyArkuszy,
 * and optionally WybraneArkusze or CalySkoroszyt, before showing the form. The Load handler turns
 * these into checked list items. On OK the checked state is turned back into either CalySkoroszyt
 * set to true, or a new WybraneArkusze list with CalySkoroszyt false, which the caller reads once
 * the dialog returns OK.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace MireMex.Model.Publikacja
{
    /// <summary>
    /// Formularz do wybierania arkuszy do opublikowania
    /// </summary>
    public partial class WyborArkuszy : Form
    {
        #region Pola prywatne

        /// <summary>
        /// Sheet names supplied by the caller; read only in the Load handler, so they must be set
        /// before the form is shown.
        /// </summary>
        private List<string> nazwyArkuszy;
        /// <summary>
        /// Serves as input on open (names to pre-check) and as output on OK. It is replaced only
        /// when a partial selection is confirmed, so after a whole-workbook result it still holds
        /// whatever the caller passed in.
        /// </summary>
        private List<string> wybraneArkusze;
        private bool calySkoroszyt;

        private System.ComponentModel.IContainer components = null;
        #endregion Pola prywatne

        #region Wlasciwosci
        /// <summary>
        /// Pobiera i ustawia nazwy arkuszy dostepne do wyboru.
        /// </summary>
        public List<string> NazwyArkuszy
        {
            get { return nazwyArkuszy; }
            set { nazwyArkuszy = value; }
        }
        /// <summary>
        /// Pobiera i ustawia wybrane arkusze.
        /// </summary>
        public List<string> WybraneArkusze
        {
            get { return wybraneArkusze; }
            set { wybraneArkusze = value; }
        }

        /// <summary>
        /// Pobiera i ustawia czy ma być opublikowany cały skoroszyt.
        /// </summary>
        public bool CalySkoroszyt
        {
            get { return calySkoroszyt; }
            set { calySkoroszyt = value; }
        }

        #endregion Wlasciwosci

        #region Konstruktory
        public WyborArkuszy()
        {
            InitializeComponent();
            Lib.MenadzerJezykow.Instance.ApplyForForm(this);
        }
        #endregion Konstruktory

        #region Metody prywatne

        private void ZaznaczWszystkieArkusze(bool zaznacz)
        {
            for (int i = 0; i < clbListaArkuszy.Items.Count; i++)
                clbListaArkuszy.SetItemChecked(i, zaznacz);
        }

        /// <summary>
        /// Returns false at the first unchecked item; an empty list therefore also counts as all
        /// checked.
        /// </summary>
        private bool SaWszystkieZaznaczone()
        {
            for (int i = 0; i < clbListaArkuszy.Items.Count; i++)
            {
                if (!clbListaArkuszy.GetItemChecked(i))
                    return false;
            }
            return true;
        }
        #endregion Metody prywatne

        #region Zdarzenia

        private void btAnuluj_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// Has three outcomes: every item checked sets CalySkoroszyt, none checked shows an error
        /// and keeps the dialog open, otherwise the checked names are copied in list order. Setting
        /// DialogResult closes a modally shown form, so no Close call is needed.
        /// </summary>
        private void btOk_Click(object sender, EventArgs e)
        {
            if (SaWszystkieZaznaczone())
                calySkoroszyt = true;
            else
            {
                if (clbListaArkuszy.CheckedItems.Count == 0)
                {
                    Lib.Komunikaty.ShowError(Lib.MenadzerJezykow.Instance.GetMsg(this, "PUBLIKACJA_ERROR_002"), null);
                    return;
                }

                calySkoroszyt = false;
                wybraneArkusze = new List<string>();
                foreach (int index in clbListaArkuszy.CheckedIndices)
                    wybraneArkusze.Add(clbListaArkuszy.Items[index] as string);
            }
            this.DialogResult = DialogResult.OK;
        }

        private void WyborArkuszy_Load(object sender, EventArgs e)
        {
            if (nazwyArkuszy != null && nazwyArkuszy.Count > 0)
            {
                // Each name is added and checked at once if WybraneArkusze contains it, using
                // Items.Count - 1 as the index of the item just added. For names A, B, C with
                // WybraneArkusze {C}, only index 2 is checked.
                foreach (string arkusz in nazwyArkuszy)
                {
                    clbListaArkuszy.Items.Add(arkusz);
                    if (wybraneArkusze != null && wybraneArkusze.Contains(arkusz))
                        clbListaArkuszy.SetItemChecked(clbListaArkuszy.Items.Count - 1, true);
                }
            }
            // Runs after the loop so the whole-workbook flag overrides any partial preselection.
            if (calySkoroszyt)
            {
                ZaznaczWszystkieArkusze(true);
            }
        }

        /// <summary>
        /// The link's own text holds the toggle state. If it equals the localized select-all
        /// message, every item is checked and the text flips to the deselect-all message; any other
        /// text unchecks everything and flips back.
        /// </summary>
        private void llZaznaczWszystkie_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (llZaznaczWszystkie.Text == Lib.MenadzerJezykow.Instance.GetMsg(this, "ZaznaczWszystkie"))
            {
                ZaznaczWszystkieArkusze(true);
                llZaznaczWszystkie.Text 
                    = Lib.MenadzerJezykow.Instance.GetMsg(this, "OdznaczWszystkie");
            }
            else
            {
                ZaznaczWszystkieArkusze(false);
                llZaznaczWszystkie.Text
                    = Lib.MenadzerJezykow.Instance.GetMsg(this, "ZaznaczWszystkie");
            }
        }

        #endregion Zdarzenia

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WyborArkuszy));
            this.clbListaArkuszy = new System.Windows.Forms.CheckedListBox();
            this.btAnuluj = new System.Windows.Forms.Button();
            this.btOk = new System.Windows.Forms.Button();
            this.llZaznaczWszystkie = new System.Windows.Forms.LinkLabel();
            this.SuspendLayout();
            // 
            // clbListaArkuszy
            // 
            this.clbListaArkuszy.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.clbListaArkuszy.CheckOnClick = true;
            this.clbListaArkuszy.FormattingEnabled = true;
            this.clbListaArkuszy.IntegralHeight = false;
            this.clbListaArkuszy.Location = new System.Drawing.Point(12, 12);
            this.clbListaArkuszy.Name = "clbListaArkuszy";
            this.clbListaArkuszy.Size = new System.Drawing.Size(336, 185);
            this.clbListaArkuszy.TabIndex = 0;
            // 
            // btAnuluj
            // 
            this.btAnuluj.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btAnuluj.BackgroundImage = global::MireMex.Properties.Resources.cancel;
            this.btAnuluj.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btAnuluj.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btAnuluj.Location = new System.Drawing.Point(248, 201);
            this.btAnuluj.Name = "btAnuluj";
            this.btAnuluj.Size = new System.Drawing.Size(100, 26);
            this.btAnuluj.TabIndex = 2;
            this.btAnuluj.Text = "  Anuluj";
            this.btAnuluj.UseVisualStyleBackColor = true;
            this.btAnuluj.Click += new System.EventHandler(this.btAnuluj_Click);
            // 
            // btOk
            // 
            this.btOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btOk.BackgroundImage = global::MireMex.Properties.Resources.accept;
            this.btOk.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btOk.Location = new System.Drawing.Point(142, 201);
            this.btOk.Name = "btOk";
            this.btOk.Size = new System.Drawing.Size(100, 26);
            this.btOk.TabIndex = 3;
            this.btOk.Text = "  OK";
            this.btOk.UseVisualStyleBackColor = true;
            this.btOk.Click += new System.EventHandler(this.btOk_Click);
            // 
            // llZaznaczWszystkie
            // 
            this.llZaznaczWszystkie.AutoSize = true;
            this.llZaznaczWszystkie.Location = new System.Drawing.Point(9, 208);
            this.llZaznaczWszystkie.Name = "llZaznaczWszystkie";
            this.llZaznaczWszystkie.Size = new System.Drawing.Size(96, 13);
            this.llZaznaczWszystkie.TabIndex = 4;
            this.llZaznaczWszystkie.TabStop = true;
            this.llZaznaczWszystkie.Text = "Zaznacz wszystkie";
            this.llZaznaczWszystkie.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llZaznaczWszystkie_LinkClicked);
            // 
            // WyborArkuszy
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(360, 233);
            this.Controls.Add(this.llZaznaczWszystkie);
            this.Controls.Add(this.clbListaArkuszy);
            this.Controls.Add(this.btOk);
            this.Controls.Add(this.btAnuluj);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximumSize = new System.Drawing.Size(500, 400);
            this.MinimumSize = new System.Drawing.Size(294, 259);
            this.Name = "WyborArkuszy";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Wybierz zakres publikacji";
            this.Load += new System.EventHandler(this.WyborArkuszy_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
