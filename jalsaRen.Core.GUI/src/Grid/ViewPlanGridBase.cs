/*
 * Shows a planning grid of items with one column per week, built from a table definition and a
 * week-column definition that grows as the user scrolls right. Initialize must run before
 * LoadData: it stores the table name, clones and adjusts the table's default view, loads the
 * column definition and initializes the data grid. LoadData then creates the columns and restores
 * the saved layout, and the view's columns-created event appends the week columns, each with an
 * hours spin editor. Rows come from subclasses through ProvideData; the user's grid state is saved
 * before each data source update and restored after it, and an empty result swaps the grid for the
 * no-items control. Keyboard copy and paste of week cells, a short suppression of the in-place
 * editor after focus moves, and absence tool tip text are built on top, while subclasses supply
 * the view type, the column definition, the non-week columns and the tool tips.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DevExpress.Utils;

using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Drawing;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

using DevExpress.XtraEditors.Repository;
using DevExpress.Utils.Drawing;

using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

using jalsaRen.Core.Data;
using jalsaRen.Core.Data.Permissions;
using jalsaRen.Core.Enums;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI;
using jalsaRen.Core.GUI.Bars;
using jalsaRen.Core.GUI.Base;
using jalsaRen.Core.GUI.Common.Interfaces;
using jalsaRen.Core.GUI.EventArgs;

using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Modules;
using jalsaRen.Core.OutlookAccess;
using jalsaRen.Core.Xml.TableDefinition;
using Action = System.Action;
using ModulePermission = jalsaRen.Core.Data.Permissions.ModulePermission;

namespace jalsaRen.Core.GUI.Grid
{
    /// <summary>
    /// Grid for projects resources allocation.
    /// </summary>
    [TypeDescriptionProvider(typeof(AbstractControlDescriptionProvider<ViewPlanGridBase, DevExpress.XtraEditors.XtraUserControl>))]
    public abstract class ViewPlanGridBase : FolderGridBase, IGridToolTipProvider
    {
        #region IGridToolTipProvider Members

        /// <summary>
        /// The tool tip control built in the constructor receives this instance as its
        /// IGridToolTipProvider, so subclasses decide per cell whether a tip appears and what it
        /// says.
        /// </summary>
        public abstract bool CanShowToolTip(int rowHandle, GridColumn column);

        public abstract string GetToolTipString(int rowHandle, GridColumn column);

        #endregion

        #region Fields

        /// <summary>
        /// Number of coming ShowingEditor events to cancel. DisallowShowEditor sets it to 1 or 2
        /// when focus moves, and each ShowingEditor call lowers it by one, never below zero.
        /// </summary>
        private int allowShowEditorCounter;

        /// <summary>
        /// The number of weeks.
        /// </summary>
        private int currentNumberOfWeeks = DEFAULT_NUMBER_OF_WEEKS;

        /// <summary>
        /// Assigned in Initialize only after the null-or-empty check. It serves as TableName and
        /// LayoutStorageKey, and as the table part of the ItemIdentificator used on double-click.
        /// </summary>
        private string tableName;

        /// <summary>
        /// State set after the first grid data load.
        /// </summary>
        private bool hasGridAlreadyBeenLoaded;
        
        private readonly GridToolTipControl toolTip;

        /// <summary>
        /// Color for absence work hour.
        /// </summary>
        protected readonly Color userAbsenceColor = Color.FromArgb(255, 250, 138);
        /// <summary>
        /// Number of weeks which is shown when opening this window.
        /// </summary>
        protected const int DEFAULT_NUMBER_OF_WEEKS = 30;

        /// <summary>
        /// Number of weeks added when horizontal scroll reaches maximum.
        /// </summary>
        protected const int NUMBER_OF_NEXT_WEEKS_ADDED = 3;

        /// <summary>
        /// Container for the bar manager and the docking controller; it is disposed in Dispose.
        /// </summary>
        private IContainer components;
        private BarManager barManager;
        /// <summary>
        /// Protected so subclasses can reach the view; InitializeComponent wires its events to the
        /// handlers in this class.
        /// </summary>
        protected ViewPlanGridView gridView;
        protected ViewPlanDataGrid dataGrid;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraBars.BarAndDockingController barAndDockingController;
        #endregion

        #region Constructors

        /// <summary>
        /// Constructs the new instance of the <see cref="ViewPlanGridBase"/> class
        /// initialized by default values.
        /// This object is created when designing a user window.
        /// <see cref="ViewPlanGridBase.Initialize"/> should be called prior to the
        /// use of this object.
        /// </summary>
        public ViewPlanGridBase()
        {
            // Must come first, because it creates gridView and dataGrid, which the tool tip
            // control and the state keeper below are built over.
            InitializeComponent();

            this.toolTip = new GridToolTipControl(this.dataGrid, this);
            // Saves and restores the user's grid state around data source updates, but only once a
            // load has returned records.
            this.stateKeeper = new IdColumnGridUserStateKeeper(this.gridView);
        }

        #endregion

        #region Properties

        public override bool IsUserViewsSupported => true;

        public override string TableName => this.tableName;

        /// <summary>
        /// Layouts are keyed by table name and, through the sub key, by FolderViewType, so two view
        /// types over the same table keep separate saved layouts.
        /// </summary>
        public override string LayoutStorageKey => this.tableName;

        public override string LayoutStorageSubKey => FolderViewType.ToString();

        /// <summary>
        /// Set in Initialize from the table definition's default view and adjusted by the subclass.
        /// It feeds column creation and LoadColumnsDefinition.
        /// </summary>
        public TableView MainTableView { get; private set; }

        protected GlobalSettingsManager globalSettingsManager;

        /// <summary>
        /// Read once from global settings in Initialize; nothing in this class reads it again from
        /// the settings.
        /// </summary>
        protected ProjectsResourcesPlanningType projectsResourcesPlanningType;

        /// <summary>
        /// <see cref="FolderViewType"/>
        /// </summary>
        public abstract FolderViewType FolderViewType { get; }

        /// <summary>
        /// Returns column definition of this instance
        /// </summary>
        protected internal abstract ViewPlan.PlanColumnDefinition ColumnDefinition { get; }

        private readonly IGridUserStateKeeper stateKeeper;

        #endregion

        #region Methods

        /// <summary>
        /// Initializes this instance.
        /// </summary>
        /// <param name="itemStore">Item store</param>
        /// <param name="tableName">Table name</param>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="tableName"/> is either null or empty.
        /// </exception>
        public virtual void Initialize(IUserLicenseLocalItemStore itemStore, string tableName)
        {
            // Runs before the tableName check, so a null or empty name throws only after the base
            // grid has already been set up with the store.
            this.InitGridInternal(itemStore);

            if (string.IsNullOrEmpty(tableName))
            {
                throw new ArgumentNullException("tableName");
            }

            this.globalSettingsManager = new GlobalSettingsManager(itemStore);
            this.projectsResourcesPlanningType = this.globalSettingsManager.ProjectsResourcesPlanningType;

            var tableDef = ModuleManager.GetTableDefinition(itemStore, tableName);
            // If Clone does not return a TableView, the as-cast gives null and UpdateMainTableView
            // fails on it.
            this.MainTableView = tableDef.DefaultView.Clone() as TableView;
            this.UpdateMainTableView(this.MainTableView);

            this.tableName = tableName;
            // tableName is assigned just above, so TableName and LayoutStorageKey already return
            // it when this instance is handed to the view.
            this.gridView.InitializeGridRegistryPath(this);

            this.LoadColumnsDefinition(); //must be called before dataGrid.InitializeDataGrid()
            this.dataGrid.InitializeDataGrid(itemStore);
        }

        private void UpdateMainTableView(TableView tableView)
        {
            // The subclass changes the view first, and ViewColumns is then rebuilt from
            // VisibleColumns so that it reflects those changes.
            this.OnUpdateMainTableView(tableView);
            tableView.ViewColumns = tableView.VisibleColumns.Select(x => new TableViewColumn(x)).ToArray();
        }

        /// <summary>
        /// Refer <see cref="OnUpdateMainTableView(TableView)"/>
        /// </summary>
        protected abstract void OnUpdateMainTableView(TableView tableView);

        /// <summary>
        /// Creates the grid column for a column definition that is not a week column.
        /// </summary>
        protected abstract GridColumn CreateGridColumn(TableColumn columnDefinition, GridViewColumnsBuilder columnsBuilder, int lastVisibleColumnIndex);

        /// <summary>
        /// Provides data for the grid.
        /// </summary>
        protected abstract void dataGrid_ProvideData(object sender, DataLoadEventArgs e);

        protected override void OpenItemInOutlook(ItemIdentificator itemIdentificator)
        {
            throw new NotImplementedException();
        }

        public override void BulkPrint(bool waitOnData = true)
        {
            throw new NotImplementedException("BulkPrint is not yet implemented");
        }

        /// <summary>
        /// Exports grid data to file in xml format.
        /// </summary>
        public override void XmlExport()
        {
            throw new NotImplementedException("XmlExport is not yet implemented");
        }

        /// <summary>
        /// Exports grid data to file in Excel format.
        /// </summary>
        public override void XlsExport()
        {
            throw new NotImplementedException("Xls is not yet implemented");
        }

        /// <summary>
        /// Exports grid data to file in Excel format using template.
        /// </summary>
        public override void XlsTemplateExport()
        {
            throw new NotImplementedException("Xls template is not implemented here.");
        }

        /// <inheritdoc/>
        public override void LoadData()
        {
            // Columns are recreated on every load, which also reloads the column definition,
            // before FillGrid asks for data. The loading panel is hidden again in
            // dataGrid_AfterDataSourceUpdated.
            this.CreateColumns();
            this.gridView.ShowLoadingPanel();
            this.dataGrid.FillGrid();
        }

        public override void LoadDataAsync()
        {
            // Follows the same synchronous path as LoadData.
            this.LoadData();
        }

        private void CreateColumns()
        {
            // Both brackets are closed in reverse order in finally, so a failing column creation
            // or layout restore still leaves the view updatable.
            this.gridView.BeginLayoutRestore();
            this.gridView.BeginUpdate();
            try
            {
                this.gridView.CreateColumns(this.MainTableView, this.ItemStore);
                this.gridView.RestoreLayoutFromRegistry();
                
                
            }
            finally
            {
                this.gridView.EndUpdate();
                this.gridView.EndLayoutRestore();
            }

            // After the restored layout may have changed which columns show, the visible columns
            // are copied from the view into MainTableView, and only then is the definition
            // reloaded.
            this.gridView.UpdateVisibleColumnsByGridView(this.MainTableView);
            this.LoadColumnsDefinition(); //in case width of columns change
        }

        /// <summary>
        /// Creates <see cref="ViewPlan.WeekColumn"/> columns according to
        /// columns that are already created in <see cref="M:gridView"/>.
        /// </summary>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="columns">Columns</paramref> is null.
        /// </exception>
        private void CreateWeekAdditionalColumns(IEnumerable<TableColumn> columns)
        {
            // Callers pass either the whole ColumnDefinition or the filtered set of new columns
            // from gridView_LeftCoordChanged.
            if (columns == null)
            {
                throw new ArgumentNullException("columns");
            }

            var columnsBuilder =
                new GridViewColumnsBuilder(this.dataGrid, this.gridView, ItemStore, false, false);

            // New columns get visible indexes counted on from the current visible count, so they
            // land after the existing ones. With 4 visible columns, the first new column goes to
            // index 4 and the next to 5.
            var lastVisibleColumnIndex = this.gridView.VisibleColumns.Count;
            foreach (var col in columns)
            {
                GridColumn gridColumn;
                // Week columns get a fixed setup here; any other column is left to the subclass's
                // CreateGridColumn.
                var workloadColumn = col as ViewPlan.WeekColumn;
                if (workloadColumn != null)
                {
                    gridColumn = columnsBuilder.CreateGridColumn(col, lastVisibleColumnIndex);
                    // Week columns cannot be hidden through column customization.
                    gridColumn.OptionsColumn.AllowShowHide = false;

                    // Each week column gets its own spin edit instance, so CheckWorkloadPermission
                    // changes MinValue for the focused column only.
                    gridColumn.ColumnEdit = CreateHoursRepositorySpinEdit();

                    gridColumn.AppearanceHeader.Options.UseTextOptions = true;
                    gridColumn.AppearanceHeader.TextOptions.HAlignment = HorzAlignment.Center;
                    gridColumn.AppearanceHeader.TextOptions.VAlignment = VertAlignment.Center;

                    gridColumn.AppearanceCell.Options.UseTextOptions = true;
                    gridColumn.AppearanceCell.TextOptions.HAlignment = HorzAlignment.Center;
                }
                else
                {
                    gridColumn = this.CreateGridColumn(col, columnsBuilder, lastVisibleColumnIndex);
                    if (gridColumn == null)
                    {
                        // A null from the subclass skips the column and does not advance
                        // lastVisibleColumnIndex.
                        continue;
                    }
                }

                gridColumn.Visible = col.Visible;
                // The definition kept in Tag is how copy, paste and paste-to-many recognize week
                // columns, by testing it for WeekColumn.
                gridColumn.Tag = col;
                lastVisibleColumnIndex++;
            }            
        }

        /// <summary>
        /// Hours are limited to 0 to 168, which is 7 × 24, the hours in one week. Values show with
        /// two decimals through the N2 mask.
        /// </summary>
        private static RepositoryItemSpinEdit CreateHoursRepositorySpinEdit()
        {
            var repositoryItemSpinEdit = new RepositoryItemSpinEdit
                                             {
                                                 MinValue = 0m,
                                                 MaxValue = 168
                                             };
            // Hides the spin buttons, so values are typed in.
            repositoryItemSpinEdit.Buttons[0].Visible = false;
            repositoryItemSpinEdit.EditMask = "N2";
            repositoryItemSpinEdit.Appearance.TextOptions.HAlignment = HorzAlignment.Center;
            return repositoryItemSpinEdit;
        }

        /// <summary>
        /// Takes a snapshot of the definition under its lock and returns the earliest and latest
        /// WeekYear among the week columns, ordered by WeekYear's own comparison. A null minimum or
        /// maximum ends in InvalidOperationException.
        /// </summary>
        protected Tuple<ViewPlan.WeekYear, ViewPlan.WeekYear> GetWeekYearBoundaries()
        {
            var weekColumns = this.GetColumnsDefinition().OfType<ViewPlan.WeekColumn>().ToArray();
            var min = weekColumns.Min(x => x.WeekYear);
            var max = weekColumns.Max(x => x.WeekYear);
            if (min == null || max == null)
            {
                throw new InvalidOperationException("Date boundaries not found");
            }
            return Tuple.Create(min, max);
        }

        private void GridView_OnColumnsCreated(object sender, System.EventArgs e)
        {
            // Passes the whole ColumnDefinition, so every week column and every subclass column is
            // appended after the columns the view created.
            this.CreateWeekAdditionalColumns(this.ColumnDefinition);
        }

        private void gridView_ColumnActionEvent(object sender, ColumnActionEventArgs e)
        {
            // Only a column being shown matters here: visibility is copied back into
            // MainTableView, the definition is reloaded and the grid refills.
            if (e.Action != ColumnAction.Shown)
            {
                return;
            }

            this.gridView.UpdateVisibleColumnsByGridView(this.MainTableView);
            this.LoadColumnsDefinition();
            this.dataGrid.FillGrid(true);
        }

        /// <summary>
        /// Ctrl+C on a week cell and Ctrl+V over several selected cells are handled here and marked
        /// Handled. Any other key, or a copy or paste that does not apply, goes on to
        /// base.OnKeyDown.
        /// </summary>
        private void dataGrid_ProcessGridKey(object sender, KeyEventArgs e)
        {
            this.gridView.GetSelectedCells();
            if (this.ProcessCopySingleCell(e) || this.ProcessPastMultipleCells(e))
            {
                e.Handled = true;
                return;
            }
            base.OnKeyDown(e);
        }

        private void dataGrid_BeforeDataSourceUpdated(object sender, System.EventArgs e)
        {
            // Nothing is saved until a load has returned records, which is when
            // hasGridAlreadyBeenLoaded becomes true.
            if (this.hasGridAlreadyBeenLoaded)
            {
                this.stateKeeper.SaveGridUserState();
            }
        }

        private void dataGrid_AfterDataSourceUpdated(object sender, System.EventArgs e)
        {
            if (this.hasGridAlreadyBeenLoaded)
            {
                this.stateKeeper.RestoreGridUserState();
            }

            this.gridView.HideLoadingPanel();

            // Assumes the data source is a ViewVirtualList; any other source makes this cast throw
            // InvalidCastException.
            if (((ViewPlan.ViewVirtualList)this.dataGrid.DataSource).RecordCount == 0)
            {
                // An empty result hides the grid and shows the no-items control, and it leaves
                // hasGridAlreadyBeenLoaded unchanged, so a later load still skips the restore
                // until records appear.
                this.dataGrid.Visible = false;
                this.ShowNoItemsControl();
                return;
            }

            this.HideNoItemsControl();
            this.hasGridAlreadyBeenLoaded = true;
            if (!this.dataGrid.Visible)
            {
                this.dataGrid.Visible = true;
            }          
        }

        /// <summary>
        /// Copies the focused cell's display text, so the clipboard gets the formatted N2 text
        /// rather than the raw number. It returns false, letting the key go on, when the column is
        /// not a week column or the text is empty.
        /// </summary>
        private bool ProcessCopySingleCell(KeyEventArgs e)
        {
            var isCopyCell = e.KeyCode == Keys.C && e.Modifiers == Keys.Control;
            if (!isCopyCell)
            {
                return false;
            }

            var col = this.gridView.FocusedColumn;
            var isWorkloadColumn = col.Tag is ViewPlan.WeekColumn;
            if (!isWorkloadColumn)
            {
                return false;
            }

            var cellText = this.gridView.GetFocusedDisplayText();
            if (string.IsNullOrEmpty(cellText))
            {
                return false;
            }

            Clipboard.SetText(cellText);
            return true;
        }

        private bool ProcessPastMultipleCells(KeyEventArgs e)
        {
            var pasteCell = e.KeyCode == Keys.V && e.Modifiers == Keys.Control;
            if (!pasteCell)
            {
                return false;
            }

            var cells = this.gridView.GetSelectedCells();
            // A paste into a single cell returns false and is left to the base handling.
            var isMultiSelectStateActivated = cells.Length > 1;
            if (!isMultiSelectStateActivated)
            {
                return false;
            }

            int pastedHours;
            // The clipboard text must parse as a whole number; the two-decimal text shown in a
            // week cell, such as "7.00", does. A text such as "7.5" fails, so the key is not
            // handled here and goes on to the base handling.
            if (!int.TryParse(Clipboard.GetText(), System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.CurrentCulture, out pastedHours))
            {
                return false;
            }

            this.OnPasteMultipleCells(cells, pastedHours);
            return true;
        }

        /// <summary>
        /// Writes the pasted hours into every selected cell that lies in a week column. Selected
        /// cells in other columns keep their values.
        /// </summary>
        private void OnPasteMultipleCells(GridCell[] cells, int hours)
        {
            foreach (var gridCell in cells)
            {
                var isWorkLoadColumn = gridCell.Column.Tag is ViewPlan.WeekColumn;
                if (isWorkLoadColumn)
                {
                    this.gridView.SetRowCellValue(gridCell.RowHandle, gridCell.Column, hours);
                }
            }
        }

        /// <summary>
        /// Repaints the header of the last visible left-fixed column one pixel wider, then puts its
        /// bounds back and marks the event handled, so the default painter does not draw it again.
        /// A header 80 pixels wide is painted 81 wide and reset to 80. This is skipped when the
        /// Outlook version type is Office2003.
        /// </summary>
        private void gridView_CustomDrawColumnHeader(
            object sender,
            ColumnHeaderCustomDrawEventArgs e)
        {
            var version = OutlookApplicationManager.Instance.OutlookVersionType;
            if (version == OfficeVersionType.Office2003)
            {
                return;
            }

            var column = this.GetLastVisibleFixedColumn();
            if (column == null)
            {
                return;
            }
            if (e.Column != column)
            {
                return;
            }

            var info = (GridColumnInfoArgs)e.Info;

            var bounds = info.Bounds;
            info.Bounds = new Rectangle(
                info.Bounds.Location,
                new Size(info.Bounds.Width + 1, info.Bounds.Height));
            ((CustomDrawObjectEventArgs)e).Painter.DrawObject(e.Info);
            info.Bounds = bounds;
            ((CustomDrawEventArgs)e).Handled = true;
        }

        /// <summary>
        /// Keeps the visible left-fixed column with the highest VisibleIndex. With fixed visible
        /// columns at indexes 0 and 2 it returns the one at 2. It returns null when there are no
        /// columns or none is both fixed left and visible.
        /// </summary>
        private GridColumn GetLastVisibleFixedColumn()
        {
            if (this.gridView.Columns == null || this.gridView.Columns.Count == 0)
            {
                return null;
            }

            GridColumn result = null;
            foreach (GridColumn col in this.gridView.Columns)
            {
                var isColFixed = col.Fixed == FixedStyle.Left;
                var isBeyondLastFixedColumn = col.Visible && (result == null || result.VisibleIndex < col.VisibleIndex);
                if (isColFixed && isBeyondLastFixedColumn)
                {
                    result = col;
                }
            }

            return result;
        }

        private void gridView_DoubleClick(object sender, System.EventArgs e)
        {
            // The screen mouse position is turned into the grid control's client coordinates
            // before the hit test.
            var mouseLocationRelativeToView =
                this.gridView.GridControl.PointToClient(Control.MousePosition);
            var hitInfo = this.gridView.CalcHitInfo(mouseLocationRelativeToView);
            // Only a double-click inside a row cell of a fixed column, left or right, opens an
            // item.
            if (hitInfo.Column == null || hitInfo.Column.Fixed == FixedStyle.None || !hitInfo.InRowCell)
            {
                return;
            }

            // The as-cast gives null when ItemID is missing or is not a Guid, and then nothing
            // opens.
            var itemId = this.gridView.GetRowCellValue(hitInfo.RowHandle, "ItemID") as Guid?;
            if (!itemId.HasValue)
            {
                return;
            }
            this.OpenItem(new ItemIdentificator(itemId.Value, this.tableName));
        }

        

        private void gridView_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
            // Any move of the focused row arms the editor suppression.
            this.DisallowShowEditor();
        }

        private void gridView_FocusedColumnChanged(object sender, FocusedColumnChangedEventArgs e)
        {
            // Any move of the focused column arms the editor suppression too.
            this.DisallowShowEditor();
        }

        private void gridView_ShowingEditor(object sender, CancelEventArgs e)
        {
            try
            {
                // With the counter at 2, the first two ShowingEditor events are cancelled,
                // bringing it down to 1 and then 0, and the third shows the editor. The subclass
                // hook runs only when the editor is not suppressed.
                e.Cancel = this.allowShowEditorCounter > 0;
                if (e.Cancel)
                {
                    return;
                }
                this.OnShowingEditor(e);
            }
            finally
            {
                // Invoking DisallowShowEditor will add one more value to allowShowEditorCounter and to avoid infinite increasing
                // we must decrement allowShowEditorCounter.
                this.allowShowEditorCounter = Math.Max(0, this.allowShowEditorCounter - 1);
            }
        }

        /// <summary>
        /// Hook for subclasses, reached only when the editor is not suppressed; it may still set
        /// Cancel itself.
        /// </summary>
        protected virtual void OnShowingEditor(CancelEventArgs e)
        {
        }

        private void DisallowShowEditor()
        {
            // -2147483646 is a value of gridView.FocusedRowHandle when no item is focused.
            if (this.gridView.FocusedRowHandle == -2147483646)
            {
                return;
            }
            // MultiSelect is turned on in InitializeComponent, so the counter is 2 unless cell
            // merging is allowed or MultiSelect is later turned off. The counter is set rather
            // than added to, so repeated focus moves never raise it above 2.
            var multiselectModeActive = this.gridView.OptionsSelection.MultiSelect &&
                                        !this.gridView.OptionsView.AllowCellMerge;
            this.allowShowEditorCounter = multiselectModeActive ? 2 : 1;
        }

        private void gridView_LeftCoordChanged(object sender, System.EventArgs e)
        {
            // Acts only when the horizontal scroll has reached its right end.
            if (this.gridView.LeftCoord < this.gridView.MaxScrollWidth)
            {
                return;
            }

            this.gridView.BeginUpdate();
            try
            {
                // Starting from 30 weeks, the first scroll to the end gives 33 and the next gives
                // 36.
                this.currentNumberOfWeeks += NUMBER_OF_NEXT_WEEKS_ADDED;
                this.LoadColumnsDefinition();
                // The query is deferred: the filter runs while CreateWeekAdditionalColumns
                // enumerates it, after LoadColumnsDefinition has added the new weeks. Only
                // definition columns whose field name the view lacks get created.
                var newColumns = from x in this.ColumnDefinition
                                 where this.gridView.Columns.ColumnByFieldName(x.ColumnName) == null
                                 select x;

                this.CreateWeekAdditionalColumns(newColumns);
                
            }
            finally
            {
                this.gridView.EndUpdate();
            }

            // Refills after EndUpdate so the new week columns receive data.
            this.dataGrid.FillGrid(true);
        }

        /// <summary>
        /// Returns an array snapshot taken while holding a lock on the object that ColumnDefinition
        /// returns, which is the same lock LoadColumnsDefinition holds while reloading.
        /// </summary>
        protected TableColumn[] GetColumnsDefinition()
        {
            lock (this.ColumnDefinition)
            {
                return this.ColumnDefinition.ToArray();
            }
        }

        /// <summary>
        /// Rebuilds the definition from MainTableView for currentNumberOfWeeks weeks. It is called
        /// from Initialize, after column creation, after a column is shown and when weeks are
        /// added.
        /// </summary>
        internal protected void LoadColumnsDefinition()
        {
            lock (this.ColumnDefinition)
            {
                this.ColumnDefinition.LoadColumnDefinition(this.MainTableView, this.currentNumberOfWeeks);
            }
        }

        /// <summary>
        /// Checks permission for Workload entity. And sets minimal hours value in column definition
        /// for this worklaod.
        /// </summary>
        /// <param name="workload">Workload entity</param>
        /// <param name="folder">Folder for checking creation permission when new workload</param>
        /// <returns><c>true</c> when <paramref name="workload"/> is not null and request for
        /// writing permission was completed successfully or
        /// <paramref name="workload"/> is null and request for
        /// creating permission was completed successfully.
        /// otherwise <c>false</c></returns>
        protected bool CheckWorkloadPermission(ViewPlan.Workload workload, string folder)
        {
            // The focused column must use a spin editor, as week columns do; otherwise
            // InvalidOperationException is thrown before any permission check.
            var repositoryItemSpinEdit = this.gridView.FocusedColumn.ColumnEdit as RepositoryItemSpinEdit;
            if (repositoryItemSpinEdit == null)
            {
                throw new System.InvalidOperationException("Invalid repository item");
            }
                            
            // MinValue on the focused column's editor becomes 1 when an existing workload lacks
            // edit permission, and 0 otherwise, including for a new null workload.
            var hours = 0;
            if (workload != null &&
                !this.PermissionsManager.RequestModulePermission(ModulePermission.mpEdit, workload))
            {
                hours = 1;
            }
            repositoryItemSpinEdit.MinValue = hours;

            // A new workload (null) is checked against create permission on the folder; an
            // existing one is checked for edit permission on the workload itself.
            return workload == null
                ? this.PermissionsManager.CanCreateItemsInModule(folder)
                : this.PermissionsManager.RequestModulePermission(ModulePermission.mpEdit, workload);
        }

        /// <summary>
        /// Builds one line per absence in the form "header, start - end", with dates as day and
        /// month. An empty sequence gives null. A null header leaves the line starting with a
        /// comma.
        /// </summary>
        protected string CreateToolTipAbsences(IEnumerable<ViewPlan.Absence> absences)
        {
            if (absences.IsEmpty())
            {
                return null;
            }

            var builder = new StringBuilder();
            foreach (var absence in absences)
            {
                var header = this.GenerateAbsenceHeader(absence.TypeGuid, absence.StateGuid);
                builder.AppendFormat(
                    "{0}, {1} - {2}",
                    header,
                    absence.StartDate.ToDayAndMonthString(),
                    absence.EndDate.ToDayAndMonthString());
                builder.AppendLine();
            }

            return builder.ToString();
        }

        /// <summary>
        /// Returns null when both ids are missing. Otherwise the header is the VacationType text
        /// for the type, or the "Absence" caption when there is no type, and the Vacation text for
        /// the state is added in parentheses when there is one, giving for instance "TypeText
        /// (StateText)".
        /// </summary>
        private string GenerateAbsenceHeader(Guid? typeGuid, Guid? stateGuid)
        {
            if (!typeGuid.HasValue && !stateGuid.HasValue)
            {
                return null;
            }

            // A new EnumerationsManager is created for every absence header.
            var enumManager = new EnumerationsManager(this.ItemStore);
            string one;
            if (typeGuid.HasValue)
            {
                one = enumManager.GetEnumValue(typeGuid.Value, "VacationType");
            }
            else
            {
                one = this.GetCaption("Absence");
            }

            string two = null;
            if (stateGuid.HasValue)
            {
                two = enumManager.GetEnumValue(stateGuid.Value, "Vacation");
            }
            return stateGuid.HasValue ? one + " (" + two + ")" : one;
        }

        protected override void Dispose(bool disposing)
        {
            // Both barManager and barAndDockingController were created with this container, so
            // disposing it releases them before the base disposal.
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Creates the bar manager, the grid view and the data grid, turns on cell multi-select and
        /// editor-on-mouse-up, and wires every handler in this class. The constructor calls it
        /// before anything else touches gridView or dataGrid.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.barManager = new BarManager(this.components);
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.gridView = new ViewPlanGridView();
            this.dataGrid = new ViewPlanDataGrid();
            this.barAndDockingController = new DevExpress.XtraBars.BarAndDockingController(this.components);
            ((ISupportInitialize)this.barManager).BeginInit();
            ((ISupportInitialize)this.gridView).BeginInit();
            ((ISupportInitialize)this.dataGrid).BeginInit();
            ((ISupportInitialize)this.barAndDockingController).BeginInit();
            this.SuspendLayout();
            // 
            // barManager
            // 
            this.barManager.Controller = this.barAndDockingController;
            this.barManager.DockControls.Add(this.barDockControlTop);
            this.barManager.DockControls.Add(this.barDockControlBottom);
            this.barManager.DockControls.Add(this.barDockControlLeft);
            this.barManager.DockControls.Add(this.barDockControlRight);
            this.barManager.Form = this;
            this.barManager.MaxItemId = 0;
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = DockStyle.Top;
            this.barDockControlTop.Location = new Point(0, 0);
            this.barDockControlTop.Manager = this.barManager;
            this.barDockControlTop.Size = new Size(445, 0);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = DockStyle.Bottom;
            this.barDockControlBottom.Location = new Point(0, 280);
            this.barDockControlBottom.Manager = this.barManager;
            this.barDockControlBottom.Size = new Size(445, 0);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = DockStyle.Left;
            this.barDockControlLeft.Location = new Point(0, 0);
            this.barDockControlLeft.Manager = this.barManager;
            this.barDockControlLeft.Size = new Size(0, 280);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = DockStyle.Right;
            this.barDockControlRight.Location = new Point(445, 0);
            this.barDockControlRight.Manager = this.barManager;
            this.barDockControlRight.Size = new Size(0, 280);
            // 
            // gridView
            // 
            this.gridView.Appearance.HeaderPanel.TextOptions.HAlignment = HorzAlignment.Center;
            this.gridView.Appearance.HeaderPanel.TextOptions.VAlignment = VertAlignment.Center;
            this.gridView.Appearance.HeaderPanel.TextOptions.WordWrap = WordWrap.NoWrap;
            this.gridView.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.gridView.CheckPermissions = true;
            this.gridView.ColumnPanelRowHeight = 40;
            this.gridView.FixedLineWidth = 1;
            this.gridView.GridControl = this.dataGrid;
            this.gridView.IsOnlyVisibleColumnsMode = true;
            this.gridView.Name = "gridView";
            this.gridView.OptionsBehavior.EditorShowMode = EditorShowMode.MouseUp;
            this.gridView.OptionsSelection.MultiSelect = true;
            this.gridView.OptionsSelection.MultiSelectMode = GridMultiSelectMode.CellSelect;
            this.gridView.OptionsView.ColumnAutoWidth = false;
            this.gridView.OptionsView.ShowButtonMode = ShowButtonModeEnum.ShowOnlyInEditor;
            this.gridView.OptionsView.ShowGroupPanel = false;
            this.gridView.OptionsView.ShowIndicator = false;
            this.gridView.OnColumnsCreated += new EventHandler(this.GridView_OnColumnsCreated);
            this.gridView.ColumnActionEvent += new EventHandler<ColumnActionEventArgs>(this.gridView_ColumnActionEvent);
            this.gridView.CustomDrawColumnHeader += new ColumnHeaderCustomDrawEventHandler(this.gridView_CustomDrawColumnHeader);
            this.gridView.LeftCoordChanged += new EventHandler(this.gridView_LeftCoordChanged);
            this.gridView.ShowingEditor += new CancelEventHandler(this.gridView_ShowingEditor);
            this.gridView.FocusedRowChanged += new FocusedRowChangedEventHandler(this.gridView_FocusedRowChanged);
            this.gridView.FocusedColumnChanged += new FocusedColumnChangedEventHandler(this.gridView_FocusedColumnChanged);
            this.gridView.DoubleClick += new EventHandler(this.gridView_DoubleClick);
            // 
            // dataGrid
            // 
            this.dataGrid.AllowDrop = true;
            this.dataGrid.Dock = DockStyle.Fill;
            this.dataGrid.EmbeddedNavigator.Buttons.Append.Visible = false;
            this.dataGrid.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
            this.dataGrid.EmbeddedNavigator.Buttons.Edit.Visible = false;
            this.dataGrid.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
            this.dataGrid.EmbeddedNavigator.Buttons.NextPage.Visible = false;
            this.dataGrid.EmbeddedNavigator.Buttons.PrevPage.Visible = false;
            this.dataGrid.EmbeddedNavigator.Buttons.Remove.Visible = false;
            this.dataGrid.Location = new Point(0, 0);
            this.dataGrid.MainView = this.gridView;
            this.dataGrid.MenuManager = this.barManager;
            this.dataGrid.Name = "dataGrid";
            this.dataGrid.Size = new Size(445, 280);
            this.dataGrid.TabIndex = 0;
            this.dataGrid.UseEmbeddedNavigator = true;
            this.dataGrid.ViewCollection.AddRange(new BaseView[] { this.gridView });
            this.dataGrid.BeforeDataSourceUpdated += new EventHandler(this.dataGrid_BeforeDataSourceUpdated);
            this.dataGrid.AfterDataSourceUpdated += new EventHandler(this.dataGrid_AfterDataSourceUpdated);
            this.dataGrid.ProvideData += new EventHandler<DataLoadEventArgs>(this.dataGrid_ProvideData);
            this.dataGrid.ProcessGridKey += new KeyEventHandler(this.dataGrid_ProcessGridKey);
            // 
            // barAndDockingController
            // 
            this.barAndDockingController.PropertiesBar.DefaultGlyphSize = new Size(16, 16);
            this.barAndDockingController.PropertiesBar.DefaultLargeGlyphSize = new Size(32, 32);
            // 
            // ViewPlanGridBase
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.dataGrid);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "ViewPlanGridBase";
            this.Size = new Size(445, 280);
            ((ISupportInitialize)this.barManager).EndInit();
            ((ISupportInitialize)this.gridView).EndInit();
            ((ISupportInitialize)this.dataGrid).EndInit();
            ((ISupportInitialize)this.barAndDockingController).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
