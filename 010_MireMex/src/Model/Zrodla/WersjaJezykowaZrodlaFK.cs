/*
 * Values 0 to 3, with Nieokreslona as 0 and therefore the default.
 */
namespace MireMex.Model.Zrodla
{
    public enum WersjaJezykowaZrodlaFK
    {
        Nieokreslona = 0
        , Polski = 1
        , Niemiecki = 2
        , Angielski = 3
    }
}
