/*
 * Carries a DevExpress menu item, which must not be null, and a flag telling whether it belongs to
 * a row menu.
 */
using System;
using DevExpress.Utils.Menu;

namespace jalsaRen.Core.GUI.EventArgs
{
	public class MenuItemEventArgs : System.EventArgs
	{
		public DXMenuItem MenuItem { get; private set; }
		public bool IsRowMenu { get; private set; }

		public MenuItemEventArgs(DXMenuItem menuItem, bool isRowMenuItem)
		{
			if (menuItem == null)
				throw new ArgumentNullException(nameof(menuItem));

			IsRowMenu = isRowMenuItem;
			MenuItem = menuItem;
		}
	}
}
