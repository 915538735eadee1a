using System;
using jalsaRen.Core.Constants;
using jalsaRen.Core.Data;
using jalsaRen.Core.DataImporter.Data;
using jalsaRen.Core.DataImporter.Data.ImportItems;
using jalsaRen.Core.DataImporter.Interfaces;
using jalsaRen.Core.GUI.DataImport.ImportItems;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Interfaces.DataImport.Interfaces;

// ReSharper disable once CheckNamespace

namespace jalsaRen.Core.GUI.DataImport
{
    /// <summary>
    /// Factory methods for <see cref="IImportBusinessObject"/>.
    /// </summary>
    public class ImportBusinessObjectFactory : IImportBusinessObjectFactory
    {
        private readonly IUserLicenseLocalItemStore itemStore;

        /// <summary>
        /// Initializes a new instance of the <see cref="ImportBusinessObjectFactory"/> class.
        /// </summary>
        /// <param name="itemStore">Item store used to create businessObject</param>
        public ImportBusinessObjectFactory(IUserLicenseLocalItemStore itemStore)
        {
            // The store is required up front, because every business object created here is bound
            // to it.
            if (itemStore == null)
            {
                throw new ArgumentNullException(nameof(itemStore));
            }

            this.itemStore = itemStore;
        }

        /// <summary>
        /// Gets the <see cref="IImportBusinessObject"/> for importing.
        /// </summary>
        /// <param name="importItemContainer">Container with business object to import.</param>
        /// <param name="folderName">FolderName that represents <paramref name="importItemContainer"/>"/>.</param>
        /// <param name="itemGuid">Guid for item, if not set <see cref="OutlookItem.CreateNewGuid"/> is called.</param>
        /// <returns>Instance of <see cref="IImportBusinessObject"/> created from provided parameters.</returns>
        public IImportBusinessObject GetBusinessObjectForImport(ImportItemContainer importItemContainer, string folderName, Guid? itemGuid = null)
        {
            // A missing GUID gets a new one, so each call without a GUID yields a distinct item.
            if (!itemGuid.HasValue)
            {
                itemGuid = OutlookItem.CreateNewGuid();
            }

            // Companies and Contacts share the general business object; any folder not listed,
            // campaign responses included unless they pass Journal, throws.
            switch (folderName)
            {
                case Tables.Companies:
                case Tables.Contacts:
                    return new GeneralImportBusinessObject(itemGuid.Value, itemStore, importItemContainer);
                case Tables.Goods:
                    return new ImportGoodBusinessObject(itemGuid.Value, itemStore, importItemContainer);
                case Tables.Leads:
                    return new ImportLeadBusinessObject(itemGuid.Value, itemStore, importItemContainer);
                case Tables.Projects:
                    return new ImportProjectBusinessObject(itemGuid.Value, itemStore, importItemContainer);
                case Tables.Journal:
                    return new ImportJournalBusinessObject(itemGuid.Value, itemStore, importItemContainer);
                default:
                    throw new InvalidOperationException($"'{folderName}' is unsupported FolderName");
            }
        }
    }
}
