/*
 * Synchronizes contacts between Pohoda address-book records and jalsaRen. Records read from Pohoda
 * fall back to the mandatory Firma text when their RefAD parent reference is empty, and Pohoda
 * deletions leave jalsaRen contacts untouched. For export, a contact can be held back until its
 * company exists in jalsaRen, and its data pack gets company data through
 * CompaniesSynchronizationObject.ImportIntoContactItem, or blank company fields when no company is
 * found. After a successful import, the RefAD of the Pohoda contact is pointed at the Pohoda ID of
 * the related company.
 */
using jalsaRen.Core.Api.Pohoda.Data.OutlookItems;
using jalsaRen.Core.Api.Pohoda.Constants;
using jalsaRen.Core.Api.Pohoda.Enumerations;
using jalsaRen.Core.Api.Pohoda.Helpers;
using jalsaRen.Core.Api.Pohoda.Interfaces;
using jalsaRen.Core.Api.Pohoda.Models;
using jalsaRen.Core.Api.Pohoda.Models.Extensions;
using jalsaRen.Core.Data;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;
using System;
using System.Collections.Generic;
using System.Data;

namespace jalsaRen.Core.Api.Pohoda.Data.SynchronizationObjects
{
    public class ContactsSynchronizationObject : CompaniesAndContactsSynchronizationObjectBase
    {
        /// <summary>
        /// Internal; passes the Contacts object kind and folder to the base class.
        /// </summary>
        internal ContactsSynchronizationObject(PohodaSynchronizationSettingsProviderBase settingsProvider, IPohodaDataProvider dataProvider)
            : base(SynchronizationObject.Contacts, FolderNameConstants.Contacts, 1, settingsProvider, dataProvider)
        { }

        /// <summary>
        /// Only RefAD is adjusted: a null reference is replaced by the Firma text, so a contact
        /// keeps its company name even without a Pohoda relation.
        /// </summary>
        protected override object GetPohodaFieldValue(DataRow pohodaItem, string pohodaFieldName)
        {
            var result = base.GetPohodaFieldValue(pohodaItem, pohodaFieldName);

            if (pohodaFieldName == PohodaSynchronizationConstants.PohodaFieldNames.RefAD && result == null)
            {
                // If relation is missing in POHODA synchronize company name from obligatory field Firma
                return pohodaItem.GetString("Firma");
            }

            return result;
        }

        /// <summary>
        /// Deliberately empty, so a contact removed in Pohoda stays in jalsaRen unchanged.
        /// </summary>
        protected override void OnDeleteItem(KeyValuePair<Guid, int> itemToBeDeleted)
        {
            // no original data are deleted
        }

        /// <summary>
        /// Determines whether specified item is valid for import. This method is called before item is imported
        /// </summary>
        /// <param name="item">The item which will/will not be imported.</param>
        /// <returns>
        ///   <c>true</c> if item is valid for import otherwise, <c>false</c>.
        /// </returns>
        protected override bool IsItemValidForImport(OutlookItem item)
        {
            // The base checks run first; this class can only add reasons to refuse.
            if (!base.IsItemValidForImport(item))
                return false;

            // Only contacts that already have a Pohoda ID are held back, so a new contact is
            // exported even without a company.
            if (settingsProvider.CreateCompanyAndContactWhenOnlyContactNameIsSpecifiedInPohoda)
            {
                var pohodaId = item.GetInteger(PohodaSynchronizationSystemFields.Server_PohodaId);
                if (pohodaId.HasValue && GetRelatedCompany(item) == null)
                {
                    // The contact is skipped in this run and rechecked on the next one, once its
                    // company may exist.
                    Logger.LogDebug("Contact would not be updated until related company exists in jalsaRen");
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Sets the required Name to the default text, then fills the company part either from the
        /// related company or with blanks for every company mapping.
        /// </summary>
        protected override DataPack CreateNewPohodaItemForImport(OutlookItem outlookItem)
        {
            var pohodaItem = base.CreateNewPohodaItemForImport(outlookItem);

            var header = pohodaItem.DataPackItem.AddressBook.AddressbookHeader;
            header.Identity.Address.Name = settingsProvider.DefaultTextForRequiredFields;

            // A fresh companies object is built on every call, so its mappings and settings come
            // from the same providers as this object.
            var companiesSynchronizerObject = new CompaniesSynchronizationObject(settingsProvider, dataProvider);
            var relatedCompany = GetRelatedCompany(outlookItem);
            if (relatedCompany != null)
            {
                // ImportIntoContactItem checks initialization, so Initialize must come first.
                companiesSynchronizerObject.Initialize();
                companiesSynchronizerObject.ImportIntoContactItem(pohodaItem, relatedCompany);
            }
            else
            {
                // Uses the mapping items of the companies object, so company fields a previous
                // export may have set are cleared in this pack.
                var mappingItems = GetMappingItems(companiesSynchronizerObject.Name);

                foreach (var mapping in mappingItems)
                {
                    var pohodaDataColumn = pohodaSynchronizationFields[mapping.MappedField];
                    // Example: a string column gets "", and an integer column gets the type's
                    // default from GetDefaultValue.
                    object value = pohodaDataColumn.DataType == typeof(string)
                                 ? string.Empty
                                 : pohodaDataColumn.DataType.GetDefaultValue();

                    try
                    {
                        switch (mapping.MappedField)
                        {
                            // These two fields are written directly because this class's
                            // SetPohodaFieldValueInternal ignores both names.
                            case PohodaSynchronizationConstants.PohodaFieldNames.CompanyName_Identity_Address:
                            case PohodaSynchronizationConstants.PohodaFieldNames.BindedContact_Company:
                                pohodaItem.DataPackItem.AddressBook.AddressbookHeader.Identity.Address.Company = string.Empty;
                                break;

                            default:
                                // No source item is passed, since the blank values do not come
                                // from any jalsaRen item.
                                SetPohodaFieldValue(pohodaItem,
                                                    null,
                                                    mapping.MappedField,
                                                    value,
                                                    skipCustomParameters: true);
                                break;
                        }
                    }
                    catch (Exception ex)
                    {
                        // The failure is reported with the field and value and then rethrown,
                        // aborting the export.
                        OnSetPohodaFieldValueFailed(mapping.MappedField, value, ex);
                        throw;
                    }
                }
            }

            return pohodaItem;
        }

        /// <summary>
        /// Returns only a company bound to exactly the contact's Pohoda ID, or null when the
        /// contact has none.
        /// </summary>
        private OutlookItem GetBoundCompany(OutlookItem contact)
        {
            var pohodaId = contact?.GetInteger(PohodaSynchronizationSystemFields.Server_PohodaId);
            if (!pohodaId.HasValue)
                return null;

            return SynchronizationHelper.GetItemByPohodaId(itemStore, FolderNameConstants.Companies, pohodaId.Value);
        }

        /// <summary>
        /// Gets the company which is connected to the specified contact: either the company with the same Pohoda ID
        /// or the company related to the contact using relationship.
        /// </summary>
        /// <param name="contact">The contact.</param>
        /// <returns></returns>
        private OutlookItem GetRelatedCompany(OutlookItem contact)
        {
            // A company sharing the contact's Pohoda ID takes precedence over one linked by
            // relation.
            var boundCompany = GetBoundCompany(contact);
            if (boundCompany != null)
                return boundCompany;

            // Falls back to the single item related through the COMPANY relation type; this may be
            // null.
            return relationsManager.GetSingleRelatedItem(contact.ItemGuid, jalsaRen.Core.Constants.RelationTypes.COMPANY);
        }

        protected override void OnAfterSuccessfulImport(PohodaImportResponse response)
        {
            // The base handling runs first; the response is then expected to carry a Pohoda ID,
            // which is read without a check.
            base.OnAfterSuccessfulImport(response);
            UpdatePohodaAdReference(response.GetItemIdentificator(), response.PohodaID.Value);
        }

        /// <summary>
        /// Updates Pohoda RefAD reference. Contact should have appropriate company as with Pohoda synchronization identifier.
        /// In case that such company exists in jalsaRen, just RefAD of Pohoda contact is set to specified identifier.
        /// </summary>
        /// <param name="contactIdentificator">The contact identificator.</param>
        /// <param name="pohodaId">The Pohoda contact ID.</param>
        private void UpdatePohodaAdReference(IItemIdentificator contactIdentificator, int pohodaId)
        {
            // A jalsaRen company bound to the same Pohoda ID means the record serves as both
            // company and contact, so no RefAD link is written.
            if (SynchronizationHelper.ItemExists(itemStore, FolderNameConstants.Companies, pohodaId))
                return;

            // Only a related company that is already synchronized, meaning it has a Pohoda ID, can
            // be referenced.
            var company = relationsManager.GetSingleRelatedItem(contactIdentificator.ItemGuid, jalsaRen.Core.Constants.RelationTypes.COMPANY);
            var boundCompanyPohodaId = company?.GetInteger(PohodaSynchronizationSystemFields.Server_PohodaId);
            if (!boundCompanyPohodaId.HasValue)
                return;

            // Example: contact 15 with current RefAD 7 and related company 7 returns here without
            // writing.
            int? currentRefAdValue = dataProvider.GetPohodaRefAd(SynchronizationObject.Contacts, pohodaId);
            if (currentRefAdValue.HasValue && currentRefAdValue.Value == boundCompanyPohodaId.Value)
                return;

            // Prevents a record from referencing itself as its own parent.
            if (boundCompanyPohodaId == pohodaId)
                return;

            Logger.LogDebug(string.Format("Creating reference between Contact with ID = {0} and Company with ID = {1}", pohodaId, boundCompanyPohodaId));

            // Pohoda rejecting the update is turned into an InvalidOperationException.
            if (!dataProvider.SetPohodaRefAd(SynchronizationObject.Contacts, pohodaId, boundCompanyPohodaId))
                throw new InvalidOperationException(string.Format("Unable to update RefAD for item with ID = '{0}'", pohodaId));
        }

        protected override void SetPohodaFieldValueInternal(DataPack dataPack, OutlookItem outlookItem, string fieldName, object value)
        {
            // The address book is taken once here, because the RefAD branch may write its Company
            // text.
            var addressBook = dataPack.DataPackItem.AddressBook;

            switch (fieldName)
            {
                // Firma from contact is binded to company to point identity address name from company
                case PohodaSynchronizationConstants.PohodaFieldNames.BindedContact_Company:
                // Ignored here because company name data comes from the related company via
                // ImportIntoContactItem.
                case PohodaSynchronizationConstants.PohodaFieldNames.CompanyName_Identity_Address:
                    break;

                // RefAD holds either text or a reference. Text equal to the contact's Company
                // column is written as the address company, which marks the parent as given
                // textually.
                case PohodaSynchronizationConstants.PohodaFieldNames.RefAD:
                    bool pohodaCompanyWritten = false;
                    // Example: value "Acme" and Company "Acme" writes "Acme"; value "Acme" and
                    // Company "Beta" writes nothing.
                    if (value is string && !string.IsNullOrEmpty(value as string) &&
                        string.Equals(outlookItem.GetString(Contact.ColumnsNames.Company), value as string))
                    {
                        pohodaCompanyWritten = true;

                        // Parent company (RefAD) was provided textually, so we should use textual value
                        addressBook.AddressbookHeader.Identity.Address.Company = value as string;
                    }

                    // When the value is null or the parent was written as text, an existing
                    // numeric RefAD is cleared in Pohoda. This applies only to contacts that
                    // already have a Pohoda ID.
                    if (value == null || pohodaCompanyWritten)
                    {
                        var pohodaId = outlookItem.GetInteger(PohodaSynchronizationSystemFields.Server_PohodaId);
                        if (pohodaId.HasValue)
                        {
                            var refAd = dataProvider.GetPohodaRefAd(SynchronizationObject.Contacts, pohodaId.Value);
                            if (refAd.HasValue)
                                dataProvider.SetPohodaRefAd(SynchronizationObject.Contacts, pohodaId.Value, null);
                        }
                    }

                    break;

                default:
                    // All other fields use the base implementation.
                    base.SetPohodaFieldValueInternal(dataPack, outlookItem, fieldName, value);
                    break;
            }
        }
    }
}
