using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;


using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core.Data.Helpers
{
    /// <summary>Helper for outlook eMail items Packing into standard DataItems.</summary>
    public class EmailsHelper
    {
        #region Constants and Fields

        /// <summary>
        /// List of possible superior item folders.
        /// </summary>
        private static readonly List<string> _superiorItemFolders = new List<string> { "Marketing", "Leads", "Projects" };

        #region Email columns definitions

        /// <summary>
        /// Dictionary with folders, which can be relation parents of an e-mail
        /// and with list of column names in this folder where the e-mail address can be found.
        /// </summary>
        public static readonly Dictionary<string, List<string>> FOLDER_EMAIL_COLUMNS = new Dictionary<string, List<string>>
        {
            { "Companies", new List<string> { "Email" } },
            { "Contacts", new List<string> { "Email1Address", "Email2Address", "Email3Address" } },
            { "Leads", new List<string> { "Email" } },
            { "Users", new List<string> { "Email1Address", "Email2Address" } },
        };
        #endregion
        /// <summary>
        /// Item store to manage the items.
        /// </summary>
        private readonly IItemStore itemStore;

        /// <summary>
        /// Constant identical to "CON_HELPER_CONVERSATION_INDEXBASELENGTH" in jalsaRenNG.
        /// If <paramref name="childConversationIndex"/> is directly below the somewhere in hierarchy
        /// then its length is always "childConversationIndex.Length == parentConversationIndex.Length + 10"
        /// </summary>
        /// <remarks>
        /// The Base Length is Length of the ConversationIndex of the first email. (Now it is 44 chars).
        /// </remarks>
        public const int CONVERSATION_INDEX_BASE_LENGTH = 44;

        #endregion

        #region Constructor

        /// <summary>Constructor to specify itemStore.</summary>
        /// <param name="itemStore">An itemStore to manage the Items</param>
        public EmailsHelper(IItemStore itemStore)
        {
            // A null store is rejected here so that every instance method can use the store
            // without checking it again.
            if (itemStore == null)
            {
                throw new ArgumentNullException("itemStore");
            }

            this.itemStore = itemStore;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Computes the Conversation Index for the parent of a child conversation index.
        /// Inspiration from http://msdn.microsoft.com/en-us/library/cc765905.aspx
        /// </summary>
        /// <param name="childConversationIndex">Conversation Index of a child e-mail message</param>
        /// <returns>Conversation Index of the parent e-mail message.</returns>
        public static string GetParentConversationIndex(string childConversationIndex)
        {
            if (string.IsNullOrEmpty(childConversationIndex))
            {
                return null;
            }

            // An index at or below the base length of 44 characters is a conversation root and has
            // no parent. A 54 character index has a 44 character parent.
            if (childConversationIndex.Length <= CONVERSATION_INDEX_BASE_LENGTH)
            {
                return null; // There is no parent because the message Conversation Index indicates, that this is a conversation root.
            }

            // Each reply adds 10 characters to its parent's index, so cutting the last 10 walks
            // one level up. A 64 character index gives a 54 character parent.
            return childConversationIndex.Substring(0, (childConversationIndex.Length - 10));
        }

        /// <summary>
        /// Determines whether this instance if <paramref name="folderName"/> is superior folder for Emails.
        /// </summary>
        /// <param name="folderName">Name of the folder.</param>
        /// <returns>True, when this instance is superior folder to Emails; False otherwise.</returns>
        public static bool IsSuperiorItemFolder(string folderName)
        {
            if (string.IsNullOrEmpty(folderName))
            {
                throw new ArgumentNullException("folderName");
            }

            // The comparison is case sensitive, so "leads" is not a superior folder while "Leads"
            // is.
            return _superiorItemFolders.Contains(folderName);
        }
        /// <summary>
        /// Consecutively parses the message identifiers enclosed in angle brackets from <paramref name="references"/>, one per line.
        /// </summary>
        /// <param name="references">The evaluated references.</param>
        /// <returns>A IEnumerable<string /> with Message-id.</returns>
        public static IEnumerable<string> ParseMailReferences(string references)
        {
            if (string.IsNullOrEmpty(references))
            {
                yield break;
            }

            // The input is trimmed first, so blank lines before the first reference or after the
            // last one do not stop the loop early.
            using (var reader = new StringReader(references.Trim()))
            {
                while (reader.Peek() != -1)
                {
                    string current = reader.ReadLine()?.Trim();

                    // Parsing stops at the first line that is empty or not wrapped in angle
                    // brackets. Later lines are dropped even if they are valid, so an input of
                    // "<a>", "x", "<b>" yields only "a".
                    if (string.IsNullOrEmpty(current) || current.First() != '<' || current.Last() != '>')
                    {
                        break;
                    }

                    // Only the outer brackets are removed. "<id@host>" becomes "id@host".
                    yield return current.TrimStart('<').TrimEnd('>');
                }
            }
        }

        /// <summary>
        /// Crates relation between E-mail and superior item.
        /// </summary>
        /// <param name="superiorItemGuid">The superior item GUID.</param>
        /// <param name="superiorItemFolderName">Name of the superior item folder.</param>
        /// <param name="emailGuid">The e-mail GUID.</param>
        public void CreateSuperiorItemRelation(Guid superiorItemGuid, string superiorItemFolderName, Guid emailGuid)
        {
            if (string.IsNullOrEmpty(superiorItemFolderName))
            {
                throw new ArgumentNullException("superiorItemFolderName");
            }
            // An e-mail keeps at most one OUTLOOKPROJECT relation, and the first superior item
            // linked to it gets that relation.
            string name = "OUTLOOKPROJECT";
            if (itemStore.IsRelationPresent(emailGuid, name))
            {
                // If the e-mail is already linked to this same item as OUTLOOKPROJECT, nothing is
                // added, which keeps repeated calls from creating duplicates.
                if (itemStore.IsRelationPresent(emailGuid, superiorItemGuid, name, false))
                {
                    return;
                }
                // The e-mail already has another OUTLOOKPROJECT parent, so this item is linked
                // with a plain GENERAL relation instead.
                name = "GENERAL";
            }

            var relationsHelper = new BasicRelationsCreator(itemStore);
            relationsHelper.CreateRelation(emailGuid, superiorItemGuid, "Emails", superiorItemFolderName, name);
        }

        /// <summary>
        /// Gets superior item GUID and folder name.
        /// </summary>
        /// <param name="emailGuid">The email GUID.</param>
        /// <returns>Item GUID and folder name.</returns>
        public ItemIdentificator GetSuperiorItemIdentificator(Guid emailGuid)
        {
            RelationsManager relationsManager = new RelationsManager(this.itemStore);
            ItemIdentificator itemIdentificator = relationsManager.GetSingleRelatedItemIdentificator(emailGuid, "OUTLOOKPROJECT", null, false);
            return itemIdentificator;
        }

        /// <summary>
        /// Find guid and name of the superior item trough the unique email messageId.
        /// If superior item is Lead, returns converted project, not Lead.
        /// </summary>
        /// <param name="mailGuid">Message Itemd of the email</param>
        /// <param name="itemGuid">Returns parent item guid.</param>
        /// <param name="folderName">Returns parent item folder name.</param>
        /// <returns>True when the parent is found, else false</returns>
        public bool GetSuperiorItemInfoByMailItemId(Guid mailGuid, out Guid? itemGuid, out string folderName)
        {
            var relationsManager = new RelationsManager(itemStore);

            // The returned GUID and folder are taken from the OUTLOOKPROJECT relation, so they are
            // null when no relation exists.
            var relation = relationsManager.SearchUniqueRelation(mailGuid, "OUTLOOKPROJECT", itemStore.UserGuid);
            itemGuid = relation?.ItemGuid2;
            folderName = relation?.FolderName2;

            if (relation == null)
            {
                return false;
            }

            // A lead is swapped for the project it was converted to, and the caller then gets
            // "Projects" as the folder.
            if (folderName == "Leads")
            {
                var projectGuidOrNull = new LeadsHelper(itemStore).GetConvertedProject(itemGuid.Value);
                if (projectGuidOrNull == null)
                {
                    // The out values still hold the lead GUID and "Leads" folder here, even though
                    // the method returns false.
                    return false; // We do not want to create relations with not converted leads.
                }
                itemGuid = projectGuidOrNull;
                folderName = "Projects";
            }

            return true;
        }
        /// <summary>
        /// Get GUID of a first mail from itemstore with specified message identification in its MessageId.
        /// </summary>
        /// <param name="messageId">Identification of a mail item provided by the mailer software.</param>
        /// <returns>Identification of a mail item as stored in Darwin or null when no mail with such messageId is stored.</returns>
        public Guid? GetStoredMailGuidByMessageId(string messageId)
        {
            if (string.IsNullOrEmpty(messageId))
            {
                return null;
            }

            ItemVersion[] itemVersions;

            // A message id ending with the application's own domain part carries the item GUID
            // before the "@", with dots in place of hyphens. For example, "1a2b...-.." written
            // with dots is turned back into a GUID and looked up by ItemId.
            if (messageId.EndsWith("@" + ApplicationSettings.MessageIdDomainPart))
            {
                // The text before the first "@" is used. If it does not parse as a GUID, the
                // result is null.
                Guid? itemGuid = messageId.Substring(0, messageId.IndexOf("@")).Replace('.', '-').ToNullableGuid();

                if (itemGuid == null)
                {
                    Logger.LogError($"Invalid ItemId '{itemGuid}' in MessageId '{messageId}'");
                    return null;
                }

                var itemGuidParam = new DbQueryParameter("@ItemGUID", itemGuid);
                itemVersions = this.itemStore.SearchItemsIdentifiers("ItemId = @ItemGUID", "Emails", new[] { itemGuidParam }, null);
            }
            else
            {
                var messageIdParam = new DbQueryParameter("@MessageId", messageId);
                // Message ids from other mailers are matched exactly against the stored MessageId
                // column.
                itemVersions = this.itemStore.SearchItemsIdentifiers("MessageId = @MessageId", "Emails", new[] { messageIdParam }, null);
            }

            if (itemVersions.IsEmpty())
            {
                return null;
            }

            // When several items match, the first one the store returns is used.
            return itemVersions[0]?.ItemGuid;
        }

        private static string GetConversationIndexSearchFilter()
        {
            // Deleted items are excluded, so a deleted e-mail is never found by its conversation
            // index.
            return $"[ConversationIndex] = @ConversationIndex AND [ItemState] <> {(int)ItemState.isRemoved}";
        }

        /// <summary>
        /// Get GUID of a first mail from itemstore with specified conversation index.
        /// </summary>
        /// <param name="conversationIndex">Conversation index in Outlook</param>
        /// <returns>Identification of a mail item as stored in Darwin or null when no mail with such conversation index is stored.</returns>
        public Guid? GetStoredMailGuidByConversationIndex(string conversationIndex)
        {
            if (string.IsNullOrEmpty(conversationIndex))
            {
                return null;
            }
            string filter = GetConversationIndexSearchFilter();
            var conversationIndexParam = new DbQueryParameter("@ConversationIndex", conversationIndex);
            ItemVersion[] itemVersions = this.itemStore.SearchItemsIdentifiers(filter, "Emails", new[] { conversationIndexParam }, null);
            if (itemVersions.IsEmpty())
            {
                return null;
            }
            return itemVersions[0].ItemGuid;
        }

        /// <summary>
        /// Get itemguid of a first email from itemstore with hash of itself equal to <paramref name="mailHash"/>.
        /// </summary>
        /// <param name="mailHash">The hash of an email. See <see cref="ComputeEmailHash"/> method.</param>
        /// <returns>Identification of a mail item as stored in Darwin or null when no mail with such hash is stored.</returns>
        public Guid? GetStoredMailGuidByHash(string mailHash)
        {
            if (string.IsNullOrEmpty(mailHash))
            {
                throw new ArgumentNullException("mailHash");
            }

            // Deleted e-mails are excluded, so a message whose stored copy was deleted does not
            // count as already stored.
            string emailQueryFilter = string.Format("[Hash] = @Hash AND [ItemState] <> {0}", (int)ItemState.isRemoved);
            var hashParam = new DbQueryParameter("@Hash", mailHash);
            var emails = itemStore.SearchItemsIdentifiers(emailQueryFilter, "Emails", new[] { hashParam }, null);

            return emails.IsEmpty() ? null : new Guid?(emails[0].ItemGuid);
        }

        /// <summary>
        /// Finds active project\leads guid for provided addresses.
        /// </summary>
        /// <param name="firstCandidateFolder">The first candidate folder.</param>
        /// <param name="trackingAddresses">The tracking addresses.</param>
        /// <returns>If found, returns active related leads or projects GUIDs</returns>
        /// <exception cref="System.ArgumentNullException">
        /// trackingAddresses
        /// or
        /// firstCandidateFolder
        /// </exception>
        /// <exception cref="InvalidOperationException">Unsupported folder name '" + firstCandidateFolder + "'</exception>
        public Dictionary<Guid, string> GetActiveProjectsAndLeads(string firstCandidateFolder, string[] trackingAddresses)
        {
            if (trackingAddresses == null)
            {
                throw new ArgumentNullException("trackingAddresses");
            }

            if (string.IsNullOrEmpty(firstCandidateFolder))
            {
                throw new ArgumentNullException("firstCandidateFolder");
            }

            Dictionary<Guid, string> activeProjects = new Dictionary<Guid, string>();

            // The folder names are matched case sensitively, and any folder other than the four
            // listed throws an exception.
            switch (firstCandidateFolder)
            {
                case "Leads":
                    {
                        AddActiveLeads(activeProjects, trackingAddresses);
                    }
                    break;
                case "Companies":
                    {
                        var customerIdentifiers = new CompaniesHelper(itemStore).GetCompaniesByEmail(trackingAddresses);
                        if (customerIdentifiers.IsEmpty())
                        {
                            // The result is null, not an empty dictionary, when no company has one
                            // of the addresses. Callers have to handle both cases.
                            return null;
                        }

                        foreach (Guid customerId in customerIdentifiers)
                        {
                            // The flag value 1 is passed through unchanged to the stored
                            // procedure.
                            var projectsDataSet = itemStore.ExecuteProcedure("jalsaRenSPLocal_GetActiveProject", customerId, "CUSTOMER", 1);

                            if (projectsDataSet.DataSetHasData())
                            {
                                // AddRange gets a project found through more than one company.
                                // What happens with a repeated key depends on AddRange.
                                activeProjects.AddRange(projectsDataSet.GetDataTable().Rows.AsEnumerable(), x => x.GetGuid("ItemID").Value, y => y.GetString("FolderName"));
                            }
                        }
                    }
                    break;
                case "Contacts":
                    {
                        var contactIdentifiers = new ContactsHelper(itemStore).GetContactsByEmail(trackingAddresses);
                        if (contactIdentifiers.IsEmpty())
                        {
                            return null;
                        }

                        foreach (Guid contactId in contactIdentifiers)
                        {
                            var projectsDataSet = itemStore.ExecuteProcedure("jalsaRenSPLocal_GetActiveProject", contactId, "CONTACTPERSON", 1);

                            if (projectsDataSet.DataSetHasData())
                            {
                                activeProjects.AddRange(projectsDataSet.GetDataTable().Rows.AsEnumerable(), x => x.GetGuid("ItemID").Value, y => y.GetString("FolderName"));
                            }
                        }

                        // A contact's addresses may also belong to active leads, so leads are
                        // added on top of the contact's projects.
                        AddActiveLeads(activeProjects, trackingAddresses);
                    }
                    break;
                case "Users":
                    // Users never have superior projects or leads.
                    return null;
                default:
                    throw new InvalidOperationException("Unsupported folder name '" + firstCandidateFolder + "'");
            }

            return activeProjects;
        }

        /// <summary>
        /// Adds the active leads found by the provided addresses.
        /// </summary>
        /// <param name="activeProjects">The dictionary to add the found leads to.</param>
        /// <param name="trackingAddresses">The tracking addresses.</param>
        private void AddActiveLeads(Dictionary<Guid, string> activeProjects, string[] trackingAddresses)
        {
            foreach (string address in trackingAddresses)
            {
                var leadsDataSet = itemStore.ExecuteProcedure("jalsaRenSPLocal_GetActiveLeadsByEmail", address);
                if (leadsDataSet.DataSetHasData())
                {
                    // The indexer is used instead of Add, so a lead that matches several addresses
                    // is stored once and nothing throws.
                    leadsDataSet.GetDataTable().Select().ForEach(x => activeProjects[x.GetGuid("ItemID").Value] = "Leads");
                }
            }
        }

        /// <summary>
        /// Finds superior item guid for provided addresses.
        /// </summary>
        /// <param name="firstCandidateFolder">The first candidate folder: Companies, Contacts, Leads and Users.</param>
        /// <param name="trackingAddresses">The tracking addresses.</param>
        /// <param name="folderName">Name of the folder in which superior <paramref name="firstCandidateFolder"/> item was found.</param>
        /// <returns>If found, returns some related item GUID</returns>
        public Guid? GetFirstActiveProjectOrLead(string firstCandidateFolder, string[] trackingAddresses, out string folderName)
        {
            if (trackingAddresses == null)
            {
                throw new ArgumentNullException("trackingAddresses");
            }

            if (string.IsNullOrEmpty(firstCandidateFolder))
            {
                throw new ArgumentNullException("firstCandidateFolder");
            }

            folderName = null;
            Dictionary<Guid, string> activeProjects = GetActiveProjectsAndLeads(firstCandidateFolder, trackingAddresses);
            // An item is returned only when exactly one candidate exists. When there are several,
            // the choice is ambiguous and null is returned. The check for empty also covers a null
            // dictionary.
            if (activeProjects.IsEmpty() || activeProjects.Count != 1)
            {
                return null;
            }

            var pair = activeProjects.First();
            folderName = pair.Value;
            return pair.Key;
        }

        /// <summary>Creates the relation with email.</summary>
        /// <param name="mailGuid">The GUID of an jalsaRen e-mail with <paramref name="emailAddress"/> variable in one of configured columns of <paramref name="folderName"/> folder.</param>
        /// <param name="emailAddress">The e-mail address.</param>
        /// <param name="folderName">The name of the folder where the e-mail address was found.</param>
        /// <param name="userGuid">User GUID</param>
        /// <returns><see langword="true"/> when the relation was created; <see langword="false"/> otherwise.</returns>
        public bool CreateEmailRelation(Guid mailGuid, string emailAddress, string folderName, Guid userGuid)
        {
            // The folder must appear in FOLDER_EMAIL_COLUMNS. A null folderName throws from the
            // dictionary lookup.
            if (!FOLDER_EMAIL_COLUMNS.ContainsKey(folderName))
            {
                throw new InvalidOperationException("No e-mail columns specified for folder '" + folderName + "'");
            }

            // This returns false when CreateRelationsWithMail found no matching item.
            return this.CreateRelationsWithMail(mailGuid, emailAddress, FOLDER_EMAIL_COLUMNS[folderName], folderName, userGuid);
        }

        /// <summary>
        /// Creates the relations with the mail item(s) newly created.
        /// </summary>
        /// <param name="mailGuid">GUID of an jalsaRen e-mail.</param>
        /// <param name="emailAddress">The e-mail address.</param>
        /// <param name="emailFieldNames">The names of database columns, where the <paramref name="emailAddress" /> should be found.</param>
        /// <param name="folderName">The name of the folder in which items with such email addresses can be found.</param>
        /// <param name="userGuid">User GUID</param>
        /// <returns><see langword="true" /> when the relation was created; <see langword="false" /> otherwise.</returns>
        private bool CreateRelationsWithMail(Guid mailGuid, string emailAddress, IEnumerable<string> emailFieldNames, string folderName, Guid userGuid)
        {
            if (itemStore == null)
            {
                throw new ArgumentNullException("itemStore");
            }

            if (folderName == null)
            {
                throw new ArgumentNullException("folderName");
            }

            if (emailFieldNames.IsEmpty())
            {
                throw new ArgumentNullException("emailFieldNames");
            }

            if (emailAddress == null)
            {
                throw new ArgumentNullException("emailAddress");
            }

            // All configured columns share one parameter. For Contacts this gives "[Email1Address]
            // = @Value OR [Email2Address] = @Value OR [Email3Address] = @Value".
            string emailFilter = string.Join(" OR ", emailFieldNames.Select(x => "[" + x + "] = @Value").ToArray());
            string emailQueryFilter = string.Format("({0}) AND ItemState <> {1}", emailFilter, (int)ItemState.isRemoved);
            var queryParameters = new[] { new DbQueryParameter("@Value", emailAddress) };

            ItemVersion[] emails = this.itemStore.SearchItemsIdentifiers(emailQueryFilter, folderName, queryParameters, null);

            if (emails.IsEmpty())
            {
                return false;
            }

            // Every matching item gets its own GENERAL relation, so one address shared by two
            // contacts links the e-mail to both.
            foreach (ItemVersion email in emails)
            {
                var relation = new Relation(mailGuid, email.ItemGuid, "Emails", folderName, userGuid, "GENERAL");
                relation.SaveRelation(itemStore);

                Logger.LogDebug($"Relation between e-mail with GUID '{mailGuid}' and item with GUID '{email.ItemGuid}' from folder '{folderName}' was created using '{emailAddress}' address");
            }

            return true;
        }

        /// <summary>
        /// Computes the hash of an eMail item from its <paramref name="subject"/> and <paramref name="sender"/> and a local time part of <paramref name="sentOn"/>.
        /// The parameters are not whitespace trimmed nor normalized.
        /// </summary>
        /// <param name="subject">Email subject.</param>
        /// <param name="sender">The e-mail address of the e-mail sender.</param>
        /// <param name="recipients">The recipient addresses, separated with <see cref="System.String.Join"/> with delimiter "; " (semicolon and space).
        /// Can be computed with <see cref="JoinEmailRecipientsAddresses"/>.</param>
        /// <param name="sentOn">Sent date to compute the date part from (right before Security.GetMD5 the value is converted to UTC).</param>
        /// <returns>The hash of the E-Mail Message.</returns>
        public static string ComputeEmailHash(string subject, string sender, string recipients, DateTime sentOn)
        {
            if (string.IsNullOrEmpty(sender))
            {
                throw new ArgumentNullException("sender");
            }

            // The time is converted to UTC first, so the same message hashes the same whatever the
            // local time zone. The "u" format has whole-second precision, so milliseconds do not
            // affect the hash.
            string sentOnString = sentOn.ToUniversalTime().ToString("u");
            // The parts are joined with no separator, so a subject "ab" with sender "c" gives the
            // same input as subject "a" with sender "bc". A null subject or recipients value adds
            // nothing.
            string result = Security.GetMD5(subject + sender + recipients + sentOnString, true);

            Logger.LogDebug("Hash from Subject='" + subject + "', Sender='" + sender + "', Recipients='" + recipients + "', SentOn='" + sentOnString + "' computed as '" + result + "'");
            return result;
        }


        /// <summary>
        /// Joins the provided e-mail addresses from the recipient list into one string - with delimiter ';' and one space.
        /// </summary>
        /// <param name="addresses">The addresses of the recipients.</param>
        /// <returns>Result of string.Join() call over the parameter array.</returns>
        public static string JoinEmailRecipientsAddresses(string[] addresses)
        {
            if (addresses == null)
            {
                throw new ArgumentNullException("addresses");
            }

            // The separator must match the one used when stored hashes were computed, or the
            // hashes will no longer match. For example, {"a@x", "b@y"} gives "a@x; b@y".
            return string.Join("; ", addresses).Trim();
        }

        #endregion
    }
}
