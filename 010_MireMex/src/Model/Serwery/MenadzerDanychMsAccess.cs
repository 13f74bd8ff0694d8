/*
 * Implements data-manager operations on top of a Microsoft Access data server reached through OLE
 * DB. It looks up and creates dimension attribute values and business-model objects, saves and
 * reads measure rows in [_dane], and stores model definitions and import projects. It also
 * maintains shared dimensions with their "_ww_" tables, publishes per-model permission tables, and
 * prepares FK import databases. Most operations build a SQL string, get a command from the wrapped
 * server through PrzygotujPolecenieOleDB, and run it with GetScalar, ExecuteNonQuery, GetDataTable
 * or ExecuteReader. Many first attach the server to a named database using the Polaczony-or-Polacz
 * pattern, so the server's current database is shared state that a call may switch. Failures are
 * mostly logged through LogujBlad and signalled by int.MinValue, null or false; a new key is read
 * as MAX(id) right after each insert.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using Lib;
using Lib.LogObjects;
using Serwery;
using MireMex.Managers;
using MireMex.Model.Struktura;

namespace MireMex.Model.Serwery
{
    /// <summary>
    /// Wraps exactly one Access data server, fixed at construction, and implements IMenadzerDanych
    /// on top of it. Methods that take a database name connect to it first. The others (model list,
    /// model rows, import projects, shared-dimension tables) run against whatever database the
    /// server is attached to at that moment, so callers must attach it to the right one beforehand.
    /// </summary>
    public class MenadzerDanychMsAccess : MultilangClass, IMenadzerDanych
    {
        #region Konstruktor
        
        /// <summary>
        /// Set only by the constructor, which accepts only SerwerDanychMsAccess. The cast in the
        /// typed property below therefore always succeeds for objects built here.
        /// </summary>
        private readonly ISerwerDanych _serwerDanych;
        /// <summary>
        /// Aktualniw wykorzystywany serwer danych
        /// </summary>
        public ISerwerDanych SerwerDanych
        {
            get { return _serwerDanych; }
        }

        /// <summary>
        /// Aktualniw wykorzystywany serwer danych
        /// </summary>
        public SerwerDanychMsAccess SerwerDanychMsAccess
        {
            // Returns the same field as SerwerDanych, cast to the Access type so the OLE DB
            // helpers (PrzygotujPolecenieOleDB, GetSchema, Lokalizacja, Rozlacz) can be called
            // without casting at every use.
            get { return (SerwerDanychMsAccess)_serwerDanych; }
        }
        
        /// <summary>
        /// Inicjalizacja obiektu menadżera danych.
        /// </summary>
        /// <param name="serwerDanych">Parametry serwera danych.</param>
        public MenadzerDanychMsAccess(SerwerDanychMsAccess serwerDanych)
        {
            // No connection is opened here; each operation connects on demand through
            // Polaczony/Polacz.
            _serwerDanych = serwerDanych;
        }
        #endregion

        #region Akcje logiki biznesowej

        /// <summary>
        /// Pobiera pojedynczy identyfikator wartości atrybutu wymiaru.
        /// </summary>
        /// <param name="musiIstniec">Informacja, czy w bazie danych istnieje powiązanie z identyfikatorem obiektu modelu biznesowego.</param>
        /// <param name="nazwaSQLBazyModelu">Nazwa SQL bazy danych modelu.</param>
        /// <param name="nazwaSQLAtrybutuWymiaru">Nazwa SQL atrybutu wymiaru.</param>
        /// <param name="wartoscAtrybutuWymiaru">Wartość atrybutu wymiaru.</param>
        /// <param name="typWartosciAtrybutuWymiaru"><see cref="TypWartosci"/>Typ wartości atrybutu wymiaru.</param>
        /// <param name="nazwaSQLNadrzednegoAtrybutuWymiaru">Nazwa SQL nadrzędnego atrybutu wymiaru (dotyczy drzewiastych atrybutów wymiarów).</param>
        /// <param name="identyfikatorNadrzednegAtrybutuWymiaru">Identyfikator atrybutu nadrzędnego (dotyczy drzewiastych atrybutów wymiarów).</param>
        /// <param name="wymiarWspolny">Identyfikator czy dotyczy atrybutu wspólnego.</param>
        /// <param name="modelPosiadaKontroleUprawnien">Identyfikator, czy model posiada zdefiniowaną kontrolę uprawnień.</param>
        /// <returns></returns>
        public int PobierzIdentyfikatorPozycjiAtrybutuWymiaru(bool musiIstniec, string nazwaSQLBazyModelu, string nazwaSQLAtrybutuWymiaru, string wartoscAtrybutuWymiaru, TypWartosci typWartosciAtrybutuWymiaru, string nazwaSQLNadrzednegoAtrybutuWymiaru, int identyfikatorNadrzednegAtrybutuWymiaru, bool wymiarWspolny, bool modelPosiadaKontroleUprawnien)
        {
            // Builds the lookup query. A shared dimension's tables live in the "MireMex" database
            // and carry the "_ww_" prefix, while other attributes live in the model's own database
            // under their plain SQL name.
            string sql = PobierzIdentyfikatorPozycjiAtrybutuWymiaru_PrzygotujZapytanie(wymiarWspolny, nazwaSQLAtrybutuWymiaru, wartoscAtrybutuWymiaru, typWartosciAtrybutuWymiaru, nazwaSQLNadrzednegoAtrybutuWymiaru, identyfikatorNadrzednegAtrybutuWymiaru);
            int przerob = PobierzIdentyfikatorPozycjiAtrybutuWymiaru_WykonajZapytanie(wymiarWspolny ? "MireMex" : nazwaSQLBazyModelu, sql);
            // int.MinValue means no id was obtained, either because no row matched or because the
            // lookup could not connect. When the caller requires the value to already exist,
            // nothing is inserted and the sentinel goes back unchanged.
            if (przerob == int.MinValue && musiIstniec)
                return przerob;
            // Any other number is the id of an existing row, returned without touching the table.
            if (przerob != int.MinValue)
                return przerob;

            // Get-or-create path: the insert text is built with the same value formatting as the
            // lookup, and the insert step returns the new id or int.MinValue.
            sql = PobierzIdentyfikatorPozycjiAtrybutuWymiaru_PrzygotujZapytanieInsert(wymiarWspolny, nazwaSQLAtrybutuWymiaru, wartoscAtrybutuWymiaru, typWartosciAtrybutuWymiaru, nazwaSQLNadrzednegoAtrybutuWymiaru, identyfikatorNadrzednegAtrybutuWymiaru);
            przerob = PobierzIdentyfikatorPozycjiAtrybutuWymiaru_WykonajZapytanieInsert(wymiarWspolny, nazwaSQLBazyModelu, nazwaSQLAtrybutuWymiaru, modelPosiadaKontroleUprawnien, sql);
            return przerob;
        }
        /// <summary>
        /// Builds a "select top 1 id" query matching the attribute table's wartosc column, plus the
        /// parent link for tree attributes. Example: shared attribute "miasto" with the text value
        /// Ab"c gives: select top 1 id from [_ww_miasto] where wartosc = "Ab""c" (with a trailing
        /// space before any parent clause).
        /// </summary>
        private static string PobierzIdentyfikatorPozycjiAtrybutuWymiaru_PrzygotujZapytanie(bool wymiarWspolny, string nazwaSQLAtrybutuWymiaru, string wartoscAtrybutuWymiaru, TypWartosci typWartosciAtrybutuWymiaru, string nazwaSQLNadrzednegoAtrybutuWymiaru, int identyfikatorNadrzednegAtrybutuWymiaru)
        {
            string sql;

            sql = "select top 1 id from ["+(wymiarWspolny?"_ww_":"")+nazwaSQLAtrybutuWymiaru+"] where wartosc = ";
            // Text values are delimited with double quotes, which Access SQL accepts for strings,
            // and each embedded double quote is doubled. Money and floating-point values allow a
            // decimal comma; every other type is parsed as a plain number.
            if (typWartosciAtrybutuWymiaru == TypWartosci.twTekst)
                sql += "\"" + wartoscAtrybutuWymiaru.Replace(@"""", @"""""") + "\" ";
            else if (typWartosciAtrybutuWymiaru == TypWartosci.twMoneta || typWartosciAtrybutuWymiaru == TypWartosci.twLiczbaZmiennoprzecinkowa)
                sql += LiczbaSQL(wartoscAtrybutuWymiaru, true) + " ";
            else
                sql += LiczbaSQL(wartoscAtrybutuWymiaru, false) + " ";
            // A null parent name means the attribute is flat and gets no extra filter. Otherwise
            // the parent link column is "_<parent>_id"; parent "kraj" with id 5 appends: and
            // [_kraj_id] = 5.
            if (nazwaSQLNadrzednegoAtrybutuWymiaru != null)
                sql += "and [_" + nazwaSQLNadrzednegoAtrybutuWymiaru + "_id] = " + identyfikatorNadrzednegAtrybutuWymiaru;
            return sql;
        }
        /// <summary>
        /// Attaches the server to the requested database unless it already is, and returns
        /// int.MinValue only when that fails. A null scalar result is logged first and then still
        /// passed through Conv.ToInt32, so the caller gets whatever that conversion yields for
        /// null.
        /// </summary>
        private int PobierzIdentyfikatorPozycjiAtrybutuWymiaru_WykonajZapytanie(string nazwaBazyDanych, string sql)
        {
            if (SerwerDanychMsAccess.Polaczony(nazwaBazyDanych) || SerwerDanychMsAccess.Polacz(nazwaBazyDanych))
            {
                OleDbCommand cmd = SerwerDanychMsAccess.PrzygotujPolecenieOleDB(sql);
                object id = SerwerDanychMsAccess.GetScalar(cmd);
                if (id == null)
                    LogujBlad("Wystąpił błąd podczas pobierania identyfikatora pozycji atrybutu wymiaru", cmd);
                return Conv.ToInt32(id);

            }
            return int.MinValue;
        }
        /// <summary>
        /// Mirrors the lookup builder so that a value inserted here is found by the same lookup.
        /// Example: attribute "miasto", parent "kraj" with id 5, integer value "12" produces:
        /// insert into [miasto] (wartosc, [_kraj_id]) values (12 ,5).
        /// </summary>
        private static string PobierzIdentyfikatorPozycjiAtrybutuWymiaru_PrzygotujZapytanieInsert(bool wymiarWspolny, string nazwaSQLAtrybutuWymiaru, string wartoscAtrybutuWymiaru, TypWartosci typWartosciAtrybutuWymiaru, string nazwaSQLNadrzednegoAtrybutuWymiaru, int identyfikatorNadrzednegAtrybutuWymiaru)
        {
            string sql;

            sql = "insert into [" + (wymiarWspolny ? "_ww_" : "") + nazwaSQLAtrybutuWymiaru + "] (wartosc";

            // The parent column here and the parent value further down use the same null test.
            // That keeps the column list and the value list the same length.
            if (nazwaSQLNadrzednegoAtrybutuWymiaru != null)
                sql += ", [_" + nazwaSQLNadrzednegoAtrybutuWymiaru + "_id]";

            sql += ") values (";

            // Same formatting rules as the lookup. A number that fails to parse becomes NULL in
            // the values list.
            if (typWartosciAtrybutuWymiaru == TypWartosci.twTekst)
                sql += "\"" + wartoscAtrybutuWymiaru.Replace(@"""", @"""""") + "\" ";
            else if (typWartosciAtrybutuWymiaru == TypWartosci.twMoneta || typWartosciAtrybutuWymiaru == TypWartosci.twLiczbaZmiennoprzecinkowa)
                sql += LiczbaSQL(wartoscAtrybutuWymiaru, true) + " ";
            else
                sql += LiczbaSQL(wartoscAtrybutuWymiaru, false) + " ";

            if (nazwaSQLNadrzednegoAtrybutuWymiaru != null)
                sql += "," + identyfikatorNadrzednegAtrybutuWymiaru;

            sql += ")";
            return sql;
        }
        /// <summary>
        /// Turns numeric text into an invariant-culture SQL literal, or the word NULL when it does
        /// not parse. With przecinekDziesietny, "1234,5" first becomes "1234.5" and gives 1234.5.
        /// Without it, "1234,5" fails, because NumberStyles.Float allows no thousands separator,
        /// and yields NULL. Null input is treated as empty text and also yields NULL.
        /// </summary>
        private static string LiczbaSQL(string wartosc, bool przecinekDziesietny)
        {
            string tekst = wartosc ?? "";
            if (przecinekDziesietny)
                tekst = tekst.Replace(",", ".");
            decimal liczba;
            // Parsing uses decimal and the invariant culture, so the result does not depend on the
            // machine's regional settings. Leading or trailing spaces, a sign and an exponent are
            // accepted; "1e3" parses to 1000.
            if (!decimal.TryParse(tekst, NumberStyles.Float, CultureInfo.InvariantCulture, out liczba))
                return "NULL";
            // Invariant formatting always writes a dot as the decimal separator, which is what
            // Access SQL expects inside a numeric literal.
            return liczba.ToString(CultureInfo.InvariantCulture);
        }
        /// <summary>
        /// Inserts the value, then reads MAX(id) of the same table as the new key. That relies on
        /// AUTOINCREMENT ids growing and on no other row being inserted in between. If the insert
        /// or the MAX read fails, the method logs and returns int.MinValue. A failure in the later
        /// permission step is logged too, but the id already obtained is still returned.
        /// </summary>
        private int PobierzIdentyfikatorPozycjiAtrybutuWymiaru_WykonajZapytanieInsert(bool wymiarWspolny, string nazwaSQLBazyModelu, string nazwaSQLAtrybutuWymiaru, bool modelPosiadaKontroleUprawnien, string zapytanieInsert)
        {
            // pojedynczy identyfikator wartości atrybutu wymiaru
            int przerob = int.MinValue;
            // Declared outside the try so the catch block can log the last command that was
            // prepared.
            OleDbCommand cmd = null;
            try
            {
                string nazwaBazyDanychInsert = wymiarWspolny ? "MireMex" : nazwaSQLBazyModelu;
                if (SerwerDanychMsAccess.Polaczony(nazwaBazyDanychInsert) || SerwerDanychMsAccess.Polacz(nazwaBazyDanychInsert))
                {
                    cmd = SerwerDanychMsAccess.PrzygotujPolecenieOleDB(zapytanieInsert);
                    // ExecuteNonQuery reports failure as int.MinValue. Throwing a bare exception
                    // routes every failure to the single logging point in the catch.
                    if (SerwerDanychMsAccess.ExecuteNonQuery(cmd) == int.MinValue)
                        throw new Exception();
                    // The new id is read from the same table (with the same "_ww_" prefix rule)
                    // that the insert targeted.
                    cmd = SerwerDanychMsAccess.PrzygotujPolecenieOleDB("select max(id) from [" + (wymiarWspolny ? "_ww_" : "") + nazwaSQLAtrybutuWymiaru + "]");
                    object id = SerwerDanychMsAccess.GetScalar(cmd);
                    if (id == null)
                        throw new Exception();
                    przerob = Conv.ToInt32(id);

// Only for models with permission control. Each group holding a row for this attribute whose
// _wartosc_id equals int.MinValue gets a copy of that row pointing at the new value id. Example:
// new id 42 for attribute "miasto" adds a row (group, attribute, 42) per matching group.
if (modelPosiadaKontroleUprawnien)
{
 // This connects to the model database even when the value itself went into "MireMex". After this
 // point the server stays attached to the model database.
 if (SerwerDanychMsAccess.Polaczony(nazwaSQLBazyModelu) || SerwerDanychMsAccess.Polacz(nazwaSQLBazyModelu))
 {
  // The attribute is matched by the nazwa text of [_uprawnienia_atrybutWymiaru], which
  // UprawnieniaModelu_PublikujAtrybutWymiaru fills with the attribute's SQL name. int.MinValue is
  // written into the query as a literal number.
  string sql = string.Format(@"
 INSERT INTO [_uprawnienia_do_atrybutowWymiarow] ([_uprawnienia_grupa_id], [_uprawnienia_atrybutWymiaru_id], [_wartosc_id])
 SELECT 
  [daw].[_uprawnienia_grupa_id], 
  [daw].[_uprawnienia_atrybutWymiaru_id],
  {0}
 FROM 
  [_uprawnienia_atrybutWymiaru] as aw
   INNER JOIN _uprawnienia_do_atrybutowWymiarow as [daw] ON [aw].id = [daw].[_uprawnienia_atrybutWymiaru_id]
 WHERE
  [aw].nazwa = '{1}'
 and [daw].[_wartosc_id] = {2}
 ", przerob, nazwaSQLAtrybutuWymiaru, int.MinValue);
  cmd = SerwerDanychMsAccess.PrzygotujPolecenieOleDB(sql);
  if (SerwerDanychMsAccess.ExecuteNonQuery(cmd) == int.MinValue)
   throw new Exception();
 }
}
                }
            }
            catch (Exception ex)
            {
                // The logged command is whichever was prepared last, so the log shows the step
                // that failed.
                LogujBlad("Wystąpił błąd podczas pobierania identyfikatora pozycji atrybutu wymiaru", cmd, ex);
            }

            return przerob;
        }

        /// <summary>
        /// Pobiera pojedynczy identyfikator obiektu modelu biznesowego.
        /// </summary>
        /// <param name="model">Obiekt modelu.</param>
        /// <param name="wartoscObiektuModeluBiznesowego">Wartość obiektu model biznesowego.</param>
        /// <param name="tylkoJesliNajnizszyWHierarchii">Informacja, czy zwrócić identyfikator tylko wtedy, gdy obiekt modelu biznesowego jest najniższym obiektem modelu biznesowego w hierarchii.</param>
        /// <returns></returns>
        public int PobierzIdentyfikatorObiektuModeluBiznesowego(Model model, string wartoscObiektuModeluBiznesowego, bool tylkoJesliNajnizszyWHierarchii)
        {
            // pojedynczy identyfikator atrybutu model modelu biznesowego.
            int przerob = int.MinValue;
            // Looks up the first [_model] row whose wartosc equals the given text, quoted like
            // text attribute values. It returns int.MinValue without querying when the model
            // database cannot be attached.
            if (SerwerDanychMsAccess.Polaczony(model.NazwaSQLBazy) || SerwerDanychMsAccess.Polacz(model.NazwaSQLBazy))
            {
                // gdy ma znaleźć jedynie najniższy w hierarchii, to sprawdź czy istnieje
                string sql = String.Format(@"SELECT top 1 id from [_model] WHERE wartosc = ""{0}""", wartoscObiektuModeluBiznesowego.Replace(@"""", @""""""));
                OleDbCommand cmd = SerwerDanychMsAccess.PrzygotujPolecenieOleDB(sql);
                object id = SerwerDanychMsAccess.GetScalar(cmd);
                // Leaf-only mode: counts [_model] rows whose [_model_id] points at the found id.
                // Any child rows mean the object is not lowest in the hierarchy, and int.MinValue
                // is returned. Example: found id 7 with two rows where [_model_id] = 7 gives a
                // count of 2, so the method returns int.MinValue.
                if (tylkoJesliNajnizszyWHierarchii)
                {
                    sql = String.Format(@"SELECT count(*) as ilosc from [_model] WHERE [_model_id] = {0}", id);
                    cmd = SerwerDanychMsAccess.PrzygotujPolecenieOleDB(sql);
                    object id2 = SerwerDanychMsAccess.GetScalar(cmd);
                    if (Conv.ToInt32(id2) != 0)
                        return przerob;
                }
                if (id == null)
                    LogujBlad("Wystąpił błąd podczas próby utworzenia tabeli danych modelu.", cmd);
                // The found id, converted through Conv.ToInt32, is the result when leaf mode is
                // off or the object has no children.
                przerob = Conv.ToInt32(id);
            }
            return przerob;
        }
        
        /// <summary>
        /// Pobiera wszystkie identyfikatory podanej tabeli.
        /// </summary>
        /// <param name="model">Model.</param>
        /// <param name="nazwaTabeli">Nazwa tabeli.</param>
        /// <returns></returns>
        public List<int> PobierzIdentyfikatoryTabeli(Model model, string nazwaTabeli)
        {
            // Reads the id column of every row of the given table in the model's database. The
            // name is inserted without brackets, so it must already be valid SQL as passed. The
            // result is null when no connection can be made or an exception is caught, but an
            // empty list when the table simply has no rows.
            OleDbCommand cmd = null;
            try
            {
                if (SerwerDanychMsAccess.Polaczony(model.NazwaSQLBazy) || SerwerDanychMsAccess.Polacz(model.NazwaSQLBazy))
                {
                    string sql = String.Format(@"SELECT id FROM {0}", nazwaTabeli);
                    cmd = SerwerDanychMsAccess.PrzygotujPolecenieOleDB(sql);
                    // The reader comes straight from the command rather than a server helper. Any
                    // error it raises is therefore caught by this method's catch and logged with
                    // the command.
                    OleDbDataReader rdr = cmd.ExecuteReader();
                    List<int> przerob = new List<int>();
                    while ((rdr != null) && (rdr.Read()))
                        przerob.Add(Conv.ToInt32(rdr["id"]));
                    // The reader is closed before returning so the connection can run further
                    // commands; an open reader holds it.
                    if (rdr != null)
                    {
                        rdr.Close();
                        rdr.Dispose();
                    }
                    return przerob;
                }
            }
            catch (Exception ex)
            {
                LogujBlad("Wystąpił błąd podczas próby pobrania identyfikatorów tabeli.", cmd, ex);
            }
            return null;
        }

        /// <summary>
        /// Existence is judged by whether the count(*) query returns any row, not by the count's
        /// value. An existing but empty table still yields one row, so the result is true. The
        /// table name is appended without brackets.
        /// </summary>
        public bool CzyObiektDanychIstnieje(string nazwaBazyDanych, string nazwaTabeli)
        {
            if (SerwerDanychMsAccess.Polaczony(nazwaBazyDanych) || SerwerDanychMsAccess.Polacz(nazwaBazyDanych))
            {
                DataSet ds = SerwerDanychMsAccess.ExecuteQuery("SELECT count(*) FROM " + nazwaTabeli);
                return ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0;
            }
            return false;
        }
        /// <summary>
        /// Deletes every [_dane] row that matches all the given attribute ids, joined with " and ".
        /// Example: {"miasto": 3, "rok": 2} gives: delete from [_dane] where [_miasto_id] = 3 and
        /// [_rok_id] = 2. No connect step is made, so it runs against the database the server is
        /// currently attached to. It returns false only when the delete itself fails.
        /// </summary>
        public bool UsunDanePowiazane(Model model, Dictionary<string, int> listaIdentyfikatorow)
        {
            SeparatedStringsBuilder ssb = new SeparatedStringsBuilder(" and ");
            foreach (var key in listaIdentyfikatorow.Keys)
                ssb.Add("[_" + key + "_id] = " + listaIdentyfikatorow[key]);
            OleDbCommand cmd = SerwerDanychMsAccess.PrzygotujPolecenieOleDB("delete from [_dane] where " + ssb);
            if (SerwerDanychMsAccess.ExecuteNonQuery(cmd) == int.MinValue)
            {
                LogujBlad("Wystąpił błąd podczas usuwania danych powiązanych z obiektem wymiaru.", cmd);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Within the [_dane] rows matching the given attribute ids, marks rows holding the highest
        /// [_wersja] as current (1) and every other version as not current (0). Example: versions
        /// 1, 2 and 3 for {"miasto": 3} give a maximum of 3; version-3 rows get 1, and versions 1
        /// and 2 get 0.
        /// </summary>
        public void PoprawAktualnoscWymiaruWersja(string nazwaSQLBazyModelu, Dictionary<string, int> identyfikatoryAtrybutowPowiazanych)
        {
            if (SerwerDanychMsAccess.Polaczony(nazwaSQLBazyModelu) || SerwerDanychMsAccess.Polacz(nazwaSQLBazyModelu))
            {
                SeparatedStringsBuilder ssb = new SeparatedStringsBuilder(" and ", "select max([_wersja]) from [_dane] where 1 = 1");
                // The same id filter is rebuilt for each of the three statements, so the maximum
                // search and both updates cover exactly the same set of rows.
                foreach (string n in identyfikatoryAtrybutowPowiazanych.Keys)
                {
                    string atrybut = n;
                    ssb.Add("[_{0}_id] = {1}", atrybut, identyfikatoryAtrybutowPowiazanych[atrybut]);
                }
                OleDbCommand cmd = SerwerDanychMsAccess.PrzygotujPolecenieOleDB(ssb.ToString());
                object wersja = SerwerDanychMsAccess.GetScalar(cmd);
                int wersjaInt = Conv.ToInt32(wersja, false, 1);
                // The rows at the maximum version are set current first, then all others are
                // cleared. Both updates use the same wersjaInt value.
                ssb = new SeparatedStringsBuilder(" and ", "update [_dane] set [_wersja_aktualna] = 1 where [_wersja] = {0}", wersjaInt);
                foreach (string n in identyfikatoryAtrybutowPowiazanych.Keys)
                {
                    string atrybut = n;
                    ssb.Add("[_{0}_id] = {1}", atrybut, identyfikatoryAtrybutowPowiazanych[atrybut]);
                }
                cmd = SerwerDanychMsAccess.PrzygotujPolecenieOleDB(ssb.ToString());
                int i = SerwerDanychMsAccess.ExecuteNonQuery(cmd);
                // Update failures are only logged; the method returns nothing, so callers cannot
                // detect them.
                if (i == int.MinValue)
                    LogujBlad("Wystąpił błąd podczas ustalania aktualnej wersji", cmd);
                ssb = new SeparatedStringsBuilder(" and ", "update [_dane] set [_wersja_aktualna] = 0 where [_wersja] <> {0}", wersjaInt);
                foreach (string n in identyfikatoryAtrybutowPowiazanych.Keys)
                {
                    string atrybut = n;
                    ssb.Add("[_{0}_id] = {1}", atrybut, identyfikatoryAtrybutowPowiazanych[atrybut]);
                }
                cmd = SerwerDanychMsAccess.PrzygotujPolecenieOleDB(ssb.ToString());
                i = SerwerDanychMsAccess.ExecuteNonQuery(cmd);
                if (i == int.MinValue)
                    LogujBlad("Wystąpił błąd podczas ustalania aktualnej wersji", cmd);
            }
        }
        /// <summary>
        /// Upserts one measure row in [_dane]: it tries an UPDATE keyed by model object and
        /// attribute ids, and INSERTs when no row was affected. It returns false when no connection
        /// can be made, when the insert fails, or when the update reports anything other than 0 or
        /// 1 rows, which includes the int.MinValue failure value.
        /// </summary>
        public bool ZapisywanieDanych_ZapiszWiersz(Model model, Dictionary<AtrybutWymiaru, int> atrybutyWymiarow, int identyfikatorObiektuModelu, Dictionary<Measure, object> miary)
        {
            if (SerwerDanychMsAccess.Polaczony(model.NazwaSQLBazy) || SerwerDanychMsAccess.Polacz(model.NazwaSQLBazy))
            {
                // przygotowanie klauzuli where
                SeparatedStringsBuilder where = new SeparatedStringsBuilder(" and ", "1=1");
                // The [_model_id] key applies only when the business model is in use; otherwise
                // rows are keyed by attributes alone.
                if (!model.ModelBiznesowyNiewykorzystywany)
                    where.Add("[_model_id] = " + identyfikatorObiektuModelu);
                // In a versioned model, the attribute named "wersja" is stored directly in
                // [_wersja] rather than in a "_wersja_id" link column. Example: {miasto: 3,
                // wersja: 2} gives [_miasto_id] = 3 and [_wersja] = 2.
                foreach (AtrybutWymiaru atrybut in atrybutyWymiarow.Keys)
                    if (model.PosiadaWersjonowanieMiar && atrybut.NazwaSQL == "wersja")
                        where.Add("[_wersja] = " + atrybutyWymiarow[atrybut]);
                    else
                        where.Add("[_" + atrybut.NazwaSQL + "_id] = " + atrybutyWymiarow[atrybut]);
                // przygotowanie listy par przypisań kolejnych miar
                SeparatedStringsBuilder update = new SeparatedStringsBuilder(",");
                // One "[name] = literal" pair per measure, joined by commas. Literal formatting
                // comes from KonwertujWartoscDoFormatuSQL, so missing values follow the
                // configuration flags.
                foreach (Measure miara in miary.Keys)
                    update.Add("[" + miara.NazwaSQL + "] = " + KonwertujWartoscDoFormatuSQL(miary, miara));
                // Próba zaktualizowania wiersza danych. Jeżeli to się nie uda, to dodaj nowy rekord.
                OleDbCommand cmd = SerwerDanychMsAccess.PrzygotujPolecenieOleDB("UPDATE [_dane] SET " + update + " WHERE " + where);
                int i = SerwerDanychMsAccess.ExecuteNonQuery(cmd);
                // Zero affected rows means no row exists yet for this key combination, so a new
                // row is inserted with the same keys and measures.
                if (i == 0)
                {
                    // przygotowanie klauzuli insert
                    SeparatedStringsBuilder ssbMiaraNazwy = new SeparatedStringsBuilder(",");
                    SeparatedStringsBuilder ssbMiaraWartosci = new SeparatedStringsBuilder(",");
                    // Column names and values are added to their two builders in lockstep, so each
                    // column in the INSERT lines up with its value.
                    if (!model.ModelBiznesowyNiewykorzystywany)
                    {
                        ssbMiaraNazwy.Add("[_model_id]");
                        ssbMiaraWartosci.Add(identyfikatorObiektuModelu.ToString(CultureInfo.InvariantCulture));
                    }
                    foreach (AtrybutWymiaru atrybut in atrybutyWymiarow.Keys)
                        if (model.PosiadaWersjonowanieMiar && atrybut.NazwaSQL == "wersja")
                        {
                            // A new versioned row always starts as current (1).
                            // PoprawAktualnoscWymiaruWersja below then recomputes the flag for the
                            // whole group.
                            ssbMiaraNazwy.Add("[_wersja]");
                            ssbMiaraWartosci.Add(atrybutyWymiarow[atrybut].ToString(CultureInfo.InvariantCulture));
                            ssbMiaraNazwy.Add("[_wersja_aktualna]");
                            ssbMiaraWartosci.Add("1");
                        }
                        else
                        {
                            ssbMiaraNazwy.Add("[_" + atrybut.NazwaSQL + "_id]");
                            ssbMiaraWartosci.Add(atrybutyWymiarow[atrybut].ToString(CultureInfo.InvariantCulture));
                        }
                    foreach (Measure miara in miary.Keys)
                    {
                        ssbMiaraNazwy.Add("[" + miara.NazwaSQL + "]");
                        ssbMiaraWartosci.Add(KonwertujWartoscDoFormatuSQL(miary, miara));
                    }
                    cmd = SerwerDanychMsAccess.PrzygotujPolecenieOleDB("INSERT INTO [_dane] (" + ssbMiaraNazwy + ") VALUES (" + ssbMiaraWartosci + ")");
                    if (SerwerDanychMsAccess.ExecuteNonQuery(cmd) == int.MinValue)
                    {
                        LogujBlad("Wystąpił błąd podczas zapisywania wiersza danych do modelu świata zmiennych.", cmd);
                        return false;
                    }

                    // Collects ids only for the attributes listed in
                    // model.AtrybutyWymiarowWWersjonowaniuMiar. That list defines which rows count
                    // as one version group in the recompute.
                    Dictionary<string, int> atrybutyWymiarowWVersjonowaniuMiar = new Dictionary<string, int>();
                    foreach (string nazwaAtrybutu in model.AtrybutyWymiarowWWersjonowaniuMiar)
                        foreach (AtrybutWymiaru atrybut in atrybutyWymiarow.Keys)
                            if (atrybut.NazwaSQL == nazwaAtrybutu)
                                atrybutyWymiarowWVersjonowaniuMiar.Add(nazwaAtrybutu, atrybutyWymiarow[atrybut]);
                    // The current-version recompute runs only after an insert. An update of an
                    // existing row leaves the [_wersja_aktualna] flags as they were.
                    if (model.PosiadaWersjonowanieMiar)
                        PoprawAktualnoscWymiaruWersja(model.NazwaSQLBazy, atrybutyWymiarowWVersjonowaniuMiar);
                }
                else if (i != 1)
                {
                    LogujBlad("Wystąpił błąd podczas zapisywania wiersza danych do modelu świata zmiennych.", cmd);
                    return false;
                }
                return true;
            }
            return false;
        }
        /// <summary>
        /// Turns one measure value into a SQL literal according to the measure's value type.
        /// Missing values become 0 when either configuration flag is set, otherwise NULL. The ==
        /// tests compare references; DBNull.Value and Type.Missing are single shared instances, so
        /// the comparison finds them.
        /// </summary>
        private string KonwertujWartoscDoFormatuSQL(Dictionary<Measure, object> miary, Measure m)
        {
            object value = miary[m];
            if (value == null || value == DBNull.Value || value == Type.Missing)
                value = MenadzerKonfiguracji.Instance.Consts.TraktujPusteKomorkiJako0 || MenadzerKonfiguracji.Instance.Consts.StosujKonwersjeTypow ? (object)0 : null;
            string sqlValue = "";
            switch (m.TypWartosci)
            {
                case TypWartosci.twLiczbaZmiennoprzecinkowa:
                    // Doubles are written in the invariant culture, so 2.5 becomes "2.5"
                    // regardless of regional settings.
                    sqlValue = value == null ? "NULL" : Conv.ToDouble(value, false, 0).ToString(CultureInfo.InvariantCulture).Replace(",", ".");
                    break;
                case TypWartosci.twLiczba:
                    // Whole numbers are rounded away from zero: 2.5 becomes "3", -2.5 becomes
                    // "-3", and 2.4 becomes "2".
                    sqlValue = value == null ? "NULL" : Math.Round(Conv.ToDouble(value, false, 0), 0, MidpointRounding.AwayFromZero).ToString(CultureInfo.InvariantCulture);
                    break;
                case TypWartosci.twMoneta:
                    // Money is rounded to two places away from zero, and trailing zeros are not
                    // written: 3.14159 becomes "3.14", and 1.10 becomes "1.1".
                    sqlValue = value == null ? "NULL" : Math.Round(Conv.ToDouble(value, false, 0), 2, MidpointRounding.AwayFromZero).ToString(CultureInfo.InvariantCulture).Replace(",", ".");
                    break;
                case TypWartosci.twTekst:
                    // Text uses single quotes with embedded quotes doubled, so the value it's is
                    // written as 'it''s'. Any value type not listed leaves the empty string.
                    sqlValue = value == null ? "NULL" : "'" + value.ToString().Replace("'", "''") + "'";
                    break;
            }
            return sqlValue;
        }
        /// <summary>
        /// Reads one measure of one [_dane] row, with a WHERE clause built like the one in
        /// ZapisywanieDanych_ZapiszWiersz. It returns the raw scalar, or null when the model
        /// database cannot be attached. The "wersja" name is matched case-insensitively here.
        /// </summary>
        public object OdczytywanieDanych_OdczytajWiersz(Model model, Dictionary<AtrybutWymiaru, int> atrybutyWymiarow, int identyfikatorModelu, Measure miara)
        {
            // przygotowanie klauzuli where
            SeparatedStringsBuilder where = new SeparatedStringsBuilder(" and ", model.ModelBiznesowyNiewykorzystywany ? "1 = 1" : "[_model_id] = " + identyfikatorModelu);
            foreach (AtrybutWymiaru atrybut in atrybutyWymiarow.Keys)
            {
                if (model.PosiadaWersjonowanieMiar && atrybut.NazwaSQL.ToLower() == "wersja")
                {
                    // Under global versioning, an int.MinValue version means "the current one":
                    // the row flagged [_wersja_aktualna] <> 0 is read. Any other version number
                    // selects that exact [_wersja].
                    if (Conv.ToInt32(atrybutyWymiarow[atrybut]) == int.MinValue && model.RodzajWersjonowaniaMiar == RodzajWersjonowaniaMiar.WersjonowanieGlobalne)
                        where.Add("[_wersja_aktualna] <> 0");
                    else
                        where.Add("[_" + atrybut.NazwaSQL + "] = " + atrybutyWymiarow[atrybut]);
                }
                else
                    where.Add("[_" + atrybut.NazwaSQL + "_id] = " + atrybutyWymiarow[atrybut]);
            }
            // przygotowanie listy par przypisań kolejnych miar
            if (SerwerDanychMsAccess.Polaczony(model.NazwaSQLBazy) || SerwerDanychMsAccess.Polacz(model.NazwaSQLBazy))
            {
                OleDbCommand cmd = SerwerDanychMsAccess.PrzygotujPolecenieOleDB("SELECT [" + miara.NazwaSQL + "] FROM [_dane] WHERE " + where);
                return SerwerDanychMsAccess.GetScalar(cmd);
            }
            return null;
        }
        /// <summary>
        /// Reads the row of the model table with the given id from the currently attached database.
        /// A null table is logged and returned as is.
        /// </summary>
        public DataTable PobierzModel(int modelID)
        {
            OleDbCommand cmd = SerwerDanychMsAccess.PrzygotujPolecenieOleDB(string.Format(@"select * from model where id = {0}", modelID));
            DataTable dt = SerwerDanychMsAccess.GetDataTable(cmd);
            if (dt == null)
                LogujBlad("Wystąpił błąd podczas próby pobrania modelu.", cmd);
            return dt;
        }
        /// <summary>
        /// Saves a model definition. If a row with the model's id exists, it is updated and the
        /// same id is returned; otherwise a row is inserted and MAX(id) becomes the new id. Any
        /// failure is logged and gives int.MinValue.
        /// </summary>
        public int ZapiszModel(Model model)
        {
            OleDbCommand cmd = null;
            try
            {
                cmd = SerwerDanychMsAccess.PrzygotujPolecenieOleDB(string.Format(@"select count(*) as ilosc from model where id = {0}", model.Identyfikator));
                object ilosc = SerwerDanychMsAccess.GetScalar(cmd);
                if (ilosc == null)
                    throw new Exception();
                // The row count decides update versus insert, so a new model carries an id that
                // matches no existing row.
                bool isUpdate = Conv.ToInt32(ilosc) != 0;
                if (isUpdate)
                {
                    // The stored nazwaSQL is prefixed with "_sz_", and a parent id of int.MinValue
                    // is written as SQL null. The booleans are formatted as True/False, which
                    // Access SQL reads as boolean literals. The full serialized XML goes into dane
                    // with its double quotes doubled.
                    string sql = string.Format(@"update model set   model_id = {0},   nazwa = ""{1}"",   nazwaSQL = ""_sz_{2}"",   opisUzytkownika = ""{3}"",   opublikowany = {4},   kostkaOlap = {5},   dane = ""{6}""where   id = {7}",
                                               model.IdentyfikatorModeluMacierzystego == int.MinValue ? "null" : model.IdentyfikatorModeluMacierzystego.ToString(CultureInfo.InvariantCulture),
                                               (model.Nazwa ?? "").Replace(@"""", @""""""), model.NazwaSQL, (model.OpisUzytkownika ?? "").Replace(@"""", @""""""), model.Opublikowany, model.KostkaOLAP != null, model.Serialize().OuterXml.Replace(@"""", @""""""), model.Identyfikator);
                    cmd = SerwerDanychMsAccess.PrzygotujPolecenieOleDB(sql);
                    if (SerwerDanychMsAccess.ExecuteNonQuery(cmd) == int.MinValue)
                        throw new Exception();
                    return model.Identyfikator;
                }

                cmd = SerwerDanychMsAccess.PrzygotujPolecenieOleDB(string.Format(@"insert into model (model_id,nazwa,nazwaSQL,opisUzytkownika,opublikowany,kostkaOlap,dane)" +
                                                                                 @"values ({0},""{1}"",""_sz_{2}"",""{3}"",{4},{5},""{6}"")",
                                                                                 model.IdentyfikatorModeluMacierzystego == int.MinValue ? "null" : model.IdentyfikatorModeluMacierzystego.ToString(CultureInfo.InvariantCulture),
                                                                                 (model.Nazwa ?? "").Replace(@"""", @""""""), model.NazwaSQL, (model.OpisUzytkownika ?? "").Replace(@"""", @""""""), model.Opublikowany, model.KostkaOLAP != null, model.Serialize().OuterXml.Replace(@"""", @"""""")));
                if (SerwerDanychMsAccess.ExecuteNonQuery(cmd) == int.MinValue)
                    throw new Exception();
                // The inserted row's id is taken as the largest id in the table immediately after
                // the insert.
                cmd = SerwerDanychMsAccess.PrzygotujPolecenieOleDB("SELECT MAX(id) from model");
                ilosc = SerwerDanychMsAccess.GetScalar(cmd);
                if (ilosc == null)
                    throw new Exception();
                return Conv.ToInt32(ilosc);
            }
            catch (Exception ex)
            {
                LogujBlad("Wystąpił błąd podczas zapisywania modelu", cmd, ex);
            }
            return int.MinValue;
        }
        /// <summary>
        /// Deletes the model's database file and its .ldb lock file from the folder of the server's
        /// main database, then the model row, then its links in wspolnyWymiar_model. Example: main
        /// database C:\dane\main.mdb and NazwaSQL "sprzedaz" give C:\dane\_sz_sprzedaz.mdb. The
        /// files are removed before any SQL runs, so a later failure leaves the files already gone.
        /// </summary>
        public bool UsunModel(Model model)
        {
            // Usuwanie pliku bazy danych modelu
            string katalog = Path.GetDirectoryName(SerwerDanychMsAccess.Lokalizacja);
            if (File.Exists(katalog + "\\_sz_" + model.NazwaSQL + ".mdb"))
                File.Delete(katalog + "\\_sz_" + model.NazwaSQL + ".mdb");
            if (File.Exists(katalog + "\\_sz_" + model.NazwaSQL + ".ldb"))
                File.Delete(katalog + "\\_sz_" + model.NazwaSQL + ".ldb");

            // usunięcie modelu
            OleDbCommand cmd = SerwerDanychMsAccess.PrzygotujPolecenieOleDB(string.Format(@"delete from model where id = {0}", model.Identyfikator));
            if (SerwerDanychMsAccess.ExecuteNonQuery(cmd) == int.MinValue)
            {
                LogujBlad("Wystąpił błąd podczas próby usunięcia modelu.", cmd);
                return false;
            }

            // usuwanie blokad wymiarów
            OleDbCommand delcmd = SerwerDanychMsAccess.PrzygotujPolecenieOleDB(string.Format(@"delete from wspolnyWymiar_model where model_id = {0}", model.Identyfikator));
            // Links between shared dimensions and this model are removed by model id. This step is
            // reached only when the model row was deleted.
            if (SerwerDanychMsAccess.ExecuteNonQuery(delcmd) == int.MinValue)
            {
                LogujBlad("Wystąpił błąd podczas próby usunięcia modelu.", delcmd);
                return false;
            }
            return true;
        } 

        /// <summary>
        /// Builds a ModelInfo for each row of the model table, ordered by name, each carrying the
        /// server passed in. On an exception the models read so far are returned after logging, so
        /// the list can be partial.
        /// </summary>
        public List<ModelInfo> PobierzListeModeli(ISerwerDanych serwerDanych)
        {
            OleDbCommand cmd = null;
            List<ModelInfo> przerob = new List<ModelInfo>();
            try
            {
                cmd = SerwerDanychMsAccess.PrzygotujPolecenieOleDB(@"select * from model order by nazwa");
                OleDbDataReader rdr = cmd.ExecuteReader();
                while ((rdr != null) && (rdr.Read()))
                {
                    przerob.Add(new ModelInfo(serwerDanych, Conv.ToInt32(rdr["id"]), Conv.ToString(rdr["nazwa"]), Conv.ToBoolean(rdr["opublikowany"]), Conv.ToBoolean(rdr["kostkaOlap"]), Conv.ToString(rdr["opisUzytkownika"])));
                }
                if (rdr != null)
                {
                    rdr.Close();
                    rdr.Dispose();
                }
                // The command is disposed only on the success path.
                cmd.Dispose();
            }
            catch (Exception ex)
            {
                LogujBlad("Wystąpił błąd podczas próby pobrania listy modeli.", cmd, ex);
            }
            return przerob;
        }
        /// <summary>
        /// Checks whether any other model already uses the stored name "_sz_&lt;nazwaSQL&gt;". With
        /// an excluded id of 5, the filter reads (id &lt;&gt; 5 or 5 is null) and skips only that
        /// model. With int.MinValue it reads (id &lt;&gt; null or null is null); the second term is
        /// true, so no model is excluded.
        /// </summary>
        public bool NazwaModeluUnikalna(string nazwaSQL, int wykluczonyModelId)
        {
            string sql = String.Format(@"select count(*) as ilosc from model where nazwaSQL = ""_sz_{0}"" and (id <> {1} or {1} is null)", nazwaSQL, wykluczonyModelId == int.MinValue ? "null" : wykluczonyModelId.ToString(CultureInfo.InvariantCulture));
            OleDbCommand cmd = SerwerDanychMsAccess.PrzygotujPolecenieOleDB(sql,nazwaSQL);
            object ilosc = SerwerDanychMsAccess.GetScalar(cmd);
            if (ilosc == null)
                LogujBlad("Wystąpił błąd podczas próby sprawdzenia unikalności nazwy modelu.", cmd);
            // Unique means a count of zero; the count is converted through Conv.ToInt32.
            return Conv.ToInt32(ilosc) == 0;
        }
        /// <summary>
        /// Saves an import project. An id of int.MinValue inserts a new row and returns its
        /// MAX(id), or int.MinValue when the insert fails. Any other id updates that row and
        /// returns the same id even if the update failed, which is only logged. All four text
        /// fields are quoted with embedded double quotes doubled.
        /// </summary>
        public int ZapiszProjektImportu(int id, int modelId, string nazwa, string opis, string katalog, string dane)
        {
            string sql;
            OleDbCommand cmd;
            object nowyId;
            if (id == int.MinValue)
            {
                sql = String.Format(@"insert into modelProjektImportu (model_id,nazwa,opis,katalog,dane) select {0},""{1}"",""{2}"",""{3}"",""{4}""", modelId, nazwa.Replace("\"", "\"\""), opis.Replace("\"", "\"\""), katalog.Replace("\"", "\"\""), dane.Replace("\"", "\"\""));
                cmd = SerwerDanychMsAccess.PrzygotujPolecenieOleDB(sql);
                if (SerwerDanychMsAccess.ExecuteNonQuery(cmd) == int.MinValue)
                {
                    LogujBlad("Wystąpił błąd podczas zapisywania projektu importu.", cmd);
                    return int.MinValue;
                }
                cmd = SerwerDanychMsAccess.PrzygotujPolecenieOleDB("SELECT MAX(id) from [modelProjektImportu]");
                nowyId = SerwerDanychMsAccess.GetScalar(cmd);
                return Conv.ToInt32(nowyId);
            }
            else
            {
                sql = string.Format(@"update modelProjektImportu set model_id = {0},nazwa = ""{1}"",opis = ""{2}"",katalog = ""{3}"",dane = ""{4}"" where id = {5}", modelId, nazwa.Replace("\"", "\"\""), opis.Replace("\"", "\"\""), katalog.Replace("\"", "\"\""), dane.Replace("\"", "\"\""), id);
                cmd = SerwerDanychMsAccess.PrzygotujPolecenieOleDB(sql);
                if (SerwerDanychMsAccess.ExecuteNonQuery(cmd) == int.MinValue)
                    LogujBlad("Wystąpił błąd podczas zapisywania projektu importu.", cmd);
                return id;
            }
        }
        /// <summary>
        /// Returns every import project of the given model from the currently attached database, or
        /// null after logging.
        /// </summary>
        public DataTable PobierzListeProjektowImportu(int modelId)
        {
            OleDbCommand cmd = SerwerDanychMsAccess.PrzygotujPolecenieOleDB(@"
                select 
	                *
                from 
	                modelProjektImportu
                where model_id = " + modelId);
            DataTable dt = SerwerDanychMsAccess.GetDataTable(cmd);
            if (dt == null)
                LogujBlad("Wystąpił błąd podczas próby pobrania listy projektów importu.", cmd);
            return dt;
        }
        /// <summary>
        /// Returns the first matching project row, or null when the query failed or found nothing.
        /// </summary>
        public DataRow PobierzDaneProjektuImportu(int projektImportuId)
        {
            OleDbCommand cmd = SerwerDanychMsAccess.PrzygotujPolecenieOleDB(@"
                select 
	                *
                from 
	                modelProjektImportu
                where id = " + projektImportuId);
            DataTable dt = SerwerDanychMsAccess.GetDataTable(cmd);
            if (dt == null)
                LogujBlad("Wystąpił błąd podczas próby pobrania danych projektu importu.", cmd);
            return (dt != null) && (dt.Rows.Count > 0) ? dt.Rows[0] : null;
        }
        /// <summary>
        /// Deletes the project row by id; a failure is only logged.
        /// </summary>
        public void UsunProjektImportu(int projektImportuId)
        {
            OleDbCommand cmd = SerwerDanychMsAccess.PrzygotujPolecenieOleDB("delete from modelProjektImportu where id = " + projektImportuId);
            if (SerwerDanychMsAccess.ExecuteNonQuery(cmd) == int.MinValue)
            {
                LogujBlad("Wystąpił błąd podczas usuwania projektu importu.", cmd);
                return;
            }
        }

        #region Obsługa danych wymiarów wspólnych

        /// <summary>
        /// Maps each shared dimension's name to its current id.
        /// WymiaryWspolne_WyczyscDaneWymiarowWspolnych deletes every wspolnyWymiar row, and
        /// re-inserted rows get new AUTOINCREMENT ids. A map taken before clearing is what lets
        /// WymiaryWspolne_AktualizujBlokadeWymiarow move wspolnyWymiar_model links from old ids to
        /// new ones.
        /// </summary>
        public Dictionary<string, int> WymiaryWspolne_PobierzDotychczasoweIdentyfikatory()
        {
            Dictionary<string, int> przerob = new Dictionary<string, int>();
            OleDbCommand cmd = SerwerDanychMsAccess.PrzygotujPolecenieOleDB("select id,nazwa from wspolnyWymiar");
            // On a null table the error is logged and an empty map is returned.
            DataTable dt = SerwerDanychMsAccess.ExecuteReader(cmd);
            if (dt == null)
                LogujBlad("Wystąpił błąd podczas pobierania dotychczasowych identyfikatorów wspólnych wymiarów.", cmd);
            if (dt != null)
                foreach (DataRow r in dt.Rows)
                    przerob.Add(Conv.ToString(r["nazwa"]), Conv.ToInt32(r["id"]));
            return przerob;
        }
        /// <summary>
        /// Repoints every model link from oldID to newID. Example: old 3 and new 8 change all
        /// wspolnyWymiar_id = 3 rows to 8.
        /// </summary>
        public void WymiaryWspolne_AktualizujBlokadeWymiarow(int oldID, int newID)
        {
            OleDbCommand cmd = SerwerDanychMsAccess.PrzygotujPolecenieOleDB(String.Format("update wspolnyWymiar_model set wspolnyWymiar_id = {0} where wspolnyWymiar_id = {1}", newID, oldID));
            if (SerwerDanychMsAccess.ExecuteNonQuery(cmd) == int.MinValue)
                LogujBlad("Wystąpił błąd podczas aktualizowania blokady wymiarów.", cmd);
        }
        /// <summary>
        /// Attributes are deleted before dimensions because wspolnyAtrybutWymiaru rows refer to
        /// wspolnyWymiar by wspolnyWymiar_id. Each failure is logged, and the second delete runs
        /// regardless.
        /// </summary>
        public void WymiaryWspolne_WyczyscDaneWymiarowWspolnych()
        {
            OleDbCommand cmd = SerwerDanychMsAccess.PrzygotujPolecenieOleDB("delete from wspolnyAtrybutWymiaru");
            if (SerwerDanychMsAccess.ExecuteNonQuery(cmd) == int.MinValue)
                LogujBlad("Wystąpił błąd podczas usuwania danych wspólnych wymiarów.", cmd);

            cmd = SerwerDanychMsAccess.PrzygotujPolecenieOleDB("delete from wspolnyWymiar");
            if (SerwerDanychMsAccess.ExecuteNonQuery(cmd) == int.MinValue)
                LogujBlad("Wystąpił błąd podczas usuwania danych wspólnych wymiarów.", cmd);
        }
        /// <summary>
        /// Inserts one shared dimension: the time flag as TRUE/FALSE, the time kind as its enum
        /// number, and the serialized definition with doubled quotes. It returns MAX(id) as the new
        /// id, or int.MinValue when the insert fails.
        /// </summary>
        public int WymiaryWspolne_ZapiszDaneWymiaruWspolnego(Wymiar wymiar)
        {
            string sql = String.Format(@"insert into wspolnyWymiar (nazwa,opisUzytkownika,wymiarCzasu,rodzajWymiaruCzasu,wymiarCzasuOd,wymiarCzasuDo,dane) select ""{0}"",""{1}"",{2},{3},""{4}"",""{5}"",""{6}""", wymiar.Nazwa.Replace("\"", "\"\""), wymiar.OpisUzytkownika.Replace("\"", "\"\""), wymiar.WymiarCzasu ? "TRUE" : "FALSE", (int)wymiar.RodzajWymiaruCzasu, wymiar.WymiarCzasuOd, wymiar.WymiarCzasuDo, wymiar.Serialize().Replace("\"", "\"\""));
            OleDbCommand cmd = SerwerDanychMsAccess.PrzygotujPolecenieOleDB(sql);
            if (SerwerDanychMsAccess.ExecuteNonQuery(cmd) == int.MinValue)
            {
                LogujBlad("Wystąpił błąd podczas tworzenia wspólnego atrybutu wymiaru.", cmd);
                return int.MinValue;
            }

            cmd = SerwerDanychMsAccess.PrzygotujPolecenieOleDB("SELECT MAX(id) from [wspolnyWymiar]");
            object nowyId = SerwerDanychMsAccess.GetScalar(cmd);
            return Conv.ToInt32(nowyId);
        }
        public DataTable WymiaryWspolne_PobierzListeAtrybutowWymiarow()
        {
            // Each shared attribute row is joined with the time-dimension fields of its dimension,
            // so callers get both in one table.
            OleDbCommand cmd = SerwerDanychMsAccess.PrzygotujPolecenieOleDB(@"
                select 
	                waw.*,
	                ww.wymiarCzasu,
                    ww.rodzajWymiaruCzasu,
                    ww.wymiarCzasuOd, 
                    ww.wymiarCzasuDo
                from 
	                wspolnyAtrybutWymiaru waw
		                inner join wspolnyWymiar ww on waw.wspolnyWymiar_id = ww.id");
            DataTable dt = SerwerDanychMsAccess.GetDataTable(cmd);
            if (dt == null)
                LogujBlad("Wystąpił błąd podczas próby pobrania listy atrybutów wymiarów wspólnych.", cmd);
            return dt;
        }
        public DataTable WymiaryWspolne_PobierzListeWymiarow()
        {
            // iloscUzyc is a correlated count of wspolnyWymiar_model rows per dimension, meaning
            // how many models link to it.
            OleDbCommand cmd = SerwerDanychMsAccess.PrzygotujPolecenieOleDB(@"
                SELECT
                    ww.*, 
                    (SELECT COUNT(*) FROM wspolnyWymiar_model WHERE wspolnyWymiar_id = ww.id) as iloscUzyc
                FROM wspolnyWymiar ww");
            DataTable dt = SerwerDanychMsAccess.GetDataTable(cmd);
            if (dt == null)
                LogujBlad("Wystąpił błąd podczas próby pobrania listy wymiarów wspólnych.", cmd);
            return dt;
        }

        /// <summary>
        /// Drops the shared attribute's value table "_ww_&lt;name&gt;"; a failure is only logged.
        /// </summary>
        public void AtrybutWymiaruWspolnego_UsunTabele(AtrybutWymiaru atrybutWymiaru)
        {
            string sql = String.Format(@"DROP TABLE [_ww_{0}]", atrybutWymiaru.NazwaSQL);
            OleDbCommand cmd = SerwerDanychMsAccess.PrzygotujPolecenieOleDB(sql);
            if (SerwerDanychMsAccess.ExecuteNonQuery(cmd) == int.MinValue)
                LogujBlad("Wystąpił błąd podczas usuwania wspólnego atrybutu wymiaru.", cmd);
        }
        /// <summary>
        /// Creates the value table "_ww_&lt;name&gt;": an AUTOINCREMENT id primary key, a wartosc
        /// column typed by the value type, an optional parent link with a foreign key to
        /// "_ww_&lt;parent&gt;"(id), and a [sort] column for a month attribute. The foreign key
        /// means the parent's table must already exist.
        /// </summary>
        public void AtrybutWymiaruWspolnego_UtworzTabele(AtrybutWymiaru atrybutWymiaru)
        {
            // nadrzędność atrybutu
            string nazwaSQLAtrybutuWymiaruNadrzednego = atrybutWymiaru.AtrybutNadrzedny != null ? atrybutWymiaru.AtrybutNadrzedny.NazwaSQL : null;
            // definicja typu danych (z przecinkiem, jeżeli dotyczy)
            string typWartosci = "INT";
            // Maps value types to Access column types. Text is TEXT(128), matching the precision
            // of 128 that AtrybutWymiaruWspolnego_ZapiszDane records for text attributes.
            switch (atrybutWymiaru.TypWartosci)
            {
                case TypWartosci.twLiczbaZmiennoprzecinkowa:
                    typWartosci = "DOUBLE";
                    break;
                case TypWartosci.twLiczba:
                    typWartosci = "INT";
                    break;
                case TypWartosci.twMoneta:
                    typWartosci = "MONEY";
                    break;
                case TypWartosci.twTekst:
                    typWartosci = "TEXT(128)";
                    break;
            }
            // Checks that the parent is registered in wspolnyAtrybutWymiaru and logs when it is
            // not. The table is created either way.
            if (nazwaSQLAtrybutuWymiaruNadrzednego != null)
            {
                OleDbCommand cmd = SerwerDanychMsAccess.PrzygotujPolecenieOleDB(String.Format(@"select id from wspolnyAtrybutWymiaru where nazwa = ""{0}""", nazwaSQLAtrybutuWymiaruNadrzednego));
                object id = SerwerDanychMsAccess.GetScalar(cmd);
                if (id == null)
                    LogujBlad("Wystąpił błąd podczas tworzenia wspólnego atrybutu wymiaru.", cmd);
            }
            string fk_atrr = "";
            if (nazwaSQLAtrybutuWymiaruNadrzednego != null)
                fk_atrr = "CONSTRAINT [_" + atrybutWymiaru.NazwaSQL + "_FK] FOREIGN KEY ([_" + nazwaSQLAtrybutuWymiaruNadrzednego + "_id]) REFERENCES _ww_" + nazwaSQLAtrybutuWymiaruNadrzednego + "(id),";

            // Example: month attribute "miesiac", parent "rok", text values gives: CREATE TABLE
            // [_ww_miesiac] (id AUTOINCREMENT, [_rok_id] INT NOT NULL, wartosc TEXT(128) NOT NULL,
            // [sort] INT NOT NULL,CONSTRAINT [_miesiac_FK] FOREIGN KEY ([_rok_id]) REFERENCES
            // _ww_rok(id),CONSTRAINT [_miesiac_PK] PRIMARY KEY(id));
            string sql = String.Format(@"CREATE TABLE [_ww_{0}] (id AUTOINCREMENT, {1} wartosc {2} NOT NULL, {3}{4}CONSTRAINT [_{0}_PK] PRIMARY KEY(id));",
                                       atrybutWymiaru.NazwaSQL,
                                       nazwaSQLAtrybutuWymiaruNadrzednego != null ? "[_" + nazwaSQLAtrybutuWymiaruNadrzednego + "_id] INT NOT NULL," : "",
                                       typWartosci,
                                       atrybutWymiaru.CzyJestMiesiacemWWymiarzeCzasu ? "[sort] INT NOT NULL," : "",
                                       fk_atrr);
            OleDbCommand cmd2 = SerwerDanychMsAccess.PrzygotujPolecenieOleDB(sql);
            if (SerwerDanychMsAccess.ExecuteNonQuery(cmd2) == int.MinValue)
                LogujBlad("Wystąpił błąd podczas tworzenia wspólnego atrybutu wymiaru.", cmd2);
        }
        /// <summary>
        /// Registers a shared attribute's metadata row. The nazwa column receives the SQL name, and
        /// parent lookups by nazwa match on it; opisUzytkownika receives the display name. A
        /// missing parent is logged and stored as null.
        /// </summary>
        public void AtrybutWymiaruWspolnego_ZapiszDane(int wspolnyWymiarId, AtrybutWymiaru atrybutWymiaru)
        {
            // "id" atrybutu nadrzędnego
            object nadId = null;
            if (atrybutWymiaru.AtrybutNadrzedny != null && atrybutWymiaru.AtrybutNadrzedny.NazwaSQL != null)
            {
                OleDbCommand cmd = SerwerDanychMsAccess.PrzygotujPolecenieOleDB(String.Format(@"select id from wspolnyAtrybutWymiaru where nazwa = ""{0}""", atrybutWymiaru.AtrybutNadrzedny.NazwaSQL));
                nadId = SerwerDanychMsAccess.GetScalar(cmd);
                if (nadId == null)
                    LogujBlad("Wystąpił błąd podczas tworzenia wspólnego atrybutu wymiaru.", cmd);
            }
            // A parent that could not be found or does not exist becomes int.MinValue, which the
            // insert writes as null.
            int atrybutNadrzędny = nadId == null ? int.MinValue : Conv.ToInt32(nadId);
            // Placeholders {7} and {8} both depend on OgraniczWartosciDoZdefiniowanejListy, so the
            // optional column and its TRUE value appear together or not at all. The value type is
            // written as its enum name, such as twTekst, and the precision is 128 for text and 0
            // otherwise.
            string sql = String.Format(@"insert into wspolnyAtrybutWymiaru (wspolnyWymiar_id,wspolnyAtrybutWymiaru_id,nazwa,typWartosci,dokladnoscWartosci,opisUzytkownika,widocznyJakoWiecejPolWKostce{7}) select {0},{1},""{2}"",""{3}"",{4},""{5}""{6}{8}",
                                       wspolnyWymiarId,
                                       atrybutNadrzędny == int.MinValue ? "null" : atrybutNadrzędny.ToString(CultureInfo.InvariantCulture),
                                       atrybutWymiaru.NazwaSQL,
                                       atrybutWymiaru.TypWartosci,
                                       atrybutWymiaru.TypWartosci == TypWartosci.twTekst ? 128 : 0,
                                       atrybutWymiaru.Nazwa.Replace("\"", "\"\""),
                                       atrybutWymiaru.WidocznyJakoWiecejPolWKostce ? ",TRUE" : ",FALSE",
                                       atrybutWymiaru.OgraniczWartosciDoZdefiniowanejListy ? ",ograniczWartosciDoZdefiniowanejListy" : "",
                                       atrybutWymiaru.OgraniczWartosciDoZdefiniowanejListy ? ",TRUE" : "");
            OleDbCommand cmd1 = SerwerDanychMsAccess.PrzygotujPolecenieOleDB(sql);
            if (SerwerDanychMsAccess.ExecuteNonQuery(cmd1) == int.MinValue)
                LogujBlad("Wystąpił błąd podczas tworzenia wspólnego atrybutu wymiaru.", cmd1);
        }
        /// <summary>
        /// Finds a value's id in "_ww_&lt;name&gt;", optionally within one parent. The value type
        /// arrives as the enum name text ("twTekst", "twMoneta" and so on) and selects quoting or
        /// numeric formatting. An exception is logged and gives int.MinValue.
        /// </summary>
        public int AtrybutWymiaruWspolnego_CzyWartoscIstnieje(string nazwaSQLAtrybutuWymiaru, string typWartosci, string wartosc, string nazwaSQLAtrybutuWymiaruNadrzednego, int identyfikatorAtrybutuWymiaruNadrzednego)
        {
            OleDbCommand cmd = null;
            try
            {
                if (typWartosci == "twTekst")
                    wartosc = "\"" + wartosc.Replace(@"""", @"""""") + "\"";
                else
                    wartosc = LiczbaSQL(wartosc, typWartosci == "twMoneta" || typWartosci == "twLiczbaZmiennoprzecinkowa");
                string sql = String.Format(@"SELECT id FROM _ww_{0} where wartosc = {1}{2}", nazwaSQLAtrybutuWymiaru, wartosc, nazwaSQLAtrybutuWymiaruNadrzednego != null ? " and [_" + nazwaSQLAtrybutuWymiaruNadrzednego + "_id] = " + identyfikatorAtrybutuWymiaruNadrzednego : "");
                cmd = SerwerDanychMsAccess.PrzygotujPolecenieOleDB(sql);
                object o = SerwerDanychMsAccess.GetScalar(cmd);
                int i = Conv.ToInt32(o, false, int.MinValue);
                return i;
            }
            catch (Exception ex)
            {
                LogujBlad("Wystąpił błąd podczas próby utworzenia tabeli danych modelu.", cmd, ex);
            }
            return int.MinValue;
        }
        /// <summary>
        /// Inserts a value into "_ww_&lt;name&gt;" and returns its MAX(id), or int.MinValue on
        /// failure. The parent column is added when the parent name is non-null, but the parent
        /// value only when its id is not int.MinValue. Callers must therefore pass both or neither
        /// to keep columns and values equal.
        /// </summary>
        public int AtrybutWymiaruWspolnego_DodajWartosc(string nazwaSQLAtrybutuWymiaru, string typWartosci, string wartosc, string nazwaSQLAtrybutuWymiaruNadrzednego, int identyfikatorAtrybutuWymiaruNadrzednego)
        {
            OleDbCommand cmd = null;
            try
            {
                if (typWartosci == "twTekst")
                    wartosc = "\"" + wartosc.Replace(@"""", @"""""") + "\"";
                else
                    wartosc = LiczbaSQL(wartosc, typWartosci == "twMoneta" || typWartosci == "twLiczbaZmiennoprzecinkowa");
                string sql = String.Format(@"INSERT INTO _ww_{0} (wartosc{1}) SELECT {2}{3}", nazwaSQLAtrybutuWymiaru, nazwaSQLAtrybutuWymiaruNadrzednego != null ? ", _" + nazwaSQLAtrybutuWymiaruNadrzednego + "_id" : "", wartosc, identyfikatorAtrybutuWymiaruNadrzednego != int.MinValue ? ", " + identyfikatorAtrybutuWymiaruNadrzednego : "");
                cmd = SerwerDanychMsAccess.PrzygotujPolecenieOleDB(sql);
                if (SerwerDanychMsAccess.ExecuteNonQuery(cmd) == int.MinValue)
                    throw new Exception();
                cmd = SerwerDanychMsAccess.PrzygotujPolecenieOleDB(String.Format(@"SELECT MAX(id) from _ww_{0}", nazwaSQLAtrybutuWymiaru));
                object o = SerwerDanychMsAccess.GetScalar(cmd);
                if (o == null)
                    throw new Exception();
                int i = Conv.ToInt32(o);
                return i;
            }
            catch (Exception ex)
            {
                LogujBlad("Wystąpił błąd podczas próby utworzenia tabeli danych modelu.", cmd, ex);
            }
            return int.MinValue;
        }
        /// <summary>
        /// Stores a time-dimension value under a fixed id: any row with that id is deleted, then
        /// the row is inserted with the explicit id. Example: id 202401, text "Styczeń", sort 1, no
        /// parent gives: INSERT INTO [_ww_&lt;name&gt;] (id,wartosc, sort) SELECT 202401,"Styczeń",
        /// 1. The given id is returned even if a step failed, which is only logged.
        /// </summary>
        public int AtrybutWymiaruWspolnego_DodajWartoscWymiaruCzasu(string nazwaSQLAtrybutuWymiaru, string typWartosci, int identyfikator, string wartosc, string nazwaSQLAtrybutuWymiaruNadrzednego, int identyfikatorAtrybutuWymiaruNadrzednego, int kolejnoscSortowania)
        {
            if (typWartosci == "twTekst")
                wartosc = "\"" + wartosc.Replace(@"""", @"""""") + "\"";
            else
                wartosc = LiczbaSQL(wartosc, typWartosci == "twMoneta" || typWartosci == "twLiczbaZmiennoprzecinkowa");

            string sql = String.Format(@"DELETE FROM [_ww_{0}] WHERE id = {1}", nazwaSQLAtrybutuWymiaru, identyfikator);
            OleDbCommand cmd = SerwerDanychMsAccess.PrzygotujPolecenieOleDB(sql);
            if (SerwerDanychMsAccess.ExecuteNonQuery(cmd) == int.MinValue)
                LogujBlad("Wystąpił błąd podczas próby utworzenia tabeli danych modelu.", cmd);


            // The sort column and its value both depend on kolejnoscSortowania differing from
            // int.MinValue. The parent column and parent value follow separate conditions, as in
            // AtrybutWymiaruWspolnego_DodajWartosc.
            sql = String.Format(@"INSERT INTO [_ww_{0}] (id,wartosc{1}{2}) SELECT {3},{4}{5}{6}", nazwaSQLAtrybutuWymiaru, nazwaSQLAtrybutuWymiaruNadrzednego != null ? ", _" + nazwaSQLAtrybutuWymiaruNadrzednego + "_id" : "", kolejnoscSortowania != int.MinValue ? ", sort" : "", identyfikator, wartosc, identyfikatorAtrybutuWymiaruNadrzednego != int.MinValue ? ", " + identyfikatorAtrybutuWymiaruNadrzednego : "", kolejnoscSortowania != int.MinValue ? ", " + kolejnoscSortowania : "");
            cmd = SerwerDanychMsAccess.PrzygotujPolecenieOleDB(sql);
            if (SerwerDanychMsAccess.ExecuteNonQuery(cmd) == int.MinValue)
                LogujBlad("Wystąpił błąd podczas próby utworzenia tabeli danych modelu.", cmd);
            return identyfikator;
        }
        /// <summary>
        /// Updates the value text or number of row identyfikator. When a parent name is given, the
        /// row's parent link is set as well. The id is returned regardless of the outcome; failures
        /// are logged.
        /// </summary>
        public int AtrybutWymiaruWspolnego_EdytujWartosc(string nazwaSQLAtrybutuWymiaru, string typWartosci, int identyfikator, string wartosc, string nazwaSQLAtrybutuWymiaruNadrzednego, int identyfikatorAtrybutuWymiaruNadrzednego)
        {
            if (typWartosci == "twTekst")
                wartosc = "\"" + wartosc.Replace(@"""", @"""""") + "\"";
            else
                wartosc = LiczbaSQL(wartosc, typWartosci == "twMoneta" || typWartosci == "twLiczbaZmiennoprzecinkowa");
            string sql = String.Format(@"UPDATE _ww_{0} SET wartosc = {1}{2} WHERE id = {3}", nazwaSQLAtrybutuWymiaru, wartosc, nazwaSQLAtrybutuWymiaruNadrzednego != null ? ", [_" + nazwaSQLAtrybutuWymiaruNadrzednego + "_id] = " + identyfikatorAtrybutuWymiaruNadrzednego : "", identyfikator);
            OleDbCommand cmd = SerwerDanychMsAccess.PrzygotujPolecenieOleDB(sql);
            if (SerwerDanychMsAccess.ExecuteNonQuery(cmd) == int.MinValue)
                LogujBlad("Wystąpił błąd podczas próby utworzenia tabeli danych modelu.", cmd);
            return identyfikator;
        }
        /// <summary>
        /// Returns id-to-text pairs from "_ww_&lt;name&gt;", restricted to one parent when a parent
        /// name is given. Numeric values come back as their string form. A null table yields an
        /// empty map.
        /// </summary>
        public Dictionary<int, string> AtrybutWymiaruWspolnego_PobierzWartosci(string nazwaSQLAtrybutuWymiaru, string nazwaSQLAtrybutuWymiaruNadrzednego, int identyfikatorAtrybutuWymiaruNadrzednego)
        {
            string sql = String.Format(@"select id,wartosc from _ww_{0} {1} ", nazwaSQLAtrybutuWymiaru, nazwaSQLAtrybutuWymiaruNadrzednego != null ? " where [_" + nazwaSQLAtrybutuWymiaruNadrzednego + "_id] = " + identyfikatorAtrybutuWymiaruNadrzednego : "");
            OleDbCommand cmd = SerwerDanychMsAccess.PrzygotujPolecenieOleDB(sql);
            DataTable dt = SerwerDanychMsAccess.ExecuteReader(cmd);
            Dictionary<int, string> przerob = new Dictionary<int, string>();
            if (dt != null)
                foreach (DataRow dr in dt.Rows)
                    przerob.Add(Conv.ToInt32(dr["id"]), Conv.ToString(dr["wartosc"]));
            return przerob;
        }
        public DataTable AtrybutWymiaru_PobierzWartosci(string nazwaSqlBazy, string nazwaSQLAtrybutuWymiaru, bool atrybutWymiaruWspolnego)
        {
            if (SerwerDanychMsAccess.Polaczony(nazwaSqlBazy) || SerwerDanychMsAccess.Polacz(nazwaSqlBazy))
            {
                // Reads the whole attribute table, with the "_ww_" prefix for shared attributes.
                // It connects to the named database first and returns null when that fails.
                string sql = String.Format(@"select * from {0}{1}", atrybutWymiaruWspolnego ? "_ww_" : "", nazwaSQLAtrybutuWymiaru);
                OleDbCommand cmd = SerwerDanychMsAccess.PrzygotujPolecenieOleDB(sql);
                return SerwerDanychMsAccess.ExecuteReader(cmd);
            }
            return null;
        }
        public DataTable ModelBiznesowy_PobierzWartosci(string nazwaSqlBazy)
        {
            if (SerwerDanychMsAccess.Polaczony(nazwaSqlBazy) || SerwerDanychMsAccess.Polacz(nazwaSqlBazy))
            {
                // Reads every [_model] row of the named database, or null when it cannot be
                // attached.
                string sql = String.Format(@"select * from [_model]");
                OleDbCommand cmd = SerwerDanychMsAccess.PrzygotujPolecenieOleDB(sql);
                return SerwerDanychMsAccess.ExecuteReader(cmd);
            }
            return null;
        }
        public void AtrybutWymiaruWspolnego_UsunWartosci(string nazwaSQLAtrybutuWymiaru, int identyfikator, string nazwaSQLAtrybutuWymiaruNadrzednego, int identyfikatorAtrybutuWymiaruNadrzednego)
        {
            // Both filters are optional. With an id of 7 and no parent, this deletes only row 7.
            // With int.MinValue and a parent "rok" of 3, it deletes every value under that parent.
            // With int.MinValue and no parent, it deletes every row of the table.
            string sql = String.Format(@"DELETE FROM _ww_{0} WHERE 1=1 {1} {2}", nazwaSQLAtrybutuWymiaru, identyfikator != int.MinValue ? " and id = " + identyfikator : "", nazwaSQLAtrybutuWymiaruNadrzednego != null ? " and [_" + nazwaSQLAtrybutuWymiaruNadrzednego + "_id] = " + identyfikatorAtrybutuWymiaruNadrzednego : "");
            OleDbCommand cmd = SerwerDanychMsAccess.PrzygotujPolecenieOleDB(sql);
            if (SerwerDanychMsAccess.ExecuteNonQuery(cmd) == int.MinValue)
                LogujBlad("Wystąpił błąd podczas próby utworzenia tabeli danych modelu.", cmd);
        }

        #endregion

        #region Uprawnienia

        /// <summary>
        /// Returns all permission groups of the named model database, or null when it cannot be
        /// attached.
        /// </summary>
        public DataTable UprawnieniaModelu_PobierzGrupy(string nazwaSQLBazy)
        {
            if (SerwerDanychMsAccess.Polaczony(nazwaSQLBazy) || SerwerDanychMsAccess.Polacz(nazwaSQLBazy))
            {
                string sql = String.Format(@"select * from [_uprawnienia_grupa]");
                OleDbCommand cmd = SerwerDanychMsAccess.PrzygotujPolecenieOleDB(sql);
                return SerwerDanychMsAccess.ExecuteReader(cmd);
            }
            return null;
        }
        /// <summary>
        /// Returns all attribute names registered for permissions in the named database.
        /// </summary>
        public DataTable UprawnieniaModelu_PobierzAtrybutyWymiarow(string nazwaSQLBazy)
        {
            if (SerwerDanychMsAccess.Polaczony(nazwaSQLBazy) || SerwerDanychMsAccess.Polacz(nazwaSQLBazy))
            {
                string sql = String.Format(@"select * from [_uprawnienia_atrybutWymiaru]");
                OleDbCommand cmd = SerwerDanychMsAccess.PrzygotujPolecenieOleDB(sql);
                return SerwerDanychMsAccess.ExecuteReader(cmd);
            }
            return null;
        }
        /// <summary>
        /// Returns all permission users of the named database.
        /// </summary>
        public DataTable UprawnieniaModelu_PobierzUzytkownikow(string nazwaSQLBazy)
        {
            if (SerwerDanychMsAccess.Polaczony(nazwaSQLBazy) || SerwerDanychMsAccess.Polacz(nazwaSQLBazy))
            {
                string sql = String.Format(@"select * from [_uprawnienia_uzytkownik]");
                OleDbCommand cmd = SerwerDanychMsAccess.PrzygotujPolecenieOleDB(sql);
                return SerwerDanychMsAccess.ExecuteReader(cmd);
            }
            return null;
        }
        /// <summary>
        /// Finds the user with the given login and password together with the user's group. It
        /// returns the first matching row, or null when nothing matches or the database cannot be
        /// attached.
        /// </summary>
        public DataRow UprawnieniaModelu_PobierzUzytkownika(string nazwaSQLBazy, string login, string haslo)
        {
            if (SerwerDanychMsAccess.Polaczony(nazwaSQLBazy) || SerwerDanychMsAccess.Polacz(nazwaSQLBazy))
            {
                string sql = @"
                    SELECT 
                        [_uprawnienia_grupa].id as grupaId, 
                        [_uprawnienia_grupa].nazwa as grupaNazwa, 
                        [_uprawnienia_grupa].typ as grupaTyp, 
                        [_uprawnienia_uzytkownik].id, 
                        [_uprawnienia_uzytkownik].imie, 
                        [_uprawnienia_uzytkownik].nazwisko, 
                        [_uprawnienia_uzytkownik].login, 
                        [_uprawnienia_uzytkownik].haslo
                    FROM 
                        _uprawnienia_grupa 
                            INNER JOIN _uprawnienia_uzytkownik ON [_uprawnienia_grupa].id = [_uprawnienia_uzytkownik].[_uprawnienia_grupa_id]
                    WHERE 
                            [_uprawnienia_uzytkownik].login = ?
                        and [_uprawnienia_uzytkownik].haslo = ?";
                OleDbCommand cmd = SerwerDanychMsAccess.PrzygotujPolecenieOleDB(sql);
                // OLE DB binds "?" placeholders by position, not by name, so these parameters must
                // be added in the same order as the placeholders: login, then password. Null
                // inputs are sent as empty text.
                cmd.Parameters.AddWithValue("login", login ?? "");
                cmd.Parameters.AddWithValue("haslo", haslo ?? "");
                DataTable dt = SerwerDanychMsAccess.ExecuteReader(cmd);
                return dt != null && dt.Rows.Count > 0 ? dt.Rows[0] : null;
            }
            return null;
        }
        public DataTable UprawnieniaModelu_PobierzUprawnieniaDoAtrybutuWymiaru(string nazwaSQLBazy, string nazwaGrupy, string nazwaSQLAtrybutuWymiaru)
        {
            if (SerwerDanychMsAccess.Polaczony(nazwaSQLBazy) || SerwerDanychMsAccess.Polacz(nazwaSQLBazy))
            {
                // An empty group or attribute name turns its condition into '' = '', which matches
                // every row, so passing "" or null lists permissions across all groups or
                // attributes. The nested parentheses around the joins are the form Access SQL
                // requires when chaining several INNER JOINs.
                string sql = String.Format(@"
                SELECT 
	                ug.nazwa as grupa,
	                uaw.nazwa as atrybut,
	                udaw.[_wartosc_id] as id
                FROM 
                    [_uprawnienia_grupa] ug
                        INNER JOIN ([_uprawnienia_do_atrybutowWymiarow] AS udaw 
                        INNER JOIN [_uprawnienia_atrybutWymiaru] AS uaw 
                            ON udaw.[_uprawnienia_atrybutWymiaru_id] = uaw.id) 
                            ON ug.id = udaw.[_uprawnienia_grupa_id]
                WHERE
                        (ug.nazwa = '{0}' or '{0}' = '')
	                and (uaw.nazwa = '{1}' or '{1}' = '')", (nazwaGrupy ?? "").Replace("'", "''"), (nazwaSQLAtrybutuWymiaru ?? "").Replace("'", "''"));
                OleDbCommand cmd = SerwerDanychMsAccess.PrzygotujPolecenieOleDB(sql);
                return SerwerDanychMsAccess.ExecuteReader(cmd);
            }
            return null;
        }
        public DataTable UprawnieniaModelu_PobierzUprawnieniaDoMiar(string nazwaSQLBazy, string nazwaGrupy)
        {
            if (SerwerDanychMsAccess.Polaczony(nazwaSQLBazy) || SerwerDanychMsAccess.Polacz(nazwaSQLBazy))
            {
                // Lists read and write flags per measure, for one group or, with an empty or null
                // name, for all groups.
                string sql = String.Format(@"
                SELECT 
                    ug.nazwa as grupa, 
                    um.nazwa as miara,  
                    udm.odczyt, 
                    udm.zapis
                FROM 
                    [_uprawnienia_miara] um 
                        INNER JOIN ([_uprawnienia_grupa] ug 
                        INNER JOIN [_uprawnienia_do_miar] udm 
                            ON ug.id = udm.[_uprawnienia_grupa_id]) 
                            ON um.id = udm.[_uprawnienia_miara_id]
                WHERE
                    ug.nazwa = '{0}' or '{0}' = ''", (nazwaGrupy ?? "").Replace("'", "''"));
                OleDbCommand cmd = SerwerDanychMsAccess.PrzygotujPolecenieOleDB(sql);
                return SerwerDanychMsAccess.ExecuteReader(cmd);
            }
            return null;
        }
        /// <summary>
        /// Creates the six permission tables in the named database. The referenced tables
        /// (attributes, groups, measures) come first, then the tables whose foreign keys point to
        /// them. It stops at the first failure and returns false; tables created before that stay
        /// in place.
        /// </summary>
        public bool UprawnieniaModelu_PublikujTabeleUprawnien(string nazwaSQLBazy)
        {
            if (SerwerDanychMsAccess.Polaczony(nazwaSQLBazy) || SerwerDanychMsAccess.Polacz(nazwaSQLBazy))
            {
                OleDbCommand cmd = SerwerDanychMsAccess.PrzygotujPolecenieOleDB(@"
                CREATE TABLE [_uprawnienia_atrybutWymiaru] (
                    id AUTOINCREMENT, nazwa TEXT(128), 
                    CONSTRAINT [__uprawnienia_atrybutWymiaru_PK] PRIMARY KEY(id))");
                if (SerwerDanychMsAccess.ExecuteNonQuery(cmd) == int.MinValue)
                {
                    LogujBlad("Wystąpił błąd podczas publikacji jednej z tabel uprawnień.", cmd);
                    return false;
                }
                cmd = SerwerDanychMsAccess.PrzygotujPolecenieOleDB(@"
                CREATE TABLE [_uprawnienia_grupa] (
                    id AUTOINCREMENT, nazwa TEXT(128), typ INT, 
                    CONSTRAINT [__uprawnienia_grupa_PK] PRIMARY KEY(id))");
                if (SerwerDanychMsAccess.ExecuteNonQuery(cmd) == int.MinValue)
                {
                    LogujBlad("Wystąpił błąd podczas publikacji jednej z tabel uprawnień.", cmd);
                    return false;
                }

                cmd = SerwerDanychMsAccess.PrzygotujPolecenieOleDB(@"
                CREATE TABLE [_uprawnienia_miara] (
                    id AUTOINCREMENT, nazwa TEXT(128), 
                    CONSTRAINT [__uprawnienia_miara_PK] PRIMARY KEY(id))");
                if (SerwerDanychMsAccess.ExecuteNonQuery(cmd) == int.MinValue)
                {
                    LogujBlad("Wystąpił błąd podczas publikacji jednej z tabel uprawnień.", cmd);
                    return false;
                }

                cmd = SerwerDanychMsAccess.PrzygotujPolecenieOleDB(@"
                CREATE TABLE [_uprawnienia_uzytkownik] (
                    id AUTOINCREMENT, [_uprawnienia_grupa_id] INT, imie TEXT(64), nazwisko TEXT(64), login TEXT(64), haslo TEXT(64), 
                    CONSTRAINT [__uprawnienia_uzytkownik__uprawnienia_grupa_FK] FOREIGN KEY ([_uprawnienia_grupa_id]) REFERENCES [_uprawnienia_grupa](id),
                    CONSTRAINT [__uprawnienia_uzytkownik_PK] PRIMARY KEY(id))");
                if (SerwerDanychMsAccess.ExecuteNonQuery(cmd) == int.MinValue)
                {
                    LogujBlad("Wystąpił błąd podczas publikacji jednej z tabel uprawnień.", cmd);
                    return false;
                }

                cmd = SerwerDanychMsAccess.PrzygotujPolecenieOleDB(@"
                CREATE TABLE [_uprawnienia_do_miar] (
                    id AUTOINCREMENT, [_uprawnienia_grupa_id] INT, [_uprawnienia_miara_id] INT, [odczyt] INT, [zapis] INT, 
                    CONSTRAINT [__uprawnienia_do_miar_PK__uprawnienia_grupa_FK] FOREIGN KEY ([_uprawnienia_grupa_id]) REFERENCES [_uprawnienia_grupa](id), 
                    CONSTRAINT [__uprawnienia_do_miar_PK__uprawnienia_miara_FK] FOREIGN KEY ([_uprawnienia_miara_id]) REFERENCES [_uprawnienia_miara](id),
                    CONSTRAINT [__uprawnienia_do_miar_PK] PRIMARY KEY(id))");
                if (SerwerDanychMsAccess.ExecuteNonQuery(cmd) == int.MinValue)
                {
                    LogujBlad("Wystąpił błąd podczas publikacji jednej z tabel uprawnień.", cmd);
                    return false;
                }

                cmd = SerwerDanychMsAccess.PrzygotujPolecenieOleDB(@"
                CREATE TABLE [_uprawnienia_do_atrybutowWymiarow] (
                    id AUTOINCREMENT, [_uprawnienia_grupa_id] INT, [_uprawnienia_atrybutWymiaru_id] INT, [_wartosc_id] INT,
                    CONSTRAINT [__uprawnienia_do_atrybutowWymiarow_PK__uprawnienia_grupa_FK] FOREIGN KEY ([_uprawnienia_grupa_id]) REFERENCES [_uprawnienia_grupa](id), 
                    CONSTRAINT [__uprawnienia_do_atrybutowWymiarow_PK__uprawnienia_atryb_FK] FOREIGN KEY ([_uprawnienia_atrybutWymiaru_id]) REFERENCES [_uprawnienia_atrybutWymiaru](id),
                    CONSTRAINT [__uprawnienia_do_atrybutowWymiarow_PK] PRIMARY KEY(id))");
                if (SerwerDanychMsAccess.ExecuteNonQuery(cmd) == int.MinValue)
                {
                    LogujBlad("Wystąpił błąd podczas publikacji jednej z tabel uprawnień.", cmd);
                    return false;
                }
                return true;
            }
            else
                return false;
        }
        /// <summary>
        /// Empties the permission tables child-first: link tables, then users, then the measure,
        /// group and attribute tables that they reference. That order keeps every delete clear of
        /// foreign-key rows. It stops and returns false at the first failure.
        /// </summary>
        public bool UprawnieniaModelu_WyczyscTabeleUprawnien(string nazwaSQLBazy)
        {
            if (SerwerDanychMsAccess.Polaczony(nazwaSQLBazy) || SerwerDanychMsAccess.Polacz(nazwaSQLBazy))
            {
                OleDbCommand cmd = SerwerDanychMsAccess.PrzygotujPolecenieOleDB(@"DELETE FROM [_uprawnienia_do_atrybutowWymiarow]");
                if (SerwerDanychMsAccess.ExecuteNonQuery(cmd) == int.MinValue)
                {
                    LogujBlad("Wystąpił błąd podczas czyszczenia jednej z tabel uprawnień.", cmd);
                    return false;
                }
                cmd = SerwerDanychMsAccess.PrzygotujPolecenieOleDB(@"DELETE FROM [_uprawnienia_do_miar]");
                if (SerwerDanychMsAccess.ExecuteNonQuery(cmd) == int.MinValue)
                {
                    LogujBlad("Wystąpił błąd podczas czyszczenia jednej z tabel uprawnień.", cmd);
                    return false;
                }
                cmd = SerwerDanychMsAccess.PrzygotujPolecenieOleDB(@"DELETE FROM [_uprawnienia_uzytkownik]");
                if (SerwerDanychMsAccess.ExecuteNonQuery(cmd) == int.MinValue)
                {
                    LogujBlad("Wystąpił błąd podczas czyszczenia jednej z tabel uprawnień.", cmd);
                    return false;
                }
                cmd = SerwerDanychMsAccess.PrzygotujPolecenieOleDB(@"DELETE FROM [_uprawnienia_miara]");
                if (SerwerDanychMsAccess.ExecuteNonQuery(cmd) == int.MinValue)
                {
                    LogujBlad("Wystąpił błąd podczas czyszczenia jednej z tabel uprawnień.", cmd);
                    return false;
                }
                cmd = SerwerDanychMsAccess.PrzygotujPolecenieOleDB(@"DELETE FROM [_uprawnienia_grupa]");
                if (SerwerDanychMsAccess.ExecuteNonQuery(cmd) == int.MinValue)
                {
                    LogujBlad("Wystąpił błąd podczas czyszczenia jednej z tabel uprawnień.", cmd);
                    return false;
                }
                cmd = SerwerDanychMsAccess.PrzygotujPolecenieOleDB(@"DELETE FROM [_uprawnienia_atrybutWymiaru]");
                if (SerwerDanychMsAccess.ExecuteNonQuery(cmd) == int.MinValue)
                {
                    LogujBlad("Wystąpił błąd podczas czyszczenia jednej z tabel uprawnień.", cmd);
                    return false;
                }
                return true;
            }
            else
                return false;
        }
        public bool UprawnieniaModelu_UsunTabeleUprawnien(string nazwaSQLBazy)
        {
            // najpierw wyczyszczenie danych, żeby zwolnić blokady na fizycznych plikach
            if (UprawnieniaModelu_WyczyscTabeleUprawnien(nazwaSQLBazy))
                if (SerwerDanychMsAccess.Polaczony(nazwaSQLBazy) || SerwerDanychMsAccess.Polacz(nazwaSQLBazy))
                {
                    // Tables are dropped in the same child-first order as the clearing, so no
                    // table is dropped while another still references it.
                    OleDbCommand cmd = SerwerDanychMsAccess.PrzygotujPolecenieOleDB(@"DROP TABLE [_uprawnienia_do_atrybutowWymiarow]");
                    if (SerwerDanychMsAccess.ExecuteNonQuery(cmd) == int.MinValue)
                    {
                        LogujBlad("Wystąpił błąd podczas usuwania jednej z tabel uprawnień.", cmd);
                        return false;
                    }
                    cmd = SerwerDanychMsAccess.PrzygotujPolecenieOleDB(@"DROP TABLE [_uprawnienia_do_miar]");
                    if (SerwerDanychMsAccess.ExecuteNonQuery(cmd) == int.MinValue)
                    {
                        LogujBlad("Wystąpił błąd podczas usuwania jednej z tabel uprawnień.", cmd);
                        return false;
                    }
                    cmd = SerwerDanychMsAccess.PrzygotujPolecenieOleDB(@"DROP TABLE [_uprawnienia_uzytkownik]");
                    if (SerwerDanychMsAccess.ExecuteNonQuery(cmd) == int.MinValue)
                    {
                        LogujBlad("Wystąpił błąd podczas usuwania jednej z tabel uprawnień.", cmd);
                        return false;
                    }
                    cmd = SerwerDanychMsAccess.PrzygotujPolecenieOleDB(@"DROP TABLE [_uprawnienia_miara]");
                    if (SerwerDanychMsAccess.ExecuteNonQuery(cmd) == int.MinValue)
                    {
                        LogujBlad("Wystąpił błąd podczas usuwania jednej z tabel uprawnień.", cmd);
                        return false;
                    }
                    cmd = SerwerDanychMsAccess.PrzygotujPolecenieOleDB(@"DROP TABLE [_uprawnienia_grupa]");
                    if (SerwerDanychMsAccess.ExecuteNonQuery(cmd) == int.MinValue)
                    {
                        LogujBlad("Wystąpił błąd podczas usuwania jednej z tabel uprawnień.", cmd);
                        return false;
                    }
                    cmd = SerwerDanychMsAccess.PrzygotujPolecenieOleDB(@"DROP TABLE [_uprawnienia_atrybutWymiaru]");
                    if (SerwerDanychMsAccess.ExecuteNonQuery(cmd) == int.MinValue)
                    {
                        LogujBlad("Wystąpił błąd podczas usuwania jednej z tabel uprawnień.", cmd);
                        return false;
                    }
                    return true;
                }
                else
                    return false;
            else
                return false;
        }
        /// <summary>
        /// Adds one attribute name to [_uprawnienia_atrybutWymiaru] and returns its MAX(id). nowyId
        /// starts as int.MinValue, so when no connection can be made that value is what gets
        /// converted and returned.
        /// </summary>
        public int UprawnieniaModelu_PublikujAtrybutWymiaru(string nazwaSQLBazy, string nazwaSQLAtrybutuWymiaru)
        {
            OleDbCommand cmd = null;
            try
            {
                object nowyId = int.MinValue;
                if (SerwerDanychMsAccess.Polaczony(nazwaSQLBazy) || SerwerDanychMsAccess.Polacz(nazwaSQLBazy))
                {
                    string sql = String.Format(@"INSERT INTO [_uprawnienia_atrybutWymiaru] (nazwa) SELECT ""{0}""", nazwaSQLAtrybutuWymiaru.Replace("\"", "\"\""));
                    cmd = SerwerDanychMsAccess.PrzygotujPolecenieOleDB(sql);
                    if (SerwerDanychMsAccess.ExecuteNonQuery(cmd) == int.MinValue)
                        throw new Exception();

                    cmd = SerwerDanychMsAccess.PrzygotujPolecenieOleDB("SELECT MAX(id) from [_uprawnienia_atrybutWymiaru]");
                    nowyId = SerwerDanychMsAccess.GetScalar(cmd);
                    if (nowyId == null)
                        throw new Exception();
                }
                return Conv.ToInt32(nowyId);
            }
            catch (Exception ex)
            {
                LogujBlad("Wystąpił błąd podczas próby dodania rekordu do jednej z tabeli uprawnień.", cmd, ex);
            }
            return int.MinValue;
        }
        /// <summary>
        /// Adds a group with its numeric type and returns the new id as MAX(id). Any failure is
        /// logged and gives int.MinValue.
        /// </summary>
        public int UprawnieniaModelu_PublikujGrupe(string nazwaSQLBazy, string nazwaGrupy, int typGrupy)
        {
            OleDbCommand cmd = null;
            try
            {
                object nowyId = int.MinValue;
                if (SerwerDanychMsAccess.Polaczony(nazwaSQLBazy) || SerwerDanychMsAccess.Polacz(nazwaSQLBazy))
                {
                    string sql = String.Format(@"INSERT INTO [_uprawnienia_grupa] (nazwa, typ) SELECT ""{0}"", {1}", nazwaGrupy.Replace("\"", "\"\""), typGrupy);
                    cmd = SerwerDanychMsAccess.PrzygotujPolecenieOleDB(sql);
                    if (SerwerDanychMsAccess.ExecuteNonQuery(cmd) == int.MinValue)
                        throw new Exception();

                    cmd = SerwerDanychMsAccess.PrzygotujPolecenieOleDB("SELECT MAX(id) from [_uprawnienia_grupa]");
                    nowyId = SerwerDanychMsAccess.GetScalar(cmd);
                    if (nowyId == null)
                        throw new Exception();
                }
                return Conv.ToInt32(nowyId);
            }
            catch (Exception ex)
            {
                LogujBlad("Wystąpił błąd podczas próby dodania rekordu do jednej z tabeli uprawnień.", cmd, ex);
            }
            return int.MinValue;
        }
        /// <summary>
        /// Adds a measure name and returns the new id, following the same insert-then-MAX pattern
        /// as the other publishing methods.
        /// </summary>
        public int UprawnieniaModelu_PublikujMiare(string nazwaSQLBazy, string nazwaMiary)
        {
            OleDbCommand cmd = null;
            try
            {
                object nowyId = int.MinValue;
                if (SerwerDanychMsAccess.Polaczony(nazwaSQLBazy) || SerwerDanychMsAccess.Polacz(nazwaSQLBazy))
                {
                    string sql = String.Format(@"INSERT INTO [_uprawnienia_miara] (nazwa) SELECT ""{0}""", nazwaMiary.Replace("\"", "\"\""));
                    cmd = SerwerDanychMsAccess.PrzygotujPolecenieOleDB(sql);
                    if (SerwerDanychMsAccess.ExecuteNonQuery(cmd) == int.MinValue)
                        throw new Exception();

                    cmd = SerwerDanychMsAccess.PrzygotujPolecenieOleDB("SELECT MAX(id) from [_uprawnienia_miara]");
                    nowyId = SerwerDanychMsAccess.GetScalar(cmd);
                    if (nowyId == null)
                        throw new Exception();
                }
                return Conv.ToInt32(nowyId);
            }
            catch (Exception ex)
            {
                LogujBlad("Wystąpił błąd podczas próby dodania rekordu do jednej z tabeli uprawnień.", cmd, ex);
            }
            return int.MinValue;
        }
        /// <summary>
        /// Adds a user tied to a group. All four text fields are quoted with doubled double quotes,
        /// and the new id comes from MAX(id).
        /// </summary>
        public int UprawnieniaModelu_PublikujUzytkownika(string nazwaSQLBazy, int grupaId, string imie, string nazwisko, string login, string haslo)
        {
            OleDbCommand cmd = null;
            try
            {
                object nowyId = int.MinValue;
                if (SerwerDanychMsAccess.Polaczony(nazwaSQLBazy) || SerwerDanychMsAccess.Polacz(nazwaSQLBazy))
                {
                    string sql = String.Format(@"INSERT INTO [_uprawnienia_uzytkownik] ([_uprawnienia_grupa_id], imie, nazwisko, login, haslo) SELECT {0}, ""{1}"", ""{2}"", ""{3}"", ""{4}""", grupaId, imie.Replace("\"", "\"\""), nazwisko.Replace("\"", "\"\""), login.Replace("\"", "\"\""), haslo.Replace("\"", "\"\""));
                    cmd = SerwerDanychMsAccess.PrzygotujPolecenieOleDB(sql);
                    if (SerwerDanychMsAccess.ExecuteNonQuery(cmd) == int.MinValue)
                        throw new Exception();

                    cmd = SerwerDanychMsAccess.PrzygotujPolecenieOleDB("SELECT MAX(id) from [_uprawnienia_uzytkownik]");
                    nowyId = SerwerDanychMsAccess.GetScalar(cmd);
                    if (nowyId == null)
                        throw new Exception();
                }
                return Conv.ToInt32(nowyId);
            }
            catch (Exception ex)
            {
                LogujBlad("Wystąpił błąd podczas próby dodania rekordu do jednej z tabeli uprawnień.", cmd, ex);
            }
            return int.MinValue;
        }
        /// <summary>
        /// Adds one group-attribute-value grant. A wartoscId of int.MinValue is stored as that
        /// number, which is the value the permission copy in the insert step looks for.
        /// </summary>
        public int UprawnieniaModelu_PublikujUprawnienieDoAtrybutuWymiaru(string nazwaSQLBazy, int grupaId, int atrybutWymiaruId, int wartoscId)
        {
            OleDbCommand cmd = null;
            try
            {
                object nowyId = int.MinValue;
                if (SerwerDanychMsAccess.Polaczony(nazwaSQLBazy) || SerwerDanychMsAccess.Polacz(nazwaSQLBazy))
                {
                    string sql = String.Format(@"INSERT INTO [_uprawnienia_do_atrybutowWymiarow] ([_uprawnienia_grupa_id], [_uprawnienia_atrybutWymiaru_id], [_wartosc_id]) SELECT {0}, {1}, {2}", grupaId, atrybutWymiaruId, wartoscId);
                    cmd = SerwerDanychMsAccess.PrzygotujPolecenieOleDB(sql);
                    if (SerwerDanychMsAccess.ExecuteNonQuery(cmd) == int.MinValue)
                        throw new Exception();

                    cmd = SerwerDanychMsAccess.PrzygotujPolecenieOleDB("SELECT MAX(id) from [_uprawnienia_do_atrybutowWymiarow]");
                    nowyId = SerwerDanychMsAccess.GetScalar(cmd);
                    if (nowyId == null)
                        throw new Exception();
                }
                return Conv.ToInt32(nowyId);
            }
            catch (Exception ex)
            {
                LogujBlad("Wystąpił błąd podczas próby dodania rekordu do jednej z tabeli uprawnień.", cmd, ex);
            }
            return int.MinValue;
        }
        /// <summary>
        /// Adds a measure grant. The read and write flags become 1 or 0, matching the INT columns
        /// created by UprawnieniaModelu_PublikujTabeleUprawnien.
        /// </summary>
        public int UprawnieniaModelu_PublikujUprawnienieDoMiary(string nazwaSQLBazy, int grupaId, int miaraId, bool odczyt, bool zapis)
        {
            OleDbCommand cmd = null;
            try
            {
                object nowyId = int.MinValue;
                if (SerwerDanychMsAccess.Polaczony(nazwaSQLBazy) || SerwerDanychMsAccess.Polacz(nazwaSQLBazy))
                {
                    string sql = String.Format(@"INSERT INTO [_uprawnienia_do_miar] ([_uprawnienia_grupa_id], [_uprawnienia_miara_id], odczyt, zapis) SELECT {0}, {1}, {2}, {3}", grupaId, miaraId, odczyt ? 1 : 0, zapis ? 1 : 0);
                    cmd = SerwerDanychMsAccess.PrzygotujPolecenieOleDB(sql);
                    if (SerwerDanychMsAccess.ExecuteNonQuery(cmd) == int.MinValue)
                        throw new Exception();

                    cmd = SerwerDanychMsAccess.PrzygotujPolecenieOleDB("SELECT MAX(id) from [_uprawnienia_do_miar]");
                    nowyId = SerwerDanychMsAccess.GetScalar(cmd);
                    if (nowyId == null)
                        throw new Exception();
                }
                return Conv.ToInt32(nowyId);
            }
            catch (Exception ex)
            {
                LogujBlad("Wystąpił błąd podczas próby dodania rekordu do jednej z tabeli uprawnień.", cmd, ex);
            }
            return int.MinValue;
        }
        #endregion

        #region Import FK

        /// <summary>
        /// Prepares the FK import database. It returns a table with one "error" column: no rows
        /// means success, and one row holds the first error message. Steps: create the .mdb file
        /// from an embedded resource next to the server's main database, attach to it, read its
        /// table list, create the turnover and transaction tables with their indexes when missing,
        /// and disconnect.
        /// </summary>
        public DataTable PrzygotujTabeleDoceloweImportuFK(string nazwaBazyDanych, string nazwaTabeliObroty, string nazwaTabeliTransakcje)
        {
            DataTable przerob = new DataTable();
            przerob.Columns.Add(new DataColumn("error"));

            SerwerDanychMsAccess mdMsAccess = SerwerDanychMsAccess;
            string nazwaBazyDanychZPelnaSciezka = Path.GetDirectoryName(mdMsAccess.Lokalizacja) + @"\" + nazwaBazyDanych + ".mdb";
            // If the file already exists, the method returns an empty, error-free table at once,
            // without checking its tables.
            if (File.Exists(nazwaBazyDanychZPelnaSciezka))
                return przerob;
            try
            {
                // The new database is a byte-for-byte copy of the embedded _blank_ resource. An
                // I/O failure is reported through the error row instead of being thrown.
                File.WriteAllBytes(nazwaBazyDanychZPelnaSciezka, Properties.Resources._blank_);
            }
            catch (Exception ex)
            {
                DataRow r = przerob.NewRow();
                r["error"] = "Nie udało się utworzyć pliku mdb bazy danych importu FK. Treść błędu: " + ex;
                przerob.Rows.Add(r);
                return przerob;
            }

            if (mdMsAccess.Polaczony(nazwaBazyDanych) || mdMsAccess.Polacz(nazwaBazyDanych))
            {
                // Existing table names are compared case-insensitively, so "Obroty" and "OBROTY"
                // count as the same table.
                DataTable dt = mdMsAccess.GetSchema("Tables");
                bool istniejeTabela;

                if (!string.IsNullOrEmpty(nazwaTabeliObroty))
                {
                    istniejeTabela = false;
                    foreach (DataRow r in dt.Rows)
                        if (r["TABLE_NAME"].ToString().ToLower() == nazwaTabeliObroty.ToLower())
                        {
                            istniejeTabela = true;
                            break;
                        }
                    if (!istniejeTabela)
                    {
                        // The turnover table keeps the account code and name, eight numeric
                        // balance and turnover columns, and the year and month as 4- and
                        // 2-character text.
                        if (mdMsAccess.ExecuteNonQuery(string.Format(@"
                        CREATE TABLE [{0}] (
                            id AUTOINCREMENT,
					        Konto TEXT(32) NOT NULL,
					        [Nazwa konta] TEXT(255) NULL,
					        BW DOUBLE NULL,
					        BM DOUBLE NULL,
					        MW DOUBLE NULL,
					        MM DOUBLE NULL,
                            OW DOUBLE NULL,
					        OM DOUBLE NULL,
					        SW DOUBLE NULL,
					        SM DOUBLE NULL,
					        SS DOUBLE NULL,
					        Rok TEXT(4) NOT NULL,
					        Mc TEXT(2) NOT NULL,
                        CONSTRAINT [{0}_PK] PRIMARY KEY(id));", nazwaTabeliObroty)) == int.MinValue)
                        {
                            DataRow r = przerob.NewRow();
                            r["error"] = "Nie udało się utworzyć tabeli " + nazwaTabeliObroty + " w bazie danych importu FK.";
                            przerob.Rows.Add(r);
                            return przerob;
                        }
                        // Account, year and month each get their own index. Each index failure is
                        // reported separately with its name.
                        if (mdMsAccess.ExecuteNonQuery(string.Format(@"
                            CREATE INDEX Obroty_Konto_IDX ON [{0}]([Konto])", nazwaTabeliObroty)) == int.MinValue)
                        {
                            DataRow r = przerob.NewRow();
                            r["error"] = "Nie udało się utworzyć indeksu 'Obroty_Konto_IDX' w tabeli " + nazwaTabeliObroty + " w bazie danych importu FK.";
                            przerob.Rows.Add(r);
                            return przerob;
                        }
                        if (mdMsAccess.ExecuteNonQuery(string.Format(@"
                            CREATE INDEX Obroty_Rok_IDX ON [{0}]([Rok])", nazwaTabeliObroty)) == int.MinValue)
                        {
                            DataRow r = przerob.NewRow();
                            r["error"] = "Nie udało się utworzyć indeksu 'Obroty_Rok_IDX' w tabeli " + nazwaTabeliObroty + " w bazie danych importu FK.";
                            przerob.Rows.Add(r);
                            return przerob;
                        }
                        if (mdMsAccess.ExecuteNonQuery(string.Format(@"
                            CREATE INDEX Obroty_Mc_IDX ON [{0}]([Mc])", nazwaTabeliObroty)) == int.MinValue)
                        {
                            DataRow r = przerob.NewRow();
                            r["error"] = "Nie udało się utworzyć indeksu 'Obroty_Mc_IDX' w tabeli " + nazwaTabeliObroty + " w bazie danych importu FK.";
                            przerob.Rows.Add(r);
                            return przerob;
                        }
                    }
                }

                if (!string.IsNullOrEmpty(nazwaTabeliTransakcje))
                {
                    istniejeTabela = false;
                    foreach (DataRow r in dt.Rows)
                        if (nazwaTabeliObroty != null && r["TABLE_NAME"].ToString().ToLower() == nazwaTabeliObroty.ToLower())
                        {
                            istniejeTabela = true;
                            break;
                        }
                    if (!istniejeTabela)
                    {
                        // The transaction table holds the document numbers, five date columns, two
                        // amount columns, and the same account, year and month keys as the
                        // turnover table.
                        if (mdMsAccess.ExecuteNonQuery(string.Format(@"
                        CREATE TABLE [{0}] (
                            id AUTOINCREMENT,
					        Konto TEXT(32) NOT NULL,
					        NazwaKonta TEXT(255) NULL,
					        OpisTransakcji TEXT(255) NULL,
					        NumerDokumentu TEXT(32) NULL,
					        NumerDokumentuPlatnosci TEXT(32) NULL,
					        DataRejestracji DATE NULL,
					        DataSprzedazy DATE NULL,
					        DataWystawienia DATE NULL,
					        DataPlatnosci DATE NULL,
					        DataRozliczenia DATE NULL,
					        MW DOUBLE NULL,
					        MM DOUBLE NULL,
					        Rok TEXT(4) NOT NULL,
					        Mc TEXT(2) NOT NULL,
                        CONSTRAINT [{0}_PK] PRIMARY KEY(id));", nazwaTabeliTransakcje)) == int.MinValue)
                        {
                            DataRow r = przerob.NewRow();
                            r["error"] = "Nie udało się utworzyć tabeli " + nazwaTabeliTransakcje + " w bazie danych importu FK.";
                            przerob.Rows.Add(r);
                            return przerob;
                        }
                        if (mdMsAccess.ExecuteNonQuery(string.Format(@"
                            CREATE INDEX Transakcje_Konto_IDX ON [{0}]([Konto])", nazwaTabeliTransakcje)) == int.MinValue)
                        {
                            DataRow r = przerob.NewRow();
                            r["error"] = "Nie udało się utworzyć indeksu 'Transakcje_Konto_IDX' w tabeli " + nazwaTabeliTransakcje + " w bazie danych importu FK.";
                            przerob.Rows.Add(r);
                            return przerob;
                        }
                        if (mdMsAccess.ExecuteNonQuery(string.Format(@"
                            CREATE INDEX Transakcje_Rok_IDX ON [{0}]([Rok])", nazwaTabeliTransakcje)) == int.MinValue)
                        {
                            DataRow r = przerob.NewRow();
                            r["error"] = "Nie udało się utworzyć indeksu 'Transakcje_Rok_IDX' w tabeli " + nazwaTabeliTransakcje + " w bazie danych importu FK.";
                            przerob.Rows.Add(r);
                            return przerob;
                        }
                        if (mdMsAccess.ExecuteNonQuery(string.Format(@"
                            CREATE INDEX Transakcje_Mc_IDX ON [{0}]([Mc])", nazwaTabeliTransakcje)) == int.MinValue)
                        {
                            DataRow r = przerob.NewRow();
                            r["error"] = "Nie udało się utworzyć indeksu 'Transakcje_Mc_IDX' w tabeli " + nazwaTabeliTransakcje + " w bazie danych importu FK.";
                            przerob.Rows.Add(r);
                            return przerob;
                        }
                    }
                }
                // The connection is closed only after every table and index step has succeeded.
                mdMsAccess.Rozlacz();
            }
            else
            {
                DataRow r = przerob.NewRow();
                r["error"] = "Nie udało się połączyć z bazą danych importu FK.";
                przerob.Rows.Add(r);
                return przerob;
            }
            return przerob;
        }
        
        /// <summary>
        /// Deletes the named FK import database file from the main database's folder if it exists.
        /// Any error is logged under the Exception category and not rethrown.
        /// </summary>
        public void UsunBazeDanychImportuFK(string nazwaBazyDanych)
        {
            SerwerDanychMsAccess mdMsAccess = SerwerDanychMsAccess;
            try
            {
                string nazwaBazyDanychZPelnaSciezka = Path.GetDirectoryName(mdMsAccess.Lokalizacja) + @"\" + nazwaBazyDanych + ".mdb";
                if (File.Exists(nazwaBazyDanychZPelnaSciezka))
                    File.Delete(nazwaBazyDanychZPelnaSciezka);
            }
            catch (Exception ex)
            {
                Log.Add(GetType(), Kategoria.Exception, "Wystąpił błąd podczas usuwania bazy danych importu FK", ex);
            }
        }

        #endregion

        /// <summary>
        /// Lists the tables of the named database, minus Access's own system tables matched by
        /// lower-case name. The loop runs backwards because RemoveAt shifts the rows after the
        /// removed one; going down, no row is skipped. Example: with rows [A, msysobjects, B],
        /// removing index 1 leaves B at index 1, which was already checked.
        /// </summary>
        private DataTable Struktura_Odczytaj_ListaTabel(string nazwaSQLBazyModelu)
        {
            if (SerwerDanychMsAccess.Polaczony(nazwaSQLBazyModelu) || SerwerDanychMsAccess.Polacz(nazwaSQLBazyModelu))
            {
                DataTable przerob = SerwerDanychMsAccess.GetSchema("Tables");
                List<string> systemowe = new List<string>(new[]
                                                              {
                                                                  "msysobjects",
                                                                  "msysaces",
                                                                  "msysqueries",
                                                                  "msysrelationships",
                                                                  "msysaccessstorage",
                                                                  "msysnavpanegroupcategories",
                                                                  "msysnavpanegroups",
                                                                  "msysnavpanegrouptoobjects",
                                                                  "msysnavpaneobjectids"
                                                              });
                for (int i = przerob.Rows.Count - 1; i > -1; i--)
                    if (systemowe.Contains(Conv.ToString(przerob.Rows[i]["TABLE_NAME"]).ToLower()))
                        przerob.Rows.RemoveAt(i);
                return przerob;
            }
            return null;
        }
        private DataTable Struktura_Odczytaj_ListaKolumn(string nazwaSQLBazyModelu)
        {
            if (SerwerDanychMsAccess.Polaczony(nazwaSQLBazyModelu) || SerwerDanychMsAccess.Polacz(nazwaSQLBazyModelu))
            {
                // The column list is returned as read, without the system-table filtering applied
                // to the table list.
                DataTable przerob = SerwerDanychMsAccess.GetSchema("Columns");
                return przerob;
            }
            return null;
        }
        /// <summary>
        /// Reads the table and column lists of a model database. Both results are null when the
        /// file does not exist or the database cannot be attached.
        /// </summary>
        public void Struktura_Odczytaj(string nazwaSQLBazyModelu, out DataTable dtTabele, out DataTable dtKolumny)
        {
            dtTabele = null;
            dtKolumny = null;
            try
            {
                string plikBazyDanych = ((global::Serwery.SerwerDanychMsAccess)SerwerDanychMsAccess).Lokalizacja;

                // If the attached file's name differs from the requested name (ignoring case and
                // surrounding spaces), the path is rebuilt with the same folder and extension.
                // Example: C:\dane\glowna.mdb with the name "_sz_sprzedaz" gives
                // C:\dane\_sz_sprzedaz.mdb.
                string nazwaPlikuOtwartejBazyDanych = Path.GetFileNameWithoutExtension(plikBazyDanych);
                if (nazwaPlikuOtwartejBazyDanych != null && nazwaPlikuOtwartejBazyDanych.ToUpper().Trim() != nazwaSQLBazyModelu.ToUpper().Trim())
                    plikBazyDanych = Path.GetDirectoryName(plikBazyDanych) + @"\" + nazwaSQLBazyModelu + Path.GetExtension(plikBazyDanych);

                if (!File.Exists(plikBazyDanych))
                    return;
                if (!SerwerDanychMsAccess.Polaczony(nazwaSQLBazyModelu) && !SerwerDanychMsAccess.Polacz(nazwaSQLBazyModelu))
                    return;

                dtTabele = Struktura_Odczytaj_ListaTabel(nazwaSQLBazyModelu);
                dtKolumny = Struktura_Odczytaj_ListaKolumn(nazwaSQLBazyModelu);
            }
            finally
            {
                // The finally block disconnects on every path, including the early returns above.
                // Callers must reconnect before further database work.
                SerwerDanychMsAccess.Rozlacz();
            }
        }

        /// <summary>
        /// Rejestruje błąd.
        /// </summary>
        /// <param name="komunikat">Treść komunikatu błędu.</param>
        /// <param name="cmd">Polecenie.</param>
        /// <param name="ex">Wyjątek.</param>
        private void LogujBlad(string komunikat, DbCommand cmd, Exception ex = null)
        {
            // Every logged error carries the class's type, the Error category, the message, the
            // command involved and, when present, the caught exception.
            Log.Add(GetType(), Kategoria.Error, komunikat, cmd, ex);
        }
        #endregion
    }
}
