/*
 * Shows the cart's price total, summed from the goods-in-cart table by GetSumPrice with its flag
 * true.
 */
using jalsaRen.Core.Data;
using jalsaRen.Core.GUI;
using System.Data;

namespace ZalteVel.Controls
{
    internal class PriceTotalNumericBox : PriceTotalNumericBoxBase
    {
        public PriceTotalNumericBox()
        {
        }

        public void Update(DataTable goodsInCart)
        {
            var priceTotal = CartPriceControlsHelper.GetSumPrice(goodsInCart, true);
            EditValue = priceTotal;
            // Flags the box as changed after the recomputed total.
            isChanged = true;
        }
    }
}
