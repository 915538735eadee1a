/*
 * Currency box for an individual price: the number lives in the inner nbCurrencyValue editor, and
 * the unit is the currency of the related goods record. Loading an item passes it to the inner
 * editor first. When an item store exists and the item references goods, the goods record is
 * loaded and its currency is resolved into the unit text. While the inner editor is disabled by
 * permissions, reads return a placeholder text and writes are dropped.
 */
using System.ComponentModel;
using System.Windows.Forms;
using jalsaRen.Core.Data;
using jalsaRen.Core.Data.Permissions;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI;
using jalsaRen.Core.GUI.Common.Helpers;
using jalsaRen.Core.Interfaces;
using DevExpress.Utils;
using DevExpress.Utils.Controls;
using DevExpress.XtraEditors;

namespace SoldaTia.Controls
{
	internal class IndividualPriceCurrencyBox : jalsaRenCurrencyBox
	{
		public IndividualPriceCurrencyBox()
		{
			// With DisplayCurrencyEnum off, the currency is conveyed through nbCurrencyValue.Unit,
			// which LoadCurrencyInfo sets.
			DisplayCurrencyEnum = false;

			Appearance.TextOptions.HAlignment = HorzAlignment.Near;
		}

        public override object EditValue
		{
			get {
                // When disabled, callers get ControlPermissions.DISABLED_CONTROL_TEXT instead of
                // the number, so code reading EditValue must expect a string here. The setter
                // likewise leaves the hidden value untouched.
                if (nbCurrencyValue.Permission == ControlPermissionType.Disabled)
                {
                    return ControlPermissions.DISABLED_CONTROL_TEXT;
                }

                return nbCurrencyValue.EditValue; 
            }
			set {
                if (nbCurrencyValue.Permission == ControlPermissionType.Disabled)
                {
                    return;
                }
                
                nbCurrencyValue.EditValue = value; 
            }
		}

		public object OldValue
		{
			get { return this.nbCurrencyValue.OldEditValue; }
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string NullText
		{
			get { return this.nbCurrencyValue.Properties.NullText; }
			set { this.nbCurrencyValue.Properties.NullText = value; }
		}

	    public bool IsCurrencySet { get; private set; }

	    public override void SetControlValue(object value)
	    {
	        base.SetControlValue(value);
	    }

	    public override void LoadItem(OutlookItem diItem, bool isUpdating)
        {
            nbCurrencyValue.LoadItem(diItem, isUpdating);
            if (ItemStore == null)
            {
                return;
            }

            if (diItem["Goods_INDIVIDUALDISCOUNT"] != null)
            {
                LoadCurrencyInfo(ItemStore.LoadItem(diItem.GetGuid("Goods_INDIVIDUALDISCOUNT", null).Value, "Goods"), isUpdating);
            }
        }

        public override void LoadCurrencyInfo(OutlookItem goodsItem, bool isUpdating)
        {
            nbCurrencyValue.Unit = GetGoodsCurrency(goodsItem);
            // This becomes true even when the resolved unit is null, so it records that loading
            // ran, not that a currency was found.
            IsCurrencySet = true;
        }

        private string GetGoodsCurrency(OutlookItem goodsItem)
        {
            // Null means no unit is shown; this happens with no store, no goods item, or when the
            // goods item has no currency reference.
            if(ItemStore == null || goodsItem == null)
            {
                return null;
            }

            var saleCurrencyGuid = goodsItem.GetGuid(CurrencyField);
            if (!saleCurrencyGuid.HasValue)
            {
                return null;
            }

            // The currency GUID read from CurrencyField is resolved through the "Currency"
            // enumeration into the text used as the unit.
            return new EnumerationsManager(ItemStore).GetEnumValue(saleCurrencyGuid.Value, "Currency");
        }

		protected override void ScaleControl(System.Drawing.SizeF factor, BoundsSpecified specified)
		{
			base.ScaleControl(factor, specified);

            if (!DevExpressGuiHelper.IsHigherDpiScaledUsed())
            {
                return;
            }

            // Zero covers both a missing inner control and one reporting no minimum; in either
            // case MinimumSize keeps what base scaling gave it. Otherwise only the height is
            // copied: for example, an inner 24 against a current 20 gives MinimumSize (width, 24).
            int minHeight = this.GetInnerIXtraResizableControl()?.MinSize.Height ?? 0;

            if (minHeight != 0 && minHeight != MinimumSize.Height)
            {
                MinimumSize = new System.Drawing.Size(MinimumSize.Width, this.GetInnerIXtraResizableControl().MinSize.Height);
            }
        }
	}
}
