/*
 * A dialog for entering or editing where a data server is located. The embedded
 * LokalizacjaSerweraDanych control holds the server object, and SerwerDanych reads it back from
 * there, so callers read it after the dialog returns OK. Whenever the control raises
 * ZmienionoDane, the test and accept buttons are enabled or disabled according to how complete the
 * entered data is. Accepting first tests the connection and checks that the database can store
 * models, unless SerwerMusiIstniec was set to false.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Lib;
using AkcjeKonsolidacji;
using Serwery;

namespace MireMex.Model.Serwery
{
    public class DodajEdytujSerwerDanych : Form
    {
        /// <summary>
        /// Defaults to true. When false, accepting skips both the connection test and the
        /// model-storage check.
        /// </summary>
        public bool SerwerMusiIstniec { get { return serwerMusiIstniec; } set { serwerMusiIstniec = value; } }
        bool serwerMusiIstniec = true;

        /// <summary>
        /// Read from the embedded control on each access.
        /// </summary>
        public ISerwerDanych SerwerDanych
        {
            get { return lokalizacjaSerweraDanych.SerwerDanych; }
        }

        private Button bDodaj;
        private Button bAnuluj;
        Panel panel1;
        Button bTestuj;
        Kontrolki.LokalizacjaSerweraDanych lokalizacjaSerweraDanych;

        private IContainer components = null;

        /// <summary>
        /// Add mode binds the control to null. The handler is called once at the end so the buttons
        /// match the current data instead of staying at the designer's disabled state until the
        /// first edit.
        /// </summary>
        public DodajEdytujSerwerDanych()
        {
            InitializeComponent();
            MenadzerJezykow.Instance.ApplyForForm(this);
            lokalizacjaSerweraDanych.Binduj(null);
            lokalizacjaSerweraDanych.ZmienionoDane += new Kontrolki.LokalizacjaSerweraDanych.ZmienionoDaneDelegate(lokalizacjaSerweraDanych_ZmienionoDane);
            lokalizacjaSerweraDanych_ZmienionoDane();
        }

        /// <summary>
        /// The test button follows DaneDoTestowaniaKompletne and the accept button follows
        /// DaneKompletne, so either can be enabled without the other.
        /// </summary>
        void lokalizacjaSerweraDanych_ZmienionoDane()
        {
            bTestuj.Enabled = 
            lokalizacjaSerweraDanych.DaneDoTestowaniaKompletne;
            bDodaj.Enabled = lokalizacjaSerweraDanych.DaneKompletne;
        }

        /// <summary>
        /// Edit mode uses the same wiring as the parameterless constructor, but binds the given
        /// server and relabels the accept button and the title from the language messages.
        /// </summary>
        public DodajEdytujSerwerDanych(ISerwerDanych _serwerDanych)
        {
            InitializeComponent();
            MenadzerJezykow.Instance.ApplyForForm(this);

            bDodaj.Text = MenadzerJezykow.Instance.GetMsg(this, "Zapisz");
            Text = MenadzerJezykow.Instance.GetMsg(this, "EdytujSerwerDanych");

            lokalizacjaSerweraDanych.Binduj(_serwerDanych);
            lokalizacjaSerweraDanych.ZmienionoDane += new Kontrolki.LokalizacjaSerweraDanych.ZmienionoDaneDelegate(lokalizacjaSerweraDanych_ZmienionoDane);

            lokalizacjaSerweraDanych_ZmienionoDane();
        }

        private void bTestuj_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            if (SerwerDanych.TestujPolaczenie())
                Komunikaty.ShowInfo(MenadzerJezykow.Instance.GetMsg(this, "PolaczenieNawiazane"));
            else
                Komunikaty.ShowError(MenadzerJezykow.Instance.GetMsg(this, "PolaczenieNieNawiazane"), null);
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// A failed connection or an unsuitable database shows an error and returns, leaving the
        /// dialog open for correction. Only a passing check, or SerwerMusiIstniec being false, sets
        /// OK and closes.
        /// </summary>
        private void bDodaj_Click(object sender, EventArgs e)
        {
            if (serwerMusiIstniec)
            {
                if (SerwerDanych.TestujPolaczenie())
                {
                    if (!SerwerDanych.CzyMozePrzechowywacModele())
                    {
                        Komunikaty.ShowError(MenadzerJezykow.Instance.GetMsg(this, "BazaNiePrzystosowana"), null);
                        return;
                    }
                }
                else
                {
                    Komunikaty.ShowError(MenadzerJezykow.Instance.GetMsg(this, "PolaczenieNieNawiazaneSprawdzPoprawnosc"), null);
                    return;
                }
            }

            DialogResult = DialogResult.OK;
            Close();
        }

        public void UstalDomyslnySerwer_MsSQL()
        {
            lokalizacjaSerweraDanych.UstalDomyslnySerwer_MsSQL();
        }


        public void UstalDomyslnySerwer_Access()
        {
            lokalizacjaSerweraDanych.UstalDomyslnySerwer_Access();
        }

        #region Dispose

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Kod wygenerowany przez projektanta formularzy systemu Windows

        /// <summary>
        /// AcceptButton is bDodaj, so Enter runs the same checks. CancelButton is bAnuluj, whose
        /// DialogResult.Cancel closes the dialog with no checks.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DodajEdytujSerwerDanych));
            this.bDodaj = new System.Windows.Forms.Button();
            this.bAnuluj = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.bTestuj = new System.Windows.Forms.Button();
            this.lokalizacjaSerweraDanych = new MireMex.Kontrolki.LokalizacjaSerweraDanych();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // bDodaj
            // 
            this.bDodaj.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bDodaj.BackgroundImage = global::MireMex.Properties.Resources.accept;
            this.bDodaj.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.bDodaj.Enabled = false;
            this.bDodaj.Location = new System.Drawing.Point(271, 12);
            this.bDodaj.Name = "bDodaj";
            this.bDodaj.Padding = new System.Windows.Forms.Padding(8, 0, 0, 0);
            this.bDodaj.Size = new System.Drawing.Size(100, 26);
            this.bDodaj.TabIndex = 1;
            this.bDodaj.Text = "Dodaj";
            this.bDodaj.UseVisualStyleBackColor = true;
            this.bDodaj.Click += new System.EventHandler(this.bDodaj_Click);
            // 
            // bAnuluj
            // 
            this.bAnuluj.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bAnuluj.BackgroundImage = global::MireMex.Properties.Resources.cancel;
            this.bAnuluj.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.bAnuluj.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bAnuluj.Location = new System.Drawing.Point(377, 12);
            this.bAnuluj.Name = "bAnuluj";
            this.bAnuluj.Padding = new System.Windows.Forms.Padding(8, 0, 0, 0);
            this.bAnuluj.Size = new System.Drawing.Size(100, 26);
            this.bAnuluj.TabIndex = 0;
            this.bAnuluj.Text = "Anuluj";
            this.bAnuluj.UseVisualStyleBackColor = true;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.Control;
            this.panel1.Controls.Add(this.bTestuj);
            this.panel1.Controls.Add(this.bAnuluj);
            this.panel1.Controls.Add(this.bDodaj);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 236);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(489, 50);
            this.panel1.TabIndex = 1;
            // 
            // bTestuj
            // 
            this.bTestuj.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bTestuj.BackgroundImage = global::MireMex.Properties.Resources.serwer_testuj;
            this.bTestuj.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.bTestuj.Enabled = false;
            this.bTestuj.Location = new System.Drawing.Point(165, 12);
            this.bTestuj.Name = "bTestuj";
            this.bTestuj.Padding = new System.Windows.Forms.Padding(8, 0, 0, 0);
            this.bTestuj.Size = new System.Drawing.Size(100, 26);
            this.bTestuj.TabIndex = 2;
            this.bTestuj.Text = "Testuj";
            this.bTestuj.UseVisualStyleBackColor = true;
            this.bTestuj.Click += new System.EventHandler(this.bTestuj_Click);
            // 
            // lokalizacjaSerweraDanych
            // 
            this.lokalizacjaSerweraDanych.BackColor = System.Drawing.Color.White;
            this.lokalizacjaSerweraDanych.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lokalizacjaSerweraDanych.Location = new System.Drawing.Point(0, 0);
            this.lokalizacjaSerweraDanych.Name = "lokalizacjaSerweraDanych";
            this.lokalizacjaSerweraDanych.Size = new System.Drawing.Size(489, 236);
            this.lokalizacjaSerweraDanych.TabIndex = 2;
            // 
            // DodajEdytujSerwerDanych
            // 
            this.AcceptButton = this.bDodaj;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.CancelButton = this.bAnuluj;
            this.ClientSize = new System.Drawing.Size(489, 286);
            this.Controls.Add(this.lokalizacjaSerweraDanych);
            this.Controls.Add(this.panel1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Name = "DodajEdytujSerwerDanych";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Dodaj serwer danych";
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
