using System;
using jalsaRen.Core.Data;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.OutlookAccess.Interfaces;

using jalsaRen.Core.Triggers.Interfaces;
using jalsaRen.Core.Triggers.Configuration;

namespace jalsaRen.Core.CachedDataInterface.Triggers
{
	/// <summary>
	/// Updates register value of enumerations last change time.
	/// </summary>
	public class UpdateEnumerationsLastChange: TriggerActionBase
	{
		/// <summary>
		/// Initializes new instance of UpdateEnumerationsLastChange class.
		/// </summary>
		public UpdateEnumerationsLastChange(TriggerDefinition triggerDefinition)
			: base(triggerDefinition)
		{}

		/// <summary>
		/// Performs a specific action.
		/// </summary>
		public override void Execute(CachedItemStore itemStore, IRemoteItemStore remoteStore, OutlookItem item, IOutlookApplication outlookApplication, Boolean? serverItem, OutlookItem oldItem)
		{
			// Local-time ticks, comparable only with other DateTime.Now stamps; the item and
			// stores are not used.
			ApplicationSettings.EnumerationsLastUpdate = DateTime.Now.Ticks;
		}
	}
}
