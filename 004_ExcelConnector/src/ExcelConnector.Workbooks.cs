/*
 * Drives a running Excel application through late-bound calls made by property and method name
 * with Lib.Reflection. It covers window placement, opening, finding, saving and closing workbooks,
 * sheet and defined-name handling, and refreshing formulas, pivot caches, charts and data
 * connections. Every operation starts from the _application object or from a workbook object these
 * methods handed back, and _connectorType decides which file extensions are accepted and whether
 * connection handling runs. Excel collections are walked by 1-based index from 1 to their Count.
 * Most public methods catch their own exceptions, pass them to LogError with the method name, and
 * return a neutral value such as null, false, Normal or an empty or partly filled list.
 * DisableAllConnections returns the list that EnableAllConnections needs to recreate the
 * connections it removed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;

namespace ExcelConnector
{
    public partial class ExcelConnector : IAppEvents, ICommandBarButtonEvents, ICommandBarComboBoxEvents
    {
        #region Public functions

        /// <summary>
        /// Defines a workbook-level name that points at the given address, written as an R1C1
        /// formula so it does not depend on the active cell or the A1 setting.
        /// </summary>
        public void Names_Add(Object workbook, string name, ExcelAddress address)
        {
            try
            {
                Object names = Lib.Reflection.GetProperty(workbook, "Names");
                // Names.Add takes its arguments by position: name first, RefersTo left null,
                // Visible true, and the tenth slot, RefersToR1C1, gets "=" followed by the
                // canonical R1C1 text; every other optional slot is null.
                Lib.Reflection.InvokeMethod(names, "Add", name,
                                                                null,
                                                                true,
                                                                null,
                                                                null,
                                                                null,
                                                                null,
                                                                null,
                                                                null, "=" + address.AsCanonicalAddressR1C1,
                                                                null);
            }
            catch (Exception ex)
            {
                // The log text rebuilds the same formula so the failing name and reference can be
                // read straight from the log.
                LogError(string.Format("Names_Add(name:\"{0}\", address:\"={1}\")", name, address.AsCanonicalAddressR1C1), ex);
            }
        }

        #region Application

        /// <summary>
        /// Moves and resizes the main application window; the values are in the units the
        /// application's Top, Height, Left and Width properties use.
        /// </summary>
        public void SetApplicationWindowPosition(double top, double height, double left, double width)
        {
            try
            {
                // The four properties are set one after another inside a single try, so if one
                // assignment throws, the ones after it are not applied and the window keeps a
                // mixed position.
                Lib.Reflection.SetProperty(_application, "Top", top);
                Lib.Reflection.SetProperty(_application, "Height", height);
                Lib.Reflection.SetProperty(_application, "Left", left);
                Lib.Reflection.SetProperty(_application, "Width", width);
            }
            catch (Exception ex)
            {
                LogError("SetApplicationWindowPosition()", ex);
            }
        }

        /// <summary>
        /// Maps the application's numeric WindowState onto the WinForms enum so callers need no
        /// Excel constants.
        /// </summary>
        public System.Windows.Forms.FormWindowState GetApplicationWindowState()
        {
            try
            {
                // The COM value arrives boxed, so it is converted to Int32 before it is compared
                // with the WindowState constants cast to int.
                Int32 oWindowState = Convert.ToInt32(Lib.Reflection.GetProperty(_application, "WindowState"));
                switch (oWindowState)
                {
                    case (int)WindowState.XlNormal:
                        return System.Windows.Forms.FormWindowState.Normal;
                    case (int)WindowState.XlMinimized:
                        return System.Windows.Forms.FormWindowState.Minimized;
                    case (int)WindowState.XlMaximized:
                        return System.Windows.Forms.FormWindowState.Maximized;
                }
            }
            catch (Exception ex)
            {
                LogError("GetApplicationWindowState()", ex);
            }
            // Reached when the value matches none of the three constants or when the read throws;
            // both cases report Normal.
            return System.Windows.Forms.FormWindowState.Normal;
        }

        /// <summary>
        /// Inverse of GetApplicationWindowState: each WinForms state is written back as the
        /// matching Excel WindowState constant.
        /// </summary>
        public void SetApplicationWindowState(System.Windows.Forms.FormWindowState state)
        {
            try
            {
                switch (state)
                {
                    case System.Windows.Forms.FormWindowState.Maximized:
                        Lib.Reflection.SetProperty(_application, "WindowState", WindowState.XlMaximized);
                        break;
                    case System.Windows.Forms.FormWindowState.Minimized:
                        Lib.Reflection.SetProperty(_application, "WindowState", WindowState.XlMinimized);
                        break;
                    case System.Windows.Forms.FormWindowState.Normal:
                        Lib.Reflection.SetProperty(_application, "WindowState", WindowState.XlNormal);
                        break;
                }
            }
            catch (Exception ex)
            {
                LogError("SetApplicationWindowState()", ex);
            }
        }

        #endregion

        #region Workbook

        /// <summary>
        /// Opens with ukryjOknoBledow set to false, so a failed first attempt gets the second try
        /// without CorruptLoad.
        /// </summary>
        public bool OpenWorkBook(String fileName)
        {
            return OpenWorkBook(fileName, false);
        }

        /// <summary>
        /// Opens a workbook and makes it the active one; returns true when one of the Open calls
        /// succeeded and false after the error is logged.
        /// </summary>
        public bool OpenWorkBook(String fileName, bool ukryjOknoBledow)
        {
            try
            {
                Object objWorkbooks = Lib.Reflection.GetProperty(_application, "Workbooks");
                // All optional Open arguments stay Missing except CorruptLoad, which is 1 when
                // ukryjOknoBledow is false and Missing when it is true.
                Object objWorkbook = Lib.Reflection.InvokeMethod(objWorkbooks, "Open",
                                                                                fileName,                       //  string FileName,
                                                                                Missing.Value,                  //  object UpdateLinks
                                                                                Missing.Value,                  //  object ReadOnly
                                                                                Missing.Value,                  //  object Format
                                                                                Missing.Value,                  //  object Password
                                                                                Missing.Value,                  //  object WriteResPassword
                                                                                Missing.Value,                  //  object IgnoreReadOnlyRecommended
                                                                                Missing.Value,                  //  object Origin
                                                                                Missing.Value,                  //  object Delimiter
                                                                                Missing.Value,                  //  object Editable
                                                                                Missing.Value,                  //  object Notify
                                                                                Missing.Value,                  //  object Converter
                                                                                Missing.Value,                  //  object AddToMru
                                                                                Missing.Value,                  //  object Local
                                                                                ukryjOknoBledow ? Missing.Value : (Object)1     //  object CorruptLoad
                                                                                );
                // SetActiveWorkBook logs its own failures, so an Activate error does not turn a
                // successful open into a false result.
                SetActiveWorkBook(objWorkbook);
            }
            catch (Exception ex)
            {
                // With ukryjOknoBledow false, a failed first attempt is not final; the open is
                // repeated with every optional argument left Missing.
                if (!ukryjOknoBledow)
                {
                    try //jak nie to try bez ostatniego parametru i jakos to sie otworzy (moze)
                    {
                        Object objWorkbooks = Lib.Reflection.GetProperty(_application, "Workbooks");
                        // This second call differs from the first only in CorruptLoad, and its
                        // result alone decides the return value in this branch.
                        Object objWorkbook = Lib.Reflection.InvokeMethod(objWorkbooks, "Open",
                                                                                            fileName,                      //  string FileName,
                                                                                            Missing.Value,                 //  object UpdateLinks
                                                                                            Missing.Value,                 //  object ReadOnly
                                                                                            Missing.Value,                 //  object Format
                                                                                            Missing.Value,                 //  object Password
                                                                                            Missing.Value,                 //  object WriteResPassword
                                                                                            Missing.Value,                 //  object IgnoreReadOnlyRecommended
                                                                                            Missing.Value,                 //  object Origin
                                                                                            Missing.Value,                 //  object Delimiter
                                                                                            Missing.Value,                 //  object Editable
                                                                                            Missing.Value,                 //  object Notify
                                                                                            Missing.Value,                 //  object Converter
                                                                                            Missing.Value,                 //  object AddToMru
                                                                                            Missing.Value,                 //  object Local
                                                                                            Missing.Value                  //  object CorruptLoad
                                                                                                 );
                        SetActiveWorkBook(objWorkbook);
                        return true;
                    }
                    catch (Exception ex2)
                    {
                        LogError("OpenWorkBook()", ex2);
                        return false;
                    }
                }
                else
                {
                    // With ukryjOknoBledow true there is no retry: the first failure is logged and
                    // false is returned.
                    LogError("OpenWorkBook()", ex);
                    return false;
                }
            }
            // Only reached when the first Open call and its activation went through without an
            // exception.
            return true;
        }

        /// <summary>
        /// Same as the two-argument form with ukryjOknoBledow false.
        /// </summary>
        public bool OpenWorkBookIfNotOpened(String fileName)
        {
            return OpenWorkBookIfNotOpened(fileName, false);
        }

        /// <summary>
        /// Activates an already open workbook whose folder and file name match fileName, and only
        /// falls back to OpenWorkBook when none matches, so the same file is not opened twice.
        /// </summary>
        public bool OpenWorkBookIfNotOpened(String fileName, bool ukryjOknoBledow)
        {
            try
            {
                Object objWorkbooks = Lib.Reflection.GetProperty(_application, "Workbooks");
                int count = Convert.ToInt32(Lib.Reflection.GetProperty(objWorkbooks, "Count"));
                // Excel collections are 1-based, so the index runs from 1 to Count inclusive; with
                // no open workbooks the loop body never runs.
                for (int i = 1; i <= count; i++)
                {
                    Object objWorkbook = Lib.Reflection.GetItem(objWorkbooks, i);
                    Object oPath = Lib.Reflection.GetProperty(objWorkbook, "Path");
                    Object oName = Lib.Reflection.GetProperty(objWorkbook, "Name");
                    String path = null;
                    String name = null;
                    try
                    {
                        // The target is split into folder and file name to compare with the
                        // workbook's Path and Name; for example C:\Data\Report.xlsx gives folder
                        // C:\Data and name Report.xlsx.
                        path = Path.GetDirectoryName(fileName);
                        name = Path.GetFileName(fileName);
                    }
                    catch (Exception ex)
                    {
                        LogError("OpenWorkBookIfNotOpened(), get local path or name failed, fileName = " + fileName, ex);
                        // A fileName that Path cannot split is logged and skipped for this
                        // workbook; if it fails every time, the loop ends and OpenWorkBook is
                        // tried.
                        continue;
                    }
                    // Both parts must match, ignoring case under the current culture, so a
                    // workbook with Path c:\data and Name REPORT.XLSX counts as the same file as
                    // C:\Data\Report.xlsx; a null part never matches.
                    if (path == null || name == null || !string.Equals(oPath.ToString(), path, StringComparison.CurrentCultureIgnoreCase) ||
                        !String.Equals(oName.ToString(), name, StringComparison.CurrentCultureIgnoreCase))
                        continue;
                    else
                    {
                        SetActiveWorkBook(objWorkbook);
                        return true;
                    }
                }
                // No open workbook matched, so the result is whatever OpenWorkBook returns, with
                // the same ukryjOknoBledow handling.
                return OpenWorkBook(fileName, ukryjOknoBledow);
            }
            catch (Exception ex)
            {
                LogError("OpenWorkBookIfNotOpened()", ex);
            }
            // Reached only when reading the Workbooks collection or one of its items threw.
            return (false);
        }

        /// <summary>
        /// Closes, with changes saved, any open workbook whose folder and file name match fileName
        /// using the same case-insensitive test as OpenWorkBookIfNotOpened; nothing happens when
        /// none matches.
        /// </summary>
        public void CloseWorkBookIfOpened(String fileName)
        {
            try
            {
                Object objWorkbooks = Lib.Reflection.GetProperty(_application, "Workbooks");
                int count = Convert.ToInt32(Lib.Reflection.GetProperty(objWorkbooks, "Count"));
                for (int i = 1; i <= count; i++)
                {
                    Object objWorkbook = Lib.Reflection.GetItem(objWorkbooks, i);
                    Object oPath = Lib.Reflection.GetProperty(objWorkbook, "Path");
                    Object oName = Lib.Reflection.GetProperty(objWorkbook, "Name");
                    String path = null;
                    String name = null;
                    try
                    {
                        path = Path.GetDirectoryName(fileName);
                        name = Path.GetFileName(fileName);
                    }
                    catch (Exception ex)
                    {
                        LogError("CloseWorkBookIfOpened(), get local path or name failed, fileName = " + fileName, ex);
                        continue;
                    }
                    // Both parts must match before Close is called, and SaveChanges is true, so
                    // pending edits are written to the file instead of being discarded.
                    if (path != null && name != null 
                        && string.Equals(oPath.ToString(), path, StringComparison.CurrentCultureIgnoreCase) 
                        && String.Equals(oName.ToString(), name, StringComparison.CurrentCultureIgnoreCase))
                        Lib.Reflection.InvokeMethod(objWorkbook, "Close", //Sub Close ([SaveChanges], [Filename], [RouteWorkbook As Variant])
                                                    true,                  //Optional SaveChanges As Variant
                                                    System.Type.Missing,   //Optional Filename As Variant
                                                    System.Type.Missing);  //Optional RouteWorkbook As Variant
                }
            }
            catch (Exception ex)
            {
                LogError("CloseWorkBookIfOpened()", ex);
            }
        }

        /// <summary>
        /// Returns the application's ActiveWorkbook, or null after logging when the read throws.
        /// </summary>
        public Object GetActiveWorkBook()
        {
            try
            {
                return (Lib.Reflection.GetProperty(_application, "ActiveWorkbook"));
            }
            catch (Exception ex)
            {
                LogError("GetActiveWorkBook()", ex);
            }
            return (null);
        }

        /// <summary>
        /// Brings the given workbook to the front through its Activate method; a failure is only
        /// logged, so callers get no signal.
        /// </summary>
        public void SetActiveWorkBook(Object workbook)
        {
            try
            {
                Lib.Reflection.InvokeMethod(workbook, "Activate");
            }
            catch (Exception ex)
            {
                LogError("SetActiveWorkBook()", ex);
            }
        }

        /// <summary>
        /// Returns the open workbooks as a list in collection order; it is never null.
        /// </summary>
        public List<Object> GetOpenedWorkBooks()
        {
            List<Object> workBooks = new List<object>();
            try
            {
                Object objWorkbooks = Lib.Reflection.GetProperty(_application, "Workbooks");
                int count = Convert.ToInt32(Lib.Reflection.GetProperty(objWorkbooks, "Count"));
                // Items are added one at a time, so if a read throws part way through, the
                // workbooks collected before the failure are still returned.
                for (int i = 1; i <= count; i++) workBooks.Add(Lib.Reflection.GetItem(objWorkbooks, i));
            }
            catch (Exception ex)
            {
                LogError("GetOpenedWorkBooks()", ex);
            }
            return workBooks;
        }

        /// <summary>
        /// Returns the workbook's Name property as text, or null when the read fails, including
        /// when workbook is null.
        /// </summary>
        public string GetWorkBookName(Object workbook)
        {
            try
            {
                return ((Lib.Reflection.GetProperty(workbook, "Name")).ToString());
            }
            catch (Exception ex)
            {
                LogError("GetWorkBookName()", ex);
            }
            return (null);
        }

        /// <summary>
        /// Like GetWorkBookName but reads FullName, which includes the folder path; null on
        /// failure.
        /// </summary>
        public string GetWorkBookFullName(Object workbook)
        {
            try
            {
                return ((Lib.Reflection.GetProperty(workbook, "FullName")).ToString());
            }
            catch (Exception ex)
            {
                LogError("GetWorkBookFullName()", ex);
            }
            return (null);
        }

        /// <summary>
        /// Finds the workbook that made the current call by reading Application.Caller, falling
        /// back to the active workbook when the caller is not a range.
        /// </summary>
        public Object GetCallerWorkBook()
        {
            Object caller;
            Object callerWorksheet;
            Object callerWorkbook;
            try
            {
                caller = Lib.Reflection.GetProperty(_application, "Caller");
                // When Caller comes back as an int rather than a range object, there is no cell to
                // walk from, so the active workbook is used.
                if (caller is int)
                    callerWorkbook = GetActiveWorkBook();
                else
                {
                    // For a range caller the chain is range, then its Worksheet, then that sheet's
                    // Parent, which is the workbook holding the calling cell.
                    callerWorksheet = Lib.Reflection.GetProperty(caller, "Worksheet");
                    callerWorkbook = Lib.Reflection.GetProperty(callerWorksheet, "Parent");
                }
                return (callerWorkbook);
            }
            catch (Exception ex)
            {
                LogError("GetCallerWorkBook()", ex);
            }
            return (null);
        }

        /// <summary>
        /// Reports the sheet name, row and column of the cell that made the current call.
        /// </summary>
        public void GetCallerWorksheetRowColumn(out string sWorksheet, out int iRow, out int iColumn)
        {
            // The outputs are preset before the try, so a failed read leaves sWorksheet null and
            // the row and column at Int32.MinValue; callers can test for those values instead of
            // catching.
            sWorksheet = null;
            iRow = Int32.MinValue;
            iColumn = Int32.MinValue;
            try
            {
                Object caller = Lib.Reflection.GetProperty(_application, "Caller");
                Object oWorksheet = Lib.Reflection.GetProperty(caller, "Worksheet");
                sWorksheet = ((Lib.Reflection.GetProperty(oWorksheet, "Name")).ToString());
                iRow = Convert.ToInt32(Lib.Reflection.GetProperty(caller, "Row"));
                iColumn = Convert.ToInt32(Lib.Reflection.GetProperty(caller, "Column"));
            }
            catch (Exception ex)
            {
                LogError("GetCallerWorksheetRowColumn()", ex);
            }
        }

        /// <summary>
        /// Writes a copy of workbook to filename in the format its extension selects, then returns
        /// that copy opened as a separate workbook, with the print areas of the source sheets
        /// copied over; returns null after logging on any failure.
        /// </summary>
        public object SaveCopy(object workbook, string filename)
        {
            try
            {
                // A null workbook is turned into an ArgumentException that the catch below logs,
                // so the method returns null.
                if (workbook == null)
                    throw new ArgumentException(Lang.GetMsg("PodanoPustyLubNieprawidlowySkoroszyt"));
                Object objMissing = Missing.Value;
                // The source workbook's own extension decides which extension the intermediate
                // copy gets, because SaveCopyAs keeps the source's file format.
                String ext = Path.GetExtension(GetWorkBookName(workbook));
                Object oXlFileFormat = Missing.Value;
                // A source name without an extension gets the default extension and the default
                // file format, and that format is passed to Open below as Format; otherwise Format
                // stays Missing.
                if (ext == null || !ext.StartsWith("."))
                {
                    ext = GetDefaultExtension();
                    oXlFileFormat = GetDefaultFileFormat();
                }
                // The copy is first written under the target name with the source extension, or
                // under a new name in the temp folder when another file already has that name. For
                // example, target "out.xlsx" from "a.xlsm" gives "out.xlsm", which is then saved
                // as out.xlsx in format 51 and deleted.
                String tempfile = Path.ChangeExtension(filename, ext);
                if (!tempfile.Equals(filename, StringComparison.InvariantCultureIgnoreCase) && File.Exists(tempfile))
                    tempfile = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ext);
                // When the intermediate path equals the target, this deletes an existing target
                // file so SaveCopyAs can write a fresh one.
                if (File.Exists(tempfile))
                    File.Delete(tempfile);
                // SaveCopyAs writes the file without renaming the source workbook, which stays
                // open under its own name.
                Lib.Reflection.InvokeMethod(workbook, "SaveCopyAs", tempfile);
                ext = Path.GetExtension(filename);
                // The target format comes from the requested extension; an unsupported extension
                // throws here and ends in the catch, which returns null.
                int fileFormat = GetFileFormatFromFileExtension(ext);
                Object objWorkbooks = Lib.Reflection.GetProperty(_application, "Workbooks");
                // The copy is opened without updating links, writable and editable, and with the
                // read-only recommendation ignored, so it can be saved again below.
                Object wbTemp = Lib.Reflection.InvokeMethod(objWorkbooks, "Open", tempfile,                   //string Filename
                                                                                      false,                      //Optional UpdateLinks As Variant
                                                                                      false,                      //Optional ReadOnly As Variant
                                                                                      oXlFileFormat,              //Optional Format As Variant
                                                                                      objMissing,                 //Optional Password As Variant
                                                                                      objMissing,                 //Optional WriteResPassword As Variant
                                                                                      true,                       //Optional IgnoreReadOnlyRecommended As Variant
                                                                                      objMissing,                 //Optional Origin As Variant
                                                                                      objMissing,                 //Optional Delimiter As Variant
                                                                                      true,                       //Optional Editable As Variant
                                                                                      objMissing,                 //Optional Notify As Variant
                                                                                      objMissing,                 //Optional Converter As Variant
                                                                                      objMissing,                 //Optional AddToMru As Variant
                                                                                      objMissing,                 //Optional Local As Variant
                                                                                      objMissing);                //Optional CorruptLoad As Variant

                // When the intermediate name differs from the target, the opened copy is saved
                // under the target name in the chosen format; when the names are equal, the file
                // written by SaveCopyAs is already the target.
                if (!tempfile.Equals(filename, StringComparison.InvariantCultureIgnoreCase))
                {
                    // plik po SaveCopyAs ma inna nazwe: zapisz pod szukana
                    Lib.Reflection.InvokeMethod(wbTemp, "SaveAs", filename,                          //FileName
                                                                  fileFormat,                        //Optional FileFormat
                                                                  objMissing,                        //Optional Password As Variant
                                                                  objMissing,                        //Optional WriteResPassword As Variant
                                                                  false,                             //Optional ReadOnlyRecommended As Variant
                                                                  false,                             //Optional CreateBackup As Variant
                                                                  1/*xlNoChange*/,                   //Optional AccessMode As Variant
                                                                  objMissing,                        //Optional ConflictResolution As Variant
                                                                  objMissing,                        //Optional AddToMru As Variant
                                                                  objMissing,                        //Optional TextCodepage As Variant
                                                                  objMissing,                        //Optional TextVisualLayout As Variant
                                                                  objMissing);                       //Optional Local As Variant

                    // After SaveAs the opened workbook refers to the target file, so the
                    // intermediate file can be removed.
                    if (File.Exists(tempfile))
                        File.Delete(tempfile);
                }
                // Walks every sheet of the source workbook and gives the same-named sheet of the
                // copy the same print area.
                Object oSheets = Lib.Reflection.GetProperty(workbook, "Sheets");
                int iSheets = Convert.ToInt32(Lib.Reflection.GetProperty(oSheets, "Count"));
                for (int i = 1; i <= iSheets; i++)
                {
                    Object oWorksheet = Lib.Reflection.GetItem(oSheets, i);
                    Object name = Lib.Reflection.GetProperty(oWorksheet, "Name");
                    Object pageSetup = Lib.Reflection.GetProperty(oWorksheet, "PageSetup");
                    Object printArea = null;
                    // A sheet whose PrintArea cannot be read is logged and skipped, and the
                    // remaining sheets are still handled.
                    try
                    {
                        printArea = Lib.Reflection.GetProperty(pageSetup, "PrintArea");
                    }
                    catch (Exception ex)
                    {
                        LogError("SaveCopy()", ex);
                    }
                    // A null print area means there is nothing to copy for this sheet.
                    if (printArea != null)
                    {
                        Object dstWorksheet = GetWorkSheetByName(wbTemp, name.ToString());
                        Object dstpageSetup = Lib.Reflection.GetProperty(dstWorksheet, "PageSetup");
                        Lib.Reflection.SetProperty(dstpageSetup, "PrintArea", printArea);
                    }
                }
                // The copy is returned still open; closing it, for example with CloseWorkbook, is
                // left to the caller.
                return (wbTemp);
            }
            catch (Exception ex)
            {
                LogError("SaveCopy()", ex);
            }
            return (null);
        }

        /// <summary>
        /// Zwraca numer formatu pliku Excel na podstawie rozszerzenia
        /// </summary>
        private int GetFileFormatFromFileExtension(string ext)
        {
            // The extension is normalised before the switch, so "XLSX" and ".xlsx" both become
            // ".xlsx"; a null extension skips this and falls to the default case below.
            if (ext != null)
            {
                if (!ext.StartsWith("."))
                    ext = "." + ext;
                ext = ext.ToLower();
            }
            int fileFormat;
            // Excel2003 only accepts .xls and .html; every other connector type also accepts .xlsx
            // and .xlsm and maps .xls to a different format number.
            if (_connectorType == ConnectorType.Excel2003)
            {
                switch (ext)
                {
                    case ".xls": fileFormat = 39/*XlFileFormat.xlWorkbookNormal*/; break;
                    case ".html": fileFormat = 44/*XlFileFormat.xlHtml*/; break;
                    // Any other extension, including null, throws ArgumentException with the
                    // localised message; the public callers catch and log it.
                    default: throw new ArgumentException(Lang.GetMsg("PodanoNieprawidloweRozszerzeniePublikacji"));
                }
            }
            else //Excel2007, Excel2010
            {
                switch (ext)
                {
                    case ".xlsx": fileFormat = 51/*XlFileFormat.xlOpenXMLWorkbook*/; break;
                    case ".xlsm": fileFormat = 52/*XlFileFormat.xlOpenXMLWorkbookMacroEnabled*/; break;
                    case ".xls": fileFormat = 56/*XlFileFormat.xlExcel8*/; break;
                    case ".html": fileFormat = 44/*XlFileFormat.xlHtml*/; break;
                    default: throw new ArgumentException(Lang.GetMsg("PodanoNieprawidloweRozszerzeniePublikacji"));
                }
            }
            return fileFormat;
        }
        
        /// <summary>
        /// Saves the workbook under filename in the format selected by extension; errors, including
        /// a null workbook or an unsupported extension, are logged, not thrown.
        /// </summary>
        public void SaveAs(object workbook, string filename, string extension)
        {
            try
            {
                if (workbook == null)
                    throw new ArgumentException(Lang.GetMsg("PodanoPustyLubNieprawidlowySkoroszyt"));
                // extension is checked and mapped before SaveAs is called, so an unsupported value
                // leaves the workbook unchanged; for example "xlsm" on a post-2003 connector gives
                // format 52.
                int fileFormat = GetFileFormatFromFileExtension(extension);
                Object objMissing = Missing.Value;
                // Read-only recommendation is turned off and the access mode is left unchanged;
                // the remaining optional arguments stay Missing.
                Lib.Reflection.InvokeMethod(workbook, "SaveAs", filename,                          //FileName
                                                                fileFormat,                        //Optional FileFormat
                                                                objMissing,                        //Optional Password As Variant
                                                                objMissing,                        //Optional WriteResPassword As Variant
                                                                false,                             //Optional ReadOnlyRecommended As Variant
                                                                objMissing,                        //Optional CreateBackup As Variant
                                                                1/*xlNoChange*/,                   //Optional AccessMode As Variant
                                                                objMissing,                        //Optional ConflictResolution As Variant
                                                                objMissing,                        //Optional AddToMru As Variant
                                                                objMissing,                        //Optional TextCodepage As Variant
                                                                objMissing,                        //Optional TextVisualLayout As Variant
                                                                objMissing);                       //Optional Local As Variant
            }
            catch (Exception ex)
            {
                LogError("SaveAs()", ex);
            }
        }

        /// <summary>
        /// Closes the workbook, saving changes only when saveChanges is true, then releases the COM
        /// reference; a null workbook returns at once.
        /// </summary>
        public void CloseWorkbook(object workbook, bool saveChanges)
        {
            if (workbook == null)
                return;
            try
            {
                Lib.Reflection.InvokeMethod(workbook, "Close", //Sub Close ([SaveChanges], [Filename], [RouteWorkbook As Variant])
                                                    saveChanges,                //Optional SaveChanges As Variant
                                                    System.Type.Missing,        //Optional Filename As Variant
                                                    System.Type.Missing);       //Optional RouteWorkbook As Variant
                // After ReleaseComObject the workbook object must not be used again by any caller
                // holding it.
                Marshal.ReleaseComObject(workbook);
            }
            catch (Exception ex)
            {
                LogError("CloseWorkbook()", ex);
            }
        }

        /// <summary>
        /// Groups the workbook's defined names by the name of the worksheet each one refers to;
        /// returns null for a null workbook.
        /// </summary>
        public Dictionary<string, List<string>> GetWorkbookNames(object workbook)
        {
            if (workbook == null)
                return null;
            Dictionary<string, List<string>> result = new Dictionary<string, List<string>>();
            try
            {
                Object names = Lib.Reflection.GetProperty(workbook, "Names");
                Int32 count = Convert.ToInt32(Lib.Reflection.GetProperty(names, "Count"));
                for (Int32 i = 1; i <= count; i++)
                {
                    // Each defined name is fetched through Item with a 1-based index.
                    object name = Lib.Reflection.InvokeMethod(names, "Item", i);
                    object refersTo = Lib.Reflection.GetProperty(name, "RefersTo");
                    // Names without a RefersTo value, or whose RefersTo text contains the marker
                    // "#ADR!", are left out.
                    if (refersTo == null || refersTo.ToString().Contains("#ADR!"))
                        continue;

                    object refersToRange = Lib.Reflection.GetProperty(name, "RefersToRange");
                    if (refersToRange == null)
                        continue;

                    object worksheet = Lib.Reflection.GetProperty(refersToRange, "Worksheet");
                    if (worksheet == null)
                        continue;

                    object worksheetName = Lib.Reflection.GetProperty(worksheet, "Name");
                    if (worksheetName == null)
                        continue;

                    string worksheetNameStr = worksheetName.ToString();
                    // The list for a sheet is created the first time that sheet appears; for
                    // example names Input and Total on Sheet1 give one entry Sheet1 with both
                    // names, in collection order.
                    if (!result.ContainsKey(worksheetNameStr))
                        result.Add(worksheetNameStr, new List<string>());
                    result[worksheetNameStr].Add(((Lib.Reflection.GetProperty(name, "Name")).ToString()));
                }
            }
            catch (Exception ex)
            {
                LogError("GetWorkbookNames()", ex);
            }
            // An exception ends the walk, and the names grouped until then are still returned.
            return result;
        }

        /// <summary>
        /// Adds a worksheet with every positional argument Missing, so Excel chooses where it goes;
        /// returns the new sheet or null after logging.
        /// </summary>
        public Object AddWorksheet(Object workbook)
        {
            try
            {
                Object oSheets = Lib.Reflection.GetProperty(workbook, "Worksheets");
                Object newSheet = Lib.Reflection.InvokeMethod(oSheets, "Add",
                                                                    System.Type.Missing,                //Optional Before As Variant
                                                                    System.Type.Missing,                //Optional After As Variant
                                                                    System.Type.Missing,                //Optional Count As Variant
                                                                    System.Type.Missing);               //Optional Type As Variant
                return (newSheet);
            }
            catch (Exception ex)
            {
                LogError("AddWorksheet()", ex);
            }
            return (null);
        }

        /// <summary>
        /// Deletes the named sheet when GetWorkSheetByName finds one; a null workbook or name, or a
        /// missing sheet, does nothing.
        /// </summary>
        public void RemoveWorksheet(Object workbook, string name)
        {
            if (workbook == null || name == null)
                return;
            try
            {
                Object oName = GetWorkSheetByName(workbook, name);
                if (oName != null)
                    Lib.Reflection.InvokeMethod(oName, "Delete");
            }
            catch (Exception ex)
            {
                LogError("RemoveWorksheets()", ex);
            }
        }

        /// <summary>
        /// Deletes each listed sheet that exists; names with no matching sheet are skipped.
        /// </summary>
        public void RemoveWorksheets(Object workbook, List<string> names)
        {
            if (workbook == null || names == null || names.Count == 0)
                return;
            try
            {
                Object oSheet;
                // The whole loop is in one try, so a failing Delete stops the remaining names from
                // being processed.
                foreach (string name in names)
                {
                    oSheet = GetWorkSheetByName(workbook, name);
                    if (oSheet == null)
                        continue;
                    Lib.Reflection.InvokeMethod(oSheet, "Delete");
                }
            }
            catch (Exception ex)
            {
                LogError("RemoveWorksheets()", ex);
            }
        }

        /// <summary>
        /// Finds every cell in the active workbook whose content matches the text XFILTR( and
        /// forces those cells to be recalculated.
        /// </summary>
        public void RefreshXfiltr()
        {
            Object activeWorkbook = GetActiveWorkBook();
            if (activeWorkbook == null) return;

            List<Object> foundRanges = new List<Object>();

            try
            {
                Object sheets = Lib.Reflection.GetProperty(activeWorkbook, "Sheets");
                Int32 count = Convert.ToInt32(Lib.Reflection.GetProperty(sheets, "Count"));
                for (int i = 1; i <= count; i++)
                {
                    Object oSheet = Lib.Reflection.GetItem(sheets, i);
                    Object cells = Lib.Reflection.GetProperty(oSheet, "Cells");
                    // Each sheet is searched over all its cells for the text XFILTR(; every
                    // optional argument is Missing except SearchDirection, which is 1 as noted
                    // beside it.
                    Object range = Lib.Reflection.InvokeMethod(cells, "Find", "XFILTR(", //            What () 
                                                                Missing.Value,           //    [ Optional ByVal After ]                             
                                                                Missing.Value,           //    [ Optional ByVal LookIn ]                            
                                                                Missing.Value,           //    [ Optional ByVal LookAt ]                            
                                                                Missing.Value,           //    [ Optional ByVal SearchOrder ]                       
                                                                1,                       //    [ Optional ByVal SearchDirection As XlSearchDirection = xlNext ]     
                                                                Missing.Value,           //    [ Optional ByVal MatchCase ]                         
                                                                Missing.Value,           //    [ Optional ByVal MatchByte ]                         
                                                                Missing.Value            //    [ Optional ByVal SearchFormat ] 
                                                                );
                    if (range == null)
                        continue;

                    String firstValue = null;
                    // FindNext wraps back to the first hit, so the first address is remembered and
                    // the loop stops when it comes round again; with hits at A1 and C5 the
                    // sequence A1, C5, A1 adds two ranges.
                    while (range != null)
                    {
                        String value = ((Lib.Reflection.GetProperty(range, "Address", Missing.Value, Missing.Value, (int)ReferenceStyle.XlA1, Missing.Value, Missing.Value)).ToString());
                        if (value != firstValue)
                        {
                            foundRanges.Add(range);
                            range = Lib.Reflection.InvokeMethod(cells, "FindNext", range);
                        }
                        else
                            break;
                        if (firstValue == null)
                            firstValue = value;
                    }
                }
                // Calculation is switched to manual before any cell is touched, so marking cells
                // dirty does not start recalculations one cell at a time.
                String sCalculationMode = GetCalculationMode();
                if (sCalculationMode != "manual")
                    SetCalculationMode("manual");
                // Each range is marked dirty; it is calculated at once only when the mode was not
                // manual, while under manual mode the cells are just flagged for the next
                // recalculation.
                foreach (Object range in foundRanges)
                {
                    Lib.Reflection.InvokeMethod(range, "Dirty");
                    if (sCalculationMode != "manual")
                        Lib.Reflection.InvokeMethod(range, "Calculate");
                }
                // Restores the calculation mode read before the loop; when it was already manual
                // it is left alone.
                if (sCalculationMode != "manual")
                    SetCalculationMode(sCalculationMode);
            }
            catch (Exception ex)
            {
                LogError("RefreshXfiltr()", ex);
            }
        }

        /// <summary>
        /// True only when the workbook reports Saved and its name contains a dot; a null workbook
        /// or a failed read gives false.
        /// </summary>
        public Boolean IsWorkbookSaved(Object workbook)
        {
            try
            {
                if (workbook == null)
                    return (false);
                Object saved = Lib.Reflection.GetProperty(workbook, "Saved");
                Object name = Lib.Reflection.GetProperty(workbook, "Name");
                // The dot test means a workbook whose name has no extension counts as not saved
                // even when Saved is true; for example Saved true with Name Report.xlsx gives
                // true, with Name Report gives false.
                return ((Boolean)saved && name.ToString().Contains("."));
            }
            catch (Exception ex)
            {
                LogError("IsWorkbookSaved()", ex);
            }
            return (false);
        }

        /// <summary>
        /// Saves the workbook in place; a null workbook does nothing and an error is only logged.
        /// </summary>
        public void Save(object workbook)
        {
            if (workbook == null)
                return;
            try
            {
                Lib.Reflection.InvokeMethod(workbook, "Save");
            }
            catch (Exception ex)
            {
                LogError("Save()", ex);
            }
        }

        /// <summary>
        /// Refreshes each pivot cache of the workbook in index order, one at a time, so a failing
        /// cache does not stop the rest.
        /// </summary>
        public void RefreshPivotTables(object workbook)
        {
            try
            {
                Object caches = Lib.Reflection.InvokeMethod(workbook, "PivotCaches");
                Int32 count = Convert.ToInt32(Lib.Reflection.GetProperty(caches, "Count"));
                for (int i = 1; i <= count; i++)
                {
                    // Failures while fetching a cache are logged per index, while failures of
                    // Refresh itself are swallowed without logging by the inner catch.
                    try
                    {
                        Object cache = Lib.Reflection.InvokeMethod(caches, "Item", i);
                        if (cache != null)
                            try
                            {
                                Lib.Reflection.InvokeMethod(cache, "Refresh");
                            }
                            catch { /* nie zawsze sie da */ }
                    }
                    catch (Exception ex)
                    {
                        LogError("RefreshPivotTables()", ex);
                    }
                }
            }
            catch (Exception ex)
            {
                LogError("RefreshPivotTables()", ex);
            }
        }

        /// <summary>
        /// Asks the workbook to refresh all of its data at once through RefreshAll; errors are
        /// logged.
        /// </summary>
        public void RefreshWorkbook(object workbook)
        {
            try
            {
                Lib.Reflection.InvokeMethod(workbook, "RefreshAll");
            }
            catch (Exception ex)
            {
                LogError("RefreshWorkbook()", ex);
            }
        }

        /// <summary>
        /// For connector types Excel2007 through Excel2016, removes from every open workbook each
        /// OLE DB connection whose connection string names the given data source, and returns what
        /// is needed to add them back; other types get an empty list.
        /// </summary>
        public List<object[]> DisableAllConnections(string lokalizacja)
        {
            List<object[]> wszystkiePolaczenia = new List<object[]>();
            if (_connectorType == ConnectorType.Excel2007
                || _connectorType == ConnectorType.Excel2010 
                || _connectorType == ConnectorType.Excel2013
                || _connectorType == ConnectorType.Excel2016)
            {
                try
                {
                    // The source is wrapped so only a whole "data source=...;" entry matches; for
                    // example SRV01 becomes data source=srv01; and matches a lowercased string
                    // containing that text, but not one naming SRV011. A null value throws here
                    // and is logged, leaving the list empty.
                    lokalizacja = "data source=" + lokalizacja.ToLower() + ";";
                    foreach (Object openedWorkbook in GetOpenedWorkBooks())
                    {
                        Object connections = Lib.Reflection.GetProperty(openedWorkbook, "Connections");
                        Int32 count = Convert.ToInt32(Lib.Reflection.GetProperty(connections, "Count"));
                        // The loop runs from Count down to 1 because each match is deleted, and
                        // deleting from the end keeps the indexes still to be visited valid.
                        for (int i = count; i > 0; i--)
                        {
                            Object connection = Lib.Reflection.InvokeMethod(connections, "Item", i);
                            Int32 type = Convert.ToInt32(Lib.Reflection.GetProperty(connection, "Type"));
                            Object oleDBConnection = Lib.Reflection.GetProperty(connection, "OLEDBConnection");
                            Object oConnection = Lib.Reflection.GetProperty(oleDBConnection, "Connection");
                            // A connection is kept only when its Type is 1 and its lowercased
                            // connection string contains the wrapped source text.
                            if (type != 1//xlConnectionTypeOLEDB 
                                || !(oConnection.ToString().ToLower()).Contains(lokalizacja))
                                continue;
                            // Each record holds, in this order, the owning workbook, Name,
                            // Description, connection string, CommandText and CommandType;
                            // EnableAllConnections reads exactly these six slots by index.
                            object[] o = new object[]
                            {   openedWorkbook, 
                                Lib.Reflection.GetProperty(connection, "Name"),
                                Lib.Reflection.GetProperty(connection, "Description"),
                                oConnection,
                                Lib.Reflection.GetProperty(oleDBConnection, "CommandText"),
                                Lib.Reflection.GetProperty(oleDBConnection, "CommandType")
                            };
                            wszystkiePolaczenia.Add(o);
                            // The record is added before the delete, so a connection that fails to
                            // delete is still listed.
                            Lib.Reflection.InvokeMethod(connection, "Delete");
                        }
                    }
                }
                catch (Exception ex)
                {
                    LogError("DisableAllConnections()", ex);
                }
            }
            // Records appear in the order they were removed, which within a workbook is from the
            // highest index down.
            return (wszystkiePolaczenia);
        }

        /// <summary>
        /// Recreates connections from records made by DisableAllConnections in the owning workbook;
        /// does nothing for Excel2003.
        /// </summary>
        public void EnableAllConnections(List<object[]> connections)
        {
            if (_connectorType == ConnectorType.Excel2003)
                return;
            try
            {
                // A null list throws here and is logged; one failing Add stops the remaining
                // records from being restored.
                foreach (Object[] o in connections)
                {
                    Object wb = o[0];
                    Object oConnections = Lib.Reflection.GetProperty(wb, "Connections");
                    Lib.Reflection.InvokeMethod(oConnections, "Add",
                                                Convert.ToString(o[1]),                 // Name
                                                Convert.ToString(o[2]),                 // Description
                                                o[3],                                   // Connection, 
                                                o[4],                                   // CommandText
                                                o[5]);                                  // CommandType
                }
            }
            catch (Exception ex)
            {
                LogError("EnableAllConnections()", ex);
            }
        }

        /// <summary>
        /// Same dot test on the workbook name as IsWorkbookSaved, without looking at Saved; false
        /// for null or on failure.
        /// </summary>
        public bool HasExtension(Object workbook)
        {
            if (workbook == null)
                return false;
            try
            {
                return (Lib.Reflection.GetProperty(workbook, "Name")).ToString().Contains(".");
            }
            catch (Exception ex)
            {
                LogError("HasExtension()", ex);
            }
            return false;
        }

        /// <summary>
        /// Próbuje odświeżyć wszystkie wykresy z przekazanego skoroszytu.
        /// </summary>
        public void RefreshCharts(Object workbook)
        {
            try
            {
                // A null workbook is reported through the localised ArgumentException, which the
                // catch below logs.
                if (workbook == null)
                    throw new ArgumentException(Lang.GetMsg("PodanoPustyLubNieprawidlowySkoroszyt"));
                // First refreshes every chart sheet in the workbook's Charts collection.
                Object objCharts = Lib.Reflection.GetProperty(workbook, "Charts");
                int countCharts = Convert.ToInt32(Lib.Reflection.GetProperty(objCharts, "Count"));
                for (int i = 1; i <= countCharts; i++)
                {
                    Object chart = Lib.Reflection.GetItem(objCharts, i);
                    Lib.Reflection.InvokeMethod(chart, "Refresh");
                }

                // Then refreshes charts embedded on worksheets; countCharts is reused here to hold
                // the worksheet count.
                Object objWorksheets = Lib.Reflection.GetProperty(workbook, "Worksheets");
                countCharts = Convert.ToInt32(Lib.Reflection.GetProperty(objWorksheets, "Count"));
                for (int i = 1; i <= countCharts; i++)
                {
                    Object worksheet = Lib.Reflection.GetItem(objWorksheets, i);
                    // ChartObjects is called with a growing index until it throws, and j = -1
                    // marks the end; with two embedded charts, indexes 1 and 2 are refreshed and
                    // index 3 ends the loop.
                    for (int j = 1; j != -1; )
                    {
                        Object chartObject;
                        try
                        {
                            chartObject = Lib.Reflection.InvokeMethod(worksheet, "ChartObjects", j);
                            j++;
                        }
                        catch (Exception)
                        {
                            j = -1;
                            chartObject = null;
                        }
                        if (chartObject != null && j != -1)
                        {
                            Object chart = Lib.Reflection.GetProperty(chartObject, "Chart");
                            Lib.Reflection.InvokeMethod(chart, "Refresh");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogError("RefreshCharts()", ex);
            }
        }

        /// <summary>
        /// Returns every item of the workbook's Sheets collection in order, an empty list for a
        /// null workbook, and the items read so far when a read throws.
        /// </summary>
        public List<object> GetWorksheets(object workbook)
        {
            if (workbook == null)
                return new List<object>();
            List<object> worksheets = new List<object>();
            try
            {
                Object oSheets = Lib.Reflection.GetProperty(workbook, "Sheets");
                int count = Convert.ToInt32(Lib.Reflection.GetProperty(oSheets, "Count"));
                for (int i = 1; i <= count; i++) worksheets.Add(Lib.Reflection.GetItem(oSheets, i));
            }
            catch (Exception ex)
            {
                LogError("GetWorksheets()", ex);
            }
            return worksheets;
        }

        /// <summary>
        /// Builds a WorksheetInfo for each sheet from the sheet object, its name and its type as
        /// the two helpers report them; on failure the entries built so far are returned.
        /// </summary>
        public List<WorksheetInfo> GetWorksheetsInfo(object workbook)
        {
            List<WorksheetInfo> worksheetsInfo = new List<WorksheetInfo>();
            if (workbook == null)
                return worksheetsInfo;
            try
            {
                Object oSheets = Lib.Reflection.GetProperty(workbook, "Sheets");
                int count = Convert.ToInt32(Lib.Reflection.GetProperty(oSheets, "Count"));
                for (int i = 1; i <= count; i++)
                {
                    object oWorksheet = Lib.Reflection.GetItem(oSheets, i);
                    String name = GetWorkSheetName(oWorksheet);
                    SheetType type = GetWorkSheetType(oWorksheet);
                    worksheetsInfo.Add(new WorksheetInfo(oWorksheet, name, type));
                }
            }
            catch (Exception ex)
            {
                LogError("GetWorksheetsInfo()", ex);
            }
            return worksheetsInfo;
        }

        /// <summary>
        /// Returns the application's ActiveSheet, or null after logging when the read throws.
        /// </summary>
        public Object GetActiveWorkSheet()
        {
            try
            {
                return (Lib.Reflection.GetProperty(_application, "ActiveSheet"));
            }
            catch (Exception ex)
            {
                LogError("GetActiveWorkSheet()", ex);
            }
            return (null);
        }

        /// <summary>
        /// Returns the application's ActiveCell, or null after logging when the read throws.
        /// </summary>
        public Object GetActiveRange()
        {
            try
            {
                return (Lib.Reflection.GetProperty(_application, "ActiveCell"));
            }
            catch (Exception ex)
            {
                LogError("GetActiveRange()", ex);
            }
            return (null);
        }

        /// <summary>
        /// Activates the named sheet of the given workbook; when no sheet is found nothing happens.
        /// </summary>
        public void SetActiveWorkSheet(object workbook, string worksheetName)
        {
            // This lookup sits outside the try, so anything it throws reaches the caller instead
            // of being logged here.
            Object obj = GetWorkSheetByName(workbook, worksheetName);
            if (obj == null)
                return;
            try
            {
                Lib.Reflection.InvokeMethod(obj, "Activate");
            }
            catch (Exception ex)
            {
                LogError("SetActiveWorkSheet()", ex);
            }
        }
        #endregion
        #endregion
    }
}
