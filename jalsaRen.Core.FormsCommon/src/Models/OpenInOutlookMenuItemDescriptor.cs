/*
 * Describes the Open in Outlook menu entry for items of type T; it is enabled only when the form's
 * item has a matching Outlook item.
 */
using System;

using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.OutlookAccess;
using jalsaRen.Core.OutlookAccess.Interfaces;

namespace jalsaRen.Core.FormsCommon.Models
{
    public class OpenInOutlookMenuItemDescriptor<T> : OutlookSyncMenuItemDescriptor
        where T : ItemBase, IOutlookSynchronizableItem
    {
        private readonly IDataItemDetailForm itemDetailForm;

        public OpenInOutlookMenuItemDescriptor(IDataItemDetailForm itemDetailForm, Action onClickAction)
            : base(itemDetailForm, onClickAction, "MI_OpenInOutlook",
                   "OpenInOutlook")
        {
            this.itemDetailForm = itemDetailForm;
        }

        protected override bool IsEnabled()
        {
            bool result = false;
            // result stays false if the callback isn't run or receives null.
            WithOutlookItem<T>(outlookItem =>
                                       {
                                           return result = outlookItem != null;
                                       });
            return result;
        }
    }
}
