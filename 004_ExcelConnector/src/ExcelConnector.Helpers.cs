/*
 * Helpers in a partial class that drive Excel through late-bound COM calls made with
 * Lib.Reflection. The formula helpers find calls to functions named in a caller's list, outside
 * quoted text, evaluate each call on the worksheet with Evaluate, and splice the result back into
 * the formula as a literal. Other helpers query ranges (hidden rows or columns, pivot fields,
 * measures) and edit sheets (icons, paste formats or values, insert or delete rows and columns,
 * lock cells). Others read or change custom document properties and workbook names. The methods
 * that make COM calls catch exceptions, pass them to LogError and return a neutral value (false,
 * null, an empty or partial result) instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Lib;
using Application = System.Windows.Forms.Application;
using Point = System.Drawing.Point;
using Reflection = Lib.Reflection;
using Clipboard = System.Windows.Forms.Clipboard;
using MessageBox = System.Windows.Forms.MessageBox;
using File = System.IO.File;
using Directory = System.IO.Directory;
using Path = System.IO.Path;
using Licencja;

namespace ExcelConnector
{
    public partial class ExcelConnector : ICommandBarComboBoxEvents, ICommandBarButtonEvents, IAppEvents
    {
        #region Metody pomocnicze

        /// <summary>
        /// Rewrites the range's formula in place. Pass one collects the index of every '(' outside
        /// double quotes. Pass two takes the name written directly before each of them and finds
        /// its matching ')'. It keeps the call when the name matches a list entry and the call is
        /// not nested inside a call already kept. Kept calls are then either handed to
        /// RemoveFormulaImmediate (replaceEverything) or evaluated one by one and replaced with
        /// their results.
        /// </summary>
        public void RemoveIxdavelFunctions(object range, List<string> ixdavelFunctions, bool replaceEverything)
        {
            try
            {
                // FormulaLocal is read, and later written, in the user's language, so function
                // names and separators are those shown in the Excel interface. A null or empty
                // formula leaves nothing to scan.
                object formula = Reflection.GetProperty(range, "FormulaLocal");
                if (formula == null)
                    return;
                string sf = formula.ToString();
                if (sf == "")
                    return;
                // Kept calls, in order of their '(' position. Each has IndexFrom at the first name
                // character and IndexTo one past the closing ')'.
                List<IxdavelFunctionInfo> ixdavelFunctionInfos = new List<IxdavelFunctionInfo>(); //z Ixdavel
                List<int> indexes = new List<int>();
                // A quote toggles this flag, so a '(' inside a string literal such as "a(b" is not
                // collected. A doubled quote toggles twice, which leaves the state unchanged.
                bool textBetweenQuotes = false; //pomiędzy cudzysłowami
                int i = -1;
                foreach (Char c in sf)
                {
                    i = i + 1;
                    if (c == '"')
                        textBetweenQuotes = !textBetweenQuotes;
                    else if (!textBetweenQuotes)
                        if (c == '(')
                            indexes.Add(i);
                }
                // Indexes are visited left to right, so an enclosing call is always examined
                // before the calls inside its arguments.
                foreach (int n in indexes)
                {
                    i = n;
                    var j = i - 1;
                    var name = "";
                    bool nameFound = false;
                    // Walks back from the character before '(' and builds the name until one of
                    // the listed operator or separator characters is met. If the walk passes index
                    // 0 without meeting one, nameFound stays false and this '(' is ignored. A '('
                    // right after a delimiter, as in "=(A1+1)", gives an empty name.
                    while (j >= 0)
                    {
                        var c = sf[j];
                        if ("+-*/%^=><()&;\\ ".Contains(c.ToString(CultureInfo.InvariantCulture)))
                        {
                            nameFound = true;
                            break;
                        }
                        else
                            name = c + name;
                        --j;
                    }
                    if (nameFound)
                    {
                        // indexFrom is the first character of the name, just after the delimiter.
                        int indexFrom = j + 1;
                        j = i + 1;
                        // Counts nesting from the known '(' at i. Quote tracking restarts here, so
                        // parentheses in string arguments are not counted. Example: in
                        // =F(G(1),")") the ')' inside quotes is skipped and the final character
                        // closes F.
                        int brackets = 1;
                        bool lastBracketFound = false;
                        textBetweenQuotes = false;
                        while (j < sf.Length)
                        {
                            var c = sf[j];
                            if (c == '"')
                                textBetweenQuotes = !textBetweenQuotes;
                            if (!textBetweenQuotes)
                            {
                                if (c == '(')
                                    ++brackets;
                                else if (c == ')')
                                {
                                    --brackets;
                                    if (brackets == 0)
                                    {
                                        lastBracketFound = true;
                                        break;
                                    }
                                }
                            }
                            ++j;
                        }
                        // An unbalanced formula ends the search for further calls, but the calls
                        // already kept are still processed below.
                        if (!lastBracketFound)
                            break;
                        // The name is compared with each entry ignoring case under the invariant
                        // culture, so an entry "abc" matches ABC( or Abc( in the formula.
                        bool isIxdavel = false;
                        foreach (string s in ixdavelFunctions)
                            if (s.Equals(name, StringComparison.InvariantCultureIgnoreCase))
                            {
                                isIxdavel = true;
                                break;
                            }
                        if (!isIxdavel)
                            continue;
                        IxdavelFunctionInfo w = new IxdavelFunctionInfo
                                                   {
                                                       IndexFrom = indexFrom,
                                                       IndexTo = j + 1
                                                   };
                        // A call lying strictly inside an already kept call is dropped. The outer
                        // call's evaluation covers it, and its indexes fall within text that is
                        // about to be replaced.
                        bool ixdavelFunctionWithinIxdavelFunction = false;
                        foreach (IxdavelFunctionInfo xw in ixdavelFunctionInfos)
                            if (xw.IndexFrom < w.IndexFrom && xw.IndexTo > w.IndexTo)
                            {
                                ixdavelFunctionWithinIxdavelFunction = true;
                                break;
                            }
                        if (!ixdavelFunctionWithinIxdavelFunction)
                            ixdavelFunctionInfos.Add(w);
                    }
                }
                if (ixdavelFunctionInfos.Count > 0)
                {
                    // With replaceEverything the whole range goes to RemoveFormulaImmediate, and
                    // no per-call evaluation is done.
                    if (replaceEverything)
                        RemoveFormulaImmediate(range);
                    else
                    {
                        // Indexes refer to the original text sf, while value changes with each
                        // replacement; offset is the total length change so far. Example: in
                        // "=A(1)+B(2)" the call A(1) spans 1 to 5. If it evaluates to 10.0 it
                        // becomes "10", value is "=10+B(2)" and offset is 2 - 4 = -2, so B(2),
                        // recorded at 6, is now found at 4.
                        int offset = 0;
                        string value = sf;
                        foreach (IxdavelFunctionInfo w in ixdavelFunctionInfos)
                        {
                            int length = w.IndexTo - w.IndexFrom;
                            var s = value.Substring(w.IndexFrom + offset, length);
                            // The call text, prefixed with '=', is evaluated by the range's own
                            // worksheet, so unqualified references refer to that sheet.
                            var ixdavel = Reflection.GetProperty(range, "Worksheet");
                            object inClearFormula = Reflection.InvokeMethod(ixdavel, "Evaluate", new object[] { "=" + s });
                            // A string result is wrapped in quotes so it stays a text literal, and
                            // a double is written through ToString(). Any other result stops the
                            // loop, keeping the replacements made so far.
                            if (inClearFormula is string)
                                inClearFormula = "\"" + inClearFormula + "\"";
                            else if (!(inClearFormula is double))
                                break;
                            int inClearFormulaLength = inClearFormula.ToString().Length;
                            value = value.Remove(w.IndexFrom + offset, length);
                            value = value.Insert(w.IndexFrom + offset, inClearFormula.ToString());//wpisz nowe info
                            offset = offset + inClearFormulaLength - length;
                        }
                        // The formula is written back only when at least one call was actually
                        // replaced.
                        if (value != sf)
                            Reflection.SetProperty(range, "FormulaLocal", value);
                    }
                }
            }
            catch (Exception ex)
            {
                LogError("RemoveIxdavelFunctions()", ex);
            }
        }

        /// <summary>
        /// Given the index of an opening quote, returns the index of the quote that closes the
        /// string literal. A doubled quote is an escaped quote and does not end the text. Example:
        /// for "a""b"x with startIndex 0, the pair at 2 and 3 is stepped over and 5 is returned.
        /// With no closing quote the last index is returned, which ends the caller's scan.
        /// </summary>
        public int SkipText(string formula, int startIndex)
        {
            int length = formula.Length;
            while (startIndex < length - 1)
            {
                startIndex = startIndex + 1;
                if (formula[startIndex] != '"') continue;
                if (startIndex < length - 1 && formula[startIndex + 1] == '"')
                    startIndex = startIndex + 1;
                else
                    return startIndex;
            }
            return length - 1;
        }

        /// <summary>
        /// Given the index of a '(', returns the index of its matching ')' by counting deeper
        /// opening brackets in jump. Example: in "=F(G(1))" from index 2, the '(' at 4 raises jump
        /// to 1, the ')' at 6 lowers it to 0, and the ')' at 7 is returned. Quotes are not tracked
        /// here. An unbalanced formula yields the last index.
        /// </summary>
        public int FindMatchingBrace(string formula, int startIndex)
        {
            int jump = 0;
            int length = formula.Length;
            while (startIndex < length - 1)
            {
                startIndex = startIndex + 1;
                if (formula[startIndex] == '(')
                    jump = jump + 1;
                if (formula[startIndex] != ')') continue;
                if (jump == 0)
                    return startIndex;
                jump--;
            }
            return length - 1;
        }

        /// <summary>
        /// A cheap pre-check that tests whether any entry occurs anywhere in the lower-cased
        /// formula, even inside a longer name or a string literal. Entries are not lower-cased, so
        /// an entry containing upper-case letters cannot match. A true result only means a full
        /// scan is worth running.
        /// </summary>
        public bool LookForIxdavelFunctions(string formula, List<string> ixdavelFunctions)
        {
            string testformula = formula.ToLower(CultureInfo.InvariantCulture);
            foreach (string s in ixdavelFunctions)
                if (testformula.Contains(s))
                    return true;
            return false;
        }

        /// <summary>
        /// Returns true as soon as a '(' outside string literals follows a run of name characters
        /// that, lower-cased, is exactly an entry of the list. name holds the start of the current
        /// run and is cleared by any delimiter other than '('. List.Contains compares exactly, so
        /// entries must already be lower case to match.
        /// </summary>
        public bool LookForIxdavelFunctionsExacly(string formula, List<string> ixdavelFunctions)
        {
            int i = -1;
            int name = -1;
            int length = formula.Length;
            while (i < length - 1)
            {
                ++i;
                if (formula[i] == '"')
                {
                    // Quoted text is skipped whole; the loop's ++i then moves past the closing
                    // quote.
                    i = SkipText(formula, i);
                    continue;
                }

                bool nameDelimiter = FunctionNameDelimiters.Contains(formula[i]);

                if (!nameDelimiter && name == -1)
                    name = i;
                else if (nameDelimiter && formula[i] != '(')
                    name = -1;

                if (formula[i] != '(' || name == -1)
                    continue;

                // Without a culture argument, ToLower uses the current culture, unlike the
                // invariant lowercasing in LookForIxdavelFunctions.
                string checkedName = formula.Substring(name, i - name).ToLower();
                if (ixdavelFunctions.Contains(checkedName))
                    return true;
                // Clearing name lets the scan continue into the arguments, so a listed function
                // nested inside an unlisted one is still found.
                name = -1;
            }
            return false;
        }

        /// <summary>
        /// Lists the listed calls in formula, left to right, with IndexFrom at the name's first
        /// character and IndexTo one past the matching ')'. It uses the same name tracking and
        /// quote skipping as LookForIxdavelFunctionsExacly; what differs is where the scan resumes
        /// after each '('.
        /// </summary>
        public List<IxdavelFunctionInfo> FindIxdavelFunctions(string formula, List<string> ixdavelFunctions)
        {
            List<IxdavelFunctionInfo> x = new List<IxdavelFunctionInfo>();
            int i = -1;
            int name = -1;
            int length = formula.Length;
            while (i < length - 1)
            {
                ++i;
                if (formula[i] == '"')
                {
                    i = SkipText(formula, i);
                    continue;
                }

                var nameDelimiter = FunctionNameDelimiters.Contains(formula[i]);

                if (!nameDelimiter && name == -1)
                    name = i;
                else if (nameDelimiter && formula[i] != '(')
                    name = -1;

                if (formula[i] != '(')
                    continue;

                // The matching ')' is looked up for every '(' so that the scan can jump past whole
                // groups.
                var lastBracket = FindMatchingBrace(formula, i);
                // A '(' with no name before it, such as a plain grouping bracket, is skipped to
                // its closing ')', so its contents are not searched.
                if (name != -1)
                {
                    var checkedName = formula.Substring(name, i - name).ToLower();
                    // A match is recorded and the scan jumps to its closing ')', so listed calls
                    // inside its arguments are evaluated as part of the outer call. An unlisted
                    // name does not jump: the scan continues into its arguments.
                    if (ixdavelFunctions.Contains(checkedName))
                    {
                        x.Add(new IxdavelFunctionInfo
                        {
                            IndexFrom = name,
                            IndexTo = lastBracket + 1
                        });
                        name = -1;
                        i = lastBracket;
                    }
                    else
                        name = -1;
                }
                else
                    i = lastBracket;
            }
            return x;
        }

        /// <summary>
        /// Returns formula with every listed call replaced by its value, evaluated on the given
        /// worksheet. Unlike RemoveIxdavelFunctions it works on a string and writes nothing to the
        /// sheet. If an exception occurs part-way, it is logged and the formula is returned with
        /// the replacements made until then.
        /// </summary>
        public string RemoveIxdavelFunctionsNew(string formula, object worksheet, ExcelAddress excelAddress, List<string> ixdavelFunctions)
        {
            try
            {
                // A formula that fails the substring pre-check is returned unchanged, without a
                // full scan.
                bool ixdavelCheck = LookForIxdavelFunctions(formula, ixdavelFunctions);
                if (!ixdavelCheck)
                    return formula;
                var ixdavelFunctionsInfo = FindIxdavelFunctions(formula, ixdavelFunctions);
                if (ixdavelFunctionsInfo.Count > 0)
                {
                    int offset = 0;
                    object clearFormula;
                    string ss;
                    foreach (var xFI in ixdavelFunctionsInfo)
                    {
                        int funcLength = xFI.IndexTo - xFI.IndexFrom;
                        // Each call is evaluated as a formula of its own: '=' plus the call text,
                        // read from the current, already edited string.
                        string temp = "=" + formula.Substring(xFI.IndexFrom + offset, funcLength);
                        clearFormula = Reflection.InvokeMethod(worksheet, "Evaluate", new object[] { temp });
                        // Unlike RemoveIxdavelFunctions, any non-string result is spliced in
                        // through ToString(). A null result throws, which ends in the catch.
                        if (clearFormula is string) clearFormula = "\"" + clearFormula + "\"";
                        ss = clearFormula.ToString();
                        formula = formula.Remove(xFI.IndexFrom + offset, funcLength);
                        formula = formula.Insert(xFI.IndexFrom + offset, ss);
                        // The same running-offset rule applies as in RemoveIxdavelFunctions.
                        // Indexes are taken from the unedited formula, and offset corrects for
                        // earlier replacements.
                        offset = offset + ss.Length - funcLength;
                    }
                }
            }
            catch (Exception ex)
            {
                LogError("RemoveIxdavelFunctionsNew()", ex);
            }
            return formula;
        }

        /// <summary>
        /// Reads EntireRow.Hidden for the range. Any failure, including a Hidden value that cannot
        /// be cast to bool, is logged and reported as false.
        /// </summary>
        public bool IsInHiddenRow(object range)
        {
            if (range == null)
                return false;
            try
            {
                object entireRow = Reflection.GetProperty(range, "EntireRow");
                bool hidden = (bool)Reflection.GetProperty(entireRow, "Hidden");
                return hidden;
            }
            catch (Exception ex)
            {
                LogError("IsInHiddenRow()", ex);
                return false;
            }
        }

        /// <summary>
        /// Same as IsInHiddenRow, but reads EntireColumn.Hidden.
        /// </summary>
        public bool IsInHiddenColumn(object range)
        {
            if (range == null)
                return false;
            try
            {
                object row = Reflection.GetProperty(range, "EntireColumn");
                bool hidden = (bool)Reflection.GetProperty(row, "Hidden");
                return hidden;
            }
            catch (Exception ex)
            {
                LogError("IsInHiddenColumn()", ex);
                return false;
            }
        }

        /// <summary>
        /// The column is queried only when the row is not hidden, since || short-circuits. Both
        /// callees already log their own failures and return false.
        /// </summary>
        public bool IsInHiddenRowOrColumn(object range)
        {
            if (range == null)
                return false;
            try
            {
                return IsInHiddenRow(range) || IsInHiddenColumn(range);
            }
            catch (Exception ex)
            {
                LogError("IsInHiddenRowOrColumn()", ex);
                return false;
            }
        }

        /// <summary>
        /// Compares the range's sheet name with each entry, ignoring case under the invariant
        /// culture. A failure, such as a null list, is logged and treated as not deleted.
        /// </summary>
        public bool IsInDeletedWorksheet(object range, List<string> deletedWorksheets)
        {
            if (range == null)
                return false;
            try
            {
                object worksheet = Reflection.GetProperty(range, "Worksheet");
                string worksheetName = Reflection.GetProperty(worksheet, "Name").ToString();
                foreach (string dw in deletedWorksheets)
                    if (dw.Equals(worksheetName, StringComparison.InvariantCultureIgnoreCase))
                        return true;
            }
            catch (Exception ex)
            {
                LogError("IsInDeletedWorksheet()", ex);
            }
            return false;
        }

        /// <summary>
        /// Builds a one-cell reference in row 1 of the column from ExcelAddress.ToColumnName; for
        /// column name C this is Range("C1", "C1"). It then widens that to EntireColumn, so AutoFit
        /// sizes the whole column and not just row 1.
        /// </summary>
        public void AutoFitColumn(object worksheet, int column)
        {
            try
            {
                object cells = Reflection.GetProperty(worksheet, "Range", new object[] {
                   ExcelAddress.ToColumnName(column)+"1", ExcelAddress.ToColumnName(column)+"1" });
                object entireColumn = Reflection.GetProperty(cells, "EntireColumn");
                Reflection.InvokeMethod(entireColumn, "AutoFit", null);
            }
            catch (Exception ex)
            {
                LogError("AutoFitColumn()", ex);
            }
        }

        /// <summary>
        /// address.RangeArray supplies the arguments of the Range property, and the resulting range
        /// is selected.
        /// </summary>
        public void RangeSelect(object worksheet, ExcelAddress address)
        {
            try
            {
                object range = Reflection.GetProperty(worksheet, "Range", address.RangeArray);
                Reflection.InvokeMethod(range, "Select");
            }
            catch (Exception ex)
            {
                LogError("RangeSelect()", ex);
            }
        }

        /// <summary>
        /// Returns the formula text of a single cell, or of the top-left cell of a larger range. It
        /// returns null for a null range, zero cells or any failure.
        /// </summary>
        public object GetRangeFormula(object range)
        {
            if (range == null)
                return null;
            try
            {
                object cells = Reflection.GetProperty(range, "Cells");
                int count = Convert.ToInt32(Reflection.GetProperty(cells, "Count"));
                if (count == 1)
                    return Reflection.GetProperty(range, "FormulaLocal");
                if (count > 0)
                {
                    object fr0 = Reflection.GetProperty(cells, "FormulaLocal");
                    object[,] fr = fr0 as object[,];
                    if (fr == null)
                        return null;
                    // The array Excel returns for a multi-cell range is 1-based, so [1, 1] is the
                    // top-left cell.
                    if (fr.Length > 0)
                        return fr[1, 1];
                }
                return null;
            }
            catch (Exception ex)
            {
                LogError("GetRangeFormula()", ex);
                return null;
            }
        }

        /// <summary>
        /// Writes formula to FormulaLocal of the whole range; for a multi-cell range the one value
        /// goes to every cell.
        /// </summary>
        public void SetRangeFormula(object range, object formula)
        {
            if (range == null)
                return;
            try
            {
                object cells = Reflection.GetProperty(range, "Cells");
                int count = Convert.ToInt32(Reflection.GetProperty(cells, "Count"));
                if (count >= 1)
                    Reflection.SetProperty(range, "FormulaLocal", formula);
            }
            catch (Exception ex)
            {
                LogError("SetRangeFormula()", ex);
            }
        }

        /// <summary>
        /// Returns the name of the pivot item under the range. A failed read, as for a cell with no
        /// pivot item, is logged and gives null.
        /// </summary>
        public string GetPivotItemUnqName(object range)
        {
            if (range == null)
                return null;
            try
            {
                object pivotItem = Reflection.GetProperty(range, "PivotItem");
                return Reflection.GetProperty(pivotItem, "Name").ToString();
            }
            catch (Exception ex)
            {
                LogError("GetPivotItemUnqName()", ex);
            }
            return null;
        }

        /// <summary>
        /// Returns CurrentPageName of the pivot field under the range; any failure is logged and
        /// gives null.
        /// </summary>
        public string GetPivotPageItemUnqName(object range)
        {
            if (range == null)
                return null;
            try
            {
                object pivotField = Reflection.GetProperty(range, "PivotField");
                return Reflection.GetProperty(pivotField, "CurrentPageName").ToString();
            }
            catch (Exception ex)
            {
                LogError("GetPivotPageItemUnqName()", ex);
            }
            return null;
        }

        /// <summary>
        /// Returns the Tag of the pivot table containing the range, or null when there is none or
        /// the read fails.
        /// </summary>
        public string GetPivotTableTag(object range)
        {
            if (range == null)
                return null;
            try
            {
                object pivotTable = Reflection.GetProperty(range, "PivotTable");
                return pivotTable == null ? null : Reflection.GetProperty(pivotTable, "Tag").ToString();
            }
            catch (Exception ex)
            {
                LogError("GetPivotTableTag()", ex);
            }
            return null;
        }

        /// <summary>
        /// Same Tag read as GetPivotTableTag, for a pivot table object the caller already holds.
        /// </summary>
        public string GetPivotTableTagFromPivotTable(object pivotTable)
        {
            if (pivotTable == null)
                return null;
            try
            {
                return Reflection.GetProperty(pivotTable, "Tag").ToString();
            }
            catch (Exception ex)
            {
                LogError("GetPivotTableTagFromPivotTable()", ex);
            }
            return null;
        }

        /// <summary>
        /// True only when every cell belongs to a cube field whose CubeFieldType is XlMeasure. An empty
        /// range, a non-COM object, a cell outside a pivot table or any error gives false.
        /// </summary>
        public bool ContainsOnlyMeasures(object range)
        {
            if (range == null || !range.GetType().IsCOMObject)
                return false;
            try
            {
                object cells = Reflection.GetProperty(range, "Cells");
                int count = Convert.ToInt32(Reflection.GetProperty(cells, "Count"));
                if (count == 0)
                    return false;
                // COM collections are indexed from 1, so cells are read as Item 1 to Count. The
                // first cell that fails a test ends the loop with false.
                for (int i = 1; i <= count; i++)
                {
                    object cell = Reflection.GetItem(cells, i);
                    object pivotField = Reflection.GetProperty(cell, "PivotField");
                    if (pivotField == null)
                        return false;
                    object pivotCube = Reflection.GetProperty(pivotField, "CubeField");
                    if (pivotCube == null)
                        return false;
                    object cubeFieldType = Reflection.GetProperty(pivotCube, "CubeFieldType");
                    if ((int)cubeFieldType != (int)CubeFieldType.XlMeasure)
                        return false;
                }
            }
            catch (Exception ex)
            {
                LogError("ContainsOnlyMeasures()", ex);
                return false;
            }
            return true;
        }

        /// <summary>
        /// True only when every cell is in a cube field whose type is not XlMeasure and whose PivotCellType
        /// is XlPivotCellPivotItem. Any exception, including a cell without a PivotCell, yields false.
        /// </summary>
        public bool ContainsOnlyMembers(object range)
        {
            if (range == null || !range.GetType().IsCOMObject)
                return false;
            try
            {
                object cells = Reflection.GetProperty(range, "Cells");
                int count = Convert.ToInt32(Reflection.GetProperty(cells, "Count"));
                if (count == 0)
                    return false;
                for (int i = 1; i <= count; i++)
                {
                    object cell = Reflection.GetItem(cells, i);
                    object pivotField = Reflection.GetProperty(cell, "PivotField");
                    if (pivotField == null)
                        return false;
                    object pivotCube = Reflection.GetProperty(pivotField, "CubeField");
                    if (pivotCube == null)
                        return false;
                    object cubeFieldType = Reflection.GetProperty(pivotCube, "CubeFieldType");
                    object pivotCell = Reflection.GetProperty(cell, "PivotCell");
                    object pivotCellType = Reflection.GetProperty(pivotCell, "PivotCellType");
                    if ((int)cubeFieldType == (int)CubeFieldType.XlMeasure || (int)pivotCellType != (int)PivotCellType.XlPivotCellPivotItem)
                        return false;
                }
            }
            catch (Exception ex)
            {
                LogError("ContainsOnlyMembers()", ex);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Places a small picture from sciezkaIkony at the top-left of the cell: range, or the
        /// active cell when range is null. The picture is skipped when wstawIkone is false or a
        /// shape already has its top-left corner in that cell. Nothing happens when the path is
        /// null or the file does not exist.
        /// </summary>
        public void WstawIkonkeFunkcjiElement(object range, string sciezkaIkony, bool wstawIkone)
        {
            if (sciezkaIkony == null || !File.Exists(sciezkaIkony))
                return;
            try
            {
                if (range == null)
                    range = Reflection.GetProperty(_application, "ActiveCell");
                if (range == null || !range.GetType().IsCOMObject)
                    return;
                object worksheet = Reflection.GetProperty(range, "Worksheet");
                string wsName = GetWorkSheetName(worksheet);
                int rowCell = Convert.ToInt32(Reflection.GetProperty(range, "Row"));
                int columnCell = Convert.ToInt32(Reflection.GetProperty(range, "Column"));
                if (worksheet == null)
                    return;
                object shapes = null;
                try
                {
                    shapes = Reflection.GetProperty(worksheet, "Shapes");
                }
                catch (Exception ex)
                {
                    LogError("WstawIkonkeFunkcjiElement()", ex);
                }
                if (shapes != null)
                {
                    // Shapes are matched by the row and column of their TopLeftCell. The first
                    // shape anchored in the target cell cancels the insert, so repeated calls do
                    // not stack icons.
                    int count = Convert.ToInt32(Reflection.GetProperty(shapes, "Count"));
                    if (count > 0)
                        for (int i = 1; i <= count; i++)
                        {
                            object shape = Reflection.InvokeMethod(shapes, "Item", new Object[] { i });
                            object topLeftCell = Reflection.GetProperty(shape, "TopLeftCell");
                            int row = Convert.ToInt32(Reflection.GetProperty(topLeftCell, "Row"));
                            int col = Convert.ToInt32(Reflection.GetProperty(topLeftCell, "Column"));
                            if (row == rowCell && col == columnCell)
                            {
                                wstawIkone = false;
                                break;
                            }
                        }
                }
                if (wstawIkone)
                {
                    try
                    {
                        // AddPicture receives the file, LinkToFile false and SaveWithDocument
                        // true. Left and Top are 2 points inside the cell, truncated to int, and
                        // the size is 6 by 4.5 points.
                        object pic = Reflection.InvokeMethod(shapes, "AddPicture", new Object[]
                                                              {
                                                                  sciezkaIkony, TriState.MsoFalse, TriState.MsoCTrue,
                                                                  (int)((Double)Reflection.GetProperty(range, "Left") + 2),
                                                                  (int)((Double)Reflection.GetProperty(range, "Top") + 2),
                                                                  6f, 4.5f
                                                              });
                        Reflection.SetProperty(pic, "Name", "Element" + wsName + "." + 0);
                        // XlMove makes the picture move with its cell, without resizing, when rows
                        // or columns shift. IndentLevel 2 moves the cell's text right, clear of
                        // the icon.
                        Reflection.SetProperty(pic, "Placement", Placement.XlMove);
                        Reflection.SetProperty(pic, "Locked", true);
                        Reflection.SetProperty(range, "IndentLevel", 2);
                    }
                    catch (Exception ex)
                    {
                        LogError("WstawIkonkeFunkcjiElement()", ex);
                    }
                }
            }
            catch (Exception ex)
            {
                LogError("WstawIkonkeFunkcjiElement()", ex);
            }
        }

        /// <summary>
        /// Copies fromRange to the clipboard (Copy with no destination) and pastes only its formats
        /// onto toRange, with SkipBlanks and Transpose false. The clipboard contents are replaced
        /// as a side effect.
        /// </summary>
        public void CopyCellFormat(object fromRange, object toRange)
        {
            if (fromRange == null)
                return;
            if (toRange == null)
                return;
            try
            {
                Reflection.InvokeMethod(fromRange, "Copy", new Object[] { System.Type.Missing });
                Reflection.InvokeMethod(toRange, "PasteSpecial", new Object[] { PasteType.XlPasteFormats, PasteSpecialOperation.XlPasteSpecialOperationNone, false, false });
            }
            catch (Exception ex)
            {
                LogError("CopyCellFormat()", ex);
            }
        }

        /// <summary>
        /// Same copy-and-paste-special sequence as CopyCellFormat, but pastes values only, so
        /// formulas arrive in toRange as their current results.
        /// </summary>
        public void CopyValuesOnly(object fromRange, object toRange)
        {
            if (fromRange == null)
                return;
            if (toRange == null)
                return;
            try
            {
                Reflection.InvokeMethod(fromRange, "Copy", new Object[] { System.Type.Missing });
                Reflection.InvokeMethod(toRange, "PasteSpecial", new Object[] { PasteType.XlPasteValues, PasteSpecialOperation.XlPasteSpecialOperationNone, false, false });
            }
            catch (Exception ex)
            {
                LogError("CopyValuesOnly()", ex);
            }
        }

        public void Merge(object range)
        {
            try
            {
                Reflection.InvokeMethod(range, "Merge", null);
            }
            catch (Exception ex)
            {
                LogError("Merge()", ex);
            }
        }

        /// <summary>
        /// Inserts whole rows above the rows covered by address, one for each, shifting the rows
        /// below down. The new rows take their format from the row above.
        /// </summary>
        public void AddRow(object worksheet, ExcelAddress address)
        {
            if (worksheet == null)
                return;
            try
            {
                var range = Reflection.GetProperty(worksheet, "Range", address.RangeArray);
                var row = Reflection.GetProperty(range, "EntireRow");
                Reflection.InvokeMethod(row, "Insert", new Object[] { InsertShiftDirection.XlShiftDown, InsertFormatOrigin.XlFormatFromLeftOrAbove });
            }
            catch (Exception ex)
            {
                LogError("AddRow()", ex);
            }
        }

        /// <summary>
        /// Deletes every row covered by address; the rows below move up to fill the gap.
        /// </summary>
        public void DeleteRow(object worksheet, ExcelAddress address)
        {
            if (worksheet == null)
                return;
            try
            {
                var range = Reflection.GetProperty(worksheet, "Range", address.RangeArray);
                var row = Reflection.GetProperty(range, "EntireRow");
                Reflection.InvokeMethod(row, "Delete", new Object[] { InsertShiftDirection.XlShiftDown });
            }
            catch (Exception ex)
            {
                LogError("DeleteRow()", ex);
            }
        }

        /// <summary>
        /// Inserts whole columns to the left of the columns covered by address, shifting them
        /// right. The new columns take their format from the column to the right.
        /// </summary>
        public void AddColumn(object worksheet, ExcelAddress address)
        {
            if (worksheet == null)
                return;
            try
            {
                var range = Reflection.GetProperty(worksheet, "Range", address.RangeArray);
                var column = Reflection.GetProperty(range, "EntireColumn");
                Reflection.InvokeMethod(column, "Insert", new Object[] { InsertShiftDirection.XlShiftToRight, InsertFormatOrigin.XlFormatFromRightOrBelow });
            }
            catch (Exception ex)
            {
                LogError("AddColumn()", ex);
            }
        }

        /// <summary>
        /// Deletes every column covered by address; the columns to the right move left.
        /// </summary>
        public void DeleteColumn(object worksheet, ExcelAddress address)
        {
            if (worksheet == null)
                return;
            try
            {
                var range = Reflection.GetProperty(worksheet, "Range", address.RangeArray);
                var column = Reflection.GetProperty(range, "EntireColumn");
                Reflection.InvokeMethod(column, "Delete", new Object[] { InsertShiftDirection.XlShiftToRight });
            }
            catch (Exception ex)
            {
                LogError("DeleteColumn()", ex);
            }
        }

        /// <summary>
        /// Sets Locked on the cells of address, but only on a protected sheet. The sheet is
        /// unprotected with WorksheetUnprotect, changed, and protected again with WorksheetProtect.
        /// On an unprotected sheet nothing is changed.
        /// </summary>
        public void RangeLock(object worksheet, ExcelAddress address)
        {
            if (worksheet == null)
                return;
            try
            {
                object prot = Reflection.GetProperty(worksheet, "ProtectContents");
                if (prot != null && (bool)prot)
                {
                    WorksheetUnprotect(worksheet);
                    object range = Reflection.GetProperty(worksheet, "Range", address.RangeArray);
                    object cells = Reflection.GetProperty(range, "Cells");
                    Reflection.SetProperty(cells, "Locked", true);
                    WorksheetProtect(worksheet);
                }
            }
            catch (Exception ex)
            {
                LogError("RangeLock()", ex);
            }
        }

        /// <summary>
        /// Mirror of RangeLock that clears Locked; it too acts only on a protected sheet.
        /// </summary>
        public void RangeUnlock(object worksheet, ExcelAddress address)
        {
            if (worksheet == null)
                return;
            try
            {
                object prot = Reflection.GetProperty(worksheet, "ProtectContents");
                if (prot != null && (bool)prot)
                {
                    WorksheetUnprotect(worksheet);
                    object range = Reflection.GetProperty(worksheet, "Range", address.RangeArray);
                    object cells = Reflection.GetProperty(range, "Cells");
                    Reflection.SetProperty(cells, "Locked", false);
                    WorksheetProtect(worksheet);
                }
            }
            catch (Exception ex)
            {
                LogError("RangeLock()", ex);
            }
        }

        /// <summary>
        /// Reads every custom document property into a dictionary of name to value text, optionally
        /// driving the progress dialog po. If CustomDocumentProperties cannot be read, an empty
        /// dictionary is returned. A later failure ends the loop and returns the entries read so
        /// far.
        /// </summary>
        public Dictionary<string, string> CustomDocumentProperties_GetList(object workbook, IPostepOperacji po)
        {
            Dictionary<string, string> d = new Dictionary<string, string>();
            object props;
            try
            {
                try
                {
                    props = Reflection.GetProperty(workbook, "CustomDocumentProperties");
                }
                catch (Exception ex)
                {
                    LogError("CustomDocumentProperties_GetList()", ex);
                    return d;
                }
                if (po != null)
                {
                    // Application.DoEvents lets the dialog repaint while this thread is busy with
                    // COM calls.
                    po.Opis = Lang.GetMsg("OdczytywanieDanychSkoroszytu");
                    po.Minimum = 0;
                    po.Maximum = Convert.ToInt32(Reflection.GetProperty(props, "Count"));
                    po.Value = 0;
                    po.Show();
                    po.Invalidate();
                    System.Windows.Forms.Application.DoEvents();
                }
                int count = Convert.ToInt32(Reflection.GetProperty(props, "Count"));
                for (int i = 1; i <= count; i++)
                {
                    object s = Reflection.GetItem(props, i);
                    object n = Reflection.GetProperty(s, "Name");
                    object v = Reflection.GetProperty(s, "Value");
                    d.Add(n.ToString(), v.ToString());
                    if (po == null)
                        continue;
                    // Each property advances the bar by one, matching Maximum, which was set to
                    // Count above.
                    po.Value += 1;
                    po.Invalidate(true);
                    System.Windows.Forms.Application.DoEvents();
                }
                // DoNotClose lets a caller keep the dialog open for a following step; otherwise
                // the dialog is closed and disposed here.
                if (po != null && !po.DoNotClose)
                {
                    po.Close();
                    po.Dispose();
                }
            }
            catch (Exception ex)
            {
                LogError("CustomDocumentProperties_GetList()", ex);
            }
            return d;
        }

        public Dictionary<string, string> CustomDocumentProperties_GetList(object workbook)
        {
            return CustomDocumentProperties_GetList(workbook, null);
        }

        /// <summary>
        /// Deletes the first property whose name equals propertyName exactly (case-sensitive). The
        /// loop stops right after the delete, because removing an item shifts the collection's
        /// indexes.
        /// </summary>
        public void CustomDocumentProperties_Delete(object workbook, string propertyName)
        {
            try
            {
                object properties = Reflection.GetProperty(workbook, "CustomDocumentProperties");
                int count = Convert.ToInt32(Reflection.GetProperty(properties, "Count"));
                for (int i = 1; i <= count; i++)
                {
                    object property = Reflection.GetItem(properties, i);
                    object name = Reflection.GetProperty(property, "Name");
                    if (name == null || name.ToString() != propertyName)
                        continue;
                    Reflection.InvokeMethod(property, "Delete", null);
                    break;
                }
            }
            catch (Exception ex)
            {
                LogError("CustomDocumentProperties_GetList()", ex);
            }
        }

        /// <summary>
        /// Walks from Count down to 1, so deleting an item never shifts the indexes still to be
        /// visited. Only properties whose names start with one of the two prefixes below are
        /// removed; all others stay.
        /// </summary>
        public void CustomDocumentProperties_DeleteAll(object workbook)
        {
            try
            {
                object props = Reflection.GetProperty(workbook, "CustomDocumentProperties");
                int count = Convert.ToInt32(Reflection.GetProperty(props, "Count"));
                while (count > 0)
                {
                    object s = Reflection.GetItem(props, count);
                    object n = Reflection.GetProperty(s, "Name");
                    if (n != null)
                    {
                        string name = n.ToString();
                        if (name.StartsWith("Ixdavel_") || name.StartsWith("IxdavelMireMex_"))
                            Reflection.InvokeMethod(s, "Delete", null);
                    }
                    count--;
                }
            }
            catch (Exception ex)
            {
                LogError("CustomDocumentProperties_DeleteAll()", ex);
            }
        }

        /// <summary>
        /// Adds a property with LinkToContent false, type code 4, the given value and no link
        /// source. Failures are logged, not thrown.
        /// </summary>
        public void CustomDocumentProperties_Add(object workbook, string name, string value)
        {
            try
            {
                object props = Reflection.GetProperty(workbook, "CustomDocumentProperties");
                Reflection.InvokeMethod(props, "Add", new Object[] { name, false, 4, value, null });
            }
            catch (Exception ex)
            {
                LogError("CustomDocumentProperties_Add()", ex);
            }
        }

        /// <summary>
        /// Maps each workbook name to an ExcelAddress built with _rcNames from its RefersToR1C1
        /// text, with double quotes removed. Names are read with Item, passing only the first
        /// argument, a 1-based index.
        /// </summary>
        public Dictionary<string, ExcelAddress> Names_GetList(object workbook, IPostepOperacji po)
        {
            Dictionary<string, ExcelAddress> d = new Dictionary<string, ExcelAddress>();
            try
            {
                object names = Reflection.GetProperty(workbook, "Names");
                int count = Convert.ToInt32(Reflection.GetProperty(names, "Count"));
                if (po != null)
                {
                    po.Opis = Lang.GetMsg("WyszukiwanieZmapowanychKomorek");
                    po.Minimum = 0;
                    po.Maximum = Convert.ToInt32(Reflection.GetProperty(names, "Count"));
                    po.Value = 0;
                    po.Invalidate();
                    po.Show();
                    System.Windows.Forms.Application.DoEvents();
                }
                for (int i = 1; i <= count; i++)
                {
                    object nameItem = Reflection.InvokeMethod(names, "Item", new Object[] { i, null, null });
                    object name = Reflection.GetProperty(nameItem, "Name");
                    object refersTo = Reflection.GetProperty(nameItem, "RefersToR1C1");
                    // Dictionary.Add throws on a repeated key. Like any other failure this ends
                    // the loop, and the entries read so far are returned.
                    d.Add(name.ToString(), new ExcelAddress(_rcNames, refersTo.ToString().Replace("\"", "")));
                    if (po != null) po.Value += 1;   
                }
                if (po != null && !po.DoNotClose)
                {
                    po.Close();
                    po.Dispose();
                }
            }
            catch (Exception ex)
            {
                LogError("Names_GetList()", ex);
            }
            return d;
        }

        public Dictionary<string, ExcelAddress> Names_GetList(object workbook)
        {
            return Names_GetList(workbook, null);
        }

        /// <summary>
        /// Deletes each listed name, looked up through the second argument of Names.Item. Each name
        /// has its own try, so a missing or failing name is logged and the others are still
        /// processed.
        /// </summary>
        public void Names_Delete(object workbook, List<string> namesList)
        {
            object names;
            try
            {
                names = Reflection.GetProperty(workbook, "Names");
                foreach (string nm in namesList)
                    try
                    {
                        object ni = Reflection.InvokeMethod(names, "Item", new Object[] { null, nm, null });
                        if (ni != null)
                            Reflection.InvokeMethod(ni, "Delete", null);
                    }
                    catch (Exception ex)
                    {
                        LogError("Names_Delete(), name = " + nm, ex);
                    }
            }
            catch (Exception ex)
            {
                LogError("Names_Delete()", ex);
            }
        }

        /// <summary>
        /// Single-name form of Names_Delete, with the same lookup and the same two levels of
        /// logging.
        /// </summary>
        public void Names_Delete(object workbook, string name)
        {
            object names;
            try
            {
                names = Reflection.GetProperty(workbook, "Names");
                try
                {
                    object ni = Reflection.InvokeMethod(names, "Item", new Object[] { null, name, null });
                    if (ni != null)
                        Reflection.InvokeMethod(ni, "Delete", null);
                }
                catch (Exception ex)
                {
                    LogError("Names_Delete(), name = " + name, ex);
                }
            }
            catch (Exception ex)
            {
                LogError("Names_Delete()", ex);
            }
        }

        #endregion
    }
}
