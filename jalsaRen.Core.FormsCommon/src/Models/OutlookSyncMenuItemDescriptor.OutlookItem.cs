using System;
using jalsaRen.Core.OutlookAccess;

namespace jalsaRen.Core.FormsCommon.Models
{
    public abstract partial class OutlookSyncMenuItemDescriptor
    {
        /// <summary>
        /// Passes the Outlook item linked to the form's item (null when there is none) to the action
        /// and releases it afterwards.
        /// </summary>
        protected void WithOutlookItem<T>(Func<T, bool> action) where T : ItemBase
        {
            using (var outlookItem = Library.GetBaseItem(OutlookApplicationManager.Instance, itemDetailForm.DataItem))
            {
                action(outlookItem as T);
            }
        }
    }
}
