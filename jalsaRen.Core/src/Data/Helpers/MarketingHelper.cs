using System;

using jalsaRen.Core.Interfaces;

using jalsaRen.Core.Extensions;

namespace jalsaRen.Core.Data.Helpers
{
    public static class MarketingHelper
    {
        #region Constants and Fields

        /// <summary>
        /// Mailingcz English Value (used in Marketing.TypeEn)
        /// </summary>
        public const string EMAIL_KAMPANE_CZ_ENUM_VALUE_NAME = "Emailkampanecz";
        #endregion

        #region Methods

        /// <summary>
        /// Marketing run = is run state
        /// </summary>
        /// <param name="marketingOutlookItem">SQL view Marketing_OutlookView record</param>
        /// <param name="itemStore">The item store.</param>
        /// <returns>bool Value</returns>
        public static bool IsEmailkampaneczCampaignSent(OutlookItem marketingOutlookItem, ILocalItemStore itemStore)
        {
            if (itemStore == null)
            {
                throw new ArgumentNullException("itemStore");
            }
            return IsEmailkampaneczCampaignSent(marketingOutlookItem.GetGuid("StateEn"), itemStore);
        }

        /// <summary>
        /// Marketing run = is run state
        /// </summary>
        /// <param name="marketingItemStatusIdentifier">item stateEn GUID</param>
        /// <param name="itemStore">The item store.</param>
        /// <returns>bool Value</returns>
        public static bool IsEmailkampaneczCampaignSent(Guid? marketingItemStatusIdentifier, ILocalItemStore itemStore)
        {
            if (itemStore == null)
            {
                throw new ArgumentNullException("itemStore");
            }
            if (marketingItemStatusIdentifier == null)
            {
                return false;
            }
            var emEnumerationManager = new EnumerationsManager(itemStore, true);
            EnumValueItem sentState = emEnumerationManager.GetEnumValueItemByName("Sent", "EmailCampaignWorkflowStatus");
            EnumValueItem waitingState = emEnumerationManager.GetEnumValueItemByName("Waiting for send", "EmailCampaignWorkflowStatus");
            EnumValueItem sendingState = emEnumerationManager.GetEnumValueItemByName("Sending", "EmailCampaignWorkflowStatus");
            // The check covers the sending states, not only "Sent". A campaign that is waiting to
            // send or still sending also counts as sent.
            return
                ((marketingItemStatusIdentifier == sentState.ItemGuid) ||
                (marketingItemStatusIdentifier == sendingState.ItemGuid) ||
                (marketingItemStatusIdentifier == waitingState.ItemGuid));
        }

        /// <summary>
        /// Is marketing item type Emailkampanecz (Email Campagn CZ).
        /// </summary>
        /// <param name="marketingOutlookItem">SQL view Marketing_OutlookView record</param>
        /// <param name="itemStore">The item store.</param>
        /// <returns>Value is true - the specified marketing item type is Emailkampanecz, otherwise false.</returns>
        public static bool IsEmailkampaneczCampaign(OutlookItem marketingOutlookItem, ILocalItemStore itemStore)
        {
            if (itemStore == null)
            {
                throw new ArgumentNullException("itemStore");
            }
            return IsEmailkampaneczCampaign(marketingOutlookItem.GetGuid("TypeEn"), itemStore);
        }

        /// <summary>
        /// Is marketing item type Emailkampanecz (Email Campagn CZ).
        /// </summary>
        /// <param name="marketingItemTypeIdentifier">item typeEn Guid</param>
        /// <param name="itemStore">The item store.</param>
        /// <returns>Value is true - the specified marketing item type is Emailkampanecz, otherwise false.</returns>
        public static bool IsEmailkampaneczCampaign(Guid? marketingItemTypeIdentifier, ILocalItemStore itemStore)
        {
            if (itemStore == null)
            {
                throw new ArgumentNullException("itemStore");
            }
            if (marketingItemTypeIdentifier == null)
            {
                return false;
            }
            EnumValueItem valueItem = new EnumerationsManager(itemStore, true).GetEnumValueItemByName(EMAIL_KAMPANE_CZ_ENUM_VALUE_NAME, "MarketingType");
            // Only the type GUID is compared. The enum value is looked up by its name constant,
            // not by its display text.
            return marketingItemTypeIdentifier == valueItem.ItemGuid;
        }

        /// <summary>
        /// Sets the marketing item as changed always when someone changed target group.
        /// </summary>
        /// <param name="newValue">New value.</param>
        /// <param name="marketingItemGuid">The marketing item GUID.</param>
        /// <param name="itemStore">The item store.</param>
        public static void SetEmailCampaignContactListChanged(Guid marketingItemGuid, bool newValue, ILocalItemStore itemStore)
        {
            if (itemStore == null)
            {
                throw new ArgumentNullException("itemStore");
            }
            var marketingItem = itemStore.LoadItem(marketingItemGuid, "Marketing");
            // The item is loaded, changed and saved in one call, so the flag is written whether or
            // not the item has other changes.
            marketingItem.SetBoolean("EmailCampaignContactListChanged", newValue);
            itemStore.SaveItem(marketingItem);
        }

        /// <summary>
        /// Gets the target group count.
        /// </summary>
        /// <param name="marketingGuid">The marketing GUID.</param>
        /// <param name="itemStore">The item store.</param>
        /// <returns>Count of target group items for Marketing item</returns>
        public static int GetTargetGroupCount(Guid marketingGuid, ILocalItemStore itemStore)
        {
            var parameters = new[] { new DbQueryParameter("@MarketingGUID", marketingGuid), };
            // Deleted target group entries are left out of the count.
            return itemStore.CountItems(string.Format("MarketingGUID = @MarketingGUID AND ItemState != {0}", (int)ItemState.isRemoved), "MarketingList", parameters);
        }
        #endregion
    }
};
