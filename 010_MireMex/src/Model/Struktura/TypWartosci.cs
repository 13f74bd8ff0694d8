/*
 * Serializable, with values 1 to 5; zero, the default, names no member.
 */
using System;

namespace MireMex.Model.Struktura
{
    [Serializable()]
    public enum TypWartosci
    {
        twLiczbaZmiennoprzecinkowa = 1
        , twLiczba = 2
        , twMoneta = 3
        , twTekst = 4
        , twData = 5
    }
}
