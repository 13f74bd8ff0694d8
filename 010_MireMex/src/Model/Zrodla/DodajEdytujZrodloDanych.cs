/*
 * Dialog for creating or editing a data source that points either at a Microsoft SQL Server table
 * or view or at a table in an Access file, with cbTypZrodla index 0 meaning SQL Server and 1
 * meaning Access. UstalAktywnoscKontrolek is the central rule engine: it runs after nearly every
 * input change and decides which controls are enabled and which panel is visible. The refresh
 * handlers read the ZrodloDanych property, which builds a fresh source object from the current
 * control values, then connect and fill the database and table lists. The caller reads
 * ZrodloDanych again after bDodaj closes the dialog with OK, and can veto that through the
 * CzyDodanieZrodlaMozliwe event.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Lib;
using Serwery;
using MireMex.Managers;
using MireMex.Model.Serwery;
using Licencja;


namespace MireMex.Model.Zrodla
{
    using SerwerDanychMsAccess = MireMex.Model.Serwery.SerwerDanychMsAccess;
    using SerwerDanychMsSQL = MireMex.Model.Serwery.SerwerDanychMsSQL;
	public partial class DodajEdytujZrodloDanych : Form
  {
    /// <summary>
    /// When true, UstalAktywnoscKontrolek locks the source type, location, database, table and SQL
    /// name controls, leaving the authorization inputs editable and Test always enabled.
    /// </summary>
    private bool tylkoZmianaLogowania;

    /// <summary>
    /// Add mode: license-driven type preselection, then a first enablement pass, then a manual
    /// layout of the login and password fields.
    /// </summary>
    public DodajEdytujZrodloDanych()
		{
			InitializeComponent();
      Lib.MenadzerJezykow.Instance.ApplyForForm(this);
      this.Binduj(null);
			this.UstalAktywnoscKontrolek(null, new EventArgs());
      this.groupBox1_Resize(this, new EventArgs());
		}


    /// <summary>
    /// Edit mode: Binduj fills the controls from the source, which also connects to list its
    /// databases and tables, before the enablement pass runs.
    /// </summary>
    public DodajEdytujZrodloDanych(ZrodloDanych _zrodloDanych, bool _tylkoZmianaLogowania)
    {
      InitializeComponent();
      Lib.MenadzerJezykow.Instance.ApplyForForm(this);
      this.tylkoZmianaLogowania = _tylkoZmianaLogowania;
      this.bDodaj.Text = Lib.MenadzerJezykow.Instance.GetMsg(this, "Zapisz");
      this.Text = Lib.MenadzerJezykow.Instance.GetMsg(this, "EdytujZrodloDanych");
      this.Binduj(_zrodloDanych);
      this.UstalAktywnoscKontrolek(null, new EventArgs());
      // Selecting the type again raises SelectedIndexChanged, which reruns UstalAktywnoscKontrolek
      // for that type.
      if (_zrodloDanych.Serwer is SerwerDanychMsSQL) this.UstalDomyslneZrodlo_MsSQL();
      if (_zrodloDanych.Serwer is SerwerDanychMsAccess) this.UstalDomyslneZrodlo_Access();
      this.groupBox1_Resize(this, new EventArgs());
    }


    public DodajEdytujZrodloDanych(ZrodloDanych _zrodloDanych) : this(_zrodloDanych, false) { }


    /// <summary>
    /// Fills the two FK language lists and then either applies license defaults (null argument) or
    /// copies an existing source into the controls of its type.
    /// </summary>
    private void Binduj(ZrodloDanych _zrodloDanych)
    {
      // The item order matters: the language enum is cast straight to and from these item indexes
      // in Binduj and in the ZrodloDanych getter.
      this.cbJezykZrodlaFKSQL.Items.Clear();
      this.cbJezykZrodlaFKSQL.Items.Add(Lib.MenadzerJezykow.Instance.GetMsg(this, "JezykZrodlaFKDomyslna"));
      this.cbJezykZrodlaFKSQL.Items.Add(Lib.MenadzerJezykow.Instance.GetMsg(this, "JezykZrodlaFKPolski"));
      this.cbJezykZrodlaFKSQL.Items.Add(Lib.MenadzerJezykow.Instance.GetMsg(this, "JezykZrodlaFKNiemiecki"));
      this.cbJezykZrodlaFKSQL.Items.Add(Lib.MenadzerJezykow.Instance.GetMsg(this, "JezykZrodlaFKAngielski"));

      this.cbJezykZrodlaFKAccess.Items.Clear();
      this.cbJezykZrodlaFKAccess.Items.Add(Lib.MenadzerJezykow.Instance.GetMsg(this, "JezykZrodlaFKDomyslna"));
      this.cbJezykZrodlaFKAccess.Items.Add(Lib.MenadzerJezykow.Instance.GetMsg(this, "JezykZrodlaFKPolski"));
      this.cbJezykZrodlaFKAccess.Items.Add(Lib.MenadzerJezykow.Instance.GetMsg(this, "JezykZrodlaFKNiemiecki"));
      this.cbJezykZrodlaFKAccess.Items.Add(Lib.MenadzerJezykow.Instance.GetMsg(this, "JezykZrodlaFKAngielski"));


      if (_zrodloDanych == null)
      {
        // Both types licensed leaves the type choosable; with only one licensed the combo is
        // locked on it. With neither, nothing is selected and both panels stay hidden.
        if (MenadzerLicencji.Instance.Licencja.FeatureZrodlaDanychMsAccess && MenadzerLicencji.Instance.Licencja.FeatureZrodlaDanychMsSQL)
          this.cbTypZrodla.SelectedIndex = 0;
        else if (MenadzerLicencji.Instance.Licencja.FeatureZrodlaDanychMsSQL)
        {
          this.cbTypZrodla.SelectedIndex = 0;
          this.cbTypZrodla.Enabled = false;
        }
        else if (MenadzerLicencji.Instance.Licencja.FeatureZrodlaDanychMsAccess)
        {
          this.cbTypZrodla.SelectedIndex = 1;
          this.cbTypZrodla.Enabled = false;
        }

        this.cbJezykZrodlaFKSQL.SelectedIndex = 0;
        this.cbJezykZrodlaFKAccess.SelectedIndex = 0;
      }
      else
      {
        if (_zrodloDanych.Serwer is SerwerDanychMsSQL) 
        {
          SerwerDanychMsSQL _serwer = (SerwerDanychMsSQL)_zrodloDanych.Serwer;
          this.tbAdresSerweraSQL.Text = _serwer.Adres;
          this.cbNazwaBazyDanychSQL.Text = _zrodloDanych.Katalog;
          this.cbNazwaTabeliDanychSQL.Text = _zrodloDanych.ObiektDanych;
          this.tbLogin.Text = _serwer.Autoryzacja.AutoryzacjaUzytkownikSQL;
          this.tbHaslo.Text = _serwer.Autoryzacja.AutoryzacjaHasloSQL;

          this.rbUwierzytelnienieWindows.Checked = (_serwer.Autoryzacja.TypAutoryzacji == TypAutoryzacjiSQL.taAutoryzacjaWidows);
          this.rbPytajONazweUzytkownikaIHasla.Checked = (_serwer.Autoryzacja.TypAutoryzacji == TypAutoryzacjiSQL.taAutoryzacjaZPytaniem);
          this.rbUzyjNazwyUzytkownikaIHasla.Checked = (_serwer.Autoryzacja.TypAutoryzacji == TypAutoryzacjiSQL.taAutoryzacjaSQL);

          // The type has to be SQL Server before refreshing, because the refresh handler casts
          // ZrodloDanych.Serwer to SerwerDanychMsSQL.
          this.cbTypZrodla.SelectedIndex = 0;
          this.bOdswiezNazwyBazDanychSQL_Click(this.bOdswiezNazwyBazDanychSQL, new EventArgs());
          // IndexOf gives -1 when the stored database is no longer listed, which clears the
          // selection; a change here also clears the table list through
          // cbNazwaBazyDanychSQL_SelectedIndexChanged, so the tables are refreshed only
          // afterwards.
          this.cbNazwaBazyDanychSQL.SelectedIndex = this.cbNazwaBazyDanychSQL.Items.IndexOf(_zrodloDanych.Katalog);
          this.bOdswiezNazwyTabelDanychSQL_Click(this.bOdswiezNazwyTabelDanychSQL, new EventArgs());
          this.cbNazwaTabeliDanychSQL.SelectedIndex = this.cbNazwaTabeliDanychSQL.Items.IndexOf(_zrodloDanych.ObiektDanych);
          // Has to follow the table selection, because selecting a table copies its name into this
          // box in UstalAktywnoscKontrolek.
          this.tbNazwaSerweraSQL.Text = _zrodloDanych.NazwaZrodla;

          // Setting Checked raises CheckedChanged, which shows and enables the language combo.
          this.cbZrodloFKSql.Checked = _zrodloDanych.WersjaJezykowaZrodlaFK != WersjaJezykowaZrodlaFK.Nieokreslona;
          // The enum's integer value is used directly as the combo item index.
          this.cbJezykZrodlaFKSQL.SelectedIndex = (int)_zrodloDanych.WersjaJezykowaZrodlaFK;
        }


        if (_zrodloDanych.Serwer is SerwerDanychMsAccess)
        {
          SerwerDanychMsAccess _serwer = (SerwerDanychMsAccess)_zrodloDanych.Serwer;
          this.tbAdresSerweraAccess.Text = _serwer.Lokalizacja;

          // As on the SQL side, the type must be Access before the refresh casts the server to
          // SerwerDanychMsAccess.
          this.cbTypZrodla.SelectedIndex = 1;
          this.bOdswiezNazwyTabelDanychAccess_Click(this.bOdswiezNazwyTabelDanychAccess, new EventArgs());
          this.cbNazwaTabeliDanychAccess.SelectedIndex = this.cbNazwaTabeliDanychAccess.Items.IndexOf(_zrodloDanych.ObiektDanych);
          this.tbNazwaSerweraAccess.Text = _zrodloDanych.NazwaZrodla;

          this.cbZrodloFKAccess.Checked = _zrodloDanych.WersjaJezykowaZrodlaFK != WersjaJezykowaZrodlaFK.Nieokreslona;
          this.cbJezykZrodlaFKAccess.SelectedIndex = (int)_zrodloDanych.WersjaJezykowaZrodlaFK;
        }
      }
    }


		/// <summary>
		/// Recomputes every control's enabled state from the current inputs; it is wired to text,
		/// selection and radio events and also called directly after each refresh. The sender
		/// decides whether a chosen table name is copied into the name box.
		/// </summary>
		private void UstalAktywnoscKontrolek(object sender, EventArgs e)
		{
      this.tbNazwaSerweraSQL.Enabled = (this.cbTypZrodla.SelectedIndex == 0);
      this.tbAdresSerweraSQL.Enabled = (this.cbTypZrodla.SelectedIndex == 0);
      // Login and password are editable only for SQL Server with explicit credentials selected.
      this.tbLogin.Enabled = (this.cbTypZrodla.SelectedIndex == 0 && this.rbUzyjNazwyUzytkownikaIHasla.Checked);
      this.tbHaslo.Enabled = (this.cbTypZrodla.SelectedIndex == 0 && this.rbUzyjNazwyUzytkownikaIHasla.Checked);
      this.rbUwierzytelnienieWindows.Enabled = (this.cbTypZrodla.SelectedIndex == 0);
      this.rbPytajONazweUzytkownikaIHasla.Enabled = (this.cbTypZrodla.SelectedIndex == 0);
      this.rbUzyjNazwyUzytkownikaIHasla.Enabled = (this.cbTypZrodla.SelectedIndex == 0);

      this.tbNazwaSerweraAccess.Enabled = (this.cbTypZrodla.SelectedIndex == 1);
      this.tbAdresSerweraAccess.Enabled = (this.cbTypZrodla.SelectedIndex == 1);

      this.bPrzegladaj.Enabled = (this.cbTypZrodla.SelectedIndex == 1);
      // Credentials count as complete when Windows or prompt mode is chosen, or when both login
      // and password are non-blank after trimming, e.g. login "sa" with password "   " is
      // incomplete.
      this.bOdswiezNazwyBazDanychSQL.Enabled = (this.cbTypZrodla.SelectedIndex == 0 && this.tbAdresSerweraSQL.Text.Trim() != "" && 
        (this.rbUwierzytelnienieWindows.Checked || this.rbPytajONazweUzytkownikaIHasla.Checked || (this.tbLogin.Text.Trim() != "" && this.tbHaslo.Text.Trim() != "")));
      this.cbNazwaBazyDanychSQL.Enabled = (this.cbTypZrodla.SelectedIndex == 0 && this.tbAdresSerweraSQL.Text.Trim() != "" && 
        (this.rbUwierzytelnienieWindows.Checked || this.rbPytajONazweUzytkownikaIHasla.Checked || (this.tbLogin.Text.Trim() != "" && this.tbHaslo.Text.Trim() != "")));
      // Refreshing tables also needs a selected database.
      this.bOdswiezNazwyTabelDanychSQL.Enabled = (this.cbTypZrodla.SelectedIndex == 0 && this.tbAdresSerweraSQL.Text.Trim() != "" && 
        (this.rbUwierzytelnienieWindows.Checked || this.rbPytajONazweUzytkownikaIHasla.Checked || (this.tbLogin.Text.Trim() != "" && this.tbHaslo.Text.Trim() != "")) && this.cbNazwaBazyDanychSQL.SelectedIndex != -1);
      this.cbNazwaTabeliDanychSQL.Enabled = (this.cbTypZrodla.SelectedIndex == 0 && this.tbAdresSerweraSQL.Text.Trim() != "" && 
        (this.rbUwierzytelnienieWindows.Checked || this.rbPytajONazweUzytkownikaIHasla.Checked || (this.tbLogin.Text.Trim() != "" && this.tbHaslo.Text.Trim() != "")));

      this.bOdswiezNazwyTabelDanychAccess.Enabled = (this.cbTypZrodla.SelectedIndex == 1 && this.tbAdresSerweraAccess.Text.Trim() != "");
      // The Access table list stays disabled until a refresh has put at least one table in it.
      this.cbNazwaTabeliDanychAccess.Enabled = (this.cbTypZrodla.SelectedIndex == 1 && this.tbAdresSerweraAccess.Text.Trim() != "" && this.cbNazwaTabeliDanychAccess.Items.Count > 0);

      // Test needs only a file path for Access, but for SQL Server it needs address, complete
      // credentials and a selected table.
      this.bTestuj.Enabled = (this.cbTypZrodla.SelectedIndex == 1 && this.tbAdresSerweraAccess.Text.Trim() != "") ||
        (this.cbTypZrodla.SelectedIndex == 0 && this.tbAdresSerweraSQL.Text.Trim() != "" && 
          (this.rbUwierzytelnienieWindows.Checked || this.rbPytajONazweUzytkownikaIHasla.Checked || (this.tbLogin.Text.Trim() != "" && this.tbHaslo.Text.Trim() != "")) && this.cbNazwaTabeliDanychSQL.SelectedIndex != -1);

      // Add needs a non-blank source name, a location and a selected table, plus a selected
      // database for SQL Server.
      this.bDodaj.Enabled = (this.cbTypZrodla.SelectedIndex == 1 && this.tbNazwaSerweraAccess.Text.Trim() != "" &&
        this.tbAdresSerweraAccess.Text.Trim() != "" && this.cbNazwaTabeliDanychAccess.SelectedIndex != -1) ||
        (this.cbTypZrodla.SelectedIndex == 0 && this.tbNazwaSerweraSQL.Text.Trim() != "" && this.tbAdresSerweraSQL.Text.Trim() != "" && 
        (this.rbUwierzytelnienieWindows.Checked || this.rbPytajONazweUzytkownikaIHasla.Checked || (this.tbLogin.Text.Trim() != "" && this.tbHaslo.Text.Trim() != "")) &&
        (this.cbNazwaBazyDanychSQL.SelectedIndex != -1 && this.cbNazwaTabeliDanychSQL.SelectedIndex != -1));


      this.pnlMsSQLServer.Visible = (this.cbTypZrodla.SelectedIndex == 0);
      this.pnlMsAccess.Visible = (this.cbTypZrodla.SelectedIndex == 1);

      // Runs after the general rules so that these locks win over them.
      if (this.tylkoZmianaLogowania)
      {
        this.cbTypZrodla.Enabled
          = this.tbAdresSerweraAccess.Enabled
          = this.bPrzegladaj.Enabled
          = this.cbNazwaTabeliDanychAccess.Enabled
          = this.bOdswiezNazwyTabelDanychAccess.Enabled
          = this.tbAdresSerweraSQL.Enabled
          = this.cbNazwaBazyDanychSQL.Enabled
          = this.bOdswiezNazwyBazDanychSQL.Enabled
          = this.cbNazwaTabeliDanychSQL.Enabled
          = this.bOdswiezNazwyTabelDanychSQL.Enabled
          = this.tbNazwaSerweraSQL.Enabled = false;

        this.bTestuj.Enabled = true;
      }


      // Choosing a table overwrites the source name with the table name, or empties it when
      // nothing is selected; refresh handlers pass their own button as sender to avoid this.
      if (sender == this.cbNazwaTabeliDanychSQL) this.tbNazwaSerweraSQL.Text = this.cbNazwaTabeliDanychSQL.SelectedItem == null ? "" : this.cbNazwaTabeliDanychSQL.SelectedItem.ToString();
      if (sender == this.cbNazwaTabeliDanychAccess) this.tbNazwaSerweraAccess.Text = this.cbNazwaTabeliDanychAccess.SelectedItem == null ? "" : this.cbNazwaTabeliDanychAccess.SelectedItem.ToString();
    }


    /// <summary>
    /// Connects to the server's master database, reusing an open connection when Polaczony reports
    /// one, and lists all databases except the four system ones.
    /// </summary>
    private void bOdswiezNazwyBazDanychSQL_Click(object sender, EventArgs e)
    {
      Cursor.Current = Cursors.WaitCursor;
      
      this.cbNazwaBazyDanychSQL.Items.Clear();

      SerwerDanychMsSQL _serwer = (SerwerDanychMsSQL)this.ZrodloDanych.Serwer;

      if (_serwer.Polaczony("master") || _serwer.Polacz("master"))
      {
        System.Data.DataSet _ds = _serwer.ExecuteQuery("select name from master..sysdatabases where name not in ('master','model','msdb','tempdb')");

        if (_ds != null && _ds.Tables.Count > 0)
        {
          foreach (System.Data.DataRow _dr in _ds.Tables[0].Rows) this.cbNazwaBazyDanychSQL.Items.Add(_dr["name"].ToString());
        }

        // In prompt mode the server's authorization now holds the login and password used, so they
        // are kept with the server address for the ZrodloDanych getter.
        if (this.rbPytajONazweUzytkownikaIHasla.Checked && this.cbTypZrodla.SelectedIndex == 0)
        {
          this.cachedAuthorizarion_Server = this.tbAdresSerweraSQL.Text;
          this.cachedAuthorizarion_Login = _serwer.Autoryzacja.AutoryzacjaUzytkownikSQL;
          this.cachedAuthorizarion_Haslo = _serwer.Autoryzacja.AutoryzacjaHasloSQL;
        }
      }
      else Lib.Komunikaty.ShowError(Lib.MenadzerJezykow.Instance.GetMsg(this, "PolaczenieNieNawiazane"), null);

      // Picks the first database when none is selected; this raises SelectedIndexChanged, which
      // clears the table list.
      if (this.cbNazwaBazyDanychSQL.Items.Count > 0 && this.cbNazwaBazyDanychSQL.SelectedIndex < 0)
        this.cbNazwaBazyDanychSQL.SelectedIndex = 0;

      this.UstalAktywnoscKontrolek(this.bOdswiezNazwyBazDanychSQL, new EventArgs());
      
      Cursor.Current = Cursors.Default;
    }


    /// <summary>
    /// Login and password remembered from the last prompt-mode connection and the server address
    /// they belong to; the getter uses them only while the address text is unchanged.
    /// </summary>
    private string cachedAuthorizarion_Server = "";
    private string cachedAuthorizarion_Login = "";
    private string cachedAuthorizarion_Haslo = "";
    /// <summary>
    /// Lists base tables and views of the selected database; with no database selected it only
    /// clears the list and recomputes enablement.
    /// </summary>
    private void bOdswiezNazwyTabelDanychSQL_Click(object sender, EventArgs e)
    {
      Cursor.Current = Cursors.WaitCursor;

      this.cbNazwaTabeliDanychSQL.Items.Clear();

      SerwerDanychMsSQL _serwer = (SerwerDanychMsSQL)this.ZrodloDanych.Serwer;

      if (this.cbNazwaBazyDanychSQL.SelectedItem != null)
      {
        if (_serwer.Polaczony(this.cbNazwaBazyDanychSQL.SelectedItem.ToString()) || _serwer.Polacz(this.cbNazwaBazyDanychSQL.SelectedItem.ToString()))
        {
          // The database name is placed inside square brackets with each ']' doubled, so a name
          // containing ']' stays one identifier; UNION also removes duplicate names.
          System.Data.DataSet _ds = _serwer.ExecuteQuery(string.Format(
            "select TABLE_NAME as name from [{0}].information_schema.tables where [TABLE_TYPE] = 'BASE TABLE' union select TABLE_NAME as name from [{0}].information_schema.views", this.cbNazwaBazyDanychSQL.SelectedItem.ToString().Replace("]", "]]")));

          if (_ds != null && _ds.Tables.Count > 0)
          {
            foreach (System.Data.DataRow _dr in _ds.Tables[0].Rows) this.cbNazwaTabeliDanychSQL.Items.Add(_dr["name"].ToString());
          }

          if (this.rbPytajONazweUzytkownikaIHasla.Checked && this.cbTypZrodla.SelectedIndex == 0)
          {
            this.cachedAuthorizarion_Server = this.tbAdresSerweraSQL.Text;
            this.cachedAuthorizarion_Login = _serwer.Autoryzacja.AutoryzacjaUzytkownikSQL;
            this.cachedAuthorizarion_Haslo = _serwer.Autoryzacja.AutoryzacjaHasloSQL;
          }
        }
        else Lib.Komunikaty.ShowError(Lib.MenadzerJezykow.Instance.GetMsg(this, "PolaczenieNieNawiazane"), null);
      }

      if (this.cbNazwaTabeliDanychSQL.Items.Count > 0 && this.cbNazwaTabeliDanychSQL.SelectedIndex < 0)
        this.cbNazwaTabeliDanychSQL.SelectedIndex = 0;

      this.UstalAktywnoscKontrolek(this.bOdswiezNazwyTabelDanychSQL, new EventArgs());
      
      Cursor.Current = Cursors.Default;
    }


    /// <summary>
    /// The connect call gets the Katalog of a freshly built source, which the getter derives as the
    /// file name without extension, e.g. "C:\dane\Baza.mdb" gives "Baza".
    /// </summary>
    private void bOdswiezNazwyTabelDanychAccess_Click(object sender, EventArgs e)
    {
      Cursor.Current = Cursors.WaitCursor;

      this.cbNazwaTabeliDanychAccess.Items.Clear();

      SerwerDanychMsAccess _serwer = (SerwerDanychMsAccess)this.ZrodloDanych.Serwer;

      if (_serwer.Polaczony(this.ZrodloDanych.Katalog) || _serwer.Polacz(this.ZrodloDanych.Katalog))
      {
        System.Data.DataTable _dt = _serwer.GetSchema("TABLES");

        if (_dt != null && _dt.Rows.Count > 0)
        {
          // Rows whose names start with MSys are left out and the rest sorted by name.
          foreach (System.Data.DataRow _dr in _dt.Select("TABLE_NAME NOT LIKE 'MSys%'", "TABLE_NAME ASC")) this.cbNazwaTabeliDanychAccess.Items.Add(_dr["TABLE_NAME"].ToString());
        }
      }
      else Lib.Komunikaty.ShowError(Lib.MenadzerJezykow.Instance.GetMsg(this, "PolaczenieNieNawiazane"), null);

      if (this.cbNazwaTabeliDanychAccess.Items.Count > 0 && this.cbNazwaTabeliDanychAccess.SelectedIndex < 0)
        this.cbNazwaTabeliDanychAccess.SelectedIndex = 0;

      this.UstalAktywnoscKontrolek(this.bOdswiezNazwyTabelDanychAccess, new EventArgs());
      
      Cursor.Current = Cursors.Default;
    }


    /// <summary>
    /// Each read builds a new source object from the controls; nothing is cached, so two reads give
    /// two separate server objects. Unselected database or table becomes an empty string.
    /// </summary>
    public ZrodloDanych ZrodloDanych
    {
      get
      {
        if (this.cbTypZrodla.SelectedIndex == 0)
        {
          return new ZrodloDanych(this.tbNazwaSerweraSQL.Text,
            new SerwerDanychMsSQL(this.tbNazwaSerweraSQL.Text, this.tbAdresSerweraSQL.Text, new SerwerDanychMsSQLAutoryzacja(
            this.rbUwierzytelnienieWindows.Checked ? TypAutoryzacjiSQL.taAutoryzacjaWidows : this.rbPytajONazweUzytkownikaIHasla.Checked ? TypAutoryzacjiSQL.taAutoryzacjaZPytaniem : TypAutoryzacjiSQL.taAutoryzacjaSQL,
            this.rbPytajONazweUzytkownikaIHasla.Checked ? (this.cachedAuthorizarion_Server == this.tbAdresSerweraSQL.Text ? this.cachedAuthorizarion_Login : null) : this.tbLogin.Text,
            this.rbPytajONazweUzytkownikaIHasla.Checked ? (this.cachedAuthorizarion_Server == this.tbAdresSerweraSQL.Text ? this.cachedAuthorizarion_Haslo : null) : this.tbHaslo.Text)),
            this.cbNazwaBazyDanychSQL.SelectedItem == null ? "" : this.cbNazwaBazyDanychSQL.SelectedItem.ToString(),
            this.cbNazwaTabeliDanychSQL.SelectedItem == null ? "" : this.cbNazwaTabeliDanychSQL.SelectedItem.ToString())
            {
              // Unchecked FK box means Nieokreslona whatever the language combo shows.
              WersjaJezykowaZrodlaFK = this.cbZrodloFKSql.Checked ? (WersjaJezykowaZrodlaFK)this.cbJezykZrodlaFKSQL.SelectedIndex : WersjaJezykowaZrodlaFK.Nieokreslona,
            };
        }
        else
        {
          return new ZrodloDanych(this.tbNazwaSerweraAccess.Text,
            new SerwerDanychMsAccess(this.tbNazwaSerweraAccess.Text, this.tbAdresSerweraAccess.Text), Path.GetFileNameWithoutExtension(this.tbAdresSerweraAccess.Text),
            this.cbNazwaTabeliDanychAccess.SelectedItem == null ? "" : this.cbNazwaTabeliDanychAccess.SelectedItem.ToString())
            {
              WersjaJezykowaZrodlaFK = this.cbZrodloFKAccess.Checked ? (WersjaJezykowaZrodlaFK)this.cbJezykZrodlaFKAccess.SelectedIndex : WersjaJezykowaZrodlaFK.Nieokreslona
            };
        }
      }
    }


    /// <summary>
    /// Backing field for the custom event accessors below; bDodaj_Click invokes it directly. With
    /// several handlers, a multicast delegate returns only the last handler's result.
    /// </summary>
    private CzyDodanieZrodlaMozliweDelegate czyDodanieZrodlaMozliwe = null;
    public delegate bool CzyDodanieZrodlaMozliweDelegate(IZrodlo Zrodlo);
    public event CzyDodanieZrodlaMozliweDelegate CzyDodanieZrodlaMozliwe
    {
      add
      {
        czyDodanieZrodlaMozliwe = (CzyDodanieZrodlaMozliweDelegate)Delegate.Combine(czyDodanieZrodlaMozliwe, value);
      }
      remove
      {
        czyDodanieZrodlaMozliwe = (CzyDodanieZrodlaMozliweDelegate)Delegate.Remove(czyDodanieZrodlaMozliwe, value);
      }
    }


    /// <summary>
    /// Raises SelectedIndexChanged, so enablement and panel visibility follow.
    /// </summary>
    public void UstalDomyslneZrodlo_MsSQL()
    {
      this.cbTypZrodla.SelectedIndex = 0;
    }


    public void UstalDomyslneZrodlo_Access()
    {
      this.cbTypZrodla.SelectedIndex = 1;
    }


    /// <summary>
    /// Builds the source twice, once for the server and once for the catalog, and shows success or
    /// failure.
    /// </summary>
    private void bTestuj_Click(object sender, EventArgs e)
    {
      Cursor.Current = Cursors.WaitCursor;

      if (this.ZrodloDanych.SerwerDanych.TestujPolaczenie(this.ZrodloDanych.Katalog)) Komunikaty.ShowInfo(MenadzerJezykow.Instance.GetMsg(this, "PolaczenieNawiazane"));
      else Komunikaty.ShowError(MenadzerJezykow.Instance.GetMsg(this, "PolaczenieNieNawiazane"), null);
      
      Cursor.Current = Cursors.Default;
    }


    private void bPrzegladaj_Click(object sender, EventArgs e)
    {
      OpenFileDialog _przegladanie = new OpenFileDialog();
      _przegladanie.FileName = this.tbAdresSerweraAccess.Text;
      // Starts in the configured data source folder, or in "Ixdavel" under the user data path when
      // no folder is configured.
      _przegladanie.InitialDirectory = string.IsNullOrEmpty(MireMex.Managers.MenadzerKonfiguracji.Instance.Consts.SciezkaZrodelDanychIxdavel) ? Lib.Sciezki.UserData + "Ixdavel" : MireMex.Managers.MenadzerKonfiguracji.Instance.Consts.SciezkaZrodelDanychIxdavel;
      _przegladanie.Filter = "Ms Access|*.mdb;*.accdb|Ms Access 2003 (*.mdb)|*.mdb|Ms Access 2007 (*.accdb)|*.accdb";
      if (_przegladanie.ShowDialog() == DialogResult.OK)
      {
		    // Only .mdb or .accdb paths are accepted, compared case-insensitively via ToUpper;
		    // otherwise the text is left as it was.
		    if (_przegladanie.FileName.ToUpper().EndsWith(".MDB") || _przegladanie.FileName.ToUpper().EndsWith(".ACCDB"))
        {
			    this.tbAdresSerweraAccess.Text = _przegladanie.FileName;
          this.UstalAktywnoscKontrolek(this.tbAdresSerweraAccess, new EventArgs());
        }
      }
    }


    /// <summary>
    /// A new database makes the previous table list meaningless, so it is emptied and the table
    /// must be refreshed again.
    /// </summary>
    private void cbNazwaBazyDanychSQL_SelectedIndexChanged(object sender, EventArgs e)
    {
      this.cbNazwaTabeliDanychSQL.Items.Clear();
      this.UstalAktywnoscKontrolek(this.cbNazwaBazyDanychSQL, new EventArgs());
    }


    /// <summary>
    /// A subscriber returning false keeps the dialog open; with no subscribers the source is
    /// accepted.
    /// </summary>
    private void bDodaj_Click(object sender, EventArgs e)
    {
      if (czyDodanieZrodlaMozliwe != null && !czyDodanieZrodlaMozliwe(this.ZrodloDanych)) return;

      this.DialogResult = DialogResult.OK;
      this.Close();
    }


    /// <summary>
    /// Servers are enumerated only on the first drop-down while the list is empty, so later
    /// drop-downs reuse the result.
    /// </summary>
    private void tbAdresSerweraSQL_DropDown(object sender, EventArgs e)
    {
      if (this.tbAdresSerweraSQL.Items.Count == 0)
      {
        SQLInfoEnumerator _enumerator = new SQLInfoEnumerator();
        this.tbAdresSerweraSQL.Items.AddRange(_enumerator.EnumerateSQLServers());
      }
    }


    /// <summary>
    /// Gives login and password boxes equal widths across the group box. With width 314, lLogin at
    /// 35 and 36 wide, lHaslo 39 wide: (314-35-36-39-20)/2 = 92; tbLogin goes to 76, lHaslo to 173,
    /// tbHaslo to 217.
    /// </summary>
    private void groupBox1_Resize(object sender, EventArgs e)
    {
      int _szerokoscPola = (this.groupBox1.Width - this.lLogin.Left - this.lLogin.Width - this.lHaslo.Width - 20) / 2;

      this.tbLogin.Left = this.lLogin.Right + 5;
      this.tbLogin.Width = _szerokoscPola;

      this.lHaslo.Left = this.tbLogin.Right + 5;
      this.tbHaslo.Left = this.lHaslo.Right + 5;
      this.tbHaslo.Width = _szerokoscPola;
    }


    /// <summary>
    /// The language combo is shown and enabled only while the FK box is checked.
    /// </summary>
    private void cbZrodloFKAccess_CheckedChanged(object sender, EventArgs e)
    {
      this.cbJezykZrodlaFKAccess.Enabled = this.cbJezykZrodlaFKAccess.Visible = this.cbZrodloFKAccess.Checked;
    }


    private void cbZrodloFKSql_CheckedChanged(object sender, EventArgs e)
    {
      this.cbJezykZrodlaFKSQL.Enabled = this.cbJezykZrodlaFKSQL.Visible = this.cbZrodloFKSql.Checked;
    }

  }
}
