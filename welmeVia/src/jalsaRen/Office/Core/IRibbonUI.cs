using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

// 
// NOTE: This file contains part of a custom UI interface
// definitions that follow the COM model, however, are not
// part of the opaque Microsoft Office library (2007).
// 
namespace jalsaRen.Office.Core
{
	/// <summary>
	/// The GUID and dispatch IDs must match the Office type library so calls reach the host ribbon.
	/// </summary>
	[Guid("000C03A7-0000-0000-C000-000000000046"), TypeLibType((short) 0x1040), ComImport]
	public interface IRibbonUI
	{
		[DispId(1)]
		void Invalidate();

		/// <summary>
		/// InvalidateControl refreshes a single control by its ID, while Invalidate refreshes all
		/// of them.
		/// </summary>
		[DispId(2)]
		void InvalidateControl([In, MarshalAs(UnmanagedType.BStr)] string ControlID);
	}
}
