/*
 * Shows the outcome of saving data into workbooks and lets the user drill down into per-cell
 * problems. The constructor takes a dictionary of save results keyed by workbook object. It builds
 * a two-level tree: one root node per workbook and one child per saved model, with an icon chosen
 * by error and warning state. It also derives an overall status for the header label and picture.
 * The link toggles between a collapsed summary and an expanded view with the tree and message
 * list. Selecting a tree node finds the matching workbook, and model, again by comparing display
 * names with node text, then fills the message list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using MireMex.Model.DaneSkoroszytu;

namespace MireMex.Dialogs
{
    /// <summary>
    /// Formularz, który pojawia się w razie pojawienia się błędów podczas zapisywania danych.
    /// </summary>
    public class ZapisywanieDanychBledy : Form
    {
        /// <summary>
        /// Zmienna do zapamiętania wysokości formularza w stanie niezmienionym.
        /// </summary>
        private int minimizedHeight;
        /// <summary>
        /// Zmienna do zapamiętania szerokości formularza w stanie niezmienionym.
        /// </summary>
        private int minimizedWidth;
        /// <summary>
        /// Słownik zapisany przy wejściu do funkcji.
        /// </summary>
        Dictionary<object, ZapisywanieDanych.WlasciwosciSkoroszytu> workbooks;
        /// <summary>
        /// Wymagany projektantowi.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Kontrolka wyświetlająca informacje o wyniku zapisywania danych w skoroszycie.
        /// </summary>
        private System.Windows.Forms.Label lInformacja;
        /// <summary>
        /// Obrazek informujący o wyniku zapisywania danych w skoroszycie.
        /// </summary>
        private System.Windows.Forms.PictureBox pbWynik;
        /// <summary>
        /// Icons for the tree; by the key names set in InitializeComponent, indices 0 and 1 are
        /// workbook icons (plain, error) and 2, 3 and 4 are model icons (plain, error, warning).
        /// </summary>
        private System.Windows.Forms.ImageList ilDrzewoSkoroszytow;
        /// <summary>
        /// Splitter dzielący formularz na horyzontalne części, kontrolki drzewa przedstawiającego
        /// workbooki w pierwszej kolumnie i kontrolki opisujące błędy danego workbooka.
        /// </summary>
        private System.Windows.Forms.SplitContainer splitContainer;
        /// <summary>
        /// Drzewo przedstawiające workbooki w których wyniki zapisywania danych zwróciły informację,
        /// jakieś informacje, mogące nas interesować.
        /// </summary>
        private System.Windows.Forms.TreeView tvDrzewoSkoroszytow;
        /// <summary>
        /// Etykieta informująca nas o zawartości drzewa, czyli że bedzie ono przedstawiać nam skoroszyty,
        /// w których cos poszło inaczej niż powinno.
        /// </summary>
        private System.Windows.Forms.Label label2;
        /// <summary>
        /// Zawartość informacji o bledach wykrytych podczas zapisywania danych w workbooku.
        /// </summary>
        private ListBox.MessageListBox mlbBledy;
        /// <summary>
        /// Etykieta informująca nas o zawartości kontrolki ListBox, przedstawiającej nam informacje
        /// na temat błędów zaistniałych podczas zapisywania danych w skoroszycie.
        /// </summary>
        private System.Windows.Forms.Label label1;
        /// <summary>
        /// Panel, zawierajacy przyciski 'OK' oraz przedstawiający informację o podsumowaniu wszystkich błędów, mówiący jak 
        /// nam poszło zapisywanie danych samouczków.
        /// </summary>
        private System.Windows.Forms.Panel panel3;
        /// <summary>
        /// Przycisk pozytywnie zamykający okno.
        /// </summary>
        private System.Windows.Forms.Button bPositive;
        /// <summary>
        /// Przycisk otwierający okno z informacjami o błędach.
        /// </summary>
        private System.Windows.Forms.LinkLabel lPokazBledy;

        /// <summary>
        /// Inicjalizuje nową instancję klasy <see cref="ZapisywanieDanychBledy"/>.
        /// </summary>
        /// <param name="_workbooks">Słownik zapisany dla wszystkich workbooków z informacją o błędach </param>
        public ZapisywanieDanychBledy(Dictionary<object, ZapisywanieDanych.WlasciwosciSkoroszytu> _workbooks)
        {
            // Controls must exist before the language manager relabels them and before the size
            // below is read.
            InitializeComponent();
            Lib.MenadzerJezykow.Instance.ApplyForForm(this);

            // Captures the collapsed size after layout and relabelling; the link handler restores
            // exactly these values when hiding the results.
            this.minimizedHeight = this.Height;
            this.minimizedWidth = this.Width;
            this.workbooks = _workbooks;
            //Wartość zmiennej określajacej, czy wszystkie zestawy zapisane prawidłowo (true jeśli tak).
            bool globalna = true;
            //Wartość zmiennej określajacej, czy wszystkie zestawy nie zawierają ostrzeżeń (true jeśli tak).
            bool wszystkieBezOstrzezen = true;
            // Each workbook key becomes one root node, even when its result list is empty.
            foreach (object workbook in this.workbooks.Keys)
            {
                // dodajemy element do drzewa - workbook (nazwa pliku)
                TreeNode node = new TreeNode(ModulStartowy.Connector.GetWorkBookName(workbook));
                //Wartość zmiennej określajacej, czy zestawy dla tego workooka zostały zapisane poprawnie (true jeśli tak).
                bool wlokalna = true;
                //Wartość zmiennej określajacej, czy wszystkie zestawy dla tego workooka nie zawierają ostrzeżeń (true jeśli tak).
                bool wszystkieLokalnieBezOstrzezen = true;
                // Every save result of the workbook becomes a child node named after its mapped
                // model.
                foreach (ZapisywanieDanych.WynikZapisywaniaDanych wyn in this.workbooks[workbook].WynikZapisywaniaDanych)
                {
                    // The icon index is 3 when there is a general error or any invalid cell,
                    // otherwise 2 with no warnings, otherwise 4; for example 0 invalid cells and 2
                    // warnings gives 4; the same index is used for the selected image.
                    node.Nodes.Add(new TreeNode(wyn.ZmapowanyMireMex.NazwaSwiataZmiennych, ((wyn.OpisBleduOgolnego != null || wyn.KomorkiNiepoprawne.Count != 0) ? 3 : ((wyn.KomorkiOstrzezenia.Count == 0 ? 2 : 4))), ((wyn.OpisBleduOgolnego != null || wyn.KomorkiNiepoprawne.Count != 0) ? 3 : ((wyn.KomorkiOstrzezenia.Count == 0 ? 2 : 4)))));
                    // Once any result has an error this flag stays false; warnings do not affect
                    // it.
                    wlokalna = wlokalna && wyn.OpisBleduOgolnego == null && wyn.KomorkiNiepoprawne.Count == 0;
                    wszystkieLokalnieBezOstrzezen = wszystkieLokalnieBezOstrzezen && wyn.KomorkiOstrzezenia.Count == 0;
                }
                //W zależności od wartości wlokalna przyporządkowywana jest odpowiednia ikona. Robione jest to również dwa poniższe przypisania (nie trzeba drugi raz wstawiać warunku)
                node.ImageIndex = wlokalna ? 0 : 1;
                node.SelectedImageIndex = wlokalna ? 0 : 1;
                this.tvDrzewoSkoroszytow.Nodes.Add(node);
                // Same as globalna && wlokalna: one failing workbook makes the whole save count as
                // failed.
                globalna = globalna ? wlokalna : false;
                wszystkieBezOstrzezen = wszystkieBezOstrzezen ? wszystkieLokalnieBezOstrzezen : false;
            }
            // Errors take precedence over warnings: any error gives ZapisBledny, else any warning
            // gives ZapisOstrzezenia, else ZapisPoprawny; an empty dictionary leaves both flags
            // true and shows the success text.
            this.lInformacja.Text = globalna ? (wszystkieBezOstrzezen ? Lib.MenadzerJezykow.Instance.GetMsg(this, "ZapisPoprawny") : Lib.MenadzerJezykow.Instance.GetMsg(this, "ZapisOstrzezenia")) : Lib.MenadzerJezykow.Instance.GetMsg(this, "ZapisBledny");
            // Picks the header image with the same precedence as the label above.
            this.pbWynik.Image = globalna ? (wszystkieBezOstrzezen ? global::MireMex.Properties.Resources.ikona_menu_zapisywanie_poprawne : global::MireMex.Properties.Resources.ikona_menu_zapisywanie_ostrzezenie) : global::MireMex.Properties.Resources.ikona_menu_zapisywanie_bledne;
        }
        /// <summary>
        /// Funkcja rozwijająca lub zwijająca rozmiar okna.
        /// </summary>
        /// <param name="sender">Nadawca komunikatu</param>
        /// <param name="e">Argumenty komunikatu</param>
        private void lPokazBledy_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The results panel starts hidden, so the first click takes the expanding branch
            // below.
            if (this.splitContainer.Visible)
            {
                // After an expansion the size differences are 352 and 252, so this adds 176 to
                // Left and 126 to Top, undoing the shift made in the else branch.
                this.Left += (this.Height - this.minimizedHeight) / 2;
                this.Top += (this.Width - this.minimizedWidth) / 2;
                this.Height = this.minimizedHeight;
                this.Width = this.minimizedWidth;
                this.splitContainer.Visible = false;
                this.lPokazBledy.Text = Lib.MenadzerJezykow.Instance.GetMsg(this, "PokazWyniki");
            }
            else
            {
                // Grows the form by fixed amounts and moves it left by 176 and up by 126, half of
                // each growth, before revealing the hidden split panel.
                this.Height += 352;
                this.Width += 252;
                this.Left -= 176;
                this.Top -= 126;
                this.splitContainer.Visible = true;
                this.lPokazBledy.Text = Lib.MenadzerJezykow.Instance.GetMsg(this, "UkryjWyniki");
            }
        }
        /// <summary>
        /// Funkcja wyświetlająca treść błędów odpowiadająca wybranemu elementowi w drzewie.
        /// </summary>
        /// <param name="sender">Nadawca komunikatu</param>
        /// <param name="e">Argumenty komunikatu</param>
        private void tvDrzewoSkoroszytow_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Root nodes are workbooks and get a summary; child nodes are models and get their
            // individual messages.
            if (e.Node.Parent == null)
            {
                List<string> modelePoprawne = new List<string>();
                List<string> modeleBledne = new List<string>();
                List<string> modeleOstrzezenia = new List<string>();
                // Workbooks are matched by display name, so results from all keys sharing the
                // selected name are combined into one summary.
                foreach (object workbook in this.workbooks.Keys)
                {
                    if (ModulStartowy.Connector.GetWorkBookName(workbook) == e.Node.Text)
                    {
                        foreach (ZapisywanieDanych.WynikZapisywaniaDanych wynik in this.workbooks[workbook].WynikZapisywaniaDanych)
                        {
                            // Same classification as in the constructor: error beats warning, and
                            // a model lands in exactly one of the three lists.
                            if (wynik.OpisBleduOgolnego != null || wynik.KomorkiNiepoprawne.Count != 0)
                                modeleBledne.Add(wynik.ZmapowanyMireMex.NazwaSwiataZmiennych);
                            else
                                if (wynik.KomorkiOstrzezenia.Count != 0)
                                modeleOstrzezenia.Add(wynik.ZmapowanyMireMex.NazwaSwiataZmiennych);
                            else
                                modelePoprawne.Add(wynik.ZmapowanyMireMex.NazwaSwiataZmiennych);
                        }
                    }
                }
                //Czyszczenie listy przed dodaniem nowych informacji
                this.mlbBledy.Items.Clear();
                //Dodawanie poszczególnych informacji do logu
                if (modeleBledne.Count == 0 && modeleOstrzezenia.Count == 0)
                    this.mlbBledy.Items.Add(new ListBox.ParseMessageEventArgs(ListBox.ParseMessageType.Info, Lib.MenadzerJezykow.Instance.GetMsg(this, "WynikZapisuPoprawnego"), Lib.MenadzerJezykow.Instance.GetMsg(this, "WynikZapisuPoprawnegoTresc")));
                else if (modeleBledne.Count != 0)
                    this.mlbBledy.Items.Add(new ListBox.ParseMessageEventArgs(ListBox.ParseMessageType.Blad, Lib.MenadzerJezykow.Instance.GetMsg(this, "WynikZapisuBlednego"), Lib.MenadzerJezykow.Instance.GetMsg(this, "WynikZapisuBlednegoTresc")));
                else
                    this.mlbBledy.Items.Add(new ListBox.ParseMessageEventArgs(ListBox.ParseMessageType.Ostrzezenie, Lib.MenadzerJezykow.Instance.GetMsg(this, "WynikZapisuOstrzezenia"), Lib.MenadzerJezykow.Instance.GetMsg(this, "WynikZapisuOstrzezeniaTresc")));
                // Each non-empty category adds one entry whose body lists the model names, each
                // prefixed with CRLF; models A and B give "\r\nA\r\nB".
                if (modelePoprawne.Count > 0)
                {
                    String tmp = "";
                    foreach (String value in modelePoprawne)
                        tmp += "\r\n" + value;
                    this.mlbBledy.Items.Add(new ListBox.ParseMessageEventArgs(ListBox.ParseMessageType.Info, Lib.MenadzerJezykow.Instance.GetMsg(this, "ListaModeliPoprawnych"), tmp));
                }
                if (modeleBledne.Count > 0)
                {
                    String tmp = "";
                    foreach (String value in modeleBledne)
                        tmp += "\r\n" + value;
                    this.mlbBledy.Items.Add(new ListBox.ParseMessageEventArgs(ListBox.ParseMessageType.Blad, Lib.MenadzerJezykow.Instance.GetMsg(this, "ListaModeliBlednych"), tmp));
                }
                if (modeleOstrzezenia.Count > 0)
                {
                    String tmp = "";
                    foreach (String value in modeleOstrzezenia)
                        tmp += "\r\n" + value;
                    // The warning list is titled by the ListaModeliKonwersja message key.
                    this.mlbBledy.Items.Add(new ListBox.ParseMessageEventArgs(ListBox.ParseMessageType.Ostrzezenie, Lib.MenadzerJezykow.Instance.GetMsg(this, "ListaModeliKonwersja"), tmp));
                }
                //Odświeżenie wyświetlania logu
                this.mlbBledy.Refresh();
            }
            else
            {
                //Czyszczenie listy przed dodaniem nowych informacji
                this.mlbBledy.Items.Clear();
                // For a model node the parent text identifies the workbook and the node text
                // identifies the model; every result matching both names contributes messages.
                foreach (object workbook in this.workbooks.Keys)
                {
                    if (ModulStartowy.Connector.GetWorkBookName(workbook) == e.Node.Parent.Text)
                    {
                        foreach (ZapisywanieDanych.WynikZapisywaniaDanych wynik in this.workbooks[workbook].WynikZapisywaniaDanych)
                        {
                            if (wynik.ZmapowanyMireMex.NazwaSwiataZmiennych == e.Node.Text)
                            {
                                //miremex o takiej nazwie
                                if (wynik.OpisBleduOgolnego != null)
                                    this.mlbBledy.Items.Add(new ListBox.ParseMessageEventArgs(ListBox.ParseMessageType.Blad, Lib.MenadzerJezykow.Instance.GetMsg(this, "BladOgolny"), wynik.OpisBleduOgolnego));
                                // Each invalid cell is a dictionary keyed by Wlasciwosc; a missing
                                // key throws KeyNotFoundException and a value of another type
                                // throws InvalidCastException.
                                foreach (Dictionary<ZapisywanieDanych.Wlasciwosc, object> komorkaNiepoprawna in wynik.KomorkiNiepoprawne)
                                {
                                    ZmapowanaKomorka zmapowanaKomorka = (ZmapowanaKomorka)komorkaNiepoprawna[ZapisywanieDanych.Wlasciwosc.ZmapowanaKomorka];
                                    String OpisZnalezionegoBledu = (String)komorkaNiepoprawna[ZapisywanieDanych.Wlasciwosc.OpisZnalezionegoBledu];
                                    // The canonical cell address is passed as the format argument
                                    // of the localized Komorka message, and the stored description
                                    // becomes the message body.
                                    this.mlbBledy.Items.Add(new ListBox.ParseMessageEventArgs(ListBox.ParseMessageType.Blad, String.Format(Lib.MenadzerJezykow.Instance.GetMsg(this, "Komorka"), zmapowanaKomorka.AdresKomorki.AsCanonicalAddress), OpisZnalezionegoBledu));
                                }
                                // Warning cells have the same dictionary shape as invalid cells
                                // but are listed with the warning type.
                                foreach (Dictionary<ZapisywanieDanych.Wlasciwosc, object> komorkaNiepoprawna in wynik.KomorkiOstrzezenia)
                                {
                                    ZmapowanaKomorka zmapowanaKomorka = (ZmapowanaKomorka)komorkaNiepoprawna[ZapisywanieDanych.Wlasciwosc.ZmapowanaKomorka];
                                    String OpisZnalezionegoBledu = (String)komorkaNiepoprawna[ZapisywanieDanych.Wlasciwosc.OpisZnalezionegoBledu];
                                    this.mlbBledy.Items.Add(new ListBox.ParseMessageEventArgs(ListBox.ParseMessageType.Ostrzezenie, String.Format(Lib.MenadzerJezykow.Instance.GetMsg(this, "Komorka"), zmapowanaKomorka.AdresKomorki.AsCanonicalAddress), OpisZnalezionegoBledu));
                                }
                            }
                        }
                    }
                }
                //Odświeżenie wyświetlania logu
                this.mlbBledy.Refresh();
            }
        }
        /// <summary>
        /// Zamknięcie okna poprzez przycisk 'OK'.
        /// </summary>
        /// <param name="sender">Nadawca komunikatu</param>
        /// <param name="e">Argumenty komunikatu</param>
        private void bPositive_Click(object sender, EventArgs e)
        {
            // The button also carries DialogResult.Yes and is the AcceptButton, so Enter closes
            // the form too.
            Close();
        }
        /// <summary>
        /// Czyszczenie wszystkich używanych zasobów.
        /// </summary>
        /// <param name="disposing">prawda, jeżeli zarządzane zasoby powinny być zlikwidowane; Fałsz, jeżeli nie.</param>
        protected override void Dispose(bool disposing)
        {
            // The components container owns the tree's image list, so disposing it frees the
            // icons.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out the dialog collapsed: client area 409x89, split container hidden with height 0
        /// below the button panel at y=89.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ZapisywanieDanychBledy));
            this.lInformacja = new System.Windows.Forms.Label();
            this.ilDrzewoSkoroszytow = new System.Windows.Forms.ImageList(this.components);
            this.pbWynik = new System.Windows.Forms.PictureBox();
            this.splitContainer = new System.Windows.Forms.SplitContainer();
            this.tvDrzewoSkoroszytow = new System.Windows.Forms.TreeView();
            this.label2 = new System.Windows.Forms.Label();
            this.mlbBledy = new ListBox.MessageListBox();
            this.label1 = new System.Windows.Forms.Label();
            this.panel3 = new System.Windows.Forms.Panel();
            this.bPositive = new System.Windows.Forms.Button();
            this.lPokazBledy = new System.Windows.Forms.LinkLabel();
            ((System.ComponentModel.ISupportInitialize)(this.pbWynik)).BeginInit();
            this.splitContainer.Panel1.SuspendLayout();
            this.splitContainer.Panel2.SuspendLayout();
            this.splitContainer.SuspendLayout();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // lInformacja
            // 
            this.lInformacja.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
            | AnchorStyles.Right)));
            this.lInformacja.AutoEllipsis = true;
            this.lInformacja.Location = new System.Drawing.Point(50, 12);
            this.lInformacja.Name = "lInformacja";
            this.lInformacja.Size = new System.Drawing.Size(347, 32);
            this.lInformacja.TabIndex = 0;
            this.lInformacja.Text = "label1";
            // 
            // ilDrzewoSkoroszytow
            // 
            this.ilDrzewoSkoroszytow.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilDrzewoSkoroszytow.ImageStream")));
            this.ilDrzewoSkoroszytow.TransparentColor = System.Drawing.Color.Transparent;
            this.ilDrzewoSkoroszytow.Images.SetKeyName(0, "ikona_excel.gif");
            this.ilDrzewoSkoroszytow.Images.SetKeyName(1, "ikona_excel_error.gif");
            this.ilDrzewoSkoroszytow.Images.SetKeyName(2, "model.gif");
            this.ilDrzewoSkoroszytow.Images.SetKeyName(3, "model_error.gif");
            this.ilDrzewoSkoroszytow.Images.SetKeyName(4, "model_ostrzezenie.gif");
            // 
            // pbWynik
            // 
            this.pbWynik.Image = global::MireMex.Properties.Resources.ikona_menu_zapisywanie_poprawne;
            this.pbWynik.Location = new System.Drawing.Point(12, 12);
            this.pbWynik.Name = "pbWynik";
            this.pbWynik.Size = new System.Drawing.Size(32, 32);
            this.pbWynik.TabIndex = 61;
            this.pbWynik.TabStop = false;
            // 
            // splitContainer
            // 
            this.splitContainer.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
            | AnchorStyles.Left)
            | AnchorStyles.Right)));
            this.splitContainer.BackColor = System.Drawing.SystemColors.Control;
            this.splitContainer.Location = new System.Drawing.Point(0, 89);
            this.splitContainer.Name = "splitContainer";
            // 
            // splitContainer.Panel1
            // 
            this.splitContainer.Panel1.Controls.Add(this.tvDrzewoSkoroszytow);
            this.splitContainer.Panel1.Controls.Add(this.label2);
            this.splitContainer.Panel1.Padding = new System.Windows.Forms.Padding(4);
            // 
            // splitContainer.Panel2
            // 
            this.splitContainer.Panel2.Controls.Add(this.mlbBledy);
            this.splitContainer.Panel2.Controls.Add(this.label1);
            this.splitContainer.Panel2.Padding = new System.Windows.Forms.Padding(4);
            this.splitContainer.Size = new System.Drawing.Size(409, 0);
            this.splitContainer.SplitterDistance = 138;
            this.splitContainer.TabIndex = 2;
            this.splitContainer.Visible = false;
            // 
            // tvDrzewoSkoroszytow
            // 
            this.tvDrzewoSkoroszytow.Dock = DockStyle.Fill;
            this.tvDrzewoSkoroszytow.ImageIndex = 0;
            this.tvDrzewoSkoroszytow.ImageList = this.ilDrzewoSkoroszytow;
            this.tvDrzewoSkoroszytow.Location = new System.Drawing.Point(4, 17);
            this.tvDrzewoSkoroszytow.Margin = new System.Windows.Forms.Padding(4);
            this.tvDrzewoSkoroszytow.Name = "tvDrzewoSkoroszytow";
            this.tvDrzewoSkoroszytow.SelectedImageIndex = 0;
            this.tvDrzewoSkoroszytow.Size = new System.Drawing.Size(130, 0);
            this.tvDrzewoSkoroszytow.TabIndex = 1;
            this.tvDrzewoSkoroszytow.AfterSelect += new TreeViewEventHandler(this.tvDrzewoSkoroszytow_AfterSelect);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Dock = DockStyle.Top;
            this.label2.Location = new System.Drawing.Point(4, 4);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(121, 13);
            this.label2.TabIndex = 0;
            this.label2.Text = "Lista zapisanych modeli:";
            // 
            // mlbBledy
            // 
            this.mlbBledy.AutoScroll = true;
            this.mlbBledy.AutoScrollMinSize = new System.Drawing.Size(229, 0);
            this.mlbBledy.BackColor = System.Drawing.Color.White;
            this.mlbBledy.BorderStyle = BorderStyle.FixedSingle;
            this.mlbBledy.Dock = DockStyle.Fill;
            this.mlbBledy.Location = new System.Drawing.Point(4, 17);
            this.mlbBledy.Name = "mlbBledy";
            this.mlbBledy.SelectedIndex = -1;
            this.mlbBledy.SelectedItem = null;
            this.mlbBledy.Size = new System.Drawing.Size(259, 0);
            this.mlbBledy.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Dock = DockStyle.Top;
            this.label1.Location = new System.Drawing.Point(4, 4);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(270, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Błędy wykryte podczas zapisywania danych do modelu:";
            // 
            // panel3
            // 
            this.panel3.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
            | AnchorStyles.Right)));
            this.panel3.BackColor = System.Drawing.SystemColors.Control;
            this.panel3.Controls.Add(this.bPositive);
            this.panel3.Controls.Add(this.lPokazBledy);
            this.panel3.Location = new System.Drawing.Point(0, 50);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(409, 39);
            this.panel3.TabIndex = 1;
            // 
            // bPositive
            // 
            this.bPositive.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.bPositive.BackgroundImage = MireMex.Properties.Resources.accept;
            this.bPositive.BackgroundImageLayout = ImageLayout.None;
            this.bPositive.DialogResult = DialogResult.Yes;
            this.bPositive.Location = new System.Drawing.Point(297, 7);
            this.bPositive.Name = "bPositive";
            this.bPositive.Padding = new Padding(8, 0, 0, 0);
            this.bPositive.Size = new System.Drawing.Size(100, 26);
            this.bPositive.TabIndex = 0;
            this.bPositive.Text = "OK";
            this.bPositive.UseVisualStyleBackColor = true;
            this.bPositive.Click += new EventHandler(this.bPositive_Click);
            // 
            // lPokazBledy
            // 
            this.lPokazBledy.AutoSize = true;
            this.lPokazBledy.Location = new System.Drawing.Point(3, 16);
            this.lPokazBledy.Name = "lPokazBledy";
            this.lPokazBledy.Size = new System.Drawing.Size(167, 13);
            this.lPokazBledy.TabIndex = 1;
            this.lPokazBledy.TabStop = true;
            this.lPokazBledy.Text = "Pokaż wyniki zapisywania danych";
            this.lPokazBledy.LinkClicked += new LinkLabelLinkClickedEventHandler(this.lPokazBledy_LinkClicked);
            // 
            // ZapisywanieDanychBledy
            // 
            this.AcceptButton = this.bPositive;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.ClientSize = new System.Drawing.Size(409, 89);
            this.ControlBox = false;
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.splitContainer);
            this.Controls.Add(this.pbWynik);
            this.Controls.Add(this.lInformacja);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ZapisywanieDanychBledy";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Wynik zapisywania danych";
            this.Deactivate += new EventHandler(this.ZapisywanieDanychBledy_Deactivate);
            ((System.ComponentModel.ISupportInitialize)(this.pbWynik)).EndInit();
            this.splitContainer.Panel1.ResumeLayout(false);
            this.splitContainer.Panel1.PerformLayout();
            this.splitContainer.Panel2.ResumeLayout(false);
            this.splitContainer.Panel2.PerformLayout();
            this.splitContainer.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Each time the form loses focus it is made topmost; nothing sets TopMost back to false.
        /// </summary>
        private void ZapisywanieDanychBledy_Deactivate(object sender, EventArgs e)
        {
            TopMost = true;
        }
    }
}
