/*
 * Coordinates data exchange between the local item store and the Pohoda accounting database by
 * running a fixed list of synchronization objects. The list is built lazily and cached.
 * ImportFromPohoda and ImportToPohoda filter it by each object's capability and activity flags,
 * initialize objects on demand and hand the work to them, timing each run with a profiler. Mapping
 * maintenance resets stored field mappings through a stored procedure, then adjusts them for the
 * Pohoda localization reported by the data provider. PurgeCache drops the cached list, so the next
 * call builds fresh, uninitialized objects.
 */
using System;
using System.Data;
using System.Linq;
using jalsaRen.Core.Api.Pohoda.Data.SynchronizationObjects;
using jalsaRen.Core.Api.Pohoda.Data.SynchronizationObjects.CartRelatedSynchronizationObjects;
using jalsaRen.Core.Api.Pohoda.Data.SynchronizationObjects.GoodsInCartRelatedSynchronizationObjects;
using jalsaRen.Core.Api.Pohoda.Enumerations;
using jalsaRen.Core.Api.Pohoda.Exceptions;
using jalsaRen.Core.Api.Pohoda.Interfaces;
using jalsaRen.Core.Data;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Profiling;
using PohodaImportResponse = jalsaRen.Core.Api.Pohoda.Data.PohodaImportResponse;

namespace jalsaRen.Core.Api.Pohoda
{
    public sealed class PohodaSynchronizationManager
    {
        private readonly PohodaSynchronizationSettingsProviderBase settingsProvider;
        private readonly IPohodaDataProvider dataProvider;
        /// <summary>
        /// Read once from the settings provider in the constructor and used only for the mapping
        /// procedure, searches, saves and deletes below.
        /// </summary>
        private readonly IItemStore itemStore;

        /// <summary>
        /// Null until GetSynchronizationObjects first runs and again after PurgeCache; while
        /// cached, the objects keep their initialized state between calls.
        /// </summary>
        private SynchronizationObjectBase[] synchronizationObjects;

        public PohodaSynchronizationManager(PohodaSynchronizationSettingsProviderBase settingsProvider, IPohodaDataProvider dataProvider)
        {
            if (settingsProvider == null)
            {
                throw new ArgumentNullException("settingsProvider");
            }

            this.settingsProvider = settingsProvider;
            this.dataProvider = dataProvider;
            itemStore = settingsProvider.ItemStore;
        }

        /// <summary>
        /// Runs every object that can import and has import enabled, and keeps going when one
        /// fails, so a single broken object does not stop the rest; failures are reported only
        /// after the loop ends.
        /// </summary>
        public void ImportFromPohoda(IProgressReporter reporter = null)
        {
            Exception ex = null;
            string errorSynchronizationObjectNames = null;

            foreach (var synchronizationObject in GetSynchronizationObjects().Where(x => x.CanImportFromPohoda && x.IsImportFromPohodaActive))
            {
                using (new CodeBlockProfiler("Import " + synchronizationObject.Name.ToLower() + " from Pohoda"))
                {
                    try
                    {
                        string initializeErrorSynchronizationObjectNames;
                        // An object that is not yet initialized and fails TryInitialize is
                        // skipped; the ?? keeps only the names from the first such failure, so
                        // later initialization failures go unreported.
                        if (!synchronizationObject.IsInitialized && !synchronizationObject.TryInitialize(out initializeErrorSynchronizationObjectNames))
                        {
                            errorSynchronizationObjectNames = errorSynchronizationObjectNames ?? initializeErrorSynchronizationObjectNames;
                            continue;
                        }

                        synchronizationObject.ImportFromPohoda(reporter);
                    }
                    catch (PohodaDatabaseOutdatedException)
                    {
                        // An outdated database stops the whole import at once instead of being
                        // collected, and the bare throw keeps the original stack trace.
                        throw;
                    }
                    catch (PohodaSynchronizationException exception)
                    {
                        // Only the first synchronization exception is kept; unlike the general
                        // case below, it is not logged here.
                        if (ex == null)
                        {
                            ex = exception;
                        }
                    }
                    catch (Exception exception)
                    {
                        // Unexpected exceptions are logged at once, because only the first
                        // captured exception is rethrown after the loop.
                        Logger.LogError("An error occurred during import data from Pohoda", exception);
                        if (ex == null)
                        {
                            ex = exception;
                        }
                    }
                }
            }

            if (ex != null)
            {
                // A captured exception takes priority over initialization failures. For example,
                // if Contacts fails to initialize and Goods then throws, the Goods exception is
                // thrown and the Contacts name is lost. Since this is throw ex rather than throw,
                // the stack trace restarts here.
                throw ex;
            }

            if (errorSynchronizationObjectNames != null)
            {
                throw new InvalidOperationException("Some of the objects failed to initialize: " + errorSynchronizationObjectNames);
            }
        }

        /// <summary>
        /// Unlike the import from Pohoda, nothing is collected here: the first exception, including
        /// one from Initialize, ends the loop and skips all later objects.
        /// </summary>
        public void ImportToPohoda(IProgressReporter reporter = null)
        {
            foreach (var synchronizationObject in GetSynchronizationObjects().Where(x => x.CanImportToPohoda && x.IsImportToPohodaActive))
            {
                using (new CodeBlockProfiler("Import " + synchronizationObject.Name.ToLower() + " to Pohoda"))
                {
                    if (!synchronizationObject.IsInitialized)
                    {
                        synchronizationObject.Initialize();
                    }

                    // Passes null as the item argument, together with the reporter.
                    synchronizationObject.ImportToPohoda(null, reporter);
                }
            }
        }

        /// <summary>
        /// Objects are tried in list order, and the first non-null response wins. The method
        /// returns null when no object accepts the item or every accepting object returns null.
        /// </summary>
        public PohodaImportResponse ImportToPohoda(IItemIdentificator itemIdentificator)
        {
            if (itemIdentificator == null)
            {
                throw new ArgumentNullException("itemIdentificator");
            }

            foreach (var synchronizationObject in GetSynchronizationObjects().Where(x => x.CanPerformImportToPohodaOnItem(itemIdentificator)))
            {
                if (!synchronizationObject.IsInitialized)
                {
                    synchronizationObject.Initialize();
                }

                var response = synchronizationObject.ImportToPohoda(itemIdentificator);
                if (response != null)
                {
                    return response;
                }
            }

            return null;
        }

        public DataTable GetAccountingUnitsList()
        {
            // Reads accounting units straight from the data provider, without going through any
            // synchronization object.
            return dataProvider.GetData(SynchronizationObject.AccountingUnits);
        }

        public bool CheckDatabaseConnection()
        {
            return dataProvider.CheckDatabaseConnection();
        }

        public bool CheckDatabaseStatus()
        {
            return dataProvider.CheckDatabaseStatus();
        }

        /// <summary>
        /// The array order sets the processing order of every loop in this class, e.g. Companies
        /// before Contacts and each document type before its items.
        /// </summary>
        public SynchronizationObjectBase[] GetSynchronizationObjects()
        {
            if (synchronizationObjects != null)
            {
                return synchronizationObjects;
            }

            synchronizationObjects = new SynchronizationObjectBase[]
            {
                new CompaniesSynchronizationObject(settingsProvider, dataProvider),
                new ContactsSynchronizationObject(settingsProvider, dataProvider),
                new GoodsSynchronizationObject(settingsProvider, dataProvider),

                new InvoicesSynchronizationObject(settingsProvider, dataProvider),
                new InvoiceItemsSynchronizationObject(settingsProvider, dataProvider),

                new OrdersSynchronizationObject(settingsProvider, dataProvider),
                new OrderItemsSynchronizationObject(settingsProvider, dataProvider),

                new ProposalSynchronizationObject(settingsProvider, dataProvider),
                new ProposalItemsSynchronizationObject(settingsProvider, dataProvider),

                new SalesVouchersSynchronizationObject(settingsProvider, dataProvider),
                new SalesVoucherItemsSynchronizationObject(settingsProvider, dataProvider),

                new ContractSynchronizationObject(settingsProvider, dataProvider),

                new PriceListGroupsSynchronizationObject(settingsProvider, dataProvider),
                new IndividualDiscountsSynchronizationObject(settingsProvider, dataProvider),
                new SalePricesSynchronizationObject(settingsProvider, dataProvider),
                new PricesSynchronizationObject(settingsProvider, dataProvider),

                new SetsOfGoodsSynchronizationObject(settingsProvider, dataProvider),

                new PaymentsSynchronizationObject(settingsProvider, dataProvider)
            };

            return synchronizationObjects;
        }

        public void ResetSynchronizationMappingToDefault(string synchronizationObjectName = null)
        {
            // An empty array means the procedure is called with no arguments.
            var synchronizationObjectNameParameterValues = new object[] {};
            // Both null and an empty string take the no-argument path; any other name becomes the
            // single procedure argument.
            if (!String.IsNullOrEmpty(synchronizationObjectName))
            {
                synchronizationObjectNameParameterValues = new object[] { synchronizationObjectName };
            }

            itemStore.ExecuteProcedure("jalsaRenSP_ResetSynchronizationMappingToDefault", synchronizationObjectNameParameterValues);

            // Runs after the reset so that the defaults are adjusted again for the current Pohoda
            // localization.
            ConfigureSynchronizationMappingByCulture(synchronizationObjectName);
        }

        public void ConfigureSynchronizationMappingByCulture(string synchronizationObjectName = null)
        {
            var pohodaLocalization = dataProvider.GetPohodaLocalization();

            // CZ keeps the defaults, SK applies two mapping changes, and any other value throws,
            // which also aborts a reset that has already run the procedure.
            switch (pohodaLocalization)
            {
                case PohodaLocalization.CZ:
                   // no changes needed
                    break;

                case PohodaLocalization.SK:
                    UpdateCompaniesVatNumberMapping(synchronizationObjectName);
                    RemoveGroupsMapping(synchronizationObjectName);
                    break;

                default:
                    throw new InvalidOperationException("'" + pohodaLocalization + "' is unknown Pohoda localization");
            }
        }

        public void ResetLastSynchronized()
        {
            // Clears the last-synchronized marker by setting it to null for every object with
            // import from Pohoda enabled; CanImportFromPohoda is not checked here.
            foreach (var synchronizationObjectName in GetSynchronizationObjects().Where(x => x.IsImportFromPohodaActive).Select(x => x.Name))
            {
                settingsProvider.SetLastSynchronized(synchronizationObjectName, null);
            }
        }

        public void PurgeCache()
        {
            // Dropping the array means the next call builds new objects that must initialize
            // again.
            synchronizationObjects = null;
            dataProvider.PurgeCache();
        }

        /// <summary>
        /// Change all mappings of DIC field to ICDPH field in Companies object for slovakian version of Pohoda
        /// </summary>
        private void UpdateCompaniesVatNumberMapping(string synchronizationObjectName = null)
        {
            // A null name means all objects; any name other than Companies leaves this mapping
            // untouched.
            if (synchronizationObjectName != null && synchronizationObjectName != "Companies")
            {
                return;
            }

            var queryParameters = new[]
            {
                new DbQueryParameter("@SynchronizationObjectName", "Companies") , 
                new DbQueryParameter("@Field", "Companies.VatNumber"),
                new DbQueryParameter("@MappedField", "DIC")
            };

            var mappingItems = itemStore.SearchItems("SynchronizationObjectName = @SynchronizationObjectName AND Field = @Field AND MappedField = @MappedField", "Mappings", queryParameters);
            // No mapping from Companies.VatNumber to DIC means nothing to change, e.g. when it was
            // already switched to ICDPH.
            if (mappingItems.IsEmpty())
            {
                return;
            }

            // Only the first match is changed and saved; any further matching rows keep DIC.
            var mappingItem = mappingItems.First();
            mappingItem.SetString("MappedField", "ICDPH");

            itemStore.SaveItem(mappingItem);
        }

        /// <summary>
        /// Remove all mappings of Group fields (<see cref="SynchronizationObject.Companies"/> object/<see cref="SynchronizationObject.Contacts"/> object) for slovakian version of Pohoda
        /// </summary>
        private void RemoveGroupsMapping(string synchronizationObjectName = null)
        {
            // Proceeds for null, Companies or Contacts; any other name leaves group mappings in
            // place.
            if (synchronizationObjectName != null && synchronizationObjectName != "Companies" && 
                synchronizationObjectName != "Contacts")
            {
                return;
            }

            var queryParameters = new[]
            {
                new DbQueryParameter("@MappedField", "Skupina")
            };

            // The search does not filter on the object name, so every mapping to Skupina whose
            // Field ends in .Groups is found, whichever accepted name was passed.
            var mappingItems = itemStore.SearchItems("MappedField = @MappedField AND Field LIKE '%.Groups'", "Mappings", queryParameters);
            if (mappingItems.IsEmpty())
            {
                return;
            }

            // Each match is deleted with its own DeleteItem call.
            Array.ForEach(mappingItems, mappingItem => itemStore.DeleteItem(mappingItem));
        }
    }
}
