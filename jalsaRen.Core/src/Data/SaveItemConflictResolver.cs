/*
 * Saves an item, reapplying the caller's changes to a freshly loaded copy whenever the store
 * reports a conflict.
 */
using System;
using jalsaRen.Core.Exceptions;
using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core.Data
{
	public class SaveItemConflictResolver
	{
		public SaveItemConflictResolver(ILocalItemStore itemStore, OutlookItem initialItem)
		{
			if (itemStore == null)
			{
				throw new ArgumentNullException("itemStore");
			}
			if (initialItem == null)
			{
				throw new ArgumentNullException("initialItem");
			}
			this.initialItem = initialItem;
			this.itemStore = itemStore;
		}

		/// <summary>
		/// Calls save method with 'makeChangesOnItemAction.Invoke()' until there is no conflict encountered.
		/// </summary>
		/// <param name="makeChangesOnItemAction">Method to call before save.</param>
		public void Save(Action<OutlookItem> makeChangesOnItemAction)
		{
			var currentItem = initialItem;
			var successful = false;
			while (!successful)
			{
				try
				{
					// The action runs again on every attempt, so it must give the right result
					// when applied to a reloaded item.
					makeChangesOnItemAction.Invoke(currentItem);

					itemStore.SaveItem(currentItem);
					successful = true;
				}
				catch (ItemConflictException)
				{
					// On conflict the item is reloaded by GUID and folder and the loop tries
					// again; other exceptions leave the loop.
					currentItem = itemStore.LoadItem(currentItem.ItemGuid, currentItem.FolderName);
				}
			}
		}

		private readonly ILocalItemStore itemStore;
		private readonly OutlookItem initialItem;
	}
}
