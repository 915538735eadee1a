/*
 * Builds Pohoda line items from goods-in-cart records while a parent document is exported, and
 * reads cart items back from Pohoda on import. ImportIntoParentItem walks the cart's goods records
 * in the order given and skips those that fail the translated filter. For each remaining record
 * GetDetailItem builds an item with a stock link, prices, a discount and a currency block, the
 * subclass's AddItemToDataPack places it, and each mapped field value is then written with
 * SetPohodaFieldValue. SetPohodaFieldValueInternal applies one field to the object GetDetailObject
 * returns. Subclasses supply the item type, where it goes in the data pack and the parent object,
 * and exporting these items on their own is refused.
 */
using System;
using System.Collections.Generic;
using System.Data;
using jalsaRen.Core.Api.Pohoda.Exceptions;
using jalsaRen.Core.Api.Pohoda.Helpers;
using jalsaRen.Core.Api.Pohoda.Models;
using jalsaRen.Core.Api.Pohoda.Models.Extensions;
using jalsaRen.Core.Api.Pohoda.Models.Types;
using jalsaRen.Core.Data;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Api.Pohoda.Enumerations;
using jalsaRen.Core.Api.Pohoda.Interfaces;
using jalsaRen.Core.Api.Pohoda.Data.OutlookItems;
using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core.Api.Pohoda.Data.SynchronizationObjects.GoodsInCartRelatedSynchronizationObjects
{
    using RelationsManager = jalsaRen.Core.Data.RelationsManager;

    /// <summary>
    /// Cart of goods item synchronization object
    /// </summary>
    public abstract class GoodsInCartsItemsBase : SynchronizationObjectUsingDataSourceBase
    {
        /// <summary>
        /// Cart field holding the currency enumeration reference; IsCartOfDefaultCurrency resolves
        /// it to a currency code to choose between the home and the foreign price block.
        /// </summary>
        protected const string CART_CURRENCY_ENUMERATION_FIELD_NAME = "CurrencyEn";
        protected const string CART_VAT_RATE_FIELD_NAME = "VATRate";

        /// <summary>
        /// Goods-in-cart fields read by GetDetailItem: the total fields fill the price block, and
        /// the record's VATIncluded flag picks which sale price field becomes the unit price or the
        /// base of the discount.
        /// </summary>
        protected const string GOOD_SALE_PRICE_FIELD_NAME = "SalePrice";
        protected const string GOOD_SALE_PRICE_EXCLUDING_VAT_FIELD_NAME = "SalePriceExcludingVAT";
        protected const string GOOD_PRICE_TOTAL_FIELD_NAME = "PriceTotal";
        protected const string GOOD_PRICE_TOTAL_EXCLUDING_VAT_FIELD_NAME = "PriceTotalExcludingVAT";
        protected const string GOOD_VAT_RATE_FIELD_NAME = "VATRate";
        protected const string GOOD_VAT_TOTAL_FIELD_NAME = "VATTotal";
        /// <summary>
        /// Read only when discount synchronization is on, as the unit price against which the
        /// discount percentage is worked out.
        /// </summary>
        private const string GOOD_LIST_PRICE_FIELD_NAME = "ListPrice";
        private const string GOOD_DISCOUNT_FIELD_NAME = "Discount";

        /// <summary>
        /// Both managers are built over itemStore in the constructor: relationsManager finds the
        /// goods record related to a cart item, and enumerationsManager resolves currency and
        /// product-type enumeration values.
        /// </summary>
        protected readonly RelationsManager relationsManager;
        protected readonly EnumerationsManager enumerationsManager;

        /// <summary>
        /// SetLastSynchronized copies this object's last-synchronized time from the parent.
        /// </summary>
        protected abstract SynchronizationObject ParentSynchronizationObject { get; }

        protected abstract InvoiceItemAndOrderItemBase CreateNewItem();

        /// <summary>
        /// Field values are written to whatever GetDetailObject returns, so an implementation has
        /// to leave the new item where GetDetailObject finds it, for example as the last item of
        /// the list.
        /// </summary>
        protected abstract void AddItemToDataPack(DataPack dataPack, InvoiceItemAndOrderItemBase item);

        protected abstract InvoiceItemAndOrderItemBase GetDetailObject(DataPack dataPack);

        private readonly string[] ignoredPohodaSynchronizationFields = new string[]
        {
            "RefAg",
            "RefSKz",
            "RefSKz0",
            "RefPol",
            "RelAgID",
            "SKzVC",
        };

        /// <summary>
        /// itemStore is used here, so the base constructor must already have set it before the
        /// managers are created.
        /// </summary>
        public GoodsInCartsItemsBase(SynchronizationObject synchronizationObject, int synchronizationOrder,
            PohodaSynchronizationSettingsProviderBase settingsProvider, IPohodaDataProvider dataProvider)
            : base(synchronizationObject, "GoodsInCart", synchronizationOrder, settingsProvider, dataProvider)
        {
            relationsManager = new RelationsManager(itemStore);
            enumerationsManager = new EnumerationsManager(itemStore, true);
        }

        protected override CustomParameterParentCollectionType CustomParameterCollectionType =>
            CustomParameterParentCollectionType.ItemParameter;

        protected override bool ArePohodaItemsDistributedBetweenAccountingUnits => false;

        protected override void ImportFromPohodaInternal(string filter = null, IProgressReporter reporter = null, bool deleteItems = true, bool setLastSynchronized = true)
        {
            base.ImportFromPohodaInternal(filter, reporter, deleteItems);
            // Runs the jalsaRenSP_Cart_RecalculatePrices stored procedure only after the base
            // import has finished, so it runs over the imported items; its scalar result is
            // discarded.
            itemStore.ExecuteScalar("jalsaRenSP_Cart_RecalculatePrices");
        }

        /// <inheritdoc />
        protected override string GetDeleteOrder() => "JoinedToGUID DESC, ParentGUID DESC, Rank DESC";

        /// <inheritdoc />
        protected override void SetLastSynchronized()
        {
            // When the parent has no last-synchronized time, this object's stored value is left as
            // it was rather than cleared.
            DateTime? lastSynchronized = settingsProvider.GetLastSynchronized(ParentSynchronizationObject.ToString());
            if (!lastSynchronized.HasValue)
            {
                return;
            }

            settingsProvider.SetLastSynchronized(Name, lastSynchronized);
        }

        protected override PohodaImportResponse[] ImportToPohoda(IItemIdentificator[] itemIdentificators, IProgressReporter reporter = null)
        {
            // These items are only written as part of the parent's data pack, through
            // ImportIntoParentItem.
            throw new InvalidOperationException(Name + " does not support ImportToPohoda method, items have to be imported during import of parent item.");
        }

        protected override DataPack CreateNewPohodaItemForImport(OutlookItem outlookItem)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Performs import of Good in Cart items to parent DataPack
        /// </summary>
        /// <param name="dataPack"></param>
        /// <exception cref="ArgumentNullException"></exception>
        public void ImportIntoParentItem(DataPack dataPack, OutlookItem cartItem, OutlookItem[] sortedGoodsInCart)
        {
            // sortedGoodsInCart is not null-checked. Its order becomes the order of the items in
            // the data pack.
            CheckInitialization();

            if (dataPack == null)
            {
                throw new ArgumentNullException(nameof(dataPack));
            }

            if (cartItem == null)
            {
                throw new ArgumentNullException(nameof(cartItem));
            }

            // With no field mappings the method adds nothing at all, not even items carrying only
            // prices.
            MappingItem[] mappingItems = GetMappingItems();
            if (mappingItems.IsEmpty())
            {
                return;
            }

            // The filter is translated once per cart. Goods records that fail it produce no item.
            string filter = GetTranslatedFilterForImportToPohoda(cartItem);
            foreach (OutlookItem goodsInCartItem in sortedGoodsInCart)
            {
                if (!CheckSynchronizationFilterCriterias(goodsInCartItem, filter))
                {
                    continue;
                }

                //outlook item
                SynchronizationOulookItemBase synchronizationOutlookItem = SynchronizationOutlookItemsFactory.LoadItem(goodsInCartItem);

                //Related goods
                OutlookItem goodsItem = relationsManager.GetSingleRelatedItem(goodsInCartItem.ItemGuid, "Goods", "GOODSINFO");

                // The item is built and added before the mapping loop because the field setters
                // write into the object GetDetailObject returns, which has to be this new item.
                InvoiceItemAndOrderItemBase newItem = GetDetailItem(dataPack, cartItem, synchronizationOutlookItem, goodsItem);

                //add new item to collection in data pack
                AddItemToDataPack(dataPack, newItem);

                //synchronize fields in it
                foreach (MappingItem mappingItem in mappingItems)
                {
                    string mappingItemFieldName = SynchronizationHelper.GetFieldName(mappingItem.Field);
                    // A mapping is skipped when the record has neither the field nor a relation of
                    // that name. A null value is skipped too, so mapped nulls never overwrite what
                    // GetDetailItem set.
                    if (!synchronizationOutlookItem.ContainsField(mappingItemFieldName) && !synchronizationOutlookItem.IsRelationField(mappingItemFieldName))
                    {
                        continue;
                    }

                    DataColumn column = pohodaSynchronizationFields[mappingItem.MappedField];
                    object fieldValue = synchronizationOutlookItem.GetFieldValue(mappingItemFieldName, column);
                    if (fieldValue == null)
                    {
                        continue;
                    }

                    try
                    {
                        SetPohodaFieldValue(dataPack, goodsInCartItem, mappingItem.MappedField, fieldValue, false);
                    }
                    catch (Exception e)
                    {
                        // The failure handler is told about the field and value, and the exception
                        // is rethrown, which stops the export of the whole parent instead of
                        // skipping the one field.
                        OnSetPohodaFieldValueFailed(mappingItem.MappedField, fieldValue, e);
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// Gets already created detail item
        /// </summary>
        /// <param name="dataPack"></param>
        /// <param name="cartItem"></param>
        /// <param name="goodInCartItem"></param>
        /// <param name="goodItem"></param>
        /// <returns></returns>
        protected virtual InvoiceItemAndOrderItemBase GetDetailItem(DataPack dataPack, OutlookItem cartItem, OutlookItem goodInCartItem, OutlookItem goodItem = null)
        {
            // The stock link is set only when a goods record is related, passes
            // IsGoodItemValidForImport and carries a Pohoda id; otherwise the item has no
            // StockItem.
            InvoiceItemAndOrderItemBase newItem = CreateNewItem();

            if (goodItem != null)
            {
                if (IsGoodItemValidForImport(goodItem, cartItem))
                {
                    int? pohodaGoodId = goodItem.GetInteger("Server_PohodaId");
                    if (pohodaGoodId != null)
                    {
                        newItem.StockItem = new StockItemType { Item = new StockItem(pohodaGoodId.Value.ToString()) };
                    }
                }
            }

            ItemCurency itemCurency = new ItemCurency();
            // Missing totals become 0. Price is the total without VAT, PriceVAT is the VAT total
            // and PriceSum is the total with VAT.
            itemCurency.Price = goodInCartItem.GetDecimal(GOOD_PRICE_TOTAL_EXCLUDING_VAT_FIELD_NAME).GetValueOrDefault();
            itemCurency.PriceVAT = goodInCartItem.GetDecimal(GOOD_VAT_TOTAL_FIELD_NAME).GetValueOrDefault();
            itemCurency.PriceSum = goodInCartItem.GetDecimal(GOOD_PRICE_TOTAL_FIELD_NAME).GetValueOrDefault();

            // A missing VATIncluded flag counts as false, so SalePriceExcludingVAT is read. A
            // missing sale price becomes 0.
            bool vatIncluded = goodInCartItem.GetBoolean("VATIncluded", false).Value;
            string salePriceFieldName = vatIncluded ? GOOD_SALE_PRICE_FIELD_NAME : GOOD_SALE_PRICE_EXCLUDING_VAT_FIELD_NAME;
            decimal salePrice = goodInCartItem.GetDecimal(salePriceFieldName, 0).Value;

            //Discount
            if (settingsProvider.SynchronizeDiscountOnGoodsInCart)
            {
                // Example: list price 200 and sale price 150 give (1 - 150/200) * 100 = 25.0000,
                // rounded to four decimals. A missing or zero list price gives unit price 0 and
                // discount 0, which avoids dividing by zero.
                itemCurency.UnitPrice = goodInCartItem.GetDecimal(GOOD_LIST_PRICE_FIELD_NAME).GetValueOrDefault();
                decimal discount = 0;
                if (itemCurency.UnitPrice != decimal.Zero)
                {
                    discount = Math.Round((1 - salePrice / itemCurency.UnitPrice.Value) * 100, 4);
                }
                newItem.DiscountPercentage = discount;
            }
            else
            {
                // Without discount synchronization the sale price itself is the unit price and no
                // discount percentage is set.
                itemCurency.UnitPrice = salePrice;
            }

            // The same price block goes into HomeCurrency or ForeignCurrency, never both; the
            // invoice subclass reads whichever one is set.
            if (IsCartOfDefaultCurrency(cartItem))
            {
                newItem.HomeCurrency = itemCurency;
            }
            else
            {
                newItem.ForeignCurrency = itemCurency;
            }

            return newItem;
        }

        /// <inheritdoc />
        protected override CustomParametersObjectBase GetCustomParametersContainerObject(DataPack dataPack)
        {
            // Custom parameters go into the same detail object that the field setters write to.
            return GetDetailObject(dataPack);
        }

        private bool IsGoodItemValidForImport(OutlookItem goodsItem, OutlookItem cartItem)
        {
            // A product-type value named by the GoodSetTypeFileAs setting is looked up. If it is
            // missing, a warning is logged and every goods item passes. A goods item of that type
            // fails the whole cart with PohodaSynchronizationException, so the method never
            // returns false.
            EnumValueItem setTypeEnumValueItem = enumerationsManager.GetEnumValueItemByName(settingsProvider.GoodSetTypeFileAs, "ProductType");
            if (setTypeEnumValueItem == null)
            {
                Logger.LogWarning("Product type referencing to 'Set' type of Pohoda stock item was not found");
                return true;
            }

            Guid? goodsItemTypeEnumGuid = goodsItem.GetGuid("TypeEn");
            if (goodsItemTypeEnumGuid == setTypeEnumValueItem.ItemGuid)
            {
                throw new PohodaSynchronizationException(cartItem, string.Format(GetResourceString("CannotImportToPohodaCartWithItemsOfTypeBundle"), setTypeEnumValueItem.Text));
            }

            return true;
        }

        private bool IsCartOfDefaultCurrency(OutlookItem cartItem)
        {
            // GetGuid(...).Value throws when the cart has no currency reference. string.Equals
            // compares ordinally, so codes that differ only in case count as foreign currency.
            string currencyCode = enumerationsManager.GetEnumValue(cartItem.GetGuid(CART_CURRENCY_ENUMERATION_FIELD_NAME).Value, "Currency");
            string defaultCurrencyCode = dataProvider.GetDefaultCurrencyCode();
            return string.Equals(currencyCode, defaultCurrencyCode);
        }


        protected override void SetPohodaFieldValueInternal(DataPack dataPack, OutlookItem outlookItem, string fieldName, object value)
        {
            // Read-only fields are reported through OnSetValueOnReadOnlyField. Price, discount,
            // currency and rate fields are ignored here, because prices and discount come from
            // GetDetailItem. Any field not listed throws.
            InvoiceItemAndOrderItemBase detailObject = GetDetailObject(dataPack);

            switch (fieldName)
            {
                case "SourceType":
                case "ID":
                    OnSetValueOnReadOnlyField(fieldName);
                    return;
                case "CisloZAK":
                    detailObject.SetProjectByReferencedValue(dataProvider, settingsProvider, value);
                    return;
                case "SText":
                    detailObject.Text = GetValueAsNotNullString(value);
                    return;
                case "Pozn":
                    detailObject.Note = GetValueAsNotNullString(value);
                    return;
                case "Kod":
                    detailObject.Code = GetValueAsNotNullString(value);
                    return;
                case "VCislo":
                    if (detailObject.StockItem == null)
                    {
                        // Creates an empty StockItemType when GetDetailItem set no stock link, so
                        // a serial number can be stored without one.
                        detailObject.StockItem = new StockItemType();
                    }
                    detailObject.StockItem.SerialNumber = GetValueAsNotNullString(value);
                    return;
                case "Mnozstvi":
                    detailObject.Quantity = ConvertToNullableDecimal(value);
                    return;
                case "MJ":
                    detailObject.Unit = GetValueAsNotNullString(value);
                    return;
                case "MJKoef":
                    detailObject.Coefficient = ConvertToNullableDecimal(value);
                    return;
                case "RelSzDPH":
                    // The string value must match a VatRateType member name; otherwise Enum.Parse
                    // throws.
                    detailObject.RateVAT = (VatRateType)Enum.Parse(typeof(VatRateType), GetValueAsString(value));
                    return;
                case "ProcentoDPH":
                    detailObject.PercentVAT = ConvertToNullableDecimal(value);
                    return;
                case "RefStr":
                    detailObject.Centre = new Reference { Id = GetValueAsString(value) };
                    return;
                case "RefCin":
                    // Convert.ToString turns a null value into an empty Id.
                    detailObject.Activity = new Reference { Id = Convert.ToString(value) };
                    return;
                case "sCIN.IDS":
                    // The activity is looked up through the data provider by the IDS column here
                    // and by the SText column in the next case.
                    detailObject.Activity = dataProvider.GetPohodaActivity(GetValueAsString(value), "IDS");
                    return;
                case "sCIN.SText":
                    detailObject.Activity = dataProvider.GetPohodaActivity(GetValueAsString(value), "SText");
                    return;
                case "SDph":
                    // A direct unboxing cast, so any value that is not a boxed bool throws
                    // InvalidCastException.
                    detailObject.PayVAT = (bool)value;
                    return;
                case "OrderFld":
                    OnSetValueOnReadOnlyField(fieldName);
                    return;
                case "SKzVC":
                    OnSetValueOnReadOnlyField(fieldName);
                    return;
                case "MOSSDruh":
                    OnSetValueOnReadOnlyField(fieldName);
                    return;
                case "IncludeInCartPrice":
                    OnSetValueOnReadOnlyField(fieldName);
                    return;
                case ITEM_CREATED_POHODA_ITEM_FIELD_NAME:
                case LAST_CHANGE_POHODA_ITEM_FIELD_NAME:
                    OnSetValueOnReadOnlyField(fieldName);
                    return;
                case "Sleva":
                case "CmJedn":
                case "Cm":
                case "CmDPH":
                case "KcJedn":
                case "Kc":
                case "KcDPH":
                case "CenaCelkem":
                case "CenaBezDPH":
                case "DPH":
                case "KodMeny":
                case "ProdejniCena":
                case "SmennyKurz":
                    // These fields are not set
                    return;
                default:
                    throw new InvalidOperationException($"'{fieldName}' is unknown Pohoda field");
            }
        }
    }
}
