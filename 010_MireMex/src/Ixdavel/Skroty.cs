/*
 * Exposes keyboard shortcut actions through a COM-visible singleton with one public method per
 * shortcut. Each method returns null after either calling a ModulStartowy menu action (several
 * only when a license feature flag is set) or doing the work itself. The three recalculation
 * shortcuts go through a PrepareJob method that refuses to start while
 * MenadzerPolaczen.Instance.TrwaPrzeliczanie is set, raises that flag, refreshes the ribbon and
 * runs the matching Job on a new thread. Each Job clears a buffer, recalculates sheets in manual
 * calculation mode, calls Przeliczanie.OdswiezBufor and, when it returns true, recalculates again.
 * It then refreshes pivot tables, closes connections and clears the flag in finally, while the
 * calculatedWorksheets field, filled by OnSheetCalculate handlers, lets already calculated sheets
 * be skipped. CTRL_SHIFT_Q rewrites workbook formulas in place, and the static COM functions add
 * and remove registry keys under the class CLSID.
 */
namespace Ixdavel
{
    using Lib;
    using System;
    using System.Collections.Generic;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;
    using Aga.Controls.Tree.NodeControls;
    using MireMex;
    using MireMex.Managers;
    using Serwery;

    /// <summary>
    /// Klasa z metodami dla dodatkowych skrótów klawiaturowych.
    /// </summary>
    /// <remarks>
    /// DODAWANIE NOWEGO SKRÓTU:
    /// Dodaj metodę w tej klasie i rejestrację skrótu w metodzie RejestrujSkroty w module startowym.
    /// </remarks>
    [ComVisible(true)]
    [GuidAttribute("EEAF6F60-C1E1-11DD-AD8B-0800200C9A66")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class Skroty : MireMex.Managers.MultilangClass
    {
        /// <summary>
        /// Backing field for Instance; stays null until the first read of the property.
        /// </summary>
        private static Skroty instance = null;

        /// <summary>
        /// Lazily created shared instance with no locking, so the first access creates it and later
        /// reads return the same object.
        /// </summary>
        public static Skroty Instance
        {
            get
            {
                if (instance == null)
                    instance = new Skroty();
                return instance;
            }
        }

        #region Konstruktor

        /// <summary>
        /// COM creation needs a public parameterless constructor, so instances can also exist apart
        /// from the one held by Instance; the class keeps no per-instance state except
        /// calculatedWorksheets.
        /// </summary>
        public Skroty()
        {
        }

        #endregion

        #region Metody

        /// <summary>
        /// Opens the configuration action, passing true to it; like every shortcut here it returns
        /// null rather than a string value.
        /// </summary>
        public string BLANK_F3()
        {
            ModulStartowy.MenuItemClick_Konfiguracja(true);
            return null;
        }

        public string ALT_F3()
        {
            // Forwards directly to the workbook properties action with no license or state check.
            ModulStartowy.MenuItemClick_WlasciwosciSkoroszytu();
            return null;
        }

        public string CTRL_D()
        {
            // Forwards directly to the data sources action.
            ModulStartowy.MenuItemClick_Zrodla();
            return null;
        }

        public string CTRL_SHIFT_I()
        {
            // Forwards directly to the filters bar action.
            ModulStartowy.MenuItemClick_FiltryBelka();
            return null;
        }

        public string CTRL_U()
        {
            // With the publish feature switched off in the current license the shortcut does
            // nothing and returns null, with no message to the user.
            if (!Licencja.MenadzerLicencji.Instance.Licencja.FeaturePublikuj)
                return null;
            ModulStartowy.MenuItemClick_Publikuj();
            return null;
        }

        public string CTRL_SHIFT_A()
        {
            // Passes false, so the busy check in CTRL_SHIFT_A_PrepareJob applies and a second
            // press during a running recalculation is ignored.
            return CTRL_SHIFT_A_PrepareJob(false);
        }

        public string CTRL_SHIFT_A_PrepareJob(bool pominSprawdzenieCzyTrwaPrzeliczanie)
        {
            // The parameter lets a caller bypass the busy check and start a job even while
            // TrwaPrzeliczanie is set; without it a shortcut pressed during a run is dropped.
            if (MenadzerPolaczen.Instance.TrwaPrzeliczanie && !pominSprawdzenieCzyTrwaPrzeliczanie)
                return null;
            // The flag is raised before the thread starts so a second call arriving in the
            // meantime already sees it; the job clears it in its finally block.
            MenadzerPolaczen.Instance.TrwaPrzeliczanie = true;
            // The ribbon is refreshed after the flag change so the ribbon shows the running state
            // before the job begins.
            ModulStartowy.RibbonRefresh();
            // CTRL_SHIFT_A_Job runs on a separate thread, so this method returns null at once
            // while recalculation continues in the background.
            System.Threading.Thread work = new System.Threading.Thread(new System.Threading.ThreadStart(this.CTRL_SHIFT_A_Job));
            work.Start();
            return null;
        }

        public string CTRL_F9()
        {
            // Same pattern as CTRL_SHIFT_A: false keeps the busy check active.
            return CTRL_F9_PrepareJob(false);
        }

        public string CTRL_F9_PrepareJob(bool pominSprawdzenieCzyTrwaPrzeliczanie)
        {
            // Same guard as in CTRL_SHIFT_A_PrepareJob; only the job started differs, here
            // CTRL_F9_Job for the active workbook.
            if (MenadzerPolaczen.Instance.TrwaPrzeliczanie && !pominSprawdzenieCzyTrwaPrzeliczanie)
                return null;
            // Raised before starting the thread; cleared by CTRL_F9_Job in finally, including when
            // the job throws.
            MenadzerPolaczen.Instance.TrwaPrzeliczanie = true;
            ModulStartowy.RibbonRefresh();
            // The thread runs CTRL_F9_Job; the caller gets null immediately.
            System.Threading.Thread work = new System.Threading.Thread(new System.Threading.ThreadStart(this.CTRL_F9_Job));
            work.Start();
            return null;
        }

        public string CTRL_SHIFT_F9()
        {
            // Passes false so a press during a running recalculation does nothing.
            return CTRL_SHIFT_F9_PrepareJob(false);
        }

        public string CTRL_SHIFT_F9_PrepareJob(bool pominSprawdzenieCzyTrwaPrzeliczanie)
        {
            // Same guard as the other PrepareJob methods; the job started is CTRL_SHIFT_F9_Job,
            // which works on the active worksheet only.
            if (MenadzerPolaczen.Instance.TrwaPrzeliczanie && !pominSprawdzenieCzyTrwaPrzeliczanie)
                return null;
            // Flag set here and cleared by CTRL_SHIFT_F9_Job in finally.
            MenadzerPolaczen.Instance.TrwaPrzeliczanie = true;
            ModulStartowy.RibbonRefresh();
            // Runs the single-sheet job on its own thread and returns null at once.
            System.Threading.Thread work = new System.Threading.Thread(new System.Threading.ThreadStart(this.CTRL_SHIFT_F9_Job));
            work.Start();
            return null;
        }

        public string CTRL_SHIFT_B()
        {
            // Clears the buffer only when the license enables that feature; otherwise the shortcut
            // silently does nothing.
            if (Licencja.MenadzerLicencji.Instance.Licencja.FeatureWyczyscBufor)
                ModulStartowy.MenuItemClick_WyczyscBufor();
            return null;
        }

        public string CTRL_SHIFT_K()
        {
            // Opens the messages window with no license check.
            ModulStartowy.MenuItemClick_OknoKomunikatow();
            return null;
        }

        public string CTRL_SHIFT_M()
        {
            // Returns without action when the model architect feature is off in the license.
            if (!Licencja.MenadzerLicencji.Instance.Licencja.FeatureArchitektModeli)
                return null;
            ModulStartowy.MenuItemClick_TworzenieModelu();
            return null;
        }

        public string CTRL_SHIFT_W()
        {
            // Returns without action when the pivot table report feature is off in the license.
            if (!Licencja.MenadzerLicencji.Instance.Licencja.FeatureWstawRaportTabeliPrzestawnej)
                return null;
            ModulStartowy.MenuItemClick_KreatorRaportow();
            return null;
        }

        public string CTRL_SHIFT_Q()
        {
            // Only an explicit No cancels; any other dialog result continues into the conversion.
            if (Lib.Komunikaty.ShowQuestionYesNo("Czy chcesz dostosować bieżący skoroszyt do obecnej wersji programu Ixdavel?") == System.Windows.Forms.DialogResult.No)
                return null;

            // The flag stays raised for the whole rewrite and is lowered in finally, so an
            // exception thrown during the rewrite still leaves it false.
            BI.NIE_PRZELICZAJ_NICZEGO = true;
            try
            {
                // Works on the active workbook only; every worksheet it returns is scanned in
                // order.
                object WorkBook = ModulStartowy.Connector.GetActiveWorkBook();
                List<object> Worksheets = ModulStartowy.Connector.GetWorksheets(WorkBook);
                // Progress window shown for the duration of the conversion and closed after the
                // last sheet.
                ExcelConnector.PostepOperacji stanPostepu = new ExcelConnector.PostepOperacji();
                stanPostepu.Show();

                int indexArkusza = 0;
                foreach (object WorkSheet in Worksheets)
                {
                    // One-based counter for the progress text, e.g. the second of five sheets
                    // named Dane shows "Przetwarzanie (2 z 5): Dane".
                    indexArkusza++;
                    stanPostepu.Opis = "Przetwarzanie (" + indexArkusza.ToString() + " z " + Worksheets.Count.ToString() + "): " + ModulStartowy.Connector.GetWorkSheetName(WorkSheet);
                    stanPostepu.Invalidate();

                    // The used range fixes both the size of the Formulas array and the sheet
                    // offsets used later to turn array indexes into cell addresses.
                    ExcelConnector.ExcelArea UsedRange = ModulStartowy.Connector.GetUsedRange(WorkSheet);
                    object[,] Formulas = ModulStartowy.Connector.GetFormulasWorksheet(WorkSheet, UsedRange);
                    // Sheets for which the connector returns no formulas array are skipped without
                    // changing the progress bounds.
                    if (Formulas == null)
                        continue;

                    // Loops run from these lower to upper bounds, while the helper arrays are
                    // indexed with row - 1 and column - 1 and sized by the upper bounds, which
                    // matches lower bounds of 1.
                    int Formulas_lb1 = Formulas.GetLowerBound(0);
                    int Formulas_lb2 = Formulas.GetLowerBound(1);
                    int Formulas_ub1 = Formulas.GetUpperBound(0);
                    int Formulas_ub2 = Formulas.GetUpperBound(1);

                    // Marks every row and column holding a cell whose text contains ".xls" (which
                    // also matches ".xlsx" or ".xlsm"); the result chooses between rewriting the
                    // sheet as one block and working row by row or column by column.
                    bool foundFileReferences = false;
                    Dictionary<int, bool> hasRowFileReferences = new Dictionary<int, bool>();
                    Dictionary<int, bool> hasColumnFileReferences = new Dictionary<int, bool>();
                    // A row or column is added once, on its first matching cell; later matches in
                    // the same row or column are skipped by the ContainsKey checks.
                    for (int row = Formulas_lb1; row <= Formulas_ub1; row++)
                        for (int column = Formulas_lb2; column <= Formulas_ub2; column++)
                            if (Conv.ToString(Formulas[row, column]).Contains(".xls"))
                            {
                                foundFileReferences = true;
                                if (!hasRowFileReferences.ContainsKey(row))
                                    hasRowFileReferences.Add(row, true);
                                if (!hasColumnFileReferences.ContainsKey(column))
                                    hasColumnFileReferences.Add(column, true);
                            }
                    // Fills the remaining rows with false so the later hasRowFileReferences[row]
                    // lookups never miss a key.
                    for (int row = Formulas_lb1; row <= Formulas_ub1; row++)
                        if (!hasRowFileReferences.ContainsKey(row))
                            hasRowFileReferences.Add(row, false);
                    // Same fill for columns, needed by hasColumnFileReferences[column] in the
                    // column-wise branch.
                    for (int column = Formulas_lb2; column <= Formulas_ub2; column++)
                        if (!hasColumnFileReferences.ContainsKey(column))
                            hasColumnFileReferences.Add(column, false);
                    // With no ".xls" text anywhere, the whole used range is renamed in memory and
                    // written back in one call.
                    if (!foundFileReferences)
                    {
                        bool doFormulasWorksheet = false;
                        // Progress runs from 0 to ub1 * ub2; each cell's step is row * ub2 +
                        // column, e.g. with 10 columns the cell at row 2, column 3 is step 23.
                        stanPostepu.InitBoundaries(0, Formulas_ub1 * Formulas_ub2, 0);
                        for (int row = Formulas_lb1; row <= Formulas_ub1; row++)
                            for (int column = Formulas_lb2; column <= Formulas_ub2; column++)
                            {
                                stanPostepu.InitStep(row * Formulas_ub2 + column, 100);
                                string formula = Conv.ToString(Formulas[row, column]);
                                // Empty cells are left as they are and do not affect whether the
                                // sheet is written back.
                                if (string.IsNullOrEmpty(formula))
                                    continue;
                                if (formula.Contains("Ixdavel.Funkcja"))
                                {
                                    // The replacement includes the trailing dot, so only qualified
                                    // names are renamed. A cell containing "Ixdavel.Funkcja"
                                    // without the dot still passes the Contains test and triggers
                                    // the write-back, but its text stays as it was.
                                    Formulas[row, column] = formula.Replace("Ixdavel.Funkcja.", "Ixdavel.BI.");
                                    doFormulasWorksheet = true;
                                }
                            }
                        if (doFormulasWorksheet)
                        {
                            // Holds each cell's number format, or "@" when the connector reports a
                            // number stored as text, read before the write so text formatting can
                            // be set up again for the new content.
                            string[,] storedFormats = new string[Formulas_ub1, Formulas_ub2];
                            stanPostepu.InitBoundaries(0, Formulas_ub1 * Formulas_ub2, 0);
                            for (int row = Formulas_lb1; row <= Formulas_ub1; row++)
                                for (int column = Formulas_lb2; column <= Formulas_ub2; column++)
                                {
                                    stanPostepu.InitStep(row * Formulas_ub2 + column, 100);
                                    // Array index to sheet address: with the used range starting
                                    // at row 5, column 3, Formulas[2,4] maps to row 6, column 6.
                                    ExcelConnector.ExcelAddress EA = new ExcelConnector.ExcelAddress(UsedRange.RCNames, UsedRange.Worksheet, UsedRange.StartRow + row - 1, UsedRange.StartColumn + column - 1);
                                    bool NaT = ModulStartowy.Connector.IsNumberAsTextStored(WorkSheet, EA);
                                    // A number stored as text is recorded as "@" whatever its
                                    // actual format string, so it is treated like a text-formatted
                                    // cell below.
                                    storedFormats[row - 1, column - 1] = (NaT) ? "@" : ModulStartowy.Connector.GetNumberFormatWorksheet(WorkSheet, EA);
                                }
                            stanPostepu.InitBoundaries(0, Formulas_ub1 * Formulas_ub2, 0);
                            for (int row = Formulas_lb1; row <= Formulas_ub1; row++)
                                for (int column = Formulas_lb2; column <= Formulas_ub2; column++)
                                {
                                    stanPostepu.InitStep(row * Formulas_ub2 + column, 100);
                                    // Only cells recorded as "@" get their format changed; all
                                    // other cells keep their current format.
                                    if (!string.IsNullOrEmpty(storedFormats[row - 1, column - 1]) && storedFormats[row - 1, column - 1] == "@")
                                    {
                                        ExcelConnector.ExcelAddress EA = new ExcelConnector.ExcelAddress(UsedRange.RCNames, UsedRange.Worksheet, UsedRange.StartRow + row - 1, UsedRange.StartColumn + column - 1);
                                        // A text-formatted cell would show a formula as literal
                                        // text, so content starting with "=" gets its format
                                        // cleared to "" and other content gets "@" back.
                                        if (Formulas[row, column] != null && Formulas[row, column].ToString().StartsWith("="))
                                            ModulStartowy.Connector.SetNumberFormatWorksheet(WorkSheet, EA, "");
                                        else
                                            ModulStartowy.Connector.SetNumberFormatWorksheet(WorkSheet, EA, "@");
                                    }
                                }
                            // Writes the whole modified array back over the same used range in a
                            // single call.
                            ModulStartowy.Connector.SetFormulasWorksheet(WorkSheet, UsedRange, Formulas);
                        }
                    }
                    else
                    {
                        // Counts how many distinct rows and columns contain ".xls" text, to pick
                        // the direction of processing.
                        int countRows = 0;
                        int countColumns = 0;
                        foreach (int row in hasRowFileReferences.Keys)
                            if (hasRowFileReferences[row])
                                countRows++;
                        foreach (int column in hasColumnFileReferences.Keys)
                            if (hasColumnFileReferences[column])
                                countColumns++;

                        // More affected columns than rows means rows are processed one at a time;
                        // e.g. references at (2,3), (2,5) and (2,7) give 1 row and 3 columns, so
                        // the row-wise branch runs, and a tie takes the column-wise branch.
                        if (countColumns > countRows)
                        {
                            stanPostepu.InitBoundaries(0, Formulas_ub1 * Formulas_ub2, 0);
                            for (int row = Formulas_lb1; row <= Formulas_ub1; row++)
                                if (hasRowFileReferences[row])
                                {
                                    for (int column = Formulas_lb2; column <= Formulas_ub2; column++)
                                    {
                                        stanPostepu.InitStep(row * Formulas_ub2 + column, 100);
                                        string formula = Conv.ToString(Formulas[row, column]);
                                        if (string.IsNullOrEmpty(formula))
                                            continue;
                                        if (formula.Contains("Ixdavel.Funkcja"))
                                        {
                                            // Starts at the used range's top-left address and
                                            // shifts it by column - 1 and row - 1 to reach this
                                            // cell.
                                            ExcelConnector.ExcelAddress EA = UsedRange.AsExcelAddress;
                                            EA.Column += (column - 1);
                                            EA.Row += (row - 1);
                                            formula = formula.Replace("Ixdavel.Funkcja.", "Ixdavel.BI.");
                                            // The text-storage flag and format are read before any
                                            // change so they reflect the cell's state before the
                                            // rewrite.
                                            bool NaT = ModulStartowy.Connector.IsNumberAsTextStored(WorkSheet, EA);
                                            string storedFormats = ModulStartowy.Connector.GetNumberFormatWorksheet(WorkSheet, EA);
                                            // Formulas in "@" cells lose the text format so they
                                            // can be evaluated; non-formula text keeps or gets "@"
                                            // when it was text-formatted or held a number as text,
                                            // and other cells keep their format.
                                            if (formula.StartsWith("=") && !string.IsNullOrEmpty(storedFormats) && storedFormats == "@")
                                                ModulStartowy.Connector.SetNumberFormatWorksheet(WorkSheet, EA, "");
                                            else if ((!string.IsNullOrEmpty(storedFormats) && storedFormats == "@") || NaT)
                                                ModulStartowy.Connector.SetNumberFormatWorksheet(WorkSheet, EA, "@");
                                            // Writes only this one cell's renamed formula.
                                            ModulStartowy.Connector.SetFormulaWorksheet(WorkSheet, EA, formula);
                                        }
                                    }
                                }
                                else
                                {
                                    // Rows without ".xls" text are rebuilt as a one-row block of
                                    // width ub2 with zero-based column index column - 1; the row
                                    // is written back only if at least one cell was renamed.
                                    object[,] aRow = new object[1, Formulas_ub2];
                                    object[,] storedFormats = new object[1, Formulas_ub2];
                                    bool doIt = false;
                                    for (int column = Formulas_lb2; column <= Formulas_ub2; column++)
                                    {
                                        stanPostepu.InitStep(row * Formulas_ub2 + column, 100);
                                        string formula = Conv.ToString(Formulas[row, column]);
                                        // Cells with empty text leave their slot in aRow and
                                        // storedFormats null.
                                        if (!string.IsNullOrEmpty(formula))
                                        {
                                            if (formula.Contains("Ixdavel.Funkcja"))
                                            {
                                                // Renamed text goes into the block; unchanged
                                                // non-empty text is copied as is so the block write
                                                // keeps it.
                                                aRow[0, column - 1] = formula.Replace("Ixdavel.Funkcja.", "Ixdavel.BI.");
                                                doIt = true;
                                            }
                                            else
                                                aRow[0, column - 1] = formula;
                                            ExcelConnector.ExcelAddress EA = new ExcelConnector.ExcelAddress(UsedRange.RCNames, UsedRange.Worksheet, UsedRange.StartRow + row - 1, UsedRange.StartColumn + column - 1);
                                            bool NaT = ModulStartowy.Connector.IsNumberAsTextStored(WorkSheet, EA);
                                            // Format captured for every non-empty cell in the row,
                                            // with numbers stored as text recorded as "@".
                                            storedFormats[0, column - 1] = (NaT) ? "@" : ModulStartowy.Connector.GetNumberFormatWorksheet(WorkSheet, EA);
                                        }
                                    }
                                    if (doIt)
                                    {
                                        // Target area is this single sheet row across the full
                                        // used-range width, matching the 1 × ub2 shape of aRow.
                                        ExcelConnector.ExcelArea EArea = new ExcelConnector.ExcelArea(UsedRange.RCNames, UsedRange.Worksheet, UsedRange.StartRow + row - 1, UsedRange.StartColumn, 1, UsedRange.Columns);
                                        for (int column = Formulas_lb2; column <= Formulas_ub2; column++)
                                            if (storedFormats[0, column - 1] != null && storedFormats[0, column - 1].ToString() == "@")
                                            {
                                                ExcelConnector.ExcelAddress EA = new ExcelConnector.ExcelAddress(UsedRange.RCNames, UsedRange.Worksheet, UsedRange.StartRow + row - 1, UsedRange.StartColumn + column - 1);
                                                if (Formulas[row, column] != null && Formulas[row, column].ToString().StartsWith("="))
                                                    ModulStartowy.Connector.SetNumberFormatWorksheet(WorkSheet, EA, "");
                                                else
                                                    ModulStartowy.Connector.SetNumberFormatWorksheet(WorkSheet, EA, "@");
                                            }
                                        // One write for the whole row after all formats are
                                        // adjusted.
                                        ModulStartowy.Connector.SetFormulasWorksheet(WorkSheet, EArea, aRow);
                                    }
                                }
                        }
                        else
                        {
                            // Mirror of the row-wise branch with rows and columns swapped, used
                            // when affected rows are at least as many as affected columns.
                            stanPostepu.InitBoundaries(0, Formulas_ub1 * Formulas_ub2, 0);
                            for (int column = Formulas_lb2; column <= Formulas_ub2; column++)
                                if (hasColumnFileReferences[column])
                                {
                                    for (int row = Formulas_lb1; row <= Formulas_ub1; row++)
                                    {
                                        stanPostepu.InitStep(row * Formulas_ub2 + column, 100);
                                        string formula = Conv.ToString(Formulas[row, column]);
                                        if (string.IsNullOrEmpty(formula))
                                            continue;
                                        if (formula.Contains("Ixdavel.Funkcja"))
                                        {
                                            // Same address calculation as in the row-wise branch:
                                            // used-range origin plus column - 1 and row - 1.
                                            ExcelConnector.ExcelAddress EA = UsedRange.AsExcelAddress;
                                            EA.Column += (column - 1);
                                            EA.Row += (row - 1);
                                            formula = formula.Replace("Ixdavel.Funkcja.", "Ixdavel.BI.");
                                            bool NaT = ModulStartowy.Connector.IsNumberAsTextStored(WorkSheet, EA);
                                            string storedFormats = ModulStartowy.Connector.GetNumberFormatWorksheet(WorkSheet, EA);
                                            // Same format rules as the row-wise cell case: clear
                                            // "@" for formulas, keep "@" for text or numbers
                                            // stored as text.
                                            if (formula.StartsWith("=") && !string.IsNullOrEmpty(storedFormats) && storedFormats == "@")
                                                ModulStartowy.Connector.SetNumberFormatWorksheet(WorkSheet, EA, "");
                                            else if ((!string.IsNullOrEmpty(storedFormats) && storedFormats == "@") || NaT)
                                                ModulStartowy.Connector.SetNumberFormatWorksheet(WorkSheet, EA, "@");
                                            ModulStartowy.Connector.SetFormulaWorksheet(WorkSheet, EA, formula);
                                        }
                                    }
                                }
                                else
                                {
                                    // Columns without ".xls" text are rebuilt as a ub1 × 1 block
                                    // with zero-based row index row - 1.
                                    object[,] aColumn = new object[Formulas_ub1, 1];
                                    object[,] storedFormats = new object[Formulas_ub1, 1];
                                    bool doIt = false;
                                    for (int row = Formulas_lb1; row <= Formulas_ub1; row++)
                                    {
                                        // The progress step uses the same row * ub2 + column
                                        // formula as the row-wise loops, so steps are not reached
                                        // in increasing order while walking down a column.
                                        stanPostepu.InitStep(row * Formulas_ub2 + column, 100);
                                        string formula = Conv.ToString(Formulas[row, column]);
                                        if (!string.IsNullOrEmpty(formula))
                                        {
                                            if (formula.Contains("Ixdavel.Funkcja"))
                                            {
                                                aColumn[row - 1, 0] = formula.Replace("Ixdavel.Funkcja.", "Ixdavel.BI.");
                                                doIt = true;
                                            }
                                            else
                                                aColumn[row - 1, 0] = formula;
                                            // Format captured for every non-empty cell in the
                                            // column before the block is written.
                                            ExcelConnector.ExcelAddress EA = new ExcelConnector.ExcelAddress(UsedRange.RCNames, UsedRange.Worksheet, UsedRange.StartRow + row - 1, UsedRange.StartColumn + column - 1);
                                            bool NaT = ModulStartowy.Connector.IsNumberAsTextStored(WorkSheet, EA);
                                            storedFormats[row - 1, 0] = (NaT) ? "@" : ModulStartowy.Connector.GetNumberFormatWorksheet(WorkSheet, EA);
                                        }
                                    }
                                    if (doIt)
                                    {
                                        // Target area is this single sheet column over the full
                                        // used-range height, matching aColumn's shape.
                                        ExcelConnector.ExcelArea EArea = new ExcelConnector.ExcelArea(UsedRange.RCNames, UsedRange.Worksheet, UsedRange.StartRow, UsedRange.StartColumn + column - 1, UsedRange.Rows, 1);
                                        for (int row = Formulas_lb1; row <= Formulas_ub1; row++)
                                            if (storedFormats[row - 1, 0] != null && storedFormats[row - 1, 0].ToString() == "@")
                                            {
                                                ExcelConnector.ExcelAddress EA = new ExcelConnector.ExcelAddress(UsedRange.RCNames, UsedRange.Worksheet, UsedRange.StartRow + row - 1, UsedRange.StartColumn + column - 1);
                                                if (Formulas[row, column] != null && Formulas[row, column].ToString().StartsWith("="))
                                                    ModulStartowy.Connector.SetNumberFormatWorksheet(WorkSheet, EA, "");
                                                else
                                                    ModulStartowy.Connector.SetNumberFormatWorksheet(WorkSheet, EA, "@");
                                            }
                                        // One write for the whole column.
                                        ModulStartowy.Connector.SetFormulasWorksheet(WorkSheet, EArea, aColumn);
                                    }
                                }
                        }
                    }
                }
                // The progress window is closed only after every worksheet has been processed.
                stanPostepu.Close();
                stanPostepu.Dispose();
            }
            catch (Exception ex)
            {
                // Any exception from the conversion stops processing of the remaining sheets and
                // is shown as a warning with its message.
                Lib.Komunikaty.ShowWarning(ex.Message);
            }
            finally
            {
                // Runs whether the conversion finished, was cut short by an exception, or threw
                // while showing progress.
                BI.NIE_PRZELICZAJ_NICZEGO = false;
            }
            return null;
        }
        
        public string SHIFT_F1()
        {
            // Opens help with no precondition.
            ModulStartowy.MenuItemClick_Pomoc();
            return null;
        }

        public string CTRL_SHIFT_ALT_B()
        {
            // Shows the buffer contents dialog modally; the method returns only after the dialog
            // closes.
            MireMex.Dialogs.ZawartoscBufora form = new MireMex.Dialogs.ZawartoscBufora();
            form.ShowDialog();
            return null;
        }

        public string CTRL_SHIFT_ALT_G()
        {
            // Shows the log dialog; the shortcut returns null afterwards.
            Log.ShowDialog();
            return null;
        }

        /// <summary>
        /// Metoda "Przelicz skoroszyt" uruchamiana w osobnym wątku.
        /// </summary>
        public void CTRL_SHIFT_F9_Job()
        {
            try
            {
                // Reset at the start so only a missing default source met during this run triggers
                // the warning at the end.
                BI.BRAK_ZRODLA_DOMYSLNEGO = false;
                // Waits while a cell is being edited, showing the error each time round, so
                // recalculation starts only after editing has ended.
                while (ModulStartowy.Connector.IsInEditMode())
                    Lib.Komunikaty.ShowError(Lang("NieJestMozliwePrzeliczenieBuforaEdycjaKomorki"), null, true);

                // The job raises the flag itself as well, so a direct call also marks the run;
                // finally clears it whatever happens.
                MenadzerPolaczen.Instance.TrwaPrzeliczanie = true;
                ModulStartowy.RibbonRefresh();
                // Marks the workbook under recalculation for other code through ModulStartowy;
                // reset to null in finally.
                ModulStartowy.AktualniePrzeliczanySkoroszyt = ModulStartowy.Connector.GetActiveWorkBook();
                object BookToRefresh = ModulStartowy.Connector.GetActiveWorkBook();
                // Works on the active worksheet only; its name is used to clear that sheet's
                // messages only.
                object ReCalcSheet = ModulStartowy.Connector.GetActiveWorkSheet();
                string NazwaArkusza = ModulStartowy.Connector.GetWorkSheetName(ReCalcSheet);
                if (MenadzerKomunikatow.Instance.ListaKomunikatow.ContainsKey(NazwaArkusza))
                    MenadzerKomunikatow.Instance.ListaKomunikatow[NazwaArkusza].Clear();
                // Buffer cleared for this sheet before the first calculation so values are
                // requested fresh.
                ModulStartowy.Connector.ClearWorkshetBuffer(ReCalcSheet);
                // The first calculation runs only in manual calculation mode, wrapped in opening
                // and closing the query file when saving queries to file is enabled.
                if (MenadzerKonfiguracji.Instance.Consts.AktywnyTrybPracy.ObliczanieMSExcel == MireMex.Managers.TrybyPracyClass.ObliczanieMSExcelEnum.Reczne)
                {
                    if (MenadzerKonfiguracji.Instance.Consts.Zaawansowane_zapisujZapytaniaDoPliku)
                        MireMex.Ixdavel.Przeliczanie.Instance.OtworzPlikZapytan();
                    ModulStartowy.Connector.WorksheetCalculate(ReCalcSheet);
                    if (MenadzerKonfiguracji.Instance.Consts.Zaawansowane_zapisujZapytaniaDoPliku)
                        MireMex.Ixdavel.Przeliczanie.Instance.ZamknijPlikZapytan();
                }
                // The result of OdswiezBufor decides whether a second round of calculation
                // follows.
                bool doIt = MireMex.Ixdavel.Przeliczanie.Instance.OdswiezBufor();
                // Waits again for cell editing to end before touching the sheet a second time.
                while (ModulStartowy.Connector.IsInEditMode())
                    Lib.Komunikaty.ShowModalInfo(Lang("NieJestMozliwePrzeliczenieSkoroszytuEdycjaKomorki"));
                // The sheet buffer is cleared again after OdswiezBufor, whether or not a second
                // calculation follows.
                ModulStartowy.Connector.ClearWorkshetBuffer(ReCalcSheet);
                if (doIt)
                {
                    if (MenadzerKonfiguracji.Instance.Consts.AktywnyTrybPracy.ObliczanieMSExcel == MireMex.Managers.TrybyPracyClass.ObliczanieMSExcelEnum.Reczne)
                    {
                        if (MenadzerKonfiguracji.Instance.Consts.Zaawansowane_zapisujZapytaniaDoPliku)
                            MireMex.Ixdavel.Przeliczanie.Instance.OtworzPlikZapytan();
                        // In manual mode the second round calculates the sheet twice in a row,
                        // with the query file open around both calls when that option is enabled.
                        ModulStartowy.Connector.WorksheetCalculate(ReCalcSheet);
                        ModulStartowy.Connector.WorksheetCalculate(ReCalcSheet);
                        if (MenadzerKonfiguracji.Instance.Consts.Zaawansowane_zapisujZapytaniaDoPliku)
                            MireMex.Ixdavel.Przeliczanie.Instance.ZamknijPlikZapytan();
                    }
                }
                // Pivot tables are refreshed in the workbook captured at the start, not in
                // whatever workbook is active at this point.
                if (MenadzerKonfiguracji.Instance.Consts.AktywnyTrybPracy.OdswiezTabelePrzestawne)
                    ModulStartowy.Connector.RefreshPivotTables(BookToRefresh);
                // Connections are closed only when the run gets here without an exception.
                MenadzerPolaczen.Instance.ZamknijWszystkiePolaczenia();
                if (BI.BRAK_ZRODLA_DOMYSLNEGO) //znaczy, że w funkcji w skoroszycie nie wskazano żadnego źródła, więc użytkownik musi zobaczyć ostrzeżenie
                    Lib.Komunikaty.ShowWarning(Lang("NieWszystkoPrzeliczoneBrakZrodlaDomyslnego"));
            }
            catch
            {
            }
            finally
            {
                // Clearing TrwaPrzeliczanie here is what lets the PrepareJob methods accept the
                // next shortcut.
                MenadzerPolaczen.Instance.TrwaPrzeliczanie = false;
                ModulStartowy.AktualniePrzeliczanySkoroszyt = null;
                ModulStartowy.RibbonRefresh();
                BI.BRAK_ZRODLA_DOMYSLNEGO = false;
            }
        }

        public void CTRL_F9_Job()
        {
            try
            {
                // Reset so only a missing default source met during this run triggers the final
                // warning.
                BI.BRAK_ZRODLA_DOMYSLNEGO = false;
                // Repeats the error message until cell editing ends; calculation cannot start
                // before that.
                while (ModulStartowy.Connector.IsInEditMode())
                    Lib.Komunikaty.ShowError(Lang("NieJestMozliwePrzeliczenieBuforaEdycjaKomorki"), null, true);

                MenadzerPolaczen.Instance.TrwaPrzeliczanie = true;
                ModulStartowy.RibbonRefresh();
                // Unlike the single-sheet job, the query file opens here regardless of calculation
                // mode and closes after the first pass.
                if (MenadzerKonfiguracji.Instance.Consts.Zaawansowane_zapisujZapytaniaDoPliku)
                    MireMex.Ixdavel.Przeliczanie.Instance.OtworzPlikZapytan();
                object skoroszytBufora = ModulStartowy.Connector.GetActiveWorkBook();
                ModulStartowy.AktualniePrzeliczanySkoroszyt = skoroszytBufora;
                object BookToRefresh = skoroszytBufora;
                // Clears the buffer for the whole active workbook before the first pass.
                ModulStartowy.Connector.ClearWorkbookBuffer(skoroszytBufora);
                if (MenadzerKonfiguracji.Instance.Consts.AktywnyTrybPracy.ObliczanieMSExcel == MireMex.Managers.TrybyPracyClass.ObliczanieMSExcelEnum.Reczne)
                {
                    // Fresh list for this pass; the handler subscribed next records each sheet
                    // name as the connector reports it calculated.
                    calculatedWorksheets = new List<string>();
                    ModulStartowy.Connector.OnSheetCalculate += CTRL_F9_Job_Connector_OnSheetCalculate;
                    List<object> Worksheets = ModulStartowy.Connector.GetWorksheets(skoroszytBufora);
                    // Clears each sheet's messages, then calculates it unless the event already
                    // reported it; e.g. if the event fires for Sheet2 while Sheet1 is calculated,
                    // Sheet2 is skipped.
                    foreach (object WorkSheet in Worksheets)
                    {
                        string NazwaArkusza = ModulStartowy.Connector.GetWorkSheetName(WorkSheet);
                        if (MenadzerKomunikatow.Instance.ListaKomunikatow.ContainsKey(NazwaArkusza))
                            MenadzerKomunikatow.Instance.ListaKomunikatow[NazwaArkusza].Clear();
                        if (!calculatedWorksheets.Contains(NazwaArkusza))
                            ModulStartowy.Connector.WorksheetCalculate(WorkSheet);
                    }
                    // Unsubscribed right after the loop so later calculations do not add names to
                    // the list.
                    ModulStartowy.Connector.OnSheetCalculate -= CTRL_F9_Job_Connector_OnSheetCalculate;
                }
                if (MenadzerKonfiguracji.Instance.Consts.Zaawansowane_zapisujZapytaniaDoPliku)
                    MireMex.Ixdavel.Przeliczanie.Instance.ZamknijPlikZapytan();
                // A true result from OdswiezBufor triggers the second round below.
                bool doIt = MireMex.Ixdavel.Przeliczanie.Instance.OdswiezBufor();
                // Waits with an info message until cell editing ends before the second round.
                while (ModulStartowy.Connector.IsInEditMode())
                    Lib.Komunikaty.ShowInfo(Lang("NieJestMozliwePrzeliczenieSkoroszytuEdycjaKomorki"));
                if (doIt)
                {
                    if (MenadzerKonfiguracji.Instance.Consts.Zaawansowane_zapisujZapytaniaDoPliku)
                        MireMex.Ixdavel.Przeliczanie.Instance.OtworzPlikZapytan();

                    // Workbook buffer cleared again before the second round.
                    ModulStartowy.Connector.ClearWorkbookBuffer(skoroszytBufora);
                    if (MenadzerKonfiguracji.Instance.Consts.AktywnyTrybPracy.ObliczanieMSExcel == MireMex.Managers.TrybyPracyClass.ObliczanieMSExcelEnum.Reczne)
                    {
                        ModulStartowy.Connector.OnSheetCalculate += CTRL_F9_Job_Connector_OnSheetCalculate;
                        // In manual mode the second round runs two full passes over the sheets,
                        // each with a new list so every sheet is eligible again.
                        calculatedWorksheets = new List<string>();
                        List<object> Worksheets = ModulStartowy.Connector.GetWorksheets(skoroszytBufora);
                        foreach (object WorkSheet in Worksheets)
                        {
                            if (!calculatedWorksheets.Contains(ModulStartowy.Connector.GetWorkSheetName(WorkSheet)))
                                ModulStartowy.Connector.WorksheetCalculate(WorkSheet);
                        }
                        calculatedWorksheets = new List<string>();
                        Worksheets = ModulStartowy.Connector.GetWorksheets(skoroszytBufora);
                        foreach (object WorkSheet in Worksheets)
                        {
                            if (!calculatedWorksheets.Contains(ModulStartowy.Connector.GetWorkSheetName(WorkSheet)))
                                ModulStartowy.Connector.WorksheetCalculate(WorkSheet);
                        }
                        ModulStartowy.Connector.OnSheetCalculate -= CTRL_F9_Job_Connector_OnSheetCalculate;
                    }
                    if (MenadzerKonfiguracji.Instance.Consts.Zaawansowane_zapisujZapytaniaDoPliku)
                        MireMex.Ixdavel.Przeliczanie.Instance.ZamknijPlikZapytan();
                }
                // Pivot refresh and connection closing happen once, after both rounds.
                if (MenadzerKonfiguracji.Instance.Consts.AktywnyTrybPracy.OdswiezTabelePrzestawne)
                    ModulStartowy.Connector.RefreshPivotTables(BookToRefresh);
                MenadzerPolaczen.Instance.ZamknijWszystkiePolaczenia();
                // The run's warning about a missing default source is shown only from this point,
                // after all calculation.
                if (BI.BRAK_ZRODLA_DOMYSLNEGO) //znaczy, że w funkcji w skoroszycie nie wskazano żadnego źródła, więc użytkownik musi zobaczyć ostrzeżenie
                    Lib.Komunikaty.ShowWarning(Lang("NieWszystkoPrzeliczoneBrakZrodlaDomyslnego"));
            }
            catch
            {
            }
            finally
            {
                MenadzerPolaczen.Instance.TrwaPrzeliczanie = false;
                ModulStartowy.AktualniePrzeliczanySkoroszyt = null;
                ModulStartowy.RibbonRefresh();
                BI.BRAK_ZRODLA_DOMYSLNEGO = false;
            }
        }

        /// <summary>
        /// Subscribed to OnSheetCalculate only during the pass loops of CTRL_F9_Job; adds each
        /// reported sheet name once.
        /// </summary>
        private void CTRL_F9_Job_Connector_OnSheetCalculate(object Sh)
        {
            string worksheetName = ModulStartowy.Connector.GetWorkSheetName(Sh);
            if (!calculatedWorksheets.Contains(worksheetName))
                calculatedWorksheets.Add(worksheetName);
        }

        /// <summary>
        /// Names of sheets already calculated in the current pass, shared by both handlers and both
        /// jobs, and replaced with a new list at the start of each pass.
        /// </summary>
        private List<string> calculatedWorksheets;

        /// <summary>
        /// Metoda przlicza wszystkie otwarte skoroszyty uruchamiana w osobnym wątku.
        /// </summary>
        public void CTRL_SHIFT_A_Job()
        {
            try
            {
                // Waits for cell editing to end, repeating the error message meanwhile.
                while (ModulStartowy.Connector.IsInEditMode())
                    Lib.Komunikaty.ShowError(Lang("NieJestMozliwePrzeliczenieBuforaEdycjaKomorki"), null, true);

                MenadzerPolaczen.Instance.TrwaPrzeliczanie = true;
                ModulStartowy.RibbonRefresh();
                if (MenadzerKonfiguracji.Instance.Consts.Zaawansowane_zapisujZapytaniaDoPliku)
                    MireMex.Ixdavel.Przeliczanie.Instance.OtworzPlikZapytan();
                // Clears the buffer for the whole application and all collected messages, since
                // this job covers every open workbook.
                ModulStartowy.Connector.ClearApplicationBuffer();
                MenadzerKomunikatow.Instance.ListaKomunikatow.Clear();
                if (MenadzerKonfiguracji.Instance.Consts.AktywnyTrybPracy.ObliczanieMSExcel == MireMex.Managers.TrybyPracyClass.ObliczanieMSExcelEnum.Reczne)
                {
                    // In manual mode every open workbook is calculated sheet by sheet, each
                    // workbook with its own list and its own handler subscription.
                    List<object> WorkBooks = ModulStartowy.Connector.GetOpenedWorkBooks();
                    foreach (object WorkBook in WorkBooks)
                    {
                        // Updated per workbook so the current-workbook marker always points at the
                        // workbook being calculated.
                        ModulStartowy.AktualniePrzeliczanySkoroszyt = WorkBook;
                        calculatedWorksheets = new List<string>();
                        ModulStartowy.Connector.OnSheetCalculate += CTRL_SHIFT_A_Job_Connector_OnSheetCalculate;
                        List<object> Worksheets = ModulStartowy.Connector.GetWorksheets(WorkBook);
                        foreach (object WorkSheet in Worksheets)
                        {
                            if (!calculatedWorksheets.Contains(ModulStartowy.Connector.GetWorkSheetName(WorkSheet)))
                                ModulStartowy.Connector.WorksheetCalculate(WorkSheet);
                        }
                        ModulStartowy.Connector.OnSheetCalculate -= CTRL_SHIFT_A_Job_Connector_OnSheetCalculate;
                    }
                }
                if (MenadzerKonfiguracji.Instance.Consts.Zaawansowane_zapisujZapytaniaDoPliku)
                    MireMex.Ixdavel.Przeliczanie.Instance.ZamknijPlikZapytan();
                // One call to OdswiezBufor covers all workbooks; a true result starts the second
                // round.
                bool doIt = MireMex.Ixdavel.Przeliczanie.Instance.OdswiezBufor();
                // Unlike the other jobs this checks edit mode once and shows the message without
                // waiting for editing to end.
                if (ModulStartowy.Connector.IsInEditMode())
                    Lib.Komunikaty.ShowInfo(Lang("NieJestMozliwePrzeliczenieSkoroszytuEdycjaKomorki"));
                if (doIt)
                {
                    if (MenadzerKonfiguracji.Instance.Consts.Zaawansowane_zapisujZapytaniaDoPliku)
                        MireMex.Ixdavel.Przeliczanie.Instance.OtworzPlikZapytan();
                    // Application buffer cleared again before the second round.
                    ModulStartowy.Connector.ClearApplicationBuffer();
                    if (MenadzerKonfiguracji.Instance.Consts.AktywnyTrybPracy.ObliczanieMSExcel == MireMex.Managers.TrybyPracyClass.ObliczanieMSExcelEnum.Reczne)
                    {
                        // Second round: each open workbook gets two full passes over its sheets,
                        // each pass with a fresh list.
                        List<object> WorkBooks = ModulStartowy.Connector.GetOpenedWorkBooks();
                        foreach (object WorkBook in WorkBooks)
                        {
                            ModulStartowy.AktualniePrzeliczanySkoroszyt = WorkBook;
                            ModulStartowy.Connector.OnSheetCalculate += CTRL_SHIFT_A_Job_Connector_OnSheetCalculate;
                            calculatedWorksheets = new List<string>();
                            List<object> Worksheets = ModulStartowy.Connector.GetWorksheets(WorkBook);
                            foreach (object WorkSheet in Worksheets)
                            {
                                if (!calculatedWorksheets.Contains(ModulStartowy.Connector.GetWorkSheetName(WorkSheet)))
                                    ModulStartowy.Connector.WorksheetCalculate(WorkSheet);
                            }
                            calculatedWorksheets = new List<string>();
                            Worksheets = ModulStartowy.Connector.GetWorksheets(WorkBook);
                            foreach (object WorkSheet in Worksheets)
                            {
                                if (!calculatedWorksheets.Contains(ModulStartowy.Connector.GetWorkSheetName(WorkSheet)))
                                    ModulStartowy.Connector.WorksheetCalculate(WorkSheet);
                            }
                            ModulStartowy.Connector.OnSheetCalculate -= CTRL_SHIFT_A_Job_Connector_OnSheetCalculate;
                        }
                    }
                    if (MenadzerKonfiguracji.Instance.Consts.Zaawansowane_zapisujZapytaniaDoPliku)
                        MireMex.Ixdavel.Przeliczanie.Instance.ZamknijPlikZapytan();
                }
                if (MenadzerKonfiguracji.Instance.Consts.AktywnyTrybPracy.OdswiezTabelePrzestawne)
                {
                    // Pivot tables are refreshed in every open workbook, read again at this point.
                    foreach (object WorkBook in ModulStartowy.Connector.GetOpenedWorkBooks())
                        ModulStartowy.Connector.RefreshPivotTables(WorkBook);
                }
                // This job neither resets nor reports BI.BRAK_ZRODLA_DOMYSLNEGO.
                MenadzerPolaczen.Instance.ZamknijWszystkiePolaczenia();
            }
            catch
            {
            }
            finally
            {
                MenadzerPolaczen.Instance.TrwaPrzeliczanie = false;
                ModulStartowy.AktualniePrzeliczanySkoroszyt = null;
                ModulStartowy.RibbonRefresh();
            }
        }

        /// <summary>
        /// Same bookkeeping as CTRL_F9_Job_Connector_OnSheetCalculate, subscribed only during the
        /// CTRL_SHIFT_A_Job workbook loops.
        /// </summary>
        private void CTRL_SHIFT_A_Job_Connector_OnSheetCalculate(object Sh)
        {
            string worksheetName = ModulStartowy.Connector.GetWorkSheetName(Sh);
            if (!calculatedWorksheets.Contains(worksheetName))
                calculatedWorksheets.Add(worksheetName);
        }
        #endregion

        #region Metody ukryte przed COM

        /// <summary>
        /// The object members are marked ComVisible(false) so the AutoDual class interface leaves
        /// them out; each simply calls the base implementation.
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
        /// Hides rather than overrides GetType, which is not virtual, so the ComVisible(false)
        /// attribute can be applied to it.
        /// </summary>
        [ComVisible(false)]
        public new Type GetType()
        {
            return base.GetType();
        }

        #endregion

        #region Rejestracja COM

        /// <summary>
        /// Called during COM registration of the type; it adds the Programmable subkey and points
        /// InprocServer32 at the runtime loader.
        /// </summary>
        [ComRegisterFunction()]
        // Ten kod wykonuje się za każdym razem, gdy klasa jest rejestrowana dla interfejsu Wrapper Callable RUntime (RCW).
        public static void RegisterFunction(Type type)
        {
            // Dodaje klucz Programmable do klucza CLSID skojarzonego z klasą.
            Microsoft.Win32.Registry.ClassesRoot.CreateSubKey(GetSubKeyName(type, "Programmable"));
            // Zmienia domyślną wartość klucza InprocServer32 w klasie CLSID w rejestrze.
            Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(GetSubKeyName(type, "InprocServer32"), true);
            // OpenSubKey returns null when the key does not exist, so this line depends on
            // InprocServer32 having been created before this function runs; the value is the full
            // path of mscoree.dll in the system directory.
            key.SetValue("", System.Environment.SystemDirectory + @"\mscoree.dll", Microsoft.Win32.RegistryValueKind.String);
        }

        /// <summary>
        /// Called during unregistration; it removes only the Programmable subkey and leaves the
        /// InprocServer32 value as it is.
        /// </summary>
        [ComUnregisterFunction()]
        // Ten kod wykonuje się za każdym razem, gdy klasa jest wyrejestrowywana.
        public static void UnregisterFunction(Type type)
        {
            // Usuwa klucz Programmable z klucza CLSID skojarzonego z klasą.
            Microsoft.Win32.Registry.ClassesRoot.DeleteSubKey(GetSubKeyName(type, "Programmable"), false);
        }

        /// <summary>
        /// Metoda zwraca podklucz klucza REGISTRY.ROOT/CLSID.
        /// </summary>
        /// <param name="type"></param>
        /// <param name="subKeyName"></param>
        /// <returns></returns>
        private static string GetSubKeyName(Type type, string subKeyName)
        {
            // Builds a path relative to HKEY_CLASSES_ROOT, e.g.
            // "CLSID\{EEAF6F60-C1E1-11DD-AD8B-0800200C9A66}\Programmable" for this class and
            // "Programmable".
            System.Text.StringBuilder s = new System.Text.StringBuilder();
            s.Append(@"CLSID\{");
            // Guid.ToString gives lowercase hex digits with hyphens, so ToUpper makes the key name
            // match the uppercase form.
            s.Append(type.GUID.ToString().ToUpper());
            s.Append(@"}\");
            s.Append(subKeyName);
            return s.ToString();
        }

        #endregion
    }
}
