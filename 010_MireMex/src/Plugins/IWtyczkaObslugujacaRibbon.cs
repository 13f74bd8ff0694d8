/*
 * One-method contract: RibbonClick receives an object's tag as a string.
 */
using System;

namespace MireMex.Plugins
{
    public interface IWtyczkaObslugujacaRibbon
    {
        void RibbonClick(String tagObiektu);
    }
}
