/*
 * Finds and caches the journal import field definitions for event start and end, superior item,
 * company, contact and marketing. Because it also implements the contact person and marketing
 * provider interfaces, code written against those interfaces can use this journal provider.
 */
namespace jalsaRen.Core.DataImporter.ImportServices
{
    using Core.Interfaces;
    using Core.Interfaces.DataImport;

    /// <summary>
    /// Besides the base provider, this class is usable wherever an IContactPersonFieldsProvider or
    /// an IMarketingFieldsProvider is expected.
    /// </summary>
    public class JournalFieldsProvider : ImportFieldsProvider, DataImporter.Interfaces.IContactPersonFieldsProvider, DataImporter.Interfaces.IMarketingFieldsProvider
    {
        /// <summary>
        /// Each field is set by the first lookup in its getter that returns a definition. A null
        /// result is not stored, so later calls search again.
        /// </summary>
        private IImportFieldDefinition eventStartField;
        private IImportFieldDefinition eventEndField;
        private IImportFieldDefinition superiorItemField;
        private IImportFieldDefinition companyField;
        private IImportFieldDefinition contactField;
        private IImportFieldDefinition marketingField;

        public JournalFieldsProvider(IUserLicenseLocalItemStore itemStore) : base(itemStore, "Journal")
        {
        }

        public IImportFieldDefinition GetEventStartField()
        {
            return eventStartField ?? (eventStartField = GetImportField(x => x.InternalName.Equals("EventStart")));
        }

        public IImportFieldDefinition GetEventEndField()
        {
            return eventEndField ?? (eventEndField = GetImportField(x => x.InternalName.Equals("EventEnd")));
        }

        public IImportFieldDefinition GetSuperiorItemField()
        {
            return superiorItemField ?? (superiorItemField = GetImportField(x => x.InternalName.Equals("SuperiorItem")));
        }

        public IImportFieldDefinition GetCompanyField()
        {
            return companyField ?? (companyField = GetImportField(x => x.InternalName.Equals("Company")));
        }

        /// <summary>
        /// The contact person role maps to the field whose internal name is Contact, and its cache
        /// field is named contactField.
        /// </summary>
        public IImportFieldDefinition GetContactPersonField()
        {
            return contactField ?? (contactField = GetImportField(x => x.InternalName.Equals("Contact")));
        }

        /// <summary>
        /// The marketing role maps to the field whose internal name is Marketing.
        /// </summary>
        public IImportFieldDefinition GetMarketingField()
        {
            return marketingField ?? (marketingField = GetImportField(x => x.InternalName.Equals("Marketing")));
        }
    }
}
