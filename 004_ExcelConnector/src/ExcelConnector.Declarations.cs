using System;
using System.Collections.Generic;
using System.Runtime.InteropServices.ComTypes;
using System.Text.RegularExpressions;
using Lib;

namespace ExcelConnector
{
    public partial class ExcelConnector : IAppEvents, ICommandBarButtonEvents, ICommandBarComboBoxEvents
    {
        #region Typy

        public enum ConnectorType
        {
            Excel2003,
            Excel2007,
            Excel2010,
            Excel2013,
            Excel2016
        }

        /// <summary>
        /// Polecenia menu Excela 2003; nazwa polecenia jest tagiem jego kontrolki.
        /// </summary>
        public enum PoleceniaMenu
        {
            WlasciwosciSkoroszytu, Konsolidacja, PrzeliczOdswiez, PrzeliczOdswiezArkusz, PrzeliczOdswiezSkoroszyt, PrzeliczOdswiezWszystko,
            WyczyscBuforZapytan, WyczyscBuforSchematowKostek, WyczyscBuforExcela, Konfiguracja,
            Zapisz, Zapisz_Arkusz, Zapisz_Skoroszyt, Zapisz_Pliki, PobierzDane, PobierzDane_Model, PobierzDane_Skoroszyt, PobierzDane_Pliki,
            ProcesowanieKostki, ProcesowanieKostki_Skoroszyt, ProcesowanieKostki_Model,
            KreatorRaportow, KreatorRaportowWstawTabele, KreatorRaportowZmienTabeleNaRaport, KreatorRaportowZmienTabeleNaRaportZMIARA, KreatorRaportowZmienTabeleNaPlan,
            Zrodla, FiltryBelka, FiltryArkusz, Publikuj,
            FunkcjaFk, FunkcjaFkd, FunkcjaMiara, FunkcjaMiaraD, FunkcjaMiaraX, FunkcjaMiaraE, FunkcjaZMiara, FunkcjaOMiara, FunkcjaXFiltr, FunkcjaElement,
            TworzenieModelu, MapowanieModelu, MapowanieDynamiczneModelu,
            Asystent, AsystentImportu, AsystentImportu_FK, FormatkaAsystentaImportu, AsystentImportuj,
            Opcje, OknoKomunikatow, Wtyczki, Pomoc, Przewodnik, OProgramie, Zarejestruj, TrybPracy
        }

        [Flags]
        public enum PivotMenuItem
        {
            MiaraX = 1,
            MiaraD = 2,
            Miara = 4,
            Element = 8,
            WezDoPlanu = 16,
            ZmienZrodlo = 32
        }

        public enum PolozenieWymiaruTabeliPrzestawnej { Filtr, Kolumna, Wiersz }

        public enum RodzajObszaruTabeliPrzestawnej { Filtry, Kolumny, Miary, Wartosci, Wiersze }

        /// <summary>
        /// Stałe Excela przekazywane do SpecialCells; All oznacza wszystkie komórki bez filtra.
        /// </summary>
        public enum XlCellType
        {
            All = 0,
            xlCellTypeFormulas = -4123,
            xlCellTypeVisible = 12
        }

        enum MsoControlType
        {
            MsoControlButton = 1,
            MsoControlDropdown = 3,
            MsoControlPopup = 10
        }

        public delegate bool OnWorkbookBeforeSaveDelegate(object Wb, bool SaveAsUI);
        public delegate void OnWorkbookBeforeXmlExportDelegate(object Wb, object Map, string Url, ref bool Cancel);
        public delegate void OnWorkbookBeforeXmlImportDelegate(object Wb, object Map, string Url, bool IsRefresh, ref bool Cancel);
        public delegate void OnWorkbookDeactivateDelegate(object Wb);
        public delegate void OnWorkbookNewSheetDelegate(object Wb, object Sh);
        public delegate void OnWorkbookOpenDelegate(object Wb);
        public delegate void OnWorkbookPivotTableCloseConnectionDelegate(object Wb, object Target);
        public delegate void OnWorkbookPivotTableOpenConnectionDelegate(object Wb, object Target);
        public delegate void OnWorkbookRowsetCompleteDelegate(object Wb, string Description, string Sheet, bool Success);
        public delegate void OnWorkbookSyncDelegate(object Wb, object SyncEventType);
        public delegate void OnInvokeMenuItemClickHandlerDelegate(PoleceniaMenu polecenieMenu);
        public delegate void OnInvokeMenuItemChangeHandlerDelegate(PoleceniaMenu polecenieMenu, int index);
        public delegate void OnMenuItemCellClickDelegate(object Ctrl, ref bool CancelDefault);
        public delegate void OnPivotMenuItemCellClickDelegate(object Ctrl, ref bool CancelDefault);
        public delegate void OnWorkbookBeforeDoubleClickDelegate(object Target, ref bool Cancel);
        public delegate void OnErrorDelegate(Type type, string wpis, Exception ex);
        public delegate void OnSheetActivateDelegate(object Sh);
        public delegate void OnSheetChangeDelegate(object Sh, object Target);
        public delegate void OnSheetSelectionChangeDelegate(object Sh, object Target);
        public delegate void OnSheetCalculateDelegate(object Sh);
        public delegate void OnWorkbookActivateDelegate(object Wb);
        public delegate bool OnWorkbookBeforeCloseDelegate(object Wb);
        public delegate void OnCommandBarComboBoxChangeDelegate(object Ctrl);

        #endregion

        #region Pola

        private object _application;
        private RCNames _rcNames;
        private ConnectorType _connectorType;
        private Licencja.Licencja _licencja;

        private OnWorkbookBeforeSaveDelegate _onWorkbookBeforeSave;
        private OnWorkbookBeforeXmlExportDelegate _onWorkbookBeforeXmlExport;
        private OnWorkbookBeforeXmlImportDelegate _onWorkbookBeforeXmlImport;
        private OnWorkbookDeactivateDelegate _onWorkbookDeactivate;
        private OnWorkbookNewSheetDelegate _onWorkbookNewSheet;
        private OnWorkbookOpenDelegate _onWorkbookOpen;
        private OnWorkbookPivotTableCloseConnectionDelegate _onWorkbookPivotTableCloseConnection;
        private OnWorkbookPivotTableOpenConnectionDelegate _onWorkbookPivotTableOpenConnection;
        private OnWorkbookRowsetCompleteDelegate _onWorkbookRowsetComplete;
        private OnWorkbookSyncDelegate _onWorkbookSync;
        private OnInvokeMenuItemClickHandlerDelegate _onInvokeMenuItemClickHandler;
        private OnInvokeMenuItemChangeHandlerDelegate _onInvokeMenuItemChangeHandler;
        private OnMenuItemCellClickDelegate _onMenuItemCellClick;
        private OnPivotMenuItemCellClickDelegate _onPivotMenuItemCellClick;
        private OnWorkbookBeforeDoubleClickDelegate _onWorkbookBeforeDoubleClick;
        private OnErrorDelegate _onError;

        private object _cmdBarCell;
        private object _cmdBarPivotTable;
        private object _menuItemFKDrill;
        private object _pivotMenuItemWezDoRaportuX;
        private object _pivotMenuItemWezDoRaportuD;
        private object _pivotMenuItemWezDoRaportu;
        private object _pivotMenuItemElementWezDoRaportu;
        private object _pivotMenuItemWezDoPlanu;
        private object _pivotMenuItemZmienZrodlo;
        private object _excel2003MenuBar;
        private object _trybPracyComboBox;

        private IConnectionPoint _connectionPointCommandBarButtonEvents;
        private IConnectionPoint _connectionPointCommandBarComboBoxEvents;

        private static readonly IManagerJezykow Lang = MenadzerJezykow.ForClass(MenadzerJezykow.Project.ExcelConnector, typeof(ExcelConnector));

        public static readonly Regex RegexHour = new Regex(@"^\d{1,2}:\d{2}(:\d{2})?$");
        public static readonly Regex RegexA1 = new Regex(@"^\$?[A-Z]{1,3}\$?\d+(:\$?[A-Z]{1,3}\$?\d+)?$", RegexOptions.IgnoreCase);
        public static readonly Regex RegexR1C1 = new Regex(@"^[RWZ](\[-?\d+\]|\d*)[CKS](\[-?\d+\]|\d*)(:[RWZ](\[-?\d+\]|\d*)[CKS](\[-?\d+\]|\d*))?$", RegexOptions.IgnoreCase);

        private static char _separatorParametrowFormuly;

        /// <summary>
        /// Separator parametrów formuły z ustawień regionalnych systemu: ',' gdy separatorem listy
        /// jest ',' a dziesiętnym '.', w pozostałych przypadkach ';'. Kulturę czyta nowy wątek, bo
        /// konstruktor ustawia bieżącemu wątkowi język Excela.
        /// </summary>
        public static char SeparatorParametrowFormuly
        {
            get
            {
                if (_separatorParametrowFormuly == '\0')
                {
                    State state = new State();
                    System.Threading.Thread t = new System.Threading.Thread(s => ((State)s).Result = System.Threading.Thread.CurrentThread.CurrentCulture);
                    t.Start(state);
                    t.Join();
                    _separatorParametrowFormuly = state.Result.TextInfo.ListSeparator == "," && state.Result.NumberFormat.NumberDecimalSeparator == "." ? ',' : ';';
                }
                return _separatorParametrowFormuly;
            }
        }

        public readonly List<char> FunctionNameDelimiters = new List<char>(new[] { '+', '-', '*', '/', '%', '^', '=', '>', '<', '(', ')', '&', ' ', SeparatorParametrowFormuly });

        #endregion

        #region Zdarzenia

        public event OnSheetActivateDelegate OnSheetActivate;
        public event OnSheetChangeDelegate OnSheetChange;
        public event OnSheetSelectionChangeDelegate OnSheetSelectionChange;
        public event OnSheetCalculateDelegate OnSheetCalculate;
        public event OnWorkbookActivateDelegate OnWorkbookActivate;
        public event OnWorkbookBeforeCloseDelegate OnWorkbookBeforeClose;
        /// <summary>
        /// Zmiana listy rozwijanej paska, która nie jest poleceniem menu (np. paska filtrów).
        /// </summary>
        public event OnCommandBarComboBoxChangeDelegate OnCommandBarComboBoxChange;

        #endregion

        #region Obsługa zdarzeń Excela

        public void SheetActivate(object Sh) { OnSheetActivate?.Invoke(Sh); }
        public void SheetDeactivate(object Sh) { }
        public void SheetCalculate(object Sh) { OnSheetCalculate?.Invoke(Sh); }
        public void SheetChange(object Sh, object Target) { OnSheetChange?.Invoke(Sh, Target); }
        public void WorkbookOpen(object Wb) { _onWorkbookOpen?.Invoke(Wb); }
        public void WorkbookActivate(object Wb) { OnWorkbookActivate?.Invoke(Wb); }
        public void WorkbookDeactivate(object Wb) { _onWorkbookDeactivate?.Invoke(Wb); }

        public void WorkbookBeforeClose(object Wb, ref bool cancel)
        {
            OnWorkbookBeforeCloseDelegate h = OnWorkbookBeforeClose;
            if (h != null) cancel = h(Wb);
        }

        public void WorkbookBeforeSave(object Wb, bool saveAsUI, ref bool cancel)
        {
            OnWorkbookBeforeSaveDelegate h = _onWorkbookBeforeSave;
            if (h != null) cancel = h(Wb, saveAsUI);
        }

        public void WorkbookBeforePrint(object Wb, ref bool cancel) { }
        public void WorkbookNewSheet(object Wb, object worksheet) { _onWorkbookNewSheet?.Invoke(Wb, worksheet); }
        public void WorkbookAddinInstall(object Wb) { }
        public void WorkbookAddinUninstall(object Wb) { }
        public void SheetFollowHyperlink(object Sh, object Target) { }
        public void SheetPivotTableUpdate(object Sh, object Target) { }
        public void WorkbookPivotTableCloseConnection(object Wb, object target) { _onWorkbookPivotTableCloseConnection?.Invoke(Wb, target); }
        public void WorkbookPivotTableOpenConnection(object Wb, object target) { _onWorkbookPivotTableOpenConnection?.Invoke(Wb, target); }
        public void WorkbookSync(object Wb, object syncEventType) { _onWorkbookSync?.Invoke(Wb, syncEventType); }
        public void WorkbookBeforeXmlImport(object Wb, object map, string url, bool isRefresh, ref bool cancel) { _onWorkbookBeforeXmlImport?.Invoke(Wb, map, url, isRefresh, ref cancel); }
        public void WorkbookAfterXmlImport(object Wb, object map, bool isRefresh, object result) { }
        public void WorkbookBeforeXmlExport(object Wb, object map, string url, ref bool cancel) { _onWorkbookBeforeXmlExport?.Invoke(Wb, map, url, ref cancel); }
        public void WorkbookAfterXmlExport(object Wb, object map, string url, object result) { }
        public void WorkbookRowsetComplete(object Wb, string description, string sheet, bool success) { _onWorkbookRowsetComplete?.Invoke(Wb, description, sheet, success); }
        public void AfterCalculate() { }
        public void WindowResize(object Wb, object window) { }
        public void WindowActivate(object Wb, object window) { }
        public void WindowDeactivate(object Wb, object window) { }
        public void NewWorkbook(object Wb) { }
        public void SheetSelectionChange(object Sh, object Target) { OnSheetSelectionChange?.Invoke(Sh, Target); }
        public void SheetBeforeDoubleClick(object Sh, object target, ref bool cancel) { _onWorkbookBeforeDoubleClick?.Invoke(target, ref cancel); }
        public void SheetBeforeRightClick(object Sh, object target, ref bool cancel) { }

        /// <summary>
        /// Kliknięcie przycisku: tag "FKDrill" trafia do menu komórki, tagi menu tabeli
        /// przestawnej do OnPivotMenuItemCellClick, nazwa polecenia menu do jego obsługi.
        /// </summary>
        public void Click(object Ctrl, ref bool CancelDefault)
        {
            string tag = Funkcje_PobierzTagObiektu(Ctrl);
            if (tag == "FKDrill")
                _onMenuItemCellClick?.Invoke(Ctrl, ref CancelDefault);
            else if (tag.EndsWith("WezDoRaportu") || tag == "WezDoPlanu" || tag == "ZmienZrodlo")
                _onPivotMenuItemCellClick?.Invoke(Ctrl, ref CancelDefault);
            else if (Enum.IsDefined(typeof(PoleceniaMenu), tag))
                _onInvokeMenuItemClickHandler?.Invoke((PoleceniaMenu)Enum.Parse(typeof(PoleceniaMenu), tag));
        }

        public void Change(object Ctrl)
        {
            string tag = Funkcje_PobierzTagObiektu(Ctrl);
            if (Enum.IsDefined(typeof(PoleceniaMenu), tag))
                _onInvokeMenuItemChangeHandler?.Invoke((PoleceniaMenu)Enum.Parse(typeof(PoleceniaMenu), tag), Conv.ToInt32(Reflection.GetProperty(Ctrl, "ListIndex")));
            else
                OnCommandBarComboBoxChange?.Invoke(Ctrl);
        }

        /// <summary>
        /// Podłącza ten obiekt jako odbiorcę zdarzeń interfejsu type obiektu source; cookie trafia do
        /// cookies pod punktem połączenia, na którym je uzyskano.
        /// </summary>
        private void AdviseEvents(Type type, object source, Dictionary<object, int> cookies)
        {
            try
            {
                Guid guid = type.GUID;
                IConnectionPoint connectionPoint;
                ((IConnectionPointContainer)source).FindConnectionPoint(ref guid, out connectionPoint);
                int cookie;
                connectionPoint.Advise(this, out cookie);
                cookies[connectionPoint] = cookie;
            }
            catch (Exception ex)
            {
                LogError("AdviseEvents()", ex);
            }
        }

        /// <summary>
        /// Jak wyżej dla kontrolek pasków: cookie trafia do listy cookies, punkt połączenia do connectionPoint.
        /// </summary>
        private void AdviseEvents(Type type, object source, List<int> cookies, ref IConnectionPoint connectionPoint)
        {
            Dictionary<object, int> cookie = new Dictionary<object, int>();
            AdviseEvents(type, source, cookie);
            foreach (KeyValuePair<object, int> c in cookie)
            {
                cookies.Add(c.Value);
                connectionPoint = (IConnectionPoint)c.Key;
            }
        }

        private static void UnadviseEvents(Dictionary<object, int> cookies)
        {
            foreach (KeyValuePair<object, int> cookie in cookies)
                ((IConnectionPoint)cookie.Key).Unadvise(cookie.Value);
        }

        #endregion
    }
}
