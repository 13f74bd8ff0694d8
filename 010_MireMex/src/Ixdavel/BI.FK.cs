/*
 * Computes accounting-formula (FK) values for Excel cells and prepares transaction drill-down
 * data. FK normalises its parameters, resolves the workbook source and validates the month. It
 * then builds either one SQL or Access statement, one MDX query, or one MDX query per formula
 * element, depending on the source type and configuration. The result comes from Przeliczanie's
 * cache-backed execution. FKDrill resets the shared Ixdavel.FKDrill state first, then finds the
 * first FK import whose turnover source matches. It stores a connection string and one WHERE
 * fragment per formula element in that state, and returns null. Both entry points report through
 * BIHooks before and after hooks, and all builders share the element list from
 * FkPrzygotujElementyFormuly, where a Zakres element uses the next element as its upper bound.
 */
using System;
using System.Collections.Generic;
using System.Data.Odbc;

using MireMex;
using Lib;
using System.Data.SqlClient;

using static MireMex.Plugins.Model.UtilMSSQL;
using MireMex.Model.AsystentImportu.ProjektImportu;

using MireMex.Ixdavel;

using System.Windows.Forms;
using System.IO;

namespace Ixdavel
{
    using Model = MireMex.Model;
    using Managers = MireMex.Managers;
    using Bufor = MireMex.Ixdavel.Bufor;

    public partial class BI
    {
        #region Funkcje FK wykorzystywane w Excelu

        #region PrzygotujFormuleWhere - funkcja przygotowująca formułę warunku where dla formuły SK

        /// <summary>
        /// Builds a calculated MDX member named xaFiltrUniq on the dimension sWymiar that sums the
        /// given members, and puts a reference to that member in sWhere for use as a slicer. For
        /// example, sWymiar "[D]" and "[A]&gt;[B]" give sMember "MEMBER [D].[xaFiltrUniq] AS
        /// 'SUM({[A],[B]})'" and sWhere "[D].[xaFiltrUniq]". Both outputs start empty.
        /// </summary>
        private void PrzygotujFormuleWhere(string sWymiar, string sObiektWymiaru, out string sWhere, out string sMember)
        {
            sWhere = "";
            sMember = "";
            // The test is "> 0", so a string whose first character is '>' skips splitting and goes
            // into SUM whole, '>' included.
            if (sObiektWymiaru.IndexOf(">") > 0)
            {
                var sFormulaBITab = sObiektWymiaru.Split(new string[] { ">" }, StringSplitOptions.RemoveEmptyEntries);
                if (sFormulaBITab.Length > 0)
                {
                    sMember = "MEMBER " + sWymiar + ".[xaFiltrUniq] AS 'SUM({" + string.Join(",", sFormulaBITab) + "})'";
                }
                else
                {
                    return;
                }
            }
            else
            {
                // A single object, or any text without a splitting '>', is placed inside the set
                // braces as it stands.
                sMember = "MEMBER " + sWymiar + ".[xaFiltrUniq] AS 'SUM({" + sObiektWymiaru + "})'";
            }
            sWhere = sWymiar + ".[xaFiltrUniq]";
        }
        #endregion

        #region PrzygotujFormuleSelect - funkcja przygotowująca formułę SELECT dla SK

        /// <summary>
        /// Selects one measure on axis 0 from the named cube, with names inserted into brackets as
        /// given. For example, ("Kwota", "FK") gives "SELECT {[Measures].[Kwota]} ON 0 FROM [FK]".
        /// </summary>
        private string PrzygotujFormuleSelect(string sMiara, string sKostka)
        {
            return "SELECT {[Measures].[" + sMiara + "]} ON 0 FROM [" + sKostka + "]";
        }
        #endregion

        #region FKDrill - funkcja FKDrill, ze zródłem bazujacym na imporcie FK
        /// <summary>
        /// Funkcja FKDrill przygotowuje połączenie i warunki where do drillowania transakcji dla formuły księgowej.
        /// Funkcja zawsze zwraca null.
        /// </summary>
        /// <param name="formula_ksiegowa"></param>
        /// <param name="miesiac"></param>
        /// <param name="rok"></param>
        /// <param name="zrodlo"></param>
        /// <returns></returns>
        public object FKDrill(object formula_ksiegowa, object miesiac, object rok, object zrodlo = null)
        {
            // The reset runs before any validation, so every return below happens after
            // Ixdavel.FKDrill has been cleared.
            Ixdavel.FKDrill.Clear();

            string sZrodlo = ModulStartowy.Connector.PodajWartoscParametru(zrodlo).ToLower().Trim();
            // A false from the before hook returns at once without an after-hook call. Every later
            // return calls the after hook, with false for failures.
            if (!BIHooks.InvokePublikacjaBeforeHook("FKDrill", sZrodlo)) return null;

            string sMiesiac = "";

            string sFormulaKsiegowa = ModulStartowy.Connector.PodajWartoscParametru(formula_ksiegowa).ToLower().Trim();
            // The "miesiac" argument is a sheet or month name. FkPoprawnaNazwaMiesiaca checks it
            // and writes the month used for the year and month fields to sMiesiac.
            string sArkuszKSH = ModulStartowy.Connector.PodajWartoscParametru(miesiac).ToLower().Trim();
            string sRok = ModulStartowy.Connector.PodajWartoscParametru(rok).ToLower().Trim();

            if (sFormulaKsiegowa.Length == 0)
            {
                BIHooks.InvokePublikacjaAfterHook("FKDrill", sZrodlo, false, false);
                return null;
            }
            // A formula without '/' is rejected here, just as FK rejects it with its own message,
            // so both functions accept the same shape of formula.
            if (sFormulaKsiegowa.IndexOf('/') < 0)
            {
                BIHooks.InvokePublikacjaAfterHook("FKDrill", sZrodlo, false, false);
                return null;
            }
            if (!FkPoprawnaNazwaMiesiaca(sArkuszKSH, out sMiesiac))
            {
                BIHooks.InvokePublikacjaAfterHook("FKDrill", sZrodlo, false, false);
                return null;
            }

            // An empty source falls back to the default source. BRAK_ZRODLA_DOMYSLNEGO is raised
            // only when that default is also empty.
            if (sZrodlo.Length == 0) sZrodlo = PodajZrodloDomyslne();
            if (string.IsNullOrEmpty(sZrodlo))
            {
                BRAK_ZRODLA_DOMYSLNEGO = true;
                BIHooks.InvokePublikacjaAfterHook("FKDrill", sZrodlo, false, false);
                return null;
            }

            // The name is resolved to a configured source object. An unknown name yields null and
            // ends the call as a failure.
            Model.Zrodla.IZrodlo zrodloFK = Managers.MenadzerKonfiguracji.Instance.PobierzZrodloSkoroszytu(sZrodlo);


            if (zrodloFK == null)
            {
                BIHooks.InvokePublikacjaAfterHook("FKDrill", sZrodlo, false, false);
                return null;
            }

            // Imports lacking either a turnover source or a transaction source are skipped. The
            // first import whose ZrodloObroty compares equal to the cell's source is used, and the
            // break further down stops the search.
            foreach (ImportFK importFK in Managers.MenadzerKonfiguracji.Instance.ListaImportowFK)
            {
                if (importFK.ZrodloObroty == null) continue;
                if (importFK.ZrodloTransakcje == null) continue;

                if(importFK.ZrodloObroty.Porownaj(zrodloFK))
                {
                    // When the configuration flag is set, dots are stripped before the WHERE
                    // conditions are built. The Formula stored below therefore also lacks them.
                    if (Managers.MenadzerKonfiguracji.Instance.Consts.Zaawansowane_domyslnieUsuwajKropkiSQL) sFormulaKsiegowa = sFormulaKsiegowa.Replace(".", "");
                    string sBlad = "";
                    // Builds one WHERE condition per formula element. A parse error is reported
                    // through sBlad, and any non-empty sBlad ends the call.
                    var listaWarunkowWhere = FkZbudujZapytanieDlaDrillowaniaSql(sFormulaKsiegowa, out sBlad);
                    if (sBlad.Length > 0)
                    {
                        BIHooks.InvokePublikacjaAfterHook("FKDrill", sZrodlo, false, false);
                        return null;
                    }

                    // The builder collects the transaction connection string. It stays empty when
                    // the transaction server is neither MsSQL nor Access.
                    var odpowiedz = new System.Text.StringBuilder();
                    if (importFK.ZrodloTransakcje.Serwer is Serwery.SerwerDanychMsSQL)
                    {
                        var serwer = (Serwery.SerwerDanychMsSQL)importFK.ZrodloTransakcje.Serwer;
                        // Only these two authorization types use a SQL user and password. Every
                        // other type falls to the integrated-security branch.
                        if(serwer.Autoryzacja.TypAutoryzacji == Serwery.TypAutoryzacjiSQL.taAutoryzacjaZPytaniem || serwer.Autoryzacja.TypAutoryzacji == Serwery.TypAutoryzacjiSQL.taAutoryzacjaSQL)
                        {
                            //ms sql
                            bool odrzucLogowanie = false;
                            // The login dialog appears only for the prompting type, and only when
                            // both the stored user and password are empty. Once stored, later
                            // calls skip the prompt.
                            if(serwer.Autoryzacja.TypAutoryzacji == Serwery.TypAutoryzacjiSQL.taAutoryzacjaZPytaniem && string.IsNullOrEmpty(serwer.Autoryzacja.AutoryzacjaHasloSQL) && string.IsNullOrEmpty(serwer.Autoryzacja.AutoryzacjaUzytkownikSQL))
                            {
                                //musimy wykonać próbę połączenia i wyświetlić login i hasło
                                var wybraneHaslo = false;
                                // The dialog repeats until a test connection opens or the user
                                // cancels. Entered credentials are written to serwer.Autoryzacja
                                // before the test, so they stay on the server object after the
                                // loop.
                                while (!wybraneHaslo && !odrzucLogowanie)
                                {
                                    var inputLoginIHaslo = new Serwery.InputLoginIHaslo("Wprowadź login i hasło do serwera MsSQL");
                                    if (inputLoginIHaslo.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                                    {
                                        serwer.Autoryzacja.AutoryzacjaHasloSQL = inputLoginIHaslo.Haslo;
                                        serwer.Autoryzacja.AutoryzacjaUzytkownikSQL = inputLoginIHaslo.Login;
                                        odpowiedz.Clear();
                                        // The test string has no Initial Catalog, so the attempt
                                        // checks only the login to the server.
                                        odpowiedz.AppendFormat("Data Source={0};Persist Security Info=True;User ID={1};password={2}", serwer.Adres, serwer.Autoryzacja.AutoryzacjaUzytkownikSQL, serwer.Autoryzacja.AutoryzacjaHasloSQL);
                                        OkreslWersjeSqlOleDB(odpowiedz);
                                        var testSqlConnection = new System.Data.SqlClient.SqlConnection(odpowiedz.ToString());
                                        wybraneHaslo = true;//zakładamy ze haslo jest dobre
                                        try
                                        {
                                            // Any exception from Open marks the attempt as failed,
                                            // and the loop shows the dialog again.
                                            testSqlConnection.Open(); testSqlConnection.Close();
                                            testSqlConnection.Dispose();
                                        }
                                        catch
                                        {
                                            wybraneHaslo = false;
                                        }
                                    }
                                    else odrzucLogowanie = true;
                                }
                            }
                            // After a cancel, the final string with the catalog is not built.
                            if (!odrzucLogowanie)
                            {
                                odpowiedz.Clear();
                                // Initial Catalog is added only for a non-empty Katalog. For
                                // example, Katalog "FK" gives "Data Source=addr;Persist Security
                                // Info=True;Initial Catalog=FK;User ID=...".
                                odpowiedz.AppendFormat("Data Source={0};Persist Security Info=True;{1}User ID={2};password={3}", serwer.Adres, !string.IsNullOrEmpty(importFK.ZrodloTransakcje.Katalog) ? "Initial Catalog=" + importFK.ZrodloTransakcje.Katalog + ";" : "", serwer.Autoryzacja.AutoryzacjaUzytkownikSQL, serwer.Autoryzacja.AutoryzacjaHasloSQL);
                                OkreslWersjeSqlOleDB(odpowiedz);
                            }
                        }
                        else
                        {
                            //ms sql2
                            odpowiedz.AppendFormat("Data Source={0};{1}Integrated Security=SSPI", serwer.Adres, !string.IsNullOrEmpty(importFK.ZrodloTransakcje.Katalog) ? "Initial Catalog=" + importFK.ZrodloTransakcje.Katalog + ";" : "");
                            // Integrated security uses the Windows identity, so no credentials are
                            // put into the string.
                            OkreslWersjeSqlOleDB(odpowiedz);
                        }
                    }
                    if (importFK.ZrodloTransakcje.Serwer is Serwery.SerwerDanychMsAccess)
                    {
                        // This flag marks the drill state as Access-based. Only this branch sets
                        // it after the Clear at the top.
                        Ixdavel.FKDrill.Access = true;
                        //ms access2
                        var serwer = (Serwery.SerwerDanychMsAccess)importFK.ZrodloTransakcje.Serwer;
                        string sLokalizacja = serwer.Lokalizacja;
                        // When Katalog is set and differs from the file's base name (ignoring case
                        // and surrounding spaces), the file name is swapped while folder and
                        // extension are kept. For example, "C:\dane\fk.mdb" with Katalog "arch"
                        // becomes "C:\dane\arch.mdb".
                        if (!string.IsNullOrEmpty(importFK.ZrodloTransakcje.Katalog))
                        {
                            string sNazwa = System.IO.Path.GetFileNameWithoutExtension(sLokalizacja);
                            if (sNazwa != null && sNazwa.ToUpper().Trim() != importFK.ZrodloTransakcje.Katalog.ToUpper().Trim())
                                sLokalizacja = System.IO.Path.GetDirectoryName(sLokalizacja) + @"\" + importFK.ZrodloTransakcje.Katalog + System.IO.Path.GetExtension(sLokalizacja);
                        }
                        // The string starts with "OLEDB;" and takes its provider name from
                        // MenadzerProviderow; the file path is the only other value inserted.
                        odpowiedz.AppendFormat("OLEDB;Provider={0};Password=\"\";User ID=Admin;Data Source={1};Mode=Share Deny None;Extended Properties=\"\";Jet OLEDB:System database=\"\";Jet OLEDB:Registry Path=\"\";Jet OLEDB:Database Password=\"\";Jet OLEDB:Engine Type=5;Jet OLEDB:Database Locking Mode=1;Jet OLEDB:Global Partial Bulk Ops=2;Jet OLEDB:Global Bulk Transactions=1;Jet OLEDB:New Database Password=\"\";Jet OLEDB:Create System Database=False;Jet OLEDB:Encrypt Database=False;Jet OLEDB:Don't Copy Locale on Compact=False;Jet OLEDB:Compact Without Replica Repair=False;Jet OLEDB:SFP=False;Jet OLEDB:Support Complex Data=False", Serwery.MenadzerProviderow.GetOLEDBProvider(), sLokalizacja);
                    }

                    // Drill state is filled only when at least one condition was built. Otherwise
                    // the state stays cleared, although the after hook below still reports
                    // success.
                    if (listaWarunkowWhere.Count > 0)
                    {
                        Ixdavel.FKDrill.Connection = odpowiedz.ToString();
                        Ixdavel.FKDrill.Formula = sFormulaKsiegowa;
                        Ixdavel.FKDrill.ListaWarunkowWhere = listaWarunkowWhere;
                        // The year and the validated month are converted with Conv.ToInt32, and
                        // the import's transaction table name is kept for the drill query.
                        Ixdavel.FKDrill.Rok = Conv.ToInt32(sRok);
                        Ixdavel.FKDrill.Miesiac = Conv.ToInt32(sMiesiac);
                        Ixdavel.FKDrill.Name = importFK.ZrodloObroty.NazwaZrodla;
                        Ixdavel.FKDrill.NazwaTabeliTransakcji = importFK.ZrodloTransakcje.ObiektDanych;
                    }

                    // Only the first matching import is used, even if later imports also match the
                    // source.
                    break;
                }
            }

            // Success is reported even when no import matched the source. The function's result is
            // always null, and its output lives in Ixdavel.FKDrill.
            BIHooks.InvokePublikacjaAfterHook("FKDrill", sZrodlo, true, false);
            return null;
        }
        #endregion
        #region FK - funkcja wykorzystywana przez IxdaVel.Excel.Add-In
        /// <summary>
        /// Funkcja FK wykorzystywana i zachowana na potrzeby IxdaVel.Excel.Add-In
        /// </summary>
        /// <param name="formula_ksiegowa"></param>
        /// <param name="miesiac"></param>
        /// <param name="rok"></param>
        /// <param name="zrodlo"></param>
        /// <returns></returns>
        public object FK(object formula_ksiegowa, object miesiac, object rok, object zrodlo = null)
        {
            // With the global no-recalculation flag set, the call returns null before either hook
            // runs.
            if (NIE_PRZELICZAJ_NICZEGO) return null;

 
            // Unlike FKDrill, each parameter here is null-checked before it is lowercased.
            string sZrodlo = ModulStartowy.Connector.PodajWartoscParametru(zrodlo);
            if(sZrodlo != null) sZrodlo = sZrodlo.ToLower().Trim();
            if (!BIHooks.InvokePublikacjaBeforeHook("FK", sZrodlo)) return null;

            // The cell value starts as 0d. A source type that no case below handles leaves it at
            // 0, which parses as a number and is reported as a successful 0.
            object objWartoscKomorki = 0d;
            string sFormulaKsiegowa = "";
            string sMiesiac = "";
            string sRok = "";
            string sZapytaniePoprawione = "";
            string sArkuszKSH = "";
            string sObiektZrodlowy = "";
            string sBlad = "";
            // Read once per call. It chooses, for cube sources, between one combined MDX query and
            // one query per element.
            bool bIgnorujNieistniejaceKonta = Managers.MenadzerKonfiguracji.Instance.Consts.Zaawansowane_ignorujNieistniejaceKonta;

            sFormulaKsiegowa = ModulStartowy.Connector.PodajWartoscParametru(formula_ksiegowa);
            if(sFormulaKsiegowa != null) sFormulaKsiegowa = sFormulaKsiegowa.ToLower().Trim();

            if (string.IsNullOrEmpty(sFormulaKsiegowa))
            {
                // BladZwrocWynik produces the value returned for an error. The after hook's last
                // argument is true only when that value equals the localized connection-problem
                // message.
                objWartoscKomorki = BladZwrocWynik(Lang.GetMsg("BrakZdefiniowanejFormulyKsiegowej"), null);
                bool przeliczanieJakosProblemZPolaczeniem = Conv.ToString(objWartoscKomorki) == LangPrzeliczanie.GetMsg("WystapilProblemZPolaczeniemDoZrodla");
                BIHooks.InvokePublikacjaAfterHook("FK", sZrodlo, false, przeliczanieJakosProblemZPolaczeniem);
                return objWartoscKomorki;
            }
            if (sFormulaKsiegowa.IndexOf('/') < 0)
            {
                bool przeliczanieJakosProblemZPolaczeniem = Conv.ToString(objWartoscKomorki) == LangPrzeliczanie.GetMsg("WystapilProblemZPolaczeniemDoZrodla");
                objWartoscKomorki = BladZwrocWynik(Lang.GetMsg("BrakZnakuOddzielajacegoMiareOdKonta"), null);
                BIHooks.InvokePublikacjaAfterHook("FK", sZrodlo, false, przeliczanieJakosProblemZPolaczeniem);
                return objWartoscKomorki;
            }

            sArkuszKSH = ModulStartowy.Connector.PodajWartoscParametru(miesiac);
            if (sArkuszKSH != null) sArkuszKSH = sArkuszKSH.ToLower().Trim();

            // On success, sMiesiac holds the month value inserted into every query built below.
            if (!FkPoprawnaNazwaMiesiaca(sArkuszKSH, out sMiesiac))
            {
                bool przeliczanieJakosProblemZPolaczeniem = Conv.ToString(objWartoscKomorki) == LangPrzeliczanie.GetMsg("WystapilProblemZPolaczeniemDoZrodla");
                objWartoscKomorki = BladZwrocWynik(Lang.GetMsg("NiepoprawnaNazwaMiesiaca", sArkuszKSH), null);
                BIHooks.InvokePublikacjaAfterHook("FK", sZrodlo, false, przeliczanieJakosProblemZPolaczeniem);
                return objWartoscKomorki;
            }

            sRok = ModulStartowy.Connector.PodajWartoscParametru(rok);
            if(sRok != null) sRok = sRok.ToLower().Trim();
            if (string.IsNullOrEmpty(sZrodlo))
            {
                // The default source is looked up only when no source was passed. The flag records
                // that no default is configured either.
                sZrodlo = PodajZrodloDomyslne();
                if (string.IsNullOrEmpty(sZrodlo))
                {
                    BRAK_ZRODLA_DOMYSLNEGO = true;
                    bool przeliczanieJakosProblemZPolaczeniem = Conv.ToString(objWartoscKomorki) == LangPrzeliczanie.GetMsg("WystapilProblemZPolaczeniemDoZrodla");
                    objWartoscKomorki = BladZwrocWynik(Lang.GetMsg("NieokresloneZrodloDomyslne"), null);
                    BIHooks.InvokePublikacjaAfterHook("FK", sZrodlo, false, przeliczanieJakosProblemZPolaczeniem);
                    return objWartoscKomorki;
                }
            }
            var zrodlo_FK = Managers.MenadzerKonfiguracji.Instance.PobierzZrodloSkoroszytu(sZrodlo);
            if (zrodlo_FK == null)
            {
                bool przeliczanieJakosProblemZPolaczeniem = Conv.ToString(objWartoscKomorki) == LangPrzeliczanie.GetMsg("WystapilProblemZPolaczeniemDoZrodla");
                objWartoscKomorki = BladZwrocWynik(Lang.GetMsg("NieznaneZrodloDanych"), null);
                BIHooks.InvokePublikacjaAfterHook("FK", sZrodlo, false, przeliczanieJakosProblemZPolaczeniem);
                return objWartoscKomorki;
            }

            // ObiektDanych is the table name for SQL and Access and the cube name for OLAP, and it
            // is inserted in brackets into every query.
            sObiektZrodlowy = zrodlo_FK.ObiektDanych;
            switch (zrodlo_FK.TypZrodla)
            {
                case Model.Zrodla.TypZrodla.MsSQL:
                    {
                        // SQL and Access sources use the SQL dot-removal flag, while the cube
                        // types use the OLAP one.
                        if (Managers.MenadzerKonfiguracji.Instance.Consts.Zaawansowane_domyslnieUsuwajKropkiSQL) sFormulaKsiegowa = sFormulaKsiegowa.Replace(".", "");
                        // Builds one statement that sums all formula elements in SQL, so a single
                        // execution yields the whole value.
                        sZapytaniePoprawione = FkZbudujZapytanieDlaSql(zrodlo_FK.WersjaJezykowaZrodlaFK, sFormulaKsiegowa, sObiektZrodlowy, sMiesiac, sRok, out sBlad);
                        if (sBlad.Length > 0)
                        {
                            bool przeliczanieJakosProblemZPolaczeniem = Conv.ToString(objWartoscKomorki) == LangPrzeliczanie.GetMsg("WystapilProblemZPolaczeniemDoZrodla");
                            objWartoscKomorki = BladZwrocWynik(sBlad, null);
                            BIHooks.InvokePublikacjaAfterHook("FK", sZrodlo, false, przeliczanieJakosProblemZPolaczeniem);
                            return objWartoscKomorki;
                        }
                        objWartoscKomorki = WykonajZapytanie(Bufor.PozycjaBufora.TypZapytania.SQL, sZapytaniePoprawione, zrodlo_FK);
                        break;
                    }
                case Model.Zrodla.TypZrodla.AnalysisServices:
                case Model.Zrodla.TypZrodla.LocalCube:
                case Model.Zrodla.TypZrodla.Model:
                    {
                        if (Managers.MenadzerKonfiguracji.Instance.Consts.Zaawansowane_domyslnieUsuwajKropkiOLAP) sFormulaKsiegowa = sFormulaKsiegowa.Replace(".", "");
                        // Without the ignore flag, all elements go into one MDX calculated member.
                        // With it, each element gets its own query, and FkWykonajZapytania adds up
                        // only the numeric results, so a query that fails for one account does not
                        // affect the rest.
                        if (!bIgnorujNieistniejaceKonta)
                        {
                            sZapytaniePoprawione = FkZbudujZapytanieDlaOlap(zrodlo_FK.WersjaJezykowaZrodlaFK, sFormulaKsiegowa, sObiektZrodlowy, sMiesiac, sRok, out sBlad);
                            if (sBlad.Length > 0)
                            {
                                bool przeliczanieJakosProblemZPolaczeniem = Conv.ToString(objWartoscKomorki) == LangPrzeliczanie.GetMsg("WystapilProblemZPolaczeniemDoZrodla");
                                objWartoscKomorki = BladZwrocWynik(sBlad, null);
                                BIHooks.InvokePublikacjaAfterHook("FK", sZrodlo, false, przeliczanieJakosProblemZPolaczeniem);
                                return objWartoscKomorki;
                            }
                            objWartoscKomorki = WykonajZapytanie(Bufor.PozycjaBufora.TypZapytania.OLAP, sZapytaniePoprawione, zrodlo_FK);
                        }
                        else
                        {
                            var listaZapytan = FkZbudujZapytaniaDlaOlap(zrodlo_FK.WersjaJezykowaZrodlaFK, sFormulaKsiegowa, sObiektZrodlowy, sMiesiac, sRok, out sBlad);
                            if (sBlad.Length > 0)
                            {
                                bool przeliczanieJakosProblemZPolaczeniem = Conv.ToString(objWartoscKomorki) == LangPrzeliczanie.GetMsg("WystapilProblemZPolaczeniemDoZrodla");
                                objWartoscKomorki = BladZwrocWynik(sBlad, null);
                                BIHooks.InvokePublikacjaAfterHook("FK", sZrodlo, false, przeliczanieJakosProblemZPolaczeniem);
                                return objWartoscKomorki;
                            }
                            objWartoscKomorki = FkWykonajZapytania(Bufor.PozycjaBufora.TypZapytania.OLAP, listaZapytan, zrodlo_FK);
                        }
                        break;
                    }
                case Model.Zrodla.TypZrodla.MsAccess:
                    {
                        if (Managers.MenadzerKonfiguracji.Instance.Consts.Zaawansowane_domyslnieUsuwajKropkiSQL) sFormulaKsiegowa = sFormulaKsiegowa.Replace(".", "");
                        sZapytaniePoprawione = FkZbudujZapytanieDlaAccess(zrodlo_FK.WersjaJezykowaZrodlaFK, sFormulaKsiegowa, sObiektZrodlowy, sMiesiac, sRok, out sBlad);
                        if (sBlad.Length > 0)
                        {
                            bool przeliczanieJakosProblemZPolaczeniem = Conv.ToString(objWartoscKomorki) == LangPrzeliczanie.GetMsg("WystapilProblemZPolaczeniemDoZrodla");
                            objWartoscKomorki = BladZwrocWynik(sBlad, null);
                            BIHooks.InvokePublikacjaAfterHook("FK", sZrodlo, false, przeliczanieJakosProblemZPolaczeniem);
                            return objWartoscKomorki;
                        }
                        objWartoscKomorki = WykonajZapytanie(Bufor.PozycjaBufora.TypZapytania.SQL, sZapytaniePoprawione, zrodlo_FK);
                        break;
                    }
            }

            double newWartoscKoleomrki;
            // A numeric result, or the localized "PrzeliczBufor" marker, counts as success.
            // BladUsun runs only while no recalculation is in progress. Any other text, such as an
            // exception message from WykonajZapytanie, is turned into an error value.
            if (Double.TryParse(objWartoscKomorki.ToString(), out newWartoscKoleomrki) || objWartoscKomorki.ToString() == Lang.GetMsg("PrzeliczBufor"))
            {
                if (!Serwery.MenadzerPolaczen.Instance.TrwaPrzeliczanie) BladUsun();
                BIHooks.InvokePublikacjaAfterHook("FK", sZrodlo, true, false);
                return objWartoscKomorki;
            }
            else
            {
                bool przeliczanieJakosProblemZPolaczeniem = Conv.ToString(objWartoscKomorki) == LangPrzeliczanie.GetMsg("WystapilProblemZPolaczeniemDoZrodla");
                objWartoscKomorki = BladZwrocWynik(objWartoscKomorki.ToString(), null);
                BIHooks.InvokePublikacjaAfterHook("FK", sZrodlo, false, przeliczanieJakosProblemZPolaczeniem);
                return objWartoscKomorki;
            }
        }

        #endregion

        #region WykonajZapytanie - funkcja wykonująca zapytania na podstawie informacji z Bufora cache
        /// <summary>
        /// Runs the query through Przeliczanie.Instance, which gets the result for the source from
        /// its buffer or by running the query. A CellSet yields its first cell, with a null cell
        /// read as 0d. Any other non-null object is returned as it is, and a null result gives 0d.
        /// </summary>
        private object WykonajZapytanie(Bufor.PozycjaBufora.TypZapytania sTypZapytania, string sZapytanie, Model.Zrodla.IZrodlo zrodlo)
        {
            object cache = Przeliczanie.Instance.WykonajZapytanie(sTypZapytania, zrodlo, sZapytanie);
            object objWartoscKomorki = 0d;

            try
            {
                if (cache != null)
                {
                    if (cache is Microsoft.AnalysisServices.AdomdClient.CellSet)
                    {
                        objWartoscKomorki = ((Microsoft.AnalysisServices.AdomdClient.CellSet)cache).Cells[0].Value ?? 0d;
                    }
                    else objWartoscKomorki = cache;
                }
            }
            catch (Exception ex)
            {
                // An exception while reading the cell becomes the returned text. Callers detect it
                // because it does not parse as a double.
                return ex.Message;
            }

            return objWartoscKomorki;
        }

        /// <summary>
        /// Runs the queries in order and adds up every result that parses as a double, skipping the
        /// rest. For example, results 100, "error" and 25 give 125. An empty list returns 0.
        /// </summary>
        private object FkWykonajZapytania(Bufor.PozycjaBufora.TypZapytania alTypZapytania, System.Collections.ArrayList alZapytania, Model.Zrodla.IZrodlo zrodlo)
        {
            object sKwotaFinalna = 0d;
            double dKwotaFinalna = 0;

            foreach(string sZapytanie in alZapytania)
            {
                sKwotaFinalna = WykonajZapytanie(alTypZapytania, sZapytanie, zrodlo);
                double wartoscKomorki;
                if (Double.TryParse(sKwotaFinalna.ToString(), out wartoscKomorki))
                    dKwotaFinalna += wartoscKomorki;
            }

            // Only the last query's result is checked against the recalculation and
            // connection-problem messages. If it matches either one, that text replaces the sum.
            if (sKwotaFinalna.ToString() == Lang.GetMsg("PrzeliczBufor") || sKwotaFinalna.ToString() == Lang.GetMsg("WystapilProblemZPolaczeniemDoZrodla")) return sKwotaFinalna;
            else return dKwotaFinalna;
        }
        #endregion

        #region FkGetYearName, FkGetMonthName - funkcje zwracające nazwy tabeli w zależności od wersji języka FK
        /// <summary>
        /// Gives the year field or level name for the FK language version. Any other version falls
        /// back to the application language, and then to "ROK" when that language has no case here.
        /// </summary>
        private string FkGetYearName(Model.Zrodla.WersjaJezykowaZrodlaFK wersjaJezykowaZrodlaFK)
        {
            switch (wersjaJezykowaZrodlaFK)
            {
                case Model.Zrodla.WersjaJezykowaZrodlaFK.Polski:
                    return "ROK";
                case Model.Zrodla.WersjaJezykowaZrodlaFK.Angielski:
                    return "YEAR";
                case Model.Zrodla.WersjaJezykowaZrodlaFK.Niemiecki:
                    return "YAHR";
                default:
                    switch(Managers.MenadzerKonfiguracji.Instance.Consts.Jezyk)
                    {
                        case MenadzerJezykow.Lang.pl:
                            return "ROK";
                        case MenadzerJezykow.Lang.de:
                            return "YAHR";
                        case MenadzerJezykow.Lang.en:
                            return "YEAR";
                    }
                    return "ROK";
            }
        }

        /// <summary>
        /// Same selection as FkGetYearName, for the month field: MC, MONTH or MONAT, with "MC" as
        /// the last fallback.
        /// </summary>
        private string FkGetMonthName(Model.Zrodla.WersjaJezykowaZrodlaFK wersjaJezykowaZrodlaFK)
        {
            switch (wersjaJezykowaZrodlaFK)
            {
                case Model.Zrodla.WersjaJezykowaZrodlaFK.Polski:
                    return "MC";
                case Model.Zrodla.WersjaJezykowaZrodlaFK.Angielski:
                    return "MONTH";
                case Model.Zrodla.WersjaJezykowaZrodlaFK.Niemiecki:
                    return "MONAT";
                default:
                    switch(Managers.MenadzerKonfiguracji.Instance.Consts.Jezyk)
                    {
                        case MenadzerJezykow.Lang.pl:
                            return "MC";
                        case MenadzerJezykow.Lang.de:
                            return "MONAT";
                        case MenadzerJezykow.Lang.en:
                            return "MONTH";
                    }
                    return "MC";
            }
        }
        #endregion

        #region FkZbudujZapytanieDlaSql - funkcja tworząca zapytanie w formule FK dla MsSQL
        /// <summary>
        /// Doubles single quotes so a value can sit inside a SQL string literal. For example, O'K
        /// becomes O''K. Null stays null, and string.Format then renders it as empty.
        /// </summary>
        private static string FkLiteralSql(string wartosc)
        {
            return wartosc == null ? null : wartosc.Replace("'", "''");
        }

        /// <summary>
        /// Builds "SELECT 0" followed by one signed ISNULL subquery per element or range. For
        /// example, +Kwota for account 201, with no masks and no asterisk option, gives "SELECT
        /// 0+ISNULL((SELECT SUM(ISNULL(Kwota,0)) FROM [T] WHERE ROK = 'r' AND MC = 'm' AND
        /// LEN(LTRIM(RTRIM(KONTO))) = 3 AND LTRIM(RTRIM(KONTO)) = '201'),0)".
        /// </summary>
        private string FkZbudujZapytanieDlaSql(Model.Zrodla.WersjaJezykowaZrodlaFK wersjaJezykowaZrodlaFK, string sFormula, string sObiekt, string sMiesiac, string sRok, out string sBlad)
        {
            bool gwiazdki = Managers.MenadzerKonfiguracji.Instance.Consts.Zaawansowane_domyslnieStosujGwiazdkeSQL;
            System.Collections.ArrayList alElementyFormuly;
            sBlad = FkPrzygotujElementyFormuly(sFormula, out alElementyFormuly, "isSql");
            if (sBlad.Length > 0) return sBlad;

            string sZapytanieSQL = "SELECT 0";
            for (int i = 0; i <= alElementyFormuly.Count - 1; ++i)
            {
                ElementFk eElementFormuly = (ElementFk)alElementyFormuly[i];
                sZapytanieSQL += (eElementFormuly.Plus ? "+" : "-");
                sZapytanieSQL += string.Format("ISNULL((SELECT SUM(ISNULL({0},0)) FROM [{1}] WHERE {2} = '{3}' AND {4} = '{5}'", eElementFormuly.Pole, sObiekt, FkGetYearName(wersjaJezykowaZrodlaFK), FkLiteralSql(sRok), FkGetMonthName(wersjaJezykowaZrodlaFK), FkLiteralSql(sMiesiac));

                // The length test limits matches to accounts as long as the first account. For a
                // range 201–209 this keeps out "2015", which sorts between the bounds as a string.
                if (!gwiazdki && !eElementFormuly.Maskowanie)
                    sZapytanieSQL += " AND LEN(LTRIM(RTRIM(KONTO))) = " + eElementFormuly.Konto.Length;
                if (eElementFormuly.Zakres)
                {
                    // A Zakres element takes the next element's account as its upper bound, and
                    // ++i skips that element. The range keeps the sign and field of the first
                    // element.
                    ElementFk eElementNastepny = (ElementFk)alElementyFormuly[i + 1];
                    sZapytanieSQL += " AND LTRIM(RTRIM(KONTO)) BETWEEN '" + FkLiteralSql(eElementFormuly.Konto) + "' AND '" + FkLiteralSql(eElementNastepny.Konto) + "')";
                    ++i;
                }
                else
                {
                    string sOperatorPorownania = "=";
                    if (gwiazdki || eElementFormuly.Maskowanie) sOperatorPorownania = "LIKE";
                    // With the asterisk option, "%" is appended, so 201 also matches 2011 and
                    // 20199. With masking alone, LIKE uses the wildcards already in Konto and no
                    // "%" is added.
                    sZapytanieSQL += string.Format(" AND LTRIM(RTRIM(KONTO)) {0} '{1}{2}')", sOperatorPorownania, FkLiteralSql(eElementFormuly.Konto), gwiazdki ? "%" : "");
                }
                // ISNULL turns a subquery with no rows into 0, so an account with no postings adds
                // nothing instead of making the whole sum NULL.
                sZapytanieSQL += ",0)";
            }
            return sZapytanieSQL;
        }

        /// <summary>
        /// Produces the same account conditions as FkZbudujZapytanieDlaSql, but without the year,
        /// month and table parts, because FKDrill supplies those separately. It returns one
        /// FKWarunekWhere per element, with a range pair counted once. On a parse error the list is
        /// empty and sBlad is set.
        /// </summary>
        private List<FKWarunekWhere> FkZbudujZapytanieDlaDrillowaniaSql(string sFormula, out string sBlad)
        {
            var result = new List<FKWarunekWhere>();

            bool gwiazdki = Managers.MenadzerKonfiguracji.Instance.Consts.Zaawansowane_domyslnieStosujGwiazdkeSQL;
            System.Collections.ArrayList alElementyFormuly;
            sBlad = FkPrzygotujElementyFormuly(sFormula, out alElementyFormuly, "isSql");
            if (sBlad.Length > 0) return result;

            for (int i = 0; i <= alElementyFormuly.Count - 1; ++i)
            {
                ElementFk eElementFormuly = (ElementFk)alElementyFormuly[i];
                string innerSql = "";

                if (!gwiazdki && !eElementFormuly.Maskowanie)
                    innerSql += "LEN(LTRIM(RTRIM(KONTO))) = " + eElementFormuly.Konto.Length;
                if (eElementFormuly.Zakres)
                {
                    ElementFk eElementNastepny = (ElementFk)alElementyFormuly[i + 1];
                    // The " AND " joiner is needed because the length condition may or may not
                    // already start the fragment.
                    innerSql += (innerSql == "" ? "" : " AND ") + "LTRIM(RTRIM(KONTO)) BETWEEN '" + FkLiteralSql(eElementFormuly.Konto) + "' AND '" + FkLiteralSql(eElementNastepny.Konto) + "'";
                    ++i;
                }
                else
                {
                    string sOperatorPorownania = "=";
                    if (gwiazdki || eElementFormuly.Maskowanie) sOperatorPorownania = "LIKE";
                    if (gwiazdki)
                    {
                        innerSql += (innerSql == "" ? "" : " AND ") + "LTRIM(RTRIM(KONTO)) " + sOperatorPorownania + " '" + FkLiteralSql(eElementFormuly.Konto) + "%'";
                    }
                    else
                    {
                        innerSql += (innerSql == "" ? "" : " AND ") + "LTRIM(RTRIM(KONTO)) " + sOperatorPorownania + " '" + FkLiteralSql(eElementFormuly.Konto) + "'";
                    }
                }
                result.Add(new FKWarunekWhere(eElementFormuly, innerSql));
            }
            return result;
        }
        #endregion

        #region FkZbudujZapytanieDlaOlap - funkcja tworząca zapytanie w formule FK dla ASS i LocalCube/Import bazujący na kostce wirtualnej
        /// <summary>
        ///  funkcja zwraca zapytanie na podstawie przekazanej formuły
        /// </summary>
        /// <param name="sFormula">formuła księgowa</param>
        /// <param name="sObiekt">obiekt który posłuży do zbudowania zapytania dla analiz service</param>
        /// <param name="sMiesiac">miesiąc</param>
        /// <param name="sRok">rok</param>
        /// <returns></returns>
        private string FkZbudujZapytanieDlaOlap(Model.Zrodla.WersjaJezykowaZrodlaFK wersjaJezykowaZrodlaFK, string sFormula, string sObiekt, string sMiesiac, string sRok, out string sBlad)
        {
            // Builds one MDX query in which the calculated measure xaFkUniq starts at '0' and adds
            // a signed term per element or range. The year member is put on axis 0, the month on
            // axis 1 and the measure on axis 2. For example, +Kwota 20 gives "WITH MEMBER
            // [Measures].[xaFkUniq] AS '0+SUM({[ko1].[2]}*{[ko2].[0]},[Measures].[Kwota])' SELECT
            // ...".
            string sZapytanieOLAP = "";
            string warunek = "";

            System.Collections.ArrayList alElementyFormuly = new System.Collections.ArrayList();
            sBlad = FkPrzygotujElementyFormuly(sFormula, out alElementyFormuly, "isOlap");
            if (sBlad.Length > 0) return sBlad;

            if (alElementyFormuly.Count > 0) sZapytanieOLAP = "WITH MEMBER [Measures].[xaFkUniq] AS '0";

            //pętla dla każdego parametru z formuły, lista startuje od 0. Pętla dodaje +- miarę [Measures].[Pole]
            for (int i = 0; i <= alElementyFormuly.Count - 1; ++i)
            {
                //obiekt zawierający informacje o tekście formuły do przebudowania SQL
                ElementFk eElementFormuly = (ElementFk)alElementyFormuly[i];

                //dodanie plusa i minusa
                if (eElementFormuly.Plus) sZapytanieOLAP += "+"; else sZapytanieOLAP += "-";

                //jeżeli szukamy zakresu kont
                if (eElementFormuly.Zakres)
                {
                    //zmienna referująca do elementu z konta plus1
                    ElementFk elementPlus1 = (ElementFk)alElementyFormuly[i + 1];
                    // The range term comes entirely from FkZbudujWarunekZakresOlap, which also
                    // receives the sign; the next element is consumed as the upper bound.
                    sZapytanieOLAP += FkZbudujWarunekZakresOlap(eElementFormuly.Konto, elementPlus1.Konto, eElementFormuly.Pole, eElementFormuly.Plus);
                    //zwiększenie o wartość 1 iteratora i
                    ++i;
                }
                else
                {
                    sZapytanieOLAP += "SUM(";
                    // The account becomes a crossjoin of per-position members, and SUM totals the
                    // element's measure over that set.
                    warunek = FkZbudujWarunekOlap(eElementFormuly.Maskowanie, eElementFormuly.Konto);
                    sZapytanieOLAP = sZapytanieOLAP + warunek + ",[Measures].[" + eElementFormuly.Pole + "])";
                }
            }
            sZapytanieOLAP += string.Format("' SELECT {{[{0}].&[{1}]}} ON 0,{{[{2}].&[{3}]}} ON 1, {{[Measures].[xaFkUniq]}} ON 2 FROM [{4}]", FkGetYearName(wersjaJezykowaZrodlaFK), sRok, FkGetMonthName(wersjaJezykowaZrodlaFK), sMiesiac, sObiekt);
            return sZapytanieOLAP;
        }
        #endregion

        #region FkZbudujZapytaniaDlaOlap - funkcja tworząca zapytania w formule FK dla ASS i LocalCube/Import bazujący na kostce wirtualnej
        /// <summary>
        ///  funkcja zwraca zapytanie na podstawie przekazanej formuły
        /// </summary>
        /// <param name="sFormula">formuła księgowa</param>
        /// <param name="sObiekt">obiekt który posłuży do zbudowania zapytania dla analiz service</param>
        /// <param name="sMiesiac">miesiąc</param>
        /// <param name="sRok">rok</param>
        /// <returns></returns>
        private System.Collections.ArrayList FkZbudujZapytaniaDlaOlap(Model.Zrodla.WersjaJezykowaZrodlaFK wersjaJezykowaZrodlaFK, string sFormula, string sObiekt, string sMiesiac, string sRok, out string sBlad)
        {
            // Builds one complete query per element or range, each with its own WITH MEMBER and
            // the same SELECT tail. FK runs them separately, so one failing account does not spoil
            // the others.
            System.Collections.ArrayList alElementyFormuly;

            System.Collections.ArrayList alZapytania = new System.Collections.ArrayList();

            sBlad = FkPrzygotujElementyFormuly(sFormula, out alElementyFormuly, "isOlap");
            if (sBlad.Length > 0) return alZapytania;

            //pętla dla każdego parametru z formuły, lista startuje od 0. Pętla dodaje +- miarę [Measures].[Pole]
            if (alElementyFormuly.Count > 0)
            {
                for (int i = 0; i <= alElementyFormuly.Count - 1; ++i)
                {
                    //obiekt zawierający informacje o tekście formuły do przebudowania SQL
                    ElementFk eElementFormuly = (ElementFk)alElementyFormuly[i];

                    string sZapytanieDointerowane = "WITH MEMBER [Measures].[xaFkUniq] AS '0";
                    //dodanie plusa i minusa
                    if (eElementFormuly.Plus) sZapytanieDointerowane += "+"; else sZapytanieDointerowane += "-";

                    //jeżeli szukamy zakresu kont
                    if (eElementFormuly.Zakres)
                    {
                        //zmienna referująca do elementu z konta plus1
                        ElementFk elementPlus1 = (ElementFk)alElementyFormuly[i + 1];

                        //sprawdzenie czy to liczby
                        int parsedValue = 0;
                        // Here both range bounds must parse as Int32. Otherwise the whole list is
                        // dropped and sBlad explains why, so FK returns the error instead of a
                        // partial sum.
                        if (Int32.TryParse(eElementFormuly.Konto, out parsedValue) && Int32.TryParse(elementPlus1.Konto, out parsedValue))
                        {
                            sZapytanieDointerowane += FkZbudujWarunekZakresOlap(eElementFormuly.Konto, elementPlus1.Konto, eElementFormuly.Pole, eElementFormuly.Plus);
                            //zwiększenie o wartość 1 iteratora i
                            ++i;
                        }
                        else
                        {
                            sBlad = Lang.GetMsg("FormatKontWPodanymZakresieJestNieprawidlowy");
                            alZapytania.Clear();
                            return alZapytania;
                        }
                    }
                    else
                    {
                        sZapytanieDointerowane = sZapytanieDointerowane + "SUM(" + FkZbudujWarunekOlap(eElementFormuly.Maskowanie, eElementFormuly.Konto) + ",[Measures].[" + eElementFormuly.Pole + "])";
                    }
                    sZapytanieDointerowane += string.Format("' SELECT {{[{0}].&[{1}]}} ON 0,{{[{2}].&[{3}]}} ON 1, {{[Measures].[xaFkUniq]}} ON 2 FROM [{4}]", FkGetYearName(wersjaJezykowaZrodlaFK), sRok, FkGetMonthName(wersjaJezykowaZrodlaFK), sMiesiac, sObiekt);

                    // Each query still begins with '0', so a term for a single element evaluates
                    // as 0 plus or minus that element.
                    alZapytania.Add(sZapytanieDointerowane);
                }
            }
            return alZapytania;
        }
        #endregion

        #region FKZbudujWarunekOlap - funkcja zbudowania warunku dla kont dla konwersji FkZbudujZapytanieOlap
        /// <summary>
        /// FkZbudujWarunekOlap
        /// </summary>
        /// <param name="bMaskowanie">sprawdza czy w wartości _ nr znaków w koncie EKS wiele oznacza dowolny znak(dla ms sql %)</param>
        /// <param name="sKonto">konto</param>
        /// <returns></returns>
        private string FkZbudujWarunekOlap(bool bMaskowanie, string sKonto)
        {
            // Turns an account into a crossjoin of one member per character position, using levels
            // ko1, ko2 and so on. For example, "20" gives "{[ko1].[2]}*{[ko2].[0]}". With masking,
            // '_' leaves its position unrestricted and '%' ends the pattern. For example, "2_1%"
            // gives "{[ko1].[2]}*{[ko3].[1]}". Without masking, both characters become literal
            // members.
            bool bMulti = false;            //dodawanie mnożenia dla elementów formuły niż 1

            bool bKoniec = false;           //sprawdzanie czy wystąpił koniec poszukiwań konta, znak = w punkcie 1 (OK)

            int iTemp = 0;                  //zliczanie licznika petli

            string sMionoznik = "";         //poszczególne elementy konta sfromatowane wg konwencji 1 cyfra elementu sumarycznego, [k1].[1]
                                            //stąd [Measures].[Kwota] * [k1].[1] oznacza wszystkie pozycje o koncie rozpoczynającym się od cyfry 1

            while (!bKoniec && iTemp < sKonto.Length && iTemp < 100)
            {
                // iTemp counts from 0, so the level name uses iTemp + 1, and positions skipped by
                // '_' leave gaps in the level numbers. At most 100 characters are read.
                switch (sKonto[iTemp])
                {
                    case '%':
                        if (bMaskowanie)
                        {
                            bKoniec = true;
                        }
                        else
                        {
                            if (bMulti)
                                sMionoznik += "*";
                            else bMulti = true;
                            sMionoznik += "{[ko" + (iTemp + 1) + "].[" + sKonto[iTemp] + "]}"; //%
                        }
                        break;
                    case '_':
                        if (!bMaskowanie)
                        {
                            if (bMulti)
                                sMionoznik += "*";
                            else bMulti = true;
                            sMionoznik += "{[ko" + (iTemp + 1) + "].[" + sKonto[iTemp] + "]}"; //_
                        }
                        break;
                    default:
                        if (bMulti)
                            sMionoznik += "*";
                        else bMulti = true;
                        sMionoznik += "{[ko" + (iTemp + 1) + "].[" + sKonto[iTemp] + "]}";
                        break;
                }
                ++iTemp;
            }
            // When no position produced a member (empty account, or a pattern starting with '%' or
            // holding only '_' under masking), every first-level member is used, which matches all
            // accounts.
            if (!bMulti)
                sMionoznik += "{[ko1].children}";
            return sMionoznik;
        }
        #endregion
        #endregion
    }
}
