/*
 * Refreshes the categories of a task's Outlook item when one of its relations changes. It skips
 * tasks queued for removal, tasks missing from Outlook, unsynchronized tasks, and tasks that may
 * not be synchronized to Outlook. Otherwise it adds categories from the task's relations and saves
 * only when that changed the item. The using block disposes the Outlook wrapper on every path.
 */
namespace jalsaRen.Core.CachedDataInterface.Triggers
{
  using jalsaRen.Core.Data;
  using jalsaRen.Core.Extensions;
  using jalsaRen.Core.Interfaces;
  using jalsaRen.Core.OutlookAccess;
  using jalsaRen.Core.OutlookAccess.Helpers;
  using jalsaRen.Core.OutlookAccess.Interfaces;
  using jalsaRen.Core.Triggers.Configuration;

  public class SynchronizeTaskCategories : TriggerActionBase
  {
    public SynchronizeTaskCategories(TriggerDefinition triggerDefinition) 
      : base(triggerDefinition)
    {
    }

    public override void Execute(CachedItemStore itemStore, IRemoteItemStore remoteStore, OutlookItem item, IOutlookApplication outlookApplication, bool? serverItem, OutlookItem oldItem)
    {
      // ItemGUID1 of the relation record is treated as the task guid.
      var taskItemGuid = item.GetGuid("ItemGUID1").Value;
      if (itemStore.IsItemQueuedForRemove(taskItemGuid))
      {
        return;
      }

      using (var outlookTask = Library.GetBaseItem(outlookApplication, taskItemGuid, "Tasks") as TaskItem)
      {
        if (outlookTask == null)
        {
          return;
        }

        if (!outlookTask.IsSynchronized)
        {
          return;
        }

        if (!outlookTask.CanSynchronizeToOutlook(itemStore, taskItemGuid))
        {
          return;
        }

        // Categories come from the task's relations and are filtered through a permissions manager
        // created for this store.
        CategorizationHelper.AddCategoriesFromRelations(itemStore, PermissionsManager.Create(itemStore), outlookTask, taskItemGuid, false, true);

        if (outlookTask.IsChanged)
        {
          outlookTask.Save();
        }
      }
    }
  }
}
