// Stand-in for DevExpress XtraGrid helper parts (not the real library): plain WinForms written from what this project calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Data.Filtering;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid.Columns
{
    /// <summary>One value offered in a column's filter drop-down.</summary>
    public class FilterItem
    {
        public FilterItem(string text, object value) { Text = text; Value = value; }
        public string Text { get; }
        public object Value { get; }
        public override string ToString() => Text;
    }

    /// <summary>The filter drop-down of a column: the distinct values of the column.</summary>
    public class ColumnFilterPopup
    {
        public ColumnFilterPopup(ColumnView view, GridColumn column, Control ownerControl, object creator) { View = view; Column = column; OwnerControl = ownerControl; Creator = creator; }
        public ColumnView View { get; }
        public GridColumn Column { get; }
        public Control OwnerControl { get; }
        public object Creator { get; }
        public List<FilterItem> Items { get; } = new List<FilterItem>();
        public virtual void InitData(object[] values)
        {
            Items.Clear();
            foreach (var v in values ?? new object[0]) Items.Add(v as FilterItem ?? new FilterItem(Convert.ToString(v), v));
        }
    }

    public class CheckedColumnFilterPopup : ColumnFilterPopup
    {
        /// <summary>The checked-list editor of the popup: its text shows the chosen values.</summary>
        public class CheckedFilterItem { public string FilterValues { get; set; } = ""; public void Sync() { } }
        protected CheckedFilterItem Item { get; } = new CheckedFilterItem();
        public CheckedColumnFilterPopup(ColumnView view, GridColumn column, Control ownerControl, object creator) : base(view, column, ownerControl, creator) { }
        public override void InitData(object[] values) { Items.Clear(); AddItems(values); }
        public virtual void AddItems(object[] values) { foreach (var v in values ?? new object[0]) Items.Add(v as FilterItem ?? new FilterItem(Convert.ToString(v), v)); }
    }
}

namespace DevExpress.XtraGrid.Views.Base
{
    public enum GridLookUpViewType { Default, GridView, BandedView, AdvBandedView, LayoutView, CardView, TileView }

    /// <summary>Gives the editor shown for a repository item in a grid cell.</summary>
    public class GridEditorContainerHelper : DevExpress.XtraEditors.Container.EditorContainerHelper
    {
        public GridEditorContainerHelper(GridControl grid) : base(grid) { Grid = grid; }
        public GridControl Grid { get; }
    }

    public class SubstituteFilterEventArgs : EventArgs
    {
        public SubstituteFilterEventArgs(CriteriaOperator filter) { Filter = filter; }
        public CriteriaOperator Filter { get; set; }
    }
    public class DragObjectOverEventArgs : EventArgs
    {
        public DragObjectOverEventArgs(object dragObject, object dropInfo) { DragObject = dragObject; DropInfo = dropInfo; }
        public object DragObject { get; }
        public object DropInfo { get; set; }
    }
    public class DragObjectDropEventArgs : EventArgs
    {
        public DragObjectDropEventArgs(object dragObject, object dropInfo) { DragObject = dragObject; DropInfo = dropInfo; }
        public bool Canceled { get; set; }
        public object DragObject { get; }
        public object DropInfo { get; }
    }
    public delegate void DragObjectOverEventHandler(object sender, DragObjectOverEventArgs e);
    public delegate void DragObjectDropEventHandler(object sender, DragObjectDropEventArgs e);
}

namespace DevExpress.XtraGrid.Views.Grid
{
    public enum GridFindPanelLocation { Default, Panel, GroupPanel }
    public enum CustomizationFormSortMode { Default, Alphabetical }

    public class FormatRuleManagerFormEventArgs : EventArgs
    {
        public FormatRuleManagerFormEventArgs(Form form, GridColumn column) { Form = form; Column = column; }
        public bool AllowDataUpdateRules { get; set; } = true;
        public Form Form { get; }
        public GridColumn Column { get; }
    }

    /// <summary>Shows cell hints of a grid through a plain tooltip.</summary>
    public class GridToolTipControl : ToolTip
    {
        public GridToolTipControl(GridControl grid, Control owner) { Grid = grid; Owner = owner; }
        public GridControl Grid { get; }
        public Control Owner { get; }
    }
}

namespace DevExpress.XtraGrid.Internal
{
    public enum ColumnAutoFilterCondition { Default, Like, Equals, NotEquals, Contains, BeginsWith, EndsWith, DoesNotContain, Greater, GreaterOrEqual, Less, LessOrEqual }

    public interface IAutoFilterConditionResolver { IEnumerable<ColumnAutoFilterCondition> Resolve(GridColumn column); }
    public interface IAutoFilterParseResult<TColumn> { IDictionary<TColumn, CriteriaOperator> ColumnCriteria { get; } CriteriaOperator RemainingCriteria { get; } }

    public class AutoFilterParseResult<TColumn> : IAutoFilterParseResult<TColumn>
    {
        public IDictionary<TColumn, CriteriaOperator> ColumnCriteria { get; } = new Dictionary<TColumn, CriteriaOperator>();
        public CriteriaOperator RemainingCriteria { get; set; }
    }

    /// <summary>Which auto-filter conditions an editor supports.</summary>
    public class AutoFilterConditionResolver : IAutoFilterConditionResolver
    {
        public IEnumerable<ColumnAutoFilterCondition> Resolve(GridColumn column) => column?.ColumnEdit != null ? ResolveByEditor(column.ColumnEdit) : DefaultConditions;
        protected virtual IEnumerable<ColumnAutoFilterCondition> ResolveByEditor(RepositoryItem item) => DefaultConditions;
        static readonly ColumnAutoFilterCondition[] DefaultConditions = { ColumnAutoFilterCondition.Equals, ColumnAutoFilterCondition.NotEquals, ColumnAutoFilterCondition.Contains, ColumnAutoFilterCondition.BeginsWith };
    }

    /// <summary>Splits a view's filter into per-column auto-filter values.</summary>
    public class AutoFilterHelper
    {
        public AutoFilterHelper(ColumnView view) { View = view; }
        public ColumnView View { get; }
        IAutoFilterConditionResolver resolver;
        public IAutoFilterConditionResolver Resolver => resolver ?? (resolver = CreateResolver());
        protected virtual IAutoFilterConditionResolver CreateResolver() => new AutoFilterConditionResolver();
        protected virtual AutoFilterParser CreateParser() => new AutoFilterParser(View);
        public IAutoFilterParseResult<GridColumn> ParseCriteriaOperator(CriteriaOperator filter) => ParseCriteriaOperatorCore(filter);
        protected virtual IAutoFilterParseResult<GridColumn> ParseCriteriaOperatorCore(CriteriaOperator sourceFilter) => CreateParser().Parse(sourceFilter);
    }

    /// <summary>Keeps a filter whole as the remaining criteria (no per-column split in this stand-in).</summary>
    public class AutoFilterParser
    {
        public AutoFilterParser(ColumnView view) { View = view; }
        public ColumnView View { get; }
        public virtual IAutoFilterParseResult<GridColumn> Parse(CriteriaOperator filter) => new AutoFilterParseResult<GridColumn> { RemainingCriteria = filter };
    }
}

namespace DevExpress.XtraGrid.Controls
{
    /// <summary>The find panel over a grid: a text box whose text filters the view.</summary>
    public class FindControl : XtraUserControl
    {
        protected readonly MRUEdit FindEdit = new MRUEdit();
        protected DevExpress.XtraLayout.LayoutControl findLayoutControl = new DevExpress.XtraLayout.LayoutControl { Dock = DockStyle.Fill };
        protected DevExpress.XtraLayout.LayoutControlGroup lcGroupMain = new DevExpress.XtraLayout.LayoutControlGroup { GroupBordersVisible = false };
        protected DevExpress.XtraLayout.LayoutControlItem lciFind = new DevExpress.XtraLayout.LayoutControlItem { TextVisible = false, Size = new Size(200, 26) };
        public FindControl(ColumnView view, object properties)
        {
            View = view; Properties = properties;
            Height = 32;
            Controls.Add(findLayoutControl);
            findLayoutControl.Root = lcGroupMain;
            findLayoutControl.Controls.Add(FindEdit);
            lciFind.Control = FindEdit;
            lcGroupMain.Items.Add(lciFind);
            FindEdit.EditValueChanged += (s, e) => { if (View != null) View.FindFilterText = FindEdit.Text; };
            // The clear button empties the find text.
            FindEdit.Properties.Buttons.Add(new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Delete));
            FindEdit.ButtonClick += (s, e) => { if (e.Button.Kind == DevExpress.XtraEditors.Controls.ButtonPredefines.Delete) FindEdit.EditValue = null; };
        }
        public ColumnView View { get; }
        public object Properties { get; }
        /// <summary>
        /// ShowClearButton is never read here, so setting it to false leaves the Delete button in
        /// place; in DevExpress, false hides the find panel's Clear button.
        /// </summary>
        public bool ShowClearButton { get; set; } = true;
        public bool EmbeddedMode { get; set; }
        public void FocusFindEdit() => FindEdit.Focus();
        protected override void Dispose(bool disposing) { base.Dispose(disposing); }
    }
}

namespace DevExpress.XtraGrid.Editors
{
    /// <summary>
    /// The content of a search look-up drop-down, laid out by a layout control: the find row (find box, Find and Clear
    /// buttons) on top, the grid under it and the action group (the no-rows label and the add-new button) at the bottom.
    /// </summary>
    public class SearchEditLookUpPopup : XtraUserControl
    {
        public DevExpress.XtraLayout.LayoutControl lc = new DevExpress.XtraLayout.LayoutControl { Dock = DockStyle.Fill };
        public DevExpress.XtraLayout.LayoutControlItem lciGrid = new DevExpress.XtraLayout.LayoutControlItem { TextVisible = false };
        public DevExpress.XtraLayout.LayoutControlItem lciLabelFind = new DevExpress.XtraLayout.LayoutControlItem { TextVisible = false };
        public DevExpress.XtraLayout.LayoutControlGroup lcgAction = new DevExpress.XtraLayout.LayoutControlGroup { GroupBordersVisible = false };
        readonly DevExpress.XtraLayout.LayoutControlGroup lcgFind = new DevExpress.XtraLayout.LayoutControlGroup { GroupBordersVisible = false };
        public SearchEditLookUpPopup()
        {
            Controls.Add(lc); lc.Root.Items.Add(lcgFind); lc.Root.Items.Add(lciGrid); lc.Root.Items.Add(lcgAction);
            lcgFind.Items.Add(lciLabelFind);
            // The find panel's buttons and the add-new button, each in a named item.
            foreach (var (group, item, button) in new[] { (lcgFind, "lciButtonFind", "btFind"), (lcgFind, "lciClear", "btClear"), (lcgAction, "lciAddNew", "btAddNew") })
            {
                var control = new DevExpress.XtraEditors.SimpleButton { Name = button, Text = button.Substring(2) };
                lc.Controls.Add(control);
                group.Items.Add(new DevExpress.XtraLayout.LayoutControlItem { Name = item, Control = control, TextVisible = false });
            }
            // The label left of Add new that tells when the find text matches no row (the owner form sets its text).
            var noRows = new DevExpress.XtraEditors.LabelControl { Name = "labelControl1" };
            lc.Controls.Add(noRows);
            lcgAction.Items.Add(new DevExpress.XtraLayout.LayoutControlItem { Name = "lciNoRows", Control = noRows, TextVisible = false });
            noRows.TextChanged += (s, e) => Arrange();
            lc.Resize += (s, e) => Arrange();
            Arrange();
        }
        /// <summary>Lays the rows out across the control: the grid takes the height the two button rows leave.</summary>
        void Arrange()
        {
            const int row = 30;
            var size = new Size(Math.Max(lc.ClientSize.Width, 240), Math.Max(lc.ClientSize.Height, 3 * row));
            int ButtonWidth(DevExpress.XtraLayout.BaseLayoutItem item) => Math.Max(70, TextRenderer.MeasureText((item as DevExpress.XtraLayout.LayoutControlItem)?.Control?.Text ?? "", Font).Width + 20);
            lc.BeginUpdate();
            lc.Root.Size = size;
            lcgFind.Location = Point.Empty; lcgFind.Size = new Size(size.Width, row);
            lciGrid.Location = new Point(0, row); lciGrid.Size = new Size(size.Width, size.Height - 2 * row);
            lcgAction.Location = new Point(0, size.Height - row); lcgAction.Size = new Size(size.Width, row);
            // The buttons stand at the right, each one left of the one before: Clear at the end of the find row, Add new of the action row.
            int x = size.Width;
            foreach (var item in lcgFind.Items.Reverse().Where(i => i != lciLabelFind && i.Visible)) { x -= ButtonWidth(item); item.Location = new Point(x, 0); item.Size = new Size(ButtonWidth(item), row); }
            lciLabelFind.Location = Point.Empty; lciLabelFind.Size = new Size(x, row);
            x = size.Width;
            foreach (var item in lcgAction.Items.Where(i => i.Visible)) { x -= ButtonWidth(item); item.Location = new Point(x, 0); item.Size = new Size(ButtonWidth(item), row); }
            lc.EndUpdate();
        }
        public SearchEditLookUpPopup(DevExpress.XtraEditors.Popup.PopupSearchLookUpEditForm ownerForm) : this() { OwnerForm = ownerForm; }
        public DevExpress.XtraEditors.Popup.PopupSearchLookUpEditForm OwnerForm { get; protected internal set; }
        protected virtual void BeforeShowing() { }
        public void ShowPopup() => BeforeShowing();
    }
}

namespace DevExpress.XtraGrid.FilterEditor
{
    /// <summary>The columns a filter editor offers for a view.</summary>
    public class ViewFilterColumnCollection : DevExpress.XtraEditors.Filtering.FilterColumnCollection
    {
        public ViewFilterColumnCollection(ColumnView view) { View = view; if (view != null) foreach (var c in view.Columns.Where(IsValidForFilter)) Add(CreateFilterColumn(c)); }
        public ColumnView View { get; }
        protected virtual bool IsValidForFilter(GridColumn gridColumn) => gridColumn.OptionsFilter.AllowFilter;
        protected virtual DevExpress.XtraEditors.Filtering.FilterColumn CreateFilterColumn(GridColumn gridColumn) => new GridFilterColumn(gridColumn);
    }

    /// <summary>A filter-editor column made from a grid column.</summary>
    public class GridFilterColumn : DevExpress.XtraEditors.Filtering.FilterColumn
    {
        public GridFilterColumn(GridColumn column) { Column = column; }
        public GridColumn Column { get; }
        public override string FieldName { get => Column.FieldName; set { } }
        public override string ColumnCaption { get => Column.GetCaption(); set { } }
        public override Type ColumnType { get => Column.ColumnType; set { } }
        RepositoryItem editor;
        public override RepositoryItem ColumnEditor { get => editor ?? (editor = CreateRepository()); set => editor = value; }
        protected virtual RepositoryItem CreateRepository() => Column.ColumnEdit ?? new RepositoryItemTextEdit();
    }

    /// <summary>The filter editor of a grid view.</summary>
    public class GridFilterControl : DevExpress.XtraEditors.FilterControl
    {
        public GridFilterControl() { }
        public GridFilterControl(DevExpress.XtraEditors.FilterCriteriaDisplayStyle style) { }
    }

}

namespace DevExpress.XtraGrid.Export
{
    /// <summary>Writes a grid view to a file through the view's own export.</summary>
    public class GridViewExportLink
    {
        public GridViewExportLink(GridView view, object provider) { View = view; Provider = provider; }
        public GridView View { get; }
        public object Provider { get; }
        public bool ExpandAll { get; set; } = true;
        public string FileName { get; set; }
        /// <summary>
        /// The refresh argument and Provider are ignored, and the method returns true even when
        /// FileName is empty and nothing is written. The DevExpress link writes through its export
        /// provider instead.
        /// </summary>
        public bool ExportTo(bool refresh) { if (!string.IsNullOrEmpty(FileName)) View.ExportToXlsx(FileName); return true; }
    }
}

namespace DevExpress.XtraGrid.Views.Printing
{
    public class BaseViewPrintInfo
    {
        public BaseViewPrintInfo(object args) { Args = args; }
        public object Args { get; }
    }
    /// <summary>Lays out a grid view for printing: the printed columns and progress reports.</summary>
    public class GridViewPrintInfo : BaseViewPrintInfo
    {
        public GridViewPrintInfo(object args) : base(args) { View = (args as PrintInfoArgs)?.View as GridView; }
        public GridViewPrintInfo(GridView view, PrintInfoArgs args) : base(args) { View = view; }
        public GridView View { get; }
        protected virtual List<GridColumn> GetPrintColumnCollection() => View?.VisibleColumns.ToList() ?? new List<GridColumn>();
        protected virtual void ReportProgress(int position) { }
    }
    public class PrintInfoArgs
    {
        public PrintInfoArgs(BaseView view) { View = view; }
        public BaseView View { get; }
    }
}

namespace DevExpress.XtraGrid.Dragging
{
    /// <summary>Where a dragged column header would be dropped.</summary>
    public class ColumnPositionInfo
    {
        public ColumnPositionInfo(int index, bool inGroupPanel) { Index = index; InGroupPanel = inGroupPanel; }
        public int Index { get; }
        public bool InGroupPanel { get; }
        public bool Valid { get; set; } = true;
    }
}
namespace DevExpress.XtraGrid.Views.Grid.Customization
{
    /// <summary>The column chooser window of a grid view.</summary>
    public class CustomizationForm : Form
    {
        readonly ListBox list = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false };
        GridView view;
        public CustomizationForm()
        {
            Text = "Customization"; FormBorderStyle = FormBorderStyle.SizableToolWindow; ShowInTaskbar = false; Size = new System.Drawing.Size(200, 300);
            Controls.Add(list);
            // A double click shows the chosen hidden column again.
            list.DoubleClick += (s, e) => { if (list.SelectedItem is Columns.GridColumn c) { c.Visible = true; Fill(); } };
        }
        internal void Init(GridView view) { this.view = view; Fill(); }
        /// <summary>Lists the hidden columns that may be shown.</summary>
        void Fill()
        {
            list.Items.Clear();
            // Double-clicking a listed column makes it visible and lists the rest again. The
            // DevExpress column chooser lists headers that are dragged back into the view.
            if (view != null) foreach (Columns.GridColumn c in view.Columns) if (!c.Visible && c.OptionsColumn.ShowInCustomizationForm) list.Items.Add(c);
        }
    }
}
