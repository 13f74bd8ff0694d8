/*
 * Wydruku is 0 and therefore the default; Wszystko is 1.
 */
namespace MireMex.Model.Publikacja
{
    public enum ObszarPublikacji
    {
        Wydruku
        , Wszystko
    }
}
