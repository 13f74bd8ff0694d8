/*
 * Lists loaded plugins and shows a button for each action of the selected plugin. When an action
 * button is clicked, the plugin name and action tag go to the plugin manager. The tag is carried
 * in the button's Name behind the AKCJA_BT prefix, and the click handler strips the prefix again.
 * Selecting an item in the list rebuilds the action panel.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using MireMex.Plugins;

namespace MireMex.Dialogs
{
    
    /// <summary>
    /// Okno dialogowe pozwalajace na zarzadzanie wtyczkami.
    /// </summary>
    public class ZarzadzanieWtyczkami : Form
    {
        /// <summary>
        /// Prefiks nazwy przycisku akcji wtyczki.
        /// </summary>
        private const String AKCJA_BT = "btAkcja";

        /// <summary>
        /// Designer-created controls: the plugin list and action panel sit inside the group box;
        /// the close button closes through its DialogResult.
        /// </summary>
        GroupBox gbListaWtyczek;
        Button btZamknij;
        TableLayoutPanel pnlAkcje;
        System.Windows.Forms.ListBox lbWtyczki;
        /// <summary>
        /// Wymagany projektantowi.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public ZarzadzanieWtyczkami()
        {
            InitializeComponent();
            Lib.MenadzerJezykow.Instance.ApplyForForm(this);

            // The plugin list can only be filled after InitializeComponent has created it.
            ZaladujWtyczki();
        }

        private void ZaladujWtyczki()
        {
            lbWtyczki.BeginUpdate();

            // wyladuj wtyczki z listy
            lbWtyczki.Items.Clear();

            // Only plugins with a non-null Instance are listed, shown by NazwaWtyczki, which is
            // also the key later passed to Pobierz.
            List<WtyczkaInfo> wtyczki = MenadzerWtyczek.Instance.PobierzWszystkie();
            foreach (WtyczkaInfo wi in wtyczki)
            {
                // skoro wtyczka zostala zaladowana to interfejs nie moze byc nullem
                if (wi.Instance != null)
                    lbWtyczki.Items.Add(wi.Instance.NazwaWtyczki);
            }

            lbWtyczki.EndUpdate();

            // Setting the index raises SelectedIndexChanged, which builds the first plugin's
            // action buttons; with no plugins the panel stays empty.
            if (lbWtyczki.Items.Count > 0) lbWtyczki.SelectedIndex = 0;            
        }

        /// <summary>
        /// The tag is the button Name minus the "btAkcja" prefix, so "btAkcjaExport" yields
        /// "Export"; a Name that is only the prefix, or shorter, is ignored.
        /// </summary>
        public void Akcja_Click(object sender, EventArgs e)
        {
            String nazwaWtyczki = lbWtyczki.SelectedItem as String;

            // nie wybrano wtyczki z listy
            if (nazwaWtyczki == null || sender == null || !(sender is Button))
                return; // wyjdz

            // pobierz TAG przycisku
            String tag = (sender as Button).Name;

            // przycisk posiada nieprawidlowy tag
            if (tag == null || tag.Length <= AKCJA_BT.Length)
                return; // wyjdz            

            // odznacz prefiks z tagu
            tag = tag.Substring(AKCJA_BT.Length);

            MenadzerWtyczek.Instance.WykonajAkcje(nazwaWtyczki, tag);
        }

        private void lbWtyczki_SelectedIndexChanged(object sender, EventArgs e)
        {
            // laduj akcje wybranej wtyczki            
            pnlAkcje.Controls.Clear();

            // sprawdz tez czy cos jest wybrane z listy
            String nazwa = lbWtyczki.SelectedItem as String;
            // Clearing the panel first means an empty selection leaves no stale action buttons.
            if (nazwa == null) return;
            
            // pobierz wtyczke do edycji
            WtyczkaInfo info = MenadzerWtyczek.Instance.Pobierz(nazwa);
            // A plugin missing from the manager or without an instance shows no actions.
            if (info == null || info.Instance == null) return;

            // pobierz akcje wtyczki
            List<WtyczkaAkcja> akcje = info.Instance.ListaAkcji;

            // Each action gets a fixed 120x26 button whose Name encodes its tag for Akcja_Click.
            foreach (WtyczkaAkcja ia in akcje)
            {
                //Tworzenie przycisku i przypisanie mu odpowiedniego identyfikatora oraz tekstu
                Button bt = new Button()
                {
                    Name = AKCJA_BT + ia.Tag,
                    Text = ia.Opis
                };

                //"Podpinanie" przycisków do odpowiedniej akcji
                bt.Click += Akcja_Click;

                //Ustawienie wymiarów przycisku
                bt.Width = 120;
                bt.Height = 26;
                bt.AutoSize = false;
                bt.UseVisualStyleBackColor = true;

                //Przypisanie ikony
                if (ia.Ikona != null)
                {
                    bt.Image = ia.Ikona;
                    bt.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
                }

                // dodaj przycisk do formatki
                pnlAkcje.Controls.Add(bt);

            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Control positions, sizes and texts come from the form's resource file via
        /// ApplyResources.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ZarzadzanieWtyczkami));
            this.gbListaWtyczek = new System.Windows.Forms.GroupBox();
            this.lbWtyczki = new System.Windows.Forms.ListBox();
            this.pnlAkcje = new System.Windows.Forms.TableLayoutPanel();
            this.btZamknij = new System.Windows.Forms.Button();
            this.gbListaWtyczek.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbListaWtyczek
            // 
            resources.ApplyResources(this.gbListaWtyczek, "gbListaWtyczek");
            this.gbListaWtyczek.Controls.Add(this.lbWtyczki);
            this.gbListaWtyczek.Controls.Add(this.pnlAkcje);
            this.gbListaWtyczek.Name = "gbListaWtyczek";
            this.gbListaWtyczek.TabStop = false;
            // 
            // lbWtyczki
            // 
            resources.ApplyResources(this.lbWtyczki, "lbWtyczki");
            this.lbWtyczki.FormattingEnabled = true;
            this.lbWtyczki.Name = "lbWtyczki";
            this.lbWtyczki.SelectedIndexChanged += new System.EventHandler(this.lbWtyczki_SelectedIndexChanged);
            // 
            // pnlAkcje
            // 
            resources.ApplyResources(this.pnlAkcje, "pnlAkcje");
            this.pnlAkcje.Name = "pnlAkcje";
            // 
            // btZamknij
            // 
            resources.ApplyResources(this.btZamknij, "btZamknij");
            this.btZamknij.BackgroundImage = global::MireMex.Properties.Resources.accept;
            this.btZamknij.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btZamknij.Name = "btZamknij";
            this.btZamknij.UseVisualStyleBackColor = true;
            // 
            // ZarzadzanieWtyczkami
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btZamknij);
            this.Controls.Add(this.gbListaWtyczek);
            this.Name = "ZarzadzanieWtyczkami";
            this.ShowInTaskbar = false;
            this.gbListaWtyczek.ResumeLayout(false);
            this.ResumeLayout(false);

        }

    }
}
