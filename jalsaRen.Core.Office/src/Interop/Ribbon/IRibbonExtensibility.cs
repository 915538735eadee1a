/*
 * Declares a single COM method, GetCustomUI, which takes a ribbon identifier as a BSTR and returns
 * a BSTR string holding the custom UI for that identifier.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace jalsaRen.Core.Office.Interop.Ribbon
{
    [ComImport]
    [Guid("000C0396-0000-0000-C000-000000000046")]
    [TypeLibType((short)4160)]
    [ComVisible(true)]
    public interface IRibbonExtensibility
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1)]
        [return: MarshalAs(UnmanagedType.BStr)]
        string GetCustomUI([In][MarshalAs(UnmanagedType.BStr)] string ribbonId);
    }
}
