// Stand-in for DevExpress XtraGrid columns (not the real library): plain .NET written from what this project calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid.Columns
{
    public enum FixedStyle { None, Left, Right }
    public enum AutoFilterCondition { Default, Like, Equals, Contains, BeginsWith, EndsWith, DoesNotContain, DoesNotEqual, Greater, GreaterOrEqual, Less, LessOrEqual }
    public enum FilterPopupMode { Default, List, CheckedList, DateSmart, DateAlt, Date, Excel }

    public class OptionsColumn
    {
        public bool AllowEdit { get; set; } = true;
        public bool AllowFocus { get; set; } = true;
        public DefaultBoolean AllowGroup { get; set; }
        public bool AllowIncrementalSearch { get; set; } = true;
        public DefaultBoolean AllowMerge { get; set; }
        public bool AllowMove { get; set; } = true;
        public bool AllowShowHide { get; set; } = true;
        public bool AllowSize { get; set; } = true;
        public DefaultBoolean AllowSort { get; set; }
        public bool FixedWidth { get; set; }
        public bool ReadOnly { get; set; }
        public bool ShowCaption { get; set; } = true;
        public bool ShowInCustomizationForm { get; set; } = true;
        public bool Printable { get => printable != DefaultBoolean.False; set => printable = value ? DefaultBoolean.True : DefaultBoolean.False; }
        DefaultBoolean printable;
        public bool TabStop { get; set; } = true;
        public bool ImmediateUpdateRowPosition { get; set; }
    }

    public class OptionsColumnFilter
    {
        public bool AllowFilter { get; set; } = true;
        public bool AllowAutoFilter { get; set; } = true;
        public AutoFilterCondition AutoFilterCondition { get; set; }
        public FilterPopupMode FilterPopupMode { get; set; }
        public bool ImmediateUpdateAutoFilter { get; set; } = true;
        public DefaultBoolean ShowBlanksFilterItems { get; set; }
        public DefaultBoolean AllowFilterModeChanging { get; set; }
    }

    /// <summary>The filter set on one column: a criteria and the text shown for it.</summary>
    public class ColumnFilterInfo
    {
        public static readonly ColumnFilterInfo Empty = new ColumnFilterInfo();
        public ColumnFilterInfo() { }
        public ColumnFilterInfo(string filterString) : this(filterString, filterString) { }
        public ColumnFilterInfo(string filterString, string displayText) { FilterString = filterString ?? ""; DisplayText = displayText ?? ""; }
        public ColumnFilterInfo(DevExpress.Data.Filtering.CriteriaOperator criteria) : this(criteria?.ToString()) { }
        public ColumnFilterInfo(DevExpress.Data.Filtering.CriteriaOperator criteria, string displayText) : this(criteria?.ToString(), displayText) { }
        public ColumnFilterInfo(GridColumn column, object value) : this($"[{column.FieldName}] = {Literal(value)}") { }
        public string FilterString { get; } = "";
        public string DisplayText { get; } = "";
        public DevExpress.Data.Filtering.CriteriaOperator FilterCriteria => string.IsNullOrEmpty(FilterString) ? null : DevExpress.Data.Filtering.CriteriaOperator.Parse(FilterString);
        public bool IsEmpty => string.IsNullOrEmpty(FilterString);
        public object Value { get; set; }
        internal static string Literal(object v) => v == null || v is DBNull ? "null" : v is string s ? "'" + s.Replace("'", "''") + "'" : Convert.ToString(v, System.Globalization.CultureInfo.InvariantCulture);
    }

    public class GridColumnSummaryItem : GridSummaryItem
    {
        public GridColumnSummaryItem() { }
        public GridColumnSummaryItem(SummaryItemType type, string field, string format) : base(type, field, format) { }
    }

    public class GridColumnSummaryItemCollection : List<GridColumnSummaryItem>
    {
        public GridColumnSummaryItem Add(SummaryItemType type, string field, string format) { var i = new GridColumnSummaryItem(type, field, format); Add(i); return i; }
        public void AddRange(GridColumnSummaryItem[] items) => base.AddRange(items);
    }

    public class GridColumn : Component, IComponent
    {
        public DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum ShowButtonMode { get; set; }
        string caption = "", fieldName = "", name = "";
        bool visible = true;
        int visibleIndex = -1, width = 75;
        RepositoryItem columnEdit;
        GridColumnSummaryItem summaryItem;
        ColumnFilterInfo filterInfo = ColumnFilterInfo.Empty;
        ColumnSortOrder sortOrder;
        int groupIndex = -1, sortIndex = -1;

        public GridColumn() { }

        [Browsable(false)] public ColumnView View { get; internal set; }
        internal GridColumnCollection Collection { get; set; }
        internal System.Windows.Forms.DataGridViewColumn GridCol { get; set; }
        internal void Changed() => View?.OnColumnChanged(this);

        public string Caption { get => caption; set { caption = value ?? ""; Changed(); } }
        public string CustomizationCaption { get; set; } = "";
        public string CustomizationSearchCaption { get; set; } = "";
        public Type UnboundDataType { get; set; }
        /// <summary>
        /// The body is empty here, so no dialog appears, unlike DevExpress, where this opens the
        /// column's format rules manager.
        /// </summary>
        public void ShowFormatRulesManager() { }
        public virtual string GetCaption() => string.IsNullOrEmpty(caption) ? fieldName : caption;
        public string GetTextCaption() => GetCaption();
        [DevExpress.Utils.Serializing.XtraSerializableProperty]
        public string FieldName { get => fieldName; set { fieldName = value ?? ""; Changed(); } }
        [DevExpress.Utils.Serializing.XtraSerializableProperty]
        public string Name { get => name; set => name = value ?? ""; }
        public bool Visible
        {
            get => visible && visibleIndex >= 0;
            set { visible = value; if (value && visibleIndex < 0) visibleIndex = Collection?.NextVisibleIndex() ?? 0; if (!value) visibleIndex = -1; Changed(); }
        }
        [DevExpress.Utils.Serializing.XtraSerializableProperty]
        public int VisibleIndex { get => visible ? visibleIndex : -1; set { visibleIndex = value; visible = value >= 0; Changed(); } }
        public int AbsoluteIndex => Collection?.IndexOf(this) ?? -1;
        /// <summary>The index of the column's field among the bound list's fields (-1 for none), as the real grid's data controller numbers them.</summary>
        public int ColumnHandle { get { var pd = View?.GetProperty(fieldName); return pd == null ? -1 : View.GridControl.Binding.GetItemProperties(null).IndexOf(pd); } }
        [DevExpress.Utils.Serializing.XtraSerializableProperty]
        public int Width { get => width; set { width = value; if (GridCol != null) GridCol.Width = Math.Max(value, 2); } }
        public int VisibleWidth => Visible ? Width : 0;
        public int MinWidth { get; set; } = 20;
        public int MaxWidth { get; set; }
        public RepositoryItem ColumnEdit { get => columnEdit; set { columnEdit = value; Changed(); } }
        public OptionsColumn OptionsColumn { get; } = new OptionsColumn();
        public OptionsColumnFilter OptionsFilter { get; } = new OptionsColumnFilter();
        public AppearanceObject AppearanceHeader { get; } = new AppearanceObject();
        public AppearanceObject AppearanceCell { get; } = new AppearanceObject();
        public GridColumnSummaryItem SummaryItem => summaryItem ?? (summaryItem = new GridColumnSummaryItem { FieldName = fieldName });
        public GridColumnSummaryItemCollection Summary { get; } = new GridColumnSummaryItemCollection();
        public UnboundColumnType UnboundType { get; set; }
        /// <summary>Unbound only when the list has no field of its FieldName: as in the real grid, a field of that name binds the column whatever its UnboundType.</summary>
        public bool IsUnbound => UnboundType != UnboundColumnType.Bound && View?.GetProperty(fieldName) == null;
        public FormatInfo DisplayFormat { get; } = new FormatInfo();
        public FormatInfo GroupFormat { get; } = new FormatInfo();
        public int ImageIndex { get; set; } = -1;
        public ColumnImageOptions ImageOptions { get; } = new ColumnImageOptions();
        public StringAlignment ImageAlignment { get; set; }
        public object Tag { get; set; }
        public string ToolTip { get; set; } = "";
        public string Description { get; set; } = "";
        [DevExpress.Utils.Serializing.XtraSerializableProperty]
        public ColumnSortOrder SortOrder { get => sortOrder; set { sortOrder = value; View?.OnColumnSortChanged(this); } }
        public ColumnSortMode SortMode { get; set; }
        public int SortIndex
        {
            get => View?.SortInfo.IndexOf(this) ?? sortIndex;
            set { sortIndex = value; if (value < 0) sortOrder = ColumnSortOrder.None; else if (sortOrder == ColumnSortOrder.None) sortOrder = ColumnSortOrder.Ascending; View?.OnColumnSortChanged(this); }
        }
        public ColumnGroupInterval GroupInterval { get; set; }
        [DevExpress.Utils.Serializing.XtraSerializableProperty]
        public int GroupIndex { get => groupIndex; set => groupIndex = value; }
        [DevExpress.Utils.Serializing.XtraSerializableProperty]
        public int SavedSortIndex { get => View?.SortInfo.IndexOf(this) ?? -1; set => RestoredSortIndex = value; }
        internal int RestoredSortIndex = -1;
        public FixedStyle Fixed { get; set; }
        public ColumnFilterMode FilterMode { get; set; }
        [DevExpress.Utils.Serializing.XtraSerializableProperty]
        public string FilterString { get => filterInfo.FilterString; set => FilterInfo = string.IsNullOrEmpty(value) ? ColumnFilterInfo.Empty : new ColumnFilterInfo(value); }
        public ColumnFilterInfo FilterInfo { get => filterInfo; set { filterInfo = value ?? ColumnFilterInfo.Empty; View?.OnColumnFilterChanged(); } }
        public bool ReadOnly => OptionsColumn.ReadOnly;
        public int RowCount { get; set; } = 1;

        /// <summary>The type of the bound field (object when it is not bound).</summary>
        public virtual Type ColumnType
        {
            get
            {
                switch (UnboundType)
                {
                    case UnboundColumnType.Integer: return typeof(int);
                    case UnboundColumnType.Decimal: return typeof(decimal);
                    case UnboundColumnType.DateTime: return typeof(DateTime);
                    case UnboundColumnType.String: return typeof(string);
                    case UnboundColumnType.Boolean: return typeof(bool);
                }
                var pd = View?.GetProperty(fieldName);
                return pd?.PropertyType ?? typeof(object);
            }
        }
        public void BestFit() { GridCol?.DataGridView?.AutoResizeColumn(GridCol.Index, System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells); if (GridCol != null) width = GridCol.Width; }
        public void ClearFilter() => FilterInfo = ColumnFilterInfo.Empty;
        public void Group() { GroupIndex = 0; }
        public void UnGroup() { GroupIndex = -1; }
        public void Assign(GridColumn c)
        {
            Caption = c.Caption; FieldName = c.FieldName; Width = c.Width; Visible = c.Visible; ColumnEdit = c.ColumnEdit; UnboundType = c.UnboundType; Tag = c.Tag;
        }
        protected virtual void OnResetSerializationProperties(OptionsLayoutBase options) { }
        public override string ToString() => GetCaption();
    }

    public class ColumnImageOptions
    {
        public Image Image { get; set; }
        public int ImageIndex { get; set; } = -1;
        public object Images { get; set; }
        public DevExpress.Utils.Svg.SvgImage SvgImage { get; set; }
        public Size SvgImageSize { get; set; }
        public StringAlignment Alignment { get; set; }
    }

    public class GridColumnCollection : CollectionBase, IEnumerable<GridColumn>
    {
        public GridColumnCollection() { }
        public GridColumnCollection(ColumnView view) { View = view; }
        public ColumnView View { get; }
        public GridColumn this[int index] => (GridColumn)List[index];
        public GridColumn this[string fieldName] => ColumnByFieldName(fieldName) ?? ColumnByName(fieldName);
        public virtual GridColumn Add() => AddField("");
        public virtual GridColumn AddField(string fieldName) { var c = View?.CreateColumnCore() ?? new GridColumn(); c.FieldName = fieldName; Add(c); return c; }
        public GridColumn AddVisible(string fieldName) { var c = AddField(fieldName); c.Visible = true; return c; }
        public GridColumn AddVisible(string fieldName, string caption) { var c = AddVisible(fieldName); c.Caption = caption; return c; }
        public void Add(GridColumn column) { if (column != null && !List.Contains(column)) List.Add(column); }
        public void AddRange(GridColumn[] columns) { foreach (var c in columns) Add(c); }
        public void Insert(int index, GridColumn column) { List.Insert(index, column); }
        public void Remove(GridColumn column) { if (List.Contains(column)) List.Remove(column); }
        public bool Contains(GridColumn column) => List.Contains(column);
        public int IndexOf(GridColumn column) => List.IndexOf(column);
        public GridColumn ColumnByFieldName(string fieldName) => this.FirstOrDefault(c => c.FieldName == fieldName);
        public GridColumn ColumnByName(string name) => this.FirstOrDefault(c => c.Name == name);
        internal int NextVisibleIndex() => this.Where(c => c.Visible).Select(c => c.VisibleIndex + 1).DefaultIfEmpty(0).Max();
        protected override void OnInsertComplete(int index, object value)
        {
            var c = (GridColumn)value; c.Collection = this; c.View = View;
            View?.OnColumnChanged(c);
        }
        protected override void OnRemoveComplete(int index, object value)
        {
            var c = (GridColumn)value; c.Collection = null; c.View = null;
            View?.OnColumnChanged(null);
        }
        protected override void OnClearComplete() => View?.OnColumnChanged(null);
        public new IEnumerator<GridColumn> GetEnumerator() { foreach (GridColumn c in InnerList) yield return c; }
        IEnumerator<GridColumn> IEnumerable<GridColumn>.GetEnumerator() => GetEnumerator();
    }

    public class GridColumnReadOnlyCollection : IEnumerable<GridColumn>
    {
        readonly List<GridColumn> list;
        public GridColumnReadOnlyCollection(IEnumerable<GridColumn> columns) { list = columns.ToList(); }
        public int Count => list.Count;
        public GridColumn this[int index] => list[index];
        public bool Contains(GridColumn c) => list.Contains(c);
        public int IndexOf(GridColumn c) => list.IndexOf(c);
        public IEnumerator<GridColumn> GetEnumerator() => list.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => list.GetEnumerator();
    }
}
