/*
 * Form event data for a save, flagging whether the item being saved is new.
 */
using jalsaRen.Core.Data;

namespace jalsaRen.Core.GUI.EventArgs
{
	public class SaveItemEventArgs : FormEventArgs
	{
		public SaveItemEventArgs(OutlookItem outlookItem, bool isNewItemSaving) : base(outlookItem)
		{
			IsNewItemSaving = isNewItemSaving;
		}

		public bool IsNewItemSaving { get; }
	}
}
