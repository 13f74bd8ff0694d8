/*
 * Values 1 to 5, so a zero or default value names no member.
 */
namespace MireMex.Model.Zrodla
{
    public enum TypZrodla
    {
        MsSQL = 1
        , MsAccess = 2
        , AnalysisServices = 3
        , LocalCube = 4
        , Model = 5
    }
}
