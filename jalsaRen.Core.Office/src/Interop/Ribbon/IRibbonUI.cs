using System.Runtime.InteropServices;

namespace jalsaRen.Core.Office.Interop.Ribbon
{
	/// <summary>
	/// The host's ribbon, handed to the onLoad callback; the add-in asks it to call the get-callbacks again
	/// and to activate a tab. The GUID and dispatch IDs must match the Office type library.
	/// </summary>
	[Guid("000C03A7-0000-0000-C000-000000000046"), TypeLibType((short)0x1040), ComImport]
	public interface IRibbonUI
	{
		[DispId(1)]
		void Invalidate();

		[DispId(2)]
		void InvalidateControl([In, MarshalAs(UnmanagedType.BStr)] string ControlID);

		[DispId(4)]
		void ActivateTab([In, MarshalAs(UnmanagedType.BStr)] string ControlID);
	}
}
