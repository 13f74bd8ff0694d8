/*
 * Reads and writes cells of the running Excel application held in _application, using Reflection
 * helper calls by property, item and method name. Most methods find a worksheet, either by name
 * through GetWorkSheetByName or as an argument, and build a Range from an ExcelAddress or
 * ExcelArea. They then get or set one property on it, such as Value, Formula, FormulaLocal,
 * NumberFormat, Interior, Borders or FormatConditions. Overloads without a workbook use the active
 * workbook or active cell and pass on to the workbook overloads. Most methods catch their own
 * exceptions, send them to LogError and return a default such as null, false, -1 or an empty list.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Lib;

namespace ExcelConnector
{
    public partial class ExcelConnector : IAppEvents, ICommandBarButtonEvents, ICommandBarComboBoxEvents
    {
        /// <summary>
        /// Builds one ExcelArea for each area of the current selection, so a multi-area selection
        /// such as A1:B2 plus D5 gives two entries. The list can be empty: when there is no
        /// selection, or when an error is logged before any area is added.
        /// </summary>
        public List<ExcelArea> GetSelectedAreas()
        {
            // The list is created before the try block, so areas added before a failure are still
            // returned.
            var list = new List<ExcelArea>();
            try
            {
                object selection = Reflection.GetProperty(_application, "Selection");
                if (selection != null)
                {
                    var areas = Reflection.GetProperty(selection, "Areas");
                    var count = Convert.ToInt32(Reflection.GetProperty(areas, "Count"));
                    // Excel collections are 1-based, so the loop runs from 1 up to and including
                    // Count.
                    for (var idx = 1; idx <= count; ++idx)
                    {
                        var tmp = Reflection.GetItem(areas, idx);
                        var ws = Reflection.GetProperty(tmp, "Worksheet");
                        var rows = Reflection.GetProperty(tmp, "Rows");
                        var cols = Reflection.GetProperty(tmp, "Columns");
                        // ExcelArea takes the top-left row and column plus the row and column
                        // counts of the area. For example, B3:D7 gives row 3, column 2, 5 rows and
                        // 3 columns.
                        list.Add(new ExcelArea(_rcNames, Convert.ToString(Reflection.GetProperty(ws, "Name")),
                            Convert.ToInt32(Reflection.GetProperty(tmp, "Row")),
                            Convert.ToInt32(Reflection.GetProperty(tmp, "Column")),
                            Convert.ToInt32(Reflection.GetProperty(rows, "Count")),
                            Convert.ToInt32(Reflection.GetProperty(cols, "Count"))));
                    }
                }
            }
            catch (Exception ex)
            {
                LogError("GetSelectedAreas()", ex);
            }
            return list;
        }

        /// <summary>
        /// Always returns a 2-D array that callers can index as [row, column] from 1. A multi-cell
        /// Range returns object[,] directly, which is passed through unchanged. A single-cell
        /// scalar is wrapped in a 1x1 array.
        /// </summary>
        private object[,] GetBuffer(object value)
        {
            object[,] values = value as object[,];
            if (values != null) return values;
            // Array.CreateInstance with lower bounds {1, 1} keeps the wrapped scalar at [1, 1],
            // matching the 1-based arrays Excel returns. A plain new object[1,1] would put it at
            // [0,0] and break callers.
            values = (object[,])Array.CreateInstance(typeof(Object), new int[] { 1, 1 }, new int[] { 1, 1 });
            values[1, 1] = value;
            return values;
        }

        /// <summary>
        /// Resolves the range from area.RangeArray on the given worksheet and returns its Value
        /// through GetBuffer. A null worksheet, a null range or any exception gives null.
        /// </summary>
        public object[,] GetValuesWorksheet(object worksheet, ExcelArea area)
        {
            if (worksheet == null) return null;
            try
            {
                var range = Reflection.GetProperty(worksheet, "Range", area.RangeArray);
                if (range == null) return null;
                var value = Reflection.GetProperty(range, "Value");
                return GetBuffer(value);
            }
            catch (Exception ex)
            {
                LogError("GetValuesWorksheet()", ex);
            }
            return null;
        }

        /// <summary>
        /// Same steps as GetValuesWorksheet but reads Formula. Cells without a formula come back
        /// with their constant content in the array.
        /// </summary>
        public object[,] GetFormulasWorksheet(object worksheet, ExcelArea area)
        {
            if (worksheet == null) return null;
            try
            {
                var range = Reflection.GetProperty(worksheet, "Range", area.RangeArray);
                if (range == null) return null;
                var value = Reflection.GetProperty(range, "Formula");
                return GetBuffer(value);
            }
            catch (Exception ex)
            {
                LogError("GetFormulasWorksheet()", ex);
            }
            return null;
        }

        /// <summary>
        /// Reads FormulaLocal instead of Formula, so formulas come back in the application's local
        /// language and separators rather than in the form that Formula returns.
        /// </summary>
        public object[,] GetFormulasLocalWorksheet(object worksheet, ExcelArea area)
        {
            if (worksheet == null) return null;
            try
            {
                var range = Reflection.GetProperty(worksheet, "Range", area.RangeArray);
                if (range == null) return null;
                var value = Reflection.GetProperty(range, "FormulaLocal");
                return GetBuffer(value);
            }
            catch (Exception ex)
            {
                LogError("GetFormulasLocalWorksheet()", ex);
            }
            return null;
        }

        /// <summary>
        /// Unlike GetFormulasLocalWorksheet, this skips the worksheet lookup and reads FormulaLocal
        /// from the Range object already stored in area.RangeObject. It needs an ExcelArea that was
        /// built with a range, such as one from GetExcelAreaByRange.
        /// </summary>
        public object[,] _GetFormulasLocalWorksheet(ExcelArea area)
        {
            try
            {
                var value = Reflection.GetProperty(area.RangeObject, "FormulaLocal");
                return GetBuffer(value);
            }
            catch (Exception ex)
            {
                LogError("GetFormulasLocalWorksheet()", ex);
            }
            return null;
        }

        /// <summary>
        /// Reads NumberFormat and wraps it through GetBuffer. A scalar result is therefore returned
        /// as a 1x1 array at [1, 1].
        /// </summary>
        public object[,] GetNumberFormatsWorksheet(object worksheet, ExcelArea area)
        {
            if (worksheet == null) return null;
            try
            {
                var range = Reflection.GetProperty(worksheet, "Range", area.RangeArray);
                if (range == null) return null;
                var value = Reflection.GetProperty(range, "NumberFormat");
                return GetBuffer(value);
            }
            catch (Exception ex)
            {
                LogError("GetNumberFormatsWorksheet()", ex);
            }
            return null;
        }

        /// <summary>
        /// Reads the Value of item 3 of the range's Errors collection. It returns true only when
        /// that value is non-null and casts to true. A null worksheet, a null range or any
        /// exception gives false.
        /// </summary>
        public bool IsNumberAsTextStored(object worksheet, ExcelAddress address)
        {
            if (worksheet == null) return false;
            try
            {
                var range = Reflection.GetProperty(worksheet, "Range", address.RangeArray);
                if (range == null) return false;
                var errors = Reflection.GetProperty(range, "Errors");
                var error = Reflection.GetItem(errors, 3);
                var result = Reflection.GetProperty(error, "Value");
                // The cast to bool throws if Value is some other non-null type; the catch below
                // then turns that into false.
                return result != null && (bool)result;
            }
            catch (Exception ex)
            {
                LogError("IsNumberAsTextStored()", ex);
            }
            return false;
        }

        /// <summary>
        /// Looks up the sheet named in the address within the given workbook. It returns the
        /// cleaned cell value from GetValueInternal, or null when the sheet or range is missing.
        /// </summary>
        public object GetValue(object workbook, ExcelAddress address)
        {
            // GetWorkSheetByName runs outside the try block, so an exception from it reaches the
            // caller instead of being logged here.
            var worksheet = GetWorkSheetByName(workbook, address.Worksheet);
            if (worksheet == null) return null;
            try
            {
                var range = Reflection.GetProperty(worksheet, "Range", address.RangeArray);
                if (range != null) return GetValueInternal(range);
            }
            catch (Exception ex)
            {
                LogError("GetValue()", ex);
            }
            return null;
        }

        /// <summary>
        /// Same as the ExcelAddress overload, but the range is given as a cell reference string
        /// passed straight to Range, for example "B4".
        /// </summary>
        public object GetValue(object workbook, string worksheet, string cellName)
        {
            var sheet = GetWorkSheetByName(workbook, worksheet);
            if (sheet == null) return null;
            try
            {
                var range = Reflection.GetProperty(sheet, "Range", cellName);
                if (range != null) return GetValueInternal(range);
            }
            catch (Exception ex)
            {
                LogError("GetValue()", ex);
            }
            return null;
        }

        /// <summary>
        /// Uses the application's ActiveWorkbook and delegates to GetValue(workbook, address). With
        /// no active workbook it returns null.
        /// </summary>
        public object GetValue(ExcelAddress address)
        {
            try
            {
                var workbook = Reflection.GetProperty(_application, "ActiveWorkbook");
                if (workbook != null) return GetValue(workbook, address);
            }
            catch (Exception ex)
            {
                LogError("GetValue()", ex);
            }
            return null;
        }

        /// <summary>
        /// Normalises a cell value using its Value, Text and Formula. If Text matches RegexHour and
        /// Value is a non-NaN double, the displayed text replaces the number. A null or NaN value
        /// becomes null. A leading apostrophe is stripped, and for =ELEMENT( formulas only the last
        /// '|' segment is kept.
        /// </summary>
        private object GetValueInternal(object range)
        {
            try
            {
                var value = Reflection.GetProperty(range, "Value");
                var text = Reflection.GetProperty(range, "Text");
                var formula = Reflection.GetProperty(range, "Formula");
                // Replacing the double with Text here keeps the displayed form for values that
                // RegexHour matches. Later steps then work on that string rather than on the raw
                // number.
                if (text != null && RegexHour.IsMatch((string)text) && value is double && !double.IsNaN((double)value)) value = text;
                value = (value == null || (value is double && double.IsNaN((double)value))) ? null : value;
                // Example: "'0123" becomes "0123", while a lone "'" becomes null because nothing
                // follows it.
                if (value != null && value.ToString().StartsWith("'")) value = value.ToString().Length > 1 ? value.ToString().Substring(1) : null;
                // The formula check uses ToUpper, so "=element(" also matches. Value must be
                // non-null here because of the null step above.
                if (formula != null && value != null && Conv.ToString(formula).ToUpper().StartsWith("=ELEMENT("))
                {
                    var sa = value.ToString().Split('|');
                    // Example: "x|y|z" gives "z". A value with no '|' splits into one piece and is
                    // left unchanged.
                    if (sa.Length > 1) value = sa[sa.Length - 1];
                }
                return value;
            }
            catch (Exception ex)
            {
                LogError("GetValueInternal()", ex);
            }
            return null;
        }

        /// <summary>
        /// Returns the raw Range object for an address in the given workbook, without reading any
        /// property. It returns null when the sheet is missing or the lookup throws.
        /// </summary>
        public object GetRange(object workbook, ExcelAddress address)
        {
            var worksheet = GetWorkSheetByName(workbook, address.Worksheet);
            if (worksheet == null) return null;
            try
            {
                return Reflection.GetProperty(worksheet, "Range", address.RangeArray);
            }
            catch (Exception ex)
            {
                LogError("GetRange()", ex);
            }
            return null;
        }

        /// <summary>
        /// Works like the address overload but takes a worksheet object directly and an ExcelArea,
        /// so no lookup by name is needed.
        /// </summary>
        public object GetRange(object worksheet, ExcelArea area)
        {
            if (worksheet == null) return null;
            try
            {
                return Reflection.GetProperty(worksheet, "Range", area.RangeArray);
            }
            catch (Exception ex)
            {
                LogError("GetRange()", ex);
            }
            return null;
        }

        /// <summary>
        /// Uses GetActiveWorkBook, not ActiveWorkbook read through Reflection. Both the workbook
        /// and the sheet lookups run outside the try block.
        /// </summary>
        public object GetRange(ExcelAddress address)
        {
            var workbook = GetActiveWorkBook();
            var worksheet = GetWorkSheetByName(workbook, address.Worksheet);
            if (worksheet == null) return null;
            try
            {
                return Reflection.GetProperty(worksheet, "Range", address.RangeArray);
            }
            catch (Exception ex)
            {
                LogError("GetRange()", ex);
            }
            return null;
        }

        /// <summary>
        /// Writes value to the Value of the addressed range. A missing sheet or range ends the call
        /// quietly. The returned object is null on every path.
        /// </summary>
        public object SetValue(object workbook, ExcelAddress address, object value)
        {
            try
            {
                var worksheet = GetWorkSheetByName(workbook, address.Worksheet);
                if (worksheet == null) return null;
                var range = Reflection.GetProperty(worksheet, "Range", address.RangeArray);
                if (range == null) return null;
                Reflection.SetProperty(range, "Value", value);
            }
            catch (Exception ex)
            {
                LogError("SetValue()", ex);
            }
            return null;
        }

        /// <summary>
        /// Resolves the sheet by name, then passes the sheet object to the worksheet-object
        /// overload. That overload takes a cell reference string such as "C2".
        /// </summary>
        public object SetValue(object workbook, string worksheet, string cellName, object value)
        {
            try
            {
                var sheet = GetWorkSheetByName(workbook, worksheet);
                // Overload resolution picks SetValue(object, object, string, object) here, because
                // sheet is typed object and cellName is a string.
                if (sheet != null) return SetValue(workbook, sheet, cellName, value);
            }
            catch (Exception ex)
            {
                LogError("SetValue()", ex);
            }
            return null;
        }

        /// <summary>
        /// The workbook argument is not read. The range comes only from worksheet and cellName.
        /// </summary>
        public object SetValue(object workbook, object worksheet, string cellName, object value)
        {
            try
            {
                var range = Reflection.GetProperty(worksheet, "Range", cellName);
                if (range != null) Reflection.SetProperty(range, "Value", value);
            }
            catch (Exception ex)
            {
                LogError("SetValue()", ex);
            }
            return null;
        }

        /// <summary>
        /// color -1 clears the fill by writing -4142 to ColorIndex. Any other value goes to
        /// ColorIndex when setIndex is true, or to Color as a colour value otherwise.
        /// </summary>
        public void SetBackgroundColor(object workbook, ExcelAddress address, int color, bool setIndex = false)
        {
            var worksheet = GetWorkSheetByName(workbook, address.Worksheet);
            if (worksheet == null) return;
            try
            {
                var range = Reflection.GetProperty(worksheet, "Range", address.RangeArray);
                var interior = Reflection.GetProperty(range, "Interior");
                // The -4142 written here is the value GetBackgroundColor checks for and maps back
                // to -1, so a set-then-get round trip of -1 holds.
                if (color == -1) Reflection.SetProperty(interior, "ColorIndex", -4142);
                else Reflection.SetProperty(interior, setIndex ? "ColorIndex" : "Color", color);
            }
            catch (Exception ex)
            {
                LogError("SetBackgroundColor()", ex);
            }
        }

        /// <summary>
        /// Sends the call to the workbook overload with ActiveWorkbook. Exceptions from reading
        /// that property are logged here.
        /// </summary>
        public void SetBackgroundColor(ExcelAddress address, int color, bool setIndex)
        {
            try
            {
                SetBackgroundColor(Reflection.GetProperty(_application, "ActiveWorkbook"), address, color, setIndex);
            }
            catch (Exception ex)
            {
                LogError("SetBackgroundColor()", ex);
            }
        }

        /// <summary>
        /// Reads ColorIndex first, and -4142 returns -1 so that the value matches what
        /// SetBackgroundColor takes for "no fill". Otherwise it returns ColorIndex when getIndex is
        /// true, or the Color value. It also returns -1 when the sheet is missing or on error.
        /// </summary>
        public int GetBackgroundColor(object workbook, ExcelAddress address, bool getIndex)
        {
            var worksheet = GetWorkSheetByName(workbook, address.Worksheet);
            if (worksheet == null) return -1;
            try
            {
                var range = Reflection.GetProperty(worksheet, "Range", address.RangeArray);
                var interior = Reflection.GetProperty(range, "Interior");
                var colorIndex = Convert.ToInt32(Reflection.GetProperty(interior, "ColorIndex"));
                if (colorIndex == -4142) return -1;
                var res = getIndex ? colorIndex : Convert.ToInt32(Reflection.GetProperty(interior, "Color"));
                return (int)res;
            }
            catch (Exception ex)
            {
                LogError("GetBackgroundColor()", ex);
            }
            return -1;
        }

        /// <summary>
        /// Reads ActiveWorkbook and delegates. If reading ActiveWorkbook or the delegated call
        /// throws, the value returned here is Int32.MinValue rather than -1.
        /// </summary>
        public int GetBackgroundColor(ExcelAddress address, bool getIndex)
        {
            try
            {
                return GetBackgroundColor(Reflection.GetProperty(_application, "ActiveWorkbook"), address, getIndex);
            }
            catch (Exception ex)
            {
                LogError("GetBackgroundColor()", ex);
            }
            return Int32.MinValue;
        }

        /// <summary>
        /// Writes the whole 2-D array to the Value of the area's range in one call. The array
        /// should have the same size as the area, such as one returned by GetValuesWorksheet.
        /// </summary>
        public void SetValuesWorksheet(object worksheet, ExcelArea area, object[,] values)
        {
            if (worksheet == null) return;
            try
            {
                var range = Reflection.GetProperty(worksheet, "Range", area.RangeArray);
                if (range != null) Reflection.SetProperty(range, "Value", values);
            }
            catch (Exception ex)
            {
                LogError("SetValuesWorksheet()", ex);
            }
        }

        /// <summary>
        /// Same bulk write as SetValuesWorksheet, but into Formula. Each element is taken as
        /// formula text or a constant.
        /// </summary>
        public void SetFormulasWorksheet(object worksheet, ExcelArea area, object[,] values)
        {
            if (worksheet == null) return;
            try
            {
                var range = Reflection.GetProperty(worksheet, "Range", area.RangeArray);
                if (range != null) Reflection.SetProperty(range, "Formula", values);
            }
            catch (Exception ex)
            {
                LogError("SetFormulasWorksheet()", ex);
            }
        }

        /// <summary>
        /// Bulk write into FormulaLocal, which expects formulas in local syntax, matching what
        /// GetFormulasLocalWorksheet returns.
        /// </summary>
        public void SetFormulasLocalWorksheet(object worksheet, ExcelArea area, object[,] values)
        {
            if (worksheet == null) return;
            try
            {
                var range = Reflection.GetProperty(worksheet, "Range", area.RangeArray);
                if (range != null) Reflection.SetProperty(range, "FormulaLocal", values);
            }
            catch (Exception ex)
            {
                LogError("SetFormulasLocalWorksheet()", ex);
            }
        }

        /// <summary>
        /// Bulk write of number format strings into NumberFormat, one per cell.
        /// </summary>
        public void SetNumberFormatsWorksheet(object worksheet, ExcelArea area, object[,] values)
        {
            if (worksheet == null) return;
            try
            {
                var range = Reflection.GetProperty(worksheet, "Range", area.RangeArray);
                if (range != null) Reflection.SetProperty(range, "NumberFormat", values);
            }
            catch (Exception ex)
            {
                LogError("SetNumberFormatsWorksheet()", ex);
            }
        }

        /// <summary>
        /// Removes all conditional formats on the range, then, for iconIndex 0 to 5, adds one
        /// icon-set condition with the matching IconSet. Any other iconIndex leaves the range with
        /// no conditions. Nothing is done for an Excel2003 connector.
        /// </summary>
        public void SetFormatIcon(object workbook, ExcelAddress address, int iconIndex)
        {
            if (this._connectorType == ConnectorType.Excel2003) return;
            try
            {
                var worksheet = GetWorkSheetByName(workbook, address.Worksheet);
                if (worksheet == null) return;
                var range = Reflection.GetProperty(worksheet, "Range", address.RangeArray);
                var fc = Reflection.GetProperty(range, "FormatConditions");
                int fcCount = Convert.ToInt32(Reflection.GetProperty(fc, "Count"));
                // Count is read again after each Delete, so the loop stops only once the
                // collection reports zero conditions.
                while (fcCount > 0)
                {
                    Reflection.InvokeMethod(fc, "Delete", null);
                    fcCount = Convert.ToInt32(Reflection.GetProperty(fc, "Count"));
                }
                // This check comes after the deletion, so -1 (or any value outside 0 to 5) works
                // as a request to clear icons only.
                if (iconIndex <= -1 || iconIndex >= 6) return;

                // IconSets is read from the workbook, so the workbook argument must be the real
                // workbook object, not null.
                var iconSets = Reflection.GetProperty(workbook, "IconSets");
                var result = Reflection.InvokeMethod(fc, "AddIconSetCondition", null);
                switch (iconIndex)
                {
                    case 0:
                        Reflection.SetProperty(result, "IconSet", Reflection.GetItem(iconSets, IconSet.Xl3Flags));
                        break;
                    case 1:
                        Reflection.SetProperty(result, "IconSet", Reflection.GetItem(iconSets, IconSet.Xl3Arrows));
                        break;
                    case 2:
                        Reflection.SetProperty(result, "IconSet", Reflection.GetItem(iconSets, IconSet.Xl3TrafficLights1));
                        break;
                    case 3:
                        Reflection.SetProperty(result, "IconSet", Reflection.GetItem(iconSets, IconSet.Xl3TrafficLights2));
                        break;
                    case 4:
                        Reflection.SetProperty(result, "IconSet", Reflection.GetItem(iconSets, IconSet.Xl3Symbols));
                        break;
                    case 5:
                        Reflection.SetProperty(result, "IconSet", Reflection.GetItem(iconSets, IconSet.Xl3Symbols2));
                        break;
                }

                // Criteria 2 and 3 of the new condition get fixed Type, Operator and Value
                // settings, with Value 0 for the second and 100 for the third. Criterion 1 keeps
                // the values AddIconSetCondition gave it.
                var icn = Reflection.GetProperty(result, "IconCriteria");

                var cndt2 = Reflection.GetItem(icn, 2);
                var cndt3 = Reflection.GetItem(icn, 3);

                Reflection.SetProperty(cndt2, "Type", 3);
                Reflection.SetProperty(cndt2, "Operator", 7);
                Reflection.SetProperty(cndt2, "Value", 0);

                Reflection.SetProperty(cndt3, "Type", 3);
                Reflection.SetProperty(cndt3, "Operator", 5);
                Reflection.SetProperty(cndt3, "Value", 100);
            }
            catch (Exception ex)
            {
                LogError("SetFormatIcon()", ex);
            }
        }

        public void SetFormatIcon(ExcelAddress address, int iconIndex)
        {
            try
            {
                SetFormatIcon(Reflection.GetProperty(_application, "ActiveWorkbook"), address, iconIndex);
            }
            catch (Exception ex)
            {
                LogError("SetFormatIcon()", ex);
            }
        }

        /// <summary>
        /// Sets a continuous border line in the given colour index on the addressed range. A
        /// missing sheet returns without changes.
        /// </summary>
        public void SetBorder(object workbook, ExcelAddress address, int colorIndex)
        {
            try
            {
                var worksheet = GetWorkSheetByName(workbook, address.Worksheet);
                if (worksheet == null) return;
                var range = Reflection.GetProperty(worksheet, "Range", address.RangeArray);
                var borders = Reflection.GetProperty(range, "Borders");
                Reflection.SetProperty(borders, "ColorIndex", colorIndex);
                Reflection.SetProperty(borders, "LineStyle", LineStyle.XlContinuous);
            }
            catch (Exception ex)
            {
                LogError("SetBorder()", ex);
            }
        }

        /// <summary>
        /// Builds the range from the area's top-left and bottom-right local addresses passed as two
        /// Range arguments, rather than from RangeArray. It then applies the same colour and line
        /// style.
        /// </summary>
        public void SetBorder(object workbook, ExcelArea area, int colorIndex)
        {
            try
            {
                var worksheet = GetWorkSheetByName(workbook, area.Worksheet);
                if (worksheet == null) return;

                var range = Reflection.GetProperty(worksheet, "Range", area.LeftTopAsLocalCanonicalAddress, area.RightBottomAsLocalCanonicalAddress);
                var borders = Reflection.GetProperty(range, "Borders");
                Reflection.SetProperty(borders, "ColorIndex", colorIndex);
                Reflection.SetProperty(borders, "LineStyle", LineStyle.XlContinuous);
            }
            catch (Exception ex)
            {
                LogError("SetBorder()", ex);
            }
        }

        /// <summary>
        /// Flattens every cell value of every selected area into one list, row by row and then
        /// column by column. For example, A1:B2 gives A1, B1, A2, B2.
        /// </summary>
        public List<object> GetValueListFromCurrentSelection()
        {
            var list = new List<object>();
            try
            {
                var selection = Reflection.GetProperty(_application, "Selection");
                if (selection != null)
                {
                    var areas = Reflection.GetProperty(selection, "Areas");
                    int areaCount = Convert.ToInt32(Reflection.GetProperty(areas, "Count"));
                    for (int i = 1; i <= areaCount; i++)
                    {
                        var tmp = Reflection.GetItem(areas, i);
                        var cells = Reflection.GetProperty(tmp, "Cells");
                        // Value is read once per area. A multi-cell area gives object[,] indexed
                        // [row, column] from 1, while a single cell gives a scalar.
                        var value = Reflection.GetProperty(cells, "Value");
                        var rows = Reflection.GetProperty(tmp, "Rows");
                        int rowCount = Convert.ToInt32(Reflection.GetProperty(rows, "Count"));
                        for (int j = 1; j <= rowCount; j++)
                        {
                            var cols = Reflection.GetProperty(tmp, "Columns");
                            int colCount = Convert.ToInt32(Reflection.GetProperty(cols, "Count"));
                            for (int k = 1; k <= colCount; k++)
                            {
                                // A scalar value means a one-cell area, so the else branch adds it
                                // once, since both counts are 1.
                                if (value is object[,]) list.Add(((object[,])value)[j, k]);
                                else list.Add(value);
                            }
                        }
                    }
                }
            }
            catch(Exception ex)
            {
                LogError("GetValueListFromCurrentSelection()", ex);
            }
            return list;
        }

        /// <summary>
        /// Turns an existing Range into an ExcelArea and keeps the range object inside it.
        /// _GetFormulasLocalWorksheet can then read from area.RangeObject. When worksheetName is
        /// null, the name is read from the range's Worksheet.
        /// </summary>
        public ExcelArea GetExcelAreaByRange(object range, string worksheetName = null)
        {
            try
            {
                if (worksheetName == null)
                {
                    var worksheet = Reflection.GetProperty(range, "Worksheet");
                    worksheetName = Convert.ToString(Reflection.GetProperty(worksheet, "Name"));
                }
                var rows = Reflection.GetProperty(range, "Rows");
                var cols = Reflection.GetProperty(range, "Columns");
                return new ExcelArea(_rcNames, worksheetName,
                    Convert.ToInt32(Reflection.GetProperty(range, "Row")),
                    Convert.ToInt32(Reflection.GetProperty(range, "Column")),
                    Convert.ToInt32(Reflection.GetProperty(rows, "Count")),
                    Convert.ToInt32(Reflection.GetProperty(cols, "Count")),
                    range);
            }
            catch (Exception ex)
            {
                LogError("GetExcelAreaByRange()", ex);
            }
            return null;
        }

        /// <summary>
        /// Wraps the worksheet's UsedRange as an ExcelArea. The sheet name comes from the range
        /// itself, because no name is passed.
        /// </summary>
        public ExcelArea GetUsedRange(object worksheet)
        {
            try
            {
                return GetExcelAreaByRange(Reflection.GetProperty(worksheet, "UsedRange"));
            }
            catch (Exception ex)
            {
                LogError("GetUsedRange()", ex);
            }
            return null;
        }

        /// <summary>
        /// Calls Activate on the addressed range in the given workbook, so the range becomes active
        /// in the application.
        /// </summary>
        public void Activate(object workbook, ExcelAddress address)
        {
            try
            {
                var worksheet = GetWorkSheetByName(workbook, address.Worksheet);
                if (worksheet == null) return;
                var range = Reflection.GetProperty(worksheet, "Range", address.RangeArray);
                Reflection.InvokeMethod(range, "Activate", null);
            }
            catch (Exception ex)
            {
                LogError("Activate()", ex);
            }
        }

        /// <summary>
        /// Reads FormulaLocal of the address in the active workbook as a string. ToString on a null
        /// property result throws, and the catch turns that into null.
        /// </summary>
        public string GetFormula(ExcelAddress ea)
        {
            try
            {
                var worksheet = GetWorkSheetByName(GetActiveWorkBook(), ea.Worksheet);
                if (worksheet != null)
                {
                    var range = Reflection.GetProperty(worksheet, "Range", ea.RangeArray);
                    return Reflection.GetProperty(range, "FormulaLocal").ToString();
                }
            }
            catch (Exception ex)
            {
                LogError("GetFormula()", ex);
            }
            return null;
        }

        /// <summary>
        /// Returns the NumberFormat of a single address as a string. A null result or a null
        /// worksheet gives null.
        /// </summary>
        public string GetNumberFormatWorksheet(object worksheet, ExcelAddress ea)
        {
            try
            {
                if (worksheet != null)
                {
                    var range = Reflection.GetProperty(worksheet, "Range", ea.RangeArray);
                    var res = Reflection.GetProperty(range, "NumberFormat");
                    return res == null ? null : res.ToString();
                }
            }
            catch (Exception ex)
            {
                LogError("GetNumberFormatWorksheet()", ex);
            }
            return null;
        }

        /// <summary>
        /// With a null workbook, the address is ignored and the active cell's FormulaLocal is
        /// returned. Otherwise the named sheet in the given workbook is used.
        /// </summary>
        public string GetFormula(object workbook, ExcelAddress address)
        {
            try
            {
                if (workbook == null)
                {
                    var activeCell = Reflection.GetProperty(_application, "ActiveCell");
                    return Reflection.GetProperty(activeCell, "FormulaLocal").ToString();
                }
                var worksheet = GetWorkSheetByName(workbook, address.Worksheet);
                if (worksheet != null)
                {
                    var range = Reflection.GetProperty(worksheet, "Range", address.RangeArray);
                    return Reflection.GetProperty(range, "FormulaLocal").ToString();
                }
            }
            catch (Exception ex)
            {
                LogError("GetFormula()", ex);
            }
            return null;
        }

        /// <summary>
        /// Resolves the range through GetRange(workbook, address), so a missing sheet gives a null
        /// range and nothing is written.
        /// </summary>
        public void SetFormulaInActiveWorkbook(ExcelAddress address, string formula)
        {
            try
            {
                var workbook = GetActiveWorkBook();
                if (workbook == null) return;

                var range = GetRange(workbook, address);
                if (range != null) Reflection.SetProperty(range, "FormulaLocal", formula);
            }
            catch (Exception ex)
            {
                LogError("SetFormulaInActiveWorkbook()", ex);
            }
        }

        /// <summary>
        /// Writes through Formula, not FormulaLocal, so the formula string must use the syntax
        /// Formula expects rather than the local one.
        /// </summary>
        public void SetFormulaWorksheet(object worksheet, ExcelAddress address, string formula)
        {
            if (worksheet == null) return;
            try
            {
                var range = Reflection.GetProperty(worksheet, "Range", address.RangeArray);
                Reflection.SetProperty(range, "Formula", formula);
            }
            catch (Exception ex)
            {
                LogError("SetFormulaWorksheet()", ex);
            }
        }

        /// <summary>
        /// numberFormat is typed object, so it can be a single format string or anything else the
        /// NumberFormat property takes.
        /// </summary>
        public void SetNumberFormatWorksheet(object worksheet, ExcelAddress address, object numberFormat)
        {
            if (worksheet == null) return;
            try
            {
                var range = Reflection.GetProperty(worksheet, "Range", address.RangeArray);
                Reflection.SetProperty(range, "NumberFormat", numberFormat);
            }
            catch (Exception ex)
            {
                LogError("SetNumberFormatWorksheet()", ex);
            }
        }

        /// <summary>
        /// With a null workbook, the formula goes into the active cell and the address is not used.
        /// Otherwise it goes into FormulaLocal of the addressed range.
        /// </summary>
        public void SetFormula(object workbook, ExcelAddress address, string formula)
        {
            try
            {
                if (workbook == null)
                {
                    var activeCell = Reflection.GetProperty(_application, "ActiveCell");
                    Reflection.SetProperty(activeCell, "FormulaLocal", formula);
                    return;
                }
                var worksheet = GetWorkSheetByName(workbook, address.Worksheet);
                if (worksheet == null) return;
                var range = Reflection.GetProperty(worksheet, "Range", address.RangeArray);
                Reflection.SetProperty(range, "FormulaLocal", formula);
            }
            catch (Exception ex)
            {
                LogError("SetFormula()", ex);
            }
        }

        public void SetFormula(ExcelAddress address, string formula)
        {
            // Targets the given address in the active workbook.
            SetFormulaInActiveWorkbook(address, formula);
        }

        /// <summary>
        /// Replaces formulas with their current values only when HasFormula is not false. A
        /// non-bool result also goes on to RemoveFormulaImmediate, while a bool false returns
        /// without changes.
        /// </summary>
        public void RemoveFormula(object range)
        {
            if (range == null) return;
            try
            {
                var res = Reflection.GetProperty(range, "HasFormula");
                if (res is bool && !(bool)res) return;
                RemoveFormulaImmediate(range);
            }
            catch (Exception ex)
            {
                LogError("RemoveFormula()", ex);
            }
        }

        /// <summary>
        /// Converts the range's formulas to constants. It reads Value first, then clears
        /// FormulaLocal, then writes the saved Value back. Reading after the clear would lose the
        /// computed results.
        /// </summary>
        public void RemoveFormulaImmediate(object range)
        {
            if (range == null) return;
            try
            {
                var res = Reflection.GetProperty(range, "Value");
                Reflection.SetProperty(range, "FormulaLocal", "");
                Reflection.SetProperty(range, "Value", res);
            }
            catch (Exception ex)
            {
                LogError("RemoveFormula()", ex);
            }
        }

        /// <summary>
        /// Lists the cells that directly depend on the address. Each dependent cell is converted by
        /// PodajAdresKomorki and kept only when the result is non-null and Correct.
        /// </summary>
        public List<ExcelAddress> GetDirectDependents(ExcelAddress ea)
        {
            var list = new List<ExcelAddress>();
            try
            {
                var range = GetRange(ea);
                var dependents = Reflection.GetProperty(range, "DirectDependents");
                if (dependents == null) return list;
                var cells = Reflection.GetProperty(dependents, "Cells");
                int count = Convert.ToInt32(Reflection.GetProperty(cells, "Count"));
                if (count <= 0) return list;
                for (int i = 1; i <= count; i++)
                {
                    var cell = Reflection.GetItem(cells, i);
                    var tmp = PodajAdresKomorki(cell);
                    if (tmp != null && tmp.Correct) list.Add(tmp);
                }
            }
            catch (Exception ex)
            {
                LogError("GetDirectDependents(object)", ex);
                // Clearing on any exception means the caller gets either the complete list or an
                // empty one, never a partial list.
                list.Clear();
            }
            return list;
        }

        /// <summary>
        /// Builds an ExcelAddress for the active cell from its row, column and worksheet name. The
        /// casts to string and int throw if those properties have other types, and the catch then
        /// returns null.
        /// </summary>
        public ExcelAddress PodajAdresWybranejKomorki()
        {
            try
            {
                var activeCell = Reflection.GetProperty(_application, "ActiveCell");
                var row = Reflection.GetProperty(activeCell, "Row");
                var col = Reflection.GetProperty(activeCell, "Column");
                var worksheet = Reflection.GetProperty(activeCell, "Worksheet");
                var worksheetName = Reflection.GetProperty(worksheet, "Name");
                return new ExcelAddress(_rcNames, (string)worksheetName, (int)row, (int)col);
            }
            catch (Exception ex)
            {
                LogError("PodajAdresWybranejKomorki()", ex);
                return null;
            }
        }
    }
}
