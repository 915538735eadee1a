/*
 * When the current user's licensing bundles change, marks column permissions as updated now and
 * starts a full synchronization of all data.
 */
using jalsaRen.Core.Data;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.OutlookAccess;
using jalsaRen.Core.OutlookAccess.Interfaces;
using jalsaRen.Core.Triggers.Configuration;
using System;

namespace jalsaRen.Core.CachedDataInterface.Triggers
{
    internal class SyncAllOnUserLicensingBundlesChange : TriggerActionBase
    {
        public SyncAllOnUserLicensingBundlesChange(TriggerDefinition triggerDefinition) 
            : base(triggerDefinition)
        {            
        }

        public override void Execute(CachedItemStore itemStore, IRemoteItemStore remoteStore, OutlookItem item, IOutlookApplication outlookApplication, bool? serverItem, OutlookItem oldItem)
        {
            // The cast throws if OwnerGUID is null, and changes for other owners are ignored.
            if ((Guid)item["OwnerGUID"] != itemStore.UserGuid)
            {
                return;
            }

            // The stamp uses local clock ticks and is set before the sync starts.
            ApplicationSettings.ColumnPermissionsLastUpdate = DateTime.Now.Ticks;
            ApplicationSettings.SynchronizeAllData("UserLicensingBundles has changed.");
        }
    }
}
