/*
 * Links an IContractContainer to a Pohoda contract (project) reference. SetProject resolves a
 * contract number directly through the data provider. SetProjectByReferencedValue first finds the
 * local Projects or Leads item that matches the value. If that item already has a Server_PohodaId,
 * it builds the reference from it; otherwise it asks Pohoda by the value and records any found id
 * on the local item through SynchronizationHelper, or imports the item as a new contract. Failed
 * lookups and imports are logged as warnings, not thrown, except when no local item matches.
 */
using System;
using System.Linq;
using jalsaRen.Core.Api.Pohoda.Data.SynchronizationObjects;
using jalsaRen.Core.Api.Pohoda.Enumerations;
using jalsaRen.Core.Api.Pohoda.Interfaces;
using jalsaRen.Core.Data;
using jalsaRen.Core.Extensions;
using System.Linq.Expressions;
using jalsaRen.Core.Api.Pohoda.Data.OutlookItems;
using jalsaRen.Core.Api.Pohoda.Helpers;
using jalsaRen.Core.Api.Pohoda.Models.Types;

namespace jalsaRen.Core.Api.Pohoda.Models.Extensions
{
    public static class IContractContainerExtensions
    {
        public static void SetProject(this IContractContainer instance, IPohodaDataProvider dataProvider,
            object cisloZak)
        {
            var cisloZakazky = Convert.ToString(cisloZak);
            // Null or empty input returns early and leaves any existing Contract untouched.
            if (string.IsNullOrEmpty(cisloZakazky))
            {
                return;
            }
            var contract = dataProvider.GetPohodaProject(cisloZakazky);
            // The assignment below still runs when nothing is found, so a missing contract sets
            // Contract to null after the warning.
            if (contract == null)
            {
                Logger.LogWarning(string.Format("Contract number '{0}' was not found in Pohoda", cisloZakazky));
        }
            instance.Contract = contract;
        }
        public static void SetProjectByReferencedValue(this IContractContainer instance, IPohodaDataProvider dataProvider, PohodaSynchronizationSettingsProviderBase settingsProvider, object value)
        {
            if(value == null) {return;}

            // Throws InvalidOperationException when neither Projects nor Leads holds a matching
            // item.
            var projectOrLead = GetProjectOrLeadByValue(settingsProvider, value);
            var id = projectOrLead.GetInteger("Server_PohodaId");
            // A stored Pohoda id skips the remote lookup entirely; for example, a Server_PohodaId
            // of 42 gives a Reference whose Id is "42".
            if(id.HasValue) {
                instance.Contract = new Types.Reference { Id = id.Value.ToString() };
            } else {
                Reference contractReference = dataProvider.GetPohodaProject(Convert.ToString(value));
                if(contractReference != null) {
                    // int.Parse requires the returned Id to be numeric text.
                    SynchronizationHelper.SetPohodaSystemFieldsOnItem(settingsProvider, projectOrLead, int.Parse(contractReference.Id));
                } else {
                    contractReference = ImportNewContractToPohoda(dataProvider, settingsProvider, projectOrLead);
                }
                // When both the lookup and the import fail, the previous Contract is kept instead
                // of being cleared.
                instance.Contract = contractReference ?? instance.Contract;
            }
        }

        private static OutlookItem GetProjectOrLeadByValue(PohodaSynchronizationSettingsProviderBase settingsProvider, object value) {
            var itemStore = settingsProvider.ItemStore;

            OutlookItem[] foundItems = itemStore.SearchItems(ProjectsOutlookItem.GetCisloZakMappedField(itemStore, "Projects") + " = @Value", "Projects", new DbQueryParameter("@Value", value).ConvertToArray());
            if(foundItems.IsEmpty()) {
                foundItems = itemStore.SearchItems(ProjectsOutlookItem.GetCisloZakMappedField(itemStore, "Leads") + " = @Value", "Leads", new DbQueryParameter("@Value", value).ConvertToArray());
            }

            if(!foundItems.IsEmpty()) {
                return foundItems.First();
            }
            
            throw new InvalidOperationException(string.Format("Project or lead could not be foud by '{0}' value", value));
        }

        /// <summary>
        /// Returns null when contract import is inactive, when the import gives no response, or
        /// when the response reports an error or lacks a Pohoda id.
        /// </summary>
        private static Reference ImportNewContractToPohoda(IPohodaDataProvider dataProvider, PohodaSynchronizationSettingsProviderBase settingsProvider, OutlookItem projectOrLead) {
            var contractController = new ContractSynchronizationObject(settingsProvider, dataProvider);
            if(!contractController.IsImportToPohodaActive) {
                Logger.LogWarning("Synchronization to Pohoda of contracts is not active, contract could not be imported");
                return null;
            }
            contractController.Initialize();
            var response = contractController.ImportToPohoda(new ItemIdentificator(projectOrLead.ItemGuid, projectOrLead.FolderName));
            if(response == null) {
                return null;
            }
            if(response.State == PohodaResultState.Error || !response.PohodaID.HasValue) {
                Logger.LogWarning("Contract could not be imported to Pohoda");
                return null;
            }
            return new Reference { Id = response.PohodaID.ToString() };
        }
    }
}
