/*
 * Desktop variant of task conversion. It asks before converting a mail that already has a
 * TASKORIGIN task. It creates the task inside a client-version scope and a transaction, then
 * either opens the task or warns on failure. Only one existing task is looked up, and a failed
 * creation always produces a warning.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using jalsaRen.Core.Data;
using jalsaRen.Core.GUI.Common;
using jalsaRen.Core.Helpers.ConvertTo;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Interfaces.Office;

namespace jalsaRen.Core.OutlookStub.Helpers
{
    internal class DesktopConvertToTaskHelper : ConvertToTaskHelper
    {
        /// <summary>
        /// When false, a successful conversion does not open the task detail window; it defaults to
        /// true.
        /// </summary>
        private readonly bool showTaskItemDetailDialogOnSuccessfulConversion;
        private readonly IUserLicenseLocalItemStore itemStore;

        public DesktopConvertToTaskHelper(
            IUserLicenseLocalItemStore itemStore,
            PermissionsManager permissionsManager,
            bool showTaskItemDetailDialogOnSuccessfulConversion = true,
            Hashtable parameters = null)
            : base(itemStore, permissionsManager, parameters)
        {
            this.itemStore = itemStore;
            this.showTaskItemDetailDialogOnSuccessfulConversion = showTaskItemDetailDialogOnSuccessfulConversion;
        }
        protected override bool ShouldEmailBeConverted(Guid mailGuid, string folderName, out IEnumerable<ItemIdentificator> existingItems)
        {
            var existingTask = relationManager.GetSingleRelatedItem(mailGuid, folderName, "TASKORIGIN");
            if (existingTask == null)
            {
                // With no existing task, existingItems is null rather than an empty sequence, so
                // callers must allow for null.
                existingItems = null;
                return true;
            }
            existingItems = new[] { existingTask };

            // Any answer but Yes returns false while existingItems still reports the found task.
            if (MessageBoxHelper.Ask(string.Format(CachedResourceManager.Instance.GetResourceString("MESSAGE_TASK_ALREADY_CONVERTED"), existingTask.FileAs)) == DialogResult.Yes)
                return true;

            return false;
        }

        protected override bool TryCreateItems(IOfficeMailItem mailItem, Guid mailGuid, out IEnumerable<ItemIdentificator> convertedItems)
        {
            IEnumerable<ItemIdentificator> tasks = null;
            bool transactionResult = false;

            itemStore.ExecuteWithClientVersion("ImportFromOutlook", (itemStore) =>
                {
                    // tasks and transactionResult are filled by the callback and read after
                    // ExecuteWithClientVersion returns.
                    transactionResult = new TransactionRepeater(itemStore).RunInTransaction(() => base.TryCreateItems(mailItem, mailGuid, out tasks), false);
                });

            convertedItems = tasks;

            // The window opens only when both the transaction succeeded and the option is on.
            // Single throws unless exactly one task identifier came back.
            if (transactionResult && showTaskItemDetailDialogOnSuccessfulConversion)
                WindowManager.OpenWindow(convertedItems.Single(), true);

            // The warning names the mail by its FileAs and is shown regardless of the window
            // option.
            if (!transactionResult)
                MessageBoxHelper.Warn(string.Format(CachedResourceManager.Instance.GetResourceString("EmailCannotBeConvertedToTask"), mailItem.FileAs));

            return transactionResult;
        }
    }
}
