/*
 * Assembles the importer for the Journal module in one of two modes, chosen by the optional
 * marketing item given at construction. Without that item, MarketingFieldProcessor reads marketing
 * from the data and no preprocessors run. With it, a CheckMarketingIsNotContainedInData
 * preprocessor is added and MarketingFieldFixedProcessor applies the fixed item. In both modes, a
 * handler on the importer turns DataShouldNotContainsMarketingColumnException into a failure
 * result. Callers get the provider from CreateImportFieldsProvider and pass it back to
 * CreateImporter, which accepts only that concrete type.
 */
using jalsaRen.Core.Data;
using jalsaRen.Core.DataImporter.Preprocessors;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Interfaces.DataImport;
using jalsaRen.Core.Interfaces.DataImport.Interfaces;
using System;
using System.Collections.Generic;
using Exceptions = jalsaRen.Core.DataImporter.Exceptions;
using ImportProcessors = jalsaRen.Core.DataImporter.ImportProcessors;
using ImportResults = jalsaRen.Core.DataImporter.ImportResults;
using Interfaces = jalsaRen.Core.DataImporter.Interfaces;

namespace jalsaRen.Core.DataImporter.ImportServices
{
    public class JournalImportServicesFactory : IImportServicesFactory
    {
        /// <summary>
        /// Null selects the mode in which marketing comes from the data; otherwise this item goes
        /// to the fixed processor.
        /// </summary>
        private readonly OutlookItem marketingItem;

        public JournalImportServicesFactory(OutlookItem marketingItem = null)
        {
            this.marketingItem = marketingItem;
        }

        public IImporter CreateImporter(IUserLicenseLocalItemStore itemStore, IImportFieldsProvider importFieldsProvider, IImportBusinessObjectFactory importBusinessObjectFactory, IProgressReporter progressReporter)
        {
            if (itemStore == null)
            {
                throw new ArgumentNullException("itemStore");
            }

            // Only a JournalFieldsProvider is accepted, because the helpers below take that type;
            // anything else, null included, raises ArgumentException.
            var journalFieldsProvider = importFieldsProvider as JournalFieldsProvider;
            if (journalFieldsProvider == null)
            {
                throw new ArgumentException("Invalid argument type", "ImportFieldsProvider");
            }

            var importPreprocessors = GetPreprocessors(journalFieldsProvider);

            var responseItemProcessors = BuildResponseItemProcessors(itemStore, journalFieldsProvider);

            var importer = new Importer(itemStore, progressReporter, importFieldsProvider, new JournalImportItemsFactory(itemStore, importBusinessObjectFactory), importPreprocessors, responseItemProcessors);
            // Only DataShouldNotContainsMarketingColumnException gets a result here; for any other
            // exception the handler leaves the event arguments unchanged.
            importer.CustomProcessImportException += (sender, e) =>
            {
                if (e.Exception is Exceptions.DataShouldNotContainsMarketingColumnException)
                {
                    e.SetResult(new ImportResults.DataShouldNotContainsMarketingColumnFailImportResult());
                }
            };

            return importer;
        }

        public IImportFieldsProvider CreateImportFieldsProvider(IUserLicenseLocalItemStore itemStore)
        {
            return new JournalFieldsProvider(itemStore);
        }

        private IEnumerable<Interfaces.IPreprocessor> GetPreprocessors(JournalFieldsProvider fieldsProvider)
        {
            // When no marketing item is set, Importer receives null rather than an empty sequence.
            return marketingItem == null
                ? null
                : new Interfaces.IPreprocessor[] { new CheckMarketingIsNotContainedInData(fieldsProvider) };
        }

        private IEnumerable<Interfaces.IImportItemProcessor> BuildResponseItemProcessors(IUserLicenseLocalItemStore itemStore, JournalFieldsProvider fieldsProvider)
        {
            // The cast gives the conditional a common type, since the two processor classes
            // differ.
            Interfaces.IImportItemProcessor marketingFieldProcessor = marketingItem == null
                ? (Interfaces.IImportItemProcessor)new ImportProcessors.MarketingFieldProcessor(itemStore, fieldsProvider)
                : new ImportProcessors.MarketingFieldFixedProcessor(itemStore, marketingItem);

            // The processors are listed in a fixed order, and the marketing processor is fourth
            // whichever mode is active.
            return new Interfaces.IImportItemProcessor[]
                {
                    new ImportProcessors.SuperiorItemFieldProcessor(itemStore, fieldsProvider),
                    new ImportProcessors.CreateRelationsToCompaniesProcessor(itemStore, fieldsProvider.GetCompanyField()),
                    new ImportProcessors.ContactFieldProcessor(itemStore, fieldsProvider),
                    marketingFieldProcessor,
                    new ImportProcessors.EventStartFieldProcessor(itemStore, fieldsProvider),
                    new ImportProcessors.EventEndFieldProcessor(itemStore, fieldsProvider)
                };
        }

        /// <summary>
        /// Only fixes the module name passed to the base factory as "Journal".
        /// </summary>
        private class JournalImportItemsFactory : ImportItemsFactory
        {
            public JournalImportItemsFactory(IUserLicenseLocalItemStore itemStore, IImportBusinessObjectFactory importBusinessObjectFactory)
                : base(itemStore, "Journal", importBusinessObjectFactory)
            {
            }
        }
    }
}
