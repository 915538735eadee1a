/*
 * Syncs one marketing record with email campaign results from the remote campaign service.
 * CreateMarketingStatistics copies the aggregate counts onto the marketing item.
 * CreateContactEmailCampaignResponses matches a contact's email to a marketing list item and finds
 * its respondent. It then hands the respondent's existing responses, grouped by type, to
 * EmailCampaignResponseCreator. The first such call loads and caches the existing Journal
 * responses and the marketing list items keyed by email. Later calls on the same instance reuse
 * these caches unchanged, so responses created during the run are not added to them.
 */
namespace jalsaRen.Core.Api.Emailkampanecz
{
    using System;
    using System.Collections.Generic;
    using Data;
    using jalsaRen.Core.Api.Emailkampanecz.Models;
    using jalsaRen.Core.Data.Helpers;
    using jalsaRen.Core.Extensions;
    using Interfaces;

    public class BasicEmailCampaignStatisticsManager
    {
        /// <summary>
        /// Shared with the response creator and used for every query and save in this class.
        /// </summary>
        protected readonly ILocalItemStore itemStore;
        protected readonly Guid marketingGuid;
        private readonly PermissionsManager permissionsManager;
        /// <summary>
        /// Set only after Initialize finishes, so a load that throws is retried on the next call.
        /// </summary>
        private bool initialized;

        /// <summary>
        /// Existing Journal responses for this marketing. Stays null when the query returns no
        /// data.
        /// </summary>
        protected List<ResponseInformation> cachedResponses;
        /// <summary>
        /// Marketing list items keyed by email address, compared case-insensitively with the
        /// invariant culture, so "A@x" and "a@x" resolve to the same item.
        /// </summary>
        private Dictionary<string, OutlookItem> cachedEmailMarketingList;
        private EmailCampaignResponseCreator responseCreator;

        public BasicEmailCampaignStatisticsManager(ILocalItemStore itemStore, PermissionsManager permissionsManager, Guid marketingGuid)
        {
            if (itemStore == null)
            {
                throw new ArgumentNullException(nameof(itemStore));
            }

            if (permissionsManager == null)
            {
                throw new ArgumentNullException(nameof(permissionsManager));
            }

            this.itemStore = itemStore;
            this.marketingGuid = marketingGuid;
            this.permissionsManager = permissionsManager;
        }

        private void Initialize()
        {
            // Makes Initialize idempotent: the caches and the creator are built once per instance.
            if (this.initialized)
            {
                return;
            }

            this.responseCreator = new EmailCampaignResponseCreator(this.itemStore, this.permissionsManager, this.marketingGuid);
            this.LoadCachedResponses();

            cachedEmailMarketingList = new Dictionary<string, OutlookItem>(StringComparer.InvariantCultureIgnoreCase);
            OutlookItem[] marketingListItems = this.GetMarketingListItems();
            if (marketingListItems != null)
            {
                foreach (OutlookItem marketingListItem in marketingListItems)
                {
                    string emailAddress = marketingListItem.GetString(FieldNames.Email1Address);
                    // Empty addresses are skipped. For a duplicate address the first item is kept,
                    // and since GetMarketingListItems sorts by ItemCreated ascending, the oldest
                    // list entry wins.
                    if (!String.IsNullOrEmpty(emailAddress) && !cachedEmailMarketingList.ContainsKey(emailAddress))
                    {
                        cachedEmailMarketingList.Add(emailAddress, marketingListItem);
                    }
                }
            }

            this.initialized = true;
        }

        /// <summary>
        /// Gets all contacts hwich were involved to send email campaign with hash "campaignHash".
        /// in eMarketing.
        /// </summary>
        /// <param name="campaignHash">eMarketing email campaign hash.</param>
        public ContactStatistics[] GetContactsFromEmailCampaignStatistics(string campaignHash)
        {
            // A new connector is built on every call, so changes to the account or hash in global
            // settings are picked up without recreating the manager.
            EmailCampaignConnector connector = this.CreateEmailCampaignConnector();

            return connector.GetEmailCampaignContactsStatistics(campaignHash);
        }

        public EmailCampaignStatistics GetEmailCampaignStatistics(string campaignHash)
        {
            EmailCampaignConnector connector = this.CreateEmailCampaignConnector();

            return connector.GetEmailCampaignStatistics(campaignHash);
        }

        private EmailCampaignConnector CreateEmailCampaignConnector()
        {
            GlobalSettingsManager globalSettingsManager = new GlobalSettingsManager(this.itemStore);
            // Always targets the production server, with credentials read from global settings.
            return new EmailCampaignConnector(globalSettingsManager.EmailCampaignAccount, globalSettingsManager.ApiEmailCampaignHash, ApiServer.Production);
        }

        /// <summary>
        /// Creates responses in Journal for results of 'email campaign'
        /// from eMarketing.
        /// </summary>
        /// <param name="contact">Informarion about respondent.</param>
        /// <param name="isCampaignResponsesChanged">Flag that indicates responses were changed.</param>
        public void CreateContactEmailCampaignResponses(ContactStatistics contact, out bool isCampaignResponsesChanged)
        {
            // Set before any early return, so callers see false when the contact is skipped.
            isCampaignResponsesChanged = false;

            this.Initialize();

            // Contacts whose email is not on this marketing list are ignored. A null contact.Email
            // makes Dictionary.TryGetValue throw ArgumentNullException.
            if (!this.cachedEmailMarketingList.TryGetValue(contact.Email, out OutlookItem marketingListItem))
            {
                return;
            }

            // The respondent is resolved from the list item's guid. List items without a
            // respondent produce no responses.
            OutlookItem respondent = MarketingListHelper.GetRespondent(this.itemStore, marketingListItem.ItemGuid);
            if (respondent == null)
            {
                return;
            }

            // Only this respondent's cached responses are passed on, so the creator decides per
            // type whether a response already exists.
            var responsesByType = GetResponsesTypesForMarketingList(respondent.ItemGuid);

            this.responseCreator.CreateContactEmailCampaignResponses(contact, marketingListItem, respondent, responsesByType, out isCampaignResponsesChanged);
        }

        /// <summary>
        /// Creates statistics for marketing from eMarketing statistics for email compaign.
        /// </summary>
        /// <param name="statistics">eMarketing info for email campaign.</param>
        /// <param name="isChanged">flag that marketing is changed.</param>
        public void CreateMarketingStatistics(EmailCampaignStatistics statistics, out bool isChanged)
        {
            isChanged = false;
            // Loaded on every call, so the comparison below uses the stored values.
            OutlookItem marketing = this.itemStore.LoadItem(this.marketingGuid, Constants.Tables.Marketing);

            // avoid unnecessary updates and events
            if (object.Equals(marketing[FieldNames.EmailsSent], statistics.EmailsSent) &&
                object.Equals(marketing[FieldNames.EmailsDelivered], statistics.EmailsSent - statistics.EmailsNotDelivered) &&
                object.Equals(marketing[FieldNames.EmailsViewed], statistics.EmailsUniqueViewed) &&
                object.Equals(marketing[FieldNames.PeopleUnsubscribed], statistics.PeopleLogout) &&
                object.Equals(marketing[FieldNames.EmailsMarkedAsSpam], statistics.MarkAsSpam))
            {
                return;
            }

            marketing[FieldNames.EmailsSent] = statistics.EmailsSent;
            // Delivered is derived rather than reported. For example, 100 sent and 7 not delivered
            // stores 93.
            marketing[FieldNames.EmailsDelivered] = statistics.EmailsSent - statistics.EmailsNotDelivered;
            marketing[FieldNames.EmailsViewed] = statistics.EmailsUniqueViewed;
            marketing[FieldNames.PeopleUnsubscribed] = statistics.PeopleLogout;
            marketing[FieldNames.EmailsMarkedAsSpam] = statistics.MarkAsSpam;
            // Reported as changed even though the save result is not checked.
            isChanged = true;
            this.itemStore.SaveItem(marketing);
        }

        /// <summary>
        /// Gets responses for each respondend of marketing list.
        /// </summary>
        /// <param name="respondentGuid">Respondent which is linked with marketing list item.</param>
        private Dictionary<int, List<ResponseInformation>> GetResponsesTypesForMarketingList(Guid respondentGuid)
        {
            // Keyed by the integer value of EmailCampaignResponseType, matching the lookups in
            // EmailCampaignResponseCreator.
            Dictionary<int, List<ResponseInformation>> responsesByResponseType = new Dictionary<int, List<ResponseInformation>>();
            if (this.cachedResponses.IsEmpty())
            {
                return responsesByResponseType;
            }

            foreach (var response in this.cachedResponses)
            {
                // Scans the whole cache on each call, so the cost grows with the number of
                // responses on the marketing.
                if (respondentGuid != response.RespondentGuid)
                {
                    continue;
                }

                // The first response of a type starts a new list. Later ones of the same type are
                // appended.
                if (!responsesByResponseType.TryGetValue((int)response.ResponseType, out List<ResponseInformation> responses))
                {
                    responsesByResponseType.Add((int)response.ResponseType,
                        new List<ResponseInformation> { response });
                }
                else
                {
                    responses.Add(response);
                }
            }

            return responsesByResponseType;
        }

        private void LoadCachedResponses()
        {
            System.Data.DataSet dataset = this.GetResponsesDataSet();

            // With no data, cachedResponses is left untouched, which is null on the first load.
            if (dataset.DataSetHasData())
            {
                var rows = dataset.Tables[0].Rows;
                this.cachedResponses = new List<ResponseInformation>(rows.Count);

                foreach (System.Data.DataRow row in rows)
                {
                    // Column names match the aliases in GetResponsesDataSet. The direct casts
                    // throw InvalidCastException on DBNull or a different column type; for
                    // example, EmailCampaignResponseType must come back as a byte.
                    Guid responseGuid = (Guid)row["ResponseId"];
                    Guid respondentGuid = (Guid)row["RespondentId"];
                    byte emailCampaignResponseType = (byte)row["EmailCampaignResponseType"];
                    DateTime responseDate = (DateTime)row["EventStart"];
                    this.cachedResponses.Add(new ResponseInformation(responseGuid, respondentGuid,
                        (Enums.EmailCampaignResponseType)emailCampaignResponseType, responseDate));
                }
            }
        }

        private System.Data.DataSet GetResponsesDataSet()
        {
            // The second parameter fills the relation type that links a response to the marketing.
            DbQueryParameter[] parameters = new[]
                                                {
                                                    new DbQueryParameter("@MarketingGuid", this.marketingGuid),
                                                    new DbQueryParameter("@MarketingRelationTypeID", 18)
                                                };

            // REL1 ties each response to this marketing and REL2 to a respondent. A response
            // related to several respondents yields one row per respondent. Removed responses and
            // relations are excluded.
            string id = this.itemStore.GetPrimaryKeyColumnName();
            string query = $@"
                SELECT Responses.{id} ResponseId, REL2.ItemGUID2 AS RespondentId, Responses.EventStart, Responses.EmailCampaignResponseType
	            FROM Journal Responses
	                INNER JOIN Relations REL1 ON REL1.ItemGUID1 = Responses.{id}
	                INNER JOIN Relations REL2 ON REL2.ItemGUID1 = Responses.{id}
	            WHERE REL1.RelationTypeID = @MarketingRelationTypeID AND
		              REL2.RelationTypeID IN ({MarketingListHelper.GetRespondentRelationTypeIdsFilter()}) AND
                      Responses.EmailCampaignResponseType IS NOT NULL AND
                      REL1.ItemGUID2 = @MarketingGuid AND
                      Responses.ItemState <> {(int)Data.ItemState.isRemoved} AND
                      REL1.ItemState <> {(int)Data.ItemState.isRemoved} AND
                      REL2.ItemState <> {(int)Data.ItemState.isRemoved}";

            return this.itemStore.SearchItemsIntoDataSet(query, parameters);
        }

        private OutlookItem[] GetMarketingListItems()
        {
            DbQueryParameter[] parameters = (new DbQueryParameter("@MarketingGUID", this.marketingGuid)).ConvertToArray();
            // Creation order decides which item is kept for a duplicate email in Initialize.
            return this.itemStore.SearchItems("[MarketingGUID] = @MarketingGUID", Constants.Tables.MarketingList,
                parameters, "ItemCreated ASC");
        }
    }
}
