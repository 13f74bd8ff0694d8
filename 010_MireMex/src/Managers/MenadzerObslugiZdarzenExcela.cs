/*
 * Wires one shared handler object to a connector's sheet, workbook and command-bar events and
 * binds shortcut keys, but only when the licence reports the program as registered. Three static
 * fields hold the cell last tracked, its formula and its worksheet. The activate, selection and
 * change handlers read and overwrite them so that a cell whose formula starts with =ZMIARA(,
 * =ZKZAHL(, =OMIARA( or =OKZAHL( is unlocked while tracked and locked again when tracking moves on
 * within the same sheet. Workbook open, save and close handlers load and write back per-workbook
 * data through MenadzerDanychSkoroszytu, and open also relinks pivot tables whose local .cub file
 * is missing.
 */
using MireMex.BuforStruktury.Obiekty;
using MireMex.Dialogs;
using MireMex.Konsolidacja;
using MireMex.Model.DaneSkoroszytu;
using MireMex.Model.Serwery;
using MireMex.Model.Zrodla;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.IO;
using Microsoft.Win32;
using ExcelConnector;
using Lib;

namespace MireMex.Managers
{
    /// <summary>
    /// Lang, used for the missing-cube warning in the open handler, is called as a member of this
    /// class.
    /// </summary>
    class MenadzerObslugiZdarzenExcela : MultilangClass
    {
        /// <summary>
        /// Backing field for Instance; it is created on the first read and returned unchanged on
        /// every later read.
        /// </summary>
        static MenadzerObslugiZdarzenExcela instance;
        public static MenadzerObslugiZdarzenExcela Instance
        {
            get { if (instance == null) instance = new MenadzerObslugiZdarzenExcela(); return instance; }
        }

        /// <summary>
        /// Address of the cell tracked for the four formula prefixes. It is null until a selection,
        /// sheet activation or workbook activation sets it, and every handler that uses it checks
        /// for null first.
        /// </summary>
        public static ExcelConnector.ExcelAddress ZMIARACurrentCellAddress = null;
        /// <summary>
        /// Formula text of the tracked cell as read when it was selected. It is compared by
        /// upper-cased prefix, so "=zmiara(" matches too.
        /// </summary>
        public static String ZMIARACurrentFormula = "";
        /// <summary>
        /// Worksheet object of the tracked cell. It is compared with the event's sheet through
        /// Equals before the cell is locked again.
        /// </summary>
        public static Object ZMIARACurrentWorksheet = null;

        /// <summary>
        /// Detaching before attaching keeps the handlers that Detach removes from being subscribed
        /// twice. Both calls return at once when the program is unregistered.
        /// </summary>
        public void ReAttach(ExcelConnector.ExcelConnector connector)
        {
            Detach(connector);
            Attach(connector);
        }

        public void Attach(ExcelConnector.ExcelConnector connector)
        {
            // When unregistered, no event or key is wired, so none of the handlers below ever
            // runs.
            if (!Licencja.MenadzerLicencji.Instance.Licencja.ProgramZarejestrowany) return;

            // Each delegate targets this singleton's methods, which lets Detach remove them with
            // freshly built delegates.
            connector.OnSheetActivate += new ExcelConnector.ExcelConnector.OnSheetActivateDelegate(connector_OnSheetActivate);
            connector.OnSheetChange += new ExcelConnector.ExcelConnector.OnSheetChangeDelegate(connector_OnSheetChange);

            connector.OnSheetSelectionChange += new ExcelConnector.ExcelConnector.OnSheetSelectionChangeDelegate(connector_OnSheetSelectionChange);

	        connector.OnWorkbookBeforeClose += new ExcelConnector.ExcelConnector.OnWorkbookBeforeCloseDelegate(connector_OnWorkbookBeforeClose);
            connector.OnWorkbookOpen += new ExcelConnector.ExcelConnector.OnWorkbookOpenDelegate(connector_OnWorkbookOpen);
            connector.OnWorkbookBeforeSave += new ExcelConnector.ExcelConnector.OnWorkbookBeforeSaveDelegate(connector_OnWorkbookBeforeSave);
            
            connector.OnWorkbookActivate += new ExcelConnector.ExcelConnector.OnWorkbookActivateDelegate(connector_OnWorkbookActivate);
            connector.OnWorkbookBeforeDoubleClick += new ExcelConnector.ExcelConnector.OnWorkbookBeforeDoubleClickDelegate(connector_OnWorkbookBeforeDoubleClick);
            connector.OnWorkbookDeactivate += new ExcelConnector.ExcelConnector.OnWorkbookDeactivateDelegate(connector_OnWorkbookDeactivate);
            // Combo box changes go straight to the filter manager's singleton rather than to a
            // method of this class.
            connector.OnCommandBarComboBoxChange += MenadzerFiltrow.Instancja.Connector_OnCommandBarComboBoxChange;

			// SetKey takes an Excel OnKey key string (^ Ctrl, + Shift, % Alt, braces around the
			// key) and the action name to bind to it.
			connector.SetKey("^{F9}", "CTRL_F9");
			connector.SetKey("^+{F9}", "CTRL_SHIFT_F9");
			
            connector.SetKey("^+{A}", "CTRL_SHIFT_A");
            connector.SetKey("^+{B}", "CTRL_SHIFT_B");
            connector.SetKey("^+{W}", "CTRL_SHIFT_W");
            connector.SetKey("^+{Q}", "CTRL_SHIFT_Q");

            connector.SetKey("^+%{B}", "CTRL_SHIFT_ALT_B");
            connector.SetKey("^+%{G}", "CTRL_SHIFT_ALT_G");
            connector.SetKey("%{F3}", "ALT_F3");

            connector.SetKey("^{D}", "CTRL_D");
            connector.SetKey("^{U}", "CTRL_U");
            connector.SetKey("^+{I}", "CTRL_SHIFT_I");

            connector.SetKey("^+{M}", "CTRL_SHIFT_M");
            connector.SetKey("^+{K}", "CTRL_SHIFT_K");

			connector.SetKey("+{F1}", "SHIFT_F1");

			connector.SetKey("{F3}", "BLANK_F3");

        }

        public void Detach(ExcelConnector.ExcelConnector connector)
        {
            // Returns early when unregistered, matching Attach, which subscribed nothing in that
            // case.
            if (!Licencja.MenadzerLicencji.Instance.Licencja.ProgramZarejestrowany) return;

            // Each -= builds a new delegate. .NET removes a subscribed delegate that has the same
            // target object and method, so these match the ones added in Attach.
            connector.OnSheetChange -= new ExcelConnector.ExcelConnector.OnSheetChangeDelegate(connector_OnSheetChange);
            connector.OnSheetSelectionChange -= new ExcelConnector.ExcelConnector.OnSheetSelectionChangeDelegate(connector_OnSheetSelectionChange);
            connector.OnWorkbookBeforeClose -= new ExcelConnector.ExcelConnector.OnWorkbookBeforeCloseDelegate(connector_OnWorkbookBeforeClose);
            connector.OnWorkbookOpen -= new ExcelConnector.ExcelConnector.OnWorkbookOpenDelegate(connector_OnWorkbookOpen);
            connector.OnWorkbookBeforeSave -= new ExcelConnector.ExcelConnector.OnWorkbookBeforeSaveDelegate(connector_OnWorkbookBeforeSave);

            connector.OnWorkbookActivate -= new ExcelConnector.ExcelConnector.OnWorkbookActivateDelegate(connector_OnWorkbookActivate);
            connector.OnWorkbookDeactivate -= new ExcelConnector.ExcelConnector.OnWorkbookDeactivateDelegate(connector_OnWorkbookDeactivate);
            connector.OnWorkbookBeforeDoubleClick -= new ExcelConnector.ExcelConnector.OnWorkbookBeforeDoubleClickDelegate(connector_OnWorkbookBeforeDoubleClick);
            connector.OnCommandBarComboBoxChange -= MenadzerFiltrow.Instancja.Connector_OnCommandBarComboBoxChange;

			// Keys are unbound here by passing an empty action name.
			connector.SetKey("^{F9}", "");
			connector.SetKey("^+{F9}", "");
			
            connector.SetKey("^+{A}", "");
            connector.SetKey("^+{B}", "");
            connector.SetKey("^+{W}", "");
            connector.SetKey("^+%{B}", "");
            connector.SetKey("^+%{L}", "");

            connector.SetKey("{F3}", "");

            connector.SetKey("^{D}", "");
            connector.SetKey("^{U}", "");

            connector.SetKey("^+{M}", "");
            connector.SetKey("^+{K}", "");

			connector.SetKey("+{F1}", "");
		}
        
        /// <summary>
        /// Runs only with the ZMIARA feature licensed. It reads the new sheet's active cell, locks
        /// the previously tracked cell if needed, then tracks the active cell and unlocks it when
        /// its formula has one of the four prefixes.
        /// </summary>
        void connector_OnSheetActivate(object Sh)
        {
            if (Licencja.MenadzerLicencji.Instance.Licencja.FeatureFunkcjaZMIARA)
            {
                Object ActiveBook = ModulStartowy.Connector.GetWorkbookByWorksheet(Sh);
                ExcelConnector.ExcelArea ActiveCell = ModulStartowy.Connector.GetExcelAreaByRange(ModulStartowy.Connector.GetActiveRange(), null);

                // The old cell is locked again only when its stored formula has one of the
                // prefixes and its stored worksheet equals the sheet just activated. If the sheets
                // differ, no lock call is made here.
                if (ZMIARACurrentWorksheet != null && ZMIARACurrentCellAddress != null && ZMIARACurrentFormula != null)
                    if ((ZMIARACurrentFormula.ToUpper().StartsWith("=ZMIARA(") || ZMIARACurrentFormula.ToUpper().StartsWith("=ZKZAHL("))
                        || (ZMIARACurrentFormula.ToUpper().StartsWith("=OMIARA(") || ZMIARACurrentFormula.ToUpper().StartsWith("=OKZAHL(")))
                        if (ZMIARACurrentWorksheet.Equals(Sh))
                            ModulStartowy.Connector.RangeLock(ZMIARACurrentWorksheet, ZMIARACurrentCellAddress);

                // Tracking is overwritten before the null check, so a null formula leaves the
                // fields set but skips the unlock. The next handler's guard then skips relocking
                // too.
                ZMIARACurrentCellAddress = ActiveCell.AsExcelAddress;
                ZMIARACurrentFormula = ModulStartowy.Connector.GetFormula(ActiveBook, ActiveCell.AsExcelAddress);
                ZMIARACurrentWorksheet = Sh;

                // This guard must come before ToUpper, which would throw on a null formula.
                if (ZMIARACurrentCellAddress == null || ZMIARACurrentFormula == null || ZMIARACurrentWorksheet == null) return;


                // Only a cell whose current formula carries one of the four prefixes is unlocked.
                // Any other selected cell is tracked but left as it is.
                if (ZMIARACurrentFormula.ToUpper().StartsWith("=ZMIARA(") || ZMIARACurrentFormula.ToUpper().StartsWith("=ZKZAHL(")
                    || ZMIARACurrentFormula.ToUpper().StartsWith("=OMIARA(") || ZMIARACurrentFormula.ToUpper().StartsWith("=OKZAHL(")
                    )
                    ModulStartowy.Connector.RangeUnlock(ZMIARACurrentWorksheet, ZMIARACurrentCellAddress);
            }
        }

        /// <summary>
        /// Handles an edited range. It colours or iconises mapped cells, and for a tracked prefixed
        /// cell it reacts to a typed constant.
        /// </summary>
        void connector_OnSheetChange(object Sh, object Range)
        {
            // While this global flag is set, edits are ignored entirely, including the cell
            // marking below.
            if (global::Ixdavel.BI.NIE_PRZELICZAJ_NICZEGO) return;

            // The handler unsubscribes itself so its own SetFormula, SetBackgroundColor and
            // SetFormatIcon writes do not re-enter it. The finally block resubscribes it even if
            // something below throws.
            ModulStartowy.Connector.OnSheetChange -= new ExcelConnector.ExcelConnector.OnSheetChangeDelegate(connector_OnSheetChange);
            try
            {

            Object ActiveBook = ModulStartowy.Connector.GetWorkbookByWorksheet(Sh);
            ExcelConnector.ExcelArea ActiveCell = ModulStartowy.Connector.GetExcelAreaByRange(Range, null);


            MireMex.Model.DaneSkoroszytu.DaneSkoroszytu daneSkoroszytu = MenadzerDanychSkoroszytu.Instance.Odczytaj(ActiveBook, true);

            // Marking applies only to cells that KomorkaArkuszaJestZmapowana accepts. Colour and
            // icon are toggled independently, so either one, both or neither may be applied.
            if (daneSkoroszytu != null && (daneSkoroszytu.OznaczKomorkiKolorem || daneSkoroszytu.OznaczKomorkiIkona))
            {
                if (daneSkoroszytu.KomorkaArkuszaJestZmapowana(ActiveCell.AsExcelAddress))
                {
                    //Aktualizuj stan komórki
                    if (daneSkoroszytu.OznaczKomorkiKolorem)
                        ModulStartowy.Connector.SetBackgroundColor(ActiveCell.AsExcelAddress, daneSkoroszytu.OznaczKomorkiKoloremIndex, true);

                    if (daneSkoroszytu.OznaczKomorkiIkona)
                        ModulStartowy.Connector.SetFormatIcon(ActiveCell.AsExcelAddress, (Int32)daneSkoroszytu.OznaczKomorkiIkonaIndex);
                }
            }


            // The ZMIARA logic applies only when the edited cell's canonical address string equals
            // the tracked address.
            if (Licencja.MenadzerLicencji.Instance.Licencja.FeatureFunkcjaZMIARA)
            {
                if (ZMIARACurrentCellAddress != null && ZMIARACurrentCellAddress.AsCanonicalAddress == ActiveCell.AsExcelAddress.AsCanonicalAddress)
                {
                    // Z-type formulas. The value and formula are read after the edit, and they
                    // match when the user typed a constant instead of a formula. For example, a
                    // value giving 12,5 and a formula giving 12.5 both become 12.5 once commas are
                    // replaced by dots, and so they count as equal.
                    if (ZMIARACurrentFormula != null && (ZMIARACurrentFormula.ToUpper().StartsWith("=ZMIARA(") ||
                                                         ZMIARACurrentFormula.ToUpper().StartsWith("=ZKZAHL(")))
                    {

                        var value = ModulStartowy.Connector.GetValue(ActiveBook, ActiveCell.AsExcelAddress);
                        var nowaFormula = ModulStartowy.Connector.GetFormula(ActiveBook, ActiveCell.AsExcelAddress);

                        if (value != null && value.ToString().Replace(",", ".") == nowaFormula.Replace(",", "."))
                        {
                            // The stored formula is written with its function name swapped for
                            // =ZMIARA_ZAPIS( and the typed value added as a new first argument.
                            // For example, =ZMIARA(A1) with value 5 becomes =ZMIARA_ZAPIS(5
                            // followed by the separator and then A1).
                            ModulStartowy.Connector.SetFormula(ActiveBook, ActiveCell.AsExcelAddress,
                                ZMIARACurrentFormula.Replace("=ZMIARA(", "=ZMIARA_ZAPIS("+value.ToString()+global::Ixdavel.BI.SEPARATOR_PARAMETROW_FORMULY)
                                                  .Replace("=ZKZAHL(", "=ZMIARA_ZAPIS("+value.ToString()+global::Ixdavel.BI.SEPARATOR_PARAMETROW_FORMULY));
                            // The original formula is written back right after the ZMIARA_ZAPIS
                            // form, so the cell shows the tracked formula again. The order
                            // matters: reversing it would leave the ZAPIS form in the cell.
                            ModulStartowy.Connector.SetFormula(ActiveBook, ActiveCell.AsExcelAddress, ZMIARACurrentFormula);
                        }
                        else
                        {
                            // The edit was not a plain constant, so tracking adopts the cell's new
                            // formula and later edits are judged against that.
                            ZMIARACurrentCellAddress = ActiveCell.AsExcelAddress;
                            ZMIARACurrentFormula = ModulStartowy.Connector.GetFormula(ActiveBook, ActiveCell.AsExcelAddress);
                            ZMIARACurrentWorksheet = Sh;
                        }
                    }
                    else if (ZMIARACurrentFormula != null && (ZMIARACurrentFormula.ToUpper().StartsWith("=OMIARA(") ||
                                                              ZMIARACurrentFormula.ToUpper().StartsWith("=OKZAHL(")))
                    {
                        // O-type formulas get no ZAPIS write. A typed constant is simply replaced
                        // by the stored formula, so the typed value is discarded.
                        var value = ModulStartowy.Connector.GetValue(ActiveBook, ActiveCell.AsExcelAddress);
                        var nowaFormula = ModulStartowy.Connector.GetFormula(ActiveBook, ActiveCell.AsExcelAddress);

                        if (value != null && value.ToString().Replace(",", ".") == nowaFormula.Replace(",", "."))
                        {
                            ModulStartowy.Connector.SetFormula(ActiveBook, ActiveCell.AsExcelAddress, ZMIARACurrentFormula);
                        }
                        else
                        {
                            ZMIARACurrentCellAddress = ActiveCell.AsExcelAddress;
                            ZMIARACurrentFormula = ModulStartowy.Connector.GetFormula(ActiveBook, ActiveCell.AsExcelAddress);
                            ZMIARACurrentWorksheet = Sh;
                        }
                    }

                }
            }

            }
            finally
            {
                // Resubscribing here keeps the handler active after any exception thrown above.
                ModulStartowy.Connector.OnSheetChange += new ExcelConnector.ExcelConnector.OnSheetChangeDelegate(connector_OnSheetChange);
            }

        }

        /// <summary>
        /// Mirrors the sheet-activate handler but takes the cell from the event's Target range
        /// rather than the active range. The previous cell is locked only when it lies on the same
        /// sheet as the new selection.
        /// </summary>
        void connector_OnSheetSelectionChange(object Sh, object Target)
        {
            if (Licencja.MenadzerLicencji.Instance.Licencja.FeatureFunkcjaZMIARA)
            {
                Object ActiveBook = ModulStartowy.Connector.GetWorkbookByWorksheet(Sh);
                ExcelConnector.ExcelArea ActiveCell = ModulStartowy.Connector.GetExcelAreaByRange(Target, null);

                if (ZMIARACurrentFormula != null && ZMIARACurrentWorksheet != null && ZMIARACurrentCellAddress != null)
                    if ((ZMIARACurrentFormula.ToUpper().StartsWith("=ZMIARA(") || ZMIARACurrentFormula.ToUpper().StartsWith("=ZKZAHL("))
                        || (ZMIARACurrentFormula.ToUpper().StartsWith("=OMIARA(") || ZMIARACurrentFormula.ToUpper().StartsWith("=OKZAHL(")))
                        if (ZMIARACurrentWorksheet.Equals(Sh))
                            ModulStartowy.Connector.RangeLock(ZMIARACurrentWorksheet, ZMIARACurrentCellAddress);

                ZMIARACurrentCellAddress = ActiveCell.AsExcelAddress;
                ZMIARACurrentFormula = ModulStartowy.Connector.GetFormula(ActiveBook, ActiveCell.AsExcelAddress);
                ZMIARACurrentWorksheet = Sh;

                if (ZMIARACurrentCellAddress == null || ZMIARACurrentFormula == null || ZMIARACurrentWorksheet == null) return;



                if (ZMIARACurrentFormula.ToUpper().StartsWith("=ZMIARA(") || ZMIARACurrentFormula.ToUpper().StartsWith("=ZKZAHL(")
                    || ZMIARACurrentFormula.ToUpper().StartsWith("=OMIARA(") || ZMIARACurrentFormula.ToUpper().StartsWith("=OKZAHL(")
                    )
                    ModulStartowy.Connector.RangeUnlock(ZMIARACurrentWorksheet, ZMIARACurrentCellAddress);




            }
        }




        /// <summary>
        /// If the workbook's data has unsaved changes (DokonanoZmian), they are written into it
        /// before the entry is dropped. It returns false in every case.
        /// </summary>
        bool connector_OnWorkbookBeforeClose(object Workbook)
        {
            MireMex.Model.DaneSkoroszytu.DaneSkoroszytu daneSkoroszytu = MenadzerDanychSkoroszytu.Instance.Odczytaj(Workbook);
            if (daneSkoroszytu != null && daneSkoroszytu.DokonanoZmian)
                daneSkoroszytu.Zapisz(Workbook);

            // Usun runs whether or not data was found or saved.
            MenadzerDanychSkoroszytu.Instance.Usun(Workbook);

            // The Przewodnik object is restored only when it exists.
            if (ModulStartowy.Przewodnik != null)
                ModulStartowy.Przewodnik.Restore();

            return false;
        }

        /// <summary>
        /// Uses the same write-back as the close handler and also drops the workbook's entry, even
        /// though the workbook stays open.
        /// </summary>
        bool connector_OnWorkbookBeforeSave(object Workbook, bool SaveAsUI)
        {

            MireMex.Model.DaneSkoroszytu.DaneSkoroszytu daneSkoroszytu = MenadzerDanychSkoroszytu.Instance.Odczytaj(Workbook);
            if (daneSkoroszytu != null && daneSkoroszytu.DokonanoZmian)
                daneSkoroszytu.Zapisz(Workbook);

            MenadzerDanychSkoroszytu.Instance.Usun(Workbook);

            return false;
        }

        void connector_OnWorkbookOpen(object Workbook)
        {

            // The data is read before consolidation because the pivot relinking below looks up
            // sources in its ListaZrodel.
            MireMex.Model.DaneSkoroszytu.DaneSkoroszytu daneSkoroszytu = MenadzerDanychSkoroszytu.Instance.Odczytaj(Workbook);

            Exception exc1 = null;
            MireMex.Konsolidacja.Konsolidacja k = new MireMex.Konsolidacja.Konsolidacja();

            // When PrzetworzSkoroszyt returns true, every open workbook is closed without saving
            // and the application is closed. Only after that is any exception it reported
            // rethrown.
            if (k.PrzetworzSkoroszyt(Workbook, out exc1))
            {

                foreach (object item in ModulStartowy.Connector.GetOpenedWorkBooks())
                    ModulStartowy.Connector.CloseWorkbook(item, false);


                ModulStartowy.Connector.CloseApp();

                if (exc1 != null)
                {
                    throw exc1;
                }
            }
            else
            {

                // Applies the active work mode first, because its OdswiezTabelePrzestawne and
                // OdswiezajWykresy flags decide the refreshes at the end.
                MenadzerKonfiguracji.Instance.Consts.AktywnyTrybPracy.Zastosuj(true);

                //-------------NAPRAWA ODWOŁAŃ DO SERWERÓW KWERENDY DLA TABEL PRZESTAWNYCH (PODMIANA SERWERÓW)

                Boolean aktualizujaTabelePrzestawneSkoroszytu = false;
                var ppLista = ModulStartowy.Connector.PobierzTabelePrzestawneSkoroszytu(Workbook);

                // Each pivot tag loses an "OLAP|" prefix and then a "MODEL|" prefix. For example,
                // "OLAP|X" becomes "X", and "OLAP|MODEL|X" also becomes "X".
                foreach (InformacjaOTabeliPrzestawnej ppInfo in ppLista)
                {
                    String connTag = ppInfo.Tag;
                    if (connTag.StartsWith("OLAP|")) connTag = connTag.Substring(5);
                    if (connTag.StartsWith("MODEL|")) connTag = connTag.Substring(6);

                    // The pattern captures the text between "Data Source=" and the next semicolon;
                    // for example, "...;Data Source=C:\k.cub;..." yields C:\k.cub. A connection
                    // string with no semicolon after the path does not match, and that pivot is
                    // skipped.
                    Regex reg = new Regex(@"Data Source=([^;]+);");
                    Match regMatch = reg.Match(ppInfo.ConnectionString);

                    if (regMatch.Success)
                    {
                        String sciezkaDoKostki = regMatch.Groups[1].Value;

                        // Only .cub paths, matched case-insensitively, that no longer exist on
                        // disk are relinked.
                        if (sciezkaDoKostki.ToLower().EndsWith(".cub") && !File.Exists(sciezkaDoKostki))
                        {
                            IZrodlo zrodlo = null;
                            // Sources are searched first in the workbook's own list and then in
                            // the configuration's ListaZrodel2. The first source whose
                            // PorownajNazwaUniq accepts the tag wins.
                            foreach (IZrodlo zKonfIt in daneSkoroszytu.ListaZrodel.Values)
                            {
                                IZrodlo zrodloIt = zKonfIt;
                                if (zrodloIt.PorownajNazwaUniq(connTag)) { zrodlo = zrodloIt; break; }
                            }

                            if (zrodlo == null)
                                foreach (IZrodlo zKonfIt in MenadzerKonfiguracji.Instance.ListaZrodel2.Values)
                                {
                                    IZrodlo zrodloIt = zKonfIt;
                                    if (zrodloIt.PorownajNazwaUniq(connTag)) { zrodlo = zrodloIt; break; }
                                }

                            // Only a cube source on a local-cube server, or a model source whose
                            // KostkaOLAP uses a local-cube server, supplies a new location. Any
                            // other source leaves the pivot unchanged.
                            if (zrodlo != null && (zrodlo is ZrodloKostek || zrodlo is ZrodloModel))
                            {
                                if (zrodlo is ZrodloKostek)
                                {
                                    ZrodloKostek zKostka = (ZrodloKostek)zrodlo;

                                    if (zKostka.Serwer is SerwerKostekLocalCube)
                                    {
                                        SerwerKostekLocalCube serwer = (SerwerKostekLocalCube)zKostka.Serwer;
                                        // A warning is shown if the configured location is missing
                                        // too, but the path is still replaced and the pivot is
                                        // still marked for update.
                                        if (!File.Exists(serwer.Lokalizacja))
                                            Komunikaty.ShowWarning(Lang("NieZnalezionoKostki", serwer.Lokalizacja));
                                        // String.Replace swaps every occurrence of the old path in
                                        // the connection string.
                                        ppInfo.ConnectionString = ppInfo.ConnectionString.Replace(sciezkaDoKostki, serwer.Lokalizacja);
                                        aktualizujaTabelePrzestawneSkoroszytu = true;
                                    }
                                }
                                else
                                {
                                    ZrodloModel zrodloIt = (ZrodloModel)zrodlo;

                                    if (zrodloIt.KostkaOLAP != null && zrodloIt.KostkaOLAP.SerwerKostek is SerwerKostekLocalCube)
                                    {

                                        SerwerKostekLocalCube serwer = (SerwerKostekLocalCube)zrodloIt.KostkaOLAP.SerwerKostek;
                                        if (!File.Exists(serwer.Lokalizacja))
                                            Komunikaty.ShowWarning(Lang("NieZnalezionoKostki", serwer.Lokalizacja));
                                        ppInfo.ConnectionString = ppInfo.ConnectionString.Replace(sciezkaDoKostki, serwer.Lokalizacja);
                                        aktualizujaTabelePrzestawneSkoroszytu = true;
                                    }
                                }
                            }
                        }
                    }
                }

                // Changed pivots are written back in a single call, and only if at least one was
                // relinked. The refreshes below depend only on the work mode flags.
                if (aktualizujaTabelePrzestawneSkoroszytu)
                    ModulStartowy.Connector.AktualizujTabelePrzestawneSkoroszytu(Workbook, ppLista);

                if (MenadzerKonfiguracji.Instance.Consts.AktywnyTrybPracy.OdswiezTabelePrzestawne)
                    ModulStartowy.Connector.RefreshPivotTables(Workbook);

                if (MenadzerKonfiguracji.Instance.Consts.AktywnyTrybPracy.OdswiezajWykresy)
                    ModulStartowy.Connector.RefreshCharts(Workbook);

            }

        }

        /// <summary>
        /// Re-tracks the selected cell, then removes and recreates the filter bars so none from the
        /// previously active workbook remain.
        /// </summary>
        void connector_OnWorkbookActivate(object Workbook)
        {

            InicjujZmiareDlaSkoroszytu();
            MenadzerFiltrow.Instancja.UsunPaskiFiltrow();
            MenadzerFiltrow.Instancja.UtworzPaskiFiltrow();

            ModulStartowy.RibbonRefresh();

        }

        /// <summary>
        /// The formula is read as a string, and a non-string result becomes null and ends the
        /// handler. Only formulas starting with =element( in any letter case open the wizard.
        /// </summary>
        void connector_OnWorkbookBeforeDoubleClick(object Target, ref bool Cancel)
        {

            Object ram = ModulStartowy.Connector.GetRangeFormula(Target) as string;
            if (ram == null || !ram.ToString().StartsWith("=element(", StringComparison.InvariantCultureIgnoreCase)) return;

            string par1;
            string par2;
            bool czy_warunek;
            List<string> warunki = new List<string>();
            bool isElement = global::Ixdavel.BI.ParsujElement(ram.ToString(), out par1, out par2, out czy_warunek, warunki);

            if (!isElement) return;
            // Null parameters become empty strings so the quote trimming below never operates on
            // null.
            if (par1 == null)
                par1 = "";
            if (par2 == null)
                par2 = "";

            // At most one leading and one trailing quote is stripped from each parameter. For
            // example, "Abc" with its quotes becomes Abc, and a lone quote character becomes an
            // empty string.
            if (par1.StartsWith("\"")) par1 = par1.Substring(1);
            if (par2.StartsWith("\"")) par2 = par2.Substring(1);

            if (par1.EndsWith("\"")) par1 = par1.Substring(0, par1.Length - 1);
            if (par2.EndsWith("\"")) par2 = par2.Substring(0, par2.Length - 1);

            var eW = global::Ixdavel.BI.ElementW(par1, par2, null, true, new System.Collections.ArrayList()) as ElementWartosc;

            // The wizard is pre-filled with the parsed parameters, the flag and the condition
            // list. Cancel is set only after Show, which reports the double-click as handled.
            KreatorFunkcjiElement kreatorFunkcjiElement = new KreatorFunkcjiElement(par1, par2, czy_warunek, warunki);
            kreatorFunkcjiElement.Show();
            Cancel = true;
        }

        /// <summary>
        /// Unlike the other handlers this one is public. It only removes the filter bars; the bars
        /// are rebuilt by the next workbook activation.
        /// </summary>
        public void connector_OnWorkbookDeactivate(object Workbook)
        {

            MenadzerFiltrow.Instancja.UsunPaskiFiltrow();

            ModulStartowy.RibbonRefresh();
        }

        /// <summary>
        /// Tracks the first selected area of the active workbook and unlocks it when its formula
        /// has one of the four prefixes. No previously tracked cell is locked here, and with no
        /// selected area the state is left unchanged.
        /// </summary>
        private static void InicjujZmiareDlaSkoroszytu()
        {
            if (Licencja.MenadzerLicencji.Instance.Licencja.FeatureFunkcjaZMIARA)
            {
                List<ExcelConnector.ExcelArea> oa = ModulStartowy.Connector.GetSelectedAreas();
                if (oa.Count > 0)
                {
                    ZMIARACurrentCellAddress = oa[0].AsExcelAddress;
                    ZMIARACurrentFormula = ModulStartowy.Connector.GetFormula(ModulStartowy.Connector.GetActiveWorkBook(), oa[0].AsExcelAddress);
                    ZMIARACurrentWorksheet = ModulStartowy.Connector.GetActiveWorkSheet();

                    // If any of the three values came back null, tracking keeps them as they are,
                    // but no unlock happens.
                    if (ZMIARACurrentCellAddress == null || ZMIARACurrentFormula == null || ZMIARACurrentWorksheet == null) return;


                    if (ZMIARACurrentFormula.ToUpper().StartsWith("=ZMIARA(") || ZMIARACurrentFormula.ToUpper().StartsWith("=ZKZAHL(")
                    || ZMIARACurrentFormula.ToUpper().StartsWith("=OMIARA(") || ZMIARACurrentFormula.ToUpper().StartsWith("=OKZAHL(")
                        )
                        ModulStartowy.Connector.RangeUnlock(ZMIARACurrentWorksheet, ZMIARACurrentCellAddress);
                }
            }
        }



    }
}
