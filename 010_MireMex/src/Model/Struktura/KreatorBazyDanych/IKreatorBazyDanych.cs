/*
 * Through the using directive, IOperacja here is the Operacje interface, not
 * Konsolidacja.IOperacja. The second method returns two BazaDanych objects through out parameters.
 */
using System.Collections.Generic;
using ExcelConnector;
using MireMex.Model.Struktura.KreatorBazyDanych.Obiekty;
using MireMex.Model.Struktura.KreatorBazyDanych.Operacje;

namespace MireMex.Model.Struktura.KreatorBazyDanych
{
    public interface IKreatorBazyDanych
    {
        void WykonajOperacje(Model model, List<IOperacja> operacje, PostepOperacji po);
        void ZwrocPoprawionaFizycznaStrukture(out BazaDanych bd, out BazaDanych bdSW);
    }
}
