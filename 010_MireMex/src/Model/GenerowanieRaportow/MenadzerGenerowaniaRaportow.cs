/*
 * Turns the active Excel pivot table into worksheet formulas and records what each header cell
 * means. Init, OdczytajZrodloTabeliPrzestawnej, OdczytajModel and OdczytajTabelePrzestawna fill
 * the protected fields that later steps read: the pivot, its linked source, the model, and the
 * five pivot areas with coordinate offsets. The two GenerujSekcje methods walk the row and column
 * header areas, filling buffers with ELEMENT formulas or raw values and parsing each item into a
 * WartoscKostki. The ZbudujListe methods turn those headers into one hierarchy path per value-area
 * row and column. GenerujPodsumowania uses those paths to write SUM formulas wherever one header
 * directly contains others.
 */
using System;
using System.Collections.Generic;

using ExcelConnector;
using Lib;
using Lib.LogObjects;
using MireMex.Managers;
using MireMex.Model.DaneSkoroszytu;
using MireMex.Model.Zrodla;

namespace MireMex.Model.GenerowanieRaportow
{
    using DaneSkoroszytu = MireMex.Model.DaneSkoroszytu.DaneSkoroszytu;
    /// <summary>
    /// All state of one conversion lives in the protected fields below, which the protected steps
    /// pass to each other. The wartosciWierszowe and wartosciKolumnowe dictionaries are created
    /// once with the instance, are never cleared, and are filled with Add. Dictionary.Add throws on
    /// a repeated key, so each ZbudujListe method can run only once per instance.
    /// </summary>
    abstract class MenadzerGenerowaniaRaportow : MultilangClass
    {
        #region Protected classes
        /// <summary>
        /// Parsed form of one pivot item unique name: the bracketed name parts split into
        /// attribute, hierarchy and dimension, plus the member value path. Row and Col hold the
        /// shifted sheet position of the cell the name came from.
        /// </summary>
        protected class WartoscKostki
        {
            private int row;
            private int col;
            private string nazwaWymiaru;
            private string nazwaHierarchi;
            private string nazwaAtrybutu;
            private List<string> listaWartosci;

            public int Row { get { return row; } }
            public int Col { get { return col; } }

            public string NazwaWymiaru { get { return nazwaWymiaru; } }
            public string NazwaHierarchi { get { return nazwaHierarchi; } }
            public string NazwaAtrybutu { get { return nazwaAtrybutu; } }
            public List<string> ListaWartosci { get { return listaWartosci; } }

            /// <summary>
            /// The comparison key used by the ZbudujListe methods to tell whether two headers
            /// belong to the same hierarchy. The parts are joined as attribute, hierarchy,
            /// dimension, so the parts of "[A].[B].[C].&amp;[1]" come out as "[C].[B].[A]".
            /// </summary>
            public string PelnaNazwaHierarchi
            {
                get { return "[" + nazwaAtrybutu + "].[" + nazwaHierarchi + "].[" + nazwaWymiaru + "]"; }
            }

            /// <summary>
            /// Splits the name into bracketed tokens. Tokens starting with "&amp;" become values
            /// and the rest become name parts. When no "&amp;" token exists, the last name part
            /// becomes the value. Brackets are then stripped, and the name parts are assigned by
            /// count. Example: "[Produkt].[Kat].[Kat].&amp;[12]" gives name parts "[Produkt]",
            /// "[Kat]", "[Kat]" and the value "12". A model is passed only for items of the
            /// business model, and with exactly one value it replaces that value by its parent
            /// chain.
            /// </summary>
            public WartoscKostki(int _row, int _col, string _wartosc, Model _model)
            {
                row = _row;
                col = _col;

                List<string> nazwyElementow = new List<string>();
                List<string> listaWartosci = new List<string>();

                //------------------------------------------------------------
                // splitujemy nazwę na krotki [element]
                if (!string.IsNullOrEmpty(_wartosc))
                {
                    _wartosc = _wartosc.Trim();
                    // Each pass cuts one token up to its closing bracket. A "]]" inside a name is
                    // an escaped bracket and does not end the token. Example: for "[a]]b].[c]" the
                    // first search finds index 2, sees a second "]", resumes at index 4 and stops
                    // at 5, so the token is "[a]]b]".
                    while (_wartosc != "")
                    {
                        int i = _wartosc.IndexOf("]", 0);
                        for (; i > -1 && _wartosc.Length > i + 1 && _wartosc[i + 1] == ']'; i = _wartosc.IndexOf("]", i + 2))
                        {
                            //powtarzamy szukanie ']' pomijając ']]'
                        }
                        string e = _wartosc.Substring(0, i + 1);

                        // Tokens after the first keep the "." separator in front, so it is removed
                        // before the "&" test. The "&" itself is dropped here, and the value's
                        // brackets are removed further down.
                        if (e.StartsWith("."))
                            e = e.Substring(1);
                        if (e.StartsWith("&"))
                            listaWartosci.Add(e.Substring(1));
                        else
                            nazwyElementow.Add(e);
                        _wartosc = _wartosc.Substring(i + 1);
                    }
                }

                //jeżeli nei ma &WARTOSC to jako wartośc traktujemy ostatnia nazwę
                if (listaWartosci.Count == 0 && nazwyElementow.Count > 0)
                {
                    // Example: "[Measures].[Sprzedaz]" has no "&" token, so "[Sprzedaz]" moves to
                    // the values and becomes "Sprzedaz". The single name part left is
                    // "[Measures]", which the ZbudujListe methods recognise through NazwaAtrybutu.
                    listaWartosci.Add(nazwyElementow[nazwyElementow.Count - 1]);
                    nazwyElementow.RemoveAt(nazwyElementow.Count - 1);
                }

                // usuwamy obramowanie [] ze wszystkich wartości i zmieniamy ']]' na ']'
                for (int i = 0; i < listaWartosci.Count; i++)
                {
                    string v = listaWartosci[i];
                    if (v.StartsWith("&"))
                        v = v.Substring(1);
                    if (v.StartsWith("[") && v.EndsWith("]"))
                        v = v.Substring(1, v.Length - 2);
                    // Only values get "]]" turned back into "]". Name parts keep the escaped form
                    // and are only stripped of their outer brackets below.
                    listaWartosci[i] = v.Replace("]]", "]");
                }

                // With one or two name parts they fill attribute, then hierarchy, in order. With
                // three or more, the first three are taken in reverse: the third becomes the
                // attribute and the first becomes the dimension. Parts beyond the third are
                // ignored.
                if (nazwyElementow.Count == 0)
                {
                    nazwaAtrybutu = "";
                    nazwaHierarchi = "";
                    nazwaWymiaru = "";
                }
                else if (nazwyElementow.Count == 1)
                {
                    nazwaAtrybutu = nazwyElementow[0].Substring(1, nazwyElementow[0].Length - 2);
                    nazwaHierarchi = "";
                    nazwaWymiaru = "";
                }
                else if (nazwyElementow.Count == 2)
                {
                    nazwaAtrybutu = nazwyElementow[0].Substring(1, nazwyElementow[0].Length - 2);
                    nazwaHierarchi = nazwyElementow[1].Substring(1, nazwyElementow[1].Length - 2);
                    nazwaWymiaru = "";
                }
                else
                {
                    nazwaAtrybutu = nazwyElementow[2].Substring(1, nazwyElementow[2].Length - 2);
                    nazwaHierarchi = nazwyElementow[1].Substring(1, nazwyElementow[1].Length - 2);
                    nazwaWymiaru = nazwyElementow[0].Substring(1, nazwyElementow[0].Length - 2);
                }

                //------------------------------------------------------------
                // Jeżeli mamy Modele biznesowe i odczytana wartość trafiła w obiekt modeli biznesowych, tworzymy uproszczoną hierarchi bazującą na rodzicach modelu biznesowego
                if (_model != null && listaWartosci.Count == 1)
                {
                    // The business-model lookup runs only with a model and a single value. If an
                    // object is found, its Wartosc and those of all its parents are inserted at
                    // the front, so the list runs root first. Example: an object "C" under "B"
                    // under root "A" gives the values "A", "B", "C". When nothing is found, the
                    // parsed list is kept.
                    ModelBiznesowyObiekt mbo = _model.ZnadzObiektModeluBiznesowegoRekurencyjnie(null, listaWartosci[0]);
                    if (mbo != null)
                    {
                        this.listaWartosci = new List<string>();
                        while (mbo != null)
                        {
                            this.listaWartosci.Insert(0, mbo.Wartosc);
                            mbo = mbo.ObiektNadrzedny;
                        }
                    }
                    else
                        this.listaWartosci = listaWartosci;
                }
                else
                    this.listaWartosci = listaWartosci;
            }

            /// <summary>
            /// Same parsing without the business-model expansion.
            /// </summary>
            public WartoscKostki(int _row, int _col, string _wartosc)
                : this(_row, _col, _wartosc, null)
            {
            }

            /// <summary>
            /// Used when only the parsed name matters. int.MinValue in Row and Col marks the lack
            /// of a cell position.
            /// </summary>
            public WartoscKostki(string _wartosc)
                : this(int.MinValue, int.MinValue, _wartosc, null)
            {
            }

            /// <summary>
            /// Joins the values with "|" after the position. Example: row 3, col 5, values "A" and
            /// "B" give "[3:5] A|B".
            /// </summary>
            public override string ToString()
            {
                string wartosc = "";
                foreach (string v in listaWartosci)
                    wartosc += (wartosc == "" ? "" : "|") + v;
                return string.Format("[{0}:{1}] {2}", row, col, wartosc);
            }
        }

        /// <summary>
        /// Tree node with a parent link, a child list created empty, a level number, a hierarchy
        /// name and a value. The two methods below count and collect the leaves of the subtree.
        /// </summary>
        protected class ElementWymiaruTP
        {
            private ElementWymiaruTP elementNadrzedny;
            private List<ElementWymiaruTP> elementyPodrzedne;
            private int poziomTP;
            private string nazwaHierarchii;
            private string wartosc;

            public ElementWymiaruTP ElementNadrzedny { get { return elementNadrzedny; } }
            public List<ElementWymiaruTP> ElementyPodrzedne { get { return elementyPodrzedne; } }
            public int PoziomTP { get { return poziomTP; } }
            public string NazwaHierarchii { get { return nazwaHierarchii; } }
            public string Wartosc { get { return wartosc; } }

            public ElementWymiaruTP(ElementWymiaruTP _elementNadrzedny, int _poziomTP, string _nazwaHierarchii, string _wartosc)
            {
                elementNadrzedny = _elementNadrzedny;
                poziomTP = _poziomTP;
                nazwaHierarchii = _nazwaHierarchii;
                wartosc = _wartosc;
                elementyPodrzedne = new List<ElementWymiaruTP>();
            }

            /// <summary>
            /// Depth-first, left to right. A node without children returns itself. Example: a root
            /// with children X (children X1, X2) and Y returns X1, X2, Y.
            /// </summary>
            public List<ElementWymiaruTP> ZbierzLiscie()
            {
                List<ElementWymiaruTP> liscie = new List<ElementWymiaruTP>();
                if (elementyPodrzedne.Count > 0)
                {
                    foreach (ElementWymiaruTP ewp in elementyPodrzedne)
                        liscie.AddRange(ewp.ZbierzLiscie());
                }
                else
                    liscie.Add(this);
                return liscie;
            }

            /// <summary>
            /// Counts leaves, not nodes. The tree from the example above gives 3, and a lone node
            /// gives 1.
            /// </summary>
            public int ZliczIloscElementow()
            {
                if (elementyPodrzedne.Count == 0)
                    return 1;
                else
                {
                    int suma = 0;
                    foreach (ElementWymiaruTP ewp in elementyPodrzedne)
                        suma += ewp.ZliczIloscElementow();
                    return suma;
                }
            }
        }
        #endregion

        /// <summary>
        /// Tells whether measure headers sit in the row area or the column area. This decides which
        /// summary pass in GenerujPodsumowania runs first.
        /// </summary>
        public enum PolozenieMiar
        {
            Wiersze,
            Kolumny
        }

        #region Protected fields
        /// <summary>
        /// Set by Init from the active workbook, sheet and pivot table. Every later step reads
        /// them.
        /// </summary>
        protected object pivotWorkbook;
        protected object pivotWorksheet;
        protected string pivotWorksheetName;
        protected object pivotTable;
        /// <summary>
        /// X is used as the column and Y as the row when the offsets are derived in
        /// OdczytajTabelePrzestawna.
        /// </summary>
        protected System.Drawing.Point pivotLocation;

        protected List<string> atrybutyWymiarowFiltrowane;

        protected string nazwaZrodla;
        protected IZrodlo zrodlo;
        protected Model model;
        protected ZmapowanyMireMex zmapowanyMireMex;
        protected DaneSkoroszytu daneSkoroszytu;

        /// <summary>
        /// Reset to zero each time OdczytajModel succeeds.
        /// </summary>
        protected int kolejnyNumerKomorki = 0;
        /// <summary>
        /// The five pivot areas. Each is null when the connector returns none, and the header
        /// methods skip a null area. Dane holds the area's cell values.
        /// </summary>
        protected ObszarTabeliPrzestawnej otpFiltry;
        protected ObszarTabeliPrzestawnej otpKolumny;
        protected ObszarTabeliPrzestawnej otpMiary;
        protected ObszarTabeliPrzestawnej otpWartosci;
        protected ObszarTabeliPrzestawnej otpWiersze;

        protected List<WartoscKostki> WartosciFiltrow = null;
        /// <summary>
        /// Indexed like the row and column areas themselves. An entry stays null where the cell
        /// holds no pivot item, or where the column deduplication cleared it.
        /// </summary>
        protected WartoscKostki[,] WartosciNaglowkowWierszy = null;
        protected WartoscKostki[,] WartosciNaglowkowKolumn = null;

        /// <summary>
        /// Added to sheet coordinates so that the filter area's top-left cell, or the pivot
        /// location when there are no filters, becomes row 1, column 1. Header positions and SUM
        /// ranges use these shifted coordinates.
        /// </summary>
        protected int dxCol = 0;
        protected int dxRow = 0;

        /// <summary>
        /// Stays Kolumny unless a non-empty measure header is found in the row area. A measure in
        /// the column area sets it back.
        /// </summary>
        protected PolozenieMiar polozenieMiar = PolozenieMiar.Kolumny;
        protected object[,] buforFiltrow = null;
        /// <summary>
        /// Must hold an array the size of the values area before GenerujPodsumowania copies it into
        /// the result.
        /// </summary>
        protected object[,] buforWartosci = null;
        protected object[,] buforWierszy = null;
        protected object[,] buforKolumn = null;

        /// <summary>
        /// Running stacks of the headers in effect while the ZbudujListe methods walk down the rows
        /// or across the columns. They are never reset, so state carries over between lines.
        /// </summary>
        protected List<WartoscKostki> aktualneWartosciWierszowe = new List<WartoscKostki>();
        protected List<WartoscKostki> aktualneWartosciKolumnowe = new List<WartoscKostki>();
        /// <summary>
        /// Key 0 is the first row or column of the values area. A line that brings no header change
        /// reuses its predecessor's list object, so several keys can share one list.
        /// </summary>
        protected Dictionary<int, List<WartoscKostki>> wartosciWierszowe = new Dictionary<int, List<WartoscKostki>>();
        protected Dictionary<int, List<WartoscKostki>> wartosciKolumnowe = new Dictionary<int, List<WartoscKostki>>();
        #endregion

        #region Public methods
        public abstract bool Zamien();
        #endregion

        #region Protected methods
        /// <summary>
        /// Removes the mapped entry that OdczytajModel registered, if there is one, closes the
        /// progress window and turns screen updating back on. It always returns false, so a caller
        /// can end with its result.
        /// </summary>
        protected bool Clean(PostepOperacji po)
        {
            if ((zmapowanyMireMex != null) && (daneSkoroszytu != null))
                daneSkoroszytu.UsunZmapowanyMireMex(zmapowanyMireMex.HashSwiataZmiennych);

            po.Close();
            ModulStartowy.Connector.ScreenUpdating(true);

            return false;
        }

        /// <summary>
        /// Fails with an error message when no pivot table is active. Nothing else depends on the
        /// sheet at this point.
        /// </summary>
        protected bool Init()
        {
            pivotWorkbook = ModulStartowy.Connector.GetActiveWorkBook();

            pivotWorksheet = ModulStartowy.Connector.GetActiveWorkSheet();
            pivotWorksheetName = ModulStartowy.Connector.GetWorkSheetName(pivotWorksheet);

            pivotTable = ModulStartowy.Connector.PobierzAktywnaTabelePrzestawna();
            if (pivotTable == null)
            {
                Komunikaty.ShowError(Lang("WskazTabeleDoZamiany"));
                return false;
            }
            pivotLocation = ModulStartowy.Connector.PobierzPolozenieTabeliPrzestawnej(pivotTable);

            atrybutyWymiarowFiltrowane = new List<string>();
            return true;
        }

        /// <summary>
        /// Resolves the configured source named in the pivot tag. When tylkoModel is set, only a
        /// Model source is accepted; otherwise LocalCube, AnalysisServices and Model are accepted.
        /// Each failure shows its own message and returns false.
        /// </summary>
        protected bool OdczytajZrodloTabeliPrzestawnej(bool tylkoModel)
        {
            string tagTP = ModulStartowy.Connector.GetPivotTableTagFromPivotTable(pivotTable);
            if (tagTP == null)
            {
                Komunikaty.ShowError(Lang("TabelaPrzestawnaNieJestZrodlemXelfina"));
                return false;
            }
            // The name is the trimmed text after the first "|". Example: "x| Sprzedaz " gives
            // "Sprzedaz". Without a "|", IndexOf returns -1, so the whole trimmed tag is used.
            nazwaZrodla = tagTP.Substring(tagTP.IndexOf('|') + 1).Trim();
            if (nazwaZrodla == null || nazwaZrodla == "")
            {
                Komunikaty.ShowError(Lang("TabelaPrzestawnaNieJestZrodlemXelfina"));
                return false;
            }

            zrodlo = MenadzerKonfiguracji.Instance.PobierzZrodloSkoroszytu(nazwaZrodla);
            if (zrodlo == null)
            {
                Komunikaty.ShowError(Lang("NieZnalezionoZrodlaPowiazanegoZTabela", nazwaZrodla));
                return false;
            }
            if (tylkoModel)
            {
                if (zrodlo.TypZrodla != TypZrodla.Model)
                {
                    Komunikaty.ShowError(Lang("ZrodloPowiazaneZTabelaNieJestModelem", nazwaZrodla));
                    return false;
                }
            }
            else
            {
                if (zrodlo.TypZrodla != TypZrodla.LocalCube && zrodlo.TypZrodla != TypZrodla.AnalysisServices && zrodlo.TypZrodla != TypZrodla.Model)
                {
                    Komunikaty.ShowError(Lang("TabelaPrzestawnaNieJestPowiazanaZeZrodlemXelfina", nazwaZrodla));
                    return false;
                }
            }
            return true;
        }

        protected bool OdczytajModel(bool utworzZmapowanyMireMex)
        {
            model = null;
            try
            {
                // A source that is not a ZrodloModel makes the cast throw. That exception, like
                // any from PobierzModel, is logged and leaves model null, which reports the error
                // below.
                model = ((ZrodloModel)zrodlo).PobierzModel();
            }
            catch (Exception ex)
            {
                Log.Add(GetType(), Kategoria.Exception, "Nie udało się pobranie modelu ze źródła", ex);
            }

            if (model == null)
            {
                Komunikaty.ShowError(Lang("NieUdaloSieOdczytacDanychModeluPowiazanegoZTabela", nazwaZrodla));
                return false;
            }
            // The workbook data is read even when no mapped entry is created. Clean later uses it
            // to remove the entry.
            daneSkoroszytu = MenadzerDanychSkoroszytu.Instance.Odczytaj(pivotWorkbook);
            if (utworzZmapowanyMireMex)
            {
                // The new entry takes the workbook data's KolejnyHash and is stored under its
                // HashSwiataZmiennych. Clean removes it under that same key.
                zmapowanyMireMex = new ZmapowanyMireMex(model.SerwerDanych, model.KostkaOLAP, model.Identyfikator, model.Nazwa, model.OpisUzytkownika, daneSkoroszytu.KolejnyHash);
                daneSkoroszytu.DodajZmapowanyMireMex(zmapowanyMireMex.HashSwiataZmiennych, zmapowanyMireMex);
            }

            kolejnyNumerKomorki = 0;

            return true;
        }

        protected bool OdczytajTabelePrzestawna()
        {
            otpFiltry = ModulStartowy.Connector.PobierzObszarTabeliPrzestawnej(pivotTable, ExcelConnector.ExcelConnector.RodzajObszaruTabeliPrzestawnej.Filtry);
            otpKolumny = ModulStartowy.Connector.PobierzObszarTabeliPrzestawnej(pivotTable, ExcelConnector.ExcelConnector.RodzajObszaruTabeliPrzestawnej.Kolumny);
            otpMiary = ModulStartowy.Connector.PobierzObszarTabeliPrzestawnej(pivotTable, ExcelConnector.ExcelConnector.RodzajObszaruTabeliPrzestawnej.Miary);
            otpWartosci = ModulStartowy.Connector.PobierzObszarTabeliPrzestawnej(pivotTable, ExcelConnector.ExcelConnector.RodzajObszaruTabeliPrzestawnej.Wartosci);
            otpWiersze = ModulStartowy.Connector.PobierzObszarTabeliPrzestawnej(pivotTable, ExcelConnector.ExcelConnector.RodzajObszaruTabeliPrzestawnej.Wiersze);

            WartosciFiltrow = new List<WartoscKostki>();
            // With a null area, the arrays get size zero rather than staying null.
            WartosciNaglowkowWierszy = new WartoscKostki[otpWiersze == null ? 0 : otpWiersze.Rows, otpWiersze == null ? 0 : otpWiersze.Cols];
            WartosciNaglowkowKolumn = new WartoscKostki[otpKolumny == null ? 0 : otpKolumny.Rows, otpKolumny == null ? 0 : otpKolumny.Cols];
            // Example: a filter area whose top-left cell is at row 3, column 2 gives dxRow = -2
            // and dxCol = -1, so a pivot cell at row 5, column 4 is recorded as (3, 3).
            dxCol = otpFiltry != null && otpFiltry.Cols > 0 && otpFiltry.Rows > 0 ? -otpFiltry.Col + 1 : -pivotLocation.X + 1;
            dxRow = otpFiltry != null && otpFiltry.Cols > 0 && otpFiltry.Rows > 0 ? -otpFiltry.Row + 1 : -pivotLocation.Y + 1;

            return true;
        }

        /// <summary>
        /// Needs Init, OdczytajModel and OdczytajTabelePrzestawna first, because it reads the
        /// pivot, the model and the row area. For each cell it fills buforWierszy and
        /// WartosciNaglowkowWierszy: an ELEMENT formula or the raw value for a member, the raw
        /// value for a measure, and the raw value with a null header for a cell without a pivot
        /// item.
        /// </summary>
        protected bool GenerujSekcjeNaglowkowWierszy(PostepOperacji po, bool wstawiajFunkcjeElement, bool dodajParametrFalsz)
        {
            string poprzenduzArtybutWiersza = "";
            int poprzenduzArtybutWierszaIndeks = -1;

            if (otpWiersze != null)
            {
                buforWierszy = new object[otpWiersze.Rows, otpWiersze.Cols];
                for (int i = 0; i < otpWiersze.Rows; i++)
                {
                    for (int j = 0; j < otpWiersze.Cols; j++)
                    {
                        #region Stwórz formułę ELEMENT
                        // Returns -1 when the cell holds no pivot item. Only then is the unique
                        // name not read.
                        int elementIndex = ModulStartowy.Connector.CzyKomorkaZawieraElementTabeliPrzestawnej(pivotWorksheet, new ExcelAddress(ModulStartowy.Connector.RCNames, pivotWorksheetName, otpWiersze.Row + i, otpWiersze.Col + j));
                        if (elementIndex != -1)
                        {
                            string pivotItemUnqName = ModulStartowy.Connector.GetPivotItemUnqName(ModulStartowy.Connector.GetRange(pivotWorkbook, new ExcelAddress(ModulStartowy.Connector.RCNames, pivotWorksheetName, otpWiersze.Row + i, otpWiersze.Col + j)));
                            if (!pivotItemUnqName.StartsWith("[Measures]"))
                            {
                                // The result has the form =ELEMENT("source"SEP"unique name") with
                                // the source object's string form and the configured separator.
                                // Quotes inside the name are doubled to form an Excel string
                                // literal, and dodajParametrFalsz appends a third argument 0.
                                string formulaElement = string.Format("=ELEMENT(\"{0}\"{1}\"{2}\"{3})", zrodlo, global::Ixdavel.BI.SEPARATOR_PARAMETROW_FORMULY, pivotItemUnqName.Replace("\"", "\"\""), dodajParametrFalsz ? global::Ixdavel.BI.SEPARATOR_PARAMETROW_FORMULY + "0" : "");

                                if (wstawiajFunkcjeElement)
                                {
                                    if ((formulaElement == poprzenduzArtybutWiersza) && (poprzenduzArtybutWierszaIndeks < i - 1))
                                    {
                                        for (int x = poprzenduzArtybutWierszaIndeks + 1; x < i; x++)
                                        {
                                            buforWierszy[x, j] = formulaElement;
                                            WartosciNaglowkowWierszy[i, j] = new WartoscKostki(otpWiersze.Row + x + dxRow, otpWiersze.Col + j + dxCol, pivotItemUnqName);
                                        }
                                    }

                                    buforWierszy[i, j] = formulaElement;
                                }
                                else
                                    buforWierszy[i, j] = ((object[,])otpWiersze.Dane)[i + 1, j + 1];

                                // Only items whose name starts with the business model's bracketed
                                // name get the model. Their single value is then expanded to the
                                // parent chain. This line also requires model to be set.
                                if (pivotItemUnqName.StartsWith("[" + model.ModelBiznesowy.NazwaModeluBiznesowego + "]"))
                                    WartosciNaglowkowWierszy[i, j] = new WartoscKostki(otpWiersze.Row + i + dxRow, otpWiersze.Col + j + dxCol, pivotItemUnqName, model);
                                else
                                {
                                    WartoscKostki tmpWartoscKostki = new WartoscKostki(otpWiersze.Row + i + dxRow, otpWiersze.Col + j + dxCol, pivotItemUnqName);
                                    WartosciNaglowkowWierszy[i, j] = tmpWartoscKostki;
                                }
                                poprzenduzArtybutWiersza = formulaElement;
                                poprzenduzArtybutWierszaIndeks = i;
                            }
                            else
                            {
                                // Measure cells get no formula. A measure with a value is enough
                                // to mark the row area as holding the measures.
                                if (((object[,])otpWiersze.Dane)[i + 1, j + 1] != null)
                                    polozenieMiar = PolozenieMiar.Wiersze;
                                buforWierszy[i, j] = ((object[,])otpWiersze.Dane)[i + 1, j + 1];
                                WartosciNaglowkowWierszy[i, j] = new WartoscKostki(otpWiersze.Row + i + dxRow, otpWiersze.Col + j + dxCol, pivotItemUnqName);
                            }
                        }
                        else
                        {
                            buforWierszy[i, j] = ((object[,])otpWiersze.Dane)[i + 1, j + 1];
                            WartosciNaglowkowWierszy[i, j] = null;
                        }

                        #endregion

                        // Only the increment is guarded by the if. Refresh on the same line runs
                        // after every cell.
                        if (po.Value < po.Maximum)
                            po.Value++; po.Refresh();
                    }
                    poprzenduzArtybutWiersza = "";
                    poprzenduzArtybutWierszaIndeks = -1;
                }
            }

            return true;
        }

        /// <summary>
        /// Same per-cell pass as the row version, followed by three passes. The first records which
        /// measure each column belongs to. The second merges a column header into its left
        /// neighbour. The third clears vertical repeats. It also sets polozenieMiar to Kolumny when
        /// it meets a non-empty measure cell.
        /// </summary>
        protected bool GenerujSekcjeNaglowkowKolumn(PostepOperacji po, bool wstawiajFunkcjeElement, bool dodajParametrFalsz)
        {
            Dictionary<int, string> pivotItemSortujacyUnqName = new Dictionary<int, string>();

            string poprzenduzArtybutKolumny = "";
            int poprzenduzArtybutKolumnyIndeks = -1;

            if (otpKolumny != null)
            {
                buforKolumn = new object[otpKolumny.Rows, otpKolumny.Cols];
                for (int i = 0; i < otpKolumny.Rows; i++)
                {
                    for (int j = 0; j < otpKolumny.Cols; j++)
                    {
                        #region Stwórz formułę ELEMENT
                        int elementIndex = ModulStartowy.Connector.CzyKomorkaZawieraElementTabeliPrzestawnej(pivotWorksheet, new ExcelAddress(ModulStartowy.Connector.RCNames, pivotWorksheetName, otpKolumny.Row + i, otpKolumny.Col + j));
                        if (elementIndex != -1)
                        {
                            string pivotItemUnqName = ModulStartowy.Connector.GetPivotItemUnqName(ModulStartowy.Connector.GetRange(pivotWorkbook, new ExcelAddress(ModulStartowy.Connector.RCNames, pivotWorksheetName, otpKolumny.Row + i, otpKolumny.Col + j)));
                            if (!pivotItemUnqName.StartsWith("[Measures]"))
                            {
                                string formulaElement = string.Format("=ELEMENT(\"{0}\"{1}\"{2}\"{3})", zrodlo, global::Ixdavel.BI.SEPARATOR_PARAMETROW_FORMULY, pivotItemUnqName.Replace("\"", "\"\""), dodajParametrFalsz ? global::Ixdavel.BI.SEPARATOR_PARAMETROW_FORMULY + "0" : "");

                                if (wstawiajFunkcjeElement)
                                {
                                    // The previous index is reset at the end of each row, so this
                                    // only fills gaps within one row. Example: formula F at column
                                    // 1 and again at column 4, with columns 2 and 3 holding no
                                    // item, writes F into the buffer at columns 2 and 3.
                                    if ((formulaElement == poprzenduzArtybutKolumny) && (poprzenduzArtybutKolumnyIndeks < j - 1))
                                    {
                                        for (int x = poprzenduzArtybutKolumnyIndeks + 1; x < j; x++)
                                        {
                                            buforKolumn[i, x] = formulaElement;
                                            WartosciNaglowkowKolumn[i, j] = new WartoscKostki(otpKolumny.Row + i + dxRow, otpKolumny.Col + x + dxCol, pivotItemUnqName);
                                        }
                                    }

                                    buforKolumn[i, j] = formulaElement;
                                }
                                else
                                    buforKolumn[i, j] = ((object[,])otpKolumny.Dane)[i + 1, j + 1];

                                if (pivotItemUnqName.StartsWith("[" + model.ModelBiznesowy.NazwaModeluBiznesowego + "]"))
                                    WartosciNaglowkowKolumn[i, j] = new WartoscKostki(otpKolumny.Row + i + dxRow, otpKolumny.Col + j + dxCol, pivotItemUnqName, model);
                                else
                                {
                                    WartoscKostki tmpWartoscKostki = new WartoscKostki(otpKolumny.Row + i + dxRow, otpKolumny.Col + j + dxCol, pivotItemUnqName);
                                    WartosciNaglowkowKolumn[i, j] = tmpWartoscKostki;
                                }
                                poprzenduzArtybutKolumny = formulaElement;
                                poprzenduzArtybutKolumnyIndeks = j;
                            }
                            else
                            {
                                if (((object[,])otpKolumny.Dane)[i + 1, j + 1] != null)
                                    polozenieMiar = PolozenieMiar.Kolumny;
                                // Keeps the first measure name met in each column, scanning the
                                // rows top to bottom.
                                if (!pivotItemSortujacyUnqName.ContainsKey(j))
                                    pivotItemSortujacyUnqName.Add(j, pivotItemUnqName);
                                buforKolumn[i, j] = ((object[,])otpKolumny.Dane)[i + 1, j + 1];
                                WartosciNaglowkowKolumn[i, j] = new WartoscKostki(otpKolumny.Row + i + dxRow, otpKolumny.Col + j + dxCol, pivotItemUnqName);
                            }
                        }
                        else
                        {
                            buforKolumn[i, j] = ((object[,])otpKolumny.Dane)[i + 1, j + 1];
                            WartosciNaglowkowKolumn[i, j] = null;
                        }
                        #endregion
                        
                        if (po.Value < po.Maximum)
                            po.Value++; po.Refresh();
                    }
                    poprzenduzArtybutKolumny = "";
                    poprzenduzArtybutKolumnyIndeks = -1;
                }
                // Columns without a measure inherit the name of the nearest column to their left.
                // Column 0 is not filled. A run of leading columns without a measure gets the
                // first value enumerated from the dictionary.
                string sortItemName = null;
                foreach (string v in pivotItemSortujacyUnqName.Values)
                {
                    sortItemName = v;
                    break;
                }
                for (int j = 1; j < otpKolumny.Cols; j++)
                {
                    if (!pivotItemSortujacyUnqName.ContainsKey(j))
                        pivotItemSortujacyUnqName.Add(j, sortItemName);
                    else
                        sortItemName = pivotItemSortujacyUnqName[j];
                }

                for (int j = 1; j < otpKolumny.Cols; j++)
                {
                    for (int i = 0; i < otpKolumny.Rows; i++)
                    {
                        if (buforKolumn[i, j] != null && buforKolumn[i, j - 1] != null)
                        {
                            string v_1 = buforKolumn[i, j].ToString();
                            string v_2 = buforKolumn[i, j - 1].ToString();
                            if (v_1.StartsWith("=ELEMENT") && v_2.StartsWith("=ELEMENT"))
                            {
                                v_1 = v_1.Substring(25);
                                v_2 = v_2.Substring(25);
                                v_1 = v_1.Substring(0, v_1.Length - 2);
                                v_2 = v_2.Substring(0, v_2.Length - 2);
                                // Past the first pair, both columns must also belong to the same
                                // measure, so headers of different measures are never merged. At j
                                // = 1 this test is skipped, which is why column 0 is never looked
                                // up. Merging copies both the formula and the header object.
                                if (v_1.StartsWith(v_2) && (j == 1 || pivotItemSortujacyUnqName[j] == pivotItemSortujacyUnqName[j - 1]))
                                {
                                    buforKolumn[i, j] = buforKolumn[i, j - 1];
                                    WartosciNaglowkowKolumn[i, j] = WartosciNaglowkowKolumn[i, j - 1];
                                }
                            }
                        }
                    }
                }
                // Walks each column from the bottom, and clears a cell whose text equals the cell
                // above, together with its header. Example: A, A, A in one column becomes A, null,
                // null, because each comparison uses the cell above, which has not yet been
                // cleared.
                for (int j = 0; j < otpKolumny.Cols; j++)
                {
                    for (int i = otpKolumny.Rows - 1; i > 0; i--)
                    {
                        if (buforKolumn[i, j] != null && buforKolumn[(i - 1), j] != null && buforKolumn[i, j].ToString() == buforKolumn[i - 1, j].ToString())
                        {
                            buforKolumn[i, j] = null;
                            WartosciNaglowkowKolumn[i, j] = null;
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Needs the row headers, and a non-null values area. For each row of the row area from the
        /// first values row down, it updates the header stack and stores that row's hierarchy path
        /// in wartosciWierszowe under the row's index within the values area.
        /// </summary>
        protected bool ZbudujListeAtrybutowWWierszach()
        {
            if (otpWiersze != null)
            {
                // Rows of the row area above the values area are skipped. Example: a row area
                // starting one row above the values area starts at i = 1, which is stored under
                // key 0.
                for (int i = otpWartosci.Row - otpWiersze.Row; i < otpWiersze.Rows; i++)
                {
                    bool znalezionoMiary = false;
                    bool zmienionoNaglowek = false;

                    for (int j = 0; j < otpWiersze.Cols; j++)
                    {
                        bool juzJest = false;       // false, jezeli jest jakaś zmiana w nagłówkach
                        if (WartosciNaglowkowWierszy[i, j] != null)
                        {
                            if (WartosciNaglowkowWierszy[i, j].NazwaAtrybutu == "Measures")
                            {
                                juzJest = true;
                                znalezionoMiary = true;
                            }
                            else
                            {
                                // Przeszukaj listę sprawdzajacą już istniejące dane 
                                for (int k = 0; k < aktualneWartosciWierszowe.Count; k++)
                                {
                                    // A header of the same hierarchy and depth replaces the stack
                                    // entry it matches and drops everything after it, because a
                                    // new outer member ends the inner members listed under the old
                                    // one.
                                    if (aktualneWartosciWierszowe[k].PelnaNazwaHierarchi == WartosciNaglowkowWierszy[i, j].PelnaNazwaHierarchi && aktualneWartosciWierszowe[k].ListaWartosci.Count == WartosciNaglowkowWierszy[i, j].ListaWartosci.Count)
                                    {
                                        while (aktualneWartosciWierszowe.Count > k + 1)
                                            aktualneWartosciWierszowe.RemoveAt(k + 1);
                                        aktualneWartosciWierszowe[k] = WartosciNaglowkowWierszy[i, j];
                                        juzJest = true;
                                        zmienionoNaglowek = true;
                                        break;
                                    }
                                }
                            }
                        }

                        if (!juzJest && WartosciNaglowkowWierszy[i, j] != null)
                        {
                            aktualneWartosciWierszowe.Add(WartosciNaglowkowWierszy[i, j]);
                            zmienionoNaglowek = true;
                        }
                    }

                    List<WartoscKostki> poprzenduzWartosciWierszowe = new List<WartoscKostki>();

                    // The stored list keeps one entry per hierarchy in stack order. A later entry
                    // with more values replaces an earlier one of the same hierarchy, so the
                    // deeper member wins.
                    if (zmienionoNaglowek)
                    {
                        bool podmieniono;

                        foreach (WartoscKostki wk in aktualneWartosciWierszowe)
                        {
                            podmieniono = false;
                            for (int j = 0; j < poprzenduzWartosciWierszowe.Count; j++)
                            {
                                if (poprzenduzWartosciWierszowe[j].PelnaNazwaHierarchi == wk.PelnaNazwaHierarchi && poprzenduzWartosciWierszowe[j].ListaWartosci.Count < wk.ListaWartosci.Count)
                                {
                                    poprzenduzWartosciWierszowe[j] = wk;
                                    podmieniono = true;
                                    break;
                                }
                            }
                            if (!podmieniono)
                                poprzenduzWartosciWierszowe.Add(wk);
                        }
                    }
                    else
                    {
                        // An unchanged row reuses the previous row's list object. After a measure
                        // header, or for the first row, the list stays empty.
                        if (wartosciWierszowe.ContainsKey(i - (otpWartosci.Row - otpWiersze.Row) - 1) && !znalezionoMiary)
                            poprzenduzWartosciWierszowe = wartosciWierszowe[i - (otpWartosci.Row - otpWiersze.Row) - 1];
                        else
                            poprzenduzWartosciWierszowe.Clear();
                    }

                    wartosciWierszowe.Add(i - (otpWartosci.Row - otpWiersze.Row), poprzenduzWartosciWierszowe);
                }
            }

            return true;
        }

        /// <summary>
        /// Column mirror of ZbudujListeAtrybutowWWierszach: it walks the columns of the column area
        /// from the values area's first column, reads headers top to bottom, and stores each
        /// column's path under its values-area column index.
        /// </summary>
        protected bool ZbudujListeAtrybutowWKolumnach()
        {
            if (otpKolumny != null)
            {
                for (int j = otpWartosci.Col - otpKolumny.Col; j < otpKolumny.Cols; j++)
                {
                    bool znalezionoMiary = false;
                    bool zmienionoNaglowek = false;

                    for (int i = 0; i < otpKolumny.Rows; i++)
                    {
                        bool juzJest = false;       // false, jezeli jest jakaś zmiana w nagłówkach
                        if (WartosciNaglowkowKolumn[i, j] != null)
                        {
                            if (WartosciNaglowkowKolumn[i, j].NazwaAtrybutu == "Measures")
                            {
                                juzJest = true;
                                znalezionoMiary = true;
                            }
                            else
                            {
                                // Przeszukaj listę sprawdzajacą już istniejące dane 
                                for (int k = 0; k < aktualneWartosciKolumnowe.Count; k++)
                                {
                                    if (aktualneWartosciKolumnowe[k].PelnaNazwaHierarchi == WartosciNaglowkowKolumn[i, j].PelnaNazwaHierarchi && aktualneWartosciKolumnowe[k].ListaWartosci.Count == WartosciNaglowkowKolumn[i, j].ListaWartosci.Count)
                                    {
                                        while (aktualneWartosciKolumnowe.Count > k + 1)
                                            aktualneWartosciKolumnowe.RemoveAt(k + 1);
                                        aktualneWartosciKolumnowe[k] = WartosciNaglowkowKolumn[i, j];
                                        juzJest = true;
                                        zmienionoNaglowek = true;
                                        break;
                                    }
                                }
                            }
                        }

                        if (!juzJest && WartosciNaglowkowKolumn[i, j] != null)
                        {
                            aktualneWartosciKolumnowe.Add(WartosciNaglowkowKolumn[i, j]);
                            zmienionoNaglowek = true;
                        }
                    }

                    List<WartoscKostki> poprzenduzWartosciKolumnowe = new List<WartoscKostki>();

                    if (zmienionoNaglowek)
                    {
                        bool podmieniono;

                        foreach (WartoscKostki wk in aktualneWartosciKolumnowe)
                        {
                            podmieniono = false;
                            for (int i = 0; i < poprzenduzWartosciKolumnowe.Count; i++)
                            {
                                if (poprzenduzWartosciKolumnowe[i].PelnaNazwaHierarchi == wk.PelnaNazwaHierarchi && poprzenduzWartosciKolumnowe[i].ListaWartosci.Count < wk.ListaWartosci.Count)
                                {
                                    poprzenduzWartosciKolumnowe[i] = wk;
                                    podmieniono = true;
                                    break;
                                }
                            }
                            if (!podmieniono)
                                poprzenduzWartosciKolumnowe.Add(wk);
                        }
                    }
                    else
                    {
                        if (wartosciKolumnowe.ContainsKey(j - (otpWartosci.Col - otpKolumny.Col) - 1) && !znalezionoMiary)
                            poprzenduzWartosciKolumnowe = wartosciKolumnowe[j - (otpWartosci.Col - otpKolumny.Col) - 1];
                        else
                            poprzenduzWartosciKolumnowe.Clear();
                    }

                    wartosciKolumnowe.Add(j - (otpWartosci.Col - otpKolumny.Col), poprzenduzWartosciKolumnowe);
                }
            }

            return true;
        }

        /// <summary>
        /// Returns true when podrzedny's path lies one step below nadrzedny's. With equal lengths,
        /// the last entry must have exactly one more value, with the earlier values equal. With
        /// podrzedny one entry longer, the extra entry must have exactly one value. All other
        /// entries must match value by value in both cases.
        /// </summary>
        protected bool SprawdzBezposredniaZaleznosc(List<WartoscKostki> nadrzedny, List<WartoscKostki> podrzedny)
        {
            try
            {
                // Jeżeli listy równe, sprawdzamy ewentualne równe
                if (nadrzedny.Count == podrzedny.Count)
                {
                    bool wynik = true;
                    // Every entry except the last must have value lists of equal length and
                    // content.
                    for (int i = 0; i < nadrzedny.Count - 1; i++)
                    {
                        if (nadrzedny[i].ListaWartosci.Count == podrzedny[i].ListaWartosci.Count)
                        {
                            for (int j = 0; j < nadrzedny[i].ListaWartosci.Count; j++)
                                wynik = wynik && nadrzedny[i].ListaWartosci[j] == podrzedny[i].ListaWartosci[j];
                        }
                        else
                            wynik = false;
                    }

                    if (wynik)
                    {
                        if (nadrzedny.Count == 0)
                            wynik = wynik && podrzedny[0].ListaWartosci.Count == 1;
                        else
                        {
                            int i = nadrzedny.Count - 1;
                            // Example: a parent last entry "A" and a child last entry "A", "B"
                            // pass; a child "A" or "A", "B", "C" fails.
                            if (nadrzedny[i].ListaWartosci.Count + 1 == podrzedny[i].ListaWartosci.Count)
                            {
                                for (int j = 0; j < nadrzedny[i].ListaWartosci.Count; j++)
                                    wynik = wynik && nadrzedny[i].ListaWartosci[j] == podrzedny[i].ListaWartosci[j];
                            }
                            else
                                wynik = false;
                        }
                    }

                    return wynik;
                }
                
                // Jeżeli podrzędna o 1 element dłuższa, sprawdzamy zależność
                if (nadrzedny.Count + 1 == podrzedny.Count)
                {
                    bool wynik = true;
                    for (int i = 0; i < nadrzedny.Count; i++)
                    {
                        if (nadrzedny[i].ListaWartosci.Count == podrzedny[i].ListaWartosci.Count)
                        {
                            for (int j = 0; j < nadrzedny[i].ListaWartosci.Count; j++)
                                wynik = wynik && nadrzedny[i].ListaWartosci[j] == podrzedny[i].ListaWartosci[j];
                        }
                        else
                            wynik = false;
                    }

                    // Example: a parent ["A"] and a child ["A"], ["X"] pass; a child ["A"], ["X",
                    // "Y"] fails because the new hierarchy starts below its top level.
                    return wynik && podrzedny[podrzedny.Count - 1].ListaWartosci.Count == 1;
                }
            }
            catch (Exception ex)
            {
                // Any exception, such as an index past a list's end, is logged here and counts as
                // no relation.
                Log.Add(GetType(), Kategoria.Exception, "Wystąpił błąd podczas sprawdzania bezpośredniej zależności w generowanym raporcie", ex);
            }
            return false;
        }

        /// <summary>
        /// Starts from a copy of buforWartosci and, for each null cell, tries a SUM over its direct
        /// children. The headers of the business model are first widened to their full paths so
        /// that the parent tests compare whole paths. Because a pass fills only cells that are
        /// still null, the pass run first takes precedence.
        /// </summary>
        protected object[,] GenerujPodsumowania(string[,] miary, bool dopuscKostkiPuste)
        {
            object[,] result = new object[otpWartosci.Rows, otpWartosci.Cols];
            for (int i = 0; i < otpWartosci.Rows; i++)
                for (int j = 0; j < otpWartosci.Cols; j++)
                    result[i, j] = buforWartosci[i, j];

            // Zastąpienie modeli biznesowych ich wartościami
            foreach (List<WartoscKostki> lista in wartosciWierszowe.Values)
            {
                foreach (WartoscKostki wk in lista)
                {
                    if (wk.NazwaAtrybutu == model.ModelBiznesowy.NazwaModeluBiznesowego)
                    {
                        // The lookup uses only the first value. The WartoscKostki objects are
                        // shared between lines and with the header arrays, so this change shows
                        // everywhere they are referenced.
                        List<string> sciezka = model.ModelBiznesowy.ZnajdzSciezkeDoObiektuModeluBiznesowego(wk.ListaWartosci[0]);
                        if (sciezka != null)
                        {
                            wk.ListaWartosci.Clear();
                            wk.ListaWartosci.AddRange(sciezka);
                        }
                    }
                }
            }
            foreach (List<WartoscKostki> lista in wartosciKolumnowe.Values)
            {
                foreach (WartoscKostki wk in lista)
                {
                    if (wk.NazwaAtrybutu == model.ModelBiznesowy.NazwaModeluBiznesowego)
                    {
                        List<string> sciezka = model.ModelBiznesowy.ZnajdzSciezkeDoObiektuModeluBiznesowego(wk.ListaWartosci[0]);
                        if (sciezka != null)
                        {
                            wk.ListaWartosci.Clear();
                            wk.ListaWartosci.AddRange(sciezka);
                        }
                    }
                }
            }

            if (polozenieMiar == PolozenieMiar.Kolumny)
            {
                // najpierw kolumnowe (dzięki temu uzupełniamy wiersze po kolumnach)
                PodsumowanieKolumnowe(miary, result, dopuscKostkiPuste);

                PodsumowanieWierszowe(miary, result, dopuscKostkiPuste);
            }
            else
            {
                // najpierw wierszowe (dzięki temu uzupełnimy kolumny po wierszach)
                PodsumowanieWierszowe(miary, result, dopuscKostkiPuste);

                PodsumowanieKolumnowe(miary, result, dopuscKostkiPuste);
            }

            return result;
        }

        /// <summary>
        /// Sums across a row: a cell gets the columns of the same row and the same measure whose
        /// column path is a direct child of its own. It needs wartosciKolumnowe to hold a key for
        /// every values-area column, and miary to match the values area in size.
        /// </summary>
        protected void PodsumowanieWierszowe(string[,] miary, object[,] result, bool dopuscKostkiPuste)
        {
            if (otpWartosci.Cols <= 1)
                return ;

            for (int i = 0; i < otpWartosci.Rows; i++)
            {
                for (int j = 0; j < otpWartosci.Cols; j++)
                {
                    // A cell qualifies only if the pivot shows a value there, or empty cells are
                    // allowed, and it has no content yet.
                    if ((((object[,])otpWartosci.Dane)[i + 1, j + 1] != null || dopuscKostkiPuste) && result[i, j] == null)
                    {
                        // wstaw =SUMA po wierszach
                        // znajdz wiersze o tym samym nagłowku
                        // porownaj kolejno:
                        // lista1 zawiera lista2 lub lista2 zawiera lista1
                        // dodaj wiersze o tym samym nagłówku do sumowania

                        int startIndex = -1;
                        int endIndex = -1;
                        string formulaSuma = "";

                        string miara = miary[i, j];
                        for (int x = 0; x < otpWartosci.Cols; x++)
                        {
                            if (x != j && miary[i, x] == miara)
                            {
                                if (SprawdzBezposredniaZaleznosc(wartosciKolumnowe[j], wartosciKolumnowe[x]))
                                {
                                    if (startIndex == -1)
                                    {
                                        startIndex = otpWartosci.Col + x + dxCol;
                                        endIndex = otpWartosci.Col + x + dxCol;
                                    }
                                    else if (otpWartosci.Col + x + dxCol - endIndex == 1)
                                    {
                                        endIndex++;
                                    }
                                    else
                                    {
                                        // Example: with the values area starting at shifted column
                                        // 3, children at x = 1, 2 and 4 in shifted row 5 give
                                        // "D5:E5" and then "G5". The separator ";" is fixed, so
                                        // the cell becomes =SUM(D5:E5;G5) when English is
                                        // configured.
                                        int row = otpWartosci.Row + i + dxRow;
                                        string zakres = ExcelAddress.ToColumnName(startIndex) + row;
                                        if(startIndex != endIndex) zakres += ":" + ExcelAddress.ToColumnName(endIndex) + row;
                                        formulaSuma += (formulaSuma == "" ? "" : ";") + zakres;
                                        startIndex = otpWartosci.Col + x + dxCol;
                                        endIndex = otpWartosci.Col + x + dxCol;
                                    }
                                }
                            }
                        }
                        if (startIndex != -1)
                        {
                            int row = otpWartosci.Row + i + dxRow;
                            string zakres = ExcelAddress.ToColumnName(startIndex) + row;
                            if (startIndex != endIndex) zakres += ":" + ExcelAddress.ToColumnName(endIndex) + row;
                            formulaSuma += (formulaSuma == "" ? "" : ";") + zakres;
                        }
                        if (formulaSuma != "")
                        {
                            // The function name follows the configured language: SUMME for German,
                            // SUM for English, and SUMA otherwise.
                            switch (MenadzerKonfiguracji.Instance.Consts.Jezyk)
                            {
                                case Lib.MenadzerJezykow.Lang.pl: result[i, j] = string.Format("=SUMA({0})", formulaSuma); break;
                                case Lib.MenadzerJezykow.Lang.de: result[i, j] = string.Format("=SUMME({0})", formulaSuma); break;
                                case Lib.MenadzerJezykow.Lang.en: result[i, j] = string.Format("=SUM({0})", formulaSuma); break;
                                default: result[i, j] = string.Format("=SUMA({0})", formulaSuma); break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Column mirror of PodsumowanieWierszowe: it sums rows of the same column and measure
        /// whose row path in wartosciWierszowe is a direct child of the cell's row. It returns at
        /// once when the values area has one row or none.
        /// </summary>
        protected void PodsumowanieKolumnowe(string[,] miary, object[,] result, bool dopuscKostkiPuste)
        {
            if (otpWartosci.Rows <= 1)
                return;

            for (int j = 0; j < otpWartosci.Cols; j++)
            {
                for (int i = 0; i < otpWartosci.Rows; i++)
                {
                    if ((((object[,])otpWartosci.Dane)[i + 1, j + 1] != null || dopuscKostkiPuste) && result[i, j] == null)
                    {
                        // wstaw =SUMA po kolumnach
                        // znajdz wiesze o tym samym nagłowku
                        // porownaj kolejno:
                        // lista1 zawiera lista2 lub lista2 zawiera lista1
                        // dodaj kolumny o tym samym nagłówku do sumowania

                        int startIndex = -1;
                        int endIndex = -1;
                        string formulaSuma = "";

                        string miara = miary[i, j];
                        for (int x = 0; x < otpWartosci.Rows; x++)
                        {
                            if (x != i && miary[x, j] == miara)
                            {
                                if (SprawdzBezposredniaZaleznosc(wartosciWierszowe[i], wartosciWierszowe[x]))
                                {
                                    if (startIndex == -1)
                                    {
                                        startIndex = otpWartosci.Row + x + dxRow;
                                        endIndex = otpWartosci.Row + x + dxRow;
                                    }
                                    else if (otpWartosci.Row + x + dxRow - endIndex == 1)
                                    {
                                        endIndex++;
                                    }
                                    else
                                    {
                                        // Example: in shifted column 3, child rows 6, 7 and 9 give
                                        // "C6:C7;C9".
                                        string zakres = ExcelAddress.ToColumnName(otpWartosci.Col + j + dxCol) + startIndex;
                                        if (startIndex != endIndex) zakres += ":" + ExcelAddress.ToColumnName(otpWartosci.Col + j + dxCol) + endIndex;
                                        formulaSuma += (formulaSuma == "" ? "" : ";") + zakres;
                                        startIndex = otpWartosci.Row + x + dxRow;
                                        endIndex = otpWartosci.Row + x + dxRow;
                                    }
                                }
                            }
                        }
                        if (startIndex != -1)
                        {
                            string zakres = ExcelAddress.ToColumnName(otpWartosci.Col + j + dxCol) + startIndex;
                            if (startIndex != endIndex) zakres += ":" + ExcelAddress.ToColumnName(otpWartosci.Col + j + dxCol) + endIndex;
                            formulaSuma += (formulaSuma == "" ? "" : ";") + zakres;
                        }
                        if (formulaSuma != "")
                        {
                            switch (MenadzerKonfiguracji.Instance.Consts.Jezyk)
                            {
                                case Lib.MenadzerJezykow.Lang.pl: result[i, j] = string.Format("=SUMA({0})", formulaSuma); break;
                                case Lib.MenadzerJezykow.Lang.de: result[i, j] = string.Format("=SUMME({0})", formulaSuma); break;
                                case Lib.MenadzerJezykow.Lang.en: result[i, j] = string.Format("=SUM({0})", formulaSuma); break;
                                default: result[i, j] = string.Format("=SUMA({0})", formulaSuma); break;
                            }
                        }
                    }
                }
            }
        }

        #endregion
    }
}
