/*
 * Finds and caches the definitions of the contact import fields that contact import code asks for
 * by role: the full name, the name parts, three email addresses and the company links. Each getter
 * matches one internal name exactly through the base GetImportField method and stores the result
 * in its own field. The contacts item factory reads the three email getters together to detect
 * existing contacts. Because only non-null results are kept, a field missing from the store is
 * searched for again each time its getter is called.
 */
namespace jalsaRen.Core.DataImporter.ImportServices
{
    using Core.Interfaces;
    using Core.Interfaces.DataImport;

    /// <summary>
    /// Only the typed getters are added here; the lookup of field definitions itself comes from
    /// ImportFieldsProvider.
    /// </summary>
    public class ContactFieldsProvider : ImportFieldsProvider, IImportFieldsProvider
    {
        /// <summary>
        /// There is one cached definition per getter, and each stays null until a lookup finds its
        /// field.
        /// </summary>
        private IImportFieldDefinition fullNameColumnDefinition;
        private IImportFieldDefinition prefixColumnDefinition;
        private IImportFieldDefinition firstNameColumnDefinition;
        private IImportFieldDefinition middleNameColumnDefinition;
        private IImportFieldDefinition lastNameColumnDefinition;
        private IImportFieldDefinition suffixColumnDefinition;
        private IImportFieldDefinition email1AddressColumnDefinition;
        private IImportFieldDefinition email2AddressColumnDefinition;
        private IImportFieldDefinition email3AddressColumnDefinition;
        private IImportFieldDefinition companyColumnDefinition;
        private IImportFieldDefinition companiesColumnDefinition;

        public ContactFieldsProvider(IUserLicenseLocalItemStore itemStore)
            : base(itemStore, "Contacts")
        {
        }

        /// <summary>
        /// The full name role maps to the field whose internal name is FileAs, not to one named
        /// FullName.
        /// </summary>
        public IImportFieldDefinition GetFullNameColumn()
        {
            return this.fullNameColumnDefinition ?? (this.fullNameColumnDefinition = this.GetImportField((x) => x.InternalName.Equals("FileAs")));
        }

        /// <summary>
        /// The prefix role uses the internal name PrefixEn.
        /// </summary>
        public IImportFieldDefinition GetPrefixColumn()
        {
            return this.prefixColumnDefinition ?? (this.prefixColumnDefinition = this.GetImportField((x) => x.InternalName.Equals("PrefixEn")));
        }

        public IImportFieldDefinition GetFirstNameColumn()
        {
            return this.firstNameColumnDefinition ?? (this.firstNameColumnDefinition = this.GetImportField((x) => x.InternalName.Equals("FirstName")));
        }

        public IImportFieldDefinition GetMiddleNameColumn()
        {
            return this.middleNameColumnDefinition ?? (this.middleNameColumnDefinition = this.GetImportField((x) => x.InternalName.Equals("MiddleName")));
        }

        public IImportFieldDefinition GetLastNameColumn()
        {
            return this.lastNameColumnDefinition ?? (this.lastNameColumnDefinition = this.GetImportField((x) => x.InternalName.Equals("LastName")));
        }

        /// <summary>
        /// The suffix role uses the internal name SuffixEn.
        /// </summary>
        public IImportFieldDefinition GetSuffixColumn()
        {
            return this.suffixColumnDefinition ?? (this.suffixColumnDefinition = this.GetImportField((x) => x.InternalName.Equals("SuffixEn")));
        }

        /// <summary>
        /// The three email getters are read together by the contacts item factory, which looks for
        /// an existing contact by any of its addresses.
        /// </summary>
        public IImportFieldDefinition GetEmail1AddressColumn()
        {
            return this.email1AddressColumnDefinition ?? (this.email1AddressColumnDefinition = this.GetImportField((x) => x.InternalName.Equals("Email1Address")));
        }

        public IImportFieldDefinition GetEmail2AddressColumn()
        {
            return this.email2AddressColumnDefinition ?? (this.email2AddressColumnDefinition = this.GetImportField((x) => x.InternalName.Equals("Email2Address")));
        }

        public IImportFieldDefinition GetEmail3AddressColumn()
        {
            return this.email3AddressColumnDefinition ?? (this.email3AddressColumnDefinition = this.GetImportField((x) => x.InternalName.Equals("Email3Address")));
        }

        /// <summary>
        /// Company and Companies are two separate fields, each with its own internal name and
        /// cached definition.
        /// </summary>
        public IImportFieldDefinition GetCompanyColumn()
        {
            return this.companyColumnDefinition ?? (this.companyColumnDefinition = this.GetImportField((x) => x.InternalName.Equals("Company")));
        }

        /// <summary>
        /// A Companies field can be found while Company is absent, or the reverse, since each is
        /// looked up on its own.
        /// </summary>
        public IImportFieldDefinition GetCompaniesColumn()
        {
            return this.companiesColumnDefinition ?? (this.companiesColumnDefinition = this.GetImportField((x) => x.InternalName.Equals("Companies")));
        }
    }
}
