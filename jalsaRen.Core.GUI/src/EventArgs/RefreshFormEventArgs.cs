/*
 * Form event data with three fixed flags about a refresh: whether refreshing without saving is
 * forced, whether it runs on save, and whether it runs when an already opened form is shown.
 */
using jalsaRen.Core.Data;

namespace jalsaRen.Core.GUI.EventArgs
{
	public class RefreshFormEventArgs : FormEventArgs
	{
		public RefreshFormEventArgs(OutlookItem outlookItem, bool forceRefreshWithoutSave, bool isOnSaveRefresh, bool isOnShowOpenedFormRefresh) : base(outlookItem)
		{
			IsRefreshWithoutSaveForced = forceRefreshWithoutSave;
			IsOnSaveRefresh = isOnSaveRefresh;
			IsOnShowOpenedFormRefresh = isOnShowOpenedFormRefresh;
		}

		public bool IsRefreshWithoutSaveForced { get; }
		public bool IsOnSaveRefresh { get; }
		public bool IsOnShowOpenedFormRefresh { get; }
	}
}
