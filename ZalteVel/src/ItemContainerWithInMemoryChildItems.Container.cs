using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using jalsaRen.Core.Data;
using jalsaRen.Core.Data.Permissions;
using jalsaRen.Core.GUI;
using jalsaRen.Core.GUI.Extensions;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.Interfaces;

namespace ZalteVel
{
    /// <summary>
    /// The goods-in-cart panel as a control of the cart form and as the container of its own
    /// editors: the form hands it the cart and its store, the editors work on the cart line being
    /// edited, held in the in-memory store until the cart is saved.
    /// </summary>
    public partial class ItemContainerWithInMemoryChildItems
    {
        /// <summary>
        /// Price columns that have a copy in the default and in the parent currency, kept by
        /// GoodsItemHelper.UpdateOtherCurrencyFields.
        /// </summary>
        private static readonly string[] PriceColumnsWithCurrencyCopies =
        {
            "PurchasePrice", "PurchasePriceTotal", "SalePrice", "PriceTotal", "ListPrice", "PriceTotalExcludingVAT", "VATTotal", "SalePriceExcludingVAT", "VAT"
        };

        private bool isChanged;

        #region IOutlookControl

        public IOutlookItemContainer OutlookItemContainer { get; private set; }

        public IResourcesProvider ResourcesProvider { get; private set; }

        /// <summary>
        /// The editors of the panel work on the in-memory store; the cart's own store is ParentItemStore.
        /// </summary>
        public IUserLicenseLocalItemStore ItemStore => InMemoryItemStore;

        public ControlPermissionType Permission { get; private set; } = ControlPermissionType.Enabled;

        public ColumnMandatoryType MandatoryType => ColumnMandatoryType.None;

        public bool IsFilled => InMemoryItemStore?.ChildItems != null && InMemoryItemStore.RowsCount > 0;

        public bool IsEditable => Enabled && Permission == ControlPermissionType.Enabled && ItemEditable;

        public bool IsChanged => isChanged || (InMemoryItemStore?.ChildItems != null && InMemoryItemStore.HasChanges);

        public void MakeNotChanged()
        {
            isChanged = false;
        }

        public void InitializeOutlookControl(IUserLicenseLocalItemStore itemStore, IOutlookItemContainer outlookItemContainer, IResourcesProvider resourcesProvider)
        {
            ParentItemStore = itemStore;
            OutlookItemContainer = outlookItemContainer;
            ResourcesProvider = resourcesProvider;
            InMemoryItemStore = new InMemoryItemStore(itemStore, RelationItem);

            // The form does not descend into this panel, so its editors are initialized here.
            ExecuteForChildFormControls<IOutlookControl>(control => control.InitializeOutlookControl(InMemoryItemStore, this, resourcesProvider));
        }

        public void InitUserPermissions(OutlookItem diItem, bool isNew)
        {
            permissionsManager = PermissionsManager.Create(ParentItemStore);
            Permission = permissionsManager.CanCreateItemsInModule("GoodsInCart") ? ControlPermissionType.Enabled : ControlPermissionType.ReadOnly;
        }

        /// <summary>
        /// Shows the lines of the cart and starts a new line in the panel.
        /// </summary>
        public void LoadItem(OutlookItem diItem, bool isUpdating)
        {
            ParentItem = diItem;

            if (DataGrid == null)
            {
                InitializeRelationControls();
            }
            else
            {
                RefreshGridData();
            }

            StartEditingNewItemInThePanel();
            isChanged = false;
        }

        /// <summary>
        /// The lines are not fields of the cart, so nothing is written into it.
        /// </summary>
        public bool SaveIntoItem(OutlookItem diItem)
        {
            return true;
        }

        /// <summary>
        /// Writes the lines, their relations and their copy records to the cart's store, once the
        /// cart itself is saved.
        /// </summary>
        public bool SaveAdditionalData(OutlookItem diItem)
        {
            if (InMemoryItemStore?.ChildItems == null)
            {
                return true;
            }

            bool saved = InMemoryItemStore.SaveItemsFromMemory()
                && InMemoryItemStore.SaveRelationsFromMemory()
                && InMemoryItemStore.SaveItemCopyRelationsFromMemory();

            if (saved)
            {
                isChanged = false;
            }

            return saved;
        }

        public void SetMandatoryState(ColumnMandatoryType? forcedMandatoryType = null)
        {
        }

        public void SetControlValue(object value)
        {
        }

        public void SetDefaultValue()
        {
            StartEditingNewItemInThePanel();
        }

        public void ResetBackColor()
        {
            ExecuteForChildFormControls<IOutlookControl>(control => control.ResetBackColor());
        }

        public string GetStringValue()
        {
            return Convert.ToString(InMemoryItemStore?.ChildItems == null ? 0 : InMemoryItemStore.RowsCount);
        }

        #endregion

        #region IOutlookItemContainer, IDataItemContainer

        public IDataItemDetailForm ParentItemDetailForm => OutlookItemContainer?.ParentItemDetailForm;

        public IFormManager FormManager => ParentItemDetailForm.FormManager;

        public AdditionalFieldsValueSynchronizator AdditionalFieldsValueSynchronizator => additionalFieldsValueSynchronizator;

        /// <summary>
        /// The line being edited in the panel.
        /// </summary>
        public OutlookItem DataItem => item;

        public bool DataItemCreated => item != null;

        public bool IsNewItem => item == null || IsGoodInCartNewItem(item);

        public bool IsLoadingControls => isInChangingModeCounter > 0;

        public bool ForceToUseInitialOrDefaultFieldValueOnLoadWhenEmpty => false;

        public bool IsFormLocked => isLocked || ParentItemDetailForm.IsFormLocked;

        public IRelationsControl RelationsControl => null;

        /// <summary>
        /// The editors of the panel belong to the cart line, not to the cart, so the form skips them.
        /// </summary>
        public bool SkipChildControls => true;

        public Guid ItemGuid => item?.ItemGuid ?? Guid.Empty;

        public string FolderName => RelationItem.TableName;

        public object this[string fieldName]
        {
            get { return item?[fieldName]; }
            set { item[fieldName] = value; }
        }

        public jalsaRenSingleRelationTextBox CreateSingleRelationTextBox()
        {
            return new jalsaRenSingleRelationTextBox();
        }

        #endregion

        /// <summary>
        /// The lines of a cart share the cart's privacy.
        /// </summary>
        internal void UpdatePrivateFieldOnGoodsInCartItems(OutlookItem cartItem)
        {
            if (InMemoryItemStore?.ChildItems == null || !InMemoryItemStore.ChildItems.Tables[0].Columns.Contains("Private"))
            {
                return;
            }

            object isPrivate = cartItem["Private"] ?? (object)DBNull.Value;
            foreach (DataRow row in InMemoryItemStore.ChildItems.Tables[0].Rows)
            {
                if (row.RowState != DataRowState.Deleted && !Equals(row["Private"], isPrivate))
                {
                    row["Private"] = isPrivate;
                }
            }
        }

        private List<IFieldControl> GetFieldControls(string field)
        {
            return Controls.GetFieldControls(field);
        }

        /// <summary>
        /// Gives the price editors of a new line their default currency.
        /// </summary>
        private void SetDefaultCurrencyOnControls()
        {
            foreach (var currencyBox in new jalsaRenCurrencyBox[] { crSalePrice, crListPrice, crPurchasePrice })
            {
                currencyBox.SetDefaultValue();
            }
        }

        private IEnumerable<string> GetMaintainedReferenceFieldsForOtharCurrency()
        {
            return PriceColumnsWithCurrencyCopies.SelectMany(column => new[] { column + "DefaultCurrency", column + "ParentCurrency" });
        }
    }
}
