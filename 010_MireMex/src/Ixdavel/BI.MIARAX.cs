/*
 * Turns selected pivot-table cells into MIARA or MIARAX worksheet formulas, and evaluates the
 * MIARAX worksheet function against OLAP-type sources. For each selected range, the two Pobierz...
 * entry points read a workbook source, a measure and a flat list of alternating dimension/member
 * strings through Connector. They collapse repeated dimensions, check the source type, build the
 * formula text and insert it back at the range's shifted position. MIARAX gathers its sixty
 * optional arguments into the same alternating list and resolves their values. It falls back to a
 * default source, validates the source, builds MDX and runs it as an OLAP query. Once the
 * before-hook has allowed the call, every exit from MIARAX reports back through the after-hook.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Lib;
using ExcelConnector;
using MireMex.Dialogs;
using MireMex.Managers;
using System.Collections.Generic;
using static MireMex.ModulStartowy;
using Microsoft.AnalysisServices.AdomdClient;
using MireMex.Model.Zrodla;
using Serwery;
using MireMex.Ixdavel.Bufor;
using MireMex.Model;

namespace Ixdavel
{
    public partial class BI
    {
        [ComVisible(false)]
        public static void PobierzDaneZTabeliPrzestawnejDlaMiara(object oAdres, ArrayList aZaznaczone)
        {
            // For any language other than pl or de, the switch matches no case and the Polish name
            // set here stays in use.
            string sNazwaFunkcji = "MIARA";
            switch (MenadzerKonfiguracji.Instance.Consts.Jezyk)
            {
                case MenadzerJezykow.Lang.pl: sNazwaFunkcji = "MIARA"; break;
                case MenadzerJezykow.Lang.de: sNazwaFunkcji = "KZAHL"; break;
            }

            foreach (ExcelRange rZaznaczony in aZaznaczone)
            {
                var wiersze = new List<string>();
                var warunki = new List<string>();
                string miara = "";
                string skoroszyt = "";
                string sZrodloTych = "";
                // Fills the workbook source name, the measure and a flat list read in pairs: even
                // indexes hold dimensions, odd indexes hold members.
                Connector.WezDoRaportu(rZaznaczony.oRange, ref skoroszyt, ref miara, ref wiersze);
                warunki = WezDoRaportuUsunNadmiaroweWarunki(wiersze);


                IZrodlo zrodlo = MenadzerKonfiguracji.Instance.PobierzZrodloSkoroszytu(skoroszyt);
                // A workbook with no configured source only shows a message, and the loop moves on
                // to the next selected range without inserting anything.
                if (zrodlo == null) Lib.Komunikaty.ShowInfo(Lang.GetMsg("WezDoRaportu"), Lang.GetMsg("TabelaPrzestawnaNiePochodziZeZrodlaOLAP", sNazwaFunkcji));
                else
                {
                    // An empty or whitespace-only source name is skipped silently, as are source
                    // types other than the three listed below.
                    if (skoroszyt != null && skoroszyt.Trim().Length > 0)
                    {
                        if (zrodlo.TypZrodla == TypZrodla.LocalCube ||
                            zrodlo.TypZrodla == TypZrodla.AnalysisServices ||
                             zrodlo.TypZrodla == TypZrodla.Model)
                        {
                            // The Miara path normalises conditions into pipe-separated plain
                            // names. The MiaraX path below skips both steps and passes raw unique
                            // names, which its formula builder strips itself.
                            SprawdzWymiarObiektWymiaru(zrodlo, ref warunki, out sZrodloTych, false);

                            warunki = WezDoRaportuPoprawWarunki(warunki);

                            string t = WezDoRaportuPrzygotujFormuleMiara(skoroszyt, miara, warunki);
                            Connector.WezDoRaportuWstawFormuleMiara(t, oAdres, rZaznaczony.iRowPoPrzesunieciu, rZaznaczony.iColumnPoPrzesunieciu);
                        }
                    }

                }
            }

        }

        [ComVisible(false)]
        public static void PobierzDaneZTabeliPrzestawnejDlaMiaraX(object oAdres, ArrayList aZaznaczone)
        {
            string sNazwaFunkcji = "MIARAX";
            switch (MenadzerKonfiguracji.Instance.Consts.Jezyk)
            {
                case MenadzerJezykow.Lang.pl: sNazwaFunkcji = "MIARAX"; break;
                case MenadzerJezykow.Lang.de: sNazwaFunkcji = "KZAHLX"; break;
            }

            foreach (ExcelRange rZaznaczony in aZaznaczone)
            {
                var wiersze = new List<string>();
                var warunki = new List<string>();
                string miara = "";
                string skoroszyt = "";
                // Unlike the MIARA path, the conditions are not passed through
                // SprawdzWymiarObiektWymiaru or WezDoRaportuPoprawWarunki before the formula is
                // built.
                Connector.WezDoRaportu(rZaznaczony.oRange, ref skoroszyt, ref miara, ref wiersze);
                warunki = WezDoRaportuUsunNadmiaroweWarunki(wiersze);

                IZrodlo zrodlo = MenadzerKonfiguracji.Instance.PobierzZrodloSkoroszytu(skoroszyt);
                if (zrodlo == null) Lib.Komunikaty.ShowInfo(Lang.GetMsg("WezDoRaportu"), Lang.GetMsg("TabelaPrzestawnaNiePochodziZeZrodlaOLAP", sNazwaFunkcji));
                else
                {
                    if (skoroszyt != null && skoroszyt.Trim().Length > 0)
                    {
                        if (zrodlo.TypZrodla == TypZrodla.LocalCube ||
                            zrodlo.TypZrodla == TypZrodla.AnalysisServices ||
                             zrodlo.TypZrodla == TypZrodla.Model)
                        {

                            string t = WezDoRaportuPrzygotujFormuleMiaraX(skoroszyt, miara, warunki);
                            Connector.WezDoRaportuWstawFormuleMiara(t, oAdres, rZaznaczony.iRowPoPrzesunieciu, rZaznaczony.iColumnPoPrzesunieciu);

                        }
                    }

                }
            }

        }

        /// <summary>
        /// Keeps only the last member of each run of consecutive pairs that share a dimension.
        /// Example: [d1,e1,d1,e2,d2,e3] gives [d1,e2,d2,e3]. The input must have an even count:
        /// with a single element, the read of index 1 throws.
        /// </summary>
        private static List<string> WezDoRaportuUsunNadmiaroweWarunki(List<string> alWarunki)
        {
            List<string> alNoweWarunki = new List<string>();
            string sKolejnyWymiar = "";
            string sKolejnyElement = "";
            bool dodane = false;
            if (alWarunki.Count > 0)
            {
                sKolejnyWymiar = Conv.ToString(alWarunki[0]);
                sKolejnyElement = Conv.ToString(alWarunki[1]);
            }
            // The loop compares each new dimension with the pending one and flushes the pending
            // pair only when the dimension changes. The last pending pair is therefore always left
            // over for the final add.
            if (alWarunki.Count > 2)
            {
                for (int i = 2; i < alWarunki.Count; i = i + 2)
                {
                    if (sKolejnyWymiar != Conv.ToString(alWarunki[i]))
                    {
                        alNoweWarunki.Add(sKolejnyWymiar); alNoweWarunki.Add(sKolejnyElement);
                        dodane = true;
                    }
                    sKolejnyWymiar = Conv.ToString(alWarunki[i]);
                    sKolejnyElement = Conv.ToString(alWarunki[i + 1]);
                    // This reset runs on every iteration, so after the loop dodane is false and
                    // the last pair is appended below. Only the two-element branch sets it to
                    // true, which prevents a duplicate.
                    dodane = false;
                }
            }
            else
            {
                if (alWarunki.Count > 0) { alNoweWarunki.Add(sKolejnyWymiar); alNoweWarunki.Add(sKolejnyElement); dodane = true; }
            }
            if (!dodane && alWarunki.Count > 0) { alNoweWarunki.Add(sKolejnyWymiar); alNoweWarunki.Add(sKolejnyElement); }

            return alNoweWarunki;
        }
        /// <summary>
        /// Rewrites the list in place and returns the same instance, so the caller's list is
        /// changed too.
        /// </summary>
        private static List<string> WezDoRaportuPoprawWarunki(List<string> alWarunki)
        {
            for (int i = 0; i < alWarunki.Count; i = i + 2)
            {
                string wymiar = alWarunki[i];
                string atrybut = alWarunki[i + 1];
                // Example: "[Czas].[Rok]" becomes "Czas|Rok". Only values both starting with "["
                // and ending with "]" are rewritten.
                if (wymiar.StartsWith("[") && wymiar.EndsWith("]")) wymiar = wymiar.Replace("].[", "|").Replace("[", "").Replace("]", "");
                if (atrybut.StartsWith("[") && atrybut.EndsWith("]"))
                {
                    // Members keep only the text after their last key separator "].&[" or name
                    // separator "].[". Example: "[Produkt].[Nazwa].&[A1]" gives "A1" and
                    // "[Produkt].[Nazwa].[X]" gives "X". An All member becomes the literal "all".
                    if (atrybut.ToUpper().EndsWith(".[ALL]")) atrybut = "all";
                    else if (atrybut.Contains("].&[")) atrybut = atrybut.Substring(atrybut.LastIndexOf("].&[") + 3).Replace("[", "").Replace("]", "");
                    else if (atrybut.Contains("].[")) atrybut = atrybut.Substring(atrybut.LastIndexOf("].[") + 2).Replace("[", "").Replace("]", "");
                    else atrybut = atrybut.Replace("[", "").Replace("]", "");
                }
                alWarunki[i] = wymiar;
                alWarunki[i + 1] = atrybut;

            }
            return alWarunki;
        }
        /// <summary>
        /// Builds the MIARAX formula text. If anything throws, the exception message is returned in
        /// place of a formula, and the caller inserts that text unchanged.
        /// </summary>
        private static string WezDoRaportuPrzygotujFormuleMiaraX(string sZrodlo, string sMiara, IEnumerable<string> alWarunki)
        {
            string sNazwaFunkcji = "MIARAX";
            switch (MenadzerKonfiguracji.Instance.Consts.Jezyk)
            {
                case MenadzerJezykow.Lang.pl: sNazwaFunkcji = "MIARAX"; break;
                case MenadzerJezykow.Lang.de: sNazwaFunkcji = "KZAHLX"; break;
            }

            string sWarunek = "";
            string sWarunki = "";
            try
            {
                // Example: "[Measures].[Sprzedaz]" gives "sprzedaz". Every "]" is removed, not
                // just the last one, and a measure without this prefix keeps its case.
                if (sMiara.IndexOf("[Measures].[", 0) > -1) sMiara = sMiara.Replace("[Measures].[", "").Replace("]", "").ToLower();

                // Toggles after each element. It is false for the first element of every pair and
                // true for the second, so only member values are split.
                bool dziel = false;

                foreach (var str in alWarunki)
                {
                    var sW =str;
                    // usun nawiasy czasem juz raz je dodano i uzytkownik zmienial cos w banku
                    if (str[0] == '[' && str[str.Length - 1] == ']')
                        sW = str.Substring(1, str.Length - 2);
                    else
                    {
                        // If only one side carries a bracket, only that side is stripped.
                        if (str[0] == '[')
                            sW = str.Substring(1);
                        else
                            if (str[str.Length - 1] == ']') sW = str.Substring(0, str.Length - 1);
                    }
                    // Wraps the value as an Excel string literal and doubles embedded quotes. It
                    // turns "].[" into "|", "].&[" into "|&" and "]>[" into ">". Example:
                    // "[Czas].[Rok]" becomes "Czas|Rok" inside quotes.
                    sW = "\"" + sW.Replace("\"", "\"\"").Replace("].[", "|").Replace("].&[", "|&").Replace("]>[", ">") + "\"";
                    if (dziel)//dziel dluzsze formuly
                        if (sW.Length >= 250)
                        {
                            var i = 0;
                            var licznik = 0;
                            while (sW.Length > i)
                            {
                                if (licznik >= 250)
                                {
                                    // Inserts ""&"" at every 250th position, and the counter
                                    // restarts after each insert. The doubled quotes are collapsed
                                    // to "&" by the Replace after the loop, which closes the
                                    // literal, concatenates, and opens a new one.
                                    sW = sW.Insert(i, "\"\"&\"\"");
                                    licznik = 0;
                                }
                                i++;
                                licznik++;
                            }
                        }
                    sWarunki = sWarunki + SEPARATOR_PARAMETROW_FORMULY + sW;
                    dziel = !dziel;
                }
                // This collapse runs over the whole joined condition text, not just the inserted
                // split points.
                sWarunki = sWarunki.Replace("\"&\"", "&");

                // Result shape: =NAME("source" S "measure" S "c1" S "c2" ...), where S is
                // SEPARATOR_PARAMETROW_FORMULY and the source name is not quote-escaped.
                sWarunek = "=" + sNazwaFunkcji + "(\"" + sZrodlo + "\"" + SEPARATOR_PARAMETROW_FORMULY + "\"" + sMiara + "\"" + sWarunki + ")";
            }
            catch (Exception e)
            {
                sWarunek = e.Message;
            }
            return sWarunek;
        }

        /// <summary>
        /// Same construction as WezDoRaportuPrzygotujFormuleMiara, differing only in the
        /// MIARAD/KZAHLD function name.
        /// </summary>
        private static string WezDoRaportuPrzygotujFormuleMiaraD(string sZrodlo, string sMiara, IEnumerable<string> alWarunki)
        {
            string sNazwaFunkcji = "MIARAD";
            switch (MenadzerKonfiguracji.Instance.Consts.Jezyk)
            {
                case MenadzerJezykow.Lang.pl: sNazwaFunkcji = "MIARAD"; break;
                case MenadzerJezykow.Lang.de: sNazwaFunkcji = "KZAHLD"; break;
            }

            string sWarunek = "";
            string sWarunki = "";
            try
            {
                if (sMiara.IndexOf("[Measures].[", 0) > -1) sMiara = sMiara.Replace("[Measures].[", "").Replace("]", "").ToLower();

                // Each condition is quoted as-is with embedded quotes doubled. There is no bracket
                // stripping or splitting, unlike the MIARAX builder.
                foreach (string str in alWarunki) sWarunki = sWarunki + SEPARATOR_PARAMETROW_FORMULY + "\"" + str.Replace("\"", "\"\"") + "\"";
                sWarunki = sWarunki.Replace("\"&\"", "&");

                sWarunek = "=" + sNazwaFunkcji + "(\"" + sZrodlo + "\"" + SEPARATOR_PARAMETROW_FORMULY + "\"" + sMiara + "\"" + sWarunki + ")";
            }
            catch (Exception e)
            {
                sWarunek = e.Message;
            }
            return sWarunek;
        }

        /// <summary>
        /// Used by the MIARA path after WezDoRaportuPoprawWarunki has already reduced conditions to
        /// plain names. It returns the exception message instead of a formula if building fails.
        /// </summary>
        private static string WezDoRaportuPrzygotujFormuleMiara(string sZrodlo, string sMiara, IEnumerable<string> alWarunki)
        {
            string sNazwaFunkcji = "MIARA";
            switch (MenadzerKonfiguracji.Instance.Consts.Jezyk)
            {
                case MenadzerJezykow.Lang.pl: sNazwaFunkcji = "MIARA"; break;
                case MenadzerJezykow.Lang.de: sNazwaFunkcji = "KZAHL"; break;
            }

            string sWarunek = "";
            string sWarunki = "";
            try
            {
                if (sMiara.IndexOf("[Measures].[", 0) > -1) sMiara = sMiara.Replace("[Measures].[", "").Replace("]", "").ToLower();

                foreach (string str in alWarunki) sWarunki = sWarunki + SEPARATOR_PARAMETROW_FORMULY + "\"" + str.Replace("\"", "\"\"") + "\"";
                sWarunki = sWarunki.Replace("\"&\"", "&");

                sWarunek = "=" + sNazwaFunkcji + "(\"" + sZrodlo + "\"" + SEPARATOR_PARAMETROW_FORMULY + "\"" + sMiara + "\"" + sWarunki + ")";
            }
            catch (Exception e)
            {
                sWarunek = e.Message;
            }
            return sWarunek;
        }



        /// <summary>
        /// Applies filter parametrisation to the formula obtained through Connector.GetFormula.
        /// Without any defined filters, only a warning is shown and nothing is changed.
        /// </summary>
        private void MiaraParametryzujFiltrem()
        {
            Dictionary<string, Filtr> slFiltry = new Dictionary<string, Filtr>();
            slFiltry = MenadzerFiltrow.Instancja.PobierzFiltry();

            if (slFiltry.Count > 0)
            {
                var sFormula = Connector.GetFormula(null, null).Trim();

                // The dialog runs modally. Whatever NowaFormula holds after it closes is written
                // back through Connector.SetFormula.
                ParametryzacjaMiary fParametryzacjaMiary = new ParametryzacjaMiary(ref sFormula, slFiltry);
                fParametryzacjaMiary.ShowDialog();

                sFormula = fParametryzacjaMiary.NowaFormula;
                Connector.SetFormula(null, null, sFormula);
            }
            else Lib.Komunikaty.ShowWarning(Lang.GetMsg("ParametryzacjaFiltrem"), Lang.GetMsg("BrakZdefiniowanychFiltrow"));
        }

        /// <summary>
        /// Omitted optional COM arguments arrive as Missing and are skipped, so the output list is
        /// compacted. Dimension/member pairs stay aligned only when omitted arguments come in whole
        /// pairs at the end.
        /// </summary>
        private void PobierzWartosciParametrow(ArrayList alParametry, List<string> sParametry)
        {
            foreach (object o in alParametry)
                if (!(o is Missing)) sParametry.Add(Connector.PodajWartoscParametru(o));
        }

        private void PobierzWartosciFormulElement(ArrayList alParametry, ArrayList sFormulyElement)
        {
            foreach (object o in alParametry)
            {
                if (!(o is Missing)) sFormulyElement.Add(Connector.PodajWartosciFormulElement(o));
            }
        }

        /// <summary>
        /// Accepts cube sources, and model sources only when they carry an OLAP cube. A null source
        /// matches neither test and is rejected.
        /// </summary>
        private bool PoprawneZrodloMiary(IZrodlo zrodlo)
        {
            return ((zrodlo is ZrodloKostek) || (zrodlo is ZrodloModel && ((ZrodloModel)zrodlo).KostkaOLAP != null));
        }

        /// <summary>
        /// Delegates the existence check of the measure to the structure buffer for the given
        /// source.
        /// </summary>
        private bool PoprawnaMiara(IZrodlo izZrodlo, string sMiara, string sKomunikat)
        {
            return MireMex.BuforStruktury.BuforStruktury.ZawieraMiare(izZrodlo, sMiara, out sKomunikat);
        }



        /// <summary>
        /// These overrides only delegate to the base implementation. Marking them ComVisible(false)
        /// keeps the Object members off the class's COM surface.
        /// </summary>
        [ComVisible(false)]
        public override bool Equals(object obj)
        {
            return base.Equals(obj);
        }

        [ComVisible(false)]
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        [ComVisible(false)]
        public override string ToString()
        {
            return base.ToString();
        }

        /// <summary>
        /// Uses new rather than override because GetType is not virtual, so the hidden method can
        /// carry ComVisible(false).
        /// </summary>
        [ComVisible(false)]
        public new Type GetType()
        {
            return base.GetType();
        }



        public object MIARAX(
            [Optional()]object zrodlo, object miara,
            [Optional()]object w1, [Optional()]object o1,
            [Optional()]object w2, [Optional()]object o2,
            [Optional()]object w3, [Optional()]object o3,
            [Optional()]object w4, [Optional()]object o4,
            [Optional()]object w5, [Optional()]object o5,
            [Optional()]object w6, [Optional()]object o6,
            [Optional()]object w7, [Optional()]object o7,
            [Optional()]object w8, [Optional()]object o8,
            [Optional()]object w9, [Optional()]object o9,
            [Optional()]object w10, [Optional()]object o10,
            [Optional()]object w11, [Optional()]object o11,
            [Optional()]object w12, [Optional()]object o12,
            [Optional()]object w13, [Optional()]object o13,
            [Optional()]object w14, [Optional()]object o14,
            [Optional()]object w15, [Optional()]object o15,
            [Optional()]object w16, [Optional()]object o16,
            [Optional()]object w17, [Optional()]object o17,
            [Optional()]object w18, [Optional()]object o18,
            [Optional()]object w19, [Optional()]object o19,
            [Optional()]object w20, [Optional()]object o20,
            [Optional()]object w21, [Optional()]object o21,
            [Optional()]object w22, [Optional()]object o22,
            [Optional()]object w23, [Optional()]object o23,
            [Optional()]object w24, [Optional()]object o24,
            [Optional()]object w25, [Optional()]object o25,
            [Optional()]object w26, [Optional()]object o26,
            [Optional()]object w27, [Optional()]object o27,
            [Optional()]object w28, [Optional()]object o28,
            [Optional()]object w29, [Optional()]object o29,
            [Optional()]object w30, [Optional()]object o30)

        {
            // While the global no-recalculation flag is set, the function returns null at once,
            // before any hook runs.
            if (NIE_PRZELICZAJ_NICZEGO) return null;

            string sZrodlo = Connector.PodajWartoscParametru(zrodlo).ToLower().Trim();

            // A false result from the before-hook vetoes the call. This is the only later exit
            // that does not call the after-hook.
            if (!BIHooks.InvokePublikacjaBeforeHook("MIARAX", sZrodlo)) return null;


            bool bBylBlad = false;
            object wynik = null;


            // Both source and measure are compared in lower case and trimmed, so argument casing
            // does not matter.
            string sMiara = Connector.PodajWartoscParametru(miara).ToLower().Trim();

            try
            {
                if (string.IsNullOrEmpty(sMiara))
                {
                    // The after-hook arguments are function name, source, success flag and whether
                    // the failure was the connection-problem message.
                    BIHooks.InvokePublikacjaAfterHook("MIARAX", sZrodlo, false, false);
                    return BladZwrocWynik(Lang.GetMsg("BrakZdefiniowanejMiary"), null);
                }

                // Arguments are flattened in order w1, o1, w2, o2 ..., giving the alternating
                // dimension/member list that MiaraXPrzygotujMDX receives.
                ArrayList alParametry = new ArrayList();
                List<string> slNazwyWymiarow = new List<string>();

                alParametry.Add(w1);
                alParametry.Add(o1);
                alParametry.Add(w2);
                alParametry.Add(o2);
                alParametry.Add(w3);
                alParametry.Add(o3);
                alParametry.Add(w4);
                alParametry.Add(o4);
                alParametry.Add(w5);
                alParametry.Add(o5);
                alParametry.Add(w6);
                alParametry.Add(o6);
                alParametry.Add(w7);
                alParametry.Add(o7);
                alParametry.Add(w8);
                alParametry.Add(o8);
                alParametry.Add(w9);
                alParametry.Add(o9);
                alParametry.Add(w10);
                alParametry.Add(o10);
                alParametry.Add(w11);
                alParametry.Add(o11);
                alParametry.Add(w12);
                alParametry.Add(o12);
                alParametry.Add(w13);
                alParametry.Add(o13);
                alParametry.Add(w14);
                alParametry.Add(o14);
                alParametry.Add(w15);
                alParametry.Add(o15);
                alParametry.Add(w16);
                alParametry.Add(o16);
                alParametry.Add(w17);
                alParametry.Add(o17);
                alParametry.Add(w18);
                alParametry.Add(o18);
                alParametry.Add(w19);
                alParametry.Add(o19);
                alParametry.Add(w20);
                alParametry.Add(o20);
                alParametry.Add(w21);
                alParametry.Add(o21);
                alParametry.Add(w22);
                alParametry.Add(o22);
                alParametry.Add(w23);
                alParametry.Add(o23);
                alParametry.Add(w24);
                alParametry.Add(o24);
                alParametry.Add(w25);
                alParametry.Add(o25);
                alParametry.Add(w26);
                alParametry.Add(o26);
                alParametry.Add(w27);
                alParametry.Add(o27);
                alParametry.Add(w28);
                alParametry.Add(o28);
                alParametry.Add(w29);
                alParametry.Add(o29);
                alParametry.Add(w30);
                alParametry.Add(o30);

                PobierzWartosciParametrow(alParametry, slNazwyWymiarow);

                if (string.IsNullOrEmpty(sZrodlo))
                {
                    // An empty source argument falls back to the default source. If none exists,
                    // the global BRAK_ZRODLA_DOMYSLNEGO flag is set before returning the error.
                    sZrodlo = PodajZrodloDomyslne();
                    if (string.IsNullOrEmpty(sZrodlo))
                    {
                        BRAK_ZRODLA_DOMYSLNEGO = true;
                        BIHooks.InvokePublikacjaAfterHook("MIARAX", sZrodlo, false, false);
                        return BladZwrocWynik(Lang.GetMsg("NieokresloneZrodloDomyslne"), null);
                    }
                }

                IZrodlo zrodloObj = MenadzerKonfiguracji.Instance.PobierzZrodloSkoroszytu(sZrodlo);
                if (!PoprawneZrodloMiary(zrodloObj))
                {
                    BIHooks.InvokePublikacjaAfterHook("MIARAX", sZrodlo, false, false);
                    return BladZwrocWynik(Lang.GetMsg("PodaneZrodloJestNiepoprawneDlaFunkcji", sZrodlo, "MIARAX"), null);
                }

                // The source's data object is the location for the generated MDX, together with
                // the lowered measure and the resolved condition list.
                string sLokacja = zrodloObj.ObiektDanych;
                string sMDX = MiaraXPrzygotujMDX(sLokacja, sMiara, slNazwyWymiarow);
                wynik = WykonajZapytanie(PozycjaBufora.TypZapytania.OLAP, sMDX, zrodloObj);
            }

            catch (Exception e)
            {
                // If the exception came before the query returned, wynik is still null, so this
                // compares the converted null against the connection-problem text.
                bBylBlad = Conv.ToString(wynik) == LangPrzeliczanie.GetMsg("WystapilProblemZPolaczeniemDoZrodla");

                BIHooks.InvokePublikacjaAfterHook("MIARAX", sZrodlo, false, bBylBlad);

                return BladZwrocWynik(
                    Lang.GetMsg("BladFunkcji", "MIARAX", e.Message),
                    null);
            }

            double dWynik;
            // A result counts as success when it parses as a double or equals the localized
            // PrzeliczBufor text. Any other text is treated as an error message and passed to
            // BladZwrocWynik.
            if (double.TryParse(wynik.ToString(), out dWynik) || wynik.ToString() == Lang.GetMsg("PrzeliczBufor"))
            {
                // Errors are cleared only outside a recalculation run in progress, as reported by
                // MenadzerPolaczen.
                if (!MenadzerPolaczen.Instance.TrwaPrzeliczanie) BladUsun();
                BIHooks.InvokePublikacjaAfterHook("MIARAX", sZrodlo, true, bBylBlad);

                return wynik;
            }
            else
            {
                // The connection-problem flag only tells the after-hook which kind of failure
                // occurred. In either case the text itself is returned as the error.
                bBylBlad = Conv.ToString(wynik) == LangPrzeliczanie.GetMsg("WystapilProblemZPolaczeniemDoZrodla");
                BIHooks.InvokePublikacjaAfterHook("MIARAX", sZrodlo, false, bBylBlad); return BladZwrocWynik(wynik.ToString(), null);
            }
        }
    }
}
