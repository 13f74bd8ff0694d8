/*
 * Four implicit values, 0 to 3, with Aplikacja as the default.
 */
namespace MireMex.Plugins.Dialogs.TreeNodes
{
    public enum TypWezla
    {
        Aplikacja
        , Zrodlo 
        , Zakres
        , Kostka 
    }
}
