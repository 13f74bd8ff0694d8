/*
 * Values 0 to 2; the combined option is a value of its own, not a flag combination.
 */
namespace MireMex.Model.AsystentImportu.ProjektImportu
{
    public enum TypImportuFK
    {
        ImportDanychFK
        , PowiazanieObrotowITransakcji
        , ImportDanychFKOrazPowiazanieObrotowITransakcji
    }
}
