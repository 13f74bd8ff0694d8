/*
 * Four implicit values, 0 to 3, in declaration order, so reordering the members renumbers them.
 */
namespace MireMex.Model.Publikacja
{
    public enum FormatPublikacji
    {
        XLS
        , XLSX
        , XLSM
        , HTML
    }
}
