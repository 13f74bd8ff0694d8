/*
 * Joins the global Serwery.ISerwerKostek and ISerwer interfaces, adding a check on two names and a
 * Klonuj that returns this type.
 */
using MireMex.Model.Serwery;

namespace MireMex.Model.Serwery
{
    public interface ISerwerKostek : global::Serwery.ISerwerKostek, global::Serwery.ISerwer
    {
        bool CzyObiektDanychIstnieje(string nazwaHurtowniDanych, string nazwaKostki);
        ISerwerKostek Klonuj();
    }
}
