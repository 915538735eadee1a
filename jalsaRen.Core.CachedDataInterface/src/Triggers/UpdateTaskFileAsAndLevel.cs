/*
 * Keeps task headers current by running a local stored procedure that rebuilds a task's FileAs and
 * level from its TASKPARENT relation. Which task GUID is used depends on the folder that fired the
 * trigger. A relation gives ItemGUID1 and a task gives its own GUID. A lead, marketing or project
 * item fans out to each task related to it through TASKPARENT. Changes from the server are
 * skipped, and unexpected folders throw.
 */
using jalsaRen.Core.Data;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.OutlookAccess.Interfaces;
using jalsaRen.Core.Triggers.Configuration;
using System;

namespace jalsaRen.Core.CachedDataInterface.Triggers
{
    internal class UpdateTaskFileAsAndLevel : TriggerActionBase
    {
        public UpdateTaskFileAsAndLevel(TriggerDefinition triggerDefinition) 
            : base(triggerDefinition)
        {
        }

        public override void Execute(CachedItemStore itemStore, IRemoteItemStore remoteStore, OutlookItem diItem, IOutlookApplication outlook, bool? serverItem, OutlookItem oldItem)
        {
            // Only an explicit true skips; null counts as a local change.
            if (serverItem == true)
            {
                return;
            }

            Guid taskGuid;
            switch (diItem.FolderName)
            {
                case "UnifiedRelations":
                    int? direction = diItem.GetInteger("Direction");
                    // Child-to-parent relations are rejected with an exception rather than
                    // ignored.
                    if (direction == (int)jalsaRen.Core.Enums.RelationDirection.ChildToParent)
                    {
                        throw new InvalidOperationException("Only relations of Direction = 2 should be handled");
                    }
                    // Value throws if ItemGUID1 is missing.
                    taskGuid = diItem.GetGuid("ItemGUID1").Value;
                    break;
                case "Tasks":
                    taskGuid = diItem.ItemGuid;
                    break;
                case "Leads":
                case "Marketing":
                case "Projects":
                    // Parent-type items run the procedure once for each related task and return
                    // without reaching the shared call below, so an empty result does nothing.
                    Guid[] affectedTaskGuids = new jalsaRen.Core.Data.RelationsManager(itemStore).GetRelatedItemIdentifiers(diItem.ItemGuid, "TASKPARENT", "Tasks");

                    if (!affectedTaskGuids.IsEmpty())
                    {
                        foreach (Guid affectedTaskGuid in affectedTaskGuids)
                        {
                            UpdateFileAsAndLevelOnRelatedTasksByTaskParentRelation(itemStore, affectedTaskGuid);
                        }

                        return;
                    }

                    return;
                default:
                    // Any folder not listed here throws, so a folder added to the trigger
                    // definition also needs a case in this switch.
                    throw new System.InvalidOperationException(diItem.FolderName + " is unexpected item folder name");
            }

            /* Trigger will regenerate task header, coming from [Tasks].[FileAs] combination 
             * where the parent part comes from a related object using relation type with Description = "TASKPARENT". */
            UpdateFileAsAndLevelOnRelatedTasksByTaskParentRelation(itemStore, taskGuid);
        }

        private void UpdateFileAsAndLevelOnRelatedTasksByTaskParentRelation(CachedItemStore itemStore, Guid relatedTaskItemGuid)
        {
            itemStore.ExecuteProcedure("jalsaRenSPLocal_Tasks_UpdateFileAsAndLevelOnRelatedTasksByTaskParentRelation", relatedTaskItemGuid);
        }
    }
}
