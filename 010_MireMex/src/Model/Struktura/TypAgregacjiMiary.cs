/*
 * Explicit values 1 to 12 are declared out of order, so each member is defined by its number, not
 * its position; Sum is 1.
 */
namespace MireMex.Model.Struktura
{
    public enum TypAgregacjiMiary
    {
        DistinctCount=6,
        ByAccount = 7,
        AverageOfChildren = 8
        , Count = 2
        , FirstChild = 9
        , FirstNonEmpty = 11
        , LastChild = 10
        , LastNonEmpty = 12
        , Max = 4
        , Min= 3
        , Sum = 1
        , None = 5
    }
}
