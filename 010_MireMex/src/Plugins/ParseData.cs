/*
 * Four int enums. TypPoziomu runs from 0 to 17 with nieznany last, so its default is typTinyInt,
 * not nieznany.
 */
using MireMex.Model.Struktura;

namespace MireMex.Plugins
{
    public enum TypPoziomu
    {
        typTinyInt,
        typSmallInt,
        typInt,
        typBigInt,
        typSmallDateTime,
        typDateTime,
        typBit,
        typChar,
        typVarChar,
        typNChar,
        typNVarChar,
        typNumeric,
        typDecimal,
        typFloat,
        typReal,
        typSmallMoney,
        typMoney,
        nieznany
    }

    public enum TypJoin
    {
        InnerJoin
        , LeftOuterJoin
    }

    public enum TypMiary
    {
        typInteger,
        typFloat,
        typMoney,
        nieznany
    }

    /// <summary>
    /// Suma is 0 here but Sum is 1 in TypAgregacjiMiary, so convert between them by name, not by
    /// cast.
    /// </summary>
    public enum TypAgregacji
    {
        Suma = 0,
        Maksimum = 1,
        Ilosc = 2,
        nieznany = 3
    }
}
