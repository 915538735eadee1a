// Stand-in for DevExpress XtraGrid summaries, sort info and format rules (not the real library): plain .NET written from what this project calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Data;
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid
{
    public class GridSummaryItem
    {
        public GridSummaryItem() { }
        public GridSummaryItem(SummaryItemType type, string field, string format) { SummaryType = type; FieldName = field; DisplayFormat = format; }
        public SummaryItemType SummaryType { get; set; }
        public string FieldName { get; set; } = "";
        public string DisplayFormat { get; set; } = "";
        public object Tag { get; set; }
        public SummaryMode Mode { get; set; }
        public void SetSummary(SummaryItemType type, string format) { SummaryType = type; DisplayFormat = format; }
        public string GetDisplayText(object value, bool includeFormat) => string.IsNullOrEmpty(DisplayFormat) ? Convert.ToString(value) : string.Format(DisplayFormat, value);
    }

    public class GridGroupSummaryItem : GridSummaryItem
    {
        public GridGroupSummaryItem() { }
        public GridGroupSummaryItem(SummaryItemType type, string field, GridColumn showInColumn, string format) : base(type, field, format) { ShowInGroupColumnFooter = showInColumn; }
        public GridColumn ShowInGroupColumnFooter { get; set; }
    }

    public class GridGroupSummaryItemCollection : List<GridGroupSummaryItem>
    {
        public GridGroupSummaryItem Add(SummaryItemType type, string field, GridColumn showInColumn, string format) { var i = new GridGroupSummaryItem(type, field, showInColumn, format); Add(i); return i; }
        public GridGroupSummaryItem Add(SummaryItemType type, string field, GridColumn showInColumn) => Add(type, field, showInColumn, "");
        public new void Add(GridGroupSummaryItem item) => base.Add(item);
        public void AddRange(GridGroupSummaryItem[] items) => base.AddRange(items);
    }

    /// <summary>A conditional format rule: applies its rule's appearance to a column or row.</summary>
    public class GridFormatRule
    {
        public string Name { get; set; }
        public GridColumn Column { get; set; }
        public DevExpress.XtraEditors.FormatConditionRuleBase Rule { get; set; }
        public bool ApplyToRow { get; set; }
        public bool StopIfTrue { get; set; }
        public bool Enabled { get; set; } = true;
        public object Tag { get; set; }
    }
    public class GridFormatRuleCollection : List<GridFormatRule> { }

    public class StyleFormatCondition
    {
        public StyleFormatCondition() { }
        public StyleFormatCondition(FormatConditionEnum condition, GridColumn column, object tag, object value1) { Condition = condition; Column = column; Tag = tag; Value1 = value1; }
        public FormatConditionEnum Condition { get; set; }
        public GridColumn Column { get; set; }
        public object Tag { get; set; }
        public object Value1 { get; set; }
        public object Value2 { get; set; }
        public string Expression { get; set; }
        public bool ApplyToRow { get; set; }
        public DevExpress.Utils.AppearanceObject Appearance { get; } = new DevExpress.Utils.AppearanceObject();
    }
    public class StyleFormatConditionCollection : List<StyleFormatCondition> { }
}

namespace DevExpress.XtraGrid.Columns
{
    /// <summary>A column together with its sort order.</summary>
    public class GridColumnSortInfo
    {
        public GridColumnSortInfo(GridColumn column, ColumnSortOrder sortOrder) { Column = column; SortOrder = sortOrder; }
        public GridColumn Column { get; }
        public ColumnSortOrder SortOrder { get; }
        public GridColumn ColumnInfo => Column;
    }

    public class GridColumnSortInfoCollection : CollectionBase, IEnumerable<GridColumnSortInfo>
    {
        readonly DevExpress.XtraGrid.Views.Base.ColumnView view;
        int lockCount;
        public GridColumnSortInfoCollection(DevExpress.XtraGrid.Views.Base.ColumnView view) { this.view = view; }
        public GridColumnSortInfo this[int index] => (GridColumnSortInfo)List[index];
        public GridColumnSortInfo this[GridColumn column] => this.FirstOrDefault(s => s.Column == column);
        public int GroupCount { get; set; }
        public void Add(GridColumnSortInfo info) { Remove(info.Column); List.Add(info); Changed(); }
        public GridColumnSortInfo Add(GridColumn column, ColumnSortOrder order) { var i = new GridColumnSortInfo(column, order); Add(i); return i; }
        public void AddRange(GridColumnSortInfo[] infos) { BeginUpdate(); foreach (var i in infos) Add(i); EndUpdate(); }
        public void ClearAndAddRange(GridColumnSortInfo[] infos) { BeginUpdate(); InnerList.Clear(); foreach (var i in infos) Add(i); EndUpdate(); }
        /// <summary>
        /// GroupCount is set only after ClearAndAddRange has ended its update and refreshed the
        /// view, so that refresh still sees the old group count. DevExpress applies the new sorting
        /// and grouping in one update.
        /// </summary>
        public void ClearAndAddRange(GridColumnSortInfo[] infos, int groupCount) { ClearAndAddRange(infos); GroupCount = groupCount; }
        public void Remove(GridColumn column) { var i = this[column]; if (i != null) { InnerList.Remove(i); Changed(); } }
        public int IndexOf(GridColumn column) { for (int i = 0; i < Count; i++) if (this[i].Column == column) return i; return -1; }
        public bool Contains(GridColumn column) => IndexOf(column) >= 0;
        public void BeginUpdate() => lockCount++;
        public void EndUpdate() { if (--lockCount <= 0) { lockCount = 0; Changed(); } }
        protected override void OnClearComplete() => Changed();
        void Changed() { if (lockCount == 0) view?.ApplyFilterAndSort(); }
        public new IEnumerator<GridColumnSortInfo> GetEnumerator() { foreach (GridColumnSortInfo i in InnerList) yield return i; }
        IEnumerator<GridColumnSortInfo> IEnumerable<GridColumnSortInfo>.GetEnumerator() => GetEnumerator();
    }
}
