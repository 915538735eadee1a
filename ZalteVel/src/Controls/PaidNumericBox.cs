/*
 * Currency box showing the paid amount: price total minus amount for payment, e.g. 100 − 30 = 70.
 */
using jalsaRen.Core.Data;
using jalsaRen.Core.GUI;

namespace ZalteVel.Controls
{
    internal class PaidNumericBox : jalsaRenCurrencyBox
    {
        public PaidNumericBox()
        {
        }

        public void Update(decimal priceTotal, decimal forPayment)
        {
            EditValue = priceTotal - forPayment;
        }
    }
}
