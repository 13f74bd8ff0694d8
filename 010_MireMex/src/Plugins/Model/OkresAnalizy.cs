namespace MireMex.Plugins.Model
{
    /// <summary>
    /// Przechowuje informacje na jak duży okres analizować dane na poziomie miar i danych.
    /// </summary>
    public enum OkresAnalizy
    {
        /// <summary>
        /// Wszystkie dostępne dane.
        /// </summary>
        Dowolny

        /// <summary>
        /// Ostatni miesiąc
        /// </summary>
        , OstatniMiesiac

        /// <summary>
        /// Ostatnie 12 miesięcy
        /// </summary>
        , OstatniRok

        /// <summary>
        /// X miesięcy wstecz do dnia dzisiejszego
        /// </summary>
        , XDoDzisiaj

        /// <summary>
        /// Zakres określony przez użytkownika
        /// </summary>
        , XDoX
    }
}
