/*
 * Stores the settings of one dynamic mapping and, when asked, rebuilds a cross-tab layout in a
 * worksheet through ModulStartowy.Connector. Odswiez first reads the filter values back from the
 * sheet. It can then query the data server for the header combinations that have at least one
 * non-null measure. It builds one tree of Wezel nodes per axis with RozbudujDrzewo, prunes them
 * with PrzytnijDrzewo and gives each node a cell range with PrzyporzadkujDrzewuAdresyKomorek. Last
 * it writes the filters, headers and measure labels, and one ZMIARA or OMIARA formula per measure
 * for each pair of column and row leaves. The start cell and the last width and height survive XML
 * serialization, so the next refresh can delete the rows of the previous area before writing; the
 * trees themselves are rebuilt on every call.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using Lib;
using ExcelConnector;
using Lib.Serializer;
using MireMex.Managers;
using MireMex.Model.Struktura;

namespace MireMex.Model.DaneSkoroszytu
{
    /// <summary>
    /// Szczegóły modułu umożliwiającego mapowanie dynamiczne.
    /// </summary>
    public class SzczegolyMapowaniaDynamicznego : IXmlSerializable
    {
        /// <summary>
        /// One header cell of an axis tree: a value of a dimension attribute or of the business
        /// model, with its parent, its children and the sheet range it takes. The children are the
        /// values of the next attribute in Kolumny or Wiersze under this value, so a path from a
        /// root to a leaf is one combination of header values.
        /// </summary>
        private class Wezel
        {
            /// <summary>
            /// Absolute 1-based sheet coordinates, set by PrzyporzadkujDrzewuAdresyKomorek; Col and
            /// Row are the top-left cell and ColEnd and RowEnd the inclusive bottom-right cell.
            /// </summary>
            private int col;
            private int row;
            private int colEnd;
            private int rowEnd;
            /// <summary>
            /// Null for a root node in wartosciKolumnowe or wartosciWierszowe, and for the
            /// parentless nodes that RozbudujDrzewo builds from filter values.
            /// </summary>
            private Wezel wartoscNadrzedna;
            private List<Wezel> wartosciPodrzedne;
            /// <summary>
            /// Either an attribute's SQL name or the literal "Model biznesowy", which marks
            /// business model values everywhere in this class.
            /// </summary>
            private string nazwaSQLAtrybutuWymiaru;
            /// <summary>
            /// Text written into the header cell. Values added by RozbudujDrzewo for text
            /// attributes and for business model levels carry a leading apostrophe; root values
            /// created in Odswiez and values taken from filters do not.
            /// </summary>
            private string wartosc;

            public int Col
            {
                get { return this.col; }
                set { this.col = value; }
            }

            public int Row
            {
                get { return this.row; }
                set { this.row = value; }
            }

            public int ColEnd
            {
                get { return this.colEnd; }
                set { this.colEnd = value; }
            }

            public int RowEnd
            {
                get { return this.rowEnd; }
                set { this.rowEnd = value; }
            }

            /// <summary>
            /// Inclusive span, e.g. Col 3 and ColEnd 5 give 3 columns; Odswiez sums it over the
            /// column roots to get the area width, so it is meaningful only after addresses are
            /// assigned.
            /// </summary>
            public int Szerokosc
            {
                get { return colEnd - col + 1; }
            }

            /// <summary>
            /// Inclusive row span, summed over the row roots in Odswiez to get the area height.
            /// </summary>
            public int Wysokosc
            {
                get { return rowEnd - row + 1; }
            }

            /// <summary>
            /// Number of nodes in this subtree, this node included: a leaf gives 1, and a node with
            /// two leaf children gives 3.
            /// </summary>
            public int Size
            {
                get
                {
                    int s = 0;
                    foreach (var item in this.wartosciPodrzedne)
                        s += item.Size;

                    return s + 1;
                }
            }

            public Wezel WartoscNadrzedna
            {
                get { return this.wartoscNadrzedna; }
            }

            public List<Wezel> WartosciPodrzedne
            {
                get { return this.wartosciPodrzedne; }
            }

            public string NazwaSQLAtrybutWymiaru
            {
                get { return this.nazwaSQLAtrybutuWymiaru; }
            }

            public string Wartosc
            {
                get { return this.wartosc; }
            }

            /// <summary>
            /// Value with one leading apostrophe removed, so "'2020" and "2020" compare equal.
            /// RozbudujDrzewo uses it to match nodes against model values, and PrzytnijDrzewo uses
            /// it to match them against query rows.
            /// </summary>
            public string WartoscDoPorownania
            {
                get {   return wartosc.StartsWith("'") ? wartosc.Substring(1) : wartosc;   }
            }

            /// <summary>
            /// The child list starts empty; only DodajWartoscPodrzedna links a node under a parent,
            /// and it sets the link in both directions.
            /// </summary>
            public Wezel(Wezel wartoscNadrzedna, string nazwaSQLAtrybutuWymiaru, string wartosc)
            {
                this.wartoscNadrzedna = wartoscNadrzedna;
                this.nazwaSQLAtrybutuWymiaru = nazwaSQLAtrybutuWymiaru;
                this.wartosc = wartosc;
                this.wartosciPodrzedne = new List<Wezel>();
            }

            public Wezel(string nazwaSQLAtrybutuWymiaru, string wartosc)
                : this(null, nazwaSQLAtrybutuWymiaru, wartosc)
            {
            }

            /// <summary>
            /// Appends the new child, so siblings keep insertion order, which becomes their
            /// left-to-right or top-to-bottom order on the sheet.
            /// </summary>
            public Wezel DodajWartoscPodrzedna(string nazwaSQLAtrybutuWymiaru, string wartosc)
            {
                var w = new Wezel(this, nazwaSQLAtrybutuWymiaru, wartosc);
                this.wartosciPodrzedne.Add(w);

                return w;
            }
        }

        /// <summary>
        /// Axis along which a tree is laid out: Kolumny trees grow downward with siblings side by
        /// side, and Wiersze trees grow to the right with siblings stacked.
        /// </summary>
        public enum Orientacja { Kolumny, Wiersze };
        /// <summary>
        /// Root nodes of the column and row header trees. Every Odswiez clears and rebuilds them,
        /// and the address, writing and data-filling methods read them afterwards.
        /// </summary>
        private List<Wezel> wartosciKolumnowe = new List<Wezel>();
        private List<Wezel> wartosciWierszowe = new List<Wezel>();

        private ModelInfo modelInfo;
        public ModelInfo ModelInfo
        {
            get { return this.modelInfo; }
            set { this.modelInfo = value; }
        }

        private string nazwaArkusza;
        public string NazwaArkusza
        {
            get { return nazwaArkusza; }
            set { nazwaArkusza = value; }
        }

        /// <summary>
        /// When true, each column leaf is widened to one column per measure and a row of measure
        /// labels sits under the column headers. When false, the same happens to the row leaves,
        /// with an extra column to the right of the row headers.
        /// </summary>
        private bool prezentujMiaryWKolumnach;
        public bool PrezentujMiaryWKolumnach
        {
            get { return prezentujMiaryWKolumnach; }
            set { prezentujMiaryWKolumnach = value; }
        }

        /// <summary>
        /// Keyed by attribute SQL name. Each entry gets one row at the top of the area, with the
        /// name in the start column and the value in the next one. The entries also restrict the
        /// SQL query, the first-level value lists and the values under hierarchical attributes.
        /// </summary>
        private Dictionary<string, WartoscFiltraMapowaniaDynamicznego> filtry;
        public Dictionary<string, WartoscFiltraMapowaniaDynamicznego> Filtry
        {
            get { return filtry; }
            set { filtry = value; }
        }

        /// <summary>
        /// Attribute SQL names for the row headers, outermost first; the entry "Model biznesowy"
        /// takes business model values instead of an attribute.
        /// </summary>
        private List<string> wiersze;
        public List<string> Wiersze
        {
            get { return wiersze; }
            set { wiersze = value; }
        }

        /// <summary>
        /// The same for the column headers: the first entry gives the tree roots, and each later
        /// entry adds one more header row.
        /// </summary>
        private List<string> kolumny;
        public List<string> Kolumny
        {
            get { return kolumny; }
            set { kolumny = value; }
        }

        private List<string> miary;
        public List<string> Miary
        {
            get { return miary; }
            set { miary = value; }
        }

        /// <summary>
        /// Measures listed here get OMIARA formulas and all others get ZMIARA. WypelnijObszarDanych
        /// calls Contains on it, so it must not be null.
        /// </summary>
        private List<string> miaryTylkoDoOdczytu;
        public List<string> MiaryTylkoDoOdczytu
        {
            get { return miaryTylkoDoOdczytu; }
        }

        /// <summary>
        /// When true, the filter value cell gets an ELEMENT formula built from the filter's
        /// hierarchy path instead of the plain value.
        /// </summary>
        private bool wstawFunkcjeElementWPoleFiltrow;
        public bool WstawFunkcjeElementWPoleFiltrow
        {
            get { return wstawFunkcjeElementWPoleFiltrow; }
            set { wstawFunkcjeElementWPoleFiltrow = value; }
        }

        /// <summary>
        /// When true, Odswiez queries the data server and PrzytnijDrzewo removes every header path
        /// that has no row in which a selected measure is non-null.
        /// </summary>
        private bool wyswietlajTylkoNiepusteElementy;
        public bool WyswietlajTylkoNiepusteElementy
        {
            get { return wyswietlajTylkoNiepusteElementy; }
            set { wyswietlajTylkoNiepusteElementy = value; }
        }

        // informacje dodatkowe 
        private int poczatkowaKolumna;
        /// <summary>
        /// Top-left cell of the whole mapped area, 1-based; every address computed in this class is
        /// offset from it.
        /// </summary>
        public int PoczatkowaKolumna
        {
            get { return poczatkowaKolumna; }
            set { poczatkowaKolumna = value; }
        }

        private int poczatkowyWiersz;
        public int PoczatkowyWiersz
        {
            get { return poczatkowyWiersz; }
            set { poczatkowyWiersz = value; }
        }

        /// <summary>
        /// Size of the area made by the last Odswiez. Both zero means nothing has been generated
        /// yet; otherwise the next refresh deletes Wysokosc rows from the start row before writing.
        /// </summary>
        private int szerokosc;
        public int Szerokosc
        {
            get { return szerokosc; }
            set { szerokosc = value; }
        }

        private int wysokosc;
        public int Wysokosc
        {
            get { return wysokosc; }
            set { wysokosc = value; }
        }

        /// <summary>
        /// Konstruktor modułu.
        /// </summary>
        /// <param name="modelInfo">Model do przeanalizowania</param>
        /// <param name="filtry">Filtry na listy atrybutów wymiarów</param>
        /// <param name="kolumny">Lista atrybutów, które mają pojawić się w kolumnach</param>
        /// <param name="miary">Lista miar do zaprezentowania</param>
        public SzczegolyMapowaniaDynamicznego(ModelInfo modelInfo, string nazwaArkusza, bool prezentujMiaryWKolumnach, Dictionary<string, WartoscFiltraMapowaniaDynamicznego> filtry, List<string> wiersze, List<string> kolumny,
            List<string> miary, List<string> miaryTylkoDoOdczytu, bool wstawFunkcjeElementWPoleFiltrow, bool wyswietlajTylkoNiepusteElementy)
        {
            this.modelInfo = modelInfo;
            this.nazwaArkusza = nazwaArkusza;
            this.prezentujMiaryWKolumnach = prezentujMiaryWKolumnach;
            this.filtry = filtry;
            this.wiersze = wiersze;
            this.kolumny = kolumny;
            this.miary = miary;
            this.miaryTylkoDoOdczytu = miaryTylkoDoOdczytu;
            this.wstawFunkcjeElementWPoleFiltrow = wstawFunkcjeElementWPoleFiltrow;
            this.wyswietlajTylkoNiepusteElementy = wyswietlajTylkoNiepusteElementy;

            // New settings start at row 1, column 1 with no area; Deserialize overwrites these
            // four values through the property setters after construction.
            this.poczatkowaKolumna = 1;
            this.poczatkowyWiersz = 1;
            this.szerokosc = 0;
            this.wysokosc = 0;
        }

        /// <summary>
        /// Odświeża mapowanie dynamiczne w arkuszu. Jeśli arkusz o wskazanej nazwie nie istnieje, to w skoroszycie tworzony jest nowy arkusz i tam generowany jest kod.
        /// </summary>
        /// <param name="workbook">Skoroszyt o postaci zależnej od środowiska - czyli ICanonicalConnector.GetActiveWorkbook()</param>
        public bool Odswiez(object workbook)
        {
            // Screen updating stays off for the whole generation, and each return path in this
            // method, including the ones through ZglosBrakAtrybutu, turns it back on.
            ModulStartowy.Connector.ScreenUpdating(false);
            // Without a measure there is no data cell to write, so the refresh stops before
            // touching the sheet.
            if (this.Miary.Count == 0)
            {
                Komunikaty.ShowError("Proszę określić przynajmniej jedną miarę");
                ModulStartowy.Connector.ScreenUpdating(true);
                return false;
            }

            // A missing sheet is added and renamed, so that later addresses built from
            // nazwaArkusza resolve to it.
            object worksheet = ModulStartowy.Connector.GetWorkSheetByName(workbook, this.nazwaArkusza);
            if (worksheet == null)
            {
                worksheet = ModulStartowy.Connector.AddWorksheet(workbook);
                ModulStartowy.Connector.SetWorkSheetName(worksheet, this.nazwaArkusza);
            }

            // The model is looked up by the server and identifier in modelInfo; the error message
            // shows the model name instead.
            Model model = MenadzerModelu.Instance.PobierzModel(modelInfo.SerwerDanych, modelInfo.Identyfikator);
            if (model == null)
            {
                Komunikaty.ShowError(string.Format("Nie udało się odczytanie modelu o nazwie '{0}' z serwera '{1}'.", modelInfo.Nazwa, modelInfo.SerwerDanych.NazwaSerwera));
                ModulStartowy.Connector.ScreenUpdating(true);
                return false;
            }

            // Both loads run before tree building, which reads ListaWartosciAtrybutowWymiarow and
            // ModelBiznesowy.
            model.OdczytajElementyAtrybutowWymiarow();
            model.OdczytajElementyModeluBiznesowego();

            // Filter values typed into the sheet since the last run replace the stored ones here,
            // before they feed the SQL filters and the value lookups below.
            OdswiezFiltryNaPodstawieArkusza(workbook, worksheet, nazwaArkusza);

            // Holds the DISTINCT header combinations on the column axis that have data. It stays
            // null when the option is off, the connection fails or no table comes back, and
            // pruning is then skipped.
            DataTable dopuszczalneWartości = null;
            if (this.wyswietlajTylkoNiepusteElementy)
            {
                bool isMsAccess = model.SerwerDanych is Serwery.SerwerDanychMsAccess;
                List<string> dodaneAtrybuty = new List<string>();
                string struktura = "";
                // MS Access wants each extra join wrapped in parentheses around the previous FROM
                // text, so for Access the joins are nested as "(X INNER JOIN (...) ON ...)"; for
                // other servers they are appended.
                string dane = isMsAccess ? "([_dane])" : "[_dane]";
                // Each column attribute adds its id and wartosc columns and the chain of joins
                // that reaches its table from [_dane].
                foreach (string atrybut in this.Kolumny)
                {
                    // The business model table is joined directly through [_dane].[_model_id] and
                    // exposed as [_model], the column name that PrzytnijDrzewo sorts on.
                    if (atrybut == "Model biznesowy")
                    {
                        struktura += (struktura == "" ? "" : ",") + "[_model].[id] as [_model_id]";
                        struktura += (struktura == "" ? "" : ",") + "[_model].[wartosc] as [_model]";
                        if (isMsAccess)
                            dane = "([_model] INNER JOIN " + dane + " ON [_dane].[_model_id] = [_model].[id])";
                        else
                            dane += " INNER JOIN [_model] ON [_dane].[_model_id] = [_model].[id]";
                        continue;
                    }
                    AtrybutWymiaru a = model.ZnajdzAtrybutWymiaruPoNazwieSQL(atrybut);
                    if (a == null)
                        return ZglosBrakAtrybutu(atrybut);
                    // For an attribute NAME the select gets "[NAME].[id] AS
                    // NAME_id,[NAME].[wartosc] AS NAME", so the result columns carry the same SQL
                    // names as the tree nodes.
                    struktura += (struktura == "" ? "" : ",") + "[" + a.NazwaSQL + "].[id] AS " + a.NazwaSQL + "_id";
                    struktura += (struktura == "" ? "" : ",") + "[" + a.NazwaSQL + "].[wartosc] AS " + a.NazwaSQL;
                    // The chain starts at the hierarchy's Leaf, which is joined to [_dane] because
                    // it has no AtrybutPodrzedny, and climbs through AtrybutNadrzedny, joining
                    // each table to its child. Example: Leaf B with parent A gives " INNER JOIN
                    // [B] ON [_dane].[_B_id] = [B].id INNER JOIN [A] ON [B].[_A_id] = [A].id".
                    // dodaneAtrybuty keeps each table joined once when several attributes share a
                    // hierarchy.
                    a = a.Leaf;
                    while (a != null)
                    {
                        if (!dodaneAtrybuty.Contains(a.NazwaSQL))
                        {
                            if (isMsAccess)
                                dane = string.Format("([{0}] INNER JOIN " + dane + " ON [{1}].[_{0}_id] = [{0}].[id])", a.NazwaSQL, a.AtrybutPodrzedny == null ? "_dane" : a.AtrybutPodrzedny.NazwaSQL);
                            else
                                dane += string.Format(" INNER JOIN [{0}] ON [{1}].[_{0}_id] = [{0}].id", a.NazwaSQL, a.AtrybutPodrzedny == null ? "_dane" : a.AtrybutPodrzedny.NazwaSQL);
                            dodaneAtrybuty.Add(a.NazwaSQL);
                        }

                        a = a.AtrybutNadrzedny;
                    }
                }
                // A row counts as data when any selected measure column is non-null. Example:
                // measures whose PoprzedniaNazwaSQL are X and Y give "([_dane].[X] is not null or
                // [_dane].[Y] is not null)". Measures not found in the model are left out.
                string miarySQL = "";
                foreach (var item in this.Miary)
                {
                    string nazwaMiaryDoPobrania = item;
                    Measure m = model.ZnajdzMiarePoNazwie(nazwaMiaryDoPobrania);
                    if (m != null)
                        miarySQL += (miarySQL == "" ? "" : " or ") + "[_dane].[" + m.PoprzedniaNazwaSQL + "] is not null";
                }
                miarySQL = "(" + miarySQL + ")";

                // Each filter adds an equality on its attribute's wartosc and joins that
                // attribute's tables the same way, so a filter attribute need not be on the axis.
                string filtrySql = "";
                foreach (var item in this.Filtry.Values)
                {
                    WartoscFiltraMapowaniaDynamicznego w = item;
                    AtrybutWymiaru a = model.ZnajdzAtrybutWymiaruPoNazwieSQL(w.NazwaAtrybutu);
                    if (a == null)
                        return ZglosBrakAtrybutu(w.NazwaAtrybutu);
                    // Single quotes are doubled and a null value becomes empty; e.g. x'y on
                    // attribute Rok gives " AND [Rok].[wartosc] = 'x''y'".
                    filtrySql += string.Format(" AND [{0}].[wartosc] = '{1}'", a.NazwaSQL, (w.WartoscAtrybutu ?? "").Replace("'", "''"));
                    a = a.Leaf;
                    while (a != null)
                    {
                        if (!dodaneAtrybuty.Contains(a.NazwaSQL))
                        {
                            if (isMsAccess)
                                dane = string.Format("([{0}] INNER JOIN " + dane + " ON [{1}].[_{0}_id] = [{0}].[id])", a.NazwaSQL, a.AtrybutPodrzedny == null ? "_dane" : a.AtrybutPodrzedny.NazwaSQL);
                            else
                                dane += string.Format(" INNER JOIN [{0}] ON [{1}].[_{0}_id] = [{0}].id", a.NazwaSQL, a.AtrybutPodrzedny == null ? "_dane" : a.AtrybutPodrzedny.NazwaSQL);
                            dodaneAtrybuty.Add(a.NazwaSQL);
                        }

                        a = a.AtrybutNadrzedny;
                    }
                }

                // The query runs only when the server is already connected or a connection
                // succeeds, and the connection is closed right after it.
                string sql = "SELECT DISTINCT " + struktura + " FROM " + dane + " WHERE " + miarySQL + filtrySql;
                if (model.SerwerDanych.Polaczony(model.NazwaSQLBazy) || model.SerwerDanych.Polacz(model.NazwaSQLBazy))
                {
                    DataSet dataset = model.SerwerDanych.Instance.SerwerDanych.ExecuteQuery(sql);
                    model.SerwerDanych.Rozlacz();
                    dopuszczalneWartości = dataset != null && dataset.Tables.Count > 0 ? dataset.Tables[0] : null;
                }
            }

            // The first column attribute yields the roots. RozbudujDrzewo then adds one level
            // under every root for each remaining attribute, and any failure there ends the
            // refresh.
            wartosciKolumnowe.Clear();
            if (this.Kolumny.Count > 0)
            {
                string atrybut = this.Kolumny[0];
                if (atrybut == "Model biznesowy")
                {
                    foreach (var item in model.ModelBiznesowy.ZbierzWartosciNaNajnizszymPoziomie(true))
                    {
                        Wezel w = new Wezel("Model biznesowy", item);
                        wartosciKolumnowe.Add(w);
                        // Builds the rest of this root's subtree; false means a listed attribute
                        // was missing from the model and has already been reported.
                        if (!RozbudujDrzewo(model, w, this.Kolumny, 1))
                        {
                            ModulStartowy.Connector.ScreenUpdating(true);
                            return false;
                        }
                    }
                }
                else
                {
                    // An unknown first attribute leaves the axis without roots instead of
                    // reporting an error.
                    AtrybutWymiaru a = model.ZnajdzAtrybutWymiaruPoNazwieSQL(atrybut);
                    if (a != null)
                    {
                        // Restricts the value list by filters on attributes above this one in the
                        // same dimension. The walk goes down from the dimension's top attribute
                        // through AtrybutPodrzedny and stops at this attribute or at the first
                        // level without a filter.
                        var filtryDla = new List<WartoscAtrybutuWymiaru>();
                        AtrybutWymiaru aa = a.Wymiar.AtrybutWymiaru;
                        while (a.NazwaSQL != aa.NazwaSQL && aa != null && this.filtry.ContainsKey(aa.NazwaSQL))
                        {
                            filtryDla.Add(new WartoscAtrybutuWymiaru(aa.Model, aa.NazwaSQL, aa.TypWartosci, int.MinValue, this.filtry[aa.NazwaSQL].WartoscAtrybutu, 0, false));
                            aa = aa.AtrybutPodrzedny;
                        }

                        // Value list for the first attribute, narrowed by filtryDla.
                        var listaWartosci = model.PobierzListeWartosciAtrybutuWymiaru(a, filtryDla);
                        foreach (WartoscAtrybutuWymiaru wa in listaWartosci)
                        {
                            // The returned list is checked by attribute name, so only values of
                            // this attribute become roots.
                            if (wa.NazwaSQLAtrybutWymiaru == atrybut)
                            {
                                Wezel w = new Wezel(wa.NazwaSQLAtrybutWymiaru, wa.Wartosc);
                                wartosciKolumnowe.Add(w);
                                if (!RozbudujDrzewo(model, w, this.Kolumny, 1))
                                {
                                    ModulStartowy.Connector.ScreenUpdating(true);
                                    return false;
                                }
                            }
                        }
                    }
                }
            }
            // przycięcie do niepustych elementów
            if (this.wyswietlajTylkoNiepusteElementy && dopuszczalneWartości != null)
                PrzytnijDrzewo(this.wartosciKolumnowe, dopuszczalneWartości);

            // Mirrors the column query above, built from Wiersze, and gives the combinations used
            // to prune the row trees.
            DataTable dopuszczalneWartości2 = null;
            if (this.wyswietlajTylkoNiepusteElementy)
            {
                bool isMsAccess = model.SerwerDanych is Serwery.SerwerDanychMsAccess;
                List<string> dodaneAtrybuty = new List<string>();
                string struktura = "";
                string dane = "[_dane]";
                foreach (string atrybut in this.Wiersze)
                {
                    if (atrybut == "Model biznesowy")
                    {
                        struktura += (struktura == "" ? "" : ",") + "[_model].[id] as [_model_id]";
                        struktura += (struktura == "" ? "" : ",") + "[_model].[wartosc] as [_model]";
                        if (isMsAccess)
                            dane = "([_model] INNER JOIN " + dane + " ON [_dane].[_model_id] = [_model].[id])";
                        else
                            dane += " INNER JOIN [_model] ON [_dane].[_model_id] = [_model].[id]";
                        continue;
                    }
                    AtrybutWymiaru a = model.ZnajdzAtrybutWymiaruPoNazwieSQL(atrybut);
                    if (a == null)
                        return ZglosBrakAtrybutu(atrybut);
                    struktura += (struktura == "" ? "" : ",") + "[" + a.NazwaSQL + "].[id] AS " + a.NazwaSQL + "_id";
                    struktura += (struktura == "" ? "" : ",") + "[" + a.NazwaSQL + "].[wartosc] AS " + a.NazwaSQL;
                    a = a.Leaf;
                    while (a != null)
                    {
                        if (!dodaneAtrybuty.Contains(a.NazwaSQL))
                        {
                            if (isMsAccess)
                                dane = string.Format("([{0}] INNER JOIN " + dane + " ON [{1}].[_{0}_id] = [{0}].[id])", a.NazwaSQL, a.AtrybutPodrzedny == null ? "_dane" : a.AtrybutPodrzedny.NazwaSQL);
                            else
                                dane += string.Format(" INNER JOIN [{0}] ON [{1}].[_{0}_id] = [{0}].id", a.NazwaSQL, a.AtrybutPodrzedny == null ? "_dane" : a.AtrybutPodrzedny.NazwaSQL);
                            dodaneAtrybuty.Add(a.NazwaSQL);
                        }

                        a = a.AtrybutNadrzedny;
                    }
                }
                string miarySQL = "";
                foreach (var item in this.Miary)
                {
                    string nazwaMiaryDoPobrania = item;
                    Measure m = model.ZnajdzMiarePoNazwie(nazwaMiaryDoPobrania);
                    if (m != null)
                        miarySQL += (miarySQL == "" ? "" : " or ") + "[_dane].[" + m.PoprzedniaNazwaSQL + "] is not null";
                }
                miarySQL = "(" + miarySQL + ")";

                string filtrySql = "";
                foreach (var item in this.Filtry.Values)
                {
                    WartoscFiltraMapowaniaDynamicznego w = item;
                    AtrybutWymiaru a = model.ZnajdzAtrybutWymiaruPoNazwieSQL(w.NazwaAtrybutu);
                    if (a == null)
                        return ZglosBrakAtrybutu(w.NazwaAtrybutu);
                    filtrySql += string.Format(" AND [{0}].[wartosc] = '{1}'", a.NazwaSQL, (w.WartoscAtrybutu ?? "").Replace("'", "''"));
                    a = a.Leaf;
                    while (a != null)
                    {
                        if (!dodaneAtrybuty.Contains(a.NazwaSQL))
                        {
                            if (isMsAccess)
                                dane = string.Format("([{0}] INNER JOIN " + dane + " ON [{1}].[_{0}_id] = [{0}].[id])", a.NazwaSQL, a.AtrybutPodrzedny == null ? "_dane" : a.AtrybutPodrzedny.NazwaSQL);
                            else
                                dane += string.Format(" INNER JOIN [{0}] ON [{1}].[_{0}_id] = [{0}].id", a.NazwaSQL, a.AtrybutPodrzedny == null ? "_dane" : a.AtrybutPodrzedny.NazwaSQL);
                            dodaneAtrybuty.Add(a.NazwaSQL);
                        }

                        a = a.AtrybutNadrzedny;
                    }
                }

                string sql = "SELECT DISTINCT " + struktura + " FROM " + dane + " WHERE " + miarySQL + filtrySql;
                if (model.SerwerDanych.Polaczony(model.NazwaSQLBazy) || model.SerwerDanych.Polacz(model.NazwaSQLBazy))
                {
                    DataSet dataset = model.SerwerDanych.Instance.SerwerDanych.ExecuteQuery(sql);
                    model.SerwerDanych.Rozlacz();
                    dopuszczalneWartości2 = dataset != null && dataset.Tables.Count > 0 ? dataset.Tables[0] : null;
                }
            }

            // Row roots and subtrees are built exactly like the column ones, from Wiersze.
            wartosciWierszowe.Clear();
            if (this.Wiersze.Count > 0)
            {
                string atrybut = this.Wiersze[0];
                if (atrybut == "Model biznesowy")
                {
                    foreach (var item in model.ModelBiznesowy.ZbierzWartosciNaNajnizszymPoziomie(true))
                    {
                        Wezel w = new Wezel("Model biznesowy", item);
                        wartosciWierszowe.Add(w);
                        if (!RozbudujDrzewo(model, w, this.Wiersze, 1))
                        {
                            ModulStartowy.Connector.ScreenUpdating(true);
                            return false;
                        }
                    }
                }
                else
                {
                    AtrybutWymiaru a = model.ZnajdzAtrybutWymiaruPoNazwieSQL(atrybut);
                    if (a != null)
                    {
                        var filtryDla = new List<WartoscAtrybutuWymiaru>();
                        AtrybutWymiaru aa = a.Wymiar.AtrybutWymiaru;
                        while (a.NazwaSQL != aa.NazwaSQL && aa != null && this.filtry.ContainsKey(aa.NazwaSQL))
                        {
                            filtryDla.Add(new WartoscAtrybutuWymiaru(aa.Model, aa.NazwaSQL, aa.TypWartosci, int.MinValue, this.filtry[aa.NazwaSQL].WartoscAtrybutu, 0, false));
                            aa = aa.AtrybutPodrzedny;
                        }

                        var listaWartosci = model.PobierzListeWartosciAtrybutuWymiaru(a, filtryDla);
                        foreach (WartoscAtrybutuWymiaru wa in listaWartosci)
                        {
                            if (wa.NazwaSQLAtrybutWymiaru == atrybut)
                            {
                                Wezel w = new Wezel(wa.NazwaSQLAtrybutWymiaru, wa.Wartosc);
                                wartosciWierszowe.Add(w);
                                if (!RozbudujDrzewo(model, w, this.Wiersze, 1))
                                {
                                    ModulStartowy.Connector.ScreenUpdating(true);
                                    return false;
                                }
                            }
                        }
                    }
                }
            }
            // przycięcie do niepustych elementów
            if (this.wyswietlajTylkoNiepusteElementy && dopuszczalneWartości2 != null)
                PrzytnijDrzewo(this.wartosciWierszowe, dopuszczalneWartości2);

            // przyporządkowanie adrssów wężłom
            int col = 1 + this.Wiersze.Count + (this.prezentujMiaryWKolumnach ? 0 : 1);
            // Column headers start to the right of the row header columns (plus the measure-label
            // column when measures go in rows) and below the filter block, which takes one row per
            // filter and a blank row after it. Example: 2 row attributes, measures in columns and
            // 3 filters give column 3 and row 5, relative to the start cell.
            int row = 1 + (this.filtry.Count + (this.filtry.Count > 0 ? 1 : 0));
            // Each call returns the next free column, so the roots sit side by side in list order.
            foreach (Wezel w in this.wartosciKolumnowe)
                col = PrzyporzadkujDrzewuAdresyKomorek(w, col, row, Orientacja.Kolumny);

            // Row headers start in the first column, below the filter block, the column header
            // rows and, when measures go in columns, the measure-label row. Example: 2 column
            // attributes, measures in columns and 3 filters give 1 + 2 + 1 + 4 = 8.
            row = 1 + this.Kolumny.Count + (this.prezentujMiaryWKolumnach ? 1 : 0) + (this.filtry.Count + (this.filtry.Count > 0 ? 1 : 0));
            col = 1;
            foreach (Wezel w in this.wartosciWierszowe)
                row = PrzyporzadkujDrzewuAdresyKomorek(w, col, row, Orientacja.Wiersze);

            // wyznaczenie szerokości i wysokości obszaru mapowanego dynamicznie
            int newSzerokosc = 0;
            // Width is the span of all column roots plus the row header columns; height is worked
            // out the same way. Example: 3 column leaves with 2 measures in columns span 6
            // columns, and 1 row attribute makes 7. Then 4 row leaves, 1 column attribute, the
            // measure row and 2 filters give a height of 4 + 1 + 1 + 3 = 9.
            foreach (Wezel w in this.wartosciKolumnowe)
                newSzerokosc += w.Szerokosc;
            newSzerokosc += this.Wiersze.Count + (this.prezentujMiaryWKolumnach ? 0 : 1);

            int newWysokosc = 0;
            foreach (Wezel w in this.wartosciWierszowe)
                newWysokosc += w.Wysokosc;
            newWysokosc += this.Kolumny.Count + (this.prezentujMiaryWKolumnach ? 1 : 0) + (this.filtry.Count + (this.filtry.Count > 0 ? 1 : 0));

            // On the first run the size is only recorded. Otherwise the old area is cleared as
            // whole rows, and rows below it keep their position, before the new size is stored.
            if (this.szerokosc == 0 && this.wysokosc == 0)
            {
                this.szerokosc = newSzerokosc;
                this.wysokosc = newWysokosc;
            }
            else
            {
                // Each delete at the same start row pulls the next old row up; the count is the
                // previous height, read before it is overwritten. The same number of blank rows is
                // then inserted back.
                for (int i = 0; i < wysokosc; i++)
                    ModulStartowy.Connector.DeleteRow(worksheet, new ExcelAddress(ModulStartowy.Connector.RCNames, this.nazwaArkusza, poczatkowyWiersz, poczatkowaKolumna));
                for (int i = 0; i < wysokosc; i++)
                    ModulStartowy.Connector.AddRow(worksheet, new ExcelAddress(ModulStartowy.Connector.RCNames, this.nazwaArkusza, poczatkowyWiersz, poczatkowaKolumna));

                this.szerokosc = newSzerokosc;
                this.wysokosc = newWysokosc;
            }

            // Maximum is width times height, and every increment below is capped at Maximum.
            PostepOperacji pasek = new PostepOperacji(false);
            pasek.Minimum = 0;
            pasek.Maximum = (this.szerokosc) * (this.wysokosc);
            pasek.Value = 0;
            pasek.Opis = "Generowanie mapowania dynamicznego";
            pasek.Show();

            // przygotowanie komórek
            PrzeniesFiltryDoArkusza(workbook, worksheet, nazwaArkusza);
            // Column trees are written root by root, each subtree depth-first.
            if (this.wartosciKolumnowe.Count > 0)
                foreach (Wezel w in this.wartosciKolumnowe)
                    PrzeniesDrzewoDoArkusza(workbook, worksheet, nazwaArkusza, w, Orientacja.Kolumny, pasek);
            else
            {
                // With no column headers and measures in columns, the measure labels go in one row
                // just right of the row header columns. Example: start column 1 and one row
                // attribute give szerokosc 1, so the labels start in column 2, on the first row
                // after the filter block.
                if (this.prezentujMiaryWKolumnach)
                {
                    int _col = poczatkowaKolumna + this.szerokosc;
                    int _row = poczatkowyWiersz + (this.filtry.Count > 0 ? this.filtry.Count + 1 : 0);
                    foreach (var item in Miary)
                    {
                        string miara = item;
                        ExcelAddress addr = new ExcelAddress(ModulStartowy.Connector.RCNames, this.nazwaArkusza, _row, _col);
                        ModulStartowy.Connector.SetValue(workbook, addr, miara);
                        ModulStartowy.Connector.SetBorder(workbook, addr, ExcelConnector.BorderStyle.Solid);
                        ModulStartowy.Connector.SetBackgroundColor(workbook, addr, 13684991);
                        _col++;
                        if (pasek.Value < pasek.Maximum)
                            pasek.Value += 1;
                        // DoEvents runs on every tenth step so the window stays responsive.
                        if (pasek.Value % 10 == 0)
                            System.Windows.Forms.Application.DoEvents();
                    }
                }
            }
            // Row trees are written the same way.
            if (this.wartosciWierszowe.Count > 0)
                foreach (Wezel w in this.wartosciWierszowe)
                    PrzeniesDrzewoDoArkusza(workbook, worksheet, nazwaArkusza, w, Orientacja.Wiersze, pasek);
            else
            {
                // The mirror case puts the measure labels in the start column, stacked just below
                // the column header rows, because wysokosc then counts only those rows and the
                // filter block.
                if (!this.prezentujMiaryWKolumnach)
                {
                    int _col = poczatkowaKolumna;
                    int _row = poczatkowyWiersz + this.wysokosc;
                    foreach (var item in Miary)
                    {
                        string miara = item;
                        ExcelAddress addr = new ExcelAddress(ModulStartowy.Connector.RCNames, this.nazwaArkusza, _row, _col);
                        ModulStartowy.Connector.SetValue(workbook, addr, miara);
                        ModulStartowy.Connector.SetBorder(workbook, addr, ExcelConnector.BorderStyle.Solid);
                        ModulStartowy.Connector.SetBackgroundColor(workbook, addr, 13684991);
                        _row++;
                        if (pasek.Value < pasek.Maximum)
                            pasek.Value += 1;
                        if (pasek.Value % 10 == 0)
                            System.Windows.Forms.Application.DoEvents();
                    }
                }
            }

            // The formulas written here point at the filter value cells and the header cells
            // placed above.
            WypelnijObszarDanych(workbook, nazwaArkusza, model, pasek);

            // Attribute captions go in the column just left of the column headers, one per
            // column-header level. This is an absolute sheet position, shifted by the start
            // column and row like the header addresses.
            col = this.poczatkowaKolumna - 1 + this.Wiersze.Count + (this.prezentujMiaryWKolumnach ? 0 : 1);
            row = this.poczatkowyWiersz + (this.filtry.Count + (this.filtry.Count > 0 ? 1 : 0));
            // Captions go in the column just left of the first column header. When that column
            // falls before the start column (no row attributes and measures in columns), an empty
            // list is used and no caption is written.
            foreach (var item in (col >= this.poczatkowaKolumna ? this.Kolumny : new List<string>()))
            {
                string atrybut = item;
                AtrybutWymiaru a = model.ZnajdzAtrybutWymiaruPoNazwieSQL(atrybut);
                ExcelAddress address = new ExcelAddress(ModulStartowy.Connector.RCNames, this.nazwaArkusza, row, col);
                ModulStartowy.Connector.SetValue(workbook, address, a != null ? a.Nazwa : atrybut);
                ModulStartowy.Connector.SetBorder(workbook, address, ExcelConnector.BorderStyle.Solid);
                ModulStartowy.Connector.SetBackgroundColor(workbook, address, 14680035);
                row++;
                if (pasek.Value < pasek.Maximum)
                    pasek.Value += 1;
                if (pasek.Value % 10 == 0)
                    System.Windows.Forms.Application.DoEvents();
            }

            // Row attribute captions go in the row just above the first row header, one per row
            // header column. They are skipped the same way when that row would lie above the start
            // row, which happens with no column attributes, no measure row and no filters.
            row = this.poczatkowyWiersz - 1 + this.Kolumny.Count + (this.prezentujMiaryWKolumnach ? 1 : 0) + (this.filtry.Count + (this.filtry.Count > 0 ? 1 : 0));
            col = this.poczatkowaKolumna;
            foreach (var item in (row >= this.poczatkowyWiersz ? this.Wiersze : new List<string>()))
            {
                string atrybut = item;
                AtrybutWymiaru a = model.ZnajdzAtrybutWymiaruPoNazwieSQL(atrybut);
                ExcelAddress address = new ExcelAddress(ModulStartowy.Connector.RCNames, this.nazwaArkusza, row, col);
                ModulStartowy.Connector.SetValue(workbook, address, a != null ? a.Nazwa : atrybut);
                ModulStartowy.Connector.SetBorder(workbook, address, ExcelConnector.BorderStyle.Solid);
                ModulStartowy.Connector.SetBackgroundColor(workbook, address, 14680035);
                col++;
                if (pasek.Value < pasek.Maximum)
                    pasek.Value += 1;
                if (pasek.Value % 10 == 0)
                    System.Windows.Forms.Application.DoEvents();
            }

            // The bar is created only after the last early return, so it is closed and disposed
            // only here.
            pasek.Close();
            pasek.Dispose();
            ModulStartowy.Connector.ScreenUpdating(true);

            MenadzerObslugiZdarzenExcela.Instance.ReAttach(ModulStartowy.Connector);

            return true;
        }

        /// <summary>
        /// Reports an attribute that the changed model no longer has, turns screen updating back on
        /// and gives false, so Odswiez stops.
        /// </summary>
        private static bool ZglosBrakAtrybutu(string nazwa)
        {
            Komunikaty.ShowError(string.Format("W modelu nie znaleziono wymiaru o nazwie '{0}'. Model uległ zmianie - konieczne jest przeprowadzenie ponownego mapowania", nazwa));
            ModulStartowy.Connector.ScreenUpdating(true);
            return false;
        }

        /// <summary>
        /// Rozbudowuje drzewo na podstawie listy atrybutów do odtworzenia.
        /// </summary>
        /// <param name="model">Model zawierający definicję wymiarów</param>
        /// <param name="wezel">Węzeł z poziomi hierarchii</param>
        /// <param name="listaWartosci">Lista wartości do odtworzenia</param>
        /// <param name="index">Aktualny index do operowania w listaWartosci</param>
        private bool RozbudujDrzewo(Model model, Wezel wezel, List<string> listaWartosci, int index)
        {
            // The recursion ends when index passes the last attribute; Odswiez starts at 1 because
            // index 0 gave the roots.
            if (listaWartosci.Count == index)
                return true;
            // A business model level adds every lowest-level value under this node, with an
            // apostrophe prefix, so each parent gets the same full list.
            if (listaWartosci[index] == "Model biznesowy")
            {
                foreach (var item in model.ModelBiznesowy.ZbierzWartosciNaNajnizszymPoziomie(true))
                    wezel.DodajWartoscPodrzedna("Model biznesowy", "'" + item);
                bool result = true;
                // Deeper levels are built child by child, and the first false stops the whole
                // build.
                if (listaWartosci.Count > index + 1)
                {
                    foreach (Wezel w in wezel.WartosciPodrzedne)
                    {
                        result = result && RozbudujDrzewo(model, w, listaWartosci, index + 1);
                        if (!result)
                            return false;
                    }
                }
                return true;
            }
            // A missing attribute shows the same message as ZglosBrakAtrybutu, but screen updating
            // is left to the caller, which turns it back on.
            AtrybutWymiaru a = model.ZnajdzAtrybutWymiaruPoNazwieSQL(listaWartosci[index]);
            if (a == null)
            {
                Komunikaty.ShowError(string.Format("W modelu nie znaleziono wymiaru o nazwie '{0}'. Model uległ zmianie - konieczne jest przeprowadzenie ponownego mapowania", listaWartosci[index]));
                return false;
            }
            // jeśli dany atrybut nie ma atrybutu nadrzędnego to jego wartości są definiowane w pierwszej kolejności 
            if (a.AtrybutNadrzedny == null)
            {
                // A top-level attribute takes every model value with its SQL name, whatever the
                // parent node holds; text attributes get the apostrophe.
                foreach (WartoscAtrybutuWymiaru wa in model.ListaWartosciAtrybutowWymiarow)
                {
                    if (wa.NazwaSQLAtrybutWymiaru == a.NazwaSQL)
                        wezel.DodajWartoscPodrzedna(wa.NazwaSQLAtrybutWymiaru, (a.TypWartosci == TypWartosci.twTekst ? "'" : "") + wa.Wartosc);
                }
                bool result = true;
                if (listaWartosci.Count > index + 1)
                    foreach (Wezel w in wezel.WartosciPodrzedne)
                    {
                        result = result && RozbudujDrzewo(model, w, listaWartosci, index + 1);
                        if (!result)
                            return false;
                    }
                return true;
            }
            // w przypadku hierarchii wartości tworzone są od górnego atrybutu - najpierw sprawdzamy czy istnieją filtry
            List<Wezel> wezly = new List<Wezel>();
            // For a hierarchical attribute, the ancestor values are gathered top first. Each
            // ancestor attribute is taken from the nearest tree node above that belongs to it or,
            // failing that, from a filter on it; an ancestor found in neither place is left out.
            AtrybutWymiaru aa = a.AtrybutNadrzedny;
            Wezel w2 = wezel;
            while (aa != null)
            {
                // w2 keeps its position between ancestor levels, so a higher ancestor is searched
                // for only above the node matched for the lower one. Once w2 runs past the root,
                // the remaining ancestors can only come from filters.
                while (w2 != null && w2.NazwaSQLAtrybutWymiaru != aa.NazwaSQL)
                    w2 = w2.WartoscNadrzedna;
                if (w2 != null)
                    wezly.Insert(0, w2);
                else
                {
                    foreach (string filtr in this.filtry.Keys)
                        if (filtr == aa.NazwaSQL)
                        {
                            // The filter value becomes a parentless node used only for matching
                            // below.
                            wezly.Insert(0, new Wezel(filtr, this.filtry[filtr].WartoscAtrybutu));
                            break;
                        }
                }

                aa = aa.AtrybutNadrzedny;
            }
            // jeśli nie ma kolejnych atrybutów nadrzędnych, a istniały jakieś filtry na nadrzędne atrybuty to poszukujemy wartości w filtrach
            if (wezly.Count == 0 && a.AtrybutNadrzedny != null)
            {
                // Runs only when no ancestor value was found at all, and takes every ancestor that
                // has a filter, inserted top first.
                aa = a.AtrybutNadrzedny;
                while (aa != null)
                {
                    foreach (string filtr in this.filtry.Keys)
                        if (filtr == aa.NazwaSQL)
                            wezly.Insert(0, new Wezel(aa.NazwaSQL, this.filtry[filtr].WartoscAtrybutu));
                    aa = aa.AtrybutNadrzedny;
                }
            }

            // pozostała część nalezy do atrybutu nadrzędnego - należy ją dopasować do filtrów
            List<WartoscAtrybutuWymiaru> listaWartosciAtrybutowWymiarow = model.ListaWartosciAtrybutowWymiarow;
            // Walks the model's value hierarchy top-down: at each step the value matching the next
            // ancestor by name and apostrophe-free value is found, and its children become the
            // list searched next. Example: ancestors Rok "'2020" then Kwartal "'Q1" lead from the
            // full list to the children of 2020, then to the children of Q1, which are added
            // below.
            for (int i = 0; i < wezly.Count; i++)
            {
                foreach (WartoscAtrybutuWymiaru wa in listaWartosciAtrybutowWymiarow)
                {
                    if (wa.NazwaSQLAtrybutWymiaru == wezly[i].NazwaSQLAtrybutWymiaru && wa.Wartosc == wezly[i].WartoscDoPorownania)
                    {
                        listaWartosciAtrybutowWymiarow = wa.WartosciAtrybutuWymiaruPodrzedne;
                        break;
                    }
                }
            }

            // jeżeli istnieje potomek w zdefiniowanym filtrze
            if (listaWartosciAtrybutowWymiarow != null && listaWartosciAtrybutowWymiarow.Count > 0)
            {
                // Only the values reached this way become children. A null or empty list adds
                // nothing and the method still returns true, which leaves the node a leaf.
                foreach (WartoscAtrybutuWymiaru wa in listaWartosciAtrybutowWymiarow)
                    wezel.DodajWartoscPodrzedna(wa.NazwaSQLAtrybutWymiaru, (a.TypWartosci == TypWartosci.twTekst ? "'" : "") + wa.Wartosc);
                bool result = true;
                if (listaWartosci.Count > index + 1)
                    foreach (Wezel w in wezel.WartosciPodrzedne)
                    {
                        result = result && RozbudujDrzewo(model, w, listaWartosci, index + 1);
                        if (!result)
                            return false;
                    }
            }
            return true;
        }

        /// <summary>
        /// Przycina drzewo na podstawie dostępnych danych.
        /// </summary>
        /// <param name="wezly">Lista węzłów do przycięcia</param>
        /// <param name="dopuszczalneWartosci">Dopuszczalne kombinacje wartości</param>
        private void PrzytnijDrzewo(List<Wezel> wezly, DataTable dopuszczalneWartosci)
        {
            // Runs backwards so that RemoveAt(i) does not shift entries not yet visited.
            for (int i = wezly.Count - 1; i > -1; i--)
            {
                Wezel w = wezly[i];
                // An inner node is kept only if at least one of its children survives pruning.
                if (w.WartosciPodrzedne.Count > 0)
                {
                    PrzytnijDrzewo(w.WartosciPodrzedne, dopuszczalneWartosci);
                    if (w.WartosciPodrzedne.Count == 0)
                    {
                        // The node is detached from its parent's child list only when that list
                        // is not wezly itself, so it is removed exactly once.
                        if (w.WartoscNadrzedna != null && w.WartoscNadrzedna.WartosciPodrzedne != wezly)
                            w.WartoscNadrzedna.WartosciPodrzedne.Remove(w);
                        wezly.RemoveAt(i);
                    }
                }
                else
                {
                    // sprawdzenie, czy ścieżka nie jest usunięta
                    string sort = "";
                    // For a leaf, the whole path up to the root becomes the sort columns and the
                    // key values, leaf first, matching the column aliases in the query from
                    // Odswiez (attribute SQL names and _model).
                    List<object> dane = new List<object>();
                    Wezel w2 = w;
                    while (w2 != null)
                    {
                        if (w2.NazwaSQLAtrybutWymiaru == "Model biznesowy")
                        {
                            sort += (sort == "" ? "" : ",") + "_model";
                            // A business model value is a path split by '|', and only its last
                            // part is compared with [_model].[wartosc]; e.g. "'A|B" gives "B".
                            string[] tmp = w2.WartoscDoPorownania.Split('|');
                            dane.Add(tmp[tmp.Length - 1]);
                        }
                        else
                        {
                            sort += (sort == "" ? "" : ",") + w2.NazwaSQLAtrybutWymiaru;
                            dane.Add(w2.WartoscDoPorownania);
                        }

                        w2 = w2.WartoscNadrzedna;
                    }
                    // DataView.Find needs Sort to name the key columns in the same order as the
                    // key array, and a leaf whose combination has no row is dropped. Example: leaf
                    // Rok "'2020" under business model "A|B" gives sort "Rok,_model" and key
                    // {"2020","B"}.
                    dopuszczalneWartosci.DefaultView.Sort = sort;
                    if (dopuszczalneWartosci.DefaultView.Find(dane.ToArray()) == -1)
                        wezly.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// Gives a subtree absolute cell ranges in preorder and returns the next free position
        /// along the axis: a column for Kolumny, a row for Wiersze. col and row are 1-based offsets
        /// inside the area, and the absolute cell is start + offset - 1.
        /// </summary>
        private int PrzyporzadkujDrzewuAdresyKomorek(Wezel wezel, int col, int row, Orientacja orientacja)
        {
            wezel.Col = this.poczatkowaKolumna + col - 1;
            wezel.Row = this.poczatkowyWiersz + row - 1;
            // Across its axis a node takes exactly one line: a column header node is one row high
            // and a row header node one column wide.
            if (orientacja == Orientacja.Kolumny)
                wezel.RowEnd = this.poczatkowyWiersz + row - 1;
            else
                wezel.ColEnd = this.poczatkowaKolumna + col - 1;
            if (wezel.WartosciPodrzedne.Count > 0)
            {
                // Children go one line further out and are laid out from the node's own position;
                // the node ends just before the next free position its children return.
                if (orientacja == Orientacja.Kolumny)
                {
                    row++;
                    foreach (Wezel w in wezel.WartosciPodrzedne)
                        col = PrzyporzadkujDrzewuAdresyKomorek(w, col, row, Orientacja.Kolumny);
                    wezel.ColEnd = this.poczatkowaKolumna + col - 1 - 1; // miało by powinno by -1 - zostało tak dla lepszej czytelności
                }
                else
                {
                    col++;
                    foreach (Wezel w in wezel.WartosciPodrzedne)
                        row = PrzyporzadkujDrzewuAdresyKomorek(w, col, row, Orientacja.Wiersze);
                    wezel.RowEnd = this.poczatkowyWiersz + row - 1 - 1; // miało by powinno by -1
                }
            }
            else
            {
                // A leaf spans one position, or Miary.Count positions when the measures run along
                // its axis. Example: start column 1, col 2 and 3 measures in columns give Col 2
                // and ColEnd 4, and the call returns 5. A parent of two such leaves at col 2 gets
                // ColEnd 7 and returns 8.
                if (orientacja == Orientacja.Kolumny)
                {
                    if (this.prezentujMiaryWKolumnach)
                        col += this.Miary.Count - 1;
                    wezel.ColEnd = this.poczatkowaKolumna + col - 1;
                    col++;
                }
                else
                {
                    if (!this.prezentujMiaryWKolumnach)
                        row += this.Miary.Count - 1;
                    wezel.RowEnd = this.poczatkowyWiersz + row - 1;
                    row++;
                }
            }
            return orientacja == Orientacja.Kolumny ? col : row;
        }

        /// <summary>
        /// Odświeża filtry na podstawie aktualnych wartości w arkuszu.
        /// </summary>
        /// <param name="workbook">Skoroszyt o postaci zależnej od środowiska - czyli ICanonicalConnector.GetActiveWorkbook()</param>
        /// <param name="worksheet">Arkusz o postaci zależnej od środowiska - czyli ICanonicalConnector.GetWorkSheet(workbook, ...)</param>
        /// <param name="worksheetName">Nazwa arkusza</param>
        private void OdswiezFiltryNaPodstawieArkusza(object workbook, object worksheet, string worksheetName)
        {
            // Reads the value cell of each filter: one row per dictionary key from the start row,
            // in the column right of the filter name, where PrzeniesFiltryDoArkusza writes the
            // values.
            var row = this.poczatkowyWiersz;
            var col = this.poczatkowaKolumna + 1;
            foreach (string filtr in this.filtry.Keys)
            {
                ExcelAddress addr = new ExcelAddress(ModulStartowy.Connector.RCNames, worksheetName, row, col);
                object value = ModulStartowy.Connector.GetValue(workbook, addr);
                // An empty cell leaves the stored filter value unchanged.
                if (value != null)
                {
                    string s = Conv.ToString(value);
                    if (s != null)
                    {
                        // The last entry of the hierarchy path is replaced too, so an ELEMENT
                        // formula built later points at the new value.
                        if (this.filtry[filtr].ListaWartosciHierarchii.Count > 0)
                            this.filtry[filtr].ListaWartosciHierarchii[this.filtry[filtr].ListaWartosciHierarchii.Count - 1] = s;
                        this.filtry[filtr].WartoscAtrybutu = s;
                    }
                }
                row++;
            }
        }

        /// <summary>
        /// Writes the filter block: the name in the start column and the value or ELEMENT formula
        /// in the column next to it, both bordered and filled.
        /// </summary>
        private void PrzeniesFiltryDoArkusza(object workbook, object worksheet, string worksheetName)
        {
            var row = this.poczatkowyWiersz;
            var col = this.poczatkowaKolumna;
            foreach (string filtr in this.filtry.Keys)
            {
                // An entry with a null value is skipped without moving to the next row.
                if (this.filtry[filtr] == null)
                    continue;
                ExcelAddress addr = new ExcelAddress(ModulStartowy.Connector.RCNames, worksheetName, row, col);
                ModulStartowy.Connector.SetValue(workbook, addr, filtr);
                ExcelArea area = new ExcelArea(ModulStartowy.Connector.RCNames, worksheetName, row, col, 1, 1);
                ModulStartowy.Connector.SetBorder(workbook, area, ExcelConnector.BorderStyle.Solid);
                ModulStartowy.Connector.SetBackgroundColor(workbook, addr, 13697023);
                addr = new ExcelAddress(ModulStartowy.Connector.RCNames, worksheetName, row, col + 1);
                if (this.wstawFunkcjeElementWPoleFiltrow)
                {
                    string s = "";
                    // The path parts become "&[part]" joined by dots: {"2020","Q1"} gives
                    // "&[2020].&[Q1]". The cell then gets
                    // =ELEMENT("model";"hierarchy.&[2020].&[Q1]"; 0), with semicolons as argument
                    // separators.
                    foreach (string hierarchia in this.filtry[filtr].ListaWartosciHierarchii)
                        s += (s == "" ? "" : ".") + "&[" + hierarchia + "]";
                    string w = "=ELEMENT(\"" + modelInfo.Nazwa + "\";\"" + this.filtry[filtr].NazwaHierarchii + "." + s + "\"; 0)";
                    ModulStartowy.Connector.SetValue(workbook, addr, w);
                }
                else
                    ModulStartowy.Connector.SetValue(workbook, addr, this.filtry[filtr].WartoscAtrybutu);
                area = new ExcelArea(ModulStartowy.Connector.RCNames, worksheetName, row, col + 1, 1, 1);
                ModulStartowy.Connector.SetBorder(workbook, area, ExcelConnector.BorderStyle.Solid);
                ModulStartowy.Connector.SetBackgroundColor(workbook, addr, 13684991);
                row++;
            }

        }

        private void PrzeniesDrzewoDoArkusza(object workbook, object worksheet, string worksheetName, Wezel wezel, Orientacja orientacja, PostepOperacji po)
        {
            // Writes one node and then its subtree depth-first, with one progress step per cell.
            ExcelAddress adres = new ExcelAddress(ModulStartowy.Connector.RCNames, worksheetName, wezel.Row, wezel.Col);
            ModulStartowy.Connector.SetValue(workbook, adres, wezel.Wartosc);
            if (po.Value < po.Maximum)
                po.Value += 1;
            if (po.Value % 10 == 0)
                System.Windows.Forms.Application.DoEvents();
            // A node larger than one cell has its whole range bordered and merged; the fill is set
            // on the top-left cell only.
            if (wezel.Row != wezel.RowEnd || wezel.Col != wezel.ColEnd)
            {
                ExcelArea addr = new ExcelArea(ModulStartowy.Connector.RCNames, worksheetName, wezel.Row, wezel.Col, wezel.RowEnd - wezel.Row + 1, wezel.ColEnd - wezel.Col + 1);
                object range = ModulStartowy.Connector.GetRange(worksheet, addr);
                ModulStartowy.Connector.SetBorder(workbook, addr, ExcelConnector.BorderStyle.Solid);
                ModulStartowy.Connector.SetBackgroundColor(workbook, adres, 13697023);
                ModulStartowy.Connector.Merge(range);
            }
            else
            {
                ModulStartowy.Connector.SetBorder(workbook, adres, ExcelConnector.BorderStyle.Solid);
                ModulStartowy.Connector.SetBackgroundColor(workbook, adres, 13697023);
            }
            foreach (Wezel w in wezel.WartosciPodrzedne)
                PrzeniesDrzewoDoArkusza(workbook, worksheet, worksheetName, w, orientacja, po);
            // Leaves carry the measure labels along their own axis: under a column leaf across its
            // columns, or right of a row leaf down its rows, matching the span given by
            // PrzyporzadkujDrzewuAdresyKomorek.
            if (wezel.WartosciPodrzedne.Count == 0)
            {
                if (orientacja == Orientacja.Kolumny && this.prezentujMiaryWKolumnach)
                {
                    int col = wezel.Col;
                    int row = wezel.Row + 1;
                    foreach (var item in this.Miary)
                    {
                        string miara = item;
                        adres = new ExcelAddress(ModulStartowy.Connector.RCNames, worksheetName, row, col);
                        ModulStartowy.Connector.SetValue(workbook, adres, miara);
                        ModulStartowy.Connector.SetBorder(workbook, adres, ExcelConnector.BorderStyle.Solid);
                        ModulStartowy.Connector.SetBackgroundColor(workbook, adres, 13684991);
                        col++;
                        if (po.Value < po.Maximum)
                            po.Value += 1;
                        if (po.Value % 10 == 0)
                            System.Windows.Forms.Application.DoEvents();
                    }
                }
                if (orientacja == Orientacja.Wiersze && !this.prezentujMiaryWKolumnach)
                {
                    int col = wezel.Col + 1;
                    int row = wezel.Row;
                    foreach (var item in this.Miary)
                    {
                        string miara = item;
                        adres = new ExcelAddress(ModulStartowy.Connector.RCNames, worksheetName, row, col);
                        ModulStartowy.Connector.SetValue(workbook, adres, miara);
                        ModulStartowy.Connector.SetBorder(workbook, adres, ExcelConnector.BorderStyle.Solid);
                        ModulStartowy.Connector.SetBackgroundColor(workbook, adres, 13684991);
                        row++;
                        if (po.Value < po.Maximum)
                            po.Value += 1;
                        if (po.Value % 10 == 0)
                            System.Windows.Forms.Application.DoEvents();
                    }
                }
            }
        }

        /// <summary>
        /// Collects leaves in left-to-right or top-to-bottom order; a null current node means the
        /// walk starts from the axis's root list.
        /// </summary>
        private void ZbierzLiscieDrzewa(List<Wezel> liscie, Wezel wezelAktualny, Orientacja orientacja)
        {
            if (wezelAktualny != null && wezelAktualny.WartosciPodrzedne.Count == 0)
                liscie.Add(wezelAktualny);
            else
            {
                List<Wezel> wezly = wezelAktualny != null ? wezelAktualny.WartosciPodrzedne : (orientacja == Orientacja.Kolumny ? this.wartosciKolumnowe : this.wartosciWierszowe);
                foreach (Wezel w in wezly)
                    ZbierzLiscieDrzewa(liscie, w, orientacja);
            }
        }

        private void WypelnijObszarDanych(object workbook, string worksheetName, Model model, PostepOperacji po)
        {
            // For every pair of a column leaf and a row leaf, builds one formula template and
            // writes it once per measure.
            List<Wezel> wezlyKolumnowe = new List<Wezel>();
            List<Wezel> wezlyWierszowe = new List<Wezel>();
            this.ZbierzLiscieDrzewa(wezlyKolumnowe, null, Orientacja.Kolumny);
            this.ZbierzLiscieDrzewa(wezlyWierszowe, null, Orientacja.Wiersze);
            // jeśli nie ma żadnych potomków to i tak musi być chociaż jeden element, żeby mapowanie było wykonane
            if (wezlyKolumnowe.Count == 0)
                wezlyKolumnowe.Add(null);
            if (wezlyWierszowe.Count == 0)
                wezlyWierszowe.Add(null);
            // The outer loop walks the column leaves and the inner loop walks the row leaves.
            for (int k = 0; k < wezlyKolumnowe.Count; k++)
            {
                for (int w = 0; w < wezlyWierszowe.Count; w++)
                {
                    Wezel wk = wezlyKolumnowe[k];
                    Wezel ww = wezlyWierszowe[w];
                    // Maps attribute SQL names to the cells that hold their values: filter value
                    // cells first, then each node on the column path and on the row path. The
                    // names must be distinct because Dictionary.Add rejects a repeated key; the
                    // business model cell is kept apart.
                    Dictionary<string, ExcelAddress> tmp = new Dictionary<string, ExcelAddress>();
                    ExcelAddress model_biznesowy = null;
                    int row = this.poczatkowyWiersz;
                    int col = this.poczatkowaKolumna + 1;
                    // Filter value cells sit in the column right of the start column, one row per
                    // key in enumeration order, as PrzeniesFiltryDoArkusza writes them.
                    foreach (string filtr in this.filtry.Keys)
                    {
                        tmp.Add(filtr, new ExcelAddress(ModulStartowy.Connector.RCNames, worksheetName, row, col));
                        row++;
                    }
                    Wezel tmp2 = wk;
                    while (tmp2 != null)
                    {
                        if (tmp2.NazwaSQLAtrybutWymiaru == "Model biznesowy")
                            model_biznesowy = new ExcelAddress(ModulStartowy.Connector.RCNames, worksheetName, tmp2.Row, tmp2.Col);
                        else
                            tmp.Add(tmp2.NazwaSQLAtrybutWymiaru, new ExcelAddress(ModulStartowy.Connector.RCNames, worksheetName, tmp2.Row, tmp2.Col));
                        tmp2 = tmp2.WartoscNadrzedna;
                    }
                    tmp2 = ww;
                    while (tmp2 != null)
                    {
                        if (tmp2.NazwaSQLAtrybutWymiaru == "Model biznesowy")
                            model_biznesowy = new ExcelAddress(ModulStartowy.Connector.RCNames, worksheetName, tmp2.Row, tmp2.Col);
                        else
                            tmp.Add(tmp2.NazwaSQLAtrybutWymiaru, new ExcelAddress(ModulStartowy.Connector.RCNames, worksheetName, tmp2.Row, tmp2.Col));
                        tmp2 = tmp2.WartoscNadrzedna;
                    }
                    // The template has the form ={0}("Model";"{1}";business model cell or
                    // "";"Attribute";cell;...). {0} becomes OMIARA or ZMIARA and {1} the measure
                    // name, and each attribute is shown by its display name.
                    StringBuilder tmp3 = new StringBuilder();
                    tmp3.Append("={0}(");
                    tmp3.Append("\"" + model.Nazwa + "\"");
                    tmp3.Append(";\"{1}\"");
                    if (model_biznesowy == null)
                        tmp3.Append(";\"\"");
                    else
                        tmp3.Append(";" + model_biznesowy.AsLocalCanonicalAddress);
                    foreach (string nazwa in tmp.Keys)
                    {
                        AtrybutWymiaru a = model.ZnajdzAtrybutWymiaruPoNazwieSQL(nazwa);
                        tmp3.Append(";\"" + a.Nazwa + "\";" + tmp[nazwa].AsLocalCanonicalAddress);
                    }
                    tmp3.Append(")");
                    string sformat = tmp3.ToString();
                    // Cells start at the leaves' positions, and an axis without leaves uses
                    // szerokosc + 1 or wysokosc + 1 instead. Measures then run to the right when
                    // they are in columns and downward otherwise, matching the leaf spans.
                    if (this.prezentujMiaryWKolumnach)
                    {
                        col = wk == null ? this.szerokosc + 1 : wk.Col;
                        row = ww == null ? this.wysokosc + 1 : ww.Row;
                        foreach (var item in this.Miary)
                        {
                            string miara = item;
                            ExcelAddress addr = new ExcelAddress(ModulStartowy.Connector.RCNames, worksheetName, row, col);
                            ModulStartowy.Connector.SetValue(workbook, addr, string.Format(sformat, this.miaryTylkoDoOdczytu.Contains(miara) ? "OMIARA" : "ZMIARA", miara));
                            ModulStartowy.Connector.SetBorder(workbook, addr, ExcelConnector.BorderStyle.Solid);
                            col++;
                            if (po.Value < po.Maximum)
                                po.Value += 1;
                            if (po.Value % 10 == 0)
                                System.Windows.Forms.Application.DoEvents();
                        }
                    }
                    if (!this.prezentujMiaryWKolumnach)
                    {
                        col = wk == null ? this.szerokosc + 1 : wk.Col;
                        row = ww == null ? this.wysokosc + 1 : ww.Row;
                        foreach (var item in this.Miary)
                        {
                            string miara = item;
                            ExcelAddress addr = new ExcelAddress(ModulStartowy.Connector.RCNames, worksheetName, row, col);
                            ModulStartowy.Connector.SetValue(workbook, addr, string.Format(sformat, this.miaryTylkoDoOdczytu.Contains(miara) ? "OMIARA" : "ZMIARA", miara));
                            ModulStartowy.Connector.SetBorder(workbook, addr, ExcelConnector.BorderStyle.Solid);
                            row++;
                            if (po.Value < po.Maximum)
                                po.Value += 1;
                            if (po.Value % 10 == 0)
                                System.Windows.Forms.Application.DoEvents();
                        }
                    }
                    // One extra progress step for each leaf pair.
                    if (po.Value < po.Maximum)
                        po.Value += 1;
                    if (po.Value % 10 == 0)
                        System.Windows.Forms.Application.DoEvents();
                    // Cancelling the progress window stops filling after the current pair, and
                    // Odswiez then goes on to write the captions.
                    if (po.Canceled)
                        return;
                }
            }
        }

        /// <summary>
        /// Prezentuje obiekt jako tekst.
        /// </summary>
        /// <returns>Tekst</returns>
        public override string ToString()
        {
            return this.NazwaArkusza;
        }

        #region Serializacja XML

        /// <summary>
        /// Serializacja obiektu do XML.
        /// </summary>
        /// <param name="doc">XmlSerializer</param>
        /// <param name="node">XmlNode</param>
        public void Serialize(XmlSerializer doc, XmlNode node)
        {
            // Writes every setting plus the start cell and the last size, so a reloaded mapping
            // knows which rows its previous output took; the node trees are not stored and Odswiez
            // rebuilds them.
            doc.CreateNode(node, "modelInfo", this.modelInfo);
            doc.CreateNode(node, "nazwaArkusza", this.nazwaArkusza);
            doc.CreateNode(node, "prezentujMiaryWKolumnach", this.prezentujMiaryWKolumnach);
            doc.CreateNode(node, "filtry", this.filtry);
            doc.CreateNode(node, "wiersze", this.wiersze);
            doc.CreateNode(node, "kolumny", this.kolumny);
            doc.CreateNode(node, "miary", this.miary);
            doc.CreateNode(node, "miaryTylkoDoOdczytu", this.miaryTylkoDoOdczytu);
            doc.CreateNode(node, "wstawFunkcjeElementWPoleFiltrow", this.wstawFunkcjeElementWPoleFiltrow);
            doc.CreateNode(node, "wyswietlajTylkoNiepusteElementy", this.wyswietlajTylkoNiepusteElementy);
            doc.CreateNode(node, "poczatkowaKolumna", this.poczatkowaKolumna);
            doc.CreateNode(node, "poczatkowyWiersz", this.poczatkowyWiersz);
            doc.CreateNode(node, "szerokosc", this.szerokosc);
            doc.CreateNode(node, "wysokosc", this.wysokosc);
        }

        /// <summary>
        /// Deserializacja obiektu z XML
        /// </summary>
        /// <param name="doc">XmlSerializer</param>
        /// <param name="node">XmlNode</param>
        public static SzczegolyMapowaniaDynamicznego Deserialize(object parentObject, XmlSerializer doc, XmlNode node)
        {
            // Filter entries whose value does not deserialize are dropped, and list children are
            // read as plain text in document order.
            var filtry = new Dictionary<string, WartoscFiltraMapowaniaDynamicznego>();
            foreach (XmlNode n in doc.GetChild(node, "filtry").ChildNodes)
            {
                WartoscFiltraMapowaniaDynamicznego w = WartoscFiltraMapowaniaDynamicznego.Deserialize(null, doc, doc.GetChild(n, "value"));
                if (w != null)
                    filtry.Add(doc.GetAsString(n, "key"), w);
            }

            var wiersze = new List<string>();
            foreach (XmlNode n in doc.GetChild(node, "wiersze").ChildNodes)
                wiersze.Add(n.InnerText);

            var kolumny = new List<string>();
            foreach (XmlNode n in doc.GetChild(node, "kolumny").ChildNodes)
                kolumny.Add(n.InnerText);

            var miary = new List<string>();
            foreach (XmlNode n in doc.GetChild(node, "miary").ChildNodes)
                miary.Add(n.InnerText);

            var miaryTylkoDoOdczytu = new List<string>();
            foreach (XmlNode n in doc.GetChild(node, "miaryTylkoDoOdczytu").ChildNodes)
                miaryTylkoDoOdczytu.Add(n.InnerText);

            return new SzczegolyMapowaniaDynamicznego(ModelInfo.Deserialize(null, doc, doc.GetChild(node, "modelInfo")),
                    doc.GetAsString(node, "nazwaArkusza"), doc.GetAsBool(node, "prezentujMiaryWKolumnach"),
                    filtry, wiersze, kolumny, miary, miaryTylkoDoOdczytu, doc.GetAsBool(node, "wstawFunkcjeElementWPoleFiltrow"), doc.GetAsBool(node, "wyswietlajTylkoNiepusteElementy"))
            {
                // Position and size are set after construction because the constructor resets them
                // to row 1, column 1 and zero size.
                PoczatkowaKolumna = doc.GetAsInt(node, "poczatkowaKolumna"),
                PoczatkowyWiersz = doc.GetAsInt(node, "poczatkowyWiersz"),
                Szerokosc = doc.GetAsInt(node, "szerokosc"),
                Wysokosc = doc.GetAsInt(node, "wysokosc"),
            };
        }

        #endregion
    }
}
