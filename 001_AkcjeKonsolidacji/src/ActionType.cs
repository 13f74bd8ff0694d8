/*
 * Lists the action kinds; values are implicit, so they number from zero in declaration order.
 */
namespace AkcjeKonsolidacji
{
    public enum ActionType
    {
        PrzeliczSkoroszyt,
        PrzeliczKostkiXelfinowe,
        PobierzDaneDoSkoroszytu,
        ZapiszDaneDoSkoroszytu,
        UruchomianieProcesowETL,
        PublikacjaSkoroszytu,
        PrzeliczanieIteracyjne,
        CloseWorkbook
    }
}
