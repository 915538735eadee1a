/*
 * Saves the contact referenced by a record's ItemGUID1 to Outlook when the previous version is a
 * fake item. It also needs full automatic synchronization allowed, conditional contact
 * synchronization on, and contact export enabled. Each failed condition returns quietly.
 */
using System;

using jalsaRen.Core.Data;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.OutlookAccess.Interfaces;
using jalsaRen.Core.Triggers.Configuration;

namespace jalsaRen.Core.CachedDataInterface.Triggers
{
  public class SynchronizeContactOnCategoryCreated : TriggerActionBase
  {
    public SynchronizeContactOnCategoryCreated(TriggerDefinition triggerDefinition)
      : base(triggerDefinition)
    {
    }

    public override void Execute(CachedItemStore itemStore, IRemoteItemStore remoteStore, OutlookItem item, IOutlookApplication outlookApplication, bool? serverItem, OutlookItem oldItem)
    {
      // A real previous item means the record already existed, so nothing is pushed.
      if (!oldItem.IsFakeItem)
      {
        return;
      }

      if (!ApplicationSettings.IsFullAutomaticSynchronizationAllowed)
      {
        return;
      }

      if (!ApplicationSettings.SynchronizationContactsWithCondition)
      {
        return;
      }

      if (!new ControlPermissions(itemStore).IsExportEnabled("Contacts"))
      {
        return;
      }

      // The ItemGUID1 value is loaded from Contacts. When nothing is found there, the trigger
      // ends.
      var contact = itemStore.LoadItem((Guid)item["ItemGUID1"], "Contacts");
      if (contact == null)
      {
        return;
      }

      // serverItem is passed as null here rather than the value this trigger received.
      itemStore.SaveToOutlook(contact, outlookApplication, null, null);
    }
  }
}
