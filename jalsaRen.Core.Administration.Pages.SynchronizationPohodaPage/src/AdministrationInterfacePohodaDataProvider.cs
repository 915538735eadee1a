/*
 * Supplies Pohoda synchronization data to the administration page by passing every read, import
 * and SQL update on to the management store it was built with. Full-data reads and structure-only
 * reads share one helper, which fetches every Pohoda connection value from the settings provider
 * at the moment of the call. As a result, a value changed on the page between two calls is used by
 * the next call. When the settings provider is postponing changes, the value used may be an
 * unsaved one.
 */
using jalsaRen.Core.Api.Pohoda;
using jalsaRen.Core.Api.Pohoda.Data;
using jalsaRen.Core.Api.Pohoda.Enumerations;
using jalsaRen.Core.Api.Pohoda.Interfaces;
using jalsaRen.Core.Administration.AdministrationPage;
using jalsaRen.Core.Data;
using jalsaRen.Core.Interfaces;
using System;
using System.Data;


namespace jalsaRen.Core.Administration.Pages.SynchronizationPohodaPage
{
    internal class AdministrationInterfacePohodaDataProvider : PohodaSynchronizationDataProviderBase
    {
		/// <summary>
		/// Every Pohoda read, import and update of this provider goes through this store; the
		/// constructor requires it to be non-null.
		/// </summary>
		private readonly jalsaRenWSManagementStore itemStore;


		public AdministrationInterfacePohodaDataProvider(
            AdministrationInterfacePohodaSettingsProvider settingsProvider,
			jalsaRenWSManagementStore itemStore)
            : base(settingsProvider)
		{
			// A null store would otherwise only fail later, at the first data call, so it is
			// rejected here.
			if (itemStore == null)
			{
				throw new ArgumentNullException(nameof(itemStore));
			}

			this.itemStore = itemStore;
		}


        /// <summary>
        /// This method and the structure read below differ only in the structureOnly flag passed to
        /// the shared helper.
        /// </summary>
        protected override DataTable GetDataInternal(SynchronizationObject synchronizationObject)
        {
            return GetPohodaDataForImport(synchronizationObject, structureOnly: false);
        }

        protected override DataTable GetDataSturctureInternal(SynchronizationObject synchronizationObject)
        {
			return GetPohodaDataForImport(synchronizationObject, structureOnly: true);
		}

        protected override PohodaImportResponse[] ImportDataInternal(
            SynchronizationObject synchronizationObject,
            PohodaImportData[] data)
        {
            // The import batch is passed to the store unchanged, and the store's response array is
            // returned as it is.
            return itemStore.ImportDataIntoPohoda(synchronizationObject, data);
        }

        protected override bool UpdateDataInternal(
            SynchronizationObject synchronizationObject,
            string sqlCommand)
        {
            // The SQL text goes to the store as given; no check is made on it here.
            return itemStore.UpdatePohodaData(synchronizationObject, sqlCommand);
        }


        /// <summary>
        /// The settings are read anew on each call rather than cached, so a changed path, login or
        /// timeout takes effect on the next read.
        /// </summary>
        private DataTable GetPohodaDataForImport(
            SynchronizationObject synchronizationObject,
            bool structureOnly)
        {
            return itemStore.GetPohodaDataForImport(synchronizationObject,
                settingsProvider.PohodaExecutablePath,
                settingsProvider.PohodaUserName,
				settingsProvider.PohodaUserPassword,
				settingsProvider.PohodaDatabaseLocation,
				settingsProvider.PohodaDatabaseName,
				settingsProvider.PohodaDatabaseLoginName,
				settingsProvider.PohodaDatabasePassword,
				settingsProvider.CompanyIdentificationNumber,
				settingsProvider.ExecutionTimeout,
                structureOnly);
		}
    }
}
