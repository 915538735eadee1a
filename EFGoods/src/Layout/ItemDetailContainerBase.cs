/*
 * Adds goods-specific behaviour to the editors laid out in the designer partial. Initialize hooks
 * three handlers onto the parent form, and all of them work on the shared DataItem. On load, it
 * locks the sale price and unit for items whose price is a sum, and keeps an item from being
 * picked as its own superior good. Before save, it fills an empty purchase currency and updates
 * the sale price in the default currency. On validation, it checks the code and structure for
 * duplicates and offers to open the clashing item.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using jalsaRen.Core;
using jalsaRen.Core.Data;
using jalsaRen.Core.Data.Helpers;
using jalsaRen.Core.Data.Permissions;
using jalsaRen.Core.GUI.Common;
using jalsaRen.Core.GUI.EventArgs;
using jalsaRen.Core.GUI.Helpers;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI;

namespace EFGoods.Layout
{
    public partial class ItemDetailContainerBase : jalsaRen.Core.GUI.Base.ItemDetailContainerBase
    {
        public ItemDetailContainerBase()
        {
            InitializeComponent();
        }

        #region metody

        protected override void Initialize(IDataItemDetailForm parentForm)
        {
            base.Initialize(parentForm);

            parentForm.Load += EFGoodsForm_Load;
            parentForm.BeforeSaved += EFGoodsForm_BeforeSaved;
            parentForm.ValidateItem += EFGoodsForm_ValidateItem;
        }

        private void EFGoodsForm_Load(object sender, System.EventArgs e)
        {
            // Convert.ToBoolean turns a null field into false, so such items stay fully editable.
            bool isSum = Convert.ToBoolean(this.DataItem["IsPriceSum"]);
            // These changes apply only to controls whose permission is Enabled, so a control
            // already restricted by permissions is left alone.
            if (crbSalePrice.Permission == ControlPermissionType.Enabled)
            {
                crbSalePrice.ReadOnly = isSum ? jalsaRen.Core.GUI.Enums.CurrencyBoxReadOnlyType.Whole : crbSalePrice.ReadOnly;
            }
            if (cboUnit.Permission == ControlPermissionType.Enabled)
            {
                cboUnit.Enabled = !isSum;
            }

            // The filter leaves out the record with this item's own GUID, so an item can never be
            // its own superior good.
            srtSuperiorGood.DataFilter = String.Format("[Goods].[ItemID] <> '{0}'", DataItem.ItemGuid);
        } 

        private void EFGoodsForm_BeforeSaved(object sender, CancelEventArgs e)
        {
            // Vyplní měnu nákupu pokud bylo z nějákého důvodu zmazáno
            if (this.DataItem["PurchaseCurrencyEn"] == null)
            {
                this.DataItem["PurchaseCurrencyEn"] = this.DataItem["SaleCurrencyEn"];
            }

            // The default-currency sale price is recomputed only when the user could edit it;
            // conversion errors are reported through the save's cancel arguments.
            if (crbSalePrice.IsEditable)
            {
                var currencyErrorHelper = new CurrencyConvertErrorHelper(ParentForm, ItemStore);
                currencyErrorHelper.NotifyOnError(e,
                    currencyHelper => GoodsHelper.UpdateSalePriceDefaultCurrency(currencyHelper, DataItem));
            }
        }

        private void EFGoodsForm_ValidateItem(object sender, OutlookFormValidationEventArgs e)
        {
            var code = (string)e.Item["Code"];
            var itemGuid = e.Item.ItemGuid;
            var structure = (string)e.Item["Structure"];

            Guid? duplicationItemID;
            Guid? duplicationItemSuperiorGoodID;

            var goodsHelper = new GoodsHelper(ItemStore);
            
            var isDuplicate = goodsHelper.IsGoodsItemDuplicate(itemGuid, code, structure, out duplicationItemID,
                                                               out duplicationItemSuperiorGoodID);
           
            var question = ComponentExtensions.GetResourceString(this, "DUPLICATED_CODE");
            
            // e.Handled is set whenever a duplicate is found, whichever answer the user gives. A
            // Yes answer depends on duplicationItemID having a value.
            if (isDuplicate)
            {
                DialogResult result =
                    MessageBoxHelper.Ask(question, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
                if (result == DialogResult.Yes)
                {
                    WindowManager.OpenWindow("Goods", duplicationItemID.Value, null);
                }
                e.Handled = true;
            }
        }

        #endregion
    }
}
