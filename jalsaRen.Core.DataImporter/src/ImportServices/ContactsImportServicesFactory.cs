/*
 * Assembles the contact importer from the contact fields provider, the contact item factory and
 * three contact row processors, all sharing one item store.
 */
namespace jalsaRen.Core.DataImporter.ImportServices
{
    using System;
    using DataImporter.ImportProcessors;
    using DataImporter.Interfaces;
    using Core.Interfaces;
    using Core.Interfaces.DataImport;
    using Core.Interfaces.DataImport.Interfaces;

    public class ContactsImportServicesFactory : IImportServicesFactory
    {
        /// <summary>
        /// Throws for a null item store and for a fields provider that is not a
        /// ContactFieldsProvider, because the item factory and processors are built on its typed
        /// getters.
        /// </summary>
        public IImporter CreateImporter(IUserLicenseLocalItemStore itemStore, IImportFieldsProvider importFieldsProvider, IImportBusinessObjectFactory importBusinessObjectFactory, IProgressReporter progressReporter)
        {
            if (itemStore == null)
            {
                throw new ArgumentNullException(nameof(itemStore));
            }

            if (!(importFieldsProvider is ContactFieldsProvider contactFieldsProvider))
            {
                throw new ArgumentException("Invalid argument type", "ImportFieldsProvider");
            }

            // FillFullNameProcessor, CompanyFieldProcessor and CreateCompanyRelations are handed
            // to the importer in this order.
            var processors = new IImportItemProcessor[]
            {
                new FillFullNameProcessor(itemStore, contactFieldsProvider),
                new CompanyFieldProcessor(itemStore, contactFieldsProvider),
                new CreateCompanyRelations(itemStore, contactFieldsProvider)
            };

            return new Importer(
                itemStore,
                progressReporter,
                contactFieldsProvider,
                new ContactsImportItemsFactory(itemStore, contactFieldsProvider, importBusinessObjectFactory),
                null,
                processors);
        }

        /// <summary>
        /// Returns a fresh ContactFieldsProvider, the only provider type CreateImporter accepts.
        /// </summary>
        public IImportFieldsProvider CreateImportFieldsProvider(IUserLicenseLocalItemStore itemStore)
        {
            return new ContactFieldsProvider(itemStore);
        }
    }
}
