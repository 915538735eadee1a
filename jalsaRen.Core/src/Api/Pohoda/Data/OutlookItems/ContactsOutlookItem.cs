/*
 * Adapts a contact record to Pohoda synchronization. It adds mappings for the owning company,
 * groups, three address countries, and name prefix and suffix. Duplicates are detected by primary
 * e-mail and reported the same way as companies. When the item is not being imported from Pohoda
 * and field processing is not suspended, SetFieldValue intercepts two fields: FileAs is parsed
 * into name parts and recomposed, and Company may be replaced by a Pohoda company id. Before
 * saving, the company relation is always created once the base check passes.
 */
using jalsaRen.Core.Api.Pohoda.Enumerations;
using jalsaRen.Core.Api.Pohoda.Helpers;
using jalsaRen.Core.Api.Pohoda.Interfaces;
using jalsaRen.Core.Data;
using jalsaRen.Core.Data.Helpers;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace jalsaRen.Core.Api.Pohoda.Data.OutlookItems
{
    internal class ContactsOutlookItem : CompaniesAndContactsOutlookItemBase
    {
        /// <summary>
        /// Company is either plain text or a relation to Companies through COMPANY, matched on
        /// Server_PohodaId. PrefixEn and SuffixEn map by value and create missing enumeration
        /// values, while the country fields become null when no match exists.
        /// </summary>
        private readonly Dictionary<string, ISynchronizationField> synchronizationFields = new Dictionary<string, ISynchronizationField>()
        {
            { "Company", new SynchronizationFields.StringOrRelationField("Company", "Companies", "COMPANY", "Server_PohodaId") },
            { "Groups", new SynchronizationFields.RelationField("Groups", "Groups", "GROUP", "GroupName", ReferencedValueMissingHandlingType.CreateNewValue, ",") },
            { "BusinessAddressCountryEn", new SynchronizationFields.EnumerationField("BusinessAddressCountryEn", "CountryCode", ReferencedValueMissingHandlingType.AssignNullValue) },
            { "HomeAddressCountryEn", new SynchronizationFields.EnumerationField("HomeAddressCountryEn", "CountryCode", ReferencedValueMissingHandlingType.AssignNullValue) },
            { "OtherAddressCountryEn", new SynchronizationFields.EnumerationField("OtherAddressCountryEn", "CountryCode", ReferencedValueMissingHandlingType.AssignNullValue) },
            { "PrefixEn", new SynchronizationFields.EnumerationField("PrefixEn", "PrefixType", EnumerationMappingType.ByValue, ReferencedValueMissingHandlingType.CreateNewValue) },
            { "SuffixEn", new SynchronizationFields.EnumerationField("SuffixEn", "SuffixType", EnumerationMappingType.ByValue, ReferencedValueMissingHandlingType.CreateNewValue) }
        };
        /// <summary>
        /// The Contacts table's phone columns, each turned into its normalized-column name.
        /// Indexing with "Contacts" throws KeyNotFoundException if that key is absent.
        /// </summary>
        private readonly string[] contactIgnoredFields = Enumerable.ToArray(Enumerable.Select(PhoneNumberHelper.GetPhoneColumnsInTables()["Contacts"], x => PhoneNumberHelper.GetNormalizedPhoneNumberColumnName(x)));

        public ContactsOutlookItem(IClientVersionAwareItemStore itemStore, EnumerationsManager enumerationsManager, Guid itemGuid, PohodaLocalization pohodaLocalization, DataRow sourceData) :
            base(itemStore, enumerationsManager, itemGuid, "Contacts", pohodaLocalization, sourceData)
        { }

        public ContactsOutlookItem(IClientVersionAwareItemStore itemStore, EnumerationsManager enumerationsManager, PohodaLocalization pohodaLocalization, DataRow sourceData) :
            base(itemStore, enumerationsManager, "Contacts", pohodaLocalization, sourceData)
        { }

        public ContactsOutlookItem(IClientVersionAwareItemStore itemStore) : base(itemStore, "Contacts")
        { }

        public override Dictionary<string, ISynchronizationField> AdditionalSynchronizationFields => synchronizationFields;

        /// <summary>
        /// A new array is built on every access, with contact phone columns followed by the shared
        /// commonIgnoredFields.
        /// </summary>
        public override string[] IgnoredFields => Enumerable.ToArray(Enumerable.Concat(contactIgnoredFields, commonIgnoredFields));

        /// <summary>
        /// Returns true when no contact with the same primary e-mail exists. Otherwise it logs the
        /// clash, raises OnDuplicityFound and returns false.
        /// </summary>
        internal override bool CheckForDuplicity(DataRow[] pohodaData)
        {
            ContactsHelper contactsHelper = new ContactsHelper(itemStore);
            string primaryEmailAddress;
            Guid? originatingItemGuid;
            if (!contactsHelper.IsContactDuplicate(this, out primaryEmailAddress, out originatingItemGuid))
            {
                return true;
            }

            Logger.LogWarning("Contact with e-mail " + primaryEmailAddress +
                " already exists in the system and cannot be imported due to duplicity check.");

            string message = string.Format(GetResourceString("PohodaSynchronizationDuplicatedContact"), primaryEmailAddress);
            // The conflicted field is always reported as "Email", whichever e-mail field the
            // helper matched.
            OnDuplicityFound(message, "Email", primaryEmailAddress);

            return false;
        }

        public override void SetFieldValue(string fieldName, Type itemType = null, object itemValue = null)
        {
            // During a Pohoda import, or while processing is suspended, every field goes straight
            // to the base.
            if (!suspendSynchronizationFieldsProcessing && !importFromPohoda)
            {
                switch (fieldName)
                {
                    case "FileAs":
                        // It returns early because SetFileAs writes FileAs itself through
                        // base.SetFieldValue, which keeps this override from running again.
                        SetFileAs(itemValue);
                        return;

                    case "Company":
                        // The item's own Server_PohodaId is read. If a Companies item with that id
                        // exists, the id replaces the incoming value. Otherwise the incoming value
                        // passes through unchanged.
                        int? sourceCompanyId = this.GetInteger("Server_PohodaId");
                        if (sourceCompanyId != null && SynchronizationHelper.ItemExists(itemStore, "Companies", sourceCompanyId.Value))
                        {
                            itemValue = sourceCompanyId.Value;
                        }
                        break;
                }
            }

            base.SetFieldValue(fieldName, itemType, itemValue);
        }

        internal override bool OnBeforeSaveChangesToItemStore()
        {
            if (!base.OnBeforeSaveChangesToItemStore())
            {
                return false;
            }

            // Unlike companies, the relation is created on every successful save, with no setting
            // checked.
            CreateCompanyRelationToContact();
           
            return true;
        }

        /// <summary>
        /// The raw FileAs text is split by the Pohoda name parser into first, middle and last
        /// names, prefix and suffix. The stored FileAs becomes the name composed from those parts,
        /// not the raw input.
        /// </summary>
        private void SetFileAs(object itemValue)
        {
            string fileAs = Convert.ToString(itemValue);
            ContactNameParser parser = new Services.PohodaContactNameParser(globalSettingsManager, fileAs);

            this.SetString("FirstName", parser.FirstName);
            this.SetString("MiddleName", parser.MiddleName);
            this.SetString("LastName", parser.LastName);

            // An empty prefix leaves the existing prefix untouched. A non-empty one is written
            // twice: through the base setter on the PrefixEn enumeration field and as the plain
            // Prefix string.
            if (!string.IsNullOrEmpty(parser.Prefix))
            {
                base.SetFieldValue("PrefixEn", null, parser.Prefix);
                this.SetString("Prefix", parser.Prefix);
            }

            // Suffixes follow the same rule as prefixes, with SuffixEn and Suffix.
            if (!string.IsNullOrEmpty(parser.Suffix))
            {
                base.SetFieldValue("SuffixEn", null, parser.Suffix);
                this.SetString("Suffix", parser.Suffix);
            }

            // Composed only after all the name parts are set, so the full name reflects the parsed
            // values.
            string fullName = NamingStandards.ComposeFullName(ItemStore, this);
            base.SetFieldValue("FileAs", null, fullName);
        }

        /// <summary>
        /// Price change dates are stamped with the local time of synchronization.
        /// </summary>
        protected override DateTime? GetPriceChangedDate(string fieldName)
        {
            return DateTime.Now;
        }
    }
}
