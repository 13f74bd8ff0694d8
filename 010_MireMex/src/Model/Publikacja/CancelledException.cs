using System;
using Lib;

namespace MireMex.Model.Publikacja
{
    /// <summary>
    /// Wyjątek wyrzucany gdy operacja została przerwana
    /// </summary>
    class CancelledException : Exception
    {
        /// <summary>
        /// Komunikat wyrzucany gdy użytkownik przerwie operację
        /// </summary>
        public override string Message
        {
            // The message is looked up through Lang on every read rather than stored when the
            // exception is created.
            get
            {
                return Lang.GetMsg("PUBLIKACJA_ERROR_011");
            }
        }

        /// <summary>
        /// Menadżer języków
        /// </summary>
        public static readonly IManagerJezykow Lang = MenadzerJezykow.ForClass(typeof(CancelledException));
    }
}
