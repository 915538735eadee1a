/*
 * Connects a marketing item to the Emailkampane.cz service and downloads campaign statistics into
 * the store. EmailCampaignProcessor checks its inputs once in the constructor, then passes each
 * request to a single connector built from the account and the API hash. It takes campaign and
 * contact-list names from the marketing item and the sender from the current user.
 * EmailCampaignStatisticsRefresher plugs into the base refresher: it requires Journal permissions,
 * turns the base error hooks into user messages, and for each campaign runs a progress dialog
 * whose worker writes contact responses and marketing statistics in one transaction.
 */
using System;
using EFMarketing.Helpers;
using jalsaRen.Core;
using jalsaRen.Core.Api.Emailkampanecz;
using jalsaRen.Core.Api.Emailkampanecz.Models;
using jalsaRen.Core.CachedDataInterface;
using jalsaRen.Core.Data;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI.Data.BusinessObjects;
using jalsaRen.Core.GUI.Dialogs;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Resources;

namespace EFMarketing.Emailkampanecz
{
    internal class EmailCampaignProcessor
    {
        private readonly EmailCampaignConnector connector;
        private readonly OutlookItem marketingItem;
        private readonly OutlookItem currentUser;

        /// <summary>
        /// All four inputs are required, and an empty account or hash is rejected with
        /// ArgumentNullException just like null.
        /// </summary>
        internal EmailCampaignProcessor(OutlookItem marketingItem, OutlookItem currentUser, string emailCampaignAccount, string apiEmailCampaignHash)
        {
            if (marketingItem == null) throw new ArgumentNullException("marketingItem");
            if (currentUser == null) throw new ArgumentNullException("currentUser");
            if (string.IsNullOrEmpty(emailCampaignAccount)) throw new ArgumentNullException("emailCampaignAccount");
            if (string.IsNullOrEmpty(apiEmailCampaignHash)) throw new ArgumentNullException("apiEmailCampaignHash");

            this.marketingItem = marketingItem;
            this.currentUser = currentUser;
            this.connector = new EmailCampaignConnector(emailCampaignAccount, apiEmailCampaignHash);
        }

        /// <summary>
        /// Looks up the campaign by hash to get its numeric Id, which both the wizard URL and the
        /// dialog need. The dialog is shown modeless.
        /// </summary>
        internal void OpenEmailCampaignWizardDialog(IUserLicenseLocalItemStore itemStore, string campaignHash, bool isNew)
        {
            var campaignInfo = this.connector.GetCampaignInfo(campaignHash);
            var urlToOpen = this.connector.GetEmailCampaignWizardUrl(campaignInfo.Id, isNew);
            var dialog = jalsaRen.Core.GUI.Dialogs.EmailCampaignWizardDialog.CreateDialog(itemStore, urlToOpen, campaignInfo.Id);
            dialog.Show();
        }

        /// <summary>
        /// Acts on the marketingItem passed in, not the field of the same name. dataItemChanged is
        /// true only when the saver reports that it changed the item.
        /// </summary>
        internal void SetEmailCampaignStatus(WorkflowBusinessObject marketingItem, IUserLicenseLocalItemStore itemStore, Campaign campaignInfo, CampaignStatusInfo campaignStatusInfo, out bool dataItemChanged)
        {
            dataItemChanged = false;

            var workflowStatusSaver = new EmailCampaignWorkflowStatusSaver(marketingItem, itemStore);
            if (workflowStatusSaver.SetEmailCampaignStatus(campaignInfo, campaignStatusInfo))
                dataItemChanged = true;
        }

        /// <summary>
        /// An empty or null hash short-circuits to false without calling the service.
        /// </summary>
        internal bool EmailCampaignExist(string campaignHash)
        {
            return !string.IsNullOrEmpty(campaignHash) && this.connector.EmailCampaignExist(campaignHash);
        }

        internal CampaignStatusInfo GetEmailCampaignStatusInfo(string campaignHash)
        {
            return this.connector.GetEmailCampaignStatus(campaignHash);
        }

        internal Campaign GetEmailCampaignInfo(string campaignHash)
        {
            return this.connector.GetCampaignInfo(campaignHash);
        }

        /// <summary>
        /// The campaign is named after the marketing item's FileAs and sent from the current user's
        /// Email1Address and FileAs. The name uses a direct string cast, while the sender fields go
        /// through Convert.ToString.
        /// </summary>
        internal string CreateNewEmailCampaign(int contactListId)
        {
            var campaignName = (string)this.marketingItem["FileAs"];
            var senderEmailAddress = Convert.ToString(this.currentUser["Email1Address"]);
            var senderDisplayName = Convert.ToString(this.currentUser["FileAs"]);

            return this.connector.CreateNewEmailCampaign(campaignName, senderEmailAddress, senderDisplayName, new[] { contactListId });
        }

        internal string CopyEmailCampaign(string sourceEmailCampaignHash, int contactListId)
        {
            return this.connector.CopyEmailCampaign(sourceEmailCampaignHash, new[] { contactListId });
        }

        internal void StartEmailCampaign(string campaignHash)
        {
            this.connector.StartEmailCampaign(campaignHash);
        }

        /// <summary>
        /// Replaces every list attached to the campaign with the single given one. The old lists
        /// are first detached in the same call as the new one is added, and only then deleted from
        /// the account.
        /// </summary>
        internal void OverrideContactListInEmailCampaign(string campaignHash, int contactListToAdd)
        {
            var contactListsToRemove = this.connector.GetEmailMarketingContactLists(campaignHash);
            this.connector.RemoveAndAddContactListsToEmailCampaign(campaignHash, contactListsToRemove, new[] { contactListToAdd });
            // A null result from the list query skips the delete but is still passed to the
            // remove-and-add call.
            if (contactListsToRemove != null) this.connector.DeleteContactLists(contactListsToRemove);
        }

        internal int CreateNewEmptyContactList()
        {
            var name = (string)this.marketingItem["FileAs"];
            return this.connector.CreateNewEmptyContactList(name);
        }

        internal void AddContactsToContactList(int contactListId, Contact[] contacts) => connector.AddContactsToContactList(contactListId, contacts);
    }

    /// <summary>
    /// Refreshes email campaign statistics for one or several marketing items. It keeps the local
    /// store for the status savers it creates.
    /// </summary>
    class EmailCampaignStatisticsRefresher : BasicEmailCampaignStatisticsRefresher
    {
        private readonly IUserLicenseLocalItemStore localItemStore;

        internal EmailCampaignStatisticsRefresher(IUserLicenseLocalItemStore itemStore, OutlookItem[] marketingItems) :
            base(itemStore, jalsaRen.Core.Data.PermissionsManager.Create(itemStore), marketingItems)
        {
            if (itemStore == null) throw new ArgumentNullException("itemStore");
            this.localItemStore = itemStore;
        }

        internal EmailCampaignStatisticsRefresher(IUserLicenseLocalItemStore itemStore, WorkflowBusinessObject marketingItem) :
            base(itemStore, marketingItem)
        {
            if (itemStore == null) throw new ArgumentNullException("itemStore");
            this.localItemStore = itemStore;
        }

        public override bool Refresh()
        {
            // Creating responses needs permission to create Journal items. Without it the user is
            // warned and the base refresh is never started.
            if (!this.PermissionsManager.CanCreateItemsInModule("Journal"))
            {
                Messages.Warn("InsufficientPermissionsForEmailCampaignStatisticsDownload");
                return false;
            }

            // A permissions failure raised during the run is logged and reported with the same
            // warning, and false is returned.
            try
            {
                return base.Refresh();
            }
            catch (jalsaRen.Core.Exceptions.NotEnoughPermissionsException ex)
            {
                Logger.LogError("Insufficient permissions for email campaign statistics download", ex);
                Messages.Warn("InsufficientPermissionsForEmailCampaignStatisticsDownload");
                return false;
            }
        }

        protected override EmailCampaignWorkflowStatusSaverBase OnCreateNewWorkflowStatusSaver(OutlookItem marketingItem)
        {
            return new EmailCampaignWorkflowStatusSaver(marketingItem as WorkflowBusinessObject, this.localItemStore);
        }

        /// <summary>
        /// The hash warning is shown only when refreshing a single item, so a batch refresh does
        /// not raise one box per item.
        /// </summary>
        protected override void OnMarketingHashProblem(OutlookItem marketingItem)
        {
            if (marketingItems.Count == 1)
                Messages.Warn("MarketingHashProblem");
        }

        /// <summary>
        /// The base result is returned unchanged; the connection warning is shown after the base
        /// handling on every web exception.
        /// </summary>
        protected override bool OnWebException(System.Net.WebException ex)
        {
            var result = base.OnWebException(ex);

            Messages.Warn("NotEstablishedConnectionError");

            return result;
        }

        /// <summary>
        /// As with web errors, the base decides the return value and a generic campaign error box
        /// is always shown.
        /// </summary>
        protected override bool OnException(Exception ex)
        {
            var result = base.OnException(ex);

            Messages.Error("EmailCampaignError");

            return result;
        }

        /// <summary>
        /// The worker runs on a fresh CachedItemStore so its writes are independent of the caller's
        /// store. The changed flag is written from inside the closure and read after the dialog
        /// finishes.
        /// </summary>
        protected override void CreateEmailCampaignStatisticsWorkItem(string emailCampaignHash, Guid marketingGuid, out bool isChanged)
        {
            var isCampaignResponsesOrStatisticsChanged = false;

            BackgroundWorkerProgressDialog.ProgressDoWorkAction processingEmailCampaignResponses = reporter =>
            {
                using (var cachedItemStore = new CachedItemStore(false))
                {
                    var statisticsManager = new BasicEmailCampaignStatisticsManager(cachedItemStore, PermissionsManager.Create(cachedItemStore), marketingGuid);
                    var contacts = statisticsManager.GetContactsFromEmailCampaignStatistics(emailCampaignHash);
                    var statistics = statisticsManager.GetEmailCampaignStatistics(emailCampaignHash);

                    // With no contacts in the statistics nothing is written, not even the campaign
                    // statistics, and isChanged stays false.
                    if (contacts.IsEmpty()) return;

                    // Responses and marketing statistics are saved together in one transaction.
                    // The lambda returns true after both steps.
                    new TransactionRepeater(cachedItemStore).RunInTransaction(() =>
                    {
                        bool isCampaignResponsesChanged;
                        CreateEmailCampaignResponses(reporter, statisticsManager, contacts, out isCampaignResponsesChanged);

                        bool isStatisticsChanged;
                        statisticsManager.CreateMarketingStatistics(statistics, out isStatisticsChanged);

                        isCampaignResponsesOrStatisticsChanged = isCampaignResponsesChanged || isStatisticsChanged;

                        return true;
                    }, false);
                }
            };

            RunBackgroundWorkerProgressDialog(processingEmailCampaignResponses);

            isChanged = isCampaignResponsesOrStatisticsChanged;
        }

        /// <summary>
        /// Creates responses contact by contact and reports progress as (i+1)/Length percent. For
        /// example, 3 contacts give 33, 67 and 100 after Convert.ToInt32 rounding. The out flag is
        /// true if any contact changed.
        /// </summary>
        private void CreateEmailCampaignResponses(IProgressReporter reporter, BasicEmailCampaignStatisticsManager statistics, ContactStatistics[] contacts, out bool isCampaignResponsesChanged)
        {
            var reportText = GetFormResourceString("CreatingEmailCampaignResponses");
            reporter.ReportProgress(0, reportText);

            isCampaignResponsesChanged = false;

            for (var i = 0; i < contacts.Length; i++)
            {
                var progress = ((decimal)(i + 1) / contacts.Length) * 100;
                reporter.ReportProgress(Convert.ToInt32(progress), reportText);

                bool isChanged;
                statistics.CreateContactEmailCampaignResponses(contacts[i], out isChanged);
                isCampaignResponsesChanged = isCampaignResponsesChanged || isChanged;
            }
        }

        /// <summary>
        /// Unowned modal progress dialog with cancellation, progress reporting and a "downloading
        /// statistics" caption. Its Run result is discarded.
        /// </summary>
        private void RunBackgroundWorkerProgressDialog(BackgroundWorkerProgressDialog.ProgressDoWorkAction doWork)
        {
            using (var progressDialog = new BackgroundWorkerProgressDialog(null, doWork))
            {
                progressDialog.SupportsCancellation = true;
                progressDialog.ReportsProgress = true;
                progressDialog.RaiseExceptionOnCallingThread = true;
                progressDialog.ProgressText = GetFormResourceString("DownloadingEmailCampaignStatistics");

                progressDialog.Run();
            }
        }

        /// <summary>
        /// Resource strings come from the assembly of the runtime type, which for this class is
        /// this assembly.
        /// </summary>
        private string GetFormResourceString(string translateKey)
        {
            return StaticCachedResourceStringManager.GetResourceString(GetType().Assembly, translateKey);
        }
    }
}
