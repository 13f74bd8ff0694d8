/*
 * Wraps Excel worksheet, range and pivot table objects in late-bound calls through the Reflection
 * helper, so every sheet, workbook, range and pivot is handled as a plain object rather than a
 * typed interop type. Most methods return a neutral value on null input (null, an empty string,
 * -1, false or the default sheet type), catch whatever the Excel call throws, and pass it to
 * LogError instead of rethrowing. The clean-up methods RemoveComments, RemoveHiddenColumns,
 * RemoveHiddenRows and TrimPrintRange first find the items to remove and then delete them from the
 * highest index down, so indexes still waiting to be used keep pointing at the same cells.
 * GetPrintArea works out minimum and maximum rows and columns in the same form that TrimPrintRange
 * takes as parameters. Init stores the licence and builds the pivot menu items, plus the toolbar
 * and menu when the connector type is Excel2003.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using System.Runtime.InteropServices;

using Microsoft.Win32;

using Licencja;
using Lib;

namespace ExcelConnector
{
    public partial class ExcelConnector : IAppEvents, ICommandBarButtonEvents, ICommandBarComboBoxEvents
	{
        /// <summary>
        /// A null worksheet gives an empty string, but a failed read gives null after logging, so
        /// callers have to handle both values.
        /// </summary>
        public string GetWorkSheetName(object worksheet)
        {
            if (worksheet == null) { return ""; }
            try
            {
                return Reflection.GetProperty(worksheet, "Name").ToString();
            }
            catch (Exception ex)
            {
                LogError("GetWorkSheetName()", ex);
            }
            return null;
        }

        /// <summary>
        /// Falls back to SheetType.XlWorksheet both for a null worksheet and for a failed read, so
        /// the result cannot tell a real worksheet apart from a failure.
        /// </summary>
        public SheetType GetWorkSheetType(object worksheet)
        {
            if (worksheet == null) { return SheetType.XlWorksheet; }
            try
            {
                // Excel returns the sheet type as a number, which is converted to int and then
                // cast to SheetType.
                return (SheetType)Convert.ToInt32(Reflection.GetProperty(worksheet, "Type"));
            }
            catch (Exception ex)
            {
                LogError("GetWorkSheetType()", ex);
            }
            return SheetType.XlWorksheet;
        }

        /// <summary>
        /// Names longer than 30 characters are cut to their first 30; for example, a 35-character
        /// name keeps characters 1 to 30. A null name throws on Length inside the try, so the error
        /// is logged and the sheet keeps its old name.
        /// </summary>
        public void SetWorkSheetName(object worksheet, string name)
        {
            if (worksheet == null) { return; }
            try
            {
                if (name.Length > 30) { name = name.Substring(0, 30); }
                Reflection.SetProperty(worksheet, "Name", name);
            }
            catch (Exception ex)
            {
                LogError("GetWorkSheetName()", ex);
            }
        }

        /// <summary>
        /// Looks the sheet up by name in the workbook's Sheets collection, which in Excel holds
        /// chart sheets as well as worksheets.
        /// </summary>
        public object GetWorkSheetByName(object workbook, string worksheetName)
        {
            if (workbook == null) { return null; }
            try
            {
                object worksheets = Reflection.GetProperty(workbook, "Sheets");
                // Excel throws for a name that is not in the collection; that error is logged here
                // and the caller gets null.
                return Reflection.GetItem(worksheets, worksheetName);
            }
            catch (Exception ex)
            {
                LogError("GetWorkSheetByName()", ex);
            }
            return null;
        }

        /// <summary>
        /// In Excel's object model a worksheet's Parent is the workbook that holds it. No null
        /// check is made before the call.
        /// </summary>
        public object GetWorkbookByWorksheet(object worksheet)
        {
            try
            {
                return Reflection.GetProperty(worksheet, "Parent");
            }
            catch (Exception ex)
            {
                LogError("GetWorkbookByWorksheet()", ex);
            }
            return null;
        }

        /// <summary>
        /// Runs the sheet's Calculate and retries while Excel reports it is busy. It returns true
        /// on every path, including after a logged failure, so a caller only learns of a failure
        /// from the log.
        /// </summary>
        public bool WorksheetCalculate(object worksheet)
        {
            try
            {
                // Only TargetInvocationException retries are counted. A busy-server COMException
                // does not increase this counter.
                int calculateErrorCount = 0;
                do
                {
                    try
                    {
                        // On success, break leaves the do-while(true) loop; retrying and
                        // rethrowing are the only other ways out.
                        Reflection.InvokeMethod(worksheet, "Calculate");
                        break;
                    }
                    catch (COMException comException)
                    {
                        // A busy Excel server is detected from the message text and retried every
                        // 100 ms. This path has no retry limit, so the loop runs for as long as
                        // Excel keeps answering busy.
                        if (comException.Message.Contains("RPC_E_SERVERCALL_RETRYLATER"))
                        {
                            Thread.Sleep(100);
                        }
                        else
                        {
                            // Any other COMException goes to the outer catch and is logged.
                            throw;
                        }
                    }
                    catch (System.Reflection.TargetInvocationException)
                    {
                        // Allows ten extra attempts 100 ms apart. The eleventh failure is rethrown
                        // to the outer catch.
                        if (calculateErrorCount < 10)
                        {
                            calculateErrorCount++;
                            Thread.Sleep(100);
                        }
                        else
                        {
                            throw;
                        }
                    }
                } while (true);
            }
            catch (Exception ex)
            {
                // The exception's full type name is added to the log label, so a logged
                // COMException and a logged TargetInvocationException can be told apart.
                LogError("WorksheetCalculate()+" + ex.GetType().FullName, ex);
            }
            return true;
        }

        /// <summary>
        /// Calls Insert on the whole Columns collection of the sheet with the arguments 1 and 1.
        /// Any error is logged and not passed on.
        /// </summary>
        public void InsertColumn(object worksheet)
        {
            try
            {
                object columns = Reflection.GetProperty(worksheet, "Columns");
                Reflection.InvokeMethod(columns, "Insert", 1,1);
            }
            catch (Exception ex)
            {
                LogError("InsertColumn()", ex);
            }
        }

        public void RemoveComments(object worksheet)
        {
            if (worksheet == null) { return; }
            try
            {

                object comments = Reflection.GetProperty(worksheet, "Comments");
                // A sheet without a Comments collection is left unchanged.
                if (comments == null) { return; }
                int commentCount = Convert.ToInt32(Reflection.GetProperty(comments, "Count"));
                // Deletes from the last index down, because deleting a comment shifts the later
                // ones forward. With three comments it deletes items 3, 2, then 1; counting up
                // would skip every second comment.
                for (int i = commentCount; i > 0; i--)
                {
                    object comment = Reflection.InvokeMethod(comments, "Item", i);
                    Reflection.InvokeMethod(comment, "Delete");
                   
                }
            }
            catch (Exception ex)
            {
                LogError("RemoveComments()", ex);
            }
        }

        /// <summary>
        /// Deletes every form control and OLE control shape on the sheet and keeps all other
        /// shapes.
        /// </summary>
        public void RemoveVBObjects(object worksheet)
        {
            if (worksheet == null) { return; }
            try
            {
                object shapes = Reflection.GetProperty(worksheet, "Shapes");
                if (shapes == null) { return; }
                // shapeProcessed counts shapes kept so far, and the loop runs until every
                // remaining shape has been kept.
                int shapeCount = Convert.ToInt32(Reflection.GetProperty(shapes, "Count"));
                int shapeProcessed = 0;
                while (shapeCount > shapeProcessed)
                {
                    // Takes the first shape not yet kept: a matching shape is deleted and the rest
                    // shift down, so the same index is read again; a kept shape raises
                    // shapeProcessed and moves on to the next index.
                    object child = Reflection.InvokeMethod(shapes, "Item", shapeProcessed + 1);
                    int type = Convert.ToInt32(Reflection.GetProperty(child, "Type"));
                    // Example: with shapes [button, picture, checkbox], where the button and
                    // checkbox are controls, item 1 (the button) is deleted, leaving a count of 2.
                    // Item 1 (the picture) is then kept, so processed becomes 1. Item 2 (the
                    // checkbox) is deleted, leaving a count of 1, which ends the loop.
                    if (type == (int)ShapeType.MsoFormControl || type == (int)ShapeType.MsoOLEControlObject)
                    {
                        Reflection.InvokeMethod(child, "Delete");
                    }
                    else
                    {
                        shapeProcessed++;
                    }
                    // The count is read again after every step because a deletion lowers it.
                    shapeCount = Convert.ToInt32(Reflection.GetProperty(shapes, "Count"));
                }
            }
            catch (Exception ex)
            {
                LogError("RemoveVBObjects()", ex);
            }

        }

        /// <summary>
        /// Returns the single-cell ranges of the used area, or only those of one SpecialCells type
        /// when cellType is not All.
        /// </summary>
        public List<object> GetUsedCells(object worksheet, XlCellType cellType = XlCellType.All)
        {
            // Null is returned only for a null worksheet. A missing used range or any failure
            // gives an empty or partly filled list.
            if (worksheet == null) { return null; }
            List<object> usedCells = new List<object>();
            try
            {
                object usedRange = Reflection.GetProperty(worksheet, "UsedRange");
                if (usedRange == null) { return usedCells; }
                if (cellType != XlCellType.All)
                {
                    try
                    {
                        // Excel's SpecialCells throws when no cell of the requested type exists.
                        // The empty catch below turns that, and any error in the area loop, into a
                        // list with whatever cells were added so far, without logging.
                        usedRange = Reflection.InvokeMethod(usedRange, "SpecialCells", cellType);
                        if (usedRange != null)
                        {
                            // SpecialCells can return several separate blocks. Each block in Areas
                            // is walked in turn, so the cells come area by area.
                            object areas = Reflection.GetProperty(usedRange, "Areas");
                            int areaCount = Conv.ToInt32(Reflection.GetProperty(areas, "Count"));
                            for (int i = 1; i <= areaCount; i++)
                            {
                                object area = Reflection.GetItem(areas, i);
                                object cells = Reflection.GetProperty(area, "Cells");
                                int cellCount = Convert.ToInt32(Reflection.GetProperty(cells, "Count"));
                                for (int j = 1; j <= cellCount; j++)
                                {
                                    usedCells.Add(Reflection.GetItem(cells, j));
                                }
                            }
                        }
                    }
                    catch { }
                }
                else
                {
                        // Range.Cells is indexed across each row before moving down. For a used
                        // range of A1:B2 the list holds A1, B1, A2, B2.
                        object cells = Reflection.GetProperty(usedRange, "Cells");
                        int cellCount = Convert.ToInt32(Reflection.GetProperty(cells, "Count"));
                        for (int i = 1; i <= cellCount; i++)
                        {
                            usedCells.Add(Reflection.GetItem(cells, i));
                        }
                }
            }
            catch (Exception ex)
            {
                LogError("GetUsedCells(ws, " + cellType + ")", ex);
            }
            return usedCells;
        }

        /// <summary>
        /// Returns one ExcelArea per separate block of cells that SpecialCells finds, each built by
        /// GetExcelAreaByRange with the given worksheet name.
        /// </summary>
        public List<ExcelArea> GetUsedCellAreas(object worksheet, String worksheetName = null, XlCellType cellType = XlCellType.All)
        {
            if (worksheet == null) { return null; }
            List<ExcelArea> usedCells = new List<ExcelArea>();
            try
            {
                object usedRange = Reflection.GetProperty(worksheet, "UsedRange");
                try
                {
                    // SpecialCells is called whatever cellType is, including the All default. If
                    // it throws, usedRange becomes null and the method returns an empty list
                    // without logging.
                    usedRange = Reflection.InvokeMethod(usedRange, "SpecialCells", cellType);
                }
                catch 
                {
                    usedRange = null;
                }
                // Null is returned only for a null worksheet. Finding no cells gives an empty
                // list.
                if (usedRange != null)
                {
                    object areas = Reflection.GetProperty(usedRange, "Areas");
                    int areaCount = Conv.ToInt32(Reflection.GetProperty(areas, "Count"));
                    for (int i = 1; i <= areaCount; i++)
                    {
                        object area = Reflection.GetItem(areas, i);
                        ExcelArea excelArea = GetExcelAreaByRange(area, worksheetName);
                        usedCells.Add(excelArea);
                    }
                }
            }
            catch (Exception ex)
            {
                LogError("GetUsedCellAreas(ws, " + cellType + ")", ex);
            }
            return usedCells;
        }

        /// <summary>
        /// Reads the sheet's print area setting and works out the smallest and largest row and
        /// column it covers.
        /// </summary>
        public ExcelPrintArea GetPrintArea(object worksheet)
        {
            int minRow = 0;
            int minCol = 0;
            int maxRow = 0;
            int maxCol = 0;
            if (worksheet == null) { return null; }
            try
            {
                object pageSetup = Reflection.GetProperty(worksheet, "PageSetup");
                object printAreaSettings = Reflection.GetProperty(pageSetup, "PrintArea");
                // PrintArea can come back null when no print area is set. That case returns null,
                // just as a null worksheet or a logged failure does.
                string printArea = printAreaSettings == null ? null : printAreaSettings.ToString();
                if (printArea == null) { return null; }
                // The print area text is evaluated on the sheet to turn it into a range object.
                object range = Reflection.InvokeMethod(worksheet, "Evaluate", printArea);
                // A result that is not a COM object is not a range, so only the text is kept, with
                // no bounds.
                if (!range.GetType().IsCOMObject) { return new ExcelPrintArea(printArea); }
                object cells = Reflection.GetProperty(range, "Cells");
                int cellCount = Convert.ToInt32(Reflection.GetProperty(cells, "Count"));
                // Every cell of the print area is read over COM one by one, so the time taken
                // grows with the number of cells.
                for (int i = 1; i <= cellCount; i++)
                {
                    object cell = Reflection.GetItem(cells, i);
                    int column = Convert.ToInt32(Reflection.GetProperty(cell, "Column"));
                    int row = Convert.ToInt32(Reflection.GetProperty(cell, "Row"));
                    // Zero means "not set yet", so the first cell sets both minimums. For a print
                    // area of B2:D5 the loop ends with minCol 2, maxCol 4, minRow 2 and maxRow 5.
                    if (column < minCol || minCol == 0) minCol = column;
                    if (column > maxCol) maxCol = column;
                    if (row < minRow || minRow == 0) minRow = row;
                    if (row > maxRow) maxRow = row;
                }
                return new ExcelPrintArea(printArea, minCol, maxCol, minRow, maxRow);
            }
            catch (Exception ex)
            {
                LogError("GetPrintArea()", ex);
            }
            return null;
        }

        /// <summary>
        /// Finds the columns of the used range that IsInHiddenColumn reports as hidden, then
        /// deletes them.
        /// </summary>
        public void RemoveHiddenColumns(object worksheet)
        {
            if (worksheet == null) return;
            List<int> columns = new List<int>();
            try
            {
                object usedRange = Reflection.GetProperty(worksheet, "UsedRange");
                object colsUsed = Reflection.GetProperty(usedRange, "Columns");
                int ccnt = Convert.ToInt32(Reflection.GetProperty(colsUsed, "Count"));
                for (int i = 1; i <= ccnt; i++)
                {
                    object col = Reflection.GetItem(colsUsed, i);
                    // Columns that are not hidden are skipped before their number is read.
                    if (!IsInHiddenColumn(col)) { continue; }
                    int columnIndex = Conv.ToInt32(Reflection.GetProperty(col, "Column"));
                    // Zero, negative or repeated column numbers are not added, so each column is
                    // deleted at most once.
                    if ((columnIndex > 0) && !columns.Contains(columnIndex))
                    {
                        columns.Add(columnIndex);
                    }
                }
                // The numbers were collected from left to right, so walking the list backwards
                // deletes from right to left. With hidden columns 3 and 5, column 5 goes first;
                // deleting column 3 first would move column 5 to column 4.
                for (int i = columns.Count-1; i >= 0; i--)
                {
                    // The address points at row 1 of the hidden column and is handed to
                    // DeleteColumn.
                    DeleteColumn(worksheet, new ExcelAddress(_rcNames, "", 1, columns[i]));
                }
            }
            catch (Exception ex)
            {
                LogError("RemoveHiddenColumns()", ex);
            }
        }

        /// <summary>
        /// Does the same as RemoveHiddenColumns but for rows, using IsInHiddenRow and DeleteRow.
        /// </summary>
        public void RemoveHiddenRows(object worksheet)
        {
            if (worksheet == null) return;
            List<int> rows = new List<int>();
            try
            {
                object usedRange = Reflection.GetProperty(worksheet, "UsedRange");
                object rowsUsed = Reflection.GetProperty(usedRange, "Rows");
                int rcnt = Convert.ToInt32(Reflection.GetProperty(rowsUsed, "Count"));
                for (int i = 1; i <= rcnt; i++)
                {
                    object row = Reflection.GetItem(rowsUsed, i);
                    if (!IsInHiddenRow(row)) { continue; }
                    int rowIndex = Conv.ToInt32(Reflection.GetProperty(row, "Row"));
                    if ((rowIndex > 0) && !rows.Contains(rowIndex))
                    {
                        rows.Add(rowIndex);
                    }
                }
                // Rows are deleted from the bottom up so that the row numbers still to be deleted
                // stay valid.
                for (int i = rows.Count-1; i >= 0; i--)
                {
                    DeleteRow(worksheet, new ExcelAddress(_rcNames, "", rows[i], 1));
                }
            }
            catch (Exception ex)
            {
                LogError("RemoveHiddenRows()", ex);
            }
        }

        /// <summary>
        /// Deletes used rows outside minRow to maxRow and used columns outside minCol to maxCol.
        /// Both bounds are inclusive and are 1-based sheet numbers.
        /// </summary>
        public void TrimPrintRange(object worksheet, int minRow, int minCol, int maxRow, int maxCol)
        {
            if (worksheet == null) { return; }
            try
            {
                object usedRange = Reflection.GetProperty(worksheet, "UsedRange");
                List<int> rowsToDelete = new List<int>();
                List<int> columnsToDelete = new List<int>();
                object rows = Reflection.GetProperty(usedRange, "Rows");
                int count = Convert.ToInt32(Reflection.GetProperty(rows, "Count"));
                for (int i = 1; i <= count; i++)
                {
                    object row = Reflection.GetItem(rows, i);
                    int rowNumber = Convert.ToInt32(Reflection.GetProperty(row, "Row"));
                    // Example: used rows 1 to 10 with minRow 3 and maxRow 8 mark rows 1, 2, 9 and
                    // 10 for deletion.
                    if ((rowNumber < minRow) || (rowNumber > maxRow))
                    {
                        rowsToDelete.Add(rowNumber);
                    }
                }

                object columns = Reflection.GetProperty(usedRange, "Columns");
                count = Convert.ToInt32(Reflection.GetProperty(columns, "Count"));
                for (int i = 1; i <= count; i++)
                {
                    object column = Reflection.GetItem(columns, i);
                    int columTestNumber = Convert.ToInt32(Reflection.GetProperty(column, "Column"));
                    if ((columTestNumber < minCol) || (columTestNumber > maxCol))
                    {
                        columnsToDelete.Add(columTestNumber);
                    }
                }
                // Both lists were filled from low to high and are reversed so that deletion starts
                // at the far end. For the example above this gives 10, 9, 2, 1.
                rowsToDelete.Reverse();
                columnsToDelete.Reverse();

                // Both lists are built before any deletion, so deleting rows does not change the
                // column numbers already collected.
                foreach (int rowIndex in rowsToDelete)
                {
                    DeleteRow(worksheet, new ExcelAddress(_rcNames,"", rowIndex, 1));
                }

                foreach (int colIndex in columnsToDelete)
                {
                    DeleteColumn(worksheet, new ExcelAddress(_rcNames, "", 1, colIndex));
                }
            }
            catch (Exception ex)
            {
                LogError("TrimPrintRange()", ex);
            }
        }

        /// <summary>
        /// Removes outline grouping and unhides every column and row of the used range.
        /// </summary>
        public void ShowAll(object worksheet)
        {
            if (worksheet == null) { return; }
            try
            {
                // Outlining is switched off on the sheet before any ungrouping is done.
                Reflection.SetProperty(worksheet, "EnableOutlining", false);
                object usedRange = Reflection.GetProperty(worksheet, "UsedRange");

                object columns = Reflection.GetProperty(usedRange, "Columns");
                int columnCount = Convert.ToInt32(Reflection.GetProperty(columns, "Count"));
                for (int i = 1; i <= columnCount; i++)
                {
                    object column = Reflection.GetItem(columns, i);
                    object outlineLevel = Reflection.GetProperty(column, "OutlineLevel");
                    // Hidden is read before ungrouping, so the unhide step acts on the state the
                    // column had at the start.
                    object hidden = Reflection.GetProperty(column, "Hidden");
                    // OutlineLevel comes back as a double. Each Ungroup lowers it, and the loop
                    // repeats until the level is 1. A value that is not a double ends the loop at
                    // once.
                    while ((outlineLevel is double) && ((double)outlineLevel > 1))
                    {
                        Reflection.InvokeMethod(column, "Ungroup");
                        outlineLevel = Reflection.GetProperty(column, "OutlineLevel");
                    }
                    // The value is checked to be a bool before the cast, so a result that is not a
                    // bool is skipped instead of throwing.
                    if ((hidden is bool) && ((bool)hidden))
                    {
                        Reflection.SetProperty(column, "Hidden", false);
                    }
                }

                // UsedRange is read again so that the row pass works on the range as it is after
                // the column pass.
                usedRange = Reflection.GetProperty(worksheet, "UsedRange");
                object rows = Reflection.GetProperty(usedRange, "Rows");
                // columnCount is reused here and holds the row count.
                columnCount = Convert.ToInt32(Reflection.GetProperty(rows, "Count"));
                for (int i = 1; i <= columnCount; i++)
                {
                    object row = Reflection.GetItem(rows, i);
                    object outlineLevel = Reflection.GetProperty(row, "OutlineLevel");
                    object hidden = Reflection.GetProperty(row, "Hidden");
                    while ((outlineLevel is double) && ((double)outlineLevel > 1))
                    {
                        Reflection.InvokeMethod(row, "Ungroup");
                        outlineLevel = Reflection.GetProperty(row, "OutlineLevel");
                    }
                    if ((hidden is bool) && ((bool)hidden))
                    {
                        Reflection.SetProperty(row, "Hidden", false);
                    }
                }
            }
            catch (Exception ex)
            {
                LogError("ShowAll()", ex);
            }
        }

        /// <summary>
        /// Unprotect is called only when ProtectContents reports that the sheet contents are
        /// protected. Type.Missing leaves out the password argument.
        /// </summary>
        public void WorksheetUnprotect(object worksheet)
        {
            if (worksheet == null) { return; }
                try
                {
                    bool protectContents = Convert.ToBoolean(Reflection.GetProperty(worksheet, "ProtectContents"));
                    if (protectContents)
                    Reflection.InvokeMethod(worksheet, "Unprotect", System.Type.Missing);
                }
                catch (Exception ex)
                {
                    LogError("Unprotect()", ex);
                }
        }

        public void WorksheetProtect(object worksheet)
        {
            if (worksheet == null) { return; }

            try
            {
                // Sixteen Type.Missing values are passed, one for each optional parameter of
                // Protect, so Excel's defaults apply and no password is given.
                Reflection.InvokeMethod(worksheet, "Protect",
                      new object[] { System.Type.Missing, System.Type.Missing, System.Type.Missing,
                        System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing,
                        System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing,
                         System.Type.Missing, System.Type.Missing, System.Type.Missing, System.Type.Missing,
                         System.Type.Missing});
            }
            catch (Exception ex)
            {
                LogError("Protect()", ex);
            }
        }

        /// <summary>
        /// Evaluates the formula on whichever sheet is active at the time of the call. Null is
        /// returned when no sheet is active or when the evaluation fails.
        /// </summary>
        public object Evaluate(object formula)
        {
            object worksheet = GetActiveWorkSheet();
            if (worksheet == null) 
            { 
                return null; 
            }
            try
            {
                return Reflection.InvokeMethod(worksheet, "Evaluate", formula);
            }
            catch (Exception ex)
            {
                LogError("Evaluate()", ex);
           }
            return null;
        }

        public string EvaluateString(object formula)
        {
            // Evaluate logs its own failures and returns null. That null flows through to the last
            // line and is returned as null.
            object data = Evaluate(formula);
            try
            {
                // A range result gives its Value as text, "" for an empty cell. A plain result is
                // not a range, so its own ToString is used below.
                if (data != null && !(data is IConvertible))
                    return Convert.ToString(Reflection.GetProperty(data, "Value"));
            }
            catch(Exception ex)
            {
                LogError("EvaluateString()", ex);
            }
            // A convertible result such as a number, string or bool is converted with its
            // ToString. For example, a result of 0.25 becomes "0.25" or "0,25", depending on the
            // current culture.
            return data == null ? null : data.ToString();
        }

        /// <summary>
        /// Returns the pivot table that holds the current selection. Excel throws when the
        /// selection is outside a pivot, and that is logged and returns null.
        /// </summary>
        public object PobierzAktywnaTabelePrzestawna()
        {
            try
            {
                object selection = Reflection.GetProperty(_application, "Selection");
                if (selection == null) return null;
                return Reflection.GetProperty(selection, "PivotTable");
            }
            catch (Exception ex)
            {
                LogError("PobierzAktywnaTabelePrzestawna()", ex);
            }
            return null;
        }

        /// <summary>
        /// Collects the names of the pivot fields in the filter, column or row area, in Excel's
        /// order, starting at index 1.
        /// </summary>
        public List<string> PobierzAtrybutyWymiarowTabeliPrzestawnej(object pivotTable, PolozenieWymiaruTabeliPrzestawnej polozenieWymiaru)
        {
            List<string> atrybuty = new List<string>();
            try
            {
                bool ok = true;
                // Each pass asks for field i. The loop ends only when that call throws, which is
                // how the end of the list is found, and this normal end is also written to the
                // log.
                for (int i = 1; ok; i++)
                {
                    object tmp = null;
                    try
                    {
                        switch (polozenieWymiaru)
                        {
                            case PolozenieWymiaruTabeliPrzestawnej.Filtr:
                                tmp = Reflection.InvokeMethod(pivotTable, "PageFields", i);
                                break;
                            case PolozenieWymiaruTabeliPrzestawnej.Kolumna:
                                tmp = Reflection.InvokeMethod(pivotTable, "ColumnFields", i);
                                break;
                            case PolozenieWymiaruTabeliPrzestawnej.Wiersz:
                                tmp = Reflection.InvokeMethod(pivotTable, "RowFields", i);
                                break;
                        }
                    }
                    catch (Exception ex1) 
                    { 
                        ok = false;
                        LogError("PobierzAtrybutyWymiarowTabeliPrzestawnej()", ex1);
                    }
                    // A field is added only if the call succeeded and returned an object.
                    if (ok && (tmp != null)) atrybuty.Add(Reflection.GetProperty(tmp, "Name").ToString());
                }
            }
            catch (Exception ex)
            {
                LogError("PobierzAtrybutyWymiarowTabeliPrzestawnej()", ex);
            }
            return atrybuty;
        }

        /// <summary>
        /// Returns the top-left cell of TableRange1 as a Point, with X as the 1-based column and Y
        /// as the 1-based row. A failure gives the (int.MinValue, int.MinValue) point, which a
        /// caller can test for.
        /// </summary>
        public Point PobierzPolozenieTabeliPrzestawnej(object pivotTable)
        {
            try
            {
                object range = Reflection.GetProperty(pivotTable, "TableRange1");
                int x = Convert.ToInt32(Reflection.GetProperty(range, "Column"));
                int y = Convert.ToInt32(Reflection.GetProperty(range, "Row"));
                return new Point(x, y);
            }
            catch (Exception ex)
            {
                LogError("PobierzPolozenieTabeliPrzestawnej()", ex);
            }
            return new Point(int.MinValue, int.MinValue);
        }

        /// <summary>
        /// Each area kind reads a different pivot range and returns its top row, left column, row
        /// count, column count and cell values. Every case has its own try and returns null on
        /// failure, and an area kind not listed here also ends in null.
        /// </summary>
        public ObszarTabeliPrzestawnej PobierzObszarTabeliPrzestawnej(object pivotTable, RodzajObszaruTabeliPrzestawnej polozenie)
        {
            try
            {
                switch (polozenie)
                {
                    case RodzajObszaruTabeliPrzestawnej.Filtry:
                        try
                        {
                            // PageRange holds the filter fields above the pivot table.
                            object range = Reflection.GetProperty(pivotTable, "PageRange");
                            object rows = Reflection.GetProperty(range, "Rows");
                            object columns = Reflection.GetProperty(range, "Columns");
                            return new ObszarTabeliPrzestawnej(
                                Convert.ToInt32(Reflection.GetProperty(range, "Row")),
                                Convert.ToInt32(Reflection.GetProperty(range, "Column")),
                                Convert.ToInt32(Reflection.GetProperty(rows, "Count")),
                                Convert.ToInt32(Reflection.GetProperty(columns, "Count")),
                                (object[,])Reflection.GetProperty(range, "Value"));
                        }
                        catch (Exception ex)
                        {
                            LogError("PobierzObszarTabeliPrzestawnej()", ex);
                        }
                        return null;
                    case RodzajObszaruTabeliPrzestawnej.Kolumny:
                        try
                        {
                            object columns = Reflection.GetProperty(pivotTable, "ColumnRange");
                            object rows = Reflection.GetProperty(columns, "Rows");
                            object cols = Reflection.GetProperty(columns, "Columns");
                            return new ObszarTabeliPrzestawnej(
                                Convert.ToInt32(Reflection.GetProperty(columns, "Row")),
                                Convert.ToInt32(Reflection.GetProperty(columns, "Column")),
                                Convert.ToInt32(Reflection.GetProperty(rows, "Count")),
                                Convert.ToInt32(Reflection.GetProperty(cols, "Count")),
                                (object[,])Reflection.GetProperty(columns, "Value"));
                        }
                        catch (Exception ex)
                        {
                            LogError("PobierzObszarTabeliPrzestawnej()", ex);
                        }
                        return null;
                    // DataLabelRange may be a single cell, and Excel then returns its Value as a
                    // plain value rather than an array. This case is the only one that runs Value
                    // through ToValueArray.
                    case RodzajObszaruTabeliPrzestawnej.Miary:
                        try
                        {
                            object dataLabelRange = Reflection.GetProperty(pivotTable, "DataLabelRange");
                            object rows = Reflection.GetProperty(dataLabelRange, "Rows");
                            object cols = Reflection.GetProperty(dataLabelRange, "Columns");
                            return new ObszarTabeliPrzestawnej(
                                Convert.ToInt32(Reflection.GetProperty(dataLabelRange, "Row")),
                                Convert.ToInt32(Reflection.GetProperty(dataLabelRange, "Column")),
                                Convert.ToInt32(Reflection.GetProperty(rows, "Count")),
                                Convert.ToInt32(Reflection.GetProperty(cols, "Count")),
                                ToValueArray(Reflection.GetProperty(dataLabelRange, "Value")));
                        }
                        catch (Exception ex)
                        {
                            LogError("PobierzObszarTabeliPrzestawnej()", ex);
                        }
                        return null;
                    case RodzajObszaruTabeliPrzestawnej.Wartosci:
                        try
                        {
                            // DataBodyRange holds the value cells of the pivot, without the row
                            // and column headers.
                            object range = Reflection.GetProperty(pivotTable, "DataBodyRange");
                            object rows = Reflection.GetProperty(range, "Rows");
                            object cols = Reflection.GetProperty(range, "Columns");
                            return new ObszarTabeliPrzestawnej(
                                Convert.ToInt32(Reflection.GetProperty(range, "Row")),
                                Convert.ToInt32(Reflection.GetProperty(range, "Column")),
                                Convert.ToInt32(Reflection.GetProperty(rows, "Count")),
                                Convert.ToInt32(Reflection.GetProperty(cols, "Count")),
                                (object[,])Reflection.GetProperty(range, "Value"));
                        }
                        catch (Exception ex)
                        {
                            LogError("PobierzObszarTabeliPrzestawnej()", ex);
                        }
                        return null;
                    case RodzajObszaruTabeliPrzestawnej.Wiersze:
                        try
                        {
                            object rowRange = Reflection.GetProperty(pivotTable, "RowRange");
                            object rows = Reflection.GetProperty(rowRange, "Rows");
                            object cols = Reflection.GetProperty(rowRange, "Columns");
                            return new ObszarTabeliPrzestawnej(
                                Convert.ToInt32(Reflection.GetProperty(rowRange, "Row")),
                                Convert.ToInt32(Reflection.GetProperty(rowRange, "Column")),
                                Convert.ToInt32(Reflection.GetProperty(rows, "Count")),
                                Convert.ToInt32(Reflection.GetProperty(cols, "Count")),
                                (object[,])Reflection.GetProperty(rowRange, "Value"));
                        }
                        catch (Exception ex)
                        {
                            LogError("PobierzObszarTabeliPrzestawnej()", ex);
                        }
                        return null;
                }
            }
            catch (Exception ex)
            {
                LogError("PobierzObszarTabeliPrzestawnej()", ex);
            }
            return null;
        }

        /// <summary>
        /// Returns an array as it is. Any other value, including null, is placed in a new 1-by-1
        /// array whose only index is [1, 1], which matches the 1-based arrays Excel returns for
        /// multi-cell ranges. For example, 42 becomes an array where array[1,1] is 42.
        /// </summary>
        private static object[,] ToValueArray(object value)
        {
            object[,] array = value as object[,];
            if (array != null) { return array; }
            array = (object[,])Array.CreateInstance(typeof(object), new int[] { 1, 1 }, new int[] { 1, 1 });
            array[1, 1] = value;
            return array;
        }

        /// <summary>
        /// Returns the Position of the pivot field when the addressed cell is a column, row, page
        /// or data item of a pivot table, and -1 in every other case.
        /// </summary>
        public int CzyKomorkaZawieraElementTabeliPrzestawnej(object worksheet, ExcelAddress address)
        {
            if (worksheet == null) { return -1; }
            try
            {
                object area = Reflection.GetProperty(worksheet, "Range", address.RangeArray);
                bool contains = false;
                try
                {
                    // Reading LocationInTable throws for a cell outside any pivot table. The inner
                    // catch logs this and leaves contains false, so the method returns -1.
                    int locationInTable = Convert.ToInt32(Reflection.GetProperty(area, "LocationInTable"));
                    contains = (area != null) && ((locationInTable == (int)LocationInTable.XlColumnItem) || (locationInTable == (int)LocationInTable.XlRowItem) || (locationInTable == (int)LocationInTable.XlPageItem) || (locationInTable == (int)LocationInTable.XlDataItem));
                }
                catch (Exception ex)
                {
                    LogError("CzyKomorkaZawieraElementTabeliPrzestawnej()", ex);
                }
                if (!contains) { return -1; }
                // The field's Position is read only after the cell has been confirmed to be a
                // pivot item.
                object pivotField = Reflection.GetProperty(area, "PivotField");
                object position = Reflection.GetProperty(pivotField, "Position");
                return Convert.ToInt32(position);
            }
            catch (Exception ex)
            {
                LogError("CzyKomorkaZawieraElementTabeliPrzestawnej()", ex);
            }
            return -1;
        }

        /// <summary>
        /// Finds the sheet named in the address inside the given workbook. Returns true only when
        /// the cell lies in the value body of a pivot table.
        /// </summary>
        public bool CzyKomorkaZawieraMiareTabeliPrzestawnej(object workbook, ExcelAddress address)
        {
            if (workbook == null) { return false; }
            try
            {
                object worksheet = GetWorkSheetByName(workbook, address.Worksheet);
                if (worksheet == null) { return false; }
                object range = Reflection.GetProperty(worksheet, "Range", address.RangeArray);
                if (range == null) { return false; }
                int type = Convert.ToInt32(Reflection.GetProperty(range, "LocationInTable"));
                // Any other location, or a cell outside a pivot that makes LocationInTable throw,
                // results in false.
                return type == (int)LocationInTable.XlTableBody;
            }
            catch (Exception ex)
            {
                LogError("CzyKomorkaZawieraMiareTabeliPrzestawnej()", ex);
            }
            return false;
        }

        #region initializing

        /// <summary>
        /// This method throws when the licence is null, unlike the methods above, which log errors
        /// instead of passing them on.
        /// </summary>
        public void Init(Licencja.Licencja licencja, bool saWtyczki)
        {
            if (licencja == null) throw new ArgumentNullException("licencja");
            // The licence is stored before any menu is built.
            _licencja = licencja;
            // Pivot menu items are created only for a registered program. WezDoPlanu is included
            // only when FeatureZamienTabeleNaPlan is set, because the ": 0" branch adds no flag.
            if (licencja.ProgramZarejestrowany)
                CreatePivotMenuItems(PivotMenuItem.MiaraX | PivotMenuItem.MiaraD | PivotMenuItem.Miara | PivotMenuItem.Element | (licencja.FeatureZamienTabeleNaPlan ? PivotMenuItem.WezDoPlanu : 0) | PivotMenuItem.ZmienZrodlo);
            // The toolbar and menu are built only for the Excel2003 connector type, and both are
            // told whether the program is registered. The menu also receives saWtyczki.
            if (_connectorType == ConnectorType.Excel2003)
            {
                CreateToolBarExcel2003(licencja.ProgramZarejestrowany);
                CreateMenuExcel2003(licencja.ProgramZarejestrowany, saWtyczki);
            }
        }

        #endregion
	}
}
