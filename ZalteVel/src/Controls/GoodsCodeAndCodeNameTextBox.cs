/*
 * Editable lookup for goods by code or code name whose relations are kept in an in-memory item
 * store. Without a company it uses the standard "Goods" lookup source; once a company is set it
 * switches to a company-specific data provider. Relations are read through
 * InMemoryRelationsManager and saved or removed through the in-memory store. Custom text is always
 * saved, and when no related item exists but an unbound value is stored, that value is shown
 * through the unbound item. After a new linked item is created, the paired control refreshes its
 * data.
 */
using System;
using System.ComponentModel;
using System.Linq;
using jalsaRen.Core.Data;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI;
using jalsaRen.Core.GUI.Grid;
using jalsaRen.Core.GUI.Helpers;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.Xml.TableDefinition;
using ZalteVel.Controls.Grids.DataProviders;
using ZalteVel.Controls;

namespace ZalteVel.Controls
{
    public class GoodsCodeAndCodeNameTextBox : jalsaRenEditableSingleRelationTextBox
    {
        /// <summary>
        /// Must be set before a new linked item is saved from this control, since that path
        /// dereferences it without a null check.
        /// </summary>
        public GoodsCodeAndCodeNameTextBox PairedControl { get; set; }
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
        
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Guid? CompanyGuid { get; private set; }

        /// <summary>
        /// Clearing LookUpDataSource when a company is given makes CreateGridDataProvider build the
        /// company provider; the forced reload makes the next request use the new source.
        /// </summary>
        public void SetCompanyGuid(Guid? companyGuid)
        {
            CompanyGuid = companyGuid;
            LookUpDataSource = !companyGuid.HasValue ? "Goods" : null;
            ReloadItemsFromDatabaseOnNextRequest();
        }

        public GoodsCodeAndCodeNameTextBox()
        {
            AlwaysSaveCustomText = true;
        }

        #region Overrided methods

        protected override void SaveItemRelations(OutlookItem diItem)
        {
            // SelectedItemGuid.Value throws if nothing is selected.
            InMemoryItemStore.SaveItemRelations(this, SelectedItemGuid.Value, diItem);
        }

        protected override void RemoveRelation(OutlookItem diItem)
        {
            InMemoryItemStore.RemoveRelation(this, diItem);
        }


        /// <summary>
        /// Clearing the value resets IsChanged, so an emptied box does not count as a change.
        /// </summary>
        protected override void OnEditValueChanged()
        {
            base.OnEditValueChanged();

            if (EditValue == null)
            {
                IsChanged = false;
            }
        }


        public override void LoadItem(OutlookItem item, bool isUpdating)
        {
            // The unbound display text is set before the base load, from the custom text column
            // when the item has it, otherwise null.
            if (UnboundItem.Visible)
            {
                string currentText = item.ColumnNames.Contains(CustomTextColumn)
                                ? (string)item[CustomTextColumn]
                                : null;

                this.UpdateUnboundItemDisplayText(currentText);
            }

            base.LoadItem(item, isUpdating);
        }

        /// <summary>
        /// Sets the parent item, builds lookup columns and loads the initial data set only once.
        /// Returns the related item's GUID; with no related item but a stored unbound value it
        /// returns the unbound item's GUID, or null when no custom text column is configured.
        /// </summary>
        protected override Guid? PrepareRelatedItem(OutlookItem diItem)
        {
            ParentItem = diItem;

            var relatedItemGuid = GetRelatedItemGuid(diItem.ItemGuid);

            CreateLookUpColumns(false);

            if (!ItemsLoaded)
            {
                SetDataSource(GetInitialDataSet(relatedItemGuid));
            }

            bool shouldLoadUnboundValue = !relatedItemGuid.HasValue && UnboundValueExist(diItem);
            if (shouldLoadUnboundValue)
            {
                if (String.IsNullOrEmpty(CustomTextColumn))
                {
                    return null;
                }

                UpdateUnboundItem(diItem);

                return UnboundItem.ItemGuid;
            }

            return relatedItemGuid;
        }

        /// <summary>
        /// A set LookUpDataSource wins; otherwise a company is required and its provider is used.
        /// </summary>
        protected override GridDataProvider CreateGridDataProvider()
        {
            if (LookUpDataSource != null)
            {
                return base.CreateGridDataProvider();
            }

            if (!CompanyGuid.HasValue)
            {
                throw new InvalidOperationException("CompanyGuid not specified");
            }

            return new Grids.DataProviders.GoodsCodeAndCodeNameLookupDataProvider(ItemStore, currentTableView, CompanyGuid.Value, IsServerModeSupported);
        }

        protected override Guid? GetRelatedItemGuid(Guid itemGuid)
        {
            var manager = new InMemoryRelationsManager(InMemoryItemStore);

            // A read-only box with no relation type reports no related item without querying the
            // store.
            if (ReadOnly && string.IsNullOrEmpty(RelationType))
                return null;

            ItemIdentificator linkedItemIdentificator = manager.GetSingleRelatedItemIdentificator(itemGuid, RelationType, TableName);

            return linkedItemIdentificator != null
                ? linkedItemIdentificator.ItemGuid
                : (Guid?)null;
        }

        protected override TableView CreateTableView()
        {
            var tableView = base.CreateTableView();
            // GetColumn must find a SalePrice column in the view; its caption is replaced with the
            // UnitPrice resource string.
            tableView.GetColumn("SalePrice").Caption = ResourcesProvider.GetFormResourceString("UnitPrice");
            return tableView;
        }

        protected override void OnNewLinkedFormAfterSaved(IDataItemDetailForm parentOutlookForm, OutlookItem newItem)
        {
            // The paired control is refreshed only when the linked form actually created a new
            // item.
            if (parentOutlookForm.DataItemCreated)
            {
                this.PairedControl.RefreshDataSource();
            }
            base.OnNewLinkedFormAfterSaved(parentOutlookForm, newItem);
        }
        #endregion Overrided methods
    }
}
