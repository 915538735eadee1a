/*
 * Wraps an Outlook contacts folder for FolderBase, supplying contact item type metadata and the
 * name "Contacts". Add and change notifications are passed on only for items that are ContactItem;
 * any other item in the folder raises no event.
 */
using jalsaRen.Core.OutlookAccess.Interfaces;
using Microsoft.Office.Interop.Outlook;

namespace jalsaRen.Core.OutlookAccess.Folders
{
  public class ContactFolder : FolderBase
  {
    public ContactFolder(IOutlookApplication application, MAPIFolder contactFolder)
      : base(application, contactFolder)
    {
    }

    public override OlItemType OLItemType
    {
      get { return OlItemType.olContactItem; }
    }

    protected override string ItemTypeName 
    {
      get { return "ContactItem"; }
    }

    protected override System.Type ItemType
    {
      get { return typeof (Microsoft.Office.Interop.Outlook.ContactItem); }
    }

    public override string FolderName
    {
      get { return "Contacts"; }
    }

    protected override void OnItemAdd(ItemBase item)
    {
      // Items that fail this type test are dropped silently, with nothing logged.
      if (!(item is ContactItem))
        return;

      FireItemAddedEvent(item, FolderName);
    }

    protected override void OnItemChange(ItemBase item)
    {
      if (!(item is ContactItem))
        return;

      FireItemChangedEvent(item, FolderName);
    }
  }
}
