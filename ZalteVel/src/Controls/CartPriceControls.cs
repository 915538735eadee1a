/*
 * Currency boxes for cart goods prices share a base that remembers the currency the amount is
 * expressed in and converts the amount when the user picks another currency. A
 * CurrencyExchangeRateHelper is created in InitializeOutlookControl, so that call must precede any
 * currency change. LoadItem suppresses conversion while the base fills the control, then records
 * the loaded currency as the baseline. The list-price and purchase-price subclasses trigger
 * RecalculatePrice from OnCurrencyChanged and add their own saved fields, and a static helper
 * totals price columns over cart rows.
 */
using System;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using jalsaRen.Core.Data;
using jalsaRen.Core.Data.Helpers;
using jalsaRen.Core.Exceptions;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI.Common;
using jalsaRen.Core.GUI.Controls;
using jalsaRen.Core.GUI.Helpers;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.GUI.Lang;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Resources;
using ZalteVel.Utils;


namespace ZalteVel.Controls
{
    internal class CartCurrencyBoxBase : jalsaRen.Core.GUI.jalsaRenCurrencyBox, IIsChanged
    {
        #region Consts
        private const string GOODSINCART_SALE_CURRENCY_COLUMN_NAME = "SaleCurrencyEn";
        #endregion Consts

        #region Fields
        /// <summary>
        /// Used by RecalculatePrice; null until InitializeOutlookControl has run.
        /// </summary>
        jalsaRen.Core.Data.Helpers.CurrencyExchangeRateHelper currencyExchangeRateHelper;

        /// <summary>
        /// Currency the current amount is expressed in, i.e. the source currency for the next
        /// conversion; null until an item is loaded or a currency chosen.
        /// </summary>
        private Guid? currentCurrency;

        /// <summary>
        /// Set by ResetToDefault so assigning defaults does not raise the edit-value change
        /// handling of the base.
        /// </summary>
        private bool suspendEditValueChanged;
        /// <summary>
        /// Set during LoadItem so the currency assigned by loading is not treated as a user change
        /// and does not convert the loaded amount.
        /// </summary>
        private bool suspendOnCurrencyChangeRecalculation;
        #endregion Fields

        #region Overriden properties & methods

        public override void InitializeOutlookControl(IUserLicenseLocalItemStore itemStore, IOutlookItemContainer outlookItemContainer, IResourcesProvider resourcesProvider)
        {
            base.InitializeOutlookControl(itemStore, outlookItemContainer, resourcesProvider);
            this.currencyExchangeRateHelper = new CurrencyExchangeRateHelper(itemStore, false);
        }

        public override void LoadItem(OutlookItem item, bool isUpdating)
        {
            suspendOnCurrencyChangeRecalculation = true;
            try
            {
                base.LoadItem(item, isUpdating);
            }
            finally
            {
                // In finally so the flag is cleared even if loading throws; the baseline becomes
                // whatever currency the load left in the combo.
                currentCurrency = ((Guid?)cbCurrencyType.EditValue);
                suspendOnCurrencyChangeRecalculation = false;
            }
        }

        /// <summary>
        /// Prefers the sale currency already used by goods in the cart, so new prices match
        /// existing rows; falls back to the combo's own default when no row has one.
        /// </summary>
        public override void SetDefaultValue()
        {
            base.SetDefaultValue();

            var cartCurrency = GetCartSaleCurrency();
            if (cartCurrency.HasValue)
            {
                SelectedCurrencyKey = cartCurrency;
            }
            else
            {
                cbCurrencyType.SetDefaultValue();
            }
        }
        #endregion Overriden properties & methods

        #region Properties
        /// <summary>
        /// Throws instead of returning null when the store is of another type.
        /// </summary>
        private InMemoryItemStore InMemoryItemStore
        {
            get
            {
                var myItemStore = ItemStore as InMemoryItemStore;
                if (myItemStore == null)
                    throw new InvalidOperationException("This control can be used only with InMemoryItemStore.");

                return myItemStore;
            }
        }
        #endregion Properties

        #region Overrides
        /// <summary>
        /// Applies defaults and marks the control unchanged, with edit-value handling suppressed
        /// for the duration.
        /// </summary>
        public void ResetToDefault()
        {
            suspendEditValueChanged = true;
            try {
                SetDefaultValue();
                ((IIsChanged)this).MakeNotChanged();
            }
            finally{
                suspendEditValueChanged = false;
            }
        }

        protected override void OnEditValueChanged()
        {
            if (suspendEditValueChanged)
                return;

            base.OnEditValueChanged();
        }

        /// <summary>
        /// Converts the amount from currentCurrency to the newly selected currency at the current
        /// date's rate. Example: amount 100 in currency A, user selects B; the amount becomes the
        /// helper's conversion of 100 from A to B and B becomes the baseline. Returns early during
        /// loading or when the selection equals the baseline.
        /// </summary>
        protected void RecalculatePrice()
        {
            if (suspendOnCurrencyChangeRecalculation)
            {
                return;
            }

            if (Equals(cbCurrencyType.EditValue as Guid?, currentCurrency))
            {
                return;
            }

            var newCurrencyKey = cbCurrencyType.EditValue as Guid?;

            try
            {
                // An empty amount or a missing currency skips conversion, but this return still
                // runs the finally block, so the baseline still moves to the new selection.
                if (nbCurrencyValue.IsFilled == false || !currentCurrency.HasValue || !newCurrencyKey.HasValue)
                {
                    return;
                }

                nbCurrencyValue.EditValue = currencyExchangeRateHelper.ConvertToCurrency((Decimal?)nbCurrencyValue.NumericValue,
                                                                                        currentCurrency.Value,
                                                                                        newCurrencyKey.Value,
                                                                                        DateTime.Now);
            }
            catch (ExchangeRateNotDefinedException ex)
            {
                // With no defined rate the user is informed and the amount stays unconverted, yet
                // the finally block still adopts the new currency.
                MessageBoxHelper.Inform(String.Format(
                        StaticCachedResourceStringManager.GetResourceString(GetType().Assembly, "MessageExchangeRateNotDefined"),
                        ex.InputCurrencyCode, ex.OutputCurrencyCode, ex.Date.ToShortDateString()), MessageBoxButtons.OK);
            }
            finally
            {
                currentCurrency = newCurrencyKey;
            }
        }
        #endregion Overrides

        #region Helpers
        /// <summary>
        /// Scans the first child table and returns the sale currency of the first accessible row
        /// that has one; returns null for an empty table or when no accessible row carries a
        /// currency.
        /// </summary>
        private Guid? GetCartSaleCurrency()
        {
            if (InMemoryItemStore == null)
                throw new InvalidOperationException("Cannot get cart sale currency when ItemStore is not set.");

            var cartGoodsTable = InMemoryItemStore.ChildItems.Tables[0];
            Guid? result = null;
            foreach (DataRow row in cartGoodsTable.Rows)
            {
                if (row.IsRowAccessible())
                {
                    result = row.GetGuid(GOODSINCART_SALE_CURRENCY_COLUMN_NAME);
                    if (result != null)
                        break;
                }
            }

            return result;
        }
        #endregion Helpers
    }

    /// <summary>
    /// List-price box that tracks whether the user altered the price and saves that as
    /// ListPriceCustomized.
    /// </summary>
    internal class CartListPriceCurrencyBox : CartCurrencyBoxBase
    {
        private bool listPriceCustomized;

        private bool isListPriceComputedFromChildGoods;

        public override void LoadItem(OutlookItem item, bool isUpdating)
        {
            base.LoadItem(item, isUpdating);

            isListPriceComputedFromChildGoods = Convert.ToBoolean(item["IsPriceSum"]);
            listPriceCustomized = item.GetBoolean("ListPriceCustomized", false).Value;

            // Editability is computed with a default of false, so on load an ordinary non-zero
            // price without the global setting is read-only.
            nbCurrencyValue.ReadOnly = !IsEditAllowed();

            ControlValidationHelper.UpdateControlBackColorByMandatoryRule(this, ItemStore);
        }

        /// <summary>
        /// Checks in order: control permission must be Enabled, the form unlocked and the price not
        /// summed from child goods; then a zero or empty value is editable, and so is any value
        /// when the global setting allows changing list prices. Example: enabled, unlocked, not
        /// summed, value 12.5, setting off: returns defaultValue, false on load and true after a
        /// currency change.
        /// </summary>
        private bool IsEditAllowed(bool defaultValue = false)
        {
            if (this.Permission != jalsaRen.Core.Data.Permissions.ControlPermissionType.Enabled)
                return false;

            if (OutlookItemContainer.IsFormLocked)
                return false;

            if (isListPriceComputedFromChildGoods)
                return false;

            if (Convert.ToDouble(EditValue) == 0)
                return true;

            if (isListPriceComputedFromChildGoods)
                return true;

            var globalSettings = new jalsaRen.Core.Data.GlobalSettingsManager(ItemStore);

            if (globalSettings.AllowChangeGoodsInCartListPrice)
                return true;

            return defaultValue;
        }

        public override bool SaveIntoItem(OutlookItem diItem)
        {
            if (!base.SaveIntoItem(diItem))
            {
                return false;
            }

            // Written only after the base save has succeeded.
            diItem["ListPriceCustomized"] = listPriceCustomized;

            return true;
        }

        /// <summary>
        /// After a currency change the price becomes editable by default, is converted, and is
        /// flagged as customized only if the amount field ends up editable.
        /// </summary>
        protected override void OnCurrencyChanged()
        {
            base.OnCurrencyChanged();

            nbCurrencyValue.ReadOnly = !IsEditAllowed(true);

            RecalculatePrice();

            if (!nbCurrencyValue.IsEditable)
            {
                return;
            }

            listPriceCustomized = true;
        }

        /// <summary>
        /// Any edit-value change while the amount is editable marks the list price as customized.
        /// </summary>
        protected override void OnEditValueChanged()
        {
            base.OnEditValueChanged();

            if (!nbCurrencyValue.IsEditable)
            {
                return;
            }

            listPriceCustomized = true;
        }
    }

    /// <summary>
    /// Purchase-price box that also stores a purchase total derived from unit price and quantity.
    /// </summary>
    internal class CartPurchasePriceCurrencyBox : CartCurrencyBoxBase
    {
        public override bool SaveIntoItem(OutlookItem diItem)
        {
            if (!base.SaveIntoItem(diItem))
            {
                return false;
            }

            
            // Throws InvalidCastException unless the form container is an
            // ItemContainerWithInMemoryChildItems, whose quantity box supplies the multiplier.
            var dataItemContainer = (ItemContainerWithInMemoryChildItems)OutlookItemContainer;

            var intendedUnitPrice = NumericValue;
            var quantity = dataItemContainer.qbQuantity.NumericValue;

            diItem["PurchasePriceTotal"] = GoodsItemHelper.ComputePriceTotal(ItemStore, intendedUnitPrice, quantity);

            return true;
        }

        protected override void OnCurrencyChanged()
        {
            base.OnCurrencyChanged();

            RecalculatePrice();
        }

    }

    internal static class CartPriceControlsHelper
    {
        private const string GOODSINCART_PRICE_TOTAL_COLUMN_NAME = "PriceTotal";
        private const string GOODSINCART_PRICE_TOTAL_EXCLUDING_VAT_COLUMN_NAME = "PriceTotalExcludingVAT";
        private const string GOODSINCART_INCLUDE_IN_CART_PRICE_COLUMN_NAME = "IncludeInCartPrice";

        /// <summary>
        /// Adds PriceTotal, or PriceTotalExcludingVAT when includeVAT is false, over accessible
        /// rows whose IncludeInCartPrice is true. Example: included rows of 100 and 30 plus an
        /// excluded row of 50 give 130; an empty table gives 0.
        /// </summary>
        public static decimal GetSumPrice(DataTable goodsInCartTable, bool includeVAT = true)
        {
            var sum = default(decimal);
            foreach (DataRow itemRow in goodsInCartTable.Rows)
            {
                if (itemRow.IsRowAccessible() && Convert.ToBoolean(itemRow.GetColumnValueNormalized(GOODSINCART_INCLUDE_IN_CART_PRICE_COLUMN_NAME)))
                {
                    var columnName = includeVAT
                                         ? GOODSINCART_PRICE_TOTAL_COLUMN_NAME
                                         : GOODSINCART_PRICE_TOTAL_EXCLUDING_VAT_COLUMN_NAME;

                    sum = sum + Convert.ToDecimal(itemRow.GetColumnValueNormalized(columnName));
                }
            }
            return sum;
        }
    }
}
