/*
 * Picks OLE DB and MSOLAP provider names and the SQL Server Native Client major version from the
 * Windows registry, and connects to a single MS Access file through OLE DB. MenadzerProviderow
 * looks each value up on first request and keeps it in static fields; a non-empty Force* value
 * overrides the lookup. SerwerDanychMsAccess builds its connection string from GetOLEDBProvider,
 * holds one OleDbConnection, and registers itself in MenadzerPolaczen.Instance.NawiazanePolaczenia
 * while connected. After a failed open it refuses new attempts for a minute. The Execute* methods
 * run text commands on whatever connection is open, so a caller connects first; failures are
 * logged and reported as null or int.MinValue.
 */
namespace Serwery
{
    using System;
    using System.IO;
    using System.Data;
    using System.Data.Common;
    using System.Data.OleDb;
    using System.Data.SqlClient;
    using System.Xml;
    using Lib;
    using Lib.LogObjects;
    using Lib.Serializer;
    using Microsoft.Win32;

    #region MenadzerProviderow

    /// <summary>
    /// Each lookup runs against the registry once and its result is kept in a static field for the
    /// rest of the process, so providers installed later are not seen.
    /// </summary>
    public static class MenadzerProviderow
    {
        /// <summary>
        /// Null means the registry has not been scanned yet; after a scan it always holds a name.
        /// </summary>
        private static string _msolapProvider = null;
        private static string _oledbProvider = null;
        /// <summary>
        /// Null means not yet computed. GetSqlServerNativeClientVersion sets it to zero before
        /// scanning, because the lifted comparison in the parse helper is false while it is null.
        /// </summary>
        private static double? _sqlServerNativeClientVersion = null;
        /// <summary>
        /// Empty means no override. The Force fields are checked before the cache on every call, so
        /// setting one takes effect even after a scan.
        /// </summary>
        private static string _forceMsolapProvider = "";
        private static string _forceOledbProvider = "";

        public static string ForceMSOLAPProvider
        {
            get
            {
                return _forceMsolapProvider;
            }
            set
            {
                _forceMsolapProvider = value;
            }
        }

        public static string ForceOLEDBProvider
        {
            get
            {
                return _forceOledbProvider;
            }
            set
            {
                _forceOledbProvider = value;
            }
        }

        /// <summary>
        /// Zwraca nazwę najnowszego providera MSOLAP zainstalowanego na
        /// komputerze.
        /// </summary>
        public static string GetMSOLAPProvider()
        {
            if (!string.IsNullOrEmpty(_forceMsolapProvider))
                return _forceMsolapProvider;
            if (_msolapProvider != null)
                return _msolapProvider;

            int wersja = 0;
            System.Text.RegularExpressions.Regex re = new System.Text.RegularExpressions.Regex(@"MSOLAP\.([0-9]+)");
            // Fallback name kept when the registry holds neither a CurVer entry nor any numbered
            // MSOLAP key.
            _msolapProvider = "MSOLAP";

            string[] nazwyProviderow = Registry.ClassesRoot.GetSubKeyNames();
            foreach (string nazwaProvidera in nazwyProviderow)
            {
                // The version-independent MSOLAP key wins. Its CurVer default value replaces any
                // numbered name found so far and ends the scan. If the key, CurVer or the value is
                // missing, the scan moves on.
                if (nazwaProvidera.ToUpper() == "MSOLAP")
                {
                    RegistryKey key = Registry.ClassesRoot.OpenSubKey("MSOLAP");
                    if (key == null)
                        continue;
                    key = key.OpenSubKey("CurVer");
                    if (key == null)
                        continue;
                    object value = key.GetValue(null);
                    if (value == null)
                        continue;
                    _msolapProvider = value.ToString();
                    break;
                }

                // Otherwise only names of the form MSOLAP.<number> count, and the highest number
                // is kept. For example, MSOLAP.3, MSOLAP.5 and MSOLAP.4 give MSOLAP.5. Only a
                // strictly greater number replaces the current pick.
                if (!nazwaProvidera.ToUpper().StartsWith("MSOLAP."))
                    continue;

                System.Text.RegularExpressions.Match m = re.Match(nazwaProvidera.ToUpper());
                if (!m.Success)
                    continue;

                int wersjaAktualna = Conv.ToInt32(m.Groups[1]);
                if (wersjaAktualna <= wersja)
                    continue;

                _msolapProvider = nazwaProvidera;
                wersja = wersjaAktualna;
            }

            return _msolapProvider;
        }

        /// <summary>
        /// Zwraca nazwę najnowszego providera OLEDB zainstalowanego na
        /// komputerze.
        /// </summary>
        public static string GetOLEDBProvider()
        {
            if (!string.IsNullOrEmpty(_forceOledbProvider))
                return _forceOledbProvider;
            if (_oledbProvider != null)
                return _oledbProvider;

            string[] nazwyProviderow = Registry.ClassesRoot.GetSubKeyNames();
            // Each Jet OLEDB name not ending in ERRORS overwrites the previous one, so the last in
            // enumeration order is kept. The first Microsoft.ACE.OLEDB. name replaces it and stops
            // the scan.
            foreach (string nazwaProvidera in nazwyProviderow)
            {
                if (nazwaProvidera.ToUpper().StartsWith("MICROSOFT.JET.OLEDB") && !(nazwaProvidera.ToUpper().EndsWith("ERRORS")))
                    _oledbProvider = nazwaProvidera;
                if (nazwaProvidera.ToUpper().StartsWith("MICROSOFT.ACE.OLEDB."))
                {
                    _oledbProvider = nazwaProvidera;
                    break;
                }
            }

            // When neither family is present, the Jet 4.0 name is cached and returned.
            return _oledbProvider ?? (_oledbProvider = "Microsoft.Jet.OLEDB.4.0");
        }

        /// <summary>
        /// Reads CurrentVersion\Version under every subkey starting with SQLNCLI and keeps only the
        /// major number, the part before the first dot. For example, "11.0.2100.60" gives 11. The
        /// cached value is raised only when the new number is larger.
        /// </summary>
        private static void GetSqlServerNativeClientVersionParseKey(string keyName)
        {
            RegistryKey key = Registry.LocalMachine.OpenSubKey(keyName);
            if (key == null)
                return;

            string[] sqlKeys = key.GetSubKeyNames();

            foreach (string s in sqlKeys)
                if (s.StartsWith("SQLNCLI"))
                {
                    RegistryKey subKey = key.OpenSubKey(s);
                    if (subKey == null)
                        continue;
                    subKey = subKey.OpenSubKey("CurrentVersion");
                    if (subKey == null)
                        continue;
                    object value = subKey.GetValue("Version");
                    string version = Conv.ToString(value);
                    if (version.Contains("."))
                        version = version.Substring(0, version.IndexOf(".", StringComparison.Ordinal));
                    int iver = Conv.ToInt32(version, false, 0);
                    if (_sqlServerNativeClientVersion < iver)
                        _sqlServerNativeClientVersion = iver;
                }
        }

        public static double GetSqlServerNativeClientVersion()
        {
            if (_sqlServerNativeClientVersion.HasValue)
                return _sqlServerNativeClientVersion.Value;
            // Must be set before the parse calls (see the field). If no SQLNCLI key is found, the
            // cached result stays zero.
            _sqlServerNativeClientVersion = 0;

            GetSqlServerNativeClientVersionParseKey(@"SOFTWARE\Microsoft\Microsoft SQL Server");
            // Both the native and the 32-bit registry views are scanned, and the larger major
            // version across both is kept.
            GetSqlServerNativeClientVersionParseKey(@"SOFTWARE\Wow6432Node\Microsoft\Microsoft SQL Server");

            return _sqlServerNativeClientVersion.Value;
        }
    }

    #endregion

    #region SerwerDanychMsAccess

    /// <summary>
    /// Obiekt reprezentujący pojedynczą bazę danych MS Access.
    /// </summary>
    [Serializable]
    public class SerwerDanychMsAccess : IXmlSerializable, ISerwerDanych, ISerwer
    {
        private static readonly IManagerJezykow Lang = MenadzerJezykow.ForClass(MenadzerJezykow.Project.ProjektLib, typeof(SerwerDanychMsAccess));

        #region Współdzielone zmienne (getter/setter)

        /// <summary>
        /// Time of the last failed open. MinValue means there is no recent failure. Setting
        /// Lokalizacja resets it, so a new path can be tried at once.
        /// </summary>
        private System.DateTime _ostatniaBlednaProbaPolaczenia = DateTime.MinValue;
        private OleDbConnection _connection;
        public OleDbConnection Connection
        {
            get
            {
                return _connection;
            }
        }

        /// <summary>
        /// Database name passed to the last successful Polacz; null whenever there is no
        /// connection.
        /// </summary>
        private string _connectedBase = null;
        /// <summary>
        /// Stored in collapsed form through Sciezki.Collapse and expanded on every read of
        /// Lokalizacja.
        /// </summary>
        private string _lokalizacja;

        public string Lokalizacja
        {
            get
            {
                return Sciezki.Expand(_lokalizacja);
            }
            set
            {
                _lokalizacja = Sciezki.Collapse(value);
                _ostatniaBlednaProbaPolaczenia = DateTime.MinValue;
            }
        }

        private string _nazwaSerwera;
        #endregion

        #region Konstruktor
        public SerwerDanychMsAccess(string nazwaSerwera, string lokalizacja)
        {
            _nazwaSerwera = nazwaSerwera;
            _lokalizacja = Sciezki.Collapse(lokalizacja);
        }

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
        #endregion

        #region Methody wymagane przez interfejs
        /// <inheritdoc cref="ISerwer.Aktualizuj(ISerwer)"/>
        public void Aktualizuj(ISerwer serwer)
        {
            // Only name and location are copied, and only from another Access server; other
            // ISerwer types are ignored. The open connection is left as it is.
            if (serwer is SerwerDanychMsAccess)
            {
                SerwerDanychMsAccess ser = (SerwerDanychMsAccess)serwer;

                _nazwaSerwera = ser.NazwaSerwera;
                _lokalizacja = Sciezki.Collapse(ser.Lokalizacja);
            }
        }

        /// <inheritdoc cref="ISerwer.Porownaj(ISerwer)"/>
        public bool Porownaj(ISerwer serwer)
        {
            if (serwer == null)
                return false;
            if (!(serwer is SerwerDanychMsAccess))
                return false;

            SerwerDanychMsAccess ser = (SerwerDanychMsAccess)serwer;

            // Identity rests on the location alone, compared case-insensitively; the name is
            // ignored. The other server's path is collapsed again, so both sides are compared in
            // collapsed form.
            return string.Equals(_lokalizacja, Sciezki.Collapse(ser.Lokalizacja), StringComparison.CurrentCultureIgnoreCase);
        }

        /// <inheritdoc cref="ISerwer.Klonuj()"/>
        public ISerwer Klonuj()
        {
            // The clone gets name and location only, with no connection and no failure timestamp.
            return new SerwerDanychMsAccess(_nazwaSerwera, _lokalizacja);
        }

        /// <inheritdoc cref="ISerwer.TestujPolaczenie"/>
        public bool TestujPolaczenie()
        {
            return TestujPolaczenie("MireMex");
        }
        #endregion

        #region Połączenie z serwerem
        public bool TestujPolaczenie(string bazaDanych)
        {
            // Reuses the current connection when it already points at the requested database;
            // otherwise opens a new one.
            return Polaczony(bazaDanych) || Polacz(bazaDanych);
        }

        public bool Polaczony(string bazaDanych)
        {
            // && binds tighter than ||. A null bazaDanych therefore accepts a connection to any
            // database, while a named request needs a recorded database name.
            if (_connection == null || bazaDanych != null && _connectedBase == null)
            {
                return false;
            }
            // Names are compared after trimming and ignoring case.
            if (bazaDanych != null && !_connectedBase.Trim().Equals(bazaDanych.Trim(), StringComparison.CurrentCultureIgnoreCase))
            {
                return false;
            }
            // A connection that exists but is not open is reopened in place. On failure the error
            // is logged, a dialog may be shown, and everything is torn down by Rozlacz, so the
            // final check returns false.
            if (_connection.State != ConnectionState.Open)
            {
                {
                    try
                    {
                        _connection.Open();
                    }
                    catch (Exception e)
                    {
                        MenadzerLogu_Add("Próba odświeżenia połączenia z serwerem SQL nie powiodła się.", e);
                        if (WyswietlajBledySQL()) Komunikaty.ShowError(Lang.GetMsg("BladSQL"), e);
                        Rozlacz();
                    }
                }
            }
            return _connection != null && _connection.State == ConnectionState.Open;
        }

        public bool Polacz(string bazaDanych)
        {
            DateTime teraz = DateTime.Now;
            // Every call made within 60 seconds of a failed attempt returns false without moving
            // the timestamp, so the open is tried again once that minute has passed. The timestamp
            // starts at DateTime.MinValue, so the first attempt is never held back.
            TimeSpan roznica = teraz.Subtract(_ostatniaBlednaProbaPolaczenia);
            if (roznica.TotalSeconds < 60)
            {
                return false;
            }

            // A matching live connection is returned before anything is torn down.
            if (Polaczony(bazaDanych))
                return true;

            Rozlacz();

            string lokalizacja = Lokalizacja;
            {
                string nazwaPliku = Path.GetFileNameWithoutExtension(lokalizacja);
                // Reaching this line needs a non-null bazaDanych. When the file name differs from
                // the requested database, the path is redirected to a sibling file with the same
                // extension. For example, C:\d\Main.mdb with "Other" becomes C:\d\Other.mdb.
                if (nazwaPliku != null && nazwaPliku.ToUpper().Trim() != bazaDanych.ToUpper().Trim())
                    lokalizacja = Path.GetDirectoryName(lokalizacja) + @"\" + bazaDanych + Path.GetExtension(lokalizacja);
            }
            _connection = new OleDbConnection(String.Format("Provider={0};Data Source={1}", MenadzerProviderow.GetOLEDBProvider(), lokalizacja));
            {
                try
                {
                    _connection.Open();
                    _connectedBase = bazaDanych;
                    // Registration happens only after Open succeeds, and Rozlacz removes the entry
                    // again.
                    MenadzerPolaczen.Instance.NawiazanePolaczenia.Add(this);
                }
                catch (Exception e)
                {
                    MenadzerLogu_Add("Próba połączenia z serwerem SQL nie powiodła się.", e);
                    if (WyswietlajBledySQL()) Komunikaty.ShowError(Lang.GetMsg("BladSQL"), e);
                    Rozlacz();
                    // Set after Rozlacz, so the one-minute hold in the check above starts from
                    // this failure.
                    _ostatniaBlednaProbaPolaczenia = DateTime.Now;
                }
            }

            // Re-checks through Polaczony, which also confirms the recorded database name.
            if (!Polaczony(bazaDanych))
            {
                Rozlacz();
                return false;
            }

            return true;
        }

        /// <summary>
        /// Can be called when nothing is open. The fields are cleared in finally even if Close or
        /// Dispose throws, and the server is then removed from the global list.
        /// </summary>
        public void Rozlacz()
        {
            if (_connection == null)
                return;
            try
            {
                if (_connection.State != ConnectionState.Closed)
                    _connection.Close();
                _connection.Dispose();
            }
            catch (Exception e)
            {
                MenadzerLogu_Add("Nie udało się prawidłowo zakończyć połączenia z serwerem MsAccess.", e);
                if (WyswietlajBledySQL()) Komunikaty.ShowError(Lang.GetMsg("BladSQL"), e);
            }
            finally
            {
                _connection = null;
                _connectedBase = null;
            }
            if (MenadzerPolaczen.Instance.NawiazanePolaczenia.Contains(this))
                MenadzerPolaczen.Instance.NawiazanePolaczenia.Remove(this);
        }
        #endregion

        #region Execute*-methody

        /// <inheritdoc cref="ISerwerDanych.ExecuteNonQuery"/>
        public int ExecuteNonQuery(string commandSQL)
        {
            // None of the Execute* methods connects first; the command is bound to the current
            // connection. Each helper disposes the command it receives.
            return ExecuteNonQuery(PrzygotujPolecenieOleDB(commandSQL));
        }

        /// <inheritdoc cref="ISerwerDanych.ExecuteScalar"/>
        public Object ExecuteScalar(string commandSQL)
        {
            return GetScalar(PrzygotujPolecenieOleDB(commandSQL));
        }

        /// <inheritdoc cref="ISerwerDanych.ExecuteQuery"/>

        public DataSet ExecuteQuery(string commandSQL)
        {
            return GetDataSet(PrzygotujPolecenieOleDB(commandSQL));
        }

        public DataTable ExecuteQueryTable(string commandSQL)
        {
            return GetDataTable(PrzygotujPolecenieOleDB(commandSQL));
        }
        #endregion

        #region Serializacja/deserializacja

        /// <summary>
        /// Writes the raw collapsed location, not the expanded property, so the stored path stays
        /// portable.
        /// </summary>
        void IXmlSerializable.Serialize(XmlSerializer doc, XmlNode node)
        {
            doc.CreateAttribute(node, "typSerwera", GetType().ToString());
            doc.CreateNode(node, "nazwaSerwera", _nazwaSerwera);
            doc.CreateNode(node, "lokalizacja", _lokalizacja);
        }

        /// <summary>
        /// Returns null when either argument is null; missing child values are whatever
        /// doc.GetAsString yields.
        /// </summary>
        public static ISerwerDanych Deserialize(object parentObject, XmlSerializer doc, XmlNode node)
        {
            if (doc == null || node == null)
                return null;
            return new SerwerDanychMsAccess(doc.GetAsString(node, "nazwaSerwera"), doc.GetAsString(node, "lokalizacja"));
        }

        /// <summary>
        /// Reads children by element name; unknown elements are ignored, a repeated element
        /// overwrites the earlier one, and a missing one stays null.
        /// </summary>
        public static SerwerDanychMsAccess Deserialize(XmlNode node)
        {
            if (node == null)
                return null;

            string nazwaSerwera = null;
            string lokalizacja = null;
            foreach (XmlNode n in node.ChildNodes)
            {
                switch (n.Name)
                {
                    case "nazwaSerwera":
                        nazwaSerwera = n.InnerText;
                        break;
                    case "lokalizacja":
                        lokalizacja = n.InnerText;
                        break;
                }
            }

            // A leading asterisk stands for the user data folder plus the Ixdavel subfolder, for
            // example "*a.mdb" becomes UserData + "Ixdavel\a.mdb".
            if (lokalizacja != null && lokalizacja.StartsWith("*"))
                lokalizacja = Sciezki.UserData + @"Ixdavel\" + lokalizacja.Substring(1);

            return new SerwerDanychMsAccess(nazwaSerwera, lokalizacja);
        }
        #endregion

        #region private methods


        public OleDbCommand PrzygotujPolecenieOleDB(string command, string nazwaModelu)
        {
            return new OleDbCommand(command, _connection)
            {
                CommandType = CommandType.Text
            };
        }

        /// <summary>
        /// The command is bound to whatever _connection is at creation time; a later Rozlacz or
        /// Polacz does not rebind it.
        /// </summary>
        public OleDbCommand PrzygotujPolecenieOleDB(string command)
        {
            return new OleDbCommand(command, _connection)
            {
                CommandType = CommandType.Text
            };
        }

        /// <summary>
        /// Fills every result set the command returns. On failure it logs and returns null without
        /// showing a dialog. The adapter and command are disposed either way.
        /// </summary>
        public DataSet GetDataSet(OleDbCommand cmd)
        {
            DataSet ds = new DataSet();
            OleDbDataAdapter adr = new OleDbDataAdapter(cmd);
            try
            {
                adr.Fill(ds);
            }
            catch (Exception e)
            {
                MenadzerLogu_Add("Próba wykonania zapytania (GetDataSet) nie powiodła się.", cmd, e);
                return null;
            }
            finally
            {
                adr.Dispose();
                cmd.Dispose();
            }
            return ds;
        }

        /// <summary>
        /// Returns only the first result table, or null when the query failed or produced no
        /// tables.
        /// </summary>
        public DataTable GetDataTable(OleDbCommand cmd)
        {
            DataSet ds = GetDataSet(cmd);

            if (ds == null || ds.Tables.Count == 0)
                return null;

            return ds.Tables[0];
        }

        /// <summary>
        /// Returns the first column of the first row. It returns null both when there are no rows
        /// and when the query fails, so those cases look the same to callers. A database NULL comes
        /// back as DBNull.Value.
        /// </summary>
        public object GetScalar(OleDbCommand cmd)
        {
            OleDbDataReader reader = null;
            try
            {
                reader = cmd.ExecuteReader();
                if (reader != null && reader.Read())
                    return reader[0];
            }
            catch (Exception e)
            {
                MenadzerLogu_Add("Próba wykonania zapytania (GetScalar) nie powiodła się.", cmd, e);
                return null;
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                    reader.Dispose();
                }
                cmd.Dispose();
            }
            return null;
        }

        public int ExecuteNonQuery(OleDbCommand cmd)
        {
            return ExecuteNonQuery(cmd, true);
        }

        /// <summary>
        /// Returns the affected-row count from the provider. int.MinValue marks a failure, so it
        /// can be told apart from 0 and from -1. logujBledy turns off only the log entry; the
        /// dialog still depends on WyswietlajBledySQL.
        /// </summary>
        public int ExecuteNonQuery(OleDbCommand cmd, bool logujBledy)
        {
            try
            {
                return cmd.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                if (logujBledy)
                {
                    MenadzerLogu_Add("Próba wykonania zapytania (ExecuteNonQuery) nie powiodła się.", cmd, e);
                }
                if (WyswietlajBledySQL()) Komunikaty.ShowError(Lang.GetMsg("BladSQL"), e);
                return int.MinValue;
            }
            finally
            {
                cmd.Dispose();
            }
        }

        /// <summary>
        /// Behaves like GetDataTable, except that a failure also shows an error dialog when
        /// WyswietlajBledySQL allows it. The result is null on failure or when no table is
        /// produced.
        /// </summary>
        public DataTable ExecuteReader(OleDbCommand cmd)
        {
            DataSet ds = new DataSet();
            OleDbDataAdapter adr = new OleDbDataAdapter(cmd);
            try
            {
                adr.Fill(ds);
                if (ds.Tables.Count > 0)
                    return ds.Tables[0];
            }
            catch (Exception e)
            {
                MenadzerLogu_Add("Próba wykonania zapytania (ExecuteNonQuery) nie powiodła się.", cmd, e);
                if (WyswietlajBledySQL()) Komunikaty.ShowError(Lang.GetMsg("BladSQL"), e);
                return null;
            }
            finally
            {
                adr.Dispose();
                cmd.Dispose();
            }
            return null;
        }
        #endregion

        public override string ToString()
        {
            return _nazwaSerwera;
        }

        #region Wyswietlanie okna z komunikatami o błędach
        /// <summary>
        /// Every entry is filed under the failed-SQL-query category with this class as source; the
        /// second overload also passes the failing command.
        /// </summary>
        private static void MenadzerLogu_Add(string opisBledu, Exception ex)
        {
            Log.Add(typeof(SerwerDanychMsAccess), Kategoria.NieudaneZapytanieSql, opisBledu, ex);
        }
        private static void MenadzerLogu_Add(string opisBledu, DbCommand cmd, Exception ex)
        {
            Log.Add(typeof(SerwerDanychMsAccess), Kategoria.NieudaneZapytanieSql, opisBledu, cmd, ex);
        }

        /// <summary>
        /// Gate for every error dialog in this class. The base always allows dialogs; a subclass
        /// can override it to silence them while failures are still logged.
        /// </summary>
        public virtual bool WyswietlajBledySQL()
        {
            return true;
        }
        #endregion
    }
    #endregion
}
