/*
 * Imports one Outlook mail item into the local item store as an Emails record, related to matching
 * companies, contacts, users, linked items and categories. The constructor reads the mail's
 * properties, saves the message to a temporary file and opens a stream on it, then removes the
 * link and save user properties from the Outlook item. Import decides whether to store the mail.
 * If so, inside one transaction it copies the temp stream into an encrypted upload file and
 * possibly a local copy, saves the record and creates relations. Early exits and the transaction's
 * finally block delete the temp file. After a successful import, PerformPostImportChanges adds
 * default categories and a follow-up task on the Outlook item.
 */
using jalsaRen.Core.Data;
using jalsaRen.Core.Data.Helpers;
using jalsaRen.Core.Enums;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Helpers;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.OutlookAccess;
using jalsaRen.Core.OutlookAccess.Extensions;
using jalsaRen.Core.OutlookAccess.Helpers;
using jalsaRen.Core.OutlookAccess.Interfaces;
using jalsaRen.Core.OutlookStub.Helpers;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using MailDirection = jalsaRen.Core.Enums.MailDirection;

namespace jalsaRen.Core.OutlookStub
{
    internal class EmailImportItem : ImportItemBase
    {
        private readonly MailDirection mailDirection;
        /// <summary>
        /// Addresses the mail is tracked against, chosen for the mail direction; an empty array
        /// makes Import skip the mail.
        /// </summary>
        private readonly string[] addresses;
        /// <summary>
        /// The constructor throws when this is null or empty, and Import uses it to find a copy of
        /// the mail that is already stored.
        /// </summary>
        private readonly string hash;

        /// <summary>
        /// Message ID of the mail this one answers, taken from InReplyTo or else the last
        /// References entry; stays null for Unknown direction or when reading fails.
        /// </summary>
        private readonly string parentMailMessageId;
        /// <summary>
        /// Temporary file the constructor saves the Outlook message to; DeleteMailSystemTempFile
        /// removes it.
        /// </summary>
        private readonly string mailSystemTempPath;

        private readonly string sender;
        private readonly string currentUserMail;
        /// <summary>
        /// GetParentMailItemGuid uses this as the second way to find the parent mail when the
        /// message ID finds nothing.
        /// </summary>
        private readonly string conversationIndex;
        private readonly string subject;

        private readonly bool isInInbox;

        /// <summary>
        /// Category GUIDs parsed from the semicolon-separated LinkWithNew-Categories property, read
        /// only for outgoing mail; an entry that is not a GUID makes the constructor throw.
        /// </summary>
        private readonly Guid[] savedCategories;
        /// <summary>
        /// Per-mail save choice read from outgoing mail: null when not set, false makes Import skip
        /// the mail, true turns every outgoing saving setting on.
        /// </summary>
        private readonly bool? saveItem;
        /// <summary>
        /// Passed in, or for outgoing mail read from the mail when not passed; written to the
        /// record only while the global GDPR rules apply.
        /// </summary>
        private readonly bool? isGdprRelevant;
        /// <summary>
        /// Due date of the follow-up task created in PerformPostImportChanges; only outgoing mail
        /// reads it.
        /// </summary>
        private DateTime? followUpDate;

        /// <summary>
        /// When set, every saving setting below reads as enabled.
        /// </summary>
        private readonly bool isEmailTrackingForced;

        /// <summary>
        /// Open handle on the temp file that lets other processes only read it; SaveTempStreamTo
        /// copies from it.
        /// </summary>
        private FileStream mailSystemTempStream;

        /// <summary>
        /// Item the mail is linked to, with its folder name; comes from the outgoing mail's
        /// properties, from the parent mail or from the first active project or lead found during
        /// Import.
        /// </summary>
        private Guid? linkWithItemGuid;
        /// <summary>
        /// A second link target that Import relates with a GENERAL relation in addition to the
        /// first.
        /// </summary>
        private Guid? generalLinkWithItemGuid;
        private string linkWithFolder;
        private string generalLinkWithFolder;

        /// <summary>
        /// Stored record of the mail this one answers, looked up once in Import; the parent's
        /// superior item and categories pass to this mail.
        /// </summary>
        private Guid? parentMailGuid;

        /// <summary>
        /// Gives this mail the same GROUP relations, which are categories, that the parent mail
        /// record has, by reading the parent's related identifiers and creating them on Item.
        /// </summary>
        private void CopyOutlookCategoriesRelationsFromParent(IUserLicenseLocalItemStore itemStore, Guid parentItemGuid)
        {
            var relatedCategories = new jalsaRen.Core.Data.RelationsManager(itemStore).GetRelatedItemIdentifiers(parentItemGuid, "GROUP", null, null);
            var categoriesManager = new CategoriesManager(itemStore, permissionsManager, false);

            categoriesManager.CreateCategoriesRelations(Item, relatedCategories, true, false);
        }

        /// <summary>
        /// Reads everything Import needs from the Outlook item up front, because several of the
        /// properties read here are removed at the end. When the base reports the item as being
        /// removed, it returns at once and leaves every field unset.
        /// </summary>
        public EmailImportItem(IUserLicenseLocalItemStore itemStore, IItemBase itemBase, OutlookItemDescriptor itemDescriptor, MailDirection mailDirection, bool? isGdprRelevant)
            : base(itemStore, itemBase, itemDescriptor)
        {
            if (IsRemoving)
                return;

            var mailItem = itemBase as IMailItem;

            addresses = mailItem.GetEmailAddressForTracking(itemStore, (OutlookAccess.MailDirection)mailDirection);
            hash = mailItem.Hash;

            this.mailDirection = mailDirection;
            this.isGdprRelevant = isGdprRelevant;

            currentUserMail = mailItem.OutlookApplication.CurrentUserSmtpAddress;
            sender = mailItem.SenderEmailAddress;

            isInInbox = mailItem.IsInDefaultFolder();

            conversationIndex = mailItem.ConversationIndex;
            subject = mailItem.Subject;

            isEmailTrackingForced = EmailsTrackingHelper.IsEmailTrackingForced(itemStore);

            // A mail that carries a SentMailGuid property keeps that GUID for its record; Unknown
            // mail and mail without the property get a new GUID.
            Item["SentMailGUID"] = (mailDirection == MailDirection.Unknown ? null : mailItem.GetGuidUserProperty("SentMailGuid"))
                ?? OutlookItem.CreateNewGuid();

            // This check comes before the message is saved to disk, so a mail without a hash
            // leaves no temp file behind.
            if (string.IsNullOrEmpty(hash))
                throw new InvalidOperationException("Unable to save e-mail without hash");

            if (mailDirection == MailDirection.Outgoing)
            {
                linkWithItemGuid = mailItem.GetGuidUserProperty("LinkWithNew-ItemId");
                linkWithFolder = mailItem.GetStringUserProperty("LinkWithNew-Folder");

                generalLinkWithItemGuid = mailItem.GetGuidUserProperty("GeneralLinkWithNew-ItemId");
                generalLinkWithFolder = mailItem.GetStringUserProperty("GeneralLinkWithNew-Folder");

                // Example: "a;;b" yields two GUIDs, a and b, because empty entries are dropped; a
                // missing property yields an empty array.
                savedCategories =
                    (mailItem.GetStringUserProperty("LinkWithNew-Categories") ?? string.Empty).Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries)
                                                                                           .Select(x => new Guid(x))
                                                                                           .ToArray();

                followUpDate = mailItem.GetDateTimeUserProperty("FollowUpDate");
                saveItem = mailItem.GetBooleanUserProperty("SaveItem");

                // A value passed to the constructor wins over the one stored on the mail.
                if (!this.isGdprRelevant.HasValue)
                    this.isGdprRelevant = mailItem.GetBooleanUserProperty("IsGdprRelevant");
            }

            if (mailDirection != MailDirection.Unknown)
            {
                try
                {
                    // InReplyTo is preferred; otherwise the last References entry is used, which
                    // by the mail header convention is the direct parent.
                    parentMailMessageId = mailItem.InReplyTo ?? mailItem.GetReferences()?.LastOrDefault();
                }
                catch (Exception ex)
                {
                    // A failure here only loses parent detection; the import goes on.
                    Logger.LogError("Could not get parent mail message ID.", ex);
                }
            }

            // Writes the flag only when the rules apply and a value is known, so an unknown value
            // leaves the record's GDPR field untouched.
            if (new GlobalSettingsManager(itemStore).ApplyGeneralDataProtectionRules && this.isGdprRelevant.HasValue)
                Item["GDPR"] = this.isGdprRelevant;

            // The message is saved to disk before its user properties are removed, and the stream
            // opened on it keeps the file available through Import.
            mailSystemTempPath = mailItem.GetRandomTempFilePath();
            mailItem.SaveAs(mailSystemTempPath);
            LoadMailSystemTempStream();

            Logger.LogDebug($"E-mail message file saved to temporary folder '{mailSystemTempPath}'");

            // Once read, the link, category, follow-up, save and GDPR properties are removed from
            // the Outlook item, which is saved only if that changed it.
            try
            {
                mailItem.RemoveOutlookItemUserProperty("GeneralLinkWithNew-ItemId");
                mailItem.RemoveOutlookItemUserProperty("GeneralLinkWithNew-Folder");

                mailItem.RemoveOutlookItemUserProperty("LinkWithNew-ItemId");
                mailItem.RemoveOutlookItemUserProperty("LinkWithNew-Folder");
                mailItem.RemoveOutlookItemUserProperty("SaveItem");
                mailItem.RemoveOutlookItemUserProperty("LinkWithNew-Categories");
                mailItem.RemoveOutlookItemUserProperty("FollowUpDate");
                mailItem.RemoveOutlookItemUserProperty("IsGdprRelevant");

                if (mailItem.IsChanged)
                    mailItem.Save();
            }
            catch (COMException ex)
            {
                // An operation-failed COM error ends the constructor silently and other COM errors
                // are logged as warnings; in both cases the fields read above stay set and the
                // temp stream stays open.
                if (ex.IsOperationFailedException())
                    return;

                Logger.LogWarning("Unable to remove internal information from the e-mail", ex);
            }
        }

        /// <summary>
        /// Opens the temp file for read and write while letting others only read it, and rewinds to
        /// the start; throws when the file no longer exists.
        /// </summary>
        private void LoadMailSystemTempStream()
        {
            if (!File.Exists(mailSystemTempPath))
                throw new InvalidOperationException($"E-mail '{mailSystemTempPath}' in system temp not found");

            mailSystemTempStream = new FileStream(mailSystemTempPath, FileMode.Open, FileAccess.ReadWrite, FileShare.Read);
            mailSystemTempStream.Position = 0;
        }

        /// <summary>
        /// Automatic categorisation of saved mail is a global application setting, read again on
        /// each call.
        /// </summary>
        private bool ShouldAddDefaultCategories()
        {
            return ApplicationSettings.CategorizeSavedMailsEnableAuto;
        }

        /// <summary>
        /// Post-import work is requested only after a successful import, and only for an outgoing
        /// mail with a follow-up date, an incoming mail with a known parent, or whenever default
        /// categories are on. Example: Incoming, Success and a known parent return true even with
        /// categories off.
        /// </summary>
        public override bool RequiresPostImportChanges(ImportResult importResult)
        {
            if (importResult != ImportResult.Success && importResult != ImportResult.Success_NoAction)
                return false;

            if ((mailDirection == MailDirection.Outgoing && followUpDate.HasValue)
                || (mailDirection == MailDirection.Incoming && parentMailGuid.HasValue))
                return true;

            return ShouldAddDefaultCategories();
        }

        /// <summary>
        /// Runs on the Outlook item after import. It adds categories from the stored record's
        /// relations, then creates the follow-up task, and saves the Outlook item once if either
        /// step changed it. Read-only items are left untouched.
        /// </summary>
        public override void PerformPostImportChanges(IItemBase itemBase, IUserLicenseLocalItemStore itemStore)
        {
            if (!(itemBase is IMailItem mailItem))
                throw new ArgumentNullException("itemBase", "Invalid item type");

            if (itemBase.IsReadOnly())
                return;

            if (ShouldAddDefaultCategories())
                CategorizationHelper.AddCategoriesFromRelations(itemStore, permissionsManager, itemBase, ItemDescriptor.ItemGuid.Value, true, false);

            if (followUpDate.HasValue)
                CreateFollowUp(itemStore, mailItem, followUpDate.Value, null);

            if (itemBase.IsChanged)
                itemBase.Save();
        }

        /// <summary>
        /// Each outgoing setting is true when the application setting is on, tracking is forced, or
        /// the user chose to save this mail.
        /// </summary>
        private bool SavingOutgoingMailsEnableToCompanies
        {
            get { return ApplicationSettings.SavingOutgoingMailsEnableToCompanies || isEmailTrackingForced || (saveItem.HasValue && saveItem.Value); }
        }

        private bool SavingOutgoingMailsEnableToContacts
        {
            get { return ApplicationSettings.SavingOutgoingMailsEnableToContacts || isEmailTrackingForced || (saveItem.HasValue && saveItem.Value); }
        }

        private bool SavingOutgoingMailsEnableToUsers
        {
            get { return ApplicationSettings.SavingOutgoingMailsEnableToUsers || isEmailTrackingForced || (saveItem.HasValue && saveItem.Value); }
        }

        /// <summary>
        /// Incoming settings ignore saveItem, which is read only from outgoing mail.
        /// </summary>
        private bool SavingIncomingMailsEnableAutoFromCompanies
        {
            get { return ApplicationSettings.SavingIncomingMailsEnableAutoFromCompanies || isEmailTrackingForced; }
        }

        private bool SavingIncomingMailsEnableAutoFromContacts
        {
            get { return ApplicationSettings.SavingIncomingMailsEnableAutoFromContacts || isEmailTrackingForced; }
        }

        private bool SavingIncomingMailsEnableAutoFromUsers
        {
            get { return ApplicationSettings.SavingIncomingMailsEnableAutoFromUsers || isEmailTrackingForced; }
        }

        /// <summary>
        /// Closes the stream before deleting, because the open stream holds the file; when the file
        /// is already gone nothing happens, so a second call does nothing.
        /// </summary>
        private void DeleteMailSystemTempFile()
        {
            if (File.Exists(mailSystemTempPath))
            {
                DisposeMailSystemTempStream();

                File.Delete(mailSystemTempPath);

                Logger.LogDebug($"E-mail removed from temporary folder '{mailSystemTempPath}'");
            }
        }

        /// <summary>
        /// Runs a chain of checks first, each of which deletes the temp file and returns
        /// Success_NoAction: no addresses, an explicit no-save choice, incoming tracking off, or
        /// outgoing tracking off with neither a link nor a save choice. It then finds the parent
        /// mail and may take over the parent's link target before doing the store work in one
        /// transaction.
        /// </summary>
        protected override ImportResult Import(IUserLicenseLocalItemStore itemStore, OutlookItem databaseItem)
        {
            if (addresses.IsEmpty())
            {
                Logger.LogDebug($"E-mail '{hash}' won't be imported because there are no addresses");
                DeleteMailSystemTempFile();
                return ImportResult.Success_NoAction;
            }

            Logger.LogDebug($"E-mail '{hash}' will be tracked with following e-mail addresses '{string.Join(", ", addresses)}'");

            if (saveItem.HasValue && !saveItem.Value)
            {
                Logger.LogDebug($"E-mail '{hash}' won't be imported because the user did not won't to save this outgoing e-mail");
                DeleteMailSystemTempFile();
                return ImportResult.Success_NoAction;
            }

            if (mailDirection == MailDirection.Incoming
                && (!SavingIncomingMailsEnableAutoFromCompanies && !SavingIncomingMailsEnableAutoFromContacts && !SavingIncomingMailsEnableAutoFromUsers))
            {
                Logger.LogDebug($"E-mail '{hash}' won't be imported because user does not allow to track incoming e-mails");
                DeleteMailSystemTempFile();
                return ImportResult.Success_NoAction;
            }

            // An outgoing mail with a link target or an explicit save choice passes this check
            // even when every outgoing setting is off.
            if (mailDirection == MailDirection.Outgoing
                && !linkWithItemGuid.HasValue && !saveItem.HasValue
                && (!SavingOutgoingMailsEnableToCompanies && !SavingOutgoingMailsEnableToContacts && !SavingOutgoingMailsEnableToUsers))
            {
                Logger.LogDebug($"E-mail '{hash}' won't be imported because user does not allow to track outgoing e-mails");
                DeleteMailSystemTempFile();
                return ImportResult.Success_NoAction;
            }

            var emailsHelper = new EmailsHelper(itemStore);

            // The parent is looked up only while none is known, so a repeated Import reuses the
            // earlier result.
            if (mailDirection != MailDirection.Unknown && !parentMailGuid.HasValue)
            {
                parentMailGuid = GetParentMailItemGuid(emailsHelper);
            }

            // A reply inherits its parent's superior item only when no link came with the mail and
            // the user made no save choice.
            if (!linkWithItemGuid.HasValue && parentMailGuid.HasValue && !saveItem.HasValue)
            {
                emailsHelper.GetSuperiorItemInfoByMailItemId(parentMailGuid.Value, out linkWithItemGuid, out linkWithFolder);
            }

            // Returned unchanged if the transaction ends without the lambda setting a result.
            var importResult = ImportResult.Failed;

            try
            {
                new TransactionRepeater(itemStore).RunInTransaction(
                    () =>
                    {
                        //позволява бърз отказ на съществуващите писма, защото хеша е индексиран в таблицата;
                        Guid? existingMail = emailsHelper.GetStoredMailGuidByHash(hash);

                        // A mail already stored under the same hash is not stored again. Instead
                        // the descriptor points at the existing record, its GDPR flag is brought
                        // in line, default categories are added, and the lambda reports
                        // Success_NoAction.
                        if (existingMail.HasValue)
                        {
                            ItemDescriptor.ItemGuid = existingMail;

                            if (new GlobalSettingsManager(itemStore).ApplyGeneralDataProtectionRules && isGdprRelevant.HasValue)
                            {
                                var existingOutlookItem = itemStore.LoadItem(existingMail.Value, "Emails");

                                // A stored record without the flag counts as false. Example:
                                // isGdprRelevant false against such a record writes nothing, while
                                // true sets the flag and saves.
                                if (isGdprRelevant != existingOutlookItem.GetBoolean("GDPR", false).Value)
                                {
                                    existingOutlookItem.SetBoolean("GDPR", isGdprRelevant);
                                    itemStore.SaveItem(existingOutlookItem);
                                }
                            }

                            AddDefaultCategories(itemStore);

                            Logger.LogDebug($"E-mail '{hash}' won't be imported because e-mail with the same hash already exists");
                            importResult = ImportResult.Success_NoAction;

                            return true;
                        }

                        // The candidate folders depend on direction; the check reports whether any
                        // address matches and which folder matched.
                        var candidateFolders = GetCandidateFolders(itemStore, mailDirection);

                        string folderWithMatches;
                        var checkMatching = Utility.CheckEmailForRelationsCandidates(addresses, candidateFolders, itemStore, out folderWithMatches);

                        // Mail in a single direction that matches no candidate and has no link
                        // target is skipped; MailDirection.Unknown is always stored.
                        if (mailDirection != MailDirection.Unknown && !linkWithItemGuid.HasValue && !checkMatching)
                        {
                            Logger.LogDebug($"E-mail '{hash}' won't be imported because there would be no relations created");
                            importResult = ImportResult.Success_NoAction;

                            return true;
                        }

                        var gsm = new GlobalSettingsManager(itemStore);

                        //ако е исходящо, няма link with на проект или сделка, няма избор за запис и има настройка за това да се връзват проекти/сделки с указаните контакти/фирми
                        if (!linkWithItemGuid.HasValue && mailDirection == MailDirection.Outgoing && !saveItem.HasValue && gsm.PredefineActiveLeadOrProjectWhenSendingEmail)
                        {
                            // Leads is searched when no folder name came back; linkWithFolder
                            // receives the folder of the item found.
                            linkWithItemGuid = emailsHelper.GetFirstActiveProjectOrLead(folderWithMatches ?? "Leads", addresses, out linkWithFolder);
                        }

                        //запис на информацията в OutlookItems
                        if (!existingMail.HasValue)
                        {
                            long fileSize;
                            // The encrypted copy is written before the record is saved, so the
                            // record can carry the size of the temp stream.
                            CopyEmailToUploadTemp(itemStore, out fileSize);

                            existingMail = SaveToDatabase(itemStore, fileSize).ItemGuid;

                            AttachmentUtility.SetAttachmentOfflineState(itemStore, existingMail.Value, "Emails", OfflineDocumentsStates.OFFLINE);
                        }

                        if (linkWithItemGuid.HasValue)
                        {
                            // Superior folders get a superior-item relation, and other folders get
                            // a GENERAL relation; a linked task also passes its top-level project
                            // to the mail as superior item.
                            if (EmailsHelper.IsSuperiorItemFolder(linkWithFolder))
                                emailsHelper.CreateSuperiorItemRelation(linkWithItemGuid.Value, linkWithFolder, Item.ItemGuid);
                            else
                            {
                                CreateRelation(linkWithItemGuid.Value, linkWithFolder, "GENERAL", itemStore);

                                if (linkWithFolder == "Tasks")
                                {
                                    var project = new jalsaRen.Core.Data.RelationsManager(itemStore).GetSingleRelatedItemIdentificator(linkWithItemGuid.Value, "TOPLEVELPROJECT", null, false);

                                    if (project != null)
                                        emailsHelper.CreateSuperiorItemRelation(project.ItemGuid, project.FolderName, Item.ItemGuid);
                                }
                            }
                        }

                        if (generalLinkWithItemGuid.HasValue)
                            CreateRelation(generalLinkWithItemGuid.Value, generalLinkWithFolder, "GENERAL", itemStore);

                        // Outgoing mail takes the categories chosen when it was written; other
                        // mail copies the categories of its stored parent, if there is one.
                        if (mailDirection == MailDirection.Outgoing)
                        {
                            if (!savedCategories.IsEmpty())
                            {
                                CategoriesManager categoriesManager = new CategoriesManager(itemStore, permissionsManager, false);

                                categoriesManager.CreateCategoriesRelations(Item, savedCategories, true, false);
                            }
                        }
                        else if (parentMailGuid.HasValue)
                            CopyOutlookCategoriesRelationsFromParent(itemStore, parentMailGuid.Value);

                        AddDefaultCategories(itemStore);

                        // Each address is trimmed of spaces and then of single quotes. Example: "
                        // 'x' " becomes x, and an address made only of quotes and spaces is
                        // skipped.
                        foreach (string email in addresses)
                        {
                            string trimmedMail = email.Trim().Trim('\'');
                            if (trimmedMail.Length == 0) continue;

                            Logger.LogDebug($"Looking for items with e-mail '{trimmedMail}'");

                            // For each address, only the folders whose tracking is enabled for
                            // this direction get an e-mail relation.
                            Guid userGuid = permissionsManager.UserGuid;
                            if (IsCompaniesEmailTrackingEnabled())
                                emailsHelper.CreateEmailRelation(existingMail.Value, trimmedMail, "Companies", userGuid);

                            if (IsContactsEmailTrackingEnabled())
                                emailsHelper.CreateEmailRelation(existingMail.Value, trimmedMail, "Contacts", userGuid);

                            if (IsUsersEmailTrackingEnabled())
                                emailsHelper.CreateEmailRelation(existingMail.Value, trimmedMail, "Users", userGuid);
                        }

                        // The mail is also related to the importing user with a unique GENERAL
                        // relation.
                        CreateRelationToCurrentUser(itemStore, existingMail.Value);

                        importResult = ImportResult.Success;

                        return true;
                    }, false);
            }
            finally
            {
                // The temp file is deleted whether the transaction returns or throws.
                DeleteMailSystemTempFile();
            }

            return importResult;
        }

        /// <summary>
        /// Converts the Outlook mail to a task whose start and due dates both equal dueDate, and
        /// logs and stops if the conversion fails. It then finds the new task through the mail
        /// record's TASKORIGIN relation. The saved categories, the mail's GENERAL relations and its
        /// OUTLOOKPROJECT, as the task's parent, are then copied onto the task.
        /// </summary>
        private void CreateFollowUp(IUserLicenseLocalItemStore itemStore, IMailItem mailItem, DateTime dueDate, Guid[] categoryIdentifiers)
        {
            var values = new Hashtable
            {
                {"FollowUpStartDate", dueDate},
                {"FollowUpDueDate", dueDate}
            };

            if (!new ConvertToHelper(itemStore, permissionsManager).TryConvertTo(mailItem, "Tasks", out Guid? newTaskGuid, showTaskItemDetailDialogOnSuccessfulConversion: false, parameters: values))
            {
                Logger.LogError($"Email with hash '{mailItem.Hash}' could not be converted to task");
                return;
            }

            // The mail's descriptor GUID is the key for finding the task that the conversion
            // created.
            var newTaskDescriptor = mailItem.GetDescriptor();
            var relationsManager = new jalsaRen.Core.Data.RelationsManager(itemStore);
            var newTask = relationsManager.GetSingleRelatedItem(newTaskDescriptor.ItemGuid.Value, "Tasks", "TASKORIGIN");

            if (!savedCategories.IsEmpty())
            {
                foreach (var category in savedCategories)
                {
                    new Relation(newTask.ItemGuid, category, "Tasks", "Groups", itemStore.UserGuid, "GROUP")
                        .SaveRelation(itemStore);
                }
            }

            relationsManager = new jalsaRen.Core.Data.RelationsManager(itemStore);

            // Every GENERAL relation of the mail is repeated on the task, so the task links to the
            // same items.
            foreach (var category in relationsManager.GetRelatedItemIdentificators(newTaskDescriptor.ItemGuid.Value, "GENERAL", null, null))
            {
                new Relation(newTask, category, itemStore.UserGuid, "GENERAL")
                    .SaveRelation(itemStore);
            }

            var parentProject = relationsManager.GetSingleRelatedItemIdentificator(newTaskDescriptor.ItemGuid.Value, "OUTLOOKPROJECT", null, false);

            if (parentProject == null)
                return;

            new UniqueRelation(newTask, parentProject, itemStore.UserGuid, "TASKPARENT").SaveRelation(itemStore);
        }

        /// <summary>
        /// Adds the configured categories to Item when automatic categorisation is on; Import calls
        /// it for new mail and for mail that is already stored.
        /// </summary>
        private void AddDefaultCategories(IUserLicenseLocalItemStore itemStore)
        {
            if (!ShouldAddDefaultCategories())
                return;

            var categoriesManager = new CategoriesManager(itemStore, permissionsManager, false);

            categoriesManager.CreateCategoriesRelations(Item, ApplicationSettings.CategorizedSavedMailCategories, true, false);
        }

        /// <summary>
        /// Writes the encrypted upload copy, then a plain copy at the local email path when none
        /// exists there and offline keeping of binary data is on, and finally closes the temp
        /// stream. fileSize ends as the temp stream length, which is the same for both copies.
        /// </summary>
        private void CopyEmailToUploadTemp(ILocalItemStore itemStore, out long fileSize)
        {
            string emailLocalPath = AttachmentUtility.GetEmailLocalPath(Item);
            string destinationTempPath = AttachmentUtility.GetFileTempPath(Item.ItemGuid, true);

            SaveTempStreamTo(destinationTempPath, true, out fileSize);

            if (!File.Exists(emailLocalPath)
                && new GlobalSettingsManager(itemStore).AutoKeepOfflineMyBinaryData)
                SaveTempStreamTo(emailLocalPath, false, out fileSize);

            mailSystemTempStream.Close();
        }

        /// <summary>
        /// Copies the whole temp stream from position zero into a new or truncated file, through an
        /// encryptor stream when encrypt is set. A temp stream that can no longer seek or read,
        /// such as a closed one, is first reopened from the temp file. The CryptoStream is disposed
        /// before the file stream, so its final block reaches the file.
        /// </summary>
        private void SaveTempStreamTo(string destinationPath, bool encrypt, out long fileSize)
        {
            using (var destinationStream = new FileStream(destinationPath, FileMode.Create))
            {
                CryptoStream destinationEncStream = null;

                try
                {
                    if (encrypt)
                        destinationEncStream = Security.CreateEncryptorStream(destinationStream);

                    if (mailSystemTempStream.CanSeek && mailSystemTempStream.CanRead)
                        mailSystemTempStream.Position = 0;
                    else
                    {
                        Logger.LogWarning("E-mail (mailSystemTempStream) stream is closed, trying to re-open stream");
                        LoadMailSystemTempStream();
                    }

                    mailSystemTempStream.CopyTo(((Stream)destinationEncStream) ?? destinationStream);
                    fileSize = mailSystemTempStream.Length;
                }
                finally
                {
                    destinationEncStream?.Dispose();
                }
            }
        }

        private void CreateRelationToCurrentUser(ILocalItemStore itemStore, Guid mailGuid)
        {
            var userGuid = permissionsManager.UserGuid;

            new UniqueRelation(mailGuid, userGuid, "Emails", "Users", userGuid, "GENERAL").SaveRelation(itemStore);
        }

        /// <summary>
        /// Finds the stored parent mail by message ID first, then by the parent conversation index
        /// derived from this mail's index, and returns null when neither finds one.
        /// </summary>
        private Guid? GetParentMailItemGuid(EmailsHelper emailsHelper)
        {
            if (!string.IsNullOrEmpty(parentMailMessageId))
            {
                var itemGuid = emailsHelper.GetStoredMailGuidByMessageId(parentMailMessageId);

                if (itemGuid.HasValue)
                    return itemGuid;
                else
                {
                    Logger.LogDebug("ParentMailItemGuid could not be found by parentMailMessageId = '" + parentMailMessageId + "' for email item with Subject = '" + subject + "', Hash = '" + hash + "'");
                }
            }

            string parentConversationIndex = null;

            if (!string.IsNullOrEmpty(conversationIndex))
            {
                parentConversationIndex = EmailsHelper.GetParentConversationIndex(conversationIndex);

                var itemGuid = emailsHelper.GetStoredMailGuidByConversationIndex(parentConversationIndex);

                if (itemGuid.HasValue)
                    return itemGuid;

            }

            Logger.LogDebug("ParentMailItemGuid could not be found neither by parentMailConversationIndex = '" + parentConversationIndex + "' for email item with Subject = '" + subject + "', Hash = '" + hash + "'");

            return null;
        }

        /// <summary>
        /// Unknown mail is checked against all three folders with no filter, regardless of
        /// settings; any other direction value throws.
        /// </summary>
        private CandidateFolderInfo[] GetCandidateFolders(IUserLicenseLocalItemStore itemStore, MailDirection mailDirection)
        {
            switch (mailDirection)
            {
                case MailDirection.Unknown:
                    return new List<CandidateFolderInfo>
                    {
                        new CandidateFolderInfo("Companies", null),
                        new CandidateFolderInfo("Contacts", null),
                        new CandidateFolderInfo("Users", null),
                    }.ToArray();
                // Received mail applies the folders' incoming filter strings; outgoing mail adds no
                // leads to the contacts.
                case MailDirection.Incoming: return Utility.GetIncomingMailCandidates(itemStore, SavingIncomingMailsEnableAutoFromCompanies, SavingIncomingMailsEnableAutoFromContacts, SavingIncomingMailsEnableAutoFromUsers, true);
                case MailDirection.Outgoing: return Utility.GetOutgoingMailCandidates(itemStore, SavingOutgoingMailsEnableToCompanies, SavingOutgoingMailsEnableToContacts, SavingOutgoingMailsEnableToUsers, false);
                default: throw new NotImplementedException($"Unknown direction '{mailDirection}'");
            }
        }

        /// <summary>
        /// Removal is not supported for e-mail imports, so this throws on every call.
        /// </summary>
        protected override ImportResult RemoveFromDatabase(IUserLicenseLocalItemStore itemStore, OutlookItem item)
        {
            throw new NotSupportedException("The method or operation RemoveFromeWay is not supported on Emails.");
        }

        /// <summary>
        /// Creates the relation only when this user has no unique relation of that type between the
        /// mail and the item yet, so repeated imports add no duplicates.
        /// </summary>
        private void CreateRelation(Guid realtedItemGuid, string relatedFolder, string relationType, ILocalItemStore itemStore)
        {
            var emailRelation = new jalsaRen.Core.Data.RelationsManager(itemStore).SearchUniqueRelation(Item.ItemGuid, realtedItemGuid, relationType, itemStore.UserGuid);

            if (emailRelation != null)
                return;

            new UniqueRelation(Item.ItemGuid, realtedItemGuid, Item.FolderName, relatedFolder, itemStore.UserGuid, relationType).SaveRelation(itemStore);
        }

        /// <summary>
        /// Saves a copy of Item with FileSize set; the returned copy supplies the GUID used for the
        /// new record's relations.
        /// </summary>
        private OutlookItem SaveToDatabase(ILocalItemStore itemStore, long fileSize)
        {
            var mailItem = Item.Copy();

            mailItem["FileSize"] = fileSize;

            itemStore.SaveItem(mailItem);

            return mailItem;
        }

        /// <summary>
        /// Unknown mail relates to companies in any case; directed mail follows the matching saving
        /// setting for its direction.
        /// </summary>
        private bool IsCompaniesEmailTrackingEnabled()
        {
            if (mailDirection == MailDirection.Incoming && SavingIncomingMailsEnableAutoFromCompanies)
                return true;

            if (mailDirection == MailDirection.Outgoing && SavingOutgoingMailsEnableToCompanies)
                return true;

            return mailDirection == MailDirection.Unknown;
        }

        /// <summary>
        /// Same rule as for companies, using the contacts settings.
        /// </summary>
        private bool IsContactsEmailTrackingEnabled()
        {
            if (mailDirection == MailDirection.Incoming && SavingIncomingMailsEnableAutoFromContacts)
                return true;

            if (mailDirection == MailDirection.Outgoing && SavingOutgoingMailsEnableToContacts)
                return true;

            return mailDirection == MailDirection.Unknown;
        }

        /// <summary>
        /// Same rule as for companies, using the users settings.
        /// </summary>
        private bool IsUsersEmailTrackingEnabled()
        {
            if (mailDirection == MailDirection.Incoming && SavingIncomingMailsEnableAutoFromUsers)
                return true;

            if (mailDirection == MailDirection.Outgoing && SavingOutgoingMailsEnableToUsers)
                return true;

            return mailDirection == MailDirection.Unknown;
        }

        #region IDisposable

        /// <summary>
        /// Sets the field to null after disposing, so later calls do nothing.
        /// </summary>
        private void DisposeMailSystemTempStream()
        {
            if (mailSystemTempStream != null)
            {
                mailSystemTempStream.Dispose();
                mailSystemTempStream = null;
            }
        }

        /// <summary>
        /// Only an explicit dispose closes the temp stream; the temp file itself is not deleted
        /// here.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
                DisposeMailSystemTempStream();

            base.Dispose(disposing);
        }

        #endregion
    }
}
