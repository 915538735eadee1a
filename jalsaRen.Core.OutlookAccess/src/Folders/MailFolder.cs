/*
 * Wraps an Outlook mail folder for FolderBase, supplying mail item type metadata and the name
 * "Emails". Every add and change notification is passed on without filtering, unlike the calendar
 * and contact folders, which check the item first.
 */
using jalsaRen.Core.OutlookAccess.Interfaces;
using Microsoft.Office.Interop.Outlook;

namespace jalsaRen.Core.OutlookAccess.Folders
{
  public class MailFolder : FolderBase
  {
    public MailFolder(IOutlookApplication application, MAPIFolder mailFolder)
      : base(application, mailFolder)
    {
    }

    public override OlItemType OLItemType
    {
      get { return OlItemType.olMailItem; }
    }

    protected override string ItemTypeName 
    {
      get { return "MailItem"; }
    }

    protected override System.Type ItemType
    {
      get { return typeof (Microsoft.Office.Interop.Outlook.MailItem); }
    }

    public override string FolderName
    {
      get { return "Emails"; }
    }

    protected override void OnItemAdd(ItemBase item)
    {
      FireItemAddedEvent(item, FolderName);
    }

    protected override void OnItemChange(ItemBase item)
    {
      FireItemChangedEvent(item, FolderName);
    }
  }
}
