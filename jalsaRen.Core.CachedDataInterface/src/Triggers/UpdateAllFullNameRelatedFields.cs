/*
 * Trigger action that hands the local item store and the synchronization settings items to a
 * shared utility, whatever item, origin or old values it receives.
 */
using jalsaRen.Core.Data;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.OutlookAccess;
using jalsaRen.Core.OutlookAccess.Interfaces;
using jalsaRen.Core.Triggers.Configuration;

namespace jalsaRen.Core.CachedDataInterface.Triggers
{
    /// <summary>
    /// Recomputes all full-name-dependent fields for the synchronized folders, whatever item fired
    /// the trigger.
    /// </summary>
    internal class UpdateAllFullNameRelatedFields : TriggerActionBase
    {
        public UpdateAllFullNameRelatedFields(TriggerDefinition triggerDefinition) 
            : base(triggerDefinition)
        {
        }

        /// <summary>
        /// Unlike the task triggers, serverItem is not checked, so changes arriving from the server
        /// also run the full update; every argument but itemStore is ignored.
        /// </summary>
        public override void Execute(CachedItemStore itemStore, IRemoteItemStore remoteStore, OutlookItem diItem, IOutlookApplication outlook, bool? serverItem, OutlookItem oldItem)
        {
            jalsaRen.Core.Utility.UpdateFullNameRelatedFields(itemStore, XmlManager.SynchronizationSettings.Items);           
        }
    }
}
