/*
 * Decides whether an imported contact row matches a stored contact, so the import updates that
 * contact instead of adding a duplicate. After the base lookup, it continues only when contact
 * duplicity checking is enabled and the licence does not restrict the CompaniesListGeneralTab
 * functionality. It then searches each mapped email column of the row against all three stored
 * email fields. The first address that finds exactly one contact decides the match, and an address
 * that finds several stops the import with an exception.
 */
namespace jalsaRen.Core.DataImporter.ImportServices
{
    using System;
    using System.Data;
    using Data;
    using Extensions;
    using Core.Data;
    using Core.Extensions;
    using Core.Interfaces;
    using Core.Interfaces.DataImport;
    using Core.Interfaces.DataImport.Interfaces;

    public class ContactsImportItemsFactory : ImportItemsFactory
    {
        private readonly ContactFieldsProvider fieldsProvider;

        public ContactsImportItemsFactory(IUserLicenseLocalItemStore itemStore, ContactFieldsProvider contactFieldsProvider,
             IImportBusinessObjectFactory importBusinessObjectFactory) 
            : base(itemStore, "Contacts", importBusinessObjectFactory)
        {
            this.fieldsProvider = contactFieldsProvider;
        }

        protected override Guid? GetExistingItemIdentificator(DataRow dataRow, IImportFieldsProvider importFieldsProvider)
        {
            var itemIdentifier = base.GetExistingItemIdentificator(dataRow, importFieldsProvider);
            if (itemIdentifier.HasValue)
            {
                return itemIdentifier;
            }

            // A new GlobalSettingsManager is built on each call to read whether contact duplicity
            // checking is on.
            if (!new GlobalSettingsManager(itemStore).IsContactDuplicityCheckEnabled)
            {
                return null;
            }

            if (this.itemStore.UserLicenseHelper.IsFunctionalityRestrictedByLoadedLicense(Licence.Enumerations.Functionality.CompaniesListGeneralTab))
            {
                return null;
            }

            var definitions = new[]
            {
                this.fieldsProvider.GetEmail1AddressColumn(),
                this.fieldsProvider.GetEmail2AddressColumn(),
                this.fieldsProvider.GetEmail3AddressColumn()
            };

            // Columns are tried in the order Email1, Email2, Email3, and an unmapped or absent
            // column is skipped. A later address is searched only if the earlier ones found
            // nothing.
            foreach (var definition in definitions)
            {
                if (definition == null || definition.MappedExcelField == null || !dataRow.Table.Columns.Contains(definition.MappedExcelField))
                {
                    continue;
                }

                // DBNull converts to an empty string and whitespace is trimmed, so blank cells
                // reach the empty check and are rejected there.
                var emailAddress = Convert.ToString(dataRow[definition.MappedExcelField] ?? string.Empty).Trim();
                if (this.TryGetExistingItemIdentificator(emailAddress, out itemIdentifier))
                {
                    return itemIdentifier;
                }
            }

            return null;
        }

        private bool TryGetExistingItemIdentificator(string email, out Guid? itemIdentificator)
        {
            itemIdentificator = null;
            if (string.IsNullOrEmpty(email))
            {
                return false;
            }

            // One address is compared with all three stored email fields, so a row's Email1 cell
            // matches a contact that holds the same address as its Email3.
            var condition = "[Email1Address] = @EmailAddress OR [Email2Address] = @EmailAddress OR [Email3Address] = @EmailAddress";
            var queryParameters = new[]
            {
                new DbQueryParameter("@EmailAddress", email)
            };

            var itemIdentificators = this.itemStore.SearchItemsIdentifiers(condition, "Contacts", queryParameters);
            if (itemIdentificators.IsEmpty())
            {
                return false;
            }

            // Two contacts sharing one address cannot be told apart, so the import throws.
            if (itemIdentificators.Length > 1)
            {
                throw new InvalidOperationException("There should be only one contact with the same email '" + email + "'");
            }

            itemIdentificator = itemIdentificators[0].ItemGuid;
            return true;
        }
    }
}
