/*
 * Creates the goods importer by combining the goods fields provider, the goods item factory and
 * two goods row processors around one item store.
 */
namespace jalsaRen.Core.DataImporter.ImportServices
{
    using DataImporter.ImportProcessors;
    using System;
    using DataImporter.Interfaces;
    using Core.Interfaces;
    using Core.Interfaces.DataImport;
    using Core.Interfaces.DataImport.Interfaces;

    public class GoodsImportServicesFactory : IImportServicesFactory
    {
        /// <summary>
        /// A null item store, or a fields provider other than GoodsFieldsProvider, is rejected
        /// before anything is built.
        /// </summary>
        public IImporter CreateImporter(IUserLicenseLocalItemStore itemStore, IImportFieldsProvider importFieldsProvider, IImportBusinessObjectFactory importBusinessObjectFactory, IProgressReporter progressReporter)
        {
            if (itemStore == null)
            {
                throw new ArgumentNullException(nameof(itemStore));
            }

            if (!(importFieldsProvider is GoodsFieldsProvider goodsFieldsProvider))
            {
                throw new ArgumentException("Invalid argument type", "ImportFieldsProvider");
            }

            // FillStructureProcessor comes before SuperiorGoodFieldProcessor in the list given to
            // the importer.
            var processors = new IImportItemProcessor[]
            {
                new FillStructureProcessor(itemStore, goodsFieldsProvider),
                new SuperiorGoodFieldProcessor(itemStore, goodsFieldsProvider)
            };

            return new Importer(
                itemStore,
                progressReporter,
                goodsFieldsProvider,
                new GoodsImportItemsFactory(itemStore, goodsFieldsProvider, importBusinessObjectFactory),
                null,
                processors);
        }

        /// <summary>
        /// Returns a fresh GoodsFieldsProvider, the only provider type CreateImporter accepts.
        /// </summary>
        public IImportFieldsProvider CreateImportFieldsProvider(IUserLicenseLocalItemStore itemStore)
        {
            return new GoodsFieldsProvider(itemStore);
        }
    }
}
