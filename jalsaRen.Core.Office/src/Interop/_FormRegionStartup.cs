/*
 * Declares the COM interface that starts form regions. Three Get methods each take a region name
 * and an LCID and return their result as a VARIANT typed as object. BeforeFormRegionShow receives
 * a _FormRegion interface pointer.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace jalsaRen.Core.Office.Interop
{
    [ComImport]
    [Guid("00063059-0000-0000-C000-000000000046")]
    [TypeLibType((short)4160)]
    [ComVisible(true)]
    public interface _FormRegionStartup
    {
        /// <summary>
        /// The item arrives as IDispatch, and mode and size arrive as integer enum values, so
        /// OlFormRegionMode and OlFormRegionSize must keep their member order.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(64310)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object GetFormRegionStorage([In][MarshalAs(UnmanagedType.BStr)] string formRegionName, [In][MarshalAs(UnmanagedType.IDispatch)] object item, [In] int LCID, [In] OlFormRegionMode formRegionMode, [In] OlFormRegionSize formRegionSize);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(64317)]
        void BeforeFormRegionShow([In][MarshalAs(UnmanagedType.Interface)] _FormRegion formRegion);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(64563)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object GetFormRegionManifest([In][MarshalAs(UnmanagedType.BStr)] string formRegionName, [In] int LCID);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(64564)]
        [return: MarshalAs(UnmanagedType.Struct)]
        object GetFormRegionIcon([In][MarshalAs(UnmanagedType.BStr)] string FormRegionName, [In] int LCID, [In] OlFormRegionIcon Icon);
    }
}
