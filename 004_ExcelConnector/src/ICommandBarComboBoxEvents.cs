/*
 * Declares a one-member dispatch-only COM interface whose Change is invoked through IDispatch as
 * DispId 1.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace ExcelConnector
{
    [ComImport, TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FDispatchable), Guid("000C0354-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface ICommandBarComboBoxEvents
    {
        /// <summary>
        /// Ctrl arrives as an IUnknown-based wrapper, and nothing is returned to the caller.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(1)]
        void Change([In, MarshalAs(UnmanagedType.Interface)] object Ctrl);
    }
}
