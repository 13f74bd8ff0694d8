using ListBox;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DaneSkoroszytu = MireMex.Model.DaneSkoroszytu;

namespace MireMex.Dialogs
{
    /// <summary>
    /// Dialog pokazujący błędy odczytywania danych do skoroszytów.
    /// </summary>
    /// <version>2.0</version>
    /// <since>2021-02-17</since>
    public class OdczytywanieDanychBledy : Form
    {
        /// <summary>
        /// Wysokość okna Dialogu przed jego rozciągnięciem.
        /// </summary>
        private int minimizedHeight;

        /// <summary>
        /// Szerokość okna Dialogu przed jego rozciągnięciem.
        /// </summary>
        private int minimizedWidth;
        /// <summary>
        /// Mapa skoroszytów, dla których wykonano próbę zapisu
        /// i map właściwości <see cref="DaneSkoroszytu.ZmapowanyMireMex"/> 
        /// do wyników <see cref="OdczytywanieDanych.WynikOdczytywaniaDanych"/> 
        /// próby odczytu właściwość wskazanego modelu.
        /// </summary>
        private Dictionary<object, Dictionary<DaneSkoroszytu.ZmapowanyMireMex, List<OdczytywanieDanych.WynikOdczytywaniaDanych>>> workbooks;

        /// <summary>
        /// <see cref="Label"/> wyświetlająca informację o ogólnym sukcesie lub niepowodzeniu
        /// operacji odczytywania danych.
        /// </summary>
        private System.Windows.Forms.Label lInformacja;
        /// <summary>
        /// <see cref="PictureBox"/> służący do prezentacji obrazka obrazującego poprawność (ew. błędność)
        /// odczytywania danych.
        /// </summary>
        private System.Windows.Forms.PictureBox pbWynik;
        /// <summary>
        /// Lista pozwalająca na ustawianie obrazu węzła na drzewie skoroszytów.
        /// </summary>
        private System.Windows.Forms.ImageList ilDrzewoSkoroszytow;
        /// <summary>
        /// <see cref="Panel"/> pozwalający na rozwijanie okna Dialogowego'.
        /// </summary>
        private System.Windows.Forms.Panel panel3;
        /// <summary>
        /// <see cref="Button"/> pozwalający na zatwierdzenie okna Dialogowego (kliknięcie zamyka).
        /// </summary>
        private System.Windows.Forms.Button bPositive;

        /// <summary>
        /// Etykieta wyświetlana w prawym dolnym rogu okna Dialogowego, pozwalająca na rozwinięcie go.
        /// </summary>
        private System.Windows.Forms.LinkLabel lPokazBledy;
        /// <summary>
        /// Splitter pokazujący drzewo skoroszytów odczytywanych plików oraz wykryte w nim informacje.
        /// </summary>
        private System.Windows.Forms.SplitContainer splitContainer;
        /// <summary>
        /// Drzewo pokazujące odczytywane skoroszyty oraz swiaty zmiennych z nich odczytywanych.
        /// </summary>
        private System.Windows.Forms.TreeView tvDrzewoSkoroszytow;
        /// <summary>
        /// Label informujący o drzewie odczytywanych skoroszytów.
        /// </summary>
        private System.Windows.Forms.Label lListaZapisanychModeli;
        /// <summary>
        /// ListBox pokazujący (w sposób skategoryzowany) informacje o kolejnych błędach reportowanych przez pokazywane
        /// obiekty <see cref="OdczytywanieDanych.WynikOdczytywaniaDanych"/>. Utworzony jako specyficzny rodzaj
        /// <see cref="ResizableListBox"/> o swojej obsłudze i sposobie pokazywania <see cref="ParseMessageEventArgs"/>.
        /// </summary>
        private ListBox.MessageListBox mlbBledy;
        /// <summary>
        /// <see cref="Label"/> pokazujący <c>"Błędy wykryte podczas zapisywania danych do modelu:"</c> nad polem pokazującym ww. informację.
        /// </summary>
        private System.Windows.Forms.Label lBledyWykryte;
        /// <summary>
        /// Wymagana zmienna projektanta.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Domyślny konstruktor okna Dialogowego. Jako argumenty przyjmuje wynik odczytu danych ze skoroszytów,
        /// na podstawie których dokonuje prezentacji informacji o zapisie.
        /// </summary>
        /// <param name="_workbooks">Dane skoroszytu odczytane na poprzednim etapie odczytywania danych.</param>
        public OdczytywanieDanychBledy(Dictionary<object, Dictionary<DaneSkoroszytu.ZmapowanyMireMex, List<OdczytywanieDanych.WynikOdczytywaniaDanych>>> _workbooks)
        {
            InitializeComponent();
            Lib.MenadzerJezykow.Instance.ApplyForForm(this);

            // Rozmiar bazowy okna :)
            minimizedHeight = Height;
            minimizedWidth = Width;

            // Inicjujemy zawartość okna Dialogowego =)
            workbooks = _workbooks;
            // Both flags keep their start value when there are no workbooks, so an empty
            // dictionary reports plain success.
            bool allOK = true, hasWarnings = false;
            foreach (var workbook in workbooks.Keys)
            {
                // Selection later finds the workbook by comparing this name, so workbooks that
                // share a name have their results merged when selected.
                var workbookNode = new TreeNode(ModulStartowy.Connector.GetWorkBookName(workbook));
                bool workbookOK = true, workbookWarns = false;
                foreach (var map in workbooks[workbook].Keys)
                {
                    foreach (var result in workbooks[workbook][map])
                    {
                        // Image indices follow the order of the images in ilDrzewoSkoroszytow: 2
                        // for a correct model, 3 for a failed one, 4 for a correct one with
                        // warnings. A failed result gets 3 even if it also has warnings.
                        // SelectedImageIndex gets the same value so the icon does not change to
                        // the tree's default 0 on selection. There is one node per result, not per
                        // map, so a map with several results shows its name several times and a
                        // map with no results shows none.
                        workbookNode.Nodes.Add(new TreeNode(result.ZmapowanyMireMex.NazwaSwiataZmiennych, result.OdczytZakonczonyPoprawnie ? (result.OdczytZakonczonyZOstrzezeniem ? 4 : 2) : 3, result.OdczytZakonczonyPoprawnie ? (result.OdczytZakonczonyZOstrzezeniem ? 4 : 2) : 3));
                        // One failed result marks the whole workbook as failed. A workbook with no
                        // results stays correct.
                        workbookOK = workbookOK && result.OdczytZakonczonyPoprawnie;
                        workbookWarns = workbookWarns || result.OdczytZakonczonyZOstrzezeniem;
                    }
                }
                // Ustawiamy ikonkę dla węzła skoroszytu
                workbookNode.ImageIndex = workbookOK ? 0 : 1; // Ikona poprawności - excel poprawny lub excel niepoprawny.
                workbookNode.SelectedImageIndex = workbookOK ? 0 : 1;
                tvDrzewoSkoroszytow.Nodes.Add(workbookNode);
                // Mamy wszystkie informacje dotyczące skoroszytu, więc możemy sprawdzić jego wynik.
                allOK = allOK ? workbookOK : false;
                // Once true, stays true. Warnings from failed results are counted too, but they
                // only affect the summary when no workbook failed.
                hasWarnings = hasWarnings ? true : workbookWarns;
            }
            // Ustawiamy informacje globalne.
            lInformacja.Text = allOK ? (hasWarnings ? Lib.MenadzerJezykow.Instance.GetMsg(this, "OdczytOstrzezenie") : Lib.MenadzerJezykow.Instance.GetMsg(this, "OdczytPowodzenie")) : Lib.MenadzerJezykow.Instance.GetMsg(this, "OdczytBledy");
            pbWynik.Image = allOK ? (hasWarnings ? Properties.Resources.ikona_menu_zapisywanie_ostrzezenie : Properties.Resources.ikona_menu_zapisywanie_poprawne) : Properties.Resources.ikona_menu_zapisywanie_bledne;
        }

        /// <summary>
        /// Metoda pozwalająca na ukrywanie/pokazywanie części okna Dialogowego zawierającej drzewo skoroszytów
        /// odczytywanych w tej operacji oraz listy sugestii.
        /// </summary>
        /// <param name="sender">Obiekt wywołujący event.</param>
        /// <param name="e">Procedura kliknięcia w <see cref="Label"/> <see cref="lPokazBledy"/>.</param>
        private void lPokazBledy_LinkClicked(
            object sender,
            LinkLabelLinkClickedEventArgs e)
        {
            // Pokazanie i schowanie drzewa skoroszytów - praktycznie wszystkich elementów okna
            // Elementy okna Dialogowego.
            if (splitContainer.Visible)
            {
                // Undoes the shift made when expanding. With the window grown by 352 x 252, Left
                // moves back by 352 / 2 = 176 and Top by 252 / 2 = 126, matching the -176 and -126
                // of the other branch. The window returns to its earlier place only if its size
                // was not changed while expanded.
                Left += (Height - minimizedHeight) / 2;
                Top += (Width - minimizedWidth) / 2;
                Height = minimizedHeight;
                Width = minimizedWidth;
                splitContainer.Visible = false; // Okno na stan początkowy: zwinięty
                lPokazBledy.Text = Lib.MenadzerJezykow.Instance.GetMsg(this, "PokazWyniki");
            }
            else
            {
                // These four numbers are paired: 176 is half of 352 and 126 is half of 252. The
                // collapse branch derives its offsets from the size difference, so changing the
                // growth here also changes how far the window moves back.
                Height += 352;
                Width += 252;
                Left -= 176;
                Top -= 126;
                // The split container is anchored on all sides and starts with height 0, so it
                // takes up the 352 pixels added to the height.
                splitContainer.Visible = true;    // Okno na stan końcowy: rozwinięty
                lPokazBledy.Text = Lib.MenadzerJezykow.Instance.GetMsg(this, "UkryjWyniki");
            }
        }

        /// <summary>
        /// Metoda obsługująca zdarzenia <see cref="tvDrzewoSkoroszytow"/>, dotyczące wybrania oraz odznaczenia
        /// poszczególnych elementów na drzewie, która generuje informacje o poprawności danego skoroszytu
        /// oraz wykrytych w nim problemów.
        /// <para>Pokazuje: </para>
        /// <para>- Informacje w zakresie skoroszytu - poprawny/błędny.</para>
        /// <para>- Opisy problemów wykrytych w ww. skoroszycie.</para>
        /// </summary>
        /// <param name="sender">Nadawca zdarzenia - <see cref="tvDrzewoSkoroszytow"/> najczęściej.</param>
        /// <param name="e">Argumenty wywołania zdarzenia <see cref="TreeViewEventArgs"/>, odpowiednio oznaczonego w oknie.</param>
        private void tvDrzewoSkoroszytow_AfterSelect(
            object sender,
            TreeViewEventArgs e)
        {
            // Jeżeli wybrany skoroszyt jest parentem:
            // Pokazujemy informację, czy nastąpił odczyt poprawny czy niepoprawny skoroszytu.
            if (e.Node.Parent == null)
            {
                // Only OdczytZakonczonyPoprawnie is checked, so results with warnings are listed
                // as correct.
                List<string> bledne = new List<string>(), poprawne = new List<string>();
                foreach (var workbook in workbooks.Keys)
                {
                    if (ModulStartowy.Connector.GetWorkBookName(workbook) == e.Node.Text)
                    {
                        foreach (var map in workbooks[workbook].Keys)
                        {
                            foreach (var result in workbooks[workbook][map])
                            {
                                if (result.OdczytZakonczonyPoprawnie)
                                    poprawne.Add(result.ZmapowanyMireMex.NazwaSwiataZmiennych);
                                else
                                    bledne.Add(result.ZmapowanyMireMex.NazwaSwiataZmiennych);
                            }
                        }
                    }
                }
                // Each selection replaces the whole contents of the list.
                mlbBledy.Items.Clear();
                // Pierwsza wiadomość - odczyt prawidłowy z danego skoroszytu = żadnego z modeli.
                if (bledne.Count == 0)
                    mlbBledy.Items.Add(new ParseMessageEventArgs(ParseMessageType.Infromation, Lib.MenadzerJezykow.Instance.GetMsg(this, "OdczytPoprawnyNaglowek"), Lib.MenadzerJezykow.Instance.GetMsg(this, "OdczytPoprawnyTresc")));
                else
                    mlbBledy.Items.Add(new ParseMessageEventArgs(ParseMessageType.Error, Lib.MenadzerJezykow.Instance.GetMsg(this, "OdczytBlednyNaglowek"), Lib.MenadzerJezykow.Instance.GetMsg(this, "OdczytBlednyTresc")));
                // Sprawdzamy czy cokolwiek zostało zapisane - jeżeli tak pokazujemy informację czego to dotyczy
                if (poprawne.Count > 0)
                {
                    // Tworzymy listę swiatów zmiennych, dla których odczytanie przebiegło prawidłowo.
                    string res = "";
                    // Every name is preceded by a line break, so the text starts on a new line.
                    // For the names A and B it is "\r\nA\r\nB".
                    foreach (var item in poprawne)
                        res += "\r\n" + item;
                    mlbBledy.Items.Add(new ParseMessageEventArgs(ParseMessageType.Infromation, Lib.MenadzerJezykow.Instance.GetMsg(this, "ListaModeliPoprawnych"), res));
                }
                // Analogicznie podejście dla modeli bez powodzenia
                if (bledne.Count > 0)
                {
                    // Tworzymy listę swiatów zmiennych, dla których odczytanie przebiegło nieprawidłowo.
                    string res = "";
                    foreach (var item in bledne)
                        res += "\r\n" + item;
                    mlbBledy.Items.Add(new ParseMessageEventArgs(ParseMessageType.Error, Lib.MenadzerJezykow.Instance.GetMsg(this, "ListaModeliBlednych"), res));
                }
                mlbBledy.Refresh();
            }
            else // Pokazujemy szczegóły odczytywania modelu.
            {
                // Czyścimy ListBox'a
                mlbBledy.Items.Clear();
                foreach (var workbook in workbooks.Keys)
                {
                    // The tree has only two levels, so the parent of a model node is always a
                    // workbook node.
                    if (ModulStartowy.Connector.GetWorkBookName(workbook) == e.Node.Parent.Text)
                    {
                        foreach (var map in workbooks[workbook].Keys)
                        {
                            // Odszukujemy właściwy swiat o określonej nazwie odczytu danych.
                            if (map.NazwaSwiataZmiennych == e.Node.Text)
                            {
                                // Iterujemy po wszystkich wynikach wykonania skoroszytu
                                foreach (var result in workbooks[workbook][map])
                                {
                                    // The general error appears only when it is not null. It is
                                    // followed by one entry per invalid cell, and each of those is
                                    // shown as a warning.
                                    if (result.OpisBleduOgolnego != null)
                                        mlbBledy.Items.Add(new ParseMessageEventArgs(ParseMessageType.Error, Lib.MenadzerJezykow.Instance.GetMsg(this, "BladOgolny"), result.OpisBleduOgolnego));
                                    foreach (var komorkaBledna in result.KomorkiNiepoprawne)
                                    {
                                        // The casts expect a mapped cell and a string under these
                                        // keys. Any other type stored there throws
                                        // InvalidCastException.
                                        var komorka = (DaneSkoroszytu.ZmapowanaKomorka)komorkaBledna[OdczytywanieDanych.Wlasciwosc.ZmapowanaKomorka];
                                        string message = (string)komorkaBledna[OdczytywanieDanych.Wlasciwosc.OpisZnalezionegoBledu];
                                        // The "Komorka" text is a format string whose {0} receives
                                        // the canonical cell address.
                                        mlbBledy.Items.Add(new ParseMessageEventArgs(ParseMessageType.Warning, String.Format(Lib.MenadzerJezykow.Instance.GetMsg(this, "Komorka"), komorka.AdresKomorki.AsCanonicalAddress), message));
                                    }
                                }
                            }
                        }
                    }
                }
                mlbBledy.Refresh();
            }
        }

        /// <summary>
        /// Metoda zamykająca okno Dialogowe, ustawiona jako procedura kliknięcia dla 
        /// przycisku <see cref="bPositive"/>
        /// </summary>
        /// <param name="sender">Nadawca zdarzenia <c>kliknięcia</c> (<see cref="bPositive"/>).</param>
        /// <param name="e">Argumenty zdarzenia <c>kliknięcia</c>.</param>
        private void bPositive_Click(object sender, EventArgs e)
        {
            // bPositive also has DialogResult set to Yes, which closes the form only when it is
            // shown modally. Calling Close here covers the case where it was opened with Show.
            this.Close();
        }

        /// <summary>
        /// Procedura obsługująca sytuację, gdy okno Dialogowe 
        /// nie jest widoczne (nastąpiła zmiana focus'a na inne okno).
        /// Okno zawsze ustawiane jest jako widoczne nad innymi
        /// (modal window).
        /// </summary>
        /// <param name="sender">Obiekt wywołujący zdarzenie.</param>
        /// <param name="e">Argumenty wywołania zdarzenia.</param>
        private void OdczytywanieDanychBledy_Deactivate(object sender, System.EventArgs e)
        {
            // After the first loss of focus the dialog stays above other windows, because TopMost
            // is never reset here.
            this.TopMost = true;
        }

        #region WinForms Code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">True if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OdczytywanieDanychBledy));
            this.lInformacja = new System.Windows.Forms.Label();
            this.ilDrzewoSkoroszytow = new System.Windows.Forms.ImageList(this.components);
            this.pbWynik = new System.Windows.Forms.PictureBox();
            this.panel3 = new System.Windows.Forms.Panel();
            this.bPositive = new System.Windows.Forms.Button();
            this.lPokazBledy = new System.Windows.Forms.LinkLabel();
            this.splitContainer = new System.Windows.Forms.SplitContainer();
            this.tvDrzewoSkoroszytow = new System.Windows.Forms.TreeView();
            this.lListaZapisanychModeli = new System.Windows.Forms.Label();
            this.mlbBledy = new ListBox.MessageListBox();
            this.lBledyWykryte = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pbWynik)).BeginInit();
            this.panel3.SuspendLayout();
            this.splitContainer.Panel1.SuspendLayout();
            this.splitContainer.Panel2.SuspendLayout();
            this.splitContainer.SuspendLayout();
            this.SuspendLayout();
            // 
            // lInformacja
            // 
            this.lInformacja.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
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
            // panel3
            // 
            this.panel3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel3.BackColor = System.Drawing.SystemColors.Control;
            this.panel3.Controls.Add(this.bPositive);
            this.panel3.Controls.Add(this.lPokazBledy);
            this.panel3.Location = new System.Drawing.Point(0, 50);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(409, 39);
            this.panel3.TabIndex = 70;
            // 
            // bPositive
            // 
            this.bPositive.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bPositive.BackgroundImage = global::MireMex.Properties.Resources.accept;
            this.bPositive.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.bPositive.DialogResult = System.Windows.Forms.DialogResult.Yes;
            this.bPositive.Location = new System.Drawing.Point(297, 7);
            this.bPositive.Name = "bPositive";
            this.bPositive.Padding = new System.Windows.Forms.Padding(8, 0, 0, 0);
            this.bPositive.Size = new System.Drawing.Size(100, 26);
            this.bPositive.TabIndex = 1;
            this.bPositive.Text = "OK";
            this.bPositive.UseVisualStyleBackColor = true;
            this.bPositive.Click += new System.EventHandler(this.bPositive_Click);
            // 
            // lPokazBledy
            // 
            this.lPokazBledy.AutoSize = true;
            this.lPokazBledy.Location = new System.Drawing.Point(3, 16);
            this.lPokazBledy.Name = "lPokazBledy";
            this.lPokazBledy.Size = new System.Drawing.Size(174, 13);
            this.lPokazBledy.TabIndex = 0;
            this.lPokazBledy.TabStop = true;
            this.lPokazBledy.Text = "Pokaż wyniki odczytywania danych";
            this.lPokazBledy.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lPokazBledy_LinkClicked);
            // 
            // splitContainer
            // 
            this.splitContainer.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.splitContainer.BackColor = System.Drawing.SystemColors.Control;
            this.splitContainer.Location = new System.Drawing.Point(0, 89);
            this.splitContainer.Name = "splitContainer";
            // 
            // splitContainer.Panel1
            // 
            this.splitContainer.Panel1.Controls.Add(this.tvDrzewoSkoroszytow);
            this.splitContainer.Panel1.Controls.Add(this.lListaZapisanychModeli);
            this.splitContainer.Panel1.Padding = new System.Windows.Forms.Padding(4);
            // 
            // splitContainer.Panel2
            // 
            this.splitContainer.Panel2.Controls.Add(this.mlbBledy);
            this.splitContainer.Panel2.Controls.Add(this.lBledyWykryte);
            this.splitContainer.Panel2.Padding = new System.Windows.Forms.Padding(4);
            this.splitContainer.Size = new System.Drawing.Size(409, 0);
            this.splitContainer.SplitterDistance = 150;
            this.splitContainer.TabIndex = 69;
            this.splitContainer.Visible = false;
            // 
            // tvDrzewoSkoroszytow
            // 
            this.tvDrzewoSkoroszytow.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tvDrzewoSkoroszytow.ImageIndex = 0;
            this.tvDrzewoSkoroszytow.ImageList = this.ilDrzewoSkoroszytow;
            this.tvDrzewoSkoroszytow.Location = new System.Drawing.Point(4, 17);
            this.tvDrzewoSkoroszytow.Margin = new System.Windows.Forms.Padding(4);
            this.tvDrzewoSkoroszytow.Name = "tvDrzewoSkoroszytow";
            this.tvDrzewoSkoroszytow.SelectedImageIndex = 0;
            this.tvDrzewoSkoroszytow.Size = new System.Drawing.Size(142, 0);
            this.tvDrzewoSkoroszytow.TabIndex = 1;
            this.tvDrzewoSkoroszytow.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvDrzewoSkoroszytow_AfterSelect);
            // 
            // lListaZapisanychModeli
            // 
            this.lListaZapisanychModeli.AutoSize = true;
            this.lListaZapisanychModeli.Dock = System.Windows.Forms.DockStyle.Top;
            this.lListaZapisanychModeli.Location = new System.Drawing.Point(4, 4);
            this.lListaZapisanychModeli.Name = "lListaZapisanychModeli";
            this.lListaZapisanychModeli.Size = new System.Drawing.Size(121, 13);
            this.lListaZapisanychModeli.TabIndex = 0;
            this.lListaZapisanychModeli.Text = "Lista zapisanych modeli:";
            // 
            // mlbBledy
            // 
            this.mlbBledy.AutoScroll = true;
            this.mlbBledy.AutoScrollMinSize = new System.Drawing.Size(217, 0);
            this.mlbBledy.BackColor = System.Drawing.Color.White;
            this.mlbBledy.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.mlbBledy.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mlbBledy.Location = new System.Drawing.Point(4, 17);
            this.mlbBledy.Name = "mlbBledy";
            this.mlbBledy.SelectedIndex = -1;
            this.mlbBledy.SelectedItem = null;
            this.mlbBledy.Size = new System.Drawing.Size(247, 0);
            this.mlbBledy.TabIndex = 5;
            // 
            // lBledyWykryte
            // 
            this.lBledyWykryte.AutoSize = true;
            this.lBledyWykryte.Dock = System.Windows.Forms.DockStyle.Top;
            this.lBledyWykryte.Location = new System.Drawing.Point(4, 4);
            this.lBledyWykryte.Name = "lBledyWykryte";
            this.lBledyWykryte.Size = new System.Drawing.Size(270, 13);
            this.lBledyWykryte.TabIndex = 0;
            this.lBledyWykryte.Text = "Błędy wykryte podczas zapisywania danych do modelu:";
            // 
            // OdczytywanieDanychBledy
            // 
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
            this.Name = "OdczytywanieDanychBledy";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Odczytywanie danych - błędy";
            this.Deactivate += new System.EventHandler(this.OdczytywanieDanychBledy_Deactivate);
            ((System.ComponentModel.ISupportInitialize)(this.pbWynik)).EndInit();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.splitContainer.Panel1.ResumeLayout(false);
            this.splitContainer.Panel1.PerformLayout();
            this.splitContainer.Panel2.ResumeLayout(false);
            this.splitContainer.Panel2.PerformLayout();
            this.splitContainer.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
