/*
 * Stamps the object types' last-update setting with the current local time in ticks. When an
 * existing object type switches PrivateItemsEnabled, it also requests a full data synchronization
 * and starts it.
 */
namespace jalsaRen.Core.CachedDataInterface.Triggers
{
  using System;

  using jalsaRen.Core.Data;
  using jalsaRen.Core.Extensions;
  using jalsaRen.Core.Interfaces;
  using jalsaRen.Core.OutlookAccess.Interfaces;
  using jalsaRen.Core.Triggers.Configuration;

  public class UpdateObjectTypesLastChange : TriggerActionBase
  {
    public UpdateObjectTypesLastChange(TriggerDefinition triggerDefinition) 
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
      ApplicationSettings.ObjectTypesLastUpdate = DateTime.Now.Ticks;

      // A newly created object type has no old item, so only the timestamp is written.
      if (oldItem != null)
      {
        // Принудительная синхронизация данных, если у существующего объекта включаются или выключаются приватные данные
        if (item.GetBoolean("PrivateItemsEnabled", false) != oldItem.GetBoolean("PrivateItemsEnabled", false))
        {
          string objectType = ObjectTypeItem.ObjectTypeName(itemStore, (byte) item["ObjectTypeID"]);
          // The message names the type and the new state, for example "Private items on 'Contacts'
          // was enabled."
          ApplicationSettings.SynchronizeAllData("Private items on '" + objectType + "' was " + ((bool) item["PrivateItemsEnabled"] ? "enabled" : "disabled") + ".");
          // Synchronization starts right after the full-data request is recorded.
          WindowManager.StartSynchronization();
        }
      }
    }
  }
}
