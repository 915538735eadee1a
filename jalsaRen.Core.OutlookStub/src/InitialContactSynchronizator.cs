/*
 * Runs the first two-way contact synchronization between the Outlook default contacts folder and
 * the local item store. Start counts contacts on both sides, may ask the user to confirm, then
 * calls DoFirstContactSynchronization. That method first imports Outlook contacts the store lacks,
 * then pushes matching store contacts into Outlook, skipping those seen in Outlook. Progress goes
 * through the base class, or to a stage reporter when the stage constructor was used. Once the
 * work runs, SynchronizeContactsOnStart is cleared whatever the outcome; on failure automatic
 * synchronization is turned off too.
 */
using jalsaRen.Core.Data;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.OutlookAccess;
using jalsaRen.Core.OutlookAccess.Interfaces;
using Microsoft.Office.Interop.Outlook;
using System;
using System.Collections;
using System.Collections.Generic;
using jalsaRen.Core.Helpers;
using ContactItem = jalsaRen.Core.OutlookAccess.ContactItem;

namespace jalsaRen.Core.OutlookStub
{
    public sealed class InitialContactSynchronizator : InitialItemSynchronizatorBase
    {
        /// <summary>
        /// Raised once for each Outlook contact whose import returned exactly Success, with its
        /// GUID and folder.
        /// </summary>
        public event EventHandler<IItemIdentificator> NewContactImportedFromOutlook;
        /// <summary>
        /// Set only by the stage constructor; when it is null, ReportProgress uses the base
        /// reporter.
        /// </summary>
        private IStageProgressReporter stageProgressReporter;

        /// <summary>
        /// Grows across calls and holds only contacts newly imported with Success, unlike the local
        /// list in ImportOutlookContacts, which also holds contacts already stored.
        /// </summary>
        public List<Guid> ImportedOutlookContacts { get; } = new List<Guid>();

        public InitialContactSynchronizator(IOutlookApplication application, IOutlookItemStore itemStore, IProgressReporter progressReporter) : base(application, itemStore, progressReporter)
        { }

        public InitialContactSynchronizator(IOutlookApplication application, IOutlookItemStore itemStore,
            IStageProgressReporter progressReporter) : base(application, itemStore, progressReporter)
        {
            stageProgressReporter = progressReporter;
        }

        protected override string ProgressTitleTranslateKey
        {
            get
            {
                return "MESSAGE_FIRST_CONTACT_SYNC_TITLE";
            }
        }

        protected override void ReportProgress(int percent, string text)
        {
            if (stageProgressReporter == null)
            {
                base.ReportProgress(percent, text);
            }
            else
            {
                stageProgressReporter.ReportProgress("InitialContactsSynchronization",percent, text);
            }
        }

        public void Start(bool quiet = false)
        {
            try
            {
                // Uses the same filter as the search in DoFirstContactSynchronization, so the
                // count matches the stored items walked later.
                int itemsCountInDatabase = itemStore.CountItems(GetSynchronizationConditionalFilterString(itemStore), "Contacts");
                // Outlook counts as zero when new Outlook contacts are not synced;
                // ImportOutlookContacts then returns at once.
                int itemsCountInOutlook = ApplicationSettings.DoNotSyncNewContactsFromOutlook ? 0 : application.GetDefaultFolder(OlDefaultFolders.olFolderContacts).ItemsCount;
                int itemsCount = itemsCountInDatabase + itemsCountInOutlook;

                // In quiet mode, or with fewer than five items, nothing is asked. Declining
                // returns before SynchronizeContactsOnStart is cleared, so the setting stays on.
                if (!quiet && itemsCount >= 5)
                {
                    string question = string.Format(this.GetResourceString("MESSAGE_FIRST_CONTACT_SYNC_START"), itemsCount);
                    if (!progressReporter.Ask(question))
                        return;
                }

                // With nothing on either side no work is done, but the run still counts as
                // finished.
                if (itemsCount != 0 && !DoFirstContactSynchronization(itemsCount, application, itemStore))
                    throw new InvalidOperationException("DoFirstContactSynchronization finished with error");
                
                ApplicationSettings.SynchronizeContactsOnStart = false;
                // Quiet runs show no success message; on failure they rethrow after the settings
                // have been switched off.
                if (quiet)
                    return;

                progressReporter.Inform(this.GetResourceString("MESSAGE_FIRST_CONTACT_SYNCHRONIZATION_SUCCEEDED"));
            }
            catch (Exception ex)
            {
                Logger.LogError("Could not finish first contact synchronization", ex);
                ApplicationSettings.SynchronizeContactsOnStart = false;
                ApplicationSettings.AutomaticContactSynchronization = false;

                if (quiet)
                    throw;

                progressReporter.Error(this.GetResourceString("MESSAGE_FIRST_CONTACT_SYNCHRONIZATION_FAILED"));
            }
        }

        private bool DoFirstContactSynchronization(int contactsCount, IOutlookApplication outlookApplication, IOutlookItemStore itemStore)
        {
            try
            {
                string conditionalFilterString = GetSynchronizationConditionalFilterString(itemStore);
                // The stored contacts are fetched before the Outlook phase, and that phase's GUID
                // list then keeps contacts already in Outlook from being pushed back.
                OutlookItem[] items = itemStore.SearchItems(conditionalFilterString, "Contacts");

                // currentIndex carries on from where the Outlook phase stopped, so one progress
                // bar spans both phases.
                ImportOutlookContacts(outlookApplication, contactsCount, out int currentIndex, out List<Guid> importedOutlookContacts);
                if (items.IsEmpty())
                    return true;

                foreach (OutlookItem item in items)
                {
                    // Progress advances before the skip check, so skipped contacts still move the
                    // counter.
                    UpdateProgressText(item?.FileAs, ++currentIndex, contactsCount);

                    if (importedOutlookContacts.Contains(item.ItemGuid))
                        continue;

                    //Import only not imported contacts from Outlook
                    Library.ImportItemIntoOutlook(item, outlookApplication, itemStore);
                    UpdateRemainingTime(currentIndex, contactsCount);
                    OutlookGarbageCollectHelper.Collect(currentIndex);
                }
                OutlookGarbageCollectHelper.Collect();
                return true;
            }
            catch (Exception ex)
            {
                Logger.LogError("Could not finish first contact synchronization", ex);
                // Failure is reported as false; Start turns it into an InvalidOperationException
                // that its own catch handles.
                return false;
            }
        }

        private void ImportOutlookContacts(IOutlookApplication outlookApplication, int contactsCount,
            out int currentIndex, out List<Guid> importedOutlookContacts)
        {
            currentIndex = 0;
            importedOutlookContacts = new List<Guid>();

            if (ApplicationSettings.DoNotSyncNewContactsFromOutlook)
                return;

            foreach (ContactItem contact in outlookApplication.GetDefaultFolder(OlDefaultFolders.olFolderContacts).GetItems<ContactItem>())
            {
                // Contacts without a descriptor, or those CanSynchronizePrivateContact rejects,
                // are skipped without advancing progress.
                OutlookItemDescriptor descriptor = OutlookItemDescriptor.Create(outlookApplication, contact, new Hashtable(0));
                if (descriptor == null || !contact.CanSynchronizePrivateContact())
                    continue;

                // The import runs when the contact has no GUID yet or its GUID is not stored; with
                // no GUID the store query is short-circuited away.
                if (!descriptor.ItemGuid.HasValue || itemStore.CountItems($"ItemID = '{ descriptor.ItemGuid }'", "Contacts") == 0)
                {
                    ImportResult result = OutlookImportManager.SynchronizeSynchronously(itemStore, descriptor, contact);
                    ProcessAutomaticContactSynchronizationResult(outlookApplication, descriptor, result);
                    // Only an exact Success counts as newly imported; Success_NoAction does not.
                    if (result == ImportResult.Success)
                    {
                        ImportedOutlookContacts.Add(descriptor.ItemGuid.Value);
                        NewContactImportedFromOutlook?.Invoke(this, new ItemIdentificator(descriptor.ItemGuid.Value, descriptor.FolderName));
                    }

                }

                // A contact whose import failed and so still has no GUID is not recorded as
                // imported.
                if (descriptor.ItemGuid.HasValue)
                    importedOutlookContacts.Add(descriptor.ItemGuid.Value);
                // The stored copy supplies the display name for progress; when nothing is stored,
                // progress shows only the counter.
                OutlookItem dbItem = descriptor.ItemGuid.HasValue
                    ? itemStore.LoadItem((Guid)descriptor.ItemGuid, "Contacts")
                    : null;
                UpdateProgressText(dbItem?.FileAs, ++currentIndex, contactsCount);
                UpdateRemainingTime(currentIndex, contactsCount);
            }
        }

        /// <summary>
        /// Builds the SQL condition for the stored contacts that take part, which always excludes
        /// Deleted items. When conditional synchronization is on and its condition string is
        /// non-empty, the converted condition is put in parentheses and joined with AND, as in
        /// "(criteria) AND ItemState &lt;&gt; …".
        /// </summary>
        private string GetSynchronizationConditionalFilterString(IUserLicenseLocalItemStore itemStore)
        {
            string criteria = null;
            if (ApplicationSettings.SynchronizationContactsWithCondition)
            {
                if (!string.IsNullOrEmpty(ApplicationSettings.SynchronizationContactsConditionString))
                {
                    var filterHelper = new FilterStringHelper(ApplicationSettings.SynchronizationContactsConditionString, itemStore, "Contacts");
                    criteria = filterHelper.GetSQLFilter();
                }
            }

            string stateClause = string.Format("ItemState <> {0}", (int)ItemState.Deleted);
            if (!string.IsNullOrEmpty(criteria))
                return "(" + criteria + ") AND " + stateClause;
            else
                return stateClause;
        }

        /// <summary>
        /// Successes and permission refusals need no follow-up, and other failures are ignored.
        /// Only Failed_DuplicityFound fetches the Outlook item again and passes it to duplicate
        /// handling, disposing it afterwards.
        /// </summary>
        private void ProcessAutomaticContactSynchronizationResult(IOutlookApplication application, OutlookItemDescriptor descriptor, ImportResult result)
        {
            if (result.IsSuccessful())
                return;

            if (result == ImportResult.Failed_PermissionForbiden)
                return;

            if (result == ImportResult.Failed_DuplicityFound)
            {
                using (var item = application.GetItemByDescription(descriptor))
                {
                    OutlookImportManager.ProcessDuplicityImportResult(application, item as ContactItem);
                }
            }
        }
    }
}
