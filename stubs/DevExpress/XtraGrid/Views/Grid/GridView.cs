// Stand-in for DevExpress XtraGrid GridView (not the real library): plain WinForms written from what this project calls.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Menu;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraGrid.Scrolling;

namespace DevExpress.XtraGrid.Views.Grid
{
    public enum NewItemRowPosition { None, Top, Bottom }
    public enum DrawFocusRectStyle { None, CellFocus, RowFocus, RowFullFocus }
    public enum GroupFooterShowMode { Hidden, VisibleIfExpanded, VisibleAlways }
    public enum GridMenuType { User, Summary, Column, Group, Row, AutoFilter }
    public enum GroupDrawMode { Default, Standard, Office, Office2003 }
    public enum GridMultiSelectMode { RowSelect, CellSelect, CheckBoxRowSelect }

    public class GridOptionsView : ColumnViewOptionsView
    {
        public bool ShowGroupPanel { get; set; } = true;
        public bool ShowIndicator { get; set; } = true;
        public bool ShowColumnHeaders { get; set; } = true;
        public bool ShowAutoFilterRow { get; set; }
        public bool ShowFooter { get; set; }
        public DefaultBoolean ShowHorizontalLines { get; set; }
        public DefaultBoolean ShowVerticalLines { get; set; }
        public bool ShowVertLines { get => ShowVerticalLines != DefaultBoolean.False; set => ShowVerticalLines = value ? DefaultBoolean.True : DefaultBoolean.False; }
        public bool ColumnAutoWidth { get; set; } = true;
        public DefaultBoolean ColumnHeaderAutoHeight { get; set; }
        public bool RowAutoHeight { get; set; }
        public bool AllowCellMerge { get; set; }
        public bool ShowDetailButtons { get; set; } = true;
        public bool ShowGroupExpandCollapseButtons { get; set; } = true;
        public bool ShowPreview { get; set; }
        public DefaultBoolean ShowPreviewRowLines { get; set; }
        public NewItemRowPosition NewItemRowPosition { get; set; }
        public GroupFooterShowMode GroupFooterShowMode { get; set; }
        public GroupDrawMode GroupDrawMode { get; set; }
        public bool ShareLookAndFeelWithChildren { get; set; } = true;
        public bool UseDefaultDragAndDropRendering { get; set; } = true;
        public bool EnableAppearanceEvenRow { get; set; }
        public int AnimationType { get; set; }
        public DevExpress.XtraEditors.WaitAnimationOptions WaitAnimationOptions { get; set; }
    }
    public class GridOptionsMenu
    {
        public bool EnableColumnMenu { get; set; } = true;
        public bool EnableFooterMenu { get; set; } = true;
        public bool EnableGroupPanelMenu { get; set; } = true;
        public bool ShowAutoFilterRowItem { get; set; } = true;
        public bool ShowConditionalFormattingItem { get; set; }
        public bool ShowGroupSummaryEditorItem { get; set; }
    }
    public class GridOptionsCustomization
    {
        public bool AllowColumnMoving { get; set; } = true;
        public bool AllowColumnResizing { get; set; } = true;
        public bool AllowDrag { get; set; }
        public bool AllowFilter { get; set; } = true;
        public bool AllowGroup { get; set; } = true;
        public DefaultBoolean AllowMergedGrouping { get; set; }
        public bool AllowQuickHideColumns { get; set; } = true;
        public bool AllowRowSizing { get; set; }
        public bool AllowSort { get; set; } = true;
        public DefaultBoolean UseAdvancedCustomizationForm { get; set; }
        public CustomizationFormSortMode AdvancedCustomizationFormSortMode { get; set; }
    }
    public class GridOptionsSelection : ColumnViewOptionsSelection
    {
        public GridMultiSelectMode MultiSelectMode { get; set; }
        public bool UseIndicatorForSelection { get; set; } = true;
    }
    public class GridOptionsNavigation { public bool UseTabKey { get; set; } = true; }
    public class GridOptionsBehavior : ColumnViewOptionsBehavior
    {
        public bool SmartVertScrollBar { get; set; } = true;
        public DefaultBoolean AlignGroupSummaryInGroupRow { get; set; }
    }
    public class GridOptionsFilter : ColumnViewOptionsFilter
    {
        public bool AllowFilterModeChanging { get; set; }
        public bool ShowAllTableValuesInFilterPopup { get; set; }
        public bool UseNewCustomFilterDialog { get; set; }
    }
    public class GridOptionsDetail { public bool AllowExpandEmptyDetails { get; set; } }
    public class GridOptionsEditForm { public DefaultBoolean ShowOnDoubleClick { get; set; } }
    public class GridOptionsClipboard { public DevExpress.Export.PasteMode PasteMode { get; set; } }
    public class GridOptionsPrint { public bool AutoWidth { get; set; } = true; public bool ExpandAllGroups { get; set; } = true; public bool EnableAppearanceEvenRow { get; set; } public bool ShowPrintExportProgress { get; set; } = true; }
    public class GridOptionsCustomizationForm { public bool DesignTimeCustomizationFormPositionAndSize { get; set; } }

    public class GridViewAppearances : ViewAppearances
    {
        public AppearanceObject Row => Get("Row");
        public AppearanceObject HeaderPanel => Get("HeaderPanel");
        public AppearanceObject FooterPanel => Get("FooterPanel");
        public AppearanceObject FilterPanel => Get("FilterPanel");
        public AppearanceObject GroupPanel => Get("GroupPanel");
        public AppearanceObject GroupRow => Get("GroupRow");
        public AppearanceObject FocusedRow => Get("FocusedRow");
        public AppearanceObject FocusedCell => Get("FocusedCell");
        public AppearanceObject SelectedRow => Get("SelectedRow");
        public AppearanceObject HideSelectionRow => Get("HideSelectionRow");
        public AppearanceObject EvenRow => Get("EvenRow");
        public AppearanceObject OddRow => Get("OddRow");
        public AppearanceObject HorzLine => Get("HorzLine");
        public AppearanceObject VertLine => Get("VertLine");
        public AppearanceObject Preview => Get("Preview");
        public AppearanceObject Empty => Get("Empty");
        public AppearanceObject GroupFooter => Get("GroupFooter");
        public AppearanceObject TopNewRow => Get("TopNewRow");
        public AppearanceObject ViewCaption => Get("ViewCaption");
        public AppearanceObject RowSeparator => Get("RowSeparator");
        public AppearanceObject FixedLine => Get("FixedLine");
    }

    public delegate void RowCellStyleEventHandler(object sender, RowCellStyleEventArgs e);
    public class RowCellStyleEventArgs : EventArgs
    {
        public RowCellStyleEventArgs(int rowHandle, GridColumn column, GridRowCellState state, AppearanceObject appearance) { RowHandle = rowHandle; Column = column; State = state; Appearance = appearance; }
        public int RowHandle { get; }
        public GridColumn Column { get; }
        public GridRowCellState State { get; }
        public AppearanceObject Appearance { get; }
        public object CellValue { get; internal set; }
    }
    [Flags] public enum GridRowCellState { Default = 0, Dirty = 1, Focused = 2, Selected = 4, FocusedCell = 8, GridFocused = 16, Even = 32, Odd = 64, FocusedAndGridFocused = 128 }

    public delegate void RowStyleEventHandler(object sender, RowStyleEventArgs e);
    public class RowStyleEventArgs : EventArgs
    {
        public RowStyleEventArgs(int rowHandle, AppearanceObject appearance) { RowHandle = rowHandle; Appearance = appearance; }
        public int RowHandle { get; }
        public AppearanceObject Appearance { get; }
    }

    public delegate void PopupMenuShowingEventHandler(object sender, PopupMenuShowingEventArgs e);
    public class PopupMenuShowingEventArgs : EventArgs
    {
        public PopupMenuShowingEventArgs(GridMenuType menuType, GridViewMenu menu, GridHitInfo hitInfo, bool allow) { MenuType = menuType; Menu = menu; HitInfo = hitInfo; Allow = allow; Point = hitInfo?.HitPoint ?? Point.Empty; }
        public GridMenuType MenuType { get; }
        public GridViewMenu Menu { get; set; }
        public GridHitInfo HitInfo { get; }
        public Point Point { get; }
        public bool Allow { get; set; }
        public object CurrentNode { get; set; }
    }

    public delegate void InitNewRowEventHandler(object sender, InitNewRowEventArgs e);
    public class InitNewRowEventArgs : RowEventArgs { public InitNewRowEventArgs(int rowHandle) : base(rowHandle) { } }

    public delegate void RowHeightEventHandler(object sender, RowHeightEventArgs e);
    public class RowHeightEventArgs : EventArgs
    {
        public RowHeightEventArgs(int rowHandle, int rowHeight) { RowHandle = rowHandle; RowHeight = rowHeight; }
        public int RowHandle { get; }
        public int RowHeight { get; set; }
    }

    public delegate void ColumnHeaderCustomDrawEventHandler(object sender, ColumnHeaderCustomDrawEventArgs e);
    public class ColumnHeaderCustomDrawEventArgs : CustomDrawObjectEventArgs
    {
        public ColumnHeaderCustomDrawEventArgs(GraphicsCache cache, GridColumn column, ObjectPainter painter, DevExpress.XtraGrid.Drawing.GridColumnInfoArgs info) : base(cache, painter, info, info?.Appearance) { Column = column; }
        public GridColumn Column { get; }
        public new DevExpress.XtraGrid.Drawing.GridColumnInfoArgs Info => (DevExpress.XtraGrid.Drawing.GridColumnInfoArgs)base.Info;
    }

    public delegate void CellMergeEventHandler(object sender, CellMergeEventArgs e);
    public class CellMergeEventArgs : EventArgs
    {
        public CellMergeEventArgs(int rowHandle1, int rowHandle2, GridColumn column) { RowHandle1 = rowHandle1; RowHandle2 = rowHandle2; Column = column; }
        public int RowHandle1 { get; }
        public int RowHandle2 { get; }
        public GridColumn Column { get; }
        public bool Merge { get; set; }
        public bool Handled { get; set; }
    }

    public delegate void ClipboardRowPastingEventHandler(object sender, ClipboardRowPastingEventArgs e);
    public class ClipboardRowPastingEventArgs : CancelEventArgs
    {
        public ClipboardRowPastingEventArgs(object[] values) { OriginalValues = values; Values = (object[])values.Clone(); }
        public object[] OriginalValues { get; }
        public object[] Values { get; }
    }

    public delegate void CustomSummaryEventHandler(object sender, CustomSummaryEventArgs e);
    public class CustomSummaryEventArgs : EventArgs
    {
        public CustomSummaryEventArgs(int rowHandle, CustomSummaryProcess process, object fieldValue, object item) { RowHandle = rowHandle; SummaryProcess = process; FieldValue = fieldValue; Item = item; }
        public int RowHandle { get; }
        public CustomSummaryProcess SummaryProcess { get; }
        public object FieldValue { get; }
        public object Item { get; }
        public object TotalValue { get; set; }
        public object Row { get; internal set; }
    }

    public delegate void SubstituteSortInfoEventHandler(object sender, SubstituteSortInfoEventArgs e);
    public class SubstituteSortInfoEventArgs : EventArgs
    {
        public SubstituteSortInfoEventArgs(DataColumnSortInfo[] sortInfo) { SortInfo = sortInfo; }
        public DataColumnSortInfo[] SortInfo { get; set; }
    }

    public delegate void GridMenuItemClickEventHandler(object sender, GridMenuItemClickEventArgs e);
    public class GridMenuItemClickEventArgs : EventArgs
    {
        public GridMenuItemClickEventArgs(GridColumn column, SummaryItemType summaryType, string summaryFormat, GridMenuType menuType, DXMenuItem item)
        { Column = column; SummaryType = summaryType; SummaryFormat = summaryFormat; MenuType = menuType; DXMenuItem = item; }
        public GridColumn Column { get; }
        public SummaryItemType SummaryType { get; }
        public string SummaryFormat { get; set; }
        public GridMenuType MenuType { get; }
        public DXMenuItem DXMenuItem { get; }
        public bool Handled { get; set; }
    }

    public class GridView : ColumnView
    {
        int rowHeight = -1, columnPanelRowHeight = -1;
        Label newItemRow;

        public GridView() { }
        public GridView(GridControl grid) { GridControl = grid; }

        protected internal override string ViewName => "GridView";
        public GridOptionsView OptionsView { get; } = new GridOptionsView();
        public GridOptionsMenu OptionsMenu { get; } = new GridOptionsMenu();
        public GridOptionsCustomization OptionsCustomization { get; } = new GridOptionsCustomization();
        public GridOptionsSelection OptionsSelection { get; } = new GridOptionsSelection();
        public GridOptionsNavigation OptionsNavigation { get; } = new GridOptionsNavigation();
        public new GridOptionsBehavior OptionsBehavior => (GridOptionsBehavior)Behavior;
        protected override ColumnViewOptionsBehavior Behavior { get; } = new GridOptionsBehavior();
        public GridOptionsFilter OptionsFilter { get; } = new GridOptionsFilter();
        public GridOptionsDetail OptionsDetail { get; } = new GridOptionsDetail();
        public int DetailHeight { get; set; } = 350;
        public GridOptionsEditForm OptionsEditForm { get; } = new GridOptionsEditForm();
        public GridOptionsClipboard OptionsClipboard { get; } = new GridOptionsClipboard();
        public GridOptionsPrint OptionsPrint { get; } = new GridOptionsPrint();
        public GridOptionsCustomizationForm OptionsCustomizationForm { get; } = new GridOptionsCustomizationForm();
        public GridViewAppearances Appearance { get; } = new GridViewAppearances();
        public GridGroupSummaryItemCollection GroupSummary { get; } = new GridGroupSummaryItemCollection();
        public virtual DrawFocusRectStyle FocusRectStyle { get; set; } = DrawFocusRectStyle.CellFocus;
        public int IndicatorWidth { get; set; } = -1;
        public int LevelIndent { get; set; } = -1;
        public int GroupRowHeight { get; set; } = -1;
        public int FixedLineWidth { get; set; } = 2;
        public string NewItemRowText { get; set; } = "";
        public object Images { get; set; }
        public int LeftCoord { get => Grid?.HorizontalScrollingOffset ?? 0; set { if (Grid != null) Grid.HorizontalScrollingOffset = Math.Max(0, value); } }
        public bool FindPanelVisible { get; set; }
        public bool LoadingPanelVisible { get; private set; }
        public GridViewMenu GridViewMenu { get; protected set; }
        public virtual int RowHeight { get => rowHeight; set { rowHeight = value; if (Grid != null && value > 0) Grid.RowTemplate.Height = value; } }
        public virtual int ColumnPanelRowHeight { get => columnPanelRowHeight; set { columnPanelRowHeight = value; if (Grid != null && value > 0) { Grid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing; Grid.ColumnHeadersHeight = value; } } }
        public GridColumn AutoFillColumn { get; set; }
        protected override bool OptionsSelectionMultiSelect => OptionsSelection.MultiSelect;

        public event RowCellStyleEventHandler RowCellStyle;
        public event RowStyleEventHandler RowStyle;
        public event PopupMenuShowingEventHandler PopupMenuShowing;
        public event InitNewRowEventHandler InitNewRow;
        public event RowHeightEventHandler CalcRowHeight;
        public event ColumnHeaderCustomDrawEventHandler CustomDrawColumnHeader;
        public event CustomDrawEventHandler CustomDrawGroupPanel;
        public event CustomRowCellEditEventHandler CustomRowCellEdit;
        public event CellMergeEventHandler CellMerge;
        public event ClipboardRowPastingEventHandler ClipboardRowPasting;
        public event CustomSummaryEventHandler CustomSummaryCalculate;
        public event SubstituteSortInfoEventHandler SubstituteSortInfo;
        public event GridMenuItemClickEventHandler GridMenuItemClick;
        public event EventHandler ShowCustomizationForm, HideCustomizationForm, LeftCoordChanged;
        public event RowEventHandler GroupRowExpanded, GroupRowCollapsed;
        public event FilterPopupCheckedListBoxEventHandler ShowFilterPopupCheckedListBox;
        public event FilterEditorCreatedEventHandler FilterEditorCreated;
        public event CustomColumnSortEventHandler CustomColumnGroup;
        public event EventHandler<FormatRuleManagerFormEventArgs> FormatRuleManagerFormCreated;

        protected override void OnGridControlChanged(GridControl prevControl)
        {
            base.OnGridControlChanged(prevControl);
            if (Grid != null) Grid.Scroll += (s, e) => { if (e.ScrollOrientation == ScrollOrientation.HorizontalScroll) LeftCoordChanged?.Invoke(this, EventArgs.Empty); };
        }

        protected override void ApplyViewOptions(DataGridView dgv)
        {
            dgv.ColumnHeadersVisible = OptionsView.ShowColumnHeaders;
            dgv.RowHeadersVisible = OptionsView.ShowIndicator;
            dgv.MultiSelect = OptionsSelection.MultiSelect;
            dgv.SelectionMode = OptionsSelection.MultiSelectMode == GridMultiSelectMode.CellSelect ? DataGridViewSelectionMode.CellSelect : DataGridViewSelectionMode.FullRowSelect;
            dgv.AllowUserToOrderColumns = OptionsCustomization.AllowColumnMoving;
            dgv.AllowUserToResizeColumns = OptionsCustomization.AllowColumnResizing;
            dgv.AllowUserToResizeRows = OptionsCustomization.AllowRowSizing;
            dgv.AutoSizeColumnsMode = OptionsView.ColumnAutoWidth ? DataGridViewAutoSizeColumnsMode.Fill : DataGridViewAutoSizeColumnsMode.None;
            bool vert = OptionsView.ShowVerticalLines != DefaultBoolean.False, horz = OptionsView.ShowHorizontalLines != DefaultBoolean.False;
            dgv.CellBorderStyle = vert ? (horz ? DataGridViewCellBorderStyle.Single : DataGridViewCellBorderStyle.SingleVertical)
                : (horz ? DataGridViewCellBorderStyle.SingleHorizontal : DataGridViewCellBorderStyle.None);
            if (rowHeight > 0) dgv.RowTemplate.Height = rowHeight;
            if (columnPanelRowHeight > 0) ColumnPanelRowHeight = columnPanelRowHeight;
            if (Appearance.Row.Options.UseFont) dgv.DefaultCellStyle.Font = Appearance.Row.Font;
            if (Appearance.HeaderPanel.Options.UseFont) dgv.ColumnHeadersDefaultCellStyle.Font = Appearance.HeaderPanel.Font;
            if (Appearance.Row.Options.UseBackColor) dgv.DefaultCellStyle.BackColor = Appearance.Row.BackColor;
            if (Appearance.Empty.Options.UseBackColor) dgv.BackgroundColor = Appearance.Empty.BackColor;
            // The new item row, a strip under (or over) the rows: a click adds a row, which InitNewRow fills, and focuses it.
            if (newItemRow == null && OptionsView.NewItemRowPosition != NewItemRowPosition.None)
            {
                newItemRow = new Label { Text = string.IsNullOrEmpty(NewItemRowText) ? "Click here to add a new row" : NewItemRowText, Dock = OptionsView.NewItemRowPosition == NewItemRowPosition.Top ? DockStyle.Top : DockStyle.Bottom, BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle, TextAlign = ContentAlignment.MiddleLeft, Height = 20 };
                newItemRow.Click += (s, e) => { dgv.EndEdit(); AddNewRow(); (GetRow(RowCount - 1) as IEditableObject)?.EndEdit(); UpdateCurrentRow(); RefreshData(); MoveLast(); dgv.Focus(); };
                GridControl.Controls.Add(newItemRow);
            }
            if (newItemRow != null) newItemRow.Visible = OptionsView.NewItemRowPosition != NewItemRowPosition.None;
        }

        internal override void OnCellPainting(DataGridViewCellPaintingEventArgs e)
        {
            if (e.RowIndex == -1 && e.ColumnIndex >= 0 && CustomDrawColumnHeader != null && Grid.Columns[e.ColumnIndex].Tag is GridColumn c)
            {
                var cache = new GraphicsCache(e.Graphics);
                var info = new DevExpress.XtraGrid.Drawing.GridColumnInfoArgs(cache) { Column = c, Caption = c.GetCaption(), Bounds = e.CellBounds };
                info.Appearance.Assign(c.AppearanceHeader);
                var args = new ColumnHeaderCustomDrawEventArgs(cache, c, GetViewInfo().Painter.ElementsPainter.Column, info);
                CustomDrawColumnHeader(this, args);
                e.Handled = args.Handled;
                return;
            }
            base.OnCellPainting(e);
        }

        protected override void OnRowCellStyle(int rowHandle, GridColumn column, AppearanceObject appearance)
        {
            if (RowStyle != null) RowStyle(this, new RowStyleEventArgs(rowHandle, appearance));
            if (RowCellStyle != null) RowCellStyle(this, new RowCellStyleEventArgs(rowHandle, column, GridRowCellState.Default, appearance) { CellValue = GetRowCellValue(rowHandle, column) });
        }

        /// <summary>Finds what lies under a point of the grid control.</summary>
        public new virtual GridHitInfo CalcHitInfo(Point pt)
        {
            var hi = new GridHitInfo { HitPoint = pt, View = this };
            var dgv = Grid;
            if (dgv == null) return hi;
            var h = dgv.HitTest(pt.X, pt.Y);
            hi.RowHandle = h.RowIndex >= 0 ? h.RowIndex : GridControl.InvalidRowHandle;
            hi.Column = h.ColumnIndex >= 0 ? dgv.Columns[h.ColumnIndex].Tag as GridColumn : null;
            switch (h.Type)
            {
                case DataGridViewHitTestType.Cell: hi.HitTest = GridHitTest.RowCell; break;
                case DataGridViewHitTestType.ColumnHeader: hi.HitTest = GridHitTest.Column; break;
                case DataGridViewHitTestType.RowHeader: hi.HitTest = GridHitTest.RowIndicator; break;
                case DataGridViewHitTestType.TopLeftHeader: hi.HitTest = GridHitTest.ColumnPanel; break;
                default: hi.HitTest = GridHitTest.EmptyRow; break;
            }
            return hi;
        }
        protected override DevExpress.XtraGrid.Views.Base.ViewInfo.BaseHitInfo CalcHitInfoCore(Point pt) => CalcHitInfo(pt);
        public GridHitInfo CalcHitInfo(int x, int y) => CalcHitInfo(new Point(x, y));
        public GridHitInfo CalcHitInfo(Point pt, bool includeChildren) => CalcHitInfo(pt);

        internal override void OnGridMouseUp(MouseEventArgs e)
        {
            base.OnGridMouseUp(e);
            if (e.Button != MouseButtons.Right) return;
            var hi = CalcHitInfo(e.Location);
            var type = hi.InColumn ? GridMenuType.Column : hi.InRow ? GridMenuType.Row : GridMenuType.User;
            if (hi.InRow && IsValidRowHandle(hi.RowHandle) && !IsRowSelected(hi.RowHandle)) FocusedRowHandle = hi.RowHandle;
            ShowMenu(type, hi);
        }
        protected virtual void ShowMenu(GridMenuType type, GridHitInfo hi)
        {
            var menu = new GridViewMenu(this);
            var args = new PopupMenuShowingEventArgs(type, menu, hi, type == GridMenuType.Row || type == GridMenuType.User ? false : OptionsMenu.EnableColumnMenu);
            PopupMenuShowing?.Invoke(this, args);
            if (args.Menu != null && args.Menu.Items.Count > 0 && (args.Allow || type == GridMenuType.Row || type == GridMenuType.User))
                args.Menu.Show(hi.HitPoint);
        }

        public virtual void ExpandAllGroups() { }
        public virtual void CollapseAllGroups() { }
        public void ExpandGroupRow(int rowHandle) { }
        public void ExpandGroupRow(int rowHandle, bool recursive) { }
        public void ExpandGroupRow(int rowHandle, bool expand, bool recursive) { }
        public void CollapseGroupRow(int rowHandle) { }
        public bool GetRowExpanded(int rowHandle) => true;
        public void SetRowExpanded(int rowHandle, bool expanded) { }
        public void SetRowExpanded(int rowHandle, bool expanded, bool recursive) { }
        public virtual bool GetMasterRowExpanded(int rowHandle) => false;
        public void SetMasterRowExpanded(int rowHandle, bool expanded) { }
        public void CollapseAllDetails() { }
        public int GetRowLevel(int rowHandle) => 0;
        public int GetParentRowHandle(int rowHandle) => GridControl.InvalidRowHandle;
        public int GetChildRowHandle(int rowHandle, int childIndex) => GridControl.InvalidRowHandle;
        public int GetChildRowCount(int rowHandle) => 0;
        public object GetGroupRowValue(int rowHandle) => null;
        public object GetGroupRowValue(int rowHandle, GridColumn column) => null;
        public string GetGroupRowDisplayText(int rowHandle) => "";
        public int GetRelationCount(int rowHandle) => 0;
        public string GetRelationName(int rowHandle, int relationIndex) => "";
        public bool IsMasterRowEmptyEx(int rowHandle, int relationIndex) => true;
        public bool IsLastRow => FocusedRowHandle == RowCount - 1;
        /// <summary>Shows the find panel above the grid.</summary>
        public void ShowFindPanel()
        {
            if (FindPanel == null && GridControl != null) { FindPanel = CreateFindPanel(null); FindPanel.Dock = DockStyle.Top; GridControl.Controls.Add(FindPanel); FindPanel.BringToFront(); GridControl.Grid.BringToFront(); }
            if (FindPanel != null) FindPanel.Visible = true;
            FindPanelVisible = true;
        }
        public void HideFindPanel() { if (FindPanel != null) FindPanel.Visible = false; FindPanelVisible = false; FindFilterText = ""; }
        protected virtual DevExpress.XtraGrid.Controls.FindControl CreateFindPanel(object findPanelProperties) => new DevExpress.XtraGrid.Controls.FindControl(this, findPanelProperties);
        protected virtual DevExpress.XtraGrid.Internal.AutoFilterHelper CreateFilterHelper() => new DevExpress.XtraGrid.Internal.AutoFilterHelper(this);
        protected virtual DevExpress.XtraEditors.Filtering.FilterColumnCollection CreateFilterColumnCollection() => new DevExpress.XtraGrid.FilterEditor.ViewFilterColumnCollection(this);
        protected virtual Form CreateFilterBuilderDialog(DevExpress.XtraEditors.Filtering.FilterColumnCollection filterColumns, DevExpress.XtraEditors.Filtering.FilterColumn defaultFilterColumn)
            => new DevExpress.XtraEditors.FilterBuilder(filterColumns, GridControl?.MenuManager, LookAndFeel, this, defaultFilterColumn);
        /// <summary>Opens the filter editor dialog; OK applies its filter to the view.</summary>
        public void ShowFilterEditor(GridColumn column)
        {
            var cols = CreateFilterColumnCollection();
            using (var f = CreateFilterBuilderDialog(cols, Enumerable.FirstOrDefault<DevExpress.XtraEditors.Filtering.FilterColumn>(cols, c => (c as DevExpress.XtraGrid.FilterEditor.GridFilterColumn)?.Column == column)))
                f.ShowDialog(GridControl?.FindForm());
        }
        /// <summary>The open column chooser (null when none is shown).</summary>
        public DevExpress.XtraGrid.Views.Grid.Customization.CustomizationForm CustomizationForm { get; private set; }
        public void ShowCustomization()
        {
            if (CustomizationForm == null || CustomizationForm.IsDisposed)
            {
                CustomizationForm = CreateCustomizationForm();
                CustomizationForm.Init(this);
                CustomizationForm.FormClosed += (s, e) => { CustomizationForm = null; HideCustomizationForm?.Invoke(this, EventArgs.Empty); };
            }
            CustomizationForm.Show(GridControl?.FindForm());
            ShowCustomizationForm?.Invoke(this, EventArgs.Empty);
        }
        public void HideCustomization() { CustomizationForm?.Close(); }
        /// <summary>The width the column's header needs for its caption.</summary>
        public int GetColumnHeaderBestWidth(GridColumn column) => TextRenderer.MeasureText(column.GetCaption() ?? "", Appearance.HeaderPanel.GetFont()).Width + 20;
        public void InvalidateGroupPanel() => Invalidate();
        public void InvalidateColumnHeader(GridColumn column) => Invalidate();
        public void InvalidateFooter() => Invalidate();
        public void BestFitColumns() { foreach (var c in VisibleColumns) c.BestFit(); }
        public void BestFitColumns(bool useRowsLimit) => BestFitColumns();
        public int CalcColumnBestWidth(GridColumn column) { column.BestFit(); return column.Width; }
        public GridCell[] GetSelectedCells() => Grid == null ? new GridCell[0] : Grid.SelectedCells.Cast<DataGridViewCell>().Where(c => c.RowIndex >= 0).Select(c => new GridCell(c.RowIndex, c.OwningColumn?.Tag as GridColumn)).ToArray();
        public void SelectCell(GridCell cell) { if (cell != null) SelectCell(cell.RowHandle, cell.Column); }
        public void SelectCell(int rowHandle, GridColumn column) { if (Grid != null && column?.GridCol != null && rowHandle >= 0 && rowHandle < Grid.Rows.Count) Grid.Rows[rowHandle].Cells[column.GridCol.Index].Selected = true; }
        public virtual void CopyToClipboard() { var d = Grid?.GetClipboardContent(); if (d != null) Clipboard.SetDataObject(d); }
        public virtual void PasteFromClipboard() { }
        public GridViewInfo GetViewInfo() => new GridViewInfo(this);
        public object GetRowCellRepositoryItem(int rowHandle, GridColumn column) => column?.ColumnEdit;
        public RepositoryItem GetRowCellEditor(int rowHandle, GridColumn column)
        {
            var e = new CustomRowCellEditEventArgs(rowHandle, column, column?.ColumnEdit, GetRowCellValue(rowHandle, column));
            CustomRowCellEdit?.Invoke(this, e);
            return e.RepositoryItem;
        }
        public void UpdateSummary() { }
        public void UpdateTotalSummary() { }
        protected virtual ScrollInfo CreateScrollInfo() => new ScrollInfo(this);
        public virtual void RaiseInitNewRow(int rowHandle) => InitNewRow?.Invoke(this, new InitNewRowEventArgs(rowHandle));
        public override void AddNewRow() { base.AddNewRow(); RaiseInitNewRow(RowCount - 1); }
        public object GetRowSummaryItem(int rowHandle, GridColumn column) => null;
        public GridViewAppearances PaintAppearance => Appearance;
        public GridViewInfo ViewInfo => GetViewInfo();
        public bool IsEmpty => RowCount == 0;
        public Control FindPanel { get; protected set; }
        protected void DestroyFindPanel() { FindPanel?.Dispose(); FindPanel = null; FindPanelVisible = false; }
        protected void DestroyCustomization() => HideCustomization();
        protected GridCellInfo GetCellInfo(GridHitInfo hitInfo) => GetViewInfo().GetGridCellInfo(hitInfo);
        protected DevExpress.XtraEditors.ViewInfo.BaseEditViewInfo GetCellEditInfo(GridCellInfo cell) => null;
        protected Point GetCellPoint(GridCellInfo cell, Point pt) => cell == null ? pt : new Point(pt.X - cell.Bounds.X, pt.Y - cell.Bounds.Y);
        public DevExpress.Utils.Menu.IDXMenuManager MenuManager { get => GridControl?.MenuManager; set { if (GridControl != null) GridControl.MenuManager = value; } }
        public bool IsMasterRow(int rowHandle) => false;
        protected internal virtual object GetFilterRowValue(GridColumn column) => filterRowValues.TryGetValue(column, out var v) ? v : null;
        protected internal virtual void SetFilterRowValue(GridColumn column, object value) { OnFilterRowValueChanging(column, value); filterRowValues[column] = value; }
        readonly Dictionary<GridColumn, object> filterRowValues = new Dictionary<GridColumn, object>();
        protected virtual void OnFilterRowValueChanging(GridColumn column, object value)
        {
            column.FilterInfo = value == null || value is DBNull || (value is string s && s.Length == 0) ? ColumnFilterInfo.Empty
                : new ColumnFilterInfo(column.ColumnType == typeof(string) ? $"Contains([{column.FieldName}], {ColumnFilterInfo.Literal(Convert.ToString(value))})" : $"[{column.FieldName}] = {ColumnFilterInfo.Literal(value)}");
        }
        /// <summary>The distinct values of a column for its filter drop-down.</summary>
        protected virtual object[] GetFilterPopupValues(GridColumn column, DevExpress.Data.OperationCompleted completed)
        {
            var values = Enumerable.Range(0, RowCount).Select(i => GetRowCellValue(i, column)).Where(v => v != null && !(v is DBNull)).Distinct().OrderBy(v => v as IComparable)
                .Select(v => (object)new FilterItem(GetDisplayText(GridControl.InvalidRowHandle, column, v), v)).ToArray();
            OnFilterPopupValuesReady(column, values);
            return values;
        }
        protected virtual void OnFilterPopupValuesReady(GridColumn column, object[] values) { }
        protected virtual ColumnFilterPopup CreateFilterPopup(GridColumn column, Control ownerControl, object creator) => new ColumnFilterPopup(this, column, ownerControl, creator);
        protected virtual CheckedColumnFilterPopup CreateCheckedFilterPopup(GridColumn column, Control ownerControl, object creator) => new CheckedColumnFilterPopup(this, column, ownerControl, creator);
        /// <summary>Filters the column to the checked values.</summary>
        protected virtual void ApplyCheckedColumnFilter(GridColumn column, object stringValues, List<object> checkedValues)
            => column.FilterInfo = checkedValues == null || checkedValues.Count == 0 ? ColumnFilterInfo.Empty
                : new ColumnFilterInfo($"[{column.FieldName}] In ({string.Join(", ", checkedValues.Select(ColumnFilterInfo.Literal))})");
        protected virtual DevExpress.XtraGrid.Views.Printing.BaseViewPrintInfo CreatePrintInfoInstance(DevExpress.XtraGrid.Views.Printing.PrintInfoArgs args) => new DevExpress.XtraGrid.Views.Printing.GridViewPrintInfo(args);
        protected virtual void ApplyColumnFilter(GridColumn column, FilterItem listBoxItem)
            => column.FilterInfo = listBoxItem == null ? ColumnFilterInfo.Empty : new ColumnFilterInfo(column, listBoxItem.Value);
        protected virtual bool IsAllowFindColumn(GridColumn column) => column.Visible;
        protected virtual DevExpress.XtraGrid.Views.Grid.Customization.CustomizationForm CreateCustomizationForm() => new DevExpress.XtraGrid.Views.Grid.Customization.CustomizationForm();
        protected virtual void OnChangeExpandCollapse(int rowHandle, bool expanded) { }
        protected virtual void OnAfterGrouping() => EndGroupingRaise();
        protected virtual bool CheckAllowNotifications() => true;
        protected virtual void RaiseCustomDrawGroupPanel(CustomDrawEventArgs e) => CustomDrawGroupPanel?.Invoke(this, e);
        protected virtual void ScaleView(DevExpress.Utils.ScaleHelper scale) { }
        protected virtual bool OnAllowSerializationProperty(OptionsLayoutBase options, string propertyName, int id) => true;
    }

    /// <summary>Marks a view that can serve as a look-up editor's drop-down.</summary>
    public interface IGridLookUp { }



    public class GridCell
    {
        public GridCell(int rowHandle, GridColumn column) { RowHandle = rowHandle; Column = column; }
        public int RowHandle { get; }
        public GridColumn Column { get; }
    }

    public delegate void FilterPopupCheckedListBoxEventHandler(object sender, FilterPopupCheckedListBoxEventArgs e);
    public class FilterPopupCheckedListBoxEventArgs : EventArgs
    {
        public FilterPopupCheckedListBoxEventArgs(GridColumn column, object checkedComboBox) { Column = column; CheckedComboBox = checkedComboBox; }
        public GridColumn Column { get; }
        public object CheckedComboBox { get; }
    }
    public delegate void FilterEditorCreatedEventHandler(object sender, DevExpress.XtraEditors.Filtering.FilterControlEventArgs e);
}
