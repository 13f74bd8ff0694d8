/*
 * Converts OkresAnalizy values to localized display texts and back. Both directions use the same
 * message keys from the language manager, so a text produced by OkresNaString maps back to its
 * value.
 */
using Lib;

namespace MireMex.Plugins.Model
{
    public static class OkresAnalizyUtil
    {
	    /// <summary>
	    /// The messages are looked up under the ProjektKostki type, not under this class.
	    /// </summary>
	    public static readonly IManagerJezykow Lang = MenadzerJezykow.ForClass(typeof(ProjektKostki));

        /// <summary>
        /// Konwertuje okres analizy na jego opis
        /// </summary>
        public static string OkresNaString(OkresAnalizy okres)
        {
            switch(okres)
            {
                case OkresAnalizy.Dowolny:
                    return Lang.GetMsg("OkresAnalizyDowolny");
                case OkresAnalizy.OstatniMiesiac:
                    return Lang.GetMsg("OkresAnalizyOstatniMiesiac");
                case OkresAnalizy.OstatniRok:
                    return Lang.GetMsg("OkresAnalizyOstatniRok");
                case OkresAnalizy.XDoDzisiaj:
                    return Lang.GetMsg("OkresAnalizyXDoDzisiaj");
                case OkresAnalizy.XDoX:
                    return Lang.GetMsg("OkresAnalizyXDoX");
            }
            // Reached only for an enum value not listed above, for which null is returned instead
            // of a text.
            return null;
        }

        /// <summary>
        /// Konwertuje okres opisany stringiem do enuma
        /// </summary>
        public static OkresAnalizy StringNaOkres(string okres)
        {
            // The comparison is exact and in the order written, so the first matching message
            // wins. Any unrecognised text, including null, gives Dowolny.
            if (okres == Lang.GetMsg("OkresAnalizyDowolny"))
                return OkresAnalizy.Dowolny;
            else if (okres == Lang.GetMsg("OkresAnalizyOstatniMiesiac"))
                return OkresAnalizy.OstatniMiesiac;
            else if (okres == Lang.GetMsg("OkresAnalizyOstatniRok"))
                return OkresAnalizy.OstatniRok;
            else if (okres == Lang.GetMsg("OkresAnalizyXDoDzisiaj"))
                return OkresAnalizy.XDoDzisiaj;
            else if (okres == Lang.GetMsg("OkresAnalizyXDoX"))
                return OkresAnalizy.XDoX;
            else
                return OkresAnalizy.Dowolny;
        }
    }
}
