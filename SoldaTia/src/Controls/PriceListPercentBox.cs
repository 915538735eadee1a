/*
 * Numeric editor for price-list percentages that stores fractions and shows them through a percent
 * mask.
 */
using DevExpress.XtraEditors.Mask;
using System;
using System.Windows.Forms;

namespace SoldaTia.Controls
{
    internal class PriceListPercentBox : jalsaRen.Core.GUI.jalsaRenNumericBox
    {
        public PriceListPercentBox()
        {
            // The percent sign in a numeric mask scales by 100, so a stored 0.125 shows as 12.5 %.
            this.Properties.Mask.EditMask = "###,##0.0# %";
            this.Properties.Mask.MaskType = MaskType.Numeric;
            this.Properties.Mask.UseMaskAsDisplayFormat = true;

        }

        public override void SetControlValue(object value)
        {
            if (value != null)
            {
                EditValue = Convert.ToDouble(value);
            }
            else
            {
                EditValue = null;
            }
        }
    }
}
