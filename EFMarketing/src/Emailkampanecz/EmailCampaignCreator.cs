/*
 * Drives the sending of a marketing item's contacts to an email campaign from the marketing detail
 * form. ProcessEmailCampaign builds a processor from global settings and the current user. For a
 * new campaign it creates one, or copies the campaign of the item this marketing was copied from;
 * for an existing one it refreshes the status and replaces the contact list when the item is
 * flagged. It then opens the wizard. Network work runs inside a progress dialog, contacts are
 * uploaded in batches, and errors are logged and shown as messages instead of propagating.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EFMarketing.Helpers;
using jalsaRen.Core;
using jalsaRen.Core.Api.Emailkampanecz.Models;
using jalsaRen.Core.Data;
using jalsaRen.Core.Data.Helpers;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI.Data.BusinessObjects;
using jalsaRen.Core.GUI.Dialogs;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.Interfaces;

namespace EFMarketing.Emailkampanecz
{
    internal class EmailCampaignCreator
    {
        private readonly IDataItemDetailForm marketingForm;

        internal EmailCampaignCreator(IDataItemDetailForm marketingForm)
        {
            this.marketingForm = marketingForm;
        }

        /// <summary>
        /// Order matters: a stored hash that the service no longer knows is treated as a new
        /// campaign.
        /// </summary>
        internal void ProcessEmailCampaign(List<Contact> contacts)
        {
            var globalSettingsManager = new GlobalSettingsManager(this.marketingForm.ItemStore);
            var processor = new EmailCampaignProcessor(
                marketingForm.DataItem,
                marketingForm.ItemStore.LoadItem(PermissionsManager.Create(this.marketingForm.ItemStore).UserItem),
                globalSettingsManager.EmailCampaignAccount, 
                globalSettingsManager.ApiEmailCampaignHash);

            try
            {
                var campaignHash = this.marketingForm.DataItem["EmailCampaignHash"] as string;
                var isNew = !processor.EmailCampaignExist(campaignHash);
                string sourceEmailCampaignHash = null;

                if (isNew)
                {
                    // A copied marketing item reuses its source's campaign design. SingleOrDefault
                    // throws when more than one source is recorded.
                    Guid? sourceGuid = ItemCopyRelationsHelper.GetSourceItems(this.marketingForm.ItemStore, this.marketingForm.ItemGuid).SingleOrDefault();
                    if (sourceGuid.HasValue)
                    {
                        var sourceMarketing = this.marketingForm.ItemStore.LoadItem(sourceGuid.Value, "Marketing");
                        sourceEmailCampaignHash = sourceMarketing == null ? null : sourceMarketing.GetString("EmailCampaignHash");
                    }

                    // Stops without opening the wizard when there are no contacts, the dialog run
                    // fails, or no hash comes back.
                    if (!CreateNewEmailCampaign(contacts, processor, out campaignHash, sourceEmailCampaignHash))
                        return;
                }
                else
                {
                    // nutno aktualizovat stav kampane - mohla se mezitim odeslat
                    var campaignStatusInfo = processor.GetEmailCampaignStatusInfo(campaignHash);
                    var campaignInfo = processor.GetEmailCampaignInfo(campaignHash);

                    bool dataItemChanged;
                    processor.SetEmailCampaignStatus(marketingForm.DataItem as WorkflowBusinessObject, this.marketingForm.ItemStore,
                                                     campaignInfo, campaignStatusInfo, out dataItemChanged);
                    // The form is refreshed only if the saver changed the item, so the displayed
                    // state matches the remote campaign.
                    if (dataItemChanged) this.marketingForm.RefreshForm(false, false, false);

                    // Only a campaign still in the Created state may be edited further.
                    if (!CheckEmailCampaignStatusForProcess(campaignStatusInfo.CampaignStatus)) return;

                    // The contact list is re-uploaded only when the stored flag says the marketing
                    // list changed since the last upload.
                    if (IsEmailCampaignContactListChanged())
                    {
                        if (!OverrideContactListWithCurrentContacts(contacts, processor, campaignHash)) return;
                    }
                }
                
                // The wizard opens in "new" mode only for a freshly created campaign, not for one
                // copied from a source.
                OpenEmailCampaign(this.marketingForm.ItemStore, processor, campaignHash, isNew && string.IsNullOrEmpty(sourceEmailCampaignHash));
            }
            catch (System.Runtime.InteropServices.COMException ex)
            {
                // COM failures are reported as the browser window for the wizard failing to open.
                Logger.LogError("Unable to create IE instance", ex);

                Messages.Warn(this.marketingForm, "UnableToOpenInternetExplorerWindow");
            }
            catch (System.Net.WebException ex)
            {
                Logger.LogError("Connection to Emailkampane.cz not established", ex);

                Messages.Warn(this.marketingForm, "NotEstablishedConnectionError");
            }
            catch (Exception ex)
            {
                // Catches everything else, including the NotImplementedException thrown for an
                // unknown campaign status.
                Logger.LogError("Send bulk email through Emailkampane.cz failed", ex);

                Messages.Error(this.marketingForm, "EmailCampaignError");
            }
        }

        private bool OverrideContactListWithCurrentContacts(List<Contact> contacts, EmailCampaignProcessor processor, string campaignHash)
        {
            if (contacts.IsEmpty())
            {
                Messages.Inform(marketingForm, "AddMarketingListItems");
                return false;
            }

            // Runs on the dialog's worker: it fills a new list and then makes it the campaign's
            // only list.
            BackgroundWorkerProgressDialog.ProgressDoWorkAction createContactList = reporter =>
            {
                var contactList = CreateNewContactListAndFillIt(processor, contacts, reporter);
                processor.OverrideContactListInEmailCampaign(campaignHash, contactList);
            };

            // If the dialog run returns false, the flag is not cleared and the wizard is not
            // opened.
            if (!RunBackgroundWorkerProgressDialog(createContactList)) return false;

            OnContactListCreated();

            return true;
        }

        private void OpenEmailCampaign(IUserLicenseLocalItemStore itemStore, EmailCampaignProcessor processor, string campaignHash, bool isNew)
        {
            processor.OpenEmailCampaignWizardDialog(itemStore, campaignHash, isNew);
        }

        /// <summary>
        /// An empty contact list informs the user and returns false with campaignHash null. The
        /// created hash is carried out of the worker through a captured local.
        /// </summary>
        private bool CreateNewEmailCampaign(List<Contact> contacts, EmailCampaignProcessor processor, out string campaignHash, string sourceEmailCampaignHash = null)
        {
            campaignHash = null;
            if (contacts.IsEmpty())
            {
                Messages.Inform("AddMarketingListItems");
                return false;
            }

            string newCampaignHash = null;

            BackgroundWorkerProgressDialog.ProgressDoWorkAction createEmailCampaign = reporter =>
            {
                newCampaignHash = CreateNewEmailCampaignWithContacts(processor, contacts, reporter, sourceEmailCampaignHash);
            };

            if (!RunBackgroundWorkerProgressDialog(createEmailCampaign)) return false;

            // The hash is saved and the changed flag cleared before the emptiness check below, so
            // an empty result is still written to the item.
            SaveEmailCampaignHash(newCampaignHash);
            OnContactListCreated();
            campaignHash = newCampaignHash;

            return !string.IsNullOrEmpty(campaignHash);
        }

        /// <summary>
        /// Contacts are uploaded first so that the new or copied campaign is attached to an already
        /// filled list. A non-empty source hash selects copying.
        /// </summary>
        private string CreateNewEmailCampaignWithContacts(EmailCampaignProcessor processor, List<Contact> contacts, IProgressReporter reporter, string sourceEmailCampaignHash = null)
        {
            var contactList = CreateNewContactListAndFillIt(processor, contacts, reporter);
            reporter.ReportProgress(100, marketingForm.GetFormResourceString("CreatingCampaign"));
            
            string hash;
            if (!string.IsNullOrEmpty(sourceEmailCampaignHash))
            {
                hash = processor.CopyEmailCampaign(sourceEmailCampaignHash, contactList);
            }
            else
            {
                hash = processor.CreateNewEmailCampaign(contactList);
            }

            return hash;
        }

        private int CreateNewContactListAndFillIt(EmailCampaignProcessor processor, List<Contact> contacts, IProgressReporter reporter)
        {
            var contactList = processor.CreateNewEmptyContactList();

            // Requires at least one contact, which both callers ensure. Up to 10 contacts form one
            // batch; above that about a tenth of the count, capped at 501. With 250 contacts,
            // batchSize is min(500, 24)+1 = 25 and batchesCount is 10. With 10000 contacts,
            // batchSize is 501 and batchesCount is 19.
            var batchSize = contacts.Count <= 10 ? contacts.Count : Math.Min(500, (contacts.Count - 1) / 10) + 1;
            var batchesCount = contacts.Count / batchSize;
            var reportText = marketingForm.GetFormResourceString("CreatingCampaignContacts");

            // The loop runs to batchesCount inclusive because integer division drops the
            // remainder. In the 10000 example, index 19 carries the last 481 contacts. In the 250
            // example, index 10 is empty and skipped.
            for (var index = 0; index <= batchesCount; index++)
            {
                // Progress is index*100/batchesCount, so it reaches 100 on the final iteration.
                reporter.ReportProgress(index * 100 / batchesCount, reportText);

                var contactsBatch = GetContactListBatch(contacts, index, batchSize).ToArray();
                if (contactsBatch.Length == 0) continue;

                processor.AddContactsToContactList(contactList, contactsBatch);
            }

            return contactList;
        }

        /// <summary>
        /// Lazily yields the slice [index*batchSize, min(Count, (index+1)*batchSize)). An index
        /// past the end yields nothing.
        /// </summary>
        private IEnumerable<Contact> GetContactListBatch(List<Contact> sourceContacts, int index, int batchSize)
        {
            var startIndex = index * batchSize;
            var lastIndex = Math.Min(sourceContacts.Count, index * batchSize + batchSize);

            for (var i = startIndex; i < lastIndex; i++)
                yield return sourceContacts[i];
        }

        /// <summary>
        /// Modal cancellable progress dialog owned by the form. Its Run result decides whether the
        /// caller continues.
        /// </summary>
        private bool RunBackgroundWorkerProgressDialog(BackgroundWorkerProgressDialog.ProgressDoWorkAction doWork)
        {
            using (var progressDialog = new BackgroundWorkerProgressDialog(marketingForm, doWork))
            {
                progressDialog.SupportsCancellation = true;
                progressDialog.ReportsProgress = true;
                progressDialog.RaiseExceptionOnCallingThread = true;

                return progressDialog.Run();
            }
        }

        /// <summary>
        /// Only Created lets processing continue; the other known states stop with an explanation.
        /// Any other value throws and ends up in the generic error message.
        /// </summary>
        private bool CheckEmailCampaignStatusForProcess(CampaignStatus status)
        {
            switch (status)
            {
                case CampaignStatus.Canceled:
                    Messages.Inform("EmailCampaignWasCanceled");
                    return false;

                case CampaignStatus.NotEnoughCredits:
                    Messages.Inform("NotEnoughCreditsToSentEmails");
                    return false;

                case CampaignStatus.Sent:
                    Messages.Inform("EmailCampaignWasSent");
                    return false;

                case CampaignStatus.Created:
                    return true;

                default:
                    throw new NotImplementedException("Unknown CampaignStatus");
            }
        }

        /// <summary>
        /// Reloads the item from the store instead of reading the form's DataItem, so a flag set
        /// elsewhere since the form loaded is seen. A missing flag counts as unchanged.
        /// </summary>
        private bool IsEmailCampaignContactListChanged()
        {
            var marketingItem = this.marketingForm.ItemStore.LoadItem(this.marketingForm.DataItem.ItemGuid, this.marketingForm.DataItem.FolderName);
            return marketingItem.GetBoolean("EmailCampaignContactListChanged", false) ?? false;
        }

        private void SaveEmailCampaignHash(string campaignHash)
        {
            this.marketingForm.DataItem["EmailCampaignHash"] = campaignHash;
            this.marketingForm.ItemStore.SaveItem(this.marketingForm.DataItem);
        }

        /// <summary>
        /// Clears the changed flag, so the next run reuses the list until the marketing list
        /// changes again.
        /// </summary>
        private void OnContactListCreated()
        {
            MarketingHelper.SetEmailCampaignContactListChanged(this.marketingForm.DataItem.ItemGuid, false, this.marketingForm.ItemStore);
            this.marketingForm.RefreshForm(false, false, false);
        }
        
    }
}
