/*
 * Declares a one-member dispatch-only COM interface called through IDispatch with DispId 1.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace ExcelConnector
{
    [ComImport, TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable), Guid("000C0351-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface ICommandBarButtonEvents
    {
        /// <summary>
        /// CancelDefault is in/out, so the implementer's final value is copied back to the caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(1)]
        void Click([In, MarshalAs(UnmanagedType.Interface)] object Ctrl, [In, Out] ref bool CancelDefault);
    }
}
