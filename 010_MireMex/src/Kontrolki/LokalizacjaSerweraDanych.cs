/*
 * Lets the user describe a data server of one of two kinds and turns the entered fields into an
 * ISerwerDanych: index 0 of the type combo selects SQL Server, with address, name and
 * authorization, and index 1 selects an Access database given by its folder. Binduj fills the
 * fields from an existing server or, for null, picks the type from licence features.
 * UstalAktywnoscKontrolek, run from many fields' change events, enables and shows only the chosen
 * type's controls and raises ZmienionoDane so the host can re-read DaneKompletne or
 * DaneDoTestowaniaKompletne. The SQL address list is filled from a server enumeration on the first
 * drop-down.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Web.Services;
using System.IO;

using MireMex.Model.Serwery;
using Licencja;
using ShellLib;
using Lib;
using MireMex.Properties;

namespace MireMex.Kontrolki
{
	using TypAutoryzacjiSQL = global::Serwery.TypAutoryzacjiSQL;
	using SerwerDanychMsSQLAutoryzacja = global::Serwery.SerwerDanychMsSQLAutoryzacja;
	using SQLInfoEnumerator = global::Serwery.SQLInfoEnumerator;
	public partial class LokalizacjaSerweraDanych : UserControl
	{
		/// <summary>
		/// The event carries no arguments, so listeners must read the control's properties to see
		/// what changed.
		/// </summary>
		public delegate void ZmienionoDaneDelegate();
	    public event ZmienionoDaneDelegate ZmienionoDane;
		public LokalizacjaSerweraDanych()
		{
			InitializeComponent();
			MenadzerJezykow.Instance.ApplyForControl(this);

            // A fresh control shows the description for creating a new server; Binduj swaps in the
            // one for an existing server.
            lOpisSerweraAccessNowy.Visible = true;
            lOpisSerweraAccessIstniejacy.Visible = false;

			// Lays out the login and password boxes once for the initial width, before any real
			// resize event arrives.
			groupBox1_Resize(this, new EventArgs());
		}
		/// <summary>
		/// Everything depends on SelectedIndex: with -1, nothing selected, every field is disabled
		/// and both panels are hidden.
		/// </summary>
		public void UstalAktywnoscKontrolek()
		{
            tbNazwaSerweraSQL.Enabled = cbTypZrodla.SelectedIndex == 0;
            tbAdresSerweraSQL.Enabled = cbTypZrodla.SelectedIndex == 0;
			// Login and password are editable only when explicit SQL credentials are chosen.
			tbLogin.Enabled = cbTypZrodla.SelectedIndex == 0 && rbUzyjNazwyUzytkownikaIHasla.Checked;
			tbHaslo.Enabled = cbTypZrodla.SelectedIndex == 0 && rbUzyjNazwyUzytkownikaIHasla.Checked;

            rbUwierzytelnienieWindows.Enabled = cbTypZrodla.SelectedIndex == 0;
            rbPytajONazweUzytkownikaIHasla.Enabled = cbTypZrodla.SelectedIndex == 0;
            rbUzyjNazwyUzytkownikaIHasla.Enabled = cbTypZrodla.SelectedIndex == 0;

            tbNazwaSerweraAccess.Enabled = cbTypZrodla.SelectedIndex == 1;            
            tbAdresSerweraAccess.Enabled = cbTypZrodla.SelectedIndex == 1;            
            bPrzegladaj.Enabled = cbTypZrodla.SelectedIndex == 1;

            pnlServerMsSQL.Visible = cbTypZrodla.SelectedIndex == 0;
            pnlServerAccess.Visible = cbTypZrodla.SelectedIndex == 1;

            // Raised after every refresh, including refreshes caused by Binduj setting field text.
            if (ZmienionoDane != null)
                ZmienionoDane();
		}

        public ISerwerDanych SerwerDanych
        {
            get
            {
                // A new object is built on each read. The authorization type follows the first
                // checked radio in the order Windows, ask, otherwise SQL. A login or password that
                // is blank after trimming is passed as null, any other as the untrimmed text.
                if (cbTypZrodla.SelectedIndex == 0)
                    return new SerwerDanychMsSQL(tbNazwaSerweraSQL.Text, tbAdresSerweraSQL.Text,
                    new SerwerDanychMsSQLAutoryzacja(rbUwierzytelnienieWindows.Checked ? TypAutoryzacjiSQL.taAutoryzacjaWidows : rbPytajONazweUzytkownikaIHasla.Checked ? TypAutoryzacjiSQL.taAutoryzacjaZPytaniem : TypAutoryzacjiSQL.taAutoryzacjaSQL, tbLogin.Text.Trim() == "" ? null : tbLogin.Text, tbHaslo.Text.Trim() == "" ? null : tbHaslo.Text));
                else
                {
                    // The box holds a folder, so the file name is appended: "C:\Dane" gives
                    // "C:\Dane\MireMex.mdb".
                    string adres = tbAdresSerweraAccess.Text;
                    if (!adres.EndsWith("\\"))
                        adres += "\\";

                    return new SerwerDanychMsAccess(tbNazwaSerweraAccess.Text,
                        adres + "MireMex.mdb");
                }
            }
        }

        public bool DaneDoTestowaniaKompletne
        {
            get
            {                
                // Testing needs only the address, plus login and password when explicit SQL
                // credentials are chosen; DaneKompletne below also requires the server name.
                // Example: SQL selected, address "SRV", explicit credentials, login "sa", blank
                // password gives false.
                return (((cbTypZrodla.SelectedIndex == 1) && (tbAdresSerweraAccess.Text.Trim() != "")) ||
                       ((cbTypZrodla.SelectedIndex == 0) && (tbAdresSerweraSQL.Text.Trim() != "") &&
                           ((rbUwierzytelnienieWindows.Checked || rbPytajONazweUzytkownikaIHasla.Checked) ||
                            (tbLogin.Text.Trim() != "" && tbHaslo.Text.Trim() != ""))));
            }
        }

        public bool DaneKompletne
        {
            get
            {
                return (((cbTypZrodla.SelectedIndex == 1) && (tbNazwaSerweraAccess.Text.Trim() != "") && (tbAdresSerweraAccess.Text.Trim() != "")) ||
                       ((cbTypZrodla.SelectedIndex == 0) && (tbNazwaSerweraSQL.Text.Trim() != "" && tbAdresSerweraSQL.Text.Trim() != "") &&
                           ((rbUwierzytelnienieWindows.Checked || rbPytajONazweUzytkownikaIHasla.Checked) ||
                            (tbLogin.Text.Trim() != "" && tbHaslo.Text.Trim() != ""))));
            }
        }

        private void UstalAktywnoscKontrolek(object sender, EventArgs e)
        {
            UstalAktywnoscKontrolek();
        }

        /// <summary>
        /// Null means a new server: if both licence features are present, SQL is preselected and
        /// the combo stays editable; with only one feature, that type is fixed and the combo
        /// disabled; with neither, the selection is left as it was.
        /// </summary>
        public void Binduj(ISerwerDanych _serwerDanych)
        {
            lOpisSerweraAccessNowy.Visible = false;
            lOpisSerweraAccessIstniejacy.Visible = true;

            if (_serwerDanych == null)
            {
                if (MenadzerLicencji.Instance.Licencja.FeatureDodajPrzegladajSerweryDanychMsAccess &&
                    MenadzerLicencji.Instance.Licencja.FeatureDodajPrzegladajSerweryDanychMsSQL)
                {
                    cbTypZrodla.SelectedIndex = 0;
                }
                else if (MenadzerLicencji.Instance.Licencja.FeatureDodajPrzegladajSerweryDanychMsSQL)
                {
                    cbTypZrodla.SelectedIndex = 0;
                    cbTypZrodla.Enabled = false;                    
                }
                else if (MenadzerLicencji.Instance.Licencja.FeatureDodajPrzegladajSerweryDanychMsAccess)
                {
                    cbTypZrodla.SelectedIndex = 1;
                    cbTypZrodla.Enabled = false;                    
                }
            }
            else
            {
                // Setting each text box fires its change handler, so activity and ZmienionoDane
                // are refreshed during binding.
                if (_serwerDanych is SerwerDanychMsSQL)
                {
                    SerwerDanychMsSQL dataServer = (SerwerDanychMsSQL)_serwerDanych;

                    tbNazwaSerweraSQL.Text = dataServer.NazwaSerwera;
                    tbAdresSerweraSQL.Text = dataServer.Adres;

                    tbLogin.Text = dataServer.Autoryzacja.AutoryzacjaUzytkownikSQL;
                    tbHaslo.Text = dataServer.Autoryzacja.AutoryzacjaHasloSQL;

                    rbUwierzytelnienieWindows.Checked = (dataServer.Autoryzacja.TypAutoryzacji == TypAutoryzacjiSQL.taAutoryzacjaWidows);
                    rbPytajONazweUzytkownikaIHasla.Checked = (dataServer.Autoryzacja.TypAutoryzacji == TypAutoryzacjiSQL.taAutoryzacjaZPytaniem);
                    rbUzyjNazwyUzytkownikaIHasla.Checked = (dataServer.Autoryzacja.TypAutoryzacji == TypAutoryzacjiSQL.taAutoryzacjaSQL);
                    cbTypZrodla.SelectedIndex = 0;
                }
                if (_serwerDanych is SerwerDanychMsAccess)
                {
                    SerwerDanychMsAccess dataServer = (SerwerDanychMsAccess)_serwerDanych;
                    
                    tbNazwaSerweraAccess.Text = dataServer.NazwaSerwera;
                    // The stored location is a full file path; only its folder plus a trailing
                    // backslash goes back into the box, so SerwerDanych can re-append the file
                    // name, e.g. "C:\Dane\MireMex.mdb" gives "C:\Dane\".
                    tbAdresSerweraAccess.Text = Path.GetDirectoryName(dataServer.Lokalizacja) + "\\";
                                        
                    cbTypZrodla.SelectedIndex = 1;
                }
            }            
        }

        /// <summary>
        /// Also wired to clicking inside the Access address box. When the box is empty, the dialog
        /// starts in the user data folder joined with "Ixdavel".
        /// </summary>
        private void bPrzegladaj_Click(object sender, EventArgs e)
        {            
            ShellBrowseForFolderDialog okno = new ShellBrowseForFolderDialog();
            okno.hwndOwner = Handle;
            okno.DetailsFlags = ShellBrowseForFolderDialog.BrowseInfoFlag.BIF_SHAREABLE;
            okno.DefaultFolder = string.IsNullOrEmpty(tbAdresSerweraAccess.Text) ? Sciezki.UserData + "Ixdavel" : tbAdresSerweraAccess.Text;
            okno.ShowDialog();
            if (okno.DialogResult == DialogResult.OK)
            {
                tbAdresSerweraAccess.Text = okno.FullName.Trim();
                // The server name defaults to the last path segment, e.g. "C:\Dane\Serwer1" gives
                // "Serwer1".
                tbNazwaSerweraAccess.Text = Path.GetFileName(tbAdresSerweraAccess.Text);
            }
        }

        public void UstalDomyslnySerwer_MsSQL()
        {
            cbTypZrodla.SelectedIndex = 0;            
        }

        public void UstalDomyslnySerwer_Access()
        {
            cbTypZrodla.SelectedIndex = 1;            
        }

        private void tbAdresSerweraSQL_DropDown(object sender, EventArgs e)
        {
            // Enumerates only while the list is empty, so a successful result is cached for the
            // control's life; an empty result means it retries on the next drop-down.
            if (tbAdresSerweraSQL.Items.Count == 0)
            {
                SQLInfoEnumerator sqlEnumerator = new SQLInfoEnumerator();
                tbAdresSerweraSQL.Items.AddRange(sqlEnumerator.EnumerateSQLServers());
            }
        }

        private void tbAdresSerweraSQL_TextChanged(object sender, EventArgs e)
        {
            if(tbAdresSerweraSQL.Text.Contains("\\") || tbAdresSerweraSQL.Text.Contains(":"))
                tbNazwaSerweraSQL.Text = tbAdresSerweraSQL.Text.Substring(0, tbAdresSerweraSQL.Text.IndexOfAny(new char[] { '\\', ':' }));
            else
                tbNazwaSerweraSQL.Text = tbAdresSerweraSQL.Text;

            UstalAktywnoscKontrolek();
        }

        private void groupBox1_Resize(object sender, EventArgs e)
        {
            // Splits the remaining width evenly between the two text boxes, after both labels and
            // 20 px for the four 5 px gaps. Example: width 346, lLogin at 27 and 36 wide, lHaslo
            // 39 wide gives (346-27-36-39-20)/2 = 112.
            int szerokosc = (groupBox1.Width - lLogin.Left - lLogin.Width - lHaslo.Width - 20) / 2;

            // Each control is placed right after the previous one, so the order login label, login
            // box, password label, password box must be kept.
            tbLogin.Left = lLogin.Right + 5;
            tbLogin.Width = szerokosc;
            lHaslo.Left = tbLogin.Right + 5;
            tbHaslo.Left = lHaslo.Right + 5;
            tbHaslo.Width = szerokosc;
        }

        public string AdresSerweraAccess
        {
            get
            {
                // Unlike SerwerDanych, this trims the text and returns only the folder with a
                // trailing backslash, without the file name.
                string adres = tbAdresSerweraAccess.Text.Trim();                
                if (!adres.EndsWith("\\"))
                    adres += "\\";

                return adres;
            }
        }
	}
}
