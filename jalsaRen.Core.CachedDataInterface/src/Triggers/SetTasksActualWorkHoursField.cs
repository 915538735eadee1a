/*
 * Recalculates a task's actual work hours through a stored procedure after local changes; items
 * from the server are skipped. For a relation, the procedure gets the relation's ItemGUID1. For a
 * work report, it gets the single related TASK item, and a report without one is skipped. Other
 * folders are ignored.
 */
namespace jalsaRen.Core.CachedDataInterface.Triggers
{
  using System;

  using jalsaRen.Core.Data;
  using jalsaRen.Core.Extensions;
  using jalsaRen.Core.Interfaces;
  using jalsaRen.Core.OutlookAccess.Interfaces;
  using jalsaRen.Core.Triggers.Configuration;

  public class SetTasksActualWorkHoursField : TriggerActionBase
  {
    /// <summary>
    /// All recalculations go through this single procedure, with the item guid as its only
    /// argument.
    /// </summary>
    private const string STORED_PROCEDURE_NAME = "jalsaRenSP_Tasks_FillActualWorkHoursField";

    public SetTasksActualWorkHoursField(TriggerDefinition triggerDefinition)
      : base(triggerDefinition)
    {
    }

    public override void Execute(CachedItemStore itemStore, IRemoteItemStore remoteStore, OutlookItem item, IOutlookApplication outlook, bool? serverItem, OutlookItem oldItem)
    {
      // Only an explicit true skips the trigger; null serverItem counts as a local change.
      if (serverItem.HasValue && serverItem.Value)
      {
        return;
      }

      switch (item.FolderName)
      {
        case "Relations":
          var itemGuid = item.GetGuid("ItemGUID1").Value;
          this.ExecuteFillActualWorkHoursProcedure(itemStore, itemGuid);
          break;
        case "WorkReports":
          // Looks up the one task linked to the work report by the TASK relation.
          var relatedTask = new jalsaRen.Core.Data.RelationsManager(itemStore).GetSingleRelatedItem(item.ItemGuid, "TASK");
          if (relatedTask == null)
          {
            return;
          }

          this.ExecuteFillActualWorkHoursProcedure(itemStore, relatedTask.ItemGuid);
          break;
      }
    }

    /// <summary>
    /// Shared by both branches so the relation and work report cases call the procedure the same
    /// way.
    /// </summary>
    private void ExecuteFillActualWorkHoursProcedure(ILocalItemStore itemStore, Guid itemGuid)
    {
      itemStore.ExecuteProcedure(STORED_PROCEDURE_NAME, itemGuid);
    }
  }
}
