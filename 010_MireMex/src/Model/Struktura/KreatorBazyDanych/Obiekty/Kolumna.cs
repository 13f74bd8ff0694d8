/*
 * Holds a column's name, value type and nullability as an immutable value, set once in the
 * constructor and exposed only through read-only properties.
 */
namespace MireMex.Model.Struktura.KreatorBazyDanych.Obiekty
{
    public class Kolumna
    {
        readonly string _nazwa;
        readonly TypWartosci _typWartosci;
        readonly bool _nullable;

        public string Nazwa { get { return _nazwa; } }
        public TypWartosci TypWartosci { get { return _typWartosci; } }
        public bool Nullable { get { return _nullable; } }

        /// <summary>
        /// Stores the arguments as given, without checking them, so a null name is kept as null.
        /// </summary>
        public Kolumna(string nazwa, TypWartosci typWartosci, bool nullable)
        {
            _nazwa = nazwa;
            _typWartosci = typWartosci;
            _nullable = nullable;
        }
    }
}
