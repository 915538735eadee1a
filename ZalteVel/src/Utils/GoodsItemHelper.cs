/*
 * Rolls up, prices and merges cart goods held in an in-memory item store, where a "set" parent row
 * has child rows linked by ParentGUID and each child records its place in HierarchyInSet. Changes
 * to quantity, discount or VAT rate are applied to a row and then pushed down to its children.
 * Child totals are summed back onto the parent by GetGoodsInSetPriceSum and the price-writing
 * overload of UpdatePricesOfParentGood. After the sale-side fields change,
 * UpdateOtherCurrencyFields fills the DefaultCurrency and ParentCurrency copies of each price
 * column. All arithmetic goes through ComputePrice and ComputePriceTotal, so rounding follows
 * CurrencyHelper.
 */
using jalsaRen.Core.Data;
using jalsaRen.Core.Data.Helpers;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Helpers;
using jalsaRen.Core.Interfaces;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace ZalteVel.Utils
{
    /// <summary>
    /// Static helpers only. Each method reads and writes fields through IDataItem/RowItem/DataRow
    /// indexers, so column names must match the GoodsInCart schema exactly.
    /// </summary>
    public class GoodsItemHelper
    {
        public static void UpdatePricesOfParentGood(InMemoryItemStore itemStore, IDataItem item, ItemIdentificator superiorItemIdentificator = null)
        {
            // The parent row is found in one of two ways. If the item is itself a set parent, its
            // own row is looked up again by ItemGuid. If it is a set child, its parent is found
            // through the code prefix of HierarchyInSet.
            DataRow parentGood;
            if (IsSetParentItem(item))
            {
                parentGood = GetGoodInCartDataRow(itemStore, item.ItemGuid);
            }
            else
            {
                parentGood = GetParentGood(itemStore, item);
            }

            // A plain good that is neither parent nor child gets no row here, so nothing is rolled
            // up.
            if (parentGood == null) return;

            // The row is wrapped under the "GoodsInCart" folder name, because
            // UpdateOtherCurrencyFields rejects any other folder.
            RowItem parentGoodRow = new RowItem(parentGood, "GoodsInCart");
            var childGoods = GetChildGoods(itemStore, parentGoodRow);

            if (childGoods.IsEmpty()) return;

            decimal discount;
            decimal listPrice;
            decimal priceTotalSum;
            decimal priceTotalExcludingVatSum;
            decimal purchasePrice;
            decimal purchasePriceTotal;
            // Arguments bind by position to out parameters declared as discount and then
            // listPrice. They are passed on in the same positions to an overload with the same
            // order, so the summed discount reaches that overload's discount parameter.
            GetGoodsInSetPriceSum(itemStore, parentGoodRow, new RowItemCollection(childGoods, "GoodsInCart"), out listPrice, out discount, out priceTotalSum, out priceTotalExcludingVatSum, out purchasePrice, out purchasePriceTotal);
            UpdatePricesOfParentGood(itemStore, parentGoodRow, listPrice, discount, priceTotalSum, priceTotalExcludingVatSum, purchasePrice, purchasePriceTotal);
            // Currency copies are refreshed last, after the parent's prices hold their new values.
            UpdateOtherCurrencyFields(itemStore, parentGoodRow, superiorItemIdentificator);
        }

        /// <summary>
        /// Resolves the currency to convert into. It prefers the item related to the cart line
        /// through the "PROJECT" relation and falls back to the given superior item. It returns
        /// null only when neither exists.
        /// </summary>
        public static Guid? GetParentCurrencyOfGoodsInCart(InMemoryItemStore inMemoryItemStore, Guid GoodsInCartGuid, ItemIdentificator superiorItemIdentificator = null)
        {
            ItemIdentificator cartIdentificator = new InMemoryRelationsManager(inMemoryItemStore).GetSingleRelatedItemIdentificator(GoodsInCartGuid, "PROJECT", null);
            if (cartIdentificator == null && superiorItemIdentificator == null)
            {
                return null;
            }

            return new CurrencyExchangeRateHelper(inMemoryItemStore, false).GetItemCurrency(cartIdentificator ?? superiorItemIdentificator);
        }

        /// <summary>
        /// Writes rolled-up set values onto the parent. Unit sale prices come from the averaged
        /// list price and discount. Totals are the children's sums taken as they are. Example: list
        /// 100, VATRate 0.2, discount 0.1 gives SalePrice 108 and SalePriceExcludingVAT 90 (before
        /// rounding), so VAT is 18.
        /// </summary>
        public static void UpdatePricesOfParentGood(InMemoryItemStore itemStore, RowItem item, decimal discount, decimal listPrice, decimal priceTotalSum, decimal priceTotalExcludingVatSum, decimal purchasePrice, decimal purchasePriceTotal)
        {
            decimal vatRate = Convert.ToDecimal(item["VATRate"]);
            decimal newSalePrice = ComputePrice(itemStore, listPrice * (1 + vatRate), discount);
            decimal newSalePriceExcludingVAT = ComputePrice(itemStore, listPrice, discount);

            item["ListPrice"] = listPrice;
            item["Discount"] = discount;
            item["SalePrice"] = newSalePrice;
            item["SalePriceExcludingVAT"] = newSalePriceExcludingVAT;
            // VAT and VATTotal are differences of already rounded values, so gross always equals
            // net plus VAT exactly.
            item["VAT"] = newSalePrice - newSalePriceExcludingVAT;
            item["PriceTotal"] = priceTotalSum;
            item["PriceTotalExcludingVAT"] = priceTotalExcludingVatSum;
            item["VATTotal"] = priceTotalSum - priceTotalExcludingVatSum;
            item["PurchasePrice"] = purchasePrice;
            item["PurchasePriceTotal"] = purchasePriceTotal;
        }

        /// <summary>
        /// Sums child lines into parent-level figures. List price and discount are weighted by
        /// quantity, then turned back into a discount ratio and a unit list price per parent
        /// quantity. Example, assuming rounding changes nothing: child A has list 10, qty 2,
        /// discount 0.1, and child B has list 5, qty 1, discount 0. That gives line list 20 and 5
        /// and absolute discount 2. The result is a discount of 2/25 = 0.08, and a list price of 25
        /// for parent qty 1 or 12.5 for parent qty 2.
        /// </summary>
        public static void GetGoodsInSetPriceSum(InMemoryItemStore itemStore, RowItem parentGoodInCart, RowItemCollection goodsInCart, out decimal discount, out decimal listPrice, out decimal priceTotalSum, out decimal priceTotalExcludingVatSum, out decimal purchasePrice, out decimal purchasePriceTotal)
        {
            CurrencyHelper currencyHelper = new CurrencyHelper(itemStore);
            // All outputs start at zero, so a null collection returns zeros instead of leaving out
            // parameters unassigned.
            priceTotalSum = priceTotalExcludingVatSum = listPrice = discount = purchasePrice = purchasePriceTotal = 0;
            if (goodsInCart == null) return;
            // quantitySum is accumulated but not read after the loop.
            decimal quantitySum = 0;

            foreach (RowItem goodInCart in goodsInCart)
            {
                decimal quantity = Convert.ToDecimal(goodInCart["Quantity"]);
                decimal locListPrice = currencyHelper.Round((Convert.ToDecimal(goodInCart["ListPrice"]) * quantity));
                // At this point discount holds an absolute amount (ratio times line list price).
                // The division after the loop turns it back into a ratio.
                discount += currencyHelper.RoundDiscount(Convert.ToDecimal(goodInCart["Discount"]) * locListPrice);
                listPrice += locListPrice;
                quantitySum += quantity;

                priceTotalSum += Convert.ToDecimal(goodInCart["PriceTotal"]);
                priceTotalExcludingVatSum += Convert.ToDecimal(goodInCart["PriceTotalExcludingVAT"]);
                // PurchasePrice is summed per line without multiplying by quantity, unlike the
                // list price.
                purchasePrice += Convert.ToDecimal(goodInCart["PurchasePrice"]);
                purchasePriceTotal += Convert.ToDecimal(goodInCart["PurchasePriceTotal"]);
            }

            // With a zero summed list price, the division is skipped and both values stay as raw
            // sums.
            if (listPrice != 0)
            {
                discount = currencyHelper.RoundDiscount(discount / listPrice);
                decimal quantityOfParentGood = Convert.ToDecimal(parentGoodInCart["Quantity"]);
                // A parent quantity of zero or less leaves listPrice as the whole-set total
                // instead of a per-unit price.
                if (quantityOfParentGood > 0)
                {
                    listPrice = listPrice / quantityOfParentGood;
                }
            }
        }

        /// <summary>
        /// A row that is itself a set child cannot have children, so it returns null rather than
        /// running a search. Otherwise every store row whose ParentGUID equals the parent's
        /// ItemGuid is returned.
        /// </summary>
        public static IEnumerable<DataRow> GetChildGoods(InMemoryItemStore itemStore, IDataItem parentSetItem)
        {
            if (IsFromSetItem(parentSetItem)) return null;
            return itemStore.SearchInMemoryStore(x => x.GetGuid("ParentGUID") == parentSetItem.ItemGuid);
        }

        /// <summary>
        /// Same parent test as GetChildGoods, narrowed to the child whose Code equals
        /// childItemCode. If several match, the first one found is returned.
        /// </summary>
        public static DataRow GetChildGood(InMemoryItemStore itemStore, RowItem parentSetItem, string childItemCode)
        {
            if(IsFromSetItem(parentSetItem)) return null;
            var result = itemStore.SearchInMemoryStore(x => x.GetGuid("ParentGUID") == parentSetItem.ItemGuid && Convert.ToString(x["Code"]) == childItemCode);
            if(result.Count() == 0) return null;
            return result.First();
        }

        /// <summary>
        /// Folds newItem into existingItem. The combined quantity and its totals are first written
        /// onto newItem. Then newItem's columns are copied across, so the recomputed quantity and
        /// totals reach existingItem through that copy.
        /// </summary>
        public static void MergeItems(InMemoryItemStore itemStore, RowItem existingItem, RowItem newItem)
        {
            decimal oldQuantity = Convert.ToDecimal(existingItem["Quantity"]);
            decimal additionalQuantity = Convert.ToDecimal(newItem["Quantity"]);
            decimal newSalePrice = Convert.ToDecimal(newItem["SalePrice"]);
            decimal newSalePriceExculingVat = Convert.ToDecimal(newItem["SalePriceExcludingVAT"]);
            decimal newDiscount = Convert.ToDecimal(newItem["Discount"]);
            decimal newQuantity = oldQuantity + additionalQuantity;
            // Totals use newItem's unit prices, not existingItem's, so the incoming line's price
            // wins after the merge.
            decimal newPriceTotalSum = ComputePriceTotal(itemStore, newSalePrice, newQuantity);
            decimal newPriceTotalExcludingVatSum = ComputePriceTotal(itemStore, newSalePriceExculingVat, newQuantity);

            newItem["Quantity"] = newQuantity;
            newItem["PriceTotal"] = newPriceTotalSum;
            newItem["PriceTotalExcludingVAT"] = newPriceTotalExcludingVatSum;
            newItem["VATTotal"] = newPriceTotalSum - newPriceTotalExcludingVatSum;

            AdditionalFieldsManager additionalFieldsManager = new AdditionalFieldsManager(itemStore);
            foreach (string columnName in newItem.ColumnNames)
            {
                string stringSeparator;
                // Text-like fields are appended rather than replaced, using the separator that
                // IsMergeableField chooses.
                if (IsMergeableField(additionalFieldsManager, columnName, out stringSeparator))
                {
                    string colValue = Convert.ToString(newItem[columnName]).Trim();
                    string existingColValue = Convert.ToString(existingItem[columnName]);
                    // Blank incoming text, or text already present as one of the existing entries,
                    // leaves the existing value untouched. This keeps repeated merges from
                    // duplicating the same note.
                    if (!string.IsNullOrEmpty(colValue) && !IsStringContained(colValue, existingColValue, stringSeparator))
                    {
                        if (!string.IsNullOrEmpty(existingColValue))
                        {
                            colValue = existingColValue + stringSeparator + colValue;
                        }

                        existingItem[columnName] = colValue;
                    }
                }
                else if (!itemStore.IsSystemColumn(columnName))
                {
                    existingItem[columnName] = newItem[columnName];
                }
            }

            // The parent test runs after the copy, so it sees whatever IsFromSet and
            // ChildItemsCount values the copy left on existingItem.
            if (IsSetParentItem(existingItem))
            {
                // Children are scaled by the ratio of new to old parent quantity, and then all of
                // them get the new line's discount.
                UpdateQuantityOfChildGoods(itemStore, existingItem, oldQuantity, oldQuantity + additionalQuantity);
                UpdateDiscountOfChildGoods(itemStore, existingItem, newDiscount);
            }
        }

        /// <summary>
        /// Scales each child's quantity in proportion: a child with qty 3 under a parent going from
        /// 2 to 4 becomes 3 / 2 * 4 = 6. previousQuantity must be non-zero, because decimal
        /// division by zero throws.
        /// </summary>
        public static void UpdateQuantityOfChildGoods(InMemoryItemStore itemStore, IDataItem parentSetItem, decimal previousQuantity, decimal newQuantity)
        {
            var childGoods = GetChildGoods(itemStore, parentSetItem);
            if (childGoods.IsEmpty()) return;

            foreach (DataRow row in childGoods)
            {
                decimal rowQuantity = Convert.ToDecimal(row["Quantity"]);
                UpdateGoodItemQuantity(itemStore, new RowItem(row, "GoodsInCart"), rowQuantity / previousQuantity * newQuantity);
            }
        }

        /// <summary>
        /// Order matters: the line itself is repriced first, then its children get the same
        /// discount, and the currency copies are refreshed from the new prices.
        /// </summary>
        public static void UpdatePricesAfterDiscountChanged(InMemoryItemStore itemStore, IDataItem goodsInCartItem, decimal newDiscount, ItemIdentificator cartSuperiorItem, decimal? salePriceWithDiscounts = null)
        {
            UpdateDiscountOnGoodsInCart(itemStore, goodsInCartItem, newDiscount, salePriceWithDiscounts);
            UpdateDiscountOfChildGoods(itemStore, goodsInCartItem, newDiscount);
            UpdateOtherCurrencyFields(itemStore, goodsInCartItem, cartSuperiorItem);
        }

        public static void UpdateDiscountOfChildGoods(InMemoryItemStore itemStore, IDataItem parentSetItem, decimal newDiscount)
        {
            var childGoods = GetChildGoods(itemStore, parentSetItem);
            if (childGoods.IsEmpty()) return;
            foreach (DataRow row in childGoods)
            {
                UpdateDiscountOnGoodsInCart(itemStore, new RowItem(row, "GoodsInCart"), newDiscount);
            }
        }

        /// <summary>
        /// Reprices one line for a discount. VATIncluded says whether ListPrice is gross or net,
        /// and the other price is derived from it. Example: list 120 with VAT included, rate 0.2,
        /// discount 0.25 gives sale 90 and net 75. The same list excluding VAT gives sale 108 and
        /// net 90.
        /// </summary>
        public static void UpdateDiscountOnGoodsInCart(InMemoryItemStore itemStore, IDataItem childGood, decimal newDiscount, decimal? salePriceWithDiscounts = null)
        {
            decimal quantity = childGood.GetDecimal("Quantity", 0).Value;
            decimal listPrice = childGood.GetDecimal("ListPrice", 0).Value;
            decimal vatRate = childGood.GetDecimal("VATRate", 0).Value;
            var vatIncluded = childGood.GetBoolean("VATIncluded", false).Value;
            decimal newSalePriceExcludingVAT;

            // With no override, both prices are derived from ListPrice and rounded by
            // ComputePrice.
            if (salePriceWithDiscounts == null)
            {
                salePriceWithDiscounts = ComputePrice(itemStore, vatIncluded ? listPrice : listPrice * (1 + vatRate), newDiscount);
                newSalePriceExcludingVAT = ComputePrice(itemStore, !vatIncluded ? listPrice : listPrice / (1 + vatRate), newDiscount);
            }
            else
            {
                // An override is taken as the final unit price, on the same gross or net basis as
                // ListPrice. The other price is derived from it without rounding, and Discount is
                // still stored as newDiscount.
                newSalePriceExcludingVAT = !vatIncluded
                                               ? salePriceWithDiscounts.Value
                                               : salePriceWithDiscounts.Value / (1 + vatRate);
                salePriceWithDiscounts = vatIncluded
                          ? salePriceWithDiscounts
                          : salePriceWithDiscounts.Value * (1 + vatRate);
            }

            decimal priceTotalExcludingVat = ComputePriceTotal(itemStore, newSalePriceExcludingVAT, quantity);
            decimal priceTotal = ComputePriceTotal(itemStore, salePriceWithDiscounts.Value, quantity);

            childGood["Discount"] = newDiscount;
            childGood["SalePrice"] = salePriceWithDiscounts.Value;
            childGood["SalePriceExcludingVAT"] = newSalePriceExcludingVAT;
            childGood["VAT"] = salePriceWithDiscounts.Value - newSalePriceExcludingVAT;
            childGood["PriceTotal"] = priceTotal;
            childGood["PriceTotalExcludingVAT"] = priceTotalExcludingVat;
            childGood["VATTotal"] = priceTotal - priceTotalExcludingVat;
        }

        /// <summary>
        /// Applies a new VAT rate to each child. The net sale price is kept and the gross price
        /// becomes net times (1 + rate), so the discount and net totals stay the same.
        /// </summary>
        public static void UpdateVatRateOfChildGoods(InMemoryItemStore itemStore, IDataItem parentSetItem, decimal newVatRate)
        {
            var childGoods = GetChildGoods(itemStore, parentSetItem);

            if (childGoods.IsEmpty()) return;

            foreach (DataRow row in childGoods)
            {
                decimal quantity = Convert.ToDecimal(row["Quantity"]);
                decimal listPrice = Convert.ToDecimal(row["ListPrice"]);
                decimal newExcludingVatSalePrice = Convert.ToDecimal(row["SalePriceExcludingVAT"]);
                decimal newSalePriceWitDiscounts = newExcludingVatSalePrice * (1 + newVatRate);
                // The variable names are crossed: the first total is the net one and is written to
                // PriceTotalExcludingVAT, and the second is the gross one and is written to
                // PriceTotal.
                decimal newPriceTotalWithDiscounts = ComputePriceTotal(itemStore, newExcludingVatSalePrice, quantity);
                decimal newPriceTotalExcludingVatWithDiscounts = ComputePriceTotal(itemStore, newSalePriceWitDiscounts, quantity);

                row["VATRate"] = newVatRate;
                row["SalePrice"] = newSalePriceWitDiscounts;
                row["SalePriceExcludingVAT"] = newExcludingVatSalePrice;
                row["VAT"] = newSalePriceWitDiscounts - newExcludingVatSalePrice;
                row["PriceTotal"] = newPriceTotalExcludingVatWithDiscounts;
                row["PriceTotalExcludingVAT"] = newPriceTotalWithDiscounts;
                row["VATTotal"] = newPriceTotalExcludingVatWithDiscounts - newPriceTotalWithDiscounts;
            }
        }

        /// <summary>
        /// Fills the DefaultCurrency and ParentCurrency copies of nine price columns. Purchase
        /// columns convert from PurchaseCurrencyEn and sale-side columns from SaleCurrencyEn, each
        /// at the date in its own changed-date column.
        /// </summary>
        public static void UpdateOtherCurrencyFields(InMemoryItemStore inMemoryItemStore, IDataItem item, Guid? parentCurrencyGuid)
        {
            if (item.FolderName != "GoodsInCart")
            {
                throw new ArgumentException("Invalid OutlookItem ObjectType");
            }

            CurrencyExchangeRateHelper currencyExchangeRateHelper = new CurrencyExchangeRateHelper(inMemoryItemStore, true);
            UpdateOtherPricesOfColumn(currencyExchangeRateHelper, item, "PurchasePrice", "PurchaseCurrencyEn", "PurchasePriceChanged", parentCurrencyGuid);
            UpdateOtherPricesOfColumn(currencyExchangeRateHelper, item, "PurchasePriceTotal", "PurchaseCurrencyEn", "PurchasePriceTotalChanged", parentCurrencyGuid);
            UpdateOtherPricesOfColumn(currencyExchangeRateHelper, item, "SalePrice", "SaleCurrencyEn", "SalePriceChanged", parentCurrencyGuid);
            UpdateOtherPricesOfColumn(currencyExchangeRateHelper, item, "PriceTotal", "SaleCurrencyEn", "PriceTotalChanged", parentCurrencyGuid);
            UpdateOtherPricesOfColumn(currencyExchangeRateHelper, item, "ListPrice", "SaleCurrencyEn", "ListPriceChanged", parentCurrencyGuid);
            UpdateOtherPricesOfColumn(currencyExchangeRateHelper, item, "PriceTotalExcludingVAT", "SaleCurrencyEn", "PriceTotalChanged", parentCurrencyGuid);
            UpdateOtherPricesOfColumn(currencyExchangeRateHelper, item, "VATTotal", "SaleCurrencyEn", "PriceTotalChanged", parentCurrencyGuid);
            UpdateOtherPricesOfColumn(currencyExchangeRateHelper, item, "SalePriceExcludingVAT", "SaleCurrencyEn", "SalePriceChanged", parentCurrencyGuid);
            UpdateOtherPricesOfColumn(currencyExchangeRateHelper, item, "VAT", "SaleCurrencyEn", "SalePriceChanged", parentCurrencyGuid);
        }

        /// <summary>
        /// Deletes a cart line together with its whole set subtree. Children are removed first by
        /// recursion through ParentGUID. Lines joined to this one have JoinedToGUID cleared, and
        /// both relations are dropped before the row itself is deleted.
        /// </summary>
        internal static void RemoveGoodsFromItemStore(InMemoryItemStore inMemoryStore, Guid cartGuid, Guid itemGuid)
        {
            // Child cleanup runs only when the store has a child table; the relation and item
            // removal below runs either way.
            if (inMemoryStore.ChildItems.Tables.Count > 0)
            {
                foreach (DataRow rowWithChildItem in inMemoryStore.ChildItems.Tables[0].Select(string.Format("ParentGUID = '{0}'", itemGuid)))
                {
                    RemoveGoodsFromItemStore(inMemoryStore, cartGuid, (Guid)rowWithChildItem["ItemID"]);
                }

                foreach (DataRow rowWithChildItem in inMemoryStore.ChildItems.Tables[0].Select(string.Format("JoinedToGUID = '{0}'", itemGuid)))
                {
                    rowWithChildItem["JoinedToGUID"] = DBNull.Value;
                }
            }

            // Relations are keyed by the current user's guid, so this removes the relations
            // created under that user.
            Guid userGuid = PermissionsManager.Create(inMemoryStore).UserGuid;
            UniqueRelation cartToGoodsRelation = new UniqueRelation(cartGuid, itemGuid, "Carts", "GoodsInCart", userGuid, "GOODSINCART");
            inMemoryStore.RemoveRelation(cartToGoodsRelation);

            UniqueRelation goodsInCartToGoodsRelation = new RelationsManager(inMemoryStore).SearchUniqueRelation(itemGuid, "GOODSINFO", userGuid);
            inMemoryStore.RemoveRelation(goodsInCartToGoodsRelation);

            inMemoryStore.DeleteItem(itemGuid, "GoodsInCart");
        }

        /// <summary>
        /// Checks that the superior item is a project or lead and resolves its currency before
        /// converting. Without a superior item, parentCurrency stays null and every ParentCurrency
        /// column is cleared.
        /// </summary>
        public static void UpdateOtherCurrencyFields(InMemoryItemStore inMemoryItemStore, IDataItem item, ItemIdentificator superiorItemIdentificator = null)
        {
            if (item.FolderName != "GoodsInCart")
            {
                throw new ArgumentException("Invalid OutlookItem ObjectType");
            }

            Guid? parentCurrency = null;
            if (superiorItemIdentificator != null)
            {
                if (superiorItemIdentificator.FolderName != "Projects" && superiorItemIdentificator.FolderName != "Leads")
                {
                    throw new ArgumentException("Invalid toplevelSuperiorItem ObjectType");
                }

                parentCurrency = GetParentCurrencyOfGoodsInCart(inMemoryItemStore, item.ItemGuid, superiorItemIdentificator);
            }

            UpdateOtherCurrencyFields(inMemoryItemStore, item, parentCurrency);
        }

        /// <summary>
        /// Writes two derived values for one column. &lt;column&gt;DefaultCurrency is converted
        /// from the source currency. &lt;column&gt;ParentCurrency is converted into the parent
        /// currency, or set to null when there is none. The changed-date column fixes the
        /// exchange-rate date, and the current time is used when it is empty.
        /// </summary>
        private static void UpdateOtherPricesOfColumn(CurrencyExchangeRateHelper currencyExchangeRateHelper, IDataItem item, string columnName, string sourceCurrencyColumnName, string changedDateColumnName, Guid? parentCurrencyGuid = null)
        {
            item.SetDecimal(columnName + "DefaultCurrency",
                currencyExchangeRateHelper.ConvertToDefaultCurrency(
                    item.GetDecimal(columnName),
                    (Guid)item.GetGuid(sourceCurrencyColumnName),
                    item.GetDateTime(changedDateColumnName) ?? DateTime.Now));

            string parentCurrencyColumn = columnName + "ParentCurrency";
            if (parentCurrencyGuid != null)
            {
                item.SetDecimal(parentCurrencyColumn,
                    currencyExchangeRateHelper.ConvertToCurrency(
                        item.GetDecimal(columnName),
                        (Guid)item.GetGuid(sourceCurrencyColumnName),
                        (Guid)parentCurrencyGuid,
                        item.GetDateTime(changedDateColumnName) ?? DateTime.Now));
            }
            else
            {
                item.SetDecimal(parentCurrencyColumn, null);
            }
        }

        /// <summary>
        /// Matches on ItemID across the whole store and takes the first hit, or returns null when
        /// nothing matches.
        /// </summary>
        public static DataRow GetGoodInCartDataRow(InMemoryItemStore itemStore, Guid itemGuid)
        {
            var result = itemStore.SearchInMemoryStore(x => x.GetGuid("ItemID") == itemGuid);
            if (result.IsEmpty()) return null;
            return result.First();
        }

        /// <summary>
        /// Only set children have a parent. HierarchyInSet such as "KIT1/002" gives the parent code
        /// "KIT1", and the first store row with that Code is returned.
        /// </summary>
        private static DataRow GetParentGood(InMemoryItemStore itemStore, IDataItem item)
        {
            if (!IsFromSetItem(item)) return null;

            string hierarchyInSet = (string)item["HierarchyInSet"];
            // A set child with a HierarchyInSet that is empty or has no slash is inconsistent, so
            // this throws instead of guessing a parent.
            if (string.IsNullOrEmpty(hierarchyInSet) || !hierarchyInSet.Contains("/")) throw new InvalidOperationException(string.Format("Invalid HierarchyInSet '{0}'", hierarchyInSet));

            string parentGoodCode = hierarchyInSet.Split('/')[0];
            var result = itemStore.SearchInMemoryStore(x => (string)(x.GetColumnValueNormalized("Code") ?? string.Empty) == parentGoodCode);
            if (result.IsEmpty()) return null;
            return result.First();
        }

        /// <summary>
        /// A row is a set parent when it is not itself a set child and has at least one child
        /// recorded in ChildItemsCount. A null item is never a parent.
        /// </summary>
        public static bool IsSetParentItem(IDataItem item)
        {
            if (item == null) return false;
            if (IsFromSetItem(item)) return false;
            return Convert.ToInt32(item["ChildItemsCount"]) > 0;
        }

        public static bool IsFromSetItem(IDataItem item)
        {
            return Convert.ToBoolean(item["IsFromSet"]);
        }

        public static bool IsFromSetItem(DataRow dataRow)
        {
            return Convert.ToBoolean(dataRow.GetColumnValueNormalized("IsFromSet"));
        }

        internal static bool IsJoinedItem(DataRow dataRow)
        {
            return dataRow.GetGuid("JoinedToGUID").HasValue;
        }

        /// <summary>
        /// Marks childItem as a member of parentItem's set. Its Rank is the parent's rank plus
        /// rankInSet, so children sort right after the parent. IncludeInCartPrice is the opposite
        /// of the parent's IsPriceSum, so children count toward the cart price only when the
        /// parent's price is not their sum.
        /// </summary>
        public static void SetGoodFromSetSpecificInformation(RowItem parentItem, RowItem childItem, int rankInSet)
        {
            bool isPriceSum = Convert.ToBoolean(parentItem["IsPriceSum"]);
            childItem["HierarchyInSet"] = CreateHierarchyStringForChildGood(parentItem, rankInSet);
            childItem["Rank"] = Convert.ToInt32(parentItem["Rank"]) + rankInSet;
            childItem["IsFromSet"] = true;
            childItem["ParentGUID"] = parentItem["ItemID"];
            childItem["IncludeInCartPrice"] = !isPriceSum;
        }

        public static string CreateHierarchyStringForChildGood(IDataItem parentItem, int index)
        {
            // The index is zero-padded to at least three digits: code "KIT1" and index 7 give
            // "KIT1/007", while index 1234 gives "KIT1/1234".
            return string.Format("{0}/{1:000}", parentItem["Code"], index);
        }

        /// <summary>
        /// Changes only the quantity and recomputes the sale, net, VAT and purchase totals from the
        /// unchanged unit prices. Example: sale 12.5 and qty 4 give PriceTotal 50 after rounding.
        /// </summary>
        public static void UpdateGoodItemQuantity(ILocalItemStore itemStore, RowItem goodInCartItem, decimal quantity)
        {
            decimal salePrice = Convert.ToDecimal(goodInCartItem["SalePrice"]);
            decimal salePriceExcludingVAT = Convert.ToDecimal(goodInCartItem["SalePriceExcludingVAT"]);
            decimal priceTotal = ComputePriceTotal(itemStore, salePrice, quantity);
            decimal priceTotalExcludingVAT = ComputePriceTotal(itemStore, salePriceExcludingVAT, quantity);
            decimal purchasePriceTotal = ComputePriceTotal(itemStore, Convert.ToDecimal(goodInCartItem["PurchasePrice"]), quantity);

            goodInCartItem["Quantity"] = quantity;
            goodInCartItem["PriceTotal"] = priceTotal;
            goodInCartItem["PriceTotalExcludingVAT"] = priceTotalExcludingVAT;
            goodInCartItem["VATTotal"] = priceTotal - priceTotalExcludingVAT;
            goodInCartItem["PurchasePriceTotal"] = purchasePriceTotal;
        }

        /// <summary>
        /// Chooses list price, sale price and discount from a discount row. If individual prices
        /// count as discounts, or the row has its own discount, both prices are read and a missing
        /// discount is derived from them. Otherwise the sale price serves as both prices with zero
        /// discount.
        /// </summary>
        internal static void GetSalePriceAndDiscount(ILocalItemStore itemStore, DataRow goodDiscountDataRow, out decimal listPrice, out decimal salePrice, out decimal discount, out Guid salePriceCurrency)
        {
            if (itemStore == null) throw new ArgumentNullException("itemStore");
            GlobalSettingsManager globalSettingsManager = new GlobalSettingsManager(itemStore, null);
            if (globalSettingsManager.UseIndividualPriceAsDiscount || goodDiscountDataRow["Discount"] != DBNull.Value)
            {
                listPrice = goodDiscountDataRow.GetDecimal("ListPrice") ?? 0;
                salePrice = goodDiscountDataRow.GetDecimal("SalePrice") ?? 0;
                discount = goodDiscountDataRow.GetDecimal("Discount") ?? ComputeDiscount(itemStore, listPrice, salePrice);
                // SaleCurrencyEn must be present in the row; .Value throws when it is empty.
                salePriceCurrency = goodDiscountDataRow.GetGuid("SaleCurrencyEn").Value;
            }
            else
            {
                salePrice = listPrice = goodDiscountDataRow.GetDecimal("SalePrice") ?? 0;
                discount = 0;
                salePriceCurrency = goodDiscountDataRow.GetGuid("SaleCurrencyEn").Value;
            }
        }

        /// <summary>
        /// Runs the GetGoodsDiscounts table-valued function for the company and good, and keeps
        /// only its first row.
        /// </summary>
        internal static DataRow GetGoodsDiscounts(ILocalItemStore itemStore, Guid? companyGuid, Guid goodsGuid)
        {
            DataSet goodsWithDiscounts = itemStore.ExecuteTableValuedFunction("GetGoodsDiscounts", companyGuid, goodsGuid);
            return goodsWithDiscounts.GetFirstRow();
        }

        /// <summary>
        /// Discount as a fraction of the list price: list 200 and sale 150 give 1 - 0.75 = 0.25. A
        /// zero list price gives 0 rather than dividing.
        /// </summary>
        public static decimal ComputeDiscount(ILocalItemStore itemStore, decimal listPrice, decimal saleprice)
        {
            CurrencyHelper currencyHelper = new CurrencyHelper(itemStore);
            if (listPrice == 0) return 0;
            return currencyHelper.RoundDiscount(1 - saleprice / listPrice);
        }

        /// <summary>
        /// Applies a fractional discount and rounds with CurrencyHelper: list 100 and discount 0.15
        /// give 85.
        /// </summary>
        public static decimal ComputePrice(ILocalItemStore itemStore, decimal listPrice, decimal discount)
        {
            decimal newSalePrice = listPrice * (1 - discount);
            return new CurrencyHelper(itemStore).Round(newSalePrice);
        }

        public static decimal ComputePriceTotal(IItemStore itemStore, decimal salePrice, decimal quantity)
        {
            decimal priceTotal = salePrice * quantity;
            return new CurrencyHelper(itemStore).Round(priceTotal);
        }

        /// <summary>
        /// Loads the parent good and its set members that have IncludeInCart = 1, ordered by Rank.
        /// It returns false when the parent is missing or has no such members. In the second case
        /// parentGood is still set.
        /// </summary>
        public static bool TryGetGoodsInSetItems(ILocalItemStore itemStore, Guid parentItemGuid, out OutlookItem parentGood, out OutlookItem[] goodsInSet)
        {
            if (itemStore == null)
            {
                throw new ArgumentNullException("itemStore");
            }

            parentGood = itemStore.LoadItem(parentItemGuid, "Goods");
            goodsInSet = null;

            if (parentGood == null)
            {
                return false;
            }

            DbQueryParameter[] parameters =
                    {
                        new DbQueryParameter("@ParentGUID", parentGood.ItemGuid)
                    };
            goodsInSet = itemStore.SearchItems("ParentGUID = @ParentGUID AND IncludeInCart = 1", "GoodsInSet", parameters, "Rank ASC");

            if (goodsInSet.IsEmpty())
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Despite the name, this compares discounts: it is true only when every child's Discount
        /// equals the parent's, or when there are no children.
        /// </summary>
        public static bool IsQuantityEqualOnWholeSet(InMemoryItemStore itemStore, RowItem parentSetItem)
        {
            decimal parentDiscount = Convert.ToDecimal(parentSetItem["Discount"]);
            var childGoods = GetChildGoods(itemStore, parentSetItem);

            if (childGoods.IsEmpty()) return true;

            foreach (DataRow row in childGoods)
            {
                if (Convert.ToDecimal(row["Discount"]) != parentDiscount) return false;
            }

            return true;
        }

        /// <summary>
        /// Tells whether stringToFind is already one of the separator-delimited entries of
        /// stringToSearchIn. Example: with ", ", "b" is found in "a, b" because ", a, b, " contains
        /// ", b, ". The last step trims each entry and compares exactly, which catches entries with
        /// extra spaces around them.
        /// </summary>
        private static bool IsStringContained(string stringToFind, string stringToSearchIn, string separator)
        {
            if (stringToSearchIn.IsEmpty())
            {
                return false;
            }

            if ((separator + stringToSearchIn + separator).IndexOf(separator + stringToFind + separator) >= 0)
            {
                return true;
            }

            if ((stringToSearchIn + separator).IndexOf(stringToFind + separator) == 0)
            {
                return true;
            }

            string[] parts = stringToSearchIn.Split(new string[] { separator }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < parts.Length; i++)
            {
                parts[i] = parts[i].Trim();
            }

            return Array.IndexOf(parts, stringToFind) >= 0;
        }

        /// <summary>
        /// Decides which columns MergeItems appends to instead of overwriting. Description and Note
        /// use a blank line as separator. Text and combo additional fields use ", ", memo fields
        /// use a blank line, and every other column is not merged.
        /// </summary>
        private static bool IsMergeableField(AdditionalFieldsManager additionalFieldsManager, string columnName, out string stringSeparator)
        {
            if (columnName == "Description" || columnName == "Note")
            {
                stringSeparator = Environment.NewLine + Environment.NewLine;
                return true;
            }

            if (!AdditionalFieldsManager.IsAdditionalFieldColumn(columnName))
            {
                stringSeparator = null;
                return false;
            }

            AdditionalFieldType additionalFieldType = additionalFieldsManager.GetAdditionalFieldItem("GoodsInCart", columnName).Type;
            // The separator is set before the type check, so non-mergeable additional fields also
            // get ", ". MergeItems uses it only when this method returns true.
            stringSeparator = additionalFieldType == AdditionalFieldType.MemoBox ? Environment.NewLine + Environment.NewLine : ", ";
            switch (additionalFieldType)
            {
                case AdditionalFieldType.TextBox:
                case AdditionalFieldType.ComboBox:
                case AdditionalFieldType.MemoBox:
                    return true;
            }

            return false;
        }
    }
}
