using System;
using System.Collections.Generic;

namespace MireMex.BuforStruktury.Obiekty {
       /// <summary>
    /// Klasa odzwierciadlająca wymiar w związku
    /// </summary>
    [Serializable]
    public class Wymiar : Baza {
        #region Zmienne

        /// <summary>
        /// Kostka zawierająca dany wymiar
        /// </summary>
        private Kostka _kostka;

        /// <summary>
        /// Lista hierarchi w tym wymiarze
        /// </summary>
        private List<Hierarchia> _hierarchie = new List<Hierarchia>();

        /// <summary>
        /// okresla czy została załadowana struktura
        /// </summary>
        private bool _zaladowany;

        #endregion

        #region Konstruktory

        /// <summary>
        /// Domyślny konstruktor
        /// </summary>
        public Wymiar()
        {
            // A new dimension starts unloaded, so its structure is fetched before first use.
            Zaladowany = false;
        }

        public Wymiar(string nazwa)
            : base(nazwa)
        {
            Zaladowany = false;
        }

        #endregion

        #region Własności

        /// <summary>
        /// Kostka zawierająca dany wymiar
        /// </summary>
        public Kostka Kostka
        {
            get { return _kostka; }
            set { _kostka = value; }
        }

        /// <summary>
        /// Lista hierarchii w tym wymiarze
        /// </summary>
        public List<Hierarchia> Hierarchie 
        { 
            get { return _hierarchie; }
            // The setter accepts null, which is why ZnajdzHierarchie checks for it.
            set { _hierarchie = value; }
        }


        /// <summary>
        /// okresla czy została załadowana struktura
        /// </summary>
        public bool Zaladowany
        {
            get { return _zaladowany; }
            set { _zaladowany = value; }
        }

        /// <summary>
        /// Szukanie hierarchii
        /// </summary>
        /// <param name="nazwa"></param>
        /// <returns></returns>
        public Hierarchia ZnajdzHierarchie(string nazwa)
        {
            if (_hierarchie == null)
                return null;

            // Matches on the technical or unique name ignoring case and returns the first match in
            // list order.
            foreach (Hierarchia hierarchia in _hierarchie)
                if (hierarchia.SprawdzNazwe(nazwa))
                    return hierarchia;

            return null;
        }

        #endregion
    }
}
