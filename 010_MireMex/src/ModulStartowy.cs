/*
 * Runs as the COM add-in that Excel loads, and routes every Excel menu, ribbon and plugin callback
 * to the add-in's dialogs and managers. OnConnection sets things up in order: startup log,
 * first-run demo files, configuration, logging, language, then a licence gate, and only then
 * creates the shared ExcelConnector and wires its events, Excel event handling, context menus and
 * working mode. The static Connector, the ribbon reference and the currently recalculated workbook
 * are state shared by the many static and instance handlers. Office reads ribbon XML through
 * GetCustomUI and then calls the Ribbon* callbacks by control id, while the Excel 2003 connector
 * raises menu events handled by connector_OnInvokeMenuItemClick_Handler. Handlers generally refuse
 * to run while a cell is being edited and log exceptions instead of letting them reach Excel.
 * OnStartupComplete and OnDisconnection close Excel after a startup consolidation, save
 * configuration and report shutdown through an external process.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Net.Sockets;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Threading;
using Microsoft.Win32;

using Ixdavel;
using ExcelConnector;
using ICSharpCode.SharpZipLib.Zip;
using Lib;
using LogObjects = Lib.LogObjects;
using MireMex.Managers;

using Conv = Lib.Conv;

namespace MireMex
{
    /// <summary>
    /// The fixed Guid is the CLSID that the registration functions below build registry paths from,
    /// and ProgId is the name under which the add-in is registered for COM. AutoDual exposes the
    /// public members through a dual interface, so Office can reach the ribbon callbacks such as
    /// RibbonButtonClick or GetCustomUI by name.
    /// </summary>
    [Guid("a7cacd53-0eab-4dcc-becd-6a355b171264"), ComVisible(true), ProgId("IxdavelMireMex"), ClassInterface(ClassInterfaceType.AutoDual)]
    public class ModulStartowy : global::Extensibility.IDTExtensibility2, IRibbonExtensibility
    {
        /// <summary>
        /// Message source for every localised text shown by this class. Keys such as
        /// "BladPodczasInicjowaniaIxdavelArchitekt" are looked up through GetMsg, sometimes with
        /// extra arguments filled into the text.
        /// </summary>
        public static readonly global::Lib.IManagerJezykow Lang = global::Lib.MenadzerJezykow.ForClass(typeof(ModulStartowy));

        /// <summary>
        /// Created hidden and topmost near the end of the configuration step in OnConnection. It
        /// stays null if that step throws earlier, which is why MenuItemClick_OknoKomunikatow
        /// checks it before making it visible.
        /// </summary>
        public static Dialogs.ListaKomunikatow OknoKomunikaty;
        /// <summary>
        /// Set when the guide window is opened at startup or from the menu. Each opening creates a
        /// new window and overwrites this reference.
        /// </summary>
        public static Dialogs.Przewodnik Przewodnik = null;

        /// <summary>
        /// Assigned only after the connector, Excel event handling and default directory are set
        /// up. The instance then has its context-menu events attached and is held here.
        /// </summary>
        private global::Ixdavel.BI _funkcje;
        /// <summary>
        /// Backing field for AktualniePrzeliczanySkoroszyt. Write through the property so that the
        /// default-source property is kept in step with it.
        /// </summary>
        private static object _aktualniePrzeliczanySkoroszyt;
        /// <summary>
        /// The object Office hands to RibbonLoad. It is static so the static RibbonRefresh can
        /// invalidate the ribbon, and it stays null until Office calls RibbonLoad.
        /// </summary>
        private static object _ribbon;
        /// <summary>
        /// True when the workbook open at startup was processed by Konsolidacja.PrzetworzSkoroszyt
        /// in OnConnection. OnStartupComplete reads it to decide whether to close all workbooks and
        /// Excel.
        /// </summary>
        private bool _wykonanaKonsolidacja;
        /// <summary>
        /// Exception reported by the startup consolidation through its out parameter.
        /// OnStartupComplete rethrows it only inside its own catch-all block.
        /// </summary>
        private Exception _wykonanaKonsolidacjaException;
        /// <summary>
        /// Stays null when the licence gate in OnConnection returns early or OnConnection has not
        /// run. Static handlers and GetCustomUI reach it, directly or through Connector, and
        /// GetCustomUI builds no base ribbon while it is null.
        /// </summary>
        private static ExcelConnector.ExcelConnector _connector;

#region Logowanie startupu Xelfina
            /// <summary>
            /// Documents folder for the startup log. InitStartupLog sets it and clears it to empty
            /// on an IO error.
            /// </summary>
            private string _startupPath = string.Empty;
            /// <summary>
            /// Full path of startup_log.txt. An empty value makes WriteStartupLog skip writing.
            /// </summary>
            private string _startupLog = string.Empty;
            /// <summary>
            /// Serialises appends to the log file. Writes also come from the background
            /// registration thread and the daily timer, not only from OnConnection.
            /// </summary>
            private readonly object _startupLogLock = new object();

            /// <summary>
            /// Creates the Ixdavel folder under Documents and empties startup_log.txt on every
            /// connection. On an IO error both paths are cleared, which turns WriteStartupLog into
            /// a no-op.
            /// </summary>
            private void InitStartupLog()
            {
                try
                {
                    // Built from the Personal special folder, which on Windows is the user's
                    // Documents folder.
                    _startupPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "Ixdavel");

                    if (!Directory.Exists(_startupPath))
                        Directory.CreateDirectory(_startupPath);
                    // The log path is composed again from the Personal folder instead of from
                    // _startupPath, but it points into the same subfolder that was just created.
                    _startupLog = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "Ixdavel\\startup_log.txt");

                    // Truncates the file, so the log only holds entries from the current
                    // connection.
                    File.WriteAllText(_startupLog, string.Empty);
                }
                catch (IOException ex)
                {
                    // Only IOException is handled here; the message box shows the full exception
                    // text.
                    MessageBox.Show("InitStartupLog error: " + ex);
                    _startupPath = string.Empty;
                    _startupLog = string.Empty;
                }
            }

            /// <summary>
            /// text is a composite format string and pars fill its placeholders through
            /// string.Format. For example, ("Trial: {0}", true) appends "Trial: True" and then a
            /// line break.
            /// </summary>
            private void WriteStartupLog(string text, params object[] pars)
            {
                lock (_startupLogLock)
                {
                    // Empty means InitStartupLog has not run or failed, and nothing is written.
                    if (_startupLog != string.Empty)
                    {
                        // The entry and the newline are two separate appends, each opening and
                        // closing the file, both inside the lock so entries from different threads
                        // do not interleave.
                        File.AppendAllText(_startupLog, string.Format(text, pars));
                        File.AppendAllText(_startupLog, Environment.NewLine);
                    }
                }
            }
        #endregion

        /// <summary>
        /// Licence length in days as stored in the licence object. Trial compares elapsed days
        /// against it and passes it to the expiry message.
        /// </summary>
        public static int TrialSize
        {
            get
            {
                return Licencja.MenadzerLicencji.Instance.Licencja.IloscDniLicencji;
            }
        }

        /// <summary>
        /// Workbook currently being recalculated. Assigning it also reads the workbook's stored
        /// data to expose its default source.
        /// </summary>
        public static object AktualniePrzeliczanySkoroszyt
        {
            get { return _aktualniePrzeliczanySkoroszyt; }
            set
            {
                _aktualniePrzeliczanySkoroszyt = value;
                // A non-null workbook always yields a non-null source. A workbook whose
                // DomyslneZrodlo is null gives "", so "" means a workbook without a default source
                // and null means no workbook at all.
                if (value != null)
                {
                    Model.DaneSkoroszytu.DaneSkoroszytu daneSkoroszytu = Managers.MenadzerDanychSkoroszytu.Instance.Odczytaj(_aktualniePrzeliczanySkoroszyt);
                    ZrodloDomyslneAktualniePrzeliczanegoSkoroszytu = (daneSkoroszytu.DomyslneZrodlo != null) ? daneSkoroszytu.DomyslneZrodlo : "";
                }
                else
                {
                    ZrodloDomyslneAktualniePrzeliczanegoSkoroszytu = null;
                }
            }
        }

        /// <summary>
        /// Normally written by the AktualniePrzeliczanySkoroszyt setter, though the setter here is
        /// public as well.
        /// </summary>
        public static string ZrodloDomyslneAktualniePrzeliczanegoSkoroszytu { get; set; }

        /// <summary>
        /// Visual styles apply to WinForms controls created after this call, so it runs before any
        /// dialog of the add-in is built.
        /// </summary>
        public ModulStartowy()
        {
            Application.EnableVisualStyles();
        }

        //EXCELCONNECTOR START
        ~ModulStartowy()
        {
            // Runs whenever the runtime finalises this instance, not as part of OnDisconnection,
            // and closes the message window only if a connector was created.
            if (_connector != null && ModulStartowy.OknoKomunikaty != null)
                ModulStartowy.OknoKomunikaty.Close();
        }

        public static string SciezkaIkonyElement
        {
            get
            {
                // InstallPath is concatenated directly with the file name, so it is expected to
                // end with a path separator.
                return Sciezki.InstallPath + "filtr.gif";
            }
        }

        /// <summary>
        /// Read-only access to the shared connector. Callers get null while the licence gate has
        /// blocked startup.
        /// </summary>
        public static ExcelConnector.ExcelConnector Connector
        {
            get { return _connector; }
        }

        #region Metody interfejsu IDTExtensibility2

        /// <summary>
        /// Part of IDTExtensibility2, which Office calls when the add-in list changes. Nothing is
        /// done here.
        /// </summary>
        void Extensibility.IDTExtensibility2.OnAddInsUpdate(ref Array custom) { }

        /// <summary>
        /// Called by Office before shutdown begins. Shutdown work is done in OnDisconnection
        /// instead.
        /// </summary>
        void Extensibility.IDTExtensibility2.OnBeginShutdown(ref Array custom) { }

        /// <summary>
        /// Startup is split into three try blocks. A failure while unpacking demo files does not
        /// stop configuration, and a configuration failure does not stop the licence check and
        /// connector setup. Order matters: configuration must be initialised before Log.Init reads
        /// its message path, and the language must be set before messages are shown in it. The
        /// connector must exist before events, the Excel handlers and the ribbon rely on it. Every
        /// step writes a "Before:" entry to the startup log, so the last entry shows where startup
        /// stopped.
        /// </summary>
        void Extensibility.IDTExtensibility2.OnConnection(object application, Extensibility.ext_ConnectMode connectMode, object addInInst, ref Array custom)
        {
            InitStartupLog();
            WriteStartupLog("Call IDTExtensibility2.OnConnection, ConnectMode: {0}", connectMode);

            bool ustalDomyslnyJezyk = false;

            try
            {
                // Treated as a first run when either the add-in folder or its Configuration.xml is
                // missing under UserData. UserData, like InstallPath, is joined by plain
                // concatenation.
                if ((!Directory.Exists(Sciezki.UserData + "Ixdavel") ||
                    !File.Exists(Sciezki.UserData + "Ixdavel\\Configuration.xml")))
                {
                    Cursor.Current = Cursors.WaitCursor;
                    // SharpZipLib's FastZip unpacks demo.xel as a zip archive into
                    // UserData\Ixdavel. The empty file filter extracts every entry.
                    FastZip tZip = new FastZip();
                    if (File.Exists(Sciezki.InstallPath + "demo.xel"))
                        tZip.ExtractZip(Sciezki.InstallPath + "demo.xel", Sciezki.UserData + "Ixdavel", "");
                    // Marks a first run even when demo.xel is absent and nothing was extracted.
                    // The language steps below then still run.
                    ustalDomyslnyJezyk = true;
                    Cursor.Current = Cursors.Default;
                }
            }
            catch (Exception ex)
            {
                // On failure only a message box is shown and startup continues with the
                // configuration step.
                MessageBox.Show(Lang.GetMsg("BladPodczasInstalacjiPlikowDEMOIxdavelArchitekt", ex.Message + ex.StackTrace));
            }

            WriteStartupLog("ustalDomyslnyJezyk: {0}", ustalDomyslnyJezyk);

            try
            {
            #region Jezyk startowy

                if (ustalDomyslnyJezyk)
                {
                    string jezykStr;

                    // Install language picks which extracted configuration variant becomes the
                    // active one. de maps to "_DE", en to "_EN", and pl or any other value to
                    // "_PL".
                    switch (MenadzerJezykow.InstallLanguage)
                    {
                        case MenadzerJezykow.Lang.de:
                            jezykStr = "_DE";
                            break;
                        case MenadzerJezykow.Lang.en:
                            jezykStr = "_EN";
                            break;
                        case MenadzerJezykow.Lang.pl:
                        default:
                            jezykStr = "_PL";
                            break;
                    }

                    // Renames only when Configuration.xml is still missing, so an archive that
                    // already contained it keeps its own file. Example: with German install
                    // language, Configuration_DE.xml becomes Configuration.xml.
                    if (!File.Exists(Sciezki.UserData + "Ixdavel\\Configuration.xml"))
                        if (File.Exists(Sciezki.UserData + "Ixdavel\\Configuration" + jezykStr + ".xml"))
                            File.Move(Sciezki.UserData + "Ixdavel\\Configuration" + jezykStr + ".xml",
                                Sciezki.UserData + "Ixdavel\\Configuration.xml");

                    // All three variants are deleted afterwards, whichever one was used and even
                    // if none was renamed.
                    if (File.Exists(Sciezki.UserData + "Ixdavel\\Configuration_PL.xml")) File.Delete(Sciezki.UserData + "Ixdavel\\Configuration_PL.xml");
                    if (File.Exists(Sciezki.UserData + "Ixdavel\\Configuration_DE.xml")) File.Delete(Sciezki.UserData + "Ixdavel\\Configuration_DE.xml");
                    if (File.Exists(Sciezki.UserData + "Ixdavel\\Configuration_EN.xml")) File.Delete(Sciezki.UserData + "Ixdavel\\Configuration_EN.xml");
                }
            #endregion

                WriteStartupLog("Before: MenadzerKonfiguracji.Init");
                // Must come before every read of MenadzerKonfiguracji.Instance.Consts, including
                // the log path on the next line.
                MenadzerKonfiguracji.Init();
                WriteStartupLog("Before: Log.Init, MenadzerKonfiguracji.Instance.Consts.SciezkaKomunikatow: {0}", MenadzerKonfiguracji.Instance.Consts.SciezkaKomunikatow);
                // From here on Log.Add can be used. Errors in the earlier steps can only be shown
                // in message boxes.
                Log.Init(MenadzerKonfiguracji.Instance.Consts.SciezkaKomunikatow);

                if (ustalDomyslnyJezyk)
                {
                    // On a first run the install language overwrites whatever language the
                    // extracted configuration held, and it is saved at once.
                    MenadzerKonfiguracji.Instance.Consts.Jezyk = MenadzerJezykow.InstallLanguage;
                    MenadzerKonfiguracji.Instance.ZapiszZmiany();
                }

                WriteStartupLog("Before: MenadzerKonfiguracji.Instance.ZastosujDoZewnetrznychBibliotek");
                // Pushes configuration into the external libraries before any connector or manager
                // that depends on them is created.
                MenadzerKonfiguracji.Instance.ZastosujDoZewnetrznychBibliotek();

                if (MenadzerKonfiguracji.Instance.Consts.Wykopyrtnij)
                    while (true) { bool kopyrtnij = true; }

                WriteStartupLog("Before: MenadzerJezykow.Instance.SetLang, MenadzerKonfiguracji.Instance.Consts.Jezyk: {0}", MenadzerKonfiguracji.Instance.Consts.Jezyk);
                // Applies the configured language, which may differ from the install language on
                // later runs.
                MenadzerJezykow.Instance.SetLang(MenadzerKonfiguracji.Instance.Consts.Jezyk);
                // The message window exists from now on but stays hidden until the user opens it.
                OknoKomunikaty = new Dialogs.ListaKomunikatow { Visible = false, TopMost = true };
            }
            catch (Exception ex)
            {
                // Execution still continues to the licence check and connector creation.
                MessageBox.Show(Lang.GetMsg("BladPodczasInicjowaniaIxdavelArchitekt", ex.Message + ex.StackTrace));
            }

            WriteStartupLog("Before: MenadzerLicencji.Instance.Licencja.ProgramZarejestrowany");
            try
            {
                // Trial(true) is evaluated here just for logging. It does not show messages, but
                // it can still rewrite the registry values that the gate below reads again.
                WriteStartupLog("MenadzerLicencji.Instance.Licencja.ProgramZarejestrowany: {0}", Licencja.MenadzerLicencji.Instance.Licencja.ProgramZarejestrowany);
                WriteStartupLog("MenadzerLicencji.Instance.Licencja.LicencjaDoDnia: {0}", Licencja.MenadzerLicencji.Instance.Licencja.LicencjaDoDnia);
                WriteStartupLog("Trial: {0}", Trial(true));

                // Startup stops, with no connector, only when the program is registered, the
                // licence has an end date (LicencjaDoDnia other than MinValue) and Trial returns
                // false. An unregistered program or an undated licence passes without the second
                // Trial call, because && stops at the first false operand. On a first run, the
                // silent call above has already replaced the first-run values, so this call checks
                // the fresh date stamps.
                if (((Licencja.MenadzerLicencji.Instance.Licencja.ProgramZarejestrowany)
                    && (Licencja.MenadzerLicencji.Instance.Licencja.LicencjaDoDnia != DateTime.MinValue)
                    && (!Trial())))
                {
                    _connector = null;
                    return;
                }

                WriteStartupLog("Before: new ExcelConnector.ExcelConnector");
                // The connector receives a naming set chosen by the configured language. de gets
                // De_ZS, en gets En_RC, and pl or any other value gets Pl_WK.
                switch (MenadzerKonfiguracji.Instance.Consts.Jezyk)
                {
                    case MenadzerJezykow.Lang.de:
                        _connector = new ExcelConnector.ExcelConnector(ExcelConnector.RCNames.De_ZS, application);
                        break;
                    case MenadzerJezykow.Lang.en:
                        _connector = new ExcelConnector.ExcelConnector(ExcelConnector.RCNames.En_RC, application);
                        break;
                    case MenadzerJezykow.Lang.pl:
                    default:
                        _connector = new ExcelConnector.ExcelConnector(ExcelConnector.RCNames.Pl_WK, application);
                        break;
                }

                // Start reporting is done only for registered programs. The thread reports once
                // right away. The timer first fires after one day and then every 24 hours while it
                // runs.
                if ((Licencja.MenadzerLicencji.Instance.Licencja.ProgramZarejestrowany))
                {
                    // Connector.Type is read when the lambda runs, which is after _connector has
                    // been assigned above.
                    Thread threadRejestrowanieWlaczeniaXelfina = new Thread(() => RejestrujWlaczenieXelfina(Connector.Type));
                    threadRejestrowanieWlaczeniaXelfina.Start();

                    TimeSpan dayPeriod = new TimeSpan(1, 0, 0, 0);
                    var timer = new System.Threading.Timer((o) => RejestrujWlaczenieXelfina(Connector.Type), null, dayPeriod, dayPeriod);
                }

                // The licence flag becomes true only for the Excel2013 and Excel2016 connector
                // types; any other type sets it to false.
                global::Licencja.MenadzerLicencji.Instance.Licencja.Excel2013AndAbove =
                    _connector.Type == ExcelConnector.ExcelConnector.ConnectorType.Excel2013 ||
                    _connector.Type == ExcelConnector.ExcelConnector.ConnectorType.Excel2016;

                WriteStartupLog("Before: Plugins.MenadzerWtyczek.Instance");
                var menedzerWtyczek = Plugins.MenadzerWtyczek.Instance;

                // True when the plugin manager exists and its list holds at least one plugin. A
                // null manager or list gives false.
                bool posiadaWiecejNizJednaWtyczke = (menedzerWtyczek != null && menedzerWtyczek.ListaWtyczek != null && menedzerWtyczek.ListaWtyczek.Count > 0);
                _connector.Init(Licencja.MenadzerLicencji.Instance.Licencja, posiadaWiecejNizJednaWtyczke);
                // Connector errors go to the log at Critical level under the type that the
                // connector reports.
                _connector.OnError += new ExcelConnector.ExcelConnector.OnErrorDelegate(connector_OnError);

                // Only the Excel 2003 connector raises menu events. The other types drive commands
                // through the ribbon callbacks further down.
                if (_connector.Type == ExcelConnector.ExcelConnector.ConnectorType.Excel2003)
                {
                    _connector.OnInvokeMenuItemClickHandler += new ExcelConnector.ExcelConnector.OnInvokeMenuItemClickHandlerDelegate(connector_OnInvokeMenuItemClick_Handler);
                    _connector.OnInvokeMenuItemChangeHandler += new ExcelConnector.ExcelConnector.OnInvokeMenuItemChangeHandlerDelegate(connector_OnInvokeMenuItemChange_Handler);
                }

                WriteStartupLog("Before: MenadzerObslugiZdarzenExcela.Instance.Attach");
                // Excel event handling is attached only after Init, so it receives a fully
                // initialised connector.
                Managers.MenadzerObslugiZdarzenExcela.Instance.Attach(_connector);

                WriteStartupLog("Before: connector.SetDefaultOpenSaveFileDir");
                // The configured path is applied only when File.Exists finds a file at it.
                if (File.Exists(Managers.MenadzerKonfiguracji.Instance.Consts.SciezkaZapisywanychOtwieranychPlikowExcel))
                    _connector.SetDefaultOpenSaveFileDir(Managers.MenadzerKonfiguracji.Instance.Consts.SciezkaZapisywanychOtwieranychPlikowExcel);

                WriteStartupLog("Before: funkcje.PodlaczZdarzeniaMenuKontekstowego");
                _funkcje = new global::Ixdavel.BI();
                _funkcje.PodlaczZdarzeniaMenuKontekstowego();

                WriteStartupLog("Before: MenadzerKonfiguracji.Instance.Consts.AktywnyTrybPracy.Zastosuj");
                // Applies the working mode stored in configuration. The combo box handlers later
                // change it with Zastosuj(true).
                Managers.MenadzerKonfiguracji.Instance.Consts.AktywnyTrybPracy.Zastosuj();

                WriteStartupLog("Before: Connector.DisableCalculateBeforeSave");
                Connector.DisableCalculateBeforeSave();

                #region przewodnik
                WriteStartupLog("Before: Przewodnik.BringToFront");
                // The guide opens at startup only when the configuration asks for it, the program
                // is registered, and a guide file exists for the current Excel version. That file
                // is at UserData + "Ixdavel\Przewodnik\" + Dialogs.Przewodnik.ExcelVersion +
                // "Przewodnik.xml".
                if (MireMex.Managers.MenadzerKonfiguracji.Instance.Consts.PokazujOknoPrzewodnikaPrzyStarcie
                     && Licencja.MenadzerLicencji.Instance.Licencja.ProgramZarejestrowany
                     && System.IO.File.Exists(Sciezki.UserData + "Ixdavel\\Przewodnik\\" + Dialogs.Przewodnik.ExcelVersion + "Przewodnik.xml"))
                {
                    Przewodnik = new MireMex.Dialogs.Przewodnik();
                    Przewodnik.Show();
                    Przewodnik.BringToFront();
                }
                #endregion przewodnik

                #region Uruchomienie konsolidacji

                WriteStartupLog("Before: Connector.GetActiveWorkBook");
                // A workbook already open while the add-in connects is processed by the
                // consolidation step. Its result and any exception are kept for OnStartupComplete
                // rather than acted on here.
                object workbook = Connector.GetActiveWorkBook();
                if (workbook != null)
                {
                    Konsolidacja.Konsolidacja konsolidacja = new MireMex.Konsolidacja.Konsolidacja();
                    WriteStartupLog("Before: Konsolidacja.PrzetworzSkoroszyt");
                    _wykonanaKonsolidacja = konsolidacja.PrzetworzSkoroszyt(workbook, out _wykonanaKonsolidacjaException);
                }

                #endregion Uruchomienie konsolidacji

                #region Sprawdznie dostępności aktualizacji

                WriteStartupLog("Before: SprawdzDostepnoscAktualizacji");
                // The update check runs on its own thread, so any network call does not delay
                // startup. It runs only for registered programs with the update notice enabled.
                if (Licencja.MenadzerLicencji.Instance.Licencja.ProgramZarejestrowany
                    && MireMex.Managers.MenadzerKonfiguracji.Instance.Consts.PokazujDostepnoscAktualizacji)
                {
                    Thread checkUopdate = new Thread(new ThreadStart(SprawdzDostepnoscAktualizacji));
                    checkUopdate.Start();
                }

                #endregion Sprawdznie dostępności aktualizacji

                WriteStartupLog("Init: Done");
            }
            catch (Exception ex)
            {
                // Logged and shown. Setup steps that completed before the exception stay in
                // effect, so the connector may be only partly wired.
                WriteStartupLog("Wystąpił wyjątek w metodzie OnConnection: " + ex);
                MessageBox.Show(Lang.GetMsg("BladPodczasInicjowaniaIxdavelArchitekt", ex.Message + ex.StackTrace));
            }
        }

        void Extensibility.IDTExtensibility2.OnDisconnection(Extensibility.ext_DisconnectMode removeMode, ref Array custom)
        {
            // Does nothing when startup never created a connector, for example after the licence
            // gate returned.
            if (_connector != null)
            {
                try
                {
                    // Configuration changes made during the session, such as the error-display
                    // mode set from the ribbon, are saved here.
                    MenadzerKonfiguracji.Instance.ZapiszZmiany();

                    #region rejestruj wylaczeni xelfina w webservice
                    //odbywa sie w osobnym watku bo inaczej połączenie nie ma czasu sie wykonać
                    if ((Licencja.MenadzerLicencji.Instance.Licencja.ProgramZarejestrowany))
                    {
                        // Join blocks until RejestrujWylaczenieXelfina returns, which itself waits
                        // for the external process to exit, so CloseApp runs only after the report
                        // is done.
                        Thread threadRejestrowanieWylaczeniaXelfina = new Thread(() => RejestrujWylaczenieXelfina(Connector.Type));
                        threadRejestrowanieWylaczeniaXelfina.Start();
                        threadRejestrowanieWylaczeniaXelfina.Join();
                    }
                    #endregion

                    // Any exception from saving, reporting or closing is swallowed by the empty
                    // catch below.
                    _connector.CloseApp();
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Office calls this once its startup has finished. Only when the startup consolidation ran
        /// does this close every open workbook, passing false to CloseWorkbook, and then close
        /// Excel.
        /// </summary>
        void Extensibility.IDTExtensibility2.OnStartupComplete(ref Array custom)
        {
            try
            {
                if (_wykonanaKonsolidacja)
                {
                    foreach (object workbook in Connector.GetOpenedWorkBooks())
                        Connector.CloseWorkbook(workbook, false);

                    Connector.CloseApp();
                    // The rethrown exception lands in the surrounding empty catch, so no exception
                    // leaves this method.
                    if (_wykonanaKonsolidacjaException != null)
                        throw _wykonanaKonsolidacjaException;
                }
            }
            catch { }
        }

        //EXCELCONNECTOR END
        #endregion

        #region COM Registration

        [ComRegisterFunction]
        public static void RegisterFunction(Type type)
        {
            // Add the programmable subkey and its values to your addin's registry key
            RegistryKey key = Registry.ClassesRoot.CreateSubKey(GetSubKeyName(type, "Programmable"));
            // Runs during COM registration of the assembly. It creates the Programmable subkey
            // under this class's CLSID. If the InprocServer32 key already exists, its default
            // value is set to mscoree.dll in the system directory, so COM loads the class through
            // the .NET runtime.
            RegistryKey key2 = Registry.ClassesRoot.OpenSubKey(GetSubKeyName(type, "InprocServer32"), true);
            if (key2 != null)
                key2.SetValue("", Environment.SystemDirectory + @"\mscoree.dll", RegistryValueKind.String);
        }

        /// <summary>
        /// Runs during COM unregistration. The false argument makes DeleteSubKey return quietly
        /// when the Programmable subkey is already absent.
        /// </summary>
        [ComUnregisterFunction]
        public static void UnregisterFunction(Type type)
        {
            // Delete the programmable subkey of your addin's registry key
            Registry.ClassesRoot.DeleteSubKey(GetSubKeyName(type, "Programmable"), false);
        }

        /// <summary>
        /// Builds a path under HKEY_CLASSES_ROOT from the class GUID in upper case, wrapped in
        /// braces because Guid.ToString gives none. For this class and "Programmable" it yields
        /// CLSID\{A7CACD53-0EAB-4DCC-BECD-6A355B171264}\Programmable.
        /// </summary>
        private static string GetSubKeyName(Type type, string subKeyName)
        {
            System.Text.StringBuilder s = new System.Text.StringBuilder();
            s.Append(@"CLSID\{");
            s.Append(type.GUID.ToString().ToUpper());
            s.Append(@"}\");
            s.Append(subKeyName);
            return s.ToString();
        }

        #endregion

        #region connector

        /// <summary>
        /// Menu dispatcher for the Excel 2003 connector. It maps each PoleceniaMenu value to the
        /// same handler the ribbon uses for that command. Entries marked as a submenu parent run a
        /// default action; for example, Zapisz saves the active sheet and PobierzDane reads the
        /// active workbook. Values not listed do nothing, and exceptions are logged rather than
        /// returned to the connector.
        /// </summary>
        private void connector_OnInvokeMenuItemClick_Handler(ExcelConnector.ExcelConnector.PoleceniaMenu polecenieMenu)
        {
            try
            {
                switch (polecenieMenu)
                {
                    case ExcelConnector.ExcelConnector.PoleceniaMenu.WlasciwosciSkoroszytu: MenuItemClick_WlasciwosciSkoroszytu(); break;
                    case ExcelConnector.ExcelConnector.PoleceniaMenu.Konsolidacja: MenuItemClick_Konsolidacja(); break; //podmenu
                    case ExcelConnector.ExcelConnector.PoleceniaMenu.PrzeliczOdswiez: MenuItemClick_PrzeliczOdswiez(); break;
                    case ExcelConnector.ExcelConnector.PoleceniaMenu.PrzeliczOdswiezArkusz: MenuItemClick_PrzeliczOdswiezArkusz(); break;
                    case ExcelConnector.ExcelConnector.PoleceniaMenu.PrzeliczOdswiezSkoroszyt: MenuItemClick_PrzeliczOdswiezSkoroszyt(); break;
                    case ExcelConnector.ExcelConnector.PoleceniaMenu.PrzeliczOdswiezWszystko: MenuItemClick_PrzeliczOdswiezWszystko(); break;
                    case ExcelConnector.ExcelConnector.PoleceniaMenu.WyczyscBuforZapytan: MenuItemClick_WyczyscBufor(); break;
                    case ExcelConnector.ExcelConnector.PoleceniaMenu.WyczyscBuforSchematowKostek: MenuItemClick_WyczyscBuforSchematowKostek(); break;
                    case ExcelConnector.ExcelConnector.PoleceniaMenu.WyczyscBuforExcela: MenuItemClick_WyczyscBuforExcela(); break;
                    case ExcelConnector.ExcelConnector.PoleceniaMenu.Konfiguracja: MenuItemClick_Konfiguracja(); break;
                    // The Zapisz parent entry behaves exactly like Zapisz_Arkusz.
                    case ExcelConnector.ExcelConnector.PoleceniaMenu.Zapisz: MenuItemClick_ZapisywanieDanych(Dialogs.ZapisywanieDanych.RodzajZapisywaniaDanych.ZapiszAktywnyArkusz); break; //podmenu
                    case ExcelConnector.ExcelConnector.PoleceniaMenu.Zapisz_Arkusz: MenuItemClick_ZapisywanieDanych(Dialogs.ZapisywanieDanych.RodzajZapisywaniaDanych.ZapiszAktywnyArkusz); break;
                    case ExcelConnector.ExcelConnector.PoleceniaMenu.Zapisz_Skoroszyt: MenuItemClick_ZapisywanieDanych(Dialogs.ZapisywanieDanych.RodzajZapisywaniaDanych.ZapiszAktywnySkoroszyt); break;
                    case ExcelConnector.ExcelConnector.PoleceniaMenu.Zapisz_Pliki: MenuItemClick_ZapisywanieDanych(Dialogs.ZapisywanieDanych.RodzajZapisywaniaDanych.ZapiszWszystkieOtwarteSkoroszyty); break;
                    case ExcelConnector.ExcelConnector.PoleceniaMenu.PobierzDane: MenuItemClick_PobranieDanych(Dialogs.OdczytywanieDanych.RodzajOdczytywaniaDanych.OdczytajAktywnySkoroszyt); break; //podmenu
                    case ExcelConnector.ExcelConnector.PoleceniaMenu.PobierzDane_Model: MenuItemClick_PobranieDanych(Dialogs.OdczytywanieDanych.RodzajOdczytywaniaDanych.OdczytajJedenModel); break;
                    case ExcelConnector.ExcelConnector.PoleceniaMenu.PobierzDane_Skoroszyt: MenuItemClick_PobranieDanych(Dialogs.OdczytywanieDanych.RodzajOdczytywaniaDanych.OdczytajAktywnySkoroszyt); break;
                    case ExcelConnector.ExcelConnector.PoleceniaMenu.PobierzDane_Pliki: MenuItemClick_PobranieDanych(Dialogs.OdczytywanieDanych.RodzajOdczytywaniaDanych.OdczytajWszystkieOtwarteSkoroszyty); break;
                    case ExcelConnector.ExcelConnector.PoleceniaMenu.ProcesowanieKostki: MenuItemClick_ProcesowanieKostki(); break; //podmenu
                    case ExcelConnector.ExcelConnector.PoleceniaMenu.ProcesowanieKostki_Skoroszyt: MenuItemClick_ProcesowanieKostki_Skoroszyt(); break;
                    case ExcelConnector.ExcelConnector.PoleceniaMenu.ProcesowanieKostki_Model: MenuItemClick_ProcesowanieKostki_Model(); break;
                    case ExcelConnector.ExcelConnector.PoleceniaMenu.KreatorRaportow: MenuItemClick_KreatorRaportow(); break; //podmenu
                    case ExcelConnector.ExcelConnector.PoleceniaMenu.KreatorRaportowWstawTabele: MenuItemClick_KreatorRaportowWstawTabele(); break; //podmenu
                    case ExcelConnector.ExcelConnector.PoleceniaMenu.KreatorRaportowZmienTabeleNaRaport: MenuItemClick_KreatorRaportowZmienTabeleNaRaport(); break;
                    case ExcelConnector.ExcelConnector.PoleceniaMenu.KreatorRaportowZmienTabeleNaRaportZMIARA: MenuItemClick_KreatorRaportowZmienTabeleNaRaportZMIARA(); break;
                    case ExcelConnector.ExcelConnector.PoleceniaMenu.KreatorRaportowZmienTabeleNaPlan: MenuItemClick_KreatorRaportowZmienTabeleNaPlan(); break;
                    case ExcelConnector.ExcelConnector.PoleceniaMenu.Zrodla: MenuItemClick_Zrodla(); break; //podmenu
                    case ExcelConnector.ExcelConnector.PoleceniaMenu.FiltryBelka: MenuItemClick_FiltryBelka(); break; //podmenu
                    case ExcelConnector.ExcelConnector.PoleceniaMenu.FiltryArkusz: MenuItemClick_FiltryArkusz(); break; 
                    case ExcelConnector.ExcelConnector.PoleceniaMenu.Publikuj: MenuItemClick_Publikuj(); break;
                    case ExcelConnector.ExcelConnector.PoleceniaMenu.FunkcjaFk: MenuItemClick_FunkcjaFk(); break; //podmenu
                    case ExcelConnector.ExcelConnector.PoleceniaMenu.FunkcjaFkd: MenuItemClick_FunkcjaFkd(); break; //podmenu
                    // The FunkcjaMiara parent uses the empty variant, which inserts the plain
                    // measure function.
                    case ExcelConnector.ExcelConnector.PoleceniaMenu.FunkcjaMiara: MenuItemClick_FunkcjaMiara(""); break; //podmenu
                    case ExcelConnector.ExcelConnector.PoleceniaMenu.FunkcjaMiaraD: MenuItemClick_FunkcjaMiara("D"); break;
                    case ExcelConnector.ExcelConnector.PoleceniaMenu.FunkcjaMiaraX: MenuItemClick_FunkcjaMiara("X"); break;
                    case ExcelConnector.ExcelConnector.PoleceniaMenu.FunkcjaMiaraE: MenuItemClick_FunkcjaMiara("E"); break;
                    case ExcelConnector.ExcelConnector.PoleceniaMenu.FunkcjaZMiara: MenuItemClick_FunkcjaZMiara(); break;
                    case ExcelConnector.ExcelConnector.PoleceniaMenu.FunkcjaOMiara: MenuItemClick_FunkcjaOMiara(); break;
                    case ExcelConnector.ExcelConnector.PoleceniaMenu.FunkcjaXFiltr: MenuItemClick_FunkcjaXFiltr(); break;
                    case ExcelConnector.ExcelConnector.PoleceniaMenu.FunkcjaElement: MenuItemClick_FunkcjaElement(); break; 
                    case ExcelConnector.ExcelConnector.PoleceniaMenu.TworzenieModelu: MenuItemClick_TworzenieModelu(); break;
                    case ExcelConnector.ExcelConnector.PoleceniaMenu.MapowanieModelu: MenuItemClick_MapowanieModelu(); break;
                    case ExcelConnector.ExcelConnector.PoleceniaMenu.MapowanieDynamiczneModelu: MenuItemClick_MapowanieDynamiczneModelu(); break;
                    case ExcelConnector.ExcelConnector.PoleceniaMenu.Asystent: MenuItemClick_Asystent(); break;
                    case ExcelConnector.ExcelConnector.PoleceniaMenu.AsystentImportu: MenuItemClick_AsystentImportu(); break;
                    case ExcelConnector.ExcelConnector.PoleceniaMenu.AsystentImportu_FK: MenuItemClick_AsystentImportu_FK(); break;
                    case ExcelConnector.ExcelConnector.PoleceniaMenu.FormatkaAsystentaImportu: MenuItemClick_FormatkaAsystentaImportu(); break;
                    case ExcelConnector.ExcelConnector.PoleceniaMenu.AsystentImportuj: MenuItemClick_AsystentImportuj(); break;
                    // In this menu Opcje opens the configuration dialog, the same as Konfiguracja.
                    case ExcelConnector.ExcelConnector.PoleceniaMenu.Opcje: MenuItemClick_Konfiguracja(); break;
                    case ExcelConnector.ExcelConnector.PoleceniaMenu.OknoKomunikatow: MenuItemClick_OknoKomunikatow(); break;
                    case ExcelConnector.ExcelConnector.PoleceniaMenu.Wtyczki: MenuItemClick_Wtyczki(); break;
                    case ExcelConnector.ExcelConnector.PoleceniaMenu.Pomoc: MenuItemClick_Pomoc(); break;
                    case ExcelConnector.ExcelConnector.PoleceniaMenu.Przewodnik: this.MenuItemClick_Przewodnik(); break;
                    case ExcelConnector.ExcelConnector.PoleceniaMenu.OProgramie: MenuItemClick_OProgramie(); break;
                    case ExcelConnector.ExcelConnector.PoleceniaMenu.Zarejestruj: MenuItemClick_Zarejestruj(); break;
                }
            }
            catch (Exception ex)
            {
                Log.Add(this.GetType(), LogObjects.Kategoria.Error, "Wystąpił błąd podczas wywołania metody connector_OnInvokeMenuItemClick_Handler.", ex);
            }
        }

        /// <summary>
        /// Change events carry a position in a list, and only TrybPracy is handled. The stored
        /// working mode is index - 1, so position 2 selects mode 1, which
        /// ComboBoxClick_TrybPracyGetText shows as TrybPracy_Reczny.
        /// </summary>
        private void connector_OnInvokeMenuItemChange_Handler(ExcelConnector.ExcelConnector.PoleceniaMenu polecenieMenu, int index)
        {
            try
            {
                switch (polecenieMenu)
                {
                    case ExcelConnector.ExcelConnector.PoleceniaMenu.TrybPracy:
                        // The mode is not changed while a cell is being edited; an error is shown
                        // instead.
                        if (Connector.IsInEditMode())
                            Komunikaty.ShowError(Lang.GetMsg("ZmianaTrybuPracyNieBylaMozliwaEdycjaKomorki"), null, true);
                        else
                        {
                            Managers.MenadzerKonfiguracji.Instance.Consts.AktywnyTrybPracy_Set = index - 1;
                            Managers.MenadzerKonfiguracji.Instance.Consts.AktywnyTrybPracy.Zastosuj(true);
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                Log.Add(this.GetType(), LogObjects.Kategoria.Error, "Wystąpił błąd podczas wywołania metody connector_OnInvokeMenuItemChange_Handler.", ex);
            }
        }

        /// <summary>
        /// Forwards connector errors to the log at Critical level, keeping the type and entry text
        /// supplied by the connector.
        /// </summary>
        private void connector_OnError(Type type, string wpis, Exception ex)
        {
            Log.Add(type, LogObjects.Kategoria.Critical, wpis, ex);
        }

        /// <summary>
        /// Returns true for a licence without an end date and touches no registry value in that
        /// case. For a dated licence it reads Hash1 (start stamp) and Hash2 (last-seen stamp) from
        /// a registry key opened for writing. It then tells apart a first run, a valid trial, a
        /// clock set back, an expired trial and unreadable values. silent only suppresses message
        /// boxes; registry writes still happen, and the method returns false on any exception.
        /// </summary>
        private bool Trial(bool silent = false)
        {
            WriteStartupLog("Method call: Trial(silent:={0})", silent);

            if (Licencja.MenadzerLicencji.Instance.Licencja.LicencjaDoDnia != DateTime.MinValue)
            {
                WriteStartupLog("Wykryto licencję terminową");
                try
                {
                    //czy rejestr istnieje
                    RegistryKey rkMireMex = RegistryHelper.OpenLMSoftware("VXBEAL", true);
                    // A null key means the key could not be opened with write access, and the
                    // result is false.
                    if (rkMireMex != null)
                    {
                        WriteStartupLog("Stwierdzono, że rkMireMex != null");

                        object _hash1 =  rkMireMex.GetValue("Hash1");
                        object _hash2 =  rkMireMex.GetValue("Hash2");
                                
                        DateTime _date1;
                        DateTime _date2;

                        WriteStartupLog("Hash1 = {0}", _hash1 ?? "null");
                        WriteStartupLog("Hash2 = {0}", _hash2 ?? "null");

                        // Either value missing sends the method to the tampering branch further
                        // down.
                        if (_hash1 != null && _hash2 != null)
                        {
                            // The first-run marker is the MD5 of "MD5HASH" + computer name +
                            // "MD5HASH", and both values must equal it. On a machine named PC1 the
                            // hashed text is "MD5HASHPC1MD5HASH". A match replaces both values
                            // with the encoded current time, and the method then falls through to
                            // close the key and return true.
                            WriteStartupLog("Wartości hashy nie są nullowe");

                            //pobierz wartosci hash z rej                        
                            string computer = "MD5HASH" + SystemInformation.ComputerName + "MD5HASH";

                            //sprawdz czy jest to pierwsze uruchamienie
                            if (_hash1.ToString() == Model.Model.GetMD5Hash(computer) &&
                                _hash2.ToString() == Model.Model.GetMD5Hash(computer))
                            {
                                WriteStartupLog("Wartości hashy są typowe dla pierwszego uruchomienia");

                                //jest to pierwsze uruchomienie
                                string _value = Licencja.MenadzerLicencji.Encode(DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToShortTimeString());
                                // Both stamps use short date plus short time, so they keep minutes
                                // but not seconds. They are formatted in the current culture, and
                                // DateTime.TryParse later reads them back in the current culture.
                                rkMireMex.SetValue("Hash1", _value, RegistryValueKind.String);
                                rkMireMex.SetValue("Hash2", _value, RegistryValueKind.String);
                            }
                            else
                            {
                                WriteStartupLog("Wartości hashy są nietypowe dla pierwszego uruchomienia - sprawdzenie czy wersja trial nie upłynęła");
                                //nietypowe uruchomienie, sprawdź czy hashy da sie zdekodowac
                                string hash1 = Licencja.MenadzerLicencji.Decode(_hash1.ToString());
                                // Both values must decode and parse as dates. If either fails, the
                                // end-marker and tampering branch below runs.
                                string hash2 = Licencja.MenadzerLicencji.Decode(_hash2.ToString());

                                if (DateTime.TryParse(hash1, out _date1) && DateTime.TryParse(hash2, out _date2))
                                {
                                    // A clock set back is detected when the current time plus 15
                                    // minutes is still earlier than the last-seen stamp. Example:
                                    // Hash2 says 10:00 and the clock shows 9:40, so 9:55 < 10:00;
                                    // both values are cleared to "" and false is returned.
                                    // Differences up to 15 minutes are tolerated.
                                    WriteStartupLog("Odczytano poprawnie daty, date1 = {0}, date2 = {1}", _date1, _date2);
                                    //odkodowano poprawnie, sprawdz, czy czas uzywania Excela zgadza sie z tym czy jest ustawiona aktualna data/godzina
                                    if (DateTime.Now.AddMinutes(15) < _date2)
                                    {
                                        WriteStartupLog("Przesunięto zegar komputera. DateTime.Now = {0}, date2 = {1}", DateTime.Now, _date2);
                                        //dla pewnosci wyzeruj bufor
                                        rkMireMex.SetValue("Hash1", "");
                                        rkMireMex.SetValue("Hash2", "");
                                        rkMireMex.Close();

                                        if (!silent)
                                            Komunikaty.ShowError(Lang.GetMsg("WykrytoProbeManipulowaniaLicencja"));
                                        return false;
                                    }

                                    // Elapsed time is measured from the start stamp Hash1, not
                                    // from the last-seen stamp.
                                    TimeSpan ts = DateTime.Now.Subtract(_date1);

                                    WriteStartupLog("Sprawdzanie ile upłynęło czasu");
                                    WriteStartupLog("TimeSpan = {0}, ts.TotalDays = {1}, TrialSize = {2}", ts, ts.TotalDays, TrialSize);

                                    // Example: TrialSize 30 and a start 10 days 6 hours ago give
                                    // TotalDays 10.25 < 30, so pozostalo = Math.Round(19.75) = 20.
                                    // A negative span is treated as 0 and reports the full
                                    // TrialSize. Math.Round rounds halves to even, so 19.5 gives
                                    // 20 and 20.5 also gives 20.
                                    if (ts.TotalDays < TrialSize)
                                    {
                                        int pozostalo = Conv.ToInt32(Math.Round(TrialSize - (ts.TotalDays < 0 ? 0 : ts.TotalDays)));

                                        WriteStartupLog("Upływ czasu mieści się w granicach licencji, pozostało: {0}", pozostalo);

                                        if(!silent)
                                            Komunikaty.ShowInfo(Lang.GetMsg("LicencjaPozostalo", pozostalo));

                                        // Only this branch moves the last-seen stamp forward. That
                                        // stamp is what the clock check above compares against on
                                        // the next run.
                                        rkMireMex.SetValue("Hash2", Licencja.MenadzerLicencji.Encode(DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToShortTimeString()));
                                    }
                                    else
                                    {
                                        // Once TotalDays reaches TrialSize, both values are
                                        // replaced by the encoded text "End". Later runs decode
                                        // that, fail the date parse and land in the "End" branch
                                        // below.
                                        WriteStartupLog("Przekroczono czas trwania licencji");
                                        //upłynął czas wyzeruj bufor
                                        rkMireMex.SetValue("Hash1", Licencja.MenadzerLicencji.Encode("End"));
                                        rkMireMex.SetValue("Hash2", Licencja.MenadzerLicencji.Encode("End"));
                                        rkMireMex.Close();

                                        if (!silent)
                                            Komunikaty.ShowError(Lang.GetMsg("LicencjaWygasla", TrialSize));

                                        return false;
                                    }
                                }
                                else
                                {
                                    //nie odkodowano poprawnie sprawdznie czy był end
                                    WriteStartupLog("Odczytano niepoprawnie daty z rejestru, licencja upłynęła bądź potencjalna próba manipulowania licencją");

                                    // Both values must decode to exactly "End" to count as an
                                    // expired licence. Any other unreadable pair is reported as
                                    // tampering.
                                    if (hash1 == "End" && hash2 == "End")
                                    {
                                        WriteStartupLog("Licencja upłynęła");
                                        //licencja upływa
                                        rkMireMex.Close();

                                        if (!silent)
                                            Komunikaty.ShowError(Lang.GetMsg("LicencjaWygasla", TrialSize));

                                        return false;
                                    }
                                    else
                                    {
                                        WriteStartupLog("Próba manipulowania licencją");
                                        //potencjalna próba manipulowania licencja
                                        rkMireMex.Close();

                                        if (!silent)
                                            Komunikaty.ShowError(Lang.GetMsg("WykrytoProbeManipulowaniaLicencja"));

                                        return false;
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Reached when Hash1 or Hash2 does not exist in the key.
                            WriteStartupLog("Wartości hashy są nullowe - potencjalna próba manipulowania licencją");
                            //potencjalna próba manipulowania licencja
                            rkMireMex.Close();

                            if (!silent)
                                Komunikaty.ShowError(Lang.GetMsg("WykrytoProbeManipulowaniaLicencja"));

                            return false;
                        }
                        // Closes the key on the paths that return true: the first run and a trial
                        // still within its limit.
                        rkMireMex.Close();
                    }
                    else
                    {
                        WriteStartupLog("Stwierdzono, że rkMireMex == null, nie udało się otworzyć klucza z prawami do zapisu");
                        //rejestr nie istnieje - w sytuacji kiedy używany jest excel jako nie admin
                        if (!silent)
                            Komunikaty.ShowError(Lang.GetMsg("WykrytoProbeManipulowaniaLicencja"));

                        return false;
                    }
                }
                catch (Exception ex)
                {
                    // The exception text goes to the startup log and the application log, and the
                    // result is false, so the licence gate treats an error as a failed check.
                    WriteStartupLog("Wyjątek w metodzie Trial(): " + ex);
                    Log.Add(this.GetType(), LogObjects.Kategoria.Warning, "Wystąpił błąd podczas weryfikacji kluczy Trial.", ex);
                    return false;
                }
            }
            else
                WriteStartupLog("Wykryto licencję bezterminową");

            return true;
        }

        #region pomocnicze - rejestracja uruchomienia/wyłączenia Xelfina
        /// <summary>
        /// Runs on a background thread at startup and then from the daily timer. It reports a start
        /// by running Registry.exe from the install folder, hidden, and waits for it to exit. The
        /// variable holds the Excel version year despite its name; for example, Excel2010 gives
        /// arguments "/rejestracjauruchomienia &lt;key&gt; "&lt;computer id&gt;" 2010". Types not
        /// listed keep 0.
        /// </summary>
        private void RejestrujWlaczenieXelfina(ExcelConnector.ExcelConnector.ConnectorType connectorType)
        {
            try
            {
                int? wersjaSzesnastkowaExcela = 0;
                switch (connectorType)
                {
                    case ExcelConnector.ExcelConnector.ConnectorType.Excel2003:
                        wersjaSzesnastkowaExcela = 2003;
                        break;
                    case ExcelConnector.ExcelConnector.ConnectorType.Excel2007:
                        wersjaSzesnastkowaExcela = 2007;
                        break;
                    case ExcelConnector.ExcelConnector.ConnectorType.Excel2010:
                        wersjaSzesnastkowaExcela = 2010;
                        break;
                    case ExcelConnector.ExcelConnector.ConnectorType.Excel2013:
                        wersjaSzesnastkowaExcela = 2013;
                        break;
                    case ExcelConnector.ExcelConnector.ConnectorType.Excel2016:
                        wersjaSzesnastkowaExcela = 2016;
                        break;
                }

                // The computer id is quoted because GetUniqueComputerName returns text with
                // spaces, commas and parentheses.
                string arguments = string.Format("/rejestracjauruchomienia {0} \"{1}\" {2}", global::Licencja.MenadzerLicencji.Instance.Licencja.KluczRejestracyjny, GetUniqueComputerName(), wersjaSzesnastkowaExcela);
                ProcessStartInfo rejestracjaRunInfo = new ProcessStartInfo(Sciezki.InstallPath + "Registry.exe", arguments);

                rejestracjaRunInfo.CreateNoWindow = true;
                rejestracjaRunInfo.WindowStyle = ProcessWindowStyle.Hidden;
                Process rejProcess = Process.Start(rejestracjaRunInfo);
                // Waiting keeps this thread alive until the report finishes. Failures, including a
                // missing Registry.exe, only reach the startup log.
                rejProcess.WaitForExit();
            }
            catch (Exception ex)
            {
                this.WriteStartupLog("Rejestracja w WebService zakończyła się wyjątkiem: " + ex.ToString());
            }
        }

        /// <summary>
        /// Counterpart of the start report, using /rejestracjawylaczenia. OnDisconnection calls it
        /// on a thread and joins it, so Excel shutdown waits for this process to exit.
        /// </summary>
        private void RejestrujWylaczenieXelfina(ExcelConnector.ExcelConnector.ConnectorType connectorType)
        {
            try
            {
                int? wersjaSzesnastkowaExcela = 0;
                switch (connectorType)
                {
                    case ExcelConnector.ExcelConnector.ConnectorType.Excel2003:
                        wersjaSzesnastkowaExcela = 2003;
                        break;
                    case ExcelConnector.ExcelConnector.ConnectorType.Excel2007:
                        wersjaSzesnastkowaExcela = 2007;
                        break;
                    case ExcelConnector.ExcelConnector.ConnectorType.Excel2010:
                        wersjaSzesnastkowaExcela = 2010;
                        break;
                    case ExcelConnector.ExcelConnector.ConnectorType.Excel2013:
                        wersjaSzesnastkowaExcela = 2013;
                        break;
                    case ExcelConnector.ExcelConnector.ConnectorType.Excel2016:
                        wersjaSzesnastkowaExcela = 2016;
                        break;
                }

                string arguments = string.Format("/rejestracjawylaczenia {0} \"{1}\" {2}", global::Licencja.MenadzerLicencji.Instance.Licencja.KluczRejestracyjny, GetUniqueComputerName(), wersjaSzesnastkowaExcela);
                ProcessStartInfo rejestracjaRunInfo = new ProcessStartInfo(Sciezki.InstallPath + "Registry.exe", arguments);

                rejestracjaRunInfo.CreateNoWindow = true;
                rejestracjaRunInfo.WindowStyle = ProcessWindowStyle.Hidden;
                Process rejProcess = Process.Start(rejestracjaRunInfo);
                rejProcess.WaitForExit();
            }
            catch (Exception ex)
            {
                this.WriteStartupLog("Rejestracja w WebService zakończyła się wyjątkiem: " + ex.ToString());
            }
        }

        /// <summary>
        /// Runs on its own thread started by OnConnection. When the web service reports an update,
        /// the user is asked. On Yes, Aktualizator.exe starts from the install folder and Excel is
        /// closed through the connector. Every exception outside the inner block is swallowed.
        /// </summary>
        private void SprawdzDostepnoscAktualizacji()
        {
            try
            {
                if (Managers.MenadzerWebService.Instance.SprawdzDostepnoscAktualizacji())
                {
                    Dialogs.CzyPobracAktualizacje cpa = new Dialogs.CzyPobracAktualizacje();
                    if (cpa.ShowDialog() == DialogResult.Yes)
                    {
                        try
                        {
                            Process.Start(Sciezki.InstallPath + "Aktualizator.exe");
                            Connector.CloseApp();
                        }
                        catch (Exception ex)
                        {
                            Komunikaty.ShowError(Lang.GetMsg("NieUdaloSieUruchomienieAktualizatora"), ex);
                        }
                    }
                }
            }
            catch { }
        }

        private string GetUniqueComputerName()
        {
            // Generowanie wartości identyfikującej komputer
            // Zawiera nazwę komputera, nazwę użytkownika, domenę użytkownika oraz adres fizyczny karty pierwszego podłączonego interfejsu
            List<string> path = new List<string>();
            try { path.Add(Environment.UserDomainName + @"\" + Environment.UserName + " (" + Environment.MachineName + ")"); } catch { }
            try
            {
                NetworkInterface[] networkInterfaces = NetworkInterface.GetAllNetworkInterfaces();
                foreach (NetworkInterface networkInterface in networkInterfaces)
                {
                    if (networkInterface.OperationalStatus == OperationalStatus.Up)
                    {
                        path.Add(networkInterface.GetPhysicalAddress().ToString());
                        break;
                    }
                }
            }
            catch { }
            if (path.Count == 0) path.Add("Unknown");
            return String.Join(", ", path.ToArray());
        }

        #endregion
        #endregion

        #region Ribbon

        /// <summary>
        /// Office passes the ribbon object to this callback. Keeping it lets RibbonRefresh
        /// invalidate the ribbon later.
        /// </summary>
        public void RibbonLoad(object ribbon)
        {
            _ribbon = ribbon;
        }

        /// <summary>
        /// Ribbon onAction dispatcher keyed by control id. Several ids share one handler; for
        /// example, menuButtonArchitekt and menuButtonModele both open model creation, and
        /// menuPomoc and menuButtonPomoc both open help. An id with no case shows a localised error
        /// naming it. A control that is not an IRibbonControl fails the cast, and that error is
        /// logged.
        /// </summary>
        public void RibbonButtonClick(object control)
        {
            try
            {
                IRibbonControl rControl = (IRibbonControl)control;
                switch (rControl.Id)
                {
                    case "menuButtonArchitekt": MenuItemClick_TworzenieModelu(); break;
                    case "menuButtonAsystent": MenuItemClick_Asystent(); break;
                    case "menuButtonAsystentImportu": MenuItemClick_AsystentImportu(); break;
                    case "menuButtonAsystentImportuFK": MenuItemClick_AsystentImportu_FK(); break;
                    case "menuButtonFormatkaAsystentaImportu": MenuItemClick_FormatkaAsystentaImportu(); break;
                    case "menuButtonAsystentImportuj": MenuItemClick_AsystentImportuj(); break;
                    case "menuButtonDodajZrodloAccess": MenuItemClick_DodajZrodloAccess(); break;
                    case "menuButtonDodajZrodloAs": MenuItemClick_ZrodlaAs(); break;
                    case "menuButtonDodajZrodloCub": MenuItemClick_DodajZrodloCub(); break;
                    case "menuButtonDodajZrodloDbf": MenuItemClick_DodajZrodloDbf(); break;
                    case "menuButtonDodajZrodloModel": MenuItemClick_DodajZrodloModel(); break;
                    case "menuButtonDodajZrodloSql": MenuItemClick_DodajZrodloSql(); break;
                    case "menuButtonFiltryArkusz": MenuItemClick_FiltryArkusz(); break;
                    case "menuButtonFiltryBelka": MenuItemClick_FiltryBelka(); break;
                    case "menuButtonFunkcjaElement": MenuItemClick_FunkcjaElement(); break;
                    case "menuButtonFunkcjaFk": MenuItemClick_FunkcjaFk(); break;
                    case "menuButtonFunkcjaFkd": MenuItemClick_FunkcjaFkd(); break;
                    case "menuButtonFunkcjaLink": MenuItemClick_FunkcjaLink(); break;
                    case "menuButtonFunkcjaMiaraX": MenuItemClick_FunkcjaMiara("X"); break;
                    case "menuButtonFunkcjaMiaraD": MenuItemClick_FunkcjaMiara("D"); break;
                    case "menuButtonFunkcjaMiaraE": MenuItemClick_FunkcjaMiara("E"); break;
                    case "menuButtonFunkcjaMiara": MenuItemClick_FunkcjaMiara(""); break;
                    case "menuButtonFunkcjaXFiltr": MenuItemClick_FunkcjaXFiltr(); break;
                    case "menuButtonFunkcjaZMiara": MenuItemClick_FunkcjaZMiara(); break;
                    case "menuButtonFunkcjaOMiara": MenuItemClick_FunkcjaOMiara(); break;
                    case "menuButtonKasujParametry": MenuItemClick_KasujParametry(); break;
                    case "menuButtonKonfig": this.MenuItemClick_Konfiguracja(); break;
                    case "menuButtonKonsolidacja": MenuItemClick_Konsolidacja(); break;
                    case "menuButtonKonsolidacjaNowa": MenuItemClick_KonsolidacjaNowa(); break;
                    case "menuButtonKonsolidacjaOtworz": MenuItemClick_KonsolidacjaOtworz(); break;
                    case "menuButtonKonsolidacjaZamknij": MenuItemClick_KonsolidacjaZamknij(); break;
                    case "menuButtonKonsolidacjaZapisz": MenuItemClick_KonsolidacjaZapisz(); break;
                    case "menuButtonKonsolidacjaZapiszJako": MenuItemClick_KonsolidacjaZapiszJako(); break;
                    case "menuButtonKreatorRaportow": MenuItemClick_KreatorRaportow(); break;
                    case "menuButtonKreatorRaportowWstawTabele": MenuItemClick_KreatorRaportowWstawTabele(); break;
                    case "menuButtonKreatorRaportowZmienTabeleNaPlan": MenuItemClick_KreatorRaportowZmienTabeleNaPlan(); break;
                    case "menuButtonKreatorRaportowZmienTabeleNaRaport": MenuItemClick_KreatorRaportowZmienTabeleNaRaport(); break;
                    case "menuButtonKreatorRaportowZmienTabeleNaRaportZMIARA": MenuItemClick_KreatorRaportowZmienTabeleNaRaportZMIARA(); break;
                    case "menuButtonLacza": MenuItemClick_Lacza(); break;
                    case "menuButtonMapowanie": MenuItemClick_MapowanieModelu(); break;
                    case "menuButtonMapowanieDynamiczne": MenuItemClick_MapowanieDynamiczneModelu(); break;
                    case "menuButtonArchitektWymiarowWspolnych": MenuItemClick_ArchitektWymiarowWspolnych(); break;
                    case "menuButtonModele": MenuItemClick_TworzenieModelu(); break;
                    case "menuButtonOProgramie": MenuItemClick_OProgramie(); break;
                    case "menuButtonOknoKomunikatow": MenuItemClick_OknoKomunikatow(); break;
                    case "menuButtonOpcje": MenuItemClick_Opcje(); break;
                    case "menuButtonPobierzDane": MenuItemClick_PobranieDanych(Dialogs.OdczytywanieDanych.RodzajOdczytywaniaDanych.OdczytajAktywnySkoroszyt); break;
                    case "menuButtonPobierzDane_Model": MenuItemClick_PobranieDanych(Dialogs.OdczytywanieDanych.RodzajOdczytywaniaDanych.OdczytajJedenModel); break;
                    case "menuButtonPobierzDane_Pliki": MenuItemClick_PobranieDanych(Dialogs.OdczytywanieDanych.RodzajOdczytywaniaDanych.OdczytajWszystkieOtwarteSkoroszyty); break;
                    case "menuButtonPobierzDane_Skoroszyt": MenuItemClick_PobranieDanych(Dialogs.OdczytywanieDanych.RodzajOdczytywaniaDanych.OdczytajAktywnySkoroszyt); break;
                    case "menuPomoc": MenuItemClick_Pomoc(); break;
                    case "menuButtonPomoc": MenuItemClick_Pomoc(); break;
                    case "menuButtonPrzewodnik": MenuItemClick_Przewodnik(); break;
                    case "menuButtonProcesowanieKostki": MenuItemClick_ProcesowanieKostki(); break;
                    case "menuButtonProcesowanieKostki_Model": MenuItemClick_ProcesowanieKostki_Model(); break;
                    case "menuButtonProcesowanieKostki_Skoroszyt": MenuItemClick_ProcesowanieKostki_Skoroszyt(); break;
                    // This id calls the recalculation singleton directly instead of going through
                    // a MenuItemClick_ handler.
                    case "menuButtonPrzeliczBufor": Ixdavel.Przeliczanie.Instance.PrzeliczBufor(); break;
                    case "menuButtonPrzeliczOdswiez": MenuItemClick_PrzeliczOdswiez(); break;
                    case "menuButtonPrzeliczOdswiezArkusz": MenuItemClick_PrzeliczOdswiezArkusz(); break;
                    case "menuButtonPrzeliczOdswiezSkoroszyt": MenuItemClick_PrzeliczOdswiezSkoroszyt(); break;
                    case "menuButtonPrzeliczOdswiezWszystko": MenuItemClick_PrzeliczOdswiezWszystko(); break;
                    case "menuButtonPublikuj": MenuItemClick_Publikuj(); break;
                    case "menuButtonWlasciwosciSkoroszytu": MenuItemClick_WlasciwosciSkoroszytu(); break;
                    case "menuButtonWtyczki": MenuItemClick_Wtyczki(); break;
                    case "menuButtonWyczyscBufor": MenuItemClick_WyczyscBufor(); break;
                    case "menuButtonWyczyscBuforZapytan": MenuItemClick_WyczyscBufor(); break;
                    case "menuButtonWyczyscBuforSchematowKostek": MenuItemClick_WyczyscBuforSchematowKostek(); break;
                    case "menuButtonWyczyscBuforExcela": MenuItemClick_WyczyscBuforExcela(); break;
                    case "menuButtonWyswietlZrodla": MenuItemClick_WyswietlZrodla(); break;
                    case "menuButtonZapisz": MenuItemClick_ZapisywanieDanych(Dialogs.ZapisywanieDanych.RodzajZapisywaniaDanych.ZapiszAktywnyArkusz); break;
                    case "menuButtonZapisz_Arkusz": MenuItemClick_ZapisywanieDanych(Dialogs.ZapisywanieDanych.RodzajZapisywaniaDanych.ZapiszAktywnyArkusz); break;
                    case "menuButtonZapisz_Pliki": MenuItemClick_ZapisywanieDanych(Dialogs.ZapisywanieDanych.RodzajZapisywaniaDanych.ZapiszWszystkieOtwarteSkoroszyty); break;
                    case "menuButtonZapisz_Skoroszyt": MenuItemClick_ZapisywanieDanych(Dialogs.ZapisywanieDanych.RodzajZapisywaniaDanych.ZapiszAktywnySkoroszyt); break;
                    case "menuButtonZarejestruj": MenuItemClick_Zarejestruj(); break;
                    case "menuButtonZrodla": MenuItemClick_Zrodla(); break;
                    case "menuButtonZrodlaDodajSerwerAccess": MenuItemClick_DodajSerwerAccess(); break;
                    case "menuButtonZrodlaDodajSerwerMsSql": MenuItemClick_DodajSerwerMsSql(); break;
                    default:
                        // Lang.GetMsg receives the control id, so the message names the unknown
                        // id.
                        Komunikaty.ShowError(Lang.GetMsg("BladRibbonaBledneZdarzenie", rControl.Id));
                        break;
                }
            }
            catch (Exception ex)
            {
                Log.Add(this.GetType(), LogObjects.Kategoria.Error, "Wystąpił błąd podczas wywołania metody RibbonButtonClick.", ex);
            }
        }

        /// <summary>
        /// Ribbon getImage callback. It turns an embedded resource bitmap into the picture object
        /// Office expects, using WService.ImageConverter.ImageToIpicture. An id with no case shows
        /// a localised error and returns null, so each such control shows an error when its image
        /// is requested.
        /// </summary>
        public object RibbonButtonImage(object control)
        {
            try
            {
                IRibbonControl rControl = (IRibbonControl)control;
                switch (rControl.Id)
                {
                    case "menuButtonFormatkaAsystentaImportu": return WService.ImageConverter.ImageToIpicture(MireMex.Properties.Resources.ikona_formatka_asystenta_importu_mala);
                    case "menuButtonKonsolidacjaNowa": return WService.ImageConverter.ImageToIpicture(MireMex.Properties.Resources.ikona_konsolidacja_nowa);
                    case "menuButtonKonsolidacjaOtworz": return WService.ImageConverter.ImageToIpicture(MireMex.Properties.Resources.ikona_konsolidacja_otworz);
                    case "menuButtonKonsolidacjaZamknij": return WService.ImageConverter.ImageToIpicture(MireMex.Properties.Resources.ikona_konsolidacja_zamknij);
                    case "menuButtonKonsolidacjaZapisz": return WService.ImageConverter.ImageToIpicture(MireMex.Properties.Resources.ikona_konsolidacja_zapisz);
                    case "menuButtonKonsolidacjaZapiszJako": return WService.ImageConverter.ImageToIpicture(MireMex.Properties.Resources.ikona_konsolidacja_zapisz_jako);
                    case "menuButtonMapowanie": return WService.ImageConverter.ImageToIpicture(MireMex.Properties.Resources.mapowanie_male);
                    case "menuButtonMapowanieDynamiczne": return WService.ImageConverter.ImageToIpicture(MireMex.Properties.Resources.mapowanie_male);
                    case "menuButtonArchitektWymiarowWspolnych": return WService.ImageConverter.ImageToIpicture(MireMex.Properties.Resources.architekt_wymiarow_wspolnych);
                    case "menuButtonWyczyscBufor": return WService.ImageConverter.ImageToIpicture(MireMex.Properties.Resources.ikona_wyczysc_bufor_mala);
                    case "menuButtonWyczyscBuforSchematowKostek": return WService.ImageConverter.ImageToIpicture(MireMex.Properties.Resources.ikona_wyczysc_bufor_schematow_kostek);
                    case "menuButtonWyczyscBuforExcela": return WService.ImageConverter.ImageToIpicture(MireMex.Properties.Resources.ikona_wyczysc_bufor_excel);
                    case "menuButtonWyczyscBuforZapytan": return WService.ImageConverter.ImageToIpicture(MireMex.Properties.Resources.ikona_wyczysc_bufor);
                    case "menuButtonAsystentImportuj": return WService.ImageConverter.ImageToIpicture(MireMex.Properties.Resources.ikona_importuj);
                    case "menuButtonAsystentImportuFK": return WService.ImageConverter.ImageToIpicture(MireMex.Properties.Resources.fk_import_danych);
                    case "menuButtonDodajZrodloAccess": return WService.ImageConverter.ImageToIpicture(MireMex.Properties.Resources.ikona_menu_dodawanie_zrodla_baza_access);
                    case "menuButtonDodajZrodloAs": return WService.ImageConverter.ImageToIpicture(MireMex.Properties.Resources.ikona_menu_dodawanie_zrodla_kostka_as);
                    case "menuButtonDodajZrodloCub": return WService.ImageConverter.ImageToIpicture(MireMex.Properties.Resources.ikona_menu_dodawanie_zrodla_kostka_lokalna);
                    case "menuButtonDodajZrodloModel": return WService.ImageConverter.ImageToIpicture(MireMex.Properties.Resources.ikona_menu_dodawanie_zrodla_model);
                    case "menuButtonDodajZrodloSql": return WService.ImageConverter.ImageToIpicture(MireMex.Properties.Resources.ikona_menu_dodawanie_zrodla_baza_mssql);
                    case "menuFiltry": return WService.ImageConverter.ImageToIpicture(MireMex.Properties.Resources.ikona_menu_filtry);
                    case "menuButtonFiltry": return WService.ImageConverter.ImageToIpicture(MireMex.Properties.Resources.filtr_menu);
                    case "menuButtonFiltryBelka": return WService.ImageConverter.ImageToIpicture(MireMex.Properties.Resources.ikona_menu_filtry);
                    case "menuButtonKonfig": return WService.ImageConverter.ImageToIpicture(MireMex.Properties.Resources.ikona_menu_konfiguracja);
                    case "menuButtonKreatorRaportow": return WService.ImageConverter.ImageToIpicture(MireMex.Properties.Resources.ikona_menu_pivottable);
                    case "menuButtonKreatorRaportowWstawTabele": return WService.ImageConverter.ImageToIpicture(MireMex.Properties.Resources.ikona_menu_pivottable);
                    case "menuButtonModele": return WService.ImageConverter.ImageToIpicture(MireMex.Properties.Resources.ikona_menu_modele);
                    case "menuButtonOProgramie": return WService.ImageConverter.ImageToIpicture(MireMex.Properties.Resources.ikona_menu_oprogramie);
                    case "menuButtonPobierzDane": return WService.ImageConverter.ImageToIpicture(MireMex.Properties.Resources.ikona_odczytaj_skoroszyt);
                    case "menuButtonPobierzDane_Model": return WService.ImageConverter.ImageToIpicture(MireMex.Properties.Resources.ikona_odczytaj_arkusz);
                    case "menuButtonPobierzDane_Pliki": return WService.ImageConverter.ImageToIpicture(MireMex.Properties.Resources.ikona_odczytaj_pliki);
                    case "menuButtonPobierzDane_Skoroszyt": return WService.ImageConverter.ImageToIpicture(MireMex.Properties.Resources.ikona_odczytaj_skoroszyt);
                    case "menuPomoc": return WService.ImageConverter.ImageToIpicture(MireMex.Properties.Resources.ikona_menu_pomoc);
                    case "menuButtonPomoc": return WService.ImageConverter.ImageToIpicture(MireMex.Properties.Resources.ikona_menu_pomoc);
                    case "menuButtonPrzewodnik": return WService.ImageConverter.ImageToIpicture(MireMex.Properties.Resources.przewodnik_ikona_mala);
                    case "menuButtonProcesowanieKostki": return WService.ImageConverter.ImageToIpicture(MireMex.Properties.Resources.ikona_menu_procesowanie_kostki2);
                    case "menuButtonProcesowanieKostki_Model": return WService.ImageConverter.ImageToIpicture(MireMex.Properties.Resources.ikona_menu_procesowanie_kostki_modeli);
                    case "menuButtonProcesowanieKostki_Skoroszyt": return WService.ImageConverter.ImageToIpicture(MireMex.Properties.Resources.ikona_menu_procesowanie_kostki_skoroszytu);
                    case "menuButtonPrzeliczOdswiez": return WService.ImageConverter.ImageToIpicture(MireMex.Properties.Resources.ikona_przelicz_odswiez_arkusz);
                    case "menuButtonPrzeliczOdswiezArkusz": return WService.ImageConverter.ImageToIpicture(MireMex.Properties.Resources.ikona_przelicz_odswiez_arkusz);
                    case "menuButtonPrzeliczOdswiezSkoroszyt": return WService.ImageConverter.ImageToIpicture(MireMex.Properties.Resources.ikona_przelicz_odswiez_skoroszyt);
                    case "menuButtonPrzeliczOdswiezWszystko": return WService.ImageConverter.ImageToIpicture(MireMex.Properties.Resources.ikona_przelicz_odswiez_wszystko);
                    case "menuButtonPublikuj": return WService.ImageConverter.ImageToIpicture(MireMex.Properties.Resources.ikona_menu_publikuj);
                    case "menuButtonWlasciwosciSkoroszytu": return WService.ImageConverter.ImageToIpicture(MireMex.Properties.Resources.ikona_menu_wlasciwosci_skoroszytu);
                    case "menuButtonWtyczki": return WService.ImageConverter.ImageToIpicture(MireMex.Properties.Resources.wtyczka_duza);
                    case "menuButtonWyswietlZrodla": return WService.ImageConverter.ImageToIpicture(MireMex.Properties.Resources.ikona_menu_dodawanie_zrodla);
                    case "menuButtonZapisz": return WService.ImageConverter.ImageToIpicture(MireMex.Properties.Resources.ikona_menu_zapisywanie);
                    case "menuButtonZapisz_Arkusz": return WService.ImageConverter.ImageToIpicture(MireMex.Properties.Resources.ikona_zapisz_arkusz);
                    case "menuButtonZapisz_Pliki": return WService.ImageConverter.ImageToIpicture(MireMex.Properties.Resources.ikona_zapisz_pliki);
                    case "menuButtonZapisz_Skoroszyt": return WService.ImageConverter.ImageToIpicture(MireMex.Properties.Resources.ikona_zapisz_skoroszyt);
                    case "menuButtonZarejestruj": return WService.ImageConverter.ImageToIpicture(MireMex.Properties.Resources.zarejestruj);
                    case "menuButtonZrodla": return WService.ImageConverter.ImageToIpicture(MireMex.Properties.Resources.ikona_menu_dodawanie_zrodla);
                    case "menuButtonZrodlaDodajSerwerAccess": return WService.ImageConverter.ImageToIpicture(MireMex.Properties.Resources.serwer_swiata_zmiennych_access);
                    case "menuButtonZrodlaDodajSerwerMsSql": return WService.ImageConverter.ImageToIpicture(MireMex.Properties.Resources.serwer_swiata_zmiennych_mssql);
                    default:
                        Komunikaty.ShowError(Lang.GetMsg("BladRibbonaBlednaIkona", rControl.Id));
                        return null;
                }
            }
            catch (Exception ex)
            {
                Log.Add(this.GetType(), LogObjects.Kategoria.Error, "Wystąpił błąd podczas wywołania metody RibbonButtonImage.", ex);
            }

            return null;
        }

        /// <summary>
        /// Group visibility follows registration. MenuZarejestrujGroup is visible only while the
        /// program is not registered, and every other group only once it is. An unregistered
        /// install therefore shows just the registration group.
        /// </summary>
        public bool RibbonGroupVisible(object control)
        {
            try
            {
                IRibbonControl rControl = (IRibbonControl)control;
                switch (rControl.Id)
                {
                    case "MenuZarejestrujGroup": return !global::Licencja.MenadzerLicencji.Instance.Licencja.ProgramZarejestrowany;
                    default: return global::Licencja.MenadzerLicencji.Instance.Licencja.ProgramZarejestrowany;
                }
            }
            catch (Exception ex)
            {
                Log.Add(this.GetType(), LogObjects.Kategoria.Error, "Wystąpił błąd podczas wywołania metody RibbonGroupVisible.", ex);
            }

            // Reached only after an exception, and it uses the same rule as the default case.
            return global::Licencja.MenadzerLicencji.Instance.Licencja.ProgramZarejestrowany;
        }

        /// <summary>
        /// Ribbon getEnabled callback. Workbook-dependent commands are enabled only when Excel
        /// reports an active workbook that is neither null nor Missing.Value. Office asks again
        /// only after the ribbon is invalidated, so state changes become visible through
        /// RibbonRefresh.
        /// </summary>
        public bool RibbonControlEnabled(object control)
        {
            try
            {
                // With no connector this throws, and the catch below enables the control anyway.
                object workbook = Connector.GetActiveWorkBook();
                bool aktywnyZapis = workbook != null && workbook != System.Reflection.Missing.Value;

                IRibbonControl rControl = (IRibbonControl)control;
                switch (rControl.Id)
                {
                    //częste akcje
                    case "menuButtonZarejestruj":
                        return true;

                    //akcje xellfina
                    case "menuButtonPrzeliczSplit":
                        // The recalculation split button is also disabled while a recalculation is
                        // in progress.
                        if (Serwery.MenadzerPolaczen.Instance.TrwaPrzeliczanie)
                            return false;
                        else
                            return aktywnyZapis;
                    case "menuButtonWlasciwosciSkoroszytu":
                        return aktywnyZapis;
                    case "menuButtonZapiszSplit":
                        return aktywnyZapis;
                    case "menuButtonPobierzDaneSplit":
                        return aktywnyZapis;
                    case "menuButtonProcesowanieKostki_Skoroszyt":
                    case "menuButtonTabelaPrzestawnaSplit":
                    case "menuFiltry":
                        return aktywnyZapis;
                    case "menuButtonPublikuj":
                        return aktywnyZapis;
                    //funkcje Excela
                    case "menuButtonFunkcjaElement":
                        return aktywnyZapis;
                    //funkcje ixdavel
                    case "menuButtonFunkcjaFk":
                    case "menuButtonFunkcjaFkd":
                    case "menuButtonFunkcjaLink":
                    case "menuButtonFunkcjaMiaraX":
                    case "menuButtonFunkcjaMiaraD":
                    case "menuButtonFunkcjaMiaraE":
                    case "menuButtonFunkcjaMiara":
                    case "menuButtonFunkcjaXFiltr":
                    case "menuButtonFunkcjaZMiara":
                    case "menuButtonFunkcjaOMiara":
                        return aktywnyZapis;
                    default:
                        // Ids without a case, including menuButtonZarejestruj above, are always
                        // enabled.
                        return true;
                }
            }
            catch (Exception ex)
            {
                Log.Add(this.GetType(), LogObjects.Kategoria.Error, "Wystąpił błąd podczas wywołania metody RibbonControlEnabled.", ex);
            }

            return true;
        }

        /// <summary>
        /// Returning null gives Office no label from code for any control.
        /// </summary>
        public string RibbonControlLabel(object control)
        {
            return null;
        }

        /// <summary>
        /// Combo box getText callback for the working-mode and error-display combos. Other ids, and
        /// exceptions, return null.
        /// </summary>
        public string RibbonComboBoxGetText(object control)
        {
            try
            {
                IRibbonControl rControl = (IRibbonControl)control;
                switch (rControl.Id)
                {
                    case "menuComboBoxTrybPracy":
                        return ComboBoxClick_TrybPracyGetText(control);
                    case "menuComboBoxOpisBledu":
                        return ComboBoxClick_OpisBleduGetText(control);
                }
            }
            catch (Exception ex)
            {
                Log.Add(this.GetType(), LogObjects.Kategoria.Error, "Wystąpił błąd podczas wywołania metody RibbonComboBoxGetText.", ex);
            }

            return null;
        }

        /// <summary>
        /// Combo box onChange callback. Office passes the chosen text, which the handlers match
        /// against the localised labels.
        /// </summary>
        public void RibbonComboBoxSelectItem(object control, string text)
        {
            try
            {
                IRibbonControl rControl = (IRibbonControl)control;
                switch (rControl.Id)
                {
                    case "menuComboBoxTrybPracy":
                        ComboBoxClick_TrybPracySelectItem(control, text);
                        break;
                    case "menuComboBoxOpisBledu":
                        ComboBoxClick_OpisBleduSelectItem(control, text);
                        break;
                }
            }
            catch (Exception ex)
            {
                Log.Add(this.GetType(), LogObjects.Kategoria.Error, "Wystąpił błąd podczas wywołania metody RibbonComboBoxSelectItem.", ex);
            }
        }

        /// <summary>
        /// Static so any code can force Office to re-query every ribbon callback, such as
        /// getEnabled and getVisible, through IRibbonUI.Invalidate. Before RibbonLoad has run it
        /// does nothing.
        /// </summary>
        public static void RibbonRefresh()
        {
            try
            {
                if (_ribbon != null)
                {
                    IRibbonUI ribbonInstance = (IRibbonUI)_ribbon;
                    ribbonInstance.Invalidate();
                }
            }
            catch (Exception ex)
            {
                Log.Add(typeof(ModulStartowy), LogObjects.Kategoria.Error, "Wystąpił błąd podczas odświeżania ribbona.", ex);
            }
        }

        /// <summary>
        /// Plugin button images are found by control id. When a plugin's ribbon.xml uses ids such
        /// as "wtyczka_{uniqueID}_logo", GetCustomUI replaces the placeholder. The regex then
        /// splits, for example, "wtyczka_abc123_logo" into plugin "abc123" and image "logo", loaded
        /// from &lt;KatalogDLL&gt;\Ribbon\logo.png.
        /// </summary>
        public object Ribbon_Wtyczka_GetImage(object control)
        {
            string uniqueId = "";
            string imageName = "";
            try
            {
                IRibbonControl rControl = (IRibbonControl)control;

                // Both parts may contain only letters and digits, and the match is not anchored,
                // so the first matching part of the id is used.
                System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(@"wtyczka_([a-zA-Z0-9]+)_([a-zA-Z0-9]+)");
                System.Text.RegularExpressions.Match match = regex.Match(rControl.Id);
                if (match.Success)
                {
                    uniqueId = match.Groups[1].Value;
                    imageName = match.Groups[2].Value;
                    // An unknown plugin or a missing PNG falls through and returns null.
                    if (Plugins.MenadzerWtyczek.Instance.ListaWtyczek.ContainsKey(uniqueId))
                    {
                        string sciezkaArchiwum = Plugins.MenadzerWtyczek.Instance.ListaWtyczek[uniqueId].KatalogDLL;
                        if (File.Exists(sciezkaArchiwum + @"\Ribbon\" + imageName + @".png"))
                        {
                            Bitmap bitmapa = new Bitmap(sciezkaArchiwum + @"\Ribbon\" + imageName + @".png");
                            return WService.ImageConverter.ImageToIpicture(bitmapa);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Add(this.GetType(), LogObjects.Kategoria.Error, "Wystąpił błąd podczas pobierania obrazka z wtyczki. uniqueId = " + uniqueId + ", imageName = " + imageName, ex);
            }
            return null;
        }

        /// <summary>
        /// Uses the same id pattern as Ribbon_Wtyczka_GetImage, with the second part read as an
        /// action name. The action goes to the plugin's instance by calling a method named
        /// RibbonAction through reflection, so the plugin type needs no shared interface, only a
        /// public RibbonAction(string).
        /// </summary>
        public void Ribbon_Wtyczka_OnAction(object control)
        {
            string uniqueId = "";
            string actionName = "";
            try
            {
                IRibbonControl rControl = (IRibbonControl)control;

                System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(@"wtyczka_([a-zA-Z0-9]+)_([a-zA-Z0-9]+)");
                System.Text.RegularExpressions.Match match = regex.Match(rControl.Id);
                if (match.Success)
                {
                    uniqueId = match.Groups[1].Value;
                    actionName = match.Groups[2].Value;
                    if (Plugins.MenadzerWtyczek.Instance.ListaWtyczek.ContainsKey(uniqueId))
                    {
                        Plugins.WtyczkaInfo tPluginInfo = Plugins.MenadzerWtyczek.Instance.ListaWtyczek[uniqueId];
                        // Plugins without a loaded instance ignore the click. A missing
                        // RibbonAction method throws, and the exception is logged below.
                        if (tPluginInfo.Instance != null)
                            tPluginInfo.Instance.GetType().InvokeMember("RibbonAction", System.Reflection.BindingFlags.InvokeMethod, null, tPluginInfo.Instance, new object[] { actionName });
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Add(this.GetType(), LogObjects.Kategoria.Error, "Wystąpił błąd podczas przekazywania polecenia do wtyczki. uniqueId = " + uniqueId + ", actionName = " + actionName, ex);
            }
        }

        /// <summary>
        /// Office calls this to get the ribbon XML. The base XML depends on language and licence
        /// kind: a file "Ribbon" + suffix + "_" + kind + ".xml" in the install folder overrides the
        /// embedded resource. For English and XAE that is Ribbon_en_XAE.xml; Polish uses no suffix.
        /// Plugin fragments and markers are then merged in. Every exception is swallowed, and the
        /// text built so far, possibly null, is returned.
        /// </summary>
        public string GetCustomUI(string ribbonID)
        {
            string retVal = null;
            string lang;
            switch (MenadzerKonfiguracji.Instance.Consts.Jezyk)
            {
                case MenadzerJezykow.Lang.de:
                    lang = "_de";
                    break;
                case MenadzerJezykow.Lang.en:
                    lang = "_en";
                    break;
                case MenadzerJezykow.Lang.pl:
                default:
                    lang = "";
                    break;
            }
            try
            {
                // Without a connector no base XML is chosen, and the later placeholder steps are
                // skipped because retVal stays null.
                if (_connector != null)
                {
                    // A licence kind not listed in this switch also leaves retVal null.
                    switch (Licencja.MenadzerLicencji.Instance.Licencja.RodzajLicencji)
                    {
                        case Licencja.Rodzaj.XAB:
                            if (File.Exists(Sciezki.InstallPath + "Ribbon" + lang + "_XAB.xml"))
                                retVal = System.IO.File.ReadAllText(Sciezki.InstallPath + "Ribbon" + lang + "_XAB.xml");
                            else
                            {
                                switch (MenadzerKonfiguracji.Instance.Consts.Jezyk)
                                {
                                    case MenadzerJezykow.Lang.de:
                                        retVal = MireMex.Properties.Resources.Ribbon_de_XAB;
                                        break;
                                    case MenadzerJezykow.Lang.en:
                                        retVal = MireMex.Properties.Resources.Ribbon_en_XAB;
                                        break;
                                    case MenadzerJezykow.Lang.pl:
                                    default:
                                        retVal = MireMex.Properties.Resources.Ribbon_XAB;
                                        break;
                                }
                            }
                            break;
                        case Licencja.Rodzaj.XAE:
                            if (File.Exists(Sciezki.InstallPath + "Ribbon" + lang + "_XAE.xml"))
                                retVal = System.IO.File.ReadAllText(Sciezki.InstallPath + "Ribbon" + lang + "_XAE.xml");
                            else
                            {
                                switch (MenadzerKonfiguracji.Instance.Consts.Jezyk)
                                {
                                    case MenadzerJezykow.Lang.de:
                                        retVal = MireMex.Properties.Resources.Ribbon_de_XAE;
                                        break;
                                    case MenadzerJezykow.Lang.en:
                                        retVal = MireMex.Properties.Resources.Ribbon_en_XAE;
                                        break;
                                    case MenadzerJezykow.Lang.pl:
                                    default:
                                        retVal = MireMex.Properties.Resources.Ribbon_XAE;
                                        break;
                                }
                            }
                            break;
                        case Licencja.Rodzaj.XAP:
                            if (File.Exists(Sciezki.InstallPath + "Ribbon" + lang + "_XAP.xml"))
                                retVal = System.IO.File.ReadAllText(Sciezki.InstallPath + "Ribbon" + lang + "_XAP.xml");
                            else
                            {
                                switch (MenadzerKonfiguracji.Instance.Consts.Jezyk)
                                {
                                    case MenadzerJezykow.Lang.de:
                                        retVal = MireMex.Properties.Resources.Ribbon_de_XAP;
                                        break;
                                    case MenadzerJezykow.Lang.en:
                                        retVal = MireMex.Properties.Resources.Ribbon_en_XAP;
                                        break;
                                    case MenadzerJezykow.Lang.pl:
                                    default:
                                        retVal = MireMex.Properties.Resources.Ribbon_XAP;
                                        break;
                                }
                            }
                            break;
                        case Licencja.Rodzaj.XASB:
                            if (File.Exists(Sciezki.InstallPath + "Ribbon" + lang + "_XASB.xml"))
                                retVal = System.IO.File.ReadAllText(Sciezki.InstallPath + "Ribbon" + lang + "_XASB.xml");
                            else
                            {
                                switch (MenadzerKonfiguracji.Instance.Consts.Jezyk)
                                {
                                    case MenadzerJezykow.Lang.de:
                                        retVal = MireMex.Properties.Resources.Ribbon_de_XASB;
                                        break;
                                    case MenadzerJezykow.Lang.en:
                                        retVal = MireMex.Properties.Resources.Ribbon_en_XASB;
                                        break;
                                    case MenadzerJezykow.Lang.pl:
                                    default:
                                        retVal = MireMex.Properties.Resources.Ribbon_XASB;
                                        break;
                                }
                            }
                            break;
                    }
                }
                bool brakRibbonWtyczki = false;
                string wtyczkiNaZakladceXelfina = "";
                string wtyczkiNaOsobnejZakladce = "";
                // Plugin XML is merged only for registered programs.
                if (Licencja.MenadzerLicencji.Instance.Licencja.ProgramZarejestrowany)
                {
                    foreach (string uniqueID in Plugins.MenadzerWtyczek.Instance.ListaWtyczek.Keys)
                    {
                        Plugins.WtyczkaInfo tPluginInfo = Plugins.MenadzerWtyczek.Instance.ListaWtyczek[uniqueID];
                        // A plugin counts as having ribbon support only if it declares it and its
                        // Ribbon\ribbon.xml exists. Any plugin failing this turns on the
                        // plugin-management block below.
                        if (tPluginInfo.PosiadaObslugeRibbona && Directory.Exists(tPluginInfo.KatalogDLL + "\\Ribbon") && File.Exists(tPluginInfo.KatalogDLL + "\\Ribbon\\ribbon.xml"))
                        {
                            string wtyczkaRibbonXml = File.ReadAllText(tPluginInfo.KatalogDLL + "\\Ribbon\\ribbon.xml");
                            // The fragment is inserted inside another XML document, so its
                            // declaration is removed. Only this exact spelling is removed.
                            wtyczkaRibbonXml = wtyczkaRibbonXml.Replace("<?xml version=\"1.0\" encoding=\"utf-8\" ?>", "");
                            // Every "{uniqueID}" in the plugin XML becomes the plugin's key, which
                            // gives the ids that Ribbon_Wtyczka_GetImage and
                            // Ribbon_Wtyczka_OnAction later split.
                            wtyczkaRibbonXml = wtyczkaRibbonXml.Replace("{uniqueID}", uniqueID);
                            // The plugin chooses whether its fragment goes onto the main tab or
                            // into the shared separate tab.
                            if (tPluginInfo.PokazNaZakladceXelfina)
                                wtyczkiNaZakladceXelfina += wtyczkaRibbonXml;
                            else
                                wtyczkiNaOsobnejZakladce += wtyczkaRibbonXml;
                        }
                        else
                            brakRibbonWtyczki = true;
                    }
                    // Plugins not placed on the Ixdavel tab are wrapped together in one extra tab.
                    if (wtyczkiNaOsobnejZakladce != "")
                    {
                        wtyczkiNaOsobnejZakladce = "<tab id=\"IxdavelMireMexWtyczki\" label=\"Ixdavel wtyczki\" keytip=\"W\">" + wtyczkiNaOsobnejZakladce + "</tab>";
                    }
                    // Removing both markers uncomments whatever the base XML wraps between them.
                    // For example, "<!--
                    // {IxdavelWtyczkiZarzadzanie}<button/>{/IxdavelWtyczkiZarzadzanie} -->"
                    // becomes "<button/>".
                    if (brakRibbonWtyczki && !String.IsNullOrEmpty(retVal))
                    {
                        retVal = retVal.Replace("<!-- {IxdavelWtyczkiZarzadzanie}", "");
                        retVal = retVal.Replace("{/IxdavelWtyczkiZarzadzanie} -->", "");
                    }
                }

                if (!String.IsNullOrEmpty(retVal))
                {
                    // Each placeholder comment is replaced by the collected fragments, or by an
                    // empty string when there are none, so the placeholders never reach Office.
                    retVal = retVal.Replace("<!-- {IxdavelWtyczkiXelfinaZakladka} -->", wtyczkiNaZakladceXelfina);
                    retVal = retVal.Replace("<!-- {IxdavelWtyczkiOsobnaZakladka} -->", wtyczkiNaOsobnejZakladce);
                    // Only an exact match of this opening tag is changed, and only for the
                    // Excel2016 connector.
                    if (Connector.Type == ExcelConnector.ExcelConnector.ConnectorType.Excel2016)
                        retVal = retVal.Replace("<tab keytip=\"X\" id=\"IxdavelMireMex\" label=\"IXDAVEL\">", "<tab keytip=\"X\" id=\"IxdavelMireMex\" label=\"Ixdavel\">");
                }
            }
            catch
            {}
            return retVal;
        }

        /// <summary>
        /// Clears the query buffer. For the IxdavelArchitektPlus licence it also rebuilds the filter
        /// bars around clearing the cube schema cache, because the bars depend on that cache.
        /// </summary>
        public static void MenuItemClick_WyczyscBufor()
        {
            try
            {
                // Refused while a cell is being edited.
                if (Connector.IsInEditMode())
                    Komunikaty.ShowError(Lang.GetMsg("BladCzyszczeniaBuforaEdycjaKomorki"), null, true);
                else
                {
                    Ixdavel.Przeliczanie.Instance.Bufor.WyczyscBufor();
                    // The filter-bar rebuild runs only for the XAP licence kind. Other kinds only
                    // clear the query buffer, and all kinds see the confirmation.
                    if (global::Licencja.MenadzerLicencji.Instance.Licencja.RodzajLicencji == global::Licencja.Rodzaj.XAP)
                    {
                        Managers.MenadzerFiltrow.Instancja.UsunPaskiFiltrow();
                        BuforStruktury.BuforStruktury.Kostki.Clear();
                        Managers.MenadzerFiltrow.Instancja.UtworzPaskiFiltrow();
                    }
                    Komunikaty.ShowInfo(Lang.GetMsg("BuforZostalWyczyszczony"));
                }
            }
            catch(Exception ex)
            {
                Log.Add(typeof(ModulStartowy), LogObjects.Kategoria.Error, "Wystąpił błąd podczas wykonywania polecenia menu MenuItemClick_WyczyscBufor.", ex);
            }
        }

        /// <summary>
        /// Same remove–clear–recreate sequence as the XAP branch of MenuItemClick_WyczyscBufor, but
        /// for every licence kind and without the cell-edit check. The filter bars are recreated
        /// only after the cube schema cache has been emptied.
        /// </summary>
        public static void MenuItemClick_WyczyscBuforSchematowKostek()
        {
            try
            {
                Managers.MenadzerFiltrow.Instancja.UsunPaskiFiltrow();
                BuforStruktury.BuforStruktury.Kostki.Clear();
                Managers.MenadzerFiltrow.Instancja.UtworzPaskiFiltrow();
                Komunikaty.ShowInfo(Lang.GetMsg("BuforSchematowKostekZostalWyczyszczony"));
            }
            catch (Exception ex)
            {
                Log.Add(typeof(ModulStartowy), LogObjects.Kategoria.Error, "Wystąpił błąd podczas wykonywania polecenia menu MenuItemClick_WyczyscBuforSchematowKostek.", ex);
            }
        }

        /// <summary>
        /// Clears Excel's own buffer through the connector and is refused while a cell is being
        /// edited.
        /// </summary>
        public static void MenuItemClick_WyczyscBuforExcela()
        {
            try
            {
                if (Connector.IsInEditMode())
                    Komunikaty.ShowError(Lang.GetMsg("BladCzyszczeniaBuforaExcelaEdycjaKomorki"), null, true);
                else
                {
                    Connector.ClearApplicationBuffer();
                    Komunikaty.ShowInfo(Lang.GetMsg("BuforExcelaZostalWyczyszczony"));
                }
            }
            catch(Exception ex)
            {
                Log.Add(typeof(ModulStartowy), LogObjects.Kategoria.Error, "Wystąpił błąd podczas wykonywania polecenia menu MenuItemClick_WyczyscBufor.", ex);
            }
        }
        #endregion

        /// <summary>
        /// Opens the model designer. After the model is chosen, models with permission control
        /// require a logged-in user in the Architekt group. Published Access models must connect
        /// and answer queries on the Access system tables MSysRelationships and MSysObjects. For an
        /// unpublished model, the operation list is seeded with the steps that create its database
        /// objects before the designer is shown.
        /// </summary>
        public static void MenuItemClick_TworzenieModelu()
        {
            try
            {
                Dialogs.WyborModelu wybor = new Dialogs.WyborModelu();
                if (wybor.ShowDialog() == DialogResult.OK)
                {
                    //sprawdznie uprawnien przed przejsciem do okna
                    Model.Struktura.Uprawnienia.Menadzer.AutentykacjaUzytkownik autentykacja;
                    // A null Model skips the permission and Access checks and the operation list,
                    // and GetInstance is still called with null.
                    if (wybor.Model != null && wybor.Model.PosiadaKontroleUprawnien)
                    {
                        autentykacja = Model.Struktura.Uprawnienia.Menadzer.MenadzerAutentykacji.Instance.PobierzUzytkownika(wybor.Model.SerwerDanych, wybor.Model.NazwaSQLBazy);
                        if (autentykacja == null)
                        {
                            Komunikaty.ShowError(Lang.GetMsg("PodanoBlednyLoginLubHaslo"));
                            return;
                        }
                        // Logging in is not enough: only users in the Architekt group may open the
                        // designer.
                        if (autentykacja.Grupa.Typ != Model.Struktura.Uprawnienia.TypGrupy.Architekt)
                        {
                            Komunikaty.ShowError(Lang.GetMsg("BrakUprawnienDoEdycjiModelu"));
                            return;
                        }
                    }

                    if (wybor.Model != null && wybor.Model.SerwerDanych is Model.Serwery.SerwerDanychMsAccess && wybor.Model.Opublikowany)
                    {
                        // Connects only when not already connected. A failed connection shows
                        // TworzenieModeluBlad3 and stops.
                        if ((wybor.Model.SerwerDanych as Serwery.ISerwerDanych).Polaczony((wybor.Model.NazwaSQLBazy)) ||
                            (wybor.Model.SerwerDanych as Serwery.ISerwerDanych).Polacz((wybor.Model.NazwaSQLBazy)))
                        {
                            // A null result from either query counts as a failure and stops before
                            // the designer opens.
                            object sysrelationships = (wybor.Model.SerwerDanych as Serwery.ISerwerDanych).ExecuteQuery(@"select * from MSysRelationships");
                            if (sysrelationships == null)
                            {
                                Komunikaty.ShowError(Lang.GetMsg("TworzenieModeluBlad1"));
                                return;
                            }

                            object sysobjects = (wybor.Model.SerwerDanych as Serwery.ISerwerDanych).ExecuteQuery(@"select * from MSysObjects");
                            if (sysobjects == null)
                            {
                                Komunikaty.ShowError(Lang.GetMsg("TworzenieModeluBlad2"));
                                return;
                            }
                        }
                        else
                        {
                            Komunikaty.ShowError(Lang.GetMsg("TworzenieModeluBlad3"));
                            return;
                        }
                    }

                    Model.Struktura.EdytujModel okno = Model.Struktura.EdytujModel.GetInstance(wybor.Model, Model.Struktura.EdytujStruktureModelu.EdytujModelContext.Projektowanie);
                    #region Tworzenie scenarusza

                    if (wybor.Model != null)
                    {
                        // The second argument is true exactly when the model is unpublished, the
                        // same case in which operations are queued below.
                        Model.Struktura.KreatorBazyDanych.Operacje.ListaOperacji.Instance.Init(wybor.Model.NazwaSQLBazy, !wybor.Model.Opublikowany);

                        if (!wybor.Model.Opublikowany)
                        {
                            // The business-model add step and its object steps are skipped when
                            // the model marks its business model as unused.
                            if (!wybor.Model.ModelBiznesowyNiewykorzystywany)
                            {
                                Model.Struktura.KreatorBazyDanych.Operacje.ListaOperacji.Instance.Operacje.Add(new Model.Struktura.KreatorBazyDanych.Operacje.ModelBiznesowy_Dodaj());
                                wybor.Model.ModelBiznesowy.DodajOperacjeDodaniaObiektowModeluBiznesowego();
                            }

                            // Each physical measure becomes one add step, with its SQL name and
                            // value type.
                            foreach (Model.Measure miara in wybor.Model.MiaryFizyczne)
                                Model.Struktura.KreatorBazyDanych.Operacje.ListaOperacji.Instance.Operacje.Add(new Model.Struktura.KreatorBazyDanych.Operacje.Miara_Dodaj(miara.NazwaSQL, miara.TypWartosci));

                            foreach (Model.Wymiar wymiar in wybor.Model.Wymiary)
                            {
                                // Walks each dimension's attribute chain from the top through
                                // AtrybutPodrzedny. For a chain Year → Month, an ordinary
                                // dimension queues AtrybutWymiaru_Dodaj(null, "Year") and then
                                // AtrybutWymiaru_Dodaj("Year", "Month"). A shared dimension queues
                                // an import for each attribute and then one
                                // AtrybutWymiaruWspolnego_Dodaj for the last attribute, Month.
                                for (Model.AtrybutWymiaru atrybutWymiaru = wymiar.AtrybutWymiaru; atrybutWymiaru != null; atrybutWymiaru = atrybutWymiaru.AtrybutPodrzedny)
                                {
                                    // Whether the dimension is shared is read from the attribute's
                                    // own Wymiar property, not from the loop variable.
                                    if (atrybutWymiaru.Wymiar.Wspolny)
                                    {
                                        Model.Struktura.KreatorBazyDanych.Operacje.ListaOperacji.Instance.Operacje.Add(new Model.Struktura.KreatorBazyDanych.Operacje.Importuj_AtrybutWymiaruWspolny(atrybutWymiaru));
                                        if (atrybutWymiaru.AtrybutPodrzedny == null)
                                            Model.Struktura.KreatorBazyDanych.Operacje.ListaOperacji.Instance.Operacje.Add(new Model.Struktura.KreatorBazyDanych.Operacje.AtrybutWymiaruWspolnego_Dodaj(atrybutWymiaru.NazwaSQL));
                                    }
                                    else
                                    {
                                        Model.Struktura.KreatorBazyDanych.Operacje.ListaOperacji.Instance.Operacje.Add(new Model.Struktura.KreatorBazyDanych.Operacje.AtrybutWymiaru_Dodaj(atrybutWymiaru.AtrybutNadrzedny == null ? null : atrybutWymiaru.AtrybutNadrzedny.NazwaSQL, atrybutWymiaru.NazwaSQL, atrybutWymiaru.TypWartosci, atrybutWymiaru.CzyJestMiesiacemWWymiarzeCzasu));
                                    }
                                }
                            }
                        }
                    }
                    #endregion

                    okno.Show();
                }
            }
            catch (Exception ex)
            {
                Log.Add(typeof(ModulStartowy), LogObjects.Kategoria.Error, "Wystąpił błąd podczas wykonywania polecenia menu MenuItemClick_TworzenieModelu.", ex);
                // Clears the Opened flag of EdytujStruktureModelu after a failure.
                Model.Struktura.EdytujStruktureModelu.Opened = false;
            }
        }

        /// <summary>
        /// Opens the designer in mapping context. WyborModelu(true) may already carry a model, and
        /// only when it does not is the selection dialog shown. Unlike model creation, permission
        /// control here only needs a successful login and checks no group.
        /// </summary>
        private void MenuItemClick_MapowanieModelu()
        {
            try
            {
                Dialogs.WyborModelu wybor = new Dialogs.WyborModelu(true);

                if (wybor.Model == null)
                {   //wyswietl okno wyboru modelu dla pustego nie wszedlem w niego z obiektu
                    if (wybor.ShowDialog() == DialogResult.OK)
                    {
                        //sprawdznie uprawnien przed przejsciem do okna
                        if (wybor.Model.PosiadaKontroleUprawnien)
                        {
                            Model.Struktura.Uprawnienia.Menadzer.AutentykacjaUzytkownik autentykacja;
                            autentykacja = Model.Struktura.Uprawnienia.Menadzer.MenadzerAutentykacji.Instance.PobierzUzytkownika(wybor.Model.SerwerDanych, wybor.Model.NazwaSQLBazy);
                            if (autentykacja == null)
                            {
                                Komunikaty.ShowError(Lang.GetMsg("PodanoBlednyLoginLubHaslo"));
                                return;
                            }
                        }

                        Model.Struktura.EdytujModel okno = Model.Struktura.EdytujModel.GetInstance(wybor.Model, Model.Struktura.EdytujStruktureModelu.EdytujModelContext.Mapowanie);
                        okno.Show();
                    }
                }
                else
                {   //wyswietl okno mapowania dla modelu
                    //sprawdznie uprawnien przed przejsciem do okna
                    if (wybor.Model.PosiadaKontroleUprawnien)
                    {
                        Model.Struktura.Uprawnienia.Menadzer.AutentykacjaUzytkownik autentykacja;
                        autentykacja = Model.Struktura.Uprawnienia.Menadzer.MenadzerAutentykacji.Instance.PobierzUzytkownika(wybor.Model.SerwerDanych, wybor.Model.NazwaSQLBazy);
                        if (autentykacja == null)
                        {
                            Komunikaty.ShowError(Lang.GetMsg("PodanoBlednyLoginLubHaslo"));
                            return;
                        }
                    }
                    Model.Struktura.EdytujModel okno = Model.Struktura.EdytujModel.GetInstance(wybor.Model, Model.Struktura.EdytujStruktureModelu.EdytujModelContext.Mapowanie);
                    okno.Show();
                }
            }
            catch (Exception ex)
            {
                Log.Add(this.GetType(), LogObjects.Kategoria.Error, "Wystąpił błąd podczas wykonywania polecenia menu MenuItemClick_MapowanieModelu.", ex);
            }
        }

        /// <summary>
        /// Dynamic mapping needs an active workbook. The dialog is modal and works on that
        /// workbook.
        /// </summary>
        private void MenuItemClick_MapowanieDynamiczneModelu()
        {
            try
            {
                object skoroszyt = Connector.GetActiveWorkBook();
                if (skoroszyt == null)
                {
                    Komunikaty.ShowError(Lang.GetMsg("MapowanieDynamiczneBlad"));
                    return;
                }

                Dialogs.MapowanieDynamiczne okno = new Dialogs.MapowanieDynamiczne(skoroszyt);
                okno.ShowDialog();
            }
            catch (Exception ex)
            {
                Log.Add(this.GetType(), LogObjects.Kategoria.Error, "Wystąpił błąd podczas wykonywania polecenia menu MenuItemClick_MapowanieDynamiczneModelu.", ex);
            }
        }

        /// <summary>
        /// Opens the shared-dimension editor for the server chosen in the selection dialog.
        /// Cancelling does nothing.
        /// </summary>
        private void MenuItemClick_ArchitektWymiarowWspolnych()
        {
            try
            {
                Dialogs.WyborSwiataZmiennych wybor = new Dialogs.WyborSwiataZmiennych();
                if (wybor.ShowDialog() == DialogResult.OK)
                {
                    Model.Struktura.EdytujWymiaryWspolne okno = Model.Struktura.EdytujWymiaryWspolne.GetInstance(wybor.SerwerDanych);
                    okno.Show();
                }
            }
            catch (Exception ex)
            {
                Log.Add(this.GetType(), LogObjects.Kategoria.Error, "Wystąpił błąd podczas wykonywania polecenia menu MenuItemClick_ArchitektWymiarowWspolnych.", ex);
            }
        }

        /// <summary>
        /// The wait cursor covers building the dialog. The dialog is shown only when
        /// ZapisywanieDanychMozliwe reports that saving can run, and the cursor is reset on both
        /// branches.
        /// </summary>
        private void MenuItemClick_ZapisywanieDanych(Dialogs.ZapisywanieDanych.RodzajZapisywaniaDanych rodzajZapisywaniaDanych)
        {
            try
            {
                if (Connector.IsInEditMode())
                    Komunikaty.ShowError(Lang.GetMsg("BladZapisaniaDanychEdycjaKomorki"), null, true);
                else
                {
                    Cursor.Current = Cursors.WaitCursor;

                    Dialogs.ZapisywanieDanych zapisywanieDanych = new Dialogs.ZapisywanieDanych(rodzajZapisywaniaDanych);
                    if (zapisywanieDanych.ZapisywanieDanychMozliwe)
                    {
                        Cursor.Current = Cursors.Default;
                        zapisywanieDanych.ShowDialog();
                    }
                    else
                        Cursor.Current = Cursors.Default;
                }
            }
            catch (Exception ex)
            {
                Log.Add(this.GetType(), LogObjects.Kategoria.Error, "Wystąpił błąd podczas wykonywania polecenia menu MenuItemClick_ZapisywanieDanych.", ex);
            }
        }

        /// <summary>
        /// Picks the cube-processing dialog. If the active workbook has any mapping, or any model
        /// source, with an OLAP cube, the modal workbook dialog opens. Otherwise, or with no
        /// workbook, the modeless model dialog opens.
        /// </summary>
        private void MenuItemClick_ProcesowanieKostki()
        {
            try
            {
                bool mapowanieDynamiczne = false;

                object workbook = Connector.GetActiveWorkBook();
                if (workbook != null)
                {
                    Model.DaneSkoroszytu.DaneSkoroszytu daneSkoroszytu = Managers.MenadzerDanychSkoroszytu.Instance.Odczytaj(workbook);

                    foreach (Model.DaneSkoroszytu.ZmapowanyMireMex mapowanie in daneSkoroszytu.ListaMapowan)
                        if (mapowanie.KostkaOLAP != null)
                        {
                            mapowanieDynamiczne = true;
                            break;
                        }

                    foreach (Model.Zrodla.IZrodlo zrodlo in daneSkoroszytu.ListaZrodel.Values)
                        if (zrodlo is Model.Zrodla.ZrodloModel && ((Model.Zrodla.ZrodloModel)zrodlo).KostkaOLAP != null)
                        {
                            mapowanieDynamiczne = true;
                            break;
                        }
                }

                if ((workbook != null) && (mapowanieDynamiczne))
                {
                    Dialogs.ProcesowanieKostkiSkoroszyt okno = new Dialogs.ProcesowanieKostkiSkoroszyt();
                    okno.ShowDialog();
                }
                else
                {
                    Dialogs.ProcesowanieKostkiModel okno = new Dialogs.ProcesowanieKostkiModel();
                    okno.Show();
                }
            }
            catch (Exception ex)
            {
                Log.Add(this.GetType(), LogObjects.Kategoria.Error, "Wystąpił błąd podczas wykonywania polecenia menu MenuItemClick_ProcesowanieKostki.", ex);
            }
        }

        private void MenuItemClick_ProcesowanieKostki_Model()
        {
            try
            {
                Dialogs.ProcesowanieKostkiModel okno = new Dialogs.ProcesowanieKostkiModel();
                okno.Show();
            }
            catch (Exception ex)
            {
                Log.Add(this.GetType(), LogObjects.Kategoria.Error, "Wystąpił błąd podczas wykonywania polecenia menu MenuItemClick_ProcesowanieKostki_Model.", ex);
            }
        }

        private void MenuItemClick_ProcesowanieKostki_Skoroszyt()
        {
            // Uses the same choice as the general command, so a workbook without an OLAP cube
            // still gets the model dialog.
            MenuItemClick_ProcesowanieKostki();
        }

        /// <summary>
        /// Mirrors MenuItemClick_ZapisywanieDanych for reading data. The dialog is shown only when
        /// OdczytywanieDanychMozliwe reports that reading can run.
        /// </summary>
        private void MenuItemClick_PobranieDanych(Dialogs.OdczytywanieDanych.RodzajOdczytywaniaDanych rodzajOdczytywaniaDanych)
        {
            try
            {
                if (Connector.IsInEditMode())
                    Komunikaty.ShowError(Lang.GetMsg("BladPobieraniaDanychEdycjaKomorki"), null, true);
                else
                {
                    Cursor.Current = Cursors.WaitCursor;

                    Dialogs.OdczytywanieDanych odczytywanieDanych = new Dialogs.OdczytywanieDanych(rodzajOdczytywaniaDanych);
                    if (odczytywanieDanych.OdczytywanieDanychMozliwe)
                    {
                        Cursor.Current = Cursors.Default;
                        odczytywanieDanych.ShowDialog();
                    }
                    else
                        Cursor.Current = Cursors.Default;
                }
            }
            catch (Exception ex)
            {
                Log.Add(this.GetType(), LogObjects.Kategoria.Error, "Wystąpił błąd podczas wykonywania polecenia menu MenuItemClick_PobranieDanych.", ex);
            }
        }

        private void MenuItemClick_Konfiguracja()
        {
            // The menu and ribbon always open configuration without the date form.
            ModulStartowy.MenuItemClick_Konfiguracja(false);
        }

        /// <summary>
        /// formularzDat is passed to the dialog constructor. The dialog is modeless, and opening it
        /// is refused while a cell is being edited.
        /// </summary>
        public static void MenuItemClick_Konfiguracja(bool formularzDat)
        {
            try
            {
                if (Connector.IsInEditMode())
                    Komunikaty.ShowError(Lang.GetMsg("BladOtwieraniaKonfiguracjiEdycjaKomorki"), null, true);
                else
                {
                    Dialogs.Konfiguracja okno = new Dialogs.Konfiguracja(formularzDat);
                    okno.Show();
                }
            }
            catch (Exception ex)
            {
                Log.Add(typeof(ModulStartowy), LogObjects.Kategoria.Error, "Wystąpił błąd podczas wykonywania polecenia menu MenuItemClick_Konfiguracja.", ex);
            }
        }

        private void MenuItemClick_Wtyczki()
        {
            try
            {
                Dialogs.ZarzadzanieWtyczkami okno = new Dialogs.ZarzadzanieWtyczkami();
                okno.ShowDialog();
            }
            catch (Exception ex)
            {
                Log.Add(this.GetType(), LogObjects.Kategoria.Error, "Wystąpił błąd podczas wykonywania polecenia menu MenuItemClick_Wtyczki.", ex);
            }
        }

        public static void MenuItemClick_Zarejestruj()
        {
            try
            {
                // Registration cannot be done from inside Excel; this only shows the localised
                // instruction.
                Komunikaty.ShowInfo(Lang.GetMsg("AbyZarejestrowacXelfinaWylaczExcela"));
            }
            catch (Exception ex)
            {
                Log.Add(typeof(ModulStartowy), LogObjects.Kategoria.Error, "Wystąpił błąd podczas wykonywania polecenia menu MenuItemClick_Zarejestruj.", ex);
            }
        }

        public static void MenuItemClick_WlasciwosciSkoroszytu()
        {
            try
            {
                if (Connector.IsInEditMode())
                    Komunikaty.ShowError(Lang.GetMsg("BladOtwieraniaOknaWlasciwosciEdycjaKomorki"), null, true);
                else
                {
                    // Uses the dialog's shared Instance, so repeated clicks bring the same window
                    // forward.
                    Dialogs.WlasciwosciSkoroszytu okno = Dialogs.WlasciwosciSkoroszytu.Instance;
                    okno.Show();
                    okno.BringToFront();
                }
            }
            catch (Exception ex)
            {
                Log.Add(typeof(ModulStartowy), LogObjects.Kategoria.Error, "Wystąpił błąd podczas wykonywania polecenia menu MenuItemClick_WlasciwosciSkoroszytu.", ex);
            }
        }

        private void MenuItemClick_KasujParametry()
        {

        }

        private void MenuItemClick_Opcje()
        {

        }

        private void MenuItemClick_Konsolidacja()
        {

        }

        private void MenuItemClick_KonsolidacjaNowa()
        {

        }

        private void MenuItemClick_KonsolidacjaOtworz()
        {

        }

        private void MenuItemClick_KonsolidacjaZapisz()
        {

        }

        private void MenuItemClick_KonsolidacjaZamknij()
        {

        }

        private void MenuItemClick_KonsolidacjaZapiszJako()
        {

        }

        private void MenuItemClick_Lacza()
        {

        }

        /// <summary>
        /// Plain refresh is the sheet-level refresh.
        /// </summary>
        public static void MenuItemClick_PrzeliczOdswiez()
        {
            try
            {
                MenuItemClick_PrzeliczOdswiezArkusz();
            }
            catch (Exception ex)
            {
                Log.Add(typeof(ModulStartowy), LogObjects.Kategoria.Error, "Wystąpił błąd podczas wykonywania polecenia menu MenuItemClick_PrzeliczOdswiez.", ex);
            }
        }

        /// <summary>
        /// Refreshes every dynamic mapping whose NazwaArkusza equals the active sheet's name,
        /// turning screen updating back on after each one. It then prepares the sheet recalculation
        /// job. A workbook with two dynamic mappings on sheet "Sales" gets two refreshes when that
        /// sheet is active.
        /// </summary>
        public static void MenuItemClick_PrzeliczOdswiezArkusz()
        {
            try
            {
                if (Connector.IsInEditMode())
                    Komunikaty.ShowError(Lang.GetMsg("BladPrzeliczOdswiezArkuszEdycjaKomorki"), null, true);
                else
                {
                    // A recalculation already in progress makes the command return silently.
                    if (Serwery.MenadzerPolaczen.Instance.TrwaPrzeliczanie)
                        return;

                    object workbook = Connector.GetActiveWorkBook();
                    object worksheet = Connector.GetActiveWorkSheet();
                    string sheetName = Connector.GetWorkSheetName(worksheet);
                    Model.DaneSkoroszytu.DaneSkoroszytu daneSkoroszytu = Managers.MenadzerDanychSkoroszytu.Instance.Odczytaj(workbook);
                    foreach (Model.DaneSkoroszytu.SzczegolyMapowaniaDynamicznego szczegoly in daneSkoroszytu.ListaMapowanDynamicznych)
                        if (szczegoly.NazwaArkusza == sheetName)
                        {
                            szczegoly.Odswiez(workbook);
                            Connector.ScreenUpdating(true);
                        }
                    // Called for every sheet, whether or not a dynamic mapping was refreshed.
                    global::Ixdavel.Skroty.Instance.CTRL_SHIFT_F9_PrepareJob(true);
                }
            }
            catch (Exception ex)
            {
                Log.Add(typeof(ModulStartowy), LogObjects.Kategoria.Error, "Wystąpił błąd podczas wykonywania polecenia menu MenuItemClick_PrzeliczOdswiezArkusz.", ex);
            }
        }

        /// <summary>
        /// Prepares the workbook-level recalculation job with true, and returns silently while a
        /// recalculation runs.
        /// </summary>
        public static void MenuItemClick_PrzeliczOdswiezSkoroszyt()
        {
            try
            {
                if (Connector.IsInEditMode())
                    Komunikaty.ShowError(Lang.GetMsg("BladPrzeliczOdswiezSkoroszytEdycjaKomorki"), null, true);
                else
                {
                    if (Serwery.MenadzerPolaczen.Instance.TrwaPrzeliczanie)
                        return;

                    global::Ixdavel.Skroty.Instance.CTRL_F9_PrepareJob(true);
                }
            }
            catch (Exception ex)
            {
                Log.Add(typeof(ModulStartowy), LogObjects.Kategoria.Error, "Wystąpił błąd podczas wykonywania polecenia menu MenuItemClick_PrzeliczOdswiezSkoroszyt.", ex);
            }
        }

        /// <summary>
        /// Prepares the recalculation job for everything with true. It is refused while editing a
        /// cell and returns silently while a recalculation runs.
        /// </summary>
        public static void MenuItemClick_PrzeliczOdswiezWszystko()
        {
            try
            {
                if (Connector.IsInEditMode())
                    Komunikaty.ShowError(Lang.GetMsg("BladPrzeliczOdswiezWszystkoEdycjaKomorki"), null, true);
                else
                {
                    if (Serwery.MenadzerPolaczen.Instance.TrwaPrzeliczanie)
                        return;

                    global::Ixdavel.Skroty.Instance.CTRL_SHIFT_A_PrepareJob(true);
                }
            }
            catch (Exception ex)
            {
                Log.Add(typeof(ModulStartowy), LogObjects.Kategoria.Error, "Wystąpił błąd podczas wykonywania polecenia menu MenuItemClick_PrzeliczOdswiezWszystko.", ex);
            }
        }

        /// <summary>
        /// Both report-wizard commands open the same data-source wizard through
        /// WstawTabelePrzestawna.
        /// </summary>
        public static void MenuItemClick_KreatorRaportow()
        {
            try
            {
                WstawTabelePrzestawna();
            }
            catch (Exception ex)
            {
                Log.Add(typeof(ModulStartowy), LogObjects.Kategoria.Error, "Wystąpił błąd podczas wykonywania polecenia menu MenuItemClick_KreatorRaportow.", ex);
            }
        }

        public static void MenuItemClick_KreatorRaportowWstawTabele()
        {
            try
            {
                WstawTabelePrzestawna();
            }
            catch (Exception ex)
            {
                Log.Add(typeof(ModulStartowy), LogObjects.Kategoria.Error, "Wystąpił błąd podczas wykonywania polecenia menu MenuItemClick_KreatorRaportowWstawTabele.", ex);
            }
        }

        /// <summary>
        /// Converts the current table into a report through the conversion manager, and is refused
        /// while a cell is being edited.
        /// </summary>
        private void MenuItemClick_KreatorRaportowZmienTabeleNaRaport()
        {
            try
            {
                if (Connector.IsInEditMode())
                    Komunikaty.ShowError(Lang.GetMsg("BladZamienNaRaportEdycjaKomorki"), null, true);
                else
                {
                    Model.GenerowanieRaportow.MenadzerGenerowaniaRaportow_ZamienNaRaport generowanieRaportow_ZamienNaRaport = new Model.GenerowanieRaportow.MenadzerGenerowaniaRaportow_ZamienNaRaport();
                    generowanieRaportow_ZamienNaRaport.Zamien();
                }
            }
            catch (Exception ex)
            {
                Log.Add(this.GetType(), LogObjects.Kategoria.Error, "Wystąpił błąd podczas wykonywania polecenia menu MenuItemClick_KreatorRaportowZmienTabeleNaRaport.", ex);
            }
        }

        /// <summary>
        /// Same as the report conversion, but through the conversion manager for the
        /// measure-function variant.
        /// </summary>
        private void MenuItemClick_KreatorRaportowZmienTabeleNaRaportZMIARA()
        {
            try
            {
                if (Connector.IsInEditMode())
                    Komunikaty.ShowError(Lang.GetMsg("BladZamienNaRaportZmiaraEdycjaKomorki"), null, true);
                else
                {
                    Model.GenerowanieRaportow.MenadzerGenerowaniaRaportow_ZamienNaRaportZMIARA generowanieRaportow_ZamienNaRaportZmiaraX = new Model.GenerowanieRaportow.MenadzerGenerowaniaRaportow_ZamienNaRaportZMIARA();
                    generowanieRaportow_ZamienNaRaportZmiaraX.Zamien();
                }
            }
            catch (Exception ex)
            {
                Log.Add(this.GetType(), LogObjects.Kategoria.Error, "Wystąpił błąd podczas wykonywania polecenia menu MenuItemClick_KreatorRaportowZmienTabeleNaRaportZMIARA.", ex);
            }
        }

        /// <summary>
        /// Converts the current table into a plan layout, and is refused while a cell is being
        /// edited.
        /// </summary>
        private void MenuItemClick_KreatorRaportowZmienTabeleNaPlan()
        {
            try
            {
                if (Connector.IsInEditMode())
                    Komunikaty.ShowError(Lang.GetMsg("BladZamienNaPlanEdycjaKomorki"), null, true);
                else
                {
                    Model.GenerowanieRaportow.MenadzerGenerowaniaRaportow_ZamienNaPlan generowanieRaportow_ZamienNaPlan = new Model.GenerowanieRaportow.MenadzerGenerowaniaRaportow_ZamienNaPlan();
                    generowanieRaportow_ZamienNaPlan.Zamien();
                }
            }
            catch (Exception ex)
            {
                Log.Add(this.GetType(), LogObjects.Kategoria.Error, "Wystąpił błąd podczas wykonywania polecenia menu MenuItemClick_KreatorRaportowZmienTabeleNaPlan.", ex);
            }
        }

        /// <summary>
        /// Maps the stored working mode 0–4 to its localised label, for example 3 gives
        /// TrybPracy_Wlasny. Any other value, and any exception, gives the automatic label.
        /// </summary>
        private string ComboBoxClick_TrybPracyGetText(object control)
        {
            try
            {
                IRibbonControl rControl = (IRibbonControl)control;
                string trybPracy = Lang.GetMsg("TrybPracy_Automatyczny");
                if (rControl.Id == "menuComboBoxTrybPracy")
                {
                    switch (MenadzerKonfiguracji.Instance.Consts.AktywnyTrybPracy_Get)
                    {
                        case 0: trybPracy = Lang.GetMsg("TrybPracy_Automatyczny"); break;
                        case 1: trybPracy = Lang.GetMsg("TrybPracy_Reczny"); break;
                        case 2: trybPracy = Lang.GetMsg("TrybPracy_BezBufora"); break;
                        case 3: trybPracy = Lang.GetMsg("TrybPracy_Wlasny"); break;
                        case 4: trybPracy = Lang.GetMsg("TrybPracy_Polautomatyczny"); break;
                    }
                }
                return trybPracy;
            }
            catch (Exception ex)
            {
                Log.Add(this.GetType(), LogObjects.Kategoria.Error, "Wystąpił błąd podczas wykonywania polecenia menu ComboBoxClick_TrybPracyGetText.", ex);
            }

            return Lang.GetMsg("TrybPracy_Automatyczny");
        }

        /// <summary>
        /// Applies a chosen working-mode label through UstawTrybPracy unless a cell is being
        /// edited.
        /// </summary>
        private void ComboBoxClick_TrybPracySelectItem(object control, string text)
        {
            try
            {
                IRibbonControl rControl = (IRibbonControl)control;
                if (rControl.Id == "menuComboBoxTrybPracy")
                {
                    if (Connector.IsInEditMode())
                        Komunikaty.ShowError(Lang.GetMsg("BladZmianaTrybuPracyEdycjaKomorki"), null, true);
                    else
                        UstawTrybPracy(text);
                }
            }
            catch (Exception ex)
            {
                Log.Add(this.GetType(), LogObjects.Kategoria.Error, "Wystąpił błąd podczas wykonywania polecenia menu ComboBoxClick_TrybPracySelectItem.", ex);
            }
        }

        /// <summary>
        /// Maps the error-display setting to its localised label. An unlisted value keeps the
        /// OpisBledu_ZwrocBlad label.
        /// </summary>
        private string ComboBoxClick_OpisBleduGetText(object control)
        {
            try
            {
                IRibbonControl rControl = (IRibbonControl)control;
                string opisBledu = Lang.GetMsg("OpisBledu_ZwrocBlad");
                if (rControl.Id == "menuComboBoxOpisBledu")
                {
                    switch (MenadzerKonfiguracji.Instance.Consts.Zaawansowane_informacjaOBledzie)
                    {
                        case Managers.ConstsClass.RodzajInformacjiOBledzie.OpisBledu: opisBledu = Lang.GetMsg("OpisBledu_ZwrocBlad"); break;
                        case Managers.ConstsClass.RodzajInformacjiOBledzie.Zero: opisBledu = Lang.GetMsg("OpisBledu_Zwroc0"); break;
                        case Managers.ConstsClass.RodzajInformacjiOBledzie.Arg: opisBledu = Lang.GetMsg("OpisBledu_ZwrocArg"); break;
                    }
                }
                return opisBledu;
            }
            catch (Exception ex)
            {
                Log.Add(this.GetType(), LogObjects.Kategoria.Error, "Wystąpił błąd podczas wykonywania polecenia menu ComboBoxClick_OpisBleduGetText.", ex);
            }

            return Lang.GetMsg("OpisBledu_ZwrocBlad");
        }

        private void ComboBoxClick_OpisBleduSelectItem(object control, string text)
        {
            try
            {
                IRibbonControl rControl = (IRibbonControl)control;
                if (rControl.Id == "menuComboBoxOpisBledu")
                {
                    // The label is compared with each localised text in turn. Text matching none
                    // leaves the setting unchanged. Nothing here saves it; OnDisconnection saves
                    // configuration.
                    if (text == Lang.GetMsg("OpisBledu_ZwrocBlad")) MenadzerKonfiguracji.Instance.Consts.Zaawansowane_informacjaOBledzie = Managers.ConstsClass.RodzajInformacjiOBledzie.OpisBledu;
                    if (text == Lang.GetMsg("OpisBledu_Zwroc0")) MenadzerKonfiguracji.Instance.Consts.Zaawansowane_informacjaOBledzie = Managers.ConstsClass.RodzajInformacjiOBledzie.Zero;
                    if (text == Lang.GetMsg("OpisBledu_ZwrocArg")) MenadzerKonfiguracji.Instance.Consts.Zaawansowane_informacjaOBledzie = Managers.ConstsClass.RodzajInformacjiOBledzie.Arg;
                }
            }
            catch (Exception ex)
            {
                Log.Add(this.GetType(), LogObjects.Kategoria.Error, "Wystąpił błąd podczas wykonywania polecenia menu ComboBoxClick_OpisBleduSelectItem.", ex);
            }
        }


        /// <summary>
        /// Translates a label back to the mode index with independent comparisons. An unknown label
        /// leaves the index unchanged, but Zastosuj(true) is still called.
        /// </summary>
        private void UstawTrybPracy(string sTrybPracy)
        {
            try
            {
                if (sTrybPracy == Lang.GetMsg("TrybPracy_Automatyczny")) MenadzerKonfiguracji.Instance.Consts.AktywnyTrybPracy_Set = 0;
                if (sTrybPracy == Lang.GetMsg("TrybPracy_Reczny")) MenadzerKonfiguracji.Instance.Consts.AktywnyTrybPracy_Set = 1;
                if (sTrybPracy == Lang.GetMsg("TrybPracy_BezBufora")) MenadzerKonfiguracji.Instance.Consts.AktywnyTrybPracy_Set = 2;
                if (sTrybPracy == Lang.GetMsg("TrybPracy_Wlasny")) MenadzerKonfiguracji.Instance.Consts.AktywnyTrybPracy_Set = 3;
                if (sTrybPracy == Lang.GetMsg("TrybPracy_Polautomatyczny")) MenadzerKonfiguracji.Instance.Consts.AktywnyTrybPracy_Set = 4;
                MenadzerKonfiguracji.Instance.Consts.AktywnyTrybPracy.Zastosuj(true);
            }
            catch (Exception ex)
            {
                Log.Add(this.GetType(), LogObjects.Kategoria.Error, "Wystąpił błąd podczas wykonywania polecenia menu UstawTrybPracy.", ex);
            }
        }

        /// <summary>
        /// Opens the data source editor modally. MenuItemClick_WyswietlZrodla opens the same
        /// dialog.
        /// </summary>
        public static void MenuItemClick_Zrodla()
        {
            try
            {
                Model.Zrodla.EdycjaZrodelDanych okno = new Model.Zrodla.EdycjaZrodelDanych();
                okno.ShowDialog();
            }
            catch (Exception ex)
            {
                Log.Add(typeof(ModulStartowy), LogObjects.Kategoria.Error, "Wystąpił błąd podczas wykonywania polecenia menu MenuItemClick_Zrodla.", ex);
            }
        }

        private void MenuItemClick_WyswietlZrodla()
        {
            try
            {
                Model.Zrodla.EdycjaZrodelDanych okno = new Model.Zrodla.EdycjaZrodelDanych();
                okno.ShowDialog();
            }
            catch (Exception ex)
            {
                Log.Add(this.GetType(), LogObjects.Kategoria.Error, "Wystąpił błąd podczas wykonywania polecenia menu MenuItemClick_WyswietlZrodla.", ex);
            }
        }

        /// <summary>
        /// The dialog is preset for Analysis Services. After OK the source is added to local
        /// configuration and saved at once.
        /// </summary>
        private void MenuItemClick_ZrodlaAs()
        {
            try
            {
                Model.Zrodla.DodajEdytujZrodloKostek zrodla = new Model.Zrodla.DodajEdytujZrodloKostek();
                zrodla.UstalDomyslneZrodlo_AnalysisServices();
                if (zrodla.ShowDialog() == DialogResult.OK)
                {
                    Managers.MenadzerKonfiguracji.Instance.DodajLokalneZrodlo(zrodla.ZrodloKostek);
                    Managers.MenadzerKonfiguracji.Instance.ZapiszZmiany();
                }
            }
            catch (Exception ex)
            {
                Log.Add(this.GetType(), LogObjects.Kategoria.Error, "Wystąpił błąd podczas wykonywania polecenia menu MenuItemClick_ZrodlaAs.", ex);
            }
        }

        private void MenuItemClick_DodajZrodloCub()
        {
            try
            {
                Model.Zrodla.DodajEdytujZrodloKostek zrodla = new Model.Zrodla.DodajEdytujZrodloKostek();
                zrodla.UstalDomyslneZrodlo_LocalCube();
                if (zrodla.ShowDialog() == DialogResult.OK)
                {
                    // A chosen cube file with empty ObiektDanych is rejected, and nothing is
                    // added.
                    if (zrodla.ZrodloKostek.ObiektDanych.Length == 0)
                    {
                        Komunikaty.ShowError(Lang.GetMsg("WybranyPlikNieZawieraDanychOKostceOLAP"), null);
                        return;
                    }
                    Managers.MenadzerKonfiguracji.Instance.DodajLokalneZrodlo(zrodla.ZrodloKostek);
                    Managers.MenadzerKonfiguracji.Instance.ZapiszZmiany();
                }
            }
            catch (Exception ex)
            {
                Log.Add(this.GetType(), LogObjects.Kategoria.Error, "Wystąpił błąd podczas wykonywania polecenia menu MenuItemClick_DodajZrodloCub.", ex);
            }
        }

        /// <summary>
        /// The data source dialog is preset for SQL Server. On OK the source is added and saved.
        /// </summary>
        private void MenuItemClick_DodajZrodloSql()
        {
            try
            {
                Model.Zrodla.DodajEdytujZrodloDanych zrodla = new Model.Zrodla.DodajEdytujZrodloDanych();
                zrodla.UstalDomyslneZrodlo_MsSQL();
                if (zrodla.ShowDialog() == DialogResult.OK)
                {
                    Managers.MenadzerKonfiguracji.Instance.DodajLokalneZrodlo(zrodla.ZrodloDanych);
                    Managers.MenadzerKonfiguracji.Instance.ZapiszZmiany();
                }
            }
            catch (Exception ex)
            {
                Log.Add(this.GetType(), LogObjects.Kategoria.Error, "Wystąpił błąd podczas wykonywania polecenia menu MenuItemClick_DodajZrodloSql.", ex);
            }
        }

        private void MenuItemClick_DodajZrodloDbf()
        {

        }

        /// <summary>
        /// Same as the SQL source command, but preset for Access.
        /// </summary>
        private void MenuItemClick_DodajZrodloAccess()
        {
            try
            {
                Model.Zrodla.DodajEdytujZrodloDanych zrodla = new Model.Zrodla.DodajEdytujZrodloDanych();
                zrodla.UstalDomyslneZrodlo_Access();
                if (zrodla.ShowDialog() == DialogResult.OK)
                {
                    Managers.MenadzerKonfiguracji.Instance.DodajLokalneZrodlo(zrodla.ZrodloDanych);
                    Managers.MenadzerKonfiguracji.Instance.ZapiszZmiany();
                }
            }
            catch (Exception ex)
            {
                Log.Add(this.GetType(), LogObjects.Kategoria.Error, "Wystąpił błąd podczas wykonywania polecenia menu MenuItemClick_DodajZrodloAccess.", ex);
            }
        }

        private void MenuItemClick_DodajZrodloModel()
        {
            try
            {
                Model.Zrodla.WyborModeluZrodla zrodla = new Model.Zrodla.WyborModeluZrodla();
                if (zrodla.ShowDialog() == DialogResult.OK)
                {
                    // A model source is added only when no local source has the same NazwaZrodla.
                    // Otherwise an error is shown and nothing is saved.
                    if (Managers.MenadzerKonfiguracji.Instance.PobierzLokalneZrodlo(zrodla.ZrodloModel.NazwaZrodla) == null)
                    {
                        Managers.MenadzerKonfiguracji.Instance.DodajLokalneZrodlo(zrodla.ZrodloModel);
                        Managers.MenadzerKonfiguracji.Instance.ZapiszZmiany();
                    }
                    else
                        Komunikaty.ShowError(Lang.GetMsg("NaLiscieZrodelZnajdujeSieZrodloOPodanejNazwie"), null);
                }

            }
            catch (Exception ex)
            {
                Log.Add(this.GetType(), LogObjects.Kategoria.Error, "Wystąpił błąd podczas wykonywania polecenia menu MenuItemClick_DodajZrodloModel.", ex);
            }
        }

        /// <summary>
        /// The data server dialog is preset for SQL Server, and after OK the server is added to
        /// local configuration and saved.
        /// </summary>
        private void MenuItemClick_DodajSerwerMsSql()
        {
            try
            {
                Model.Serwery.DodajEdytujSerwerDanych serwerDanych = new Model.Serwery.DodajEdytujSerwerDanych();
                serwerDanych.UstalDomyslnySerwer_MsSQL();
                if (serwerDanych.ShowDialog() == DialogResult.OK)
                {
                    Managers.MenadzerKonfiguracji.Instance.DodajLokalnySerwerDanych(serwerDanych.SerwerDanych);
                    Managers.MenadzerKonfiguracji.Instance.ZapiszZmiany();
                }
            }
            catch (Exception ex)
            {
                Log.Add(this.GetType(), LogObjects.Kategoria.Error, "Wystąpił błąd podczas wykonywania polecenia menu MenuItemClick_DodajSerwerMsSql.", ex);
            }
        }

        /// <summary>
        /// Same as the SQL Server command, but preset for an Access server.
        /// </summary>
        private void MenuItemClick_DodajSerwerAccess()
        {
            try
            {
                Model.Serwery.DodajEdytujSerwerDanych serwerDanych = new Model.Serwery.DodajEdytujSerwerDanych();
                serwerDanych.UstalDomyslnySerwer_Access();
                if (serwerDanych.ShowDialog() == DialogResult.OK)
                {
                    Managers.MenadzerKonfiguracji.Instance.DodajLokalnySerwerDanych(serwerDanych.SerwerDanych);
                    Managers.MenadzerKonfiguracji.Instance.ZapiszZmiany();
                }
            }
            catch (Exception ex)
            {
                Log.Add(this.GetType(), LogObjects.Kategoria.Error, "Wystąpił błąd podczas wykonywania polecenia menu MenuItemClick_DodajSerwerAccess.", ex);
            }
        }

        /// <summary>
        /// Opens a new modeless Filtry window on each click.
        /// </summary>
        public static void MenuItemClick_FiltryBelka()
        {
            try
            {
                MireMex.Dialogs.Filtry filtry = new Dialogs.Filtry();
                filtry.Show();
            }
            catch (Exception ex)
            {
                Log.Add(typeof(ModulStartowy), LogObjects.Kategoria.Error, "Wystąpił błąd podczas wykonywania polecenia menu MenuItemClick_FiltryBelka.", ex);
            }
        }

        /// <summary>
        /// The sheet-filter command opens the same element-function wizard as
        /// menuButtonFunkcjaElement.
        /// </summary>
        private void MenuItemClick_FiltryArkusz()
        {
            try
            {
                MenuItemClick_FunkcjaElement();
            }
            catch (Exception ex)
            {
                Log.Add(typeof(ModulStartowy), LogObjects.Kategoria.Error, "Wystąpił błąd podczas wykonywania polecenia menu MenuItemClick_FiltryArkusz.", ex);
            }
        }

        public static void MenuItemClick_Publikuj()
        {
            try
            {
                object workbook = Connector.GetActiveWorkBook();
                // Publishing requires HasExtension to report true for the active workbook.
                // Otherwise the PUBLIKACJA_ERROR_009 message is shown.
                if (Connector.HasExtension(workbook) == false)
                    Komunikaty.ShowError(Lang.GetMsg("PUBLIKACJA_ERROR_009"));
                else
                {
                    try
                    {
                        MireMex.Model.Publikacja.Publikacja publikacja = new Model.Publikacja.Publikacja();
                        publikacja.ShowDialog();
                        if (publikacja.DialogResult == System.Windows.Forms.DialogResult.OK && publikacja.ElementyPublikacji != null)
                        {
                            Model.Publikacja.PostepPublikacji publikacjaPlik = new Model.Publikacja.PostepPublikacji();
                            // The progress window runs its ShowDialog on a separate thread with
                            // publikacjaPlik as the argument. Publishing itself runs on the
                            // calling thread and reports to that same object.
                            Thread thr = new Thread(new ParameterizedThreadStart(MireMex.Model.Publikacja.PostepPublikacji.ShowDialog));
                            thr.Start(publikacjaPlik);
                            Model.Publikacja.MenadzerPublikacji.Publikuj(workbook, publikacja.ElementyPublikacji, publikacjaPlik);
                        }
                    }
                    catch (Exception ex)
                    {
                        Log.Add(typeof(ModulStartowy), LogObjects.Kategoria.Error, "Wystąpił błąd podczas wykonywania polecenia menu MenuItemClick_Publikuj.", ex);
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Add(typeof(ModulStartowy), LogObjects.Kategoria.Error, "Wystąpił błąd podczas wykonywania polecenia menu MenuItemClick_Publikuj.", ex);
            }
        }

        /// <summary>
        /// Inserts the function formula for the configured language. en inserts "=FA()", de
        /// "=FB()", and pl or any other value "=FK()".
        /// </summary>
        private void MenuItemClick_FunkcjaFk()
        {
            try
            {
                switch (MenadzerKonfiguracji.Instance.Consts.Jezyk)
                {
                    case MenadzerJezykow.Lang.en: _connector.WstawFunkcje("=FA()"); break;
                    case MenadzerJezykow.Lang.de: _connector.WstawFunkcje("=FB()"); break;
                    case MenadzerJezykow.Lang.pl:
                    default: _connector.WstawFunkcje("=FK()"); break;
                }
            }
            catch (Exception ex)
            {
                Log.Add(this.GetType(), LogObjects.Kategoria.Error, "Wystąpił błąd podczas wykonywania polecenia menu MenuItemClick_FunkcjaFk.", ex);
            }
        }

        /// <summary>
        /// Same pattern as MenuItemClick_FunkcjaFk with the formulas "=FAD()", "=FBD()" and
        /// "=FKD()".
        /// </summary>
        private void MenuItemClick_FunkcjaFkd()
        {
            try
            {
                switch (MenadzerKonfiguracji.Instance.Consts.Jezyk)
                {
                    case MenadzerJezykow.Lang.en: _connector.WstawFunkcje("=FAD()"); break;
                    case MenadzerJezykow.Lang.de: _connector.WstawFunkcje("=FBD()"); break;
                    case MenadzerJezykow.Lang.pl:
                    default: _connector.WstawFunkcje("=FKD()"); break;
                }
            }
            catch (Exception ex)
            {
                Log.Add(this.GetType(), LogObjects.Kategoria.Error, "Wystąpił błąd podczas wykonywania polecenia menu MenuItemClick_FunkcjaFkd.", ex);
            }
        }

        private void MenuItemClick_FunkcjaMiara(string sRodzaj)
        {
            try
            {
                // sRodzaj selects the variant ("X", "D", "E" or "") and the language selects the
                // formula text. For example, "X" inserts "=MIARAX()" in Polish and "=KZAHLX()" in
                // German.
                switch (sRodzaj)
                {
                    case "X":
                        switch (MenadzerKonfiguracji.Instance.Consts.Jezyk)
                        {
                            case MenadzerJezykow.Lang.pl: Connector.WstawFunkcje("=MIARAX()"); break;
                            case MenadzerJezykow.Lang.de: Connector.WstawFunkcje("=KZAHLX()"); break;
                        }
                        break;
                    case "D":
                        switch (MenadzerKonfiguracji.Instance.Consts.Jezyk)
                        {
                            case MenadzerJezykow.Lang.pl: Connector.WstawFunkcje("=MIARAD()"); break;
                            case MenadzerJezykow.Lang.de: Connector.WstawFunkcje("=MIARAD()"); break;
                        }
                        break;
                    case "E":
                        switch (MenadzerKonfiguracji.Instance.Consts.Jezyk)
                        {
                            case MenadzerJezykow.Lang.pl: Connector.WstawFunkcje("=MIARAE()"); break;
                            case MenadzerJezykow.Lang.de: Connector.WstawFunkcje("=KZAHLE()"); break;
                        }
                        break;
                    case "":
                        switch (MenadzerKonfiguracji.Instance.Consts.Jezyk)
                        {
                            case MenadzerJezykow.Lang.pl: Connector.WstawFunkcje("=MIARA()"); break;
                            case MenadzerJezykow.Lang.de: Connector.WstawFunkcje("=KZAHL()"); break;
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                Log.Add(this.GetType(), LogObjects.Kategoria.Error, "Wystąpił błąd podczas wykonywania polecenia menu MenuItemClick_FunkcjaMiara.", ex);
            }
        }

        /// <summary>
        /// Inserts "=ZMIARA()" for Polish or "=ZKZAHL()" for German.
        /// </summary>
        private void MenuItemClick_FunkcjaZMiara()
        {
            try
            {
                switch (MenadzerKonfiguracji.Instance.Consts.Jezyk)
                {
                    case MenadzerJezykow.Lang.pl: Connector.WstawFunkcje("=ZMIARA()"); break;
                    case MenadzerJezykow.Lang.de: Connector.WstawFunkcje("=ZKZAHL()"); break;
                }
            }
            catch (Exception ex)
            {
                Log.Add(this.GetType(), LogObjects.Kategoria.Error, "Wystąpił błąd podczas wykonywania polecenia menu MenuItemClick_FunkcjaZMiara.", ex);
            }
        }

        /// <summary>
        /// Inserts "=OMIARA()" for Polish or "=OKZAHL()" for German.
        /// </summary>
        private void MenuItemClick_FunkcjaOMiara()
        {
            try
            {
                switch (MenadzerKonfiguracji.Instance.Consts.Jezyk)
                {
                    case MenadzerJezykow.Lang.pl: Connector.WstawFunkcje("=OMIARA()"); break;
                    case MenadzerJezykow.Lang.de: Connector.WstawFunkcje("=OKZAHL()"); break;
                }
            }
            catch (Exception ex)
            {
                Log.Add(this.GetType(), LogObjects.Kategoria.Error, "Wystąpił błąd podczas wykonywania polecenia menu MenuItemClick_FunkcjaOMiara.", ex);
            }
        }

        /// <summary>
        /// The same formula text is used for every language.
        /// </summary>
        private void MenuItemClick_FunkcjaLink()
        {
            try
            {
                Connector.WstawFunkcje("=LINK()");
            }
            catch (Exception ex)
            {
                Log.Add(this.GetType(), LogObjects.Kategoria.Error, "Wystąpił błąd podczas wykonywania polecenia menu MenuItemClick_FunkcjaLink.", ex);
            }
        }

        private void MenuItemClick_FunkcjaElement()
        {
            try
            {
                // Opens the element-function wizard modelessly with the arguments null, null, true
                // and null.
                Dialogs.KreatorFunkcjiElement okno = new Dialogs.KreatorFunkcjiElement(null, null, true, null);
                okno.Show();
            }
            catch (Exception ex)
            {
                Log.Add(this.GetType(), LogObjects.Kategoria.Error, "Wystąpił błąd podczas wykonywania polecenia menu MenuItemClick_FunkcjaElement.", ex);
            }
        }

        /// <summary>
        /// Inserts "=XFILTR()" for Polish or "=XFILTER()" for German.
        /// </summary>
        private void MenuItemClick_FunkcjaXFiltr()
        {
            try
            {
                switch (MenadzerKonfiguracji.Instance.Consts.Jezyk)
                {
                    case MenadzerJezykow.Lang.pl: Connector.WstawFunkcje("=XFILTR()"); break;
                    case MenadzerJezykow.Lang.de: Connector.WstawFunkcje("=XFILTER()"); break;
                }
            }
            catch (Exception ex)
            {
                Log.Add(this.GetType(), LogObjects.Kategoria.Error, "Wystąpił błąd podczas wykonywania polecenia menu MenuItemClick_FunkcjaXFiltr.", ex);
            }
        }

        private void MenuItemClick_Asystent()
        {
            try
            {
                // The general assistant command opens the import assistant.
                MenuItemClick_AsystentImportu();
            }
            catch (Exception ex)
            {
                Log.Add(this.GetType(), LogObjects.Kategoria.Error, "Wystąpił błąd podczas wykonywania polecenia menu MenuItemClick_Asystent.", ex);
            }
        }

        /// <summary>
        /// Opens the import assistant modelessly, and is refused while a cell is being edited.
        /// </summary>
        private void MenuItemClick_AsystentImportu()
        {
            try
            {
                if (Connector.IsInEditMode())
                    Komunikaty.ShowError(Lang.GetMsg("NieDaSieUruchomicAsystentaImportu"), null, true);
                else
                {
                    Model.AsystentImportu.AsystentImportu kreatorImportu = new Model.AsystentImportu.AsystentImportu();
                    kreatorImportu.Show();
                }
            }
            catch (Exception ex)
            {
                Log.Add(this.GetType(), LogObjects.Kategoria.Error, "Wystąpił błąd podczas wykonywania polecenia menu MenuItemClick_AsystentImportu.", ex);
            }
        }

        private void MenuItemClick_AsystentImportu_FK()
        {
            try
            {
                if (Connector.IsInEditMode())
                    Komunikaty.ShowError(Lang.GetMsg("NieDaSieUruchomicAsystentaImportuFK"), null, true);
                else
                {
                    // The true argument opens the source editor in the mode used by the FK import
                    // assistant.
                    Model.Zrodla.EdycjaZrodelDanych zrodla = new Model.Zrodla.EdycjaZrodelDanych(true);
                    zrodla.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                Log.Add(this.GetType(), LogObjects.Kategoria.Error, "Wystąpił błąd podczas wykonywania polecenia menu MenuItemClick_AsystentImportu_FK.", ex);
            }
        }

        private void MenuItemClick_FormatkaAsystentaImportu()
        {
            try
            {
                if (Connector.IsInEditMode())
                    Komunikaty.ShowError(Lang.GetMsg("NieDaSieUruchomicAsystentaImportu"), null, true);
                else
                {
                    // The model chooser's accept button is relabelled with the localised
                    // "Wybierz". On OK an import form is created for the chosen model.
                    Dialogs.WyborModelu wybor = new Dialogs.WyborModelu(true, true);
                    wybor.AcceptButtonText = Lang.GetMsg("Wybierz");
                    if (wybor.ShowDialog() == DialogResult.OK)
                        Model.AsystentImportu.MenadzerAsystentaImportu.Instance.UtworzFormatke(wybor.Model);
                }
            }
            catch (Exception ex)
            {
                Log.Add(this.GetType(), LogObjects.Kategoria.Error, "Wystąpił błąd podczas wykonywania polecenia menu MenuItemClick_FormatkaAsystentaImportu.", ex);
            }
        }

        private void MenuItemClick_AsystentImportuj()
        {
            try
            {
                // Imports the form through the import assistant manager; there is no cell-edit
                // check on this path.
                Model.AsystentImportu.MenadzerAsystentaImportu.Instance.ImportujFormatke();
            }
            catch (Exception ex)
            {
                Log.Add(this.GetType(), LogObjects.Kategoria.Error, "Wystąpił błąd podczas wykonywania polecenia menu MenuItemClick_AsystentImportuj.", ex);
            }
        }

        public static void MenuItemClick_OknoKomunikatow()
        {
            try
            {
                // Only makes the existing window visible. If startup failed before the window was
                // created, nothing happens.
                if (OknoKomunikaty != null)
                    OknoKomunikaty.Visible = true;
            }
            catch (Exception ex)
            {
                Log.Add(typeof(ModulStartowy), LogObjects.Kategoria.Error, "Wystąpił błąd podczas wykonywania polecenia menu MenuItemClick_OknoKomunikatow.", ex);
            }
        }

        /// <summary>
        /// Help opens the language's .chm file from the install folder, falling back to
        /// xelfinpomoc.chm. For English with xelfinpomoc_en.chm missing, the generic file is opened
        /// if present; if neither exists an error is shown. The file is opened through its
        /// associated program.
        /// </summary>
        public static void MenuItemClick_Pomoc()
        {
            try
            {
                string fileName;

                switch (MenadzerKonfiguracji.Instance.Consts.Jezyk)
                {
                    case MenadzerJezykow.Lang.de: fileName = "xelfinpomoc_de.chm"; break;
                    case MenadzerJezykow.Lang.en: fileName = "xelfinpomoc_en.chm"; break;
                    case MenadzerJezykow.Lang.pl:
                    default: fileName = "xelfinpomoc_pl.chm"; break;
                }

                if (!File.Exists(Sciezki.InstallPath + fileName))
                    fileName = "xelfinpomoc.chm";

                if (File.Exists(Sciezki.InstallPath + fileName))
                {
                    Process pomoc = new Process();
                    pomoc.StartInfo = new ProcessStartInfo(Sciezki.InstallPath + fileName);
                    pomoc.Start();
                }
                else
                    Komunikaty.ShowError(Lang.GetMsg("PlikPomocyJestNiedostepny"), null);
            }
            catch (Exception ex)
            {
                Log.Add(typeof(ModulStartowy), LogObjects.Kategoria.Error, "Wystąpił błąd podczas wykonywania polecenia menu MenuItemClick_Pomoc.", ex);
                Komunikaty.ShowError(Lang.GetMsg("NieOdnalezionoPlikuPomocy"), null);
            }
        }

        /// <summary>
        /// Opens the manual PDF for the configured language, defaulting to "_pl". A missing file
        /// shows an error with the full path. If starting the viewer throws, the error is logged
        /// and the GetReader dialog is offered.
        /// </summary>
        public static void MenuItemClick_Podrecznik()
        {
            string jezykStr = "_pl";
            switch (MenadzerKonfiguracji.Instance.Consts.Jezyk)
            {
                case MenadzerJezykow.Lang.de: jezykStr = "_de"; break;
                case MenadzerJezykow.Lang.en: jezykStr = "_en"; break;
            }

            if (!File.Exists(Sciezki.InstallPath + "xelfinpodrecznik" + jezykStr + ".pdf"))
            {
                Komunikaty.ShowError(Lang.GetMsg("NieOdnalezionoPlikuPodrecznika", Sciezki.InstallPath + "xelfinpodrecznik" + jezykStr + ".pdf"), null);
                return;
            }

            try
            {
                Process podrecznik = new Process();
                podrecznik.StartInfo = new ProcessStartInfo(Sciezki.InstallPath + "xelfinpodrecznik" + jezykStr + ".pdf");
                podrecznik.Start();
            }
            catch (Exception ex)
            {
                Log.Add(typeof(ModulStartowy), LogObjects.Kategoria.Error, "Wystąpił błąd podczas wykonywania polecenia menu MenuItemClick_Podrecznik.", ex);
                //brak acrobata - uruchom czytnika

                try
                {
                    Dialogs.GetReader okno = new Dialogs.GetReader();
                    okno.ShowDialog();
                }
                catch { }
            }
        }

        /// <summary>
        /// Shows the about dialog modally.
        /// </summary>
        public static void MenuItemClick_OProgramie()
        {
            try
            {
                Dialogs.OXelfinie okno = new Dialogs.OXelfinie();
                okno.ShowDialog();
            }
            catch (Exception ex)
            {
                Log.Add(typeof(ModulStartowy), LogObjects.Kategoria.Error, "Wystąpił błąd podczas wykonywania polecenia menu MenuItemClick_OProgramie.", ex);
            }
        }

        /// <summary>
        /// Opens the data-source wizard modelessly; it is refused while a cell is being edited.
        /// </summary>
        public static void WstawTabelePrzestawna()
        {
            try
            {
                if (Connector.IsInEditMode())
                    Komunikaty.ShowError(Lang.GetMsg("NieDaSieWstawicTabeliPrzestawnej"), null, true);
                else
                {
                    Model.Zrodla.WyborZrodlaDanych kreator = new Model.Zrodla.WyborZrodlaDanych();
                    kreator.Show();
                }
            }
            catch (Exception ex)
            {
                Log.Add(typeof(ModulStartowy), LogObjects.Kategoria.Error, "Wystąpił błąd podczas wykonywania polecenia menu WstawTabelePrzestawna.", ex);
            }
        }

        public void MenuItemClick_Przewodnik()
        {
            try
            {
                // Needs a registered program and a guide file for the current Excel version. Each
                // successful call opens a new window and replaces the Przewodnik reference.
                if (Licencja.MenadzerLicencji.Instance.Licencja.ProgramZarejestrowany
                     && System.IO.File.Exists(Sciezki.UserData + "Ixdavel\\Przewodnik\\" + Dialogs.Przewodnik.ExcelVersion + "Przewodnik.xml"))
                {
                    Przewodnik = new Dialogs.Przewodnik();
                    Przewodnik.Show();
                    Przewodnik.BringToFront();
                }
                else
                    Lib.Komunikaty.ShowError(Lang.GetMsg("PlikPrzewodnikaJestNiedostepny"));
            }
            catch (Exception ex)
            {
                Log.Add(typeof(ModulStartowy), LogObjects.Kategoria.Error, "Wystąpił błąd podczas wykonywania polecenia menu MenuItemClick_Przewodnik.", ex);
            }
        }
    }
}
