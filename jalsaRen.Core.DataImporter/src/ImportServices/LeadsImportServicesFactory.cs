/*
 * Assembles the importer for the Leads module. It checks the store and the fields provider, then
 * wires a LeadsImportItemsFactory and five field processors (HID, customer, contact person,
 * marketing, users) into an Importer with no preprocessors. CreateImportFieldsProvider supplies
 * the LeadFieldsProvider that CreateImporter later requires.
 */
using jalsaRen.Core.DataImporter.Interfaces;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Interfaces.DataImport;
using jalsaRen.Core.Interfaces.DataImport.Interfaces;
using System;
using ImportProcessors = jalsaRen.Core.DataImporter.ImportProcessors;

namespace jalsaRen.Core.DataImporter.ImportServices
{
    public class LeadsImportServicesFactory : IImportServicesFactory
    {
        public IImporter CreateImporter(IUserLicenseLocalItemStore itemStore, IImportFieldsProvider importFieldsProvider, IImportBusinessObjectFactory importBusinessObjectFactory, IProgressReporter progressReporter)
        {
            if (itemStore == null)
            {
                throw new ArgumentNullException("itemStore");
            }

            // Any provider other than a LeadFieldsProvider, null included, raises
            // ArgumentException before anything is built.
            var leadFieldsProvider = importFieldsProvider as LeadFieldsProvider;
            if (leadFieldsProvider == null)
            {
                throw new ArgumentException("Invalid argument type", "ImportFieldsProvider");
            }

            IImportItemProcessor[] responseItemProcessors = new IImportItemProcessor[]
            {
                new ImportProcessors.HidFieldProcessor(itemStore, leadFieldsProvider),
                new ImportProcessors.CustomerFieldProcessor(itemStore, leadFieldsProvider),
                new ImportProcessors.ContactPersonFieldProcessor(itemStore, leadFieldsProvider),
                new ImportProcessors.MarketingFieldProcessor(itemStore, leadFieldsProvider),
                new ImportProcessors.UsersFieldProcessor(itemStore, leadFieldsProvider)
            };

            // Null is passed for the preprocessors, and the same provider instance goes to the
            // importer, the items factory and every processor.
            return new Importer(itemStore, progressReporter, leadFieldsProvider, new LeadsImportItemsFactory(itemStore, leadFieldsProvider, importBusinessObjectFactory), null, responseItemProcessors);
        }

        public IImportFieldsProvider CreateImportFieldsProvider(IUserLicenseLocalItemStore itemStore)
        {
            return new LeadFieldsProvider(itemStore);
        }
    }
}
