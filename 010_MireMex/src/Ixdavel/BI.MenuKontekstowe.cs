/*
 * Extends BI with Excel-facing helpers. It turns shared-dimension filter values into comma-joined
 * id lists through a nested-join SQL query, and exposes three measure functions that forward to
 * ZMIARA. It publishes the formula argument separator and the list of callable function names, and
 * handles both context menus. PodlaczZdarzeniaMenuKontekstowego must run before any click reaches
 * the handlers: the cell menu drills an accounting formula into a new sheet, and the pivot menu
 * either repoints a pivot table's data source or opens the cell-selection window. ListaFunkcji and
 * the separator are computed on first read and cached in static fields.
 */
namespace Ixdavel
{
	using System;
    using System.Collections;
	using System.Data;
	using System.Drawing;
    using System.Runtime.InteropServices;
	using System.Windows.Forms;

    using ExcelConnector;

    using Lib;

    using MireMex;
    using MireMex.Dialogs;
    using MireMex.Funkcje;
    using MireMex.Managers;
    using MireMex.Model;
    using MireMex.Model.Struktura;
    using MireMex.Model.Zrodla;

    using Excel = ExcelConnector.ExcelConnector;

	public partial class BI
	{
        /// <summary>
        /// Pobiera wszystkie wartości ID-ków wymiarów dla pozycji wymiarów wspólnych  
        /// </summary>
        /// <param name="mz"></param>
        /// <param name="atrybutyWymiarow"></param>
        /// <param name="wymiary">tablica stringów z nazwami wymiarów</param>
        /// <param name="wartosci">tablica z parametrami (zakresy, jawne wartości), które zostały przekazane do funkcji ZMIARA</param>
        /// <param name="listaAtrybutow"></param>
        /// <returns>słownik, w którym kluczem jest nazwa atrybutu, np. klientid a dane to ids (o ile jawnie określono pozycję) w postaci klientid1,klientid2,...</returns>
        private System.Collections.Generic.Dictionary<string, string> ZgromadzIDyWymiarowWspolnychDlaMsAccess(ZrodloModel mz, AtrybutWymiaru[] atrybutyWymiarow, object[] wymiary, object[] wartosci, System.Collections.Generic.List<AtrybutWymiaru> listaAtrybutow)
        {
            // w słowniku dane będą w formie: słownik<wymiar, słownik<atrybut, wartościID>>
            System.Collections.Generic.Dictionary<MireMex.Model.Wymiar, System.Collections.Generic.Dictionary<AtrybutWymiaru, object[]>> atrybuty = new System.Collections.Generic.Dictionary<MireMex.Model.Wymiar, System.Collections.Generic.Dictionary<AtrybutWymiaru, object[]>>();
            // indeksDanych is one position shared by atrybutyWymiarow and wartosci, so wartosci[k]
            // is always read as the parameter value passed for attribute k.
            int indeksDanych = 0;
            // przepisanie wartości filtrowania na wymiary wspólne do słownika
            foreach (AtrybutWymiaru atrybutWymiaru in atrybutyWymiarow)
            {
                // A null entry ends the scan, so any attributes placed after the first null are
                // ignored even if they are non-null.
                if (atrybutWymiaru == null)
                    break;
                // The version attribute is skipped after indeksDanych is incremented, so its
                // value is consumed and every later attribute reads the value at its own
                // position in wartosci.
                if (atrybutWymiaru.NazwaSQL == "wersja") 
                {
                    indeksDanych++;
                    continue;
                }
                
                // Only attributes of shared dimensions are collected, grouped by their dimension;
                // all other attributes just advance the index.
                if (atrybutWymiaru.Wymiar.Wspolny)
                {
                    // jak nie mam wymiaru wspólnego z atrybutami do słownika to daje
                    if (!atrybuty.ContainsKey(atrybutWymiaru.Wymiar))
                        atrybuty.Add(atrybutWymiaru.Wymiar, new System.Collections.Generic.Dictionary<AtrybutWymiaru, object[]>());

                    // Each entry stores the attribute's value type and the parameter value
                    // resolved by the connector, and the pair is later turned into a SQL literal.
                    // atrybutyWymiarow[indeksDanych] is the current attribute itself. Listing the
                    // same attribute twice makes Dictionary.Add throw an ArgumentException.
                    atrybuty[atrybutWymiaru.Wymiar].Add(atrybutWymiaru, new object[] { atrybutyWymiarow[indeksDanych].TypWartosci, ModulStartowy.Connector.PodajWartoscParametru(wartosci[indeksDanych]) });   
                }
                // The index advances for every attribute, shared or not, to keep the
                // positions of atrybutyWymiarow and wartosci in step.
                indeksDanych++;
            }

            // słownik, w którym podam, np. filtr na Klient = 1, Klient = 2 jak znajdę odpowiadające im ID-ki to razem zrobię z nich ciąg ID-ków w postaci: 1,2,9 itd.
            System.Collections.Generic.Dictionary<string, string> ids = new System.Collections.Generic.Dictionary<string, string>(); 
            
            // With no shared-dimension filters, or when the server is neither connected nor
            // connectable, the empty dictionary is returned and no query runs.
            if(atrybuty.Count > 0)
                // jeśli mam otwarte połączenie z serwerem to znajduję ID-ki
                if (mz.SerwerDanych.Polaczony("MireMex") || mz.SerwerDanych.Polacz("MireMex"))
                {
                    System.Text.StringBuilder sb;

                    foreach (Wymiar wymiar in atrybuty.Keys)
                    {
                        sb = new System.Text.StringBuilder();

                        // The innermost table of the join is the dimension attribute's own table,
                        // named with the _ww_ prefix followed by the attribute's SQL name.
                        sb.Append(" ([_ww_" + wymiar.AtrybutWymiaru.NazwaSQL + "]) ");

                        AtrybutWymiaru atrybutPodrzedny = wymiar.AtrybutWymiaru.AtrybutPodrzedny;
                        // Walks down the child chain, wrapping the join built so far in a new
                        // parenthesized INNER JOIN at each step; this is the nesting form Access
                        // needs for more than two tables. Example with attribute A whose children
                        // are B, then C: after B the text is ([_ww_B] INNER JOIN ([_ww_A]) ON
                        // [_ww_A].[id] = [_ww_B].[_A_id]). After C, that whole text is wrapped
                        // again with ON [_ww_B].[id] = [_ww_C].[_B_id].
                        while (atrybutPodrzedny != null)
                        {
                            sb.Insert(0, " ([_ww_" + atrybutPodrzedny.NazwaSQL + "] INNER JOIN ");
                            // The child table joins through a column named _<parent>_id to the
                            // parent's id column. The parent name comes from AtrybutNadrzedny, not
                            // from the previous loop variable.
                            sb.AppendFormat(" ON [_ww_{0}].[id] = [_ww_{1}].[_{0}_id]) ", atrybutPodrzedny.AtrybutNadrzedny.NazwaSQL, atrybutPodrzedny.NazwaSQL);
                            
                            atrybutPodrzedny = atrybutPodrzedny.AtrybutPodrzedny;    
                        }

                        // Only ids from the Leaf attribute's table are selected, so the result
                        // lists leaf-level rows that satisfy all the filters.
                        sb.Insert(0, "select [_ww_" + wymiar.Leaf.NazwaSQL + "].[id] from ");

                        // The always-true 1 = 1 lets every filter below be appended in the same
                        // way, with a leading and.
                        sb.Append(" where 1 = 1 ");
                        
                        foreach (AtrybutWymiaru atrybut in atrybuty[wymiar].Keys)
                        {
                            object[] dane = atrybuty[wymiar][atrybut];

                            // Filters on one dimension are combined with and. Each one compares
                            // that attribute table's wartosc column to a literal built from the
                            // stored type and value.
                            sb.AppendFormat(" and [_ww_{0}].[wartosc] = {1} ", atrybut.NazwaSQL, KonwertujWartoscWzgledemTypu((TypWartosci)dane[0], dane[1]));
                        }

                        DataSet ds = mz.SerwerDanych.ExecuteQuery(sb.ToString());

                        sb = new System.Text.StringBuilder();
                        // A null result, or a result with no tables, leaves an empty string.
                        // Otherwise the rows are joined with commas, so ids 1, 2 and 9 give 1,2,9.
                        if (ds != null && ds.Tables.Count > 0)
                        {
                            // zlepę w postaci: 1,2,9 itd.
                            foreach(DataRow row in ds.Tables[0].Rows)
                                sb.Append((sb.Length > 0 ? "," : "") + Conv.ToString(row["id"]));
                        }
                        // The key is the leaf attribute's SQL name, so two dimensions with the
                        // same leaf name would make Add throw. A dimension with no matching rows
                        // still gets an entry holding an empty string.
                        ids.Add(wymiar.Leaf.NazwaSQL, sb.ToString());
                    }
                }

            return ids;
        }
		
		#region Funkcje

        /// <summary>
        /// Passes all 63 arguments unchanged to ZMIARA, so its result is exactly ZMIARA's for the
        /// same arguments. Because it is public and not marked ComVisible(false), its lowercased
        /// name also appears in ListaFunkcji.
        /// </summary>
        public object OMIARA([Optional] object Quelle, object Maß, object Geschäftsmodellobjekt,
			[Optional] object w1, [Optional] object o1, [Optional] object w2, [Optional] object o2, [Optional] object w3, [Optional] object o3, [Optional] object w4, [Optional] object o4, [Optional] object w5, [Optional] object o5, [Optional] object w6, [Optional] object o6,
			[Optional] object w7, [Optional] object o7, [Optional] object w8, [Optional] object o8, [Optional] object w9, [Optional] object o9, [Optional] object w10, [Optional] object o10, [Optional] object w11, [Optional] object o11, [Optional] object w12, [Optional] object o12, [Optional] object w13, [Optional] object o13, [Optional] object w14, [Optional] object o14, [Optional] object w15, [Optional] object o15,
			[Optional] object w16, [Optional] object o16, [Optional] object w17, [Optional] object o17, [Optional] object w18, [Optional] object o18, [Optional] object w19, [Optional] object o19, [Optional] object w20, [Optional] object o20, [Optional] object w21, [Optional] object o21, [Optional] object w22, [Optional] object o22, [Optional] object w23, [Optional] object o23, [Optional] object w24, [Optional] object o24,
			[Optional] object w25, [Optional] object o25, [Optional] object w26, [Optional] object o26, [Optional] object w27, [Optional] object o27, [Optional] object w28, [Optional] object o28, [Optional] object w29, [Optional] object o29, [Optional] object w30, [Optional] object o30)
			{
				return ZMIARA(Quelle, Maß, Geschäftsmodellobjekt, w1, o1, w2, o2, w3, o3, w4, o4, w5, o5, w6, o6, w7, o7, w8, o8, w9, o9, w10, o10, w11, o11, w12, o12, w13, o13, w14, o14, w15, o15,
					w16, o16, w17, o17, w18, o18, w19, o19, w20, o20, w21, o21, w22, o22, w23, o23, w24, o24, w25, o25, w26, o26, w27, o27, w28, o28, w29, o29, w30, o30);
			}
		
		/// <summary>
		/// Same forwarding as OMIARA: every argument goes to ZMIARA unchanged and in the same
		/// order.
		/// </summary>
		public object ZKZAHL([Optional] object Quelle, object Maß, object Geschäftsmodellobjekt,
			[Optional] object w1, [Optional] object o1, [Optional] object w2, [Optional] object o2, [Optional] object w3, [Optional] object o3, [Optional] object w4, [Optional] object o4, [Optional] object w5, [Optional] object o5, [Optional] object w6, [Optional] object o6,
			[Optional] object w7, [Optional] object o7, [Optional] object w8, [Optional] object o8, [Optional] object w9, [Optional] object o9, [Optional] object w10, [Optional] object o10, [Optional] object w11, [Optional] object o11, [Optional] object w12, [Optional] object o12, [Optional] object w13, [Optional] object o13, [Optional] object w14, [Optional] object o14, [Optional] object w15, [Optional] object o15,
			[Optional] object w16, [Optional] object o16, [Optional] object w17, [Optional] object o17, [Optional] object w18, [Optional] object o18, [Optional] object w19, [Optional] object o19, [Optional] object w20, [Optional] object o20, [Optional] object w21, [Optional] object o21, [Optional] object w22, [Optional] object o22, [Optional] object w23, [Optional] object o23, [Optional] object w24, [Optional] object o24,
			[Optional] object w25, [Optional] object o25, [Optional] object w26, [Optional] object o26, [Optional] object w27, [Optional] object o27, [Optional] object w28, [Optional] object o28, [Optional] object w29, [Optional] object o29, [Optional] object w30, [Optional] object o30)
			{
				return ZMIARA(Quelle, Maß, Geschäftsmodellobjekt, w1, o1, w2, o2, w3, o3, w4, o4, w5, o5, w6, o6, w7, o7, w8, o8, w9, o9, w10, o10, w11, o11, w12, o12, w13, o13, w14, o14, w15, o15,
					w16, o16, w17, o17, w18, o18, w19, o19, w20, o20, w21, o21, w22, o22, w23, o23, w24, o24, w25, o25, w26, o26, w27, o27, w28, o28, w29, o29, w30, o30);
			}
		
		/// <summary>
		/// Third forwarder with the identical signature. Because the arguments are passed by
		/// position, any change to ZMIARA's parameter list must be repeated in all three
		/// forwarders.
		/// </summary>
		public object OKZAHL([Optional] object Quelle, object Maß, object Geschäftsmodellobjekt,
			[Optional] object w1, [Optional] object o1, [Optional] object w2, [Optional] object o2, [Optional] object w3, [Optional] object o3, [Optional] object w4, [Optional] object o4, [Optional] object w5, [Optional] object o5, [Optional] object w6, [Optional] object o6,
			[Optional] object w7, [Optional] object o7, [Optional] object w8, [Optional] object o8, [Optional] object w9, [Optional] object o9, [Optional] object w10, [Optional] object o10, [Optional] object w11, [Optional] object o11, [Optional] object w12, [Optional] object o12, [Optional] object w13, [Optional] object o13, [Optional] object w14, [Optional] object o14, [Optional] object w15, [Optional] object o15,
			[Optional] object w16, [Optional] object o16, [Optional] object w17, [Optional] object o17, [Optional] object w18, [Optional] object o18, [Optional] object w19, [Optional] object o19, [Optional] object w20, [Optional] object o20, [Optional] object w21, [Optional] object o21, [Optional] object w22, [Optional] object o22, [Optional] object w23, [Optional] object o23, [Optional] object w24, [Optional] object o24,
			[Optional] object w25, [Optional] object o25, [Optional] object w26, [Optional] object o26, [Optional] object w27, [Optional] object o27, [Optional] object w28, [Optional] object o28, [Optional] object w29, [Optional] object o29, [Optional] object w30, [Optional] object o30)
			{
				return ZMIARA(Quelle, Maß, Geschäftsmodellobjekt, w1, o1, w2, o2, w3, o3, w4, o4, w5, o5, w6, o6, w7, o7, w8, o8, w9, o9, w10, o10, w11, o11, w12, o12, w13, o13, w14, o14, w15, o15,
					w16, o16, w17, o17, w18, o18, w19, o19, w20, o20, w21, o21, w22, o22, w23, o23, w24, o24, w25, o25, w26, o26, w27, o27, w28, o28, w29, o29, w30, o30);
			}

        #region funkcje

        /// <summary>Określa separator parametrów formuły</summary>
        public static char SEPARATOR_PARAMETROW_FORMULY
        {
            get
            {
                // The result is computed once and kept in separator_parametrow_formuly, where the
                // null character means it has not been computed yet.
                if (separator_parametrow_formuly == '\0')
                {
                    // Clears cached culture data so that regional settings changed since the
                    // process started are read again.
                    System.Threading.Thread.CurrentThread.CurrentCulture.ClearCachedData();

                    // A fresh thread starts with the process default culture rather than any
                    // culture set on the calling thread, so reading it there yields the user's
                    // regional settings. Join blocks until the thread has filled state.Result.
                    System.Threading.Thread t = new System.Threading.Thread(delegate(object s)
                    {
                        ((State)s).Result = System.Threading.Thread.CurrentThread.CurrentCulture;
                    });
                    State state = new State();
                    t.Start(state);
                    t.Join();
                    System.Globalization.CultureInfo ci = state.Result;

                    // A comma is chosen only when the list separator is a comma and the decimal
                    // separator is a period; any other combination gives a semicolon. Example:
                    // list separator , with decimal . gives ,; list separator ; with decimal ,
                    // gives ;.
                    separator_parametrow_formuly = ci.TextInfo.ListSeparator == "," && ci.NumberFormat.NumberDecimalSeparator == "." ? ',' : ';';
                }

                return separator_parametrow_formuly;
            }
        }

        public static System.Collections.Generic.List<string> ListaFunkcji
        {
            get
            {
                // Built on the first read by PobierzListeFunkcji and reused on every later read.
                if (listaFunkcji == null)
                    PobierzListeFunkcji();

                return listaFunkcji;
            }
        }

        /// <summary>
        /// Pobiera całą listę publicznych metod z przestrzeni Ixdavel.BI
        /// </summary>
        private static void PobierzListeFunkcji()
        {
            listaFunkcji = new System.Collections.Generic.List<string>();
            // An instance is created only to obtain its runtime type.
            BI bi = new BI();

            System.Type biType = bi.GetType();

            // GetMethods returns the public instance and static methods, including inherited
            // methods and property accessors.
            System.Reflection.MethodInfo[] methodsInfo = biType.GetMethods();

            if (methodsInfo != null)
                foreach (System.Reflection.MethodInfo methodInfo in methodsInfo)
                {
                    if (methodInfo == null)
                        continue;

                    // Names starting with get in any letter case are excluded, which drops
                    // property getters such as get_ListaFunkcji as well as GetType and
                    // GetHashCode. The two registration methods are excluded by name.
                    if (!methodInfo.IsPublic || methodInfo.IsConstructor || methodInfo.Name.StartsWith("get", System.StringComparison.InvariantCultureIgnoreCase) || methodInfo.Name == "RegisterFunction" || methodInfo.Name == "UnregisterFunction")
                        continue;

                    // A method is kept unless one of its attributes is ComVisible(false), which
                    // hides PodlaczZdarzeniaMenuKontekstowego and
                    // PobierzDaneZTabeliPrzestawnejDlaMiaraD. Names are stored lowercased, and
                    // overloaded methods add the same name more than once.
                    bool dodaj = true;
                    object[] atrybuty = methodInfo.GetCustomAttributes(true);
                    foreach (object atrybut in atrybuty)
                    {
                        if (!(atrybut is System.Attribute))
                            continue;

                        System.Attribute att = (System.Attribute)atrybut;

                        // odrzucam wszystkie po takim atrybucie określającym widzialnośc dla kom
                        if (att is System.Runtime.InteropServices.ComVisibleAttribute && !((System.Runtime.InteropServices.ComVisibleAttribute)att).Value)
                            dodaj = false;
                    }

                    // nie dodaje jeśli ma widzialnosc dla COM ustawioną na FALSE
                    if(dodaj)
                        listaFunkcji.Add(methodInfo.Name.ToLower());
                }
        }

        /// <summary>
        /// Subscribes both menu handlers to the connector's events. Calling it twice subscribes
        /// them twice, and each click is then handled twice. ComVisible(false) keeps it out of
        /// ListaFunkcji.
        /// </summary>
        [ComVisible(false)]
        public void PodlaczZdarzeniaMenuKontekstowego()
        {
            ModulStartowy.Connector.OnMenuItemCellClick += new Excel.OnMenuItemCellClickDelegate(Connector_OnMenuItemCellClick);
            ModulStartowy.Connector.OnPivotMenuItemCellClick += new Excel.OnPivotMenuItemCellClickDelegate(Connector_OnPivotMenuItemCellClick);
        }

        /// <summary>
        /// Dispatches on the tag of the clicked menu control. Only FKDrill has an action; any other
        /// tag shows a warning.
        /// </summary>
        private void Connector_OnMenuItemCellClick(object Ctrl, ref bool CancelDefault)
        {
            string tagCommand = ModulStartowy.Connector.Funkcje_PobierzTagObiektu(Ctrl);

            switch (tagCommand)
            {
                case "FKDrill":
                    // Nothing happens while a cell is being edited.
                    if (!ModulStartowy.Connector.IsInEditMode())
                    {
                        object oWb = ModulStartowy.Connector.GetActiveWorkBook();
                        object oRg = ModulStartowy.Connector.GetActiveRange();
                        object formula = ModulStartowy.Connector.GetRangeFormula(oRg);
                        ExcelArea excelArea = ModulStartowy.Connector.GetExcelAreaByRange(oRg, null);

                        // When the active cell holds an accounting-function formula, that same
                        // formula text is written back to the cell's address before the FKDrill
                        // state is checked.
                        if (formula != null && Conv.CzyFunkcjaKsiegowa(formula.ToString()))
                        {
                            string formulaText = formula.ToString();
                            ModulStartowy.Connector.SetFormula(oWb, excelArea.AsExcelAddress, formulaText);
                        }

                        // The drill reads static state of Ixdavel.FKDrill (formula, year, month,
                        // where conditions). After OK, fka.Miesiace and fka.ZgodnieZFormulaFK
                        // decide which months and transactions the query covers.
                        if (Ixdavel.FKDrill.Correct())
                        {
                            ParametryDrilowaniaFK fka = new ParametryDrilowaniaFK(Ixdavel.FKDrill.Formula, Ixdavel.FKDrill.Rok, Ixdavel.FKDrill.Miesiac, Ixdavel.FKDrill.ListaWarunkowWhere);
                            if (fka.ShowDialog() == DialogResult.OK)
                            {
                                int i = 1;
                                bool nieListyJest = true;
                                string nowyArkusz = null;

                                // The sheet list is read once, before the loop; the loop only
                                // checks candidate names against it.
                                System.Collections.Generic.List<object> arkusze = ModulStartowy.Connector.GetWorksheets(oWb);
                                // Tries suffix numbers 1, 2, 3 and so on until the candidate name
                                // matches no existing sheet.
                                while (nieListyJest)
                                {
                                    nowyArkusz = " - " + Lang.GetMsg("transakcje") + " " + i;
                                    // Keeps the name within Excel's 31-character sheet-name limit
                                    // by shortening FKDrill.Name. Example: a 12-character suffix
                                    // with a 25-character name totals 37, so the name is cut to 18
                                    // characters and the sheet name has 30.
                                    if (Ixdavel.FKDrill.Name.Length + nowyArkusz.Length < 31)
                                        nowyArkusz = Ixdavel.FKDrill.Name + nowyArkusz;
                                    else
                                        nowyArkusz = Ixdavel.FKDrill.Name.Substring(0, 30 - nowyArkusz.Length) + nowyArkusz;

                                    nieListyJest = false;

                                    foreach (object arkusz in arkusze)
                                        if (ModulStartowy.Connector.GetWorkSheetName(arkusz) == nowyArkusz)
                                            nieListyJest = true;

                                    i++;
                                }

                                #region dodawanie nowego arkusza, nadawanie mu formatowania i kilka innych informacji pomocnych w odtworzeniu treści

                                // The new sheet is named before any value is written, because
                                // every address below refers to the sheet by nowyArkusz.
                                object oNewWs = ModulStartowy.Connector.AddWorksheet(oWb);
                                ModulStartowy.Connector.SetWorkSheetName(oNewWs, nowyArkusz);
                                string sql = Ixdavel.FKDrill.ZbudujZapytanieSQL(fka.Miesiace, fka.ZgodnieZFormulaFK);

                                // Rows 1 to 5 hold label and value pairs in columns 1 and 2,
                                // recording the source name, formula, year, months and transaction
                                // mode.
                                ModulStartowy.Connector.SetValue(oWb, new ExcelAddress(ModulStartowy.Connector.RCNames, nowyArkusz, 1, 1), Lang.GetMsg("NaglowekNazwaZrodlaFK"));
                                ModulStartowy.Connector.SetValue(oWb, new ExcelAddress(ModulStartowy.Connector.RCNames, nowyArkusz, 1, 2), Ixdavel.FKDrill.Name);
                                ModulStartowy.Connector.SetValue(oWb, new ExcelAddress(ModulStartowy.Connector.RCNames, nowyArkusz, 2, 1), Lang.GetMsg("NaglowekFormulaKsiegowa"));
                                ModulStartowy.Connector.SetValue(oWb, new ExcelAddress(ModulStartowy.Connector.RCNames, nowyArkusz, 2, 2), Ixdavel.FKDrill.Formula);
                                ModulStartowy.Connector.SetValue(oWb, new ExcelAddress(ModulStartowy.Connector.RCNames, nowyArkusz, 3, 1), Lang.GetMsg("NaglowekRok"));
                                ModulStartowy.Connector.SetValue(oWb, new ExcelAddress(ModulStartowy.Connector.RCNames, nowyArkusz, 3, 2), Ixdavel.FKDrill.Rok.ToString());

                                string msc = "";
                                // Months become two-digit, comma-separated text: 1 and 12 give
                                // 01,12.
                                foreach (int miesiac in fka.Miesiace)
                                    msc += (msc == "" ? "" : ",") + (miesiac < 10 ? "0" : "") + miesiac;

                                ModulStartowy.Connector.SetValue(oWb, new ExcelAddress(ModulStartowy.Connector.RCNames, nowyArkusz, 4, 1), Lang.GetMsg("NaglowekMiesiace"));
                                ModulStartowy.Connector.SetValue(oWb, new ExcelAddress(ModulStartowy.Connector.RCNames, nowyArkusz, 4, 2), msc);
                                ModulStartowy.Connector.SetValue(oWb, new ExcelAddress(ModulStartowy.Connector.RCNames, nowyArkusz, 5, 1), Lang.GetMsg("NaglowekTransakcje"));
                                ModulStartowy.Connector.SetValue(oWb, new ExcelAddress(ModulStartowy.Connector.RCNames, nowyArkusz, 5, 2), fka.ZgodnieZFormulaFK ? Lang.GetMsg("TransakcjeTylkoZgodne") : Lang.GetMsg("TransakcjeWszystkie"));

                                // The transaction table starts at row 7, column 1, leaving row 6
                                // empty below the header block. It uses FKDrill's connection and
                                // the SQL built for the chosen months.
                                ModulStartowy.Connector.WstawTabelePlaska(oNewWs, new ExcelAddress(ModulStartowy.Connector.RCNames, nowyArkusz, 7, 1), Ixdavel.FKDrill.Connection, sql);

                                #endregion

                            }
                        }
                    }
                    break;
                default:
                    Lib.Komunikaty.ShowWarning("Zdarzenie Connector_OnMenuItemCellClick", "Brak definicji zdarzenia w metodzie 'Connector_OnMenuItemCellClick'");
                    break;
            }
        }

        /// <summary>
        /// Handles the pivot context menu. Any exception in the steps below is caught and reported
        /// as an error message.
        /// </summary>
        private void Connector_OnPivotMenuItemCellClick(object Ctrl, ref bool CancelDefault)
        {
            try
            {
                string tagCommand = ModulStartowy.Connector.Funkcje_PobierzTagObiektu(Ctrl);
                // ZmienZrodlo repoints the pivot table under the active cell to a source chosen in
                // a dialog; every other tag opens the cell-selection window.
                if (tagCommand == "ZmienZrodlo")
                {
                    WyborZrodlaDanychProsty approvalDialog = new WyborZrodlaDanychProsty();
                    if (approvalDialog.ShowDialog() == DialogResult.OK)
                    {
                        IZrodlo zrodlo = approvalDialog.Zrodlo;
                        if (zrodlo != null)
                        {
                            #region zmiana źródła bieżącej tabeli przestawnej           

                            object oWb = ModulStartowy.Connector.GetActiveWorkBook();
                            object oRg = ModulStartowy.Connector.GetActiveRange();
                            // The pivot table is read through reflection. If the active cell is
                            // not inside one, ptName stays null and nothing is changed.
                            object pivotTable = Lib.Reflection.GetProperty(oRg, "PivotTable");
                            // The pivot's Tag serves as its name when looking up the workbook's
                            // stored pivot information.
                            string ptName = pivotTable == null ? null : Lib.Reflection.GetProperty(pivotTable, "Tag").ToString();
                            if (ptName != null)
                            {
                                InformacjaOTabeliPrzestawnej info = ModulStartowy.Connector.PobierzTabelePrzestawnaSkoroszytu(oWb, ptName);
                                // OLAP, local cube and model sources get an OLEDB; prefix on the
                                // connection string, while SQL Server and Access sources use the
                                // string as is. The Tag becomes OLAP|, SQL| or MODEL| followed by
                                // the source name. Other source types leave info unchanged, but it
                                // is still passed to the update.
                                switch (zrodlo.TypZrodla)
                                {
                                    case TypZrodla.AnalysisServices:
                                    case TypZrodla.LocalCube:
                                        info.ConnectionString = "OLEDB;" + zrodlo.ConnectionString;
                                        info.CommandText = zrodlo.ObiektDanych;
                                        info.Tag = "OLAP|" + zrodlo.NazwaZrodla;
                                        break;
                                    case TypZrodla.MsSQL:
                                    case TypZrodla.MsAccess:
                                        info.ConnectionString = zrodlo.ConnectionString;
                                        info.CommandText = zrodlo.ObiektDanych;
                                        info.Tag = "SQL|" + zrodlo.NazwaZrodla;
                                        break;
                                    case TypZrodla.Model:
                                        info.ConnectionString = "OLEDB;" + zrodlo.ConnectionString;
                                        info.CommandText = zrodlo.ObiektDanych;
                                        info.Tag = "MODEL|" + zrodlo.NazwaZrodla;
                                        break;
                                }
                                // The update takes a list, so the single changed pivot is wrapped
                                // in a one-item list.
                                ModulStartowy.Connector.AktualizujTabelePrzestawneSkoroszytu(oWb, new System.Collections.Generic.List<InformacjaOTabeliPrzestawnej>(new[] { info}));
                            }

                            #endregion
                        }
                    }
                }
                else
                {
                    System.Collections.ArrayList zaznaczone = new System.Collections.ArrayList();
                    // The selected cells are collected before the window opens and are handed to
                    // it, together with the clicked tag as the operation.
                    ModulStartowy.Connector.WezDoRaportuPobierzZaznaczoneKomorki(out zaznaczone);
                    WyborKomorki wk = new WyborKomorki();
                    wk.RodzajOperacji = tagCommand;
                    wk.Zaznaczone = zaznaczone;
                    // The window starts with the configured default measure at the configured
                    // screen position. Show opens it without blocking the handler.
                    wk.WybranaFormula = MenadzerKonfiguracji.Instance.Consts.DomyslnaMiara;
                    wk.OknoLocation = new Point(MenadzerKonfiguracji.Instance.Consts.OknoWybierzKomorkeX, MenadzerKonfiguracji.Instance.Consts.OknoWybierzKomorkeY);
                    wk.Show();
                }
            }
            catch (System.Exception ex) { Lib.Komunikaty.ShowError(Lang.GetMsg("WystapilBladPodczasPobieraniaDanychDoRaportu"), ex); }
        }

        /// <summary>
        /// Inserts a measure formula for each selected pivot cell, built from that cell's pivot
        /// conditions and the workbook's data source.
        /// </summary>
        [ComVisible(false)]
        public static void PobierzDaneZTabeliPrzestawnejDlaMiaraD(object oAdres, System.Collections.ArrayList aZaznaczone)
        {
            string miaraD = "MIARAD";

            // The function name depends on the configured language: KZAHLD for German, MIARAD
            // otherwise. Here it appears only in the message shown when the workbook has no known
            // source.
            switch (MenadzerKonfiguracji.Instance.Consts.Jezyk)
            {
                case Lib.MenadzerJezykow.Lang.de:
                    miaraD = "KZAHLD";
                    break;
                default:
                    miaraD = "MIARAD";
                    break;
            }
            foreach (object objeto in aZaznaczone)
            {
                // Each selected item is cast to ExcelRange, so any item of another type makes the
                // cast throw.
                ExcelRange oRange = (ExcelRange)objeto;

                System.Collections.Generic.List<string> warunki = new System.Collections.Generic.List<string>();
                System.Collections.Generic.List<string> filtry = new System.Collections.Generic.List<string>();

                string skoroszyt = "", arkusz = "";

                // Fills in the workbook name, sheet name and list of conditions that describe the
                // pivot cell.
                ModulStartowy.Connector.WezDoRaportu(oRange.oRange, ref skoroszyt, ref arkusz, ref warunki);

                filtry = WezDoRaportuUsunNadmiaroweWarunki(warunki);

                // The data source is looked up by the workbook name returned above.
                MireMex.Model.Zrodla.IZrodlo zrodlo = MenadzerKonfiguracji.Instance.PobierzZrodloSkoroszytu(skoroszyt);

                if (zrodlo == null)
                    Lib.Komunikaty.ShowInfo(Lang.GetMsg("WezDoRaportu"),
                                            Lang.GetMsg("TabelaPrzestawnaNiePochodziZeZrodlaOLAP", miaraD));
                else if (skoroszyt != null && skoroszyt.Trim().Length > 0)
                {
                    string wymiarWymagany;
                    // Only OLAP, local cube and model sources produce a formula; cells from other
                    // source types are skipped without any message.
                    if (zrodlo.TypZrodla == TypZrodla.LocalCube || zrodlo.TypZrodla == TypZrodla.AnalysisServices || zrodlo.TypZrodla == TypZrodla.Model)
                    {
                        // SprawdzWymiarObiektWymiaru runs first and may change filtry through ref,
                        // so the correction and the formula building both see its result.
                        SprawdzWymiarObiektWymiaru(zrodlo, ref filtry, out wymiarWymagany, false);
                        filtry = WezDoRaportuPoprawWarunki(filtry);
                        string formulaMiara = WezDoRaportuPrzygotujFormuleMiaraD(skoroszyt, arkusz, filtry);
                        // The formula is placed using oAdres together with the range's
                        // iRowPoPrzesunieciu and iColumnPoPrzesunieciu values.
                        ModulStartowy.Connector.WezDoRaportuWstawFormuleMiara(formulaMiara, oAdres, oRange.iRowPoPrzesunieciu, oRange.iColumnPoPrzesunieciu);
                    }
                }
            }
        }
        #endregion

        #endregion
    }
}
