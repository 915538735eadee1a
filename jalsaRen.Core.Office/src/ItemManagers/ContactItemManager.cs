/*
 * Connects the Outlook contacts folder to the base item manager and decides which contacts are
 * imported, validated, synchronized or passed on when removed. Most hooks first check that the
 * user may export "Contacts". When full automatic synchronization is allowed, a contact without a
 * GUID gets a new one during validation, and the categorize dialog opens after a contact is added.
 * When contacts are synchronized on start and export is permitted, the per-item two-way step is
 * skipped.
 */
using System;
using jalsaRen.Core.GUI.Dialogs;
using jalsaRen.Core.OutlookAccess;
using Microsoft.Office.Interop.Outlook;
using Application = jalsaRen.Core.OutlookAccess.Application;
using ContactItem = jalsaRen.Core.OutlookAccess.ContactItem;

namespace jalsaRen.Core.Office.ItemManagers
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public class ContactItemManager : ItemManagerBase
    {
        public ContactItemManager(Application outlookApplication, OutlookWindowsManager windowManager)
            : base(outlookApplication, windowManager)
        {
        }

        public override OlItemType FolderItemType
        {
            get { return OlItemType.olContactItem; }
        }

        public override OlDefaultFolders DefaultFolders
        {
            get { return OlDefaultFolders.olFolderContacts; }
        }

        protected override bool IsSynchronizationFunctionalityAllowed()
        {
            // Synchronization is allowed unless the loaded license restricts the Export
            // functionality.
            return !ItemStore.UserLicenseHelper.IsFunctionalityRestrictedByLoadedLicense(Licence.Enumerations.Functionality.Export);
        }

        protected override bool OnBeforeNewItemImport(ItemBase item)
        {
            // The checks run in order and any failure stops the import: the base check first, then
            // the type test, then the contact's own CanSynchronizeFromOutlook against the item
            // store.
            if (!base.OnBeforeNewItemImport(item))
            {
                return false;
            }
            if (!(item is ContactItem))
            {
                return false;
            }
            if (!item.CanSynchronizeFromOutlook(ItemStore))
            {
                return false;
            }
            return true;
        }

        protected override bool OnItemAddedValidation(OutlookAccess.Interfaces.IItemBase item)
        {
            // Validation fails before any GUID is assigned when export of contacts is not
            // permitted.
            if (IsSynchronizationPermitted() == false)
            {
                return false;
            }
            // The GUID is filled in before the base validation runs, so the base sees it. A
            // non-contact item becomes null here, and CheckItemId ignores null.
            CheckItemId(item as ContactItem);
            return base.OnItemAddedValidation(item);
        }

        protected override bool OnItemChangedValidation(ItemBase item)
        {
            if (IsSynchronizationPermitted() == false)
            {
                return false;
            }
            CheckItemId(item as ContactItem);
            return base.OnItemChangedValidation(item);
        }

        private void CheckItemId(ContactItem item)
        {
            // A GUID is assigned only when full automatic synchronization is allowed and the
            // contact has none. An existing GUID is never replaced.
            if (!ApplicationSettings.IsFullAutomaticSynchronizationAllowed)
            {
                return;
            }
            if (item != null)
            {
                if (!item.ItemGuid.HasValue)
                {
                    item.ItemGuid = Data.OutlookItem.CreateNewGuid();
                }
            }
        }

        private bool IsSynchronizationPermitted()
        {
            // The permission is looked up under the "Contacts" key on the shared form manager, so
            // it reflects the current user's control permissions.
            return FormManager.Instance.ControlPermissions.IsExportEnabled("Contacts");
        }

        protected override bool OnAfterItemImport(OutlookStub.ImportResult importResult, OutlookItemDescriptor itemDescriptor, ItemBase baseItem)
        {
            if (importResult == OutlookStub.ImportResult.Failed_DuplicityFound)
            {
                // When a duplicate is found, the result is the inverse of what
                // ProcessDuplicityImportResult returns for the contact. Every other import result
                // is handled by the base.
                return !OutlookStub.OutlookImportManager.ProcessDuplicityImportResult(OutlookApplication, baseItem as ContactItem);
            }
            return base.OnAfterItemImport(importResult, itemDescriptor, baseItem);
        }
        
        protected override bool OnBeforeItem2eWaySynchronization(OutlookItemDescriptor itemDescriptor, ItemBase item)
        {
            if (!base.OnBeforeItem2eWaySynchronization(itemDescriptor, item))
            {
                return false;
            }
            if (ApplicationSettings.SynchronizeContactsOnStart) //synchronize through jalsaRenSynchronizer
            {
                if (IsSynchronizationPermitted())//if user has permission to synchronize
                {
                    return false; //item will be imported through synchronizer
                }
            }
            // Without start-up synchronization, or without export permission, the item goes
            // through the normal two-way synchronization.
            return true;
        }

        protected override void OnAfterItemAdded(Core.Interfaces.IUserLicenseLocalItemStore itemStore, ItemBase item)
        {
            base.OnAfterItemAdded(itemStore, item);
            // Only contacts, and only when full automatic synchronization is allowed, open the
            // categorize dialog.
            if (!(item is ContactItem))
            {
                return;
            }
            if (!ApplicationSettings.IsFullAutomaticSynchronizationAllowed)
            {
                return;
            }

            // The dialog is opened for just the added contact, which is identified by a
            // one-element GUID array.
            CategorizeContacts.ShowCategorizeDialog(itemStore, new Guid[]{ item.ItemGuid.Value}, true);
        }

        protected override void OnAfterItemChanged(Core.Interfaces.ILocalItemStore itemStore, ItemBase item)
        {
            base.OnAfterItemChanged(itemStore, item);
        }

        protected override void OnFolderItemRemoved(OutlookItemDescriptor itemDescriptor, ItemBase itemBase)
        {
            // Only contacts are passed on; any other item type removed from this folder is
            // ignored, as such items are never imported.
            if (itemBase is ContactItem && (itemBase as ContactItem).CanSynchronizeFromOutlook(ItemStore))
            {
                // Besides the type test, the store must allow the contact to synchronize from
                // Outlook before the base removal handling runs.
                base.OnFolderItemRemoved(itemDescriptor, itemBase);
            }
        }
    }

}
