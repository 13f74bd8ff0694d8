/*
 * Void delegate whose handlers receive a single int index argument.
 */
namespace MireMex.Kontrolki
{
    public delegate void InsertEventHandler(int index);
}
