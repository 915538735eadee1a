/*
 * Imports individual prices and discounts from Pohoda only. Each Pohoda row names a company
 * (RefAg) and either a product or a price list group by Pohoda ID. These are resolved to jalsaRen
 * GUIDs, and an existing item with the same combination is reused instead of creating another.
 * Rows whose company, or both product and group, cannot be resolved are not saved, and an existing
 * copy is deleted. Their identifiers are gathered in a set that is cleared at the start of each
 * import run and reported as one warning at its end.
 */
using jalsaRen.Core.Api.Pohoda.Data.OutlookItems;
using jalsaRen.Core.Api.Pohoda.Constants;
using jalsaRen.Core.Api.Pohoda.Enumerations;
using jalsaRen.Core.Api.Pohoda.Interfaces;
using jalsaRen.Core.Api.Pohoda.Models;
using jalsaRen.Core.Data;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace jalsaRen.Core.Api.Pohoda.Data.SynchronizationObjects
{
    public class IndividualDiscountsSynchronizationObject : SynchronizationObjectBase
    {
        /// <summary>
        /// Collects Pohoda identifiers of rows rejected during the current import run. It is filled
        /// by OnBeforeSaveChangesToItemStore and read once the run ends.
        /// </summary>
        private HashSet<int> notSynchronizedIdentifiers = new HashSet<int>();

        public IndividualDiscountsSynchronizationObject(PohodaSynchronizationSettingsProviderBase settingsProvider, IPohodaDataProvider dataProvider)
            : base(SynchronizationObject.IndividualDiscounts, FolderNameConstants.IndividualDiscounts, 4, settingsProvider, dataProvider)
        { }

        /// <summary>
        /// Export to Pohoda is disabled for this object.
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

        protected override void ImportFromPohodaInternal(string filter = null,
                                                         IProgressReporter reporter = null,
                                                         bool deleteItems = true,
                                                         bool setLastSynchronized = true)
        {
            // Cleared before the run, so the warning lists only rows rejected in this run.
            notSynchronizedIdentifiers.Clear();
            base.ImportFromPohodaInternal(filter, reporter, deleteItems, setLastSynchronized);
            // Nothing rejected means no warning.
            if (notSynchronizedIdentifiers.IsEmpty())
                return;

            Logger.LogWarning(
                "Following individual prices / discounts would not be synchronized to jalsaRen because either of product, company or price list group is missing in jalsaRen." +
                Environment.NewLine +
                "Individual prices identificators : " +
                string.Join(", ", notSynchronizedIdentifiers));
        }

        /// <summary>
        /// Matches existing items by their company, product and group references rather than by
        /// Pohoda ID.
        /// </summary>
        internal override SynchronizationOulookItemBase OnCreateNewSynchronizationOulookItem(int pohodaId, string accountingUnit, DataRow sourceData)
        {
            int? companyPohodaId = sourceData.GetInteger(IndividualDiscount.ColumnsNames.RefAg);
            int? productPohodaId = sourceData.GetInteger(IndividualDiscount.ColumnsNames.GoodsId);
            int? priceListGroupPohodaId = sourceData.GetInteger(IndividualDiscount.ColumnsNames.PriceListGroupId);

            Guid? companyGuid = null, productGuid = null, priceListGroupGuid = null;

            // A row without RefAg is an error that aborts with an exception.
            if (!companyPohodaId.HasValue)
                throw new InvalidOperationException("RefAg must have value");

            // An unknown company leaves companyGuid null; the row is rejected later in
            // OnBeforeSaveChangesToItemStore rather than here.
            var foundIdentificator = GetItemIdentificatorByPohodaId(FolderNameConstants.Companies, companyPohodaId.Value);
            if (foundIdentificator != null)
                companyGuid = foundIdentificator.ItemGuid;

            // A product ID takes precedence; the price list group is looked up only when the row
            // has no product.
            if (productPohodaId.HasValue)
            {
                foundIdentificator = GetItemIdentificatorByPohodaId(FolderNameConstants.Goods, productPohodaId.Value);
                if (foundIdentificator != null)
                    productGuid = foundIdentificator.ItemGuid;
            }
            else
            {
                foundIdentificator = GetItemIdentificatorByPohodaId(FolderNameConstants.PriceListGroups, priceListGroupPohodaId.Value);
                if (foundIdentificator != null)
                    priceListGroupGuid = foundIdentificator.ItemGuid;
            }

            var parameters = new[]
                             {
                                 new DbQueryParameter("@CompanyGuid", companyGuid),
                                 new DbQueryParameter("@GoodGuid", productGuid),
                                 new DbQueryParameter("@PriceListGroupGuid", priceListGroupGuid)
                             };

            // Each unresolved GUID becomes IS NULL. Example: company and product found, no group
            // gives "company = @CompanyGuid AND goods = @GoodGuid AND group IS NULL". The unused
            // parameters are still passed.
            string filter = IndividualDiscountsOutlookItem.COMPANIES_INDIVIDUALDISCOUNT_FIELD_NAME + (companyGuid.HasValue ? " = @CompanyGuid" : " IS NULL") + " AND " +
                            IndividualDiscountsOutlookItem.GOODS_INDIVIDUALDISCOUNT_FIELD_NAME + (productGuid.HasValue ? " = @GoodGuid" : " IS NULL") + " AND " +
                            IndividualDiscountsOutlookItem.PRICE_LIST_GROUP_GUID_FIELD_NAME + (priceListGroupGuid.HasValue ? " = @PriceListGroupGuid" : " IS NULL") + " ";

            // Only the first matching item is used; with no match the base class creates a new
            // item.
            var item = itemStore.SearchItemsIdentifiers(filter, FolderNameConstants.IndividualDiscounts, parameters).FirstOrDefault();
            if (item == null)
                return base.OnCreateNewSynchronizationOulookItem(pohodaId, accountingUnit, sourceData);

            // The reused item gets the new row's data, accounting unit and Pohoda ID.
            var outlookItem = SynchronizationOutlookItemsFactory.LoadItem(item, sourceData);
            SynchronizationOutlookItemsFactory.SetSystemFields(outlookItem, accountingUnit, pohodaId);
            return outlookItem;
        }

        /// <summary>
        /// Saving requires a company and either a product or a price list group. Otherwise the
        /// Pohoda identifier is recorded, an already stored item is deleted with its relations, and
        /// false skips the save.
        /// </summary>
        protected override bool OnBeforeSaveChangesToItemStore(SynchronizationOulookItemBase outlookItem, DataRow pohodaItem)
        {
            var companyGuid = outlookItem.GetGuid(IndividualDiscountsOutlookItem.COMPANIES_INDIVIDUALDISCOUNT_FIELD_NAME);
            var goodGuid = outlookItem.GetGuid(IndividualDiscountsOutlookItem.GOODS_INDIVIDUALDISCOUNT_FIELD_NAME);
            var priceListGroupGuid = outlookItem.GetGuid(IndividualDiscountsOutlookItem.PRICE_LIST_GROUP_GUID_FIELD_NAME);

            // For product price synchronization are required: company AND (product OR price list group)
            if (!companyGuid.HasValue ||
                (!goodGuid.HasValue && !priceListGroupGuid.HasValue))
            {
                notSynchronizedIdentifiers.Add(GetPohodaItemIdentifier(pohodaItem));
                // A new item was never stored, so there is nothing to delete.
                if (!outlookItem.IsNewItem)
                    itemStore.DeleteItemWithRelations(outlookItem.ItemGuid, outlookItem.FolderName);
                return false;
            }

            return base.OnBeforeSaveChangesToItemStore(outlookItem, pohodaItem);
        }

        /// <summary>
        /// Returns the first item in the folder bound to the given Pohoda ID, or null.
        /// </summary>
        private ItemIdentificator GetItemIdentificatorByPohodaId(string folderName, int pohodaId)
        {
            string filter = PohodaSynchronizationSystemFields.Server_PohodaId + " = @PohodaId";

            return itemStore.SearchItemsIdentifiers(filter, folderName, new DbQueryParameter("@PohodaId", pohodaId).ConvertToArray())
                            .FirstOrDefault();
        }

        /// <summary>
        /// The description is the Nazev column alone; the mapping items are not used.
        /// </summary>
        protected override string GetPohodaItemDescription(DataRow pohodaItem, MappingItem[] mappingItems)
        {
            return pohodaItem.GetString(ItemsCommonPropertyNames.Nazev);
        }
    }
}
