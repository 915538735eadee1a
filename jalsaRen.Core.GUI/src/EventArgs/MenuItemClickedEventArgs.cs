/*
 * Adds a Handled flag to menu item event data, so a click handler can mark the click as processed.
 */
using DevExpress.Utils.Menu;

namespace jalsaRen.Core.GUI.EventArgs
{
	public class MenuItemClickedEventArgs : MenuItemEventArgs
	{
		public bool Handled { get; set; }

		public MenuItemClickedEventArgs(DXMenuItem menuItem, bool isRowMenuItem) : base(menuItem, isRowMenuItem)
		{
		}
	}
}
