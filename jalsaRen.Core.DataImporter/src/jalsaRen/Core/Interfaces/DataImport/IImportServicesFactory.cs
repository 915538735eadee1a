using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Interfaces.DataImport.Interfaces;

using JetBrains.Annotations;

namespace jalsaRen.Core.Interfaces.DataImport
{
    /// <summary>
    /// Builds the field provider and the importer for the current user's settings.
    /// </summary>
    public interface IImportServicesFactory
    {
        /// <summary>
        /// Creates  <see cref='IImportFieldsProvider'/> instance based on current user settings
        /// </summary>
        /// <param name="itemStore">Item store object.</param>
        IImportFieldsProvider CreateImportFieldsProvider(IUserLicenseLocalItemStore itemStore);

        /// <summary>
        /// Creates  <see cref='IImporter'/> instance based on current user settings
        /// </summary>
        /// <param name="itemStore">Item store object.</param>
        /// <param name="importFieldsProvider"><see cref="IImportFieldsProvider"/> object.</param>
        /// <param name="progressReporter"><see cref="IProgressReporter"/> object.</param>
        IImporter CreateImporter(
            IUserLicenseLocalItemStore itemStore,
            IImportFieldsProvider importFieldsProvider,
            IImportBusinessObjectFactory importBusinessObjectFactory,
            IProgressReporter progressReporter);
    }
}
