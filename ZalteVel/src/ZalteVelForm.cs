/*
 * Runs the cart window, which pairs an item detail container and a grid of goods with four price
 * boxes: total excluding VAT, total, paid and for payment. Handlers are attached only once the
 * base form raises AfterLoaded. Edits to Paid recompute ForPayment, and edits to ForPayment
 * recompute Paid, each against the current price total. Each update of the goods sets the price
 * boxes' read-only state, recomputes both totals from the goods data, recomputes ForPayment and
 * sets the cart currency. Three private fields remember the boxes' own ReadOnly settings while the
 * goods force the totals read-only.
 */
using System;
using System.Collections;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using ZalteVel.Controls;
using jalsaRen.Core;
using jalsaRen.Core.Data;
using jalsaRen.Core.Enums;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI.Base;
using jalsaRen.Core.GUI.Common.Editors;
using jalsaRen.Core.GUI.Common.Extensions;
using jalsaRen.Core.GUI.Data.BusinessObjects;
using jalsaRen.Core.GUI.Enums;
using jalsaRen.Core.GUI.EventArgs;
using jalsaRen.Core.GUI.Extensions;
using jalsaRen.Core.GUI.Forms;
using jalsaRen.Core.GUI.Helpers;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.Interfaces;

namespace ZalteVel
{
    /// <summary>
    /// Represents the 'Cart' main window - a form.
    /// </summary>
    public partial class ZalteVelForm : OutlookForm, ICartDataItemContainer
    {
        /// <summary>
        /// Constructs the <see cref="ZalteVelForm"/> class.
        /// </summary>
        /// <param name="itemStore">Active item store</param>
        /// <param name="formManager">form manager instance</param>
        /// <param name="parameters">The parameters.</param>
        /// <param name="itemGuid">Item guid</param>
        /// <param name="isPrintOnly">Print only mode</param>
        public ZalteVelForm(IUserLicenseLocalItemStore itemStore, IFormManager formManager, Hashtable parameters = null, Guid? itemGuid = null, bool isPrintOnly = false)
            : base(itemStore, "Carts", formManager, parameters, itemGuid, isPrintOnly)
        {
            // Must run first, because every later step uses controls it creates, including
            // itemDetailContainer, which backs GoodsInCartContainer.
            this.InitializeComponent();

            if (ApplicationSettings.ApplicationVisualStyle == ApplicationVisualStyle.Classic)
                this.SetOldStyleVisualAppearance();

            // The rich edit setup is applied to the note editor inside the goods container, not to
            // a control of this form.
            this.InitializeRichEdit(this.GoodsInCartContainer.meNote);

            // Price and goods handlers are wired in OnAfterLoaded rather than here, so none of
            // them runs during construction.
            this.AfterLoaded += OnAfterLoaded;
        }

        private void SetOldStyleVisualAppearance()
        {
            ClassicStyleController.SetClassicStyle(this.Appearance, this.LookAndFeel);
            ClassicStyleController.SetClassicStyle(this.gbxGrid.AppearanceCaption);
            ClassicStyleController.SetClassicStyle(this.pnlWorkflow.Appearance);
            this.GoodsInCartContainer.SetClassicStyle();
            this.LayoutControl.SetClassicStyle();
            this.CustomFieldsControl.SetClassicStyle();
            this.lcPrices.SetClassicStyle();
        }

        /// <summary>
        /// Gets the control value by the field name or by the permission key
        /// </summary>
        /// <param name="fieldNameOrPermissionKey">The field name or the permission key</param>
        /// <returns>The control value</returns>
        public override object GetControlValue(string fieldNameOrPermissionKey)
        {
            // The four price keys are read straight from their boxes; any other field name or
            // permission key goes to the base form.
            switch (fieldNameOrPermissionKey)
            {
                case "PriceTotalExcludingVAT":
                    return OutlookItemContainerHelper.GetControlValue(this.nbPriceTotalExcludingVat);
                case "Paid":
                    return OutlookItemContainerHelper.GetControlValue(this.nbPaid);
                case "ForPayment":
                    return OutlookItemContainerHelper.GetControlValue(this.nbForPayment);
                case "PriceTotal":
                    return OutlookItemContainerHelper.GetControlValue(this.nbPriceTotal);
                default:
                    return base.GetControlValue(fieldNameOrPermissionKey);
            }
        }

        /// <summary>
        /// Along with wiring the handlers, this applies the read-only rule once, so a cart that
        /// loads with goods already has locked totals.
        /// </summary>
        private void OnAfterLoaded(object sender, FormEventArgs e)
        {
            this.nbPaid.EditValueChanged += this.OnPaidEditValueChanged;
            this.nbForPayment.EditValueChanged += this.OnForPaymentEditValueChanged;
            this.GoodsInCartContainer.ChildItemsUpdated += this.OnGoodsInCartItemsUpdated;
            this.GoodsInCartContainer.GoodsInCartItemRemoved += this.OnGoodsInCartItemRemoved;
            this.UpdateCartPricesReadOnlyState();
        }

        /// <summary>
        /// Returns a container with the goods that are in the cart.
        /// </summary>
        public ItemContainerWithInMemoryChildItems GoodsInCartContainer => this.itemDetailContainer.ItemContainerWithInMemoryChildItems;

        /// <summary>
        /// Explicit interface member returning the same container as the public property, typed as
        /// IOutlookItemContainer.
        /// </summary>
        IOutlookItemContainer ICartDataItemContainer.GoodsInCartContainer => this.GoodsInCartContainer;

        /// <summary>
        /// Returns identifier of some superior item, that will be reloaded after the item is saved.
        /// </summary>
        /// <returns>Returns identifier of some superior item</returns>
        public ItemIdentificator GetSuperiorItemIdentificator()
        {
            return this.itemDetailContainer.GetSuperiorItemIdentificator();
        }

        internal GoodsInCartGridGroupBox GoodsInCartGrid => this.gbxGrid;

        private void OnPaidEditValueChanged(object sender, System.EventArgs e)
        {
            this.UpdateCartForPaymentByPaid();
        }

        private void OnForPaymentEditValueChanged(object sender, System.EventArgs e)
        {
            this.UpdateCartPaidByForPayment();
        }

        private void OnGoodsInCartItemsUpdated(object sender, System.EventArgs e)
        {
            this.UpdateCartPriceControlsAfterGoodsInCartUpdate();
        }

        private void OnGoodsInCartItemRemoved(object sender, System.EventArgs e)
        {
            // Only when the last row of goods is gone is Paid reset to zero; removing one of
            // several rows leaves it as it is.
            if (this.GoodsInCartContainer.InMemoryItemStore.RowsCount == 0)
            {
                this.nbPaid.EditValue = 0;
            }
        }

        private void OnPriceTotalLockStatusChanged(object sender, System.EventArgs eventArgs)
        {
            // The designer wires this handler to the ItemLockStatusChanged event of both total
            // boxes, so the goods are locked when either total cannot be edited.
            var isItemLocked = !this.nbPriceTotal.IsEditable || !this.nbPriceTotalExcludingVat.IsEditable;
            this.GoodsInCartContainer.LockItem(isItemLocked);
        }

        /// <summary>
        /// Refreshes the numeric boxes for cart prices in the synopsis
        /// </summary>
        public void UpdateCartPriceControlsAfterGoodsInCartUpdate()
        {
            // The read-only state is updated before the null check, so the boxes are locked or
            // unlocked even when there are no child items to total.
            var dataSet = this.GoodsInCartContainer.InMemoryItemStore.ChildItems;
            this.UpdateCartPricesReadOnlyState();

            if (dataSet == null)
                return;

            // Both totals are computed from the first table only; ForPayment is then recomputed
            // from the new PriceTotal, and the currency is refreshed last.
            this.nbPriceTotal.Update(dataSet.Tables[0]);
            this.nbPriceTotalExcludingVat.Update(dataSet.Tables[0]);
            this.UpdateCartForPaymentByPaid();

            this.RefreshCurrencyOnCart();
        }

        private void UpdateCartPaidByForPayment()
        {
            // Paid is derived from the price total and the amount still for payment;
            // UpdateCartForPaymentByPaid does the reverse.
            this.nbPaid.Update(this.nbPriceTotal.NumericValue, this.nbForPayment.NumericValue);
        }

        private void UpdateCartForPaymentByPaid()
        {
            this.nbForPayment.Update(this.nbPriceTotal.NumericValue, this.nbPaid.NumericValue);
        }

        /// <summary>
        /// True while UpdateCartPricesReadOnlyState has forced both total boxes to Whole; the two
        /// saved fields then hold the ReadOnly values the boxes had just before.
        /// </summary>
        private bool arePricesForcedReadOnly;
        private CurrencyBoxReadOnlyType savedPriceTotalExcludingVatReadOnly;
        private CurrencyBoxReadOnlyType savedPriceTotalReadOnly;

        private void UpdateCartPricesReadOnlyState()
        {
            var dataSet = this.GoodsInCartContainer.InMemoryItemStore.ChildItems;
            // Price totals become read-only when the cart holds at least one row of goods, because
            // then they come from the goods. They also become read-only when the form is not
            // editable; otherwise each box gets back the ReadOnly value it had before it was made read-only here.
            var isReadOnly = (dataSet != null && this.GoodsInCartContainer.InMemoryItemStore.RowsCount > 0) || !this.IsEditable();
            // Saving happens only on the change to read-only; without the flag a second call would
            // save Whole over the real setting. Trace: a box set to X gets a first goods row, so X
            // is saved and the box becomes Whole. Another row keeps it Whole and X is kept.
            // Removing all rows on an editable form restores X.
            if (isReadOnly && !this.arePricesForcedReadOnly)
            {
                this.savedPriceTotalExcludingVatReadOnly = this.nbPriceTotalExcludingVat.ReadOnly;
                this.savedPriceTotalReadOnly = this.nbPriceTotal.ReadOnly;
                this.arePricesForcedReadOnly = true;
            }
            else if (!isReadOnly && this.arePricesForcedReadOnly)
            {
                this.nbPriceTotalExcludingVat.ReadOnly = this.savedPriceTotalExcludingVatReadOnly;
                this.nbPriceTotal.ReadOnly = this.savedPriceTotalReadOnly;
                this.arePricesForcedReadOnly = false;
            }
            // When not read-only this writes back the current value, so a restored setting stays
            // in place.
            this.nbPriceTotalExcludingVat.ReadOnly = isReadOnly ? CurrencyBoxReadOnlyType.Whole : this.nbPriceTotalExcludingVat.ReadOnly;
            this.nbPriceTotal.ReadOnly = isReadOnly ? CurrencyBoxReadOnlyType.Whole : this.nbPriceTotal.ReadOnly;
        }

        private void RefreshCurrencyOnCart()
        {
            // A sale currency found in the goods overrides the cart's currency. Without one, the
            // regional default is used only if the cart has no currency yet; otherwise the
            // existing currency is kept.
            var goodsSalePriceGuid = this.GetGoodsSalePriceEn();
            if (goodsSalePriceGuid.HasValue)
                this.diItem["CurrencyEn"] = goodsSalePriceGuid;
            else if (!this.diItem.GetGuid("CurrencyEn").HasValue)
                this.itemDetailContainer.SetCurrencyToRegionalSettingsValue();

            // Each box reloads its currency info only after CurrencyEn has been settled above, so
            // all four show the same currency.
            this.nbPaid.LoadCurrencyInfo(diItem, false);
            this.nbForPayment.LoadCurrencyInfo(diItem, false);
            this.nbPriceTotal.LoadCurrencyInfo(diItem, false);
            this.nbPriceTotalExcludingVat.LoadCurrencyInfo(diItem, false);
        }

        private Guid? GetGoodsSalePriceEn()
        {
            var dataSet = this.GoodsInCartContainer.InMemoryItemStore.ChildItems;

            // Null when the container has no child data set; otherwise the value of the
            // SaleCurrencyEn column as read by GenericDataSetUtility.
            return dataSet != null
                ? GenericDataSetUtility<Guid?>.GetValueFromDataSet(dataSet, "SaleCurrencyEn")
                : null;
        }
    }
}
