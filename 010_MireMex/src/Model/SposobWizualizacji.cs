/*
 * Explicit values: Plaski is 0 and the default, Hierarchiczny is 1.
 */
namespace MireMex.Model
{
    public enum SposobWizualizacji
    {
        Plaski = 0
        , Hierarchiczny = 1
    }
}
