using jalsaRen.Core.Data;
using jalsaRen.Core.GUI;
using System;

namespace ZalteVel.Controls
{
    /// <summary>
    /// Combo box with GUI jalsaRen enum.
    /// </summary>
    public class UnitBox : jalsaRenEnumComboBox
    {
        /// <summary>
        /// Loads the unit, then decides whether it may be edited.
        /// </summary>
        public override void LoadItem(OutlookItem diItem, bool isUpdating)
        {
            base.LoadItem(diItem, isUpdating);
            //QJ 4119 Set Enabled=false when it is price_sum
            var isPriceSum = Convert.ToBoolean(diItem["IsPriceSum"]);
            // Disabled for price-sum rows or when the form is locked; a missing IsPriceSum value
            // converts to false.
            Enabled = !isPriceSum && !OutlookItemContainer.IsFormLocked;
        }
    }
}
