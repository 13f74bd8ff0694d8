/*
 * A Windows Forms dialog that edits an AkcjaPrzeliczKostkiXelfinowe action by letting the user
 * check model sources from one of two lists: sources read from a workbook on the first tab, or
 * from the configuration file at _adres on the second tab. UtworzListeKostek fills both lists from
 * XML "elem" nodes and keeps only sources whose typZrodla names ZrodloModel. The editing
 * constructor chains to the default one, which loads the server list when that file exists, and
 * then restores the saved type, path and checks. Reading Akcja rebuilds the action from whichever
 * tab is selected at that moment.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using AkcjeKonsolidacji;
using AkcjeKonsolidacji.Akcje;
using Formularze.Akcje;
using Lib;
using Lib.Serializer;

namespace SolsaVia
{
    /// <summary>
    /// Implements IEdytorAkcji through Pokaz, which shows the dialog modally, and the Akcja
    /// property, which the caller reads after the dialog closes.
    /// </summary>
    public class EdytorAkcjiPrzeliczKostkiXelfinowe : Form, IEdytorAkcji
    {
        private TextBox tbAdres;
        private Label label1;
        private Button btWskazPlikLokalny;
        /// <summary>
        /// Starts as a new empty action and is replaced by the editing constructor; the same
        /// instance is mutated and returned by the Akcja getter.
        /// </summary>
        private readonly AkcjaPrzeliczKostkiXelfinowe _akcja = new AkcjaPrzeliczKostkiXelfinowe();
        private TabControl tcPrzeliczKostkiXelfinowe;
        private TabPage tpSkoroszyt;
        private TabPage tpSerwer;
        private CheckedListBox clbKostkiSkoroszytu;
        private Button btOdswiezListeKostekSkoroszytu;
        private CheckedListBox clbKostkiZSerwera;
        private Label lbInfo;
        /// <summary>
        /// Resolved once per form by Sciezki.Expand; the constructor checks this path exists and
        /// OdswierzListeKostekXelfinowych loads it.
        /// </summary>
        private readonly string _adres = Sciezki.Expand(@"*Configuration.xml");

        private Button btOdznaczWszystkieKostkiSerwerowe;
        private Button btZaznaczWszystkieKostkiSerwerowe;
        private Button btOdznaczWszystkieKostkiSkoroszytu;
        private Button btZaznaczWszystkieKostkiSkoroszytu;
        private Label label2;
        private Button btZapisz;
        private Button btAnuluj;
        private IContainer components = null;

        public EdytorAkcjiPrzeliczKostkiXelfinowe()
        {
            InitializeComponent();
            // When the file is missing, the server tab shows lbInfo instead of the list, and the
            // list stays empty, so saving with that tab selected cannot pass the at-least-one
            // check.
            if (System.IO.File.Exists(_adres))
            {
                OdswierzListeKostekXelfinowych();
            }
            else
            {
                lbInfo.Visible = true;
                clbKostkiZSerwera.Visible = false;
                lbInfo.Text = @"Nie odnaleziono pliku konfiguracyjnego Xelfina";
            }
        }

        public EdytorAkcjiPrzeliczKostkiXelfinowe(AkcjaPrzeliczKostkiXelfinowe akcja)
            : this()
        {
            // this() has already run, so the server list is already filled (if the file existed)
            // before saved checks are restored below.
            _akcja = akcja;
            switch (_akcja.Typ)
            {
                case AkcjaPrzeliczKostkiXelfinowe.TypAkcjiPrzeliczaniaKostekXelfinowych.PrzeliczanieKostekSkoroszytu:
                    tbAdres.Text = _akcja.Lokalizacja;
                    // The refresh only proceeds while tpSkoroszyt is selected; InitializeComponent
                    // sets SelectedIndex to 0, so that holds here and the list is rebuilt from the
                    // saved path.
                    OdswierzListeKostekSkoroszytu();
                    for (int i = 0; i < clbKostkiSkoroszytu.Items.Count; i++)
                    {
                        // List items are new LokalizacjaModelu objects built from XML, so whether
                        // a saved model is re-checked depends on how Contains compares them.
                        if (_akcja.Contains(((LokalizacjaModelu)clbKostkiSkoroszytu.Items[i])))
                        {
                            clbKostkiSkoroszytu.SetItemChecked(i, true);
                        }
                    }
                    tcPrzeliczKostkiXelfinowe.SelectedTab = tpSkoroszyt;
                    break;
                // No refresh is needed here because the default constructor already loaded the
                // server list; with no configuration file the loop runs zero times.
                case AkcjaPrzeliczKostkiXelfinowe.TypAkcjiPrzeliczaniaKostekXelfinowych.PrzeliczanieKostekSwiatowZmiennych:
                    for (int i = 0; i < clbKostkiZSerwera.Items.Count; i++)
                    {
                        if (_akcja.Contains(((LokalizacjaModelu)clbKostkiZSerwera.Items[i])))
                        {
                            clbKostkiZSerwera.SetItemChecked(i, true);
                        }
                    }
                    tcPrzeliczKostkiXelfinowe.SelectedTab = tpSerwer;
                    break;
            }
        }

        private void OdswierzListeKostekSkoroszytu()
        {
            try
            {
                // The form is disabled during the read; the finally block re-enables it on the
                // early return and on exceptions too.
                Enabled = false;
                if (tcPrzeliczKostkiXelfinowe.SelectedTab != tpSkoroszyt)
                    return;
                // An empty path returns without clearing, so the list keeps whatever it showed
                // before.
                if (!tbAdres.Text.Equals(""))
                {
                    var doc = MenadzerSkoroszytu.Menadzer.OdczytajDaneSkoroszytu(tbAdres.Text);
                    var listaZrodel = doc.SelectNodes("/daneSkoroszytu/listaZrodel/elem");
                    UtworzListeKostek(doc, listaZrodel, clbKostkiSkoroszytu);
                }
            }
            catch (Exception e)
            {
                // Errors are only logged, not shown, and the list may stay cleared or partly
                // filled if the failure happened inside UtworzListeKostek.
                PlikLogu.ZapiszWyjatek("Błąd przy odświeżaniu listy kostek",e);
            }
            finally
            {
                Enabled = true;
            }
        }

        private void OdswierzListeKostekXelfinowych()
        {
            try
            {
                Enabled = false;
                // Resets the error state set by the constructor so that a successful reload shows
                // the list again.
                lbInfo.Visible = false;
                clbKostkiZSerwera.Visible = true;
                var doc = new XmlSerializer();
                doc.Load(_adres);
                var listaZrodel = doc.SelectNodes("/KonfiguracjaIxdavelArchitekt/ListaZrodel/elem");
                UtworzListeKostek(doc, listaZrodel, clbKostkiZSerwera);
            }
            catch (Exception e)
            {
                PlikLogu.ZapiszWyjatek("Błąd przy odświeżaniu listy kostek",e);
            }
            finally
            {
                Enabled = true;
            }
        }
        /// <summary>
        /// Always clears the target list first, then adds each accepted source unchecked; a null
        /// node list leaves it empty.
        /// </summary>
        private void UtworzListeKostek(XmlSerializer doc, IEnumerable listaZrodel, CheckedListBox checkedListBox)
        {
            checkedListBox.Items.Clear();
            if (listaZrodel == null)
                return;
            foreach (XmlNode node in listaZrodel)
            {
                var value = node.SelectSingleNode("value");
                // A value node without a typZrodla attribute makes the indexer return null, so
                // .Value throws and the caller's catch logs it, ending the fill at that node.
                if (value == null || value.Attributes == null ||
                    value.Attributes["typZrodla"].Value !=
                    typeof (MireMex.Model.Zrodla.ZrodloModel).FullName)
                {
                    //mamy do czynienia ze źródłem innego typu niż model, takie nas nie interesują
                    continue;
                }
                // Each entry is rebuilt from the value's serwerDanych subtree, its integer
                // identyfikator and its nazwaZrodla text; doc is passed along for deserializing
                // the server part.
                var lokalizacjaModelu = new LokalizacjaModelu(
                    LokalizacjaModelu.DeserializeSerwerDanych(doc,
                        (XmlNode) node.SelectSingleNode("value/serwerDanych")),
                    node.SelectInnerInt("value/identyfikator"),
                    node.SelectInnerText("value/nazwaZrodla"));
                checkedListBox.Items.Add(lokalizacjaModelu, false);
            }

        }

        private void btWskazPlik_Click(object sender, EventArgs e)
        {
            var openFileDialog1 = new OpenFileDialog
                                      {
                                          Filter = @"Excel|*.xls;*.xlsx| Wszystko|*.*",
                                          FilterIndex = 0,
                                          RestoreDirectory = true
                                      };


            // The path changes, and the list is reloaded, only when the user confirms the dialog.
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                tbAdres.Text = openFileDialog1.FileName;
                OdswierzListeKostekSkoroszytu();
            }
        }

        private void btZapisz_Click(object sender, EventArgs e)
        {
            if (tcPrzeliczKostkiXelfinowe.SelectedTab == tpSkoroszyt)
            {
                // btZapisz has DialogResult OK, which would close the modal form; setting None
                // here keeps it open when nothing is checked on the selected tab.
                if (clbKostkiSkoroszytu.CheckedIndices.Count == 0)
                {
                    Komunikaty.ShowError(@"Należy wskazać przynajmniej jedno źródło na liście źródeł skoroszytu", null);
                    DialogResult = DialogResult.None;
                    return;
                }
            }
            else
            {
                if (clbKostkiZSerwera.CheckedIndices.Count == 0)
                {
                    Komunikaty.ShowError(@"Należy wskazać przynajmniej jedno źródło na liście źródeł serwera", null);
                    DialogResult = DialogResult.None;
                    return;
                }
            }
            // DialogResult is still OK from the button, so Pokaz returns OK.
            Close();
        }

        private void btAnuluj_Click(object sender, EventArgs e)
        {
            // btAnuluj carries DialogResult Cancel, so Pokaz returns Cancel.
            Close();
        }

        private void btOdswiezListeKostekSkoroszytu_Click(object sender, EventArgs e)
        {
            OdswierzListeKostekSkoroszytu();
        }

        private void btZaznaczWszystkieKostkiSkoroszytu_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < clbKostkiSkoroszytu.Items.Count; i++)
            {
                clbKostkiSkoroszytu.SetItemChecked(i, true);
            }
        }

        private void btOdznaczWszystkieKostkiSkoroszytu_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < clbKostkiSkoroszytu.Items.Count; i++)
            {
                clbKostkiSkoroszytu.SetItemChecked(i, false);
            }
        }

        private void btZaznaczWszystkieKostkiSerwerowe_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < clbKostkiZSerwera.Items.Count; i++)
            {
                clbKostkiZSerwera.SetItemChecked(i, true);
            }
        }

        private void btOdznaczWszystkieKostkiSerwerowe_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < clbKostkiZSerwera.Items.Count; i++)
            {
                clbKostkiZSerwera.SetItemChecked(i, false);
            }
        }

        /// <summary>
        /// Every read has a side effect: WybraneModele is cleared and refilled from the checked
        /// items of the selected tab, so reading it twice gives the same content, not duplicates.
        /// </summary>
        public Akcja Akcja
        {
            get
            {
                _akcja.WybraneModele.Clear();
                if (tcPrzeliczKostkiXelfinowe.SelectedTab == tpSkoroszyt)
                {
                    // The workbook tab is stored as PrzeliczanieKostekSkoroszytu, with the path kept in Lokalizacja.
                    _akcja.Typ = AkcjaPrzeliczKostkiXelfinowe.TypAkcjiPrzeliczaniaKostekXelfinowych.PrzeliczanieKostekSkoroszytu;
                    // Only the workbook tab writes Lokalizacja; on the server tab any earlier path
                    // stays in the action unchanged.
                    _akcja.Lokalizacja = tbAdres.Text;
                    foreach (LokalizacjaModelu lokalizacjaModelu in clbKostkiSkoroszytu.CheckedItems)
                    {
                        _akcja.WybraneModele.Add(lokalizacjaModelu);
                    }
                }
                else
                {
                    // Only the server list's checks are copied here; checks left on the workbook
                    // tab are ignored.
                    _akcja.Typ = AkcjaPrzeliczKostkiXelfinowe.TypAkcjiPrzeliczaniaKostekXelfinowych.PrzeliczanieKostekSwiatowZmiennych;
                    foreach (LokalizacjaModelu lokalizacjaModelu in clbKostkiZSerwera.CheckedItems)
                    {
                        _akcja.WybraneModele.Add(lokalizacjaModelu);
                    }
                }
                return _akcja;
            }
        }

        /// <summary>
        /// Blocks until the dialog closes; the caller should read Akcja only after an OK result.
        /// </summary>
        public DialogResult Pokaz()
        {
            return ShowDialog();
        }

        /// <summary>
        /// Disposes designer components when disposing from code, then lets the base Form release
        /// the controls.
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
        /// Builds the layout: the workbook tab with path box, browse, refresh and check-all
        /// buttons, the server tab with its list and lbInfo label, and the Zapisz and Anuluj
        /// buttons, which carry the OK and Cancel results used above.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EdytorAkcjiPrzeliczKostkiXelfinowe));
            this.tbAdres = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.btWskazPlikLokalny = new System.Windows.Forms.Button();
            this.tcPrzeliczKostkiXelfinowe = new System.Windows.Forms.TabControl();
            this.tpSkoroszyt = new System.Windows.Forms.TabPage();
            this.label2 = new System.Windows.Forms.Label();
            this.btOdznaczWszystkieKostkiSkoroszytu = new System.Windows.Forms.Button();
            this.btZaznaczWszystkieKostkiSkoroszytu = new System.Windows.Forms.Button();
            this.btOdswiezListeKostekSkoroszytu = new System.Windows.Forms.Button();
            this.clbKostkiSkoroszytu = new System.Windows.Forms.CheckedListBox();
            this.tpSerwer = new System.Windows.Forms.TabPage();
            this.btOdznaczWszystkieKostkiSerwerowe = new System.Windows.Forms.Button();
            this.btZaznaczWszystkieKostkiSerwerowe = new System.Windows.Forms.Button();
            this.lbInfo = new System.Windows.Forms.Label();
            this.clbKostkiZSerwera = new System.Windows.Forms.CheckedListBox();
            this.btZapisz = new System.Windows.Forms.Button();
            this.btAnuluj = new System.Windows.Forms.Button();
            this.tcPrzeliczKostkiXelfinowe.SuspendLayout();
            this.tpSkoroszyt.SuspendLayout();
            this.tpSerwer.SuspendLayout();
            this.SuspendLayout();
            // 
            // tbAdres
            // 
            this.tbAdres.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tbAdres.Location = new System.Drawing.Point(57, 19);
            this.tbAdres.Name = "tbAdres";
            this.tbAdres.Size = new System.Drawing.Size(396, 20);
            this.tbAdres.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(54, 3);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(395, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Podaj ścieżkę dostępu do pliku na serwerze lub adres pliku na serwisie SharePoint";
            // 
            // btWskazPlikLokalny
            // 
            this.btWskazPlikLokalny.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btWskazPlikLokalny.Location = new System.Drawing.Point(459, 17);
            this.btWskazPlikLokalny.Name = "btWskazPlikLokalny";
            this.btWskazPlikLokalny.Size = new System.Drawing.Size(97, 23);
            this.btWskazPlikLokalny.TabIndex = 4;
            this.btWskazPlikLokalny.Text = "Wskaż plik";
            this.btWskazPlikLokalny.UseVisualStyleBackColor = true;
            this.btWskazPlikLokalny.Click += new System.EventHandler(this.btWskazPlik_Click);
            // 
            // tcPrzeliczKostkiXelfinowe
            // 
            this.tcPrzeliczKostkiXelfinowe.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tcPrzeliczKostkiXelfinowe.Controls.Add(this.tpSkoroszyt);
            this.tcPrzeliczKostkiXelfinowe.Controls.Add(this.tpSerwer);
            this.tcPrzeliczKostkiXelfinowe.Location = new System.Drawing.Point(12, 12);
            this.tcPrzeliczKostkiXelfinowe.Name = "tcPrzeliczKostkiXelfinowe";
            this.tcPrzeliczKostkiXelfinowe.SelectedIndex = 0;
            this.tcPrzeliczKostkiXelfinowe.Size = new System.Drawing.Size(570, 319);
            this.tcPrzeliczKostkiXelfinowe.TabIndex = 7;
            // 
            // tpSkoroszyt
            // 
            this.tpSkoroszyt.Controls.Add(this.label2);
            this.tpSkoroszyt.Controls.Add(this.btOdznaczWszystkieKostkiSkoroszytu);
            this.tpSkoroszyt.Controls.Add(this.btZaznaczWszystkieKostkiSkoroszytu);
            this.tpSkoroszyt.Controls.Add(this.btOdswiezListeKostekSkoroszytu);
            this.tpSkoroszyt.Controls.Add(this.clbKostkiSkoroszytu);
            this.tpSkoroszyt.Controls.Add(this.label1);
            this.tpSkoroszyt.Controls.Add(this.btWskazPlikLokalny);
            this.tpSkoroszyt.Controls.Add(this.tbAdres);
            this.tpSkoroszyt.Location = new System.Drawing.Point(4, 22);
            this.tpSkoroszyt.Name = "tpSkoroszyt";
            this.tpSkoroszyt.Padding = new System.Windows.Forms.Padding(3);
            this.tpSkoroszyt.Size = new System.Drawing.Size(562, 293);
            this.tpSkoroszyt.TabIndex = 0;
            this.tpSkoroszyt.Text = "Kostki ze skoroszytu";
            this.tpSkoroszyt.UseVisualStyleBackColor = true;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(6, 22);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(45, 13);
            this.label2.TabIndex = 18;
            this.label2.Text = "Ścieżka";
            // 
            // btOdznaczWszystkieKostkiSkoroszytu
            // 
            this.btOdznaczWszystkieKostkiSkoroszytu.Location = new System.Drawing.Point(6, 132);
            this.btOdznaczWszystkieKostkiSkoroszytu.Name = "btOdznaczWszystkieKostkiSkoroszytu";
            this.btOdznaczWszystkieKostkiSkoroszytu.Size = new System.Drawing.Size(131, 23);
            this.btOdznaczWszystkieKostkiSkoroszytu.TabIndex = 9;
            this.btOdznaczWszystkieKostkiSkoroszytu.Text = "Odznacz wszystkie";
            this.btOdznaczWszystkieKostkiSkoroszytu.UseVisualStyleBackColor = true;
            this.btOdznaczWszystkieKostkiSkoroszytu.Click += new System.EventHandler(this.btOdznaczWszystkieKostkiSkoroszytu_Click);
            // 
            // btZaznaczWszystkieKostkiSkoroszytu
            // 
            this.btZaznaczWszystkieKostkiSkoroszytu.Location = new System.Drawing.Point(6, 103);
            this.btZaznaczWszystkieKostkiSkoroszytu.Name = "btZaznaczWszystkieKostkiSkoroszytu";
            this.btZaznaczWszystkieKostkiSkoroszytu.Size = new System.Drawing.Size(131, 23);
            this.btZaznaczWszystkieKostkiSkoroszytu.TabIndex = 8;
            this.btZaznaczWszystkieKostkiSkoroszytu.Text = "Zaznacz wszystkie";
            this.btZaznaczWszystkieKostkiSkoroszytu.UseVisualStyleBackColor = true;
            this.btZaznaczWszystkieKostkiSkoroszytu.Click += new System.EventHandler(this.btZaznaczWszystkieKostkiSkoroszytu_Click);
            // 
            // btOdswiezListeKostekSkoroszytu
            // 
            this.btOdswiezListeKostekSkoroszytu.Location = new System.Drawing.Point(6, 74);
            this.btOdswiezListeKostekSkoroszytu.Name = "btOdswiezListeKostekSkoroszytu";
            this.btOdswiezListeKostekSkoroszytu.Size = new System.Drawing.Size(131, 23);
            this.btOdswiezListeKostekSkoroszytu.TabIndex = 7;
            this.btOdswiezListeKostekSkoroszytu.Text = "Odśwież listę kostek";
            this.btOdswiezListeKostekSkoroszytu.UseVisualStyleBackColor = true;
            this.btOdswiezListeKostekSkoroszytu.Click += new System.EventHandler(this.btOdswiezListeKostekSkoroszytu_Click);
            // 
            // clbKostkiSkoroszytu
            // 
            this.clbKostkiSkoroszytu.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.clbKostkiSkoroszytu.CausesValidation = false;
            this.clbKostkiSkoroszytu.CheckOnClick = true;
            this.clbKostkiSkoroszytu.FormattingEnabled = true;
            this.clbKostkiSkoroszytu.IntegralHeight = false;
            this.clbKostkiSkoroszytu.Location = new System.Drawing.Point(143, 74);
            this.clbKostkiSkoroszytu.Name = "clbKostkiSkoroszytu";
            this.clbKostkiSkoroszytu.Size = new System.Drawing.Size(419, 219);
            this.clbKostkiSkoroszytu.TabIndex = 6;
            this.clbKostkiSkoroszytu.ThreeDCheckBoxes = true;
            // 
            // tpSerwer
            // 
            this.tpSerwer.Controls.Add(this.btOdznaczWszystkieKostkiSerwerowe);
            this.tpSerwer.Controls.Add(this.btZaznaczWszystkieKostkiSerwerowe);
            this.tpSerwer.Controls.Add(this.lbInfo);
            this.tpSerwer.Controls.Add(this.clbKostkiZSerwera);
            this.tpSerwer.Location = new System.Drawing.Point(4, 22);
            this.tpSerwer.Name = "tpSerwer";
            this.tpSerwer.Padding = new System.Windows.Forms.Padding(3);
            this.tpSerwer.Size = new System.Drawing.Size(562, 293);
            this.tpSerwer.TabIndex = 1;
            this.tpSerwer.Text = "Kostki z serwera";
            this.tpSerwer.UseVisualStyleBackColor = true;
            // 
            // btOdznaczWszystkieKostkiSerwerowe
            // 
            this.btOdznaczWszystkieKostkiSerwerowe.Location = new System.Drawing.Point(6, 35);
            this.btOdznaczWszystkieKostkiSerwerowe.Name = "btOdznaczWszystkieKostkiSerwerowe";
            this.btOdznaczWszystkieKostkiSerwerowe.Size = new System.Drawing.Size(131, 23);
            this.btOdznaczWszystkieKostkiSerwerowe.TabIndex = 10;
            this.btOdznaczWszystkieKostkiSerwerowe.Text = "Odznacz wszystkie";
            this.btOdznaczWszystkieKostkiSerwerowe.UseVisualStyleBackColor = true;
            this.btOdznaczWszystkieKostkiSerwerowe.Click += new System.EventHandler(this.btOdznaczWszystkieKostkiSerwerowe_Click);
            // 
            // btZaznaczWszystkieKostkiSerwerowe
            // 
            this.btZaznaczWszystkieKostkiSerwerowe.Location = new System.Drawing.Point(6, 6);
            this.btZaznaczWszystkieKostkiSerwerowe.Name = "btZaznaczWszystkieKostkiSerwerowe";
            this.btZaznaczWszystkieKostkiSerwerowe.Size = new System.Drawing.Size(131, 23);
            this.btZaznaczWszystkieKostkiSerwerowe.TabIndex = 9;
            this.btZaznaczWszystkieKostkiSerwerowe.Text = "Zaznacz wszystkie";
            this.btZaznaczWszystkieKostkiSerwerowe.UseVisualStyleBackColor = true;
            this.btZaznaczWszystkieKostkiSerwerowe.Click += new System.EventHandler(this.btZaznaczWszystkieKostkiSerwerowe_Click);
            // 
            // lbInfo
            // 
            this.lbInfo.AutoSize = true;
            this.lbInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lbInfo.Location = new System.Drawing.Point(8, 6);
            this.lbInfo.Name = "lbInfo";
            this.lbInfo.Size = new System.Drawing.Size(0, 20);
            this.lbInfo.TabIndex = 8;
            this.lbInfo.Visible = false;
            // 
            // clbKostkiZSerwera
            // 
            this.clbKostkiZSerwera.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.clbKostkiZSerwera.CheckOnClick = true;
            this.clbKostkiZSerwera.FormattingEnabled = true;
            this.clbKostkiZSerwera.IntegralHeight = false;
            this.clbKostkiZSerwera.Location = new System.Drawing.Point(143, 6);
            this.clbKostkiZSerwera.Name = "clbKostkiZSerwera";
            this.clbKostkiZSerwera.Size = new System.Drawing.Size(419, 287);
            this.clbKostkiZSerwera.TabIndex = 7;
            this.clbKostkiZSerwera.ThreeDCheckBoxes = true;
            // 
            // btZapisz
            // 
            this.btZapisz.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btZapisz.BackgroundImage = global::SolsaVia.Properties.Resources.accept;
            this.btZapisz.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btZapisz.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btZapisz.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.btZapisz.Location = new System.Drawing.Point(416, 337);
            this.btZapisz.Name = "btZapisz";
            this.btZapisz.Padding = new System.Windows.Forms.Padding(12, 0, 0, 0);
            this.btZapisz.Size = new System.Drawing.Size(80, 23);
            this.btZapisz.TabIndex = 9;
            this.btZapisz.Text = "Zapisz";
            this.btZapisz.UseVisualStyleBackColor = true;
            this.btZapisz.Click += new System.EventHandler(this.btZapisz_Click);
            // 
            // btAnuluj
            // 
            this.btAnuluj.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btAnuluj.BackgroundImage = global::SolsaVia.Properties.Resources.cancel;
            this.btAnuluj.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btAnuluj.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btAnuluj.Location = new System.Drawing.Point(502, 337);
            this.btAnuluj.Name = "btAnuluj";
            this.btAnuluj.Padding = new System.Windows.Forms.Padding(12, 0, 0, 0);
            this.btAnuluj.Size = new System.Drawing.Size(80, 23);
            this.btAnuluj.TabIndex = 8;
            this.btAnuluj.Text = "Anuluj";
            this.btAnuluj.UseVisualStyleBackColor = true;
            this.btAnuluj.Click += new System.EventHandler(this.btAnuluj_Click);
            // 
            // EdytorAkcjiPrzeliczKostkiXelfinowe
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(594, 372);
            this.Controls.Add(this.btZapisz);
            this.Controls.Add(this.btAnuluj);
            this.Controls.Add(this.tcPrzeliczKostkiXelfinowe);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EdytorAkcjiPrzeliczKostkiXelfinowe";
            this.ShowInTaskbar = false;
            this.Text = "Akcja aktualizuj kostki programu Ixdavel";
            this.tcPrzeliczKostkiXelfinowe.ResumeLayout(false);
            this.tpSkoroszyt.ResumeLayout(false);
            this.tpSkoroszyt.PerformLayout();
            this.tpSerwer.ResumeLayout(false);
            this.tpSerwer.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
