namespace jalsaRen.Core.CachedDataInterface.Triggers
{
    using jalsaRen.Core.Data;
    using jalsaRen.Core.OutlookAccess;
    using jalsaRen.Core.OutlookAccess.Interfaces;
    using jalsaRen.Core.Triggers.Configuration;

    /// <summary>
    /// Trigger action for user group membership records: marks groups and permissions as changed
    /// when the current user's membership changes.
    /// </summary>
    public class UpdateUserGroupsLastChange : TriggerActionBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="UpdateUserGroupsLastChange" /> class.
        /// </summary>
        public UpdateUserGroupsLastChange(TriggerDefinition triggerDefinition)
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
            // The cast throws if the field is null or not a Guid; records of other users are
            // ignored.
            if ((System.Guid)item["ItemGUID1"] != itemStore.UserGuid)  // ItemGUID1            = User -> ItemGUID
            {
                return;
            }

            // Groups, module permissions and column permissions are all marked, since membership
            // changes what the user may see; each takes its own clock reading, so the ticks may
            // differ slightly.
            ApplicationSettings.UserGroupsLastUpdate = System.DateTime.Now.Ticks;
            ApplicationSettings.ModulePermissionsLastUpdate = System.DateTime.Now.Ticks;
            ApplicationSettings.ColumnPermissionsLastUpdate = System.DateTime.Now.Ticks;

            // The ribbon is rebuilt because visible buttons and menus depend on permissions.
            Library.UpdateMainRibbonButtonsAndMenus(outlookApplication);
        }
    }
}
