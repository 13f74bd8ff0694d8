/*
 * Declares a dispatch-only COM interface that a managed class can implement to receive calls made
 * through IDispatch. Each member is routed only by its DispId, so the numbers must match the COM
 * side while member order means nothing. Sh parameters arrive as IDispatch pointers, other object
 * parameters as IUnknown-based wrappers, strings as BSTRs and untyped values as VARIANTs. Members
 * with an in/out bool let the implementer write a value back to the caller.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace ExcelConnector
{
    /// <summary>
    /// ComImport with the fixed Guid binds the interface to an existing COM interface ID, and
    /// InterfaceIsIDispatch means calls go through IDispatch::Invoke by DispId. Reordering members
    /// is therefore harmless, but changing the Guid or any DispId breaks the match.
    /// </summary>
    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIDispatch), Guid("00024413-0000-0000-C000-000000000046"), TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable)]
    public interface IAppEvents
    {
        /// <summary>
        /// PreserveSig keeps each signature exactly as written, so no HRESULT is turned into an
        /// exception. InternalCall marks members that have no managed body. The same pair repeats
        /// on every member below.
        /// </summary>
        [DispId(1561), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void SheetActivate([In, MarshalAs(UnmanagedType.IDispatch)] object Sh);
        [DispId(1562), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void SheetDeactivate([In, MarshalAs(UnmanagedType.IDispatch)] object Sh);
        [DispId(1563), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void SheetCalculate([In, MarshalAs(UnmanagedType.IDispatch)] object Sh);
        /// <summary>
        /// Sh is marshaled as an IDispatch pointer. UnmanagedType.Interface on an object parameter
        /// behaves like IUnknown, so Target arrives as an IUnknown-based runtime callable wrapper.
        /// </summary>
        [DispId(1564), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void SheetChange([In, MarshalAs(UnmanagedType.IDispatch)] object Sh, [In, MarshalAs(UnmanagedType.Interface)] object Target);
        [DispId(1567), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void WorkbookOpen([In, MarshalAs(UnmanagedType.Interface)] object Wb);
        [DispId(1568), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void WorkbookActivate([In, MarshalAs(UnmanagedType.Interface)] object Wb);
        [DispId(1569), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void WorkbookDeactivate([In, MarshalAs(UnmanagedType.Interface)] object Wb);
        /// <summary>
        /// The [In, Out] ref bool travels both ways. The caller supplies the starting value, and
        /// whatever the implementer leaves in cancel is copied back when the call returns. Leaving
        /// it untouched returns the incoming value unchanged.
        /// </summary>
        [DispId(1570), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void WorkbookBeforeClose([In, MarshalAs(UnmanagedType.Interface)] object Wb, [In, Out] ref bool cancel);
        /// <summary>
        /// saveAsUI is input only, so the caller never sees changes to it; only cancel flows back.
        /// </summary>
        [DispId(1571), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void WorkbookBeforeSave([In, MarshalAs(UnmanagedType.Interface)] object Wb, [In] bool saveAsUI, [In, Out] ref bool cancel);
        [DispId(1572), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void WorkbookBeforePrint([In, MarshalAs(UnmanagedType.Interface)] object Wb, [In, Out] ref bool cancel);
        [DispId(1573), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void WorkbookNewSheet([In, MarshalAs(UnmanagedType.Interface)] object Wb, [In, MarshalAs(UnmanagedType.IDispatch)] object worksheet);
        [DispId(1574), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void WorkbookAddinInstall([In, MarshalAs(UnmanagedType.Interface)] object Wb);
        [DispId(1575), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void WorkbookAddinUninstall([In, MarshalAs(UnmanagedType.Interface)] object Wb);
        [DispId(1854), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void SheetFollowHyperlink([In, MarshalAs(UnmanagedType.IDispatch)] object Sh, [In, MarshalAs(UnmanagedType.Interface)] object Target);
        [DispId(2157), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void SheetPivotTableUpdate([In, MarshalAs(UnmanagedType.IDispatch)] object Sh, [In, MarshalAs(UnmanagedType.Interface)] object Target);
        [DispId(2160), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void WorkbookPivotTableCloseConnection([In, MarshalAs(UnmanagedType.Interface)] object Wb, [In, MarshalAs(UnmanagedType.Interface)] object target);
        [DispId(2161), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void WorkbookPivotTableOpenConnection([In, MarshalAs(UnmanagedType.Interface)] object Wb, [In, MarshalAs(UnmanagedType.Interface)] object target);
        /// <summary>
        /// An object parameter without MarshalAs is marshaled as a VARIANT. syncEventType, like
        /// result in the after-import and after-export members, arrives boxed as whatever type the
        /// caller placed in it.
        /// </summary>
        [DispId(2289), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void WorkbookSync([In, MarshalAs(UnmanagedType.Interface)] object Wb, [In] object syncEventType);
        /// <summary>
        /// url is marshaled as a BSTR and surfaces as a managed string. isRefresh is input only,
        /// while cancel flows back to the caller.
        /// </summary>
        [DispId(2290), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void WorkbookBeforeXmlImport([In, MarshalAs(UnmanagedType.Interface)] object Wb, [In, MarshalAs(UnmanagedType.Interface)] object map, [In, MarshalAs(UnmanagedType.BStr)] string url, [In] bool isRefresh, [In, Out] ref bool cancel);
        [DispId(2291), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void WorkbookAfterXmlImport([In, MarshalAs(UnmanagedType.Interface)] object Wb, [In, MarshalAs(UnmanagedType.Interface)] object map, [In] bool isRefresh, [In] object result);
        [DispId(2292), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void WorkbookBeforeXmlExport([In, MarshalAs(UnmanagedType.Interface)] object Wb, [In, MarshalAs(UnmanagedType.Interface)] object map, [In, MarshalAs(UnmanagedType.BStr)] string url, [In, Out] ref bool cancel);
        [DispId(2293), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void WorkbookAfterXmlExport([In, MarshalAs(UnmanagedType.Interface)] object Wb, [In, MarshalAs(UnmanagedType.Interface)] object map, [In, MarshalAs(UnmanagedType.BStr)] string url, [In] object result);
        [DispId(2611), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void WorkbookRowsetComplete([In, MarshalAs(UnmanagedType.Interface)] object Wb, [In, MarshalAs(UnmanagedType.BStr)] string description, [In, MarshalAs(UnmanagedType.BStr)] string sheet, [In] bool success);
        /// <summary>
        /// AfterCalculate takes no arguments, so an implementation learns only that DispId 2612 was
        /// invoked.
        /// </summary>
        [DispId(2612), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void AfterCalculate();
        /// <summary>
        /// The DispIds below are lower than those above. Dispatch matches by number, not position,
        /// so this ordering has no effect.
        /// </summary>
        [DispId(1554), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void WindowResize([In, MarshalAs(UnmanagedType.Interface)] object Wb, [In, MarshalAs(UnmanagedType.Interface)] object window);
        [DispId(1556), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void WindowActivate([In, MarshalAs(UnmanagedType.Interface)] object Wb, [In, MarshalAs(UnmanagedType.Interface)] object window);
        [DispId(1557), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void WindowDeactivate([In, MarshalAs(UnmanagedType.Interface)] object Wb, [In, MarshalAs(UnmanagedType.Interface)] object window);
        [DispId(1565), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void NewWorkbook([In, MarshalAs(UnmanagedType.Interface)] object Wb);
        [DispId(1558), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void SheetSelectionChange([In, MarshalAs(UnmanagedType.IDispatch)] object Sh, [In, MarshalAs(UnmanagedType.Interface)] object Target);
        [DispId(1559), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void SheetBeforeDoubleClick([In, MarshalAs(UnmanagedType.IDispatch)] object Sh, [In, MarshalAs(UnmanagedType.Interface)] object target, [In, Out] ref bool cancel);
        /// <summary>
        /// Same shape as the double-click member: an IDispatch Sh, an IUnknown-based target, and an
        /// in/out cancel written back to the caller.
        /// </summary>
        [DispId(1560), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void SheetBeforeRightClick([In, MarshalAs(UnmanagedType.IDispatch)] object Sh, [In, MarshalAs(UnmanagedType.Interface)] object target, [In, Out] ref bool cancel);
    }
}
