/*
 * Holds one goods item's price data: list, optional sale and purchase prices, a discount and a
 * currency Guid for each price, all set only by the constructor.
 */
using System;

namespace ZalteVel
{
    internal class GoodItemPrices
    {
        internal GoodItemPrices(Guid? goodsItemGuid, decimal listPrice, decimal? salePrice, decimal discount, Guid listPriceCurrency, Guid salePriceCurrency, decimal purchasePrice, Guid purchaseCurrency)
        {
            this.GoodsItemGuid = goodsItemGuid;
            this.ListPrice = listPrice;
            this.SalePrice = salePrice;
            this.Discount = discount;
            this.ListPriceCurrency = listPriceCurrency;
            this.SalePriceCurrency = salePriceCurrency;
            this.PurchasePrice = purchasePrice;
            this.PurchaseCurrency = purchaseCurrency;
        }

        /// <summary>
        /// Nullable, so a price record can exist without a goods item; the constructor stores null
        /// unchanged.
        /// </summary>
        internal Guid? GoodsItemGuid { get; private set; }
        internal decimal ListPrice { get; private set; }
        /// <summary>
        /// SalePrice may be null while SalePriceCurrency is not, so a currency Guid is kept even
        /// without a sale price.
        /// </summary>
        internal decimal? SalePrice { get; private set; }
        internal decimal Discount { get; private set; }
        internal Guid ListPriceCurrency { get; private set; }
        internal Guid SalePriceCurrency { get; private set; }
        internal decimal PurchasePrice { get; private set; }
        internal Guid PurchaseCurrency { get; private set; }
    }
}
