using System;

using jalsaRen.Core.Data;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.OutlookAccess.Interfaces;

using jalsaRen.Core.Triggers.Interfaces;
using jalsaRen.Core.Triggers.Configuration;

namespace jalsaRen.Core.CachedDataInterface.Triggers
{
	/// <summary>
	/// Updates register value of groups last change time.
	/// </summary>
	public class UpdateGroupsLastChange: TriggerActionBase
	{
		/// <summary>
		/// Initializes new instance of UpdateGroupsLastChange class.
		/// </summary>
		public UpdateGroupsLastChange(TriggerDefinition triggerDefinition)
			: base(triggerDefinition)
		{}

		/// <summary>
		/// Performs a specific action.
		/// </summary>
		public override void Execute(CachedItemStore itemStore, IRemoteItemStore remoteStore, OutlookItem item, IOutlookApplication outlookApplication, Boolean? serverItem, OutlookItem oldItem)
		{
			// Stores the local clock in ticks, not UTC, so the stamp is only comparable with other
			// stamps written from DateTime.Now; the item and stores are not used.
			ApplicationSettings.GroupsLastUpdate = DateTime.Now.Ticks;
		}
	}
}
