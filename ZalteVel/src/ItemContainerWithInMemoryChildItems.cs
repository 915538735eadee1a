/*
 * Edits one goods-in-cart line in a panel and adds it to an in-memory store of child items. List
 * price, sale price, discount and quantity are kept consistent through editor change handlers, and
 * the list-price and sale-price boxes always share one currency. The three boolean or counter
 * fields act as re-entrancy guards, so a value written by one handler does not start the reverse
 * calculation in another. Picking goods in the code or name box loads or resets the line in a way
 * that depends on the form mode. Adding validates the controls, saves them into the item and
 * passes it to the first save processor that accepts it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using DevExpress.XtraLayout;
using DevExpress.XtraRichEdit;
using DevExpress.XtraRichEdit.API.Native;
using jalsaRen.Core.Data;
using jalsaRen.Core.Enums;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.FormsCommon.Controls;
using jalsaRen.Core.GUI;
using jalsaRen.Core.GUI.Base;
using jalsaRen.Core.GUI.Common;
using jalsaRen.Core.GUI.Common.Editors;
using jalsaRen.Core.GUI.Common.Lang;
using jalsaRen.Core.GUI.Data.BusinessObjects;
using jalsaRen.Core.GUI.Helpers;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.GUI.Lang;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Properties;
using jalsaRen.Core.Resources;
using jalsaRen.Resources;
using DevExpress.XtraEditors.Controls;
using jalsaRen.Core.Data.Permissions;
using ZalteVel.Controls;
using ZalteVel.Interfaces;
using ZalteVel.Utils;
using FormMode = global::ZalteVel.FormMode;
using BusinessObject = global::jalsaRen.Core.GUI.Data.BusinessObjects.BusinessObject;

namespace ZalteVel
{
    public partial class ItemContainerWithInMemoryChildItems : global::jalsaRen.Core.GUI.Common.Editors.UserControl, IOutlookControl, IIsChanged, IOutlookItemContainer, ISkipChildControls, ICreateSingleRelationTextBoxContainer
    {
        /// <summary>
        /// Set while a handler writes to a price or discount editor, so the change events it raises
        /// in the other editors return early instead of recalculating back.
        /// </summary>
        private bool isPriceBeingUpdated;
        /// <summary>
        /// Set while one currency box's key is copied into the other, so the second box's
        /// CurrencyValueChanged handler does not copy the key back.
        /// </summary>
        private bool isCurrencyBeingUpdated;
        /// <summary>
        /// Above zero while a code or name change is being processed. The price and currency
        /// handlers and the code/name handler itself ignore the cascade of changes caused by
        /// loading goods into the controls.
        /// </summary>
        private int isInChangingModeCounter;
        private readonly AdditionalFieldsValueSynchronizator additionalFieldsValueSynchronizator;
        private int? initialPasteRowRank;
        private int? pasteRowRank;
        /// <summary>
        /// The cart line currently being edited. Controls save into it, goods loading writes
        /// defaults and prices into it, and CreateNewItem replaces it.
        /// </summary>
        private global::jalsaRen.Core.GUI.Data.BusinessObjects.BusinessObject item;
        private global::ZalteVel.FormMode formMode;
        private bool isLocked;
        private global::jalsaRen.Core.GUI.NotPrintablePanelControl pnlMain;
        private global::DevExpress.XtraTab.XtraTabControl tabControl;
        internal global::jalsaRen.Core.GUI.Lang.PrintableLangTabPage tpgGeneral;
        private global::jalsaRen.Core.GUI.Base.jalsaRenSplitContainerControl topSplitter;
        private global::jalsaRen.Core.GUI.Lang.PrintableLangTabPage tpgNote;
        private CartPurchasePriceCurrencyBox crPurchasePrice;
        /// <summary>
        /// srtbName supplies the selected goods GUID passed to the save processors; srtbCode gets
        /// focus after a successful add and names the table used for code lookups.
        /// </summary>
        internal GoodsCodeAndCodeNameTextBox srtbName;
        internal GoodsCodeAndCodeNameTextBox srtbCode;
        private global::jalsaRen.Core.GUI.jalsaRenMemoEdit meDescription;
        private global::jalsaRen.Core.GUI.Lang.PrintableLangButton btnAddItem;
        private global::jalsaRen.Core.GUI.jalsaRenNumericBox jalsaRenNBDiscount;
        private global::DevExpress.XtraLayout.LayoutControl layoutControl;
        private global::jalsaRen.Core.GUI.Lang.PrintableLangLayoutControlGroup layoutControlGroup1;
        private LangLayoutControlItem layoutControlItem1;
        private LangLayoutControlItem layoutControlItem3;
        private LangLayoutControlItem layoutControlItem4;
        private LangLayoutControlItem layoutControlItem5;
        private LangLayoutControlItem layoutControlItem8;
        private LangLayoutControlItem layoutControlItem10;
        internal QuantityBox qbQuantity;
        private LangLayoutControlItem layoutControlItem6;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem4;
        internal jalsaRenRichEdit meNote;
        private DevExpress.XtraLayout.LayoutControl pnlNoteConvertedLayout;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup2;
        private LangLayoutControlItem layoutControlItem11;
        private GoodsInCartSuperiorItemMultiObjectLookup molSuperiorItem;
        private LangLayoutControlItem layoutControlItem13;
        private CartSalePriceCurrencyBox crSalePrice;
        private LangLayoutControlItem layoutControlItem9;
        private CartListPriceCurrencyBox crListPrice;
        private LangLayoutControlItem layoutControlItem7;
        internal jalsaRen.Core.FormsCommon.Controls.VatEditControl ctrlVatRate;
        private LangLayoutControlItem lciVatRate;
        internal GoodsInCartAllAdditionalFieldsControl afcUserFields;
        private PermissionsManager permissionsManager;
        private ControlPermissions controlPermissions;

        /// <summary>
        /// True during goods loading or while any price handler is writing, which covers both
        /// re-entry paths that the price handlers must ignore.
        /// </summary>
        private bool IsLoadingOrPriceCurrentlyUpdating => isInChangingModeCounter > 0 || isPriceBeingUpdated;

        /// <summary>
        /// Recomputes the discount after the sale price changes. It is skipped while the parent
        /// form loads its controls.
        /// </summary>
        private void crSalePrice_EditValueChanged(object sender, EventArgs e)
        {
            if (ParentItemDetailForm.IsLoadingControls || IsLoadingOrPriceCurrentlyUpdating) return;

            isPriceBeingUpdated = true;

            try
            {
                // Signs are aligned first, so the list price read below already carries the sale
                // price's sign.
                CheckSignsOnPricesAndQuantity(SignSource.SalePrice);

                decimal listPrice = Convert.ToDecimal(crListPrice.EditValue);
                decimal salePrice = Convert.ToDecimal(crSalePrice.EditValue);

                decimal discount = GoodsItemHelper.ComputeDiscount(ItemStore, listPrice, salePrice);

                // The guard flag is still set, so jalsaRenNBDiscount_EditValueChanged returns
                // early here and does not turn this discount back into a new sale price.
                jalsaRenNBDiscount.EditValue = discount;
            }
            finally
            {
                isPriceBeingUpdated = false;
            }
        }

        /// <summary>
        /// Has no guard, so it runs on every quantity change, including changes made during
        /// loading.
        /// </summary>
        private void cbQuantity_EditValueChanged(object sender, EventArgs e)
        {
            CheckSignsOnPricesAndQuantity(SignSource.Quantity);
        }

        /// <summary>
        /// Keeps one sign rule across the line: a negative quantity makes both prices positive, a
        /// negative price makes the quantity positive, and the list price and sale price share a
        /// sign. For example, quantity -3 with sale price -10 and list price -12 becomes quantity
        /// -3 with prices 10 and 12.
        /// </summary>
        private void CheckSignsOnPricesAndQuantity(SignSource source)
        {
            switch (source)
            {
                case SignSource.Quantity:

                    if (Math.Sign(qbQuantity.NumericValue) != -1) return;

                    crSalePrice.EditValue = Math.Abs(crSalePrice.NumericValue);
                    crListPrice.EditValue = Math.Abs(crListPrice.NumericValue);

                    break;
                case SignSource.ListPrice:

                    // Example: list price -5, quantity -2 and sale price 4 become quantity 2 and
                    // sale price -4. A zero list price gives sign 0, which makes any non-zero sale
                    // price 0.
                    int signListPrice = Math.Sign(crListPrice.NumericValue);

                    if (signListPrice == -1)
                    {
                        qbQuantity.NumericValue = Math.Abs(qbQuantity.NumericValue);
                    }
                    if (signListPrice != Math.Sign(crSalePrice.NumericValue))
                    {
                        crSalePrice.EditValue = signListPrice*Math.Abs(crSalePrice.NumericValue);
                    }

                    break;
                case SignSource.SalePrice:

                    int signSalePrice = Math.Sign(crSalePrice.NumericValue);

                    if (signSalePrice == -1)
                    {
                        qbQuantity.NumericValue = Math.Abs(qbQuantity.NumericValue);
                    }
                    // A zero sale price leaves the list price unchanged, unlike the list-price
                    // branch, where a zero sign also zeroes the other price.
                    if (signSalePrice != 0)
                    {
                        crListPrice.EditValue = signSalePrice*Math.Abs(crListPrice.NumericValue);
                    }

                    break;
            }
        }

        private void jalsaRenNBDiscount_EditValueChanged(object sender, EventArgs e)
        {
            // Only loading and price writes are excluded here, not the parent form's loading state
            // checked by the price handlers.
            if (IsLoadingOrPriceCurrentlyUpdating) return;

            UpdatePriceByDiscount();
        }

        /// <summary>
        /// Takes the discount percentage and current list price, lets GoodsItemHelper compute the
        /// sale price, and writes it under the guard so crSalePrice_EditValueChanged does not
        /// recompute the discount. It is also called after goods are loaded in replacing mode.
        /// </summary>
        private void UpdatePriceByDiscount()
        {
            decimal discountPercentage = jalsaRenNBDiscount.NumericValue;

            decimal listPrice = Convert.ToDecimal(crListPrice.EditValue);

            decimal price = GoodsItemHelper.ComputePrice(ItemStore, listPrice, discountPercentage);

            isPriceBeingUpdated = true;

            try
            {
                crSalePrice.EditValue = price;
            }
            finally
            {
                isPriceBeingUpdated = false;
            }
        }

        /// <summary>
        /// Cancels a discount edit when the list price is zero and the discount editor currently
        /// holds zero. This check reads the editor's present value, not e.NewValue.
        /// </summary>
        private void jalsaRenNBDiscount_EditValueChanging(object sender, ChangingEventArgs e)
        {
            if (IsLoadingOrPriceCurrentlyUpdating) return;
            
            decimal newListPrice = crListPrice.NumericValue;
            decimal newDiscount = jalsaRenNBDiscount.NumericValue;

            if (newListPrice == 0m && newDiscount == 0m)
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Recomputes the sale price from the new list price and the existing discount, aligning
        /// signs first.
        /// </summary>
        private void crListPrice_EditValueChanged(object sender, EventArgs e)
        {
            if (ParentItemDetailForm.IsLoadingControls || IsLoadingOrPriceCurrentlyUpdating) return;

            var listPrice = Convert.ToDecimal(crListPrice.EditValue);

            isPriceBeingUpdated = true;

            try
            {
                // With a zero list price, no discount can be derived, so the discount is reset to
                // 0 and the sale price is left as it is. The early return still runs the finally
                // block, which clears the guard.
                if (listPrice == 0m)
                {
                    jalsaRenNBDiscount.EditValue = 0;
                    return;
                }

                CheckSignsOnPricesAndQuantity(SignSource.ListPrice);

                decimal discount = Convert.ToDecimal(jalsaRenNBDiscount.EditValue);

                decimal salePrice = GoodsItemHelper.ComputePrice(ItemStore, listPrice, discount);

                crSalePrice.EditValue = salePrice;
            }
            finally
            {
                isPriceBeingUpdated = false;
            }
        }

        /// <summary>
        /// Copies the list-price currency into the sale-price box, except during goods loading or
        /// while a copy is already in progress.
        /// </summary>
        private void crListPrice_CurrencyValueChanged(object sender, EventArgs e)
        {
            if (isInChangingModeCounter > 0 || isCurrencyBeingUpdated)
            {
                return;
            }
            UnifyCurrencyValues(crListPrice, crSalePrice);
        }

        /// <summary>
        /// The mirror of crListPrice_CurrencyValueChanged: the sale-price currency is copied into
        /// the list-price box.
        /// </summary>
        private void crSalePrice_CurrencyValueChanged(object sender, EventArgs e)
        {
            if (isInChangingModeCounter > 0 || isCurrencyBeingUpdated)
            {
                return;
            }
            UnifyCurrencyValues(crSalePrice, crListPrice);
        }

        /// <summary>
        /// Assigns the source box's currency key to the target under a guard, so the target's
        /// CurrencyValueChanged event cannot bounce the key back to the source.
        /// </summary>
        private void UnifyCurrencyValues(CartCurrencyBoxBase from, CartCurrencyBoxBase to)
        {
            isCurrencyBeingUpdated = true;
            try
            {
                to.SelectedCurrencyKey = from.SelectedCurrencyKey;
            }
            finally
            {
                isCurrencyBeingUpdated = false;
            }
        }

        /// <summary>
        /// GoodsInCartItemAdded is raised by OnAddItemClick only after the line was saved into the
        /// cart.
        /// </summary>
        public event EventHandler GoodsInCartItemAdded;
        public event EventHandler GoodsInCartItemRemoved;

        /// <summary>
        /// Runs before the code or name box accepts a new goods GUID and dispatches on the form
        /// mode. A mode handler can set e.Cancel to keep the old value. The counter is raised
        /// before any early return, so the finally block always balances it, and changes made to
        /// the paired box while loading are ignored at the first check.
        /// </summary>
        private void OnCodeOrNameEditValueChangingByUser(object sender, ChangingEventArgs e)
        {
            if (isInChangingModeCounter > 0) return;

            isInChangingModeCounter++;

            try
            {
                GoodsCodeAndCodeNameTextBox currentTextBox = sender as GoodsCodeAndCodeNameTextBox;

                if (currentTextBox == null) return;

                GoodsCodeAndCodeNameTextBox otherSingleRelationTextBox = currentTextBox.PairedControl;

                // NewValue must be null or a boxed Guid; any other type makes this cast throw.
                var goodsItemGuid = (Guid?)e.NewValue;

                // When the paired box already holds the same goods, this change is its echo from
                // loading, so nothing is reloaded.
                if (goodsItemGuid != null && goodsItemGuid == otherSingleRelationTextBox.SelectedItemGuid)
                {
                    return;
                }

                Design.DisplayWaitCursor(() =>
                {
                    switch (FormMode)
                    {
                        case FormMode.Creating:
                            PerformLogicForCreatingMode(otherSingleRelationTextBox, e, goodsItemGuid);
                            break;
                        case FormMode.Editing:
                            PerformLogicForEditingMode(otherSingleRelationTextBox, e, goodsItemGuid);
                            break;
                        case FormMode.Replacing:
                            PerformLogicForReplacingMode(otherSingleRelationTextBox, e, goodsItemGuid);
                            break;
                        default:
                            // Any form mode other than the three handled ones throws here, inside
                            // the wait-cursor call.
                            throw new InvalidOperationException();
                    }
                });
            }
            finally
            {
                isInChangingModeCounter--;
            }
        }

        /// <summary>
        /// Looks up goods by exact code in the in-memory store and returns the GUID of the first
        /// match, or null when nothing matches. Single quotes are doubled for the filter syntax, so
        /// O'Neil becomes [Code] = 'O''Neil'.
        /// </summary>
        private Guid? GetGoodsGUID(string code)
        {
            string filterExpression = "[Code] = '" + code?.Replace("'", "''") + "'";

            ItemVersion[] searchItemsIdentifiers = this.InMemoryItemStore.SearchItemsIdentifiers(filterExpression, srtbCode.TableName);

            if (searchItemsIdentifiers == null || searchItemsIdentifiers.Length == 0)
            {
                return null;
            }

            return searchItemsIdentifiers[0].ItemGuid;
        }

        /// <summary>
        /// Fills the edited line from the selected goods. Both prices start from the goods'
        /// SalePrice with zero discount. When a company is set and a discount row exists, the
        /// helper overwrites the list price, sale price, discount and currency. The values are
        /// written to the edited item, not to selectedGoodsItem.
        /// </summary>
        private void SetGoodsInCartSpecificColumns(OutlookItem selectedGoodsItem)
        {
            decimal price = Convert.ToDecimal(selectedGoodsItem["SalePrice"]);
            decimal price2 = price;

            decimal discount = 0;

            if (CompanyGuid!=null)
            {
                DataRow goodsDiscounts = GoodsItemHelper.GetGoodsDiscounts(ParentItemStore, CompanyGuid, ((ItemIdentificator)selectedGoodsItem).ItemGuid);
                if (goodsDiscounts != null)
                {
                    Guid bestCurrencyEn;
                    GoodsItemHelper.GetSalePriceAndDiscount(ParentItemStore, goodsDiscounts, out price, out price2, out discount, out bestCurrencyEn);
                    item["SaleCurrencyEn"] = bestCurrencyEn;
                }
            }

            SetGoodsDefaultValuesByGlobalSettings(item);

            // A price-sum line never counts VAT as included, even when the global default just set
            // it to true.
            if (item.GetBoolean("IsPriceSum") == true)
            {
                item.SetBoolean("VATIncluded", false);
            }

            item["ListPrice"] = price;
            bool vatIncluded = (bool)item["VATIncluded"];
            // The second price is stored in the column that matches the VAT mode: SalePrice with
            // VAT included, SalePriceExcludingVAT without.
            item[vatIncluded ? "SalePrice" : "SalePriceExcludingVAT"] = price2;
            item["Discount"] = discount;
        }

        /// <summary>
        /// Applies the global stock defaults: quantity always, VAT included only when the default
        /// asks for it and the edited item is not a price sum, and the VAT rate only for the
        /// unbound-goods case. VATIncluded is never set to false here.
        /// </summary>
        private void SetGoodsDefaultValuesByGlobalSettings(OutlookItem goodsItem, bool isUnboundItem = false)
        {
            GlobalSettingsManager stockGlobalSettings = new GlobalSettingsManager(ItemStore);

            goodsItem.SetDecimal("Quantity", stockGlobalSettings.GoodsDefaultQuantity);

            if (item.GetBoolean("IsPriceSum") != true && stockGlobalSettings.GoodsDefaultVATIncluded)
            {
                goodsItem.SetBoolean("VATIncluded", true);
            }

            if (!isUnboundItem) return;

            goodsItem.SetDecimal("VATRate", stockGlobalSettings.GoodsDefaultVAT);
        }

        /// <summary>
        /// Creating mode. A null GUID clears the paired box and all controls. The unbound-goods
        /// GUID loads defaults into the current item. Real goods are loaded after a confirmation,
        /// which is shown only if other controls were already edited; declining cancels the change
        /// so the box keeps its old goods.
        /// </summary>
        private void PerformLogicForCreatingMode(GoodsCodeAndCodeNameTextBox otherSingleRelationTextBox, ChangingEventArgs changingEventArgs, Guid? goodsItemGuid = null)
        {
            if (goodsItemGuid == null)
            {
                otherSingleRelationTextBox.SetControlValue(null);
                ClearDataOnControls();
                return;
            }

            OutlookItem goodsItem;

            if (goodsItemGuid == jalsaRen.Core.ApplicationSettings.UNBOUND_ITEM_GUID)
            {
                //// Odkaz byl na nespecifikované zboží
                SetGoodsDefaultValuesByGlobalSettings(item, isUnboundItem: true);
                LoadGoodItemValuesIntoControls(item);

                // The paired box is cleared unless it also points at the unbound goods, so the two
                // boxes never name different goods.
                if (otherSingleRelationTextBox.SelectedItemGuid != goodsItemGuid)
                {
                    otherSingleRelationTextBox.SetControlValue(null);
                }
                return;
            }
            goodsItem = LoadGoodsItemFromStore(goodsItemGuid.Value);

            if (ControlsExcludingRelationTextboxesHasChanges())
            {
                if (ConfirmOverrideOfOldValues())
                {
                    LoadDataFromGoodsItemAndSetSecondRelationTextbox(goodsItem, otherSingleRelationTextBox);
                    return;
                }

                changingEventArgs.Cancel = true;
                return;
            }

            LoadDataFromGoodsItemAndSetSecondRelationTextbox(goodsItem, otherSingleRelationTextBox);
        }

        /// <summary>
        /// Editing mode. The current line is discarded for a fresh item without switching the form
        /// mode, after confirmation if other controls were changed. With no goods, only the default
        /// currency is set; otherwise the paired box is set before the goods data is loaded.
        /// </summary>
        private void PerformLogicForEditingMode(GoodsCodeAndCodeNameTextBox otherSingleRelationTextBox, ChangingEventArgs changingEventArgs, Guid? goodsItemGuid = null)
        {
            OutlookItem goodsItem = LoadGoodsItemFromStore(goodsItemGuid);

            if (ControlsExcludingRelationTextboxesHasChanges() && !ConfirmLoadingNewItemWhenFormHasChanges())
            {
                changingEventArgs.Cancel = true;
                return;
            }

            CreateNewItem(setCorespondingFormMode: false);
            LoadItemToChildren(isNew: true);

            if (goodsItem == null)
            {
                SetDefaultCurrencyOnControls();
                return;
            }

            otherSingleRelationTextBox.SetControlValue(goodsItem.ItemGuid);

            LoadDataFromGoodsItemAndSetSecondRelationTextbox(goodsItem, otherSingleRelationTextBox);
        }

        /// <summary>
        /// Replacing mode. Without goods, it behaves like editing mode's reset. With goods, a new
        /// item is created without any confirmation, and the old Rank is carried over so the
        /// replacement keeps its position. The sale price is then recomputed from the loaded list
        /// price and the current discount.
        /// </summary>
        private void PerformLogicForReplacingMode(GoodsCodeAndCodeNameTextBox otherSingleRelationTextBox, ChangingEventArgs changingEventArgs, Guid? goodsItemGuid = null)
        {
            OutlookItem goodsItem = LoadGoodsItemFromStore(goodsItemGuid);

            if (goodsItem == null)
            {
                if (ControlsExcludingRelationTextboxesHasChanges() && !ConfirmLoadingNewItemWhenFormHasChanges())
                {
                    changingEventArgs.Cancel = true;
                    return;
                }

                CreateNewItem(setCorespondingFormMode: false);
                LoadItemToChildren(isNew: true);
                SetDefaultCurrencyOnControls();
                return;
            }

            object currentRank = item["Rank"];

            CreateNewItem();

            item["Rank"] = currentRank;

            LoadDataFromGoodsItemAndSetSecondRelationTextbox(goodsItem, otherSingleRelationTextBox);
            UpdatePriceByDiscount();
        }

        private void btnAddItem_Click(object sender, EventArgs e)
        {
            OnAddItemClick();
        }

        /// <summary>
        /// Saves the edited line inside a Begin/EndEditData bracket. On success, focus returns to
        /// the code box for the next entry, listeners are told, and the controls are validated
        /// again against the fresh empty item.
        /// </summary>
        public void OnAddItemClick()
        {
            BeginEditData();

            try
            {
                if (SaveCurrentEditableItem())
                {
                    srtbCode.Focus();
                    GoodsInCartItemAdded?.Invoke(this, EventArgs.Empty);
                    ControlValidationHelper.ValidateControls(this, ItemStore, false);
                }
            }
            finally
            {
                EndEditData();
            }
        }

        /// <summary>
        /// For single-relation text boxes on ordinary, non-additional fields, the displayed text is
        /// also stored in the item under that field's name. Every other control is left to its own
        /// SaveIntoItem.
        /// </summary>
        private void SaveRelationAdditionalFieldDataToItem(IOutlookControl control, OutlookItem item)
        {
            if (!(control is jalsaRenSingleRelationTextBox))
            {
                return;
            }

            jalsaRenSingleRelationTextBox relationControl = (jalsaRenSingleRelationTextBox)control;
            string field = relationControl.Field;

            if (AdditionalFieldsManager.IsAdditionalFieldColumn(field))
            {
                return;
            }

            item[field] = relationControl.Text;
        }

        /// <summary>
        /// The steps run in a fixed order: custom validation rules, then control validation, then
        /// saving every control into the item, then the currency check, then the save processors,
        /// then rank repair. The currency check must come after the controls are saved, because it
        /// reads SaleCurrencyEn from the item. The first failing step returns false.
        /// </summary>
        public bool SaveCurrentEditableItem()
        {
            foreach (IValidationRule validationRule in _validationRules)
            {
                if (!validationRule.IsValid(this))
                {
                    return false;
                }
            }

            if (!OnValidateControls())
            {
                return false;
            }

            this.ExecuteForChildFormControls<IOutlookControl>(x =>
            {
                x.SaveIntoItem(item);
                SaveRelationAdditionalFieldDataToItem(x, item);
            });

            if (!CanInsertItemToCart(item, formMode != FormMode.Creating))
            {
                return false;
            }

            if (AddItemToCart(item, srtbName.SelectedItemGuid))
            {
                FixRanksAndItemsCount();
                return true;
            }

            return false;
        }

        /// <summary>
        /// Requires the line's sale currency to match the parent's currency once the cart holds
        /// other lines. When editing, the edited line is already stored, so one row means no other
        /// lines. Example: edit mode with 1 row skips the check, 2 rows run it; create mode with 1
        /// row runs it.
        /// </summary>
        private bool CanInsertItemToCart(OutlookItem item, bool isEdit)
        {
            if (this.InMemoryItemStore.RowsCount > (isEdit ? 1 : 0) && ParentItem != null)
            {
                if(!Equals(ParentItem["CurrencyEn"], item["SaleCurrencyEn"]))
                {
                    ShowGoodsWithDifferentCurrencyMessage();
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// The first save processor whose CanHandle accepts the line saves it. A failed save or a
        /// missing exchange rate returns false. If no processor accepts the line, the loop ends and
        /// the method still refreshes the cart, starts a new item and reports success.
        /// </summary>
        private bool AddItemToCart(OutlookItem item, Guid? goodsItemGuid)
        {
            BeginEditData();

            try
            {
                foreach (ISaveProcessor saveProcessor in _saveProcessors)
                {
                    if (saveProcessor.CanHandle(this, item, this.InMemoryItemStore, goodsItemGuid))
                    {
                        bool success;

                        try
                        {
                            success = saveProcessor.Save(this, item, this.InMemoryItemStore);
                        }
                        catch (global::jalsaRen.Core.Exceptions.ExchangeRateNotDefinedException)
                        {
                            return false;
                        }

                        if (success)
                        {
                            break;
                        }
                        return false;
                    }
                }

                OnGoodsInCartUpdated();
                StartEditingNewItemInThePanel();
                return true;
            }
            finally
            {
                EndEditData();
            }
        }

        private void ShowGoodsWithDifferentCurrencyMessage()
        {
            var message = StaticCachedResourceStringManager.GetResourceString(GetType().Assembly, "MESSAGE_GOODS_WITH_DIFFERENT_CURRRENCY");

            global::jalsaRen.Core.GUI.Common.MessageBoxHelper.Inform(this, message, System.Windows.Forms.MessageBoxButtons.OK);
        }

        /// <summary>
        /// Runs the full control validation. On failure, it finds the most severe result among the
        /// issues and focuses the first control, in dictionary order, that has that result.
        /// </summary>
        private bool OnValidateControls()
        {
            Dictionary<System.Windows.Forms.Control, global::jalsaRen.Core.Enums.ValidationResult> issues;

            if (ControlValidationHelper.ValidateControls(this, ItemStore, out issues, true, true))
            {
                return true;
            }

            global::jalsaRen.Core.Enums.ValidationResult highestMandatoryType = ControlValidationHelper.GetValidationResult(issues.Values);

            System.Windows.Forms.Control firstInvalidControl = issues.FirstOrDefault(x => x.Value == highestMandatoryType).Key;

            if (firstInvalidControl != null)
            {
                firstInvalidControl.Focus();
            }

            return false;
        }

        /// <summary>
        /// Checks all added or modified cart rows before the parent is saved: uniqueness across the
        /// set first, then the mandatory fields and currency match of each row. Unchanged and
        /// deleted rows are not checked, and the first failure stops the check.
        /// </summary>
        internal bool ValidateGoodsInCartItems()
        {
            DataView shiftedChildRowsView = new DataView(InMemoryItemStore.ChildItems.GetDataTable(), null, null, DataViewRowState.Added | DataViewRowState.ModifiedCurrent);
            Dictionary<string, ColumnMandatoryType> mandatoryColumns = GetMandatoryColumns(PermissionsManager.Create(ItemStore));
            if (!CheckUniqueFieldsValuesOnInMemoryItems(shiftedChildRowsView, mandatoryColumns)) return false;
            foreach (DataRowView shiftedChildRow in shiftedChildRowsView)
            {
                OutlookItem goodsInCartItem = OutlookItem.LoadItemFromDataRow(shiftedChildRow.Row, "ItemID", InMemoryItemStore.Relation.TableName, ItemStore);
                if (!CheckMandatoryFieldsHaveValueSet(goodsInCartItem, mandatoryColumns)) return false;

                if (goodsInCartItem.GetGuid("SaleCurrencyEn") != ParentItem.GetGuid("CurrencyEn"))
                {
                    ShowGoodsWithDifferentCurrencyMessage();
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Maps GoodsInCart column names to Mandatory or Unique. Dictionary.Add throws
        /// ArgumentException if a column name is returned by both queries.
        /// </summary>
        private Dictionary<string, ColumnMandatoryType> GetMandatoryColumns(PermissionsManager permissionsManager)
        {
            Dictionary<string, ColumnMandatoryType> mandatoryColumns = new Dictionary<string, ColumnMandatoryType>();

            permissionsManager
                .GetColumnNamesOfMandatoryType("GoodsInCart", ColumnMandatoryType.Mandatory)
                .ForEach(x => mandatoryColumns.Add(x, ColumnMandatoryType.Mandatory));
            permissionsManager
                .GetColumnNamesOfMandatoryType("GoodsInCart", ColumnMandatoryType.Unique)
                .ForEach(x => mandatoryColumns.Add(x, ColumnMandatoryType.Unique));

            return mandatoryColumns;
        }
    }
}
