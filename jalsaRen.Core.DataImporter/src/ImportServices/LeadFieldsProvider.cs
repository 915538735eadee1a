/*
 * Looks up the Leads module's import field definitions by internal name and caches each one after
 * its first successful lookup. It serves the HID, contact person and marketing provider interfaces
 * as well as the customer and users fields.
 */
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Interfaces.DataImport;
using System;
using Interfaces = jalsaRen.Core.DataImporter.Interfaces;

namespace jalsaRen.Core.DataImporter.ImportServices
{
    public class LeadFieldsProvider: ImportFieldsProvider, Interfaces.IHIDFieldsProvider, Interfaces.IContactPersonFieldsProvider, Interfaces.IMarketingFieldsProvider
    {
        /// <summary>
        /// These are lazy caches; a lookup that returns null is not stored, so a missing field is
        /// searched again on every call.
        /// </summary>
        private IImportFieldDefinition customerColumnDefinition;
        private IImportFieldDefinition contactPersonColumnDefinition;
        private IImportFieldDefinition marketingColumnDefinition;
        private IImportFieldDefinition idColumnDefinition;
        private IImportFieldDefinition usersColumnDefinition;

        public LeadFieldsProvider(IUserLicenseLocalItemStore itemStore)
            : base(itemStore, "Leads")
        {
        }

        public IImportFieldDefinition GetCustomerField()
        {
            // The name match is ordinal and case-sensitive, so an InternalName of "customer" would
            // not match.
            return customerColumnDefinition ?? (customerColumnDefinition = GetImportField(x => x.InternalName.Equals("Customer")));
        }

        public IImportFieldDefinition GetContactPersonField()
        {
            return contactPersonColumnDefinition ?? (contactPersonColumnDefinition = GetImportField(x => x.InternalName.Equals("ContactPerson")));
        }

        public IImportFieldDefinition GetMarketingField()
        {
            return marketingColumnDefinition ?? (marketingColumnDefinition = GetImportField(x => x.InternalName.Equals("Marketing")));
        }

        public IImportFieldDefinition GetHidField()
        {
            return idColumnDefinition ?? (idColumnDefinition = GetImportField(x => x.InternalName.Equals("HID")));
        }

        public IImportFieldDefinition GetUsersField()
        {
            return usersColumnDefinition ?? (usersColumnDefinition = GetImportField(x => x.InternalName.Equals("Users")));
        }
    }
}
