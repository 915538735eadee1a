/*
 * Currency box that also reports itself as changed while the protected isChanged flag is set.
 * After a successful base save it writes a change date to the item if changed, then clears the
 * flag. It raises ItemLockStatusChanged after each lock.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using jalsaRen.Core;
using jalsaRen.Core.Data;
using jalsaRen.Core.GUI;

namespace ZalteVel.Controls
{
    internal class PriceTotalNumericBoxBase : jalsaRenCurrencyBox
    {
        public event EventHandler ItemLockStatusChanged;

        protected bool isChanged;

        public override bool IsChanged
        {
            get
            {
                return base.IsChanged || isChanged;
            }
        }

        public override bool SaveIntoItem(OutlookItem diItem)
        {
            if (!base.SaveIntoItem(diItem))
            {
                return false;
            }

            if (this.IsChanged)
            {
                nbCurrencyValue.WriteDateChanged(diItem);
            }

            // Reached only when the base save succeeds, so a failed save leaves the flag set.
            this.isChanged = false;
            return true;
        }

        public override void LockItem(bool performLockAction = true)
        {
            base.LockItem(performLockAction);
            ItemLockStatusChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
