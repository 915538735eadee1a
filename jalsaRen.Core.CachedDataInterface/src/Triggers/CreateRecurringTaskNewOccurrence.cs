/*
 * Reacts to a locally made task change by creating the next occurrence of a recurring task and
 * pushing it to Outlook. Changes from the server, a licence that restricts recurrent tasks and
 * tasks with no counted recurrence pattern end the trigger early. Otherwise a local stored
 * procedure returns the new GUID, and that item is loaded from Tasks and saved to Outlook.
 */
using jalsaRen.Core.Data;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Licence.Enumerations;
using jalsaRen.Core.OutlookAccess.Interfaces;
using jalsaRen.Core.Triggers.Configuration;

namespace jalsaRen.Core.CachedDataInterface.Triggers
{
    internal class CreateRecurringTaskNewOccurrence : TriggerActionBase
    {
        public CreateRecurringTaskNewOccurrence(TriggerDefinition triggerDefinition) 
            : base(triggerDefinition)
        {
        }

        public override void Execute(CachedItemStore itemStore, IRemoteItemStore remoteStore, OutlookItem diItem, IOutlookApplication outlook, bool? serverItem, OutlookItem oldItem)
        {
            // Only an explicit true skips; a null or false from the caller is handled as a local
            // change.
            if (serverItem == true)
            {
                return;
            }

            if(itemStore.GetLicenseKeyManager().IsFunctionalityGloballyRestrictedByLicense(Functionality.TasksRecurrentTasks))
            {
                Logger.LogDebug($"New task occurrence of recurring task with ItemGUID = '{diItem.ItemGuid}' would not be created due to insufficient license");
                return;
            }

            DbQueryParameter[] queryParameters = new DbQueryParameter[] { new DbQueryParameter("@TaskGUID", diItem.ItemGuid) };
            // Patterns whose ItemState is 3 are left out of the count, so a task that has only
            // such patterns gets no new occurrence.
            int taskPatternCount = itemStore.CountItems("[TaskGUID] = @TaskGUID AND [ItemState] <> 3", "RecurrencePatterns", queryParameters);

            if (taskPatternCount == 0)
            {
                return;
            }

            object newtaskItemGuid = itemStore.ExecuteScalar("jalsaRenSPLocal_CreateNewTaskOccurrence", diItem.ItemGuid, itemStore.UserGuid);

            // A null scalar means the procedure produced no occurrence, so nothing is loaded or
            // saved.
            if (newtaskItemGuid == null)
            {
                return;
            }

            OutlookItem newTaskOccurrenceItem = itemStore.LoadItem((System.Guid)newtaskItemGuid, "Tasks");

            //save and synchronize item to Outlook 
            itemStore.SaveToOutlook(newTaskOccurrenceItem, outlook, serverItem, oldItem);
        }
    }
}
