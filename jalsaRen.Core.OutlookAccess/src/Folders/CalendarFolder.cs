/*
 * Wraps an Outlook calendar folder for FolderBase, supplying appointment item type metadata and
 * the name "Calendar". Add and change notifications are passed on only if the item's ItemGuid can
 * be read; if reading it fails, the error is logged and the event is dropped.
 */
using jalsaRen.Core.OutlookAccess.Interfaces;
using Microsoft.Office.Interop.Outlook;

namespace jalsaRen.Core.OutlookAccess.Folders
{
  public class CalendarFolder : FolderBase
  {
    public CalendarFolder(IOutlookApplication application, MAPIFolder calendarFolder)
      : base(application, calendarFolder)
    {
    }

    public override OlItemType OLItemType
    {
      get { return OlItemType.olAppointmentItem; }
    }

    protected override string ItemTypeName 
    {
      get { return "AppointmentItem"; }
    }

    protected override System.Type ItemType
    {
      get { return typeof (Microsoft.Office.Interop.Outlook.AppointmentItem); }
    }

    public override string FolderName
    {
      get { return "Calendar"; }
    }

    protected override void OnItemAdd(ItemBase item)
    {
      try
      {
        // Reading ItemGuid is only a probe, and the value is not used. If it throws, no ItemAdded
        // event is raised for this item.
        var guid = item.ItemGuid;
      }
      catch (System.Exception ex)
      {
        Logger.LogError("Unable to get information about new calendar event", ex);
        return;
      }

      FireItemAddedEvent(item, FolderName);
    }

    protected override void OnItemChange(ItemBase item)
    {
      try
      {
        // This is the same probe as in OnItemAdd. A failure here suppresses the changed event.
        var guid = item.ItemGuid;
      }
      catch (System.Exception ex)
      {
        Logger.LogError("Unable to get information about changed calendar event", ex);
        return;
      }

      FireItemChangedEvent(item, FolderName);
    }
  }
}
