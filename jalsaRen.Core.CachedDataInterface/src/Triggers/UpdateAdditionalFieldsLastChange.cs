using System;
using jalsaRen.Core.Data;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.OutlookAccess.Interfaces;

using jalsaRen.Core.Triggers.Interfaces;
using jalsaRen.Core.Triggers.Configuration;

namespace jalsaRen.Core.CachedDataInterface.Triggers
{
	/// <summary>
	/// Updates register value of additional fields last change time.
	/// </summary>
	public class UpdateAdditionalFieldsLastChange: TriggerActionBase
	{
		/// <summary>
		/// Initializes new instance of UpdateAdditionalFieldsLastChange class.
		/// </summary>
		public UpdateAdditionalFieldsLastChange(TriggerDefinition triggerDefinition)
			: base(triggerDefinition)
		{}

		/// <summary>
		/// Performs a specific action.
		/// </summary>
		public override void Execute(CachedItemStore itemStore, IRemoteItemStore remoteStore, OutlookItem item, IOutlookApplication outlookApplication, Boolean? serverItem, OutlookItem oldItem)
		{
			ApplicationSettings.AdditionalFieldsLastUpdate = DateTime.Now.Ticks;
			AdditionalFieldsManager.ClearCache();
		}
	}
}
