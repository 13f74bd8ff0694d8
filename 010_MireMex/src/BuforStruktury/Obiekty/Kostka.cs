using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using MireMex.Model.Zrodla;

namespace MireMex.BuforStruktury.Obiekty {

    /// <summary>
    /// Klasa odzwierciedlająca kostkę na serwerze
    /// </summary>
    [Serializable]
    public class Kostka : Baza {

        #region Zmienne

        /// <summary>
        /// lista miary w kostce
        /// </summary>
        private readonly List<Measure> _miary = new List<Measure>();
 
        /// <summary>
        /// Lista wymiarów w kostce
        /// </summary>
        private readonly List<Wymiar> _wymiary = new List<Wymiar>();

        /// <summary>
        /// Wszystkie obiekty (elementy) w tym wymiarze
        /// </summary>
        private readonly Dictionary<string, Common.INode<Obiekt>> _wszystkieObiekty = new Dictionary<string, Common.INode<Obiekt>>();

        #endregion

        #region Konstruktory

        /// <summary>
        /// Domyślny konstruktor
        /// </summary>
        public Kostka() { }

        /// <summary>
        /// Holds measures, dimensions and a lookup of tree nodes keyed by lower-cased unique name.
        /// </summary>
        public Kostka(string nazwa) : base(nazwa) { }

        #endregion

        #region Własności

        /// <summary>
        /// Lista miar w kostce
        /// </summary>
        public List<Measure> Miary 
        {
            get { return _miary; }
        }

        /// <summary>
        /// Lista wymiarów w kostce
        /// </summary>
        public List<Wymiar> Wymiary 
        { 
            get { return _wymiary; }
        }

        /// <summary>
        /// Wszystkie obiekty zawarte w tej kostce
        /// </summary>
        public Dictionary<string, Common.INode<Obiekt>> WszystkieObiekty
        {
            get { return _wszystkieObiekty; }
        }

        /// <summary>
        /// Comparison is exact and case-sensitive; komunikat is set only when the name occurs twice
        /// or more, and the result is still true then.
        /// </summary>
        public bool ZawieraMiare(string nazwaMiary, out string komunikat)
        {
            bool result = false;
            komunikat = null;
            foreach (Measure miara in _miary)
                if (miara.Nazwa == nazwaMiary)
                {
                    if (result) //ta miara istnieje w kostce więcej niż raz
                        komunikat = Lang("NazwaMiaryNieJestJednoznaczna");
                    result = true;
                }
            return result;
        }


        /// <summary>
        /// Znajdowanie ścieżki do takiej nazyw w kostce
        /// </summary>
        /// <param name="sciezkaMDX"></param>
        /// <returns>Zwraca ścieżkę z nazw !UNIKALNYCH!</returns>
        public string PobierzSciezke(string sciezkaMDX, out string sciezkaWymiarIxdavel)
        {
            sciezkaWymiarIxdavel = null;
            // Keys are stored lower-cased by DodajElement, so the path is lowered to match; null
            // becomes an empty key that normally finds nothing.
            sciezkaMDX = sciezkaMDX == null ? "" : sciezkaMDX.ToLower();

            if (_wszystkieObiekty.ContainsKey(sciezkaMDX))
            {
                Common.INode<Obiekt> node = _wszystkieObiekty[sciezkaMDX];

                Hierarchia h;

                //generuj hierarchię Xelfina
                if (node.IsRoot)
                {
                    // Root nodes are registered under the hierarchy root's unique name, so their
                    // hierarchy is found that way rather than from node data.
                    h = ZnajdzHierarchieDlaRoota(sciezkaMDX);
                    if (h == null)
                        return null;
                }
                else
                    h = node.Data.Hierarchia;

                // Dimension name, plus separator and hierarchy name when the hierarchy has one,
                // e.g. "Czas" + separator + "Kalendarz".
                sciezkaWymiarIxdavel = h.Wymiar.Nazwa;

                //Jeśli to nie jest raport nazwa hierarchii ixdavel będzie null
                if (!string.IsNullOrEmpty(h.Nazwa))
                {
                    sciezkaWymiarIxdavel += BuforStruktury.SEPARATOR;
                    sciezkaWymiarIxdavel += h.Nazwa;
                }

                StringBuilder sciazka = new StringBuilder();
                // Builds the path from the node up to, but excluding, the root by prepending
                // parent names, e.g. parents A, B over node C give "A" + sep + "B" + sep + "C".
                sciazka.Append(node.IsRoot ? h.Root.Nazwa : node.Data.Nazwa);
                for (Common.INode<Obiekt> n = (node.HasParent ? node.Parent : null); n != null && !n.IsRoot; n = (n.HasParent ? n.Parent : null))
                {
                    sciazka.Insert(0, n.Data.Nazwa + BuforStruktury.SEPARATOR);
                }

                return sciazka.ToString();
            }
            else
                return null;
            
        }

        /// <summary>
        /// Szukanie wymiaru
        /// </summary>
        /// <param name="nazwaWymiaru"></param>
        /// <returns></returns>
        public Wymiar ZnajdzWymiar(string nazwaWymiaru)
        {
            // Trims and lowers the input but compares it exactly to the stored name, so only
            // dimensions whose Nazwa is already lower case can match.
            nazwaWymiaru = nazwaWymiaru != null ? nazwaWymiaru.Trim().ToLower() : "";
            foreach (Wymiar wymiar in _wymiary)
            {
                if (wymiar.Nazwa == nazwaWymiaru)
                    return wymiar;
            }

            return null;
        }

        /// <summary>
        /// Szukanie hierarchii
        /// </summary>
        /// <param name="unikalnaNazwaHierarchii"></param>
        /// <returns></returns>
        public Hierarchia ZnajdzHierarchie(string unikalnaNazwaHierarchii)
        {
            // Exact, case-sensitive match on the unique name, unlike the lower-cased keys of
            // WszystkieObiekty.
            foreach (Wymiar wymiar in _wymiary)
                foreach (Hierarchia hierarchia in wymiar.Hierarchie)
                    if (hierarchia.NazwaUnikalna == unikalnaNazwaHierarchii)
                        return hierarchia;
            return null;
        }

        /// <summary>
        /// teskt połączenia z kostką
        /// </summary>
        public string ConnectionString 
        { get; set; }

        /// <summary>
        /// Informacja, czy kostka _nie_ jest na lokalnym serwerze Xelfina i trzeba zerować subkostkę
        /// </summary>
        public bool LadowanaZdalnie
        { get; set; }
        
        /// <summary>
        /// Źródło, z którego była zaciągnięta dana kostka
        /// </summary>
        public IZrodlo Zrodlo
        { get; set; }
        #endregion

        #region Polimorfizm

        /// <summary>
        /// Dodaj element do wszystkich obiektów
        /// </summary>
        /// <param name="wezel"></param>
        public void DodajElement(Common.INode<Obiekt> wezel)
        {
            DodajElement(wezel, null);
        }

        /// <summary>
        /// Dodaj element do wszystkich obiektów
        /// </summary>
        /// <param name="wezel">Dodawany węzeł</param>
        /// <param name="unikalnaNazwa">opcjonalny parametr jeśli podano taki to w wyszukiwaniu unikalna nazwa będzie wyszukiwana najpierw w tym parametrze</param>
        public void DodajElement(Common.INode<Obiekt> wezel, string unikalnaNazwa)
        {
            if (wezel == null)
                throw new ArgumentException(Lang("PodanoPustyWezel"));

            string unName;
            // A root may be registered under an explicit name, because its data may lack a unique
            // name of its own.
            if (wezel.IsRoot && unikalnaNazwa != null)
            {
                unName = unikalnaNazwa.ToLower();
                // The first node registered under a key wins; later duplicates are ignored
                // silently.
                if (!_wszystkieObiekty.ContainsKey(unName))
                    _wszystkieObiekty.Add(unName, wezel);
            }
            else if (wezel.Data != null)
            {
                unName = wezel.Data.NazwaUnikalna;
                if (unName == null)
                    throw new ArgumentException(Lang("ObiektWWezleNiePosiadaNazwy"));

                unName = unName.ToLower();
                if (!_wszystkieObiekty.ContainsKey(unName))
                    _wszystkieObiekty.Add(unName, wezel);
            }
            else
                throw new ArgumentException(Lang("PodanoWezelBezZadnegoObiektu"));
        }


        /// <summary>
        /// Pobierz element z drzewa struktury
        /// </summary>
        /// <returns>Wezel o podanej nazwie z drzewa obiektow</returns>
        public Common.INode<Obiekt> PobierzElement(string nazwaUnikalna)
        {
            if (string.IsNullOrEmpty(nazwaUnikalna))
                throw new ArgumentException(Lang("PodanoPustaNazweObiektu"));

            string unName = nazwaUnikalna.ToLower();

            // Case-insensitive lookup because keys and the query are both lower-cased; null or
            // empty names throw instead of returning null.
            return _wszystkieObiekty.ContainsKey(unName) ? _wszystkieObiekty[unName] : null;
        }

        #endregion

        #region Metody

        /// <summary>
        /// Znajdź hierarchię na podstawie nazwy unikalnej root w niej
        /// </summary>
        public Hierarchia ZnajdzHierarchieDlaRoota(string nazwaUnikalna)
        {
            foreach (Wymiar wymiar in _wymiary)
                foreach (Hierarchia hierarchia in wymiar.Hierarchie)
                    if (hierarchia.Root != null && hierarchia.Root.NazwaUnikalna.Equals(nazwaUnikalna, StringComparison.InvariantCultureIgnoreCase))
                        return hierarchia;

            return null;
        }

  
        #endregion
    }
}
