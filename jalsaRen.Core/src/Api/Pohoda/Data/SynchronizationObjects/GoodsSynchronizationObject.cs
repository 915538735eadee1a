/*
 * Imports goods from Pohoda only; building or writing a data pack for export throws
 * NotSupportedException. When a goods item is deleted, the items that refer to it are deleted
 * first: individual prices, individual discounts, and set-hierarchy links where it is parent or
 * child. The item itself is then removed by the base class.
 */
using jalsaRen.Core.Api.Pohoda.Constants;
using jalsaRen.Core.Api.Pohoda.Enumerations;
using jalsaRen.Core.Api.Pohoda.Interfaces;
using jalsaRen.Core.Api.Pohoda.Models;
using jalsaRen.Core.Data;
using jalsaRen.Core.Extensions;
using System;
using System.Collections.Generic;

namespace jalsaRen.Core.Api.Pohoda.Data.SynchronizationObjects
{
    public class GoodsSynchronizationObject : SynchronizationObjectBase
    {
        public GoodsSynchronizationObject(PohodaSynchronizationSettingsProviderBase settingsProvider, IPohodaDataProvider dataProvider)
            : base(SynchronizationObject.Goods, FolderNameConstants.Goods, 3, settingsProvider, dataProvider)
        { }

        /// <summary>
        /// Goods are never exported to Pohoda.
        /// </summary>
        public override bool CanImportToPohoda => false;

        /// <summary>
        /// Items flow from Pohoda only, so nothing is built or written for an import into Pohoda.
        /// </summary>
        protected override DataPack CreateNewPohodaItemForImport(OutlookItem outlookItem)
        {
            // Not reachable in normal flow, since CanImportToPohoda is false.
            throw new NotSupportedException();
        }

        protected override void SetPohodaFieldValueInternal(DataPack dataPack, OutlookItem outlookItem, string pohodaFieldSignature, object value)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Cascades the deletion to dependent items before the goods item itself.
        /// </summary>
        protected override void OnDeleteItem(KeyValuePair<Guid, int> itemToBeDeleted)
        {
            // One parameter array holding the goods GUID serves all three searches.
            var parameters = new DbQueryParameter("@GoodItemGuid", itemToBeDeleted.Key).ConvertToArray();

            // Search all individual prices
            var individualPrices = itemStore.SearchItemsIdentifiers("GoodsItemGUID = @GoodItemGuid", FolderNameConstants.Prices, parameters);
            // Each price referring to this goods item through GoodsItemGUID is deleted one by one.
            if (!individualPrices.IsEmpty())
            {
                foreach (var pohodaIndividualPrice in individualPrices)
                    itemStore.DeleteItem(pohodaIndividualPrice);
            }

            // Search all individual discounts
            var individualDiscounts = itemStore.SearchItemsIdentifiers("Goods_INDIVIDUALDISCOUNT = @GoodItemGuid", FolderNameConstants.IndividualDiscounts, parameters);
            if (!individualDiscounts.IsEmpty())
            {
                foreach (var pohodaIndividualDiscount in individualDiscounts)
                    itemStore.DeleteItem(pohodaIndividualDiscount);
            }

            // Search all goods in hierarchy
            var goodsInHierarchy = itemStore.SearchItemsIdentifiers("ParentGUID = @GoodItemGuid OR ChildGUID = @GoodItemGuid", FolderNameConstants.GoodsInSet, parameters);
            // Links are removed whether the item is the parent or the child, so no set entry
            // points to a deleted goods item.
            if (!goodsInHierarchy.IsEmpty())
            {
                foreach (var goodInHierarchy in goodsInHierarchy)
                    itemStore.DeleteItem(goodInHierarchy);
            }

            // The base deletion runs last, after every dependent item has been removed.
            base.OnDeleteItem(itemToBeDeleted);
        }
    }
}
