/*
 * Wraps one Microsoft SQL Server connection behind the ISerwerDanych interface: it builds a
 * connection string from an address and an authorization object, opens it, and executes text
 * commands or stored procedures on it. Polacz creates and opens the SqlConnection,
 * TestujPolaczenie and Polaczony reuse or reopen it, and Rozlacz disposes it; the Execute and Get
 * methods bind their commands to whatever connection is current, so one of the connect methods
 * must have succeeded first. A failed open starts a 60-second window in which Polacz refuses to
 * retry, and assigning Adres or Autoryzacja clears that window. A successful connect adds the
 * object to MenadzerPolaczen.Instance.NawiazanePolaczenia, and Rozlacz removes it again. A second
 * class holds the authorization type and SQL credentials and reads and writes them as XML.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data;

using Lib;
using Lib.Serializer;

namespace Serwery
{
    /// <summary>
    /// Holds one live connection at a time; the catalog it was opened for is kept alongside it so
    /// requests for a different catalog are detected as not connected.
    /// </summary>
    [System.Serializable]
    public class SerwerDanychMsSQL : IXmlSerializable, ISerwerDanych
    {
        /// <summary>
        /// Message source used to look up the localized prompt text for the login dialog and the
        /// SQL error caption.
        /// </summary>
        private static readonly IManagerJezykow Lang = MenadzerJezykow.ForClass(MenadzerJezykow.Project.ProgramBazowy, typeof(SerwerDanychMsSQL));

        /// <summary>
        /// Current open connection, or null after Rozlacz, after a failed reopen in Polaczony, or
        /// before the first successful Polacz.
        /// </summary>
        SqlConnection _connection;
        /// <summary>
        /// Catalog name passed to the Polacz call that opened _connection; null both when no
        /// catalog was requested and when there is no connection.
        /// </summary>
        string _connectedBase;

        public System.Data.SqlClient.SqlConnection Connection
        {
            get { return _connection; }
        }

        private string _adres;
        public string Adres
        {
            get { return _adres; }
            set
            {
                _adres = value;
                _ostatniaBlednaProbaPolaczenia = DateTime.MinValue;//jednak nie, spraw aby nowe bylo od razu wykorzystany pomimo bledu dla starego
            }
        }

        private SerwerDanychMsSQLAutoryzacja _autoryzacja;
        public SerwerDanychMsSQLAutoryzacja Autoryzacja
        {
            get { return _autoryzacja; }
            set 
            { 
                _autoryzacja = value;
                _ostatniaBlednaProbaPolaczenia = DateTime.MinValue;
            }
        }

        /// <summary>
        /// Time of the last failed open in Polacz; DateTime.MinValue means no failure is counted,
        /// so the 60-second check in Polacz always passes.
        /// </summary>
        private DateTime _ostatniaBlednaProbaPolaczenia = DateTime.MinValue;

        public SerwerDanychMsSQL(string nazwaSerwera, string adres, SerwerDanychMsSQLAutoryzacja autoryzacja)
        {
            _nazwaSerwera = nazwaSerwera;
            _adres = adres;
            _autoryzacja = autoryzacja;
        }

        /// <summary>
        /// DOC:INTERFACE
        /// </summary>
        private string _nazwaSerwera;

        public string NazwaSerwera
        {
            get
            {
                return _nazwaSerwera;
            }
            set
            {
                _nazwaSerwera = value;
            }
        }

        /// <summary>
        /// Copies name, address and authorization from another instance of this type and silently
        /// ignores any other ISerwer. The fields are written directly, bypassing the property
        /// setters, so the failed-connect window is not reset and an existing connection keeps
        /// running against the old address.
        /// </summary>
        public void Aktualizuj(ISerwer serwer)
        {
            if (!(serwer is SerwerDanychMsSQL))
                return;

            SerwerDanychMsSQL daneEtapu = (SerwerDanychMsSQL)serwer;
            _nazwaSerwera = daneEtapu.NazwaSerwera;
            _adres = daneEtapu.Adres;
            _autoryzacja = daneEtapu.Autoryzacja;
        }

        /// <summary>
        /// DOC:INTERFACE
        /// </summary>
        /// <param name="serwer"></param>
        /// <returns></returns>
        public bool Porownaj(ISerwer serwer)
        {
            if (serwer == null)
                return false;

            SerwerDanychMsSQL serwerMS = serwer as SerwerDanychMsSQL;

            if (serwerMS == null)
                return false;

            SerwerDanychMsSQL daneSerwera = serwerMS;

            return (string.Equals(_adres, daneSerwera.Adres, StringComparison.CurrentCultureIgnoreCase) &&
                    _autoryzacja.Porownaj(daneSerwera.Autoryzacja));
        }

        /// <summary>
        /// The clone receives the same SerwerDanychMsSQLAutoryzacja reference, so credentials
        /// entered through the login dialog on one instance are also seen by the other; connection
        /// state is not copied.
        /// </summary>
        public ISerwer Klonuj()
        {
            return new SerwerDanychMsSQL(_nazwaSerwera, _adres, _autoryzacja);
        }

        /// <summary>
        /// DOC:INTERFACE
        /// </summary>
        /// <returns></returns>
        public bool TestujPolaczenie()
        {
            // Passing null means any open connection counts, whatever catalog it was opened for.
            return TestujPolaczenie(null);
        }

        /// <summary>
        /// Polaczony is tried first so an already open connection is reused without a new connect
        /// attempt, which would otherwise be subject to the 60-second block in Polacz.
        /// </summary>
        public bool TestujPolaczenie(string bazaDanych)
        {
            return Polaczony(bazaDanych) ||//jesli juz jest polaczony to zwracam prawde
                   Polacz(bazaDanych);//jak nie jest polaczone laczy
        }

        /// <summary>
        /// Reports whether the current connection can serve the given catalog, reopening it when it
        /// exists but is not open. With a null argument any connection qualifies; otherwise the
        /// names are compared after trimming and ignoring case, so " Kadry" matches "kadry".
        /// </summary>
        public bool Polaczony(string bazaDanych)
        {
            //sprawdzam czy wszystko jest ustawione, połączenie nie jest nullem,
            if (_connection == null ||//nie jest utworzone połączenie
                (bazaDanych != null && _connectedBase == null))//jest podana baza a powinna byc reprezentowana przez polaczenie
            {
                return false;
            }
            else if (bazaDanych != null &&
                     !string.Equals(_connectedBase.Trim(), bazaDanych.Trim(), StringComparison.CurrentCultureIgnoreCase))//jest podana baza i nie reprezentuje tej ustawionej w polaczeniu
            {
                return false;
                
            }
            else if (_connection.State != ConnectionState.Open)
            {
                try
                {
                    // Reopening uses the same connection string, so the catalog recorded in
                    // _connectedBase stays valid.
                    _connection.Open();

                    // Runs again after every open, because a reopened connection starts with the
                    // server's default session settings.
                    using (SqlCommand cmd = new SqlCommand("SET IMPLICIT_TRANSACTIONS OFF", _connection))
                    {
                        cmd.ExecuteNonQuery();
                    }
                }
                catch (Exception ex)
                {
                    MenadzerLogu_Add("Próba odświeżenia połączenia z serwerem SQL nie powiodła się.", ex);
                    // Dropping the reference makes the next Polacz call build a fresh connection
                    // instead of retrying this one.
                    _connection = null;
                }

                //mozesz połączyć jak połączeniem jest nulem, albo nie jest otwarte.
                //jak nie jest otwarte zaryzykuj otwarcie połączenia
                return (_connection != null && _connection.State == ConnectionState.Open);
                
            }
            else
            {
                return true;
            }

        }


        /// <summary>
        /// Returns true only when a connection to the requested catalog is open when the method
        /// ends. Three paths: inside the failure window it returns false at once; if Polaczony
        /// succeeds it reuses the connection; otherwise it discards the old one, builds a new
        /// connection string and opens it.
        /// </summary>
        public bool Polacz(string bazaDanych)
        {
            // A failed connect blocks new attempts for 60 seconds from that failure; calls made
            // inside that window return false without moving it.
            if (((DateTime.Now - _ostatniaBlednaProbaPolaczenia).TotalSeconds) < 60)
            {
                return false;
            }
            else if (Polaczony(bazaDanych))
            {
                return true;
            }
            else
            {
                Rozlacz();      //by dobrze zwalniac poprzedni lacznik, 
                                //nowy moze wskazywac na ten sam, co uniemozliwi poprawne zamkniecie poprzedniego

                if (_autoryzacja.TypAutoryzacji == TypAutoryzacjiSQL.taAutoryzacjaZPytaniem || _autoryzacja.TypAutoryzacji == TypAutoryzacjiSQL.taAutoryzacjaSQL)
                {
                    // The dialog is shown when a prompting configuration has no stored password,
                    // or when either SQL type has no user name.
                    if ((_autoryzacja.TypAutoryzacji == TypAutoryzacjiSQL.taAutoryzacjaZPytaniem && string.IsNullOrEmpty(_autoryzacja.AutoryzacjaHasloSQL)) || string.IsNullOrEmpty(_autoryzacja.AutoryzacjaUzytkownikSQL))
                    {
                        bool haslo_ok = false;
                        SqlConnection test_conn;

                        // Repeats the dialog until a test connection with the typed credentials
                        // opens; Cancel ends Polacz with false without recording a failure, so the
                        // 60-second window is not started.
                        while (!haslo_ok)
                        {
                            //wyskakuje okno z wpisaniem loginu hasla
                            InputLoginIHaslo ilih = new InputLoginIHaslo(Lang.GetMsg("WprowadzLoginIHasloDoSerweraMsSQL"));

                            if (ilih.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                            {
                                // Typed credentials are written into the shared authorization
                                // object, so later connects and UtworzConnectionString reuse them
                                // without asking again.
                                _autoryzacja.AutoryzacjaHasloSQL = ilih.Haslo;
                                _autoryzacja.AutoryzacjaUzytkownikSQL = ilih.Login;

                                string connectionString_tryb_operacji = string.Format("Pooling=true;Data Source={0};Persist Security Info=True;{1}User ID={2};password={3}", this._adres, (bazaDanych != null) ? "Initial Catalog=" + bazaDanych + ";" : "", _autoryzacja.AutoryzacjaUzytkownikSQL, _autoryzacja.AutoryzacjaHasloSQL);

                                test_conn = new SqlConnection(connectionString_tryb_operacji); //DOC:INTERFACE:NOWE:POWTORZONY: 1/4
                                // Set before the test open so that only an exception from Open,
                                // Close or Dispose sends the loop back to the dialog.
                                haslo_ok = true;

                                try
                                {
                                    test_conn.Open();
                                    test_conn.Close();
                                    test_conn.Dispose();
                                }
                                catch
                                {
                                    haslo_ok = false;
                                }
                            }
                            else
                            {
                                return false;
                            }
                        }
                    }

                    // Built from the credentials as they stand after the optional dialog; the
                    // Initial Catalog part is added only when a catalog name was given.
                    _connection = new SqlConnection(string.Format("Pooling=true;Data Source={0};Persist Security Info=True;{1}User ID={2};password={3}", this._adres, 
                        (bazaDanych != null) ? "Initial Catalog=" + bazaDanych + ";" : "",
                        _autoryzacja.AutoryzacjaUzytkownikSQL, _autoryzacja.AutoryzacjaHasloSQL));
                    //DOC:INTERFACE:NOWE:POWTORZONY: 1/4

                }
                else
                {
                    // Integrated Security=SSPI connects as the Windows identity of the running
                    // process, so no user name or password is used.
                    _connection = new System.Data.SqlClient.SqlConnection(
                        string.Format("Pooling=true;Data Source={0};{1}Integrated Security=SSPI",
                        this._adres,
                        (bazaDanych != null) ? "Initial Catalog=" + bazaDanych + ";" : ""));
                }

                try
                {
                    _connection.Open();

                    using (SqlCommand cmd = new SqlCommand("SET IMPLICIT_TRANSACTIONS OFF", _connection))
                    {
                        cmd.ExecuteNonQuery();
                    }

                    // Recorded only after the open and the session setting both succeed, so
                    // Polaczony compares requests against a catalog that really is open.
                    _connectedBase = bazaDanych;

                    //dodanie do tej listy po poprawnym polaczeniu
                    MenadzerPolaczen.Instance.NawiazanePolaczenia.Add(this);
                }
                catch (Exception ex)
                {
                    MenadzerLogu_Add("Próba połączenia z serwerem SQL nie powiodła się.", ex);
                    // Clears the half-built connection and the catalog before the failure time is
                    // stamped; the Polaczony check below then sees no connection and returns
                    // false.
                    Rozlacz();
                    _ostatniaBlednaProbaPolaczenia = DateTime.Now;
                }

                if (Polaczony(bazaDanych))
                    return true;

                // Reached only when the connection ended up unusable, for example after a failed
                // open; the extra Rozlacz leaves _connection null for the next attempt.
                Rozlacz();
                return false;
            }
        }

        /// <summary>
        /// Closes and disposes the current connection, clears both connection fields and removes
        /// this object from the list of established connections; calling it with no connection
        /// returns at once.
        /// </summary>
        public void Rozlacz()
        {
            //czasami dzieje sie, ze connection jest nullem i nie dane jest wykonac zamykania bo klops z wywolaniem metod poza referencja
            if (_connection == null)
                return;

            try
            {
                // Close runs only on a connection that is not already closed; Dispose follows in
                // every case.
                if (_connection.State != ConnectionState.Closed)
                    _connection.Close();

                _connection.Dispose();
            }
            catch (Exception ex)
            {
                MenadzerLogu_Add("Nie udało się prawidłowo zakończyć połączenia z serwerem SQL.", ex);
            }
            finally
            {
                // Cleared in finally so the object never keeps a reference to a connection whose
                // close or dispose threw.
                _connection = null;
                _connectedBase = null;
            }

            // The list is checked first so Rozlacz can be called repeatedly, for example twice
            // from a failed Polacz.
            if (MenadzerPolaczen.Instance.NawiazanePolaczenia.Contains(this))
                MenadzerPolaczen.Instance.NawiazanePolaczenia.Remove(this);
        }

        /// <summary>
        /// The text-command wrappers bind to the current _connection and do not connect on their
        /// own; a null or closed connection surfaces as a failure inside the chosen executor, which
        /// logs it and returns Int32.MinValue or null.
        /// </summary>
        public int ExecuteNonQuery(string commandSQL)
        {
            return ExecuteNonQuery(PrzygotujPolecenieSql(commandSQL));
        }

        public object ExecuteScalar(string commandSQL)
        {
            return GetScalar(PrzygotujPolecenieSql(commandSQL));
        }

        public System.Data.DataSet ExecuteQuery(string commandSQL)
        {
            return GetDataSet(PrzygotujPolecenieSql(commandSQL));
        }

        public System.Data.DataTable ExecuteQueryTable(string commandSQL)
        {
            return GetDataTable(PrzygotujPolecenieSql(commandSQL));
        }

        /// <summary>
        /// Tworzy ConnectionString do serwera, w razie potrzeby pytając o login i hasło
        /// </summary>
        /// <param name="pytaj">Informuje o koniecznoci wyswietlenia okna z pytaniem o dane autoryzacyjne, wywolane zostanie gdy typAutoryzacji = taAutoryzacjaZPytaniem</param>
        /// <param name="bazaDanych">baza danych na serwerze</param>
        /// <returns>zwaraca ConnectionString z hasłem jesli potrzeba</returns>
        public string UtworzConnectionString(bool pytaj, string bazaDanych)
        {
            // Same branch structure as Polacz, but nothing is opened and every string carries
            // Timeout=1800 for the connection timeout.
            if (_autoryzacja.TypAutoryzacji == TypAutoryzacjiSQL.taAutoryzacjaZPytaniem || _autoryzacja.TypAutoryzacji == TypAutoryzacjiSQL.taAutoryzacjaSQL)
            {
                if ((_autoryzacja.TypAutoryzacji == TypAutoryzacjiSQL.taAutoryzacjaZPytaniem && string.IsNullOrEmpty(_autoryzacja.AutoryzacjaHasloSQL)) || string.IsNullOrEmpty(_autoryzacja.AutoryzacjaUzytkownikSQL))
                {
                    // With pytaj false, missing credentials give null instead of a dialog, so
                    // callers can test for null to avoid UI.
                    if (!pytaj)
                        return null;

                    InputLoginIHaslo ilih = new InputLoginIHaslo(Lang.GetMsg("WprowadzLoginIHasloDoSerweraMsSQL"));
                
                    if (ilih.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                        return null;

                    _autoryzacja.AutoryzacjaHasloSQL = ilih.Haslo;
                    _autoryzacja.AutoryzacjaUzytkownikSQL = ilih.Login;

                    //DOC:INTERFACE:POWTORZONY: 2/4
                    return string.Format("Pooling=true;Data Source={0};Persist Security Info=True;{1}User ID={2};password={3}; Timeout=1800", this._adres, (bazaDanych != null) ? "Initial Catalog=" + bazaDanych + ";" : "", _autoryzacja.AutoryzacjaUzytkownikSQL, _autoryzacja.AutoryzacjaHasloSQL);
                }
                else if (_autoryzacja.TypAutoryzacji == TypAutoryzacjiSQL.taAutoryzacjaSQL)
                {
                    //DOC:INTERFACE:POWTORZONY: 2/4
                    return string.Format("Pooling=true;Data Source={0};Persist Security Info=True;{1}User ID={2};password={3}; Timeout=1800", this._adres, (bazaDanych != null) ? "Initial Catalog=" + bazaDanych + ";" : "", _autoryzacja.AutoryzacjaUzytkownikSQL, _autoryzacja.AutoryzacjaHasloSQL);
                }
            }

            // Windows-authentication string, returned whenever neither branch above returned.
            return string.Format("Pooling=true;Data Source={0};{1}Integrated Security=SSPI; Timeout=1800", this._adres, (bazaDanych != null) ? "Initial Catalog=" + bazaDanych + ";" : "");
        }

        /// <summary>
        /// Writes the concrete type name as the typSerwera attribute and the name, address and
        /// authorization as child nodes; the connection and its state are not written.
        /// </summary>
        void IXmlSerializable.Serialize(XmlSerializer doc, System.Xml.XmlNode node)
        {
            doc.CreateAttribute(node, "typSerwera", GetType().ToString());
            doc.CreateNode(node, "nazwaSerwera", _nazwaSerwera);
            doc.CreateNode(node, "adres", _adres);
            doc.CreateNode(node, "autoryzacja", _autoryzacja);
        }

        //DOC:SERIALIZABLE
        //DOC:INTERFACE:POWTORZONY: 3/4
        public static ISerwerDanych Deserialize(object parentObject, XmlSerializer doc, System.Xml.XmlNode node)
        {
            if (doc == null || node == null)
                return null;

            return new SerwerDanychMsSQL(doc.GetAsString(node, "nazwaSerwera"), doc.GetAsString(node, "adres"), SerwerDanychMsSQLAutoryzacja.Deserialize(null, doc, doc.GetChild(node, "autoryzacja")));
        }
        
        /// <summary>
        /// Walks the child elements directly; unknown elements are ignored, missing ones leave
        /// their argument null, and when a name repeats the last element wins.
        /// </summary>
        public static SerwerDanychMsSQL Deserialize(System.Xml.XmlNode node)
        {
            if (node == null)
                return null;

            string nazwaSerwera = null, adres = null;         
            SerwerDanychMsSQLAutoryzacja autoryzacja = null;
            foreach (System.Xml.XmlNode childNode in node.ChildNodes)
            {
                switch (childNode.Name)
                {
                    case "nazwaSerwera":
                        nazwaSerwera = childNode.InnerText;
                        break;

                    case "adres":
                        adres = childNode.InnerText;
                        break;

                    case "autoryzacja":
                        autoryzacja = SerwerDanychMsSQLAutoryzacja.Deserialize(childNode);
                        break;
                }
            }

            return new SerwerDanychMsSQL(nazwaSerwera, adres, autoryzacja);
        }

        #region Procedury wstepnego przygotowywania komendow SQL

        /// <summary>
        /// Funkcja pomocnicza przygotowujaca SqlCommand dla procedury skladowanej
        /// </summary>
        /// <param name="commandName">Polecenie procedura SQL</param>
        /// <returns>Gotowy obiekt SqlCommand</returns>
        public SqlCommand PrzygotujProcedureSql(string commandName)
        {
            return new SqlCommand(commandName, _connection)
            {
                CommandType = CommandType.StoredProcedure
            }; 
        }

        /// <summary>
        /// Funkcja pomocnicza przygotowujaca SqlCommand z PrzygotujPolecenieSql
        /// </summary>
        /// <param name="command"></param>
        /// <returns></returns>
        public SqlCommand PrzygotujPolecenieSql(string command)
        {
            return new SqlCommand(command, _connection) 
            { 
                CommandTimeout = 300, 
                CommandType = CommandType.Text
            };
        }

        #endregion


        #region Pobieranie danych bazowych na podstawie SqlCommand

        /// <summary>
        /// Fills a new DataSet through a data adapter and disposes the command in all cases, so a
        /// command passed here cannot be executed again. On failure it logs the command with the
        /// exception, shows an error dialog if WyswietlajBledySQL allows it, and returns null.
        /// </summary>
        public DataSet GetDataSet(SqlCommand cmd)
        {
            DataSet ds = new DataSet();

            using (SqlDataAdapter sda = new SqlDataAdapter(cmd))
            {
                try
                {
                    sda.Fill(ds);
                }
                catch (Exception ex)
                {
                    MenadzerLogu_Add("Próba wykonania zapytania (GetDataSet) nie powiodła się.", cmd, ex);

                    if (WyswietlajBledySQL()) Komunikaty.ShowError(Lang.GetMsg("BladSQL"), ex);
                    return null;
                }
                finally
                {
                    cmd.Dispose();
                }
            }

            return ds;
        }

        /// <summary>
        /// Returns the first result table, or null when the query failed or produced no result set.
        /// </summary>
        public DataTable GetDataTable(SqlCommand cmd)
        {
            DataSet ds = GetDataSet(cmd);

            if (ds == null || ds.Tables.Count == 0)
                return null;

            return ds.Tables[0];
        }

        /// <summary>
        /// Returns the single cell of a one-row, one-column result; any other shape gives null, for
        /// example two rows or a row with two columns. A SQL NULL comes back as DBNull.Value, which
        /// callers must tell apart from the null used for failure.
        /// </summary>
        public object GetScalar(SqlCommand cmd)
        {
            DataTable boxedScalar = GetDataTable(cmd);

            if (!(boxedScalar != null && boxedScalar.Rows.Count == 1 && boxedScalar.Columns.Count == 1))
                return null;

            return boxedScalar.Rows[0][0];
        }



        #endregion

        #region Wykonanie poleceania na podstawie obiektu SqlCommand

        /// <summary>
        /// Metoda wykonuje polecenie znajdujace sie w obiekcie SqlCommand
        /// </summary>
        public int ExecuteNonQuery(SqlCommand cmd)
        {
            // Always logs failures.
            return ExecuteNonQuery(cmd, true);
        }

        /// <summary>
        /// Int32.MinValue marks a failed execution, which keeps it apart from the -1 that
        /// SqlCommand.ExecuteNonQuery returns for statements with no affected-row count. logujBledy
        /// controls only logging; the error dialog still depends on WyswietlajBledySQL, and the
        /// command is disposed either way.
        /// </summary>
        public int ExecuteNonQuery(SqlCommand cmd, bool logujBledy)
        {
            int outInteger = Int32.MinValue;

            try
            {
                outInteger = cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                if (logujBledy)
                {
                    MenadzerLogu_Add("Próba wykonania zapytania (ExecuteNonQuery) nie powiodła się.", cmd, ex);
                }

                if (WyswietlajBledySQL()) Komunikaty.ShowError(Lang.GetMsg("BladSQL"), ex);//DOC:SWIADOMIE 2/2
            }
            finally
            {
                cmd.Dispose();
            }
            return outInteger;
        }

        /// <summary>
        /// Wykonuje wskazane polecenie (SqlCommand cmd) na serwerze i zwraca DataTable
        /// </summary>
        /// <param name="cmd">Polecenie w formie obiektu</param>
        /// <returns>DataTable jesli bylo wynik w postaci tabeli z wiersza poleceniach SELECT*FROM</returns>
        public DataTable ExecuteReader(SqlCommand cmd)
        {
            try
            {
                DataSet ds = new DataSet();
                SqlDataAdapter sda = new SqlDataAdapter(cmd);
                sda.Fill(ds);

                if (ds.Tables.Count > 0)
                    return ds.Tables[0];
            }
            catch (Exception ex)
            {
                MenadzerLogu_Add("Próba wykonania zapytania (ExecuteNonQuery) nie powiodła się.", cmd, ex);

                if (WyswietlajBledySQL()) Komunikaty.ShowError(Lang.GetMsg("BladSQL"), ex);//DOC:SWIADOMIE 2/2
                return null;
            }
            finally
            {
                cmd.Dispose();
            }

            return null;
        }

        #endregion

        /// <summary>
        /// Lets the server appear by its name in lists and combo boxes.
        /// </summary>
        public override string ToString()
        {
            return _nazwaSerwera;
        }

        #region Funkcje pomocnicze

        /// <summary>
        /// Both logging helpers record errors under this class's type; the overload taking a
        /// command also passes the failing SqlCommand to the log.
        /// </summary>
        private static void MenadzerLogu_Add(string opisBledu, Exception ex)
        {
            Log.Add(typeof(SerwerDanychMsSQL), Lib.LogObjects.Kategoria.Error, opisBledu, ex);
        }

        private static void MenadzerLogu_Add(string opisBledu, SqlCommand cmd, Exception ex)
        {
            Log.Add(typeof(SerwerDanychMsSQL), Lib.LogObjects.Kategoria.Error, opisBledu, cmd, ex);
        }
        
        #endregion

        /// <summary>
        /// Every executor checks this before showing an error dialog; a subclass can override it to
        /// return false and keep failures to logging and null or Int32.MinValue results.
        /// </summary>
        public virtual bool WyswietlajBledySQL() { return true; }
    }



    /// <summary>
    /// Holds the authorization type and the SQL login credentials that SerwerDanychMsSQL uses to
    /// build its connection strings and that the login dialog fills in.
    /// </summary>
    public class SerwerDanychMsSQLAutoryzacja :  Lib.Serializer.IXmlSerializable
    {
        TypAutoryzacjiSQL _typAutoryzacji;
        string _autoryzacjaUzytkownikSQL;
        string _autoryzacjaHasloSQL;

        public TypAutoryzacjiSQL TypAutoryzacji
        {
            get { return _typAutoryzacji; }
            set { _typAutoryzacji = value; }
        }

        public string AutoryzacjaUzytkownikSQL
        {
            get { return _autoryzacjaUzytkownikSQL; }
            set { _autoryzacjaUzytkownikSQL = value; }
        }

        public string AutoryzacjaHasloSQL
        {
            get { return _autoryzacjaHasloSQL; }
            set { _autoryzacjaHasloSQL = value; }
        }



        /// <summary>
        /// Stores the values as given; null credentials are expected for types that do not use a
        /// SQL login and cause a prompt in Polacz for the SQL types.
        /// </summary>
        public SerwerDanychMsSQLAutoryzacja(TypAutoryzacjiSQL typAutoryzacji, string autoryzacjaUzytkownikSQL, string autoryzacjaHasloSQL)
        {
            _typAutoryzacji = typAutoryzacji;
            _autoryzacjaUzytkownikSQL = autoryzacjaUzytkownikSQL;
            _autoryzacjaHasloSQL = autoryzacjaHasloSQL;
        }

        /// <summary>
        /// The user name and the password, passed through Conv.ZakodujHaslo, are written only for
        /// taAutoryzacjaSQL, so prompting and integrated configurations never store credentials and
        /// a prompting server asks again after being reloaded.
        /// </summary>
        public void Serialize(XmlSerializer doc, System.Xml.XmlNode node)
        {
            doc.CreateNode(node, "typAutoryzacji", TypAutoryzacji);
            if (TypAutoryzacji == TypAutoryzacjiSQL.taAutoryzacjaSQL)
            {
                doc.CreateNode(node, "autoryzacjaUzytkownikSQL", _autoryzacjaUzytkownikSQL);
                doc.CreateNode(node, "autoryzacjaHasloSQL", Conv.ZakodujHaslo(_autoryzacjaHasloSQL));
            }
        }

        //DOC:SERIALIZABLE
        public static SerwerDanychMsSQLAutoryzacja Deserialize(object parentObject, XmlSerializer doc, System.Xml.XmlNode node)
        {
            if (doc == null || node == null)
                return null;


            TypAutoryzacjiSQL typAutoryzacji
                = (TypAutoryzacjiSQL)Enum.Parse(typeof(TypAutoryzacjiSQL), doc.GetAsString(node, "typAutoryzacji"));

            // Credentials are read only for taAutoryzacjaSQL, and the stored password goes through
            // Conv.OdkodujHaslo, the counterpart of the call in Serialize.
            return new SerwerDanychMsSQLAutoryzacja(typAutoryzacji,
                typAutoryzacji == TypAutoryzacjiSQL.taAutoryzacjaSQL ? doc.GetAsString(node, "autoryzacjaUzytkownikSQL") : null,
                typAutoryzacji == TypAutoryzacjiSQL.taAutoryzacjaSQL ? Conv.OdkodujHaslo(doc.GetAsString(node, "autoryzacjaHasloSQL")) : null);
        }

        /// <summary>
        /// Reads the children in any order and keeps the last one of each name; the type string
        /// must be present because Enum.Parse throws on null, and for types other than
        /// taAutoryzacjaSQL any stored credentials are discarded.
        /// </summary>
        public static SerwerDanychMsSQLAutoryzacja Deserialize(System.Xml.XmlNode node)
        {
            if (node == null)
                return null;

            string typAutoryzacjiString = null,
                   autoryzacjaUzytkownikSQL = null,
                   autoryzacjaHasloSQL = null;

            foreach (System.Xml.XmlNode childNode in node.ChildNodes)
            {
                switch (childNode.Name)
                {
                    case "typAutoryzacji":
                        typAutoryzacjiString = childNode.InnerText;
                        break;

                    case "autoryzacjaUzytkownikSQL":
                        autoryzacjaUzytkownikSQL = childNode.InnerText;
                        break;

                    case "autoryzacjaHasloSQL":
                        autoryzacjaHasloSQL = childNode.InnerText;
                        break;
                }
            }

            TypAutoryzacjiSQL typAutoryzacji = (TypAutoryzacjiSQL)Enum.Parse(typeof(TypAutoryzacjiSQL), typAutoryzacjiString);

            return new SerwerDanychMsSQLAutoryzacja(typAutoryzacji,
                typAutoryzacji == TypAutoryzacjiSQL.taAutoryzacjaSQL ? autoryzacjaUzytkownikSQL : null,
                typAutoryzacji == TypAutoryzacjiSQL.taAutoryzacjaSQL ? Conv.OdkodujHaslo(autoryzacjaHasloSQL) : null);
           
        }

        /// <summary>
        /// Type, user name and password must all match; the strings are compared case-sensitively
        /// and two null values count as equal.
        /// </summary>
        public bool Porownaj(SerwerDanychMsSQLAutoryzacja autoryzacja)
        {
            return _typAutoryzacji == autoryzacja.TypAutoryzacji &&
                    _autoryzacjaUzytkownikSQL == autoryzacja._autoryzacjaUzytkownikSQL &&
                    _autoryzacjaHasloSQL == autoryzacja._autoryzacjaHasloSQL;
        }
    }
}
