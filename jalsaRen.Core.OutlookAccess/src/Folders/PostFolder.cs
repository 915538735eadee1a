/*
 * Wraps an Outlook post folder for FolderBase, supplying post item type metadata. Only OnItemAdd
 * is overridden here; it passes each added item on under the FolderName inherited from FolderBase,
 * and change handling is left to FolderBase.
 */
using jalsaRen.Core.OutlookAccess.Interfaces;
using Microsoft.Office.Interop.Outlook;

namespace jalsaRen.Core.OutlookAccess.Folders
{
  public partial class PostFolder : FolderBase
  {
    public PostFolder(IOutlookApplication application, MAPIFolder postFolder)
      : base(application, postFolder)
    {
    }

    public override OlItemType OLItemType
    {
      get { return OlItemType.olPostItem; }
    }

    protected override string ItemTypeName 
    {
      get { return "PostItem"; }
    }

    protected override System.Type ItemType
    {
      get { return typeof (Microsoft.Office.Interop.Outlook.PostItem); }
    }

    protected override void OnItemAdd(ItemBase item)
    {
      FireItemAddedEvent(item, FolderName);
    }
  }
}
