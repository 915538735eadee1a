/*
 * Recalculates last-activity and next-step fields through stored procedures after local changes;
 * items from the server are skipped. A relation change recomputes for its ItemGUID1 item, passing
 * that item's object type name. A change to a journal, document, email, task or calendar item runs
 * the after-activity procedure for that item. Other folders do nothing.
 */
namespace jalsaRen.Core.CachedDataInterface.Triggers
{
  using jalsaRen.Core.Data;
  using jalsaRen.Core.Extensions;
  using jalsaRen.Core.Interfaces;
  using jalsaRen.Core.OutlookAccess.Interfaces;
  using jalsaRen.Core.Triggers.Configuration;

  public class SetLastActivityAndNextStepFields : TriggerActionBase
  {
    public SetLastActivityAndNextStepFields(TriggerDefinition triggerDefinition) 
      : base(triggerDefinition)
    {
    }

    public override void Execute(CachedItemStore itemStore, IRemoteItemStore remoteStore, OutlookItem item, IOutlookApplication outlook, bool? serverItem, OutlookItem oldItem)
    {
      // Only an explicit true skips the trigger; a null serverItem is handled as a local change.
      if (serverItem.HasValue && serverItem.Value)
      {
        return;
      }

      switch (item.FolderName)
      {
        case "Relations":
          // ObjectTypeID1 is turned into the object type name that the procedure expects alongside
          // the guid.
          string objectType = ObjectTypeItem.ObjectTypeName(itemStore, item.GetByte("ObjectTypeID1").Value);
          var itemGuid = item.GetGuid("ItemGUID1").Value;
          itemStore.ExecuteProcedure("jalsaRenSP_FillLastActivityAndNextStepFields", itemGuid, objectType);
          break;
        case "Journal":
        case "Documents":
        case "Emails":
        case "Tasks":
        case "Calendar":
          itemStore.ExecuteProcedure("jalsaRenSP_FillLastActivityAndNextStepFieldsAfterActivityChanged", item.ItemGuid);
          break;
      }
    }
  }
}
