/*
 * Writes a campaign's sent time and workflow state onto a marketing item. The base class decides
 * the values and calls SaveChangesIntoOutlookItem. The override updates the sent date and the
 * state only when they differ, saves the item, and refreshes its workflow state.
 */
using System;
using jalsaRen.Core.Api.Emailkampanecz;
using jalsaRen.Core.Api.Emailkampanecz.Models;
using jalsaRen.Core.Data;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI.Data.BusinessObjects;
using jalsaRen.Core.Interfaces;

namespace EFMarketing.Emailkampanecz
{
    internal class EmailCampaignWorkflowStatusSaver : EmailCampaignWorkflowStatusSaverBase
    {
        /// <summary>
        /// Null when the item is not a MarketingBusinessObject.
        /// </summary>
        private WorkflowBusinessObject MarketingItem
        {
            get
            {
                return this.marketingItem as MarketingBusinessObject;
            }
        }

        internal EmailCampaignWorkflowStatusSaver(WorkflowBusinessObject marketingItem, IUserLicenseLocalItemStore itemStore) : 
            base(marketingItem, itemStore, PermissionsManager.Create(itemStore))
        {
        }

        protected override void SaveChangesIntoOutlookItem(Campaign campaignInfo, DateTime? emailCampaignEmailSent, Guid campaignStatusGuid)
        {
            var currentEmailCampaignEmailSent = this.MarketingItem.GetDateTime("EmailCampaignEmailSent");
            if(currentEmailCampaignEmailSent != emailCampaignEmailSent)
            {
                this.MarketingItem.SetDateTime("EmailCampaignEmailSent", emailCampaignEmailSent);
            }

            // The old state is copied to PrevStateEn only when the state really changes, so
            // repeated refreshes keep the earlier previous state.
            var prevStateEn = (Guid?)marketingItem["StateEn"];
            if (prevStateEn != campaignStatusGuid)
            {
                this.MarketingItem.SetGuid("PrevStateEn", prevStateEn);
                this.MarketingItem.SetGuid("StateEn", campaignStatusGuid);
                this.MarketingItem.SelectedStatusGuid = campaignStatusGuid;
            }

            // The item is saved even when nothing changed, and the workflow state is reloaded
            // afterwards.
            this.itemStore.SaveItem(this.MarketingItem);
            this.MarketingItem.RefreshWorkflowCurrentState();
        }
    }
}
