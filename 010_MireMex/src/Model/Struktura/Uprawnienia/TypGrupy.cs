/*
 * Values 0 to 2; IMenadzerDanych takes these as a plain int.
 */
namespace MireMex.Model.Struktura.Uprawnienia
{
    public enum TypGrupy
    {
        BrakDostepu = 0,
        Normalny = 1,
        Architekt = 2
    }
}
