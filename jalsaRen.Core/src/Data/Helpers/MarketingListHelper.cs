using jalsaRen.Core.Enums;
using System;
using System.Linq;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core.Data.Helpers
{
    /// <summary>
    /// Class containing additional methods for working with marketing campaign
    /// </summary>
    public class MarketingListHelper
    {
        /// <summary>
        /// Related lead's column name in Marketing Campaigns
        /// </summary>
        public const string LEAD_ITEM_IDENTIFIER_FIELD_NAME = "LeadGUID";

        /// <summary>
        /// Related contact's column name in Marketing Campaigns
        /// </summary>
        public const string CONTACT_ITEM_IDENTIFIER_FIELD_NAME = "ContactGUID";

        /// <summary>
        /// Related company's column name in Marketing Campaigns
        /// </summary>
        public const string COMPANY_ITEM_IDENTIFIER_FIELD_NAME = "CompanyGUID";

        /// <summary>
        /// Relation types available for respondent to marketing campaign
        /// </summary>
        public static readonly string[] RespondentRelationTypes = new[]{
            RelationType.CONTACT.ToString(),
            RelationType.COMPANY.ToString(),
			RelationType.SUPERIORITEM.ToString()
        };

        /// <summary>
        /// Gets array of all field names which contains data number of marketing campaign participant
        /// </summary>
        /// <returns>Column names which contains data number of participant</returns>
        public static string[] GetRespondentColumnNames()
        {
            // These are the respondent columns of a marketing list item; a list is expected to use
            // one of them.
            return new[]{
            LEAD_ITEM_IDENTIFIER_FIELD_NAME,
			COMPANY_ITEM_IDENTIFIER_FIELD_NAME,
			CONTACT_ITEM_IDENTIFIER_FIELD_NAME
			};
        }

        /// <summary>
        /// Gets marketing campaign's respondent (lead, contact or company)
        /// </summary>
        /// <param name="itemStore">Itemstore</param>
        /// <param name="marketingListGuid">Marketing campaign guid</param>
        /// <returns>Marketing campaign's respondent</returns>
        public static OutlookItem GetRespondent(ILocalItemStore itemStore, Guid marketingListGuid)
        {
            var itemIdentificator = GetRespondentItemIdentificator(itemStore, marketingListGuid);
            return itemIdentificator == null
                ? null
                : itemStore.LoadItem(itemIdentificator.ItemGuid, itemIdentificator.FolderName);
        }

        /// <summary>
        /// Gets marketing campaign's respondent guid and itemstore name of it (lead, contact or company)
        /// </summary>
        /// <param name="itemStore">Itemstore</param>
        /// <param name="marketingListGuid">Marketing campaign guid</param>
        /// <returns>Marketing campaign's respondent guid and itemstore name</returns>
        public static ItemIdentificator GetRespondentItemIdentificator(ILocalItemStore itemStore, Guid marketingListGuid)
        {
            if (itemStore == null)
            {
                throw new ArgumentNullException("itemStore");
            }

            // A list that cannot be loaded gives null instead of an error.
            var marketingListItem = itemStore.LoadItem(marketingListGuid, "MarketingList");
            if (marketingListItem == null)
            {
                return null;
            }

            var item = GetRespondentItemIdentificator(marketingListItem);
            if (item == null)
            {
                return null;
            }
            return item;
        }

        /// <summary>
        /// Gets marketing campaign's respondent guid and itemstore name of it (lead, contact or company)
        /// </summary>
        /// <param name="marketingListItem">Marketing campaign item</param>
        /// <returns>Marketing campaign's respondent guid and itemstore name</returns>
        public static ItemIdentificator GetRespondentItemIdentificator(OutlookItem marketingListItem)
        {
            if (marketingListItem == null)
            {
                throw new ArgumentNullException("marketingListItem");
            }

            // When more than one column is set, a lead wins over a contact and a contact over a
            // company.
            var item = marketingListItem.GetGuid(LEAD_ITEM_IDENTIFIER_FIELD_NAME);
            if (item.HasValue)
            {
                return new ItemIdentificator(item.Value, Constants.Tables.Leads);
            }

            item = marketingListItem.GetGuid(CONTACT_ITEM_IDENTIFIER_FIELD_NAME);
            if (item.HasValue)
            {
                return new ItemIdentificator(item.Value, Constants.Tables.Contacts);
            }

            item = marketingListItem.GetGuid(COMPANY_ITEM_IDENTIFIER_FIELD_NAME);
            if (item.HasValue)
            {
                return new ItemIdentificator(item.Value, Constants.Tables.Companies);
            }
            return null;
        }

        /// <summary>
        /// Gets participant's column name from respective folder name
        /// </summary>
        /// <param name="folderName">Name of itemore folder for which we are trying to get participant column name</param>
        /// <returns>Participant column name</returns>
        public static string GetParticipantColumnName(string folderName)
        {
            if (string.IsNullOrEmpty(folderName))
            {
                throw new ArgumentNullException("folderName");
            }

            // This is the inverse of GetParticipantFolderName; the two switches must be kept in
            // step.
            switch (folderName)
            {
                case Constants.Tables.Leads:
					return LEAD_ITEM_IDENTIFIER_FIELD_NAME;
				case Constants.Tables.Contacts:
					return CONTACT_ITEM_IDENTIFIER_FIELD_NAME;
				case Constants.Tables.Companies:
					return COMPANY_ITEM_IDENTIFIER_FIELD_NAME;
				default:
					// Only leads, contacts and companies can be participants; any other folder
					// throws.
					throw new InvalidOperationException(string.Format("'{0}' is invalid folder name", folderName));
			}
        }

        /// <summary>
        /// Gets participant's folder name from participant column name
        /// </summary>
        /// <param name="participantFieldName">Participant column name</param>
        /// <returns>Folder name</returns>
        public static string GetParticipantFolderName(string participantFieldName)
        {
            if (string.IsNullOrEmpty(participantFieldName))
            {
                throw new ArgumentNullException("participantFieldName");
            }

            switch (participantFieldName)
            {
                case LEAD_ITEM_IDENTIFIER_FIELD_NAME:
                    return Constants.Tables.Leads;
                case CONTACT_ITEM_IDENTIFIER_FIELD_NAME:
                    return Constants.Tables.Contacts;
                case COMPANY_ITEM_IDENTIFIER_FIELD_NAME:
                    return Constants.Tables.Companies;
                default:
                    throw new InvalidOperationException(string.Format("'{0}' is invalid participant field name", participantFieldName));
            }
        }

        /// <summary>
        /// Gets participants relation type to campaign according to itemstore folder name
        /// </summary>
        /// <param name="relatedItemFolderName">Itemstore folder name of the related item</param>
        /// <returns>Relation type according to itemstore folder of related item</returns>
        public static string GetResponseRelationType(string relatedItemFolderName)
        {
            switch (relatedItemFolderName)
            {
                case Constants.Tables.Contacts:
                    return RelationType.CONTACT.ToString();
                case Constants.Tables.Companies:
                    return RelationType.COMPANY.ToString();
                case Constants.Tables.Leads:
                    // Leads are linked to a campaign through a superior-item relation, not a
                    // dedicated lead relation type.
                    return RelationType.SUPERIORITEM.ToString();
                default:
                    throw new InvalidOperationException(relatedItemFolderName + " is unsupported folder name");
            }
        }

        /// <summary>
        /// Method to get relation type ids of which is allowed to be marketing camaign
        /// respondent via string "IN" statement in SQL.
        /// </summary>
        /// <returns>String which contains relation type ids separated by , . or empty string</returns>
        public static string GetRespondentRelationTypeIdsFilter()
        {
            // The result is meant to go straight into an SQL IN list, e.g. "3, 4, 7". The "??"
            // fallback never applies because string.Join never returns null.
            return string.Join(", ",
                    RespondentRelationTypes.Select(x => Constants.RelationTypes.GetRelationTypeId(x).ToString()).ToArray()) ??
                   "";
        }
    }
}
