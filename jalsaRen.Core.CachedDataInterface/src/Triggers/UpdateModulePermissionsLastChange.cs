using System;
using jalsaRen.Core.Data;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.OutlookAccess.Interfaces;

using jalsaRen.Core.Triggers.Interfaces;
using jalsaRen.Core.Triggers.Configuration;

namespace jalsaRen.Core.CachedDataInterface.Triggers
{
	/// <summary>
	/// Updates register value of module permissions last change time.
	/// </summary>
	public class UpdateModulePermissionsLastChange: TriggerActionBase
	{
		/// <summary>
		/// Initializes new instance of UpdateModulePermissionsLastChange class.
		/// </summary>
		public UpdateModulePermissionsLastChange(TriggerDefinition triggerDefinition)
			: base(triggerDefinition)
		{}

		/// <summary>
		/// Performs a specific action.
		/// </summary>
		public override void Execute(CachedItemStore itemStore, IRemoteItemStore remoteStore, OutlookItem item, IOutlookApplication outlookApplication, Boolean? serverItem, OutlookItem oldItem)
		{
			// Module permissions decide which ribbon commands are allowed, so the stamp is written
			// first and then the ribbon and menus are refreshed.
			ApplicationSettings.ModulePermissionsLastUpdate = DateTime.Now.Ticks;

			// Called on every trigger of this action, even when nothing visible changes.
			OutlookAccess.Library.UpdateMainRibbonButtonsAndMenus(outlookApplication);
		}
	}
}
