/*
 * Synchronizes companies between Pohoda address-book records and the jalsaRen item store in both
 * directions. A Pohoda record that has no jalsaRen counterpart yet can be merged onto an existing
 * unsynchronized company with the same identification number (ICO) instead of creating a
 * duplicate. For export, it builds an address-book data pack whose Company and Name fields come
 * from default text or from the related contact. ContactsSynchronizationObject calls
 * ImportIntoContactItem to copy a company's address and P1/P2 values into a contact's data pack.
 * When a company is deleted in Pohoda, its Pohoda system fields are reset through a stored
 * procedure and the jalsaRen item itself is kept.
 */
using jalsaRen.Core.Api.Pohoda.Data.OutlookItems;
using jalsaRen.Core.Api.Pohoda.Constants;
using jalsaRen.Core.Api.Pohoda.Enumerations;
using jalsaRen.Core.Api.Pohoda.Exceptions;
using jalsaRen.Core.Api.Pohoda.Helpers;
using jalsaRen.Core.Api.Pohoda.Interfaces;
using jalsaRen.Core.Api.Pohoda.Models;
using jalsaRen.Core.Api.Pohoda.Models.Extensions;
using jalsaRen.Core.Api.Pohoda.Services;
using jalsaRen.Core.Data;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace jalsaRen.Core.Api.Pohoda.Data.SynchronizationObjects
{
    /// <summary>
    /// Represents synchronization object for companies
    /// </summary>
    public class CompaniesSynchronizationObject : CompaniesAndContactsSynchronizationObjectBase
    {
        /// <summary>
        /// Internal, so only this assembly creates instances; ContactsSynchronizationObject builds
        /// one per exported contact.
        /// </summary>
        internal CompaniesSynchronizationObject(PohodaSynchronizationSettingsProviderBase settingsProvider, IPohodaDataProvider dataProvider)
            : base(SynchronizationObject.Companies, FolderNameConstants.Companies, 0, settingsProvider, dataProvider)
        { }

        /// <summary>
        /// Runs for a Pohoda record that has no jalsaRen item yet. It returns either an existing
        /// company adopted for that record or a new item created by the base class.
        /// </summary>
        internal override SynchronizationOulookItemBase OnCreateNewSynchronizationOulookItem(int pohodaId, string accountingUnit, DataRow sourceData)
        {
            // Merging by identification number happens only when this setting is on; otherwise the
            // base class always creates a new item.
            if (settingsProvider.MergeCompaniesByIdentificationNumber)
            {
                // A null or empty ICO skips the search entirely, so companies without an
                // identification number are never merged.
                string ICO = sourceData.GetString("ICO");
                if (!string.IsNullOrEmpty(ICO))
                {
                    // Only companies with no Pohoda ID can match, so an item already bound to
                    // another Pohoda record is never taken over. Spaces are stripped on both
                    // sides, so "123 456" matches "123456".
                    string filter = PohodaSynchronizationSystemFields.Server_PohodaId + " IS NULL AND "
                                    + "REPLACE(IdentificationNumber, ' ', '') = REPLACE(@IdentificationNumber, ' ', '')";

                    var identifiers = itemStore.SearchItemsIdentifiers(filter, FolderNameConstants.Companies,
                                                                       new DbQueryParameter("@IdentificationNumber", ICO).ConvertToArray());

                    // Two or more candidates make the merge ambiguous. The record is rejected with
                    // a duplicity exception that carries the folder, field and value, and no item
                    // is created.
                    if (identifiers.Length > 1)
                    {
                        Logger.LogWarning("There are more than one company with identification number equal to '" + ICO +
                                          "' in the system and therefore imported company cannot be merged by this information.");

                        throw new PohodaDuplicityException(
                                                string.Format(GetResourceString("PohodaSynchronizationCouldNotMergeCompaniesByIdentificationNumber"), ICO),
                                                FolderNameConstants.Companies,
                                                "IdentificationNumber", ICO
                                            );
                    }

                    // Exactly one match: the existing company is loaded with the Pohoda row and
                    // stamped with the accounting unit and Pohoda ID, so later runs find it by
                    // Pohoda ID.
                    if (!identifiers.IsEmpty())
                    {
                        var outlookItem = SynchronizationOutlookItemsFactory.LoadItem(identifiers.First(), sourceData);
                        SynchronizationOutlookItemsFactory.SetSystemFields(outlookItem, accountingUnit, pohodaId);
                        return outlookItem;
                    }
                }
            }

            // Reached when merging is off, the ICO is empty or no unsynchronized company matches.
            return base.OnCreateNewSynchronizationOulookItem(pohodaId, accountingUnit, sourceData);
        }

        /// <summary>
        /// A deletion in Pohoda keeps the jalsaRen company. Its Pohoda system fields are reset, so
        /// it becomes unbound and can later be merged again by ICO, because the filter above
        /// requires an empty Pohoda ID.
        /// </summary>
        protected override void OnDeleteItem(KeyValuePair<Guid, int> itemToBeDeleted)
        {
            // An item already gone from the store needs nothing reset.
            var item = itemStore.LoadItem(itemToBeDeleted.Key, synchronizationFolderName);
            if (item == null)
                return;

            // Both the item GUID and the Pohoda ID are logged, so a reset can be traced back to
            // its Pohoda record.
            Logger.LogDebug(string.Format("Pohoda system fields is being reseted on item with ItemGUID = '{0}', Pohoda ID = '{1}'", itemToBeDeleted.Key, itemToBeDeleted.Value));

            // The two trailing nulls are what the log message above describes as resetting the
            // item's Pohoda system fields.
            settingsProvider.ItemStore.ExecuteProcedure("jalsaRenSP_SetPohodaSynchronizationSystemFields",
                                                        item.ItemGuid, item.FolderName, null, null);
        }

        /// <summary>
        /// Starts from the base data pack. It fills the required Company field with the configured
        /// default text, then sets Name only when contacts are synchronized; otherwise Name stays
        /// as the base produced it.
        /// </summary>
        protected override DataPack CreateNewPohodaItemForImport(OutlookItem outlookItem)
        {
            var pohodaItem = base.CreateNewPohodaItemForImport(outlookItem);

            var header = pohodaItem.DataPackItem.AddressBook.AddressbookHeader;
            header.Identity.Address.Company = settingsProvider.DefaultTextForRequiredFields;

            // The contacts object's "Active" global setting decides whether a company's Name comes
            // from its contact.
            bool synchronizeContacts = (bool)settingsProvider.GetSynchronizationObjectGlobalSettingValue(
                                        SynchronizationObject.Contacts.ToString(),
                                        SynchronizationObjectGlobalSettingNames.Active,
                                        true);

            if (synchronizeContacts)
            {
                // Looks up the contact bound to the same Pohoda ID first, then the contact related
                // through a COMPANY relation.
                var contact = GetRelatedContact(outlookItem);
                if (contact != null)
                {
                    string formattedName = ContactNameFormatter.CreateFormattedName(contact, settingsProvider.NameReplaceFormat);
                    // If the formatter yields an empty name, the default text fills Name instead,
                    // so the required field is not left blank.
                    header.Identity.Address.Name = string.IsNullOrEmpty(formattedName) ? settingsProvider.DefaultTextForRequiredFields : formattedName;
                    return pohodaItem;
                }

                // Contacts are synchronized but this company has no related contact, so Name is
                // deliberately blanked rather than kept from the base pack.
                header.Identity.Address.Name = string.Empty;
            }

            return pohodaItem;
        }

        /// <summary>
        /// Imports specified <paramref name="company"/> item into given Pohoda contact <paramref name="dataPack"/>
        /// </summary>
        /// <param name="dataPack">The Pohoda data item which is target of import</param>
        /// <param name="company">The company which should be imported into Pohoda</param>
        public void ImportIntoContactItem(DataPack dataPack, OutlookItem company)
        {
            // The object must be initialized first; ContactsSynchronizationObject calls Initialize
            // right before this method. Both arguments are required.
            CheckInitialization();
            if (dataPack == null)
                throw new ArgumentNullException("dataPack");
            if (company == null)
                throw new ArgumentNullException("company");

            // Only this object's non-system mappings are used. With none, the contact's data pack
            // is left untouched.
            var mappingItems = GetMappingItems(null).Where(x => !x.IsSystem).ToArray();
            if (mappingItems.IsEmpty())
                return;

            // A temporary company data pack is filled field by field; afterwards only its address,
            // P1 and P2 are copied into the contact's pack.
            var importedContactItem = CreateNewPohodaItemForImport(company);
            // The source wrapper is loaded without a Pohoda row, because its values come from the
            // jalsaRen company.
            var importSourceItem = SynchronizationOutlookItemsFactory.LoadItem(company, null);

            foreach (var mappingItem in mappingItems)
            {
                var fieldName = SynchronizationHelper.GetFieldName(mappingItem.Field);

                // Mappings whose field the company item neither contains nor resolves as a
                // relation are skipped.
                if (importSourceItem.ContainsField(fieldName) || importSourceItem.IsRelationField(fieldName))
                {
                    var pohodaDataColumn = pohodaSynchronizationFields[mappingItem.MappedField];

                    // Null values are skipped, so the temporary pack keeps what
                    // CreateNewPohodaItemForImport set for those fields.
                    object value = importSourceItem.GetFieldValue(fieldName, pohodaDataColumn);
                    if (value != null)
                    {
                        try
                        {
                            // Custom parameters are skipped because only header fields of the
                            // temporary pack are copied later.
                            SetPohodaFieldValue(importedContactItem,
                                                company,
                                                mappingItem.MappedField,
                                                value,
                                                skipCustomParameters: true);
                        }
                        catch (Exception ex)
                        {
                            // The failure is reported with the field and value and then rethrown,
                            // so the whole contact export fails.
                            OnSetPohodaFieldValueFailed(mappingItem.MappedField, value, ex);
                            throw;
                        }
                    }
                }
            }

            var contactHeader = dataPack.DataPackItem.AddressBook.AddressbookHeader;
            var companyHeader = importedContactItem.DataPackItem.AddressBook.AddressbookHeader;

            // The company's own Pohoda ID is passed along with its address to the ship-to
            // conversion.
            int? pohodaBoundContact = company.GetInteger(PohodaSynchronizationSystemFields.Server_PohodaId);
            contactHeader.Identity.ShipToAddress = companyHeader.Identity.Address.ConvertToShipToAddress(dataProvider, pohodaBoundContact);

            // The conversion may return null, so the Company override is applied only when a
            // ship-to address exists.
            if (contactHeader.Identity.ShipToAddress != null)
            {
                // Name of ship to address is always empty
                contactHeader.Identity.ShipToAddress.Company = null;
            }

            // P1 and P2 are copied from the company's pack, replacing whatever the contact's pack
            // held.
            contactHeader.P1 = companyHeader.P1;
            contactHeader.P2 = companyHeader.P2;

            // The contact's Company field ends up as the jalsaRen company name, overriding any
            // value set earlier.
            contactHeader.Identity.Address.Company = company.GetString("CompanyName");
        }

        /// <summary>
        /// Gets the related contact.
        /// Related contact is contact with appropriate Pohoda ID (<see cref="PohodaSynchronizationSystemFields.Server_PohodaId" />) or related contact using relationship
        /// </summary>
        /// <param name="item">The item.</param>
        /// <returns></returns>
        private OutlookItem GetRelatedContact(OutlookItem item)
        {
            // Without a Pohoda ID the method returns null, even when a relation exists, so the
            // relation fallback is reached only for synchronized companies.
            var pohodaId = item?.GetInteger(PohodaSynchronizationSystemFields.Server_PohodaId);
            if (!pohodaId.HasValue)
                return null;

            // A contact bound to the same Pohoda ID wins. Otherwise the single item related
            // through the COMPANY relation type is returned, which may be null.
            return SynchronizationHelper.GetItemByPohodaId(itemStore, FolderNameConstants.Contacts, pohodaId.Value)
                ?? relationsManager.GetSingleRelatedItem(item.ItemGuid, jalsaRen.Core.Constants.RelationTypes.COMPANY);
        }

        /// <summary>
        /// BindedContact_Name is ignored for companies; every other field goes to the base
        /// implementation.
        /// </summary>
        protected override void SetPohodaFieldValueInternal(DataPack dataPack, OutlookItem outlookItem, string fieldName, object value)
        {
            switch (fieldName)
            {
                // Jmeno from contact is binded to company to point firstname and surname to same text
                case PohodaSynchronizationConstants.PohodaFieldNames.BindedContact_Name:
                    // Deliberately a no-op for this field.
                    break;

                default:
                    base.SetPohodaFieldValueInternal(dataPack, outlookItem, fieldName, value);
                    break;
            }
        }
    }
}
