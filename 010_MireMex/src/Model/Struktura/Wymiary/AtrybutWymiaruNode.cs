/*
 * Represents one position of a dimension as a chain of attribute values, with each node linked to
 * the attribute above and below it. Identifiers are resolved lazily:
 * PobierzIdentyfikatorWartosciAtrybutuWymiaru first resolves the parent, then asks MenadzerModelu
 * for this value under the parent's identifier, caching results per node by parent id and value.
 * int.MinValue marks an unresolved identifier, and setting Wartosc or calling Wyczysc returns a
 * node to that state. The attribute whose NazwaSQL is "wersja" is handled apart, both in
 * resolution and in the completeness check.
 */
using System.Collections.Generic;
using MireMex.Model.Serwery;

namespace MireMex.Model.Struktura.Wymiary
{
    /// <summary>
    /// Klasa wymiaru odpowiedzialna za obsługę struktury danych dotyczącej pojedynczej pozycji wymiaru (analizy).
    /// </summary>
    public class AtrybutWymiaruNode
    {
        #region Pola prywatne
        private Model _model;
        private AtrybutWymiaru _atrybutWymiaru;
        private int _identyfikator;
        private string _wartosc;
        private AtrybutWymiaruNode _atrybutPodrzedny;
        private AtrybutWymiaruNode _atrybutNadrzedny;

        /// <summary>
        /// klucz: id nadrzędnego, [wartość, id wartości]
        /// </summary>
        readonly Dictionary<int, Dictionary<string, int>> _cacheIdentyfikatorow;
        #endregion

        #region Properties
        public Model Model
        {
            get { return _model; }
            set { _model = value; }
        }
        public AtrybutWymiaru AtrybutWymiaru
        {
            get { return _atrybutWymiaru; }
            set { _atrybutWymiaru = value; }
        }
        public int Identyfikator
        {
            get { return _identyfikator; }
            set { _identyfikator = value; }
        }
        public string Wartosc
        {
            get { return _wartosc; }
            // Clearing the identifier makes the next resolution look the value up again, through
            // the cache first.
            set
            {
                _wartosc = value;
                // Wartość identyfikatora jest na pewno nieprawidłowa, więc należy wyczyścić _identyfikator.
                _identyfikator = int.MinValue;
            }
        }
        public AtrybutWymiaruNode AtrybutPodrzedny
        {
            get { return _atrybutPodrzedny; }
            set { _atrybutPodrzedny = value; }
        }
        public AtrybutWymiaruNode AtrybutNadrzedny
        {
            get { return _atrybutNadrzedny; }
            set { _atrybutNadrzedny = value; }
        }
        /// <summary>
        /// Ostatni atrybut wymiaru
        /// </summary>
        public AtrybutWymiaruNode Leaf
        {
            // Follows the child links down to the node that has no child.
            get { return _atrybutPodrzedny == null ? this : _atrybutPodrzedny.Leaf; }
        }
        /// <summary>
        /// Sprawdza kompletność wszystkich atrybutów analizy
        /// </summary>
        public bool Complete
        {
            // A "wersja" node counts as complete under global versioning whatever its identifier.
            // Otherwise this node needs a resolved identifier, and every node below it must be
            // complete; nodes above are not checked.
            get 
            {
                if(_atrybutWymiaru.NazwaSQL=="wersja")
                    if(_model.RodzajWersjonowaniaMiar == RodzajWersjonowaniaMiar.WersjonowanieGlobalne)
                        return true;
                return (_identyfikator != int.MinValue
                        && (_atrybutPodrzedny == null || _atrybutPodrzedny.Complete));
            }
        }
        /// <summary>
        /// Zwraca nazwę niekompletnego atrybutu
        /// </summary>
        public string NazwaNiekompletnegoAtrybutu
        {
            // Returns the NazwaSQL of the first unresolved node from here down, or "" when all are
            // resolved; it does not apply the "wersja" exception used by Complete.
            get 
            {
                return (_identyfikator == int.MinValue)
                        ? this.AtrybutWymiaru.NazwaSQL
                        : (_atrybutPodrzedny != null ? _atrybutPodrzedny.NazwaNiekompletnegoAtrybutu: "");                        
            }
        }

        #endregion

        #region Konstruktor
        /// <summary>
        /// Starts with no child and no parent, and each node gets its own empty identifier cache.
        /// </summary>
        public AtrybutWymiaruNode(Model model, AtrybutWymiaru atrybutWymiaru, int identyfikator, string wartosc)
        {
            _model = model;
            _atrybutWymiaru = atrybutWymiaru;
            _identyfikator = identyfikator;
            _wartosc = wartosc;
            _atrybutPodrzedny = null;
            _cacheIdentyfikatorow = new Dictionary<int, Dictionary<string, int>>();
        }
        public AtrybutWymiaruNode(Model model, AtrybutWymiaru atrybutWymiaru)
            : this(model, atrybutWymiaru, int.MinValue, null)
        {
        }
        /// <summary>
        /// Only this node's parent link is set; the parent's AtrybutPodrzedny is not linked here.
        /// </summary>
        public AtrybutWymiaruNode(Model model, AtrybutWymiaru atrybutWymiaru, AtrybutWymiaruNode atrybutNadrzedny)
            : this(model, atrybutWymiaru, int.MinValue, null)
        {
            AtrybutNadrzedny = atrybutNadrzedny;
        }
        #endregion

        #region Operacje na atrybutach
        /// <summary>
        /// Searches from this node down the chain only, never upward.
        /// </summary>
        public AtrybutWymiaruNode SzukajAtrybutuPoNazwieSQL(string nazwaSQL)
        {
            if (_atrybutWymiaru.NazwaSQL == nazwaSQL)
                return this;
            if (_atrybutPodrzedny != null)
                return _atrybutPodrzedny.SzukajAtrybutuPoNazwieSQL(nazwaSQL);
            return null;
        }
        /// <summary>
        /// For "wersja" the identifier is the value converted to an int, with no lookup. Otherwise
        /// the parent's identifier becomes the cache key, with int.MinValue for a node without a
        /// parent. On a miss MenadzerModelu is queried and the result stored, so a parent id of 7
        /// and value "X" is looked up once and then served from the cache. The drzewo argument is
        /// only passed along.
        /// </summary>
        public int PobierzIdentyfikatorWartosciAtrybutuWymiaru(List<AtrybutWymiaruNode> drzewo)
        {
            if (_identyfikator == int.MinValue)
            {
                if (this.AtrybutWymiaru.NazwaSQL == "wersja")
                {
                    // Szybkie wyliczanie identyfikatora, a nie pobieranie go z bazy danych w razie szukania wersji.
                    _identyfikator = Lib.Conv.ToInt32(_wartosc);                   
                }
                else
                {
                    // Resolving the parent first also fills its identifier, which the lookup below
                    // uses.
                    int id = _atrybutNadrzedny != null ? _atrybutNadrzedny.PobierzIdentyfikatorWartosciAtrybutuWymiaru(drzewo) : int.MinValue;

                    if (!_cacheIdentyfikatorow.ContainsKey(id)) _cacheIdentyfikatorow.Add(id, new Dictionary<string, int>());

                    if (!_cacheIdentyfikatorow[id].ContainsKey(_wartosc))
                    {
                        // The parent was resolved just above, so when that produced an identifier
                        // this call returns it without a new lookup.
                        if (_atrybutNadrzedny != null)
                            _identyfikator = MenadzerModelu.Instance.PobierzIdentyfikatorPozycjiAtrybutuWymiaru(_model, _model.NazwaSQL, _atrybutWymiaru.NazwaSQL, _wartosc, _atrybutWymiaru.TypWartosci, _atrybutNadrzedny.AtrybutWymiaru.NazwaSQL, _atrybutNadrzedny.PobierzIdentyfikatorWartosciAtrybutuWymiaru(drzewo), _atrybutWymiaru.Wymiar.Wspolny, _atrybutWymiaru.OgraniczWartosciDoZdefiniowanejListy, _model.PosiadaKontroleUprawnien);
                        else
                            _identyfikator = MenadzerModelu.Instance.PobierzIdentyfikatorPozycjiAtrybutuWymiaru(_model, _model.NazwaSQL, _atrybutWymiaru.NazwaSQL, _wartosc, _atrybutWymiaru.TypWartosci, _atrybutWymiaru.Wymiar.Wspolny, _atrybutWymiaru.OgraniczWartosciDoZdefiniowanejListy, _model.PosiadaKontroleUprawnien);
                        // Later resolutions with the same parent id and value, e.g. after Wartosc
                        // is set back to an earlier value, reuse this entry.
                        _cacheIdentyfikatorow[id].Add(_wartosc, _identyfikator);
                    }
                    else
                        _identyfikator = _cacheIdentyfikatorow[id][_wartosc];
                }
            }
            return _identyfikator;
        }
        /// <summary>
        /// Clears this node and all nodes below it; the parent and the identifier cache are left
        /// untouched.
        /// </summary>
        public void Wyczysc()
        {
            _identyfikator = int.MinValue;
            _wartosc = null;
            if (_atrybutPodrzedny != null) _atrybutPodrzedny.Wyczysc();
        }
        /// <summary>
        /// Tworzy kopię analizy (AtrybutWymiaruNode) wraz z wszystkimi atrybutami typu AtrybutWymiaruNode
        /// </summary>
        public AtrybutWymiaruNode Clone()
        {
            // Copies this node and the chain below it; the copy's parent is null, its cache starts
            // empty, and Model and AtrybutWymiaru are the same references.
            AtrybutWymiaruNode ret = new AtrybutWymiaruNode(_model, _atrybutWymiaru, _identyfikator, _wartosc);
            if (_atrybutPodrzedny != null)
            {
                AtrybutWymiaruNode a = _atrybutPodrzedny.Clone();
                a._atrybutNadrzedny = ret;
                ret._atrybutPodrzedny = a;
            }
            return ret;
        }
        #endregion
    }
}
