/*
 * Represents one value of a dimension attribute as a node in a value tree. Each value carries its
 * attribute's SQL name, type, identifier, text and sort order, plus a link to its parent value and
 * a list of child values for the next level. The Model and Identyfikator setters push changes down
 * the subtree, and Serialize and Deserialize round-trip the whole subtree through XML, rebuilding
 * parent links from the nesting. Two methods walk the tree to queue add or delete operations.
 * Whether a value has a model decides which list receives them: ListaOperacji with a model,
 * ListaOperacjiWW without.
 */
using MireMex.Model.Struktura.Wymiary;

namespace MireMex.Model {
    public class WartoscAtrybutuWymiaru : Lib.Serializer.IXmlSerializable {
        /// <summary>
        /// This is null for values loaded under a Wymiar and for the shared-dimension editor's
        /// placeholder; a null model sends queued operations to ListaOperacjiWW.
        /// </summary>
        private Model _model;
        
        private string _nazwaSQLAtrybutWymiaru;
        
        private WartoscAtrybutuWymiaru _wartoscAtrybutuWymiaruNadrzedna;
        private System.Collections.Generic.List<WartoscAtrybutuWymiaru> _wartosciAtrybutuWymiaruPodrzedne;
        
        private Struktura.TypWartosci _typWartosci;
        /// <summary>
        /// int.MinValue marks a value with no identifier, such as a placeholder;
        /// ZbierzIdentyfikatory skips such values.
        /// </summary>
        private int _identyfikator;
        private string _wartosc;
        private int _kolejnoscSortowania;
        
        private bool _wymiarCzasu;
        
        public Model Model {
            get {
                return _model;
            }
            set {
                // Setting the model also sets it on every descendant, so a subtree loaded without
                // a model can be attached in one step.
                _model = value;
                foreach (WartoscAtrybutuWymiaru waw in _wartosciAtrybutuWymiaruPodrzedne)
                    waw.Model = value;
            }
        }
        
        public string NazwaSQLAtrybutWymiaru {
            get {
                return _nazwaSQLAtrybutWymiaru;
            }
            set {
                _nazwaSQLAtrybutWymiaru = value;
            }
        }
        
        public WartoscAtrybutuWymiaru WartoscAtrybutuWymiaruNadrzedna {
            get {
                return _wartoscAtrybutuWymiaruNadrzedna;
            }
            set {
                _wartoscAtrybutuWymiaruNadrzedna = value;
            }
        }
        
        public System.Collections.Generic.List<WartoscAtrybutuWymiaru> WartosciAtrybutuWymiaruPodrzedne {
            get {
                return _wartosciAtrybutuWymiaruPodrzedne;
            }
            set {
                _wartosciAtrybutuWymiaruPodrzedne = value;
            }
        }
        
        public Struktura.TypWartosci TypWartosci {
            get {
                return _typWartosci;
            }
            set {
                _typWartosci = value;
            }
        }
        
        public int Identyfikator {
            get {
                return _identyfikator;
            }
            set {
                _identyfikator = value;
                // Only int.MinValue cascades: clearing a value's identifier clears those of its
                // whole subtree, while any other identifier stays local.
                if (_identyfikator == int.MinValue)
                    foreach (WartoscAtrybutuWymiaru waw in _wartosciAtrybutuWymiaruPodrzedne)
                        waw.Identyfikator = int.MinValue;
            }
        }
        
        public string Wartosc {
            get {
                return _wartosc;
            }
            set {
                _wartosc = value;
            }
        }
        
        public int KolejnoscSortowania {
            get {
                return _kolejnoscSortowania;
            }
            set {
                _kolejnoscSortowania = value;
            }
        }
        
        public bool WymiarCzasu {
            get {
                return _wymiarCzasu;
            }
            set {
                _wymiarCzasu = value;
            }
        }
        
        /// <summary>
        /// Value of a time dimension level (the callers build the time dimension); sort order 0 unless given.
        /// </summary>
        public WartoscAtrybutuWymiaru(Model model, string nazwaSQLAtrybutWymiaru, Struktura.TypWartosci typWartosci, int identyfikator, string wartosc)
            : this(model, nazwaSQLAtrybutWymiaru, typWartosci, identyfikator, wartosc, 0) { }

        /// <summary>
        /// Defaults wymiarCzasu to true, so values that are not time values need the seven-argument
        /// constructor.
        /// </summary>
        public WartoscAtrybutuWymiaru(Model model, string nazwaSQLAtrybutWymiaru, Struktura.TypWartosci typWartosci, int identyfikator, string wartosc, int kolejnoscSortowania)
            : this(model, nazwaSQLAtrybutWymiaru, typWartosci, identyfikator, wartosc, kolejnoscSortowania, true) { }

        /// <summary>
        /// The child list is created here so that the recursive setters, Serialize and the tree
        /// walks have a list to iterate; the parent link starts null.
        /// </summary>
        public WartoscAtrybutuWymiaru(Model model, string nazwaSQLAtrybutWymiaru, Struktura.TypWartosci typWartosci, int identyfikator, string wartosc, int kolejnoscSortowania, bool wymiarCzasu) {
            _model = model;
            _nazwaSQLAtrybutWymiaru = nazwaSQLAtrybutWymiaru;
            _typWartosci = typWartosci;
            _identyfikator = identyfikator;
            _wartosc = wartosc;
            _kolejnoscSortowania = kolejnoscSortowania;
            _wymiarCzasu = wymiarCzasu;
            
            WartoscAtrybutuWymiaruNadrzedna = null;
            _wartosciAtrybutuWymiaruPodrzedne = new System.Collections.Generic.List<WartoscAtrybutuWymiaru>();
        }
        
        /// <summary>
        /// Two values match when their attribute SQL names and texts are equal; identifier, sort
        /// order and type are ignored. Two null texts match, and waw must not be null.
        /// </summary>
        public bool Porownaj(WartoscAtrybutuWymiaru waw) {
            return ((_nazwaSQLAtrybutWymiaru == waw.NazwaSQLAtrybutWymiaru) && (_wartosc == waw.Wartosc));
        }
        
        /// <summary>
        /// The model and parent link are not written; Deserialize restores them from the parent
        /// object and the nesting. The child list is written as one nested node.
        /// </summary>
        public void Serialize(Lib.Serializer.XmlSerializer doc, System.Xml.XmlNode node) {
            doc.CreateNode(node, "nazwaSQLAtrybutWymiaru", _nazwaSQLAtrybutWymiaru);
            doc.CreateNode(node, "typWartosci", _typWartosci);
            doc.CreateNode(node, "identyfikator", _identyfikator);
            doc.CreateNode(node, "wartosc", _wartosc);
            doc.CreateNode(node, "kolejnoscSortowania", _kolejnoscSortowania);
            doc.CreateNode(node, "wymiarCzasu", _wymiarCzasu);
            doc.CreateNode(node, "wartosciAtrybutuWymiaruPodrzedne", _wartosciAtrybutuWymiaruPodrzedne);
        }
        
        public static WartoscAtrybutuWymiaru Deserialize(object parentObject, Lib.Serializer.XmlSerializer doc, System.Xml.XmlNode node) {
            // Any null argument yields null instead of an exception.
            if ((parentObject == null) || (doc == null) || (node == null))
                return null;
            else {
                // The model depends on parentObject. A Wymiar gives none and a Model is used
                // directly. Anything else is taken as the parent value and its model is inherited,
                // so other parent types fail the cast. The type is restored with Enum.Parse from
                // its stored text.
                WartoscAtrybutuWymiaru waw = new WartoscAtrybutuWymiaru(parentObject is Wymiar ? null : parentObject is Model ? (Model)parentObject : ((WartoscAtrybutuWymiaru)parentObject).Model, doc.GetAsString(node, "nazwaSQLAtrybutWymiaru"), (Struktura.TypWartosci)System.Enum.Parse(typeof(Struktura.TypWartosci), doc.GetAsString(node, "typWartosci")), doc.GetAsInt(node, "identyfikator"), doc.GetAsString(node, "wartosc"), doc.GetAsInt(node, "kolejnoscSortowania"), doc.GetAsBool(node, "wymiarCzasu"));
                if (parentObject is WartoscAtrybutuWymiaru)
                    waw.WartoscAtrybutuWymiaruNadrzedna = (WartoscAtrybutuWymiaru)parentObject;
                
                // Children are read recursively with this value as parent, so they inherit its
                // model and point back to it. For example, a year with two quarters returns the
                // year, whose list holds both quarters.
                foreach (System.Xml.XmlNode child in doc.GetChild(node, "wartosciAtrybutuWymiaruPodrzedne").ChildNodes) {
                    WartoscAtrybutuWymiaru wymiaryNode = WartoscAtrybutuWymiaru.Deserialize(waw, doc, child);
                    wymiaryNode.WartoscAtrybutuWymiaruNadrzedna = waw;
                    waw.WartosciAtrybutuWymiaruPodrzedne.Add(wymiaryNode);
                }
                
                return waw;
            }
        }
        
        /// <summary>
        /// Wyszukuje wszystkie identyfikatory o podanej nazwie atrybutu wymiaru i zapisuje do podanej listy.
        /// </summary>
        /// <param name="listaIdentyfikatorow">Lista identyfikatorów.</param>
        /// <param name="aw">Atrybut wymiaru.</param>
        public void ZbierzIdentyfikatory(System.Collections.Generic.List<int> listaIdentyfikatorow, AtrybutWymiaru aw) {
            // Walks depth-first, visiting this value before its children. Placeholders with
            // int.MinValue are skipped and duplicates are kept. For example, root A:5 with
            // children B:7 and B:9, asked for B, appends 7 and then 9.
            if ((NazwaSQLAtrybutWymiaru == aw.NazwaSQL) && (_identyfikator != int.MinValue))
                listaIdentyfikatorow.Add(_identyfikator);
            
            foreach (WartoscAtrybutuWymiaru w in WartosciAtrybutuWymiaruPodrzedne)
                w.ZbierzIdentyfikatory(listaIdentyfikatorow, aw);
        }
        
        /// <summary>
        /// Children queue their deletions first, so each subtree lands in the list bottom-up, with
        /// the deepest values before their parents.
        /// </summary>
        public void DodajOperacjeUsunieciaWartosciAtrybutuWymiaru() {
            foreach (WartoscAtrybutuWymiaru w in _wartosciAtrybutuWymiaruPodrzedne)
                w.DodajOperacjeUsunieciaWartosciAtrybutuWymiaru();
            
            // With a model, the attribute is looked up by SQL name and must exist, and values of
            // shared dimensions queue nothing. Without a model, the deletion goes to
            // ListaOperacjiWW.
            if (_model != null) {
                AtrybutWymiaru aw = _model.ZnajdzAtrybutWymiaruPoNazwieSQL(_nazwaSQLAtrybutWymiaru);
                if (!aw.Wymiar.Wspolny)
                    Struktura.KreatorBazyDanych.Operacje.ListaOperacji.Instance.Operacje.Add(new Struktura.KreatorBazyDanych.Operacje.WartoscAtrybutuWymiaru_Usun(Struktura.KreatorBazyDanych.Operacje.SkladnikHierarchii.PrzeksztalcWartoscAtrybutuWymiaruNaListeSkladnikowHierarchii(this)));
            } else
                Struktura.KreatorBazyDanych.Operacje.ListaOperacjiWW.Instance.Operacje.Add(new Struktura.KreatorBazyDanych.Operacje.WartoscAtrybutuWymiaru_Usun(Struktura.KreatorBazyDanych.Operacje.SkladnikHierarchii.PrzeksztalcWartoscAtrybutuWymiaruNaListeSkladnikowHierarchii(this)));
        }
        
        /// <summary>
        /// Runs top-down, the reverse of deletion: this value is queued before its children.
        /// </summary>
        public void DodajOperacjeDodaniaWartosciAtrybutuWymiaru() {
            if (_model != null) {
                AtrybutWymiaru aw = _model.ZnajdzAtrybutWymiaruPoNazwieSQL(_nazwaSQLAtrybutWymiaru);
                // In a model, a shared dimension's value is queued as an import and any other
                // value as an add; without a model, the add goes to ListaOperacjiWW.
                if (aw.Wymiar.Wspolny)
                    Struktura.KreatorBazyDanych.Operacje.ListaOperacji.Instance.Operacje.Add(new Struktura.KreatorBazyDanych.Operacje.Importuj_WartoscAtrybutuWymiaruWspolnego(Struktura.KreatorBazyDanych.Operacje.SkladnikHierarchii.PrzeksztalcWartoscAtrybutuWymiaruNaListeSkladnikowHierarchii(this)));
                else
                    Struktura.KreatorBazyDanych.Operacje.ListaOperacji.Instance.Operacje.Add(new Struktura.KreatorBazyDanych.Operacje.WartoscAtrybutuWymiaru_Dodaj(Struktura.KreatorBazyDanych.Operacje.SkladnikHierarchii.PrzeksztalcWartoscAtrybutuWymiaruNaListeSkladnikowHierarchii(this)));
            } else
                Struktura.KreatorBazyDanych.Operacje.ListaOperacjiWW.Instance.Operacje.Add(new Struktura.KreatorBazyDanych.Operacje.WartoscAtrybutuWymiaru_Dodaj(Struktura.KreatorBazyDanych.Operacje.SkladnikHierarchii.PrzeksztalcWartoscAtrybutuWymiaruNaListeSkladnikowHierarchii(this)));
            
            foreach (WartoscAtrybutuWymiaru w in _wartosciAtrybutuWymiaruPodrzedne)
                w.DodajOperacjeDodaniaWartosciAtrybutuWymiaru();
        }
        
        public override string ToString() {
            // Placeholder values with null text display as an empty string.
            return _wartosc != null ? _wartosc : "";
        }
    }
}
