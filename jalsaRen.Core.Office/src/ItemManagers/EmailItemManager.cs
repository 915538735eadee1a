/*
 * Watches every store's inbox and sent items folder and queues received and sent e-mails on the
 * background import thread. Received mail arrives by three paths: the inbox ItemAdded event,
 * Outlook's NewMailEx event, and ImportNewEmails, which catches up on mail created after the last
 * recorded import time. All three go through ImportReceivedEmail, which skips already imported
 * hashes and remembers the last entry ID and the latest creation time. Sent mail is queued from
 * SentItems_ItemAdded after profile, tracking and duplicate checks, and SentItems_ItemChanged
 * moves a stored record to the mail's new hash. The watched folders are kept in two lists and
 * disposed with the manager.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using jalsaRen.Core.Data;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI;
using jalsaRen.Core.GUI.Common;
using jalsaRen.Core.GUI.Dialogs;
using jalsaRen.Core.GUI.EventArgs;
using jalsaRen.Core.Helpers;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Licence.Enumerations;
using jalsaRen.Core.Office.Import;
using jalsaRen.Core.OutlookAccess;
using jalsaRen.Core.OutlookAccess.Extensions;
using jalsaRen.Core.OutlookAccess.Folders;
using jalsaRen.Core.OutlookAccess.Interfaces;
using jalsaRen.Core.OutlookStub;
using jalsaRen.Core.Resources;
using Microsoft.Office.Interop.Outlook;
using Application = jalsaRen.Core.OutlookAccess.Application;
using Convert = System.Convert;
using Exception = System.Exception;
using MailItem = jalsaRen.Core.OutlookAccess.MailItem;
using OutlookImportThread = jalsaRen.Core.Office.Import.OutlookImportThread;

namespace jalsaRen.Core.Office.ItemManagers
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public class EmailItemManager : ItemManagerBase
    {
        /// <summary>
        /// Entry ID of the most recently queued received mail. Only this one value is remembered.
        /// </summary>
        private string lastIncomingEmail;
        private readonly List<FolderBase> inboxes = new List<FolderBase>();
        private readonly List<FolderBase> sentItemsFolders = new List<FolderBase>();
        
        /// <summary>
        /// Watches the inboxes and the sent items folders of every store: received and sent e-mails are
        /// imported as they arrive.
        /// </summary>
        public EmailItemManager(Application outlookApplication, OutlookWindowsManager windowManager)
            : base(outlookApplication, windowManager)
        {
            // GetDefaultFolders yields the inbox of each store. Each folder is kept so that
            // ImportNewEmails can search it and Dispose can release it.
            foreach (FolderBase inbox in outlookApplication.GetDefaultFolders(OlDefaultFolders.olFolderInbox))
            {
                inbox.EnableItemAddTracking(true);
                inbox.ItemAdded += Inbox_ItemAdded;
                inboxes.Add(inbox);
            }

            foreach (FolderBase sentItems in outlookApplication.GetDefaultFolders(OlDefaultFolders.olFolderSentMail))
            {
                sentItems.EnableItemAddTracking(true);
                sentItems.ItemAdded += SentItems_ItemAdded;
                // Sent items also track changes, so that a stored record can follow the mail when
                // its hash changes after it was added.
                sentItems.EnableItemChangedTracking(true);
                sentItems.ItemChanged += SentItems_ItemChanged;
                sentItemsFolders.Add(sentItems);
            }

            ((ApplicationEvents_11_Event)outlookApplication.WrapperInstance).NewMailEx += outlookApplication_OnNewMail;
        }

        protected override bool IsSynchronizationFunctionalityAllowed()
        {
            // E-mail handling is not gated by a license check here.
            return true;
        }

        /// <summary>
        /// Catch-up import. It does nothing until the database is ready, a previous import time
        /// exists and saving incoming mail is enabled. After that, each qualifying inbox gets its
        /// own modal progress dialog.
        /// </summary>
        public void ImportNewEmails()
        {
            if (!ApplicationSettings.IsDatabaseReady)
            {
                return;
            }

            DateTime? lastImportedCreationTime = ApplicationSettings.LastImportedEmailCreationTime;
            // No time is recorded until ImportReceivedEmail has queued a mail, so before the first
            // import no catch-up runs.
            if (!lastImportedCreationTime.HasValue)
            {
                return;
            }

            if (!IsSavingIncomingMailsEnabled())
            {
                return;
            }

            var parent = new WindowWrapper(OutlookApplication.ActiveExplorerHandle);

            // The criteria are built once and reused for every inbox.
            string restrictCriteria = GetNewEmailsRestrictCriteria(lastImportedCreationTime.Value);
            foreach (FolderBase inboxFolder in inboxes)
            {
                // Only stores in Exchange online mode, or in cached mode on Office 2016 or later,
                // are searched.
                if (ShouldImportNewEmails(inboxFolder.StoreID) == false)
                {
                    continue;
                }
                ItemBaseCollection<MailItem> emails = inboxFolder.FindAll<MailItem>(restrictCriteria);
                // An inbox with no matching mail opens no dialog.
                int emailsCntAfterRestrict = emails.Count();
                if (emailsCntAfterRestrict == 0)
                {
                    continue;
                }

                using (var progressDialog = new ProgressDialog())
                {
                    string text = StaticCachedResourceStringManager.GetResourceString(
                        Assembly.GetExecutingAssembly(), "NEW_EMAILS_IMPORTING");

                    progressDialog.CanAbort = false;
                    progressDialog.ItemsCount = emailsCntAfterRestrict;
                    progressDialog.ProgressText = text;
                    progressDialog.DoWork += ImportNewEmails_DoWork;
                    // The matching mails reach ImportNewEmails_DoWork through Tag. The dialog
                    // cannot be aborted.
                    progressDialog.Tag = emails;
                    progressDialog.ShowDialog(parent);
                }
            }
        }

        private bool ShouldImportNewEmails(string storeId)
        {
            if (OutlookApplication.IsStoreInExchangeOnlineMode(storeId))
            {
                return true;
            }
            // The version check compares the enum's integer values, so any version ordered after
            // Office2016 also qualifies.
            if (((int)OutlookApplication.OutlookVersionType >= (int)Enums.OfficeVersionType.Office2016) && OutlookApplication.IsStoreInExchangeCachedMode(storeId))
            {
                return true;
            } 
            return false;
        }

        private string GetNewEmailsRestrictCriteria(DateTime lastImportedCreationTime)
        {
            // The filter compares DAV:creationdate strictly with the UTC form of the last import
            // time. The mail that set that time is therefore not matched again, and neither is
            // another mail with exactly the same creation time.
            return "@SQL=\"DAV:creationdate\" > '" +
                lastImportedCreationTime.ToUniversalTime().ToOutlookSqlDateTimeString() + "'";
        }

        /// <summary>
        /// The progress index counts every entry, null ones included, so it ends at ItemsCount.
        /// Null entries are skipped for import.
        /// </summary>
        private void ImportNewEmails_DoWork(object sender, ProgressDoWorkEventArgs e)
        {
            var dialog = sender as ProgressDialog;
            var emails = dialog.Tag as ItemBaseCollection<MailItem>;

            int index = 0;
            foreach (MailItem email in emails)
            {
                ++index;
                dialog.UpdateProgress(index, email?.FileAs ?? string.Empty, true);

                if (email is null)
                {
                    continue;
                }
                ImportReceivedEmail(email);
            }
        }

        /// <summary>
        /// When a sent mail changes, its stored record is looked up by the old hash and updated
        /// with the new hash and SentOn. Any exception is logged, not rethrown.
        /// </summary>
        private void SentItems_ItemChanged(ItemBase itemBase, string folder)
        {
            try
            {
                if (!ApplicationSettings.IsDatabaseReady)
                {
                    return;
                }
                
                var item = itemBase as MailItem;
                if (item is null)
                {
                    return;
                }

                string userGuid = item.GetStringUserProperty("UserProfileGuid");
                // A mail without the UserProfileGuid property is treated as belonging to the
                // current profile.
                if (userGuid != null && userGuid != ApplicationSettings.UserProfileGuid)
                {
                    Logger.LogDebug(string.Format("E-mail from sent items won't be updated because profile '{0}' in e-mail differs with current profile '{1}'",
                        userGuid, ApplicationSettings.UserProfileGuid));
                    return;
                }

                // newHash is recomputed from the current mail and compared with item.Hash, the
                // value the record was stored under.
                string newHash = item.GetHash(false);
                if (item.Hash == newHash)
                {
                    Logger.LogDebug(string.Format("E-mail hash won't be updated because the hash has not been changed '{0}'", item.Hash));
                    return;
                }

                OutlookItem[] emails = ItemStore.SearchItems("Hash = @Hash", "Emails",
                    new[] {new DbQueryParameter("@Hash", item.Hash)});
                if (!emails.IsEmpty())
                {
                    // Only the first match is updated.
                    OutlookItem emailToUpdate = emails[0];
                    emailToUpdate.SetDateTime("SentOn", item.SentOn);
                    emailToUpdate.SetString("Hash", newHash);
                    ItemStore.SaveItem(emailToUpdate);
                    // The cache entry is cleared only after the record has been saved with
                    // newHash.
                    item.ClearItemFromHashCache();
                }
                else
                {
                    Logger.LogDebug(string.Format("E-mail hash won't be updated to '{0}' because e-mail with previous hash '{1}' was not found", 
                        newHash, item.Hash));
                }
            }
            catch (Exception ex)
            {
                Logger.LogError("Error when processing SentItems_ItemChanged event", ex);
            }
        }

        /// <summary>
        /// Queues a newly added sent mail for import. As in the change handler, a mail stamped with
        /// another profile is skipped and every exception is logged.
        /// </summary>
        private void SentItems_ItemAdded(ItemBase itemBase, string folderName)
        {
            try
            {
                if (!ApplicationSettings.IsDatabaseReady)
                {
                    return;
                }

                var item = itemBase as MailItem;
                if (item is null)
                {
                    return;
                }

                string userGuid = item.GetStringUserProperty("UserProfileGuid");
                if (userGuid != null && userGuid != ApplicationSettings.UserProfileGuid)
                {
                    Logger.LogDebug(string.Format("E-mail from sent items won't be saved because profile '{0}' in e-mail differs with current profile '{1}'",
                        userGuid, ApplicationSettings.UserProfileGuid));
                    return;
                }

                if (!IsSavingOutgoingMailsEnabled())
                {
                    // With outgoing tracking off, a mail is still imported if it carries a
                    // LinkWithNew-ItemId property.
                    if (!item.GetGuidUserProperty("LinkWithNew-ItemId").HasValue)
                    {
                        Logger.LogDebug("Outgoing e-mails are not tracked");
                        return;
                    }
                }

                // IsMailImported throws on an empty hash, and the catch below logs that.
                if (IsMailImported(item.Hash))
                {
                    Logger.LogDebug(string.Format("E-mail with hash '{0}' has already been saved", item.Hash));
                    return;
                }

                Logger.LogDebug(string.Format("Adding sent e-mail '{0}' to import", item.EntryID));

                // In cached mode, copies in the jalsaRen-CRM subfolder are matched by GUID (from
                // the item or the CRM header) to the e-mail in its parent Sent Items folder, and
                // that e-mail is imported. The copy is marked read and removed only if queuing
                // succeeds.
                if (item.IsStoreInExchangeCachedMode())
                {
                    using (FolderBase parentFolder = item.GetParentFolder())
                    {
                        if (parentFolder.Name == "jalsaRen-CRM")
                        {
                            using (FolderBase sentItemsFolder = parentFolder.GetParentFolder())
                            {
                                if (sentItemsFolder is null)
                                {
                                    return;
                                }
                                // The GUID comes from the copy itself, or else from the
                                // X-jalsaRen-CRM-GUID header parsed as a nullable GUID.
                                Guid? entityGuid = item.ItemGuid ?? ((string)item.GetCustomHeaderValue("X-jalsaRen-CRM-GUID")).ToNullableGuid();
                                if (!entityGuid.HasValue)
                                {
                                    Logger.LogWarning(string.Format("E-mail '{0}' does not have an ItemGUID", item.FileAs));
                                    return;
                                }

                                if (!(Library.GetItemByGuid(entityGuid.Value, sentItemsFolder) is MailItem newItemEmail))
                                {
                                    Logger.LogWarning(string.Format("Unable to find corresponding e-mail with ItemGUID '{0}' in sent items folder", entityGuid));
                                    return;
                                }
                                if (newItemEmail.MessageId == null)
                                {
                                    // The message ID is copied from the copy only when the matched
                                    // mail has none.
                                    newItemEmail.MessageId = item.MessageId;
                                }
                                if (OutlookImportThread.Instance.AddSentEmail(OutlookApplication, ItemStore, newItemEmail)) 
                                {
                                    item.MarkRead(true);
                                    item.Remove();
                                }
                                return;
                            }
                        }

                        // imported from received items so it will be imported as soon as it arrives to the jalsaRen-CRM folder
                        if (item.BccAddresses.Contains(Application.CurrentUserSmtpAddress))
                        {
                            Logger.LogDebug(string.Format("The e-mail '{0}' will be imported as soon as it arrives to the jalsaRen-CRM folder", item.EntryID));
                            return;
                        }
                    }
                }

                // This is reached for stores not in cached mode, and for cached-mode mails outside
                // the jalsaRen-CRM folder that do not Bcc the current user.
                OutlookImportThread.Instance.AddSentEmail(OutlookApplication, ItemStore, item);
            }
            catch (Exception ex)
            {
                Logger.LogError("Error when processing SentItems_ItemAdd event", ex);
            }
        }

        private bool IsSavingIncomingMailsEnabled()
        {
            // Forced tracking overrides the settings. Otherwise any one of the three auto-save
            // sources enables saving.
            if (EmailsTrackingHelper.IsEmailTrackingForced(ItemStore))
            {
                return true;
            }

            return (
                ApplicationSettings.SavingIncomingMailsEnableAutoFromContacts ||
                ApplicationSettings.SavingIncomingMailsEnableAutoFromCompanies ||
                ApplicationSettings.SavingIncomingMailsEnableAutoFromUsers);
        }

        private bool IsSavingOutgoingMailsEnabled()
        {
            // This mirrors the incoming check, using the three outgoing settings.
            if (EmailsTrackingHelper.IsEmailTrackingForced(ItemStore))
            {
                return true;
            }

            return (
                    ApplicationSettings.SavingOutgoingMailsEnableToContacts ||
                    ApplicationSettings.SavingOutgoingMailsEnableToCompanies ||
                    ApplicationSettings.SavingOutgoingMailsEnableToUsers);
        }

        private bool IsLastImportedMail(string entryId)
        {
            // Because NewMailEx and the inbox ItemAdded event can both report the same mail, this
            // lets the second report skip the import.
            return lastIncomingEmail == entryId;
        }

        private void outlookApplication_OnNewMail(string entryId)
        {
            // NewMailEx supplies only an entry ID. The item is fetched, imported and disposed when
            // the using block ends.
            if (!ApplicationSettings.IsDatabaseReady)
            {
                return;
            }

            if (IsLastImportedMail(entryId))
            {
                return;
            }

            using (var item = OutlookApplication.GetItemByEntryId(entryId, null) as MailItem)
            {
                if (item is null)
                {
                    return;
                }

                // Mail in whose trans SMTP header the current user appears is not imported through
                // this path.
                if (item.IsCurrentUserIsInTransSmtpHeader())
                {
                    return;
                }

                ImportReceivedEmail(item);
            }
        }

        private void Inbox_ItemAdded(ItemBase itemBase, string folderName)
        {
            try
            {
                if (!ApplicationSettings.IsDatabaseReady)
                {
                    return;
                }

                var item = itemBase as MailItem;
                if (item is null)
                {
                    return;
                }

                ImportReceivedEmail(item);
            }
            catch (Exception ex)
            {
                Logger.LogError("Error when processing Inbox_ItemAdd event", ex);
            }
        }

        /// <summary>
        /// Common import path for received mail. A mail is dropped if it was never sent, if it is
        /// the last queued entry, or if its hash is empty or already imported.
        /// </summary>
        private void ImportReceivedEmail(MailItem mailItem)
        {
            if (mailItem is null)
            {
                return;
            }

            if (!mailItem.Sent)
            {
                return;
            }

            if (IsLastImportedMail(mailItem.EntryID))
            {
                return;
            }

            string hash = mailItem.Hash;
            if (string.IsNullOrEmpty(hash) || IsMailImported(hash))
            {
                return;
            }

            // The GUID is cleared before the saving check, so it is cleared even when incoming
            // saving is disabled.
            if (mailItem.ItemGuid.HasValue)
            {
                mailItem.ItemGuid = null;//forwarded e-mail, linked with other entity
            }

            if (!IsSavingIncomingMailsEnabled())
            {
                return;
            }

            OutlookImportThread.Instance.AddReceivedEmail(OutlookApplication, ItemStore, mailItem);

            // The entry ID and the creation time are recorded only after the mail has been queued.
            lastIncomingEmail = mailItem.EntryID;

            DateTime? lastImportedCreationTime = ApplicationSettings.LastImportedEmailCreationTime;
            // The time only moves forward. If the recorded time is 10:00, a mail created at 09:30
            // leaves it at 10:00, while one created at 10:05 raises it to 10:05.
            if (!lastImportedCreationTime.HasValue || lastImportedCreationTime.Value < mailItem.CreationTime)
            {
                ApplicationSettings.LastImportedEmailCreationTime = mailItem.CreationTime;
            }
        }

        private bool IsMailImported(string hash)
        {
            // A null or empty hash throws ArgumentNullException instead of querying.
            if (string.IsNullOrEmpty(hash))
            {
                throw new ArgumentNullException("hash");
            }

            // The stored procedure jalsaRenSPLocal_IsMailImported is called with the hash, and its
            // scalar result is converted to a boolean.
            if (Convert.ToBoolean(ItemStore.ExecuteScalar("jalsaRenSPLocal_IsMailImported", hash)))
            {
                return true;
            }

            return false;
        }

        protected override void OnFolderItemRemoved(OutlookItemDescriptor itemDescriptor, ItemBase itemBase)
        {
            // The mail is removed only in cached mode, and only if every test passes: it is the
            // current user's own mail, has a message ID, is importable under the current
            // permissions, has SMTP headers and lists the current user in its trans header.
            if (!itemBase.IsStoreInExchangeCachedMode())
            {
                return;
            }

            var email = itemBase as MailItem;
            if (email is null)
            {
                return;
            }
            if (email.SenderEmailAddress != OutlookApplication.CurrentUserSmtpAddress)
            {
                return;
            }

            if (string.IsNullOrEmpty(email.MessageId))
            {
                return;
            }

            if (!email.CanImport(FormManager.Instance.PermissionsManager))
            {
                return;
            }

            if (string.IsNullOrEmpty(email.SmtpHeaders))
            {
                return;
            }

            if (email.IsCurrentUserIsInTransSmtpHeader() == false)
            {
                return;
            }

            email.Remove();
        }

        public override OlItemType FolderItemType
        {
            get { return OlItemType.olMailItem; }
        }

        public override OlDefaultFolders DefaultFolders
        {
            get { return OlDefaultFolders.olFolderInbox; }
        }

        protected override void Dispose(bool disposing)
        {
            // Each watched folder is disposed and both lists are emptied before the base disposal.
            // When disposing is false, only the base runs.
            if (disposing)
            {
                if (inboxes.Count > 0)
                {
                    foreach (FolderBase folder in inboxes)
                    {
                        folder.Dispose();
                    }
                    inboxes.Clear();
                }
                if (sentItemsFolders.Count > 0)
                {
                    foreach (FolderBase folder in sentItemsFolders)
                    {
                        folder.Dispose();
                    }
                    sentItemsFolders.Clear();
                }
            }
            base.Dispose(disposing);
        }
    }

}
