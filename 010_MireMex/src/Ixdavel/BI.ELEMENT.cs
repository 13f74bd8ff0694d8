/*
 * Supplies spreadsheet worksheet functions and registration for the BI class. ELEMENT resolves its
 * parameters, asks a before-hook whether to go on, and passes the source, object, hierarchy flag
 * and ten element arguments to ElementW. It then turns a returned element name into a number or
 * text and reports the outcome to an after-hook. PobierzDaneElementu works the other way round:
 * for each selected pivot-table cell it writes an ELEMENT formula that points back to that cell's
 * source and member. RegisterFunction and UnregisterFunction maintain the COM registry keys, and
 * the remaining functions are aliases that forward their arguments unchanged to other members of
 * the class.
 */
using System;
using System.Collections;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Linq;
using Microsoft.Win32;
using MireMex;
using MireMex.Managers;
using MireMex.Dialogs;
using MireMex.BuforStruktury;
using Lib;
using MireMex.BuforStruktury.Obiekty;

using System.Windows.Forms;
using ExcelConnector;
using MireMex.Model.Zrodla;

namespace Ixdavel {
	public partial class BI {    
		/// <summary>
		/// Message lookup for this class; PobierzDaneElementu uses it to build the caption and text
		/// of its info box.
		/// </summary>
		public static readonly IManagerJezykow Lang = MenadzerJezykow.ForClass(typeof(BI));
		public static readonly IManagerJezykow LangPrzeliczanie = MenadzerJezykow.ForClass(typeof(MireMex.Ixdavel.Przeliczanie));

		/// <summary>
		/// Global switch shared by every instance: while it is true, ELEMENT returns null at once
		/// without resolving parameters or calling any hook.
		/// </summary>
		public static bool NIE_PRZELICZAJ_NICZEGO = false;
		public static bool BRAK_ZRODLA_DOMYSLNEGO = false;

		private static readonly List<string> Komunikaty = new List<string>();

		/// <summary>
		/// Mutable value type that groups a formula string with source, dimension and object names
		/// and a flag; because it is a struct, each assignment produces an independent copy.
		/// </summary>
		public struct ElementMiaraE {
			public string sFormula;
			public string sZrodlo;
			public string sWymiar;
			public string sObiekt;
			public bool bOK;
		}
		
    /// <summary>
    /// Resolves the source, object and hierarchy arguments through the connector and returns either
    /// a converted element name or whatever ElementW returned. The after-hook runs only when the
    /// before-hook allowed the call.
    /// </summary>
    public object ELEMENT([Optional] object nazwa_zrodla, // Datenquelle
                          object nazwa_obiektu, // Dimension oder Kennzahl
                          [Optional] object cala_hierarchia, // gesamte Hierarchie
                          [Optional] object elem1,  // Wert1
                          [Optional] object elem2,  // Wert2
                          [Optional] object elem3, // Wert3
                          [Optional] object elem4, // Wert4
                          [Optional] object elem5, // Wert5 
                          [Optional] object elem6, // Wert6 
                          [Optional] object elem7, // Wert7 
                          [Optional] object elem8, // Wert8 
                          [Optional] object elem9, // Wert9 
                          [Optional] object elem10 // Wert10
                        ) {
      if (BI.NIE_PRZELICZAJ_NICZEGO) return null;

			// The source is resolved before the before-hook is called because the hook receives
			// its text; when the hook returns false, ELEMENT returns null and the other arguments
			// are never resolved.
			nazwa_zrodla = ModulStartowy.Connector.PodajWartoscParametru(nazwa_zrodla);
      if (!BIHooks.InvokePublikacjaBeforeHook("ELEMENT", nazwa_zrodla.ToString())) return null;

			nazwa_obiektu = ModulStartowy.Connector.PodajWartoscParametru(nazwa_obiektu);
			cala_hierarchia = ModulStartowy.Connector.PodajWartoscParametru(cala_hierarchia);

			// All ten element slots are added in order, including ones the caller omitted, so
			// ElementW always gets a list of ten positions.
			ArrayList aArguments = new ArrayList();
			aArguments.Add(elem1);
			aArguments.Add(elem2);
			aArguments.Add(elem3);
			aArguments.Add(elem4);
			aArguments.Add(elem5);
			aArguments.Add(elem6);
			aArguments.Add(elem7);
			aArguments.Add(elem8);
			aArguments.Add(elem9);
			aArguments.Add(elem10);

			object oWartosc = ElementW(nazwa_zrodla, nazwa_obiektu, this, cala_hierarchia, aArguments);
			if (oWartosc is ElementWartosc) {
				ElementWartosc wartosc = (ElementWartosc)oWartosc;
				Regex reg = new Regex("^[0-9]+$");
				double wynikDouble = Conv.ToDouble(wartosc.Name);
        BIHooks.InvokePublikacjaAfterHook("ELEMENT", nazwa_zrodla.ToString(), true, false);
				if (wynikDouble != Double.MinValue) {
					if (wartosc.Name.StartsWith("0") && reg.IsMatch(wartosc.Name)) return wartosc.Name;
					else return wynikDouble;
				} else
					return wartosc.Name;
			} else {
        // Any result other than an ElementWartosc, such as an error value, is passed through
        // unchanged and reported to the after-hook with false.
        BIHooks.InvokePublikacjaAfterHook("ELEMENT", nazwa_zrodla.ToString(), false, false);
				return oWartosc;
			}
		}

    [ComVisible(false)]
		public static void PobierzDaneElementu(object oAdres, ArrayList aZaznaczone) {
			foreach (object oZaznaczone in aZaznaczone) {
				ExcelRange oRange = (ExcelRange)oZaznaczone;
				string sTag = ModulStartowy.Connector.GetPivotTableTag(oRange.oRange);
				if (sTag == null) return;

				// The workbook source name is the text after the first '|'. With tag "x|Sales "
				// this gives "Sales". When there is no '|', IndexOf gives -1, so the whole trimmed
				// tag is used.
				string sNazwa = sTag.Substring(sTag.IndexOf('|') + 1).Trim();
				if (sNazwa == null || sNazwa == "") return;

				string sNazwaWymiaru = ModulStartowy.Connector.GetPivotItemUnqName(oRange.oRange);
        // Measure members have no dimension member to point at, so they get no formula.
        if (string.IsNullOrEmpty(sNazwaWymiaru) || sNazwaWymiaru.StartsWith("[measures]", StringComparison.InvariantCultureIgnoreCase)) continue;

				IZrodlo zrodlo = MenadzerKonfiguracji.Instance.PobierzZrodloSkoroszytu(sNazwa);
				if (zrodlo == null) {
					// The name is fully qualified because the private field Komunikaty in this
					// class would otherwise hide the Lib class of the same name.
					Lib.Komunikaty.ShowInfo(BI.Lang.GetMsg("WezDoRaportu"),
						BI.Lang.GetMsg("TabelaPrzestawnaNiePochodziZeZrodlaOLAP", "ELEMENT"));
					return;
				}

        // Other source types are skipped silently, with no message.
        if (zrodlo.TypZrodla == TypZrodla.LocalCube || zrodlo.TypZrodla == TypZrodla.AnalysisServices || zrodlo.TypZrodla == TypZrodla.Model) {
					// For source Src and member [Dim].[A], with a semicolon as the separator, this
					// builds =ELEMENT("Src";"[Dim].[A]"). Both names first pass through
					// FormatujCudzyslow, because they are placed inside quotes.
					string sFormula = string.Format("=ELEMENT(\"{0}\"" + SEPARATOR_PARAMETROW_FORMULY + "\"{1}\")",
						KreatorFunkcjiElement.FormatujCudzyslow(zrodlo.NazwaZrodla),
						KreatorFunkcjiElement.FormatujCudzyslow(sNazwaWymiaru));

					// The formula goes to the cell's row and column after shifting, together with
					// the icon path and the configuration setting that decides whether the icon is
					// shown.
					ModulStartowy.Connector.WezDoRaportuWstawFormuleElement(
						sFormula,
						oAdres, oRange.iRowPoPrzesunieciu, oRange.iColumnPoPrzesunieciu,
            ModulStartowy.SciezkaIkonyElement, MenadzerKonfiguracji.Instance.Consts.Zaawansowane_pokazujIkoneELEMENT
					);
				}
			}
		}

    [ComVisible(false)]
    public string TEST(object par) {
      return ModulStartowy.Connector.PodajWartoscParametru(par);
    }

    [ComRegisterFunction]
    public static void RegisterFunction(Type type) {
      Registry.ClassesRoot.CreateSubKey(GetSubKeyName(type, "Programmable"));
      // The key is opened for writing rather than created, so it is expected to exist already from
      // the standard COM registration that runs before this method.
      RegistryKey key = Registry.ClassesRoot.OpenSubKey(GetSubKeyName(type, "InprocServer32"), true);
      key.SetValue("", System.Environment.SystemDirectory + @"\mscoree.dll", RegistryValueKind.String);
    }

    [ComUnregisterFunction]
    public static void UnregisterFunction(Type type) {
      // Passing false means a missing key does not throw, so unregistering twice is harmless.
      // InprocServer32 is left to the standard unregistration.
      Registry.ClassesRoot.DeleteSubKey(GetSubKeyName(type, "Programmable"), false);
    }

    /// <summary>
    /// Builds a path under the CLSID key, for example CLSID\{GUID in upper case}\Programmable, with
    /// the GUID wrapped in braces as the registry layout expects.
    /// </summary>
    private static string GetSubKeyName(Type type, string subKeyName) {
      System.Text.StringBuilder s = new System.Text.StringBuilder();
      s.Append(@"CLSID\{");
      s.Append(type.GUID.ToString().ToUpper());
      s.Append(@"}\");
      s.Append(subKeyName);
      return s.ToString();
    }

    #region Funktionen fuer Rechenregel

		#region Fiskalahre

    /// <summary>
    /// The FA and FB functions are aliases that forward their arguments unchanged and in the same
    /// order to the matching FK function.
    /// </summary>
    public object FADrill(object Formula, object Month, object Year, [Optional] object Source) {
      return FKDrill(Formula, Month, Year, Source);
    }

    public object FA(object Formula, object Month, object Year, [Optional] object Source) {
      return FK(Formula, Month, Year, Source);
    }

    public object FAD(object Formula, object Date, [Optional] object Source) {
      return FKD(Formula, Date, Source);
    }

		#endregion
    #region Buchhandlungsjahre

    public object FBDrill(object Buchhandlungsformel, object Monat, object Jahr, [Optional] object Quelle) {
      return FKDrill(Buchhandlungsformel, Monat, Jahr,  Quelle);
    }

    public object FB(object Buchhandlungsformel, object Monat, object Jahr, [Optional] object Quelle) {
      return FK(Buchhandlungsformel, Monat, Jahr, Quelle);
    }

    public object FBD(object Buchhandlungsformel, object Datum, [Optional] object Quelle) {
      return FKD(Buchhandlungsformel, Datum, Quelle);
    }

    #endregion
		#region Zaehl

    /// <summary>
    /// Forwards the source, measure and thirty value/object pairs to MIARA in their original order;
    /// arguments the caller omits are passed on as they are.
    /// </summary>
    public object KZAHL([Optional] object Quelle, // Source 
                        object Maß,  // metrisch
                          [Optional] object w1, [Optional] object o1,
                          [Optional] object w2, [Optional] object o2,
                          [Optional] object w3, [Optional] object o3,
                          [Optional] object w4, [Optional] object o4,
                          [Optional] object w5, [Optional] object o5,
                          [Optional] object w6, [Optional] object o6,
                          [Optional] object w7, [Optional] object o7,
                          [Optional] object w8, [Optional] object o8,
                          [Optional] object w9, [Optional] object o9,
                          [Optional] object w10, [Optional] object o10,
                          [Optional] object w11, [Optional] object o11,
                          [Optional] object w12, [Optional] object o12,
                          [Optional] object w13, [Optional] object o13,
                          [Optional] object w14, [Optional] object o14,
                          [Optional] object w15, [Optional] object o15,
                          [Optional] object w16, [Optional] object o16,
                          [Optional] object w17, [Optional] object o17,
                          [Optional] object w18, [Optional] object o18,
                          [Optional] object w19, [Optional] object o19,
                          [Optional] object w20, [Optional] object o20,
                          [Optional] object w21, [Optional] object o21,
                          [Optional] object w22, [Optional] object o22,
                          [Optional] object w23, [Optional] object o23,
                          [Optional] object w24, [Optional] object o24,
                          [Optional] object w25, [Optional] object o25,
                          [Optional] object w26, [Optional] object o26,
                          [Optional] object w27, [Optional] object o27,
                          [Optional] object w28, [Optional] object o28,
                          [Optional] object w29, [Optional] object o29,
                          [Optional] object w30, [Optional] object o30
    ) {
      return MIARA(Quelle, Maß,
                   w1, o1, w2, o2, w3, o3, w4, o4,
                   w5, o5, w6, o6, w7, o7, w8, o8,
                   w9, o9, w10, o10, w11, o11, w12, o12,
                   w13, o13, w14, o14, w15, o15, w16, o16,
                   w17, o17, w18, o18, w19, o19, w20, o20,
                   w21, o21, w22, o22, w23, o23, w24, o24, w25, o25,
                   w26, o26, w27, o27, w28, o28, w29, o29, w30, o30);
    }

    /// <summary>
    /// Same forwarding as KZAHL, but with thirty single element arguments passed to MIARAE.
    /// </summary>
    public object KZAHLE([Optional] object Quelle, // Source 
                        object Maß,
                          [Optional] object elem1, [Optional] object elem2, [Optional] object elem3, [Optional] object elem4, [Optional] object elem5,
                          [Optional] object elem6, [Optional] object elem7, [Optional] object elem8, [Optional] object elem9, [Optional] object elem10,
                          [Optional] object elem11, [Optional] object elem12, [Optional] object elem13, [Optional] object elem14, [Optional] object elem15,
                          [Optional] object elem16, [Optional] object elem17, [Optional] object elem18, [Optional] object elem19, [Optional] object elem20,
                          [Optional] object elem21, [Optional] object elem22, [Optional] object elem23, [Optional] object elem24, [Optional] object elem25,
                          [Optional] object elem26, [Optional] object elem27, [Optional] object elem28, [Optional] object elem29, [Optional] object elem30
    ) {
      return MIARAE(Quelle, Maß,
                   elem1, elem2, elem3, elem4, elem5,
                   elem6, elem7, elem8, elem9, elem10,
                   elem11, elem12, elem13, elem14, elem15,
                   elem16, elem17, elem18, elem19, elem20,
                   elem21, elem22, elem23, elem24, elem25,
                   elem26, elem27, elem28, elem29, elem30);
    }

    /// <summary>
    /// Same pairs as KZAHL, forwarded to MIARAX instead.
    /// </summary>
    public object KZAHLX([Optional] object Quelle, // Source 
                          object Maß,
                          [Optional] object w1, [Optional] object o1,
                          [Optional] object w2, [Optional] object o2,
                          [Optional] object w3, [Optional] object o3,
                          [Optional] object w4, [Optional] object o4,
                          [Optional] object w5, [Optional] object o5,
                          [Optional] object w6, [Optional] object o6,
                          [Optional] object w7, [Optional] object o7,
                          [Optional] object w8, [Optional] object o8,
                          [Optional] object w9, [Optional] object o9,
                          [Optional] object w10, [Optional] object o10,
                          [Optional] object w11, [Optional] object o11,
                          [Optional] object w12, [Optional] object o12,
                          [Optional] object w13, [Optional] object o13,
                          [Optional] object w14, [Optional] object o14,
                          [Optional] object w15, [Optional] object o15,
                          [Optional] object w16, [Optional] object o16,
                          [Optional] object w17, [Optional] object o17,
                          [Optional] object w18, [Optional] object o18,
                          [Optional] object w19, [Optional] object o19,
                          [Optional] object w20, [Optional] object o20,
                          [Optional] object w21, [Optional] object o21,
                          [Optional] object w22, [Optional] object o22,
                          [Optional] object w23, [Optional] object o23,
                          [Optional] object w24, [Optional] object o24,
                          [Optional] object w25, [Optional] object o25,
                          [Optional] object w26, [Optional] object o26,
                          [Optional] object w27, [Optional] object o27,
                          [Optional] object w28, [Optional] object o28,
                          [Optional] object w29, [Optional] object o29,
                          [Optional] object w30, [Optional] object o30
    ) {
      return MIARAX(Quelle, Maß,
                   w1, o1, w2, o2, w3, o3, w4, o4,
                   w5, o5, w6, o6, w7, o7, w8, o8,
                   w9, o9, w10, o10, w11, o11, w12, o12,
                   w13, o13, w14, o14, w15, o15, w16, o16,
                   w17, o17, w18, o18, w19, o19, w20, o20,
                   w21, o21, w22, o22, w23, o23, w24, o24, w25, o25,
                   w26, o26, w27, o27, w28, o28, w29, o29, w30, o30);
    }

    #endregion

    #region weitere

    [ComVisible(false)]
    public object XFILTER(object nazwa_filtru,
                          [Optional] object poziom,
                          [Optional] object przesuniecie,
                          [Optional] object separator) {
      return XFILTR(nazwa_filtru, poziom, przesuniecie, separator);
    }
    #endregion
    #endregion

  }
}
