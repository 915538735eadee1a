/*
 * Declares a read-only COM view of a ribbon control with three getters, whose dispatch IDs run 1
 * to 3 in declaration order; Id and Tag arrive as BSTR strings.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace jalsaRen.Core.Office.Interop.Ribbon
{
    /// <summary>
    /// Generic interface for ribbon controls that has the basic control properties.
    /// </summary>
    [ComImport]
    [Guid("000C0395-0000-0000-C000-000000000046")]
    [TypeLibType((short)4160)]
    [ComVisible(true)]
    public interface IRibbonControl
    {
        string Id
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        /// <summary>
        /// Context is returned as an IDispatch pointer typed as object, so callers must cast it or
        /// bind late to use it.
        /// </summary>
        object Context
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(2)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }

        string Tag
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(3)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
    }
}
