/*
 * Declares the COM interface of a custom task pane, such as the one CreateCTP returns, exposing
 * its title, host objects, visibility, size and docking, plus Delete. Each accessor carries the
 * same DispId as its property, so late-bound and early-bound calls reach the same member. Members
 * of a ComImport interface are laid out in declaration order, so reordering or inserting one
 * shifts the slots the runtime calls through.
 */
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace jalsaRen.Core.Office.Interop.CustomTaskPane
{
    /// <summary>
    /// DefaultMember("Title") makes Title the member that reflection and late-bound callers use
    /// when no member name is given.
    /// </summary>
    [ComImport]
    [Guid("000C033B-0000-0000-C000-000000000046")]
    [TypeLibType((short)4288)]
    [DefaultMember("Title")]
    public interface _CustomTaskPane
    {
        [DispId(0)]
        string Title
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        /// <summary>
        /// Application, Window and ContentControl come back as IDispatch pointers typed as plain
        /// object, so callers must cast or bind late to use them.
        /// </summary>
        [DispId(1)]
        object Application
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(1)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }

        [DispId(2)]
        object Window
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(2)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }

        /// <summary>
        /// The setter's parameter is marked In, so the new value is only passed to the pane and
        /// nothing is copied back.
        /// </summary>
        [DispId(3)]
        bool Visible
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(3)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            [DispId(3)]
            set;
        }

        [DispId(4)]
        object ContentControl
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(4)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }

        [DispId(5)]
        int Height
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(5)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            [DispId(5)]
            set;
        }

        [DispId(6)]
        int Width
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(6)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            [DispId(6)]
            set;
        }

        /// <summary>
        /// DockPosition crosses COM as the integer value of MsoCTPDockPosition, so that enum's
        /// member order must stay fixed.
        /// </summary>
        [DispId(7)]
        MsoCTPDockPosition DockPosition
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(7)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            [DispId(7)]
            set;
        }

        [DispId(8)]
        MsoCTPDockPositionRestrict DockPositionRestrict
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(8)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [param: In]
            [DispId(8)]
            set;
        }

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(9)]
        void Delete();
    }
}
