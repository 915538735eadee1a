/*
 * Builds the company importer by wiring the company fields provider, the company item factory and
 * the company row processors around one item store.
 */
namespace jalsaRen.Core.DataImporter.ImportServices
{
    using System;
    using DataImporter.ImportProcessors;
    using DataImporter.Interfaces;
    using Core.Interfaces;
    using Core.Interfaces.DataImport;
    using Core.Interfaces.DataImport.Interfaces;

    public class CompaniesImportServicesFactory : IImportServicesFactory
    {
        /// <summary>
        /// Rejects a null item store and any fields provider that is not a CompanyFieldsProvider,
        /// because the item factory and processors are built on its company-specific getters.
        /// </summary>
        public IImporter CreateImporter(IUserLicenseLocalItemStore itemStore, IImportFieldsProvider importFieldsProvider, IImportBusinessObjectFactory importBusinessObjectFactory, IProgressReporter progressReporter)
        {
            if (itemStore == null)
            {
                throw new ArgumentNullException(nameof(itemStore));
            }
            if (!(importFieldsProvider is CompanyFieldsProvider companyFieldsProvider))
            {
                throw new ArgumentException("Invalid argument type", "ImportFieldsProvider");
            }

            // FillFileAsProcessor and SkipIdColumnProcessor are handed to the importer in this
            // order.
            var processors = new IImportItemProcessor[]
            {
                new FillFileAsProcessor(itemStore, companyFieldsProvider),
                new SkipIdColumnProcessor(itemStore, companyFieldsProvider)
            };

            return new Importer(
                itemStore,
                progressReporter,
                companyFieldsProvider,
                new CompaniesImportItemsFactory(itemStore, companyFieldsProvider, importBusinessObjectFactory),
                null,
                processors);
        }

        /// <summary>
        /// Returns a fresh CompanyFieldsProvider, the only provider type CreateImporter accepts.
        /// </summary>
        public IImportFieldsProvider CreateImportFieldsProvider(IUserLicenseLocalItemStore itemStore)
        {
            return new CompanyFieldsProvider(itemStore);
        }
    }
}
