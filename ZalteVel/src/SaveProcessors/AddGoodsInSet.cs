/*
 * Expands a goods set into separate cart lines when the set item is saved. CanHandle loads the
 * set's member records for the given goods GUID and splits them into regular and irregular maps
 * keyed by child GUID, summing the quantities of duplicates. It also stores the set parent and an
 * exchange-rate helper, so it must run on the same instance before Save. Save prepares the set
 * item and builds one GoodsInCart line per member through GetChildGoods and ProcessChildGoods. It
 * refuses when the lines and the set item use different sale currencies; otherwise it saves the
 * set item through the base class, then saves each line and copies relations from the good it was
 * made from.
 */
using jalsaRen.Core;
using jalsaRen.Core.Data;
using RelationsManager = jalsaRen.Core.Data.RelationsManager;
using jalsaRen.Core.Data.Helpers;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI.Common;
using jalsaRen.Core.GUI.Extensions;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.Xml.ItemOperations;
using ZalteVel.Utils;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Runtime.CompilerServices;

namespace ZalteVel.SaveProcessors
{
    internal class AddGoodsInSet : AddNewItemProcessor
    {
        /// <summary>
        /// The set parent returned by TryGetGoodsInSetItems. It supplies Code, IsPriceSum and the
        /// target currency for price conversion.
        /// </summary>
        private OutlookItem parentGood;
        private CurrencyExchangeRateHelper currencyExchangeRateHelper;
        /// <summary>
        /// Keyed by ChildGUID. The value is the first member record seen for that child, and its
        /// Quantity holds the summed quantity of all duplicates.
        /// </summary>
        private readonly Dictionary<Guid, OutlookItem> regularGoodsInSet = new Dictionary<Guid, OutlookItem>();
        private readonly Dictionary<Guid, OutlookItem> iregularGoodsInSet = new Dictionary<Guid, OutlookItem>();
        /// <summary>
        /// Becomes true in Save when the item is flagged ListPriceCustomized, and is then written
        /// to each cart line that is saved.
        /// </summary>
        private bool isListPriceCustomized;

        public override bool CanHandle(ItemContainerWithInMemoryChildItems control, OutlookItem item,
            InMemoryItemStore itemStore, Guid? goodsItemGuid)
        {
            // Without a goods GUID there is no set to expand, so another processor must handle the
            // item.
            if (!goodsItemGuid.HasValue)
            {
                return false;
            }

            OutlookItem[] goodsInSetItems;
            // Besides the member records, this fills parentGood. A false result means the good is
            // not a set.
            if (!GoodsItemHelper.TryGetGoodsInSetItems(itemStore, goodsItemGuid.Value, out parentGood, out goodsInSetItems))
            {
                return false;
            }

            // The maps are instance fields, so members from an earlier CanHandle call would
            // otherwise be added to this set's lines.
            regularGoodsInSet.Clear();
            iregularGoodsInSet.Clear();

            foreach (var goodsInSetItem in goodsInSetItems)
            {
                AddGoodItemsFromSetIntoMemory(goodsInSetItem);
            }

            // Used later by GetRecalculatePriceByParentCurrency when a member's price must be
            // converted.
            currencyExchangeRateHelper = new CurrencyExchangeRateHelper(itemStore, false);

            return true;
        }

        private void AddGoodItemsFromSetIntoMemory(OutlookItem goodsInSetItem)
        {
            // A member without a child GUID cannot be loaded as a good and would fail the cast
            // below, so it is dropped.
            if (goodsInSetItem["ChildGUID"] == null)
            {
                return;
            }

            // A missing IsRegular value counts as irregular.
            var processingDictionary = goodsInSetItem.GetBoolean("IsRegular", false) == true
                ? regularGoodsInSet
                : iregularGoodsInSet;

            var childGuid = (Guid)goodsInSetItem["ChildGUID"];

            // Sometimes the same good may be added to the set multiple times. We should group and sum the quantities of such goods.
            if (processingDictionary.TryGetValue(childGuid, out var goodInSet))
            {
                // The stored record is changed in place. Example: two records for the same child
                // with quantities 2 and 3 leave one entry with quantity 5.
                goodInSet["Quantity"] = Convert.ToDecimal(goodInSet["Quantity"]) + Convert.ToDecimal(goodsInSetItem["Quantity"]);
            }
            else
            {
                processingDictionary.Add(childGuid, goodsInSetItem);
            }
        }

        public override bool Save(ItemContainerWithInMemoryChildItems control, OutlookItem item, InMemoryItemStore itemStore)
        {
            if (item.GetBoolean("ListPriceCustomized", false) == true)
            {
                isListPriceCustomized = true;
                // Setting the parent's currency to the item's currency makes
                // GetRecalculatePriceByParentCurrency convert member prices into the currency
                // chosen on the item.
                parentGood["SaleCurrencyEn"] = item["SaleCurrencyEn"];
            }

            item["HierarchyInSet"] = parentGood["Code"];
            SetDefaultValues(itemStore, item);
            SetDefaultAndParentCurrency(itemStore, item, control);
            FixListPrice(item);
            UpdateVatDependentFields(item);
            // Convert.ToBoolean returns false for a null field.
            item["IsPriceSum"] = Convert.ToBoolean(parentGood["IsPriceSum"]);
            // Reset before GetChildGoods runs. The irregular pass writes its line count here, and
            // the regular pass reads that count to place its Rank values after the irregular
            // lines.
            item["ChildItemsCount"] = 0;

            OutlookItem[] childGoods;
            Dictionary<OutlookItem, OutlookItem> goodsInCart;
            GetChildGoods(itemStore, item, control, out childGoods, out goodsInCart);

            // Returns before anything is saved. Example: a set in one currency with a regular
            // member that has its own non-zero price in another currency gives two distinct
            // values, so nothing is added.
            if (goodsInCart.Keys.Union(new[] { item }).Select(x => x.GetGuid("SaleCurrencyEn")).Distinct().Count() > 1)
            {
                MessageBoxHelper.Warn(this.GetResourceString("CurrenciesDifferesGoodsInSetCouldNotBeAddedToCart"));
                return false;
            }

            // The set item is saved first, and the lines are saved only if that succeeds.
            if (!base.Save(control, item, itemStore))
            {
                return false;
            }

            foreach (var childGood in childGoods)
            {
                // The line made from this very loaded item: a product that is both a regular and an
                // irregular member is loaded once per pass and has a line for each.
                var good = goodsInCart.FirstOrDefault(x => ReferenceEquals(x.Value, childGood)).Key;
                if (good == null)
                {
                    throw new InvalidOperationException("Unable to find appropriate GoodsInCart item");
                }
                // Every line gets the same flag, taken from the set item.
                good["ListPriceCustomized"] = isListPriceCustomized;
                itemStore.SaveItem(good);
                // Relations are copied from the source good to its line, so the loaded good and
                // its line must stay paired through goodsInCart.
                itemStore.SaveItemRelations(control.srtbCode, childGood.ItemGuid, good);
                new RelationsManager(itemStore).CopyRelations(childGood.ItemGuid, good.ItemGuid, new CopyOnlyAdditionalFieldRelationsRules(),
                    "GoodsInCart");
                EnumValuesRelationsHelper.CopyEnumValuesRelations(itemStore, childGood, good);
            }

            return true;
        }

        private void GetChildGoods(InMemoryItemStore itemStore, OutlookItem parentItem, 
            ItemContainerWithInMemoryChildItems control, out OutlookItem[] goods, out Dictionary<OutlookItem, OutlookItem> goodsInCart)
        {
            // Each cart line with the goods item it was made from.
            goodsInCart = new Dictionary<OutlookItem, OutlookItem>();
            // Applies only to irregular members, and only when it is non-zero (see
            // ProcessChildGoods).
            var parentDiscount = Convert.ToDecimal(parentItem["Discount"]);
            var regularGoods = new OutlookItem[0];
            var irregularGoods = new OutlookItem[0];
            // Irregular members are processed first, so ChildItemsCount already holds their count
            // when the regular pass computes Rank.
            if (iregularGoodsInSet.Count > 0)
            {
                irregularGoods = itemStore.LoadItemsOrdered(iregularGoodsInSet.Values.Select(x => (Guid)x["ChildGUID"]).ToArray(), "Goods");
                ProcessChildGoods(itemStore, parentItem, parentDiscount, control, irregularGoods, false, goodsInCart);

                // At this point goodsInCart holds only the irregular lines, so the parent's summed
                // prices cover irregular members only.
                if (parentItem.GetBoolean("IsPriceSum", false) == true)
                {
                    decimal listPricePriceSum, salePricePriceSum, parentSaleDiscount, parentSalePrice, parentListPrice, sumListPriceTotal;

                    var parentRowItem = new RowItem(parentItem);
                    var childSetRows = new RowItemCollection(goodsInCart.Keys);
                    GoodsItemHelper.GetGoodsInSetPriceSum(itemStore, parentRowItem, childSetRows, out listPricePriceSum, out salePricePriceSum, out parentSaleDiscount,
                        out parentSalePrice, out parentListPrice, out sumListPriceTotal);
                    GoodsItemHelper.UpdatePricesOfParentGood(itemStore, parentRowItem, listPricePriceSum, salePricePriceSum, parentSaleDiscount, 
                        parentSalePrice, parentListPrice, sumListPriceTotal);
                }
            }

            if (regularGoodsInSet.Count > 0)
            {
                regularGoods = itemStore.LoadItemsOrdered(regularGoodsInSet.Values.Select(x => (Guid)x["ChildGUID"]).ToArray(), "Goods");
                ProcessChildGoods(itemStore, parentItem, parentDiscount, control, regularGoods, true, goodsInCart);
            }

            // Uses the same Code filter as ProcessChildGoods, so every returned good has a line in
            // goodsInCart.
            goods = regularGoods.Concat(irregularGoods).Where(x => x["Code"] != null).ToArray();
        }

        private void ProcessChildGoods(InMemoryItemStore itemStore, OutlookItem parentItem, decimal parentDiscount,
            ItemContainerWithInMemoryChildItems control, OutlookItem[] goods, bool isRegularGoodsInSet,
            Dictionary<OutlookItem, OutlookItem> goodsInCart)
        {
            // Counts only goods that have a Code, so skipped goods leave no gaps in the numbering.
            var number = 0;

            foreach (var good in goods)
            {
                if (good["Code"] == null)
                {
                    continue;
                }

                number++;

                var childGuid = good.ItemGuid;
                // The map lookup assumes the loaded good's ItemGuid equals the ChildGUID key it
                // was loaded by.
                var childGoodInSet = isRegularGoodsInSet ? regularGoodsInSet[childGuid] : iregularGoodsInSet[childGuid];

                var goodsInCartItem = new OutlookItem("GoodsInCart");
                // The line starts as a copy of the good's fields, and the steps below overwrite
                // the cart-specific ones.
                good.CopyTo(goodsInCartItem);
                goodsInCart.Add(goodsInCartItem, good);

                ItemManager.SetCreatedItemCompulsoryFields(goodsInCartItem, itemStore.UserGuid);
                ItemManager.SetChangedItemCompulsoryFields(goodsInCartItem, itemStore.UserGuid);
                SetDefaultAndParentCurrency(itemStore, goodsInCartItem, control);

                if (!isRegularGoodsInSet)
                {
                    // Irregular lines get their set-specific fields from this helper, using their
                    // position number.
                    GoodsItemHelper.SetGoodFromSetSpecificInformation(new RowItem(parentItem), new RowItem(goodsInCartItem), number);
                }
                else
                {
                    // Example: parent Rank 10 and three irregular lines give ChildItemsCount 3, so
                    // the regular lines numbered 1 and 2 get ranks 14 and 15.
                    goodsInCartItem["Rank"] = Convert.ToInt32(parentItem["Rank"]) + Convert.ToInt32(parentItem["ChildItemsCount"]) + number;
                    goodsInCartItem["IncludeInCartPrice"] = true;
                    goodsInCartItem["HierarchyInSet"] = goodsInCartItem["Code"];
                    goodsInCartItem["JoinedToGUID"] = parentItem.ItemGuid;
                }

                // Defaults to the set item's currency; a regular member with its own non-zero
                // price may replace it below.
                goodsInCartItem["SaleCurrencyEn"] = parentItem["SaleCurrencyEn"];
                // Example: 2 sets of a member listed with quantity 3 give a line quantity of 6.
                var quantity = Convert.ToDecimal(parentItem["Quantity"]) * Convert.ToDecimal(childGoodInSet["Quantity"]);
                goodsInCartItem["Quantity"] = quantity;
                decimal listPrice, salePrice, discount;
                GetSalePriceAndDiscount(itemStore, control.CompanyGuid, good, out listPrice, out salePrice, out discount);

                // Discounted itemSet price
                if (!isRegularGoodsInSet && parentDiscount != 0)
                {
                    discount = parentDiscount;
                    salePrice = GoodsItemHelper.ComputePrice(itemStore, listPrice, discount);
                }
                else if (isRegularGoodsInSet && childGoodInSet["Price"] != null)
                {
                    // For regular members, a fixed price on the member record replaces the
                    // computed sale price, and the discount is derived back from the list price.
                    salePrice = Convert.ToDecimal(childGoodInSet["Price"]);
                    if (salePrice != 0)
                    {
                        // Only a non-zero fixed price switches the line to the member's currency,
                        // which can make the currency check in Save reject the set.
                        goodsInCartItem["SaleCurrencyEn"] = childGoodInSet.GetGuid("CurrencyEn");
                    }

                    discount = GoodsItemHelper.ComputeDiscount(itemStore, listPrice, salePrice);
                }

                goodsInCartItem["ListPrice"] = listPrice;
                goodsInCartItem["Discount"] = discount;
                goodsInCartItem["SalePriceExcludingVAT"] = salePrice;

                var totalItemPriceExcludingVAT = GoodsItemHelper.ComputePriceTotal(itemStore, salePrice, quantity);
                // VAT always comes from the set item, and a missing rate gives 0.
                var vatRate = parentItem.GetDecimal("VATRate", 0);
                goodsInCartItem["PriceTotalExcludingVAT"] = totalItemPriceExcludingVAT;
                goodsInCartItem["VATRate"] = vatRate;
                // A missing purchase price counts as 0 for the total.
                var pp = goodsInCartItem.GetDecimal("PurchasePrice", 0) ?? 0;

                goodsInCartItem["PurchasePriceTotal"] = GoodsItemHelper.ComputePriceTotal(itemStore, pp, quantity);
                UpdateVatDependentFields(goodsInCartItem);
                SetPriceDateChangedFields(itemStore, goodsInCartItem);
                SetSuperiorItem(itemStore, control, goodsInCartItem);
                UpdateOtherCurrencyFields(itemStore, goodsInCartItem, control);
            }

            if (!isRegularGoodsInSet)
            {
                // Only the irregular pass records its count; the regular lines are not counted in
                // ChildItemsCount.
                parentItem["ChildItemsCount"] = number;
            }
        }

        private void GetSalePriceAndDiscount(InMemoryItemStore itemStore, Guid? companyGuid, OutlookItem good, out decimal listPrice,
            out decimal salePrice, out decimal discount)
        {
            DataRow goodsDiscounts;
            // A company-specific discount row takes priority. Without a company, or without a row,
            // the good's own SalePrice is used.
            if (companyGuid.HasValue && (goodsDiscounts = GoodsItemHelper.GetGoodsDiscounts(itemStore, companyGuid, good.ItemGuid)) != null)
            {
                GoodsItemHelper.GetSalePriceAndDiscount(itemStore, goodsDiscounts, out listPrice, out salePrice, out discount, out _);
            }
            else
            {
                // In this case the list price and the sale price are the same converted amount.
                salePrice = listPrice = GetRecalculatePriceByParentCurrency(good.GetDecimal("SalePrice"), good.GetGuid("SaleCurrencyEn").Value);
            }

            // The discount is always recomputed from the final list and sale prices, replacing the
            // one returned by the discounts row.
            discount = GoodsItemHelper.ComputeDiscount(itemStore, listPrice, salePrice);
        }

        private decimal GetRecalculatePriceByParentCurrency(decimal? value, Guid inputCurrency)
        {
            if (!value.HasValue)
            {
                // A missing price becomes 0.
                return 0;
            }

            var currencyGuid = parentGood.GetGuid("SaleCurrencyEn").Value;
            if (Equals(inputCurrency, currencyGuid))
            {
                return value ?? 0;
            }

            // Conversion uses the rate at the current time.
            try
            {
                return currencyExchangeRateHelper.ConvertToCurrency(value, inputCurrency, currencyGuid, DateTime.Now) ?? 0;
            }
            catch (jalsaRen.Core.Exceptions.ExchangeRateNotDefinedException)
            {
                // When no rate is defined, the amount is kept unconverted rather than failing the
                // save.
                return value ?? 0;
            }
        }

        private void SetSuperiorItem(InMemoryItemStore itemStore, ItemContainerWithInMemoryChildItems control,
            OutlookItem goodsInCartItem)
        {
            var itemIdentificator = GetParentItemIdentificator(control);

            // With no parent identifier, the line gets no Project value and no relation.
            if (itemIdentificator == null)
            {
                return;
            }

            if (itemIdentificator.Equals(control.GetSuperiorItemIdentificator()))
            {
                // The superior item is the new item.
                var row = control.ParentItemDetailForm.ItemDetailContainer.GetFieldControl("SuperiorItem");
                // The new item is not loaded from the store, so its display text is read from the
                // form field, and no relation is saved.
                goodsInCartItem["Project"] = row.Text;
            }
            else
            {
                var superiorItem = itemStore.LoadItem(itemIdentificator);
                goodsInCartItem["Project"] = superiorItem.FileAs;
                // Links the line to the superior item with a PROJECT relation and saves that
                // relation at once.
                var relation = new Relation(goodsInCartItem, superiorItem, itemStore.UserGuid, "PROJECT");
                itemStore.SaveRelation(relation);
            }
        }
    }
}
