/*
 * Turns one contact's campaign statistics into Journal response records, linked to the marketing,
 * the list item's respondents and, in a client database, the current user. The caller supplies the
 * respondent's existing responses grouped by type, and each type is created only when missing and
 * indicated by the contact data. Delivered and NotDelivered replace each other by deleting records
 * of the opposite type. Only response types listed in the semicolon-separated global setting are
 * saved. An unsubscribe also sets opt-out flags on the respondent and, for leads, on contacts and
 * companies with the same email. A link click can set consent fields on the respondent through URL
 * additional fields of the marketing.
 */
namespace jalsaRen.Core.Api.Emailkampanecz
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Data;
    using jalsaRen.Core.Data.Helpers;
    using jalsaRen.Core.Data.Permissions;
    using ModulePermission = jalsaRen.Core.Data.Permissions.ModulePermission;
    using jalsaRen.Core.Enums;
    using jalsaRen.Core.Exceptions;
    using jalsaRen.Core.Extensions;
    using Interfaces;
    using Models;

    public class EmailCampaignResponseCreator
    {
        /// <summary>
        /// Marketing additional fields named with this prefix hold a URL. The rest of the name is
        /// the name of the respondent field to set when that URL is clicked; "URL - Newsletter"
        /// maps to "Newsletter".
        /// </summary>
        private const string MARKETING_URL_ADDITIONAL_FIELD_PREFIX = "URL - ";
        private readonly PermissionsManager permissionsManager;
        private readonly EnumerationsManager enumerationsManager;
        private readonly GlobalSettingsManager globalSettingsManager;
        private readonly ILocalItemStore itemStore;
        /// <summary>
        /// Filled once in the constructor. CreateResponse saves nothing for types missing from it.
        /// </summary>
        private readonly HashSet<int> enabledResponseTypes = new HashSet<int>();
        private readonly Guid marketingGuid;

        public EmailCampaignResponseCreator(ILocalItemStore itemStore, PermissionsManager permissionsManager, Guid marketingGuid)
        {
            this.itemStore = itemStore ?? throw new ArgumentNullException(nameof(itemStore));
            this.permissionsManager = permissionsManager ?? throw new ArgumentNullException(nameof(permissionsManager));
            this.enumerationsManager = new EnumerationsManager(itemStore, true);
            this.globalSettingsManager = new GlobalSettingsManager(itemStore);
            this.marketingGuid = marketingGuid;

            if (!String.IsNullOrEmpty(globalSettingsManager.EmailCampaignResponseTypes))
            {
                // "1;3;4" becomes {1, 3, 4}. A non-numeric or empty part, such as one left by a
                // trailing ';', makes Convert.ToInt32 throw FormatException.
                enabledResponseTypes.UnionWith(globalSettingsManager.EmailCampaignResponseTypes.Split(';').Select(x => Convert.ToInt32(x)));
            }
        }

        public void CreateContactEmailCampaignResponses(ContactStatistics contact, OutlookItem marketingListItem,
            OutlookItem respondent, Dictionary<int, List<ResponseInformation>> responsesByType, out bool isCampaignResponsesChanged)
        {
            // Only created responses set this flag. Deletions and field updates on their own do
            // not.
            isCampaignResponsesChanged = false;

            // Sent is created at most once per respondent, whatever the contact data says.
            if (!responsesByType.ContainsKey((int)EmailCampaignResponseType.Sent))
            {
                isCampaignResponsesChanged |= CreateResponse(EmailCampaignResponseType.Sent, contact, marketingListItem, respondent);
            }

            if (!responsesByType.ContainsKey((int)EmailCampaignResponseType.Delivered) && !contact.NotDelivered)
            {
                // Delivered supersedes an earlier NotDelivered. The old records are deleted even
                // when the Delivered type is disabled and nothing is created.
                DeleteResponsesIfExist(responsesByType, EmailCampaignResponseType.NotDelivered);

                isCampaignResponsesChanged |= CreateResponse(EmailCampaignResponseType.Delivered, contact, marketingListItem,
                    respondent);
            }

            if (!responsesByType.ContainsKey((int)EmailCampaignResponseType.Viewed) && contact.Viewed)
            {
                isCampaignResponsesChanged |= CreateResponse(EmailCampaignResponseType.Viewed, contact, marketingListItem, respondent);
            }

            if (!responsesByType.ContainsKey((int)EmailCampaignResponseType.Logout) && contact.Logout)
            {
                // Opt-out flags are saved even when the Logout type is disabled, because
                // CreateResponse checks the enabled types only afterwards.
                LogOutRespondentFromEmailCampaigns(respondent);

                // For a lead, every contact and company with the same address is opted out as
                // well.
                if (respondent.FolderName == "Leads")
                {
                    SetOptOutByEmailAddress(contact.Email);
                }

                CreateResponse(EmailCampaignResponseType.Logout, contact, marketingListItem, respondent);
            }

            if (!responsesByType.ContainsKey((int)EmailCampaignResponseType.MarkedAsSpam) && contact.MarkAsSpam)
            {
                isCampaignResponsesChanged |= CreateResponse(EmailCampaignResponseType.MarkedAsSpam, contact, marketingListItem, respondent);
            }

            if (!responsesByType.ContainsKey((int)EmailCampaignResponseType.NotDelivered) && contact.NotDelivered)
            {
                // The reverse of the Delivered branch: a bounce reported later removes earlier
                // Delivered records.
                DeleteResponsesIfExist(responsesByType, EmailCampaignResponseType.Delivered);

                isCampaignResponsesChanged |= CreateResponse(EmailCampaignResponseType.NotDelivered, contact, marketingListItem, respondent);
            }

            if (contact.ClickCount > 0)
            {
                // With no earlier link responses, every click detail counts as new.
                if (!responsesByType.TryGetValue((int)EmailCampaignResponseType.LinkOpened, out List<ResponseInformation> responses))
                {
                    responses = new List<ResponseInformation>();
                }

                foreach (ClickDetail clickDetail in contact.ClickDetails)
                {
                    // A click is treated as already recorded when an existing link response has
                    // exactly the same date. The URL is not compared.
                    if (!responses.Any(x => x.ResponseDate == clickDetail.ClickDate))
                    {
                        isCampaignResponsesChanged |= CreateResponse(EmailCampaignResponseType.LinkOpened, contact, marketingListItem,
                            respondent, clickDetail);
                    }
                }
            }
        }

        private void DeleteResponsesIfExist(Dictionary<int, List<ResponseInformation>> responsesByType, EmailCampaignResponseType lookedResponseType)
        {
            // Each record is permission-checked just before deletion. An exception stops the loop,
            // and records already deleted stay deleted.
            if (responsesByType.TryGetValue((int)lookedResponseType, out List<ResponseInformation> responses))
            {
                foreach (ResponseInformation response in responses)
                {
                    this.CheckDeleteResponsePermission(response);
                    this.itemStore.DeleteItemWithRelations(response.ResponseGuid, Constants.Tables.Journal);
                }
            }
        }

        private void CheckDeleteResponsePermission(ResponseInformation response)
        {
            // Delete permission is enforced only in a client database.
            if (!this.itemStore.IsClientDatabase)
            {
                return;
            }

            OutlookItem journalRecord = this.itemStore.LoadItem(response.ResponseGuid, Constants.Tables.Journal);
            if (!this.permissionsManager.RequestModulePermission(ModulePermission.mpDelete, journalRecord))
            {
                // Aborts the whole contact processing, including responses not yet created.
                throw new NotEnoughPermissionsException();
            }
        }

        private bool CreateResponse(EmailCampaignResponseType responseType, ContactStatistics contact, OutlookItem marketingListItem,
            OutlookItem respondent, ClickDetail clickDetail = null)
        {
            // Disabled types return false without touching the store.
            if (!this.enabledResponseTypes.Contains((int)responseType))
            {
                return false;
            }

            OutlookItem response = new OutlookItem(Constants.Tables.Journal);
            response.SetGuid("TypeEn", JournalHelper.GetResponseJournalTypeGuid(this.enumerationsManager));
            response[FieldNames.EmailCampaignResponseType] = (int)responseType;
            response[FieldNames.FileAs] = GetResponseTitle(responseType, contact);
            // Start and end share one instant: the click date for links, or the date from
            // GetResponseDate otherwise.
            response[FieldNames.EventStart] = response[FieldNames.EventEnd] =
                (clickDetail != null) ? clickDetail.ClickDate : GetResponseDate(responseType, contact);
            response[FieldNames.System] = true;

            // A new settings manager is read on every response.
            bool useGeneralDataProtectionRules = new GlobalSettingsManager(this.itemStore).ApplyGeneralDataProtectionRules;

            if (useGeneralDataProtectionRules)
            {
                // With the rules on, only Logout responses are flagged; all others get false.
                response[FieldNames.GDPR] = responseType == EmailCampaignResponseType.Logout;
            }

            if (clickDetail != null)
            {
                response[FieldNames.Note] = clickDetail.ClickUrl;

                if (this.ObtainAgreements(respondent, clickDetail))
                {
                    // A click that fills a consent field overrides the flag with the setting
                    // value. With the rules off this writes false.
                    response.SetBoolean(FieldNames.GDPR, useGeneralDataProtectionRules);
                }
            }

            this.itemStore.SaveItem(response);
            // The item is saved first, so its ItemGuid is available for the relations.
            this.CreateRelations(response.ItemGuid, marketingListItem);
            return true;
        }

        private bool ObtainAgreements(OutlookItem respondent, ClickDetail clickDetail)
        {
            AdditionalFieldsManager additionalFieldsManager = new AdditionalFieldsManager(this.itemStore);
            // Only marketing fields named with the URL prefix take part.
            IEnumerable<AdditionalFieldItem> fields = additionalFieldsManager.GetFields(Constants.Tables.Marketing)
                ?.Where(x => x.Name.StartsWith(MARKETING_URL_ADDITIONAL_FIELD_PREFIX));
            if (fields.IsEmpty())
            {
                return false;
            }

            OutlookItem marketing = this.itemStore.LoadItem(this.marketingGuid, Constants.Tables.Marketing);
            bool dataChanged = false;
            foreach (var field in fields)
            {
                // Trailing slashes are ignored, so a stored URL ending in '/' matches the clicked
                // URL without it. The comparison is otherwise exact and case-sensitive, and an
                // empty marketing value never matches.
                if (marketing.GetString(field.ColumnName)?.TrimEnd('/') != clickDetail.ClickUrl.TrimEnd('/'))
                {
                    continue;
                }

                // The respondent field is looked up by the name left after the prefix, in the
                // respondent's own folder. No matching field means no change.
                AdditionalFieldItem relatedField = additionalFieldsManager.GetAdditionalFieldItemByName(respondent.FolderName,
                    field.Name.Substring(MARKETING_URL_ADDITIONAL_FIELD_PREFIX.Length));

                if (relatedField != null)
                {
                    switch (relatedField.Type)
                    {
                        // A checkbox records consent as true and a date field records the click
                        // date. Any other field type throws InvalidOperationException and aborts
                        // the response.
                        case AdditionalFieldType.CheckBox:
                            respondent.SetBoolean(relatedField.ColumnName, true);
                            break;
                        
                        case AdditionalFieldType.DateEdit:
                            respondent.SetDateTime(relatedField.ColumnName, clickDetail.ClickDate);
                            break;

                        default:
                            throw new InvalidOperationException(
                                $"Invalid type '{relatedField.Type}' of additional field '{relatedField.ColumnName}'");
                    }

                    // The respondent is saved once per matching field, and any successful save
                    // makes the method return true.
                    dataChanged |= this.itemStore.SaveItem(respondent);
                }
            }

            return dataChanged;
        }

        private void CreateRelations(Guid journalGuid, OutlookItem marketingListItem)
        {
            // Each response is always related to the marketing and to the list item's respondents.
            // The user relation is added only in a client database.
            this.CreateResponseRelation(journalGuid, this.marketingGuid, Constants.Tables.Marketing,
                Constants.RelationTypes.MARKETING);
            this.CreateRespondentRelations(journalGuid, marketingListItem);
            if (this.itemStore.IsClientDatabase)
            {
                this.CreateResponseRelation(journalGuid, this.permissionsManager.UserItem.ItemGuid, Constants.Tables.Users,
                    Constants.RelationTypes.GENERAL);
            }
        }

        private void CreateRespondentRelations(Guid journalGuid, OutlookItem marketingListItem)
        {
            var columnNames = MarketingListHelper.GetRespondentColumnNames();

            foreach (string columnName in columnNames)
            {
                // Each respondent column filled on the list item gets its own relation. The folder
                // and relation type are derived from the column name.
                Guid? respondentGuid = marketingListItem.GetGuid(columnName);
                if (respondentGuid.HasValue)
                {
                    string relatedFolder = MarketingListHelper.GetParticipantFolderName(columnName);
                    string relationType = MarketingListHelper.GetResponseRelationType(relatedFolder);

                    this.CreateResponseRelation(journalGuid, respondentGuid.Value, relatedFolder, relationType);
                }
            }
        }

        private void CreateResponseRelation(Guid journalGuid, Guid itemGuid2, string folderName2, string relationType)
        {
            // The current user is recorded as the creator of the relation.
            UniqueRelation relation = new UniqueRelation(journalGuid, itemGuid2, Constants.Tables.Journal, folderName2,
                this.permissionsManager.UserItem.ItemGuid, relationType);
            relation.SaveRelation(this.itemStore);
        }


        private void LogOutRespondentFromEmailCampaigns(OutlookItem respondent)
        {
            // Companies and leads get EmailOptOut and contacts get DoNotSendNewsletter. Items from
            // any other folder are neither changed nor saved.
            switch (respondent.FolderName)
            {
                case Constants.Tables.Companies:
                    respondent.SetBoolean(FieldNames.EmailOptOut, true);
                    this.itemStore.SaveItem(respondent);
                    break;

                case Constants.Tables.Contacts:
                    respondent.SetBoolean(FieldNames.DoNotSendNewsletter, true);
                    this.itemStore.SaveItem(respondent);
                    break;

                case Constants.Tables.Leads:
                    respondent.SetBoolean(FieldNames.EmailOptOut, true);
                    this.itemStore.SaveItem(respondent);
                    break;
            }
        }

        private void SetOptOutByEmailAddress(string emailAddress)
        {
            // The same parameter array serves both searches.
            DbQueryParameter[] parameters = new[] { new DbQueryParameter("@EmailAddress", emailAddress) };

            // Contacts
            OutlookItem[] contacts = this.itemStore.SearchItems("Email1Address = @EmailAddress OR Email2Address = @EmailAddress OR Email3Address = @EmailAddress",
            Constants.Tables.Contacts, parameters);
            if (!contacts.IsEmpty())
            {
                // Each contact matching any of its three address fields is opted out through the
                // same folder switch.
                contacts.ForEach(x =>
                {
                    this.LogOutRespondentFromEmailCampaigns(x);
                });
            }

            // Companies
            OutlookItem[] companies = this.itemStore.SearchItems("Email = @EmailAddress",
                Constants.Tables.Companies, parameters);
            if (!companies.IsEmpty())
            {
                companies.ForEach(x =>
                {
                    this.LogOutRespondentFromEmailCampaigns(x);
                });
            }
        }

        private DateTime? GetResponseDate(EmailCampaignResponseType responseType, ContactStatistics contact)
        {
            switch (responseType)
            {
                // With SendDate 10:00:00, Sent is stored at 09:59:59, Delivered and NotDelivered
                // at 10:00:00, and Viewed or Logout without their own dates at 10:00:01.
                // LinkOpened is not handled here because its date comes from the click detail.
                case EmailCampaignResponseType.Sent: return contact.SendDate.AddSeconds(-1);
                case EmailCampaignResponseType.Viewed: return contact.LastView ?? contact.SendDate.AddSeconds(1);
                case EmailCampaignResponseType.Logout:
                // MarkedAsSpam uses the logout date when one is present.
                case EmailCampaignResponseType.MarkedAsSpam: return contact.LogoutDate ?? contact.SendDate.AddSeconds(1);
                case EmailCampaignResponseType.Delivered:
                case EmailCampaignResponseType.NotDelivered: return contact.SendDate;
                default: throw new NotImplementedException("Unknown EmailCampaignResponseType");
            }
        }

        private string GetResponseTitle(EmailCampaignResponseType responseType, ContactStatistics contact)
        {
            switch (responseType)
            {
                case EmailCampaignResponseType.Sent: return GetResourceString("EmailSent");
                case EmailCampaignResponseType.Delivered: return GetResourceString("EmailDelivered");
                case EmailCampaignResponseType.Viewed: return GetResourceString("EmailViewed");
                case EmailCampaignResponseType.LinkOpened: return GetResourceString("EmailLinkOpened");
                case EmailCampaignResponseType.Logout:
                    string responseTitle = GetResourceString("Unsubscribed");
                    // The resource text is followed by " - " and the reason when a reason is
                    // given.
                    return !String.IsNullOrEmpty(contact.LogoutReason) ? responseTitle + " - " + contact.LogoutReason : responseTitle;
                case EmailCampaignResponseType.MarkedAsSpam: return GetResourceString("EmailMarkedAsSpam");
                case EmailCampaignResponseType.NotDelivered: return GetNotDeliverReasonString(contact.NotDeliverReason);
                default: throw new NotImplementedException("Unknown response type");
            }
        }

        private string GetNotDeliverReasonString(NotDeliverReason reason)
        {
            switch (reason)
            {
                case NotDeliverReason.Antispam: return GetResourceString("Antispam");
                case NotDeliverReason.DomainNotFound: return GetResourceString("DomainNotFound");
                case NotDeliverReason.MailboxFull: return GetResourceString("MailboxFull");
                case NotDeliverReason.MailboxNotFound: return GetResourceString("MailboxNotFound");
                case NotDeliverReason.MessageOversize: return GetResourceString("MessageOversize");
                case NotDeliverReason.PermanentError: return GetResourceString("PermanentError");
                case NotDeliverReason.TemporaryError:
                // Both temporary error codes share one text.
                case NotDeliverReason.TemporaryError2: return GetResourceString("TemporaryError");
                default:
                    throw new NotImplementedException("Unknown NotDeliverReason");
            }
        }

        private string GetResourceString(string resourceKey)
        {
            // Looked up through the shared cached resource manager instance.
            return CachedResourceManager.Instance.GetResourceString(resourceKey);
        }
    }
}
