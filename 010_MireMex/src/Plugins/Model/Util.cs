/*
 * Sorts TypPoziomu values into three groups: character, date and fractional numeric. No value
 * passes more than one check, and every check returns false for any value it does not name.
 */
using MireMex.Model.Serwery;

namespace MireMex.Plugins.Model
{
    /// <summary>
    /// Narzędzia ogólnego przeznaczenia
    /// </summary>
    public static class Util
    {
        public static bool JestTypemString(TypPoziomu typ)
        {
            return typ == TypPoziomu.typChar || typ == TypPoziomu.typNChar || typ == TypPoziomu.typNVarChar || typ == TypPoziomu.typVarChar;
        }

        public static bool JestTypemDate(TypPoziomu typ)
        {
            return typ == TypPoziomu.typSmallDateTime || typ == TypPoziomu.typDateTime;
        }

        public static bool JestTypemPrzecinkowym(TypPoziomu typ)
        {
            return typ == TypPoziomu.typDecimal || typ == TypPoziomu.typFloat || typ == TypPoziomu.typMoney || typ == TypPoziomu.typNumeric || typ == TypPoziomu.typReal || typ == TypPoziomu.typSmallMoney;
        }
    }
}
