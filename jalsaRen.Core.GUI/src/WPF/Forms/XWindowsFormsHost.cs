/*
 * Subclasses WindowsFormsHost with a window-creation override that just delegates to the base
 * implementation.
 */
using System.Runtime.InteropServices;
using System.Windows.Forms.Integration;

namespace jalsaRen.Core.GUI.WPF.Forms
{
	internal class XWindowsFormsHost : WindowsFormsHost
	{
		protected override HandleRef BuildWindowCore(HandleRef hwndParent)
		{
			return base.BuildWindowCore(hwndParent);
		}
	}
}
