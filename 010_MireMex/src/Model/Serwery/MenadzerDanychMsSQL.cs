/*
 * Gives the application's data-manager interface its SQL Server implementation. Each public method
 * builds a SqlCommand through the wrapped SerwerDanychMsSQL, either naming a stored procedure or
 * putting together a text statement. It runs the command through GetScalar, ExecuteNonQuery,
 * GetDataTable, ExecuteReader or ExecuteScalar and turns the result into an int, bool, DataTable,
 * DataRow, list or dictionary. Failure shows up as a null result or as ExecuteNonQuery returning
 * Int32.MinValue, and many methods then pass the message and command to LogujBlad instead of
 * throwing. Int32.MinValue also marks an unset identifier, and such identifiers and null optional
 * names are usually left out of the parameter list. ZapisywanieDanych_ZapiszWiersz writes a data
 * row with an update-or-insert batch and then calls PoprawAktualnoscWymiaruWersja; OdczytajWiersz
 * reads one measure back with the same key scheme.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Lib;
using MireMex.Model;
using MireMex.Model.Struktura;
using System.Data.SqlClient;
using System.Data;
using System.Globalization;

namespace MireMex.Model.Serwery
{
    /// <summary>
    /// The only state is the server wrapper, so every call goes straight to the database. For most
    /// database failures callers get null, false, a converted scalar or an empty collection after
    /// the problem has been logged, rather than an exception.
    /// </summary>
    public class MenadzerDanychMsSQL : IMenadzerDanych
    {
        /// <summary>
        /// Typed as the interface but assigned only in the constructor, which accepts a
        /// SerwerDanychMsSQL. That is why the cast in the SerwerDanychMsSQL property cannot fail,
        /// and why both properties reach the same object.
        /// </summary>
        private readonly ISerwerDanych _serwerDanych;
        public ISerwerDanych SerwerDanych { get { return _serwerDanych; } }
        /// <summary>
        /// Used wherever SQL Server specifics such as PrzygotujProcedureSql or GetScalar are
        /// needed. The interface-typed field is used directly for connecting, executing a raw DROP
        /// statement and disconnecting.
        /// </summary>
        public SerwerDanychMsSQL SerwerDanychMsSQL { get { return (SerwerDanychMsSQL)_serwerDanych; } }


        /// <summary>
        /// Requires the SQL Server wrapper type, which keeps the cast in the SerwerDanychMsSQL
        /// property valid for the object's whole life.
        /// </summary>
        public MenadzerDanychMsSQL(SerwerDanychMsSQL serwerDanych)
        {
            _serwerDanych = serwerDanych;
        }

        /// <summary>
        /// Pobiera identyfikator pozycji atrybutu wymiaru (najpierw szukając pomiędzy wirtualnymi atrybutami wymiaru bazy modelu biznesowego, a potem pomiędzy atrybutami wspólnymi)
        /// </summary>
        public int PobierzIdentyfikatorPozycjiAtrybutuWymiaru(bool musiIstniec, string nazwaSQLBazyModelu, string nazwaSQL, string wartosc, TypWartosci typWartosci, string nazwaAtrybutuNadrzednego, int identyfikatorAtrybutuNadrzednego, bool wymiarWspolny, bool modelPosiadaKontroleUprawnien)
        {
            // Resolves a dimension attribute value to its position identifier through a stored
            // procedure. The flags tell the procedure whether the value must already exist,
            // whether the dimension is shared and whether the model checks permissions.
            SqlCommand cmd = SerwerDanychMsSQL.PrzygotujProcedureSql("ZapiszDaneModelu_PobierzIdentyfikatorPozycjiAtrybutuWymiaru");
            cmd.Parameters.AddWithValue("@musiIstniec", musiIstniec);
            cmd.Parameters.AddWithValue("@nazwaSQLBazyModelu", nazwaSQLBazyModelu);
            cmd.Parameters.AddWithValue("@nazwaSQLAtrybutuWymiaru", nazwaSQL);
            cmd.Parameters.AddWithValue("@wartoscAtrybutuWymiaru", wartosc);
            // The value type travels as the enum member's name, for example twTekst, not as its
            // number.
            cmd.Parameters.AddWithValue("@typWartosciAtrybutuWymiaru", typWartosci.ToString());
            cmd.Parameters.AddWithValue("@wymiarWspolny", wymiarWspolny);
            cmd.Parameters.AddWithValue("@modelPosiadaKontroleUprawnien", modelPosiadaKontroleUprawnien);
            // Passes the Int32.MinValue marker, which this class uses for unset identifiers, to
            // the procedure as an ordinary parameter value.
            cmd.Parameters.AddWithValue("@int32MinValue", Int32.MinValue);
            // The parent name and the parent identifier are sent together or not at all. With a
            // null parent name, the identifier argument is ignored whatever its value.
            if (nazwaAtrybutuNadrzednego != null)
            {
                cmd.Parameters.AddWithValue("@nazwaSQLNadrzednegoAtrybutuWymiaru", nazwaAtrybutuNadrzednego);
                cmd.Parameters.AddWithValue("@identyfikatorNadrzednegAtrybutuWymiaru", identyfikatorAtrybutuNadrzednego);
            }

            object ob = SerwerDanychMsSQL.GetScalar(cmd);
            // A null scalar is logged with the command but not thrown; the conversion on the next
            // line then decides what the caller receives.
            if (ob == null) LogujBlad("Wystąpił błąd podczas pobierania identyfikatora pozycji atrybutu wymiaru", cmd);
            return Conv.ToInt32(ob);
        }



        /// <summary>
        /// Pobiera identyfikator obiektu modelu biznesowego
        /// </summary>
        public int PobierzIdentyfikatorObiektuModeluBiznesowego(Model model, string wartoscObiektuModeluBiznesowego, bool tylkoJesliNajnizszyWHierarchii)
        {
            // Looks up the business model object by its value within the model named by its SQL
            // name. The hierarchy flag is forwarded unchanged to the procedure.
            SqlCommand cmd = SerwerDanychMsSQL.PrzygotujProcedureSql("ZapiszDaneModelu_PobierzIdentyfikatorObiektuModeluBiznesowego");
            cmd.Parameters.AddWithValue("@nazwaSQLModelu", model.NazwaSQL);
            cmd.Parameters.AddWithValue("@wartoscObiektuModeluBiznesowego", wartoscObiektuModeluBiznesowego);
            cmd.Parameters.AddWithValue("@tylkoJesliNajnizszyWHierarchii", tylkoJesliNajnizszyWHierarchii);

            // The scalar from the procedure is the identifier returned; a null is logged before
            // conversion.
            object ob = SerwerDanychMsSQL.GetScalar(cmd);
            if (ob == null) LogujBlad("Wystąpił błąd podczas próby utworzenia tabeli danych modelu.", cmd);
            return Conv.ToInt32(ob);
        }


        /// <summary>
        /// Pobiera identyfikatory rekordów tabeli
        /// </summary>
        public List<int> PobierzIdentyfikatoryTabeli(Model model, string nazwaTabeli)
        {
            // Starts as null so that the catch block can still hand something to the log when
            // preparing the command itself throws.
            SqlCommand cmd = null;
            try
            {
                cmd = SerwerDanychMsSQL.PrzygotujProcedureSql("PobierzIdentyfikatoryTabeli");
                cmd.Parameters.AddWithValue("@nazwaSQLModelu", model.NazwaSQL);
                cmd.Parameters.AddWithValue("@nazwaSQLTabeli", nazwaTabeli);
                // Reads every row the procedure returns and keeps only its id column, in the order
                // the reader delivers the rows.
                SqlDataReader dr = cmd.ExecuteReader();
                List<int> listaIdentyfikatorow = new List<int>();
                while (dr.Read()) listaIdentyfikatorow.Add(Conv.ToInt32(dr["id"]));
                // The reader is closed and disposed only on the success path; an exception jumps
                // straight to the catch block.
                dr.Close();
                dr.Dispose();
                return listaIdentyfikatorow;
            }
            catch (Exception ex)
            {
                // Any exception, including a missing id column or a failed conversion, is logged
                // with the command. It then ends in the null return below, so callers must tell
                // null (failure) apart from an empty list (no rows).
                LogujBlad("Wystąpił błąd podczas próby pobrania identyfikatorów tabeli.", cmd, ex);
            }
            return null;
        }



        /// <summary>
        /// Sprawdza czy baza danych i tabela danych o podanych nazwach istnieje
        /// </summary>
        public bool CzyObiektDanychIstnieje(string nazwaBazyDanych, string nazwaTabeli)
        {

            // Reuses an open connection to master or opens one. If neither works, the method
            // answers false without logging anything.
            if (SerwerDanychMsSQL.Polaczony("master") || SerwerDanychMsSQL.Polacz("master"))
            {

                // Here the database name is a parameter, so a null name is sent as DBNull and
                // matches no database.
                SqlCommand cmd = SerwerDanychMsSQL.PrzygotujPolecenieSql("select count(*) from sys.databases where name = @nazwaBazyDanych");
                cmd.Parameters.AddWithValue("@nazwaBazyDanych", (object)nazwaBazyDanych ?? DBNull.Value);
                object ob = SerwerDanychMsSQL.GetScalar(cmd);
                // Only an exact count of 1 counts as present; a count of 0 leads to false.
                if (Conv.ToInt32(ob) == 1)
                {
                    // A database name cannot be a parameter inside a three-part name, so it is put
                    // into brackets with each closing bracket doubled. A name a]b becomes [a]]b],
                    // which stays one identifier. The table name stays a parameter.
                    cmd = SerwerDanychMsSQL.PrzygotujPolecenieSql("select count(*) from [" + (nazwaBazyDanych ?? "").Replace("]", "]]") + "].sys.tables where name = @nazwaTabeli");
                    cmd.Parameters.AddWithValue("@nazwaTabeli", (object)nazwaTabeli ?? DBNull.Value);
                    ob = SerwerDanychMsSQL.GetScalar(cmd);
                    return (Conv.ToInt32(ob) == 1);
                }
            }
            // Reached when the connection failed or the database count was not 1. The master
            // connection is not closed by this method in any branch.
            return false;
        }


        /// <summary>
        /// Usuwa dane powiązane z obiektem wymiaru
        /// </summary>
        public bool UsunDanePowiazane(Model model, Dictionary<string, int> listaIdentyfikatorow)
        {
            // Turns each dictionary entry into an equality on the matching foreign key column,
            // joined with and. For { klient: 5, okres: 12 } the condition reads [_klient_id] = 5
            // and [_okres_id] = 12.
            SeparatedStringsBuilder where = new SeparatedStringsBuilder(" and ");
            foreach (string nazwa in listaIdentyfikatorow.Keys)
                where.Add("[_" + nazwa + "_id] = " + listaIdentyfikatorow[nazwa]);
            // Deletes from the unqualified [_dane] table, so the rows affected belong to whichever
            // database the current connection points at.
            SqlCommand cmd = SerwerDanychMsSQL.PrzygotujPolecenieSql("delete from [_dane] where " + where);
            // ExecuteNonQuery reports failure as Int32.MinValue, which is logged and returned as
            // false. Any other count, including zero deleted rows, counts as success.
            if (SerwerDanychMsSQL.ExecuteNonQuery(cmd) == Int32.MinValue)
            {
                LogujBlad("Wystąpił błąd podczas usuwania danych powiązanych z obiektem wymiaru.", cmd);
                return false;
            }
            return true;
        }


        /// <summary>
        /// Poprawia aktualność wymiaru wersja
        /// </summary>
        public void PoprawAktualnoscWymiaruWersja(string nazwaSQLBazyModelu, Dictionary<string, int> identyfikatoryAtrybutowPowiazanych)
        {
            // Works only if a connection to the model's database is open or can be opened;
            // otherwise it does nothing and logs nothing.
            if (SerwerDanychMsSQL.Polaczony(nazwaSQLBazyModelu) || SerwerDanychMsSQL.Polacz(nazwaSQLBazyModelu))
            {
                // Step one finds the highest version among rows that share all the given related
                // key values. The seed 1 = 1 lets each key be appended with and, and keeps the
                // statement valid for an empty dictionary. For { klient: 7 } the text is select
                // max([_wersja]) from [_dane] where 1 = 1 and [_klient_id] = 7.
                SeparatedStringsBuilder where = new SeparatedStringsBuilder(" and ", "select max([_wersja]) from [_dane] where 1 = 1");
                string nazwaSQL;
                foreach (string fk in identyfikatoryAtrybutowPowiazanych.Keys)
                {
                    nazwaSQL = fk;
                    where.Add("[_{0}_id] = {1}", nazwaSQL, identyfikatoryAtrybutowPowiazanych[nazwaSQL]);
                }
                SqlCommand cmd = SerwerDanychMsSQL.PrzygotujPolecenieSql(where.ToString());
                object ob = SerwerDanychMsSQL.GetScalar(cmd);
                // The maximum found becomes the version treated as current in both updates that
                // follow, so this query must run before them.
                int identyfikatorWersji = Conv.ToInt32(ob, false, 1);

                where = new SeparatedStringsBuilder(" and ", "update [_dane] set [_wersja_aktualna] = 1 where [_wersja] = {0}", identyfikatorWersji);
                // The key conditions are rebuilt for each statement because a fresh builder is
                // created for every step; all three statements must filter on the same keys.
                foreach (string fk in identyfikatoryAtrybutowPowiazanych.Keys)
                {
                    nazwaSQL = fk;
                    where.Add("[_{0}_id] = {1}", nazwaSQL, identyfikatoryAtrybutowPowiazanych[nazwaSQL]);
                }
                cmd = SerwerDanychMsSQL.PrzygotujPolecenieSql(where.ToString());
                // A failed update is logged but does not stop the next step, and the method
                // reports nothing to its caller.
                if (SerwerDanychMsSQL.ExecuteNonQuery(cmd) == Int32.MinValue)
                    LogujBlad("Wystąpił błąd podczas ustalania aktualnej wersji", cmd);

                where = new SeparatedStringsBuilder(" and ", "update [_dane] set [_wersja_aktualna] = 0 where [_wersja] <> {0}", identyfikatorWersji);
                foreach (string fk in identyfikatoryAtrybutowPowiazanych.Keys)
                {
                    nazwaSQL = fk;
                    where.Add("[_{0}_id] = {1}", nazwaSQL, identyfikatoryAtrybutowPowiazanych[nazwaSQL]);
                }
                cmd = SerwerDanychMsSQL.PrzygotujPolecenieSql(where.ToString());
                if (SerwerDanychMsSQL.ExecuteNonQuery(cmd) == Int32.MinValue)
                    LogujBlad("Wystąpił błąd podczas ustalania aktualnej wersji", cmd);
            }
        }


        /// <summary>
        /// Zapisuje wartość w bazie danych
        /// </summary>
        public bool ZapisywanieDanych_ZapiszWiersz(
         Model model
        , Dictionary<AtrybutWymiaru, int> atrybutyWymiarow
        , int identyfikatorObiektuModelu
        , Dictionary<Measure, object> miary)
        {
            #region Przygotuj parametry SQL
            // Fills four builders in one pass. where and sets serve the UPDATE branch, and columns
            // and values, always added in the same order, serve the INSERT branch. where starts
            // with 1=1 so every key condition can be appended with and.
            SeparatedStringsBuilder where = new SeparatedStringsBuilder(" and ", "1=1");
            SeparatedStringsBuilder sets = new SeparatedStringsBuilder(",");
            SeparatedStringsBuilder columns = new SeparatedStringsBuilder(",");
            SeparatedStringsBuilder values = new SeparatedStringsBuilder(",");

            //Ustawn klucze wymiarów dla zapytania when matched (obiekt modelu)
            if (!model.ModelBiznesowyNiewykorzystywany)
            {
                where.Add("_model_id = " + identyfikatorObiektuModelu);
                // Unless the model ignores business model objects, the object identifier is both a
                // match key and an inserted column. Inserted numbers are formatted with invariant
                // culture so local settings never change their text.
                columns.Add("[_model_id]");
                values.Add(identyfikatorObiektuModelu.ToString(System.Globalization.CultureInfo.InvariantCulture));
            }

            foreach (AtrybutWymiaru atWym in atrybutyWymiarow.Keys)
            {
                // When the model versions its measures, the attribute named exactly wersja (the
                // case must match) is treated as the version column. It matches on _wersja rather
                // than _wersja_id. Any other attribute, or wersja when versioning is off, becomes
                // a _name_id key.
                if (model.PosiadaWersjonowanieMiar && atWym.NazwaSQL == "wersja")
                {
                    where.Add("_wersja = " + atrybutyWymiarow[atWym]);
                    columns.Add("[_wersja]");
                    values.Add(atrybutyWymiarow[atWym].ToString(System.Globalization.CultureInfo.InvariantCulture));

                    // The current flag is written only by the INSERT branch. For an updated row it
                    // keeps its old value until PoprawAktualnoscWymiaruWersja corrects it after
                    // the write.
                    columns.Add("[_wersja_aktualna]");
                    values.Add("1");
                }
                else
                {
                    where.Add("_" + atWym.NazwaSQL + "_id = " + atrybutyWymiarow[atWym]);
                    columns.Add("[_" + atWym.NazwaSQL + "_id]");
                    values.Add(atrybutyWymiarow[atWym].ToString(System.Globalization.CultureInfo.InvariantCulture));
                }
            }

            // Each measure adds to the SET list and to the inserted columns. Its literal comes
            // from KonwertujWartoscDoFormatuSQL, called once for each list, so both branches store
            // the same value.
            foreach (Measure m in miary.Keys)
            {
                sets.Add("[" + m.NazwaSQL + "] = " + KonwertujWartoscDoFormatuSQL(miary, m));
                columns.Add("[" + m.NazwaSQL + "]");
                values.Add(KonwertujWartoscDoFormatuSQL(miary, m));
            }

            #endregion

            // One batch updates the row matching all keys and inserts a new one if the update
            // touched nothing. For model sprzedaz, object 3, key klient 7 and measure kwota 12.5
            // it reads: UPDATE _sz_sprzedaz.dbo._dane SET [kwota] = 12.5 WHERE 1=1 and _model_id =
            // 3 and _klient_id = 7 IF (@@ROWCOUNT = 0) INSERT INTO _sz_sprzedaz.dbo._dane
            // ([_model_id],[_klient_id],[kwota]) SELECT 3,7,12.5.
            string sql = string.Format("UPDATE _sz_{0}.dbo._dane SET {1} WHERE {2} IF (@@ROWCOUNT = 0) INSERT INTO _sz_{0}.dbo._dane ({3}) SELECT {4}", model.NazwaSQL, sets, where, columns, values);

            SqlCommand cmd = SerwerDanychMsSQL.PrzygotujPolecenieSql(sql);
            // On failure the command is logged and false is returned before any version fix-up
            // runs.
            if (SerwerDanychMsSQL.ExecuteNonQuery(cmd) == Int32.MinValue)
            {
                LogujBlad("Wystąpił błąd podczas przygotowywania wiersza w tabeli danych modelu świata zmiennych.", cmd);
                return false;
            }

            //Popraw aktualność wymiaru wersja
            Dictionary<string, int> identyfikatoryAtrybutowPowiazanych = new Dictionary<string, int>();
            //Znajdź atrybuty powiązane
            foreach (string nazwaAtrybutu in model.AtrybutyWymiarowWWersjonowaniuMiar)
                foreach (AtrybutWymiaru aw in atrybutyWymiarow.Keys)
                    if (aw.NazwaSQL == nazwaAtrybutu) identyfikatoryAtrybutowPowiazanych.Add(nazwaAtrybutu, atrybutyWymiarow[aw]);

            // The dictionary built just above holds the identifiers of written attributes whose
            // SQL names appear in the model's list of versioning attributes. Dictionary.Add throws
            // if two written attributes share such a name. The fix-up runs only for models that
            // version measures, and only after the row exists, so the new row takes part in
            // choosing the newest version.
            if (model.PosiadaWersjonowanieMiar)
                PoprawAktualnoscWymiaruWersja(model.NazwaSQLBazy, identyfikatoryAtrybutowPowiazanych);

            // true means the upsert itself succeeded; errors during the version fix-up are only
            // logged and do not change this result.
            return true;
        }

        /// <summary>
        /// Turns one measure value into a SQL literal for the text statements in this class,
        /// choosing the format from the measure's value type rather than from the object's own
        /// type.
        /// </summary>
        private static string KonwertujWartoscDoFormatuSQL(IDictionary<Measure, object> miary, Measure m)
        {
            object wartosc = miary[m];
            // Empty input (null, DBNull or Type.Missing) becomes 0 when the
            // TraktujPusteKomorkiJako0 setting is on and NULL otherwise. So an empty cell is
            // stored either as zero or as SQL NULL.
            if (wartosc == null || wartosc == DBNull.Value || wartosc == Type.Missing) wartosc = MireMex.Managers.MenadzerKonfiguracji.Instance.Consts.TraktujPusteKomorkiJako0 ? (object)0 : null;

            string v = "";
            // Each value type has its own format; a type not listed in the switch yields an empty
            // string.
            switch (m.TypWartosci)
            {
                case TypWartosci.twLiczbaZmiennoprzecinkowa:
                    // Floating-point values use invariant culture, so 12.5 is written 12.5 and
                    // never 12,5.
                    v = (wartosc == null ? "NULL" : Conv.ToDouble(wartosc).ToString(CultureInfo.InvariantCulture).Replace(",", "."));
                    break;
                case TypWartosci.twLiczba:
                    // Whole numbers are rounded half away from zero: 2.5 gives 3, -2.5 gives -3
                    // and 2.4 gives 2.
                    v = (wartosc == null ? "NULL" : Math.Round(Conv.ToDouble(wartosc), 0, MidpointRounding.AwayFromZero).ToString(CultureInfo.InvariantCulture));
                    break;
                case TypWartosci.twMoneta:
                    // Money is rounded to two decimals the same way, so 3.14159 gives 3.14. 1.5
                    // stays 1.5 because the double's default text drops trailing zeros.
                    v = (wartosc == null ? "NULL" : Math.Round(Conv.ToDouble(wartosc), 2, MidpointRounding.AwayFromZero).ToString(CultureInfo.InvariantCulture).Replace(",", "."));
                    break;
                case TypWartosci.twTekst:
                    // Text is wrapped in quotes with each apostrophe doubled, so it's becomes
                    // 'it''s' and stays a single SQL string literal.
                    v = (wartosc == null ? "NULL" : "'" + wartosc.ToString().Replace("'", "''") + "'");
                    break;
            }
            return v;
        }

        /// <summary>
        /// Odczytuje wartość z bazy danych
        /// </summary>
        public object OdczytywanieDanych_OdczytajWiersz(Model model
            , Dictionary<AtrybutWymiaru, int> atrybutyWymiarow
            , int identyfikatorModelu
            , Measure miara)
        {

            // Uses the same key scheme as ZapisywanieDanych_ZapiszWiersz but with bracketed column
            // names. The filter starts with the model object condition unless the model ignores
            // business model objects, in which case 1 = 1 starts the list.
            SeparatedStringsBuilder where = new SeparatedStringsBuilder(" and ", (model.ModelBiznesowyNiewykorzystywany ? "1 = 1" : "[_model_id] = " + identyfikatorModelu));

            foreach (AtrybutWymiaru atWym in atrybutyWymiarow.Keys)
            {
                // Here the version attribute is recognised whatever its case. When its identifier
                // is the Int32.MinValue marker and versioning is global, the read asks for rows
                // flagged as current. Otherwise it matches the given version number exactly.
                if (model.PosiadaWersjonowanieMiar && atWym.NazwaSQL.ToLower() == "wersja")
                {
                    if (Conv.ToInt32(atrybutyWymiarow[atWym]) == Int32.MinValue && model.RodzajWersjonowaniaMiar == RodzajWersjonowaniaMiar.WersjonowanieGlobalne)
                        where.Add("[_wersja_aktualna] <> 0 ");
                    else
                        where.Add("[_" + atWym.NazwaSQL + "] = " + atrybutyWymiarow[atWym]);
                }
                else
                    where.Add("[_" + atWym.NazwaSQL + "_id] = " + atrybutyWymiarow[atWym]);
            }
            // Selects only the requested measure's column. The scalar is returned unchanged, and
            // nothing is logged here.
            object result = SerwerDanychMsSQL.ExecuteScalar("SELECT [" + miara.NazwaSQL + "] FROM _sz_" + model.NazwaSQL + ".dbo._dane WHERE " + where);
            return result;
        }

        /// <summary>
        /// Zwraca dane opisujące model o podanym identyfikatorze
        /// </summary>
        public DataTable PobierzModel(int modelID)
        {
            // Returns the procedure's result set as it is; a null table is logged and still passed
            // on to the caller.
            SqlCommand cmd = SerwerDanychMsSQL.PrzygotujProcedureSql("PobierzModel");
            cmd.Parameters.AddWithValue("model_id", modelID);

            DataTable result = SerwerDanychMsSQL.GetDataTable(cmd);
            if (result == null) LogujBlad("Wystąpił błąd podczas próby pobrania modelu.", cmd);
            return result;
        }


        /// <summary>
        /// Zapisuje informacje o modelu
        /// </summary>
        public int ZapiszModel(Model model)
        {
            // The model identifier and the parent model identifier are sent only when they differ
            // from the Int32.MinValue marker, and the user description only when it is not null.
            // Otherwise the procedure receives no value for them.
            SqlCommand cmd = SerwerDanychMsSQL.PrzygotujProcedureSql("ZapiszModel");
            if (model.Identyfikator != Int32.MinValue) cmd.Parameters.AddWithValue("@id", model.Identyfikator);
            if (model.IdentyfikatorModeluMacierzystego != Int32.MinValue) cmd.Parameters.AddWithValue("@model_id", model.IdentyfikatorModeluMacierzystego);
            cmd.Parameters.AddWithValue("@nazwa", model.Nazwa);
            cmd.Parameters.AddWithValue("@nazwaSQL", model.NazwaSQL);
            if (model.OpisUzytkownika != null) cmd.Parameters.AddWithValue("@opisUzytkownika", model.OpisUzytkownika);
            cmd.Parameters.AddWithValue("@opublikowany", model.Opublikowany);
            // Only whether an OLAP cube exists is stored, as a flag.
            cmd.Parameters.AddWithValue("@kostkaOlap", model.KostkaOLAP != null);
            // The whole model definition travels as the outer XML text of its serialized form.
            cmd.Parameters.AddWithValue("@dane", model.Serialize().OuterXml);

            // The procedure's scalar becomes the saved model's identifier in the result; a null is
            // logged before conversion.
            object ob = SerwerDanychMsSQL.GetScalar(cmd);
            if (ob == null) LogujBlad("Wystąpił błąd podczas zapisywania modelu", cmd);
            return Conv.ToInt32(ob, true);
        }


        /// <summary>
        /// Usuwa model
        /// </summary>
        public bool UsunModel(Model model)
        {
            // Both the identifier and the SQL name are sent. false means ExecuteNonQuery reported
            // Int32.MinValue and the failure has been logged.
            SqlCommand cmd = SerwerDanychMsSQL.PrzygotujProcedureSql("UsunModel");
            cmd.Parameters.AddWithValue("@id", model.Identyfikator);
            cmd.Parameters.AddWithValue("@nazwaSQLModelu", model.NazwaSQL);

            if (SerwerDanychMsSQL.ExecuteNonQuery(cmd) == Int32.MinValue)
            {
                LogujBlad("Wystąpił błąd podczas próby usunięcia modelu.", cmd);
                return false;
            }
            return true;
        }


        /// <summary>
        /// Zwraca listę informacji o modelach
        /// </summary>
        public List<ModelInfo> PobierzListeModeli(ISerwerDanych serwerDanych)
        {
            // cmd starts as null so that the catch block can log even a failure in preparing it.
            // The list exists before the try block, so after an exception the method returns the
            // models read so far, possibly none, rather than null.
            SqlCommand cmd = null;
            List<ModelInfo> result = new List<ModelInfo>();
            try
            {
                cmd = SerwerDanychMsSQL.PrzygotujProcedureSql("PobierzListeModeli");
                SqlDataReader dr = cmd.ExecuteReader();
                while (dr.Read())
                {
                    // Each row supplies id, nazwa, opublikowany, kostkaOlap and opisUzytkownika.
                    // Every ModelInfo receives the server object passed in as the argument, not
                    // the one held by this class.
                    result.Add(new ModelInfo(serwerDanych, Conv.ToInt32(dr["id"]), Conv.ToString(dr["nazwa"]), Conv.ToBoolean(dr["opublikowany"]), Conv.ToBoolean(dr["kostkaOlap"]), Conv.ToString(dr["opisUzytkownika"])));
                }
                // The reader and the command are disposed only when reading completes without an
                // exception.
                dr.Close();
                dr.Dispose();
                cmd.Dispose();
            }
            catch (Exception ex)
            {
                LogujBlad("Wystąpił błąd podczas próby pobrania listy modeli.", cmd, ex);
            }
            return result;
        }


        /// <summary>
        /// Sprawdza czy podana nazwa sql jest unikalna
        /// </summary>
        /// <param name="nazwaSQL">nazwa typu sql do sprawdzenia</param>
        /// <param name="wykluczonyModelId">identyfikator modelu, który nie powinien być uwzględniany w trakcie sprawdzenia</param>
        public bool NazwaModeluUnikalna(string nazwaSQL, int wykluczonyModelId)
        {
            SqlCommand cmd = SerwerDanychMsSQL.PrzygotujProcedureSql("NazwaModeluUnikalna");
            cmd.Parameters.AddWithValue("nazwaSQLModelu", nazwaSQL);
            // The excluded model identifier is sent only when it is not the Int32.MinValue marker.
            if (wykluczonyModelId != Int32.MinValue) cmd.Parameters.AddWithValue("@wykluczonyModel_id", wykluczonyModelId);

            object ob = SerwerDanychMsSQL.GetScalar(cmd);
            if (ob == null) LogujBlad("Wystąpił błąd podczas próby sprawdzenia unikalności nazwy modelu.", cmd);
            // The name counts as unique only when the scalar converts to exactly 1; any other
            // value gives false.
            return Conv.ToInt32(ob) == 1;
        }


        /// <summary>
        /// Zapisuje projekt importu
        /// </summary>
        public int ZapiszProjektImportu(int id, int modelId, string nazwa, string opis, string katalog, string dane)
        {
            // The identifier is sent only when set, so with Int32.MinValue the procedure receives
            // no @id.
            SqlCommand cmd = SerwerDanychMsSQL.PrzygotujProcedureSql("ZapiszProjektImportu");
            if (id != Int32.MinValue) cmd.Parameters.AddWithValue("@id", id);
            cmd.Parameters.AddWithValue("@model_id", modelId);
            cmd.Parameters.AddWithValue("@nazwa", nazwa);
            cmd.Parameters.AddWithValue("@opis", opis);
            cmd.Parameters.AddWithValue("@katalog", katalog);
            cmd.Parameters.AddWithValue("@dane", dane);

            // Here a null scalar is converted without being logged first.
            object ob = SerwerDanychMsSQL.GetScalar(cmd);
            return Conv.ToInt32(ob);
        }

        /// <summary>
        /// Zwraca listę projektów importu powiązanych z modelem o podanym identyfikatorze
        /// </summary>
        public DataTable PobierzListeProjektowImportu(int modelId)
        {
            SqlCommand cmd = SerwerDanychMsSQL.PrzygotujProcedureSql("PobierzListeProjektowImportu");
            // The table for the given model is returned as it is, after a null has been logged.
            cmd.Parameters.AddWithValue("@model_id", modelId);

            DataTable result = SerwerDanychMsSQL.GetDataTable(cmd);
            if (result == null) LogujBlad("Wystąpił błąd podczas próby pobrania listy projektów importu.", cmd);
            return result;
        }

        /// <summary>
        /// Zwraca dane projektu importu o podanym identyfikatorze
        /// </summary>
        public DataRow PobierzDaneProjektuImportu(int projektImportuId)
        {
            SqlCommand cmd = SerwerDanychMsSQL.PrzygotujProcedureSql("PobierzDaneProjektuImportu");
            cmd.Parameters.AddWithValue("@projekt_importu_id", projektImportuId);

            DataTable result = SerwerDanychMsSQL.GetDataTable(cmd);
            if (result == null) LogujBlad("Wystąpił błąd podczas próby pobrania danych projektu importu.", cmd);
            // Only the first row is returned. A failed call and an empty result both give null.
            if (result == null || result.Rows.Count <= 0) return null;
            return result.Rows[0];
        }

        /// <summary>
        /// Usuwa projekt importu o podanym identyfikatorze
        /// </summary>
        public void UsunProjektImportu(int projektImportuId)
        {
            // A failure is only logged; the method returns nothing, so callers cannot see it.
            SqlCommand cmd = SerwerDanychMsSQL.PrzygotujProcedureSql("UsunProjektImportu");
            cmd.Parameters.AddWithValue("@projekt_importu_id", projektImportuId);

            if (SerwerDanychMsSQL.ExecuteNonQuery(cmd) == Int32.MinValue)
            {
                LogujBlad("Wystąpił błąd podczas usuwania projektu importu.", cmd);
            }

        }



        /// <summary>
        /// Zwraca słownik identyfikatorów poszczególnych wymiarów
        /// </summary>
        public Dictionary<string, int> WymiaryWspolne_PobierzDotychczasoweIdentyfikatory()
        {
            // Maps each shared dimension name to its identifier from the nazwa and id columns. A
            // failed call is logged and yields an empty dictionary, and a repeated name would make
            // Dictionary.Add throw.
            Dictionary<string, int> result = new Dictionary<string, int>();
            SqlCommand cmd = SerwerDanychMsSQL.PrzygotujProcedureSql("PobierzDotychczasoweIdentyfikatoryWymiarowWpolnych");
            DataTable dt = SerwerDanychMsSQL.ExecuteReader(cmd);
            if (dt == null)
                LogujBlad("Wystąpił błąd podczas pobierania dotychczasowych identyfikatorów wspólnych wymiarów.", cmd);
            if (dt != null)
            {
                foreach (DataRow dr in dt.Rows)
                    result.Add(Conv.ToString(dr["nazwa"]), Conv.ToInt32(dr["id"]));
            }
            return result;
        }


        /// <summary>
        /// Uaktualnia referencje dla blokad nowych wymiarów na podstawie identyfikatorów wymiarów dotychczasowych
        /// </summary>
        public void WymiaryWspolne_AktualizujBlokadeWymiarow(int oldID, int newID)
        {
            // Sends the old and the new dimension identifier as a pair for the lock update;
            // failure is logged and not reported to the caller.
            SqlCommand cmd = SerwerDanychMsSQL.PrzygotujProcedureSql("AktualizujBlokadeWymiarowWspolnych");
            cmd.Parameters.AddWithValue("@oldId", oldID);
            cmd.Parameters.AddWithValue("@newId", newID);
            if (SerwerDanychMsSQL.ExecuteNonQuery(cmd) == Int32.MinValue)
                LogujBlad("Wystąpił błąd podczas aktualizowania blokady wymiarów.", cmd);
        }


        /// <summary>
        /// Runs the clearing procedure with no parameters; a failure is logged, not returned.
        /// </summary>
        public void WymiaryWspolne_WyczyscDaneWymiarowWspolnych()
        {
            SqlCommand cmd = SerwerDanychMsSQL.PrzygotujProcedureSql("WyczyscDaneWspolnychWymiarow");
            if (SerwerDanychMsSQL.ExecuteNonQuery(cmd) == Int32.MinValue)
                LogujBlad("Wystąpił błąd podczas usuwania danych wspólnych wymiarów.", cmd);
        }


        /// <summary>
        /// Saves one shared dimension and returns the scalar the procedure gives back, without
        /// logging a null result.
        /// </summary>
        public int WymiaryWspolne_ZapiszDaneWymiaruWspolnego(Wymiar wymiar)
        {
            SqlCommand cmd = SerwerDanychMsSQL.PrzygotujProcedureSql("WymiaryWspolne_ZapiszDaneWymiaruWspolnego");
            cmd.Parameters.AddWithValue("@nazwa", wymiar.Nazwa);
            cmd.Parameters.AddWithValue("@opisUzytkownika", wymiar.OpisUzytkownika);
            cmd.Parameters.AddWithValue("@wymiarCzasu", wymiar.WymiarCzasu);
            cmd.Parameters.AddWithValue("@rodzajWymiaruCzasu", (int)wymiar.RodzajWymiaruCzasu);
            // Time range bounds equal to DateTime.MinValue count as unset and are not sent.
            if (wymiar.WymiarCzasuOd != DateTime.MinValue) cmd.Parameters.AddWithValue("@wymiarCzasuOd", wymiar.WymiarCzasuOd);
            if (wymiar.WymiarCzasuDo != DateTime.MinValue) cmd.Parameters.AddWithValue("@wymiarCzasuDo", wymiar.WymiarCzasuDo);
            cmd.Parameters.AddWithValue("@dane", wymiar.Serialize());
            object ob = SerwerDanychMsSQL.GetScalar(cmd);
            return Conv.ToInt32(ob);
        }




        /// <summary>
        /// Zwraca listę atrybutów wymiarów wspólnych
        /// </summary>
        public DataTable WymiaryWspolne_PobierzListeAtrybutowWymiarow()
        {
            // Both shared dimension list readers pass the table on unchanged, logging a null
            // first.
            SqlCommand cmd = SerwerDanychMsSQL.PrzygotujProcedureSql("WymiaryWspolne_PobierzListeAtrybutowWymiarow");
            DataTable result = SerwerDanychMsSQL.GetDataTable(cmd);
            if (result == null) LogujBlad("Wystąpił błąd podczas próby pobrania listy atrybutów wymiarów wspólnych.", cmd);
            return result;
        }


        /// <summary>
        /// Zwraca listę wymiarów wspólnych
        /// </summary>
        public DataTable WymiaryWspolne_PobierzListeWymiarow()
        {
            SqlCommand cmd = SerwerDanychMsSQL.PrzygotujProcedureSql("WymiaryWspolne_PobierzListeWymiarow");
            DataTable result = SerwerDanychMsSQL.GetDataTable(cmd);
            if (result == null) LogujBlad("Wystąpił błąd podczas próby pobrania listy wymiarów wspólnych.", cmd);
            return result;
        }



        /// <summary>
        /// Wykonuje procedurę składowaną usuwającą wymiar
        /// </summary>
        public void AtrybutWymiaruWspolnego_UsunTabele(AtrybutWymiaru atrybutWymiaru)
        {
            // Only the attribute's SQL name is sent; a failure is logged, not returned.
            SqlCommand cmd = SerwerDanychMsSQL.PrzygotujProcedureSql("AtrybutWymiaruWspolnego_UsunTabele");
            cmd.Parameters.AddWithValue("@nazwaSQLAtrybutuWymiaru", atrybutWymiaru.NazwaSQL);
            if (SerwerDanychMsSQL.ExecuteNonQuery(cmd) == Int32.MinValue) LogujBlad("Wystąpił błąd podczas usuwania wspólnego atrybutu wymiaru.", cmd);
        }


        public void AtrybutWymiaruWspolnego_UtworzTabele(AtrybutWymiaru atrybutWymiaru)
        {
            // Describes a shared dimension attribute to the procedure. The parent attribute's SQL
            // name is sent only when a parent exists, and text attributes also get a precision of
            // 128, sent as a string.
            SqlCommand cmd = SerwerDanychMsSQL.PrzygotujProcedureSql("AtrybutWymiaruWspolnego_UtworzTabele");
            cmd.Parameters.AddWithValue("@nazwaSQLAtrybutuWymiaru", atrybutWymiaru.NazwaSQL);
            if (atrybutWymiaru.AtrybutNadrzedny != null) cmd.Parameters.AddWithValue("@nazwaSQLAtrybutuWymiaruNadrzednego", atrybutWymiaru.AtrybutNadrzedny.NazwaSQL);
            cmd.Parameters.AddWithValue("@typWartosciAtrybutuWymiaru", atrybutWymiaru.TypWartosci.ToString());
            if (atrybutWymiaru.TypWartosci == TypWartosci.twTekst) cmd.Parameters.AddWithValue("@dokladnoscWartosciAtrybutuWymiaru", "128");
            cmd.Parameters.AddWithValue("@opisUzytkownika", atrybutWymiaru.Nazwa);
            // The @sort flag is true when the attribute is the month within a time dimension.
            cmd.Parameters.AddWithValue("@sort", atrybutWymiaru.CzyJestMiesiacemWWymiarzeCzasu);
            if (SerwerDanychMsSQL.ExecuteNonQuery(cmd) == Int32.MinValue) LogujBlad("Wystąpił błąd podczas tworzenia wspólnego atrybutu wymiaru.", cmd);
        }

        public void AtrybutWymiaruWspolnego_ZapiszDane(int wspolnyWymiarId, AtrybutWymiaru atrybutWymiaru)
        {
            // Sends the same description as AtrybutWymiaruWspolnego_UtworzTabele plus the owning
            // shared dimension identifier and two flags. The flags cover restriction to a defined
            // value list and display as several fields in the cube; there is no @sort here.
            SqlCommand cmd = SerwerDanychMsSQL.PrzygotujProcedureSql("AtrybutWymiaruWspolnego_ZapiszDane");
            cmd.Parameters.AddWithValue("@wspolnyWymiar_id", wspolnyWymiarId);
            cmd.Parameters.AddWithValue("@nazwaSQLAtrybutuWymiaru", atrybutWymiaru.NazwaSQL);
            if (atrybutWymiaru.AtrybutNadrzedny != null) cmd.Parameters.AddWithValue("@nazwaSQLAtrybutuWymiaruNadrzednego", atrybutWymiaru.AtrybutNadrzedny.NazwaSQL);
            cmd.Parameters.AddWithValue("@typWartosciAtrybutuWymiaru", atrybutWymiaru.TypWartosci.ToString());
            if (atrybutWymiaru.TypWartosci == TypWartosci.twTekst) cmd.Parameters.AddWithValue("@dokladnoscWartosciAtrybutuWymiaru", "128");
            cmd.Parameters.AddWithValue("@opisUzytkownika", atrybutWymiaru.Nazwa);
            cmd.Parameters.AddWithValue("@ograniczWartosciDoZdefiniowanejListy", atrybutWymiaru.OgraniczWartosciDoZdefiniowanejListy);
            cmd.Parameters.AddWithValue("@widocznyJakoWiecejPolWKostce", atrybutWymiaru.WidocznyJakoWiecejPolWKostce);
            if (SerwerDanychMsSQL.ExecuteNonQuery(cmd) == Int32.MinValue) LogujBlad("Wystąpił błąd podczas tworzenia wspólnego atrybutu wymiaru.", cmd);
        }


        /// <summary>
        /// Sprawdza czy wartość atrybutu wymiaru wspólnego istnieje i zwraca jego identyfikator
        /// </summary>
        public int AtrybutWymiaruWspolnego_CzyWartoscIstnieje(string nazwaSQLAtrybutuWymiaru, string typWartosci, string wartosc, string nazwaSQLAtrybutuWymiaruNadrzednego, int identyfikatorAtrybutuWymiaruNadrzednego)
        {
            SqlCommand cmd = SerwerDanychMsSQL.PrzygotujProcedureSql("AtrybutWymiaruWspolnego_CzyWartoscIstnieje");
            cmd.Parameters.AddWithValue("@nazwaSQLAtrybutuWymiaru", nazwaSQLAtrybutuWymiaru);
            cmd.Parameters.AddWithValue("@typWartosci", typWartosci);
            cmd.Parameters.AddWithValue("@wartosc", wartosc);
            // The parent name and the parent identifier go together, and both are sent only when
            // the parent name is not null.
            if (nazwaSQLAtrybutuWymiaruNadrzednego != null) cmd.Parameters.AddWithValue("@nazwaSQLAtrybutuWymiaruNadrzednego", nazwaSQLAtrybutuWymiaruNadrzednego);
            if (nazwaSQLAtrybutuWymiaruNadrzednego != null) cmd.Parameters.AddWithValue("@identyfikatorAtrybutuWymiaruNadrzednego", identyfikatorAtrybutuWymiaruNadrzednego);
            object ob = SerwerDanychMsSQL.GetScalar(cmd);
            // Int32.MinValue, this class's marker for an absent identifier, is the extra argument
            // to the conversion here. A null result is not logged.
            return Conv.ToInt32(ob, false, Int32.MinValue);
        }



        /// <summary>
        /// Dodaje wartość atrybutu wymiaru wspólnego i zwraca jego identyfikator
        /// </summary>
        public int AtrybutWymiaruWspolnego_DodajWartosc(string nazwaSQLAtrybutuWymiaru, string typWartosci, string wartosc, string nazwaSQLAtrybutuWymiaruNadrzednego, int identyfikatorAtrybutuWymiaruNadrzednego)
        {
            SqlCommand cmd = SerwerDanychMsSQL.PrzygotujProcedureSql("AtrybutWymiaruWspolnego_DodajWartosc");
            cmd.Parameters.AddWithValue("@nazwaSQLAtrybutuWymiaru", nazwaSQLAtrybutuWymiaru);
            cmd.Parameters.AddWithValue("@typWartosci", typWartosci);
            cmd.Parameters.AddWithValue("@wartosc", wartosc);
            if (nazwaSQLAtrybutuWymiaruNadrzednego != null) cmd.Parameters.AddWithValue("@nazwaSQLAtrybutuWymiaruNadrzednego", nazwaSQLAtrybutuWymiaruNadrzednego);
            if (nazwaSQLAtrybutuWymiaruNadrzednego != null) cmd.Parameters.AddWithValue("@identyfikatorAtrybutuWymiaruNadrzednego", identyfikatorAtrybutuWymiaruNadrzednego);
            object ob = SerwerDanychMsSQL.GetScalar(cmd);
            // Same parameters as AtrybutWymiaruWspolnego_CzyWartoscIstnieje, but here a null
            // result is logged before conversion.
            if (ob == null) LogujBlad("Wystąpił błąd podczas zapisywania wartości atrybutu wymiaru wspólnego", cmd);
            return Conv.ToInt32(ob, true);
        }



        /// <summary>
        /// Unlike AtrybutWymiaruWspolnego_DodajWartosc, the caller supplies the identifier of the
        /// new value. A sort order is also sent unless it is the Int32.MinValue marker.
        /// </summary>
        public int AtrybutWymiaruWspolnego_DodajWartoscWymiaruCzasu(string nazwaSQLAtrybutuWymiaru, string typWartosci, int identyfikator, string wartosc, string nazwaSQLAtrybutuWymiaruNadrzednego, int identyfikatorAtrybutuWymiaruNadrzednego, int kolejnoscSortowania)
        {
            SqlCommand cmd = SerwerDanychMsSQL.PrzygotujProcedureSql("AtrybutWymiaruWspolnego_DodajWartoscWymiaruCzasu");
            cmd.Parameters.AddWithValue("@nazwaSQLAtrybutuWymiaru", nazwaSQLAtrybutuWymiaru);
            cmd.Parameters.AddWithValue("@typWartosci", typWartosci);
            cmd.Parameters.AddWithValue("@identyfikator", identyfikator);
            cmd.Parameters.AddWithValue("@wartosc", wartosc);
            if (nazwaSQLAtrybutuWymiaruNadrzednego != null) cmd.Parameters.AddWithValue("@nazwaSQLAtrybutuWymiaruNadrzednego", nazwaSQLAtrybutuWymiaruNadrzednego);
            if (nazwaSQLAtrybutuWymiaruNadrzednego != null) cmd.Parameters.AddWithValue("@identyfikatorAtrybutuWymiaruNadrzednego", identyfikatorAtrybutuWymiaruNadrzednego);
            if (kolejnoscSortowania != Int32.MinValue) cmd.Parameters.AddWithValue("@sort", kolejnoscSortowania);

            object ob = SerwerDanychMsSQL.GetScalar(cmd);
            if (ob == null) LogujBlad("Wystąpił błąd podczas zapisywania wartości atrybutu wymiaru wspólnego", cmd);
            return Conv.ToInt32(ob, true);
        }



        /// <summary>
        /// Edytuj wartość atrybutu wymiaru wspólnego i zwraca jego identyfikator
        /// </summary>
        public int AtrybutWymiaruWspolnego_EdytujWartosc(string nazwaSQLAtrybutuWymiaru, string typWartosci, int identyfikator, string wartosc, string nazwaSQLAtrybutuWymiaruNadrzednego, int identyfikatorAtrybutuWymiaruNadrzednego)
        {
            // Identifies the value to change by its identifier and sends the new text. Parent
            // information is optional, tied to the parent name as in the add methods.
            SqlCommand cmd = SerwerDanychMsSQL.PrzygotujProcedureSql("AtrybutWymiaruWspolnego_EdytujWartosc");
            cmd.Parameters.AddWithValue("@nazwaSQLAtrybutuWymiaru", nazwaSQLAtrybutuWymiaru);
            cmd.Parameters.AddWithValue("@typWartosci", typWartosci);
            cmd.Parameters.AddWithValue("@identyfikator", identyfikator);
            cmd.Parameters.AddWithValue("@wartosc", wartosc);
            if (nazwaSQLAtrybutuWymiaruNadrzednego != null) cmd.Parameters.AddWithValue("@nazwaSQLAtrybutuWymiaruNadrzednego", nazwaSQLAtrybutuWymiaruNadrzednego);
            if (nazwaSQLAtrybutuWymiaruNadrzednego != null) cmd.Parameters.AddWithValue("@identyfikatorAtrybutuWymiaruNadrzednego", identyfikatorAtrybutuWymiaruNadrzednego);
            object ob = SerwerDanychMsSQL.GetScalar(cmd);
            if (ob == null) LogujBlad("Wystąpił błąd podczas edycji wartości atrybutu wymiaru wspólnego", cmd);
            return Conv.ToInt32(ob, true);
        }


        /// <summary>
        /// Zwraca liste wartości atrybutu wymiaru wspólnego pasujących do podanego kluicza nadrzędnego
        /// </summary>
        public Dictionary<int, string> AtrybutWymiaruWspolnego_PobierzWartosci(string nazwaSQLAtrybutuWymiaru, string nazwaSQLAtrybutuWymiaruNadrzednego, int identyfikatorAtrybutuWymiaruNadrzednego)
        {
            SqlCommand cmd = SerwerDanychMsSQL.PrzygotujProcedureSql("AtrybutWymiaruWspolnego_PobierzWartosci");
            cmd.Parameters.AddWithValue("@nazwaSQLAtrybutuWymiaru", nazwaSQLAtrybutuWymiaru);
            // Here the parent name and the parent identifier are checked separately: the name is
            // sent when not null and the identifier when not Int32.MinValue, so either can be
            // given alone.
            if (nazwaSQLAtrybutuWymiaruNadrzednego != null) cmd.Parameters.AddWithValue("@nazwaSQLAtrybutuWymiaruNadrzednego", nazwaSQLAtrybutuWymiaruNadrzednego);
            if (identyfikatorAtrybutuWymiaruNadrzednego != Int32.MinValue) cmd.Parameters.AddWithValue("@identyfikatorAtrybutuWymiaruNadrzednego", identyfikatorAtrybutuWymiaruNadrzednego);
            DataTable dt = SerwerDanychMsSQL.ExecuteReader(cmd);
            Dictionary<int, string> result = new Dictionary<int, string>();
            // A null table is not logged and simply yields an empty dictionary. Each row maps id
            // to wartosc, and a repeated id would make Dictionary.Add throw.
            if (dt != null)
            {
                foreach (DataRow dr in dt.Rows)
                    result.Add(Conv.ToInt32(dr["id"]), Conv.ToString(dr["wartosc"]));
            }

            return result;
        }


        /// <summary>
        /// Zwraca listę wartości atrybutu wymiaru z podanej bazy danych modelu biznesowego
        /// </summary>
        public DataTable AtrybutWymiaru_PobierzWartosci(string nazwaSQLBazy, string nazwaSQLAtrybutuWymiaru, bool atrybutWymiaruWspolnego)
        {
            SqlCommand cmd = SerwerDanychMsSQL.PrzygotujProcedureSql("AtrybutWymiaru_PobierzWartosci");
            cmd.Parameters.AddWithValue("@nazwaSQLBazy", nazwaSQLBazy);
            cmd.Parameters.AddWithValue("@nazwaSQLAtrybutuWymiaru", nazwaSQLAtrybutuWymiaru);
            // The flag tells the procedure whether the attribute is a shared one. The table from
            // ExecuteReader is returned unchanged, null included, with nothing logged.
            cmd.Parameters.AddWithValue("@atrybutWymiaruWspolnego", atrybutWymiaruWspolnego);
            DataTable dt = SerwerDanychMsSQL.ExecuteReader(cmd);

            return dt;
        }


        /// <summary>
        /// Zwraca listę wartości modelu biznesowego z podanej bazy danych
        /// </summary>
        public DataTable ModelBiznesowy_PobierzWartosci(string nazwaSQLBazy)
        {
            SqlCommand cmd = SerwerDanychMsSQL.PrzygotujProcedureSql("ModelBiznesowy_PobierzWartosci");
            cmd.Parameters.AddWithValue("@nazwaSQLBazy", nazwaSQLBazy);
            // The table is returned unchanged, null included, with nothing logged.
            DataTable dt = SerwerDanychMsSQL.ExecuteReader(cmd);

            return dt;
        }


        /// <summary>
        /// Usuwa wartości atrybutu wymiaru wspólnego pasujące do podanego kluicza nadrzędnego
        /// </summary>
        public void AtrybutWymiaruWspolnego_UsunWartosci(string nazwaSQLAtrybutuWymiaru, int identyfikator, string nazwaSQLAtrybutuWymiaruNadrzednego, int identyfikatorAtrybutuWymiaruNadrzednego)
        {
            SqlCommand cmd = SerwerDanychMsSQL.PrzygotujProcedureSql("AtrybutWymiaruWspolnego_UsunWartosci");
            cmd.Parameters.AddWithValue("@nazwaSQLAtrybutuWymiaru", nazwaSQLAtrybutuWymiaru);
            // Every filter except the attribute name is optional. The value identifier is sent
            // unless it is Int32.MinValue, and the parent pair is sent only with a parent name.
            if (identyfikator != Int32.MinValue) cmd.Parameters.AddWithValue("@identyfikator", identyfikator);
            if (nazwaSQLAtrybutuWymiaruNadrzednego != null) cmd.Parameters.AddWithValue("@nazwaSQLAtrybutuWymiaruNadrzednego", nazwaSQLAtrybutuWymiaruNadrzednego);
            if (nazwaSQLAtrybutuWymiaruNadrzednego != null) cmd.Parameters.AddWithValue("@identyfikatorAtrybutuWymiaruNadrzednego", identyfikatorAtrybutuWymiaruNadrzednego);
            if (SerwerDanychMsSQL.ExecuteNonQuery(cmd) == Int32.MinValue) LogujBlad("Wystąpił błąd podczas zapisywania wartości atrybutu wymiaru wspólnego", cmd);
        }



        /// <summary>
        /// Zwraca listę grup uprawnień z podanej bazy danych modelu biznesowego
        /// </summary>
        public DataTable UprawnieniaModelu_PobierzGrupy(string nazwaSQLBazyModelu)
        {
            // The permission readers share one shape: send the model database name, take the
            // result table, log a null together with the command, and return it.
            SqlCommand cmd = SerwerDanychMsSQL.PrzygotujProcedureSql("UprawnieniaModelu_PobierzGrupy");
            cmd.Parameters.AddWithValue("@nazwaSQLBazyModelu", nazwaSQLBazyModelu);
            DataTable dt = SerwerDanychMsSQL.GetDataTable(cmd);
            if (dt == null) LogujBlad("Wystąpił błąd podczas wykonywania procedury składowanej", cmd);
            return dt;
        }


        /// <summary>
        /// Zwraca listę atrybutów wymiarów uprawnień z podanej bazy danych modelu biznesowego
        /// </summary>
        public DataTable UprawnieniaModelu_PobierzAtrybutyWymiarow(string nazwaSQLBazyModelu)
        {
            SqlCommand cmd = SerwerDanychMsSQL.PrzygotujProcedureSql("UprawnieniaModelu_PobierzAtrybutyWymiarow");
            cmd.Parameters.AddWithValue("@nazwaSQLBazyModelu", nazwaSQLBazyModelu);
            DataTable dt = SerwerDanychMsSQL.GetDataTable(cmd);
            if (dt == null) LogujBlad("Wystąpił błąd podczas wykonywania procedury składowanej", cmd);
            return dt;
        }


        /// <summary>
        /// Zwraca listę użytkowników z podanej bazy danych modelu biznesowego
        /// </summary>
        public DataTable UprawnieniaModelu_PobierzUzytkownikow(string nazwaSQLBazyModelu)
        {
            SqlCommand cmd = SerwerDanychMsSQL.PrzygotujProcedureSql("UprawnieniaModelu_PobierzUzytkownikow");
            cmd.Parameters.AddWithValue("@nazwaSQLBazyModelu", nazwaSQLBazyModelu);
            DataTable dt = SerwerDanychMsSQL.GetDataTable(cmd);
            if (dt == null) LogujBlad("Wystąpił błąd podczas wykonywania procedury składowanej", cmd);
            return dt;
        }


        /// <summary>
        /// Zwraca dane użytkownika o podanym loginie i haśle z podanej bazy danych modelu biznesowego
        /// </summary>
        public DataRow UprawnieniaModelu_PobierzUzytkownika(string nazwaSQLBazyModelu, string login, string haslo)
        {
            SqlCommand cmd = SerwerDanychMsSQL.PrzygotujProcedureSql("UprawnieniaModelu_PobierzUzytkownika");
            cmd.Parameters.AddWithValue("@nazwaSQLBazyModelu", nazwaSQLBazyModelu);
            cmd.Parameters.AddWithValue("@login", login);
            cmd.Parameters.AddWithValue("@haslo", haslo);
            DataTable dt = SerwerDanychMsSQL.GetDataTable(cmd);
            if (dt == null)
            {
                // Before logging, the password parameter is overwritten with *** so that the
                // command handed to the log does not carry the password value.
                cmd.Parameters["@haslo"].Value = "***";
                LogujBlad("Wystąpił błąd podczas wykonywania procedury składowanej", cmd);
            }
            // Returns the first matching user row, or null when the call failed or no user matched
            // the login and password.
            return (dt == null || dt.Rows.Count == 0 ? null : dt.Rows[0]);
        }


        /// <summary>
        /// Zwraca uprawnienia grupy do atrybutu wymiaru z podanej bazy danych modelu biznesowego
        /// </summary>
        public DataTable UprawnieniaModelu_PobierzUprawnieniaDoAtrybutuWymiaru(string nazwaSQLBazyModelu, string nazwaGrupy, string nazwaSQLAtrybutuWymiaru)
        {
            SqlCommand cmd = SerwerDanychMsSQL.PrzygotujProcedureSql("UprawnieniaModelu_PobierzUprawnieniaDoAtrybutuWymiaru");
            cmd.Parameters.AddWithValue("@nazwaSQLBazyModelu", nazwaSQLBazyModelu);
            // Null group and attribute names are sent as empty strings rather than being left out.
            cmd.Parameters.AddWithValue("@nazwaGrupy", nazwaGrupy ?? "");
            cmd.Parameters.AddWithValue("@nazwaSQLAtrybutuWymiaru", nazwaSQLAtrybutuWymiaru ?? "");
            DataTable dt = SerwerDanychMsSQL.GetDataTable(cmd);
            if (dt == null) LogujBlad("Wystąpił błąd podczas wykonywania procedury składowanej", cmd);
            return dt;
        }


        /// <summary>
        /// Zwraca uprawnienia grupy do miar z podanej bazy danych modelu biznesowego
        /// </summary>
        public DataTable UprawnieniaModelu_PobierzUprawnieniaDoMiar(string nazwaSQLBazyModelu, string nazwaGrupy)
        {
            SqlCommand cmd = SerwerDanychMsSQL.PrzygotujProcedureSql("UprawnieniaModelu_PobierzUprawnieniaDoMiar");
            cmd.Parameters.AddWithValue("@nazwaSQLBazyModelu", nazwaSQLBazyModelu);
            // A null group name is sent as an empty string.
            cmd.Parameters.AddWithValue("@nazwaGrupy", nazwaGrupy ?? "");
            DataTable dt = SerwerDanychMsSQL.GetDataTable(cmd);
            if (dt == null) LogujBlad("Wystąpił błąd podczas wykonywania procedury składowanej", cmd);
            return dt;
        }


        /// <summary>
        /// Publikuje tabele uprawnień w podanej bazie danych modelu biznesowego
        /// </summary>
        public bool UprawnieniaModelu_PublikujTabeleUprawnien(string nazwaSQLBazyModelu)
        {
            SqlCommand cmd = SerwerDanychMsSQL.PrzygotujProcedureSql("UprawnieniaModelu_PublikujTabeleUprawnien");
            cmd.Parameters.AddWithValue("@nazwaSQLBazyModelu", nazwaSQLBazyModelu);
            // The publish, clear and remove methods for the permission tables each return false
            // only when ExecuteNonQuery reports Int32.MinValue, after logging it.
            if (SerwerDanychMsSQL.ExecuteNonQuery(cmd) == Int32.MinValue)
            {
                LogujBlad("Wystąpił błąd podczas wykonywania procedury składowanej", cmd);
                return false;
            }
            return true;
        }


        /// <summary>
        /// Czyści tabele uprawnień w podanej bazie danych modelu biznesowego
        /// </summary>
        public bool UprawnieniaModelu_WyczyscTabeleUprawnien(string nazwaSQLBazyModelu)
        {
            SqlCommand cmd = SerwerDanychMsSQL.PrzygotujProcedureSql("UprawnieniaModelu_WyczyscTabeleUprawnien");
            cmd.Parameters.AddWithValue("@nazwaSQLBazyModelu", nazwaSQLBazyModelu);
            if (SerwerDanychMsSQL.ExecuteNonQuery(cmd) == Int32.MinValue)
            {
                LogujBlad("Wystąpił błąd podczas wykonywania procedury składowanej", cmd);
                return false;
            }
            return true;
        }


        /// <summary>
        /// Usuwa tabele uprawnień z podanej bazy danych modelu biznesowego
        /// </summary>
        public bool UprawnieniaModelu_UsunTabeleUprawnien(string nazwaSQLBazyModelu)
        {
            SqlCommand cmd = SerwerDanychMsSQL.PrzygotujProcedureSql("UprawnieniaModelu_UsunTabeleUprawnien");
            cmd.Parameters.AddWithValue("@nazwaSQLBazyModelu", nazwaSQLBazyModelu);
            if (SerwerDanychMsSQL.ExecuteNonQuery(cmd) == Int32.MinValue)
            {
                LogujBlad("Wystąpił błąd podczas wykonywania procedury składowanej", cmd);
                return false;
            }
            return true;
        }


        /// <summary>
        /// Publikuje atrybut wymiaru w podanej bazie danych modelu biznesowego i zwraca jego identyfikator
        /// </summary>
        public int UprawnieniaModelu_PublikujAtrybutWymiaru(string nazwaSQLBazyModelu, string nazwaSQLAtrybutuWymiaru)
        {
            SqlCommand cmd = SerwerDanychMsSQL.PrzygotujProcedureSql("UprawnieniaModelu_PublikujAtrybutWymiaru");
            cmd.Parameters.AddWithValue("@nazwaSQLBazyModelu", nazwaSQLBazyModelu);
            cmd.Parameters.AddWithValue("@nazwaSQLAtrybutuWymiaru", nazwaSQLAtrybutuWymiaru);
            // The publish methods return the identifier the procedure hands back; a null scalar is
            // logged first and then converted.
            object ob = SerwerDanychMsSQL.GetScalar(cmd);
            if (ob == null) LogujBlad("Wystąpił błąd podczas wykonywania procedury składowanej", cmd);
            return Conv.ToInt32(ob);
        }


        /// <summary>
        /// Publikuje grupę w podanej bazie danych modelu biznesowego i zwraca jej identyfikator
        /// </summary>
        public int UprawnieniaModelu_PublikujGrupe(string nazwaSQLBazyModelu, string nazwaGrupy, int typGrupy)
        {
            SqlCommand cmd = SerwerDanychMsSQL.PrzygotujProcedureSql("UprawnieniaModelu_PublikujGrupe");
            cmd.Parameters.AddWithValue("@nazwaSQLBazyModelu", nazwaSQLBazyModelu);
            cmd.Parameters.AddWithValue("@nazwaGrupy", nazwaGrupy);
            cmd.Parameters.AddWithValue("@typGrupy", typGrupy);
            object ob = SerwerDanychMsSQL.GetScalar(cmd);
            if (ob == null) LogujBlad("Wystąpił błąd podczas wykonywania procedury składowanej", cmd);
            return Conv.ToInt32(ob);
        }


        /// <summary>
        /// Publikuje miarę w podanej bazie danych modelu biznesowego i zwraca jej identyfikator
        /// </summary>
        public int UprawnieniaModelu_PublikujMiare(string nazwaSQLBazyModelu, string nazwaMiary)
        {
            SqlCommand cmd = SerwerDanychMsSQL.PrzygotujProcedureSql("UprawnieniaModelu_PublikujMiare");
            cmd.Parameters.AddWithValue("@nazwaSQLBazyModelu", nazwaSQLBazyModelu);
            cmd.Parameters.AddWithValue("@nazwaMiary", nazwaMiary);
            object ob = SerwerDanychMsSQL.GetScalar(cmd);
            if (ob == null) LogujBlad("Wystąpił błąd podczas wykonywania procedury składowanej", cmd);
            return Conv.ToInt32(ob);
        }


        /// <summary>
        /// Publikuje użytkownika w podanej bazie danych modelu biznesowego i zwraca jego identyfikator
        /// </summary>
        public int UprawnieniaModelu_PublikujUzytkownika(string nazwaSQLBazyModelu, int grupaId, string imie, string nazwisko, string login, string haslo)
        {
            SqlCommand cmd = SerwerDanychMsSQL.PrzygotujProcedureSql("UprawnieniaModelu_PublikujUzytkownika");
            cmd.Parameters.AddWithValue("@nazwaSQLBazyModelu", nazwaSQLBazyModelu);
            cmd.Parameters.AddWithValue("@grupaId", grupaId);
            cmd.Parameters.AddWithValue("@imie", imie);
            cmd.Parameters.AddWithValue("@nazwisko", nazwisko);
            cmd.Parameters.AddWithValue("@login", login);
            cmd.Parameters.AddWithValue("@haslo", haslo);
            object ob = SerwerDanychMsSQL.GetScalar(cmd);
            if (ob == null)
            {
                // The password is masked as in UprawnieniaModelu_PobierzUzytkownika before the
                // command goes to the log.
                cmd.Parameters["@haslo"].Value = "***";
                LogujBlad("Wystąpił błąd podczas wykonywania procedury składowanej", cmd);
            }
            return Conv.ToInt32(ob);
        }


        /// <summary>
        /// Publikuje uprawnienie grupy do wartości atrybutu wymiaru i zwraca jego identyfikator
        /// </summary>
        public int UprawnieniaModelu_PublikujUprawnienieDoAtrybutuWymiaru(string nazwaSQLBazyModelu, int grupaId, int atrybutWymiaruId, int wartoscId)
        {
            SqlCommand cmd = SerwerDanychMsSQL.PrzygotujProcedureSql("UprawnieniaModelu_PublikujUprawnienieDoAtrybutuWymiaru");
            cmd.Parameters.AddWithValue("@nazwaSQLBazyModelu", nazwaSQLBazyModelu);
            cmd.Parameters.AddWithValue("@grupaId", grupaId);
            cmd.Parameters.AddWithValue("@atrybutWymiaruId", atrybutWymiaruId);
            cmd.Parameters.AddWithValue("@wartoscId", wartoscId);
            object ob = SerwerDanychMsSQL.GetScalar(cmd);
            if (ob == null) LogujBlad("Wystąpił błąd podczas wykonywania procedury składowanej", cmd);
            return Conv.ToInt32(ob);
        }


        /// <summary>
        /// Publikuje uprawnienie grupy do miary i zwraca jego identyfikator
        /// </summary>
        public int UprawnieniaModelu_PublikujUprawnienieDoMiary(string nazwaSQLBazyModelu, int grupaId, int miaraId, bool odczyt, bool zapis)
        {
            SqlCommand cmd = SerwerDanychMsSQL.PrzygotujProcedureSql("UprawnieniaModelu_PublikujUprawnienieDoMiary");
            cmd.Parameters.AddWithValue("@nazwaSQLBazyModelu", nazwaSQLBazyModelu);
            cmd.Parameters.AddWithValue("@grupaId", grupaId);
            cmd.Parameters.AddWithValue("@miaraId", miaraId);
            // The read and write rights are sent as the integers 1 or 0 rather than as booleans.
            cmd.Parameters.AddWithValue("@odczyt", odczyt ? 1 : 0);
            cmd.Parameters.AddWithValue("@zapis", zapis ? 1 : 0);
            object ob = SerwerDanychMsSQL.GetScalar(cmd);
            if (ob == null) LogujBlad("Wystąpił błąd podczas wykonywania procedury składowanej", cmd);
            return Conv.ToInt32(ob);
        }


        /// <summary>
        /// Przygotowuje tabele docelowe wraz z kluczami obcymi na wskazanym serwerze
        /// </summary>
        /// <param name="nazwaBazyDanych">Nazwa bazy danych zawierającej tabele docelowe</param>
        /// <param name="nazwaTabeliObroty">NazwaTabeli przechowującej obroty</param>
        /// <param name="nazwaTabeliTransakcje">NazwaTabeli przechowującej transakcje</param>
        /// <returns>Zwraca Tables zawierającą opis przygotowanych tabel docelowych</returns>
        public DataTable PrzygotujTabeleDoceloweImportuFK(string nazwaBazyDanych, string nazwaTabeliObroty, string nazwaTabeliTransakcje)
        {
            SqlCommand cmd = SerwerDanychMsSQL.PrzygotujProcedureSql("PrzygotujTabeleDoceloweImportuFK");
            cmd.Parameters.AddWithValue("@nazwaBazyDanych", nazwaBazyDanych);
            // The target database is always sent; each table name is sent only when it is neither
            // null nor empty.
            if (!string.IsNullOrEmpty(nazwaTabeliObroty))
                cmd.Parameters.AddWithValue("@nazwaTabeliObroty", nazwaTabeliObroty);
            if (!string.IsNullOrEmpty(nazwaTabeliTransakcje))
                cmd.Parameters.AddWithValue("@nazwaTabeliTransakcje", nazwaTabeliTransakcje);
            DataTable dt = SerwerDanychMsSQL.GetDataTable(cmd);
            if (dt == null) LogujBlad("Wystąpił błąd podczas próby przygotowania tabel docelowych dla importu FK.", cmd);
            return dt;
        }


        /// <summary>
        /// Usuwa z wskazanego serwera bazę danych podanego importu
        /// </summary>
        /// <param name="nazwaBazyDanych">Nazwa 'Bazy danych' importu FK</param>
        public void UsunBazeDanychImportuFK(string nazwaBazyDanych)
        {
            // Uses an open connection to the MireMex database or opens one before dropping the
            // other database. If no connection can be made, nothing happens and nothing is logged.
            if (_serwerDanych.Polaczony("MireMex") || _serwerDanych.Polacz("MireMex"))
            {
                // The name is put into brackets with each ] doubled, as in
                // CzyObiektDanychIstnieje, so it stays one identifier in DROP DATABASE. The result
                // of the statement is not checked.
                _serwerDanych.ExecuteNonQuery(string.Format("DROP DATABASE [{0}]", (nazwaBazyDanych ?? "").Replace("]", "]]")));
                // The connection is closed afterwards, even if it was already open before the
                // call.
                _serwerDanych.Rozlacz();
            }
        }

        /// <summary>
        /// Pobiera nazwy tabel zawartych w bazie danych modelu o nazwie 'nazwaSQLBazyModelu'
        /// </summary>
        private DataTable Struktura_Odczytaj_ListaTabel(string nazwaSQLBazyModelu)
        {
            // Both private structure readers expect an open connection, which Struktura_Odczytaj
            // provides, and neither logs a null result.
            SqlCommand cmd = SerwerDanychMsSQL.PrzygotujProcedureSql("Struktura_Odczytaj_ListaTabel");
            cmd.Parameters.AddWithValue("@nazwaSQLBazyModelu", nazwaSQLBazyModelu);
            return SerwerDanychMsSQL.GetDataTable(cmd);
        }

        /// <summary>
        /// Pobiera listę nazw tabel i kolumn zawartych w bazie danych modelu o nazwie 'nazwaSQLBazyModelu'
        /// </summary>
        private DataTable Struktura_Odczytaj_ListaKolumn(string nazwaSQLBazyModelu)
        {
            SqlCommand cmd = SerwerDanychMsSQL.PrzygotujProcedureSql("Struktura_Odczytaj_ListaKolumn");
            cmd.Parameters.AddWithValue("@nazwaSQLBazyModelu", nazwaSQLBazyModelu);
            return SerwerDanychMsSQL.GetDataTable(cmd);
        }

        /// <summary>
        /// Odczytuje tabele i kolumny w bazie danych modelu
        /// </summary>
        public void Struktura_Odczytaj(string nazwaSQLBazyModelu, out DataTable dtTabele, out DataTable dtKolumny)
        {
            // Both outputs start as null, so an early return after a failed connection still
            // leaves them assigned.
            dtTabele = null;
            dtKolumny = null;

            try
            {

                // Without a connection to MireMex the method returns with both tables null; the
                // finally block still runs.
                if (!_serwerDanych.Polaczony("MireMex") && !_serwerDanych.Polacz("MireMex")) return;
                // Tables are read before columns, so if the first call throws, dtKolumny stays
                // null.
                dtTabele = Struktura_Odczytaj_ListaTabel(nazwaSQLBazyModelu);
                dtKolumny = Struktura_Odczytaj_ListaKolumn(nazwaSQLBazyModelu);
            }
            finally
            {
                // Rozlacz runs after success, after the early return and after an exception, so
                // the connection is closed even if it was open before the call.
                _serwerDanych.Rozlacz();
            }
        }



        /// <summary>
        /// Zapisuje informację o problemie z komunikacją z bazą danych w plikach Log
        /// </summary>
        private void LogujBlad(string komunikat, SqlCommand cmd, Exception ex = null)
        {
            // Hands the message, the command and the optional exception to the shared log under
            // the Bug category. The calling method then goes on and returns its own failure value.
            Lib.Log.Add(GetType(), Lib.LogObjects.Kategoria.Bug, komunikat, cmd, ex);
        }

    }
}
