/*
 * Sale-price currency box that, when VAT is included, loads the stored VAT-inclusive sale price
 * and, on save, derives the VAT-exclusive unit price and both totals from the container's quantity
 * and VAT-rate controls.
 */
using System;
using jalsaRen.Core.Data;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;
using ZalteVel.Utils;

namespace ZalteVel.Controls
{
    internal class CartSalePriceCurrencyBox : CartCurrencyBoxBase
    {
        public override void LoadItem(OutlookItem diItem, bool isUpdating)
        {
            base.LoadItem(diItem, isUpdating);

            // When VAT is included the stored SalePrice overrides the value loaded by the base.
            if (diItem.GetBoolean("VATIncluded", false).Value)
            {
                EditValue = diItem.GetDecimal("SalePrice", default(decimal)).Value;
            }
        }

        public override bool SaveIntoItem(OutlookItem diItem)
        {
            if (!base.SaveIntoItem(diItem))
            {
                return false;
            }

            var dataItemContainer = (ItemContainerWithInMemoryChildItems)OutlookItemContainer;

            var unitPriceWithVAT = NumericValue;
            var unitPriceWithoutVAT = unitPriceWithVAT;

            var quantity = dataItemContainer.qbQuantity.NumericValue;

            var vatRate = Convert.ToDecimal(dataItemContainer.ctrlVatRate.Value);

            // The rate is used as a fraction: with VAT included, 121 at rate 0.21 gives 121 / 1.21
            // = 100 excluding VAT. Without VAT included, the entered price is treated as already
            // exclusive.
            if (dataItemContainer.ctrlVatRate.VatIncluded)
            {
                var inputUnitPriceWithVAT = NumericValue;
                unitPriceWithoutVAT = inputUnitPriceWithVAT / (1 + Convert.ToDecimal(dataItemContainer.ctrlVatRate.Value));

                diItem.SetDecimal("SalePrice", inputUnitPriceWithVAT);
                diItem.SetDateTime("SalePriceChanged", DateTime.Now);
                diItem.SetDecimal("SalePriceExcludingVAT", unitPriceWithoutVAT);               

                diItem.SetDecimal("PriceTotal", GoodsItemHelper.ComputePriceTotal(ItemStore, inputUnitPriceWithVAT, quantity));
                diItem.SetDateTime("PriceTotalChanged", DateTime.Now);
            }

            // Written in both cases, from whichever VAT-exclusive unit price was determined above.
            diItem.SetDecimal("PriceTotalExcludingVAT", GoodsItemHelper.ComputePriceTotal(ItemStore, unitPriceWithoutVAT, quantity));

            return true;
        }
    }
}
