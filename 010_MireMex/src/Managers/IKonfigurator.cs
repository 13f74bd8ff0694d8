/*
 * Two-method contract, Init and Zapisz, both parameterless and returning void.
 */
namespace MireMex.Managers
{
    public interface IKonfigurator
    {
        void Init();
        void Zapisz();
    }
}
