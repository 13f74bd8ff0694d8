/*
 * Explicit int values 0 to 2, so the default value is ModelBiznesowy.
 */
namespace MireMex.Model.DaneSkoroszytu
{
    public enum TypSzczegoluMapowaniaKomorki:int
    {
        ModelBiznesowy=0,
        Miara=1,
        Wymiar=2
    }
}
