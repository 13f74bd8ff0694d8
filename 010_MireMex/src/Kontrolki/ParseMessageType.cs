/*
 * None is -1, so default(ParseMessageType) is Info, not None.
 */
namespace MireMex.Kontrolki
{
    public enum ParseMessageType
    {
        None = -1,
        Info = 0,
        Warning = 1,
        Error = 2,
        Question = 3
    }
}
