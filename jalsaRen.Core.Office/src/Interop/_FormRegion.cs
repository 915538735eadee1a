/*
 * Declares the COM interface of an Outlook form region, mixing typed Outlook objects (Application,
 * Session, Inspector) with late-bound IDispatch members (Parent, Form, Item) returned as object.
 * Most properties are read-only; Detail, SuppressControlReplacement and EnableAutoLayout also have
 * setters, and Reflow, SetControlItemProperty and Select are methods. The OutlookInterop alias
 * supplies the Outlook library's types, while FormRegionMode uses OlFormRegionMode from this
 * namespace. Members are laid out in declaration order, so reordering or inserting one shifts the
 * slots the runtime calls through.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using OutlookInterop = Microsoft.Office.Interop.Outlook;

namespace jalsaRen.Core.Office.Interop
{
    [ComImport]
    [Guid("0006305A-0000-0000-C000-000000000046")]
    [TypeLibType((short)4160)]
    [ComVisible(true)]
    public interface _FormRegion
    {
        /// <summary>
        /// Application, Session and Inspector are marshaled as interface pointers and typed with
        /// Outlook interop types, so callers get early-bound access without casting.
        /// </summary>
        [DispId(61440)]
        OutlookInterop.Application Application
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(61440)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        /// <summary>
        /// Class is an OlObjectClass enum value from the Outlook library rather than a string, and
        /// needs no marshaling attribute because enums cross as integers.
        /// </summary>
        [DispId(61450)]
        OutlookInterop.OlObjectClass Class
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(61450)]
            get;
        }

        [DispId(61451)]
        OutlookInterop.NameSpace Session
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(61451)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        [DispId(61441)]
        object Parent
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(61441)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }

        [DispId(64312)]
        bool IsExpanded
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(64312)]
            get;
        }

        [DispId(64313)]
        object Form
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(64313)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }

        [DispId(64309)]
        string Detail
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(64309)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(64309)]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        /// <summary>
        /// Item, like Parent and Form, arrives as an IDispatch pointer typed as object; code must
        /// cast it to a concrete Outlook item type or bind late.
        /// </summary>
        [DispId(64096)]
        object Item
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(64096)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            get;
        }

        [DispId(61502)]
        OutlookInterop.Inspector Inspector
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(61502)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        /// <summary>
        /// The mode is read as the integer value of OlFormRegionMode, so reordering that enum's
        /// members would misread it.
        /// </summary>
        [DispId(64308)]
        OlFormRegionMode FormRegionMode
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(64308)]
            get;
        }

        [DispId(64065)]
        int Language
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(64065)]
            get;
        }

        [DispId(12289)]
        string DisplayName
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(12289)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        [DispId(8450)]
        string InternalName
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(8450)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }

        [DispId(64518)]
        bool SuppressControlReplacement
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(64518)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(64518)]
            set;
        }

        [DispId(64538)]
        bool EnableAutoLayout
        {
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(64538)]
            get;
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(64538)]
            set;
        }

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(64315)]
        void Reflow();

        /// <summary>
        /// Both arguments are In only: the control travels as an IDispatch pointer and the property
        /// name as a BSTR.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(64201)]
        void SetControlItemProperty([In][MarshalAs(UnmanagedType.IDispatch)] object Control, [In][MarshalAs(UnmanagedType.BStr)] string PropertyName);

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(8457)]
        void Select();
    }
}
