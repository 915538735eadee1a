namespace jalsaRen.Core.CachedDataInterface.Triggers
{
    using jalsaRen.Core.Data;
    using jalsaRen.Core.Extensions;
    using jalsaRen.Core.OutlookAccess;
    using jalsaRen.Core.OutlookAccess.Interfaces;
    using jalsaRen.Core.Triggers.Configuration;

    /// <summary>
    /// Trigger action for global settings records: any change marks global settings as changed, and
    /// a few named settings also refresh dependent UI or structure.
    /// </summary>
    public class UpdateGlobalSettingsLastChange : TriggerActionBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="UpdateGlobalSettingsLastChange"/> class.
        /// </summary>
        public UpdateGlobalSettingsLastChange(TriggerDefinition triggerDefinition)
            : base(triggerDefinition)
        {
        }

        /// <summary>
        /// Executes the specified item store.
        /// </summary>
        /// <param name="itemStore">The item store.</param>
        /// <param name="remoteStore">The remote store.</param>
        /// <param name="item">The item.</param>
        /// <param name="outlookApplication">The outlook application.</param>
        /// <param name="serverItem">if set to <c>true</c> [server item].</param>
        /// <param name="oldItem">The old item.</param>
        public override void Execute(CachedItemStore itemStore, jalsaRen.Core.Interfaces.IRemoteItemStore remoteStore, OutlookItem item, IOutlookApplication outlookApplication, bool? serverItem, OutlookItem oldItem)
        {
            // Reset before the name check so every global setting change is picked up, not only
            // the named ones below.
            GlobalSettingsManager.ResetGlobalSettingsLastUpdate();

            // Settings with any other name, including a missing name, need no action beyond the
            // reset above.
            switch (item.GetString("Name"))
            {
                case "ShowActionsGroupInHomeRibbon":
                case "EnableExtendedTasksFunctionality":
                    // These settings control ribbon content, so the ribbon is rebuilt at once
                    // rather than on the next start.
                    Library.UpdateMainRibbonButtonsAndMenus(outlookApplication);
                    break;

                case "DefaultCurrency":
                    WindowManager.UpdateDatabaseStructure();
                    break;
            }
        }
    }
}
