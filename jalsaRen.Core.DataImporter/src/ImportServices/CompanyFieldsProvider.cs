/*
 * Looks up, and keeps for reuse, the definitions of the company import fields whose internal names
 * are IdentificationNumber, VatNumber, CompanyName and ID.
 */
namespace jalsaRen.Core.DataImporter.ImportServices
{
    using Core.Interfaces;
    using Core.Interfaces.DataImport;

    public class CompanyFieldsProvider : ImportFieldsProvider
    {
        /// <summary>
        /// Each field is filled by the first call to its getter. A null lookup result is not
        /// stored, so the search runs again on the next call.
        /// </summary>
        private IImportFieldDefinition identificationNumberColumnDefinition;
        private IImportFieldDefinition vatNumberColumnDefinition;
        private IImportFieldDefinition companyNameColumnDefinition;
        private IImportFieldDefinition idColumnDefinition;


        public CompanyFieldsProvider(IUserLicenseLocalItemStore itemStore) 
            : base(itemStore, "Companies")
        {
        }

        public IImportFieldDefinition GetIdentificationNumberColumn()
        {
            // The internal name is matched with an exact, case-sensitive string comparison.
            return this.identificationNumberColumnDefinition ?? (this.identificationNumberColumnDefinition = this.GetImportField((x) => x.InternalName.Equals("IdentificationNumber")));
        }

        public IImportFieldDefinition GetVatNumberColumn()
        {
            return this.vatNumberColumnDefinition ?? (this.vatNumberColumnDefinition = this.GetImportField((x) => x.InternalName.Equals("VatNumber")));
        }

        public IImportFieldDefinition GetCompanyNameColumn()
        {
            return this.companyNameColumnDefinition ?? (this.companyNameColumnDefinition = this.GetImportField((x) => x.InternalName.Equals("CompanyName")));
        }

        /// <summary>
        /// The companies item factory uses this field to match rows to stored companies by their
        /// numeric ID.
        /// </summary>
        public IImportFieldDefinition GetIdColumn()
        {
            return this.idColumnDefinition ?? (this.idColumnDefinition = this.GetImportField((x) => x.InternalName.Equals("ID")));
        }
    }
}
