/*
 * Copies selected columns from a source item onto a target item after synchronization, driven by
 * the PostUpdate rules in the synchronization settings.
 */
using System;
using System.Web;
using jalsaRen.Core.Xml.SynchronizationSettings;

namespace jalsaRen.Core.Data
{
	public class PostUpdater
	{
		readonly OutlookItem _itemFrom;

		public PostUpdater(OutlookItem itemFrom)
		{
			_itemFrom = itemFrom;
		}

		public void Update(OutlookItem itemTo, SynchronizationItem synchronizationSetting)
		{
			if (synchronizationSetting == null || synchronizationSetting.PostUpdates == null)
			{
				return;
			}

			foreach (PostUpdate postUpdate in synchronizationSetting.PostUpdates)
			{
				// Only rules whose ItemState equals the target's current ItemState apply; when
				// several match they run in order, and a later rule overwrites columns an earlier
				// one set.
				if ((int)postUpdate.ItemState == Convert.ToInt32(itemTo["ItemState"]))
				{
					RealizePostUpdateSynchronization(itemTo, _itemFrom, postUpdate);
				}
			}
		}

		private static void RealizePostUpdateSynchronization(OutlookItem itemTo, OutlookItem itemFrom, PostUpdate postUpdate)
		{
			foreach (UpdateColumn column in postUpdate.UpdateColumns)
			{
				itemTo[column.Name] = itemFrom[column.Name];
			}
		}
	}
}
