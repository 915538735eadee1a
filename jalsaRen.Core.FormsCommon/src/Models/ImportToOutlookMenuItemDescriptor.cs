/*
 * Describes the Import to Outlook menu entry for an item detail form of item type T, passing its
 * caption and image resource names to the shared Outlook sync descriptor. The entry is enabled
 * only when the form's data item exists and the import check passes.
 */
using System;

using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.OutlookAccess;
using jalsaRen.Core.OutlookAccess.Interfaces;
using jalsaRen.Core.OutlookAccess.Helpers;

namespace jalsaRen.Core.FormsCommon.Models
{
    public class ImportToOutlookMenuItemDescriptor<T> : OutlookSyncMenuItemDescriptor
        where T : ItemBase, IOutlookSynchronizableItem
    {
        private readonly IDataItemDetailForm itemDetailForm;

        public ImportToOutlookMenuItemDescriptor(IDataItemDetailForm itemDetailForm, Action onClickAction)
            : base(itemDetailForm, onClickAction, "MI_ImportToOutlook",
                   "ImportToOutlook")
        {
            this.itemDetailForm = itemDetailForm;
        }

        protected override bool IsEnabled()
        {
            if (!itemDetailForm.DataItemCreated) return false;
            bool result = false;
            // result stays false unless the callback runs. A non-null Outlook item answers the
            // check itself; a null one means the new-item check is made for the form's folder.
            WithOutlookItem<T>(outlookItem =>
                                    {
                                        return result = outlookItem != null
                                                   ? outlookItem.IsImportToOutlookEnabled(itemDetailForm.ItemStore)
                                                   : ItemBaseHelper.IsNewItemImportToOutlookEnabled(
                                                                      itemDetailForm.ItemStore, itemDetailForm.FolderName);
                                    });
            return result;
        }
    }
}
