/*
 * Maps value-type enum members to localized labels, and parses them back from their member names.
 * It also rebuilds server descriptors from the global Serwery namespace as this namespace's
 * ISerwerDanych objects. The label and parse methods use different texts, so they are not inverses
 * of each other.
 */
using MireMex.Model.Struktura;

namespace MireMex.Model.Serwery
{
    using Lib;

    internal class DBTools
    {
        public static readonly IManagerJezykow Lang = MenadzerJezykow.ForClass(typeof (DBTools)); 

        public static string TypWartosciToString(TypWartosci typ)
        {
               // Only four members have labels; twData and any other value fall through to an
               // empty string.
               switch (typ)
                {
                       case TypWartosci.twLiczbaZmiennoprzecinkowa:
                           return Lang.GetMsg("LiczbaZmiennoprzecinkowa");
                       case TypWartosci.twLiczba:
                           return Lang.GetMsg("LiczbaCalkowita");
                       case TypWartosci.twMoneta:
                           return Lang.GetMsg("Moneta");
                       case TypWartosci.twTekst:
                           return Lang.GetMsg("Tekst");
                }
               return "";
 
        }

        public static TypWartosci TypWartosciFromString(string s)
        { 
            // Matching is exact and case-sensitive on the member name, so a localized label or
            // "TwTekst" is not recognised; null or unknown text falls back to twLiczba.
            switch (s)
            {
                case "twLiczbaZmiennoprzecinkowa":
                    return TypWartosci.twLiczbaZmiennoprzecinkowa;
                case "twLiczba":
                    return TypWartosci.twLiczba;
                case "twMoneta":
                    return TypWartosci.twMoneta;
                case "twTekst":
                    return TypWartosci.twTekst;
            }
            return TypWartosci.twLiczba;
        }
        public static ISerwerDanych ExpandSerwerDanych(global::Serwery.ISerwerDanych sd)
        {
            // Only the MS Access and MS SQL descriptors are converted, copying their name plus
            // location or address and authorization; any other type, or null, yields null.
            if (sd is global::Serwery.SerwerDanychMsAccess)
            {
                global::Serwery.SerwerDanychMsAccess s1 = (global::Serwery.SerwerDanychMsAccess)sd;
                return new MireMex.Model.Serwery.SerwerDanychMsAccess(s1.NazwaSerwera, s1.Lokalizacja);
            }
            if (sd is global::Serwery.SerwerDanychMsSQL)
            {
                global::Serwery.SerwerDanychMsSQL s1 = (global::Serwery.SerwerDanychMsSQL)sd;
                return new MireMex.Model.Serwery.SerwerDanychMsSQL(s1.NazwaSerwera, s1.Adres, s1.Autoryzacja);
            }
            return null; 
        }
    }
}
