/*
 * The members are 1 and 2; default(RodzajWersjonowaniaMiar) is 0, which no member names.
 */
namespace MireMex.Model
{
    public enum RodzajWersjonowaniaMiar
    {
        WersjonowanieKlasyczne = 1
        , WersjonowanieGlobalne = 2
    }
}
