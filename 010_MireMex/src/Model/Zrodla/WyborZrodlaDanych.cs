using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using MireMex.Managers;
using Lib;
using Lib.LogObjects;
using System.IO;
using MireMex.Model.Serwery;

namespace MireMex.Model.Zrodla
{
    /// <summary>
    /// Klasa wyboru źródła danych do raportu tabeli przestawnej.
    /// </summary>
    public partial class WyborZrodlaDanych : Form
    {
        private IZrodlo zrodlo;
        private Object oPolozenie;

        /// <summary>
        /// Konstruktor klasy WyborZrodlaDanych
        /// </summary>
        public WyborZrodlaDanych()
        {
            InitializeComponent();

            MenadzerJezykow.Instance.ApplyForForm(this);

            this.zrodlo = null;

            ZaladujZrodla();

            // The dialog starts in the full layout, with the location strip hidden.
            pnlPolozenieKoniec.Visible = false;

            //zainicjowanie zmiennej oPolozenie bieżącą komórką 
            //i wstawienie informacji o niej do textBoxów
            txPolozenieStart.Text = txPolozenieKoniec.Text = ModulStartowy.Connector.PodajAdresKomorki(out oPolozenie, false, "", "");

            //dodanie obsługi zdarzenia zmiany zaznaczenia w MS Excel
            ModulStartowy.Connector.OnSheetSelectionChange += new ExcelConnector.ExcelConnector.OnSheetSelectionChangeDelegate(Connector_OnSheetSelectionChange);
            this.FormClosed += delegate(object s, FormClosedEventArgs a)
            {
                ModulStartowy.Connector.OnSheetSelectionChange -= new ExcelConnector.ExcelConnector.OnSheetSelectionChangeDelegate(Connector_OnSheetSelectionChange);
            };

            //ustawienie wysokości okna do wysokości pnlZrodloDanych
            this.Size = new System.Drawing.Size(this.Size.Width, pnlZrodla.Size.Height);
        }

        //destruktor
        ~WyborZrodlaDanych()
        {
            ModulStartowy.Connector.OnSheetSelectionChange -= new ExcelConnector.ExcelConnector.OnSheetSelectionChangeDelegate(Connector_OnSheetSelectionChange); // odczepienie obsługi zdarzenia zmiany zaznaczenia w MS Excel
        }

        /// <summary>
        /// Załadowanie listy źródeł danych z Menadżera Konfiguracji.
        /// </summary>
        private void ZaladujZrodla()
        {
            try
            {
                lbxListaZrodel.Items.Clear();
                ArrayList lista = new ArrayList();
                foreach (IZrodlo zrodlo in MenadzerKonfiguracji.Instance.PobierzListeZrodelSkoroszytuILokalnych())
                    if ((zrodlo is ZrodloDanych) || (zrodlo is ZrodloKostek) || (zrodlo is ZrodloModel && ((ZrodloModel)zrodlo).KostkaOLAP != null)) lista.Add(zrodlo);
                // ArrayList.Sort relies on the items' own comparison; if it throws, the catch
                // below reports the error and the list stays empty.
                lista.Sort();
                for (int i = 0; i < lista.Count; i++) lbxListaZrodel.Items.Insert(i, lista[i]);
                if (lbxListaZrodel.Items.Count > 0)
                {
                    // Selecting the first item raises SelectedIndexChanged, which enables OK. With
                    // an empty list the OK button stays disabled.
                    lbxListaZrodel.SelectedIndex = 0;
                    lbxListaZrodel.Select();
                }
            }
            catch (Exception ex)
            {
                Log.Add(this.GetType(), Kategoria.Blad, MenadzerJezykow.Instance.GetMsg(this, "BladLadowaniaZrodel"), ex);
                Komunikaty.ShowError(MenadzerJezykow.Instance.GetMsg(this, "BladLadowaniaZrodel"), ex);
            }
        }

        /// <summary>
        /// Keeps oPolozenie and both text boxes on the current selection, so the report goes where
        /// the cell pointer is when OK is clicked.
        /// </summary>
        public void Connector_OnSheetSelectionChange(object Sh, object Target)
        {
            //wyświetlenie adresu bieżącej komórki arkusza
            txPolozenieKoniec.Text = txPolozenieStart.Text = ModulStartowy.Connector.PodajAdresKomorki(out oPolozenie, false, "", "");
        }

        /// <summary>
        /// Utworzenie nowego arkusza i ustawienie zmiennej oPolozenie odpowiedniej pozycji pierwszej komórki.
        /// </summary>
        private void UtworzNowyArkusz()
        {
            ModulStartowy.Connector.PrzygotujNowyArkuszDlaTabeliPrzestawnej(out oPolozenie);
        }

        /// <summary>
        /// Obsługa zdarzenia kliknięcia w przycisk "Wybierz" - wybranie i załadowanie wskazanego źródła danych.
        /// </summary>
        /// <param name="sender">Parametr dostarczony przez .NET Framework.</param>
        /// <param name="e">Parametr dostarczony przez .NET Framework.</param>
        private void bWybierz_Click(object sender, EventArgs e)
        {
            if (lbxListaZrodel.SelectedItem != null)
            {
                zrodlo = (IZrodlo)lbxListaZrodel.SelectedItem;

                //utworzenie nowego arkusza, w którym zostanie umieszczona tabela przestawna
                if (rbNowyArkusz.Checked)
                {
                    // The new sheet is created before the connection checks, so it already exists
                    // if those checks close the dialog.
                    UtworzNowyArkusz();
                }

                if (zrodlo != null)
                {
                    #region TestPolaczenia
                    //test połączenia z serwerem w przypadku modelu lub kostki
                    if (zrodlo is ZrodloKostek || zrodlo is ZrodloModel)
                    {
                        ISerwerKostek sermodelu;
                        if (zrodlo is ZrodloKostek) sermodelu = ((ZrodloKostek)zrodlo).SerwerKostek;
                        else sermodelu = ((ZrodloModel)zrodlo).KostkaOLAP.SerwerKostek;
                        if (sermodelu is SerwerKostekAnalysisServices)
                        {
                            SerwerKostekAnalysisServices serwerModelu = (SerwerKostekAnalysisServices)sermodelu;
                            // The prompt appears only for this authorization type, and only when
                            // the login or the password is missing.
                            if (serwerModelu.Autoryzacja.TypAutoryzacji == global::Serwery.TypAutoryzacjiOLAP.taAutoryzacjaWidows) //autoryzacja serwerów Analysis Services odbywa sie przy pomocy hasła i loginu
                            {
                                if (serwerModelu.Autoryzacja.AutoryzacjaHasloOLAP == null || serwerModelu.Autoryzacja.AutoryzacjaUzytkownikOLAP == null)
                                {
                                    bool ret = false;
                                    // Keeps asking until TestujPolaczenie succeeds. Each attempt
                                    // stores the entered values on the server object before
                                    // testing.
                                    while (!ret)
                                    {
                                        global::Serwery.InputLoginIHaslo ili = new global::Serwery.InputLoginIHaslo("Wprowadź login i hasło do serwera Analysis Services");
                                        if (ili.ShowDialog() == DialogResult.OK)
                                        {
                                            serwerModelu.Autoryzacja.AutoryzacjaUzytkownikOLAP = ili.Login;
                                            serwerModelu.Autoryzacja.AutoryzacjaHasloOLAP = ili.Haslo;
                                            ret = serwerModelu.TestujPolaczenie();
                                        }
                                        else
                                        {
                                            //przerwano pobieranie loginu i hasła, skanceluj wybór źródła
                                            Log.Add(this.GetType(), Kategoria.Info, string.Format(MenadzerJezykow.Instance.GetMsg(this, "AnulowanieLoginuIHasla"), serwerModelu.Adres));
                                            // Cancelling the prompt closes the dialog without
                                            // inserting a report.
                                            Close();
                                            return;
                                        }
                                    }
                                }
                            }
                        }
                        // A local cube must exist as a file at its location. Otherwise the dialog
                        // closes without inserting a report.
                        if (sermodelu != null && sermodelu is SerwerKostekLocalCube && !File.Exists(((SerwerKostekLocalCube)sermodelu).Lokalizacja))
                        {
                            Komunikaty.ShowError("Kostka powiązana z wybranym źródłem nie istnieje. Lokalizacja kostki: " + ((SerwerKostekLocalCube)sermodelu).Lokalizacja, null);
                            Close();
                            return;
                        }
                    }
                    #endregion

                    string connString = zrodlo.ConnectionString;


                    // oPolozenie holds either the last selected cell or the first cell of the new
                    // sheet set by UtworzNowyArkusz.
                    ModulStartowy.Connector.WstawTabelePrzestawna(zrodlo.NazwaZrodla,
                        zrodlo.TypZrodla, connString, zrodlo.ObiektDanych, oPolozenie,
                        chbxWszystkieElementy.Checked,MenadzerKonfiguracji.Instance.Consts.WersjaSilnikaOLEDB);

                    //uzupełnienie kolekcji źródeł aktywnego skoroszytu o wybrane źródło
                    MireMex.Model.DaneSkoroszytu.DaneSkoroszytu dsk = MenadzerDanychSkoroszytu.Instance.Odczytaj(ModulStartowy.Connector.GetActiveWorkBook());
                    // The same unique name is added to the workbook's source list only once, even
                    // when several reports use it.
                    if (!dsk.ListaZrodel.ContainsKey(zrodlo.NazwaUniq))
                        dsk.ListaZrodel.Add(zrodlo.NazwaUniq, zrodlo);
                    dsk.DokonanoZmian = true;
                }

                Close();
            }
            else
                Komunikaty.ShowWarning(MenadzerJezykow.Instance.GetMsg(this,"NieWybranaTabela"));
        }

        /// <summary>
        /// Obsługa zdarzenia kliknięcia w przycisk "Anuluj" - zamknięcie okna bez załadowania źródła danych.
        /// </summary>
        /// <param name="sender">Parametr dostarczony przez .NET Framework.</param>
        /// <param name="e">Parametr dostarczony przez .NET Framework.</param>
        private void bAnuluj_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void WyborZrodlaDanych_FormClosing(object sender, FormClosingEventArgs e)
        {
            // While only the location strip is shown, any close (including Esc through
            // CancelButton) is cancelled and the full layout comes back instead.
            if (pnlPolozenieKoniec.Visible)
            {
                e.Cancel = true;
                bPolozenieKoniec_Click(sender, new EventArgs());
            }
            else
                e.Cancel = false;
        }

        /// <summary>
        /// Obsługa zdarzenia zmiany zaznaczenia elementu listy źródeł danych (lbxListaZrodel) - włączenie przycisku "OK" (Wybierz)
        /// </summary>
        /// <param name="sender">Parametr dostarczony przez .NET Framework.</param>
        /// <param name="e">Parametr dostarczony przez .NET Framework.</param>
        private void lbxListaZrodel_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (lbxListaZrodel.SelectedItem != null) bWybierz.Enabled = true;
        }

        /// <summary>
        /// Obsługa zdarzenia dwukliku myszki na elemencie listy źródeł danych (lbxListaZrodel) - wybranie i załadowanie wskazanego źródła danych.
        /// </summary>
        /// <param name="sender">Parametr dostarczony przez .NET Framework.</param>
        /// <param name="e">Parametr dostarczony przez .NET Framework.</param>
        private void lbxListaZrodel_DoubleClick(object sender, EventArgs e)
        {
            // Goes through the same path as the OK button.
            if (lbxListaZrodel.SelectedItem != null) bWybierz_Click(bWybierz, new EventArgs());
        }

        #region dodatki do ListBox
        private void lbxListaZrodel_DrawItem(object sender, DrawItemEventArgs e)
        {
            // An index of -1 means there is no item to draw.
            if (e.Index == -1) return;
            IZrodlo zrodlo = (IZrodlo)lbxListaZrodel.Items[e.Index]; // z czego wyrysować ikonę?
            Image ikona = null;
            if (zrodlo is ZrodloModel) ikona = Properties.Resources.ikona_zrodla_model; // Model
            else if (zrodlo.Serwer is MireMex.Model.Serwery.SerwerKostekAnalysisServices) ikona = Properties.Resources.ikona_zrodla_kostka_as; // Serwer AS
            else if (zrodlo.Serwer is MireMex.Model.Serwery.SerwerKostekLocalCube) ikona = Properties.Resources.ikona_zrodla_kostka_lokalna; // Kostka lokalna
            else if (zrodlo.Serwer is MireMex.Model.Serwery.SerwerDanychMsSQL) ikona = Properties.Resources.ikona_zrodla_baza_mssql; // Serwer MS SQL
            else if (zrodlo.Serwer is MireMex.Model.Serwery.SerwerDanychMsAccess) ikona = Properties.Resources.ikona_zrodla_baza_access; //Baza MS Access
            
            // White text stays readable on the selection highlight.
            Brush brush = ((e.State & DrawItemState.Selected) == DrawItemState.Selected) ? Brushes.White : Brushes.Black;

            e.DrawBackground();
            // The icon is drawn 2 pixels in, and the text starts at 18, which leaves room for a
            // 16-pixel icon in the 18-pixel item height.
            if (ikona != null) e.Graphics.DrawImageUnscaled(ikona, e.Bounds.Left + 2, e.Bounds.Top + 1);
            if(zrodlo.NazwaZrodla != null)e.Graphics.DrawString(zrodlo.NazwaZrodla, e.Font, brush, e.Bounds.Left + 18, e.Bounds.Top + 3);
        }
        #endregion

        private void rbNowyArkusz_CheckedChanged(object sender, EventArgs e)
        {
            // For a new sheet the location comes from the sheet itself, so picking a cell is
            // disabled.
            this.bPolozenieStart.Enabled = this.txPolozenieStart.Enabled = false;
        }

        private void rbIstniejacyArkusz_CheckedChanged(object sender, EventArgs e)
        {
            this.bPolozenieStart.Enabled = this.txPolozenieStart.Enabled = true;
        }

        private void bPolozenie_Click(object sender, EventArgs e)
        {
            this.pnlZrodla.Visible = false;
            this.pnlPolozenieKoniec.Visible = true;
            // Collapses to the location strip by removing the source panel's height and keeping 24
            // pixels for the strip. With the panel at 331 this removes 307, and the restore below
            // adds the same 307 back, so both lines must change together.
            this.Size = new System.Drawing.Size(this.Size.Width, this.Size.Height - pnlZrodla.Size.Height + 24);
        }

        private void bPolozenieKoniec_Click(object sender, EventArgs e)
        {
            // Restores exactly the height removed when the strip was shown.
            this.Size = new System.Drawing.Size(this.Size.Width, pnlZrodla.Size.Height + this.Size.Height - 24);
            this.pnlPolozenieKoniec.Visible = false;
            pnlZrodla.Visible = true;
        }

    }
}
