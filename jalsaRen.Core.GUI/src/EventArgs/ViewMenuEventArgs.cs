/*
 * Carries a grid view menu that handlers may read or replace.
 */
using DevExpress.XtraGrid.Menu;

namespace jalsaRen.Core.GUI.EventArgs
{
	public class ViewMenuEventArgs : System.EventArgs
	{
		public ViewMenuEventArgs(ViewMenu menu)
		{
			Menu = menu;
		}

		public ViewMenu Menu { get; set; }
	}
}
