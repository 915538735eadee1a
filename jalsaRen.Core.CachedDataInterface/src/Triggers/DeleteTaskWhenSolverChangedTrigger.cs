/*
 * Removes a task from Outlook when a solver relation for the current user fires this trigger. The
 * relation item holds the solver in ItemGUID1 and the task in ItemGUID2. The Outlook task is
 * removed only if it exists and task synchronization is on, either globally or for that task.
 */
using jalsaRen.Core.Data;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.OutlookAccess.Interfaces;
using jalsaRen.Core.Triggers.Configuration;
using System;

namespace jalsaRen.Core.CachedDataInterface.Triggers
{
    public class DeleteTaskWhenSolverChangedTrigger : TriggerActionBase
    {
        public DeleteTaskWhenSolverChangedTrigger(TriggerDefinition triggerDefinition) 
            : base(triggerDefinition)
        {
        }

        public override void Execute(CachedItemStore itemStore, IRemoteItemStore remoteStore, OutlookItem item, IOutlookApplication outlookApplication, bool? serverItem, OutlookItem oldItem)
        {
            // Both unboxing casts throw if the field is null or not a Guid.
            Guid taskGuid = (Guid)item["ItemGUID2"];
            Guid solverGuid = (Guid)item["ItemGUID1"];
            
            if(solverGuid != itemStore.UserGuid)
            {
                return;
            }

            using (ITaskItem outlookTask = outlookApplication.GetItemByGuid(taskGuid, "Tasks") as ITaskItem)
            {
                if (outlookTask == null)
                {
                    return;
                }

                // Either the global setting or the task's own auto-sync flag is enough to allow
                // removal.
                if(!ApplicationSettings.AutomaticTaskSynchronization && !outlookTask.IsAutoSyncEnabled)
                {
                    return;
                }

                outlookTask.Remove();
            }
        }
    }
}
