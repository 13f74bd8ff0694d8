using System;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;
using Lib;
using Licencja;
using MireMex.Model.Serwery;
using TypAutoryzacjiOLAP = global::Serwery.TypAutoryzacjiOLAP;

namespace MireMex.Model.Zrodla
{
    /// <summary>
    /// Okno dodania/edycji źródła kostek OLAP (Analysis Services lub lokalny plik kostki); odpowiednik DodajEdytujZrodloDanych.
    /// </summary>
    public class DodajEdytujZrodloKostek : Form
    {
        private readonly bool tylkoZmianaLogowania;
        private readonly ComboBox cbTypZrodla = new ComboBox() { Name = "cbTypZrodla", DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly TextBox tbNazwaZrodla = new TextBox() { Name = "tbNazwaZrodla" };
        private readonly Panel pnlAnalysisServices = new Panel() { Name = "pnlAnalysisServices" };
        private readonly Panel pnlLocalCube = new Panel() { Name = "pnlLocalCube" };
        private readonly TextBox tbAdresSerwera = new TextBox() { Name = "tbAdresSerwera" };
        private readonly RadioButton rbUwierzytelnienieWindows = new RadioButton() { Name = "rbUwierzytelnienieWindows", Text = "Uwierzytelnienie Windows", Checked = true };
        private readonly RadioButton rbPytajONazweUzytkownikaIHasla = new RadioButton() { Name = "rbPytajONazweUzytkownikaIHasla", Text = "Pytaj o nazwę użytkownika i hasło" };
        private readonly RadioButton rbUzyjNazwyUzytkownikaIHasla = new RadioButton() { Name = "rbUzyjNazwyUzytkownikaIHasla", Text = "Użyj nazwy użytkownika i hasła:" };
        private readonly TextBox tbLogin = new TextBox() { Name = "tbLogin" };
        private readonly TextBox tbHaslo = new TextBox() { Name = "tbHaslo", UseSystemPasswordChar = true };
        private readonly ComboBox cbKatalog = new ComboBox() { Name = "cbKatalog", DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly ComboBox cbKostka = new ComboBox() { Name = "cbKostka", DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly TextBox tbPlikKostki = new TextBox() { Name = "tbPlikKostki" };
        private readonly Button bDodaj = new Button() { Name = "bDodaj", Text = "Dodaj" };
        private string katalogLocalCube = "", kostkaLocalCube = "";

        public DodajEdytujZrodloKostek()
        {
            Name = "DodajEdytujZrodloKostek";
            Text = "Dodaj źródło kostek OLAP";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = MinimizeBox = false;
            ClientSize = new Size(420, 330);
            cbTypZrodla.Items.AddRange(new object[] { "Analysis Services", "Lokalny plik kostki" });

            Etykieta(this, "lTypZrodla", "Typ źródła:", 12);
            Etykieta(this, "lNazwaZrodla", "Nazwa źródła:", 40);
            cbTypZrodla.SetBounds(120, 9, 288, 21);
            tbNazwaZrodla.SetBounds(120, 37, 288, 20);
            pnlAnalysisServices.SetBounds(0, 64, 420, 216);
            pnlLocalCube.SetBounds(0, 64, 420, 216);
            Etykieta(pnlAnalysisServices, "lAdresSerwera", "Adres serwera:", 3);
            tbAdresSerwera.SetBounds(120, 0, 288, 20);
            rbUwierzytelnienieWindows.SetBounds(12, 28, 396, 20);
            rbPytajONazweUzytkownikaIHasla.SetBounds(12, 50, 396, 20);
            rbUzyjNazwyUzytkownikaIHasla.SetBounds(12, 72, 396, 20);
            tbLogin.SetBounds(30, 96, 180, 20);
            tbHaslo.SetBounds(216, 96, 192, 20);
            Etykieta(pnlAnalysisServices, "lKatalog", "Baza danych:", 133);
            Etykieta(pnlAnalysisServices, "lKostka", "Kostka:", 163);
            cbKatalog.SetBounds(120, 130, 200, 21);
            cbKostka.SetBounds(120, 160, 288, 21);
            Button bOdswiezKatalogi = new Button() { Name = "bOdswiezKatalogi", Text = "Odśwież" };
            bOdswiezKatalogi.SetBounds(326, 129, 82, 23);
            bOdswiezKatalogi.Click += bOdswiezKatalogi_Click;
            pnlAnalysisServices.Controls.AddRange(new Control[] { tbAdresSerwera, rbUwierzytelnienieWindows, rbPytajONazweUzytkownikaIHasla, rbUzyjNazwyUzytkownikaIHasla, tbLogin, tbHaslo, cbKatalog, cbKostka, bOdswiezKatalogi });
            Etykieta(pnlLocalCube, "lPlikKostki", "Plik kostki:", 3);
            tbPlikKostki.SetBounds(120, 0, 200, 20);
            tbPlikKostki.ReadOnly = true;
            Button bPrzegladaj = new Button() { Name = "bPrzegladaj", Text = "Przeglądaj" };
            bPrzegladaj.SetBounds(326, -1, 82, 23);
            bPrzegladaj.Click += bPrzegladaj_Click;
            pnlLocalCube.Controls.AddRange(new Control[] { tbPlikKostki, bPrzegladaj });

            Button bTestuj = new Button() { Name = "bTestuj", Text = "Testuj" };
            bTestuj.SetBounds(12, 292, 90, 26);
            bTestuj.Click += bTestuj_Click;
            bDodaj.SetBounds(222, 292, 90, 26);
            bDodaj.Click += bDodaj_Click;
            Button bAnuluj = new Button() { Name = "bAnuluj", Text = "Anuluj", DialogResult = DialogResult.Cancel };
            bAnuluj.SetBounds(318, 292, 90, 26);
            Controls.AddRange(new Control[] { cbTypZrodla, tbNazwaZrodla, pnlAnalysisServices, pnlLocalCube, bTestuj, bDodaj, bAnuluj });
            CancelButton = bAnuluj;

            foreach (Control c in new Control[] { cbTypZrodla, tbNazwaZrodla, tbAdresSerwera, rbUwierzytelnienieWindows, rbPytajONazweUzytkownikaIHasla, rbUzyjNazwyUzytkownikaIHasla, tbLogin, tbHaslo, cbKatalog, cbKostka })
                c.TextChanged += UstalAktywnoscKontrolek;
            foreach (RadioButton rb in new RadioButton[] { rbUwierzytelnienieWindows, rbPytajONazweUzytkownikaIHasla, rbUzyjNazwyUzytkownikaIHasla })
                rb.CheckedChanged += UstalAktywnoscKontrolek;
            cbTypZrodla.SelectedIndexChanged += UstalAktywnoscKontrolek;
            cbKatalog.SelectedIndexChanged += cbKatalog_SelectedIndexChanged;
            cbKostka.SelectedIndexChanged += UstalAktywnoscKontrolek;

            // As for data sources, a type the licence does not allow cannot be chosen.
            if (MenadzerLicencji.Instance.Licencja.FeatureZrodlaKostekAnalysisServices)
                cbTypZrodla.SelectedIndex = 0;
            else if (MenadzerLicencji.Instance.Licencja.FeatureZrodlaKostekLocalCube)
                cbTypZrodla.SelectedIndex = 1;
            cbTypZrodla.Enabled = MenadzerLicencji.Instance.Licencja.FeatureZrodlaKostekAnalysisServices && MenadzerLicencji.Instance.Licencja.FeatureZrodlaKostekLocalCube;
            UstalAktywnoscKontrolek(null, EventArgs.Empty);
            MenadzerJezykow.Instance.ApplyForForm(this);
        }

        public DodajEdytujZrodloKostek(ZrodloKostek _zrodloKostek) : this(_zrodloKostek, false) { }

        /// <summary>
        /// Edycja źródła; przy tylkoZmianaLogowania edytowalne są tylko dane logowania.
        /// </summary>
        public DodajEdytujZrodloKostek(ZrodloKostek _zrodloKostek, bool _tylkoZmianaLogowania) : this()
        {
            tylkoZmianaLogowania = _tylkoZmianaLogowania;
            Text = "Edytuj źródło kostek OLAP";
            bDodaj.Text = "Zapisz";
            tbNazwaZrodla.Text = _zrodloKostek.NazwaZrodla;
            if (_zrodloKostek.Serwer is SerwerKostekAnalysisServices)
            {
                SerwerKostekAnalysisServices s = (SerwerKostekAnalysisServices)_zrodloKostek.Serwer;
                cbTypZrodla.SelectedIndex = 0;
                tbAdresSerwera.Text = s.Adres;
                rbUwierzytelnienieWindows.Checked = s.Autoryzacja.TypAutoryzacji == TypAutoryzacjiOLAP.taAutoryzacjaWidows;
                rbPytajONazweUzytkownikaIHasla.Checked = s.Autoryzacja.TypAutoryzacji == TypAutoryzacjiOLAP.taAutoryzacjaZPytaniem;
                rbUzyjNazwyUzytkownikaIHasla.Checked = s.Autoryzacja.TypAutoryzacji == TypAutoryzacjiOLAP.taInnyUzytkownik;
                tbLogin.Text = s.Autoryzacja.AutoryzacjaUzytkownikOLAP;
                tbHaslo.Text = s.Autoryzacja.AutoryzacjaHasloOLAP;
                // The stored catalogue and cube are shown without connecting to the server.
                cbKatalog.SelectedIndexChanged -= cbKatalog_SelectedIndexChanged;
                cbKatalog.Items.Add(_zrodloKostek.Katalog);
                cbKatalog.SelectedIndex = 0;
                cbKatalog.SelectedIndexChanged += cbKatalog_SelectedIndexChanged;
                cbKostka.Items.Add(_zrodloKostek.ObiektDanych);
                cbKostka.SelectedIndex = 0;
            }
            else
            {
                cbTypZrodla.SelectedIndex = 1;
                tbPlikKostki.Text = ((SerwerKostekLocalCube)_zrodloKostek.Serwer).Lokalizacja;
                katalogLocalCube = _zrodloKostek.Katalog;
                kostkaLocalCube = _zrodloKostek.ObiektDanych;
            }
            UstalAktywnoscKontrolek(null, EventArgs.Empty);
        }

        private static void Etykieta(Control rodzic, string nazwa, string tekst, int y)
        {
            rodzic.Controls.Add(new Label() { Name = nazwa, Text = tekst, Location = new Point(12, y), AutoSize = true });
        }

        /// <summary>
        /// Buduje nowy obiekt przy każdym odczycie.
        /// </summary>
        public ZrodloKostek ZrodloKostek
        {
            get
            {
                if (cbTypZrodla.SelectedIndex == 0)
                    return new ZrodloKostek(tbNazwaZrodla.Text, new SerwerKostekAnalysisServices(tbNazwaZrodla.Text, tbAdresSerwera.Text,
                        new global::Serwery.SerwerKostekAnalysisServicesAutoryzacja(ZaznaczonyTypAutoryzacji(),
                            rbUzyjNazwyUzytkownikaIHasla.Checked ? tbLogin.Text : null, rbUzyjNazwyUzytkownikaIHasla.Checked ? tbHaslo.Text : null)),
                        cbKatalog.Text, cbKostka.Text);
                return new ZrodloKostek(tbNazwaZrodla.Text, new SerwerKostekLocalCube(tbNazwaZrodla.Text, tbPlikKostki.Text), katalogLocalCube, kostkaLocalCube);
            }
        }

        private TypAutoryzacjiOLAP ZaznaczonyTypAutoryzacji()
        {
            if (rbPytajONazweUzytkownikaIHasla.Checked) return TypAutoryzacjiOLAP.taAutoryzacjaZPytaniem;
            if (rbUzyjNazwyUzytkownikaIHasla.Checked) return TypAutoryzacjiOLAP.taInnyUzytkownik;
            return TypAutoryzacjiOLAP.taAutoryzacjaWidows;
        }

        private CzyDodanieZrodlaMozliweDelegate czyDodanieZrodlaMozliwe = null;
        public delegate bool CzyDodanieZrodlaMozliweDelegate(IZrodlo Zrodlo);
        public event CzyDodanieZrodlaMozliweDelegate CzyDodanieZrodlaMozliwe
        {
            add { czyDodanieZrodlaMozliwe = (CzyDodanieZrodlaMozliweDelegate)Delegate.Combine(czyDodanieZrodlaMozliwe, value); }
            remove { czyDodanieZrodlaMozliwe = (CzyDodanieZrodlaMozliweDelegate)Delegate.Remove(czyDodanieZrodlaMozliwe, value); }
        }

        public void UstalDomyslneZrodlo_AnalysisServices()
        {
            cbTypZrodla.SelectedIndex = 0;
        }

        public void UstalDomyslneZrodlo_LocalCube()
        {
            cbTypZrodla.SelectedIndex = 1;
        }

        private void UstalAktywnoscKontrolek(object sender, EventArgs e)
        {
            bool @as = cbTypZrodla.SelectedIndex == 0;
            pnlAnalysisServices.Visible = @as;
            pnlLocalCube.Visible = cbTypZrodla.SelectedIndex == 1;
            tbLogin.Enabled = tbHaslo.Enabled = rbUzyjNazwyUzytkownikaIHasla.Checked;
            bool logowanie = rbUwierzytelnienieWindows.Checked || rbPytajONazweUzytkownikaIHasla.Checked || (tbLogin.Text.Trim() != "" && tbHaslo.Text.Trim() != "");
            bDodaj.Enabled = tbNazwaZrodla.Text.Trim() != "" &&
                (@as ? tbAdresSerwera.Text.Trim() != "" && logowanie && cbKatalog.Text != "" && cbKostka.Text != "" : tbPlikKostki.Text != "");
            if (tylkoZmianaLogowania)
                cbTypZrodla.Enabled = tbNazwaZrodla.Enabled = tbAdresSerwera.Enabled = cbKatalog.Enabled = cbKostka.Enabled = pnlLocalCube.Enabled = false;
        }

        private void bOdswiezKatalogi_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            ZrodloKostek zk = ZrodloKostek;
            List<string> katalogi = zk.PobierzListeHurtowni(zk.SerwerKostek);
            cbKatalog.Items.Clear();
            if (katalogi == null) Komunikaty.ShowError("Nie udało się nawiązać połączenia z serwerem", null);
            else foreach (string k in katalogi) cbKatalog.Items.Add(k);
            if (cbKatalog.Items.Count > 0) cbKatalog.SelectedIndex = 0;
            Cursor.Current = Cursors.Default;
        }

        private void cbKatalog_SelectedIndexChanged(object sender, EventArgs e)
        {
            ZrodloKostek zk = ZrodloKostek;
            List<string> kostki = zk.PobierzListeKostek(zk.SerwerKostek, cbKatalog.Text);
            string wybrana = cbKostka.Text;
            cbKostka.Items.Clear();
            if (kostki != null) foreach (string k in kostki) cbKostka.Items.Add(k);
            cbKostka.SelectedIndex = cbKostka.Items.IndexOf(wybrana) >= 0 ? cbKostka.Items.IndexOf(wybrana) : (cbKostka.Items.Count > 0 ? 0 : -1);
            UstalAktywnoscKontrolek(sender, e);
        }

        private void bPrzegladaj_Click(object sender, EventArgs e)
        {
            OpenFileDialog przegladanie = new OpenFileDialog();
            przegladanie.FileName = tbPlikKostki.Text;
            przegladanie.Filter = "Local cube (*.cub)|*.cub";
            if (przegladanie.ShowDialog() == DialogResult.OK)
            {
                // The catalogue and cube are read from the file; a file without a cube gives an empty name.
                tbPlikKostki.Text = przegladanie.FileName;
                katalogLocalCube = SerwerKostekLocalCube.NazwaKatalogu(przegladanie.FileName);
                kostkaLocalCube = SerwerKostekLocalCube.NazwaKostki(przegladanie.FileName);
                if (tbNazwaZrodla.Text.Trim() == "") tbNazwaZrodla.Text = System.IO.Path.GetFileNameWithoutExtension(przegladanie.FileName);
                UstalAktywnoscKontrolek(sender, e);
            }
        }

        private void bTestuj_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            if (ZrodloKostek.SerwerKostek.TestujPolaczenie()) Komunikaty.ShowInfo("Połączenie nawiązane");
            else Komunikaty.ShowError("Nie udało się nawiązać połączenia z serwerem", null);
            Cursor.Current = Cursors.Default;
        }

        private void bDodaj_Click(object sender, EventArgs e)
        {
            // A false result keeps the dialog open, as in DodajEdytujZrodloDanych.
            if (czyDodanieZrodlaMozliwe != null && !czyDodanieZrodlaMozliwe(ZrodloKostek)) return;
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
