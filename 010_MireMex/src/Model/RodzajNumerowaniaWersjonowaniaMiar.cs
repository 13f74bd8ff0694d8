/*
 * Numbering starts at 1, so a default or zero value matches no member.
 */
namespace MireMex.Model
{
    public enum RodzajNumerowaniaWersjonowaniaMiar
    {
        LiczbyNaturalne = 1
        , LiczbyZCzesciaDziesietna = 2
    }
}
