/*
 * Whatever item fired it, stores the current local time in ticks as the last change of task
 * reminders and asks the reminders manager to refresh its cache.
 */
using jalsaRen.Core.Data;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.OutlookAccess;
using jalsaRen.Core.OutlookAccess.Interfaces;
using jalsaRen.Core.Triggers.Configuration;
using System;

namespace jalsaRen.Core.CachedDataInterface.Triggers
{
    public class UpdateTasksRemindersLastChange : TriggerActionBase
    {
        public UpdateTasksRemindersLastChange(TriggerDefinition triggerDefinition) 
            : base(triggerDefinition)
        {
        }

        public override void Execute(CachedItemStore itemStore, IRemoteItemStore remoteStore, OutlookItem item, IOutlookApplication outlookApplication, bool? serverItem, OutlookItem oldItem)
        {
            ApplicationSettings.TasksRemindersLastUpdate = DateTime.Now.Ticks;
            TasksRemindersManager.InvokeUpdateCache();
        }
    }
}
