/*
 * Lets a save strategy report whether it applies to a control, item, store and optional goods
 * guid, then save.
 */
using System;
using jalsaRen.Core.Data;

namespace ZalteVel.Interfaces
{
	public interface ISaveProcessor
	{
		bool CanHandle(ItemContainerWithInMemoryChildItems control, OutlookItem item, InMemoryItemStore itemStore, Guid? goodsItemGuid);
		bool Save(ItemContainerWithInMemoryChildItems control, OutlookItem item, InMemoryItemStore itemStore);
	}
}
