using System;

namespace MireMex.BuforStruktury.Obiekty {
    /// <summary>
    /// Klasa odzwierciadlająca miarę w zwiazku
    /// </summary>
    [Serializable]
    public class Measure :  Baza 
    {
        #region Zmienne

        /// <summary>
        /// Kostka zawierajaca miare
        /// </summary>
        private Kostka _kostka;

        #endregion

        #region Konstruktory

        /// <summary>
        /// Domyślny konstruktor
        /// </summary>
        public Measure()
        { }

        /// <summary>
        /// Konstruktor z ustwaieniem nazwy
        /// </summary>
        /// <param name="nazwa"></param>
        public Measure(string nazwa) : base(nazwa)
        {
        }


        #endregion

        #region Własności

        /// <summary>
        /// Kostka zawierajaca miarę
        /// </summary>
        public Kostka Kostka 
        {
            // Back-reference to the owning cube; it is not set by the constructors, so it stays
            // null until assigned.
            get { return _kostka; }
            set { _kostka = value; }
        }

        #endregion
    }
}
