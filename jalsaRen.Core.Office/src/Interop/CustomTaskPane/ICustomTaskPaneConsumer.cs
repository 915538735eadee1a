/*
 * Declares a one-method COM callback that hands an ICTPFactory to the implementing object as an
 * interface pointer, from which CreateCTP can then be called.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace jalsaRen.Core.Office.Interop.CustomTaskPane
{
    [ComImport]
    [Guid("000C033E-0000-0000-C000-000000000046")]
    [TypeLibType((short)4288)]
    public interface ICustomTaskPaneConsumer
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1)]
        void CTPFactoryAvailable([MarshalAs(UnmanagedType.Interface)][In] ICTPFactory ctpFactoryInst);
    }
}
