/*
 * Creates an Outlook appointment for a calendar item that arrives from the server while its local
 * counterpart is only a fake item. It does so only when the item's owner is the current user, that
 * owner has an email address, and the user may create and edit calendar items. Every failed check
 * returns without raising an error.
 */
namespace jalsaRen.Core.CachedDataInterface.Triggers
{
  using jalsaRen.Core.Data;
  using jalsaRen.Core.Extensions;
  using jalsaRen.Core.Interfaces;
  using jalsaRen.Core.OutlookAccess;
  using jalsaRen.Core.OutlookAccess.Interfaces;
  using jalsaRen.Core.Triggers.Configuration;

  public class CreateCalendarTrigger : TriggerActionBase
  {
    public CreateCalendarTrigger(TriggerDefinition triggerDefinition)
      : base(triggerDefinition)
    {
    }

    public override void Execute(CachedItemStore itemStore, IRemoteItemStore remoteStore, OutlookItem item, IOutlookApplication outlookApplication, bool? serverItem, OutlookItem localItem)
    {
      // A null or false serverItem counts as a local change and is ignored, and so is a real
      // (non-fake) local counterpart.
      if (serverItem == null || !serverItem.Value || !localItem.IsFakeItem)
      {
        return;
      }

      // A missing OwnerGUID reads as null, which differs from the user guid, so ownerless items
      // stop here.
      if (item.GetGuid("OwnerGUID", null) != itemStore.UserGuid)
      {
        return;
      }

      // The owner's user record is loaded, and an empty or null email address ends the trigger.
      if (string.IsNullOrEmpty(jalsaRen.Core.Utility.GetUserEmail(itemStore.LoadItem(item.GetGuid("OwnerGUID").Value, "Users"))))
      {
        return;
      }

      var manager = PermissionsManager.Create(itemStore);
      if (!manager.CanCreateItemsInModule("Calendar") || !manager.RequestModulePermission(jalsaRen.Core.Data.Permissions.ModulePermission.Edit, item))
      {
        return;
      }

      // Library.CreateOutlookItem builds the appointment, and Save runs only when that left
      // changes pending. The using block disposes the Outlook wrapper either way.
      using (var appointment = Library.CreateOutlookItem(item, outlookApplication, itemStore) as AppointmentItem)
      {
        if (appointment.IsChanged)
        {
          appointment.Save();
        }
      }
    }
  }
}
