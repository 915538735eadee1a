/*
 * Imports an Outlook contact into the local item store and links it to a company. The constructor
 * reads the contact's company name and fills a missing GUID from the descriptor, except for
 * removals. Import rejects contacts whose email addresses clash with a stored one, merges, renames
 * and saves the contact, then finds a company by exact name or, if the global setting allows,
 * creates one, and resets the contact's COMPANY relation. On any exception it records the
 * contact's FileAs and first email in the descriptor's parameters before rethrowing.
 */
using System;
using System.Linq;
using jalsaRen.Core.Data;
using jalsaRen.Core.Data.Helpers;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.OutlookAccess;
using jalsaRen.Core.OutlookAccess.Interfaces;

namespace jalsaRen.Core.OutlookStub
{
    public class ContactImportItem : ImportItemBase
    {
        /// <summary>
        /// Read once in the constructor from the incoming Outlook item, so the company lookup uses
        /// the name Outlook supplied; it stays null for removals.
        /// </summary>
        private readonly string companyName;

        public ContactImportItem(IUserLicenseLocalItemStore itemStore, IItemBase itemBase, OutlookItemDescriptor itemDescriptor)
            : base(itemStore, itemBase, itemDescriptor)
        {
            // Removals return early, so neither the company name nor a missing GUID is handled for
            // them.
            if (IsRemoving)
            {
                return;
            }

            var contactItem = itemBase as IContactItem;
            companyName = (string)((IItemBase)contactItem)["CompanyName"];
            if (itemBase.ItemGuid == null)
            {
                itemBase.ItemGuid = itemDescriptor.ItemGuid;
            }
        }

        protected override bool CheckPermission(IUserLicenseLocalItemStore itemStore)
        {
            if (!base.CheckPermission(itemStore))
            {
                return false;
            }

            // Beyond the base check, the user must also be allowed to import into Contacts.
            return Library.IsImportItemToOutlookPermitted(itemStore, "Contacts");
        }
        
        protected override ImportResult RemoveFromDatabase(IUserLicenseLocalItemStore itemStore, OutlookItem item)
        {
            if (!ApplicationSettings.RemoveeWayContacts)
            {
                // With the setting off, a removal reported by Outlook leaves the stored contact in
                // place and reports success with no action.
                return ImportResult.Success_NoAction;
            }

            return base.RemoveFromDatabase(itemStore, item);
        }

        public override bool RequiresPostImportChanges(ImportResult importResult)
        {
            return false;
        }

        public override void PerformPostImportChanges(IItemBase itemBase, IUserLicenseLocalItemStore itemStore)
        {
        }

        protected override ImportResult Import(IUserLicenseLocalItemStore itemStore, OutlookItem databaseItem)
        {
            try
            {
                // Checked before merging, so a duplicate leaves the store unchanged.
                if (IsContactDuplicate(itemStore))
                {
                    return ImportResult.Failed_DuplicityFound;
                }

                var mergedItem = MergeItems(databaseItem, Item, itemStore);
                Library.RemoveJournalsFromNote(mergedItem);

                bool createCompanyWhileImportingContact = new GlobalSettingsManager(itemStore).CreateCompanyWhileImportingContactFromOutlook;

                UpdateContactNameDetails(itemStore, mergedItem);
                
                var existingCompanyItemGuid = GetExistingCompanyItemGuid(itemStore);
                
                // Three cases: a matching company is linked; no match with creation off stores the
                // name as plain text in Company; no match with creation on creates a company and
                // links it. For example, a name with no match and creation on yields a new company
                // and a COMPANY relation to it.
                if (existingCompanyItemGuid == null && !createCompanyWhileImportingContact)
                {
                    mergedItem.SetString("Company", companyName);
                }

                Library.SaveItem(itemStore, mergedItem);

                if (existingCompanyItemGuid == null && createCompanyWhileImportingContact)
                {
                    // A blank or whitespace-only name creates no company and no relation, so any
                    // existing COMPANY relation stays.
                    if (!String.IsNullOrEmpty(companyName?.Trim()))
                    {
                        var company = (new ContactsHelper(itemStore)).CreateCompanyFromContact(companyName, Item);

                        // The relation is only created once the new company has been saved.
                        if (itemStore.SaveItem(company))
                        {
                            CreateOrRemoveCompanyRelation(Item.ItemGuid, company.ItemGuid, itemStore);
                        }
                    }
                }
                else
                {
                    // Reached when a company was found, or when none was found and creation is
                    // off; in that second case the null GUID removes any current company relation.
                    CreateOrRemoveCompanyRelation(Item.ItemGuid, existingCompanyItemGuid, itemStore);
                }

                return ImportResult.Success;
            }
            catch (Exception)
            {
                if (Item != null)
                {
                    // Adds the contact's identity so the failure can be reported against it.
                    ItemDescriptor.Parameters.Add("ConflictedItem", Item["FileAs"]);
                    ItemDescriptor.Parameters.Add("ConflictedEmail", Item["Email1Address"]);
                }

                throw;
            }
        }

        private void UpdateContactNameDetails(IUserLicenseLocalItemStore itemStore, OutlookItem item)
        {
            var controlPermissions = new ControlPermissions(itemStore);
            var enumerationsManager = new EnumerationsManager(itemStore, true);
            var globalSettingsManager = new GlobalSettingsManager(itemStore);

            // FileAs is rebuilt from the merged item's name parts using the store's naming
            // standards.
            item["FileAs"] = NamingStandards.ComposeFullName(itemStore, item);
        }

        private bool IsContactDuplicate(ILocalItemStore itemStore)
        {
            string conflictedEmail;
            Guid? conflictedItem;

            // A temporary item holding only the three email addresses is all the duplicate check
            // needs; a new GUID is made when the descriptor has none.
            var tempItem = new OutlookItem(ItemDescriptor.ItemGuid ?? OutlookItem.CreateNewGuid(), ItemDescriptor.FolderName, 0);

            tempItem.SetFieldValue("Email1Address", typeof(string), Item["Email1Address"]);
            tempItem.SetFieldValue("Email2Address", typeof(string), Item["Email2Address"]);
            tempItem.SetFieldValue("Email3Address", typeof(string), Item["Email3Address"]);

            var isNewContactDuplicate = (new ContactsHelper(itemStore)).IsContactDuplicate(tempItem, out conflictedEmail, out conflictedItem);

            if (isNewContactDuplicate)
            {
                ItemDescriptor.Parameters.Add("ConflictedItem", conflictedItem);
                ItemDescriptor.Parameters.Add("ConflictedEmail", conflictedEmail);
                return true;
            }

            return false;
        }

        private Guid? GetExistingCompanyItemGuid(ILocalItemStore itemStore)
        {
            if (String.IsNullOrEmpty(companyName?.Trim()))
            {
                return null;
            }

            var sqlFilter = 
                $"[CompanyName] = N'{Core.Utility.EscapeStringForSQLQuery(companyName)}'";

            // The match is on the exact company name, escaped for the SQL literal.
            var versions = itemStore.SearchItemsIdentifiers(sqlFilter, "Companies");

            if (versions == null)
            {
                return null;
            }

            // With several matches the first returned identifier is used; the warning states that
            // this is the oldest.
            if (versions.Length > 1)
            {
                Logger.LogWarning($"There are multiple companies with name '{companyName}', contact will be linked to the oldest company.");
            }

            // An empty result array also yields null.
            return versions.FirstOrDefault()?.ItemGuid;
        }

        private void CreateOrRemoveCompanyRelation(Guid contactGuid, Guid? companyGuid, ILocalItemStore itemStore)
        {
            var relationsManager = new jalsaRen.Core.Data.RelationsManager(itemStore);

            var currentCompanyGuid = relationsManager.GetSingleRelatedItemGuid(contactGuid, "COMPANY", null);
            // When the contact already points at the wanted company, including both being null,
            // nothing is changed.
            if (currentCompanyGuid != companyGuid)
            {
                if (currentCompanyGuid != null)
                {
                    var dataGuid = relationsManager.GetRelationDataGuid(contactGuid, (Guid) currentCompanyGuid, "COMPANY", true);
                    if (dataGuid != null)
                    {
                        relationsManager.RemoveRelation((Guid)dataGuid);
                    }
                }

                if (companyGuid != null)
                {
                    // The new relation runs from Contacts to Companies and is recorded under the
                    // current user's GUID.
                    var newRelation = new Relation(contactGuid, (Guid)companyGuid, "Contacts",
                        "Companies", permissionsManager.UserGuid, "COMPANY");

                    newRelation.SaveRelation(itemStore, null);
                }
            }
        }
    }
}
