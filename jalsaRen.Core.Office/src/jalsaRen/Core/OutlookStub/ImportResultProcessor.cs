/*
 * Runs the user-facing follow-up after an import batch has been processed, reading the batch items
 * and a count for each ImportResult. ProcessResults first offers the categorize dialog for newly
 * created contacts when at least one success was counted. It then shows, as flags on the batch
 * allow, a warning notification that summarizes failures and a report dialog that lists failed
 * contacts and can open the imported items. The static progress helper is separate and builds its
 * message from a folder-specific resource key.
 */
namespace jalsaRen.Core.OutlookStub
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;
    using jalsaRen.Core;
    using jalsaRen.Core.Enums;
    using jalsaRen.Core.Extensions;
    using jalsaRen.Core.Interfaces;
    using jalsaRen.Core.OutlookAccess;
    using jalsaRen.Core.Remoting;
    using jalsaRen.Core.Resources;
    using MailDirection = jalsaRen.Core.Enums.MailDirection;

    public class ImportResultProcessor : IImportResultProcessor
    {
        private readonly ImportBatch batch;
        /// <summary>
        /// Counts per result; an absent key reads as zero, because TryGetValue sets its out value
        /// to 0 when it finds nothing.
        /// </summary>
        private readonly IDictionary<ImportResult, int> batchResult;
        private readonly IUserLicenseLocalItemStore itemStore;

        public ImportResultProcessor(IUserLicenseLocalItemStore itemStore, ImportBatch batch, IDictionary<ImportResult, int> batchResult)
        {
            this.itemStore = itemStore;
            this.batch = batch;
            this.batchResult = batchResult;
        }

        #region IImportResultProcessor members

        public void ProcessResults()
        {
            // The query is deferred, so IsEmpty and Select below each enumerate the batch again.
            var importedItems = batch.Where(x => x is ContactImportItem && x.IsNew);

            // The Success count is not matched to these items; any positive count together with at
            // least one new contact item opens the dialog.
            if (!importedItems.IsEmpty() && this.batchResult.ContainsKey(ImportResult.Success) && this.batchResult[ImportResult.Success] > 0)
            {
                var guids = importedItems.Select(x => x.Item.ItemGuid);
                GUI.Dialogs.CategorizeContacts.ShowCategorizeDialog(itemStore, guids.ToArray(), true);
            }

            // Notifications follow whether or not the categorize dialog was shown.
            DoPostImportNotifications();
        }

        #endregion // IImportResultProcessor members

        #region Private methods

        private void DoPostImportNotifications()
        {
            // The two flags are independent, so both the notification and the dialog can appear
            // for one batch.
            if (this.batch.ShowErrorResultNotification)
            {
                ShowErrorResultNotification();
            }

            if (this.batch.ShowImportResultDialog)
            {
                ShowBatchImportResultDialog();
            }
        }

        private void ShowErrorResultNotification()
        {
            // An empty batch has no first item to read a folder from below.
            if (this.batch.Count < 1)
            {
                return;
            }

            string message = null;
            bool showWarning = false;
            // A forbidden-permission result takes precedence over every other count, even if the
            // other counts are nonzero.
            if (this.batchResult.ContainsKey(ImportResult.Failed_PermissionForbiden))
            {
                // Only the first item's folder and parameters choose the message for the whole
                // batch.
                OutlookItemDescriptor itemDescriptor = this.batch[0].ItemDescriptor;
                switch (itemDescriptor.FolderName)
                {
                    case "Emails":
                        if (itemDescriptor.Parameters.ContainsKey("MailDirection"))
                        {
                            switch ((MailDirection)itemDescriptor.Parameters["MailDirection"])
                            {
                                case MailDirection.Incoming:
                                    message = StaticCachedResourceStringManager.GetResourceString(Assembly.GetAssembly(typeof(Utility)), "MESSAGE_RECEIVED_ITEMS_CREATION_FORBIDDEN");
                                    break;

                                case MailDirection.Outgoing:
                                    message = StaticCachedResourceStringManager.GetResourceString(Assembly.GetAssembly(typeof(Utility)), "MESSAGE_SENT_ITEMS_CREATION_FORBIDDEN");
                                    break;
                            }
                        }

                        break;
                    default:
                        break;
                }

                // Generic fallback when the folder is not Emails, no MailDirection is given, or
                // the direction is neither incoming nor outgoing.
                if (message == null)
                {
                    message = StaticCachedResourceStringManager.GetResourceString(Assembly.GetAssembly(typeof(Utility)), "MESSAGE_ITEM_CREATION_FORBIDDEN");
                }

                showWarning = true;
            }
            else
            {
                int failedItemsCount;
                // The warning flag depends on the Failed key being present, not on its count; with
                // the key absent, the message built below is never shown.
                if (this.batchResult.TryGetValue(ImportResult.Failed, out failedItemsCount))
                {
                    showWarning = true;
                }

                int createdItemsCount;
                this.batchResult.TryGetValue(ImportResult.Success, out createdItemsCount);
                // For Success 5 and Failed 2 the message is formatted with 5 and 2; with no
                // failures, Success 5 plus Success_NoAction 3 gives a single total of 8.
                if (failedItemsCount > 0)
                {
                    message = StaticCachedResourceStringManager.GetResourceString(Assembly.GetAssembly(typeof(Utility)), "ITEMS_IMPORT_DONE_WITH_FAILURES");
                    message = string.Format(message, createdItemsCount, failedItemsCount);
                }
                else
                {
                    int updatedItemsCount;
                    this.batchResult.TryGetValue(ImportResult.Success_NoAction, out updatedItemsCount);

                    message = StaticCachedResourceStringManager.GetResourceString(Assembly.GetAssembly(typeof(Utility)), "ITEMS_IMPORT_DONE_SUCCESS");
                    message = string.Format(message, createdItemsCount + updatedItemsCount);
                }
            }

            if (showWarning)
            {
                RemoteObjectCaller.ShowNotification(message, NotifyInfoFlags.Warning);
            }
        }

        private void ShowBatchImportResultDialog()
        {
            if (this.batch.Count < 1)
            {
                return;
            }

            // serviceErrorsCount receives the Success_NoAction count, which is folded into the
            // imported total; for example Success 4 and Success_NoAction 2 report 6 imported.
            int corruptedItemsCount, ignoredItemsCount, serviceErrorsCount;
            this.batchResult.TryGetValue(ImportResult.Failed, out corruptedItemsCount);
            this.batchResult.TryGetValue(ImportResult.Failed_DuplicityFound, out ignoredItemsCount);

            int importedItemsCount;
            this.batchResult.TryGetValue(ImportResult.Success, out importedItemsCount);
            if (this.batchResult.TryGetValue(ImportResult.Success_NoAction, out serviceErrorsCount))
            {
                importedItemsCount += serviceErrorsCount;
            }

            List<string> failedItemsList = new List<string>();
            // The line number advances only when a line is added, so the listed numbers stay
            // consecutive.
            int i = 1;
            foreach (ImportItemBase importItem in this.batch)
            {
                OutlookItemDescriptor itemDescriptor = importItem.ItemDescriptor;
                // Only items flagged with ImportFailed set to true that carry both a ContactName
                // and a ConflictedEmail key are listed.
                if (!itemDescriptor.Parameters.ContainsKey("ImportFailed")
                    || !(bool)(itemDescriptor.Parameters["ImportFailed"])
                    || !itemDescriptor.Parameters.ContainsKey("ContactName")
                    || !itemDescriptor.Parameters.ContainsKey("ConflictedEmail"))
                {
                    continue;
                }

                bool hasContactName = !string.IsNullOrEmpty(itemDescriptor.Parameters["ContactName"].ToString());
                bool hasConflictedEmail = !string.IsNullOrEmpty(itemDescriptor.Parameters["ConflictedEmail"].ToString());

                if (hasContactName || hasConflictedEmail)
                {
                    // A full entry reads as the number, a dot, a space and the name, then the
                    // email in parentheses; an entry with only an email becomes a number followed
                    // by a dot, a space and the parenthesized email.
                    failedItemsList.Add(string.Format(
                        "{0}.{1}{2}",
                        i++,
                        hasContactName ? " " + itemDescriptor.Parameters["ContactName"] : string.Empty,
                        hasConflictedEmail ? " (" + itemDescriptor.Parameters["ConflictedEmail"] + ")" : string.Empty));
                }
            }

            // When the report call returns true, every item in the batch that has a GUID is
            // opened, not only the failed ones.
            if (Utility.ShowImportReportMessage(this.batch[0].ItemDescriptor.FolderName, corruptedItemsCount, importedItemsCount, ignoredItemsCount, failedItemsList.ToArray()))
            {
                foreach (ImportItemBase importedItem in this.batch)
                {
                    if (importedItem.ItemDescriptor.ItemGuid.HasValue)
                    {
                        WindowManager.OpenWindow(importedItem.ItemDescriptor.FolderName, importedItem.ItemDescriptor.ItemGuid.Value);
                    }
                }
            }
        }

        internal static void ShowProgressNotification(string importItemFolder, int batchImportItemsCount, int processedItemsCount)
        {
            // The folder name is appended to the key, for example PROGRESS_IMPORT_Emails, so each
            // folder needs its own resource string taking the processed count and then the batch
            // total.
            string resourceKey = "PROGRESS_IMPORT_" + importItemFolder;
            RemoteObjectCaller.ShowNotification(
                string.Format(
                    StaticCachedResourceStringManager.GetResourceString(Assembly.GetAssembly(typeof(Utility)), resourceKey),
                    processedItemsCount,
                    batchImportItemsCount),
                NotifyInfoFlags.Info);
        }

        #endregion // Private methods
    }
}
