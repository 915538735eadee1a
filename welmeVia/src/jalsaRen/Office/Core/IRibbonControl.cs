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
	/// The GUID and dispatch IDs must match the Office type library; the properties are read
	/// through IDispatch.
	/// </summary>
	[Guid("000C0395-0000-0000-C000-000000000046"), TypeLibType((short) 0x1040), ComImport]
	public interface IRibbonControl
	{
		string Id
		{
			[DispId(1)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}

		/// <summary>
		/// Context is the host object the control belongs to, marshalled as IDispatch.
		/// </summary>
		object Context
		{
			[DispId(2)]
			[return: MarshalAs(UnmanagedType.IDispatch)]
			get;
		}

		string Tag
		{
			[DispId(3)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}
	}
}
