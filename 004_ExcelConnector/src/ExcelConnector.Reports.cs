/*
 * Builds and reads Excel reports by driving Excel's COM object model through late-bound
 * Lib.Reflection calls on objects reached from _application. WstawTabelePrzestawna creates a pivot
 * table on an external connection (cube, model, SQL Server or Access) and stores "KIND|source
 * name" in the pivot's Tag. WezDoRaportu later reads that Tag back, together with the clicked
 * field and the cell's row, column and filter conditions, which it collects as a flat list of
 * name/value pairs. Other methods add a query-backed list table, prepare a new sheet as a pivot
 * anchor, write localized formulas into cells and turn ranges or scalars into text for formulas.
 * _connectorType picks between Excel 2003 calls and Excel 2007–2016 calls, so the same flow works
 * on both object models. Most methods catch exceptions and pass them to LogError instead of
 * rethrowing, so callers get defaults or partial results rather than errors.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using Lib;
using MireMex.Model.Zrodla;

using System.Collections;

namespace ExcelConnector
{
    public partial class ExcelConnector
    {
        /// <summary>
        /// Creates a pivot cache on an external connection, points it at sObiekt, adds a pivot
        /// table at oAdres (or at the active cell when oAdres is null) and tags the table with its
        /// source kind and name. The order of steps matters: the workbook must be active before its
        /// PivotCaches are read, and the cache must hold its connection and command before
        /// PivotTables.Add uses it.
        /// </summary>
        public void WstawTabelePrzestawna(string sNazwaZrodla, TypZrodla sTypZrodla, string sConn, string sObiekt, object oAdres, bool bWszystkieElementy, string wersjaSilnikaOLEDB)
        {
            // Summary of the request, used only in the error message shown when no data object is
            // given.
            string s = "Typ źródła: " + sTypZrodla + "\n" +
                    "Nazwa źródła: " + sNazwaZrodla + "\n" +
                    "Obiekt danych: " + sObiekt + "\n";


            try
            {
                // An empty or whitespace object name, or the literal "[nieokreślona]", stops the
                // method with a message box before Excel is touched.
                if (sObiekt.Trim().Length == 0 || sObiekt.Trim() == "[nieokreślona]")
                {
                    MessageBox.Show(Lang.GetMsg("NieUdaloSiePobracDanychZeZrodla") + Environment.NewLine + Environment.NewLine +
                                    s, Lang.GetMsg("TabelaPrzestawna"), MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
                    return;
                }

                //Pozycja celi dla raportu nie zostala podana - dodajemy w miejscu selekcji
                object oTeraz = oAdres ?? Lib.Reflection.GetProperty(_application, "ActiveCell");
                try
                {
                }
                catch { }

                // The sheet and workbook come from the target cell, so a target in a workbook that
                // is not active still receives the pivot table.
                object worSheet = Lib.Reflection.GetProperty(oTeraz, "Worksheet");
                object workBook = Lib.Reflection.GetProperty(worSheet, "Parent");

                // Activating the workbook, then the sheet, then the cell makes the ActiveWorkbook
                // read just below the one that owns the target cell; otherwise the cache would be
                // created in whatever workbook was active.
                Lib.Reflection.InvokeMethod(workBook, "Activate", null);
                Lib.Reflection.InvokeMethod(worSheet, "Activate", null);
                Lib.Reflection.InvokeMethod(oTeraz, "Activate", null);

                object query = Lib.Reflection.GetProperty(_application, "ActiveWorkbook");
                object oCaches = Lib.Reflection.InvokeMethod(query, "PivotCaches", null);


                object oCache = null;
                // Excel 2007–2016 create the cache with PivotCaches.Create and a third argument of
                // 3, and Excel 2003 uses PivotCaches.Add. For any other connector type oCache
                // stays null, the SetProperty calls below throw, and the outer catch logs the
                // error.
                switch (_connectorType)
                {
                    case ConnectorType.Excel2007:
                    case ConnectorType.Excel2010:
                    case ConnectorType.Excel2013:
                    case ConnectorType.Excel2016:
                        oCache = Lib.Reflection.InvokeMethod(oCaches, "Create",
                            PivotTableSourceType.XlExternal, System.Type.Missing, 3);
                        break;
                    case ConnectorType.Excel2003:
                        oCache = Lib.Reflection.InvokeMethod(oCaches, "Add",
                            PivotTableSourceType.XlExternal, System.Type.Missing);
                        break;
                }

                // For SQL Server, the engine version in wersjaSilnikaOLEDB is applied to the
                // connection string through a StringBuilder before the string is used.
                if (sTypZrodla == TypZrodla.MsSQL)
                {
                    StringBuilder sb = new StringBuilder(sConn);
                    UtilMSSQL.OkreslWersjeSqlOleDB(sb, wersjaSilnikaOLEDB);
                    sConn = sb.ToString();
                }

                // Cube, local cube, Access and model connections get the "OLEDB;" prefix, e.g.
                // "Provider=X;Data Source=Y" becomes "OLEDB;Provider=X;Data Source=Y". An MsSQL
                // string is used exactly as OkreslWersjeSqlOleDB left it.
                switch (sTypZrodla)
                {
                    case TypZrodla.AnalysisServices:
                    case TypZrodla.LocalCube:
                    case TypZrodla.MsAccess:
                    case TypZrodla.Model:
                        sConn = "OLEDB;" + sConn;
                        break;
                }

                // MaintainConnection is false, so the cache does not keep its connection open
                // between refreshes.
                Lib.Reflection.SetProperty(oCache, "Connection", sConn);
                Lib.Reflection.SetProperty(oCache, "MaintainConnection", false);
                Lib.Reflection.SetProperty(oCache, "SavePassword", true);//Pivot.SavePassword nie działa - ustawienie przez PivotCache

                // Cube-type sources use command type 1 with sObiekt as given. MsSQL uses command
                // type 3 with the name wrapped in brackets, e.g. "Sprzedaz" becomes "[Sprzedaz]".
                // Access uses command type 3 without brackets.
                switch (sTypZrodla)
                {
                    case TypZrodla.AnalysisServices:
                    case TypZrodla.LocalCube:
                    case TypZrodla.Model:
                        Lib.Reflection.SetProperty(oCache, "CommandType", 1);
                        Lib.Reflection.SetProperty(oCache, "CommandText", sObiekt);
                        break;
                    case TypZrodla.MsSQL:
                        Lib.Reflection.SetProperty(oCache, "CommandType", 3);
                        Lib.Reflection.SetProperty(oCache, "CommandText", "[" + sObiekt + "]");
                        break;
                    case TypZrodla.MsAccess:
                        Lib.Reflection.SetProperty(oCache, "CommandType", 3);
                        Lib.Reflection.SetProperty(oCache, "CommandText", sObiekt);
                        break;

                    // Other source kinds only show an error here. Execution goes on to add the
                    // pivot table with a cache that has no command set.
                    default:
                        Komunikaty.ShowError(Lang.GetMsg("WybraneZrodloNieJestObslugiwane"));
                        break;
                }

                // The pivot table goes on the target cell's sheet, anchored at oTeraz, and is fed
                // by the cache configured above.
                object oTabel = Lib.Reflection.InvokeMethod(worSheet, "PivotTables", System.Type.Missing);
                object oTabl = Lib.Reflection.InvokeMethod(oTabel, "Add", oCache, oTeraz, System.Type.Missing, System.Type.Missing, System.Type.Missing);

                Lib.Reflection.SetProperty(oTabl, "DisplayImmediateItems", true);

                // Empty rows and columns are shown only for cube-type sources, and only when the
                // caller asks for all elements.
                if (bWszystkieElementy)
                {
                    switch (sTypZrodla)
                    {
                        case TypZrodla.AnalysisServices:
                        case TypZrodla.LocalCube:
                        case TypZrodla.Model:
                            //nie uzywane do bazy MS bo powoduje zwiekszenie wyniku o 1 kolumne i rekord
                            Lib.Reflection.SetProperty(oTabl, "DisplayEmptyRow", true);
                            Lib.Reflection.SetProperty(oTabl, "DisplayEmptyColumn", true);
                            break;
                    }
                }

                // The Tag is "OLAP|name", "SQL|name" or "MODEL|name". WezDoRaportu reads back
                // everything after the first '|' as the source name. Calculated members are turned
                // on only for OLAP and model pivots.
                switch (sTypZrodla)
                {
                    case TypZrodla.AnalysisServices:
                    case TypZrodla.LocalCube:
                        Lib.Reflection.SetProperty(oTabl, "Tag", "OLAP" + "|" + sNazwaZrodla);
                        Lib.Reflection.SetProperty(oTabl, "ViewCalculatedMembers", true);
                        break;
                    case TypZrodla.MsSQL:
                    case TypZrodla.MsAccess:
                        Lib.Reflection.SetProperty(oTabl, "Tag", "SQL" + "|" + sNazwaZrodla);
                        break;
                    case TypZrodla.Model:
                        Lib.Reflection.SetProperty(oTabl, "Tag", "MODEL" + "|" + sNazwaZrodla);
                        Lib.Reflection.SetProperty(oTabl, "ViewCalculatedMembers", true);
                        break;
                }

            }
            catch (Exception ex)
            {
                // Any failure after the guard is logged with the object name and is not rethrown,
                // so a pivot table may be partly created.
                LogError("WstawTabelePrzestawna() - obiekt:" + sObiekt, ex);
            }

        }
        /// <summary>
        /// Adds a list table to worksheet at address, bound to connectionString and filled by
        /// queryString (command type 2), then formats fixed columns of the result. The table is
        /// refreshed before the formatting, so the columns being formatted already hold the query's
        /// results.
        /// </summary>
        public void WstawTabelePlaska(object worksheet, ExcelAddress address, string connectionString, string queryString)
        {
            try
            {
                object tables = Lib.Reflection.GetProperty(worksheet, "ListObjects");
                object range = GetRange(address);

                // ListObjects.Add is called with source type 0, the connection string, false and 0
                // for the next two arguments, and the destination range.
                var table = Lib.Reflection.InvokeMethod(tables, "Add", 0, connectionString, false, 0, range);

                var queryTable = Lib.Reflection.GetProperty(table, "QueryTable");
                Lib.Reflection.SetProperty(queryTable, "CommandType", 2);
                Lib.Reflection.SetProperty(queryTable, "CommandText", queryString);
                // The query table keeps the password and resizes its columns to the data it loads.
                Lib.Reflection.SetProperty(queryTable, "SavePassword", true);
                Lib.Reflection.SetProperty(queryTable, "AdjustColumnWidth", true);

                var listObject = Lib.Reflection.GetProperty(queryTable, "ListObject");
                // Every table created here gets the same display name, "FK_drillowanie".
                Lib.Reflection.SetProperty(listObject, "DisplayName", "FK_drillowanie");

                Lib.Reflection.InvokeMethod(queryTable, "Refresh", false);

                //formatowanie
                var worskheetName = GetWorkSheetName(worksheet);
                var workbook = GetWorkbookByWorksheet(worksheet);

                //- ID
                int i = 1;

                // The loop runs only for i = 1, so only column 1 of the sheet is set to width
                // 15.50. The address uses row 1, and EntireColumn widens it to the whole column.
                for (; i < 2; i++)
                {
                    var range_ID = GetRange(workbook, new ExcelAddress(_rcNames, worskheetName, 1, i));
                    var cell_ID = Lib.Reflection.GetProperty(range_ID, "EntireColumn");
                    Lib.Reflection.SetProperty(cell_ID, "ColumnWidth", 15.50);
                }

                //- DateTime
                i = 7;

                // Columns 7 through 11 (five columns) get the "rrrr-mm-dd" date mask over their
                // entire height.
                for (; i < 12; i++)
                {
                    var range_date = GetRange(workbook, new ExcelAddress(_rcNames, worskheetName, 1, i));
                    var cell_date = Lib.Reflection.GetProperty(range_date, "EntireColumn");
                    Lib.Reflection.SetProperty(cell_date, "NumberFormat", "rrrr-mm-dd");
                }
            }
            catch (Exception ex)
            {
                // The query text is put into a new exception that wraps the original one, so the
                // log shows which query failed.
                LogError("WstawTabelePlaska()", new Exception(String.Format("Treść zapytania: {0}", queryString), ex));
            }
        }

        /// <summary>
        /// Adds one new worksheet to the active workbook, activates it and returns its cell A3 in
        /// oPolozenie. That cell can be passed as oAdres to WstawTabelePrzestawna.
        /// </summary>
        public void PrzygotujNowyArkuszDlaTabeliPrzestawnej(out object oPolozenie)
        {
            // The out parameter is set before the try so it has a value even when a step fails. In
            // that case it is a plain object, not a range.
            oPolozenie = new object();

            try
            {
                object oW = Lib.Reflection.GetProperty(_application, "ActiveWorkbook");
                object oSheets = Lib.Reflection.GetProperty(oW, "Worksheets");
                // Worksheets.Add is called with count 1 and the position arguments left out.
                object oSh = Lib.Reflection.InvokeMethod(oSheets, "Add", System.Type.Missing, System.Type.Missing, 1, System.Type.Missing);
                Lib.Reflection.InvokeMethod(oSh, "Activate", null);

                oPolozenie = Lib.Reflection.GetProperty(oSh, "Range", "A3", "A3");
            }
            catch (Exception ex)
            {
                LogError("PrzygotujNowyArkuszDlaTabeliPrzestawnej()", ex);
            }
        }
        /// <summary>
        /// For a cell inside a pivot table, returns the source name from the pivot's Tag in sZrodlo
        /// and the name of the cell's pivot field in sMiara, then appends the cell's conditions to
        /// alWarunki. If the cell is outside a pivot, sZrodlo and sMiara keep their incoming
        /// values.
        /// </summary>
        public void WezDoRaportu(object oRange, ref string sZrodlo, ref string sMiara, ref List<string> alWarunki)
        {
            try
            {
                object oTabl = Lib.Reflection.GetProperty(oRange, "PivotTable");
                if (oTabl != null)
                {
                    object oField = Lib.Reflection.GetProperty(oRange, "PivotField");
                    string sTag = Lib.Reflection.GetProperty(oTabl, "Tag").ToString();

                    // Takes the text after the first '|', e.g. "OLAP|Sprzedaz" gives "Sprzedaz". A
                    // Tag without '|' gives IndexOf = -1, so Substring(0) returns the whole Tag,
                    // trimmed.
                    sZrodlo = sTag.Substring(sTag.IndexOf('|') + 1).Trim();
                    sMiara = Lib.Reflection.GetProperty(oField, "Name").ToString();
                }
            }
            catch (Exception ex)
            {
                LogError("WezDoRaportu()", ex);
            }
            // Called outside the try, so conditions are still collected when reading the Tag or
            // field fails.
            WezDoRaportuPobierzWarunkiTabeliPrzestawnej(oRange, ref alWarunki);
        }

        /// <summary>
        /// Writes sFormula in the user's local formula language into the cell at iRow, iColumn on
        /// oAdres's sheet.
        /// </summary>
        public void WezDoRaportuWstawFormuleMiara(string sFormula, object oAdres, int iRow, int iColumn)
        {
            try
            {
                object oA = Lib.Reflection.GetProperty(oAdres, "Worksheet");
                // Cells is taken from Application, which resolves against the active sheet.
                // Activating oAdres's sheet first puts the formula on that sheet.
                Lib.Reflection.InvokeMethod(oA, "Activate", null);
                object App = Lib.Reflection.GetProperty(oAdres, "Application");
                object oCell = Lib.Reflection.GetProperty(App, "Cells", iRow, iColumn);
                // A formula longer than 8192 characters is not written. The cell gets the "formula
                // too long" message text instead.
                if (sFormula.Length > 8192)
                {
                    Lib.Reflection.SetProperty(oCell, "Value", Lang.GetMsg("FormulaZbytDluga"));
                    return;
                }
                Lib.Reflection.SetProperty(oCell, "FormulaLocal", sFormula);
            }
            catch (Exception ex)
            {
                LogError("WezDoRaportuWstawFormuleMiara()", ex);
            }
        }

        /// <summary>
        /// Same as WezDoRaportuWstawFormuleMiara but with no length check. After writing the
        /// formula it passes the cell, icon path and flag to WstawIkonkeFunkcjiElement.
        /// </summary>
        public void WezDoRaportuWstawFormuleElement(string sFormula, object oAdres, int iRow, int iColumn, string sciezkaIkonyElement, bool wstawIkone)
        {
            try
            {
                object oA = Lib.Reflection.GetProperty(oAdres, "Worksheet");
                Lib.Reflection.InvokeMethod(oA, "Activate", null);
                object App = Lib.Reflection.GetProperty(oAdres, "Application");
                object oCell = Lib.Reflection.GetProperty(App, "Cells", iRow, iColumn);
                Lib.Reflection.SetProperty(oCell, "FormulaLocal", sFormula);

                WstawIkonkeFunkcjiElement(oCell, sciezkaIkonyElement, wstawIkone);

            }
            catch (Exception ex)
            {
                LogError("WezDoRaportuWstawFormuleElement()", ex);
            }
        }

        /// <summary>
        /// Lists every cell of the current selection, area by area, as ExcelRange entries whose
        /// start and end are the same row and column. For example, a selection of A1:B2 plus D5
        /// gives five entries. If a step throws, the list keeps the entries added so far.
        /// </summary>
        public void WezDoRaportuPobierzZaznaczoneKomorki(out ArrayList aZaznaczone)
        {
            aZaznaczone = new ArrayList();

            try
            {
                object oSelect = Lib.Reflection.GetProperty(_application, "Selection", null);

                object oAreas = Lib.Reflection.GetProperty(oSelect, "Areas", null);
                int iAreas = Convert.ToInt32(Lib.Reflection.GetProperty(oAreas, "Count"));
                for (int area = 1; area <= iAreas; area++)
                {
                    // Each area is itself a range. Its Count is its cell count, and indexed items
                    // 1..Count are its individual cells.
                    object oRows = Lib.Reflection.GetItem(oAreas, area);
                    int iRows = Convert.ToInt32(Lib.Reflection.GetProperty(oRows, "Count"));
                    for (int j = 1; j <= iRows; j++)
                    {
                        object oRange = Lib.Reflection.GetItem(oRows, j);

                        int iRowNr = Convert.ToInt32(Lib.Reflection.GetProperty(oRange, "Row"));
                        int iCol = Convert.ToInt32(Lib.Reflection.GetProperty(oRange, "Column"));
                        ExcelRange exRange = new ExcelRange(iRowNr, iCol, oRange, iRowNr, iCol);
                        aZaznaczone.Add(exRange);
                    }
                }

            }
            catch (Exception ex)
            {
                LogError("WezDoRaportuPobierzZaznaczoneKomorki()", ex);
            }
        }
        /// <summary>
        /// Dla tabeli przestawnej oRange zwraca warunki i ich wartości (w parzystych elementach)
        /// </summary>
        public void WezDoRaportuPobierzWarunkiTabeliPrzestawnej(object oRange, ref List<string> alArgumenty)
        {
            // If PivotCell cannot be read, oPivotCell stays null. The row and column item blocks
            // then throw and are silently skipped, which leaves only the field-level fallbacks
            // below.
            object oPivotCell = null;
            try
            {
                oPivotCell = Lib.Reflection.GetProperty(oRange, "PivotCell");
            }
            catch (Exception ex)
            {
                LogError("WezDoRaportuPobierzWarunkiTabeliPrzestawnej()", ex);
            }

            string sResult;
            // hasRow and hasColumn record whether the cell's own row or column items were found.
            // The field-level fallbacks for rows and columns run only when these are still false.
            bool hasRow = false;
            bool hasColumn = false;


            try
            {
                //wymiar kolumn
                object oColItems = Lib.Reflection.GetProperty(oPivotCell, "ColumnItems");
                int lCl = Convert.ToInt32(Lib.Reflection.GetProperty(oColItems, "Count"));

                // Each column item adds two strings: the cube field name of the item's parent
                // field, then the item's SourceName. A cell under two column items therefore adds
                // four strings. A failing item is logged and skipped without breaking the pairing.
                for (int lClCount = 1; lClCount <= lCl; lClCount++)
                {
                    try
                    {
                        object oItem = Lib.Reflection.InvokeMethod(oColItems, "Item", lClCount);
                        object oPar = Lib.Reflection.GetProperty(oItem, "Parent");
                        object oCubeField = Lib.Reflection.GetProperty(oPar, "CubeField");

                        alArgumenty.Add(Lib.Reflection.GetProperty(oCubeField, "Name").ToString());
                        alArgumenty.Add(Lib.Reflection.GetProperty(oItem, "SourceName").ToString());

                        hasColumn = true;
                    }
                    catch (Exception ex)
                    {
                        LogError("WezDoRaportuPobierzWarunkiTabeliPrzestawnej() - petla po ColumnItems", ex);
                    }
                }
            }
            catch { }
            try
            {
                //wymiar wierszy
                object oRowItems = Lib.Reflection.GetProperty(oPivotCell, "RowItems");
                int lCl = Convert.ToInt32(Lib.Reflection.GetProperty(oRowItems, "Count"));

                // The same pairing is done for row items, and each success sets hasRow.
                for (int lClCount = 1; lClCount <= lCl; lClCount++)
                {
                    try
                    {
                        object oItem = Lib.Reflection.InvokeMethod(oRowItems, "Item", lClCount);
                        object oPar = Lib.Reflection.GetProperty(oItem, "Parent");
                        object oCubeField = Lib.Reflection.GetProperty(oPar, "CubeField");
                        
                        alArgumenty.Add(Lib.Reflection.GetProperty(oCubeField, "Name").ToString());
                        alArgumenty.Add(Lib.Reflection.GetProperty(oItem, "SourceName").ToString());

                        hasRow = true;
                    }
                    catch (Exception ex)
                    {
                        LogError("WezDoRaportuPobierzWarunkiTabeliPrzestawnej() - petla po RowItems", ex);
                    }
                }
            }
            catch { }

            // Excel 2007–2016 path: fallbacks for row and column fields, then report filters,
            // using the list-returning properties of those versions.
            if (_connectorType == ConnectorType.Excel2007 || _connectorType == ConnectorType.Excel2010 || _connectorType == ConnectorType.Excel2013 || _connectorType == ConnectorType.Excel2016)
            {
                try
                {
                    //wymiar w dol
                    object oGLev = Lib.Reflection.GetProperty(oRange, "PivotTable.RowRange.PivotField.GroupLevel");
                    // The row-field fallback runs only when no row item was found for the cell and
                    // GroupLevel's text differs from the literal checked.
                    if (!hasRow && oGLev.ToString() != "-2146826246")
                    {
                        object oParam = Lib.Reflection.GetProperty(oRange, "PivotTable.RowRange.PivotField.VisibleItemsList");
                        // VisibleItemsList is read as a 1-based array: element 1 is tested, and
                        // elements 1..GetLength(0) are joined.
                        int iRowCount = ((Array)oParam).GetLength(0);

                        if (iRowCount > 0)
                        {
                            object oIt = ((Array)oParam).GetValue(1);
                            if (oIt != null && oIt.ToString().Trim().Length > 0)
                            {
                                // Items are joined with '>' and the leading '>' is dropped, e.g.
                                // A, B, C become "A>B>C". The pair is added only when the first
                                // item is non-blank.
                                sResult = "";
                                alArgumenty.Add(Lib.Reflection.GetProperty(oRange, "PivotTable.RowRange.PivotField.CubeField.Name").ToString());
                                for (int j = 1; j <= iRowCount; j++)
                                    sResult += ">" + ((Array)oParam).GetValue(j);
                                alArgumenty.Add(sResult.Substring(1));
                            }
                        }
                    }
                }
                catch { }
                try
                {
                    //wymiar w bok
                    object oGLev1 = Lib.Reflection.GetProperty(oRange, "PivotTable.ColumnRange.PivotField.GroupLevel");
                    // Mirror of the row fallback for the column field, controlled by hasColumn.
                    if (!hasColumn && oGLev1.ToString() != "-2146826246")
                    {
                        object oParam = Lib.Reflection.GetProperty(oRange, "PivotTable.ColumnRange.PivotField.VisibleItemsList");
                        int iColumnCount = ((Array)oParam).GetLength(0);

                        if (iColumnCount > 0)
                        {
                            object oIt = ((Array)oParam).GetValue(1);
                            if (oIt != null && oIt.ToString().Trim().Length > 0)
                            {
                                sResult = "";
                                alArgumenty.Add(Lib.Reflection.GetProperty(oRange, "PivotTable.ColumnRange.PivotField.CubeField.Name").ToString());
                                for (int j = 1; j <= iColumnCount; j++)
                                    sResult += ">" + ((Array)oParam).GetValue(j);
                                alArgumenty.Add(sResult.Substring(1));
                            }
                        }
                    }
                }
                catch { }
                // Report filters: each page field adds its field name and selected items. Failures
                // in one field are swallowed and the loop moves on to the next field.
                try
                {
                    //filter
                    object oPivoTab = Lib.Reflection.GetProperty(oRange, "PivotTable");
                    object oPageFields = null; 
                    int iPageFieldsCount = 0;
                    if (oPivoTab != null)
                    {
                        oPageFields = Lib.Reflection.GetProperty(oPivoTab, "PageFields");
                        iPageFieldsCount = Convert.ToInt32(Lib.Reflection.GetProperty(oPageFields, "Count"));
                    }
                    if (oPageFields != null)
                    {
                        for (int i = 1; i <= iPageFieldsCount; i++)
                        {

                            object oItem = Lib.Reflection.InvokeMethod(oPageFields, "Item", i);
                            object oObj = Lib.Reflection.GetProperty(oItem, "VisibleItemsList");
                            string sFieldName = Lib.Reflection.GetProperty(oItem, "CubeField.Name").ToString();
                            Array arr = (Array)oObj;
                            try
                            {
                                object oParam1 = Lib.Reflection.GetProperty(oItem, "CubeField.EnableMultiplePageItems");
                                sResult = "";
                                // With multiple selection, items are joined with '>'. If the field
                                // name is already in the list, the new text is appended to the
                                // value after it with its leading '>' kept, e.g. "A>B" + ">C"
                                // gives "A>B>C". Otherwise a new pair is added.
                                if ((bool)oParam1)
                                {
                                    if (arr.Length > 0 && arr.GetValue(1).ToString().Length > 0)
                                    {
                                        for (int j = 1; j <= arr.Length; j++)
                                            sResult += ">" + arr.GetValue(j);
                                        if (alArgumenty.Contains(sFieldName))
                                            alArgumenty[alArgumenty.IndexOf(sFieldName) + 1] = alArgumenty[alArgumenty.IndexOf(sFieldName) + 1] + sResult;
                                        else
                                        {
                                            alArgumenty.Add(sFieldName);
                                            alArgumenty.Add(sResult.Substring(1));
                                        }
                                    }
                                }
                                else
                                {
                                    // With single selection, the name is added first. If
                                    // CurrentPageName then throws, the name is removed again so
                                    // names and values stay paired.
                                    alArgumenty.Add(sFieldName);
                                    try
                                    {
                                        alArgumenty.Add(Lib.Reflection.GetProperty(oItem, "CurrentPageName").ToString());
                                    }
                                    catch
                                    {
                                        alArgumenty.RemoveAt(alArgumenty.Count - 1);
                                    }
                                }
                            }
                            catch { }
                        }
                    }
                }
                catch { }
            }

            // Excel 2003 path: the same three steps, using the VisibleItems collection and
            // HiddenItemsList instead of VisibleItemsList.
            if (_connectorType == ConnectorType.Excel2003)
            {
                try
                {
                    //wymiar w dol
                    object oGLev = Lib.Reflection.GetProperty(oRange, "PivotTable.RowRange.PivotField.GroupLevel");
                    if (!hasRow && oGLev.ToString() != "-2146826246")
                    {
                        int iCount = 0;
                        object oIt = null;

                        try
                        {
                            object oParam = Lib.Reflection.GetProperty(oRange, "PivotTable.RowRange.PivotField");
                            oIt = Lib.Reflection.InvokeMethod(oParam, "VisibleItems", System.Type.Missing);

                            object oPar = Lib.Reflection.GetProperty(oRange, "PivotTable.RowRange.PivotField.HiddenItemsList");
                            // iCount is the number of hidden items. Together with the next check,
                            // values are added only when at least one item is visible and more
                            // than one is hidden.
                            iCount = ((Array)oPar).Length;
                        }
                        catch (Exception ex)
                        {
                            LogError("WezDoRaportuPobierzWarunkiTabeliPrzestawnej()", ex);
                        }
                        // If the block above failed, oIt is null. Reading Count then throws and
                        // the outer catch logs it, so no pair is added.
                        int X = Convert.ToInt32(Lib.Reflection.GetProperty(oIt, "Count"));
                        if (X > 0 && iCount > 1)
                        {
                            if (oIt != null)
                            {
                                object oSubPar = Lib.Reflection.InvokeMethod(oIt, "Item", 1);
                                if (oSubPar.ToString().Length > 0)
                                {
                                    sResult = "";
                                    string sCubeFieldName = Lib.Reflection.GetProperty(oRange, "PivotTable.RowRange.PivotField.CubeField.Name").ToString();
                                    alArgumenty.Add(sCubeFieldName);
                                    int iCnt = Convert.ToInt32(Lib.Reflection.GetProperty(oIt, "Count"));
                                    // Each visible item's Value is appended after '>', and the
                                    // leading '>' is removed, as in the 2007+ path.
                                    for (int j = 1; j <= iCnt; j++)
                                    {
                                        object oEIndex = Lib.Reflection.GetItem(oIt, j);
                                        sResult += ">" + Lib.Reflection.GetProperty(oEIndex, "Value");
                                    }
                                    alArgumenty.Add(sResult.Substring(1));
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    LogError("WezDoRaportuPobierzWarunkiTabeliPrzestawnej()", ex);
                }
                try
                {
                    //wymiar w bok
                    object oGLev1 = Lib.Reflection.GetProperty(oRange, "PivotTable.ColumnRange.PivotField.GroupLevel");
                    if (!hasColumn && oGLev1.ToString() != "-2146826246")
                    {
                        int iCount = 0;
                        object oIt = null;

                        try
                        {
                            object oParam = Lib.Reflection.GetProperty(oRange, "PivotTable.ColumnRange.PivotField");
                            oIt = Lib.Reflection.InvokeMethod(oParam, "VisibleItems", System.Type.Missing);

                            object oPar = Lib.Reflection.GetProperty(oRange, "PivotTable.ColumnRange.PivotField.HiddenItemsList");
                            iCount = ((Array)oPar).Length;
                        }
                        catch (Exception ex)
                        {
                            LogError("WezDoRaportuPobierzWarunkiTabeliPrzestawnej()", ex);
                        }
                        int X = Convert.ToInt32(Lib.Reflection.GetProperty(oIt, "Count"));
                        if (X > 0 && iCount > 1)
                        {
                            if (oIt != null)
                            {
                                object oSubPar = Lib.Reflection.InvokeMethod(oIt, "Item", 1);
                                if (oSubPar.ToString().Length > 0)
                                {
                                    sResult = "";
                                    string sCubeFieldName = Lib.Reflection.GetProperty(oRange, "PivotTable.ColumnRange.PivotField.CubeField.Name").ToString();
                                    alArgumenty.Add(sCubeFieldName);
                                    int iCnt = Convert.ToInt32(Lib.Reflection.GetProperty(oIt, "Count"));
                                    for (int j = 1; j <= iCnt; j++)
                                    {
                                        object oEIndex = Lib.Reflection.GetItem(oIt, j);
                                        sResult += ">" + Lib.Reflection.GetProperty(oEIndex, "Value");
                                    }
                                    alArgumenty.Add(sResult.Substring(1));
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    LogError("WezDoRaportuPobierzWarunkiTabeliPrzestawnej()", ex);
                }

                // Filters in Excel 2003: multiple selection reads CurrentPageList, and single
                // selection reads CurrentPageName. Both are built with a leading '>' and merged
                // into an existing pair the same way.
                try
                {
                    //filter
                    object oPar = Lib.Reflection.GetProperty(oRange, "PivotTable");


                    object oPageFields = null;
                    int iPageFieldsCount = 0;
                    if (oPar != null)
                    {
                        oPageFields = Lib.Reflection.GetProperty(oPar, "PageFields");
                        iPageFieldsCount = Convert.ToInt32(Lib.Reflection.GetProperty(oPageFields, "Count"));
                    }
                    if (oPageFields != null)
                    {
                        for (int i = 1; i <= iPageFieldsCount; i++)
                        {
                            sResult = "";
                            object oItem = Lib.Reflection.InvokeMethod(oPageFields, "Item", i);

                            try
                            {
                                object oParam1 = Lib.Reflection.GetProperty(oItem, "CubeField.EnableMultiplePageItems");
                                if ((bool)oParam1)
                                {
                                    try
                                    {
                                        Array arr = (Array)Lib.Reflection.GetProperty(oItem, "CurrentPageList");

                                        for (int j = 1; j <= arr.Length; j++)
                                            sResult += ">" + arr.GetValue(j);
                                    }
                                    catch (Exception ex)
                                    {
                                        LogError("WezDoRaportuPobierzWarunkiTabeliPrzestawnej()", ex);
                                    }
                                }
                                else
                                    sResult = ">" + Lib.Reflection.GetProperty(oItem, "CurrentPageName");

                                // When CurrentPageList could not be read, sResult stays empty and
                                // the field adds nothing.
                                if (sResult.Length > 0)
                                {
                                    string sCubeFieldName = Lib.Reflection.GetProperty(oItem, "CubeField.Name").ToString();
                                    if (alArgumenty.Contains(sCubeFieldName))
                                        alArgumenty[alArgumenty.IndexOf(sCubeFieldName) + 1] = alArgumenty[alArgumenty.IndexOf(sCubeFieldName) + 1] + sResult;
                                    else
                                    {
                                        alArgumenty.Add(sCubeFieldName);
                                        alArgumenty.Add(sResult.Substring(1));
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                LogError("WezDoRaportuPobierzWarunkiTabeliPrzestawnej()", ex);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    LogError("WezDoRaportuPobierzWarunkiTabeliPrzestawnej()", ex);
                }


            }



        }

        /// <summary>
        /// A string is returned unchanged and a double is formatted with the current culture.
        /// Anything else is treated as a range and its FormulaLocal text is returned, or null if
        /// that read fails.
        /// </summary>
        public string PodajWartosciFormulElement(object oParam)
        {
            if (oParam is string)
                return (string)oParam;
            if (oParam is double)
                return oParam.ToString();

            try
            {
                return Lib.Reflection.GetProperty(oParam, "FormulaLocal").ToString();
            }
            catch (Exception ex)
            {
                LogError("PodajWartosciFormulElement()", ex);
                return null;
            }
        }
        /// <summary>
        /// Returns every cell of a range in row-major order, each converted by
        /// PodajWartoscParametru. For example, a 2×2 range gives [r1c1, r1c2, r2c1, r2c2].
        /// </summary>
        public string[] PodajWartosciKolekcji(object oParam)
        {
            List<string> sb = new List<string>();
            int lXC = Convert.ToInt32(Lib.Reflection.GetProperty(oParam, "Rows.Count"));
            int lYC = Convert.ToInt32(Lib.Reflection.GetProperty(oParam, "Columns.Count"));

            for (int lXCount = 1; lXCount <= lXC; lXCount++)
            {
                for (int lYCount = 1; lYCount <= lYC; lYCount++)
                    sb.Add(PodajWartoscParametru(Lib.Reflection.GetProperty(oParam, "Item", lXCount, lYCount)));
            }
            return sb.ToArray();
        }

        /// <summary>
        /// Formats a parameter for use in a formula. A COM object, detected by its runtime type
        /// name, becomes its Address. Bool and numeric values use ToString, so bools give "True" or
        /// "False". Anything else is wrapped in double quotes, e.g. abc becomes "abc". oParam must
        /// not be null, because GetType is called first with no guard.
        /// </summary>
        public string PodajParametrWFormuleJakoOdnosnik(object oParam)
        {
            if (oParam.GetType().FullName == "System.__ComObject") //excel range
                return Lib.Conv.ToString(Lib.Reflection.GetProperty(oParam, "Address"));
            if (oParam is bool)
                return ((bool)oParam).ToString();
            if (oParam is int)
                return oParam.ToString();
            if (oParam is long)
                return oParam.ToString();
            if (oParam is double)
                return oParam.ToString();
            if (oParam is decimal)
                return oParam.ToString();
            return "\"" + oParam + "\"";
        }
        /// <summary>
        /// Same formatting as PodajParametrWFormuleJakoOdnosnik, except that a COM range is first
        /// replaced by its Value. A range holding text is therefore quoted, and one holding a
        /// number is not.
        /// </summary>
        public string PodajParametrWFormuleJakoWartosc(object oParam)
        {
            if (oParam.GetType().FullName == "System.__ComObject") //excel range
                oParam = Lib.Reflection.GetProperty(oParam, "Value");
            if (oParam is bool)
                return ((bool)oParam).ToString();
            if (oParam is int)
                return oParam.ToString();
            if (oParam is long)
                return oParam.ToString();
            if (oParam is double)
                return oParam.ToString();
            if (oParam is decimal)
                return oParam.ToString();
            return "\"" + oParam + "\"";
        }

        /// <summary>
        /// Converts a parameter to text. Bools, numbers and strings are checked first, and Missing
        /// gives "". Any other non-null object is treated as a range: with more than one cell, its
        /// cells are joined with '&gt;', e.g. cells 1 and 2 give "1&gt;2". A single cell gives its
        /// Value, or "" when the value is null.
        /// </summary>
        public string PodajWartoscParametru(object oParam)
        {

            if (oParam is bool)
                return ((bool)oParam).ToString();
            if (oParam is int)
                return oParam.ToString();
            if (oParam is long)
                return oParam.ToString();
            if (oParam is double)
                return oParam.ToString();
            if (oParam is decimal)
                return oParam.ToString();
            if (oParam is string)
                return (string)oParam;

            if (oParam is System.Reflection.Missing)
                return "";

            try
            {
                if (oParam != null)
                {
                    // PodajWartosciKolekcji calls back into this method for each cell, and each
                    // single cell has Count 1, so the recursion stops at the Value branch.
                    if (Convert.ToInt32(Lib.Reflection.GetProperty(oParam, "Count")) > 1)
                        return String.Join(">", PodajWartosciKolekcji(oParam));
                    else
                    {
                        object oP = Lib.Reflection.GetProperty(oParam, "Value");
                        return oP != null ? oP.ToString() : "";
                    }
                }
            }
            catch (Exception ex)
            {
                LogError("PodajWartoscParametru()", ex);
            }
            // Null input, or a failure while reading Count or Value, gives null rather than "".
            return null;
        }
        /// <summary>
        /// Reads Value from oParam through its runtime type's InvokeMember. If that throws, for
        /// example on an object with no Value property, the error is logged and oParam itself is
        /// returned. Null input also returns null.
        /// </summary>
        public object PodajWartoscParametruObj(object oParam)
        {
            try
            {
                if (oParam != null)
                    return oParam.GetType().InvokeMember("Value", System.Reflection.BindingFlags.GetProperty, null, oParam, null);
            }
            catch (Exception ex)
            {
                LogError("PodajWartoscParametruObj()", ex);
            }

            return oParam;
        }
    }
}
