/*
 * Declares the COM interface an Office host calls on a loaded add-in over its lifetime: connect,
 * change of the add-in list, startup done, start of shutdown and disconnect. Each call also
 * carries a by-reference SAFEARRAY of VARIANTs.
 */
using System;
using System.Runtime.InteropServices;

namespace jalsaRen.Core.Office.Interop.Extensibility
{
    /// <summary>
    /// The add-in interface the Office host calls to connect and disconnect the add-in; the slot
    /// order and dispatch IDs follow the host's.
    /// </summary>
    [ComImport]
    [Guid("B65AD801-ABAF-11D0-BB8B-00A0C90F2744")]
    [TypeLibType((short)4160)]
    public interface IDTExtensibility2
    {
        /// <summary>
        /// Application and AddInInst arrive as IDispatch objects, and ConnectMode tells how the
        /// add-in was loaded.
        /// </summary>
        [DispId(1)]
        void OnConnection([In][MarshalAs(UnmanagedType.IDispatch)] object Application, [In] ext_ConnectMode ConnectMode, [In][MarshalAs(UnmanagedType.IDispatch)] object AddInInst, [In][MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_VARIANT)] ref Array custom);

        [DispId(2)]
        void OnDisconnection([In] ext_DisconnectMode RemoveMode, [In][MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_VARIANT)] ref Array custom);

        [DispId(3)]
        void OnAddInsUpdate([In][MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_VARIANT)] ref Array custom);

        [DispId(4)]
        void OnStartupComplete([In][MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_VARIANT)] ref Array custom);

        [DispId(5)]
        void OnBeginShutdown([In][MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_VARIANT)] ref Array custom);
    }
}
