/*
 * Values 0 to 2 in declaration order, with Brak as the default.
 */
namespace MireMex.Model.Publikacja
{
    public enum Wersjonowanie
    {
        Brak
        , Data
        , DataGodzina
    }
}
