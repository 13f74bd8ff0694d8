/*
 * Operation contract with an error-description property plus check, execute and finish methods.
 */
namespace MireMex.Konsolidacja
{
    public interface IOperacja
    {
        string OpisBledu { get; }

        bool SprawdzPoprawnosc();
        void Wykonaj();
        void Zakoncz();
    }
}
