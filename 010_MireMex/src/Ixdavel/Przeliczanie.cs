/*
 * Runs workbook queries against data sources (SQL data servers, OLAP cube servers and model
 * sources) through a single shared instance that keeps a buffer of query results. WykonajZapytanie
 * chooses the path for each query. Immediate queries go straight to the source. In manual buffer
 * mode only the buffer is read. Otherwise a buffered value is used, and on a miss the source is
 * queried and the result stored. PrzeliczBufor and OdswiezBufor evaluate the buffer's pending
 * entries, either one by one against the sources or in batches through a web service, then trigger
 * a full workbook calculation to push values into cells. The buffer and the optional query log
 * writer are shared across these paths, and log writes are serialized with a lock.
 */
using ExcelConnector;
using Lib;
using LogObjects = Lib.LogObjects;
using MireMex.Managers;
using MireMex.Model.Zrodla;
using MireMex.Ixdavel.Bufor;
using Serwery;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;

namespace MireMex.Ixdavel
{
    /// <summary>
    /// Przeliczanie danych w skoroszycie
    /// </summary>
    public class Przeliczanie : Managers.MultilangClass
    {
        /// <summary>
        /// Created on first access through Instance; the private constructor keeps other code from
        /// creating more.
        /// </summary>
        private static Przeliczanie _instance;
        public static Przeliczanie Instance => _instance ?? (_instance = new Przeliczanie());
        /// <summary>
        /// One buffer for the whole instance, shared by WykonajZapytanie and both recalculation
        /// paths and exposed through the Bufor property.
        /// </summary>
        private readonly Bufor.Bufor _bufor;
        /// <summary>
        /// Persistent query log writer, null while closed; OtworzPlikZapytan and ZamknijPlikZapytan
        /// manage it, and ZapiszZapytanieDoPliku opens a temporary one when it is null.
        /// </summary>
        private StreamWriter _plikZapytan;
        public Bufor.Bufor Bufor => _bufor;

        /// <summary>
        /// Konstruktor klasy
        /// </summary>
        private Przeliczanie()
        {
            _bufor = new MireMex.Ixdavel.Bufor.Bufor();
        }

        /// <summary>
        /// Metoda wykonuje zapytanie do źródła danych
        /// </summary>
        /// <param name="typZapytania">Typ zapytania</param>
        /// <param name="trescZapytania">Treść zapytania</param>
        public object WykonajZapytanie(PozycjaBufora.TypZapytania typZapytania, IZrodlo zrodlo, string trescZapytania)
        {
            object wartosc = null;
            // Logging happens before execution, so a query is recorded even if running it later
            // throws.
            if (Managers.MenadzerKonfiguracji.Instance.Consts.Zaawansowane_zapisujZapytaniaDoPliku) ZapiszZapytanieDoPliku(zrodlo, trescZapytania);
            // Immediate query types skip the buffer entirely and pass robRevert as false, so no
            // Analysis Services connection is closed after them.
            if (typZapytania == PozycjaBufora.TypZapytania.SQL_IMMEDIATE_NONQUERY ||
                typZapytania == PozycjaBufora.TypZapytania.SQL_IMMEDIATE_SCALAR)
                wartosc = PobierzWartoscZapytania(typZapytania, zrodlo, trescZapytania, false);
            else
            {
                // In manual mode the source is never contacted here: the buffered value is
                // returned, or the localized text asking the user to recalculate the buffer when
                // there is none.
                if (MenadzerKonfiguracji.Instance.Consts.AktywnyTrybPracy.RodzajBufora == Managers.TrybyPracyClass.RodzajBuforaEnum.Reczny)
                {
                    wartosc = _bufor.PobierzWartosc(typZapytania, zrodlo, trescZapytania);
                    wartosc = wartosc ?? Lang("PrzeliczBufor");
                    return wartosc;
                }
                // With buffer kind Brak the buffer is neither read nor written, so wartosc stays
                // null and every call reaches the source.
                if (MenadzerKonfiguracji.Instance.Consts.AktywnyTrybPracy.RodzajBufora != Managers.TrybyPracyClass.RodzajBuforaEnum.Brak)
                    wartosc = _bufor.PobierzWartosc(typZapytania, zrodlo, trescZapytania);
                // Reached on a buffer miss, in Brak mode, or when the buffered value itself is
                // null.
                if (wartosc == null)
                {
                    var czas = DateTime.Now;
                    // Passing true lets PobierzWartoscZapytania disconnect certain Analysis
                    // Services connections after this single query.
                    wartosc = PobierzWartoscZapytania(typZapytania, zrodlo, trescZapytania, true);
                    var czasTrwania = DateTime.Now.Subtract(czas);
                    // Whatever PobierzWartoscZapytania returned is stored with its wall-clock
                    // duration, including null or the connection-problem text.
                    if (MenadzerKonfiguracji.Instance.Consts.AktywnyTrybPracy.RodzajBufora != Managers.TrybyPracyClass.RodzajBuforaEnum.Brak)
                        _bufor.ZapiszWartosc(typZapytania, zrodlo, trescZapytania, wartosc,czasTrwania);
                }
            }
            return wartosc;
        }

        /// <summary>
        /// Metoda wykonuje zapytanie modyfikujące dane we wskazanym źródle
        /// </summary>
        /// <param name="trescZapytania">Treść zapytania</param>
        public void WykonajZapytanieUpdate(IZrodlo zrodlo, string trescZapytania)
        {
            // Only ZrodloDanych and ZrodloModel sources run anything here; for other source kinds
            // the call only logs the query.
            if (zrodlo is ZrodloDanych)
            {
                var zrodloDanych = (ZrodloDanych)zrodlo;
                var serwer = (ISerwerDanych)zrodloDanych.Serwer;
                // An existing connection to the catalog is reused, and Polacz is tried only when
                // none exists; if that fails, nothing is executed and no error is raised.
                if (serwer.Polaczony(zrodlo.Katalog) || serwer.Polacz(zrodlo.Katalog))
                    serwer.ExecuteNonQuery(trescZapytania);
            }
            else if (zrodlo is ZrodloModel)
            {
                var zrodloModel = (ZrodloModel)zrodlo;
                var serwerDanych = (ISerwerDanych)((ZrodloModel)zrodlo).SerwerDanych;
                if (serwerDanych.Polaczony(zrodloModel.SerwerDanych_Katalog)||serwerDanych.Polacz(zrodloModel.SerwerDanych_Katalog))
                    serwerDanych.ExecuteNonQuery(trescZapytania);
            }
            // Logged after execution, unlike WykonajZapytanie, so a query whose execution throws
            // is not recorded.
            if (Managers.MenadzerKonfiguracji.Instance.Consts.Zaawansowane_zapisujZapytaniaDoPliku) ZapiszZapytanieDoPliku(zrodlo, trescZapytania);
        }

        /// <summary>
        /// Metoda dokonuje przeliczenia bufora.
        /// </summary>
        public void PrzeliczBufor()
        {
            // The recalculation runs on a new thread, and this method returns at once without
            // reporting the outcome.
            var thread = new Thread(DokonajPrzeliczeniaBufora);
            thread.Start();
        }

        /// <summary>
        /// Metoda dokonuje odświeżenia bufora.
        /// </summary>
        public bool OdswiezBufor()
        {
            // Runs on the caller's thread and returns the result of the chosen refresh path.
            return DokonajOdswiezeniaBufora();
        }

        /// <summary>
        /// Metoda kończy przeliczenia i zamyka połączenia z serwerami / źródłami danych.
        /// </summary>
        public void ZakonczPrzeliczanie()
        {
            // Disconnects the servers behind the workbook's data and cube sources, then every
            // registered data server, so a server may receive Rozlacz twice.
            foreach (var zrodlo in MenadzerKonfiguracji.Instance.PobierzListeZrodelSkoroszytu())
            {
                if(zrodlo is ZrodloDanych) ((ISerwerDanych)((ZrodloDanych)zrodlo).SerwerDanych).Rozlacz();
                if (zrodlo is ZrodloKostek) ((ISerwerKostek)((ZrodloKostek)zrodlo).SerwerKostek).Rozlacz();
            }
            foreach (var serwer in MenadzerKonfiguracji.Instance.ListaSerwerowDanych.Values)
                ((ISerwerDanych)serwer).Rozlacz();
        }

        /// <summary>
        /// Otwiera plik wykonanych zapytań
        /// </summary>
        public void OtworzPlikZapytan()
        {
            var nazwaPliku = Managers.MenadzerKonfiguracji.Instance.Consts.Zaawansowane_zapisujZapytaniaDoPliku_NazwaPliku;
            try
            {
                // An existing file is appended to rather than overwritten.
                _plikZapytan = !File.Exists(nazwaPliku) ? File.CreateText(nazwaPliku) : File.AppendText(nazwaPliku);
            }
            catch
            {
                // If the file cannot be opened, logging falls back to the open, write and close
                // path in ZapiszZapytanieDoPliku.
                _plikZapytan = null;
            }
        }

        /// <summary>
        /// Zamyka plik wykonanych zapytań
        /// </summary>
        public void ZamknijPlikZapytan()
        {
            // Errors from Close or Dispose are swallowed, and the finally block leaves the field
            // null in every case.
            if (_plikZapytan != null)
            {
                try
                {
                    _plikZapytan.Close();
                    _plikZapytan.Dispose();
                    _plikZapytan = null;
                }
                catch
                {
                    /* ignored */
                }
                finally
                {
                    _plikZapytan = null;
                }
            }

        }

        #region PrivateMethods
        /// <summary>
        /// Zapisuje wykonane zapytanie do pliku zapytań
        /// </summary>
        private void ZapiszZapytanieDoPliku(IZrodlo zrodlo, string trescZapytania)
        {
            // Serializes log writes coming from the background recalculation thread and from
            // callers of WykonajZapytanie.
            lock (this)
            {
                if (_plikZapytan != null)
                {
                    // Each entry has four lines: a localized timestamp, the connection string with
                    // its password masked, the query text and a blank separator.
                    _plikZapytan.WriteLine(Lang("DataWykonaniaZapytania", DateTime.Now.ToLongDateString() + " " + DateTime.Now.ToLongTimeString()));
                    _plikZapytan.WriteLine(MaskujHaslo(zrodlo.ConnectionString));
                    _plikZapytan.WriteLine(trescZapytania);
                    _plikZapytan.WriteLine();
                }
                else
                {
                    // With no open writer, the file is opened for this one entry and closed in the
                    // finally block, leaving the field null again afterwards.
                    var nazwaPliku = Managers.MenadzerKonfiguracji.Instance.Consts.Zaawansowane_zapisujZapytaniaDoPliku_NazwaPliku;
                    try
                    {
                        _plikZapytan = !File.Exists(nazwaPliku) ? File.CreateText(nazwaPliku) : File.AppendText(nazwaPliku);
                        _plikZapytan.WriteLine(Lang("DataWykonaniaZapytania", DateTime.Now.ToLongDateString() + " " + DateTime.Now.ToLongTimeString()));
                        _plikZapytan.WriteLine(MaskujHaslo(zrodlo.ConnectionString));
                        _plikZapytan.WriteLine(trescZapytania);
                        _plikZapytan.WriteLine();
                    }
                    catch(Exception exc)
                    {
                        // A failure to write is only logged, so the query itself still runs.
                        Log.Add(GetType(), LogObjects.Kategoria.Firma, exc.Message);
                    }
                    finally
                    {
                        try
                        {
                            if (_plikZapytan != null)
                            {
                                _plikZapytan.Close();
                                _plikZapytan.Dispose();
                            }
                        }
                        catch { }
                        _plikZapytan = null;
                    }
                }
            }
        }

        /// <summary>
        /// Ukrywa hasło w ciągu połączenia
        /// </summary>
        private static string MaskujHaslo(string connectionString)
        {
            // Null or empty strings are returned unchanged.
            if (string.IsNullOrEmpty(connectionString)) return connectionString;
            // Case-insensitive match of a whole-word Pwd or Password key; everything from the '='
            // up to the next ';' is replaced, and the key keeps its original spelling. For
            // example, "Server=a;Password = x1;" becomes "Server=a;Password=***;".
            return Regex.Replace(connectionString, @"(?i)\b(Pwd|Password)\s*=[^;]*", "$1=***");
        }

        /// <summary>
        /// Metoda wykonuje zapytanie
        /// </summary>
        /// <param name="typZapytania">Typ zapytania.</param>
        private object PobierzWartoscZapytania(PozycjaBufora.TypZapytania typZapytania, IZrodlo zrodlo, string trescZapytania, bool robRevert)
        {
            // The result is the query value, the localized connection-problem text, or null for
            // source kinds not listed below.
            object wartosc = null;
            var nieUdaloPolaczenie = Lang("WystapilProblemZPolaczeniemDoZrodla");
            // For ZrodloDanych the query type is ignored and ExecuteScalar is always used.
            if (zrodlo is ZrodloDanych)
            {
                var zrodloTmp = (ZrodloDanych)zrodlo;
                var serwer = (ISerwerDanych)zrodloTmp.Serwer;
                if (serwer.Polaczony(zrodloTmp.Katalog) || serwer.Polacz(zrodloTmp.Katalog))
                    wartosc = serwer.ExecuteScalar(trescZapytania);
                else
                    wartosc = nieUdaloPolaczenie;
                return wartosc;
            }
            if (zrodlo is ZrodloKostek)
            {
                var zrodloTmp = (ZrodloKostek)zrodlo;
                // Cube servers are checked without a catalog, but connect with the source's
                // catalog and true.
                if (zrodloTmp.SerwerKostek.Polaczony() || zrodloTmp.SerwerKostek.Polacz(zrodloTmp.Katalog, true))
                {
                    var wartoscTmp = zrodloTmp.SerwerKostek.ExecuteScalar(trescZapytania);
                    // With robRevert set, an Analysis Services server using other-user or prompted
                    // authorization is disconnected after the query; the value was already read,
                    // so it is still returned.
                    if (robRevert && zrodloTmp.SerwerKostek is Model.Serwery.SerwerKostekAnalysisServices)
                    {
                        var analysisServer = (Model.Serwery.SerwerKostekAnalysisServices)zrodloTmp.SerwerKostek;
                        if (analysisServer.Autoryzacja.TypAutoryzacji==TypAutoryzacjiOLAP.taInnyUzytkownik || analysisServer.Autoryzacja.TypAutoryzacji==TypAutoryzacjiOLAP.taAutoryzacjaZPytaniem)
                            analysisServer.Rozlacz();
                    }
                    wartosc = wartoscTmp;
                }
                else
                    wartosc = nieUdaloPolaczenie;
                return wartosc;
            }
            // For model sources the query type picks the server; enum values not handled in the
            // switch leave the result null.
            if (zrodlo is ZrodloModel)
            {
                var zrodloTmp = (ZrodloModel)zrodlo;
                switch (typZapytania)
                {
                    case PozycjaBufora.TypZapytania.OLAP:

                        // A missing KostkaOLAP is reported as the connection-problem text, not as
                        // an exception.
                        if (zrodloTmp.KostkaOLAP != null && (zrodloTmp.KostkaOLAP.SerwerKostek.Polaczony() || zrodloTmp.KostkaOLAP.SerwerKostek.Polacz(zrodloTmp.Katalog, true)))
                        {
                            var wartoscTmp = zrodloTmp.KostkaOLAP.SerwerKostek.ExecuteScalar(trescZapytania);
                            // Unlike the ZrodloKostek branch, any Analysis Services cube is
                            // disconnected here when robRevert is set, whatever its authorization
                            // type.
                            if (robRevert && zrodloTmp.KostkaOLAP.SerwerKostek is Model.Serwery.SerwerKostekAnalysisServices)
                                zrodloTmp.KostkaOLAP.SerwerKostek.Rozlacz();
                            wartosc = wartoscTmp;
                        }
                        else
                            wartosc = nieUdaloPolaczenie;
                        break;
                    case PozycjaBufora.TypZapytania.SQL:
                    case PozycjaBufora.TypZapytania.SQL_IMMEDIATE_SCALAR:
                        if (zrodloTmp.SerwerDanych.Polaczony(zrodloTmp.SerwerDanych_Katalog) || zrodloTmp.SerwerDanych.Polacz(zrodloTmp.SerwerDanych_Katalog))
                            wartosc = zrodloTmp.SerwerDanych.ExecuteScalar(trescZapytania);
                        else
                            wartosc = nieUdaloPolaczenie;
                        break;
                    case PozycjaBufora.TypZapytania.SQL_IMMEDIATE_NONQUERY:
                        if (zrodloTmp.SerwerDanych.Polaczony(zrodloTmp.SerwerDanych_Katalog) || zrodloTmp.SerwerDanych.Polacz(zrodloTmp.SerwerDanych_Katalog))
                            wartosc = zrodloTmp.SerwerDanych.ExecuteNonQuery(trescZapytania);
                        else
                            wartosc = nieUdaloPolaczenie;
                        break;
                }
                return wartosc;
            }
            return null;
        }

        /// <summary>
        /// Metoda dokonuje odświeżenia bufora
        /// </summary>
        private bool DokonajOdswiezeniaBufora()
        {
            // The web service path is taken only when three conditions hold: the buffer is manual,
            // the active mode enables the web service, and its configuration reports it as
            // available.
            if (MenadzerKonfiguracji.Instance.Consts.AktywnyTrybPracy.RodzajBufora == Managers.TrybyPracyClass.RodzajBuforaEnum.Reczny && MenadzerKonfiguracji.Instance.Consts.AktywnyTrybPracy.UzyjWebService &&
                MenadzerKonfiguracji.Instance.WebServiceConfig.Dostepny)
                return DokonajPrzeliczeniaOdswiezeniaBuforaWS(false);
            return DokonajPrzeliczeniaOdswiezeniaBufora(false);
        }

        /// <summary>
        /// Metoda dokonuje przeliczenia bufora
        /// </summary>
        private void DokonajPrzeliczeniaBufora()
        {
            // Uses the same selection as DokonajOdswiezeniaBufora, but passes true so the buffer
            // is cleared and the workbook fully recalculated first.
            if (MenadzerKonfiguracji.Instance.Consts.AktywnyTrybPracy.RodzajBufora == Managers.TrybyPracyClass.RodzajBuforaEnum.Reczny && MenadzerKonfiguracji.Instance.Consts.AktywnyTrybPracy.UzyjWebService &&
                MenadzerKonfiguracji.Instance.WebServiceConfig.Dostepny)
                DokonajPrzeliczeniaOdswiezeniaBuforaWS(true);
            else
                DokonajPrzeliczeniaOdswiezeniaBufora(true);
        }

        /// <summary>
        /// Metoda dokonuje przeliczenia/odświeżenia bufora
        /// </summary>
        private bool DokonajPrzeliczeniaOdswiezeniaBufora(bool przelicz)
        {
            // A full recalculation cannot run while a cell is being edited, so the user sees an
            // error and false is returned; a refresh skips this check.
            if (przelicz && ModulStartowy.Connector.IsInEditMode())
            {
                Lib.Komunikaty.ShowError(Lang("NieJestMozliwePrzeliczenieBuforaEdycjaKomorki"), null, true);
                return false;
            }
            // Maximum starts at 0 and is totalled from the pending entries below. Canceled is
            // honoured only in refresh mode.
            var postepOperacji = new PostepOperacji(!przelicz)
            {
                Minimum = 0,
                Maximum = 0,
                Value = 0,
                Opis = Lang("WyszukiwanieKomorekWymagajacychPrzeliczenia")
            };
            postepOperacji.Show();
            // This window lives on the working thread, so DoEvents lets it paint before the long
            // work begins.
            Application.DoEvents();
            if (przelicz)
            {
                // The buffer is emptied before the timed full calculation, so the unevaluated
                // entries fetched next come from this fresh calculation.
                _bufor.WyczyscBufor();
                var theTimer = MenadzerCzasowWykonania.Instance.Start("CalculateFull");
                ModulStartowy.Connector.CalculateFull();
                MenadzerCzasowWykonania.Instance.Stop(theTimer);
            }
            // Pending entries are grouped by source; each key maps to a list of that source's
            // entries.
            var pozycjeDoPrzeliczenia = _bufor.PobierzNieprzeliczone();
            foreach (var zrodlo in pozycjeDoPrzeliczenia.Keys)
                postepOperacji.Maximum += pozycjeDoPrzeliczenia[zrodlo].Count;
            var anulowanoIloscPozycjiZbufora = false;
            var przeliczono = false;
            foreach (var zrodlo in pozycjeDoPrzeliczenia.Keys)
            {
                // One-based, so the comparison with iloscPozycji is true only for the last entry
                // of each source; that entry's query may close an Analysis Services connection.
                var ktoraPozycja = 1;
                var iloscPozycji = pozycjeDoPrzeliczenia[zrodlo].Count;
                foreach (var pozycjaBufora in pozycjeDoPrzeliczenia[zrodlo])
                {
                    var czasStart = DateTime.Now;
                    if (przelicz)
                    {
                        pozycjaBufora.Wartosc = PobierzWartoscZapytania(pozycjaBufora.Typ, zrodlo, pozycjaBufora.Zapytanie, ktoraPozycja == iloscPozycji);
                        przeliczono = true;
                    }
                    else
                    {
                        // In refresh mode a pending cancel also forces robRevert. For example, if
                        // cancel is noticed after entry 3 of 10, entry 4 is still queried with a
                        // disconnect, gets its value and time, but breaks out below before being
                        // marked evaluated.
                        pozycjaBufora.Wartosc = PobierzWartoscZapytania(pozycjaBufora.Typ, zrodlo, pozycjaBufora.Zapytanie, ktoraPozycja == iloscPozycji ? true : anulowanoIloscPozycjiZbufora);
                        przeliczono = true;
                    }
                    pozycjaBufora.CzasPrzeliczania = DateTime.Now.Subtract(czasStart);
                    if (!przelicz && anulowanoIloscPozycjiZbufora) break;
                    // A null result becomes the localized no-data text, while the
                    // connection-problem text is kept as is.
                    if (pozycjaBufora.Wartosc == null) pozycjaBufora.Wartosc = Lang("BrakDanych");
                    pozycjaBufora.WartoscNieprzeliczona = false;
                    postepOperacji.Value++;
                    // Text and repaint are updated only every 10 entries. With 25 entries the last
                    // count shown is 20/25 until the final message replaces it.
                    if(postepOperacji.Value%10==0)
                    {
                        postepOperacji.Opis = string.Format(Lang("PrzeliczanieBufora"), postepOperacji.Value, postepOperacji.Maximum);
                        postepOperacji.Invalidate();
                        Application.DoEvents();
                    }
                    ktoraPozycja++;
                    // Cancellation is checked after each entry, and only when refreshing.
                    if (!przelicz && postepOperacji.Canceled) anulowanoIloscPozycjiZbufora = true;
                }
                // After each source, its server is disconnected; model sources use their cube
                // server.
                if (zrodlo is ZrodloDanych) ((ISerwerDanych)((ZrodloDanych)zrodlo).SerwerDanych).Rozlacz();
                if (zrodlo is ZrodloKostek) ((ISerwerKostek)((ZrodloKostek)zrodlo).SerwerKostek).Rozlacz();
                if (zrodlo is ZrodloModel) ((ISerwerKostek)((ZrodloModel)zrodlo).SerwerKostek).Rozlacz();
                // A cancel also stops the remaining sources.
                if (!przelicz && anulowanoIloscPozycjiZbufora) break;
            }
            postepOperacji.Opis = Lang("WstawianieWartosciDoKomorek");
            postepOperacji.Invalidate();
            Application.DoEvents();
            //Odświeżenie skoroszytu musi się wykonać na tym samym wątku, co dokonywanie odczytu, bo wątek odczytujący połączony jest z modelem MD. Podobnie jak ModelExcel
            if (przelicz && przeliczono)
            {
                if(ModulStartowy.Connector.NotInEditMode()) ModulStartowy.Connector.CalculateFull();
                else
                    Lib.Komunikaty.ShowInfo(Lang("NieJestMozliwePrzeliczenieSkoroszytuEdycjaKomorki"));
            }
            postepOperacji.Close();
            postepOperacji.Dispose();
            // False when nothing was pending, which also skips the workbook refresh above.
            return przeliczono;
        }

        /// <summary>
        /// Web-service variant: the work runs on a thread handed to PostepOperacji, while this
        /// caller waits on the modal dialog. It returns true whatever the outcome, unless the
        /// edit-mode check fails.
        /// </summary>
        private bool DokonajPrzeliczeniaOdswiezeniaBuforaWS(bool przelicz)
        {
            if (przelicz && ModulStartowy.Connector.IsInEditMode())
            {
                Lib.Komunikaty.ShowError(Lang("NieJestMozliwePrzeliczenieBuforaEdycjaKomorki"), null, true);
                return false;
            }
            var postepOperacji = new PostepOperacji(!przelicz)
            {
                Minimum = 0,
                Maximum = 0,
                Value = 0,
                Opis = Lang("WyszukiwanieKomorekWymagajacychPrzeliczenia"),
                Thread = new Thread(DokonajPrzeliczeniaOdswiezeniaBuforaWS_Thread)
            };
            // The order of the elements must match the unpacking in
            // DokonajPrzeliczeniaOdswiezeniaBuforaWS_Thread: the flag first, then the window.
            postepOperacji.ThreadParameters = new object[2] { przelicz, postepOperacji };
            // ShowDialog blocks this caller until the window closes.
            postepOperacji.ShowDialog();
            return true;
        }

        private void DokonajPrzeliczeniaOdswiezeniaBuforaWS_Thread(object parameters)
        {
            var przelicz = (bool)((object[])parameters)[0];
            PostepOperacji postepOperacji = (PostepOperacji)((object[])parameters)[1];
            // Unlike the local path, there is no timer and no edit-mode check before this
            // calculation.
            if (przelicz)
            {
                _bufor.WyczyscBufor();
                ModulStartowy.Connector.CalculateFull();
            }
            var pozycjeDoPrzeliczenia = _bufor.PobierzNieprzeliczone();
            // With nothing pending, the window is ended straight away and no workbook refresh
            // happens.
            if (pozycjeDoPrzeliczenia.Count <= 0)
            {
                postepOperacji.End();
                return;
            }
            foreach (var zrodlo in pozycjeDoPrzeliczenia.Keys)
                postepOperacji.Maximum += pozycjeDoPrzeliczenia[zrodlo].Count;
            postepOperacji.Opis = Lang("WysylamZapytaniaDoWebService");
            Application.DoEvents();
            var anulowanoIloscPozycjiZbufora = false;
            // The batch size comes from the web service; zero or less is treated as a failed
            // connection and ends the operation.
            var iloscZapytan = MenadzerWebServicePrzeliczanie.Instancja.PobierzRozmiarPaczki();
            if (iloscZapytan <= 0)
            {
                postepOperacji.Opis = Lang("PolaczenieZWSNiePowiodloSie");
                Log.Add(GetType(), LogObjects.Kategoria.UdostepnianiePrzeliczanieDanychOBszarach, "Połączenie z WS nie powiodło się na etapie pobierania rozmiaru paczki");
                postepOperacji.End();
                return;
            }
            foreach (var zrodlo in pozycjeDoPrzeliczenia.Keys)
            {
                // The source's connection string is sent with each batch so the web service can
                // reach the same data.
                var connStringFromI = zrodlo.ConnectionString;
                var ktoraPozycja = 0;
                postepOperacji.Opis = string.Format(Lang("PrzeliczanieBufora"), postepOperacji.Value, postepOperacji.Maximum);
                Application.DoEvents();
                var pozycjeBufora = pozycjeDoPrzeliczenia[zrodlo];
                // Batches are sent until all entries of the source are covered or the user
                // cancels, in both modes.
                while (ktoraPozycja < pozycjeBufora.Count && !postepOperacji.Canceled)
                {
                    // Marks the batch's first index, so responses can be mapped back to entries by
                    // position.
                    var przeliczanaPozycja = ktoraPozycja;
                    var paczkaZapytan = new List<string>();
                    var iterator = 0;
                    // Collects up to iloscZapytan queries. With 25 entries and batch size 10, the
                    // batches cover indexes 0-9, 10-19 and 20-24, and iterator ends at 10, 10 and
                    // 5.
                    for (iterator = 0; iterator < iloscZapytan && ktoraPozycja < pozycjeBufora.Count && !postepOperacji.Canceled; iterator++)
                    {
                        var pozycjaBufora = pozycjeBufora[ktoraPozycja];
                        paczkaZapytan.Add(pozycjaBufora.Zapytanie);
                        ktoraPozycja++;
                    }
                    try
                    {
                        // Drops empty User ID and Pwd pairs and one trailing semicolon, so "Data
                        // Source=x;User ID=;Pwd=;" becomes "Data Source=x". Repeating this on
                        // later batches changes nothing.
                        connStringFromI = connStringFromI.Replace("User ID=;", "").Replace("Pwd=;", "");
                        if (connStringFromI.EndsWith(";")) connStringFromI = connStringFromI.Substring(0, connStringFromI.Length - 1);
                        // The whole batch is typed from the source's first entry: 'm' for OLAP and
                        // 's' for everything else.
                        var odpowiedzWebService = MenadzerWebServicePrzeliczanie.Instancja.WyslijZapytania(pozycjeBufora[0].Typ == PozycjaBufora.TypZapytania.OLAP ? 'm' : 's', connStringFromI, paczkaZapytan);
                        // A null response aborts everything: later sources stay unevaluated and no
                        // workbook refresh happens.
                        if (odpowiedzWebService == null)
                        {
                            postepOperacji.Opis = Lang("NiePowiadloSiePobranieOdpowiedziZWebService");
                            Log.Add(GetType(), LogObjects.Kategoria.UdostepnianiePrzeliczanieDanychOBszarach,
                                "Nie powiodło się pobieranie odpowiedzi z WebService.\nAdres: " +
                                MaskujHaslo(connStringFromI) + "\nTyp zapytań: " +
                                (pozycjeBufora[0].Typ == PozycjaBufora.TypZapytania.OLAP ? 'm' : 's') + "\n");
                            postepOperacji.End();
                            return;
                        }
                        // Responses fill entries in order from the batch start. A value that Conv
                        // turns into something other than Double.MinValue is stored as a double;
                        // anything else is stored as returned.
                        foreach (var zwrocona in odpowiedzWebService)
                        {
                            pozycjeBufora[przeliczanaPozycja].WartoscNieprzeliczona = false;
                            var tmpDouble = Conv.ToDouble(zwrocona);
                            if (tmpDouble != Double.MinValue)
                                pozycjeBufora[przeliczanaPozycja].Wartosc = tmpDouble;
                            else
                                pozycjeBufora[przeliczanaPozycja].Wartosc = zwrocona;
                            przeliczanaPozycja++;
                        }
                        // Progress advances by the number of queries sent, not by the number of
                        // responses received.
                        postepOperacji.Value += iterator;
                        postepOperacji.Opis = string.Format(Lang("PrzeliczanieBufora"), postepOperacji.Value, postepOperacji.Maximum);
                        Application.DoEvents();
                    }
                    catch (Exception exc)
                    {
                        // A failed batch is only logged. Its entries stay unevaluated, and since
                        // ktoraPozycja has already moved past them, the loop goes on with the next
                        // batch.
                        Log.Add(GetType(), LogObjects.Kategoria.UdostepnianiePrzeliczanieDanychOBszarach, exc.Message);
                        continue;
                    }
                }
                if (!przelicz && anulowanoIloscPozycjiZbufora) break;
            }
            postepOperacji.Opis = Lang("WstawianieWartosciDoKomorek");
            //Odświeżenie skoroszytu musi się wykonać na tym samym wątku, co dokonywanie odczytu, bo wątek odczytujący połączony jest z modelem MD. Podobnie jak ModelExcel
            if (przelicz)
            {
                // Runs the second full calculation that writes the buffered values into cells,
                // unless a cell is being edited.
                if (ModulStartowy.Connector.NotInEditMode()) ModulStartowy.Connector.CalculateFull();
                else
                    Lib.Komunikaty.ShowInfo(Lang("NieJestMozliwePrzeliczenieSkoroszytuEdycjaKomorki"));
            }
            // Every path that returns normally calls End on the progress window.
            postepOperacji.End();
        }
        #endregion

        #region Subclasses
        /// <summary>
        /// Pairs a source with its buffer entries.
        /// </summary>
        private class BackgroundWorkerArgument
        {
            public IZrodlo Zrodlo { get; set; }
            public List<PozycjaBufora> PozycjeBufora { get; set; }
        }
        #endregion
    }
}
