// Stand-in for DevExpress Data controllers (not the real library): plain .NET written from what this project calls.
// A data controller reads a list source (DataTable/DataView/IList), filters it by criteria, sorts it, and maps visible rows to source rows.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using DevExpress.Data.Filtering;
using DevExpress.Data.Helpers;


namespace DevExpress.Data
{
    public enum CustomSummaryProcess { Start, Calculate, Finalize }
    public enum SummaryMode { Mixed, AllRows, Selection }

    /// <summary>Visible row index to list-source row index: identity until filtered, sorted or assigned.</summary>
    public class VisibleListSourceRowCollection
    {
        protected readonly DataControllerBase controller;
        internal int[] rows;
        public VisibleListSourceRowCollection(DataControllerBase controller) { this.controller = controller; }
        public DataControllerBase Controller => controller;
        public bool IsIdentity => rows == null;
        public int VisibleRowCount => rows?.Length ?? controller?.ListSourceRowCount ?? 0;
        public string AppliedFilterExpression { get; set; }
        public bool HasUserFilter { get; set; }
        public int GetListSourceRow(int visibleIndex) => rows == null ? visibleIndex : visibleIndex >= 0 && visibleIndex < rows.Length ? rows[visibleIndex] : -1;
        public int this[int visibleIndex] => GetListSourceRow(visibleIndex);
        public int GetVisibleIndex(int listSourceRow) => rows == null ? (listSourceRow < VisibleRowCount ? listSourceRow : -1) : Array.IndexOf(rows, listSourceRow);
        public void ForceNonIdentity() { if (rows == null) rows = Enumerable.Range(0, VisibleRowCount).ToArray(); }
        public void ClearAndForceNonIdentity() => rows = new int[0];
        public void Assign(int[] items) => rows = items?.ToArray();
        public void Assign(int[] items, int count) => rows = items?.Take(count).ToArray();
        public void Clear() { rows = null; AppliedFilterExpression = null; HasUserFilter = false; }
        protected VisibleToSourceRowsMapper GetMapperForSetRange() { ForceNonIdentity(); return new VisibleToSourceRowsMapper(this); }
        public int[] ToArray() => rows?.ToArray() ?? Enumerable.Range(0, VisibleRowCount).ToArray();
    }

    /// <summary>Base of the data controllers.</summary>
    public abstract class DataControllerBase : IDisposable
    {
        object dataSource;
        IList listSource;
        PropertyDescriptorCollection properties;
        // Internal, under these names: the project replaces them by reflection (on DataController).
        internal VisibleListSourceRowCollection visibleListSourceRows, visibleListSourceRowsFilterCache;
        string filterExpression = "";
        int lockUpdate;

        protected DataControllerBase() { visibleListSourceRows = new VisibleListSourceRowCollection(this); }

        public object DataSource { get => dataSource; set { dataSource = value; listSource = null; properties = null; helper = null; OnDataSourceChanged(); } }
        public string DataMember { get; set; }
        public IList ListSource => listSource ?? (listSource = GetListSource());
        protected virtual IList GetListSource()
        {
            switch (dataSource)
            {
                case null: return null;
                case DataTable t: return t.DefaultView;
                case DataSet ds: return !string.IsNullOrEmpty(DataMember) && ds.Tables.Contains(DataMember) ? ds.Tables[DataMember].DefaultView : ds.Tables.Count > 0 ? ds.Tables[0].DefaultView : null;
                case IListSource ls: return ls.GetList();
                case IList l: return l;
                case IEnumerable e: return e.Cast<object>().ToList();
                default: return new[] { dataSource };
            }
        }
        public int ListSourceRowCount => Helper.Count;
        BaseDataControllerHelper helper;
        protected BaseDataControllerHelper Helper => helper ?? (helper = CreateHelper());
        protected virtual BaseDataControllerHelper CreateHelper() => new ListDataControllerHelper(this);
        public PropertyDescriptorCollection Properties
        {
            get
            {
                if (properties != null) return properties;
                var l = ListSource;
                if (l is ITypedList tl) return properties = tl.GetItemProperties(null);
                if (l != null && l.Count > 0 && l[0] != null) return properties = TypeDescriptor.GetProperties(l[0]);
                return PropertyDescriptorCollection.Empty;
            }
        }

        public object GetListSourceRow(int listSourceRow) => listSourceRow >= 0 && listSourceRow < ListSourceRowCount ? ListSource[listSourceRow] : null;
        public object GetListSourceRowValue(int listSourceRow, string fieldName)
        {
            var row = GetListSourceRow(listSourceRow);
            if (row == null || string.IsNullOrEmpty(fieldName)) return null;
            if (row is DataRowView v) return v.Row.Table.Columns.Contains(fieldName) ? v[fieldName] : null;
            if (row is DataRow r) return r.Table.Columns.Contains(fieldName) ? r[fieldName] : null;
            var p = Properties.Find(fieldName, true) ?? TypeDescriptor.GetProperties(row).Find(fieldName, true);
            return p?.GetValue(row);
        }
        public void SetListSourceRowValue(int listSourceRow, string fieldName, object value)
        {
            var row = GetListSourceRow(listSourceRow);
            if (row is DataRowView v) v[fieldName] = value ?? DBNull.Value;
            else TypeDescriptor.GetProperties(row).Find(fieldName, true)?.SetValue(row, value);
        }

        public virtual VisibleListSourceRowCollection VisibleListSourceRows => visibleListSourceRows;
        public void SetVisibleListSourceRows(VisibleListSourceRowCollection rows) => visibleListSourceRows = rows ?? new VisibleListSourceRowCollection(this);
        protected VisibleListSourceRowCollection GetVisibleListSourceRowsFilterCache() => visibleListSourceRowsFilterCache;
        protected void SetVisibleListSourceRowsFilterCache(VisibleListSourceRowCollection cache) => visibleListSourceRowsFilterCache = cache;
        protected void ClearFilterCache() => visibleListSourceRowsFilterCache = null;
        protected virtual void SaveFilterCache()
        {
            var c = new VisibleListSourceRowCollection(this) { AppliedFilterExpression = visibleListSourceRows.AppliedFilterExpression, HasUserFilter = visibleListSourceRows.HasUserFilter };
            c.Assign(visibleListSourceRows.ToArray());
            visibleListSourceRowsFilterCache = c;
        }

        public string FilterExpression { get => filterExpression; set { filterExpression = value ?? ""; ClearFilterCache(); Refresh(); } }
        public CriteriaOperator FilterCriteria { get => CriteriaOperator.TryParse(filterExpression); set => FilterExpression = value?.ToString(); }
        public bool IsFiltered => !string.IsNullOrEmpty(filterExpression);
        public bool HasUserFilter => IsFiltered;
        public bool ByPassFilter { get; set; }
        public Hashtable DetailEmptyHash { get; } = new Hashtable();
        public List<DataColumnSortInfo> SortInfo { get; } = new List<DataColumnSortInfo>();
        public bool IsUpdateLocked => lockUpdate > 0;
        public event EventHandler Refreshed;
        public event ListChangedEventHandler ListChanged;

        public void BeginUpdate() => lockUpdate++;
        public void EndUpdate() { if (--lockUpdate <= 0) { lockUpdate = 0; Refresh(); } }
        public void CancelUpdate() { if (lockUpdate > 0) lockUpdate--; }
        protected virtual void OnDataSourceChanged() { ClearFilterCache(); visibleListSourceRows.Clear(); Refresh(); }
        public void RefreshData() { listSource = null; properties = null; helper = null; Refresh(); }
        public void Refresh() { if (lockUpdate == 0) OnRefresh(false); }
        protected void DoRefresh() => OnRefresh(false);
        protected virtual void OnRefresh(bool useRowsKeeper)
        {
            ClearVisibleInfoOnRefresh();
            DoFilterRows();
            DoSortRows();
            DoGroupRows();
            CalcSummary();
            DoSortSummary();
            Refreshed?.Invoke(this, EventArgs.Empty);
            ListChanged?.Invoke(this, new ListChangedEventArgs(ListChangedType.Reset, -1));
        }
        protected void ClearVisibleInfoOnRefresh() => visibleListSourceRows.Clear();

        /// <summary>Keeps the rows that fit the filter criteria.</summary>
        protected virtual void DoFilterRows()
        {
            visibleListSourceRows.Clear();
            if (!IsFiltered || ByPassFilter) return;
            var criteria = FilterCriteria;
            if (ReferenceEquals(criteria, null)) return;
            var keep = new List<int>();
            for (int i = 0; i < ListSourceRowCount; i++)
            {
                int row = i;
                if (criteria.Fit(f => GetListSourceRowValue(row, f))) keep.Add(i);
            }
            visibleListSourceRows.Assign(keep.ToArray());
            visibleListSourceRows.AppliedFilterExpression = filterExpression;
            visibleListSourceRows.HasUserFilter = HasUserFilter;
            SaveFilterCache();
        }
        /// <summary>Orders the visible rows by the sort columns (stable).</summary>
        protected virtual void DoSortRows()
        {
            var sorts = SortInfo.Where(s => s.SortOrder != ColumnSortOrder.None).ToList();
            if (sorts.Count == 0) return;
            var rows = visibleListSourceRows.ToArray();
            var ordered = rows.Select((r, i) => (r, i)).ToList();
            ordered.Sort((a, b) =>
            {
                foreach (var s in sorts)
                {
                    int c = FilterValues.Compare(GetListSourceRowValue(a.r, s.FieldName), GetListSourceRowValue(b.r, s.FieldName));
                    if (c != 0) return s.SortOrder == ColumnSortOrder.Descending ? -c : c;
                }
                return a.i.CompareTo(b.i);
            });
            visibleListSourceRows.Assign(ordered.Select(o => o.r).ToArray());
        }
        /// <summary>
        /// Grouping and both summary steps are empty bodies in this stub, so a refresh builds no
        /// group rows and no totals. In DevExpress, grouping and summaries are computed as part of
        /// refreshing.
        /// </summary>
        protected virtual void DoGroupRows() { }
        protected virtual void CalcSummary() { }
        protected virtual void DoSortSummary() { }

        public int VisibleCount => VisibleListSourceRows.VisibleRowCount;
        public virtual int VisibleListSourceRowCount => VisibleListSourceRows.VisibleRowCount;
        public int GetListSourceRowIndex(int controllerRow) => VisibleListSourceRows.GetListSourceRow(controllerRow);
        public int GetControllerRow(int listSourceRow) => VisibleListSourceRows.GetVisibleIndex(listSourceRow);
        public object GetRow(int controllerRow) => GetListSourceRow(GetListSourceRowIndex(controllerRow));
        public object GetRowValue(int controllerRow, string fieldName) => GetListSourceRowValue(GetListSourceRowIndex(controllerRow), fieldName);
        public object GetValueEx(int controllerRow, string fieldName) => GetRowValue(controllerRow, fieldName);
        public void SetRowValue(int controllerRow, string fieldName, object value) => SetListSourceRowValue(GetListSourceRowIndex(controllerRow), fieldName, value);

        /// <summary>The row index whose field holds the value, or -1.</summary>
        public int FindRowByValue(string fieldName, object value)
        {
            for (int i = 0; i < VisibleCount; i++) if (FilterValues.Compare(GetRowValue(i, fieldName), value) == 0) return i;
            return -1;
        }
        public virtual void Dispose() { }
    }

    public class DataColumnSortInfo
    {
        public DataColumnSortInfo(string fieldName, ColumnSortOrder sortOrder) { FieldName = fieldName; SortOrder = sortOrder; }
        public DataColumnSortInfo(DataColumnInfo columnInfo, ColumnSortOrder sortOrder) : this(columnInfo?.Name, sortOrder) { ColumnInfo = columnInfo; }
        public DataColumnInfo ColumnInfo { get; }
        public string FieldName { get; }
        public ColumnSortOrder SortOrder { get; set; }
    }

    public class BaseListSourceDataController : DataControllerBase { }

    public class DataController : BaseListSourceDataController
    {
        public const int InvalidRow = int.MinValue, OperationInProgress = int.MinValue + 1;
        /// <summary>The row of the value; the callback gets it too (synchronously here).</summary>
        public int FindRowByValue(string fieldName, object value, OperationCompleted completed)
        {
            int row = FindRowByValue(fieldName, value);
            completed?.Invoke(row);
            // This stub never returns OperationInProgress, because the search is never deferred;
            // DevExpress can return it while an asynchronous search is still running.
            return row < 0 ? InvalidRow : row;
        }
    }

    public class BaseGridController : DataController
    {
        public int CurrentControllerRow { get; set; }
        public virtual bool IsBusy => false;
        public virtual bool IsRowLoaded(int controllerRow) => controllerRow >= 0 && controllerRow < VisibleCount;
        /// <summary>
        /// Always false in this stub, unlike DevExpress server-mode controllers, which report true.
        /// </summary>
        public virtual bool IsServerMode => false;
        public virtual bool IsReady => true;
        /// <summary>
        /// An empty body in this stub, since every row is already in the list source. In DevExpress
        /// server mode this call loads all rows from the server.
        /// </summary>
        public virtual void PrefetchAllData() { }
        /// <summary>Loads all rows; false when the callback asks to stop first.</summary>
        public bool PrefetchAllData(Func<bool> cancelRequested) { if (cancelRequested?.Invoke() == true) return false; PrefetchAllData(); return true; }
        public DataColumnInfoCollection Columns { get { var c = new DataColumnInfoCollection(); foreach (PropertyDescriptor p in Properties) c.Add(new DataColumnInfo(p)); return c; } }
        object savedRow;
        public void SaveRowState() => savedRow = GetRow(CurrentControllerRow);
        public void RestoreRowState() { if (savedRow == null) return; for (int i = 0; i < VisibleCount; i++) if (Equals(GetRow(i), savedRow)) { CurrentControllerRow = i; break; } }

        /// <summary>The first row whose fields hold all the values, or -1.</summary>
        public int FindRowByValues(Dictionary<string, object> values)
        {
            for (int i = 0; i < VisibleCount; i++)
                if (values.All(kv => FilterValues.Compare(GetRowValue(i, kv.Key), kv.Value) == 0)) return i;
            return -1;
        }
        public virtual CriteriaOperator CalcColumnFilterCriteriaByValue(string fieldName, object columnValue, bool equal, bool roundDateTime, IFormatProvider provider)
        {
            CriteriaOperator c = columnValue == null || columnValue is DBNull ? (CriteriaOperator)new UnaryOperator(UnaryOperatorType.IsNull, fieldName) : new BinaryOperator(fieldName, columnValue, BinaryOperatorType.Equal);
            return equal ? c : new UnaryOperator(UnaryOperatorType.Not, c);
        }
    }

    public class CurrencyDataController : BaseGridController { }

    public class GridDataController : CurrencyDataController { }
}

namespace DevExpress.Data.Helpers
{
    /// <summary>An explicit visible-to-source row map that can be read and reordered.</summary>
    public class VisibleToSourceRowsMapper
    {
        readonly VisibleListSourceRowCollection owner;
        internal VisibleToSourceRowsMapper(VisibleListSourceRowCollection owner) { this.owner = owner; }
        public int Count => owner.VisibleRowCount;
        public int[] ToArray() => owner.ToArray();
        /// <summary>Moves the list-source row to a visible position, shifting the others.</summary>
        public void MoveVisiblePosition(int listSourceRow, int newVisiblePosition)
        {
            var list = owner.ToArray().ToList();
            int i = list.IndexOf(listSourceRow);
            if (i < 0) return;
            list.RemoveAt(i);
            list.Insert(Math.Max(0, Math.Min(newVisiblePosition, list.Count)), listSourceRow);
            owner.Assign(list.ToArray());
        }
    }
}
