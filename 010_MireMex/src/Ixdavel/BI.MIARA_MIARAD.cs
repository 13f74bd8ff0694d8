/*
 * Fetches one measure value from an OLAP source through two worksheet functions, MIARAD and MIARA.
 * Both read the source and measure arguments through ModulStartowy.Connector and substitute a
 * default source when the source is blank. They check the source with PoprawneZrodloMiary, build
 * an MDX query and run it through WykonajZapytanie as an OLAP query. Once the before-hook has
 * agreed, every exit reports to BIHooks.InvokePublikacjaAfterHook with a success flag and a
 * connection-error flag; if recalculation is switched off or the before-hook refuses, null comes
 * back with no after-hook call. MIARAD passes its thirty w/o pairs in call order through
 * PobierzWartosciParametrow and SprawdzWymiarObiektWymiaru, while MIARA sends them through
 * SorterParametrowMiary, which rejects duplicates and gaps. A result counts as success only if it
 * parses as a Double or equals the PrzeliczBufor message; anything else becomes an error through
 * BladZwrocWynik.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using MireMex.Managers;
using MireMex.Model.Zrodla;
using MireMex;
using MireMex.Ixdavel;
using MireMex.Model;
using System.Collections;
using System.Text;
using ICSharpCode.SharpZipLib.Zip;
using Serwery;
using Bufor = MireMex.Ixdavel.Bufor;

#pragma warning disable 1591

namespace Ixdavel
{
    public partial class BI
    {
        /// <summary>
        /// Private variant of MIARA: takes an optional source, a measure name and up to thirty w/o
        /// argument pairs. It returns null when suppressed or vetoed, an error result from
        /// BladZwrocWynik on any failed check or exception, and otherwise the raw query result
        /// object.
        /// </summary>
        private object MIARAD(
            [System.Runtime.InteropServices.Optional] Object zrodlo,
            Object miara,
            Object w1 = null, Object o1 = null,
            Object w2 = null, Object o2 = null,
            Object w3 = null, Object o3 = null,
            Object w4 = null, Object o4 = null,
            Object w5 = null, Object o5 = null,
            Object w6 = null, Object o6 = null,
            Object w7 = null, Object o7 = null,
            Object w8 = null, Object o8 = null,
            Object w9 = null, Object o9 = null,
            Object w10 = null, Object o10 = null,
            Object w11 = null, Object o11 = null,
            Object w12 = null, Object o12 = null,
            Object w13 = null, Object o13 = null,
            Object w14 = null, Object o14 = null,
            Object w15 = null, Object o15 = null,
            Object w16 = null, Object o16 = null,
            Object w17 = null, Object o17 = null,
            Object w18 = null, Object o18 = null,
            Object w19 = null, Object o19 = null,
            Object w20 = null, Object o20 = null,
            Object w21 = null, Object o21 = null,
            Object w22 = null, Object o22 = null,
            Object w23 = null, Object o23 = null,
            Object w24 = null, Object o24 = null,
            Object w25 = null, Object o25 = null,
            Object w26 = null, Object o26 = null,
            Object w27 = null, Object o27 = null,
            Object w28 = null, Object o28 = null,
            Object w29 = null, Object o29 = null,
            Object w30 = null, Object o30 = null)
        {
            // Global switch that skips all work: no parameters are read and no hooks fire, so the
            // caller gets null rather than an error.
            if (NIE_PRZELICZAJ_NICZEGO)
                return null;

            // The source name is lowercased and trimmed, so " Zrodlo1 " and "zrodlo1" reach the
            // hook and the configuration lookup as the same key.
            String zrodloIn = ModulStartowy.Connector.PodajWartoscParametru(zrodlo).ToLower().Trim();

            // The before-hook may veto the call; at this point the name can still be empty,
            // because the default source is only substituted further down.
            if (!BIHooks.InvokePublikacjaBeforeHook("MIARAD", zrodloIn))
                return null;


            // Holds the query result; it stays null until WykonajZapytanie returns.
            object rv = null;

            // Error text channel: empty means no problem, and the dimension check below reports
            // through it.
            string ex = "";

            // The measure name is normalized the same way as the source, so it is compared and
            // placed in the query in lowercase.
            string nazwaMiary = ModulStartowy.Connector.PodajWartoscParametru(miara).ToLower().Trim();

            try
            {
                // The measure is checked before the source, so a call missing both reports the
                // missing measure.
                if (String.IsNullOrEmpty(nazwaMiary))
                {
                    BIHooks.InvokePublikacjaAfterHook("MIARAD", zrodloIn, false, false);
                    return BladZwrocWynik(Lang.GetMsg("BrakZdefiniowanejMiary"), null);
                }

                // parametry keeps all sixty raw arguments interleaved as w1, o1, w2, o2, …, so
                // pair n sits at indexes 2n-2 and 2n-1; wartosciParametrow receives the values
                // derived from them.
                ArrayList parametry = new ArrayList();
                List<string> wartosciParametrow = new List<string>();

                parametry.Add(w1);
                parametry.Add(o1);
                parametry.Add(w2);
                parametry.Add(o2);
                parametry.Add(w3);
                parametry.Add(o3);
                parametry.Add(w4);
                parametry.Add(o4);
                parametry.Add(w5);
                parametry.Add(o5);
                parametry.Add(w6);
                parametry.Add(o6);
                parametry.Add(w7);
                parametry.Add(o7);
                parametry.Add(w8);
                parametry.Add(o8);
                parametry.Add(w9);
                parametry.Add(o9);
                parametry.Add(w10);
                parametry.Add(o10);
                parametry.Add(w11);
                parametry.Add(o11);
                parametry.Add(w12);
                parametry.Add(o12);
                parametry.Add(w13);
                parametry.Add(o13);
                parametry.Add(w14);
                parametry.Add(o14);
                parametry.Add(w15);
                parametry.Add(o15);
                parametry.Add(w16);
                parametry.Add(o16);
                parametry.Add(w17);
                parametry.Add(o17);
                parametry.Add(w18);
                parametry.Add(o18);
                parametry.Add(w19);
                parametry.Add(o19);
                parametry.Add(w20);
                parametry.Add(o20);
                parametry.Add(w21);
                parametry.Add(o21);
                parametry.Add(w22);
                parametry.Add(o22);
                parametry.Add(w23);
                parametry.Add(o23);
                parametry.Add(w24);
                parametry.Add(o24);
                parametry.Add(w25);
                parametry.Add(o25);
                parametry.Add(w26);
                parametry.Add(o26);
                parametry.Add(w27);
                parametry.Add(o27);
                parametry.Add(w28);
                parametry.Add(o28);
                parametry.Add(w29);
                parametry.Add(o29);
                parametry.Add(w30);
                parametry.Add(o30);

                // Argument values are resolved before the source is known; unlike MIARA, their
                // order is kept as given and no duplicate or gap check runs.
                PobierzWartosciParametrow(parametry, wartosciParametrow);



                // A blank source argument means the workbook's default source is used.
                if (String.IsNullOrEmpty(zrodloIn))
                {
                    zrodloIn = PodajZrodloDomyslne();

                    if (String.IsNullOrEmpty(zrodloIn))
                    {
                        // This class-level flag stays set after the return, so other code in BI
                        // can see that no default source was defined; the after-hook receives the
                        // empty name.
                        BRAK_ZRODLA_DOMYSLNEGO = true;
                        BIHooks.InvokePublikacjaAfterHook("MIARAD", zrodloIn, false, false);
                        return BladZwrocWynik(Lang.GetMsg("NieokresloneZrodloDomyslne"), null);
                    }
                } // if

                // The configuration lookup uses the normalized name, which may be the default one
                // just substituted.
                IZrodlo zrodloObj = MenadzerKonfiguracji.Instance.PobierzZrodloSkoroszytu(zrodloIn);

                // The source must be suitable for measure functions; the message names both the
                // source and the function "MIARAD".
                if (!PoprawneZrodloMiary(zrodloObj))
                {
                    BIHooks.InvokePublikacjaAfterHook("MIARAD", zrodloIn, false, false);

                    return BladZwrocWynik(Lang.GetMsg("PodaneZrodloJestNiepoprawneDlaFunkcji", zrodloIn, "MIARAD"), null);
                }

                // The data object of the source becomes the target of the MDX query.
                string nazwaObiektuDanych = zrodloObj.ObiektDanych;

                // The measure is validated against the source before the dimension arguments are
                // examined.
                if (!PoprawnaMiara(zrodloObj, nazwaMiary, ex))
                {
                    BIHooks.InvokePublikacjaAfterHook("MIARAD", zrodloIn, false, false);

                    return BladZwrocWynik(Lang.GetMsg("PodanaMiaraJestNiepoprawna", nazwaMiary, ex), null);
                }

                // SprawdzWymiarObiektWymiaru can replace the list passed by ref and reports a
                // problem through ex; any non-empty text aborts with that text as the error
                // result.
                SprawdzWymiarObiektWymiaru(zrodloObj, ref wartosciParametrow, out ex, true);
                if (ex.Length > 0)
                {
                    BIHooks.InvokePublikacjaAfterHook("MIARAD", zrodloIn, false, false);
                    return BladZwrocWynik(ex, null);
                }

                // MiaraDPrzygotujMDX builds the query from the data object, the measure and the
                // checked argument values.
                string zapytanieMDX = MiaraDPrzygotujMDX(nazwaObiektuDanych, nazwaMiary, wartosciParametrow);

                // The result may be a number, the PrzeliczBufor placeholder or message text, and
                // the checks after the try block tell these apart.
                rv = WykonajZapytanie(Bufor.PozycjaBufora.TypZapytania.OLAP, zapytanieMDX, zrodloObj);

            } // try
            catch (Exception e)
            {
                // The connection flag is true only when rv already holds exactly the
                // connection-problem message; if the exception came before rv was assigned, it
                // compares the text of a null rv.
                bool bladPolaczeniaStary = (Lib.Conv.ToString(rv) == LangPrzeliczanie.GetMsg("WystapilProblemZPolaczeniemDoZrodla"));

                BIHooks.InvokePublikacjaAfterHook("MIARAD", zrodloIn, false, bladPolaczeniaStary);

                // The error text combines the function name with the exception message.
                return BladZwrocWynik(Lang.GetMsg("BladFunkcji", "MIARAD", e.Message), null);
            }

            Double dane;

            // Double.TryParse uses the current culture, so "12,5" counts as numeric only where the
            // comma is the decimal separator. The PrzeliczBufor text is also accepted as a
            // success.
            if (Double.TryParse(rv.ToString(), out dane) || rv.ToString() == Lang.GetMsg("PrzeliczBufor"))
            {
                // The pending error state is cleared only when MenadzerPolaczen reports that no
                // recalculation is running.
                if (!MenadzerPolaczen.Instance.TrwaPrzeliczanie)
                    BladUsun();

                BIHooks.InvokePublikacjaAfterHook("MIARAD", zrodloIn, true, false);


                // rv is returned as received, not the parsed Double, so the caller gets the
                // query's own value object.
                return rv;
            }
            else
            {
                // Any other text is treated as an error message from the query; the connection
                // flag passed to the after-hook is set only for the connection-problem text.
                bool bladPolaczeniaStary = (Lib.Conv.ToString(rv) == LangPrzeliczanie.GetMsg("WystapilProblemZPolaczeniemDoZrodla"));

                BIHooks.InvokePublikacjaAfterHook("MIARAD", zrodloIn, false, bladPolaczeniaStary);

                return BladZwrocWynik(rv.ToString(), null);
            }

        } // MIARAD






        /// <summary>
        /// Public worksheet function with the same argument layout as MIARAD. It orders the w/o
        /// pairs through SorterParametrowMiary and skips the measure and dimension checks. On
        /// failure it can log a three-line description of the calling cell and the call.
        /// </summary>
        public object MIARA(
            [System.Runtime.InteropServices.Optional] Object zrodlo,
            Object miara,
            Object w1 = null, Object o1 = null,
            Object w2 = null, Object o2 = null,
            Object w3 = null, Object o3 = null,
            Object w4 = null, Object o4 = null,
            Object w5 = null, Object o5 = null,
            Object w6 = null, Object o6 = null,
            Object w7 = null, Object o7 = null,
            Object w8 = null, Object o8 = null,
            Object w9 = null, Object o9 = null,
            Object w10 = null, Object o10 = null,
            Object w11 = null, Object o11 = null,
            Object w12 = null, Object o12 = null,
            Object w13 = null, Object o13 = null,
            Object w14 = null, Object o14 = null,
            Object w15 = null, Object o15 = null,
            Object w16 = null, Object o16 = null,
            Object w17 = null, Object o17 = null,
            Object w18 = null, Object o18 = null,
            Object w19 = null, Object o19 = null,
            Object w20 = null, Object o20 = null,
            Object w21 = null, Object o21 = null,
            Object w22 = null, Object o22 = null,
            Object w23 = null, Object o23 = null,
            Object w24 = null, Object o24 = null,
            Object w25 = null, Object o25 = null,
            Object w26 = null, Object o26 = null,
            Object w27 = null, Object o27 = null,
            Object w28 = null, Object o28 = null,
            Object w29 = null, Object o29 = null,
            Object w30 = null, Object o30 = null)
        {
            // Same early exit as MIARAD: null, with no hooks and no argument reads.
            if (NIE_PRZELICZAJ_NICZEGO)
                return null;

            object rv = null;

            // Stays null unless the ZapisujWLoguBledowPelnaPostacMiary setting makes a failure
            // build the call description; null is then passed on as the extra detail.
            StringBuilder bladOpis = null;

            // Normalized the same way as in MIARAD, and it may be empty when the before-hook sees
            // it.
            String zrodloIn = ModulStartowy.Connector.PodajWartoscParametru(zrodlo).ToLower().Trim();

            if (!BIHooks.InvokePublikacjaBeforeHook("MIARA", zrodloIn))
                return null;

            // The measure name is lowercased and trimmed before the emptiness check.
            String nazwaMiary = ModulStartowy.Connector.PodajWartoscParametru(miara).ToLower().Trim();

            try
            {
                // Missing measure is reported before any source handling.
                if (String.IsNullOrEmpty(nazwaMiary))
                {
                    BIHooks.InvokePublikacjaAfterHook("MIARA", zrodloIn, false, false);
                    return BladZwrocWynik(Lang.GetMsg("BrakZdefiniowanejMiary"), null);
                }

                if (String.IsNullOrEmpty(zrodloIn))
                {
                    zrodloIn = PodajZrodloDomyslne();

                    if (String.IsNullOrEmpty(zrodloIn))
                    {
                        BRAK_ZRODLA_DOMYSLNEGO = true;
                        // Here the error result is built before the after-hook fires, the reverse
                        // of MIARAD's order; the returned value is the same.
                        rv = BladZwrocWynik(Lang.GetMsg("NieokresloneZrodloDomyslne"), null);
                        BIHooks.InvokePublikacjaAfterHook("MIARA", zrodloIn, false, false);
                        return rv;
                    }
                } // if

                IZrodlo zrodloObj = MenadzerKonfiguracji.Instance.PobierzZrodloSkoroszytu(zrodloIn);

                if (!PoprawneZrodloMiary(zrodloObj))
                {
                    // The message names the source and the function "MIARA"; the after-hook runs
                    // once the result is built.
                    rv = BladZwrocWynik(Lang.GetMsg("PodaneZrodloJestNiepoprawneDlaFunkcji", zrodloIn, "MIARA"), null);
                    BIHooks.InvokePublikacjaAfterHook("MIARA", zrodloIn, false, false);
                    return rv;
                }


                // Target data object for the MDX query.
                string nazwaObiektuDanych = zrodloObj.ObiektDanych;

                // All thirty pairs are registered in order, including those left at the null
                // default; the sorter alone decides which pairs count, which is how it can detect
                // skipped positions.
                SorterParametrowMiary paramSorter = new SorterParametrowMiary();

                paramSorter.Rejestruj(w1, o1);
                paramSorter.Rejestruj(w2, o2);
                paramSorter.Rejestruj(w3, o3);
                paramSorter.Rejestruj(w4, o4);
                paramSorter.Rejestruj(w5, o5);
                paramSorter.Rejestruj(w6, o6);
                paramSorter.Rejestruj(w7, o7);
                paramSorter.Rejestruj(w8, o8);
                paramSorter.Rejestruj(w9, o9);
                paramSorter.Rejestruj(w10, o10);
                paramSorter.Rejestruj(w11, o11);
                paramSorter.Rejestruj(w12, o12);
                paramSorter.Rejestruj(w13, o13);
                paramSorter.Rejestruj(w14, o14);
                paramSorter.Rejestruj(w15, o15);
                paramSorter.Rejestruj(w16, o16);
                paramSorter.Rejestruj(w17, o17);
                paramSorter.Rejestruj(w18, o18);
                paramSorter.Rejestruj(w19, o19);
                paramSorter.Rejestruj(w20, o20);
                paramSorter.Rejestruj(w21, o21);
                paramSorter.Rejestruj(w22, o22);
                paramSorter.Rejestruj(w23, o23);
                paramSorter.Rejestruj(w24, o24);
                paramSorter.Rejestruj(w25, o25);
                paramSorter.Rejestruj(w26, o26);
                paramSorter.Rejestruj(w27, o27);
                paramSorter.Rejestruj(w28, o28);
                paramSorter.Rejestruj(w29, o29);
                paramSorter.Rejestruj(w30, o30);



                //sprawdzenie duplikatów oraz czy sie opuszczano parametry, czyli nie było kolejności zgodnych 'w1', 'w2', 'w3', 'o1', 'o2',...

                string przyczynaBlednosci;

                // przyczynaBlednosci carries the sorter's explanation of the duplicate into the
                // localized message.
                if (paramSorter.CzyWystepujaDuplikaty(out przyczynaBlednosci))
                {
                    BIHooks.InvokePublikacjaAfterHook("MIARA", zrodloIn, false, false);
                    return BladZwrocWynik(Lang.GetMsg("ZduplikowaneParametryFunkcji", "MIARA", przyczynaBlednosci), null);
                }

                // A gap in the argument sequence ends the call with a dedicated error before any
                // query is built.
                if (paramSorter.CzyWystapiloMissing())
                {
                    BIHooks.InvokePublikacjaAfterHook("MIARA", zrodloIn, false, false);
                    return BladZwrocWynik(Lang.GetMsg("WystapiloMissingWParametrachFunkcji", "MIARA"), null);
                }


                // The sorted list goes straight to MiaraPrzygotujMDX, a different builder from
                // MIARAD's, with no PoprawnaMiara or SprawdzWymiarObiektWymiaru call first.
                List<string> posortWartoscParametrow = paramSorter.ZwrocPosortowanaListeParametrow();

                string zapytanieMDX = MiaraPrzygotujMDX(nazwaObiektuDanych, nazwaMiary, posortWartoscParametrow);

                // Same OLAP query path as MIARAD; the result is classified after the try block.
                rv = WykonajZapytanie(Bufor.PozycjaBufora.TypZapytania.OLAP, zapytanieMDX, zrodloObj);

            } // try
            catch (Exception e)
            {
                // The two flags compare rv with the connection-problem and no-data messages;
                // either one suppresses the error log below, and only the connection flag is
                // passed to the after-hook.
                bool bladPolaczeniaSerwera = (Lib.Conv.ToString(rv) == LangPrzeliczanie.GetMsg("WystapilProblemZPolaczeniemDoZrodla"));
                bool bladBrakuDanych = (Lib.Conv.ToString(rv) == LangPrzeliczanie.GetMsg("BrakDanych"));

                // The after-hook is called before the description is built and before logging, so
                // it does not depend on either.
                BIHooks.InvokePublikacjaAfterHook("MIARA", zrodloIn, false, bladPolaczeniaSerwera);

                // With this setting on, a description of the failing call is built: first the
                // canonical address of the calling cell, then the call written with argument
                // references, then the same call written with argument values.
                if (MenadzerKonfiguracji.Instance.Consts.ZapisujWLoguBledowPelnaPostacMiary)
                {
                    string arkusz;
                    int row, col;

                    // The connector supplies the sheet, row and column of the cell whose formula
                    // invoked the function.
                    ModulStartowy.Connector.GetCallerWorksheetRowColumn(out arkusz, out row, out col);

                    // The address is rendered in canonical form using the connector's RCNames.
                    bladOpis = new StringBuilder(new ExcelConnector.ExcelAddress(ModulStartowy.Connector.RCNames, arkusz, row, col).AsCanonicalAddress);

                    bladOpis.AppendLine();

                    // Second line: the call as written, with each argument described as a
                    // reference by OpiszParametrJakoOdnosnik.
                    bladOpis.Append("MIARA(");
                    bladOpis.Append(OpiszParametrJakoOdnosnik(zrodlo, false));
                    bladOpis.Append(OpiszParametrJakoOdnosnik(miara, true));
                    bladOpis.Append(OpiszParametrJakoOdnosnik(w1, o1));
                    bladOpis.Append(OpiszParametrJakoOdnosnik(w2, o2));
                    bladOpis.Append(OpiszParametrJakoOdnosnik(w3, o3));
                    bladOpis.Append(OpiszParametrJakoOdnosnik(w4, o4));
                    bladOpis.Append(OpiszParametrJakoOdnosnik(w5, o5));
                    bladOpis.Append(OpiszParametrJakoOdnosnik(w6, o6));
                    bladOpis.Append(OpiszParametrJakoOdnosnik(w7, o7));
                    bladOpis.Append(OpiszParametrJakoOdnosnik(w8, o8));
                    bladOpis.Append(OpiszParametrJakoOdnosnik(w9, o9));
                    bladOpis.Append(OpiszParametrJakoOdnosnik(w10, o10));
                    bladOpis.Append(OpiszParametrJakoOdnosnik(w11, o11));
                    bladOpis.Append(OpiszParametrJakoOdnosnik(w12, o12));
                    bladOpis.Append(OpiszParametrJakoOdnosnik(w13, o13));
                    bladOpis.Append(OpiszParametrJakoOdnosnik(w14, o14));
                    bladOpis.Append(OpiszParametrJakoOdnosnik(w15, o15));
                    bladOpis.Append(OpiszParametrJakoOdnosnik(w16, o16));
                    bladOpis.Append(OpiszParametrJakoOdnosnik(w17, o17));
                    bladOpis.Append(OpiszParametrJakoOdnosnik(w18, o18));
                    bladOpis.Append(OpiszParametrJakoOdnosnik(w19, o19));
                    bladOpis.Append(OpiszParametrJakoOdnosnik(w20, o20));
                    bladOpis.Append(OpiszParametrJakoOdnosnik(w21, o21));
                    bladOpis.Append(OpiszParametrJakoOdnosnik(w22, o22));
                    bladOpis.Append(OpiszParametrJakoOdnosnik(w23, o23));
                    bladOpis.Append(OpiszParametrJakoOdnosnik(w24, o24));
                    bladOpis.Append(OpiszParametrJakoOdnosnik(w25, o25));
                    bladOpis.Append(OpiszParametrJakoOdnosnik(w26, o26));
                    bladOpis.Append(OpiszParametrJakoOdnosnik(w27, o27));
                    bladOpis.Append(OpiszParametrJakoOdnosnik(w28, o28));
                    bladOpis.Append(OpiszParametrJakoOdnosnik(w29, o29));
                    bladOpis.Append(OpiszParametrJakoOdnosnik(w30, o30));
                    bladOpis.Append(")");
                    bladOpis.AppendLine();
                    bladOpis.Append("MIARA(");
                    // Third line: the same call with each argument described by its value through
                    // OpiszParametrJakoWartosc.
                    bladOpis.Append(OpiszParametrJakoWartosc(zrodlo, false));
                    bladOpis.Append(OpiszParametrJakoWartosc(miara, true));
                    bladOpis.Append(OpiszParametrJakoWartosc(w1, o1));
                    bladOpis.Append(OpiszParametrJakoWartosc(w2, o2));
                    bladOpis.Append(OpiszParametrJakoWartosc(w3, o3));
                    bladOpis.Append(OpiszParametrJakoWartosc(w4, o4));
                    bladOpis.Append(OpiszParametrJakoWartosc(w5, o5));
                    bladOpis.Append(OpiszParametrJakoWartosc(w6, o6));
                    bladOpis.Append(OpiszParametrJakoWartosc(w7, o7));
                    bladOpis.Append(OpiszParametrJakoWartosc(w8, o8));
                    bladOpis.Append(OpiszParametrJakoWartosc(w9, o9));
                    bladOpis.Append(OpiszParametrJakoWartosc(w10, o10));
                    bladOpis.Append(OpiszParametrJakoWartosc(w11, o11));
                    bladOpis.Append(OpiszParametrJakoWartosc(w12, o12));
                    bladOpis.Append(OpiszParametrJakoWartosc(w13, o13));
                    bladOpis.Append(OpiszParametrJakoWartosc(w14, o14));
                    bladOpis.Append(OpiszParametrJakoWartosc(w15, o15));
                    bladOpis.Append(OpiszParametrJakoWartosc(w16, o16));
                    bladOpis.Append(OpiszParametrJakoWartosc(w17, o17));
                    bladOpis.Append(OpiszParametrJakoWartosc(w18, o18));
                    bladOpis.Append(OpiszParametrJakoWartosc(w19, o19));
                    bladOpis.Append(OpiszParametrJakoWartosc(w20, o20));
                    bladOpis.Append(OpiszParametrJakoWartosc(w21, o21));
                    bladOpis.Append(OpiszParametrJakoWartosc(w22, o22));
                    bladOpis.Append(OpiszParametrJakoWartosc(w23, o23));
                    bladOpis.Append(OpiszParametrJakoWartosc(w24, o24));
                    bladOpis.Append(OpiszParametrJakoWartosc(w25, o25));
                    bladOpis.Append(OpiszParametrJakoWartosc(w26, o26));
                    bladOpis.Append(OpiszParametrJakoWartosc(w27, o27));
                    bladOpis.Append(OpiszParametrJakoWartosc(w28, o28));
                    bladOpis.Append(OpiszParametrJakoWartosc(w29, o29));
                    bladOpis.Append(OpiszParametrJakoWartosc(w30, o30));
                    bladOpis.Append(")");

                }

                // Connection and no-data failures are not logged; when the setting is off, the
                // entry is written with null text.
                if (!bladPolaczeniaSerwera && !bladBrakuDanych)
                    Lib.Log.Add(typeof(BI), Lib.LogObjects.Kategoria.error, bladOpis == null ? null : bladOpis.ToString());

                // The exception message becomes the displayed error, and the description, when
                // built, is passed along as extra detail.
                return BladZwrocWynik(Lang.GetMsg("BladFunkcji", "MIARA", e.Message), bladOpis == null ? null : bladOpis.ToString());
            }

            Double dane;

            // Same success test as MIARAD: a culture-dependent numeric parse, or the PrzeliczBufor
            // text.
            if (Double.TryParse(rv.ToString(), out dane) || rv.ToString() == Lang.GetMsg("PrzeliczBufor"))
            {
                if (!MenadzerPolaczen.Instance.TrwaPrzeliczanie)
                    BladUsun();

                // The success path falls through to the single return at the end, which hands back
                // rv unchanged.
                BIHooks.InvokePublikacjaAfterHook("MIARA", zrodloIn, true, false);

            }
            else
            {
                // Both flags are recomputed here because rv now holds the text returned by the
                // query.
                bool bladPolaczeniaSerwera = (Lib.Conv.ToString(rv) == LangPrzeliczanie.GetMsg("WystapilProblemZPolaczeniemDoZrodla"));
                bool bladBrakuDanych = (Lib.Conv.ToString(rv) == LangPrzeliczanie.GetMsg("BrakDanych"));

                // Unlike the catch block, logging here requires all three conditions, so a failure
                // with the setting off writes no log entry at all.
                if (!bladPolaczeniaSerwera && !bladBrakuDanych && MenadzerKonfiguracji.Instance.Consts.ZapisujWLoguBledowPelnaPostacMiary)
                {
                    string arkusz;
                    int row, col;

                    ModulStartowy.Connector.GetCallerWorksheetRowColumn(out arkusz, out row, out col);

                    bladOpis = new StringBuilder(new ExcelConnector.ExcelAddress(ModulStartowy.Connector.RCNames, arkusz, row, col).AsCanonicalAddress);

                    bladOpis.AppendLine();

                    bladOpis.Append("MIARA(");
                    bladOpis.Append(OpiszParametrJakoOdnosnik(zrodlo, false));
                    bladOpis.Append(OpiszParametrJakoOdnosnik(miara, true));
                    bladOpis.Append(OpiszParametrJakoOdnosnik(w1, o1));
                    bladOpis.Append(OpiszParametrJakoOdnosnik(w2, o2));
                    bladOpis.Append(OpiszParametrJakoOdnosnik(w3, o3));
                    bladOpis.Append(OpiszParametrJakoOdnosnik(w4, o4));
                    bladOpis.Append(OpiszParametrJakoOdnosnik(w5, o5));
                    bladOpis.Append(OpiszParametrJakoOdnosnik(w6, o6));
                    bladOpis.Append(OpiszParametrJakoOdnosnik(w7, o7));
                    bladOpis.Append(OpiszParametrJakoOdnosnik(w8, o8));
                    bladOpis.Append(OpiszParametrJakoOdnosnik(w9, o9));
                    bladOpis.Append(OpiszParametrJakoOdnosnik(w10, o10));
                    bladOpis.Append(OpiszParametrJakoOdnosnik(w11, o11));
                    bladOpis.Append(OpiszParametrJakoOdnosnik(w12, o12));
                    bladOpis.Append(OpiszParametrJakoOdnosnik(w13, o13));
                    bladOpis.Append(OpiszParametrJakoOdnosnik(w14, o14));
                    bladOpis.Append(OpiszParametrJakoOdnosnik(w15, o15));
                    bladOpis.Append(OpiszParametrJakoOdnosnik(w16, o16));
                    bladOpis.Append(OpiszParametrJakoOdnosnik(w17, o17));
                    bladOpis.Append(OpiszParametrJakoOdnosnik(w18, o18));
                    bladOpis.Append(OpiszParametrJakoOdnosnik(w19, o19));
                    bladOpis.Append(OpiszParametrJakoOdnosnik(w20, o20));
                    bladOpis.Append(OpiszParametrJakoOdnosnik(w21, o21));
                    bladOpis.Append(OpiszParametrJakoOdnosnik(w22, o22));
                    bladOpis.Append(OpiszParametrJakoOdnosnik(w23, o23));
                    bladOpis.Append(OpiszParametrJakoOdnosnik(w24, o24));
                    bladOpis.Append(OpiszParametrJakoOdnosnik(w25, o25));
                    bladOpis.Append(OpiszParametrJakoOdnosnik(w26, o26));
                    bladOpis.Append(OpiszParametrJakoOdnosnik(w27, o27));
                    bladOpis.Append(OpiszParametrJakoOdnosnik(w28, o28));
                    bladOpis.Append(OpiszParametrJakoOdnosnik(w29, o29));
                    bladOpis.Append(OpiszParametrJakoOdnosnik(w30, o30));
                    bladOpis.Append(")");
                    bladOpis.AppendLine();
                    bladOpis.Append("MIARA(");
                    bladOpis.Append(OpiszParametrJakoWartosc(zrodlo, false));
                    bladOpis.Append(OpiszParametrJakoWartosc(miara, true));
                    bladOpis.Append(OpiszParametrJakoWartosc(w1, o1));
                    bladOpis.Append(OpiszParametrJakoWartosc(w2, o2));
                    bladOpis.Append(OpiszParametrJakoWartosc(w3, o3));
                    bladOpis.Append(OpiszParametrJakoWartosc(w4, o4));
                    bladOpis.Append(OpiszParametrJakoWartosc(w5, o5));
                    bladOpis.Append(OpiszParametrJakoWartosc(w6, o6));
                    bladOpis.Append(OpiszParametrJakoWartosc(w7, o7));
                    bladOpis.Append(OpiszParametrJakoWartosc(w8, o8));
                    bladOpis.Append(OpiszParametrJakoWartosc(w9, o9));
                    bladOpis.Append(OpiszParametrJakoWartosc(w10, o10));
                    bladOpis.Append(OpiszParametrJakoWartosc(w11, o11));
                    bladOpis.Append(OpiszParametrJakoWartosc(w12, o12));
                    bladOpis.Append(OpiszParametrJakoWartosc(w13, o13));
                    bladOpis.Append(OpiszParametrJakoWartosc(w14, o14));
                    bladOpis.Append(OpiszParametrJakoWartosc(w15, o15));
                    bladOpis.Append(OpiszParametrJakoWartosc(w16, o16));
                    bladOpis.Append(OpiszParametrJakoWartosc(w17, o17));
                    bladOpis.Append(OpiszParametrJakoWartosc(w18, o18));
                    bladOpis.Append(OpiszParametrJakoWartosc(w19, o19));
                    bladOpis.Append(OpiszParametrJakoWartosc(w20, o20));
                    bladOpis.Append(OpiszParametrJakoWartosc(w21, o21));
                    bladOpis.Append(OpiszParametrJakoWartosc(w22, o22));
                    bladOpis.Append(OpiszParametrJakoWartosc(w23, o23));
                    bladOpis.Append(OpiszParametrJakoWartosc(w24, o24));
                    bladOpis.Append(OpiszParametrJakoWartosc(w25, o25));
                    bladOpis.Append(OpiszParametrJakoWartosc(w26, o26));
                    bladOpis.Append(OpiszParametrJakoWartosc(w27, o27));
                    bladOpis.Append(OpiszParametrJakoWartosc(w28, o28));
                    bladOpis.Append(OpiszParametrJakoWartosc(w29, o29));
                    bladOpis.Append(OpiszParametrJakoWartosc(w30, o30));
                    bladOpis.Append(")");

                    // The description is always built by this point, so its full text is logged.
                    Lib.Log.Add(typeof(BI), Lib.LogObjects.Kategoria.error, bladOpis == null ? null : bladOpis.ToString());
                }

                // rv is replaced with the error result, so the return below hands back the error
                // rather than the query text.
                rv = BladZwrocWynik(rv.ToString(), bladOpis == null ? null : bladOpis.ToString());

                // The after-hook is called after the error result is built and receives the
                // connection flag computed above.
                BIHooks.InvokePublikacjaAfterHook("MIARA", zrodloIn, false, bladPolaczeniaSerwera);
            }

            // Single exit for both the success path and the non-exception error path.
            return rv;
        } // MIARA




    } // BI
} // Ixdavel
