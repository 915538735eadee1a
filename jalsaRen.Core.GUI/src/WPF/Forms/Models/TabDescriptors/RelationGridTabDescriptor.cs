/*
 * Drives a movable tab of an item detail window that lists the records related through one
 * RelationItem. The grid is created by the module named in the relation's ProjectName, uses the
 * table view chosen by the relation, and must be a WinForms Control. Selecting the tab loads its
 * data and turns on the grid's auto refresh, deselecting turns it off, and every grid data update
 * refreshes RecordsCount. Before the grid exists, the record count comes from a separate
 * related-records query.
 */
namespace jalsaRen.Core.GUI.WPF.Forms.Models.TabDescriptors
{
    using System;
    using System.Data;
    using System.Windows.Forms;

    using DevExpress.Office.Utils;
    using DevExpress.Xpf.Core;
    using DevExpress.XtraGrid.Columns;

    using jalsaRen.Core.Data;
    using jalsaRen.Core.GUI.Dialogs;
    using jalsaRen.Core.GUI.Extensions;
    using jalsaRen.Core.GUI.Interfaces;
    using jalsaRen.Core.GUI.WPF.Forms.Helpers;
    using jalsaRen.Core.GUI.WPF.Forms.Models.MenuItemDescriptors;
    using jalsaRen.Core.Helpers;
    using jalsaRen.Core.Licence.Enumerations;
    using jalsaRen.Core.Xml.Base;
    using jalsaRen.Core.Xml.TableDefinition;

    using IPrintableGrid = jalsaRen.Core.Interfaces.IPrintableGrid;

    internal class RelationGridTabDescriptor : DataGridTabDescriptorBase
    {
        #region Private Fields

        #region Readonly

        private readonly RelationItem relationItem;

        #endregion

        /// <summary>
        /// Cached header text, computed once by ItemDetailTabControlHelper.
        /// </summary>
        private string headerBase;

        /// <summary>
        /// Set only in CreateContent, so it stays null until the tab's content is initialized.
        /// </summary>
        private IGridTabPageDataGrid dataGrid;

        private TableView tableView;

        #endregion

        #region Constructors and Destructors

        public RelationGridTabDescriptor(ItemDetailWindow parentForm, RelationItem relationItem, int index)
            : base(parentForm, relationItem.GetRestrictingFunctionality())
        {
            this.relationItem = relationItem;
            this.Index = index;

            this.SelectionChanged += this.OnTabSelectionChanged;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Builds a new array on each read. It holds only the restore default tabs order item,
        /// which this class handles in OnRestoreDefaultTabsOrderClick.
        /// </summary>
        public MenuItemDescriptor[] ContextMenuItems
        {
            get
            {
                return new[] { this.CreateRestoreDefaultTabsOrderMenuItemDescriptor() };
            }
        }

        public override bool IsMoveable
        {
            get
            {
                return true;
            }
        }

        public string FolderName
        {
            get
            {
                return this.relationItem.TableName;
            }
        }

        public override RelationItem Relation
        {
            get
            {
                return this.relationItem;
            }
        }

        public override IPrintableGrid PrintableGrid
        {
            get
            {
                return this.dataGrid;
            }
        }

        /// <summary>
        /// Concatenates table and view names; for example, table Contacts with view Default gives
        /// ContactsDefault.
        /// </summary>
        public override string UserSettingName
        {
            get
            {
                return this.Relation.TableName + this.Relation.TableViewName;
            }
        }

        #endregion

        #region Properties

        protected override string HeaderBase
        {
            get
            {
                return this.headerBase ?? (this.headerBase = ItemDetailTabControlHelper.GetTabItemHeader(this.relationItem, this.parentForm, this.parentForm.FormManager));
            }
        }

        private TableView TableView
        {
            get
            {
                return this.tableView ?? (this.tableView = this.GetTableView());
            }
        }

        #endregion

        #region Public Methods and Operators

        public override void HideCustomizationForm()
        {
            this.dataGrid?.HideCustomizationForm();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Builds the grid first if needed, because dataGrid is null before content initialization.
        /// </summary>
        internal bool IsDropDataSupported(DataObjectWrapper data)
        {
            this.EnsureContentIsInitialized();

            return this.dataGrid.IsDropDataSupported(data);
        }

        /// <summary>
        /// Requires dataGrid to exist already, as it does after IsDropDataSupported. The tab is
        /// made the selected item before the data is passed on.
        /// </summary>
        internal void OnDropData(DataObjectWrapper data)
        {
            this.parentForm.TabControl.SelectedItem = this;

            this.dataGrid.OnDropData(data);
        }

        /// <summary>
        /// Looks the module up by the relation's ProjectName. A grid that is not a Control makes
        /// content creation fail with InvalidOperationException.
        /// </summary>
        protected override Control CreateContent()
        {
            var module = this.parentForm.FormManager.GetAssemblyByModuleName(this.relationItem.ProjectName).Module;

            this.dataGrid = module.CreateRelationGrid(this.parentForm, this.relationItem, this.TableView);
            this.dataGrid.Name = this.relationItem.ProjectName;
            this.dataGrid.DataGridDataUpdated += this.OnDataGridDataUpdated;

            var control = this.dataGrid as Control;
            if (control == null)
            {
                throw new InvalidOperationException("Relation data grid is supposed to be descendant of Control object");
            }

            return control;
        }

        /// <summary>
        /// Callable only after content initialization. Synchronous calls use LoadData, all others
        /// use LoadDataAsync.
        /// </summary>
        internal override void LoadData(bool synchronously = false)
        {
            if (!this.IsContentInitialized)
            {
                throw new InvalidOperationException("Data grid is not initialized");
            }

            if (synchronously)
            {
                this.dataGrid.LoadData();
            }
            else
            {
                this.dataGrid.LoadDataAsync();
            }
        }

        internal override bool IsPageDataAffectedByFolder(string folderName)
        {
            // Returns true only when the folder is this tab's table, by an exact, case-sensitive
            // match.
            return string.Equals(this.FolderName, folderName);
        }

        internal void SetGridFilter(string columnName, ColumnFilterInfo columnFilterInfo)
        {
            this.dataGrid.SetColumnFilter(columnName, columnFilterInfo, true);
        }

        /// <summary>
        /// A null or empty TableViewName selects the table definition's DefaultView. Otherwise the
        /// named view is indexed.
        /// </summary>
        private TableView GetTableView()
        {
            TableDefinition tableDefinition = this.relationItem.GetTableDefinition(this.parentForm);

            return string.IsNullOrEmpty(this.relationItem?.TableViewName) ? tableDefinition.DefaultView : tableDefinition[this.relationItem.TableViewName];
        }

        /// <summary>
        /// The order matters. An item not yet created returns 0 without any query, and an
        /// initialized grid answers from its DataView row count. Only before initialization is
        /// RelationsHelper queried, inside a lock on _getRelatedRecordsCountLockObject, so these
        /// count queries run one at a time.
        /// </summary>
        protected override int GetRecordsCount()
        {
            if (!this.parentForm.DataItemCreated)
            {
                return 0;
            }

            if (this.IsContentInitialized)
            {
                if (this.dataGrid.DataSource is DataView dataView)
                {
                    return dataView.Count;
                }

                // Data sources other than DataView are not supported and throw.
                throw new NotImplementedException();
            }

            lock (_getRelatedRecordsCountLockObject)
            {
                return RelationsHelper.GetRelatedRecordsCount(this.relationItem, this.TableView, this.parentForm);
            }
        }

        /// <summary>
        /// The base IsSelected setter calls EnsureContentIsInitialized before raising
        /// SelectionChanged, so dataGrid is already set on the first change, which is always a
        /// selection. Auto refresh stays on only while the tab is selected.
        /// </summary>
        private void OnTabSelectionChanged(object sender, System.EventArgs eventArgs)
        {
            if (this.IsSelected)
            {
                this.LoadData();
            }

            this.dataGrid.AutoRefresh = this.IsSelected;
        }

        /// <summary>
        /// A null data source leaves RecordsCount unchanged, and a DataView sets it to its row
        /// count. Any other source throws NotImplementedException.
        /// </summary>
        private void OnDataGridDataUpdated(object sender, System.EventArgs args)
        {
            switch (this.dataGrid.DataSource)
            {
                case null:
                    return;
                case DataView dataView:
                    this.RecordsCount = dataView.Count;
                    return;
            }

            throw new NotImplementedException();
        }

        protected override void OnRestoreDefaultTabsOrderClick()
        {
            this.parentForm.RestoreTabControlItemsDefaultOrder();
        }

        #endregion
    }
}
