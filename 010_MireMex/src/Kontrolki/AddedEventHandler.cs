/*
 * Parameterless void delegate, so subscribers receive no arguments at all.
 */
namespace MireMex.Kontrolki
{
    public delegate void AddedEventHandler();
}
