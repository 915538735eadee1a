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
	/// The GUID and dispatch ID must match the Office type library, or the host cannot call
	/// GetCustomUI.
	/// </summary>
	[Guid("000C0396-0000-0000-C000-000000000046"), TypeLibType((short) 0x1040), ComImport]
	public interface IRibbonExtensibility
	{
		//
		// EXAMPLE: IDL definition:
		//
		//	HRESULT GetCustomUI([in] BSTR RibbonID, 
		//                      [out, retval]BSTR* RibbonXml)
		//

		[DispId(1)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetCustomUI([In, MarshalAs(UnmanagedType.BStr)] string RibbonID);
	}
}
