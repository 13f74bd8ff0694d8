/*
 * Source contract that also extends IComparable, so sources sort through CompareTo. Beside that it
 * offers Porownaj, PorownajNazwaUniq and Klonuj, alongside name, server, connection-string, type
 * and language properties.
 */
using System;
using Serwery;

namespace MireMex.Model.Zrodla
{
    public interface IZrodlo : IComparable
    {
        string NazwaZrodla { get; set; }
        string NazwaUniq { get; }
        ISerwer Serwer { get; set; }
        
        void Aktualizuj(IZrodlo zrodlo);
        bool Porownaj(IZrodlo zrodlo);
        bool PorownajNazwaUniq(string nazwa);
        string ConnectionString { get; }
        TypZrodla TypZrodla { get; }

        WersjaJezykowaZrodlaFK WersjaJezykowaZrodlaFK { get; set; }

        string ObiektDanych { get; }

        string Katalog { get; }

        IZrodlo Klonuj();
    }
}
