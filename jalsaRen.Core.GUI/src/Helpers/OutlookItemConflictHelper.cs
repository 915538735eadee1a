namespace jalsaRen.Core.GUI.Helpers
{
    using System;
    using System.Windows.Forms;

    using jalsaRen.Core.Constants;
    using jalsaRen.Core.Data;
    using jalsaRen.Core.Extensions;
    using jalsaRen.Core.GUI.Common;
    using jalsaRen.Core.GUI.Dialogs;
    using jalsaRen.Core.GUI.Forms;
    using jalsaRen.Core.Interfaces;
    using jalsaRen.Core.Resources;

    /// <summary>
    /// Compares an edited item with its stored copy before saving and reconciles the two.
    /// </summary>
    public static class OutlookItemConflictHelper
    {
        #region Conflict Resolving

        /// <summary>
        /// Implements conflict check.
        /// </summary>
        /// <param name="item">Item for check</param>
        /// <param name="parentWindow">Parent window for dialog (only if needed)</param>
        /// <param name="itemStore">Item store used.</param>
        public static bool OnResolveConflict(IUserLicenseLocalItemStore itemStore, OutlookItem item, IWin32Window parentWindow = null)
        {
            // Returns false after showing an error if the item was removed from the store. It
            // returns true at once if the versions match. A mismatch with a stored state other
            // than Synchronized throws.
            OutlookItem itemInStore = itemStore.LoadItem(item.ItemGuid, item.FolderName);

            if (itemInStore == null)
            {
                Core.GUI.Common.MessageBoxHelper.Error(
                    StaticCachedResourceStringManager.GetResourceString(typeof(OutlookForm).Assembly, "CONFLICT_MESSAGE_ITEM_REMOVED"));

                return false;
            }

            if (Equals(item[CommonSystemFields.ItemVersion], itemInStore[CommonSystemFields.ItemVersion])
               )
            {
                return true;
            }

            // As we are inside conflict item state is always required to be ItemStateSynchronized
            if (itemInStore.GetInteger(CommonSystemFields.ItemState) != (int)ItemState.Synchronized)
            {
                string message = string.Format(
                    "ItemState should not be '{0}' when local conflict occurs",
                    (ItemState)itemInStore.GetInteger(CommonSystemFields.ItemState));

                throw new InvalidOperationException(message);
            }

            // updates fields in 'item' that must not be synchronized
            // primarily ItemState, Modified and RowGUID
            ConflictSupervisor conflictSupervisor = new ConflictSupervisor(itemStore, itemInStore);
            conflictSupervisor.UpdateUnsynchronizedFields(item);

            // if the items differ and were modified by another user, ask the user
            if (!conflictSupervisor.CompareTo(item, true) && !conflictSupervisor.IsModifiedBySameUser(item))
            {
                if (!GetConflictDialogResult(itemStore, item, itemInStore, parentWindow))
                {
                    return false;
                }
            }

            // Taking the stored version marks the conflict as resolved, so the next check sees
            // matching versions.
            item[CommonSystemFields.ItemVersion] = itemInStore[CommonSystemFields.ItemVersion];

            return true;
        }

        private static bool GetConflictDialogResult(IUserLicenseLocalItemStore itemStore, OutlookItem item, OutlookItem itemInStore, IWin32Window parentWindow = null)
        {
            using (ConflictDialog dialog = new ConflictDialog(itemStore, item, itemInStore))
            {
                // Any result other than Yes, including closing the dialog, counts as a refusal.
                if (DialogHelper.ShowDialog(dialog, parentWindow) != DialogResult.Yes)
                {
                    return false;
                }
            }

            return true;
        }

        #endregion Conflict Resolving
    }
}
