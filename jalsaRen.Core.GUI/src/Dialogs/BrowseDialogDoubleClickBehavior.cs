/*
 * Sets whether double-click in a browse dialog opens the item or selects it and closes.
 */
namespace jalsaRen.Core.GUI.Dialogs
{
	public enum BrowseDialogDoubleClickBehavior
	{
		OpenItem,
		SelectAndClose
	}
}
