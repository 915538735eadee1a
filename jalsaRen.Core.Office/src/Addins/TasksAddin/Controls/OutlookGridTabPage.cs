/*
 * Supplies the grid shown inside each relation tab of the tasks add-in. OutlookGridTabPage keeps
 * the store, parent control and bar manager it is given, and uses them when its base asks for a
 * data grid. OutlookRelationDataGrid must be initialized before use: Initialize loads the
 * relation's table definition, copies the named view and binds the grid to it. Both CanAddExisting
 * and the record count depend on that state. The grid also narrows its context menu, so the
 * add-relation entries stay enabled only while the parent control allows relations.
 */
using System;
using DevExpress.Utils.Menu;
using DevExpress.XtraBars;
using jalsaRen.Core.Data;
using jalsaRen.Core.GUI.Grid;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.GUI.SmartControls;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Xml.Base;
using jalsaRen.Core.Office.Interfaces;
using jalsaRen.Core.Xml.TableDefinition;
using System.Runtime.InteropServices;
using jalsaRen.Core.Modules;
using jalsaRen.Core.GUI.Common.Editors;

namespace jalsaRen.Core.Office.Addins.TasksAddin.Controls
{
    [ComVisible(false)]
    internal class OutlookGridTabPage : jalsaRenGridTabPage
    {
        /// <summary>
        /// Held only so that it can be handed to the data grid.
        /// </summary>
        private readonly BarManager barManager;
        private readonly IItemParentControl itemParentControl;

        public OutlookGridTabPage(IUserLicenseLocalItemStore itemStore,
                                  IItemParentControl itemParentControl,
                                  BarManager barManager,
                                  RelationItem relationItem)
            : base(relationItem, itemParentControl, itemStore)
        {
            // The base receives the same store, parent and relation; these copies exist for
            // CreateDataGrid.
            this.itemParentControl = itemParentControl;
            this.barManager = barManager;
        }

        protected override IGridTabPageDataGrid CreateDataGrid()
        {
            OutlookRelationDataGrid dataGrid = new OutlookRelationDataGrid();
            dataGrid.Initialize(ItemStore, itemParentControl, Relation, barManager);

            // OutlookGridTabControl sets UseClassicStyle on every page it creates, so its grids
            // take the classic look.
            if (UseClassicStyle)
            {
                dataGrid.ForceClassicVisualStyle();
            }

            return dataGrid;
        }
    }

    [ComVisible(false)]
    public class OutlookRelationDataGrid : jalsaRenRelationDataGrid
    {
        private IItemParentControl itemParentControl;
        private TableDefinition tableDefinition;
        private TableView tableView;

        public bool CanAddExisting
        {
            // The Users table can always take existing items, whatever the relation's own flag
            // says.
            get { return this.tableDefinition.TableName == "Users" || this.Relation.AddExistRelation; }
        }

        public void Initialize(IUserLicenseLocalItemStore itemStore,
                               IItemParentControl itemParentControl,
                               RelationItem relation,
                               BarManager barManager)
        {
            // The store, parent control and relation are checked and throw ArgumentNullException
            // when null.
            if (itemStore == null)
            {
                throw new ArgumentNullException("itemStore");
            }

            if (itemParentControl == null)
            {
                throw new ArgumentNullException("itemParentControl");
            }

            if (relation == null)
            {
                throw new ArgumentNullException("relation");
            }

            this.itemParentControl = itemParentControl;
            this.tableDefinition = ModuleManager.GetTableDefinition(itemStore, relation.TableName, null);
            // The grid works on a copy of the named view rather than on the instance held by the
            // table definition.
            this.tableView = this.tableDefinition[relation.TableViewName].Clone() as TableView;

            this.InitGrid(itemStore, itemParentControl, relation, this.tableView);
        }

        public int GetRelatedRecordsCount()
        {
            // A bound source is read as a DataView, so the count is the number of rows visible
            // through its current filter.
            if (DataSource != null)
            {
                return (DataSource as System.Data.DataView).Count;
            }

            // Without bound data, the count comes from the view's source type instead.
            return GetRelatedRecordsCountInternal();
        }

        private int GetRelatedRecordsCountInternal()
        {
            // Only Generated views can be counted without bound data; Synthetic and any other source type
            // throw.
            if (this.tableView.DataSourceType == DataSourceType.Synthetic)
            {
                throw new NotImplementedException();
            }

            if (this.tableView.DataSourceType == DataSourceType.Generated)
            {
                // A generated view asks the grid data provider for the count of related items.
                return GridDataProvider.GetCountRelatedItems();
            }

            throw new NotImplementedException();
        }

        #region Menu generation

        protected override void SetMenuItemStateInternal(object sender, GUI.EventArgs.MenuItemEventArgs args)
        {
            // The base sets each item's state first; this override can only disable items further,
            // never enable them.
            base.SetMenuItemStateInternal(sender, args);
            
            DXMenuItem item = args.MenuItem;
            // Items whose Tag is null or any other value keep the state the base gave them.
            switch ((string)item.Tag)
            {
                case "MENU_ITEM_ADD_NEW_RELATION":
                case "MENU_ITEM_ADD_EXISTING_RELATION":
                    // Example: if the base enabled the item but the parent forbids relations, the
                    // result is false.
                    item.Enabled = item.Enabled && this.itemParentControl.CanAddRelation;
                    break;
            }
        }

        #endregion
    }
}
