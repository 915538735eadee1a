using System;

using jalsaRen.Core.Data;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.OutlookAccess.Interfaces;

using jalsaRen.Core.Triggers.Interfaces;
using jalsaRen.Core.Triggers.Configuration;

namespace jalsaRen.Core.CachedDataInterface.Triggers
{
	/// <summary>
	/// Updates register value of column permissions last change time.
	/// </summary>
	public class UpdateColumnPermissionsLastChange: TriggerActionBase
	{
		/// <summary>
		/// Initializes new instance of UpdateColumnPermissionsLastChange class.
		/// </summary>
		public UpdateColumnPermissionsLastChange(TriggerDefinition triggerDefinition)
			: base(triggerDefinition)
		{}

		/// <summary>
		/// Performs a specific action.
		/// </summary>
		public override void Execute(CachedItemStore itemStore, IRemoteItemStore remoteStore, OutlookItem item, IOutlookApplication outlookApplication, Boolean? serverItem, OutlookItem oldItem)
		{
			// Local-time ticks, comparable only with other DateTime.Now stamps. The item and
			// stores are ignored.
			ApplicationSettings.ColumnPermissionsLastUpdate = DateTime.Now.Ticks;
		}
	}
}
