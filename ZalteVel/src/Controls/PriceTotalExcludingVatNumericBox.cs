/*
 * Shows the cart's price total excluding VAT, summed from the goods-in-cart table by GetSumPrice
 * with its flag false.
 */
using jalsaRen.Core.Data;
using jalsaRen.Core.GUI;
using System.Data;

namespace ZalteVel.Controls
{
    internal class PriceTotalExcludingVatNumericBox : PriceTotalNumericBoxBase
    {
        public PriceTotalExcludingVatNumericBox()
        {
        }

        public void Update(DataTable goodsInCart)
        {
            var priceTotalExcludingVat = CartPriceControlsHelper.GetSumPrice(goodsInCart, false);
            EditValue = priceTotalExcludingVat;
            // Flags the control as changed after the recomputed sum is set.
            isChanged = true;
        }
    }
}
