using System;

namespace MireMex.BuforStruktury.Obiekty {
    /// <summary>
    /// Szkielet obiektów odzwierciadlających strukturę połączenia (wymiary,miary,hierarchie)
    /// </summary>
    [Serializable]
    public class Baza : Managers.MultilangClass {

        #region Zmienne

        /// <summary>
        /// Nazwa techniczna
        /// </summary>
        private string _nazwa;

        /// <summary>
        /// Nazwa wyświetlana
        /// </summary>
        private string _nazwaWyswietlana;

        /// <summary>
        /// Unikalna nazwa
        /// </summary>
        private string _nazwaUnikalna;

        #endregion

        #region Konstruktory

        /// <summary>
        /// Domyślny konstruktor
        /// </summary>
        public Baza()
        { }

        /// <summary>
        /// Konstruktor z ustwaieniem nazwy
        /// </summary>
        /// <param name="nazwa"></param>
        public Baza(string nazwa)
        {
            _nazwa = nazwa;
        }

        #endregion

        #region Własności

        /// <summary>
        /// Nazwa techniczna
        /// </summary>
        public string Nazwa
        {
            get { return _nazwa; }
            set { _nazwa = value; }
        }

        /// <summary>
        /// Nazwa wyświetlana
        /// </summary>
        public string NazwaWyswietlana
        {
            get { return _nazwaWyswietlana; }
            set { _nazwaWyswietlana = value; }
        }

        /// <summary>
        /// Unikalna nazwa
        /// </summary>
        public string NazwaUnikalna
        {
            get { return _nazwaUnikalna; }
            set { _nazwaUnikalna = value; }
        }

        #endregion

        #region Metody

        /// <summary>
        /// Reprezentacja tekstowa obiektu bazowego (nazwa wyświetlana jeśli istnieje w przeciwnym razie nazwa)
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Falls back to the technical name when the display name is null or empty, so both
            // unset gives null.
            return (string.IsNullOrEmpty(_nazwaWyswietlana) ? _nazwa: _nazwaWyswietlana);
        }

        /// <summary>
        /// Implementacja porównania obiektów bazowych (po nazwyUnikalne)
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Equals(object obj)
        {
            // Equality uses only the unique name, compared case-sensitively and across subclasses,
            // so a Wymiar and a Poziom with the same unique name are equal; GetHashCode is not
            // overridden, so hashed collections will not honour this.
            if (obj is Baza)
                return ((Baza)obj)._nazwaUnikalna == this._nazwaUnikalna;
            else
                return false;
        }

        /// <summary>
        /// Sprawdzanie czy któraś z nazw obiektu pasuje do przekazanej wartości
        /// </summary>
        /// <param name="nazwa"></param>
        /// <returns></returns>
        public bool SprawdzNazwe(string nazwa)
        {
            // Matches either the technical or the unique name, ignoring case; the display name is
            // never checked, and a null argument never matches.
            return ((_nazwa != null) && (_nazwa.Equals(nazwa, StringComparison.InvariantCultureIgnoreCase))) ||
                   ((_nazwaUnikalna != null) && (_nazwaUnikalna.Equals(nazwa, StringComparison.InvariantCultureIgnoreCase)));
        }

        #endregion
    }
}
