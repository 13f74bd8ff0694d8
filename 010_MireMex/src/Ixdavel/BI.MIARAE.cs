/*
 * Implements a worksheet function that resolves a data source and a measure name, collects up to
 * thirty element arguments, turns them into an MDX query and returns the value fetched through the
 * OLAP query path, or else an error result from BladZwrocWynik. MIARAE wraps the work in
 * publication hooks, falls back to the workbook's default source when none is given, and, when a
 * configuration flag is on, builds a two-line description of the call (arguments as references,
 * then as values) for the error log and the cell message. BladZwrocWynik stores a message keyed by
 * the calling cell's address, and BladUsun removes it after a successful numeric result. Four
 * query builders (MiaraX, MiaraD, MiaraE, Miara) share PrzygotujFormuleWhere and
 * PrzygotujFormuleSelect to assemble WITH, SELECT and WHERE text. SprawdzWymiarObiektWymiaru
 * rewrites dimension/object pairs in place into their MDX or import form and can stop early,
 * reporting text through sKomunikaty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using Lib;
using MireMex.BuforStruktury;
using MireMex.Managers;
using MireMex.Model.Serwery;
using MireMex.Model.Zrodla;
using MireMex.Ixdavel.Bufor;
using Serwery;
using ExcelConnector;
using System.Collections;


namespace Ixdavel
{
    public partial class BI
    {
        /// <summary>
        /// Returns the measure value for a source and up to thirty element arguments. An omitted
        /// [Optional] object argument arrives as System.Reflection.Missing, which the description
        /// helpers turn into empty text. The result is the raw query value when its text parses as
        /// a double or equals the PrzeliczBufor message; otherwise it is whatever BladZwrocWynik
        /// returns.
        /// </summary>
        public object MIARAE(
                        [Optional]object zrodlo, 
                        object miara, 
                        [Optional]object elem1, [Optional]object elem2, [Optional]object elem3, 
                        [Optional]object elem4, [Optional]object elem5, [Optional]object elem6, [Optional]object elem7,
                        [Optional]object elem8, [Optional]object elem9, [Optional]object elem10, [Optional]object elem11,
                        [Optional]object elem12, [Optional]object elem13, [Optional]object elem14, [Optional]object elem15,
                        [Optional]object elem16, [Optional]object elem17, [Optional]object elem18, [Optional]object elem19,
                        [Optional]object elem20, [Optional]object elem21, [Optional]object elem22, [Optional]object elem23,
                        [Optional]object elem24, [Optional]object elem25, [Optional]object elem26, [Optional]object elem27,
                        [Optional]object elem28, [Optional]object elem29, [Optional]object elem30)
        {
            // Stays null unless ZapisujWLoguBledowPelnaPostacMiary is on. In that case both error
            // paths pass null to the log and to BladZwrocWynik, so the cell message carries only
            // the error text.
            StringBuilder sOpisWywolania = null;
            // When NIE_PRZELICZAJ_NICZEGO is set, the function returns null at once, before any
            // hook runs or any argument is read.
            if (NIE_PRZELICZAJ_NICZEGO) return null;
            string sRow;
            int column;
            int index;
            // The source argument is resolved through the connector, then lowercased and trimmed.
            // An empty result triggers the default-source lookup further down.
            string sZrodlo = MireMex.ModulStartowy.Connector.PodajWartoscParametru(zrodlo).ToLower().Trim();
            // If the before hook returns false, the call ends with null and no after hook runs.
            // Past this point, each return path calls InvokePublikacjaAfterHook exactly once: with
            // true on success, with false otherwise.
            if (!Ixdavel.BIHooks.InvokePublikacjaBeforeHook(MethodBase.GetCurrentMethod().Name, sZrodlo))
                return null;
            // Declared outside the try so that both the catch block and the result check below can
            // read it. If WykonajZapytanie throws, value is never assigned and is still null in
            // the catch.
            object value = null;
            // The measure is normalised the same way as the source: resolved, lowercased, trimmed.
            string sMiara = MireMex.ModulStartowy.Connector.PodajWartoscParametru(miara).ToLower().Trim();
                try
                {
                    // An empty measure name is reported before any element parsing, source lookup
                    // or query work.
                    if (String.IsNullOrEmpty(sMiara))
                    {
                        BIHooks.InvokePublikacjaAfterHook(MethodBase.GetCurrentMethod().Name, sZrodlo, false);
                        return this.BladZwrocWynik(Lang.GetMsg("BrakZdefiniowanejMiary"));
                    }
                    // The first list holds the thirty raw arguments in call order. The second list
                    // starts empty; PobierzWartosciFormulElement fills it, and
                    // ParsujElementyFunkcjiElement later reads its entries as strings.
                    ArrayList parametryFunkcjiMiaraE = new ArrayList();
                    ArrayList parametryFunkcjiMiaraE_IDWymiaru = new ArrayList();

                    // All thirty arguments are added, Missing ones included, so the list positions
                    // stay aligned with elem1 to elem30.
                    parametryFunkcjiMiaraE.Add(elem1);
                    parametryFunkcjiMiaraE.Add(elem2);
                    parametryFunkcjiMiaraE.Add(elem3);
                    parametryFunkcjiMiaraE.Add(elem4);
                    parametryFunkcjiMiaraE.Add(elem5);
                    parametryFunkcjiMiaraE.Add(elem6);
                    parametryFunkcjiMiaraE.Add(elem7);
                    parametryFunkcjiMiaraE.Add(elem8);
                    parametryFunkcjiMiaraE.Add(elem9);
                    parametryFunkcjiMiaraE.Add(elem10);
                    parametryFunkcjiMiaraE.Add(elem11);
                    parametryFunkcjiMiaraE.Add(elem12);
                    parametryFunkcjiMiaraE.Add(elem13);
                    parametryFunkcjiMiaraE.Add(elem14);
                    parametryFunkcjiMiaraE.Add(elem15);
                    parametryFunkcjiMiaraE.Add(elem16);
                    parametryFunkcjiMiaraE.Add(elem17);
                    parametryFunkcjiMiaraE.Add(elem18);
                    parametryFunkcjiMiaraE.Add(elem19);
                    parametryFunkcjiMiaraE.Add(elem20);
                    parametryFunkcjiMiaraE.Add(elem21);
                    parametryFunkcjiMiaraE.Add(elem22);
                    parametryFunkcjiMiaraE.Add(elem23);
                    parametryFunkcjiMiaraE.Add(elem24);
                    parametryFunkcjiMiaraE.Add(elem25);
                    parametryFunkcjiMiaraE.Add(elem26);
                    parametryFunkcjiMiaraE.Add(elem27);
                    parametryFunkcjiMiaraE.Add(elem28);
                    parametryFunkcjiMiaraE.Add(elem29);
                    parametryFunkcjiMiaraE.Add(elem30);
                    // Fills the second list from the raw arguments. It must run before
                    // ParsujElementyFunkcjiElement, which iterates that list.
                    PobierzWartosciFormulElement(parametryFunkcjiMiaraE, parametryFunkcjiMiaraE_IDWymiaru);
            
                    // With no source argument, PodajZrodloDomyslne supplies the default of the
                    // workbook being recalculated or of the calling workbook. If that is empty
                    // too, the shared flag BRAK_ZRODLA_DOMYSLNEGO is set and an error is returned.
                    if (String.IsNullOrEmpty(sZrodlo))
                    {
                        sZrodlo = PodajZrodloDomyslne();
                        if (String.IsNullOrEmpty(sZrodlo))
                        {
                            BRAK_ZRODLA_DOMYSLNEGO = true;
                            BIHooks.InvokePublikacjaAfterHook(MethodBase.GetCurrentMethod().Name, sZrodlo, false);
                            return this.BladZwrocWynik(Lang.GetMsg("NieokresloneZrodloDomyslne"));
                        }
                    }

                    // Looks up the source by its lowercased, trimmed name in the workbook
                    // configuration.
                    IZrodlo izZrodlo = MenadzerKonfiguracji.Instance.PobierzZrodloSkoroszytu(sZrodlo);

                    // Elements are parsed against the source before PoprawneZrodloMiary checks it.
                    // Any exception from here on lands in the catch below.
                    ArrayList arElementyFunkcjiMiaraE = ParsujElementyFunkcjiElement(izZrodlo, parametryFunkcjiMiaraE_IDWymiaru);

                    // A source rejected by PoprawneZrodloMiary yields a localised error naming the
                    // source and the function MIARAE.
                    if (PoprawneZrodloMiary(izZrodlo) == false)
                    {
                        BIHooks.InvokePublikacjaAfterHook(MethodBase.GetCurrentMethod().Name, sZrodlo, false);
                        return BladZwrocWynik(Lang.GetMsg("PodaneZrodloJestNiepoprawneDlaFunkcji", sZrodlo, "MIARAE"));
                    }
                    // The source's ObiektDanych is passed as the cube argument, which
                    // MiaraEPrzygotujMDX hands to PrzygotujFormuleSelect.
                    string sObiektMiary = izZrodlo.ObiektDanych;
                    string sFormulaMDX = MiaraEPrzygotujMDX(sObiektMiary, sMiara, arElementyFunkcjiMiaraE);
                    // Runs the query through the OLAP query type. The returned object may be a
                    // number or a message text, which is checked after the try block.
                    value = WykonajZapytanie(PozycjaBufora.TypZapytania.OLAP, sFormulaMDX, izZrodlo);
                }
                catch (Exception e)
                {
                    // Both flags compare value's text with the connection-problem message and the
                    // no-data message. When either matches, nothing is written to the error log,
                    // though the error still goes to BladZwrocWynik. bPrzeliczanie is also passed
                    // to the after hook.
                    bool bPrzeliczanie = Lib.Conv.ToString(value) == LangPrzeliczanie.GetMsg("WystapilProblemZPolaczeniemDoZrodla");
                    bool bBrakDanych = Lib.Conv.ToString(value) == LangPrzeliczanie.GetMsg("BrakDanych");
                    BIHooks.InvokePublikacjaAfterHook(MethodBase.GetCurrentMethod().Name, sZrodlo, false, bPrzeliczanie);
                    // The full call text is built only when this setting is on. It costs one
                    // connector lookup per argument for each of the two lines.
                    if (MenadzerKonfiguracji.Instance.Consts.ZapisujWLoguBledowPelnaPostacMiary)
                    {
                        // The caller's row, column and index are resolved first, so the
                        // description opens with the cell's canonical address followed by a line
                        // break.
                        MireMex.ModulStartowy.Connector.GetCallerWorksheetRowColumn(out sRow, out column, out index);
                        sOpisWywolania = new StringBuilder(new ExcelAddress(MireMex.ModulStartowy.Connector.RCNames, sRow, column, index).AsCanonicalAddress);
                        sOpisWywolania.AppendLine();
                        // The first line lists the arguments as references. The source is written
                        // with srednik false, so it has no leading ';'. Each later argument that
                        // is present adds ';' plus its text, and a Missing argument adds nothing.
                        // With a source, a measure and two elements this gives
                        // MIARAE(src;m;e1;e2).
                        sOpisWywolania.Append("MIARAE(");
                        sOpisWywolania.Append(this.OpiszParametrJakoOdnosnik(zrodlo, false));
                        sOpisWywolania.Append(this.OpiszParametrJakoOdnosnik(miara));
                        sOpisWywolania.Append(this.OpiszParametrJakoOdnosnik(elem1));
                        sOpisWywolania.Append(this.OpiszParametrJakoOdnosnik(elem2));
                        sOpisWywolania.Append(this.OpiszParametrJakoOdnosnik(elem3));
                        sOpisWywolania.Append(this.OpiszParametrJakoOdnosnik(elem4));
                        sOpisWywolania.Append(this.OpiszParametrJakoOdnosnik(elem5));
                        sOpisWywolania.Append(this.OpiszParametrJakoOdnosnik(elem6));
                        sOpisWywolania.Append(this.OpiszParametrJakoOdnosnik(elem7));
                        sOpisWywolania.Append(this.OpiszParametrJakoOdnosnik(elem8));
                        sOpisWywolania.Append(this.OpiszParametrJakoOdnosnik(elem9));
                        sOpisWywolania.Append(this.OpiszParametrJakoOdnosnik(elem10));
                        sOpisWywolania.Append(this.OpiszParametrJakoOdnosnik(elem11));
                        sOpisWywolania.Append(this.OpiszParametrJakoOdnosnik(elem12));
                        sOpisWywolania.Append(this.OpiszParametrJakoOdnosnik(elem13));
                        sOpisWywolania.Append(this.OpiszParametrJakoOdnosnik(elem14));
                        sOpisWywolania.Append(this.OpiszParametrJakoOdnosnik(elem15));
                        sOpisWywolania.Append(this.OpiszParametrJakoOdnosnik(elem16));
                        sOpisWywolania.Append(this.OpiszParametrJakoOdnosnik(elem17));
                        sOpisWywolania.Append(this.OpiszParametrJakoOdnosnik(elem18));
                        sOpisWywolania.Append(this.OpiszParametrJakoOdnosnik(elem19));
                        sOpisWywolania.Append(this.OpiszParametrJakoOdnosnik(elem20));
                        sOpisWywolania.Append(this.OpiszParametrJakoOdnosnik(elem21));
                        sOpisWywolania.Append(this.OpiszParametrJakoOdnosnik(elem22));
                        sOpisWywolania.Append(this.OpiszParametrJakoOdnosnik(elem23));
                        sOpisWywolania.Append(this.OpiszParametrJakoOdnosnik(elem24));
                        sOpisWywolania.Append(this.OpiszParametrJakoOdnosnik(elem25));
                        sOpisWywolania.Append(this.OpiszParametrJakoOdnosnik(elem26));
                        sOpisWywolania.Append(this.OpiszParametrJakoOdnosnik(elem27));
                        sOpisWywolania.Append(this.OpiszParametrJakoOdnosnik(elem28));
                        sOpisWywolania.Append(this.OpiszParametrJakoOdnosnik(elem29));
                        sOpisWywolania.Append(this.OpiszParametrJakoOdnosnik(elem30));
                        sOpisWywolania.Append(")");
                        sOpisWywolania.AppendLine();

                        // The second line repeats the call with each argument's value in place of
                        // its reference, using the same separator scheme.
                        sOpisWywolania.Append("MIARAE(");
                        sOpisWywolania.Append(this.OpiszParametrJakoWartosc(zrodlo, false));
                        sOpisWywolania.Append(this.OpiszParametrJakoWartosc(miara));
                        sOpisWywolania.Append(this.OpiszParametrJakoWartosc(elem1));
                        sOpisWywolania.Append(this.OpiszParametrJakoWartosc(elem2));
                        sOpisWywolania.Append(this.OpiszParametrJakoWartosc(elem3));
                        sOpisWywolania.Append(this.OpiszParametrJakoWartosc(elem4));
                        sOpisWywolania.Append(this.OpiszParametrJakoWartosc(elem5));
                        sOpisWywolania.Append(this.OpiszParametrJakoWartosc(elem6));
                        sOpisWywolania.Append(this.OpiszParametrJakoWartosc(elem7));
                        sOpisWywolania.Append(this.OpiszParametrJakoWartosc(elem8));
                        sOpisWywolania.Append(this.OpiszParametrJakoWartosc(elem9));
                        sOpisWywolania.Append(this.OpiszParametrJakoWartosc(elem10));
                        sOpisWywolania.Append(this.OpiszParametrJakoWartosc(elem11));
                        sOpisWywolania.Append(this.OpiszParametrJakoWartosc(elem12));
                        sOpisWywolania.Append(this.OpiszParametrJakoWartosc(elem13));
                        sOpisWywolania.Append(this.OpiszParametrJakoWartosc(elem14));
                        sOpisWywolania.Append(this.OpiszParametrJakoWartosc(elem15));
                        sOpisWywolania.Append(this.OpiszParametrJakoWartosc(elem16));
                        sOpisWywolania.Append(this.OpiszParametrJakoWartosc(elem17));
                        sOpisWywolania.Append(this.OpiszParametrJakoWartosc(elem18));
                        sOpisWywolania.Append(this.OpiszParametrJakoWartosc(elem19));
                        sOpisWywolania.Append(this.OpiszParametrJakoWartosc(elem20));
                        sOpisWywolania.Append(this.OpiszParametrJakoWartosc(elem21));
                        sOpisWywolania.Append(this.OpiszParametrJakoWartosc(elem22));
                        sOpisWywolania.Append(this.OpiszParametrJakoWartosc(elem23));
                        sOpisWywolania.Append(this.OpiszParametrJakoWartosc(elem24));
                        sOpisWywolania.Append(this.OpiszParametrJakoWartosc(elem25));
                        sOpisWywolania.Append(this.OpiszParametrJakoWartosc(elem26));
                        sOpisWywolania.Append(this.OpiszParametrJakoWartosc(elem27));
                        sOpisWywolania.Append(this.OpiszParametrJakoWartosc(elem28));
                        sOpisWywolania.Append(this.OpiszParametrJakoWartosc(elem29));
                        sOpisWywolania.Append(this.OpiszParametrJakoWartosc(elem30));
                        sOpisWywolania.Append(")");
                    }

                    // Writes to the log only when the value matched neither the connection message
                    // nor the no-data message. The logged text is null when the description was
                    // not built.
                    if (!bPrzeliczanie && !bBrakDanych) Lib.Log.Add(typeof(BI), Lib.LogObjects.Kategoria.Error, (sOpisWywolania != null) ? sOpisWywolania.ToString() : null);
                    // The error text embeds the function name and the exception's full ToString
                    // output. The call description, if built, is appended only to the stored cell
                    // message.
                    return this.BladZwrocWynik(Lang.GetMsg("BladFunkcji", "MIARAE", e.ToString()), (sOpisWywolania != null) ? sOpisWywolania.ToString() : null);
                }

                // temp is only a parse target. The value itself is returned unchanged, not the
                // parsed double.
                double temp;
                // Success means the value's text parses as a double, for example "12.5" under a
                // matching culture, or equals the PrzeliczBufor message, which is also passed
                // through as is.
                if (double.TryParse(value.ToString(), out temp) || value.ToString() == Lang.GetMsg("PrzeliczBufor"))
                {
                    // The calling cell's stored message is cleared only outside a recalculation
                    // run.
                    if (!MenadzerPolaczen.Instance.TrwaPrzeliczanie) this.BladUsun();
                    BIHooks.InvokePublikacjaAfterHook(MethodBase.GetCurrentMethod().Name, sZrodlo, true);
                    return value;
                }
                else
                {
                    // A non-numeric result is treated as an error, with the same log-suppression
                    // flags as the catch block.
                    bool bPrzeliczanie = Lib.Conv.ToString(value) == LangPrzeliczanie.GetMsg("WystapilProblemZPolaczeniemDoZrodla");
                    bool bBrakDanych = Lib.Conv.ToString(value) == LangPrzeliczanie.GetMsg("BrakDanych");
                    BIHooks.InvokePublikacjaAfterHook(MethodBase.GetCurrentMethod().Name, sZrodlo, false, bPrzeliczanie);
                    if (MenadzerKonfiguracji.Instance.Consts.ZapisujWLoguBledowPelnaPostacMiary)
                    {
                        MireMex.ModulStartowy.Connector.GetCallerWorksheetRowColumn(out sRow, out column, out index);
                        sOpisWywolania = new StringBuilder(new ExcelAddress(MireMex.ModulStartowy.Connector.RCNames, sRow, column, index).AsCanonicalAddress);
                        sOpisWywolania.AppendLine();
                        sOpisWywolania.Append("MIARAE(");
                        sOpisWywolania.Append(this.OpiszParametrJakoOdnosnik(zrodlo, false));
                        sOpisWywolania.Append(this.OpiszParametrJakoOdnosnik(miara));
                        sOpisWywolania.Append(this.OpiszParametrJakoOdnosnik(elem1));
                        sOpisWywolania.Append(this.OpiszParametrJakoOdnosnik(elem2));
                        sOpisWywolania.Append(this.OpiszParametrJakoOdnosnik(elem3));
                        sOpisWywolania.Append(this.OpiszParametrJakoOdnosnik(elem4));
                        sOpisWywolania.Append(this.OpiszParametrJakoOdnosnik(elem5));
                        sOpisWywolania.Append(this.OpiszParametrJakoOdnosnik(elem6));
                        sOpisWywolania.Append(this.OpiszParametrJakoOdnosnik(elem7));
                        sOpisWywolania.Append(this.OpiszParametrJakoOdnosnik(elem8));
                        sOpisWywolania.Append(this.OpiszParametrJakoOdnosnik(elem9));
                        sOpisWywolania.Append(this.OpiszParametrJakoOdnosnik(elem10));
                        sOpisWywolania.Append(this.OpiszParametrJakoOdnosnik(elem11));
                        sOpisWywolania.Append(this.OpiszParametrJakoOdnosnik(elem12));
                        sOpisWywolania.Append(this.OpiszParametrJakoOdnosnik(elem13));
                        sOpisWywolania.Append(this.OpiszParametrJakoOdnosnik(elem14));
                        sOpisWywolania.Append(this.OpiszParametrJakoOdnosnik(elem15));
                        sOpisWywolania.Append(this.OpiszParametrJakoOdnosnik(elem16));
                        sOpisWywolania.Append(this.OpiszParametrJakoOdnosnik(elem17));
                        sOpisWywolania.Append(this.OpiszParametrJakoOdnosnik(elem18));
                        sOpisWywolania.Append(this.OpiszParametrJakoOdnosnik(elem19));
                        sOpisWywolania.Append(this.OpiszParametrJakoOdnosnik(elem20));
                        sOpisWywolania.Append(this.OpiszParametrJakoOdnosnik(elem21));
                        sOpisWywolania.Append(this.OpiszParametrJakoOdnosnik(elem22));
                        sOpisWywolania.Append(this.OpiszParametrJakoOdnosnik(elem23));
                        sOpisWywolania.Append(this.OpiszParametrJakoOdnosnik(elem24));
                        sOpisWywolania.Append(this.OpiszParametrJakoOdnosnik(elem25));
                        sOpisWywolania.Append(this.OpiszParametrJakoOdnosnik(elem26));
                        sOpisWywolania.Append(this.OpiszParametrJakoOdnosnik(elem27));
                        sOpisWywolania.Append(this.OpiszParametrJakoOdnosnik(elem28));
                        sOpisWywolania.Append(this.OpiszParametrJakoOdnosnik(elem29));
                        sOpisWywolania.Append(this.OpiszParametrJakoOdnosnik(elem30));
                        sOpisWywolania.Append(")");
                        sOpisWywolania.AppendLine();

                        sOpisWywolania.Append("MIARAE(");
                        sOpisWywolania.Append(this.OpiszParametrJakoWartosc(zrodlo, false));
                        sOpisWywolania.Append(this.OpiszParametrJakoWartosc(miara));
                        sOpisWywolania.Append(this.OpiszParametrJakoWartosc(elem1));
                        sOpisWywolania.Append(this.OpiszParametrJakoWartosc(elem2));
                        sOpisWywolania.Append(this.OpiszParametrJakoWartosc(elem3));
                        sOpisWywolania.Append(this.OpiszParametrJakoWartosc(elem4));
                        sOpisWywolania.Append(this.OpiszParametrJakoWartosc(elem5));
                        sOpisWywolania.Append(this.OpiszParametrJakoWartosc(elem6));
                        sOpisWywolania.Append(this.OpiszParametrJakoWartosc(elem7));
                        sOpisWywolania.Append(this.OpiszParametrJakoWartosc(elem8));
                        sOpisWywolania.Append(this.OpiszParametrJakoWartosc(elem9));
                        sOpisWywolania.Append(this.OpiszParametrJakoWartosc(elem10));
                        sOpisWywolania.Append(this.OpiszParametrJakoWartosc(elem11));
                        sOpisWywolania.Append(this.OpiszParametrJakoWartosc(elem12));
                        sOpisWywolania.Append(this.OpiszParametrJakoWartosc(elem13));
                        sOpisWywolania.Append(this.OpiszParametrJakoWartosc(elem14));
                        sOpisWywolania.Append(this.OpiszParametrJakoWartosc(elem15));
                        sOpisWywolania.Append(this.OpiszParametrJakoWartosc(elem16));
                        sOpisWywolania.Append(this.OpiszParametrJakoWartosc(elem17));
                        sOpisWywolania.Append(this.OpiszParametrJakoWartosc(elem18));
                        sOpisWywolania.Append(this.OpiszParametrJakoWartosc(elem19));
                        sOpisWywolania.Append(this.OpiszParametrJakoWartosc(elem20));
                        sOpisWywolania.Append(this.OpiszParametrJakoWartosc(elem21));
                        sOpisWywolania.Append(this.OpiszParametrJakoWartosc(elem22));
                        sOpisWywolania.Append(this.OpiszParametrJakoWartosc(elem23));
                        sOpisWywolania.Append(this.OpiszParametrJakoWartosc(elem24));
                        sOpisWywolania.Append(this.OpiszParametrJakoWartosc(elem25));
                        sOpisWywolania.Append(this.OpiszParametrJakoWartosc(elem26));
                        sOpisWywolania.Append(this.OpiszParametrJakoWartosc(elem27));
                        sOpisWywolania.Append(this.OpiszParametrJakoWartosc(elem28));
                        sOpisWywolania.Append(this.OpiszParametrJakoWartosc(elem29));
                        sOpisWywolania.Append(this.OpiszParametrJakoWartosc(elem30));
                        sOpisWywolania.Append(")");
                    }
                    if (!bPrzeliczanie && !bBrakDanych) Lib.Log.Add(typeof(BI), Lib.LogObjects.Kategoria.Error, (sOpisWywolania != null) ? sOpisWywolania.ToString() : null);
                    // Unlike the catch path, the value's own text becomes the error message, with
                    // no function wrapper.
                    return this.BladZwrocWynik(value.ToString(), (sOpisWywolania != null) ? sOpisWywolania.ToString() : null);
                }
        }


        /// <summary>
        /// Builds one ElementMiaraE per formula string, in input order, so the result has as many
        /// entries as the input. An entry whose parse fails is still added, with bOK false and only
        /// sFormula set.
        /// </summary>
        private ArrayList ParsujElementyFunkcjiElement(IZrodlo izrodlo, ArrayList sFormulyElement)
        {
            ArrayList arResult = new ArrayList();
            bool bIsFunc;
            string sZrodlo = "";
            string sObiekt = "";
            string sWymiar = "";
            string sObiektDane = "";
            string sWymiarDane = "";

            bool currentElement_znalezionyWymiarDanych = false;
            // The foreach casts each entry to string, so the list must hold only strings; any
            // other type throws InvalidCastException.
            foreach (string s in sFormulyElement)
            {
                ElementMiaraE eme = new ElementMiaraE();
                eme.sFormula = s;
                // Each element gets a fresh list for ParsujElement to write its problems into.
                List<string> lWrongElementBlad = new List<string>();
                eme.bOK = ParsujElement(s, out sZrodlo, out sObiekt, out bIsFunc, lWrongElementBlad);
                if (eme.bOK)
                {
                    // Drops the first and last character of the parsed object, so a five-character
                    // "[abc]" becomes "abc". An object shorter than two characters would make
                    // Substring throw, and the catch in MIARAE would receive that exception.
                    sObiekt = sObiekt.Substring(1, sObiekt.Length - 2);
                    // The lookup fills sWymiar with the dimension that holds this object in the
                    // given source. MiaraEPrzygotujMDX later pairs that dimension with the object.
                    currentElement_znalezionyWymiarDanych = BuforStruktury.ZawieraObiektDlaFunkcjiElement2(izrodlo, sObiekt, true, out sWymiar, out sObiektDane, out sWymiarDane);
                    eme.sObiekt = sObiekt;
                    eme.sZrodlo = sZrodlo;
                    eme.sWymiar = sWymiar;
                }

                // Added whether or not parsing succeeded. MiaraEPrzygotujMDX decides whether to
                // use it, based on bOK and the ignore setting.
                arResult.Add(eme);
            }
            return arResult;
        }

        private void BladUsun()
        {
            string sRow;
            int column;
            int index;

            // Builds the same caller-based ExcelAddress that BladZwrocWynik uses with
            // DodajKomunikat, so this removes exactly the message stored for this cell.
            MireMex.ModulStartowy.Connector.GetCallerWorksheetRowColumn(out sRow, out column, out index);
            ExcelAddress oWejscioweKomorki = new ExcelAddress(MireMex.ModulStartowy.Connector.RCNames, sRow, column, index);
            MenadzerKomunikatow.Instance.UsunKomunikat(oWejscioweKomorki);
        }

        private string OpiszParametrJakoOdnosnik(object ele, bool srednik = true)
        {
            // A Missing argument yields "", so absent optional arguments leave no separator
            // behind.
            if (ele is Missing) return "";
            // Otherwise returns the connector's reference text, prefixed with ';' unless srednik
            // is false; MIARAE passes false only for the first argument.
            return (srednik ? ";" : "") + MireMex.ModulStartowy.Connector.PodajParametrWFormuleJakoOdnosnik(ele);
        }

        private string OpiszParametrJakoOdnosnik(object w, object o)
        {
            // Pair variant: both parts are required, and if either one is Missing neither is
            // written. When both are present the result is ";w;o".
            if (w is Missing || o is Missing) return "";
            return ";" + MireMex.ModulStartowy.Connector.PodajParametrWFormuleJakoOdnosnik(w) + ";" + MireMex.ModulStartowy.Connector.PodajParametrWFormuleJakoOdnosnik(o);
        }

        private string OpiszParametrJakoWartosc(object ele, bool srednik = true)
        {
            // Same scheme as the reference variant, but uses the connector's value text.
            if (ele is Missing) return "";
            return (srednik ? ";" : "") + MireMex.ModulStartowy.Connector.PodajParametrWFormuleJakoWartosc(ele);
        }

        private string OpiszParametrJakoWartosc(object w, object o)
        {
            // Pair variant of the value description: either part Missing gives "", otherwise the
            // result is ";w;o".
            if (w is Missing || o is Missing) return "";
            return ";" + MireMex.ModulStartowy.Connector.PodajParametrWFormuleJakoWartosc(w) + ";" + MireMex.ModulStartowy.Connector.PodajParametrWFormuleJakoWartosc(o);
        }

        private object BladZwrocWynik(string sBlad, string opisFunkcji = null)
        {
            string sRow;
            int column;
            int index;

            // The message is keyed by the calling cell, resolved from the caller's row, column and
            // index.
            MireMex.ModulStartowy.Connector.GetCallerWorksheetRowColumn(out sRow, out column, out index);
            ExcelAddress oWejscioweKomorki = new ExcelAddress(MireMex.ModulStartowy.Connector.RCNames, sRow, column, index);

            // The stored message is sBlad, followed by a blank line and opisFunkcji when
            // opisFunkcji is not empty. What the cell returns never includes the description.
            string tekstWielu = sBlad;
            if (!String.IsNullOrEmpty(opisFunkcji))
                tekstWielu += Environment.NewLine + Environment.NewLine + opisFunkcji;

            MenadzerKomunikatow.Instance.DodajKomunikat(oWejscioweKomorki, tekstWielu);

            // Zaawansowane_informacjaOBledzie chooses what the cell receives: the error text, a
            // COM error value, or zero.
            switch (MenadzerKonfiguracji.Instance.Consts.Zaawansowane_informacjaOBledzie)
            {
                case ConstsClass.RodzajInformacjiOBledzie.OpisBledu:
                    // Returns the error text itself, or the no-data message when sBlad is empty or
                    // only whitespace.
                    return (sBlad.Trim().Length == 0) ? Lang.GetMsg("BrakDanych") : sBlad;
                case ConstsClass.RodzajInformacjiOBledzie.Arg: 
                    // An ErrorWrapper is marshalled to COM as an error value rather than a number,
                    // so the cell shows an error instead of text.
                    return new ErrorWrapper(10);
                case ConstsClass.RodzajInformacjiOBledzie.Zero:
                    return 0d;
            }

            // Any setting not listed above also yields 0d.
            return 0d;
        }
        #region Aktualizacja miar przy rozwijaniu wymiarów
        // pobieranie miar dla okreslonych wymiarów! uwaga na wartosc przekazywana w referencji
        private static void SprawdzWymiarObiektWymiaru(IZrodlo izZrodlo, ref List<string> sParametry, out string sKomunikaty, Boolean bMdx)
        {
            // Reads sParametry as pairs, a dimension at each even index and its object at the
            // following odd index; an odd count makes sParametry[i + 1] throw. Each pair is
            // rewritten in place into its MDX form when bMdx is true, or its import form
            // otherwise. The ignore setting decides whether pairs reported with codes 3, 4 or 5
            // are dropped rather than stopping the whole check.
            Boolean bIgnorujPopBlednePary = MenadzerKonfiguracji.Instance.Consts.Zaawansowane_ignorujNiepoprawneObiektyWymiarow;
            // Starts empty. Text is added only when the check stops early and the lookup returned
            // non-blank _sMDX_ObiektDane.
            sKomunikaty = "";
            string _sMDX_Wymiar = "";
            string _sMDX_Obiekt = "";
            string _sImport_Wymiar = "";
            string _sImport_Obiekt = "";
            string _sMDX_ObiektDane;

            int iKtoryParametrIteracji;
            // Counts the characters of import text written since the last split marker.
            int iBelkaZnakiMax = 0;

            for (int i = 0; i < sParametry.Count; i += 2)
            {
                _sMDX_Obiekt = "";
                _sMDX_Wymiar = "";
                _sImport_Obiekt = "";
                _sImport_Wymiar = "";
                _sMDX_ObiektDane = "";
                // A '>' after position 0 marks a path of several objects. No '>', or a '>' only at
                // position 0, sends the pair to the single-object branch.
                if (sParametry[i + 1].IndexOf(@">") > 0)  // sParametry[i + 1] - > wartość elemetnu 
                {
                    ArrayList arObiekty = new ArrayList();
                    string sObiektSciezki = sParametry[i + 1]; // wartość elemetnu 
                    string sImportObiekty = "";
                    string sMdxObiekty = "";
                    // For example "a>b>c" splits into three objects. Each one is looked up against
                    // the same dimension sParametry[i].
                    arObiekty.AddRange(sObiektSciezki.Split(new char[] { '>' }));
                    iBelkaZnakiMax = 0;
                    for (int j = 0; j < arObiekty.Count; j++)
                    {
                        MireMex.BuforStruktury.BuforStruktury.ZawieraObiekt(izZrodlo, sParametry[i], arObiekty[j].ToString(), out _sMDX_Wymiar, out _sMDX_Obiekt, out _sImport_Wymiar, out _sImport_Obiekt, out _sMDX_ObiektDane, out iKtoryParametrIteracji);
                        Komunikaty.Add("SprawdzWymiarObiektWymiaru\r\n");
                        // Because && binds tighter than ||, this stops on code 3, 4 or 5 only when
                        // ignoring is off. It stops on code 1 or 2, on any code above 5, or on a
                        // non-null _sMDX_ObiektDane whatever the setting. Returning leaves earlier
                        // pairs rewritten and this pair and later ones untouched.
                        if (((iKtoryParametrIteracji == 3) || (iKtoryParametrIteracji == 4) || (iKtoryParametrIteracji == 5)) && bIgnorujPopBlednePary == false || ((iKtoryParametrIteracji == 1) || (iKtoryParametrIteracji == 2) || (iKtoryParametrIteracji > 5) || _sMDX_ObiektDane != null))
                        {
                            if (_sMDX_ObiektDane != null && _sMDX_ObiektDane.Trim().Length > 0)
                                sKomunikaty = sKomunikaty + "\n" + _sMDX_ObiektDane;
                            return;
                        }

                        // Inside a path, an object with code 3, 4 or 5 is skipped while ignoring
                        // is on, and the remaining objects of the path are still joined.
                        if (((iKtoryParametrIteracji == 3) || (iKtoryParametrIteracji == 4) || (iKtoryParametrIteracji == 5)) && bIgnorujPopBlednePary)
                        {
                        }
                        else
                        {
                            sMdxObiekty += sMdxObiekty.Length > 0 ? ">" + _sMDX_Obiekt : _sMDX_Obiekt;
                            // Each object adds its length plus one for the separator. Once the
                            // running total reaches 250, the marker "&" wrapped in quotes is
                            // inserted before ">" and the object, and the count restarts at that
                            // object's length. Objects of 100, 100 and 60 characters give totals
                            // of 101, 202 and 263, so the marker goes before the third object and
                            // the count becomes 60.
                            iBelkaZnakiMax += 1 + _sImport_Obiekt.Length;

                            if (iBelkaZnakiMax >= 250)
                            {
                                sImportObiekty += "\"&\"";
                                iBelkaZnakiMax = _sImport_Obiekt.Length;
                            }

                            sImportObiekty += sImportObiekty.Length > 0 ? ">" + _sImport_Obiekt : _sImport_Obiekt;
                        }
                    }
                    // The dimension is taken from the last lookup in the path when that result is
                    // not null, otherwise the original is kept. The object becomes the joined
                    // path.
                    if (bMdx)
                    {
                        sParametry[i] = _sMDX_Wymiar ?? sParametry[i];
                        sParametry[i + 1] = sMdxObiekty;
                    }
                    else
                    {
                        sParametry[i] = _sImport_Wymiar ?? sParametry[i];
                        sParametry[i + 1] = sImportObiekty;
                    }
                }
                else
                {
                    // Single object: the same lookup and stop rule as inside a path, applied once
                    // to the whole pair.
                    MireMex.BuforStruktury.BuforStruktury.ZawieraObiekt(izZrodlo, sParametry[i], sParametry[i + 1], out _sMDX_Wymiar, out _sMDX_Obiekt, out _sImport_Wymiar, out _sImport_Obiekt, out _sMDX_ObiektDane, out iKtoryParametrIteracji);
                    Komunikaty.Add("SprawdzWymiarObiektWymiaru else\r\n");
                    if (((iKtoryParametrIteracji == 3) || (iKtoryParametrIteracji == 4) || (iKtoryParametrIteracji == 5)) && bIgnorujPopBlednePary == false || ((iKtoryParametrIteracji == 1) || (iKtoryParametrIteracji == 2) || (iKtoryParametrIteracji > 5) || _sMDX_ObiektDane != null))
                    {
                        if (_sMDX_ObiektDane != null && _sMDX_ObiektDane.Trim().Length > 0)
                            sKomunikaty = sKomunikaty + "\n" + _sMDX_ObiektDane;
                        return;
                    }

                    if (((iKtoryParametrIteracji == 3) || (iKtoryParametrIteracji == 4) || (iKtoryParametrIteracji == 5)) && bIgnorujPopBlednePary)
                    {
                        // Removes the object before the dimension, so index i still points at the
                        // dimension. Then i steps back by 2, so the loop's += 2 lands on the pair
                        // that moved into this slot. With pairs at 0, 2 and 4, removing the pair
                        // at 2 moves the pair at 4 down to 2, and i goes 2, then 0, then 2 again.
                        sParametry.RemoveAt(i + 1);
                        sParametry.RemoveAt(i);
                        i -= 2;
                    }
                    else
                    {
                        if (bMdx)
                        {
                            // The null-coalescing keeps the original text of whichever part the
                            // lookup left null.
                            sParametry[i] = _sMDX_Wymiar ?? sParametry[i];
                            sParametry[i + 1] = _sMDX_Obiekt ?? sParametry[i + 1];
                        }
                        else
                        {
                            sParametry[i] = _sImport_Wymiar ?? sParametry[i];
                            sParametry[i + 1] = _sImport_Obiekt ?? sParametry[i + 1];
                        }
                    }
                }
            }
        }
        #endregion

        private ZrodloKostek PodajZrodloKostek(string sZrodlo)
        {
            // Returns the configuration manager's cube source for the given name, with no extra
            // handling.
            return MenadzerKonfiguracji.Instance.PobierzZrodloKostekSkoroszytu(sZrodlo);
        }

        #region MIARAD
        /// <summary>
        /// Funkcja podaje zrodlo domyslne. Podczas przeliczania zwraca zrodlo domyslne przeliczanego skoroszytu,
        /// w przeciwnym razie zrodlo domyslne skoroszytu wywolujacego; jezeli go nie ma, to zwraca pusty string.
        /// </summary>
        /// <returns></returns>
        public static string PodajZrodloDomyslne()
        {
            // During recalculation, with a workbook set as the one being recalculated, the cached
            // default of that workbook is returned instead of the caller's.
            if(MenadzerPolaczen.Instance.TrwaPrzeliczanie && MireMex.ModulStartowy.AktualniePrzeliczanySkoroszyt!=null)
                return MireMex.ModulStartowy.ZrodloDomyslneAktualniePrzeliczanegoSkoroszytu;

            // Otherwise the calling workbook's stored data is read. A null default becomes "",
            // which MIARAE treats as having no default source.
            MireMex.Model.DaneSkoroszytu.DaneSkoroszytu dskor = MenadzerDanychSkoroszytu.Instance.Odczytaj(MireMex.ModulStartowy.Connector.GetCallerWorkBook());
            return (dskor.DomyslneZrodlo ?? "");
        }
        #endregion

        #region inne metody

        /// <summary>
        /// Metoda przygotowuje instrukcję SELECT w formacie MDX. 
        /// Parametry: 
        ///  - sMiara - Miara w formacie native (z pliku mapowań)
        /// </summary>
        private string MiaraXPrzygotujMDX(string sKostka, string sMiara, List<string> sParametry)
        {
            // Dimensions get apostrophes doubled and '|' turned into "].[" inside outer brackets,
            // so "A|B" becomes "[A].[B]".
            string sWith = "";
            string sWhereSlowniki = "";
            string sCalculatedMember = "";
            for (int i = 0; i < sParametry.Count; i = i + 2)
            {
                string sWymiar = "[" + sParametry[i].Replace(@"'", @"''").Replace("|", "].[") + "]";
                // The object is lowercased. "|&" is replaced before '|', so the "&" key form
                // survives: "x|&5" becomes "[x].&[5]" and "a>b" becomes "[a],[b]".
                string sSlownik = (sParametry.Count > i) ? "[" + sParametry[i + 1].Replace(@"'", @"''").Replace(@"|&", "].&[").Replace(@"|", "].[").Replace(">", "],[").ToLower() + "]" : "*";
                // A skipped pair contributes neither a WHERE part nor a WITH member.
                if ((sSlownik == "all") || (sSlownik == "*") || (sSlownik == "")) continue;

                string sMDXWith;
                string sMDXWhere;

                PrzygotujFormuleWhere(sWymiar, sSlownik, out sMDXWhere, out sMDXWith);

                // WHERE parts are separated by commas, while WITH members are concatenated with no
                // separator.
                if (i > 0) sWhereSlowniki += @",";
                sWhereSlowniki += sMDXWhere;
                sCalculatedMember += sMDXWith;
            }

            // The SELECT is built once from the measure and the cube, whatever the pairs are.
            string sSelect = PrzygotujFormuleSelect(sMiara, sKostka);

            // With at least one WHERE part the result is "WITH members SELECT... WHERE (parts)".
            // With none it is a space followed by the select text, since "" + "" + " " + select is
            // all that remains.
            if (sWhereSlowniki.Length > 0)
                sWith = "WITH ";
            sWith = sWith + sCalculatedMember + " " + sSelect;
            if (sWhereSlowniki.Length > 0)
                sWith = sWith + " WHERE (" + sWhereSlowniki + ")";

            return sWith;
        }

        private string MiaraDPrzygotujMDX(string sKostka, string sMiara, List<string> sParametry)
        {
            // Same assembly as MiaraXPrzygotujMDX, but the dimension and object go to
            // PrzygotujFormuleWhere without brackets; only apostrophes are doubled and the object
            // is lowercased.
            string sWith = "";
            string sWhereSlowniki = "";
            string sCalculatedMember = "";
            for (int i = 0; i < sParametry.Count; i = i + 2)
            {
                string sWymiar = sParametry[i].Replace(@"'", @"''");
                string sSlownik = (sParametry.Count > i) ? sParametry[i + 1].Replace(@"'", @"''").ToLower() : "*";
                if ((sSlownik == "all") || (sSlownik == "*") || (sSlownik == "")) continue;

                string sMDXWith;
                string sMDXWhere;

                PrzygotujFormuleWhere(sWymiar, sSlownik, out sMDXWhere, out sMDXWith);

                if (i > 0) sWhereSlowniki += @",";
                sWhereSlowniki += sMDXWhere;
                sCalculatedMember += sMDXWith;
            }

            string sSelect = PrzygotujFormuleSelect(sMiara, sKostka);

            if (sWhereSlowniki.Length > 0)
                sWith = "WITH ";
            sWith = sWith + sCalculatedMember + " " + sSelect;
            if (sWhereSlowniki.Length > 0)
                sWith = sWith + " WHERE (" + sWhereSlowniki + ")";

            return sWith;
        }

        /// <summary>
        /// Metoda przygotowuje instrukcję SELECT w formacie MDX. 
        /// Parametry: 
        ///  - sMiara - Miara w formacie native (z pliku mapowań)
        /// </summary>
        private string MiaraEPrzygotujMDX(string sKostka, string sMiara, ArrayList sParametry)
        {
            // Works on ElementMiaraE entries rather than string pairs, taking the dimension from
            // each element's sWymiar.
            string sWith = "";
            string sCalculatedMember = "";
            
            List<String> dodaneObiektyDoElements = new List<String>();

            Boolean bIgnorujPopBlednePary = MenadzerKonfiguracji.Instance.Consts.Zaawansowane_ignorujNiepoprawneObiektyWymiarow;
            for (int i = 0; i < sParametry.Count; i++)
            {
                ElementMiaraE sParametryTest = (ElementMiaraE)sParametry[i];
                // Elements with bOK false are dropped only when the ignore setting is on;
                // otherwise they are processed like parsed ones.
                if ((sParametryTest.bOK == true) || ((sParametryTest.bOK == false) && bIgnorujPopBlednePary == false))
                {
                    // An object equal to "all" or "*", or an empty one, adds no filter for that
                    // element.
                    if ((sParametryTest.sObiekt == "all") || (sParametryTest.sObiekt == "*") || (sParametryTest.sObiekt == "")) continue;
                    string sWymiarWith = sParametryTest.sWymiar.Replace(@"'", @"''");
                    string sSlownikWith = sParametryTest.sObiekt.Replace(@"'", @"''").ToLower();

                    string sMDXWhere;
                    string sMDXWith;

                    PrzygotujFormuleWhere(sWymiarWith, sSlownikWith, out sMDXWhere, out sMDXWith);

                    // WHERE parts are collected in a list and joined with commas, so skipped
                    // elements leave no empty slot. Two parts p1 and p2 give " WHERE (p1,p2)".
                    dodaneObiektyDoElements.Add(sMDXWhere);
                    sCalculatedMember += sMDXWith;
                }
            }

            string sSelect = PrzygotujFormuleSelect(sMiara, sKostka);

            if (dodaneObiektyDoElements.Count > 0)
                sWith = "WITH ";
            sWith = sWith + sCalculatedMember + " " + sSelect;
            if (dodaneObiektyDoElements.Count > 0)
                sWith = sWith + " WHERE (" + string.Join(",", dodaneObiektyDoElements.ToArray()) + ")";
            return sWith;
        }

        /// <summary>
        /// Metoda przygotowuje instrukcję SELECT w formacie MDX. 
        /// Parametry: 
        ///  - sMiara - Miara w formacie native (z pliku mapowań)
        /// </summary>
        private string MiaraPrzygotujMDX(string sKostka, string sMiara, List<string> sParametry)
        {
            // Unlike the other builders, no pair is skipped, and each object is qualified by its
            // own dimension. Dimension "A|B" with object "x>y" gives "[A].[B].[x],[A].[B].[y]".
            // The object is lowercased before the replacements; the dimension keeps its case.
            string sWith = "";
            string sWhereSlowniki = "";
            string sCalculatedMember = "";
            for (int i = 0; i < sParametry.Count; i = i + 2)
            {
                string sWymiar = "[" + sParametry[i].Replace(@"'", @"''").Replace("|", "].[") + "]";
                string sSlownik = sWymiar + ".[" + sParametry[i + 1].ToLower().Replace(@"'", @"''").Replace("|", "].[").Replace(">", "]," + sWymiar + ".[") + "]";

                string sMDXWith;
                string sMDXWhere;

                PrzygotujFormuleWhere(sWymiar, sSlownik, out sMDXWhere, out sMDXWith);

                if (i > 0) sWhereSlowniki += @",";
                sWhereSlowniki += sMDXWhere;
                sCalculatedMember += sMDXWith;
            }

            if (sWhereSlowniki.Length > 0)
                sWith = "WITH ";
            // Builds the same WITH, SELECT and WHERE shape as the other builders, with the SELECT
            // built inline.
            sWith = sWith + sCalculatedMember + " " + PrzygotujFormuleSelect(sMiara, sKostka);
            if (sWhereSlowniki.Length > 0)
                sWith = sWith + " WHERE (" + sWhereSlowniki + ")";

            return sWith;
        }

        #endregion
    }
}
