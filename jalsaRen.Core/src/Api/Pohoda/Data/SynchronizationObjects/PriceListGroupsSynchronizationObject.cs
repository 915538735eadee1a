/*
 * Imports price list groups from Pohoda only, with mapping that cannot be customized and export
 * paths that throw NotSupportedException. Deleting a group first deletes the individual discounts
 * that refer to it, then removes the group through the base class.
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
    public class PriceListGroupsSynchronizationObject : SynchronizationObjectBase
    {
        public PriceListGroupsSynchronizationObject(PohodaSynchronizationSettingsProviderBase settingsProvider, IPohodaDataProvider dataProvider)
            : base(SynchronizationObject.PriceListGroups, FolderNameConstants.PriceListGroups, 2, settingsProvider, dataProvider)
        { }

        /// <summary>
        /// The field mapping of this object cannot be customized.
        /// </summary>
        public override bool IsMappingCustomizable => false;

        /// <summary>
        /// Price list groups are never exported to Pohoda.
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
        /// Individual discounts pointing at the group through PriceListGroupGUID are deleted before
        /// the group.
        /// </summary>
        protected override void OnDeleteItem(KeyValuePair<Guid, int> itemToBeDeleted)
        {
            var parameters = new DbQueryParameter("@PriceListGroupGuid", itemToBeDeleted.Key).ConvertToArray();

            // Search all individual discounts
            var individualDiscounts = itemStore.SearchItemsIdentifiers("PriceListGroupGUID = @PriceListGroupGuid", FolderNameConstants.IndividualDiscounts, parameters);
            if (!individualDiscounts.IsEmpty())
            {
                foreach (var pohodaIndividualDiscount in individualDiscounts)
                    itemStore.DeleteItem(pohodaIndividualDiscount);
            }

            // The base deletion runs only after the dependent discounts are gone.
            base.OnDeleteItem(itemToBeDeleted);
        }
    }
}
