/*
 * Checks whether a configured additional field is bound to a column and, if so, asks the remote
 * store for that field. The object type name comes from the item's ObjectTypeID, and the field
 * name from its FieldID. The remote search uses the filter 1 = 0, which matches no rows.
 */
using System;
using jalsaRen.Core.Data;
using jalsaRen.Core.GUI;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.OutlookAccess.Interfaces;
using jalsaRen.Core.Triggers.Configuration;

namespace jalsaRen.Core.CachedDataInterface.Triggers
{
  internal class CheckAdditionalFieldsOnWebService : TriggerActionBase
  {
    public CheckAdditionalFieldsOnWebService(TriggerDefinition triggerDefinition)
      : base(triggerDefinition)
    {
    }

    public override void Execute(CachedItemStore itemStore, IRemoteItemStore remoteStore, OutlookItem item,
      IOutlookApplication outlook, bool? serverItem, OutlookItem oldItem)
    {
      var objectType = ObjectTypeItem.ObjectTypeName(itemStore, Convert.ToByte(item["ObjectTypeID"]));
      var fieldId = Convert.ToInt32(item["FieldID"]);
      // Additional field names are built from the numeric id; for example, FieldID 7 gives "af_7".
      var fieldName = "af_" + fieldId;

      // Fields that are not bound to a column end the trigger without contacting the remote store.
      if (!new AdditionalFieldsManager(itemStore).IsFieldBindToColumn(objectType, fieldName, true))
      {
        return;
      }

      // Only fieldName is named as a requested field, and the filter selects no items.
      remoteStore.SearchItemsIntoDataSet("1 = 0", objectType, null, null, fieldName);
    }
  }
}
