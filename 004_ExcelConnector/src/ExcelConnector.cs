/*
 * Connects to a running Excel instance entirely through late-bound reflection calls. The
 * constructor takes the row/column naming scheme and the thread culture from Excel's language ID,
 * and the connector type from Excel's major version. It then adds two add-ins, subscribes to
 * application events and places buttons on the cell context menu. Consumers subscribe to the
 * public events, each backed by a private delegate field, and receive failures through OnError,
 * which LogError raises. Advise cookies gathered in the lists and dictionaries are released by the
 * finalizer, and pivot table context menu buttons are created from a flags value.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Windows.Forms;
using Lib;
using Licencja;

namespace ExcelConnector
{
  public partial class ExcelConnector : IAppEvents, ICommandBarButtonEvents, ICommandBarComboBoxEvents
  {
    #region Fields

    /// <summary>
    /// Cookies returned when advising command bar button event sinks. The finalizer passes each one
    /// to Unadvise on the button connection point, so every cookie stored here must come from that
    /// connection point.
    /// </summary>
    private readonly List<int> _commandBarButtonEventsCookie = new List<int>();
    /// <summary>
    /// Cookies for combo box event sinks, released in the finalizer through the combo box
    /// connection point in the same way as the button cookies.
    /// </summary>
    private readonly List<int> _commandBarComboBoxEventsCookie = new List<int>();

    #region Excel 2003

    private readonly List<object> _excel2003MenuItems = new List<object>();
    /// <summary>
    /// Maps each advised COM source object, namely the application and each cell menu button, to
    /// its advise cookie. UnadviseEvents consumes it in the finalizer.
    /// </summary>
    private readonly Dictionary<object, int> _adviseCellMenuCookies = new Dictionary<object, int>();
    /// <summary>
    /// Cookies for pivot table menu sources, released in the finalizer after the cell menu ones.
    /// </summary>
    private readonly Dictionary<object, int> _advisePivotTableMenuCookies = new Dictionary<object, int>();

    #endregion

    #endregion

    #region Properties

    #region Events

    /// <summary>
    /// Every event accessor here updates its private delegate field with a compare-and-swap loop
    /// instead of a lock: read the current list, build a new one, and store it only if the field
    /// still holds what was read.
    /// </summary>
    public event OnWorkbookBeforeSaveDelegate OnWorkbookBeforeSave
    {
      add
      {
        OnWorkbookBeforeSaveDelegate Handler;

        do
        {
          Handler = _onWorkbookBeforeSave;
          // Delegate.Combine with a null current value just returns the new handler, so the first
          // subscription needs no special case.
          OnWorkbookBeforeSaveDelegate newHandler = (OnWorkbookBeforeSaveDelegate)Delegate.Combine(Handler, value);
          // CompareExchange returns the value it found. A mismatch means another thread replaced
          // the list after the read, so the loop repeats with fresh data and no concurrent
          // subscription is lost.
          if (System.Threading.Interlocked.CompareExchange(ref _onWorkbookBeforeSave, newHandler, Handler) == Handler)
            break;
        } while (true);
      }
      // Removing a handler that was never added leaves the list unchanged and the exchange still
      // succeeds. Removing the last handler sets the field back to null.
      remove
      {
        OnWorkbookBeforeSaveDelegate Handler;

        do
        {
          Handler = _onWorkbookBeforeSave;
          OnWorkbookBeforeSaveDelegate newHandler = (OnWorkbookBeforeSaveDelegate)Delegate.Remove(Handler, value);
          if (System.Threading.Interlocked.CompareExchange(ref _onWorkbookBeforeSave, newHandler, Handler) == Handler)
            break;
        } while (true);
      }
    }
    public event OnWorkbookBeforeXmlExportDelegate OnWorkbookBeforeXmlExport
    {
      add
      {
        OnWorkbookBeforeXmlExportDelegate Handler;

        do
        {
          Handler = _onWorkbookBeforeXmlExport;
          OnWorkbookBeforeXmlExportDelegate newHandler = (OnWorkbookBeforeXmlExportDelegate)Delegate.Combine(Handler, value);
          if (System.Threading.Interlocked.CompareExchange(ref _onWorkbookBeforeXmlExport, newHandler, Handler) == Handler)
            break;
        } while (true);
      }
      remove
      {
        OnWorkbookBeforeXmlExportDelegate Handler;

        do
        {
          Handler = _onWorkbookBeforeXmlExport;
          OnWorkbookBeforeXmlExportDelegate newHandler = (OnWorkbookBeforeXmlExportDelegate)Delegate.Remove(Handler, value);
          if (System.Threading.Interlocked.CompareExchange(ref _onWorkbookBeforeXmlExport, newHandler, Handler) == Handler)
            break;
        } while (true);
      }
    }
    public event OnWorkbookBeforeXmlImportDelegate OnWorkbookBeforeXmlImport
    {
      add
      {
        OnWorkbookBeforeXmlImportDelegate Handler;

        do
        {
          Handler = _onWorkbookBeforeXmlImport;
          OnWorkbookBeforeXmlImportDelegate newHandler = (OnWorkbookBeforeXmlImportDelegate)Delegate.Combine(Handler, value);
          if (System.Threading.Interlocked.CompareExchange(ref _onWorkbookBeforeXmlImport, newHandler, Handler) == Handler)
            break;
        } while (true);
      }
      remove
      {
        OnWorkbookBeforeXmlImportDelegate Handler;

        do
        {
          Handler = _onWorkbookBeforeXmlImport;
          OnWorkbookBeforeXmlImportDelegate newHandler = (OnWorkbookBeforeXmlImportDelegate)Delegate.Remove(Handler, value);
          if (System.Threading.Interlocked.CompareExchange(ref _onWorkbookBeforeXmlImport, newHandler, Handler) == Handler)
            break;
        } while (true);
      }
    }
    public event OnWorkbookDeactivateDelegate OnWorkbookDeactivate
    {
      add
      {
        OnWorkbookDeactivateDelegate Handler;

        do
        {
          Handler = _onWorkbookDeactivate;
          OnWorkbookDeactivateDelegate newHandler = (OnWorkbookDeactivateDelegate)Delegate.Combine(Handler, value);
          if (System.Threading.Interlocked.CompareExchange(ref _onWorkbookDeactivate, newHandler, Handler) == Handler)
            break;
        } while (true);
      }
      remove
      {
        OnWorkbookDeactivateDelegate Handler;

        do
        {
          Handler = _onWorkbookDeactivate;
          OnWorkbookDeactivateDelegate newHandler = (OnWorkbookDeactivateDelegate)Delegate.Remove(Handler, value);
          if (System.Threading.Interlocked.CompareExchange(ref _onWorkbookDeactivate, newHandler, Handler) == Handler)
            break;
        } while (true);
      }
    }
    public event OnWorkbookNewSheetDelegate OnWorkbookNewSheet
    {
      add
      {
        OnWorkbookNewSheetDelegate Handler;

        do
        {
          Handler = _onWorkbookNewSheet;
          OnWorkbookNewSheetDelegate newHandler = (OnWorkbookNewSheetDelegate)Delegate.Combine(Handler, value);
          if (System.Threading.Interlocked.CompareExchange(ref _onWorkbookNewSheet, newHandler, Handler) == Handler)
            break;
        } while (true);
      }
      remove
      {
        OnWorkbookNewSheetDelegate Handler;

        do
        {
          Handler = _onWorkbookNewSheet;
          OnWorkbookNewSheetDelegate newHandler = (OnWorkbookNewSheetDelegate)Delegate.Remove(Handler, value);
          if (System.Threading.Interlocked.CompareExchange(ref _onWorkbookNewSheet, newHandler, Handler) == Handler)
            break;
        } while (true);
      }
    }
    public event OnWorkbookOpenDelegate OnWorkbookOpen
    {
      add
      {
        OnWorkbookOpenDelegate Handler;

        do
        {
          Handler = _onWorkbookOpen;
          OnWorkbookOpenDelegate newHandler = (OnWorkbookOpenDelegate)Delegate.Combine(Handler, value);
          if (System.Threading.Interlocked.CompareExchange(ref _onWorkbookOpen, newHandler, Handler) == Handler)
            break;
        } while (true);
      }
      remove
      {
        OnWorkbookOpenDelegate Handler;

        do
        {
          Handler = _onWorkbookOpen;
          OnWorkbookOpenDelegate newHandler = (OnWorkbookOpenDelegate)Delegate.Remove(Handler, value);
          if (System.Threading.Interlocked.CompareExchange(ref _onWorkbookOpen, newHandler, Handler) == Handler)
            break;
        } while (true);
      }
    }
    public event OnWorkbookPivotTableCloseConnectionDelegate OnWorkbookPivotTableCloseConnection
    {
      add
      {
        OnWorkbookPivotTableCloseConnectionDelegate Handler;

        do
        {
          Handler = _onWorkbookPivotTableCloseConnection;
          OnWorkbookPivotTableCloseConnectionDelegate newHandler = (OnWorkbookPivotTableCloseConnectionDelegate)Delegate.Combine(Handler, value);
          if (System.Threading.Interlocked.CompareExchange(ref _onWorkbookPivotTableCloseConnection, newHandler, Handler) == Handler)
            break;
        } while (true);
      }
      remove
      {
        OnWorkbookPivotTableCloseConnectionDelegate Handler;

        do
        {
          Handler = _onWorkbookPivotTableCloseConnection;
          OnWorkbookPivotTableCloseConnectionDelegate newHandler = (OnWorkbookPivotTableCloseConnectionDelegate)Delegate.Remove(Handler, value);
          if (System.Threading.Interlocked.CompareExchange(ref _onWorkbookPivotTableCloseConnection, newHandler, Handler) == Handler)
            break;
        } while (true);
      }
    }
    public event OnWorkbookPivotTableOpenConnectionDelegate OnWorkbookPivotTableOpenConnection
    {
      add
      {
        OnWorkbookPivotTableOpenConnectionDelegate Handler;

        do
        {
          Handler = _onWorkbookPivotTableOpenConnection;
          OnWorkbookPivotTableOpenConnectionDelegate newHandler = (OnWorkbookPivotTableOpenConnectionDelegate)Delegate.Combine(Handler, value);
          if (System.Threading.Interlocked.CompareExchange(ref _onWorkbookPivotTableOpenConnection, newHandler, Handler) == Handler)
            break;
        } while (true);
      }
      remove
      {
        OnWorkbookPivotTableOpenConnectionDelegate Handler;

        do
        {
          Handler = _onWorkbookPivotTableOpenConnection;
          OnWorkbookPivotTableOpenConnectionDelegate newHandler = (OnWorkbookPivotTableOpenConnectionDelegate)Delegate.Remove(Handler, value);
          if (System.Threading.Interlocked.CompareExchange(ref _onWorkbookPivotTableOpenConnection, newHandler, Handler) == Handler)
            break;
        } while (true);
      }
    }
    public event OnWorkbookRowsetCompleteDelegate OnWorkbookRowsetComplete
    {
      add
      {
        OnWorkbookRowsetCompleteDelegate Handler;

        do
        {
          Handler = _onWorkbookRowsetComplete;
          OnWorkbookRowsetCompleteDelegate newHandler = (OnWorkbookRowsetCompleteDelegate)Delegate.Combine(Handler, value);
          if (System.Threading.Interlocked.CompareExchange(ref _onWorkbookRowsetComplete, newHandler, Handler) == Handler)
            break;
        } while (true);
      }
      remove
      {
        OnWorkbookRowsetCompleteDelegate Handler;

        do
        {
          Handler = _onWorkbookRowsetComplete;
          OnWorkbookRowsetCompleteDelegate newHandler = (OnWorkbookRowsetCompleteDelegate)Delegate.Remove(Handler, value);
          if (System.Threading.Interlocked.CompareExchange(ref _onWorkbookRowsetComplete, newHandler, Handler) == Handler)
            break;
        } while (true);
      }
    }
    public event OnWorkbookSyncDelegate OnWorkbookSync
    {
      add
      {
        OnWorkbookSyncDelegate Handler;

        do
        {
          Handler = _onWorkbookSync;
          OnWorkbookSyncDelegate newHandler = (OnWorkbookSyncDelegate)Delegate.Combine(Handler, value);
          if (System.Threading.Interlocked.CompareExchange(ref _onWorkbookSync, newHandler, Handler) == Handler)
            break;
        } while (true);
      }
      remove
      {
        OnWorkbookSyncDelegate Handler;

        do
        {
          Handler = _onWorkbookSync;
          OnWorkbookSyncDelegate newHandler = (OnWorkbookSyncDelegate)Delegate.Remove(Handler, value);
          if (System.Threading.Interlocked.CompareExchange(ref _onWorkbookSync, newHandler, Handler) == Handler)
            break;
        } while (true);
      }
    }
    /// <summary>
    /// Menu item click and change subscriptions use the same retrying accessors as the workbook
    /// events, each over its own field.
    /// </summary>
    public event OnInvokeMenuItemClickHandlerDelegate OnInvokeMenuItemClickHandler
    {
      add
      {
        OnInvokeMenuItemClickHandlerDelegate Handler;

        do
        {
          Handler = _onInvokeMenuItemClickHandler;
          OnInvokeMenuItemClickHandlerDelegate newHandler = (OnInvokeMenuItemClickHandlerDelegate)Delegate.Combine(Handler, value);
          if (System.Threading.Interlocked.CompareExchange(ref _onInvokeMenuItemClickHandler, newHandler, Handler) == Handler)
            break;
        } while (true);
      }
      remove
      {
        OnInvokeMenuItemClickHandlerDelegate Handler;

        do
        {
          Handler = _onInvokeMenuItemClickHandler;
          OnInvokeMenuItemClickHandlerDelegate newHandler = (OnInvokeMenuItemClickHandlerDelegate)Delegate.Remove(Handler, value);
          if (System.Threading.Interlocked.CompareExchange(ref _onInvokeMenuItemClickHandler, newHandler, Handler) == Handler)
            break;
        } while (true);
      }
    }
    public event OnInvokeMenuItemChangeHandlerDelegate OnInvokeMenuItemChangeHandler
    {
      add
      {
        OnInvokeMenuItemChangeHandlerDelegate Handler;

        do
        {
          Handler = _onInvokeMenuItemChangeHandler;
          OnInvokeMenuItemChangeHandlerDelegate newHandler = (OnInvokeMenuItemChangeHandlerDelegate)Delegate.Combine(Handler, value);
          if (System.Threading.Interlocked.CompareExchange(ref _onInvokeMenuItemChangeHandler, newHandler, Handler) == Handler)
            break;
        } while (true);
      }
      remove
      {
        OnInvokeMenuItemChangeHandlerDelegate Handler;

        do
        {
          Handler = _onInvokeMenuItemChangeHandler;
          OnInvokeMenuItemChangeHandlerDelegate newHandler = (OnInvokeMenuItemChangeHandlerDelegate)Delegate.Remove(Handler, value);
          if (System.Threading.Interlocked.CompareExchange(ref _onInvokeMenuItemChangeHandler, newHandler, Handler) == Handler)
            break;
        } while (true);
      }
    }
    public event OnMenuItemCellClickDelegate OnMenuItemCellClick
    {
      add
      {
        OnMenuItemCellClickDelegate Handler;

        do
        {
          Handler = _onMenuItemCellClick;
          OnMenuItemCellClickDelegate newHandler = (OnMenuItemCellClickDelegate)Delegate.Combine(Handler, value);
          if (System.Threading.Interlocked.CompareExchange(ref _onMenuItemCellClick, newHandler, Handler) == Handler)
            break;
        } while (true);
      }
      remove
      {
        OnMenuItemCellClickDelegate Handler;

        do
        {
          Handler = _onMenuItemCellClick;
          OnMenuItemCellClickDelegate newHandler = (OnMenuItemCellClickDelegate)Delegate.Remove(Handler, value);
          if (System.Threading.Interlocked.CompareExchange(ref _onMenuItemCellClick, newHandler, Handler) == Handler)
            break;
        } while (true);
      }
    }
    public event OnPivotMenuItemCellClickDelegate OnPivotMenuItemCellClick
    {
      add
      {
        OnPivotMenuItemCellClickDelegate Handler;

        do
        {
          Handler = _onPivotMenuItemCellClick;
          OnPivotMenuItemCellClickDelegate newHandler = (OnPivotMenuItemCellClickDelegate)Delegate.Combine(Handler, value);
          if (System.Threading.Interlocked.CompareExchange(ref _onPivotMenuItemCellClick, newHandler, Handler) == Handler)
            break;
        } while (true);
      }
      remove
      {
        OnPivotMenuItemCellClickDelegate Handler;

        do
        {
          Handler = _onPivotMenuItemCellClick;
          OnPivotMenuItemCellClickDelegate newHandler = (OnPivotMenuItemCellClickDelegate)Delegate.Remove(Handler, value);
          if (System.Threading.Interlocked.CompareExchange(ref _onPivotMenuItemCellClick, newHandler, Handler) == Handler)
            break;
        } while (true);
      }
    }
    public event OnWorkbookBeforeDoubleClickDelegate OnWorkbookBeforeDoubleClick
    {
      add
      {
        OnWorkbookBeforeDoubleClickDelegate Handler;

        do
        {
          Handler = _onWorkbookBeforeDoubleClick;
          OnWorkbookBeforeDoubleClickDelegate newHandler = (OnWorkbookBeforeDoubleClickDelegate)Delegate.Combine(Handler, value);
          if (System.Threading.Interlocked.CompareExchange(ref _onWorkbookBeforeDoubleClick, newHandler, Handler) == Handler)
            break;
        } while (true);
      }
      remove
      {
        OnWorkbookBeforeDoubleClickDelegate Handler;

        do
        {
          Handler = _onWorkbookBeforeDoubleClick;
          OnWorkbookBeforeDoubleClickDelegate newHandler = (OnWorkbookBeforeDoubleClickDelegate)Delegate.Remove(Handler, value);
          if (System.Threading.Interlocked.CompareExchange(ref _onWorkbookBeforeDoubleClick, newHandler, Handler) == Handler)
            break;
        } while (true);
      }
    }
    /// <summary>
    /// OnError backs LogError. With no subscriber the field is null and logged failures go nowhere.
    /// </summary>
    public event OnErrorDelegate OnError
    {
      add
      {
        OnErrorDelegate Handler;

        do
        {
          Handler = _onError;
          OnErrorDelegate newHandler = (OnErrorDelegate)Delegate.Combine(Handler, value);
          if (System.Threading.Interlocked.CompareExchange(ref _onError, newHandler, Handler) == Handler)
            break;
        } while (true);
      }
      remove
      {
        OnErrorDelegate Handler;

        do
        {
          Handler = _onError;
          OnErrorDelegate newHandler = (OnErrorDelegate)Delegate.Remove(Handler, value);
          if (System.Threading.Interlocked.CompareExchange(ref _onError, newHandler, Handler) == Handler)
            break;
        } while (true);
      }
    }
    #endregion

    /// <summary>
    /// Holds the result of the constructor's language lookup, which replaces the rcNames argument
    /// whenever that lookup succeeds.
    /// </summary>
    public RCNames RCNames
    {
      get { return _rcNames; }
    }

    /// <summary>
    /// The raw Excel application object as passed in; every call on it in this class goes through
    /// the Reflection helper rather than typed interop.
    /// </summary>
    public object Application
    {
      get { return _application; }
    }

    /// <summary>
    /// Set from the major part of Excel's Version string in the constructor. If that parse throws,
    /// the field keeps the value it had before.
    /// </summary>
    public ConnectorType Type
    {
      get { return _connectorType; }
    }

    /// <summary>
    /// Reports a failure to OnError subscribers, passing this type as the source and the text as a
    /// location label. It does nothing without subscribers and never rethrows.
    /// </summary>
    private void LogError(string wpis, Exception ex)
    {
      if (_onError != null)
        _onError(typeof (ExcelConnector), wpis, ex);
    }

    #endregion

    /// <summary>
    /// Operator and bracket characters that separate parameters inside a formula. The constructor
    /// appends the formula parameter separator, and the list is public and mutable, so callers can
    /// change it afterwards.
    /// </summary>
    public List<char> FunctionParamsDelimiters = new List<char>(new[] { '+', '-', '*', '/', '%', '^', '=', '>', '<', '(', ')', '&' });
    
    #region Constructors

    /// <summary>
    /// Builds the connector in a fixed order: language and culture, then version and add-ins, then
    /// event advising, then cell menu buttons. The first two steps catch and log their own errors
    /// so construction continues, but exceptions from the last two reach the caller.
    /// </summary>
    public ExcelConnector(RCNames rcNames, object application)
    {
      // The field initializer runs before this body, so the separator becomes the last entry.
      FunctionParamsDelimiters.Add(SeparatorParametrowFormuly);
      // This value is kept as the fallback when the language lookup below throws; otherwise the
      // switch overwrites it.
      _rcNames = rcNames;
      _application = application;
      _licencja = null;
      // poprawa problemu z ADODB .Source="SELECT * FROM G_JEDNOSTKA"
      // zamiast wybrac domyslny jezyk Excela ustawia polski i nie dziala

      try
      {
        // Reads LanguageSettings.LanguageID with the extra argument 2 through late binding, then
        // converts the result to an integer locale ID.
        object languageSettings = Reflection.GetProperty(application, "LanguageSettings");
        object obj = Reflection.GetProperty(languageSettings, "LanguageID", 2);
        Int32 langId = Conv.ToInt32(obj);

        // Sets the calling thread's culture to Excel's language, which affects later number and
        // date formatting and parsing on this thread. An ID that CultureInfo rejects throws here,
        // skipping the switch and leaving _rcNames as passed.
        System.Threading.Thread.CurrentThread.CurrentCulture = new CultureInfo(langId);

        // Maps the locale ID to a naming scheme: the German group to De_ZS, the English group to
        // En_RC, and any ID not listed in a case to Pl_WK. For example, 2057 selects En_RC.
        switch (langId)
        {
          // niemiecki austria szwajcaria
          case 1031:
          case 2055:
          case 3079:
          case 4103:
          case 5127:
            _rcNames = RCNames.De_ZS;
            break;
          // angieslki
          case 1033:
          case 2057:
          case 3081:
          case 4105:
          case 5129:
          case 6153:
          case 7177:
          case 8201:
          case 9225:
          case 10249:
          case 11273:
          case 12297:
          case 13321:
          case 16393:
            _rcNames = RCNames.En_RC;
            break;
          default:
            _rcNames = RCNames.Pl_WK;
            break;
        }

      }
      catch (Exception ex)
      {
        LogError("ExcelConnector()", ex);
      }

      try
      {
        // Keeps the text before the first dot of Application.Version, so "16.0" gives 16 and
        // "12.0" gives 12.
        string[] version = Reflection.GetProperty(_application, "Version").ToString().Split('.');
        if (version.Length > 0)
        {
          int iversion = Convert.ToInt32(version[0]);
          // Thresholds are checked from highest down, so any major version from 16 upward maps to
          // Excel2016, and 13 maps to Excel2007 because it is below 14 but at least 12. A
          // non-numeric first part throws in Convert.ToInt32 and is logged by the catch below.
          if (iversion >= 16)
            _connectorType = ConnectorType.Excel2016;
          else if (iversion >= 15)
            _connectorType = ConnectorType.Excel2013;
          else if (iversion >= 14)
            _connectorType = ConnectorType.Excel2010;
          else if (iversion >= 12)
            _connectorType = ConnectorType.Excel2007;
          else
            _connectorType = ConnectorType.Excel2003;
        }
        else
        {
          _connectorType = ConnectorType.Excel2003;
        }

        // Gets the AddIns collection and adds two add-ins by name. System.Type.Missing leaves the
        // optional second argument of Add at its default.
        var aii=Reflection.GetProperty(_application, "AddIns");

        Reflection.InvokeMethod(aii, "Add", "Ixdavel.Skroty", System.Type.Missing );
        Reflection.InvokeMethod(aii, "Add", "Ixdavel.BI", System.Type.Missing);
        
        // Runs only if the version lookup and both Add calls succeeded, since any exception above
        // jumps straight to the catch.
        InstallAddins();
       }
      catch (Exception ex)
      {
        LogError("ExcelConnector()", ex);
      }

      // Subscribes the connector to application events before any menu is built. The cookie is
      // stored under the application object in the cell menu dictionary.
      AdviseEvents(typeof(IAppEvents), _application, _adviseCellMenuCookies);

      // Creates the cell context menu buttons. Unlike the steps above, an exception here escapes
      // the constructor.
      CreateCellMenuItems();
      

    }


    /// <summary>
    /// Releases the connection point cookies gathered during construction and menu creation: button
    /// and combo box cookies first, then the advised sources in both dictionaries.
    /// </summary>
    ~ExcelConnector()
    {
      // Each cookie here came from advising a button sink, so it is detached through the button
      // connection point.
      foreach (int i in _commandBarButtonEventsCookie)
        _connectionPointCommandBarButtonEvents.Unadvise(i);

      foreach (int i in _commandBarComboBoxEventsCookie)
        _connectionPointCommandBarComboBoxEvents.Unadvise(i);

      UnadviseEvents(_adviseCellMenuCookies);
      UnadviseEvents(_advisePivotTableMenuCookies);
    }

    #endregion

    #region Private Methods

    /// <summary>
    /// Looks up Excel's "Cell" command bar and adds two buttons to it. Because each button is
    /// inserted at position 1, the second one added, FKDrill, ends up above the first in the menu.
    /// </summary>
    private void CreateCellMenuItems()
    {
      _cmdBarCell = Reflection.GetItem(GetCommandBars(), "Cell");

      // Only the FKDrill button object is kept in a field; this one has an empty tag and is
      // reachable only through the command bar.
      CreateCommandBarCellButton("",Lang.GetMsg("LANG_PARAMETRYZUJ"));
      _menuItemFKDrill = CreateCommandBarCellButton("FKDrill", Lang.GetMsg("LANG_POKAZ_TRANSAKCJE"));
    }

    /// <summary>
    /// Adds one button to the command bar stored in _cmdBarCell, so CreateCellMenuItems must set
    /// that field first. The button gets its tag, caption and visibility, and its events are
    /// advised into _adviseCellMenuCookies.
    /// </summary>
    private object CreateCommandBarCellButton(string menuTag, string caption)
    {
      object ctrls = Reflection.GetProperty(_cmdBarCell, "Controls");

      // Positional arguments follow CommandBarControls.Add(Type, Id, Parameter, Before,
      // Temporary). Missing leaves Id and Parameter at their defaults, 1 inserts the button at the
      // top, and true marks it temporary so Excel does not keep it beyond the session.
      object mi =
        Reflection.InvokeMethod(ctrls, "Add", MsoControlType.MsoControlButton, System.Type.Missing, System.Type.Missing, 1, true);

      Reflection.SetProperty(mi, "Tag", menuTag);
      Reflection.SetProperty(mi, "Caption", caption);
      Reflection.SetProperty(mi, "Visible", true);

      // The cookie is keyed by the button object, so each created button adds its own entry that
      // the finalizer later unadvises.
      AdviseEvents(typeof(ICommandBarButtonEvents), mi, _adviseCellMenuCookies);

      return mi;
    }

    /// <summary>
    /// Looks up the pivot table context command bar and creates one button for each flag set in
    /// itemsToCreate. For example, MiaraX combined with WezDoPlanu creates exactly two buttons,
    /// while a value with none of these flags still fetches the command bar but adds nothing.
    /// </summary>
    private void CreatePivotMenuItems(PivotMenuItem itemsToCreate)
    {

      _cmdBarPivotTable = Reflection.GetItem(GetCommandBars(), "PivotTable Context Menu");

      // Each test requires every bit of its flag to be set. The fixed order of the tests sets the
      // order in which buttons are added.
      if ((itemsToCreate & PivotMenuItem.MiaraX) == PivotMenuItem.MiaraX)
        _pivotMenuItemWezDoRaportuX = CreateCommandBarPivotTableButton("MiaraXWezDoRaportu", Lang.GetMsg("LANG_WEZ_DO_RAPORTU_MIARAX"));
      if ((itemsToCreate & PivotMenuItem.MiaraD) == PivotMenuItem.MiaraD)
        _pivotMenuItemWezDoRaportuD = CreateCommandBarPivotTableButton("MiaraDWezDoRaportu", Lang.GetMsg("LANG_WEZ_DO_RAPORTU_MIARAD"));
      // The Miara and Element buttons share the same caption text and differ only by tag.
      if ((itemsToCreate & PivotMenuItem.Miara) == PivotMenuItem.Miara)
        _pivotMenuItemWezDoRaportu = CreateCommandBarPivotTableButton("MiaraWezDoRaportu", Lang.GetMsg("LANG_WEZ_DO_RAPORTU"));
      if ((itemsToCreate & PivotMenuItem.Element) == PivotMenuItem.Element)
        _pivotMenuItemElementWezDoRaportu = CreateCommandBarPivotTableButton("ElementWezDoRaportu", Lang.GetMsg("LANG_WEZ_DO_RAPORTU"));

      // The plan and change-source buttons follow the same pattern, each stored in its own field
      // for later use.
      if ((itemsToCreate & PivotMenuItem.WezDoPlanu) == PivotMenuItem.WezDoPlanu)
        _pivotMenuItemWezDoPlanu = CreateCommandBarPivotTableButton("WezDoPlanu", Lang.GetMsg("LANG_WEZ_DO_PLANU"));
      if ((itemsToCreate & PivotMenuItem.ZmienZrodlo) == PivotMenuItem.ZmienZrodlo)
        _pivotMenuItemZmienZrodlo = CreateCommandBarPivotTableButton("ZmienZrodlo", Lang.GetMsg("LANG_ZMIEN_ZRODLO"));
    }

    #endregion

  }
}
