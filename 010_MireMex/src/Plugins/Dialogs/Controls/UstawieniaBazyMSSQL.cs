/*
 * A user control for editing the connection settings of an MS SQL data source held in a
 * WtyczkaZrodlo object. On load it copies the object's fields into the controls, and
 * KopiujUstawienia copies them back, creating the object if none was supplied, so a caller calls
 * it before reading Zrodlo. Buttons fill the server list, fill the database list from master and
 * test a connection. The database list and the test each build a server object through
 * UtilMSSQL.PrzygotujSerwer from the current control values.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using MireMex.Plugins.Model;

namespace MireMex.Plugins.Dialogs.Controls
{
    public partial class UstawieniaBazyMSSQL : UserControl
    {
        #region Properties
        public WtyczkaZrodlo Zrodlo
        {
            get
            {
                return zrodlo;
            }
            set
            {
                zrodlo = value;
            }
        }
        public string NowaNazwa
        {
            get
            {
                return tbNazwaZrodla.Text;
            }
        }

        /// <summary>
        /// Read only once, in the Load handler, so it must be set before the control is first
        /// shown; changing it afterwards does not hide or restore the name row.
        /// </summary>
        private bool pokazNazweZrodla = true;
        public bool PokazNazweZrodla { get { return pokazNazweZrodla; } set { pokazNazweZrodla = value; } }
        /// <summary>
        /// Write-only; it just sets the caption of the connection group box.
        /// </summary>
        public string Naglowek { set { groupBox2.Text = value; } }
        private WtyczkaZrodlo zrodlo;
        #endregion
        #region Construction
        public UstawieniaBazyMSSQL()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Load fills the controls only when this object is non-null.
        /// </summary>
        public UstawieniaBazyMSSQL(WtyczkaZrodlo zrodlo)
            : this()
        {
            this.zrodlo = zrodlo;
        }
        #endregion

        #region Implementation of events
        /// <summary>
        /// When the name row is hidden, the group box, the test button, the info label and the
        /// control itself shrink or move up by 27 pixels. That is the vertical gap between the name
        /// text box (y 21) and the address combo (y 48).
        /// </summary>
        private void UstawieniaBazy_Load(object sender, EventArgs e)
        {
            if (!pokazNazweZrodla)
            {
                tbNazwaZrodla.Visible = false;
                label1.Visible = false;
                int loc = 27;
                groupBox2.Height -= loc;
                btTestujPolaczenie.Top -= loc;
                lbInfo.Top -= loc;
                this.Height -= loc;
            }
            // Without a source object the fields stay at their designer defaults, but the layout
            // change above has already been applied.
            if (zrodlo == null) return;
            tbNazwaZrodla.Text = zrodlo.NazwaZrodla;

            cbAdres.Text = zrodlo.AdresSerwera;
            cbNazwaBazy.Text = zrodlo.NazwaBazy;
            tbUzytkownik.Text = zrodlo.Uzytkownik;
            tbHaslo.Text = zrodlo.Haslo;
            cbZapiszHaslo.Checked = zrodlo.ZapiszHaslo;
            cbAutentykacjaWindows.Checked = zrodlo.AutentykacjaWindows;
        }

        /// <summary>
        /// Must be called before the caller reads Zrodlo, since edits in the controls are not
        /// written back anywhere else. NowaNazwa reads the name text box directly instead.
        /// </summary>
        public void KopiujUstawienia()
        {
            if (zrodlo == null)
                zrodlo = new WtyczkaZrodlo();
            zrodlo.NazwaZrodla = tbNazwaZrodla.Text;

            zrodlo.AdresSerwera = cbAdres.Text;
            zrodlo.NazwaBazy = cbNazwaBazy.Text;
            zrodlo.Uzytkownik = tbUzytkownik.Text;
            zrodlo.Haslo = tbHaslo.Text;
            zrodlo.ZapiszHaslo = cbZapiszHaslo.Checked;
            zrodlo.AutentykacjaWindows = cbAutentykacjaWindows.Checked;
        }
        #endregion
        private void PobierzListeSerwerow()
        {
            try
            {
                // The list is cleared before enumeration, so a failed enumeration leaves it empty
                // rather than holding old entries.
                cbAdres.Items.Clear();
                Serwery.SQLInfoEnumerator sqlInfoEnumerator = new Serwery.SQLInfoEnumerator();
                cbAdres.Items.AddRange(sqlInfoEnumerator.EnumerateSQLServers());
                if (cbAdres.Items.Count > 0)
                    cbAdres.SelectedIndex = 0;
            }
            catch (Exception ex)
            {
                Lib.Komunikaty.ShowError("Nie udało się pobrać listy serwerów", ex);
            }
        }
        private void PobierzListeBazDanych()
        {
            Cursor.Current = Cursors.WaitCursor;
            string Adres = "";
            string Uzytkownik = "";
            string Haslo = "";
            Serwery.TypAutoryzacjiSQL autoryzacja = cbAutentykacjaWindows.Checked ?
                Serwery.TypAutoryzacjiSQL.taAutoryzacjaWidows : Serwery.TypAutoryzacjiSQL.taAutoryzacjaSQL;
            Adres = cbAdres.Text;
            Uzytkownik = tbUzytkownik.Text;
            Haslo = tbHaslo.Text;
            MireMex.Model.Serwery.SerwerDanychMsSQL sql =
              UtilMSSQL.PrzygotujSerwer(autoryzacja, Adres, Uzytkownik, Haslo);
            cbNazwaBazy.Items.Clear();
            // Polacz is tried only when Polaczony reports no open connection to master. The query
            // lists user databases, leaving out the four system ones.
            if (sql.Polaczony("master") || sql.Polacz("master"))
            {
                DataSet data = sql.ExecuteQuery("select name from master..sysdatabases where name not in ('master','model','msdb','tempdb')");

                if (data != null && data.Tables.Count > 0)
                {
                    foreach (DataRow row in data.Tables[0].Rows)
                        cbNazwaBazy.Items.Add(row["name"].ToString());
                }
                sql.Rozlacz();
            }
            else
                Lib.Komunikaty.ShowError("Nie udało się nawiązać połączenia z serwerem", null);
            // A database name is selected only when the box has entries and none is selected yet.
            if (cbNazwaBazy.Items.Count > 0 && cbNazwaBazy.SelectedIndex < 0)
                cbNazwaBazy.SelectedIndex = 0;
            Cursor.Current = Cursors.Default;
        }
        private void TestujPolaczenie()
        {
            lbInfo.Text = "";
            lbInfo.ForeColor = Color.Red;
            string Adres = "";
            string Uzytkownik = "";
            string Haslo = "";
            // The database name is trimmed, so "  Sales " is tested as "Sales", while a blank box
            // falls back to master.
            string Baza = "master";
            Serwery.TypAutoryzacjiSQL autoryzacja = cbAutentykacjaWindows.Checked ?
                Serwery.TypAutoryzacjiSQL.taAutoryzacjaWidows : Serwery.TypAutoryzacjiSQL.taAutoryzacjaSQL;

            Adres = cbAdres.Text;
            Uzytkownik = tbUzytkownik.Text;
            Haslo = tbHaslo.Text;
            if (cbNazwaBazy.Text.Trim() != "")
                Baza = cbNazwaBazy.Text.Trim();
            Cursor.Current = Cursors.WaitCursor;
            MireMex.Model.Serwery.SerwerDanychMsSQL sql =
              UtilMSSQL.PrzygotujSerwer(autoryzacja, Adres, Uzytkownik, Haslo);
            if (sql == null)
                return;
            // The label stays red unless the connection succeeds, when it turns green.
            if (sql.Polaczony(Baza) || sql.Polacz(Baza))
            {
                lbInfo.ForeColor = Color.Green;
                lbInfo.Text = "Połączenie nawiązane poprawnie";
            }
            else
            {
                lbInfo.ForeColor = Color.Red;
                lbInfo.Text = "Nie udało sie nawiązać połączenia";
            }
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// User name, password and save-password are enabled only for SQL authentication. The
        /// chained assignments to wlacz all pass on the same negated checkbox value.
        /// </summary>
        private void UstalWidocznoscLoginuIHasla()
        {
            bool wlacz;
            tbHaslo.Enabled = wlacz = !cbAutentykacjaWindows.Checked;
            tbUzytkownik.Enabled = wlacz = wlacz;
            cbZapiszHaslo.Enabled = wlacz = !cbAutentykacjaWindows.Checked;
        }

        #region Obsługa zdarzeń

        private void btPobierzListeSerwerow_Click(object sender, EventArgs e)
        {
            PobierzListeSerwerow();
        }

        private void btPobierzListeBaz_Click(object sender, EventArgs e)
        {
            PobierzListeBazDanych();
        }

        private void btTestujPolaczenie_Click(object sender, EventArgs e)
        {
            TestujPolaczenie();
        }

        /// <summary>
        /// Also runs when Load sets the checkbox from the source, which brings the enabled state of
        /// the login fields in line with the stored setting.
        /// </summary>
        private void cbAutentykacjaWindows_CheckedChanged(object sender, EventArgs e)
        {
            UstalWidocznoscLoginuIHasla();
        }

        #endregion

    }
}
