/*
 * Turns value types into SQL type suffixes and raw strings into SQL literal text, leaving each
 * database's type name to subclasses. Dates and text are quoted with single quotes doubled, while
 * numbers must pass SprawdzLiczbe, which rejects anything not finite.
 */
using System;
using System.Globalization;
using System.Web;
using System.Data.SqlClient;

namespace MireMex.Model.Struktura.KreatorBazyDanych
{
    public abstract class KreatorBazyDanychBase
    {
        #region ITworzeBazeDanych

        /// <summary>
        /// Each subclass maps the value type to its own database type name, which
        /// DokladnoscWartosci can follow with a size suffix.
        /// </summary>
        internal abstract string TypWartosci(TypWartosci typWartosci);

        internal string DokladnoscWartosci(TypWartosci typWartosci)
        {
            switch (typWartosci)
            {
                case Struktura.TypWartosci.twData: return "";
                case Struktura.TypWartosci.twLiczba: return "";
                case Struktura.TypWartosci.twLiczbaZmiennoprzecinkowa: return "";
                case Struktura.TypWartosci.twMoneta: return "";
                // Only text carries a size suffix, and every other type gets an empty one.
                case Struktura.TypWartosci.twTekst: return "(128)";
                default: return "";
            }
        }

        internal string FormatujWartosc(TypWartosci typWartosci, String wartosc)
        {
            switch (typWartosci)
            {
                case Struktura.TypWartosci.twData: return wartosc == null ? "null" : "'" + wartosc.Replace("'", "''") + "'";
                // Integer style allows no decimal point, so "1.5" throws here rather than being
                // rounded.
                case Struktura.TypWartosci.twLiczba: return wartosc == null ? "0" : SprawdzLiczbe(wartosc, NumberStyles.Integer);
                // Commas become dots before the check, so "3,14" is accepted and written as 3.14.
                case Struktura.TypWartosci.twLiczbaZmiennoprzecinkowa: return wartosc == null ? "0" : SprawdzLiczbe(wartosc.Replace(",", "."), NumberStyles.Float);
                case Struktura.TypWartosci.twMoneta: return wartosc == null ? "0" : SprawdzLiczbe(wartosc.Replace(",", "."), NumberStyles.Float);
                case Struktura.TypWartosci.twTekst: return wartosc == null ? "null" : "'" + wartosc.Replace("'", "''") + "'";
                default: return "null";
            }
        }

        private static string SprawdzLiczbe(string wartosc, NumberStyles styl)
        {
            double liczba;
            if (!double.TryParse(wartosc, styl, CultureInfo.InvariantCulture, out liczba) || double.IsNaN(liczba) || double.IsInfinity(liczba))
                throw new ArgumentException("Nieprawidłowa wartość liczbowa: " + wartosc, "wartosc");
            // The checked text is returned, not the parsed double, so the input's digits pass
            // through unchanged.
            return wartosc;
        }
        #endregion

    }
}
