/*
 * Registers sale prices with the shared synchronization base as data that only comes from Pohoda,
 * so import into Pohoda is switched off and both import hooks throw NotSupportedException. When a
 * synchronized sale price is deleted, every stored item in the Prices table whose SalePriceGUID
 * matches its Guid is deleted first. The base then completes the removal.
 */
using jalsaRen.Core.Api.Pohoda.Enumerations;
using jalsaRen.Core.Api.Pohoda.Interfaces;
using jalsaRen.Core.Api.Pohoda.Models;
using jalsaRen.Core.Data;
using jalsaRen.Core.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace jalsaRen.Core.Api.Pohoda.Data.SynchronizationObjects
{
    public class SalePricesSynchronizationObject : SynchronizationObjectBase
    {
        #region Constructors and destructor

        public SalePricesSynchronizationObject(PohodaSynchronizationSettingsProviderBase settingsProvider,
            IPohodaDataProvider dataProvider)
            : base(
                SynchronizationObject.SalePrices, "SalePrices", 5,
                settingsProvider,
                dataProvider)
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Reports that sale prices are not imported into Pohoda. The two hooks below throw
        /// NotSupportedException if they are reached anyway.
        /// </summary>
        public override bool CanImportToPohoda => false;

        /// <summary>
        /// Items flow from Pohoda only, so nothing is built or written for an import into Pohoda.
        /// </summary>
        protected override DataPack CreateNewPohodaItemForImport(OutlookItem outlookItem)
        {
            throw new NotSupportedException();
        }

        protected override void SetPohodaFieldValueInternal(DataPack dataPack, OutlookItem outlookItem, string pohodaFieldSignature, object value)
        {
            throw new NotSupportedException();
        }

        #endregion

        #region Methods

        /// <summary>
        /// The pair's Guid key is used to find dependent price rows. The int value is only handed
        /// on to the base.
        /// </summary>
        protected override void OnDeleteItem(KeyValuePair<Guid, int> itemToBeDeleted)
        {
            // Binds the deleted item's Guid as the single query parameter @SalePriceGuid.
            var itemSalePrices = new DbQueryParameter("@SalePriceGuid", itemToBeDeleted.Key).ConvertToArray();
            // Collects the identifiers of items in Prices whose SalePriceGUID equals that Guid.
            // The last argument is passed as null.
            var statementPrice =
                itemStore.SearchItemsIdentifiers("SalePriceGUID = @SalePriceGuid", "Prices",
                    itemSalePrices, null);
            // Nothing is deleted when no identifiers match. Dependent price rows go before the
            // base call runs.
            if (!statementPrice.IsEmpty())
                foreach (var itemIdentifier in statementPrice)
                    itemStore.DeleteItem(itemIdentifier);

            // Remove record from table of synchronized items.
            base.OnDeleteItem(itemToBeDeleted);
        }

        #endregion
    }
}
