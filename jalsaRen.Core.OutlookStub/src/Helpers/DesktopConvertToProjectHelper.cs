/*
 * Desktop variant of project conversion that adds user prompts, a transactional create and opening
 * the result. ShouldEmailBeConverted checks existing OUTLOOKPROJECT relations and asks before
 * converting again. TryCreateItems runs the base creation inside ExecuteWithClientVersion and a
 * TransactionRepeater, then opens the created project.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using jalsaRen.Core.Data;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI.Common;
using jalsaRen.Core.Helpers.ConvertTo;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Interfaces.Office;

namespace jalsaRen.Core.OutlookStub.Helpers
{
    internal class DesktopConvertToProjectHelper : ConvertToProjectHelper
    {
        private readonly IUserLicenseLocalItemStore itemStore;

        public DesktopConvertToProjectHelper(IUserLicenseLocalItemStore itemStore, PermissionsManager permissionsManager)
            : base(itemStore, permissionsManager)
        {
            this.itemStore = itemStore;
        }

        protected override bool ShouldEmailBeConverted(Guid mailGuid, string folderName, out IEnumerable<ItemIdentificator> existingItems)
        {
            // Related identifiers are loaded before prompting, so relations whose items no longer
            // load count as "not yet converted".
            existingItems = relationManager.GetRelatedItemIdentificators(mailGuid, "OUTLOOKPROJECT", folderName);
            if (existingItems.IsEmpty())
                return true;
            var existingItemsLoaded = itemStore.LoadItems(
                existingItems.Select(x => x.ItemGuid).ToArray(),
                folderName);
            if (existingItemsLoaded.IsEmpty())
                return true;

            // Only the first loaded item's FileAs appears in the question. Any answer but Yes
            // stops the conversion, while existingItems still holds the related identifiers.
            if (MessageBoxHelper.Ask(string.Format(CachedResourceManager.Instance.GetResourceString("MESSAGE_LEAD_ALREADY_CONVERTED"), existingItemsLoaded[0].FileAs)) == System.Windows.Forms.DialogResult.Yes)
                return true;

            return false;
        }

        protected override bool TryCreateItems(IOfficeMailItem mailItem, Guid mailGuid, out IEnumerable<ItemIdentificator> convertedItems)
        {
            IEnumerable<ItemIdentificator> projects = null;
            bool transactionResult = false;

            itemStore.ExecuteWithClientVersion("ImportFromOutlook", (itemStore) =>
                {
                    // The lambda captures projects and transactionResult, which are read after the
                    // callback; if it never runs they stay null and false.
                    transactionResult = new TransactionRepeater(itemStore).RunInTransaction(() => base.TryCreateItems(mailItem, mailGuid, out projects), false);
                });

            convertedItems = projects;

            // Single throws unless exactly one identifier came back. A failed transaction shows
            // nothing to the user here.
            if (transactionResult)
                WindowManager.OpenWindow(convertedItems.Single(), true);

            return transactionResult;
        }
    }
}
