/*
 * Removes the Outlook appointment that mirrors a cached calendar item, but only when the item's
 * owner is the current user.
 */
using jalsaRen.Core.Data;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.OutlookAccess;
using jalsaRen.Core.OutlookAccess.Interfaces;
using jalsaRen.Core.Triggers.Configuration;

namespace jalsaRen.Core.CachedDataInterface.Triggers
{
    internal class DeleteCalendarTrigger : TriggerActionBase
    {
        public DeleteCalendarTrigger(TriggerDefinition triggerDefinition) 
            : base(triggerDefinition)
        {
        }
 
        public override void Execute(CachedItemStore itemStore, IRemoteItemStore remoteStore, OutlookItem item, IOutlookApplication outlookApplication, bool? serverItem, OutlookItem oldItem)
        {
            // Items owned by other users stay in Outlook untouched.
            if (item.GetGuid("OwnerGUID") != itemStore.UserGuid)
            {
                return;
            }

            // The as cast gives null when the item is missing or is not an appointment, and the
            // using block disposes the wrapper in both cases.
            using (IAppointmentItem outlookCalendar = Library.GetBaseItem(outlookApplication, item.ItemGuid, item.FolderName) as IAppointmentItem)
            {
                if (outlookCalendar == null)
                {                        
                    return;
                }

                outlookCalendar.Remove();
            }
        }
    }
}
