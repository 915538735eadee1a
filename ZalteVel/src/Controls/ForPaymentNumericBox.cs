/*
 * Currency box showing the amount left to pay, e.g. total 100 and paid 30 shows 70.
 */
using jalsaRen.Core.Data;
using jalsaRen.Core.GUI;
using jalsaRen.Core.GUI.Grid;
using jalsaRen.Core.GUI.Interfaces;

namespace ZalteVel.Controls
{
    internal class ForPaymentNumericBox : jalsaRenCurrencyBox
    {
        public void Update(decimal priceTotal, decimal paid)
        {
            this.EditValue = priceTotal - paid;
        }
    }
}
