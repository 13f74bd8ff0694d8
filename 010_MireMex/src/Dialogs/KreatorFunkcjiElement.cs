/*
 * A dialog form lets the user pick a data source, then one of its hierarchies, then a member from
 * a tree, and writes a formula built from that choice into the worksheet cell that was selected
 * when the form opened. The steps cascade: choosing a source fills the hierarchy list, choosing a
 * hierarchy rebuilds the tree, and expanding a node fetches its children through BuforStruktury,
 * replacing a single placeholder child. Cells listed in elementyPowiazane narrow the tree to the
 * members returned by Ixdavel.BI.PobierzListePasujacychElementow. An optional search mode first
 * loads the whole dimension and then prunes nodes whose display names fail a wildcard match.
 * Static fields keep the last source and hierarchy across instances, and confirming also re-parses
 * the cells that directly depend on the edited cell and may rewrite their formulas.
 */
#region Using

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using MireMex.BuforStruktury;
using MireMex.BuforStruktury.Obiekty;
using MireMex.Managers;
using MireMex.Model.Zrodla;
using MireMex.Properties;
using Lib;
using Common;
using ExcelConnector;
using System.Xml.Serialization;

#endregion // Using

namespace MireMex.Dialogs
{
    public class KreatorFunkcjiElement : Form
    {
        /// <summary>
        /// Message lookup scoped to this dialog; the static strings below are resolved once, when
        /// the class is first initialized.
        /// </summary>
        public static readonly IManagerJezykow Lang = MenadzerJezykow.ForDialog(typeof(KreatorFunkcjiElement));

        /// <summary>
        /// Also used as the text of the placeholder child node; JestPobrany treats a node whose
        /// only child has this text as not yet loaded.
        /// </summary>
        static string POBIERANIE_DANYCH = Lang.GetMsg("PobieranieDanych");
        static string WYBIERZ = Lang.GetMsg("WybierzZrodlo");
        static string WYBIERZ_WYMIAR = Lang.GetMsg("WybierzWymiar");
        /// <summary>
        /// Text of the top tree node when no parent filter applies; btOK_Click recognises this node
        /// by its text and maps it to the hierarchy root.
        /// </summary>
        static string CALY_WYMIAR = Lang.GetMsg("CalyWymiar");
        /// <summary>
        /// The three search modes; CzyPasuje compares the combo's current text against these values
        /// to decide how to anchor the pattern.
        /// </summary>
        static string WYSZ_ZAWIERA = Lang.GetMsg("ZAWIERA");
        static string WYSZ_ROWNA_SIE = Lang.GetMsg("ROWNA_SIE");
        static string WYSZ_ZACZYNA_SIE = Lang.GetMsg("ZACZYNA_SIE");

        /// <summary>
        /// Unique name of the hierarchy to preselect; set from the lookup in ZaznaczZrodlo and
        /// reset on every hierarchy change.
        /// </summary>
        string nazwaUnikalnaHierarchii;
        /// <summary>
        /// Unique name of the object to preselect; it is also the base object passed to the
        /// matching-elements query when linked cells are present.
        /// </summary>
        string nazwaUnikalnaObiektu;
        string formula;
        /// <summary>
        /// Canonical addresses of linked cells, also handed to the ElementyPowiazane window and to
        /// the formula builder.
        /// </summary>
        List<string> elementyPowiazane;
        /// <summary>
        /// Cell captured when the form is constructed; the formula and icon are written here even
        /// if the sheet selection changes later.
        /// </summary>
        ExcelAddress adresKomorki;

        /// <summary>
        /// When null, no filtering is applied; when set, tree nodes whose unique names are absent
        /// from the list are not added.
        /// </summary>
        List<string> pasujaceElementy;
        /// <summary>
        /// Single linked-elements window reused between clicks until
        /// OznaczZamkniecieOknaPowiazanych clears it.
        /// </summary>
        ElementyPowiazane oknoPowiazanych;

        /// <summary>
        /// These statics are shared by all instances in the process, so the search warning appears
        /// only once and a new dialog can reopen on the last source and hierarchy.
        /// </summary>
        static bool wyswietlonoOstrzezenie;
        static string ostatnieZrodlo;
        static string ostatniaHierarchia;

        /// <summary>
        /// Stays null unless btOK_Click resolves an object and writes a formula.
        /// </summary>
        public string Formula
        {
            get { return formula; }
        }

        public List<string> ElementyPowiazane
        {
            get { return elementyPowiazane; }
            set { elementyPowiazane = value; }
        }


        #region Designerods

        private GroupBox gbWybierzZrodloIWymiar;
        private GroupBox gbWybierzObiekt;
        private Button btAnuluj;
        private Button btOK;
        private ComboBox cbZrodlo;
        private Label lWymiar;
        private Label lZrodlo;
        private ComboBox cbWymiar;
        private TreeView tvDrzewko;
        private CheckBox cbSeparator;
        private Button btPowiazane;
        private GroupBox gbSzukanie;
        private TextBox tbSzukanaFraza;
        private ComboBox cbRodzajSzukania;
        private Button btWyszukaj;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(KreatorFunkcjiElement));
            this.gbWybierzZrodloIWymiar = new System.Windows.Forms.GroupBox();
            this.cbWymiar = new System.Windows.Forms.ComboBox();
            this.cbZrodlo = new System.Windows.Forms.ComboBox();
            this.lWymiar = new System.Windows.Forms.Label();
            this.lZrodlo = new System.Windows.Forms.Label();
            this.gbWybierzObiekt = new System.Windows.Forms.GroupBox();
            this.cbSeparator = new System.Windows.Forms.CheckBox();
            this.tvDrzewko = new System.Windows.Forms.TreeView();
            this.btAnuluj = new System.Windows.Forms.Button();
            this.btOK = new System.Windows.Forms.Button();
            this.btPowiazane = new System.Windows.Forms.Button();
            this.gbSzukanie = new System.Windows.Forms.GroupBox();
            this.tbSzukanaFraza = new System.Windows.Forms.TextBox();
            this.cbRodzajSzukania = new System.Windows.Forms.ComboBox();
            this.btWyszukaj = new System.Windows.Forms.Button();
            this.gbWybierzZrodloIWymiar.SuspendLayout();
            this.gbWybierzObiekt.SuspendLayout();
            this.gbSzukanie.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbWybierzZrodloIWymiar
            // 
            this.gbWybierzZrodloIWymiar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbWybierzZrodloIWymiar.Controls.Add(this.cbWymiar);
            this.gbWybierzZrodloIWymiar.Controls.Add(this.cbZrodlo);
            this.gbWybierzZrodloIWymiar.Controls.Add(this.lWymiar);
            this.gbWybierzZrodloIWymiar.Controls.Add(this.lZrodlo);
            this.gbWybierzZrodloIWymiar.Location = new System.Drawing.Point(13, 13);
            this.gbWybierzZrodloIWymiar.Name = "gbWybierzZrodloIWymiar";
            this.gbWybierzZrodloIWymiar.Size = new System.Drawing.Size(344, 81);
            this.gbWybierzZrodloIWymiar.TabIndex = 0;
            this.gbWybierzZrodloIWymiar.TabStop = false;
            this.gbWybierzZrodloIWymiar.Text = "Wybierz źródło i wymiar/hierarchię";
            // 
            // cbWymiar
            // 
            this.cbWymiar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbWymiar.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbWymiar.Enabled = false;
            this.cbWymiar.FormattingEnabled = true;
            this.cbWymiar.Location = new System.Drawing.Point(64, 47);
            this.cbWymiar.Name = "cbWymiar";
            this.cbWymiar.Size = new System.Drawing.Size(266, 21);
            this.cbWymiar.TabIndex = 3;
            this.cbWymiar.SelectedIndexChanged += new System.EventHandler(this.cbWymiar_SelectedIndexChanged);
            // 
            // cbZrodlo
            // 
            this.cbZrodlo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbZrodlo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbZrodlo.FormattingEnabled = true;
            this.cbZrodlo.Location = new System.Drawing.Point(64, 19);
            this.cbZrodlo.Name = "cbZrodlo";
            this.cbZrodlo.Size = new System.Drawing.Size(266, 21);
            this.cbZrodlo.TabIndex = 2;
            this.cbZrodlo.SelectedIndexChanged += new System.EventHandler(this.cbZrodlo_SelectedIndexChanged);
            // 
            // lWymiar
            // 
            this.lWymiar.AutoSize = true;
            this.lWymiar.Location = new System.Drawing.Point(10, 50);
            this.lWymiar.Name = "lWymiar";
            this.lWymiar.Size = new System.Drawing.Size(45, 13);
            this.lWymiar.TabIndex = 1;
            this.lWymiar.Text = "Wymiar:";
            // 
            // lZrodlo
            // 
            this.lZrodlo.AutoSize = true;
            this.lZrodlo.Location = new System.Drawing.Point(10, 22);
            this.lZrodlo.Name = "lZrodlo";
            this.lZrodlo.Size = new System.Drawing.Size(42, 13);
            this.lZrodlo.TabIndex = 0;
            this.lZrodlo.Text = "Źródło:";
            // 
            // gbWybierzObiekt
            // 
            this.gbWybierzObiekt.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbWybierzObiekt.Controls.Add(this.cbSeparator);
            this.gbWybierzObiekt.Controls.Add(this.tvDrzewko);
            this.gbWybierzObiekt.Location = new System.Drawing.Point(13, 190);
            this.gbWybierzObiekt.Name = "gbWybierzObiekt";
            this.gbWybierzObiekt.Size = new System.Drawing.Size(344, 301);
            this.gbWybierzObiekt.TabIndex = 1;
            this.gbWybierzObiekt.TabStop = false;
            this.gbWybierzObiekt.Text = "Wybierz obiekt";
            // 
            // cbSeparator
            // 
            this.cbSeparator.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cbSeparator.AutoSize = true;
            this.cbSeparator.Location = new System.Drawing.Point(13, 278);
            this.cbSeparator.Name = "cbSeparator";
            this.cbSeparator.Size = new System.Drawing.Size(271, 17);
            this.cbSeparator.TabIndex = 2;
            this.cbSeparator.Text = "Pokazuj elementy hierarchii rozdzielone separatorem";
            this.cbSeparator.UseVisualStyleBackColor = true;
            // 
            // tvDrzewko
            // 
            this.tvDrzewko.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tvDrzewko.Enabled = false;
            this.tvDrzewko.HideSelection = false;
            this.tvDrzewko.Location = new System.Drawing.Point(13, 19);
            this.tvDrzewko.Name = "tvDrzewko";
            this.tvDrzewko.Size = new System.Drawing.Size(317, 253);
            this.tvDrzewko.TabIndex = 1;
            this.tvDrzewko.AfterExpand += new System.Windows.Forms.TreeViewEventHandler(this.tvDrzewko_AfterExpand);
            this.tvDrzewko.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvDrzewko_AfterSelect);
            this.tvDrzewko.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.tvDrzewko_NodeMouseDoubleClick);
            // 
            // btAnuluj
            // 
            this.btAnuluj.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btAnuluj.BackgroundImage = global::MireMex.Properties.Resources.cancel;
            this.btAnuluj.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btAnuluj.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btAnuluj.Location = new System.Drawing.Point(257, 497);
            this.btAnuluj.Name = "btAnuluj";
            this.btAnuluj.Size = new System.Drawing.Size(100, 26);
            this.btAnuluj.TabIndex = 2;
            this.btAnuluj.Text = "  Anuluj";
            this.btAnuluj.UseVisualStyleBackColor = true;
            this.btAnuluj.Click += new System.EventHandler(this.btAnuluj_Click);
            // 
            // btOK
            // 
            this.btOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btOK.BackgroundImage = global::MireMex.Properties.Resources.accept;
            this.btOK.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btOK.Location = new System.Drawing.Point(151, 497);
            this.btOK.Name = "btOK";
            this.btOK.Size = new System.Drawing.Size(100, 26);
            this.btOK.TabIndex = 3;
            this.btOK.Text = "  Wybierz";
            this.btOK.UseVisualStyleBackColor = true;
            this.btOK.Click += new System.EventHandler(this.btOK_Click);
            // 
            // btPowiazane
            // 
            this.btPowiazane.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btPowiazane.Location = new System.Drawing.Point(13, 497);
            this.btPowiazane.Name = "btPowiazane";
            this.btPowiazane.Size = new System.Drawing.Size(100, 26);
            this.btPowiazane.TabIndex = 4;
            this.btPowiazane.Text = "Powiązania...";
            this.btPowiazane.UseVisualStyleBackColor = true;
            this.btPowiazane.Click += new System.EventHandler(this.btPowiazane_Click);
            // 
            // gbSzukanie
            // 
            this.gbSzukanie.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbSzukanie.Controls.Add(this.tbSzukanaFraza);
            this.gbSzukanie.Controls.Add(this.cbRodzajSzukania);
            this.gbSzukanie.Location = new System.Drawing.Point(13, 132);
            this.gbSzukanie.Name = "gbSzukanie";
            this.gbSzukanie.Size = new System.Drawing.Size(344, 52);
            this.gbSzukanie.TabIndex = 5;
            this.gbSzukanie.TabStop = false;
            this.gbSzukanie.Text = "Wyszukaj element";
            // 
            // tbSzukanaFraza
            // 
            this.tbSzukanaFraza.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbSzukanaFraza.Location = new System.Drawing.Point(140, 20);
            this.tbSzukanaFraza.Name = "tbSzukanaFraza";
            this.tbSzukanaFraza.Size = new System.Drawing.Size(190, 20);
            this.tbSzukanaFraza.TabIndex = 1;
            this.tbSzukanaFraza.KeyUp += new System.Windows.Forms.KeyEventHandler(this.tbSzukanaFraza_KeyUp);
            // 
            // cbRodzajSzukania
            // 
            this.cbRodzajSzukania.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbRodzajSzukania.FormattingEnabled = true;
            this.cbRodzajSzukania.Location = new System.Drawing.Point(13, 19);
            this.cbRodzajSzukania.Name = "cbRodzajSzukania";
            this.cbRodzajSzukania.Size = new System.Drawing.Size(121, 21);
            this.cbRodzajSzukania.TabIndex = 0;
            // 
            // btWyszukaj
            // 
            this.btWyszukaj.Location = new System.Drawing.Point(12, 100);
            this.btWyszukaj.Name = "btWyszukaj";
            this.btWyszukaj.Size = new System.Drawing.Size(345, 26);
            this.btWyszukaj.TabIndex = 6;
            this.btWyszukaj.Text = "Wyszukaj «";
            this.btWyszukaj.UseVisualStyleBackColor = true;
            this.btWyszukaj.Click += new System.EventHandler(this.btWyszukaj_Click);
            // 
            // KreatorFunkcjiElement
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btAnuluj;
            this.ClientSize = new System.Drawing.Size(369, 532);
            this.Controls.Add(this.btWyszukaj);
            this.Controls.Add(this.gbSzukanie);
            this.Controls.Add(this.btPowiazane);
            this.Controls.Add(this.btOK);
            this.Controls.Add(this.btAnuluj);
            this.Controls.Add(this.gbWybierzObiekt);
            this.Controls.Add(this.gbWybierzZrodloIWymiar);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(369, 414);
            this.Name = "KreatorFunkcjiElement";
            this.ShowInTaskbar = false;
            this.Text = "Kreator funkcji ELEMENT";
            this.Shown += new System.EventHandler(this.KreatorFunkcjiElement_Shown);
            this.gbWybierzZrodloIWymiar.ResumeLayout(false);
            this.gbWybierzZrodloIWymiar.PerformLayout();
            this.gbWybierzObiekt.ResumeLayout(false);
            this.gbWybierzObiekt.PerformLayout();
            this.gbSzukanie.ResumeLayout(false);
            this.gbSzukanie.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        #endregion // Designer ods

        /// <summary>
        /// Order matters: controls must exist before translation and filling; ZwinWyszukiwanie
        /// hides the search group, which the designer leaves visible, so later expand and collapse
        /// calls stay balanced; ZaladujDaneZrodel starts the source, hierarchy and tree cascade.
        /// </summary>
        public KreatorFunkcjiElement(string zrodlo, string obiekt, bool cala_hierarchia, List<string> elementyPowiazane)
        {
            InitializeComponent();
            TopMost = true;
            this.elementyPowiazane = elementyPowiazane;

            MenadzerJezykow.Instance.ApplyForForm(this);

            cbRodzajSzukania.Items.Add(WYSZ_ZAWIERA);
            cbRodzajSzukania.Items.Add(WYSZ_ROWNA_SIE);
            cbRodzajSzukania.Items.Add(WYSZ_ZACZYNA_SIE);
            cbRodzajSzukania.SelectedIndex = 0;

            ZwinWyszukiwanie();

            ZaladujDaneZrodel();
            cbSeparator.Checked = cala_hierarchia;

            // If either argument is missing but a source and hierarchy were remembered, reopen on
            // the remembered source. For example, zrodlo empty and obiekt set leads to
            // ostatnieZrodlo with that obiekt. If both arguments are given, they are used as they
            // are.
            if ((String.IsNullOrEmpty(zrodlo) || String.IsNullOrEmpty(obiekt)) && (!String.IsNullOrEmpty(ostatnieZrodlo) && !String.IsNullOrEmpty(ostatniaHierarchia)))
            {
                ZaznaczZrodlo(ostatnieZrodlo, obiekt);
                ZaznaczWymiar();
            }
            else if (!String.IsNullOrEmpty(zrodlo) && !String.IsNullOrEmpty(obiekt))
            {
                ZaznaczZrodlo(zrodlo, obiekt);
                ZaznaczWymiar();
            }

            // Captured after preselection so that every later write targets the cell active at
            // opening.
            adresKomorki = ModulStartowy.Connector.PodajAdresWybranejKomorki();
            // Only a successful preselection leaves a selected node; otherwise the linked-elements
            // button starts disabled until AfterSelect runs.
            btPowiazane.Enabled = (tvDrzewko.SelectedNode != null);
        }

        /// <summary>
        /// Fills the source list with a prompt entry and then keeps only cube sources, or model
        /// sources that have an OLAP cube.
        /// </summary>
        void ZaladujDaneZrodel()
        {
            cbZrodlo.BeginUpdate();
            cbZrodlo.Items.Clear();
            cbZrodlo.Items.Add(WYBIERZ);

            foreach (IZrodlo zrodlo in MenadzerKonfiguracji.Instance.PobierzListeZrodelSkoroszytuILokalnych())
            {
                if (zrodlo is ZrodloKostek || (zrodlo is ZrodloModel && ((ZrodloModel)zrodlo).KostkaOLAP != null))
                    cbZrodlo.Items.Add(zrodlo);
            }

            // Sorted reorders every item, the prompt included, by its displayed text.
            cbZrodlo.Sorted = true;

            if (cbZrodlo.Items.Count > 0)
                cbZrodlo.SelectedIndex = 0;

            cbZrodlo.EndUpdate();

            // Called directly so the hierarchy list and control states are refreshed whether or
            // not the selection change raised the event.
            cbZrodlo_SelectedIndexChanged(null, null);
        }

        /// <summary>
        /// Loads hierarchies for the selected source and remembers its name only after a successful
        /// load. The prompt entry is not an IZrodlo, so nothing is loaded and
        /// UstalWidocznoscKontrolek disables the dependent controls. Connection errors are logged
        /// and shown, and control states are updated in either case.
        /// </summary>
        private void cbZrodlo_SelectedIndexChanged(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;

            IZrodlo zrodlo = cbZrodlo.SelectedItem as IZrodlo;
            try
            {
                if ((zrodlo != null))
                {
                    ZaladujDaneWymiarow(zrodlo);
                    ostatnieZrodlo = zrodlo.NazwaZrodla;
                }
            }
            catch (Exception ex)
            {
                Log.Add(GetType(), Lib.LogObjects.Kategoria.Error, Lang.GetMsg("PolaczenieNieNawiazane"), ex);
                Komunikaty.ShowError(Lang.GetMsg("PolaczenieNieNawiazane"), ex);
            }

            UstalWidocznoscKontrolek();
            Cursor.Current = Cursors.Default;
        }

        void ZaznaczZrodlo(string nazwa, string obiekt)
        {
            // An empty name falls back to the default source reported by Ixdavel.BI.
            if (string.IsNullOrEmpty(nazwa))
                nazwa = global::Ixdavel.BI.PodajZrodloDomyslne();

            if (nazwa != null)
            {
                foreach (object item in cbZrodlo.Items)
                {
                    // Source names are compared case-insensitively.
                    if ((item is IZrodlo) && ((IZrodlo)item).NazwaZrodla.Equals(nazwa, StringComparison.InvariantCultureIgnoreCase))
                    {
                        // Setting the selection reloads the hierarchy list, and that reload resets
                        // nazwaUnikalnaHierarchii to null, so the lookup below must come after
                        // this line.
                        cbZrodlo.SelectedItem = item;

                        if ((cbZrodlo.SelectedItem is IZrodlo))
                        {
                            string nazwaHierarchii;
                            string nazwaObiektu;
                            string filtr;
                            // Asks whether the object exists in this source; only the hierarchy
                            // name from the out values is kept, and the filter is ignored.
                            bool zawiera = BuforStruktury.BuforStruktury.ZawieraObiektDlaFunkcjiElement2((IZrodlo)cbZrodlo.SelectedItem,
                                obiekt,
                                false,
                                out nazwaHierarchii,
                                out nazwaObiektu,
                                out filtr);

                            if (zawiera)
                            {
                                nazwaUnikalnaHierarchii = nazwaHierarchii;               
                                nazwaUnikalnaObiektu = obiekt;
                            }
                            else
                            {
                                // On a miss both names are cleared, so ZaznaczWymiar falls back to
                                // the last remembered hierarchy.
                                nazwaUnikalnaHierarchii = null;                                
                                nazwaUnikalnaObiektu = null;
                            }
                        }

                        return;
                    }
                }
            }

            // No source matched, so the first item in the sorted list is selected.
            if (cbZrodlo.Items.Count > 0)
                cbZrodlo.SelectedIndex = 0;
        }

        /// <summary>
        /// Combines the hierarchies of all dimensions into one list after a prompt entry; a null
        /// dimension list leaves only the prompt.
        /// </summary>
        void ZaladujDaneWymiarow(IZrodlo zrodlo)
        {
            cbWymiar.BeginUpdate();
            cbWymiar.Items.Clear();
            cbWymiar.Items.Add(WYBIERZ_WYMIAR);

            List<Wymiar> wymiary = BuforStruktury.BuforStruktury.PobierzWymiary(zrodlo);
            if (wymiary != null)
            {
                List<Hierarchia> hierarchie = new List<Hierarchia>();
                foreach (Wymiar wymiar in wymiary)
                    hierarchie.AddRange(wymiar.Hierarchie);

                cbWymiar.Items.AddRange(hierarchie.ToArray());

                if (cbWymiar.Items.Count > 0)
                    cbWymiar.SelectedIndex = 0;
            }

            cbWymiar.EndUpdate();

            // Explicit call so the tree and control states follow the new list even if no
            // selection event fired.
            cbWymiar_SelectedIndexChanged(null, null);
        }

        private void cbWymiar_SelectedIndexChanged(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            // Reset first so that a failed load leaves no hierarchy name behind.
            nazwaUnikalnaHierarchii = null;

            tvDrzewko.Nodes.Clear();
            try
            {
                Hierarchia hierarchia = cbWymiar.SelectedItem as Hierarchia;
                if (hierarchia != null)
                {
                    nazwaUnikalnaHierarchii = hierarchia.NazwaUnikalna;

                    ZaladujDrzewoMembersow();

                    // Remembered only after the tree has loaded without throwing.
                    ostatniaHierarchia = hierarchia.NazwaUnikalna;
                }
            }
            catch (Exception ex)
            {
                Log.Add(GetType(), Lib.LogObjects.Kategoria.Error, Lang.GetMsg("NiePobranoListyWymiarow"), ex);
                Komunikaty.ShowError(Lang.GetMsg("NiePobranoListyWymiarow"), ex);
            }

            UstalWidocznoscKontrolek();

            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Uses the hierarchy found by ZaznaczZrodlo, otherwise the remembered one, and matches it
        /// exactly with a case-sensitive comparison. Selecting the item rebuilds the tree through
        /// the change handler, and ZaznaczObiekt then walks down to the object.
        /// </summary>
        void ZaznaczWymiar()
        {
            if (String.IsNullOrEmpty(nazwaUnikalnaHierarchii) && !String.IsNullOrEmpty(ostatniaHierarchia))
                nazwaUnikalnaHierarchii = ostatniaHierarchia;

            if (!String.IsNullOrEmpty(nazwaUnikalnaHierarchii))
            {
                foreach (object item in cbWymiar.Items)
                {
                    if ((item is Hierarchia) && ((Hierarchia)item).NazwaUnikalna.Equals(nazwaUnikalnaHierarchii))
                    {
                        cbWymiar.SelectedItem = item;
                        ZaznaczObiekt();
                        return;
                    }
                }
            }

            // Without a match the prompt is selected, which leaves the tree empty.
            if (cbWymiar.Items.Count > 0)
                cbWymiar.SelectedIndex = 0;
        }

        /// <summary>
        /// Builds the tree in one of two ways: lazily, one level at a time with placeholders, or
        /// fully and recursively (false). The full build is used by search and needs the whole
        /// dimension already loaded.
        /// </summary>
        void ZaladujDrzewoMembersow(bool pozwalajNaLadowanieDynamiczne = true)
        {
            tvDrzewko.Nodes.Clear();

            Hierarchia hierarchia = cbWymiar.SelectedItem as Hierarchia;
            if (hierarchia == null) return;

            IZrodlo zrodlo = hierarchia.Wymiar.Kostka.Zrodlo;

            // załadujemy strukturę wymiaru, tak na wszelki wypadek
            if (!hierarchia.Wymiar.Zaladowany)
                BuforStruktury.BuforStruktury.ZaladujDzieci2(hierarchia, null);

            // filtrowanie elementów
            List<string> powiazaneAdresy = null;
            // Longest unique name among linked cells of the same dimension, used only when the
            // hierarchy has more than one level; the tree is then rooted at that object. For
            // example, linked members [A].[B] and [A].[B].[C] give [A].[B].[C].
            string nadrzednyObiektFiltra = null;
            if (elementyPowiazane != null && elementyPowiazane.Count > 0)
            {
                powiazaneAdresy = new List<string>();
                List<string> powiazaneObiektowo = new List<string>();
                foreach (string a in elementyPowiazane)
                {
                    // Each linked address is decoded from canonical form, and its formula is read
                    // and parsed; quotes are stripped, and cells of another source are ignored.
                    ExcelAddress powiazanyAdres = new ExcelAddress(ModulStartowy.Connector.RCNames);
                    powiazanyAdres.DecodeCanonicalAddress(a);
                    string tekstFunkcji = ModulStartowy.Connector.GetFormula(powiazanyAdres);
                    string nazwaZrodla;
                    string unikalnaNazwaObiektu;
                    bool czyLiczbowy;
                    if (global::Ixdavel.BI.ParsujElement(tekstFunkcji, out nazwaZrodla, out unikalnaNazwaObiektu, out czyLiczbowy, null))
                    {
                        nazwaZrodla = nazwaZrodla == null ? "" : nazwaZrodla.Replace("\"", "");
                        unikalnaNazwaObiektu = unikalnaNazwaObiektu == null ? "" : unikalnaNazwaObiektu.Replace("\"", "");
                        if (nazwaZrodla.Equals(zrodlo.NazwaZrodla, StringComparison.InvariantCultureIgnoreCase))
                        {
                            // A member from the same dimension is a candidate root, while a member
                            // from another dimension is passed on as a cross filter.
                            if (global::Ixdavel.BI.ObiektyZTegoSamegoWymiaru(unikalnaNazwaObiektu, hierarchia.NazwaUnikalna))
                            {
                                if (hierarchia.Poziomy.Count > 1)
                                {
                                    if (nadrzednyObiektFiltra == null || nadrzednyObiektFiltra.Length < unikalnaNazwaObiektu.Length)
                                        nadrzednyObiektFiltra = unikalnaNazwaObiektu;
                                }
                            }
                            else
                                powiazaneObiektowo.Add(unikalnaNazwaObiektu);
                        }
                    }
                }
                // The query's base is the preselected object if one is set, otherwise the
                // hierarchy.
                pasujaceElementy = global::Ixdavel.BI.PobierzListePasujacychElementow(zrodlo, nazwaUnikalnaObiektu ?? nazwaUnikalnaHierarchii,powiazaneObiektowo, nadrzednyObiektFiltra);
            }
            
            // tworzymy węzły łącznie z filtrem i bez separatorów
            INode<BuforStruktury.Obiekty.Obiekt> nadrzednyObiektFiltra_Wezel = string.IsNullOrEmpty(nadrzednyObiektFiltra) ? hierarchia.DrzewoObiektow.Root : BuforStruktury.BuforStruktury.PrzetlumaczNaWezel(zrodlo, hierarchia.NazwaUnikalna, nadrzednyObiektFiltra);

            // Without a filter the top node is text only and has no Tag; with a filter it carries
            // the parent object, so it can be chosen as a member.
            TreeNode tnCalyWymiar = null;
            if (string.IsNullOrEmpty(nadrzednyObiektFiltra))
                tnCalyWymiar = tvDrzewko.Nodes.Add(CALY_WYMIAR);
            else
            {
                tnCalyWymiar = new TreeNode();
                tnCalyWymiar.Tag = nadrzednyObiektFiltra_Wezel.Data;
                tnCalyWymiar.Text = nadrzednyObiektFiltra_Wezel.Data.ToString();
                tvDrzewko.Nodes.Add(tnCalyWymiar);
            }

            TreeNode tn;
            if (pozwalajNaLadowanieDynamiczne)
            {
                foreach (INode<BuforStruktury.Obiekty.Obiekt> dziecko in nadrzednyObiektFiltra_Wezel.DirectChildren.Nodes)
                {
                    tn = new TreeNode();
                    tn.Tag = dziecko.Data;
                    tn.Text = dziecko.Data.ToString();
                    // A placeholder gives the expand arrow to children that are not loaded yet or
                    // that are known to have children; loaded leaves get none.
                    if (!dziecko.Data.ZaladowanoDzieci || dziecko.DirectChildCount != 0)
                        tn.Nodes.Add(POBIERANIE_DANYCH);
                    // Children filtered out by pasujaceElementy are built but never attached.
                    if (pasujaceElementy == null || pasujaceElementy.Contains(dziecko.Data.NazwaUnikalna))
                        tnCalyWymiar.Nodes.Add(tn);
                }
            }
            else
            {
                ZaladujElementRekurencyjnie(nadrzednyObiektFiltra_Wezel, tnCalyWymiar);
            }

            tnCalyWymiar.Expand();

            // Search runs after the build; removals are collected first, because removing nodes
            // while the recursion is still enumerating their collections would disturb that
            // enumeration.
            if (!string.IsNullOrEmpty(tbSzukanaFraza.Text))
            {
                List<TreeNode> doUsuniecia = new List<TreeNode>();
                FiltrujPasujaceElementy(tnCalyWymiar, tbSzukanaFraza.Text, cbRodzajSzukania.Text, doUsuniecia);
                foreach (TreeNode node in doUsuniecia)
                    node.Remove();

                tvDrzewko.ExpandAll();
            }
        }

        /// <summary>
        /// Works top-down: a subtree with no match anywhere is marked for removal as a whole;
        /// otherwise each child is checked. For example, with a contains search for "no", Total is
        /// kept because its child North matches, and South is removed.
        /// </summary>
        void FiltrujPasujaceElementy(TreeNode root, string szukanaFraza, string rodzajSzukania, List<TreeNode> doUsuniecia)
        {
            if (!PosiadaPasujaceElementy(root, szukanaFraza, rodzajSzukania))
                doUsuniecia.Add(root);
            else
            {
                foreach (TreeNode dziecko in root.Nodes)
                    FiltrujPasujaceElementy(dziecko, szukanaFraza, rodzajSzukania, doUsuniecia);
            }
        }

        /// <summary>
        /// Nodes without an Obiekt tag, such as the whole-dimension node, count as matching and are
        /// always kept. A node matches if its display name or any descendant matches.
        /// </summary>
        bool PosiadaPasujaceElementy(TreeNode root, string szukanaFraza, string rodzajSzukania)
        {
            Obiekt rootObiekt = root.Tag as Obiekt;
            if (rootObiekt == null)
                return true;

            if (CzyPasuje(rootObiekt.NazwaWyswietlana, szukanaFraza, rodzajSzukania))
                return true;

            foreach (TreeNode dziecko in root.Nodes)
                if (PosiadaPasujaceElementy(dziecko, szukanaFraza, rodzajSzukania))
                    return true;


            return false;
        }

        bool CzyPasuje(string nazwaElementu, string szukanaFraza, string rodzajSzukania)
        {
            if (nazwaElementu == null || szukanaFraza == null)
                return false;

            // The phrase is escaped and then escaped * and ? become .* and ., so the user's
            // wildcards work while other regex characters stay literal. For example, "ab*" in
            // starts-with mode becomes "^ab.*".
            string szukanaFrazaNew = Regex.Escape(szukanaFraza);
            szukanaFrazaNew = szukanaFrazaNew.Replace("\\*", ".*");
            szukanaFrazaNew = szukanaFrazaNew.Replace("\\?", ".");

            // The equals mode anchors both ends, starts-with anchors only the start, and contains
            // stays unanchored. The match ignores case.
            if (rodzajSzukania == WYSZ_ROWNA_SIE)
                szukanaFrazaNew = "^" + szukanaFrazaNew + "$";
            if (rodzajSzukania == WYSZ_ZACZYNA_SIE)
                szukanaFrazaNew = "^" + szukanaFrazaNew;

            return Regex.IsMatch(nazwaElementu, szukanaFrazaNew, RegexOptions.IgnoreCase);
        }

        /// <summary>
        /// Copies the buffered subtree into the TreeView with no placeholders; a child filtered out
        /// by pasujaceElementy drops its whole subtree.
        /// </summary>
        void ZaladujElementRekurencyjnie(INode<Obiekt> wezelBufora, TreeNode wezelDrzewa)
        {
            foreach (INode<Obiekt> dziecko in wezelBufora.DirectChildren.Nodes)
            {
                // załaduj dziecko tylko, gdy nie mamy do czynienia z pasującymi elementami (bo już załadowane)
                // lub gdy element dziecka zdanidawca elementów pasuje ze zdanidawcą pasujących elementów
                // za wyjątek uznaję przypadek, gdy na wymiarze nie ma żadnego elementu i dlatego brak atrybutu ElementSourceName (dziecko.Data == null)
                if (pasujaceElementy == null || dziecko.Data == null || pasujaceElementy.Contains(dziecko.Data.NazwaUnikalna))
                {
                    TreeNode nowyWezelDrzewa = new TreeNode();
                    nowyWezelDrzewa.Tag = dziecko.Data;
                    nowyWezelDrzewa.Text = dziecko.Data == null ? "" : dziecko.Data.ToString();

                    wezelDrzewa.Nodes.Add(nowyWezelDrzewa);

                    ZaladujElementRekurencyjnie(dziecko, nowyWezelDrzewa);
                }
            }
        }

        private void tvDrzewko_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // The whole-dimension node carries no Obiekt, so linked elements cannot be opened from
            // it.
            btPowiazane.Enabled = (tvDrzewko.SelectedNode != null) && (tvDrzewko.SelectedNode.Tag is Obiekt);
        }

        /// <summary>
        /// Runs on every expand but does work only while the node still holds its placeholder.
        /// Nodes without an Obiekt tag keep their placeholder. The placeholder is cleared before
        /// the null check, so a null fetch leaves the node empty. Each new child gets a
        /// placeholder, so a leaf shows an arrow until it is opened.
        /// </summary>
        void ZaladujDzieci(TreeNode node)
        {
            if (node == null) return;

            Hierarchia hierarchia = cbWymiar.SelectedItem as Hierarchia;
            if (hierarchia == null) return;

            if (!JestPobrany(node))
            {
                string unikalnaNazwa = UnikalnaNazwaWezla(node);
                if (unikalnaNazwa == null) return;
                List<Obiekt> dzieci = BuforStruktury.BuforStruktury.PobierzObiektyDzieci(hierarchia, unikalnaNazwa, false);
                node.Nodes.Clear();
                if (dzieci == null) return;

                foreach (Obiekt dziecko in dzieci)
                    if (pasujaceElementy == null || pasujaceElementy.Contains(dziecko.NazwaUnikalna))
                    {
                        TreeNode tn = NowyWezel(dziecko);
                        node.Nodes.Add(tn);
                        tn.Nodes.Add(POBIERANIE_DANYCH);
                    }
            }
        }
        private void tvDrzewko_AfterExpand(object sender, TreeViewEventArgs e)
        {
            ZaladujDzieci(e.Node);
        }

        /// <summary>
        /// A node counts as loaded unless it has exactly one child whose text is the placeholder
        /// text; a node with no children counts as loaded.
        /// </summary>
        bool JestPobrany(TreeNode wezel)
        {
            TreeNodeCollection dzieci = wezel.Nodes;
            return ((dzieci.Count != 1) || (dzieci[0].Text != POBIERANIE_DANYCH));
        }

        public TreeNode NowyWezel(Obiekt o)
        {
            if (o == null)
                throw new ArgumentException(Lang.GetMsg("ObiektNieNull"));

            // The object's ToString supplies the label, and the Tag keeps the object for later
            // lookups by unique name.
            return new TreeNode() { Tag = o, Text = o.ToString() };
        }

        private string UnikalnaNazwaWezla(TreeNode node)
        {
            if (node == null || !(node.Tag is Obiekt)) return null;
            else return ((Obiekt)node.Tag).NazwaUnikalna;
        }

        /// <summary>
        /// Finds the preselected object in the buffer. For a root it selects the top node;
        /// otherwise it collects the path from just below the root down to the object by walking
        /// Parent, then descends the TreeView one level at a time, loading and expanding each node
        /// before searching its children.
        /// </summary>
        void ZaznaczObiekt()
        {
            IZrodlo zrodlo = cbZrodlo.SelectedItem as IZrodlo;
            if (zrodlo == null) return;

            INode<BuforStruktury.Obiekty.Obiekt> wezel = BuforStruktury.BuforStruktury.PrzetlumaczNaWezel(zrodlo, nazwaUnikalnaHierarchii, nazwaUnikalnaObiektu);
            if (wezel == null) return;

            if (wezel.IsRoot)
            {
                // znaleziony obiekt to korzeń
                ZaladujDzieci(tvDrzewko.Nodes[0]);
                tvDrzewko.Nodes[0].Expand();
                tvDrzewko.SelectedNode = tvDrzewko.Nodes[0];
            }
            else
            {
                List<INode<BuforStruktury.Obiekty.Obiekt>> sciezka = new List<INode<BuforStruktury.Obiekty.Obiekt>>();
                INode<BuforStruktury.Obiekty.Obiekt> rodzic = wezel;
                while (!rodzic.IsRoot)
                {
                    sciezka.Insert(0, rodzic);
                    rodzic = rodzic.Parent;
                }

                TreeNode wskaznik = tvDrzewko.Nodes[0];
                foreach (INode<BuforStruktury.Obiekty.Obiekt> element in sciezka)
                {
                    ZaladujDzieci(wskaznik);
                    wskaznik.Expand();
                    wskaznik = ZnajdzWDzieciach(wskaznik, element.Data.NazwaUnikalna);
                    // Stops without selecting anything if a level is missing, for example when the
                    // filter hides it.
                    if (wskaznik == null) return;
                    // Only the last step of the path selects a node.
                    if (sciezka.IndexOf(element) == (sciezka.Count - 1))
                    {
                        tvDrzewko.SelectedNode = wskaznik;
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Returns the node itself if its unique name already matches; otherwise it searches only
        /// the direct children, ignoring case.
        /// </summary>
        TreeNode ZnajdzWDzieciach(TreeNode root, string unikalnaNazwa)
        {
            if ((root.Tag is Obiekt) && (((Obiekt)root.Tag).NazwaUnikalna == unikalnaNazwa))
                return root;
            else
            {
                foreach (TreeNode node in root.Nodes)
                {
                    if (node.Tag != null && node.Tag is Obiekt && ((Obiekt)node.Tag).NazwaUnikalna.Equals(unikalnaNazwa, StringComparison.InvariantCultureIgnoreCase))
                    {
                        return node;
                    }
                }
                return null;
            }
        }

        public static string FormatujCudzyslow(string s)
        {
            // Doubles every quote, as Excel string literals require; for example a"b becomes a""b.
            return s.Replace("\"", "\"\"");
        }

        private void btOK_Click(object sender, EventArgs e)
        {
            // With no selection an error is shown and the dialog stays open.
            if (tvDrzewko.SelectedNode == null)
            {
                Komunikaty.ShowError(Lang.GetMsg("ELEMENT_ERROR_005"), null);
                return;
            }
            if (tvDrzewko.SelectedNode.Text != CALY_WYMIAR && tvDrzewko.SelectedNode.Tag == null)
            {
                MessageBox.Show(Lang.GetMsg("ELEMENT_ERROR_004"), Resources.MESSAGE_TYPE_ERROR, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            Obiekt o = null;
            // The whole-dimension node has no Tag, so it is mapped to the hierarchy's root object.
            if (tvDrzewko.SelectedNode.Text == CALY_WYMIAR)
            {
                Hierarchia h = cbWymiar.SelectedItem as Hierarchia;
                if (h != null)
                    o = h.Root;
            }
            else
            {
                o = (Obiekt)tvDrzewko.SelectedNode.Tag;
            }

            if (o != null)
            {
                // Built from the source name and unique name with quotes doubled, plus the
                // separator checkbox and the linked addresses; it is then written to the captured
                // cell, and an icon is added according to the configuration setting.
                formula = ModulStartowy.Connector.PrzygotujFormuleElement
                    (
                    FormatujCudzyslow(o.Hierarchia.Wymiar.Kostka.Zrodlo.NazwaZrodla),
                    FormatujCudzyslow(o.NazwaUnikalna),
                    cbSeparator.Checked,
                    elementyPowiazane
                    );

                ModulStartowy.Connector.SetFormulaInActiveWorkbook(adresKomorki, formula);

                ModulStartowy.Connector.WstawIkonkeFunkcjiElement(adresKomorki, ModulStartowy.SciezkaIkonyElement, MenadzerKonfiguracji.Instance.Consts.Zaawansowane_pokazujIkoneELEMENT);

                // sprawdzamy resztę komórek, żeby ewentualnie poprawić ich funkcję ELEMENT, jeżeli zajdzie taka konieczność
                IZrodlo zrodlo = cbZrodlo.SelectedItem as IZrodlo;
                // Each direct dependent's formula is parsed to collect its own linked addresses.
                // Every valid linked cell is parsed in turn and one surrounding quote is removed
                // at each end. Same-dimension members compete for the longest parent filter, and
                // the others become cross filters, as in ZaladujDrzewoMembersow.
                foreach (ExcelAddress dependent in ModulStartowy.Connector.GetDirectDependents(adresKomorki))
                {
                    string nazwaZrodla;
                    string unikalnaNazwaObiektu;
                    bool czyLiczbowy;
                    List<String> powiazaneAdresy = new List<String>();
                    if (global::Ixdavel.BI.ParsujElement(ModulStartowy.Connector.GetFormula(dependent), out nazwaZrodla, out unikalnaNazwaObiektu, out czyLiczbowy, powiazaneAdresy))
                    {
                        unikalnaNazwaObiektu = unikalnaNazwaObiektu == null ? "" : unikalnaNazwaObiektu.Replace("\"", "");

                        List<string> powiazaneObiektowo = new List<string>();
                        string nadrzednyObiektFiltra = null;
                        foreach (string a in powiazaneAdresy)
                        {
                            ExcelAddress powiazanyAdres = new ExcelAddress(ModulStartowy.Connector.RCNames);
                            powiazanyAdres.DecodeCanonicalAddress(a);
                            if (powiazanyAdres.Correct)
                            {
                                string tekstFunkcji = ModulStartowy.Connector.GetFormula(powiazanyAdres);
                                string nazwaZrodlaPowiazany;
                                string unikalnaNazwaObiektuPowiazany;
                                bool czyLiczbowyPowiazany;
                                if (global::Ixdavel.BI.ParsujElement(tekstFunkcji, out nazwaZrodlaPowiazany, out unikalnaNazwaObiektuPowiazany, out czyLiczbowyPowiazany, null))
                                {
                                    if (unikalnaNazwaObiektuPowiazany != null && unikalnaNazwaObiektuPowiazany.StartsWith("\"")) unikalnaNazwaObiektuPowiazany = unikalnaNazwaObiektuPowiazany.Substring(1);
                                    if (unikalnaNazwaObiektuPowiazany.EndsWith("\"")) unikalnaNazwaObiektuPowiazany = unikalnaNazwaObiektuPowiazany.Substring(0, unikalnaNazwaObiektuPowiazany.Length - 1);

                                    // jeżeli kandydat zawiera element ze struktury bieżącej, to bierzemy najdłuższy kandydat
                                    if (global::Ixdavel.BI.ObiektyZTegoSamegoWymiaru(unikalnaNazwaObiektuPowiazany, unikalnaNazwaObiektu))
                                    {
                                        if (nadrzednyObiektFiltra == null || nadrzednyObiektFiltra.Length < unikalnaNazwaObiektuPowiazany.Length)
                                            nadrzednyObiektFiltra = unikalnaNazwaObiektuPowiazany;
                                    }
                                    else
                                        powiazaneObiektowo.Add(unikalnaNazwaObiektuPowiazany);
                                }
                            }
                        }

                        // A dependent is rewritten when a parent filter exists, or when its cross
                        // filters fail SprawdzElementyPowiazane. A null or empty candidate list
                        // leaves the cell unchanged.
                        if (nadrzednyObiektFiltra != null || (powiazaneObiektowo.Count>0 && !global::Ixdavel.BI.SprawdzElementyPowiazane(zrodlo, unikalnaNazwaObiektu, powiazaneObiektowo)))
                        {
                            List<string> lista = global::Ixdavel.BI.PobierzListePasujacychElementow(zrodlo, unikalnaNazwaObiektu, powiazaneObiektowo, nadrzednyObiektFiltra);
                            if (lista != null)
                            {
                                if (lista.Count > 0)
                                {
                                    // The replacement member is chosen by
                                    // ZnajdzPierwszyElementZTegoSamegoPoziomu, using the source
                                    // selected in this dialog.
                                    string formula2 = ModulStartowy.Connector.PrzygotujFormuleElement(Conv.ToString(zrodlo.NazwaZrodla), ZnajdzPierwszyElementZTegoSamegoPoziomu(unikalnaNazwaObiektu, lista), czyLiczbowy, powiazaneAdresy);
                                    ModulStartowy.Connector.SetFormulaInActiveWorkbook(dependent, formula2);
                                }
                            }
                        }
                    }
                }

                // The dialog closes with OK only once an object has been resolved; otherwise it
                // stays open.
                DialogResult = DialogResult.OK;
                Close();
            }
        }

        private void btAnuluj_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Counts the occurrences of a character; a null text gives 0.
        /// </summary>
        int ZliczZnaki(char znak, string tekst)
        {
            int i = 0;
            if (tekst != null)
            {
                foreach (char c in tekst)
                    if (c == znak)
                        i++;
            }
            return i;
        }

        /// <summary>
        /// Prefers the first candidate with as many '[' characters as the element, a rough measure
        /// of the same depth. For example, element [D].[H].[M1] has 3, so [D].[H].[M2] is chosen
        /// over [D].[H]. With no such candidate the first one is returned, and null or empty input
        /// returns null.
        /// </summary>
        string ZnajdzPierwszyElementZTegoSamegoPoziomu(string element, List<string> powiazaneElementy)
        {
            if (element == null || powiazaneElementy == null || powiazaneElementy.Count == 0) return null;
            else
            {
                int il = ZliczZnaki('[', element);

                foreach (string s in powiazaneElementy)
                    if (ZliczZnaki('[', s) == il) return s;

                return powiazaneElementy[0];
            }
        }

        /// <summary>
        /// Search is disabled first and enabled again only when a hierarchy is selected. With no
        /// source the hierarchy list is cleared and disabled, and without a hierarchy the tree is
        /// cleared and disabled.
        /// </summary>
        void UstalWidocznoscKontrolek()
        {
            IZrodlo zrodlo = cbZrodlo.SelectedItem as IZrodlo;

            btWyszukaj.Enabled = false;

            if (zrodlo == null)
            {
                cbWymiar.Items.Clear();
                cbWymiar.Enabled = false;

                tvDrzewko.Enabled = false;
            }
            else
            {
                cbWymiar.Enabled = true;

                tvDrzewko.Enabled = false;
            }

            Hierarchia hierarchia = cbWymiar.SelectedItem as Hierarchia;
            if (hierarchia == null)
            {
                tvDrzewko.Nodes.Clear();

                tvDrzewko.Enabled = false;
            }
            else
            {
                tvDrzewko.Enabled = true;
                btWyszukaj.Enabled = true;
            }

            // The expanded state is read from the button text, so the localized captions must
            // contain the « and » markers.
            if (!btWyszukaj.Enabled && btWyszukaj.Text.Contains("«"))
                ZwinWyszukiwanie();
        }

        private void tvDrzewko_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (e.Node == null) return;
            // A double-click confirms just as the OK button does.
            btOK_Click(null, null);
        }

        private void KreatorFunkcjiElement_Shown(object sender, EventArgs e)
        {
            // Places the form at the cursor: if the form is wider than the cursor's X, the left
            // edge goes at the cursor, otherwise the right edge does. For example, width 369 and X
            // 1000 give Left 631; height is handled the same way.
            if (Width > Cursor.Position.X)
                Left = Cursor.Position.X;
            else
                Left = Cursor.Position.X - Width;
            if (Height > Cursor.Position.Y)
                Top = Cursor.Position.Y;
            else
                Top = Cursor.Position.Y - Height;
        }

        private void btPowiazane_Click(object sender, EventArgs e)
        {
            // The source name is taken from either source type; nothing happens without a source
            // or a selected object.
            string nazwaZrodla =
                cbZrodlo.SelectedItem is ZrodloKostek ? ((ZrodloKostek)cbZrodlo.SelectedItem).NazwaZrodla :
                cbZrodlo.SelectedItem is ZrodloModel ? ((ZrodloModel)cbZrodlo.SelectedItem).NazwaZrodla : null;

            Obiekt obiekt = tvDrzewko.SelectedNode == null ? null : tvDrzewko.SelectedNode.Tag as Obiekt;

            if (nazwaZrodla == null || obiekt == null)
                return;

            if (oknoPowiazanych == null)
            {
                // Owned by this form, so it stays above it; until OznaczZamkniecieOknaPowiazanych
                // clears the field, later clicks only show this same instance again.
                oknoPowiazanych = new ElementyPowiazane(nazwaZrodla, elementyPowiazane, this);
                oknoPowiazanych.Owner = this;
                oknoPowiazanych.Show();
            }
            else
            {
                oknoPowiazanych.Show();
            }
        }

        public void OznaczZamkniecieOknaPowiazanych()
        {
            oknoPowiazanych = null;
        }

        public void OdswiezDrzewko()
        {
            // Rebuilds the tree through the hierarchy handler, so it reads elementyPowiazane
            // again.
            cbWymiar_SelectedIndexChanged(null, null);
        }

        private void btWyszukaj_Click(object sender, EventArgs e)
        {
            // The text marker tells which way to toggle: » expands search, anything else collapses
            // it.
            if (btWyszukaj.Text.Contains("»"))
            {
                Hierarchia h = cbWymiar.SelectedItem as Hierarchia;
                if (h == null) return;

                DialogResult answer = System.Windows.Forms.DialogResult.Yes;

                // The confirmation is asked once per process; the flag is set even when the answer
                // is No.
                if (!wyswietlonoOstrzezenie)
                {
                    answer = Komunikaty.ShowQuestionYesNo("Aby wyszukiwanie było możliwe, należy najpierw załadować całą strukturę danego wymiaru.\r\nŁadowanie może zająć nawet kilka minut w przypadku dużych kostek. Czy chcesz kontynuować?");
                    wyswietlonoOstrzezenie = true;
                }

                if (answer == DialogResult.Yes)
                {
                    // The whole dimension must be in the buffer before the full recursive build
                    // that search relies on; a No answer returns without expanding.
                    BuforStruktury.BuforStruktury.ZaladujCalyWymiar(h.Wymiar);

                    ZaladujDrzewoMembersow(false);
                }
                else
                    return;

                RozwinWyszukiwanie();
            }
            else
            {
                // Collapsing clears the phrase, so the lazy rebuild below applies no filter.
                ZwinWyszukiwanie();

                ZaladujDrzewoMembersow();
            }
        }

        /// <summary>
        /// Grows the form by the search group's height and moves the tree group down by the same
        /// amount while shrinking it, so its bottom stays in place. For example, a 52-pixel group
        /// adds 52 to the form's height and to the tree group's Top, and removes 52 from its
        /// Height. This must alternate with ZwinWyszukiwanie.
        /// </summary>
        void RozwinWyszukiwanie()
        {
            btWyszukaj.Text = Lang.GetMsg("WyszukajRozwiniete");

            int odleglosc = gbSzukanie.Height;

            gbSzukanie.Visible = true;

            Height += odleglosc;

            gbWybierzObiekt.Top += odleglosc;
            gbWybierzObiekt.Height -= odleglosc;
        }

        /// <summary>
        /// The exact reverse of RozwinWyszukiwanie; it also clears the phrase.
        /// </summary>
        void ZwinWyszukiwanie()
        {
            btWyszukaj.Text = Lang.GetMsg("WyszukajZwiniete");

            int odleglosc = gbSzukanie.Height;

            gbSzukanie.Visible = false;

            Height -= odleglosc;

            gbWybierzObiekt.Top -= odleglosc;
            gbWybierzObiekt.Height += odleglosc;

            tbSzukanaFraza.Text = "";
        }

        private void tbSzukanaFraza_KeyUp(object sender, KeyEventArgs e)
        {
            // Enter rebuilds the full tree with the current phrase; this assumes the dimension was
            // loaded when search was expanded.
            if (e.KeyCode == Keys.Enter)
            {
                ZaladujDrzewoMembersow(false);
            }
        }
    }
}
