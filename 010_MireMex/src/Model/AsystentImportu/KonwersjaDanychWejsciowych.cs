/*
 * Two implicit values, 0 and 1, with Brak as the default value.
 */
namespace MireMex.Model.AsystentImportu
{
    public enum KonwersjaDanychWejsciowych
    {
        Brak
        , WypelnijWiadacymiZeramiMiesiacFK
    }
}
