/*
 * Shows the progress of a publication run and collects a report of per-file results. Each public
 * update method re-invokes itself on the UI thread through Invoke, so it can be called from
 * another thread. Report rows are KomunikatPublikacji items added to bsKomunikaty, which the grid
 * displays. The button's current text decides between cancel and close mode: while it shows the
 * localized "Anuluj", clicking only raises Anulowano and closing the window is refused, until
 * OdblokujPrzyciskZamykania relabels it. Whether the report is expanded is read from and saved to
 * the publication settings under "RaportWidoczny".
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;
using Lib;
using MireMex.Managers;
using System.Drawing;


namespace MireMex.Model.Publikacja
{
  public partial class PostepPublikacji : Form
  {
    /// <summary>
    /// Used by the static ShowDialog, where no instance is available for the instance-based GetMsg
    /// calls.
    /// </summary>
    private static readonly IManagerJezykow Lang = MenadzerJezykow.ForDialog(typeof(PostepPublikacji));

    #region Pola prywatne

    // czy okno postępu publikacji ma się zamknąć po wykonaniu operacji
    private bool _zamknijNaKoniec = false;
    // czy anulowano publikację
    private bool _anulowano = false;
    // czy zmieniono widoczność raportu i dlatego ma być zapisana
    private bool _zapiszZmiany = false;
    // czy wystąpiły błędy podczas generowania raportu
    private bool _wystapilyBledy = false;

    #endregion Pola prywatne

    #region Właściwości publiczne

    /// <summary>
    /// Set only by btAnuluj_Click and never reset, so callers read it to learn that cancelling was
    /// requested.
    /// </summary>
    public bool Anulowano
    {
      get { return _anulowano; }
    }

    /// <summary>
    /// When true, reaching the maximum in Next or UstalPostep calls Close with DialogResult.OK.
    /// FormClosing still refuses that close while the button shows the cancel text.
    /// </summary>
    public bool ZamknijNaKoniec
    {
      get { return _zamknijNaKoniec; }
      set { _zamknijNaKoniec = value; }
    }

    public int MaksymalnyPostep
    {
      get { return pbPostep.Maximum; }
    }

    #endregion Właściwości

    // delegaty
    private delegate void PrzeslijDwaStringi(string s1, string s2);
    /// <summary>
    /// Each delegate matches the signature of one public method, so Invoke can call that same
    /// method again on the UI thread.
    /// </summary>
    private delegate void PrzeslijString(string s);
    private delegate void PrzeslijInt(int i);
    private delegate void PrzeslijNic();

    #region Konstruktor

    public PostepPublikacji()
    {
      InitializeComponent();

      MenadzerJezykow.Instance.ApplyForForm(this);
      colLokalizacja.HeaderText = MenadzerJezykow.Instance.GetMsg(this, "colLokalizacja");
      colNazwaPliku.HeaderText = MenadzerJezykow.Instance.GetMsg(this, "colNazwaPliku");

      // Only the exact value "Nie" collapses the report; a missing key or any other value keeps
      // the expanded designer layout. The null sender keeps this restored state from counting as a
      // user change in _zapiszZmiany.
      if (MenadzerKonfiguracji.Instance.UstawieniaPublikacji.ContainsKey("RaportWidoczny"))
      {
        if (MenadzerKonfiguracji.Instance.UstawieniaPublikacji["RaportWidoczny"] == "Nie")
          btRaport_Click(null, null);
      }
    }

    #endregion Konstruktor

    #region Metody statyczne publiczne

    /// <summary>
    /// The object parameter fits delegates that take a single object. A wrong type or an exception
    /// from the modal loop is logged, not rethrown.
    /// </summary>
    public static void ShowDialog(object instancja)
    {
      try
      {
        ((PostepPublikacji)instancja).ShowDialog();
      }
      catch (Exception excepion)
      {
        Log.Add(typeof(PostepPublikacji), Lib.LogObjects.Kategoria.Error, Lang.GetMsg("BladPodczasPublikacji"), excepion); // błąd podczas publikacji
      }
    }

    #endregion Metody statyczne publiczne


    #region Metody publiczne

    public void OdblokujPrzyciskZamykania()
    {
      // Invoke blocks the calling thread until the UI thread has run the method.
      if (this.InvokeRequired) this.Invoke(new PrzeslijNic(OdblokujPrzyciskZamykania));
      else
      {
        btAnuluj.Enabled = true;
        // After this text change, btAnuluj_Click and FormClosing no longer match "Anuluj", so the
        // button and the window's close both really close.
        btAnuluj.Text = MenadzerJezykow.Instance.GetMsg(this, "Zamknij"); // Zamknij

        // The completion text appears only when the bar is full; otherwise the label keeps its
        // last message, such as the cancelling notice.
        if (pbPostep.Value == pbPostep.Maximum)
        {
          lbInfo.Text = MenadzerJezykow.Instance.GetMsg(this, "PublikacjaZakonczona"); // Publikacja została zakończona.
          if (_wystapilyBledy) lbInfo.Text += " " + MenadzerJezykow.Instance.GetMsg(this, "WystapilyBledy"); // Wystąpiły błędy.
        }

        // Every update repeats TopMost and BringToFront to keep the dialog above other windows.
        TopMost = true;
        BringToFront();
      }
    }

    public void ZmienKomunikat(string komunikat)
    {
      if (this.InvokeRequired) this.Invoke(new PrzeslijString(ZmienKomunikat), komunikat);
      else
      {
        lbInfo.Text = komunikat;
        TopMost = true;
        BringToFront();
      }
    }

    public void UstalMaksymalnyPostep(int maksPostep)
    {
      if (this.InvokeRequired) this.Invoke(new PrzeslijInt(UstalMaksymalnyPostep), maksPostep);
      else
      {
        // Resets the bar to zero before setting the new maximum, so each run starts empty.
        pbPostep.Value = 0;
        pbPostep.Maximum = maksPostep;
        TopMost = true;
        BringToFront();
      }
    }

    public void Next(int postep)
    {
      if (this.InvokeRequired) this.Invoke(new PrzeslijInt(Next), postep);
      else
      {
        // Clamps overshoot: at Value 8 with Maximum 10, Next(5) gives 13, so Value becomes 10 and
        // the completion branch runs.
        if (pbPostep.Value + postep <= pbPostep.Maximum) pbPostep.Value += postep;
        else pbPostep.Value = pbPostep.Maximum;

        if (pbPostep.Value == pbPostep.Maximum)
        {
          lbInfo.Text = MenadzerJezykow.Instance.GetMsg(this, "PublikacjaZakonczonaZapis"); // Publikacja została zakończona. Trwa zapis publikacji.

          if (_zamknijNaKoniec)
          {
            DialogResult = DialogResult.OK;
            Close();
          }
        }
        TopMost = true;
        BringToFront();
      }
    }

    public void UstalPostep(int postep)
    {
      if (this.InvokeRequired) this.Invoke(new PrzeslijInt(UstalPostep), postep);
      else
      {
        if (postep <= pbPostep.Maximum) pbPostep.Value = postep;
        else pbPostep.Value = pbPostep.Maximum;

        // Compares the requested value, not the clamped bar, so UstalPostep(12) with Maximum 10
        // fills the bar but skips the completion text and auto-close.
        if (postep == pbPostep.Maximum)
        {
          lbInfo.Text = MenadzerJezykow.Instance.GetMsg(this, "PublikacjaZakonczonaZapis"); // Publikacja została zakończona. Trwa zapis publikacji.

          if (_zamknijNaKoniec)
          {
            DialogResult = DialogResult.OK;
            Close();
          }
        }
        TopMost = true;
        BringToFront();
      }
    }

    public void DodajPozycjeRaportu(string pelnaSciezkaPliku, string komunikat)
    {
      if (this.InvokeRequired) this.Invoke(new PrzeslijDwaStringi(DodajPozycjeRaportu), pelnaSciezkaPliku, komunikat);
      else
      {
        // A non-null message marks the row as an error; OdblokujPrzyciskZamykania later appends
        // the errors note. A null message is a success row.
        if (komunikat != null) _wystapilyBledy = true;

        KomunikatPublikacji k = new KomunikatPublikacji(pelnaSciezkaPliku, komunikat);
        bsKomunikaty.Add(k);

        TopMost = true;
        BringToFront();
      }
    }
    #endregion Metody publiczne

    #region Zdarzenia

    // Rozwinięcie/zwinięcie raportu
    private void btRaport_Click(object sender, EventArgs e)
    {
      // Only user clicks toggle the flag, so two clicks return it to false and an unchanged state
      // is not saved.
      if (sender != null) _zapiszZmiany = !_zapiszZmiany;

      // Reads the expanded state from the button text: expanding sets the height to 300,
      // collapsing sets it to 120.
      if (btRaport.Text == MenadzerJezykow.Instance.GetMsg(this, "RaportWiekszy")) // Raport »
      {
        btRaport.Text = MenadzerJezykow.Instance.GetMsg(this, "RaportMniejszy"); // Raport «
        Height = 300;
        dgvRaport.Visible = true;
      }
      else
      {
        btRaport.Text = MenadzerJezykow.Instance.GetMsg(this, "RaportWiekszy"); // Raport »
        Height = 120;
        dgvRaport.Visible = false;
      }
    }

    // zdarzenie przycisku zamknij/anuluj
    private void btAnuluj_Click(object sender, EventArgs e)
    {
      // Cancelling only disables the button and sets the flag; the window stays open until the
      // button is re-enabled as Zamknij.
      if (btAnuluj.Text == MenadzerJezykow.Instance.GetMsg(this, "Anuluj")) // Anuluj
      {
        ZmienKomunikat(MenadzerJezykow.Instance.GetMsg(this, "TrwaAnulowanie")); // Trwa anulowanie publikacji...
        btAnuluj.Enabled = false;
        _anulowano = true;
      }
      else Close();
    }

    #region Wyskanuje double click na komórkę powodującą wywołanie sprawdzania błędów

    /// <summary>
    /// Metoda sprawdza czy plik ma rozszerzenie html lub htm
    /// </summary>
    private bool MaRozszerzenieHtml(string nazwa)
    {
      nazwa = Path.GetExtension(nazwa);
      // "Raport.HTML" yields ".HTML", lowercased to ".html", which contains "htm". A null name
      // gives a null extension and returns false.
      return nazwa != null && nazwa.ToLower().Contains("htm");
    }

    /// <summary>
    /// Zdarzenie kliknięcia na komórkę - wyświetla okno błędów lub wykonuje akcję powodującą otworzenie pliku lub lokalizacji
    /// </summary>
    private void dgvRaport_CellContentDoubleClick(object sender, DataGridViewCellEventArgs e)
    {
      // Wired to CellClick, so a single click acts; header clicks, with row index -1, are ignored.
      if (e.RowIndex >= 0 && e.RowIndex < bsKomunikaty.Count)
      {
        KomunikatPublikacji k = (KomunikatPublikacji)bsKomunikaty[e.RowIndex];

        // Column indexes follow the designer order: 0 status image, 1 location, 2 file name.
        if (e.ColumnIndex == 0)//sprawdź błąd
        {
          string komunikat = k.Komunikat;
          if (komunikat == null) return;

          new BladPublikacji(komunikat)
          { StartPosition = FormStartPosition.Manual, Location = new Point(Cursor.Position.X + 15, Cursor.Position.Y + 15) }
              .ShowDialog();
        }
        else if (e.ColumnIndex == 1)//Otwórz folder
        {
          string arg = dgvRaport.Rows[e.RowIndex].Cells[e.ColumnIndex].Value as string;
          if (!string.IsNullOrEmpty(arg))
          {
            try
            {
              ProcessStartInfo info = new ProcessStartInfo();
              info.FileName = "explorer";
              // Quoting keeps a path with spaces as one argument; failures to start explorer are
              // silently ignored.
              info.Arguments = "\"" + arg + "\"";
              Process.Start(info);
            }
            catch { }
          }
        }
        else if (e.ColumnIndex == 2)//otwórz plik
        {
          string nazwaPliku = dgvRaport.Rows[e.RowIndex].Cells[e.ColumnIndex].Value as string;
          string lokalizacja = dgvRaport.Rows[e.RowIndex].Cells[e.ColumnIndex - 1].Value as string;

          if (!string.IsNullOrEmpty(nazwaPliku) && !string.IsNullOrEmpty(lokalizacja))
          {
            if (MaRozszerzenieHtml(nazwaPliku))
            {
              try
              {
                ProcessStartInfo info = new ProcessStartInfo();
                // Location and name are joined directly, so the location must end with a
                // separator, for example "C:\out\" + "a.htm".
                info.FileName = "file://" + lokalizacja + nazwaPliku;
                Process.Start(info);
              }
              catch { }
            }
            else MireMex.ModulStartowy.Connector.OpenWorkBook(lokalizacja + nazwaPliku, true);
          }
        }
      }
    }

    #endregion Wyskanuje double click na komórkę powodującą wywołanie sprawdzania błędów

    // Obsługa zdarzenia zamykania okna.
    private void PostepPublikacji_FormClosing(object sender, FormClosingEventArgs e)
    {
      // Also stops the title-bar close and Escape, because btAnuluj is the CancelButton and
      // carries DialogResult.Cancel.
      if (btAnuluj.Text == MenadzerJezykow.Instance.GetMsg(this, "Anuluj")) // Anuluj
      {
        e.Cancel = true;
      }
      else if (_zapiszZmiany)
      {
        if (MenadzerKonfiguracji.Instance.UstawieniaPublikacji.ContainsKey("RaportWidoczny"))
          MenadzerKonfiguracji.Instance.UstawieniaPublikacji["RaportWidoczny"] = btRaport.Text == MenadzerJezykow.Instance.GetMsg(this, "RaportMniejszy") ? "Tak" : "Nie"; // Raport «
        else
          MenadzerKonfiguracji.Instance.UstawieniaPublikacji.Add("RaportWidoczny", btRaport.Text == MenadzerJezykow.Instance.GetMsg(this, "RaportMniejszy") ? "Tak" : "Nie"); // Raport «
        // Saves "Tak" when the report is expanded (button shows RaportMniejszy) and "Nie"
        // otherwise.
        MenadzerKonfiguracji.Instance.ZapiszZmiany();
      }
    }

    #endregion Zdarzenia
  }
}
