using MireMex.Model.Serwery;

namespace MireMex.Model.Serwery
{
    /// <summary>
    /// Adds the data manager and cloning to the shared server interfaces. Instance gives the
    /// IMenadzerDanych that performs the data calls.
    /// </summary>
    public interface ISerwerDanych : global::Serwery.ISerwerDanych, global::Serwery.ISerwer
    {
        IMenadzerDanych Instance { get; }

        /// <summary>
        /// Sprawdza czy serwer posiada w trwały sposób zeskładowane modele.
        /// </summary>
        bool CzyMozePrzechowywacModele();

        /// <summary>
        /// Tworzy identyczny serwer jak bieżacy.
        /// </summary>
        ISerwerDanych Klonuj();
    }
}
