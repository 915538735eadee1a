/*
 * Copies a task's related project, company or contact onto its Outlook task after a relation
 * change, then saves only if that changed the item. Tasks queued for removal are skipped, and so
 * are tasks without a synchronized Outlook counterpart. GetTaskSynchronizedCounterpart finds that
 * counterpart and disposes any task it rejects. Relation types other than TOPLEVELPROJECT, COMPANY
 * and CONTACT throw.
 */
namespace jalsaRen.Core.CachedDataInterface.Triggers
{
  using System;

  using jalsaRen.Core.Data;
  using jalsaRen.Core.Extensions;
  using jalsaRen.Core.Interfaces;
  using jalsaRen.Core.OutlookAccess;
  using jalsaRen.Core.OutlookAccess.Interfaces;
  using jalsaRen.Core.OutlookStub.Helpers;
  using jalsaRen.Core.Triggers.Configuration;

  public class UpdateTaskColumnsInOutlook : TriggerActionBase
  {
    public UpdateTaskColumnsInOutlook(TriggerDefinition triggerDefinition) 
      : base(triggerDefinition)
    {
    }

    public override void Execute(
      CachedItemStore itemStore, 
      IRemoteItemStore remoteStore, 
      OutlookItem item, 
      IOutlookApplication outlookApplication, 
      bool? serverItem, 
      OutlookItem oldItem)
    {
      // ItemGUID1 of the relation record is the task guid.
      var taskItemGuid = item.GetGuid("ItemGUID1").Value;
      if (itemStore.IsItemQueuedForRemove(taskItemGuid))
      {
        return;
      }

      using (var outlookTask = this.GetTaskSynchronizedCounterpart(outlookApplication, taskItemGuid))
      {
        if (outlookTask == null)
        {
          return;
        }

        var relationType = item.GetString("RelationType", null);
        // Reads the current single item for this relation type from the store, so the Outlook
        // field reflects the stored relations rather than the trigger record alone.
        var relatedItem = new jalsaRen.Core.Data.RelationsManager(itemStore).GetSingleRelatedItem(taskItemGuid, relationType);

        switch (relationType)
        {
          case "TOPLEVELPROJECT":
            TaskItemAdditionalInfoFiller.SetSuperiorItem(itemStore, outlookTask, relatedItem);
            break;
          case "COMPANY":
            TaskItemAdditionalInfoFiller.SetCompany(itemStore, outlookTask, relatedItem);
            break;
          case "CONTACT":
            TaskItemAdditionalInfoFiller.SetContact(itemStore, outlookTask, relatedItem);
            break;
          default:
            // A missing RelationType also lands here, giving the message " is unexpected relation
            // type".
            throw new InvalidOperationException(relationType + " is unexpected relation type");
        }

        if (outlookTask.IsChanged)
        {
          outlookTask.Save();
        }
      }
    }

    /// <summary>
    /// Returns null when the task is absent or not synchronized. A task it rejects is disposed
    /// here, so the caller's using block only owns the task it gets back.
    /// </summary>
    private TaskItem GetTaskSynchronizedCounterpart(IOutlookApplication outlookApplication, Guid taskItemGuid)
    {
      var task = outlookApplication.GetItemByDescription(OutlookItemDescriptor.Create(taskItemGuid, "Tasks")) as TaskItem;
      if (task != null && !task.IsSynchronized)
      {
        task.Dispose();
        return null;
      }

      return task;
    }
  }
}
