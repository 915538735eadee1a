/*
 * Assembles the project import pipeline. CreateImporter checks its arguments, requires a
 * ProjectsFieldsProvider such as the one CreateImportFieldsProvider returns, builds the project
 * items factory and hands it with the ordered processor list to Importer. The items factory and
 * every processor share the same item store and fields provider.
 */
using jalsaRen.Core.DataImporter.Interfaces;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Interfaces.DataImport;
using jalsaRen.Core.Interfaces.DataImport.Interfaces;
using System;
using ImportProcessors = jalsaRen.Core.DataImporter.ImportProcessors;

namespace jalsaRen.Core.DataImporter.ImportServices
{
    /// <summary>
    /// Builds the project importer with no preprocessors.
    /// </summary>
    public class ProjectsImportServicesFactory: IImportServicesFactory
    {
        public IImporter CreateImporter(IUserLicenseLocalItemStore itemStore, IImportFieldsProvider importFieldsProvider, IImportBusinessObjectFactory importBusinessObjectFactory, IProgressReporter progressReporter)
        {
            // A null store fails first, before the provider type is checked.
            if (itemStore == null)
            {
                throw new ArgumentNullException("itemStore");
            }

            // The as cast gives null both for a provider of another type and for a null argument,
            // so either case throws below.
            var projectsFieldsProvider = importFieldsProvider as ProjectsFieldsProvider;
            if (projectsFieldsProvider == null)
            {
                throw new ArgumentException("Invalid argument type", "ImportFieldsProvider");
            }

            var projectsImportItemsFactory = new ProjectsImportItemsFactory(itemStore, projectsFieldsProvider, importBusinessObjectFactory);

            // The processors are listed in the order the importer is given them. HID and the
            // file-as value come before relations, the hierarchy, team and supervisor, and the
            // calculated fields come last.
            IImportItemProcessor[] responseItemProcessors = new IImportItemProcessor[]
            {
                new ImportProcessors.HidFieldProcessor(itemStore, projectsFieldsProvider),
                new ImportProcessors.FillFileAsProcessor(itemStore, projectsFieldsProvider),
                new ImportProcessors.ContactPersonFieldProcessor(itemStore, projectsFieldsProvider),
                new ImportProcessors.CreateRelationsToCompaniesProcessor(itemStore, projectsFieldsProvider.GetCustomerField()),
                new ImportProcessors.SuperiorProjectFieldProcessor(itemStore, projectsFieldsProvider),
                new ImportProcessors.TeamFieldProcessor(itemStore, projectsFieldsProvider),
                new ImportProcessors.SupervisorFieldProcessor(itemStore, projectsFieldsProvider),
                new ImportProcessors.ProjectCalculatedFieldsProcessor(itemStore, projectsFieldsProvider),
            };

            // The null fifth argument means no preprocessing step. The relations processor is the
            // one processor that gets only the customer field rather than the whole provider.
            return new Importer(itemStore, progressReporter, projectsFieldsProvider, projectsImportItemsFactory, null, responseItemProcessors);
        }

        /// <summary>
        /// Each call creates a new provider bound to the given store, which is the type
        /// CreateImporter requires.
        /// </summary>
        public IImportFieldsProvider CreateImportFieldsProvider(IUserLicenseLocalItemStore itemStore)
        {
            return new ProjectsFieldsProvider(itemStore);
        }
    }
}
