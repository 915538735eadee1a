/*
 * Declares the COM factory for custom task panes: CreateCTP takes a control identifier and a title
 * as BSTRs and returns the new pane's _CustomTaskPane interface pointer.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace jalsaRen.Core.Office.Interop.CustomTaskPane
{
    [ComImport]
    [Guid("000C033D-0000-0000-C000-000000000046")]
    [TypeLibType((short)4288)]
    public interface ICTPFactory
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1)]
        [return: MarshalAs(UnmanagedType.Interface)]
        _CustomTaskPane CreateCTP([In][MarshalAs(UnmanagedType.BStr)] string CTPAxID, [In][MarshalAs(UnmanagedType.BStr)] string CTPTitle, [In][Optional][MarshalAs(UnmanagedType.Struct)] object CTPParentWindow);
    }
}
