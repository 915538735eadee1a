/*
 * Describes the Synchronize with Outlook menu entry for items of type T. Its checked state is
 * shown in the caption, and it is restricted by the licence functionality for T's type. Both the
 * checked and the enabled states require an editable form. They then ask the Outlook item if one
 * is passed to the callback, or fall back to the new-item rules if none is.
 */
using System;

using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.GUI.Extensions;
using jalsaRen.Core.OutlookAccess;
using jalsaRen.Core.OutlookAccess.Interfaces;
using jalsaRen.Core.OutlookAccess.Helpers;

namespace jalsaRen.Core.FormsCommon.Models
{
    public class SynchronizeWithOutlookMenuItemDescriptor<T> : OutlookSyncMenuItemDescriptor
        where T : ItemBase, IOutlookSynchronizableItem
    {
        private readonly IDataItemDetailForm itemDetailForm;

        public SynchronizeWithOutlookMenuItemDescriptor(IDataItemDetailForm itemDetailForm, Action onClickAction)
            : base(itemDetailForm, onClickAction, "MI_SynchronizeWithOutlook",
                   "SynchronizeWithOutlook", GetRestrictingFunctionalityByItemType(typeof(T)))
        {
            this.itemDetailForm = itemDetailForm;
        }

        protected override bool ShowCheckedStatusInCaption => true;

        protected override bool IsChecked()
        {
            if (!itemDetailForm.IsEditable()) return false;

            bool result = false;
            WithOutlookItem<T>(outlookItem =>
                                    {
                                        // Without an Outlook item, the entry shows checked only
                                        // for a new item when the application settings allow full
                                        // automatic synchronization.
                                        return result = outlookItem != null
                                                   ? outlookItem.IsSynchronizedWithOutlook(itemDetailForm.ItemStore)
                                                   : (ApplicationSettings.IsFullAutomaticSynchronizationAllowed && itemDetailForm.IsNewItem);
                                    });
            return result;
        }

        protected override bool IsEnabled()
        {
            if (!itemDetailForm.IsEditable()) return false;
            // An editable form whose data item isn't created yet still shows the entry disabled.
            if (!itemDetailForm.DataItemCreated) return false;

            bool result = false;
            WithOutlookItem<T>(outlookItem =>
                                    {
                                        return result = outlookItem != null
                                                   ? outlookItem.IsSynchronizationWithOutlookEnabled(
                                                                      itemDetailForm.ItemStore)
                                                   : ItemBaseHelper.IsNewItemSynchronizationWithOutlookEnabled(
                                                                      OutlookApplicationManager.Instance,
                                                                      itemDetailForm.ItemStore, itemDetailForm.DataItem);
                                    });
            return result;
        }
    }
}
