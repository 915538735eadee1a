/*
 * Hub tab of the item detail window: a movable, printable grid built from the given relation
 * items, with its record count shown in the header by the base class. Selecting the tab starts an
 * asynchronous load and turns the grid's auto-refresh on, and deselecting turns auto-refresh off.
 * Each DataGridDataUpdated event from the grid re-queries the header count in the background, and
 * that query takes the shared lock.
 */
using System;
using System.Windows.Forms;
using jalsaRen.Core.GUI.Grid;
using jalsaRen.Core.GUI.Grid.Data;
using jalsaRen.Core.GUI.Helpers;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.GUI.WPF.Forms.Models.MenuItemDescriptors;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Xml.Base;

namespace jalsaRen.Core.GUI.WPF.Forms.Models.TabDescriptors
{
    internal class HubTabDescriptor : DataGridTabDescriptorBase, IPrintableTabPage
    {
        private readonly RelationItems relationItems;
        private HubViewRelationGrid? dataGrid;

        public HubTabDescriptor(ItemDetailWindow parentForm, RelationItems relationItems) : base(parentForm)
        {
            this.relationItems = relationItems;
            SelectionChanged += OnTabSelectionChanged;
        }

        /// <summary>
        /// A new array is built on each read, and it holds only the restore-default-tab-order item.
        /// </summary>
        public MenuItemDescriptor[] ContextMenuItems => new MenuItemDescriptor[]
        {
            CreateRestoreDefaultTabsOrderMenuItemDescriptor()
        };

        public override bool IsMoveable => true;

        /// <summary>
        /// Appends a fixed suffix to the folder name; for example, folder Contacts gives
        /// ContactsHubView.
        /// </summary>
        public override string UserSettingName => parentForm.FolderName + "HubView";

        /// <summary>
        /// The hub is fed by several relation items, so no single relation is reported.
        /// </summary>
        public override RelationItem? Relation => null;

        public override IPrintableGrid? PrintableGrid => dataGrid;

        protected override string HeaderBase => parentForm.GetSystemResourceString("Hub");

        public override void HideCustomizationForm()
        {
            dataGrid?.HideCustomizationForm();
        }

        protected override void OnRestoreDefaultTabsOrderClick()
        {
            parentForm.RestoreTabControlItemsDefaultOrder();
        }

        protected override Control CreateContent()
        {
            dataGrid = new HubViewRelationGrid();
            dataGrid.InitGrid(parentForm.ItemStore, parentForm, relationItems);
            dataGrid.DataGridDataUpdated += OnDataGridDataUpdated;
            return dataGrid;
        }

        internal override bool IsPageDataAffectedByFolder(string folderName)
        {
            return HubHelper.IsFolderIncludedInHub(folderName);
        }

        /// <summary>
        /// dataGrid is dereferenced with !, so content must exist; the base class's UpdateData
        /// calls this only once content is initialized.
        /// </summary>
        internal override void LoadData(bool synchronously = false)
        {
            if (synchronously)
            {
                dataGrid!.LoadData();
            }
            else
            {
                dataGrid!.LoadDataAsync();
            }
        }

        private void OnTabSelectionChanged(object? sender, System.EventArgs e)
        {
            if (IsSelected)
            {
                LoadData();
            }

            // This also runs on deselection, so auto-refresh stays on only while the tab is
            // selected. The grid must already exist by the first selection change.
            dataGrid!.AutoRefresh = IsSelected;
        }

        private void OnDataGridDataUpdated(object? sender, System.EventArgs e)
        {
            UpdateRecordsCountAsync();
        }

        protected override int GetRecordsCount()
        {
            // Until the window's data item is created, the count is 0 without any query.
            if (!parentForm.DataItemCreated)
            {
                return 0;
            }

            // Serializes this query with every other count query that takes the shared static
            // lock.
            lock (_getRelatedRecordsCountLockObject)
            {
                var provider = new HubViewGridDataProviderBase(parentForm.ItemStore, parentForm.ItemGuid!, relationItems.Items!);
                return provider.GetHubViewDataCount();
            }
        }
    }
}
