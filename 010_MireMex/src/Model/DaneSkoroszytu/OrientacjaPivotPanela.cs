/*
 * Int-backed, with Pozioma as 0 and Pionowa as 1; a zero or default value means Pozioma.
 */
namespace MireMex.Model.DaneSkoroszytu
{
    public enum OrientacjaPivotPanela:int
    {
        Pozioma=0,
        Pionowa=1
    }
}
