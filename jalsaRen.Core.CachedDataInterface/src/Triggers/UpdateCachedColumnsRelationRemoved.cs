/*
 * Handles relation removal for cached columns: unless a full synchronization is running, the
 * removed relation goes to UpdateCachedColumns.UpdateCachedColumn with removing set to true. Each
 * affected column then gets the remaining related item or null, and unsupported folders throw
 * there.
 */
using System;

using jalsaRen.Core.Data;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.OutlookAccess.Interfaces;

using jalsaRen.Core.Triggers.Interfaces;
using jalsaRen.Core.Triggers.Configuration;

namespace jalsaRen.Core.CachedDataInterface.Triggers
{
	public class UpdateCachedColumnsRelationRemoved: TriggerActionBase
	{
		/// <summary>
		/// Creates a new instance of <see cref="UpdateCachedColumnsRelationRemoved"/> class.
		/// </summary>
		public UpdateCachedColumnsRelationRemoved(TriggerDefinition triggerDefinition)
			: base(triggerDefinition)
		{}

		/// <summary>
		/// Performs a specific action.
		/// </summary>
		public override void Execute(CachedItemStore itemStore, IRemoteItemStore remoteStore, OutlookItem item, IOutlookApplication outlookApplication, Boolean? serverItem, OutlookItem oldItem)
		{
			if (itemStore.IsSynchronizeAll)
				return;

			UpdateCachedColumns.UpdateCachedColumn(itemStore, item, true);
		}
	}
}
