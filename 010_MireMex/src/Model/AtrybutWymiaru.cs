/*
 * Models one attribute (level) of a dimension, linked to at most one parent and one child
 * attribute, so a dimension's levels form a single chain. Setters for the model and for two flags
 * push their change down that chain, and the name setter keeps the SQL-safe name and the model's
 * versioning list in step. XML serialization nests the child inside its parent, and
 * deserialization rebuilds the parent links from the object it is given. Values are read from SQL
 * top level first, and each level hands its id-to-value map to its child so child values can be
 * attached to their parents. Publishing helpers build OLAP cube XML fragments by walking from a
 * level up through its parents, and KopiujDane copies a level's table between databases with its
 * ids kept.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Lib;
using Lib.Serializer;
using MireMex.Model.Struktura;
using System.Xml;
using System.Windows.Forms;
using ExcelConnector;
using System.Data;
using MireMex.Managers;
using System.Globalization;
using MireMex.Model.Struktura.KreatorBazyDanych.Operacje;
using Serwery;

namespace MireMex.Model
{
    /// <summary>
    /// One level of a dimension hierarchy; _atrybutNadrzedny and _atrybutPodrzedny link it to the
    /// level above and below, and each node holds a single child, so the structure is a chain
    /// rather than a tree.
    /// </summary>
    [Serializable]
    public class AtrybutWymiaru : MultilangClass, IXmlSerializable, ICloneable
    {
        /// <summary>
        /// Starts true and is not written by Serialize, so freshly constructed, cloned or
        /// deserialized attributes all report true until set otherwise.
        /// </summary>
        private bool _wspolnyOpublikowany = true;
        public bool WspolnyOpublikowany
        {
            get { return _wspolnyOpublikowany; }
            set
            {
                // Only false cascades: setting false clears the flag on every descendant through
                // recursive setter calls, while setting true changes this level alone, so a child
                // can never stay true after its parent is switched off.
                _wspolnyOpublikowany = value;
                if (!value && _atrybutPodrzedny != null)
                    _atrybutPodrzedny.WspolnyOpublikowany = false;
            }
        }        
        private Model _model;
        /// <summary>
        /// Instancja modelu, w którym znajduje się atrybut wymiaru
        /// </summary>
        public Model Model
        {
            get { return _model; }
            set
            {
                // Assigning a model recurses down the child chain, so setting it on the top level
                // moves the whole chain to the new model.
                _model = value;
                if (_atrybutPodrzedny != null)
                    _atrybutPodrzedny.Model = value;
            }
        }
        private Wymiar _wymiar;
        /// <summary>
        /// Referencja do Wymiaru, w ktorym znajduje sie atrybutWymiaru
        /// </summary>
        public Wymiar Wymiar
        {
            get { return _wymiar; }
            set { _wymiar = value; }
        }
        /// <summary>
        /// The setter does not touch the parent's _atrybutPodrzedny, so callers have to keep both
        /// directions of the link consistent themselves.
        /// </summary>
        private AtrybutWymiaru _atrybutNadrzedny;
        /// <summary>
        /// Referencja do AtrybutuWymiaru będącego nadrzednym wobec tego atrybutu, null oznacza, ze atrybut jest nadrzedny
        /// </summary>
        public AtrybutWymiaru AtrybutNadrzedny
        {
            get { return _atrybutNadrzedny; }
            set { _atrybutNadrzedny = value; }
        }
        /// <summary>
        /// Like AtrybutNadrzedny, this setter writes one side of the link only; Deserialize and the
        /// cascading setters rely on this field being the only child.
        /// </summary>
        private AtrybutWymiaru _atrybutPodrzedny;
        /// <summary>
        /// Referencja do AtrybutuWymiaru będącego podrzednym wobec tego atrybutu, null oznacza, ze atrybut jest podrzedny
        /// </summary>
        public AtrybutWymiaru AtrybutPodrzedny
        {
            get { return _atrybutPodrzedny; }
            set { _atrybutPodrzedny = value; }
        }

        private string _nazwa;
        /// <summary>
        /// Nazwa atrybutu
        /// </summary>
        public string Nazwa
        {
            get { return _nazwa; }
            set
            {
                // A name failing the OLAP check is ignored with no message and the old name stays;
                // a name that passes that check but whose SQL form fails shows an error and also
                // keeps the old name.
                if (Model.CzyNazwaOLAPPoprawna(value))
                {
                    if (Model.CzyNazwaSQLPoprawna(Model.KonwertujNaNazweSQL(value)))
                    {
                        // The list holds SQL names, so the old _nazwaSQL is removed before it is
                        // recomputed and the new one is added afterwards; reversing the order
                        // would leave the stale name in the list.
                        if (_model != null && _model.PosiadaWersjonowanieMiar && _model.AtrybutyWymiarowWWersjonowaniuMiar.Contains(_nazwaSQL))
                        {
                            _model.AtrybutyWymiarowWWersjonowaniuMiar.Remove(_nazwaSQL);
                            _nazwa = value;
                            _nazwaSQL = Model.KonwertujNaNazweSQL(value);
                            _model.AtrybutyWymiarowWWersjonowaniuMiar.Add(_nazwaSQL);
                        }
                        else
                        {
                            _nazwa = value;
                            _nazwaSQL = Model.KonwertujNaNazweSQL(value);
                        }
                    }
                    else
                        Komunikaty.ShowError(Lang("NazwaAtrybutuBledna"), null);
                }
            }
        }

        /// <summary>
        /// Setting this directly bypasses the validation and the versioning-list update done by the
        /// Nazwa setter, and can make NazwaSQL disagree with Nazwa.
        /// </summary>
        private string _nazwaSQL;
        /// <summary>
        /// Nazwa atrybutu, gwarantujaca, ze nie zawiera on zadnych niedozwolonych znakow (używana podczas tworzenia kostki OLAP)
        /// </summary>
        public string NazwaSQL
        {
            get { return _nazwaSQL; }
            set { _nazwaSQL = value; }
        }

        private TypWartosci _typWartosci;
        /// <summary>
        /// Określenie, jakiego typu wartosci przechowuje atrybut wymiaru
        /// </summary>
        public TypWartosci TypWartosci
        {
            get { return _typWartosci; }
            set { _typWartosci = value; }
        }
        /// <summary>
        /// Zwraca komórkę w programie Excel (komórka bazowa mapowania + przesunięcia wynikające z niżej zdefiniowanych atrybutów jednego wymiaru)
        /// </summary>
        public string AdresZmapowanejKomorki
        {
            get
            {
                // Linear search over the model's mappings; the first mapping whose attribute
                // equals this one supplies its canonical address, and an unmapped attribute yields
                // an empty string rather than null.
                foreach (MapowanieAtrybutuWymiaru map in _model.ListaMapowanAtrybutowWymiarow)
                    if (map.AtrybutWymiaru != null && map.AtrybutWymiaru.Equals(this))
                        return map.AdresKomorki.AsCanonicalAddress;
                return "";
            }
        }

        public ExcelAddress AdresZmapowanejKomorki_AsExcelAddress
        {
            get
            {
                // Same search as AdresZmapowanejKomorki, but returns the address object itself and
                // null when the attribute has no mapping.
                foreach (MapowanieAtrybutuWymiaru map in _model.ListaMapowanAtrybutowWymiarow)
                    if (map.AtrybutWymiaru != null && map.AtrybutWymiaru.Equals(this))
                        return map.AdresKomorki;
                return null;
            }
        }

        public AtrybutWymiaru Leaf
        {
            // Follows child links to the bottom of the chain; for a chain Year, Quarter, Month,
            // Year.Leaf and Quarter.Leaf both give Month, and Month.Leaf gives Month itself.
            get { return _atrybutPodrzedny == null ? this : _atrybutPodrzedny.Leaf; }
        }

        private bool _ograniczWartosciDoZdefiniowanejListy;
        /// <summary>
        /// Informacja, iż atrybut wymiaru może użyć tylko wartości, które zostały zdefiniowane w procesie projektowania modelu
        /// </summary>
        public bool OgraniczWartosciDoZdefiniowanejListy
        {
            get { return _ograniczWartosciDoZdefiniowanejListy; }
            set
            {
                // Cascades exactly like WspolnyOpublikowany: false propagates to all descendants,
                // true affects this level only.
                _ograniczWartosciDoZdefiniowanejListy = value;
                if (!value && _atrybutPodrzedny != null)
                    _atrybutPodrzedny.OgraniczWartosciDoZdefiniowanejListy = false;
            }
        }

        private bool _widocznyJakoWiecejPolWKostce;
        /// <summary>
        /// Informacja, czy atrybut wymiaru powinien być widoczny dla wielu pól w kostce multiwymiarowej
        /// </summary>
        public bool WidocznyJakoWiecejPolWKostce
        {
            get { return _widocznyJakoWiecejPolWKostce; }
            set { _widocznyJakoWiecejPolWKostce = value; }
        }

        public bool CzyJestMiesiacemWWymiarzeCzasu
        {
            get
            {
                // Reads _wymiar without a null check, so an attribute with no dimension throws
                // here.
                if (_wymiar.WymiarCzasu)
                {
                    switch (_wymiar.RodzajWymiaruCzasu)
                    {
                        case Wymiar.RodzajWymiaruCzasuEnum.Klasyczny:
                        case Wymiar.RodzajWymiaruCzasuEnum.Finansowy:
                            // For these two kinds the month sits at Level 2: it has a parent and
                            // that parent is the top. For Year, Month this is true for Month and
                            // false for Year.
                            return _atrybutNadrzedny != null && _atrybutNadrzedny.AtrybutNadrzedny == null;

                        case Wymiar.RodzajWymiaruCzasuEnum.Finansowy2:
                        case Wymiar.RodzajWymiaruCzasuEnum.Sprzedazowy:
                            // For these two kinds the month sits at Level 3, e.g. Year, Quarter,
                            // Month; any other time kind, and every non-time dimension, gives
                            // false.
                            return _atrybutNadrzedny != null && _atrybutNadrzedny.AtrybutNadrzedny != null && _atrybutNadrzedny.AtrybutNadrzedny.AtrybutNadrzedny == null;
                    }
                }
                return false;
            }
        }

        public int Level
        {
            get
            {
                // The top level counts as 1 and each parent link adds one; a level whose parent
                // has a parent of its own returns 3.
                int ret = 1;
                AtrybutWymiaru tmp = this;
                while (tmp.AtrybutNadrzedny != null)
                {
                    ret++;
                    tmp = tmp.AtrybutNadrzedny;
                }
                return ret;
            }
        }

        /// <summary>
        /// Main constructor of AtrybutWymiaru
        /// </summary>
        public AtrybutWymiaru(Model model, Wymiar wymiar, string nazwa, TypWartosci typWartosci, bool ograniczWartosciDoZdefiniowanejListy, bool widocznyJakoWiecejPolWKostce)
        {
            _model = model;
            _wymiar = wymiar;
            _nazwa = nazwa;
            // The name goes straight into the field, so unlike the Nazwa setter no validation or
            // versioning-list update happens here; parent link and WspolnyOpublikowany keep their
            // defaults.
            _nazwaSQL = Model.KonwertujNaNazweSQL(nazwa);
            _typWartosci = typWartosci;
            _ograniczWartosciDoZdefiniowanejListy = ograniczWartosciDoZdefiniowanejListy;
            _widocznyJakoWiecejPolWKostce = widocznyJakoWiecejPolWKostce;
            _atrybutPodrzedny = null;
        }

        /// <summary>
        /// Aktualizuje zawartość (kroki Alter Table w procedurze) ale z wyjątkiem
        /// </summary>
        public void Aktualizuj(AtrybutWymiaru atrybutWymiaru)
        {
            // Collects the SQL names of every level below this one, nearest first; this level
            // itself is not included.
            List<string> l = new List<string>();
            for (AtrybutWymiaru aw = this.AtrybutPodrzedny; aw != null; aw = aw.AtrybutPodrzedny)
            {
                l.Add(aw.NazwaSQL);
            }
            // A structure-change operation is queued only when the SQL name or value type changes;
            // it captures the old values, so it must run before the fields are overwritten below.
            // Flag-only changes queue nothing.
            if (_nazwaSQL != atrybutWymiaru.NazwaSQL || _typWartosci != atrybutWymiaru._typWartosci)
                ListaOperacji.Instance.Operacje.Add(new AtrybutWymiaru_Edytuj((_atrybutNadrzedny == null ? null : _atrybutNadrzedny.NazwaSQL), l, _nazwaSQL, atrybutWymiaru._nazwaSQL, _typWartosci, atrybutWymiaru._typWartosci, false));
            // Fields are copied directly, bypassing the Nazwa setter's checks and versioning-list
            // update; links, model, dimension and WspolnyOpublikowany are left as they were.
            _nazwa = atrybutWymiaru.Nazwa;
            _nazwaSQL = atrybutWymiaru.NazwaSQL;
            _typWartosci = atrybutWymiaru.TypWartosci;
            _ograniczWartosciDoZdefiniowanejListy = atrybutWymiaru.OgraniczWartosciDoZdefiniowanejListy;
            _widocznyJakoWiecejPolWKostce = atrybutWymiaru.WidocznyJakoWiecejPolWKostce;
        }


        public void Serialize(XmlSerializer doc, XmlNode node)
        {            
            // The parent link, model, dimension and WspolnyOpublikowany are not stored;
            // Deserialize restores the first three from the parent object it is given.
            doc.CreateNode(node, "nazwa", _nazwa);
            doc.CreateNode(node, "nazwaSQL", _nazwaSQL);
            doc.CreateNode(node, "typWartosci", _typWartosci);
            // The child is written as a nested element, so one top-level node holds the whole
            // chain below it.
            if (_atrybutPodrzedny != null)
                doc.CreateNode(node, "atrybutPodrzedny", _atrybutPodrzedny);
            doc.CreateNode(node, "ograniczWartosciDoZdefiniowanejListy", _ograniczWartosciDoZdefiniowanejListy);
            doc.CreateNode(node, "widocznyJakoWiecejPolWKostce", _widocznyJakoWiecejPolWKostce);
        }

        /// <summary>
        /// Deserializacja atrybutu wymiaru
        /// </summary>
        /// <param name="parentObject">Obiekt nadrzędny: albo atrybut wymiaru, albo wymiar</param>
        /// <param name="doc">Referencja do aktualnie deserializowanego dokumentu</param>
        /// <param name="node">Node to deserializacji</param>
        /// <returns>Zdeserializowany atrybut wymiaru</returns>
        public static AtrybutWymiaru Deserialize(object parentObject, XmlSerializer doc, XmlNode node)
        {
            // Returns null when any argument is missing, so a caller cannot tell a missing node
            // from a missing parent.
            if (parentObject == null || doc == null || node == null) return null;
            Model model;
            Wymiar wymiar;
            AtrybutWymiaru ancestor = null;
            // A Wymiar parent means this is a top-level attribute; any other object is cast to
            // AtrybutWymiaru, which becomes the new node's parent, and a parent of another type
            // makes the cast throw.
            if (parentObject is Wymiar)
            {
                Wymiar tmp = (Wymiar)parentObject;
                model = tmp.Model;
                wymiar = tmp;
            }
            else
            {
                AtrybutWymiaru aw = (AtrybutWymiaru)parentObject;
                model = aw.Model;
                wymiar = aw.Wymiar;
                ancestor = aw;
            }
            // The stored nazwaSQL element is not read back; the constructor recomputes it from
            // nazwa. Enum.Parse throws if typWartosci holds an unknown name.
            AtrybutWymiaru ret = new AtrybutWymiaru(model, 
                                                    wymiar, 
                                                    doc.GetAsString(node, "nazwa"), 
                                                    (TypWartosci)Enum.Parse(typeof(TypWartosci), doc.GetAsString(node, "typWartosci")),
                                                    doc.GetAsBool(node, "ograniczWartosciDoZdefiniowanejListy"),
                                                    doc.GetAsBool(node, "widocznyJakoWiecejPolWKostce")
                                                    ) { AtrybutNadrzedny = ancestor };
            // The older layout wraps children in a container and only its first child node is
            // used; the newer layout stores one child element directly. In both, ret is passed as
            // the parent so the child's AtrybutNadrzedny points back to it.
            if (doc.GetChild(node, "atrybutyPodrzedne") != null) // deprecated
                ret._atrybutPodrzedny = AtrybutWymiaru.Deserialize(ret, doc, doc.GetChild(node, "atrybutyPodrzedne").ChildNodes[0]);
            else if (doc.GetChild(node, "atrybutPodrzedny") != null)
                ret._atrybutPodrzedny = AtrybutWymiaru.Deserialize(ret, doc, doc.GetChild(node, "atrybutPodrzedny"));
            return ret;
        }

        public object Clone()
        {
            // Copies scalar settings only: the copy has no parent or child, recomputes NazwaSQL
            // from the name, and WspolnyOpublikowany returns to true.
            AtrybutWymiaru ret = new AtrybutWymiaru(_model, _wymiar, _nazwa, _typWartosci, _ograniczWartosciDoZdefiniowanejListy, _widocznyJakoWiecejPolWKostce);
            return ret;
        }

        public void WyczyscMapowanie()
        {
            // Removes only the first matching mapping; the break is required because removing from
            // a List while its foreach enumerator is active makes the next iteration throw
            // InvalidOperationException.
            foreach (MapowanieAtrybutuWymiaru map in _model.ListaMapowanAtrybutowWymiarow)
                if (map.AtrybutWymiaru != null && map.AtrybutWymiaru.Equals(this))
                {
                    _model.ListaMapowanAtrybutowWymiarow.Remove(map);
                    break;
                }
        }

        public AtrybutWymiaru ZnajdzAtrybutWymiaruPoNazwieSQL(string nazwaSQL)
        {
            // Case-insensitive match on this level, then on descendants; parents are never
            // searched, so calling it on the top level covers the whole chain. A null argument
            // throws.
            if (_nazwaSQL.ToLower() == nazwaSQL.ToLower())
                return this;
            return _atrybutPodrzedny == null ? null : _atrybutPodrzedny.ZnajdzAtrybutWymiaruPoNazwieSQL(nazwaSQL);
        }

        public AtrybutWymiaru ZnajdzAtrybutWymiaruPoNazwie(string nazwa)
        {
            // Same downward case-insensitive search as ZnajdzAtrybutWymiaruPoNazwieSQL, but on
            // display names.
            if (_nazwa.ToLower() == nazwa.ToLower())
                return this;
            return _atrybutPodrzedny == null ? null : _atrybutPodrzedny.ZnajdzAtrybutWymiaruPoNazwie(nazwa);
        }

        public bool JestNadrzednymWzgledemAtrybutu(AtrybutWymiaru aw)
        {
            // Starts from aw's parent, so an attribute is never reported as above itself. For
            // Year, Quarter, Month: Year over Month is true, Month over Year is false. The
            // SQL-name comparison here is case-sensitive.
            aw = aw.AtrybutNadrzedny;
            while (aw != null)
            {
                if (aw.NazwaSQL == _nazwaSQL)
                    return true;
                aw = aw._atrybutNadrzedny;
            }
            return false;
        }

        /// <summary>
        /// Test czy wartosc narusza zalozenia atrybutu wymiaru
        /// </summary>
        /// <param name="o">wartosc do testu</param>
        /// <returns>true - gdy wartosc jest w zakresie, false - gdy wartosc za duza lub inny powod</returns>
        public bool TestujWartosc(object o, bool dokonajRzutowania)
        {
            // Null is always rejected, as is any value type not handled by the switch.
            if (o == null) return false;
            switch (TypWartosci)
            {
                case TypWartosci.twLiczbaZmiennoprzecinkowa:
                    // Without dokonajRzutowania only boxed double or Int32 values pass the type
                    // test; a converted result equal to Double.MinValue is rejected in both modes.
                    return (dokonajRzutowania || o.GetType().FullName == typeof(double).FullName || o.GetType().FullName == typeof(Int32).FullName) && Conv.ToDouble(o) != Double.MinValue;
                case TypWartosci.twMoneta:
                    return (dokonajRzutowania || o.GetType().FullName == typeof(double).FullName || o.GetType().FullName == typeof(Int32).FullName) && Conv.ToDouble(o) != Double.MinValue;
                case TypWartosci.twLiczba:
                    // Without dokonajRzutowania the value must also be whole: 3.0 passes because
                    // its Int32 and double conversions agree, 3.5 fails because no Int32 can equal
                    // 3.5.
                    return (dokonajRzutowania || o.GetType().FullName == typeof(double).FullName || o.GetType().FullName == typeof(Int32).FullName) && (dokonajRzutowania || Conv.ToInt32(o) == Conv.ToDouble(o)) && Conv.ToInt32(o) != Int32.MinValue;
                case TypWartosci.twTekst:
                    // Text must be non-blank and shorter than 128 characters counting untrimmed
                    // whitespace, so at most 127; brackets and tilde are refused. The 128 limit
                    // matches the WChar size published to the cube.
                    return o.ToString().Trim() != "" && o.ToString().Length < 128 && !o.ToString().Contains("[") && !o.ToString().Contains("]") && !o.ToString().Contains("~");
            }
            return false;
        }

        /// <summary>
        /// Zrzutowanie obslugiwanych typow danych na NIEpolskie formaty liczbowe, ktore sa zrozumiale dla MSSQL'a
        /// </summary>
        /// <param name="o">obiekt do zrzutowania</param>
        public string ZrzutujWartosc(object o)
        {
            switch (TypWartosci)
            {
                case TypWartosci.twLiczbaZmiennoprzecinkowa:
                    // Invariant culture always writes a dot as decimal separator, e.g. 1234.5
                    // becomes "1234.5" even where the current culture would give "1234,5".
                    return Conv.ToDouble(o).ToString(CultureInfo.InvariantCulture);
                case TypWartosci.twMoneta:
                    return Conv.ToDouble(o).ToString(CultureInfo.InvariantCulture);
                case TypWartosci.twLiczba:
                    return Conv.ToInt32(o).ToString(CultureInfo.InvariantCulture);
                case TypWartosci.twTekst:
                    // Text is trimmed and then cut to 128 characters; a null value stays null. Any
                    // other value type gives null.
                    return o == null ? null : o.ToString().Trim().Substring(0, Math.Min(o.ToString().Trim().Length, 128));
            }
            return null;
        }        

        /// <summary>
        /// Odczytuje wszystkie wartosci tego atrybutu wymiaru z SQLA i przypisuje do odpowiednich nadrzednych (jezeli istnieja). Wywoluje w ten sam sposob same czynności dla wszystkich atrybutów podrzędnych.
        /// </summary>
        /// <param name="wartosciNadrzedne">wartosci Nadrzedne atrybutu wymiaru tego atrybutu, z którego zabrac ID</param>
        public void OdczytajElementy(Dictionary<int, WartoscAtrybutuWymiaru> wartosciNadrzedne)
        {
            // Maps each row id of this level to its value object and is handed to the child after
            // all rows are read, so the child can find its parents by id.
            Dictionary<int, WartoscAtrybutuWymiaru> tymczasowaStrukturaDlaPodrzednych = new Dictionary<int, WartoscAtrybutuWymiaru>();
            // Values of shared dimensions come from the common "MireMex" database. All
            // others come from the model's own database.
            DataTable dt = Model.SerwerDanych.Instance.AtrybutWymiaru_PobierzWartosci(_wymiar.Wspolny ? "MireMex" : Model.NazwaSQLBazy, _nazwaSQL, _wymiar.Wspolny);
            // With no table the child is still visited, receiving an empty map, so all its values
            // whose parent id is not found are left out.
            if (dt != null)
            {
                WartoscAtrybutuWymiaru wartoscAtrybutuWymiarm;
                foreach (DataRow dr in dt.Rows)
                {
                    // A sort key is read only for time dimensions whose result has a sort column;
                    // otherwise Int32.MinValue is stored.
                    wartoscAtrybutuWymiarm = new WartoscAtrybutuWymiaru(
                        Model,
                        _nazwaSQL,
                        _typWartosci,
                        Conv.ToInt32(dr["id"]),
                        Conv.ToString(dr["wartosc"]),
                        _wymiar.WymiarCzasu && dr.Table.Columns.Contains("sort") ? Conv.ToInt32(dr["sort"]) : Int32.MinValue,
                        _wymiar.WymiarCzasu
                        );
                    // Dictionary.Add throws on a duplicate id, so ids returned for one level must
                    // be unique.
                    tymczasowaStrukturaDlaPodrzednych.Add(Conv.ToInt32(dr["id"]), wartoscAtrybutuWymiarm);
                    // Child rows carry the parent's id in a column named from the parent's SQL
                    // name, e.g. parent "Rok" gives "_Rok_id". A row whose parent id is not in the
                    // map is neither linked nor added to the model list.
                    if (_atrybutNadrzedny != null && wartosciNadrzedne != null)
                    {
                        int idNadrzednego = Conv.ToInt32(dr["_" + _atrybutNadrzedny.NazwaSQL + "_id"]);
                        if (wartosciNadrzedne.ContainsKey(idNadrzednego))
                        {
                            wartoscAtrybutuWymiarm.WartoscAtrybutuWymiaruNadrzedna = wartosciNadrzedne[idNadrzednego];
                            wartosciNadrzedne[idNadrzednego].WartosciAtrybutuWymiaruPodrzedne.Add(wartoscAtrybutuWymiarm);
                        }
                    }
                    else
                        Model.ListaWartosciAtrybutowWymiarow.Add(wartoscAtrybutuWymiarm);
                }
            }
            // Recursion goes down one level at a time, so this must first be called on the top
            // level for parent links to be set on every level.
            if (_atrybutPodrzedny != null)
                _atrybutPodrzedny.OdczytajElementy(tymczasowaStrukturaDlaPodrzednych);
        }


        /// <summary>
        /// Tworzy zawartość odpowiednich node'ow xml (ObjectDefinition/Database/Dimensions/Dimension/Attributes)
        /// </summary>
        public string PublikujKostkeOLAP_ObjectDefinition_Database_Dimensions_Dimension_Attributes_Attribute()
        {
            StringBuilder ret = new StringBuilder();
            // The bottom level has Usage Key and links to its parent's Id attribute. Higher levels
            // leave out Usage Key but also link to their parent's Id attribute, so the chain of
            // relationships reaches the top level.
            if (_atrybutPodrzedny == null)
            {
                // Fragments from helper methods are joined into the format string before
                // AppendFormat runs, and {0} is this level's SQL name. The level yields a hidden
                // {0}_Id attribute on the id column, an optional {0}_Sort for month levels, and
                // {0}_Wartosc on the wartosc column, whose visibility follows
                // WidocznyJakoWiecejPolWKostce.
                ret.AppendFormat(@"
                  <Attribute>
                    <ID>{0}_Id</ID>
                    <Name>{0}_Id</Name>
                    <Usage>Key</Usage>
                    <EstimatedCount>8</EstimatedCount>
                    <KeyColumns>
                      <KeyColumn>
                        <DataType>Integer</DataType>
                        <Source xsi:type='ColumnBinding'>
                          <TableID>tbl_{0}</TableID>
                          <ColumnID>id</ColumnID>
                        </Source>
                      </KeyColumn>
                    </KeyColumns>
                    " + PublikujKostkeOLAP_NameColumn() + @"                    
                    <AttributeRelationships>
                      <AttributeRelationship>
                        <AttributeID>{0}_Wartosc</AttributeID>
                        <Name>{0}_Wartosc</Name>
                      </AttributeRelationship>
                      " + PublikujKostkeOLAP_AtrybutNadrzedny_AttributeRelationship() + @"
                      " + (CzyJestMiesiacemWWymiarzeCzasu ? @"
                      <AttributeRelationship>
                        <AttributeID>{0}_Sort</AttributeID>
                        <Name>{0}_Sort</Name>
                      </AttributeRelationship>
                      " : "") + @"
                    </AttributeRelationships>
                    " + (CzyJestMiesiacemWWymiarzeCzasu ? "<OrderBy>AttributeKey</OrderBy><OrderByAttributeID>{0}_Sort</OrderByAttributeID>" : "<OrderBy>Key</OrderBy>") + @"                    
                    <AttributeHierarchyVisible>false</AttributeHierarchyVisible>
                    <InstanceSelection>DropDown</InstanceSelection>
                  </Attribute>
                  " + (CzyJestMiesiacemWWymiarzeCzasu ? @"
                  <Attribute>
                    <ID>{0}_Sort</ID>
                    <Name>{0}_Sort</Name>                    
                    <KeyColumns>
                      <KeyColumn>
                        <DataType>Integer</DataType>
                        <Source xsi:type='ColumnBinding'>
                          <TableID>tbl_{0}</TableID>
                          <ColumnID>sort</ColumnID>
                        </Source>
                      </KeyColumn>
                    </KeyColumns>
                    <OrderBy>Key</OrderBy>
                    <AttributeHierarchyVisible>false</AttributeHierarchyVisible>
                    <InstanceSelection>DropDown</InstanceSelection>
                  </Attribute>" : "") + @"
                  <Attribute>
                    <ID>{0}_Wartosc</ID>
                    <Name>{0}</Name>
                    <EstimatedCount>4</EstimatedCount>
                    <KeyColumns>
                      <KeyColumn>
                        " + PublikujKostkeOLAP_TypWartosci() + @"
                        <Source xsi:type='ColumnBinding'>
                          <TableID>tbl_{0}</TableID>
                          <ColumnID>wartosc</ColumnID>
                        </Source>
                      </KeyColumn>
                    </KeyColumns>

                    " + (CzyJestMiesiacemWWymiarzeCzasu ? @"
                    <AttributeRelationships>                      
                      <AttributeRelationship>
                        <AttributeID>{0}_Sort</AttributeID>
                        <Name>{0}_Sort</Name>
                      </AttributeRelationship>                      
                    </AttributeRelationships>
                    <OrderBy>AttributeKey</OrderBy><OrderByAttributeID>{0}_Sort</OrderByAttributeID>
                    " : "<OrderBy>Key</OrderBy>") + @"
                    
                    <AttributeHierarchyVisible>" + (WidocznyJakoWiecejPolWKostce ? "true" : "false") + @"</AttributeHierarchyVisible>
                    <InstanceSelection>DropDown</InstanceSelection>
                  </Attribute>", NazwaSQL);
            }
            else
            {
                // Same three attributes as the bottom-level branch, without Usage Key and with
                // estimated counts of 2 instead of 8 and 4.
                ret.AppendFormat(@"
                  <Attribute>
                    <ID>{0}_Id</ID>
                    <Name>{0}_Id</Name>
                    <EstimatedCount>2</EstimatedCount>
                    <KeyColumns>
                      <KeyColumn>
                        <DataType>Integer</DataType>
                        <Source xsi:type='ColumnBinding'>
                          <TableID>tbl_{0}</TableID>
                          <ColumnID>id</ColumnID>
                        </Source>
                      </KeyColumn>
                    </KeyColumns>
                    " + PublikujKostkeOLAP_NameColumn() + @"
                    <AttributeRelationships>
                      <AttributeRelationship>
                        <AttributeID>{0}_Wartosc</AttributeID>
                        <Name>{0}_Wartosc</Name>
                      </AttributeRelationship>
                      " + PublikujKostkeOLAP_AtrybutNadrzedny_AttributeRelationship() + @"
                      " + (CzyJestMiesiacemWWymiarzeCzasu ? @"
                      <AttributeRelationship>
                        <AttributeID>{0}_Sort</AttributeID>
                        <Name>{0}_Sort</Name>
                      </AttributeRelationship>
                      " : "") + @"
                    </AttributeRelationships>
                    " + (CzyJestMiesiacemWWymiarzeCzasu ? "<OrderBy>AttributeKey</OrderBy><OrderByAttributeID>{0}_Sort</OrderByAttributeID>" : "<OrderBy>Key</OrderBy>") + @"                    
                    <AttributeHierarchyVisible>false</AttributeHierarchyVisible>
                    <InstanceSelection>DropDown</InstanceSelection>
                  </Attribute>
                  " + (CzyJestMiesiacemWWymiarzeCzasu ? @"
                  <Attribute>
                    <ID>{0}_Sort</ID>
                    <Name>{0}_Sort</Name>                    
                    <KeyColumns>
                      <KeyColumn>
                        <DataType>Integer</DataType>
                        <Source xsi:type='ColumnBinding'>
                          <TableID>tbl_{0}</TableID>
                          <ColumnID>sort</ColumnID>
                        </Source>
                      </KeyColumn>
                    </KeyColumns>
                    <OrderBy>Key</OrderBy>
                    <AttributeHierarchyVisible>false</AttributeHierarchyVisible>
                    <InstanceSelection>DropDown</InstanceSelection>
                  </Attribute>" : "") + @"
                  <Attribute>
                    <ID>{0}_Wartosc</ID>
                    <Name>{0}</Name>
                    <EstimatedCount>2</EstimatedCount>
                    <KeyColumns>
                      <KeyColumn>
                        " + PublikujKostkeOLAP_TypWartosci() + @"
                        <Source xsi:type='ColumnBinding'>
                          <TableID>tbl_{0}</TableID>
                          <ColumnID>wartosc</ColumnID>
                        </Source>
                      </KeyColumn>
                    </KeyColumns>

                    " + (CzyJestMiesiacemWWymiarzeCzasu ? @"
                    <AttributeRelationships>                      
                      <AttributeRelationship>
                        <AttributeID>{0}_Sort</AttributeID>
                        <Name>{0}_Sort</Name>
                      </AttributeRelationship>                      
                    </AttributeRelationships>
                    <OrderBy>AttributeKey</OrderBy><OrderByAttributeID>{0}_Sort</OrderByAttributeID>
                    " : "<OrderBy>Key</OrderBy>") + @"
                    
                    <AttributeHierarchyVisible>" + (WidocznyJakoWiecejPolWKostce ? "true" : "false") + @"</AttributeHierarchyVisible>
                    <InstanceSelection>DropDown</InstanceSelection>
                  </Attribute>", NazwaSQL);
            }
            // Ancestors are appended after this level, so calling it on the leaf emits every level
            // from bottom to top; a middle level emits only itself and those above it.
            if (AtrybutNadrzedny != null) ret.Append(AtrybutNadrzedny.PublikujKostkeOLAP_ObjectDefinition_Database_Dimensions_Dimension_Attributes_Attribute());
            return ret.ToString();
        }

        public string PublikujKostkeOLAP_ObjectDefinition_Database_Dimensions_Dimension_Hierarchies_Hierarchy_Levels_Level()
        {
            // Not recursive, unlike the attribute builders: it yields one level, shown under the
            // display name and sourced from {0}_Wartosc, and the caller combines levels.
            return string.Format(@"
              <Level>
                <ID>{0}_Id</ID>
                <Name>{1}</Name>
                <Description>{0}_Id</Description>
                <SourceAttributeID>{0}_Wartosc</SourceAttributeID>
              </Level>",                
                NazwaSQL, 
                Nazwa);
        }
        /// <summary>
        /// Tworzy zawartość odpowiedniego node'a xml (ObjectDefinition/Database/Cubes/Cube/Dimensions/Dimension/Attributes)
        /// </summary>
        public string PublikujKostkeOLAP_ObjectDefinition_Database_Cubes_Cube_Dimensions_Dimension_Attributes_Attribute()
        {
            StringBuilder ret = new StringBuilder();
            // References the Id and Wartosc attributes, plus Sort on a month level, using the same
            // IDs as the dimension attributes built above.
            ret.AppendFormat(@"
              <Attribute>
                <AttributeID>{0}_Id</AttributeID>
              </Attribute>
              <Attribute>
                <AttributeID>{0}_Wartosc</AttributeID>
              </Attribute>" + (CzyJestMiesiacemWWymiarzeCzasu ? @"
              <Attribute>
                <AttributeID>{0}_Sort</AttributeID>
              </Attribute>
              " : ""), 
                NazwaSQL);
            // Walks up the parent chain in the same order as the dimension attribute builder.
            if (AtrybutNadrzedny != null) ret.Append(AtrybutNadrzedny.PublikujKostkeOLAP_ObjectDefinition_Database_Cubes_Cube_Dimensions_Dimension_Attributes_Attribute());
            return ret.ToString();
        }

        /// <summary>
        /// Tworzy zawartość node'a xml definiujacego DataType i DataSize (ObjectDefinition/Database/Dimensions/Dimension/Attributes/Attribute/KeyColumns/KeyColumn)
        /// </summary>
        public string PublikujKostkeOLAP_TypWartosci()
        {
            // The 128-character text size agrees with the limits applied in TestujWartosc and
            // ZrzutujWartosc; an unhandled type yields an empty string and so no DataType element.
            switch (_typWartosci)
            {
                case TypWartosci.twLiczba:
                    return @"<DataType>Integer</DataType>";
                case TypWartosci.twLiczbaZmiennoprzecinkowa:
                case TypWartosci.twMoneta:
                    return @"<DataType>Double</DataType>";
                case TypWartosci.twTekst:
                    return @"<DataType>WChar</DataType><DataSize>128</DataSize>";
            }
            return "";
        }

        public string PublikujKostkeOLAP_NameColumn()
        {
            // Makes the Id attribute's members display the text of the wartosc column instead of
            // the numeric id.
            return String.Format(@"
                <NameColumn>
                  <DataType>WChar</DataType>                          
                  <Source xsi:type='ColumnBinding'>
                    <TableID>tbl_{0}</TableID>
                    <ColumnID>wartosc</ColumnID>
                  </Source>
                </NameColumn>", NazwaSQL);
        }

        public string PublikujKostkeOLAP_AtrybutNadrzedny_AttributeRelationship()
        {
            // Links this level's Id attribute to the parent's {parent}_Id attribute; the top level
            // has none and gets an empty string.
            if (AtrybutNadrzedny != null)
                return String.Format(@"
				    <AttributeRelationship>
					    <AttributeID>{0}_Id</AttributeID>
					    <Name>{0}_Id</Name>
				    </AttributeRelationship>", AtrybutNadrzedny.NazwaSQL);
            return "";
        }

        public bool KopiujDane(string zModeluNazwaSQL)
        {
            // Copies the level's table from the source database into this model's database under
            // the same table name. identity_insert keeps the original ids, which child rows in the
            // copied parent-id columns still refer to. The parent-id column is added only when a
            // parent exists, and sort only on a month level.
            string sql = String.Format(@"
                set identity_insert [{1}].dbo.[{2}] on
                insert into [{1}].dbo.[{2}] (id,wartosc{3}{4})
                select id,wartosc{3}{4} from [{0}].dbo.[{2}]
                set identity_insert [{1}].dbo.[{2}] off",
                EscapeSqlIdentifier(zModeluNazwaSQL),
                EscapeSqlIdentifier(Model.NazwaSQLBazy),
                EscapeSqlIdentifier(NazwaSQL),
                AtrybutNadrzedny == null ? "" : ",[_" + EscapeSqlIdentifier(_atrybutNadrzedny.NazwaSQL) + "_id]",
                CzyJestMiesiacemWWymiarzeCzasu ? ",[sort]" : ""
                );

            // Returns false only when ExecuteNonQuery returns Int32.MinValue.
            return (_model.SerwerDanych.ExecuteNonQuery(sql) != Int32.MinValue);
        }

        private static string EscapeSqlIdentifier(string nazwa)
        {
            // Doubles each closing bracket so a name placed inside [ ] cannot end the bracketed
            // identifier early, e.g. "a]b" becomes "a]]b"; null stays null.
            return nazwa == null ? null : nazwa.Replace("]", "]]");
        }
    }
}
