/*
 * Wraps an ADOMD.NET connection to an Analysis Services (OLAP) server, built from an address and a
 * SerwerKostekAnalysisServicesAutoryzacja that selects Windows, fixed-user or prompted-credential
 * login. Polacz impersonates the configured user when needed, builds the connection string, opens
 * the connection and registers the instance in MenadzerPolaczen; Rozlacz undoes all three.
 * ExecuteNonQuery and ExecuteScalar reuse the open connection, retry once after reopening it, and
 * report failures through OpisOstatniegoBledu instead of throwing. ExecuteXmla sends raw XMLA
 * through a separate XmlaClient over the same connection string. Serialize and Deserialize persist
 * the name, address and authorization, and logging goes through overridable hooks.
 */
using System.Windows.Forms;
using System.Xml;
using Lib;
using Lib.Serializer;
using System;
using System.Data;
using Microsoft.AnalysisServices.AdomdClient;
using Microsoft.AnalysisServices.Xmla;

namespace Serwery
{
  public class SerwerKostekAnalysisServices : IXmlSerializable, ISerwerKostek, ISerwer
  {
    private string _adres;

    private SerwerKostekAnalysisServicesAutoryzacja _autoryzacja;

    /// <summary>
    /// Null whenever the instance is disconnected; Rozlacz always resets it, and Polaczony treats
    /// null as not connected.
    /// </summary>
    private AdomdConnection _connection;

    private static readonly IManagerJezykow Lang = MenadzerJezykow.ForClass(MenadzerJezykow.Project.MapViewer, typeof (SerwerKostekAnalysisServices));

    /// <summary>
    /// Localized text of the most recent Execute failure; each ExecuteNonQuery and ExecuteScalar
    /// call resets it to null first.
    /// </summary>
    private string _opisOstatniegoBledu;

    private string _nazwaSerwera;

    public string Adres
    {
      get
      {
        return this._adres;
      }
      set
      {
        this._adres = value;
      }
    }

    public SerwerKostekAnalysisServicesAutoryzacja Autoryzacja
    {
      get
      {
        return this._autoryzacja;
      }
      set
      {
        this._autoryzacja = value;
      }
    }

    public AdomdConnection Connection
    {
      get
      {
        return this._connection;
      }
    }

    public string OpisOstatniegoBledu
    {
      get
      {
        return this._opisOstatniegoBledu ?? "";
      }
    }

    public SerwerKostekAnalysisServices(string nazwaSerwera, string adres, SerwerKostekAnalysisServicesAutoryzacja autoryzacja)
    {
      this._connection = null;
      this._nazwaSerwera = nazwaSerwera;
      this._adres = adres;
      this._autoryzacja = autoryzacja;
    }

    public string NazwaSerwera
    {
      get
      {
        return this._nazwaSerwera;
      }
      set
      {
        this._nazwaSerwera = value;
      }
    }

    /// <summary>
    /// Closes any live connection first, so the result reflects a fresh Open with the current
    /// credentials rather than a cached connection.
    /// </summary>
    public bool TestujPolaczenie()
    {
      if (this.Polaczony())
        this.Rozlacz();
      return this.Polacz();
    }

    /// <summary>
    /// The early return on an existing connection skips impersonation entirely. Rozlacz runs before
    /// creating the new connection to dispose a stale one. On any exception the identity is always
    /// reverted and the OLAP user and password are cleared, so a prompted login asks again next
    /// time.
    /// </summary>
    public bool Polacz(string nazwaHurtowni, bool plikLokalnyMusiIstniec, bool robRevert)
    {
      System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
      try
      {
        try
        {
          if (this.Polaczony())
            return true;
          if (!this.Impersonacja())
            return false;
          this.Rozlacz();
          this._connection = new AdomdConnection(this.CreateConnectionString(nazwaHurtowni));
          this._connection.Open();
          this.ImpersonacjaZwrotna(robRevert);
          MenadzerPolaczen.Instance.NawiazanePolaczenia.Add(this);
        }
        catch (Exception ex)
        {
          this.MenadzerLogu_Add(this.GetType(), "Próba połączenia z serwerem OLAP nie powiodła się.", ex);
          this.Rozlacz();
          this.ImpersonacjaZwrotna(true);
          this.Autoryzacja.AutoryzacjaUzytkownikOLAP = null;
          this.Autoryzacja.AutoryzacjaHasloOLAP = null;
          return false;
        }
      }
      finally
      {
        System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
      }
      return true;
    }

    /// <summary>
    /// Delegates with robRevert true, so the impersonated identity is dropped once the connection
    /// is open.
    /// </summary>
    public bool Polacz(string nazwaHurtowni, bool plikLokalnyMusiIstniec)
    {
      return this.Polacz(nazwaHurtowni, false, true);
    }

    public bool Polacz(string nazwaHurtowni)
    {
      return this.Polacz(nazwaHurtowni, false);
    }

    /// <summary>
    /// The empty warehouse name makes CreateConnectionString omit Initial Catalog.
    /// </summary>
    public bool Polacz()
    {
      return this.Polacz("", false);
    }

    /// <summary>
    /// A connection that exists but is not open gets one reopen attempt; if that throws, Rozlacz
    /// clears it and the method returns false.
    /// </summary>
    public bool Polaczony()
    {
      if (this._connection == null)
        return false;
      if (this._connection.State == ConnectionState.Open)
        return this._connection != null && this._connection.State == ConnectionState.Open;
      try
      {
        this._connection.Open();
      }
      catch (Exception ex)
      {
        this.MenadzerLogu_Add(this.GetType(), "Próba połączenia z serwerem OLAP nie powiodła się.", ex);
        this.Rozlacz();
      }
      return this._connection != null && this._connection.State == ConnectionState.Open;
    }

    /// <summary>
    /// The field is nulled in the finally block even if Close or Dispose throws, so a broken
    /// connection is never reused. Identity is reverted only when asked and only for the two
    /// impersonating authorization types.
    /// </summary>
    public void Rozlacz(bool robRevert)
    {
      if (this._connection == null)
        return;
      try
      {
        try
        {
          if (this._connection.State != ConnectionState.Closed)
            this._connection.Close();
          this._connection.Dispose();
        }
        catch (Exception ex)
        {
          this.MenadzerLogu_Add(this.GetType(), "Nie udało się prawidłowo zakończyć połączenia z serwerem kostek Analysis Services.", ex);
        }
      }
      finally
      {
        this._connection = null;
      }
      if (robRevert && (this.Autoryzacja.TypAutoryzacji == TypAutoryzacjiOLAP.taInnyUzytkownik || this.Autoryzacja.TypAutoryzacji == TypAutoryzacjiOLAP.taAutoryzacjaZPytaniem))
      {
        Tozsamosci.Instance.Revert();
      }
      if (!MenadzerPolaczen.Instance.NawiazanePolaczenia.Contains(this))
        return;
      MenadzerPolaczen.Instance.NawiazanePolaczenia.Remove(this);
    }

    public void Rozlacz()
    {
      Rozlacz(false);
    }

    /// <summary>
    /// Only applies to another instance of this class; the authorization object is taken by
    /// reference, so both servers then share it.
    /// </summary>
    public void Aktualizuj(ISerwer serwer)
    {
      if (!(serwer is SerwerKostekAnalysisServices))
        return;
      this._nazwaSerwera = ((SerwerKostekAnalysisServices) serwer).NazwaSerwera;
      this._adres = ((SerwerKostekAnalysisServices) serwer).Adres;
      this._autoryzacja = ((SerwerKostekAnalysisServices) serwer).Autoryzacja;
    }

    /// <summary>
    /// Servers match on address plus authorization only; the display name is ignored.
    /// </summary>
    public bool Porownaj(ISerwer serwer)
    {
      if (serwer == null)
        return false;
      if (serwer is SerwerKostekAnalysisServices && this._adres == ((SerwerKostekAnalysisServices) serwer).Adres)
        return this._autoryzacja.Porownaj(((SerwerKostekAnalysisServices) serwer).Autoryzacja);
      return false;
    }

    /// <summary>
    /// The clone shares the same authorization object, so credentials set on one are seen by the
    /// other.
    /// </summary>
    public ISerwer Klonuj()
    {
      return new SerwerKostekAnalysisServices(this._nazwaSerwera, this._adres, this._autoryzacja);
    }

    /// <summary>
    /// Returns false without throwing when the prompt is cancelled or impersonation fails; other
    /// authorization types skip impersonation and return true.
    /// </summary>
    private bool Impersonacja()
    {
      switch (this.Autoryzacja.TypAutoryzacji)
      {
        case TypAutoryzacjiOLAP.taAutoryzacjaZPytaniem:
          if (this.Autoryzacja.AutoryzacjaUzytkownikOLAP == null && this.Autoryzacja.AutoryzacjaHasloOLAP == null)
          {
            bool polaczono = false;
            // Each pass shows the dialog again; TestujPolaczenie goes back through Polacz, whose
            // exception path clears the entered credentials before the next attempt.
            while (!polaczono)
            {
              InputLoginIHaslo loginIHaslo = new InputLoginIHaslo(SerwerKostekAnalysisServices.Lang.GetMsg("WprowadzLoginIHasloDoSerweraAnalysisServices"));
              if (loginIHaslo.ShowDialog() == DialogResult.OK)
              {
                this.Autoryzacja.AutoryzacjaUzytkownikOLAP = loginIHaslo.Login;
                this.Autoryzacja.AutoryzacjaHasloOLAP = loginIHaslo.Haslo;
                polaczono = this.TestujPolaczenie();
              }
              else
              {
                this.MenadzerLogu_Add(this.GetType(), "Użytkownik anulował wprowadzanie loginu lub hasła do serwera OLAP. Adres serwera OLAP: " + this.Adres);
                this._connection = null;
                return false;
              }
            }
          }
          if (!Tozsamosci.Instance.ImpersonateUser(this.Autoryzacja.AutoryzacjaUzytkownikOLAP, this.Adres, this.Autoryzacja.AutoryzacjaHasloOLAP))
          {
            this.MenadzerLogu_Add(this.GetType(), "Błąd podczas impersonacji użytkownika. Adres serwera: " + this.Adres + ", nazwa użytkownika: " + this.Autoryzacja.AutoryzacjaUzytkownikOLAP);
            this._connection = null;
            return false;
          }
          break;
        case TypAutoryzacjiOLAP.taInnyUzytkownik:
          if (!Tozsamosci.Instance.ImpersonateUser(this.Autoryzacja.AutoryzacjaUzytkownikOLAP, this.Adres, this.Autoryzacja.AutoryzacjaHasloOLAP))
          {
            this.MenadzerLogu_Add(this.GetType(), "Błąd podczas impersonacji użytkownika. Adres serwera: " + this.Adres + ", nazwa użytkownika: " + this.Autoryzacja.AutoryzacjaUzytkownikOLAP);
            this._connection = null;
            return false;
          }
          break;
      }
      return true;
    }

    /// <summary>
    /// Counterpart of Impersonacja: reverts only when robRevert is set and the type is one that
    /// impersonated.
    /// </summary>
    private void ImpersonacjaZwrotna(bool robRevert)
    {
      if (!robRevert || (this.Autoryzacja.TypAutoryzacji != TypAutoryzacjiOLAP.taInnyUzytkownik && this.Autoryzacja.TypAutoryzacji != TypAutoryzacjiOLAP.taAutoryzacjaZPytaniem))
        return;
      Tozsamosci.Instance.Revert();
    }

    public bool ExecuteNonQuery(string commandXML)
    {
      this._opisOstatniegoBledu = null;
      AdomdCommand adomdCommand = null;
      try
      {
        // Any failure on the first run triggers a single retry after closing and reopening the
        // connection; only a failure of the retry reaches the typed handlers below.
        adomdCommand = new AdomdCommand(commandXML, this._connection);
        bool ponow = false;
        try
        {
          adomdCommand.ExecuteNonQuery();
        }
        catch
        {
          ponow = true;
        }
        if (ponow)
        {
          if (this._connection != null)
          {
            this._connection.Close();
            this._connection.Open();
          }
          adomdCommand.ExecuteNonQuery();
        }
      }
      catch (AdomdConnectionException ex)
      {
        // When the installed SQL Server Native Client version is below 9.0, a hint about the
        // missing client is appended to the message.
        this._opisOstatniegoBledu = SerwerKostekAnalysisServices.Lang.GetMsg("BladPolaczenia", this.Adres) + (MenadzerProviderow.GetSqlServerNativeClientVersion() < 9.0 ? Environment.NewLine + SerwerKostekAnalysisServices.Lang.GetMsg("BrakSQLNativeClient") : "");
        this.MenadzerLogu_Add(this.GetType(), this._opisOstatniegoBledu, ex);
        return false;
      }
      catch (AdomdErrorResponseException ex)
      {
        this._opisOstatniegoBledu = SerwerKostekAnalysisServices.Lang.GetMsg("BladZapytania", ex.Message, commandXML) + (MenadzerProviderow.GetSqlServerNativeClientVersion() < 9.0 ? Environment.NewLine + SerwerKostekAnalysisServices.Lang.GetMsg("BrakSQLNativeClient") : "");
        this.MenadzerLogu_Add(this.GetType(), this._opisOstatniegoBledu, ex);
        return false;
      }
      catch (Exception ex)
      {
        this._opisOstatniegoBledu = SerwerKostekAnalysisServices.Lang.GetMsg("BladInny", ex.Message, commandXML) + (MenadzerProviderow.GetSqlServerNativeClientVersion() < 9.0 ? Environment.NewLine + SerwerKostekAnalysisServices.Lang.GetMsg("BrakSQLNativeClient") : "");
        this.MenadzerLogu_Add(this.GetType(), this._opisOstatniegoBledu, ex);
        return false;
      }
      finally
      {
        if (adomdCommand != null)
          adomdCommand.Dispose();
      }
      return true;
    }

    /// <summary>
    /// Returns the last column of the first row, also after a retry. If that value
    /// is a CellSet, its first cell is returned. On error the exception message is returned instead
    /// of a value, so callers must check OpisOstatniegoBledu to tell the two apart.
    /// </summary>
    public object ExecuteScalar(string commandMDX)
    {
      this._opisOstatniegoBledu = null;
      AdomdCommand adomdCommand = null;
      object wynik;
      try
      {
        adomdCommand = new AdomdCommand(commandMDX, this._connection);
        bool ponow = false;
        object wartosc = null;
        try
        {
          AdomdDataReader adomdDataReader = adomdCommand.ExecuteReader();
          if (adomdDataReader.Read())
          {
            // Takes the last column, for example index 2 when the row has three columns.
            wartosc = adomdDataReader[adomdDataReader.FieldCount - 1];
          }
          adomdDataReader.Close();
          adomdDataReader.Dispose();
          adomdCommand.Dispose();
        }
        catch
        {
          ponow = true;
        }
        if (ponow)
        {
          if (this._connection != null)
          {
            this._connection.Close();
            this._connection.Open();
          }
          AdomdDataReader adomdDataReader = adomdCommand.ExecuteReader();
          if (adomdDataReader.Read())
          {
            wartosc = adomdDataReader[adomdDataReader.FieldCount - 1];
          }
          adomdDataReader.Close();
          adomdDataReader.Dispose();
          adomdCommand.Dispose();
        }
        if (wartosc is CellSet)
          wynik = (wartosc as CellSet).Cells[0].Value;
        else
          wynik = wartosc;
      }
      catch (AdomdConnectionException ex)
      {
        this._opisOstatniegoBledu = SerwerKostekAnalysisServices.Lang.GetMsg("BladPolaczenia", this.Adres) + (MenadzerProviderow.GetSqlServerNativeClientVersion() < 9.0 ? Environment.NewLine + SerwerKostekAnalysisServices.Lang.GetMsg("BrakSQLNativeClient") : "");
        this.MenadzerLogu_Add(this.GetType(), this._opisOstatniegoBledu, ex);
        return ex.Message;
      }
      catch (AdomdErrorResponseException ex)
      {
        this._opisOstatniegoBledu = SerwerKostekAnalysisServices.Lang.GetMsg("BladZapytania", ex.Message, commandMDX) + (MenadzerProviderow.GetSqlServerNativeClientVersion() < 9.0 ? Environment.NewLine + SerwerKostekAnalysisServices.Lang.GetMsg("BrakSQLNativeClient") : "");
        this.MenadzerLogu_Add(this.GetType(), this._opisOstatniegoBledu, ex);
        return ex.Message;
      }
      catch (Exception ex)
      {
        this._opisOstatniegoBledu = SerwerKostekAnalysisServices.Lang.GetMsg("BladInny", ex.Message, commandMDX) + (MenadzerProviderow.GetSqlServerNativeClientVersion() < 9.0 ? Environment.NewLine + SerwerKostekAnalysisServices.Lang.GetMsg("BrakSQLNativeClient") : "");
        this.MenadzerLogu_Add(this.GetType(), this._opisOstatniegoBledu, ex);
        return ex.Message;
      }
      finally
      {
        if (adomdCommand != null)
          adomdCommand.Dispose();
      }
      return wynik;
    }

    /// <summary>
    /// Needs an existing connection, since its connection string is reused; returns null if
    /// impersonation fails. The identity is reverted in the outer finally even when Send throws.
    /// </summary>
    public string ExecuteXmla(string commandXMLA)
    {
      if (!this.Impersonacja())
        return null;
      XmlaClient xmlaClient = new XmlaClient();
      try
      {
        xmlaClient.Connect(this._connection.ConnectionString);
        try
        {
          return xmlaClient.Send(commandXMLA, (System.Collections.IDictionary) null);
        }
        finally
        {
          xmlaClient.Disconnect();
        }
      }
      finally
      {
        this.ImpersonacjaZwrotna(true);
      }
    }

    /// <summary>
    /// The authorization goes under the "autoryzacja" child node, which Deserialize reads back
    /// through GetChild.
    /// </summary>
    public void Serialize(Lib.Serializer.XmlSerializer doc, XmlNode node)
    {
      doc.CreateAttribute(node, "typSerwera", this.GetType().ToString());
      doc.CreateNode(node, "nazwaSerwera", this._nazwaSerwera);
      doc.CreateNode(node, "adres", this._adres);
      doc.CreateNode(node, "autoryzacja", this._autoryzacja);
    }

    /// <summary>
    /// Returns null for a missing document, a missing node or a node without children.
    /// </summary>
    public static SerwerKostekAnalysisServices Deserialize(object parentObject, Lib.Serializer.XmlSerializer doc, XmlNode node)
    {
      if (doc == null || node == null || node.ChildNodes.Count == 0)
        return null;
      return new SerwerKostekAnalysisServices(doc.GetAsString(node, "nazwaSerwera"), doc.GetAsString(node, "adres"), SerwerKostekAnalysisServicesAutoryzacja.Deserialize(null, doc, doc.GetChild(node, "autoryzacja")));
    }

    public override string ToString()
    {
      return this._nazwaSerwera;
    }

    /// <summary>
    /// Both logging hooks do nothing here, so failures are silent unless a derived class overrides
    /// them.
    /// </summary>
    public virtual void MenadzerLogu_Add(Type type, string opisBledu)
    {
    }

    public virtual void MenadzerLogu_Add(Type type, string opisBledu, Exception ex)
    {
    }

    /// <summary>
    /// Windows authentication uses SSPI with no credentials; other types embed user and password. A
    /// blank or null warehouse name omits Initial Catalog, so address "srv" with "Sales" ends in
    /// "Data Source=srv;Initial Catalog=Sales".
    /// </summary>
    public string CreateConnectionString(string nazwaHurtowni)
    {
      if (this.Autoryzacja.TypAutoryzacji == TypAutoryzacjiOLAP.taAutoryzacjaWidows)
        return string.Format("Provider={0};Integrated Security=SSPI;Persist Security Info=True;Data Source={1}{2}", MenadzerProviderow.GetMSOLAPProvider(), this.Adres, nazwaHurtowni == null || nazwaHurtowni.Trim() == "" ? "" : (";Initial Catalog=" + nazwaHurtowni));
      return string.Format("Provider={0};Data Source={1};User Id={2};Pwd={3}{4};Persist Security Info=True;Client Cache Size=25;Auto Synch Period=10000", MenadzerProviderow.GetMSOLAPProvider(), this.Adres, ZabezpieczWartosc(this.Autoryzacja.AutoryzacjaUzytkownikOLAP), ZabezpieczWartosc(this.Autoryzacja.AutoryzacjaHasloOLAP), nazwaHurtowni == null || nazwaHurtowni.Trim() == "" ? "" : (";Initial Catalog=" + nazwaHurtowni));
    }

    /// <summary>
    /// Values holding ';', '"', '\'' or '=' are quoted with inner quotes doubled, so a;b"c becomes
    /// "a;b""c"; null, empty and plain values pass through unchanged.
    /// </summary>
    private static string ZabezpieczWartosc(string wartosc)
    {
      if (string.IsNullOrEmpty(wartosc) || wartosc.IndexOfAny(new char[] { ';', '"', '\'', '=' }) < 0)
        return wartosc;
      return "\"" + wartosc.Replace("\"", "\"\"") + "\"";
    }
  }
}
