/*
 * Wraps a connection to a local OLAP cube file or URL behind ISerwerKostek. It keeps the server
 * name and a location stored in collapsed form, opens an ADOMD connection on demand and runs XMLA
 * and MDX commands through it. Polacz checks the location on disk, opens the connection and
 * registers the instance in MenadzerPolaczen, while Rozlacz closes, drops and unregisters it, so
 * each successful connect should be paired with a disconnect. Polaczony reopens a closed
 * connection as a side effect. The execute methods expect a connection to exist already, retry
 * once after reopening it, and leave any failure text in OpisOstatniegoBledu.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Xml;
using Microsoft.AnalysisServices.AdomdClient;
using Lib;
using Lib.Serializer;

namespace Serwery
{
    /// <summary>
    /// Serwer, na którym rozmieszczony jest local cube kostek OLAP.
    /// </summary>
    public class SerwerKostekLocalCube : IXmlSerializable, ISerwerKostek
    {
        /// <summary>
        /// Message lookup for this class, used to build the localized error texts stored in
        /// _opisOstatniegoBledu.
        /// </summary>
        private static readonly IManagerJezykow Lang = MenadzerJezykow.ForClass(MenadzerJezykow.Project.Serwery, typeof(SerwerKostekLocalCube));

        /// <summary>
        /// Kept in collapsed form; the property expands it on read, so comparison and serialization
        /// work on the collapsed text while connecting uses the expanded path.
        /// </summary>
        private string _lokalizacja;
        /// <summary>
        /// Lokalizacja pliku local cube (nazwa logiczna, plik fizyczny, adres URL)
        /// </summary>
        public string Lokalizacja
        {
            get { return Lib.Sciezki.Expand(_lokalizacja); }
            set { _lokalizacja = Lib.Sciezki.Collapse(value); }
        }

        /// <summary>
        /// Obiekt połączenia z kostką OLAP.
        /// </summary>
        private AdomdConnection _connection;
        /// <summary>
        /// Właściwość dostępu do powiązanego połączneia.
        /// </summary>
        public AdomdConnection Connection
        {
            get { return _connection; }
        }

        /// <summary>
        /// Set to null at the start of each execute call and filled only on failure.
        /// </summary>
        private string _opisOstatniegoBledu;
        /// <summary>
        /// Opis ostatniego błędu połączenia.
        /// </summary>
        public string OpisOstatniegoBledu
        {
            get
            {
                // Null means no error since the last execute; callers get an empty string instead,
                // so checking for empty is enough.
                return _opisOstatniegoBledu ?? "";
            }
        }

        /// <summary>
        /// Tworzy serwer kostek OLAP na podstawie nazwy i lokalizacji bazy.
        /// </summary>
        /// <param name="nazwaSerwera">Nazwa serwera</param>
        /// <param name="lokalizacja">Lokalizacja pliku lokalcube bądź adres URL plików</param>
        public SerwerKostekLocalCube(String nazwaSerwera, String lokalizacja)
        {
            this._nazwaSerwera = nazwaSerwera;
            // Collapsed the same way as in the setter, so every stored location has one form.
            this._lokalizacja = Lib.Sciezki.Collapse(lokalizacja);
        }

        private String _nazwaSerwera;
        /// <summary>
        /// Nazwa serwera kostek.
        /// <returns>Zwraca nazwę serwera nadaną przez administratora.</returns>
        /// </summary>
        public String NazwaSerwera
        {
            get { return _nazwaSerwera; }
            set { _nazwaSerwera = value; }
        }


        /********************************* Connection ****************************************/

        /// <summary>
        /// Testuje z lokalnym cubem OLAP na podstawie skojarzonego z serwerem adresu bazy.
        /// </summary>
        /// <returns>Zwraca true gdy połączenie nastąpiło prawidłowo.</returns>
        public bool TestujPolaczenie()
        {
            // Drops any live connection first, so the test really opens a new one, with the file
            // required to exist; on success the connection stays open and registered.
            if (Polaczony()) Rozlacz();
            return Polacz("", true);
        }
        public bool Polacz(string nazwaHurtowni, bool plikLokalnyMusiIstniec, bool robRevert)
        {
            // Returns true for any open connection without looking at nazwaHurtowni, so switching
            // to another catalog needs Rozlacz first.
            if (Polaczony()) return true;
            // Polaczony can leave a connection object that is not open; this disposes it before a
            // new one is created.
            Rozlacz();
            // Example: "C:\Kostki\sprzedaz.cub" is an absolute file URI, giving katalog
            // "C:\Kostki"; an http address gives null; a bare name such as "Sprzedaz" is not
            // absolute and gives an empty folder.
            String katalog = Uri.TryCreate(Lokalizacja, UriKind.Absolute, out Uri adres) && !adres.IsFile ? null : System.IO.Path.GetDirectoryName(Lokalizacja);
            // Only a location with a folder is checked on disk: a URL or a logical name (no folder)
            // goes straight to the connection. Without plikLokalnyMusiIstniec only the folder has
            // to exist.
            if (!string.IsNullOrEmpty(katalog) && ((plikLokalnyMusiIstniec && !System.IO.File.Exists(Lokalizacja)) || !System.IO.Directory.Exists(katalog)))
            {
                return false;
            }
            // Assigned before Open so that the catch below can dispose it through Rozlacz.
            _connection = new AdomdConnection(this.CreateConnectionString(nazwaHurtowni));
            try
            {
                _connection.Open();
                // Musi być dodane, żeby Śledzenie wiedziało co trzeba rozłączyć
                MenadzerPolaczen.Instance.NawiazanePolaczenia.Add(this);
            }
            catch (Exception ex)
            {
                // Open failures are logged and turned into false; the exception does not reach the
                // caller.
                MenadzerLogu_Add(GetType(), "Próba połączenia z lokalnym cubem OLAP nie powiodła się.", ex);
                Rozlacz();
                return false;
            }
            return true;
        }
        public bool Polacz(string nazwaHurtowni, bool plikLokalnyMusiIstniec)
        {
            // Two-argument form passes true for robRevert.
            return Polacz(nazwaHurtowni, plikLokalnyMusiIstniec, true);
        }
        public bool Polacz(string nazwaHurtowni)
        {
            // Catalog-only form does not require the local file, only its folder.
            return Polacz(nazwaHurtowni, false);
        }
        public bool Polacz()
        {
            // Parameterless form connects without an Initial Catalog and requires the file to
            // exist.
            return Polacz("", true);
        }
        public bool Polaczony()
        {
            if (_connection == null) return false;
            // A connection that exists but is not open is reopened here, so even a status check
            // can open the connection.
            if (_connection.State != ConnectionState.Open)
                try
                {
                    _connection.Open();
                }
                catch (Exception ex)
                {
                    MenadzerLogu_Add(GetType(), "Próba połączenia z lokalnym cubem OLAP nie powiodła się.", ex);
                    // After a failed reopen Rozlacz sets _connection to null, so the line below
                    // returns false.
                    Rozlacz();
                }
            return _connection != null && _connection.State == ConnectionState.Open;
        }
        public void Rozlacz(bool robRevert)
        {
            if (_connection == null)
            {
                return;
            }

            try
            {
                // Close is skipped for an already closed connection; Dispose runs in either case.
                if (_connection.State != ConnectionState.Closed) _connection.Close();
                _connection.Dispose();
            }
            catch (Exception ex)
            {
                MenadzerLogu_Add(this.GetType(),
                    "Nie udało się prawidłowo zakończyć połączenia z serwerem kostek local cube.", ex);
            }
            finally
            {
                // Cleared even if Close or Dispose threw, so Polaczony afterwards reports false
                // and Polacz builds a new connection.
                _connection = null;
            }

            // Undoes the registration made in Polacz; without it MenadzerPolaczen would keep a
            // reference to a disconnected server.
            if (MenadzerPolaczen.Instance.NawiazanePolaczenia.Contains(this))
                MenadzerPolaczen.Instance.NawiazanePolaczenia.Remove(this);
        }
        public void Rozlacz()
        {
            Rozlacz(false);
        }


        /// <summary>
        /// Kopiuje ustawienia innego serwera tego samego typu do tego serwera.
        /// </summary>
        /// <param name="serwer">Serwer, którego ustawienia ma przepisać.</param>
        public void Aktualizuj(ISerwer serwer)
        {
            // Servers of any other type are ignored without an error and leave this one unchanged.
            if (!(serwer is SerwerKostekLocalCube)) return;

            this._nazwaSerwera = ((SerwerKostekLocalCube)serwer).NazwaSerwera;
            // The Lokalizacja getter returns the expanded path, so it is collapsed again to keep
            // the stored form.
            this._lokalizacja = Lib.Sciezki.Collapse(((SerwerKostekLocalCube)serwer).Lokalizacja);
        }

        /// <summary>
        /// Porównuje serwery kostek Olap.
        /// </summary>
        /// <param name="serwer">Serwer z którym ma nastąpić porównanie.</param>
        /// <returns>Zwraca true jeżeli nie wykryto różnic między ustawieniami serwerów.</returns>
        public bool Porownaj(ISerwer serwer)
        {
            if (serwer == null) return false;

            // Only the location is compared: two servers with different names but the same
            // collapsed location count as equal.
            return serwer is SerwerKostekLocalCube &&
                   this._lokalizacja == Lib.Sciezki.Collapse(((SerwerKostekLocalCube)serwer).Lokalizacja);
        }

        /// <summary>
        /// Tworzy kopię serwera.
        /// </summary>
        /// <returns>Serwer.</returns>
        public ISerwer Klonuj()
        {

            // Copies settings only; the clone starts without a connection and is not registered.
            return new SerwerKostekLocalCube(this._nazwaSerwera,
                this._lokalizacja);
        }


        #region Serializacja do XML
        public void Serialize(Lib.Serializer.XmlSerializer doc, XmlNode node)
        {
            // Records the runtime type name as an attribute next to the two settings nodes.
            doc.CreateAttribute(node, "typSerwera", this.GetType().ToString());

            doc.CreateNode(node, "nazwaSerwera", this._nazwaSerwera);
            // Writes the collapsed location, so the file keeps the short form.
            doc.CreateNode(node, "lokalizacja", this._lokalizacja);
        }
        public static SerwerKostekLocalCube Deserialize(Object parentObject, Lib.Serializer.XmlSerializer doc, XmlNode node)
        {
            // Returns null instead of a server when the document or node is missing or the node
            // has no child elements.
            if (doc == null || node == null || node.ChildNodes.Count == 0) return null;

            SerwerKostekLocalCube serwerLoc = new SerwerKostekLocalCube(
                doc.GetAsString(node, "nazwaSerwera"),
                doc.GetAsString(node, "lokalizacja"));

            return serwerLoc;
        }
        #endregion

        /// <summary>
        /// Wykonuje zapytanie XMLA.
        /// </summary>
        /// <param name="commandXML">Treść zapytania w XMLA.</param>
        /// <returns>Zwraca true gdy zapytanie zostało wykonane poprawnie.</returns>
        public bool ExecuteNonQuery(string commandXML)
        {
            AdomdCommand command = null;
            // Cleared first, so after a successful call OpisOstatniegoBledu reads as empty.
            this._opisOstatniegoBledu = null;
            try
            {
                try
                {
                    // Needs a connection from Polacz; if _connection is null the
                    // NullReferenceException reaches the general catch and the method returns
                    // false with the BladInny message.
                    command = _connection.CreateCommand();
                    command.CommandType = CommandType.Text;
                    command.CommandText = commandXML;

                    bool errOccured = false;
                    try
                    {
                        command.ExecuteNonQuery();
                    }
                    catch
                    {
                        // Any error of the first attempt is swallowed here and only marks the need
                        // for one retry.
                        errOccured = true;
                    }
                    finally
                    {
                        try { command.Dispose(); }
                        catch { }
                    }
                    // The retry closes and reopens the connection, then runs the command again; a
                    // second failure goes to the typed catches below.
                    if (errOccured)
                    {
                        if (_connection != null)
                        {
                            _connection.Close();
                            _connection.Open();
                        }
                        command = _connection.CreateCommand();
                        command.CommandType = CommandType.Text;
                        command.CommandText = commandXML;

                        command.ExecuteNonQuery();
                    }
                }
                catch (AdomdConnectionException ex)
                {
                    // Connection failures name the location; when the SQL Server Native Client
                    // version is below 9.0 an extra line about the missing client is appended.
                    this._opisOstatniegoBledu = Lang.GetMsg("BladPolaczenia", Lokalizacja) +
                        (MenadzerProviderow.GetSqlServerNativeClientVersion() < 9.0 ? Environment.NewLine + Lang.GetMsg("BrakSQLNativeClient") : "");
                    MenadzerLogu_Add(this.GetType(), _opisOstatniegoBledu, ex);
                    return false;
                }
                catch (AdomdErrorResponseException ex)
                {
                    // Server-side errors carry both the server message and the command text.
                    this._opisOstatniegoBledu = Lang.GetMsg("BladZapytania", ex.Message, commandXML) +
                        (MenadzerProviderow.GetSqlServerNativeClientVersion() < 9.0 ? Environment.NewLine + Lang.GetMsg("BrakSQLNativeClient") : "");
                    MenadzerLogu_Add(this.GetType(), _opisOstatniegoBledu, ex);
                    return false;
                }
                catch (Exception ex)
                {
                    this._opisOstatniegoBledu = Lang.GetMsg("BladInny", ex.Message, commandXML) +
                        (MenadzerProviderow.GetSqlServerNativeClientVersion() < 9.0 ? Environment.NewLine + Lang.GetMsg("BrakSQLNativeClient") : "");
                    MenadzerLogu_Add(this.GetType(), _opisOstatniegoBledu, ex);
                    return false;
                }
            }
            finally
            {
                // Disposes the retry command, or the first one if creating the retry failed.
                if (command != null)
                {
                    command.Dispose();
                }
            }
            return true;
        }

        public object ExecuteScalar(string commandMDX)
        {
            // Same error reset and retry scheme as ExecuteNonQuery, but the result comes from a
            // data reader.
            this._opisOstatniegoBledu = null;
            AdomdCommand command = null;
            try
            {
                try
                {
                    command = _connection.CreateCommand();
                    command.CommandType = CommandType.Text;
                    command.CommandText = commandMDX;

                    object result = null;
                    bool errOccured = false;
                    try
                    {
                        using (AdomdDataReader reader = command.ExecuteReader())
                        {
                            // Takes the last column of the first row only; for a row with columns
                            // Produkt and Kwota it returns Kwota, and with no rows the result
                            // stays null.
                            if (reader.Read()) result = reader[reader.FieldCount - 1];
                            reader.Close();
                        }
                    }
                    catch
                    {
                        errOccured = true;
                    }
                    finally
                    {
                        try { command.Dispose(); }
                        catch { }
                    }
                    if (errOccured)
                    {
                        if (_connection != null)
                        {
                            _connection.Close();
                            _connection.Open();
                        }
                        command = _connection.CreateCommand();
                        command.CommandType = CommandType.Text;
                        command.CommandText = commandMDX;

                        using (AdomdDataReader reader = command.ExecuteReader())
                        {
                            if (reader.Read()) result = reader[reader.FieldCount - 1];
                            reader.Close();
                        }
                    }
                    // A CellSet value is unwrapped to the value of its first cell.
                    if (result is CellSet) return ((CellSet)result).Cells[0].Value;
                    return result;
                }
                catch (AdomdConnectionException ex)
                {
                    this._opisOstatniegoBledu = Lang.GetMsg("BladPolaczenia", Lokalizacja) +
                        (MenadzerProviderow.GetSqlServerNativeClientVersion() < 9.0 ? Environment.NewLine + Lang.GetMsg("BrakSQLNativeClient") : "");
                    MenadzerLogu_Add(this.GetType(), _opisOstatniegoBledu, ex);
                    // On failure the exception message is returned as if it were the result, so
                    // callers must check OpisOstatniegoBledu for a non-empty text to tell errors
                    // from data.
                    return ex.Message;
                }
                catch (AdomdErrorResponseException ex)
                {
                    this._opisOstatniegoBledu = Lang.GetMsg("BladZapytania", ex.Message, commandMDX) +
                        (MenadzerProviderow.GetSqlServerNativeClientVersion() < 9.0 ? Environment.NewLine + Lang.GetMsg("BrakSQLNativeClient") : "");
                    MenadzerLogu_Add(this.GetType(), _opisOstatniegoBledu, ex);
                    return ex.Message;
                }
                catch (Exception ex)
                {
                    this._opisOstatniegoBledu = Lang.GetMsg("BladInny", ex.Message, commandMDX) +
                        (MenadzerProviderow.GetSqlServerNativeClientVersion() < 9.0 ? Environment.NewLine + Lang.GetMsg("BrakSQLNativeClient") : "");
                    MenadzerLogu_Add(this.GetType(), _opisOstatniegoBledu, ex);
                    return ex.Message;
                }
            }
            finally
            {
                if (command != null)
                {
                    try { command.Dispose(); }
                    catch { }
                }
            }
        }

        public override string ToString()
        {
            // Lists and other displays show the server name, not the location.
            return this._nazwaSerwera;
        }

        /// <summary>
        /// Both logging hooks are empty here, so every logging call in this class has no effect
        /// unless a derived class overrides them.
        /// </summary>
        public virtual void MenadzerLogu_Add(Type type, string opisBledu)
        { }
        public virtual void MenadzerLogu_Add(Type type, string opisBledu, Exception ex)
        { }

        public string CreateConnectionString(string nazwaHurtowni)
        {
            return CreateConnectionString(Lokalizacja, nazwaHurtowni);
        }
        public static string CreateConnectionString(string lokalizacja, string nazwaHurtowni)
        {
            // Example: location "C:\Kostki\a.cub" with catalog "Sprzedaz" gives "Provider=...;Data
            // Source=C:\Kostki\a.cub;Initial Catalog=Sprzedaz;Persist Security Info=True;...",
            // while a null or whitespace catalog leaves the Initial Catalog part out.
            return string.Format("Provider={0};Data Source={1}{2};Persist Security Info=True;Client Cache Size=25;Auto Synch Period=10000",
                MenadzerProviderow.GetMSOLAPProvider(),
                lokalizacja,
                (nazwaHurtowni == null || (nazwaHurtowni.Trim() == "")) ? "" : ";Initial Catalog=" + nazwaHurtowni);
        }
    }
}
