namespace jalsaRen.Core.CachedDataInterface.Triggers
{
    using jalsaRen.Core.Data;
    using jalsaRen.Core.Enums;
    using jalsaRen.Core.Extensions;
    using jalsaRen.Core.OutlookAccess.Interfaces;
    using jalsaRen.Core.Triggers.Configuration;

    using DateTime = System.DateTime;

    /// <summary>
    /// Trigger action for user settings records: marks user settings as changed and remembers a
    /// visual style change from the server.
    /// </summary>
    public class UpdateUserSettingsLastChange : TriggerActionBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="UpdateUserSettingsLastChange"/> class.
        /// </summary>
        public UpdateUserSettingsLastChange(TriggerDefinition triggerDefinition)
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
            // Marked for every change, local or server, before the server check below.
            ApplicationSettings.UserSettingsLastUpdate = DateTime.Now.Ticks;

            // A null flag counts as not a server item, so only changes known to come from the
            // server go past this point.
            if (serverItem != true)
            {
                 return;
            }

            switch (item.GetString("Name"))
            {
                case "ApplicationVisualStyle":
                    // Applied at the next restart, not now; .Value throws if the setting holds no
                    // integer, and the number is cast to the enum unchecked.
                    ApplicationSettings.ApplicationVisualStyleAfterRestart = (ApplicationVisualStyle)item.GetInteger("Value").Value;
                    break;
            }
        }
    }
}
