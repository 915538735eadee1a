// Stand-in for DevExpress XtraGrid column views (not the real library): plain WinForms written from what this project calls.
// Rows come from the grid's BindingSource; a row handle is the position of a row in the shown (sorted/filtered) list.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml.Linq;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid.Views.Base
{
    /// <summary>
    /// Shows a column view's rows in a WinForms DataGridView that the grid control binds through a
    /// BindingSource. SyncColumns rebuilds the DataGridView columns from the visible GridColumns
    /// and tags each with its GridColumn. ApplyFilterAndSort turns the column, free and find
    /// filters plus SortInfo into either the BindingSource's Filter and Sort or a filtered, sorted
    /// copy shown through ShowProjection, keeping the focused row. DataGridView events for focus,
    /// editing, validation and formatting come back through the internal On... methods and are
    /// raised as view events, with repository items opening in-place editors over cells. Exports
    /// write CSV or a one-sheet xlsx.
    /// </summary>
    public abstract class ColumnView : BaseView
    {
        int lastFocusedRow = GridControl.InvalidRowHandle;
        GridColumn focusedColumn;
        string activeFilterString = "";
        bool activeFilterEnabled = true;
        BaseEdit activeEditor;

        protected ColumnView()
        {
            Columns = CreateColumnCollection();
            SortInfo = new GridColumnSortInfoCollection(this);
        }
        protected virtual GridColumnCollection CreateColumnCollection() => new GridColumnCollection(this);
        protected internal virtual GridColumn CreateColumnCore() => new GridColumn();

        [DevExpress.Utils.Serializing.XtraSerializableProperty(DevExpress.Utils.Serializing.XtraSerializationVisibility.Collection, true, true)]
        public GridColumnCollection Columns { get; }
        public GridColumnSortInfoCollection SortInfo { get; }
        public GridFormatRuleCollection FormatRules { get; } = new GridFormatRuleCollection();
        public StyleFormatConditionCollection FormatConditions { get; } = new StyleFormatConditionCollection();
        public ColumnViewOptionsBehavior OptionsBehavior => Behavior;
        protected virtual ColumnViewOptionsBehavior Behavior { get; } = new ColumnViewOptionsBehavior();
        public ColumnViewOptionsFind OptionsFind { get; } = new ColumnViewOptionsFind();
        string findFilterText = "";
        /// <summary>Text of the find panel: rows are kept when any visible text column contains it.</summary>
        public string FindFilterText { get => findFilterText; set { findFilterText = value ?? ""; ApplyFilterAndSort(); } }
        public void ApplyFindFilter(string text) => FindFilterText = text;
        public string GroupFormat { get; set; } = "";
        public virtual int GroupCount { get => SortInfo.GroupCount; set => SortInfo.GroupCount = value; }
        public GridColumnReadOnlyCollection VisibleColumns => new GridColumnReadOnlyCollection(Columns.Where(c => c.Visible).OrderBy(c => c.VisibleIndex));
        public GridColumnReadOnlyCollection GroupedColumns => new GridColumnReadOnlyCollection(Columns.Where(c => c.GroupIndex >= 0).OrderBy(c => c.GroupIndex));
        public GridColumnReadOnlyCollection SortedColumns => new GridColumnReadOnlyCollection(SortInfo.Select(s => s.Column));
                /// <summary>
                /// Always false in this stub; DevExpress reports true while an asynchronous data
                /// operation of a server-mode or instant-feedback source is still running.
                /// </summary>
                public bool IsAsyncInProgress => false;
        public bool IsEditing => activeEditor != null || (Grid?.IsCurrentCellInEditMode ?? false);
        public BaseEdit ActiveEditor => IsEditing ? activeEditor : null;
        public object EditingValue { get => activeEditor != null ? activeEditor.EditValue : Grid?.CurrentCell?.EditedFormattedValue; set { if (activeEditor != null) activeEditor.EditValue = value; else if (Grid?.EditingControl != null) Grid.EditingControl.Text = Convert.ToString(value); } }

        public event FocusedRowChangedEventHandler FocusedRowChanged;
        public event FocusedColumnChangedEventHandler FocusedColumnChanged;
        public event CellValueChangedEventHandler CellValueChanged, CellValueChanging;
        public event CancelEventHandler ShowingEditor;
        public event EventHandler ShownEditor, HiddenEditor, ColumnFilterChanged, EndSorting, StartSorting, EndGrouping, StartGrouping;
        protected void EndGroupingRaise() => EndGrouping?.Invoke(this, EventArgs.Empty);
        public event BaseContainerValidateEditorEventHandler ValidatingEditor;
        public event InvalidValueExceptionEventHandler InvalidValueException;
        public event ValidateRowEventHandler ValidateRow;
        public event InvalidRowExceptionEventHandler InvalidRowException;
        public event RowObjectEventHandler RowUpdated;
        public event CustomColumnDisplayTextEventHandler CustomColumnDisplayText;
        public event CustomColumnSortEventHandler CustomColumnSort;
        public event CustomColumnDataEventHandler CustomUnboundColumnData;
        public event SelectionChangedEventHandler SelectionChanged;
        public event RowCellCustomDrawEventHandler CustomDrawCell;
        public event EventHandler ColumnPositionChanged;
        public event ColumnEventHandler ColumnChanged;
        public event EventHandler DataSourceChanged;
        public event EventHandler AsyncCompleted;
        public event EventHandler<SubstituteFilterEventArgs> SubstituteFilter;
        public event DragObjectOverEventHandler DragObjectOver;
        public event DragObjectDropEventHandler DragObjectDrop;
        public string GetDisplayTextByColumnValue(GridColumn column, object value) => GetDisplayText(GridControl.InvalidRowHandle, column, value);

        // ---- column sync with the DataGridView ----
        internal void OnColumnChanged(GridColumn c) { if (GridControl?.MainView == this && !IsLoading) SyncColumns(); }
        internal void OnColumnSortChanged(GridColumn c)
        {
            if (c.SortOrder == ColumnSortOrder.None) SortInfo.Remove(c);
            else if (!SortInfo.Contains(c) || SortInfo[c].SortOrder != c.SortOrder) SortInfo.Add(c, c.SortOrder);
        }
        internal void OnColumnFilterChanged() { ApplyFilterAndSort(); ColumnFilterChanged?.Invoke(this, EventArgs.Empty); }
        protected override void OnLayoutChangedCore() => SyncColumns();

        internal PropertyDescriptor GetProperty(string field)
        {
            var gc = GridControl;
            if (gc?.List == null || string.IsNullOrEmpty(field)) return null;
            try { return gc.Binding.GetItemProperties(null)?.Find(field, true); } catch { return null; }
        }

        public override void PopulateColumns()
        {
            var gc = GridControl;
            if (gc?.List == null) return;
            BeginUpdate();
            Columns.Clear();
            int i = 0;
            foreach (PropertyDescriptor pd in gc.Binding.GetItemProperties(null))
            {
                if (!pd.IsBrowsable) continue;
                var c = CreateColumnCore(); c.FieldName = pd.Name; c.Caption = pd.DisplayName; c.Name = "col" + pd.Name;
                Columns.Add(c); c.VisibleIndex = i++;
            }
            EndUpdate();
        }

        internal virtual void SyncColumns()
        {
            var dgv = Grid;
            if (dgv == null || IsLoading) return;
            if (Columns.Count == 0 && OptionsBehavior.AutoPopulateColumns && GridControl?.List != null) { PopulateColumns(); if (Columns.Count == 0) return; }
            dgv.SuspendLayout();
            dgv.Columns.Clear();
            foreach (var c in VisibleColumns)
            {
                DataGridViewColumn col = c.ColumnEdit is RepositoryItemCheckEdit || (c.ColumnEdit == null && (c.ColumnType == typeof(bool) || c.ColumnType == typeof(bool?)))
                    ? new DataGridViewCheckBoxColumn() : (DataGridViewColumn)new DataGridViewTextBoxColumn();
                col.Name = string.IsNullOrEmpty(c.Name) ? c.FieldName : c.Name;
                col.DataPropertyName = c.IsUnbound ? "" : c.FieldName;
                col.HeaderText = c.OptionsColumn.ShowCaption ? c.GetCaption() : "";
                col.Width = Math.Max(c.Width, 2);
                col.ReadOnly = !OptionsBehavior.Editable || OptionsBehavior.ReadOnly || !c.OptionsColumn.AllowEdit || c.OptionsColumn.ReadOnly;
                col.SortMode = DataGridViewColumnSortMode.Programmatic;
                col.Tag = c;
                col.Frozen = c.Fixed == FixedStyle.Left;
                col.ToolTipText = c.ToolTip;
                c.GridCol = col;
                dgv.Columns.Add(col);
            }
            dgv.ReadOnly = !OptionsBehavior.Editable || OptionsBehavior.ReadOnly;
            ApplyViewOptions(dgv);
            dgv.ResumeLayout();
        }
        protected virtual void ApplyViewOptions(DataGridView dgv) { }
        internal void OnDataSourceBound()
        {
            OnGridDataSourceChanged();
            // A server-mode source loads its rows in the background in the real grid, which tells of the load's end afterwards.
            if (IsServerMode && GridControl.IsHandleCreated) GridControl.BeginInvoke(new Action(() => AsyncCompleted?.Invoke(this, EventArgs.Empty)));
            RaiseDataSourceChanged(); DataSourceChanged?.Invoke(this, EventArgs.Empty); RaiseLoaded(); RaiseRowCountChanged();
        }

        // ---- filter and sort through the BindingSource ----
        [DevExpress.Utils.Serializing.XtraSerializableProperty]
        public string ActiveFilterString { get => activeFilterString; set { activeFilterString = value ?? ""; ApplyFilterAndSort(); ColumnFilterChanged?.Invoke(this, EventArgs.Empty); } }
        public bool ActiveFilterEnabled { get => activeFilterEnabled; set { activeFilterEnabled = value; ApplyFilterAndSort(); } }
        public DevExpress.Data.Filtering.CriteriaOperator ActiveFilterCriteria
        {
            get => string.IsNullOrEmpty(activeFilterString) ? null : DevExpress.Data.Filtering.CriteriaOperator.Parse(activeFilterString);
            set => ActiveFilterString = ReferenceEquals(value, null) ? "" : value.ToString();
        }
        public ViewFilter ActiveFilter => new ViewFilter(this);
        public string FilterString => GetFilterText();
        /// <summary>Filters the rows again by the current filter.</summary>
        public void ApplyColumnsFilter() => ApplyFilterAndSort();
        public void ClearColumnsFilter() { foreach (var c in Columns) c.FilterInfo = ColumnFilterInfo.Empty; ActiveFilterString = ""; }
        public void ClearSorting() { SortInfo.Clear(); foreach (var c in Columns) c.SortOrder = ColumnSortOrder.None; }
        public void ClearGrouping() { foreach (var c in Columns) c.GroupIndex = -1; SortInfo.GroupCount = 0; }

        string GetFilterText()
        {
            var parts = new List<string>();
            if (!string.IsNullOrEmpty(activeFilterString)) parts.Add("(" + activeFilterString + ")");
            parts.AddRange(Columns.Where(c => !c.FilterInfo.IsEmpty).Select(c => "(" + c.FilterInfo.FilterString + ")"));
            if (!string.IsNullOrEmpty(findFilterText))
            {
                var lit = ColumnFilterInfo.Literal(findFilterText);
                // Only visible bound columns of type string are searched here; the DevExpress find
                // panel also matches the display text of columns of other types.
                var cols = VisibleColumns.Where(c => !c.IsUnbound && c.ColumnType == typeof(string)).Select(c => $"Contains([{c.FieldName}], {lit})").ToList();
                if (cols.Count > 0) parts.Add("(" + string.Join(" Or ", cols) + ")");
            }
            return string.Join(" And ", parts);
        }

        /// <summary>Turns the common criteria-language forms into DataView filter syntax.</summary>
        static string ToDataViewFilter(string criteria)
        {
            if (string.IsNullOrEmpty(criteria)) return "";
            var s = criteria;
            s = Regex.Replace(s, @"Contains\(\s*(\[[^\]]+\])\s*,\s*'((?:[^']|'')*)'\s*\)", "$1 LIKE '%$2%'", RegexOptions.IgnoreCase);
            s = Regex.Replace(s, @"StartsWith\(\s*(\[[^\]]+\])\s*,\s*'((?:[^']|'')*)'\s*\)", "$1 LIKE '$2%'", RegexOptions.IgnoreCase);
            s = Regex.Replace(s, @"EndsWith\(\s*(\[[^\]]+\])\s*,\s*'((?:[^']|'')*)'\s*\)", "$1 LIKE '%$2'", RegexOptions.IgnoreCase);
            s = Regex.Replace(s, @"IsNullOrEmpty\(\s*(\[[^\]]+\])\s*\)", "($1 IS NULL OR $1 = '')", RegexOptions.IgnoreCase);
            s = Regex.Replace(s, @"(\[[^\]]+\])\s+Is\s+Null", "$1 IS NULL", RegexOptions.IgnoreCase);
            // A null differs from any value in the criteria language (a DataView filter's NULL <> 'x' is not true).
            s = Regex.Replace(s, @"(\[[^\]]+\])\s*<>\s*('(?:[^']|'')*'|-?\d+(?:\.\d+)?)", "($1 <> $2 OR $1 IS NULL)");
            s = Regex.Replace(s, @"#(\d{4}-\d{2}-\d{2}(?:[ T][\d:.]+)?)#", "#$1#");
            s = s.Replace("==", "=");
            return s;
        }

        /// <summary>Shows the rows filtered and sorted anew; the focused row stays focused, as the real grid keeps it through a sort.</summary>
        internal void ApplyFilterAndSort()
        {
            var gc = GridControl;
            if (gc == null || gc.MainView != this || gc.Binding.DataSource == null) return;
            if (rebinding > 0) FilterAndSort(gc); else KeepFocusedRow(() => FilterAndSort(gc), GetRow(lastFocusedRow));
        }
        void FilterAndSort(GridControl gc)
        {
            var text = GetFilterText();
            if (SubstituteFilter != null && !string.IsNullOrEmpty(text)) { var se = new SubstituteFilterEventArgs(DevExpress.Data.Filtering.CriteriaOperator.Parse(text)); SubstituteFilter(this, se); text = ReferenceEquals(se.Filter, null) ? "" : se.Filter.ToString(); }
            var sorts = SortInfo.Where(s => s.SortOrder != ColumnSortOrder.None && !s.Column.IsUnbound).ToList();
            if (gc.SourceList is IBindingListView blv && blv.SupportsFiltering)
            {
                gc.ShowProjection(null);
                try { gc.Binding.Filter = activeFilterEnabled ? NullIfEmpty(ToDataViewFilter(text)) : null; }
                catch (Exception)
                {
                    // A criteria the list's own filter syntax cannot take is evaluated on the rows instead.
                    try { gc.Binding.RemoveFilter(); } catch { }
                    gc.ShowProjection(Project(gc.SourceList, text, sorts));
                    sorts.Clear();
                }
                var sort = string.Join(", ", sorts.Select(s => s.Column.FieldName + (s.SortOrder == ColumnSortOrder.Descending ? " DESC" : " ASC")));
                // A DataView keeps its own Sort (DataView.Find relies on it): its rows are shown sorted through a view of their own.
                try { if (gc.SourceList is DataView dv) { if (sorts.Count > 0) gc.ShowProjection(new DataView(dv.Table, dv.RowFilter, sort, dv.RowStateFilter)); } else if (gc.Binding.SupportsSorting) gc.Binding.Sort = NullIfEmpty(sort); } catch (Exception) { }
            }
            else gc.ShowProjection(Project(gc.SourceList, activeFilterEnabled ? text : "", sorts));
            if (Grid != null)
                foreach (DataGridViewColumn col in Grid.Columns)
                    if (col.Tag is GridColumn c)
                        col.HeaderCell.SortGlyphDirection = c.SortOrder == ColumnSortOrder.Ascending ? SortOrder.Ascending : c.SortOrder == ColumnSortOrder.Descending ? SortOrder.Descending : SortOrder.None;
        }
        static string NullIfEmpty(string s) => string.IsNullOrEmpty(s) ? null : s;

        /// <summary>A filtered and sorted copy of a plain list (criteria evaluated on the items' properties); null when nothing applies.</summary>
        static IList Project(IList source, string filter, List<GridColumnSortInfo> sorts)
        {
            if (source == null || (string.IsNullOrEmpty(filter) && sorts.Count == 0)) return null;
            var props = ListBindingHelper.GetListItemProperties(source);
            object Value(object item, string field) => props.Find(field, true)?.GetValue(item);
            IEnumerable<object> items = source.Cast<object>();
            if (!string.IsNullOrEmpty(filter))
            {
                var crit = DevExpress.Data.Filtering.CriteriaOperator.Parse(filter);
                if (!ReferenceEquals(crit, null))
                    items = items.Where(it => { try { return crit.Fit(f => Value(it, f)); } catch (Exception) { return false; } });
            }
            IOrderedEnumerable<object> ordered = null;
            foreach (var s in sorts)
            {
                var field = s.Column.FieldName;
                Func<object, object> key = it => Value(it, field);
                var cmp = Comparer<object>.Create((a, b) => a == null ? (b == null ? 0 : -1) : b == null ? 1 : a is IComparable ca && a.GetType() == b.GetType() ? ca.CompareTo(b) : string.Compare(Convert.ToString(a), Convert.ToString(b), StringComparison.CurrentCulture));
                bool desc = s.SortOrder == ColumnSortOrder.Descending;
                ordered = ordered == null ? (desc ? items.OrderByDescending(key, cmp) : items.OrderBy(key, cmp)) : (desc ? ordered.ThenByDescending(key, cmp) : ordered.ThenBy(key, cmp));
            }
            if (source is GridControl.IndexedList) return new GridControl.IndexedList(((IEnumerable<object>)ordered ?? items).ToList(), (ITypedList)source);
            var result = (IList)Activator.CreateInstance(typeof(BindingList<>).MakeGenericType(ListBindingHelper.GetListItemType(source)));
            foreach (var it in (IEnumerable<object>)ordered ?? items) result.Add(it);
            return result;
        }

        internal void OnHeaderClick(DataGridViewCellMouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left || e.ColumnIndex < 0 || !(Grid.Columns[e.ColumnIndex].Tag is GridColumn c)) return;
            if (c.OptionsColumn.AllowSort == DefaultBoolean.False) return;
            StartSorting?.Invoke(this, EventArgs.Empty);
            var order = c.SortOrder == ColumnSortOrder.Ascending ? ColumnSortOrder.Descending : ColumnSortOrder.Ascending;
            SortInfo.BeginUpdate();
            if ((Control.ModifierKeys & Keys.Shift) == 0) { foreach (var o in Columns) if (o != c) o.SortOrder = ColumnSortOrder.None; }
            c.SortOrder = order;
            SortInfo.EndUpdate();
            EndSorting?.Invoke(this, EventArgs.Empty);
        }

        // ---- rows ----
        IList List => GridControl?.List;
        public DevExpress.XtraGrid.Views.Base.ViewInfo.BaseHitInfo CalcHitInfo(Point pt) => CalcHitInfoCore(pt);
        protected virtual DevExpress.XtraGrid.Views.Base.ViewInfo.BaseHitInfo CalcHitInfoCore(Point pt) => new DevExpress.XtraGrid.Views.Base.ViewInfo.BaseHitInfo { HitPoint = pt, View = this };
        public virtual int RowCount => List?.Count ?? 0;
        public int DataRowCount => RowCount;
        public bool IsValidRowHandle(int rowHandle) => rowHandle >= 0 && rowHandle < RowCount;
        public bool IsDataRow(int rowHandle) => IsValidRowHandle(rowHandle);
        /// <summary>
        /// Always false in this stub, which shows no group rows; in DevExpress group rows get
        /// negative handles and this returns true for them.
        /// </summary>
        public bool IsGroupRow(int rowHandle) => false;
        public bool IsFilterRow(int rowHandle) => rowHandle == GridControl.AutoFilterRowHandle;
        public bool IsNewItemRow(int rowHandle) => rowHandle == GridControl.NewItemRowHandle;
        /// <summary>
        /// Always true in this stub; DevExpress returns false for a row that an asynchronous source
        /// has not loaded yet.
        /// </summary>
        public bool IsRowLoaded(int rowHandle) => true;
        public int GetRowHandle(int dataSourceIndex)
        {
            var list = List;
            if (list == null) return GridControl.InvalidRowHandle;
            for (int i = 0; i < list.Count; i++) if (GetDataSourceRowIndex(i) == dataSourceIndex) return i;
            return GridControl.InvalidRowHandle;
        }
        /// <summary>
        /// A visible index is taken as the row handle itself here, as no group rows exist; in
        /// DevExpress the two differ once rows are grouped.
        /// </summary>
        public int GetVisibleRowHandle(int rowVisibleIndex) => IsValidRowHandle(rowVisibleIndex) ? rowVisibleIndex : GridControl.InvalidRowHandle;
        public int GetVisibleIndex(int rowHandle) => IsValidRowHandle(rowHandle) ? rowHandle : -1;
        public override int GetDataSourceRowIndex(int rowHandle)
        {
            var list = List;
            if (list == null || rowHandle < 0 || rowHandle >= list.Count) return -1;
            var src = GridControl.SourceList;
            // A DataView source's index is the row's place in that view (DataView.Find gives it), not in its table.
            if (list[rowHandle] is DataRowView drv)
            {
                if (!(src is DataView sv)) return drv.Row.Table.Rows.IndexOf(drv.Row);
                if (ReferenceEquals(sv, list)) return rowHandle;
                for (int i = 0; i < sv.Count; i++) if (sv[i].Row == drv.Row) return i;
                return -1;
            }
            if (src != null && !ReferenceEquals(src, list)) return src.IndexOf(list[rowHandle]);
            return rowHandle;
        }
        public override object GetRow(int rowHandle) { var list = List; return list != null && rowHandle >= 0 && rowHandle < list.Count ? GridControl.GetSourceRow(rowHandle) ?? list[rowHandle] : null; }
        public DataRow GetDataRow(int rowHandle) => (GetRow(rowHandle) as DataRowView)?.Row;
        public object GetFocusedRow() => GetRow(FocusedRowHandle);
        public DataRow GetFocusedDataRow() => GetDataRow(FocusedRowHandle);
        public int GetFocusedDataSourceRowIndex() => GetDataSourceRowIndex(FocusedRowHandle);

        public object GetRowCellValue(int rowHandle, GridColumn column) => column == null ? null : GetRowCellValue(rowHandle, column.FieldName, column);
        public object GetRowCellValue(int rowHandle, string fieldName) => GetRowCellValue(rowHandle, fieldName, Columns.ColumnByFieldName(fieldName));
        object GetRowCellValue(int rowHandle, string fieldName, GridColumn column)
        {
            var row = GetRow(rowHandle);
            if (row == null) return null;
            if (column != null && column.IsUnbound)
            {
                var e = new CustomColumnDataEventArgs(column, GetDataSourceRowIndex(rowHandle), row, null, true);
                CustomUnboundColumnData?.Invoke(this, e);
                return e.Value;
            }
            var pd = GetProperty(fieldName);
            return pd?.GetValue(row);
        }
        public object GetFocusedRowCellValue(GridColumn column) => GetRowCellValue(FocusedRowHandle, column);
        public object GetFocusedRowCellValue(string fieldName) => GetRowCellValue(FocusedRowHandle, fieldName);
        public object GetListSourceRowCellValue(int listSourceRowIndex, GridColumn column) => GetListSourceRowCellValue(listSourceRowIndex, column?.FieldName);
        public object GetListSourceRowCellValue(int listSourceRowIndex, string fieldName)
        {
            var src = GridControl?.SourceList;
            object row = null;
            if (src is DataView dv && listSourceRowIndex >= 0 && listSourceRowIndex < dv.Count) return dv[listSourceRowIndex][fieldName];
            if (src != null && listSourceRowIndex >= 0 && listSourceRowIndex < src.Count) row = src[listSourceRowIndex];
            return row == null ? null : GetProperty(fieldName)?.GetValue(row);
        }
        public string GetRowCellDisplayText(int rowHandle, GridColumn column) => GetDisplayText(rowHandle, column, GetRowCellValue(rowHandle, column));
        public string GetRowCellDisplayText(int rowHandle, string fieldName) => GetRowCellDisplayText(rowHandle, Columns.ColumnByFieldName(fieldName));
        public string GetFocusedRowCellDisplayText(GridColumn column) => GetRowCellDisplayText(FocusedRowHandle, column);
        public string GetFocusedRowCellDisplayText(string fieldName) => GetRowCellDisplayText(FocusedRowHandle, fieldName);
        public string GetFocusedDisplayText() => GetRowCellDisplayText(FocusedRowHandle, FocusedColumn);
        public object GetFocusedValue() => GetRowCellValue(FocusedRowHandle, FocusedColumn);
        internal string GetDisplayText(int rowHandle, GridColumn column, object value)
        {
            string text = value == null || value is DBNull ? "" : column?.ColumnEdit != null ? column.ColumnEdit.GetDisplayText(value) : Convert.ToString(value, CultureInfo.CurrentCulture);
            if (column != null && CustomColumnDisplayText != null)
            {
                var e = new CustomColumnDisplayTextEventArgs(rowHandle, column, value, text, GetDataSourceRowIndex(rowHandle));
                CustomColumnDisplayText(this, e);
                text = e.DisplayText;
            }
            return text;
        }

        public void SetRowCellValue(int rowHandle, GridColumn column, object value)
        {
            var row = GetRow(rowHandle);
            if (row == null || column == null) return;
            if (column.IsUnbound) { CustomUnboundColumnData?.Invoke(this, new CustomColumnDataEventArgs(column, GetDataSourceRowIndex(rowHandle), row, value, false)); }
            else
            {
                var pd = GetProperty(column.FieldName);
                if (pd == null) return;
                // A number goes into a field of another number type as that type (a spin editor's decimal into a whole-number field), as
                // the real grid's data controller converts it.
                var type = Nullable.GetUnderlyingType(pd.PropertyType) ?? pd.PropertyType;
                if (value is IConvertible && (type.IsPrimitive || type == typeof(decimal)) && !type.IsInstanceOfType(value)) value = Convert.ChangeType(value, type, CultureInfo.CurrentCulture);
                pd.SetValue(row, value ?? (pd.PropertyType.IsValueType && Nullable.GetUnderlyingType(pd.PropertyType) == null ? Activator.CreateInstance(pd.PropertyType) : null));
            }
            // The value as the row holds it (a DataRow holds a null as DBNull).
            CellValueChanged?.Invoke(this, new CellValueChangedEventArgs(rowHandle, column, GetRowCellValue(rowHandle, column)));
            Grid?.InvalidateRow(rowHandle);
        }
        public void SetRowCellValue(int rowHandle, string fieldName, object value) => SetRowCellValue(rowHandle, Columns.ColumnByFieldName(fieldName), value);
        public void SetFocusedRowCellValue(GridColumn column, object value) => SetRowCellValue(FocusedRowHandle, column, value);
        public void SetFocusedRowCellValue(string fieldName, object value) => SetRowCellValue(FocusedRowHandle, fieldName, value);
        public void SetFocusedValue(object value) => SetRowCellValue(FocusedRowHandle, FocusedColumn, value);

        public virtual void DeleteRow(int rowHandle)
        {
            var row = GetRow(rowHandle);
            if (row is DataRowView drv) drv.Delete();
            else if (row != null && List != null && !List.IsReadOnly && !List.IsFixedSize) List.RemoveAt(rowHandle);
        }
        public void DeleteSelectedRows() { foreach (var h in GetSelectedRows().OrderByDescending(h => h)) DeleteRow(h); }
        public virtual void AddNewRow() { try { GridControl?.Binding.AddNew(); } catch (Exception) { } }
        public bool UpdateCurrentRow() { try { GridControl?.Binding.EndEdit(); return true; } catch (Exception) { return false; } }
        public void CancelUpdateCurrentRow() { try { GridControl?.Binding.CancelEdit(); } catch (Exception) { } }
        /// <summary>Writes the in-place editor's changed value, once valid, to its row (CellValueChanged); the editor stays. A value
        /// that the row refuses (its setter throws) is an invalid value, as in the real grid: the exception's text is shown.</summary>
        public override bool PostEditor()
        {
            var edit = activeEditor;
            if (edit == null) return Grid?.IsCurrentCellInEditMode != true || Grid.EndEdit();
            if (!edit.IsModified) return true;
            if (!ValidateEditorValue(edit.EditValue, editorRow)) return false;
            edit.IsModified = false;
            try { SetRowCellValue(editorRow, editorColumn, edit.EditValue); }
            catch (Exception ex) { edit.IsModified = true; return ShowInvalidValue(ex.Message, ex, edit.EditValue, editorRow); }
            return true;
        }
        public void CloseEditor() { if (activeEditor == null) { if (Grid?.IsCurrentCellInEditMode == true) Grid.EndEdit(); } else if (PostEditor()) RemoveInplaceEditor(); }
        public void HideEditor() { RemoveInplaceEditor(); Grid?.CancelEdit(); Grid?.EndEdit(); }
        public void ShowEditor() { Grid?.BeginEdit(true); }
        public void ShowEditorByMouse() => ShowEditor();
        public void RefreshRow(int rowHandle) => Grid?.InvalidateRow(rowHandle);
        public void RefreshRowCell(int rowHandle, GridColumn column) => Grid?.InvalidateRow(rowHandle);
        public void InvalidateRow(int rowHandle) => RefreshRow(rowHandle);
        public void InvalidateRowCell(int rowHandle, GridColumn column) => RefreshRow(rowHandle);
        public void MakeRowVisible(int rowHandle) { if (Grid != null && IsValidRowHandle(rowHandle) && rowHandle < Grid.Rows.Count) Grid.FirstDisplayedScrollingRowIndex = rowHandle; }
        public void MakeRowVisible(int rowHandle, bool invalidate) => MakeRowVisible(rowHandle);
        public int LocateByValue(string fieldName, object value)
        {
            for (int i = 0; i < RowCount; i++) if (Equals(GetRowCellValue(i, fieldName), value)) return i;
            return GridControl.InvalidRowHandle;
        }
        public int LocateByValue(int startRowHandle, GridColumn column, object value)
        {
            for (int i = Math.Max(0, startRowHandle); i < RowCount; i++) if (Equals(GetRowCellValue(i, column), value)) return i;
            return GridControl.InvalidRowHandle;
        }
        public int LocateByDisplayText(int startRowHandle, GridColumn column, string text)
        {
            for (int i = Math.Max(0, startRowHandle); i < RowCount; i++) if (GetRowCellDisplayText(i, column) == text) return i;
            return GridControl.InvalidRowHandle;
        }

        // ---- focus and selection ----
        public override int FocusedRowHandle
        {
            get { var r = Grid?.CurrentCell?.RowIndex ?? -1; return r >= 0 && r < RowCount ? r : GridControl.InvalidRowHandle; }
            set
            {
                var dgv = Grid;
                if (dgv == null || !IsValidRowHandle(value) || value >= dgv.Rows.Count) return;
                int col = dgv.CurrentCell?.ColumnIndex ?? FirstVisibleGridColumn(dgv);
                if (col < 0) return;
                try { dgv.CurrentCell = dgv.Rows[value].Cells[col]; } catch (InvalidOperationException) { }
                if (!OptionsSelectionMultiSelect) { dgv.ClearSelection(); dgv.Rows[value].Selected = true; }
            }
        }
        static int FirstVisibleGridColumn(DataGridView dgv) { foreach (DataGridViewColumn c in dgv.Columns) if (c.Visible) return c.Index; return -1; }
        public GridColumn FocusedColumn
        {
            get => Grid?.CurrentCell?.OwningColumn?.Tag as GridColumn ?? focusedColumn;
            set
            {
                focusedColumn = value;
                var dgv = Grid;
                if (dgv != null && value?.GridCol != null && value.GridCol.DataGridView == dgv && dgv.CurrentCell != null)
                    try { dgv.CurrentCell = dgv.Rows[dgv.CurrentCell.RowIndex].Cells[value.GridCol.Index]; } catch (InvalidOperationException) { }
            }
        }
        public int TopRowIndex
        {
            get => Grid?.FirstDisplayedScrollingRowIndex ?? 0;
            set { if (Grid != null && value >= 0 && value < Grid.Rows.Count) Grid.FirstDisplayedScrollingRowIndex = value; }
        }
        public void MoveFirst() => FocusedRowHandle = 0;
        public void MoveLast() => FocusedRowHandle = RowCount - 1;
        public void MoveNext() => FocusedRowHandle = FocusedRowHandle + 1;
        public void MovePrev() => FocusedRowHandle = FocusedRowHandle - 1;
        public void MoveBy(int delta) => FocusedRowHandle = FocusedRowHandle + delta;
        protected virtual bool OptionsSelectionMultiSelect => false;
        public int[] GetSelectedRows()
        {
            var dgv = Grid;
            if (dgv == null) return new int[0];
            var rows = dgv.SelectedRows.Cast<DataGridViewRow>().Select(r => r.Index)
                .Concat(dgv.SelectedCells.Cast<DataGridViewCell>().Select(c => c.RowIndex)).Where(i => i >= 0 && i < RowCount).Distinct().OrderBy(i => i).ToArray();
            if (rows.Length == 0 && IsValidRowHandle(FocusedRowHandle)) rows = new[] { FocusedRowHandle };
            return rows;
        }
        public int SelectedRowsCount => GetSelectedRows().Length;
        public bool IsRowSelected(int rowHandle) => GetSelectedRows().Contains(rowHandle);
        public void SelectRow(int rowHandle) { if (Grid != null && IsValidRowHandle(rowHandle) && rowHandle < Grid.Rows.Count) { Grid.Rows[rowHandle].Selected = true; RaiseSelectionChanged(); } }
        public void UnselectRow(int rowHandle) { if (Grid != null && IsValidRowHandle(rowHandle) && rowHandle < Grid.Rows.Count) { Grid.Rows[rowHandle].Selected = false; RaiseSelectionChanged(); } }
        public void SelectRange(int start, int end) { for (int i = Math.Min(start, end); i <= Math.Max(start, end); i++) SelectRow(i); }
        public void SelectAll() { Grid?.SelectAll(); RaiseSelectionChanged(); }
        public void ClearSelection() { Grid?.ClearSelection(); RaiseSelectionChanged(); }
        protected void RaiseSelectionChanged() => SelectionChanged?.Invoke(this, new SelectionChangedEventArgs(CollectionChangeAction.Refresh, -1));

        // ---- DataGridView events turned into view events ----
        int rebinding;
        /// <summary>Binds the rows again keeping the focused row, as the real grid does: the given row where it still is, else the same
        /// handle while the rows reach it, else the last row, the first after none; FocusedRowChanged is raised once, for the change as a whole.</summary>
        internal void KeepFocusedRow(Action rebind, object row = null)
        {
            int focused = lastFocusedRow;
            rebinding++;
            try { rebind(); int at = row == null ? -1 : RowOf(row); if (at >= 0) FocusedRowHandle = at; else if (RowCount > 0) FocusedRowHandle = Math.Max(0, Math.Min(focused, RowCount - 1)); }
            finally { rebinding--; }
            OnCurrentCellChanged();
        }
        /// <summary>The handle of the row showing the item (a DataRowView found by its DataRow: each view has its own), or -1.</summary>
        int RowOf(object row)
        {
            for (int i = 0; i < RowCount; i++) { var shown = GetRow(i); if (Equals(shown, row) || shown is DataRowView v && v.Row == (row as DataRowView)?.Row) return i; }
            return -1;
        }
        internal void OnCurrentCellChanged()
        {
            if (rebinding > 0) return;
            // Leaving the edited cell ends its in-place editor. The real grid posts the value before it moves the focus (a handler binding the
            // rows again keeps the edited row), then focuses the cell left to; an editor refusing its value keeps the focus and its row
            // selected (Mono's grid selects a clicked row after this).
            if (activeEditor != null && (Grid.CurrentCell?.RowIndex != editorRow || Grid.CurrentCell?.OwningColumn != editorColumn.GridCol))
            {
                var to = Grid.CurrentCellAddress;
                CloseEditor();
                if (activeEditor != null) { to = new Point(editorColumn.GridCol.Index, editorRow); if (Grid.IsHandleCreated) Grid.BeginInvoke((Action)(() => { FocusedRowHandle = editorRow; activeEditor?.Focus(); })); }
                if (to.Y >= 0 && to != Grid.CurrentCellAddress) try { Grid.CurrentCell = Grid.Rows[to.Y].Cells[to.X]; } catch (InvalidOperationException) { }
            }
            int now = FocusedRowHandle;
            if (now != lastFocusedRow)
            {
                int prev = lastFocusedRow; lastFocusedRow = now;
                FocusedRowChanged?.Invoke(this, new FocusedRowChangedEventArgs(prev, now));
            }
            var col = FocusedColumn;
            if (col != focusedColumn) { var p = focusedColumn; focusedColumn = col; FocusedColumnChanged?.Invoke(this, new FocusedColumnChangedEventArgs(p, col)); }
            RaiseSelectionChanged();
        }
        BaseEdit cellEditor;
        internal void OnGridCellBeginEdit(DataGridViewCellCancelEventArgs e)
        {
            cellEditor = null;
            // A right-click opens no editor, as in the real grid.
            if (Control.MouseButtons == MouseButtons.Right) { e.Cancel = true; return; }
            // The cell's open editor stays (Mono's grid begins an edit for a key's down and again for its character): a new one in its
            // place lost the keys on their way to the old one's window.
            if (activeEditor != null && editorRow == e.RowIndex && editorColumn.GridCol?.Index == e.ColumnIndex) { e.Cancel = true; activeEditor.Focus(); return; }
            var ce = new CancelEventArgs();
            ShowingEditor?.Invoke(this, ce);
            if (ce.Cancel) { e.Cancel = true; return; }
            var column = Grid.Columns[e.ColumnIndex].Tag as GridColumn;
            // The column's repository item edits the cell with an editor of its own over it, as in the real grid (check cells excepted:
            // the grid's check cells take a click at once).
            var item = GetCellEdit(e.RowIndex, column);
            if (item != null && !(Grid.Columns[e.ColumnIndex] is DataGridViewCheckBoxColumn)) { e.Cancel = true; ShowInplaceEditor(e.RowIndex, column, item); return; }
            BeginInvokeShown();
        }
        int editorRow;
        GridColumn editorColumn;
        RepositoryItem GetCellEdit(int rowHandle, GridColumn column) => this is DevExpress.XtraGrid.Views.Grid.GridView view ? view.GetRowCellEditor(rowHandle, column) : column?.ColumnEdit;
        /// <summary>The cell's in-place editor: made by its repository item, with the cell's value (no change events raised).</summary>
        BaseEdit CreateInplaceEditor(RepositoryItem item, GridColumn column, int rowHandle)
        {
            var edit = item.CreateEditor() ?? new BaseEdit();
            // An item whose CreateEditor makes a bare editor gets the item's settings from the grid, as the real grid gives them.
            if (edit.Properties.AssignedFrom != item) edit.Properties.Assign(item);
            edit.InplaceType = true;
            edit.SetEditValueSilently(GetRowCellValue(rowHandle, column));
            return edit;
        }
        void ShowInplaceEditor(int rowHandle, GridColumn column, RepositoryItem item)
        {
            CloseEditor();
            var edit = CreateInplaceEditor(item, column, rowHandle);
            edit.Bounds = Grid.GetCellDisplayRectangle(column.GridCol.Index, rowHandle, false);
            edit.EditValueChanged += (s, a) => CellValueChanging?.Invoke(this, new CellValueChangedEventArgs(rowHandle, column, edit.EditValue));
            // Enter posts the value and closes the editor, as in the real grid (a memo takes it as a new line); Escape closes it, the cell
            // keeping its value.
            edit.PreviewKeyDown += (s, a) => { if (a.KeyCode == Keys.Enter && !(edit is MemoEdit)) { a.IsInputKey = true; CloseEditor(); } else if (a.KeyCode == Keys.Escape) { a.IsInputKey = true; HideEditor(); } };
            Grid.Controls.Add(edit);
            editorRow = rowHandle; editorColumn = column; activeEditor = edit;
            edit.Focus();
            ShownEditor?.Invoke(this, EventArgs.Empty);
        }
        void RemoveInplaceEditor()
        {
            var edit = activeEditor;
            if (edit == null) return;
            activeEditor = null;
            if (edit.ContainsFocus) Grid.Focus();
            // Its error icon goes with it.
            edit.ErrorText = "";
            Grid.Controls.Remove(edit);
            edit.Dispose();
            HiddenEditor?.Invoke(this, EventArgs.Empty);
        }
        void BeginInvokeShown() { if (Grid != null && Grid.IsHandleCreated) Grid.BeginInvoke((Action)(() => ShownEditor?.Invoke(this, EventArgs.Empty))); else ShownEditor?.Invoke(this, EventArgs.Empty); }
        internal void OnGridCellValidating(DataGridViewCellValidatingEventArgs e)
        {
            if (!Grid.IsCurrentCellInEditMode) return;
            var column = Grid.Columns[e.ColumnIndex].Tag as GridColumn;
            if (column?.ColumnEdit != null && cellEditor == null && !Equals(Grid.CurrentCell.Value, e.FormattedValue))
            {
                // The new value goes through the column's in-place editor, as in the real grid: its repository item raises EditValueChanging
                // (a cancel keeps the old value), EditValueChanged and its own change events; a value the handlers left otherwise is kept below.
                var edit = cellEditor = CreateInplaceEditor(GetCellEdit(e.RowIndex, column), column, e.RowIndex);
                edit.EditValue = e.FormattedValue;
                if (Equals(edit.EditValue, e.FormattedValue)) cellEditor = null;
            }
            if (!ValidateEditorValue(e.FormattedValue, e.RowIndex)) e.Cancel = true;
            CellValueChanging?.Invoke(this, new CellValueChangedEventArgs(e.RowIndex, Grid.Columns[e.ColumnIndex].Tag as GridColumn, e.FormattedValue));
        }
        /// <summary>ValidatingEditor on an edited value; an invalid one raises InvalidValueException and shows its error.</summary>
        bool ValidateEditorValue(object value, int rowHandle)
        {
            if (ValidatingEditor == null) return true;
            var ve = new BaseContainerValidateEditorEventArgs(value);
            ValidatingEditor(this, ve);
            if (ve.Valid) { if (activeEditor != null) SetEditorError(""); return true; }
            return ShowInvalidValue(ve.ErrorText, null, ve.Value, rowHandle);
        }
        /// <summary>InvalidValueException on an invalid value, and its error shown; false.</summary>
        bool ShowInvalidValue(string errorText, Exception exception, object value, int rowHandle)
        {
            var ie = new InvalidValueExceptionEventArgs(errorText, exception, value);
            InvalidValueException?.Invoke(this, ie);
            if (ie.ExceptionMode == DevExpress.XtraEditors.Controls.ExceptionMode.DisplayError) { if (activeEditor != null) SetEditorError(errorText); else Grid.Rows[rowHandle].ErrorText = errorText; }
            return false;
        }
        /// <summary>The in-place editor's error: its icon (the text as its tip) at the editor's right within the cell, where the real grid shows it.</summary>
        void SetEditorError(string errorText)
        {
            activeEditor.ErrorText = errorText;
            activeEditor.Width = Grid.GetCellDisplayRectangle(editorColumn.GridCol.Index, editorRow, false).Width - (string.IsNullOrEmpty(errorText) ? 0 : 18);
        }
        internal void OnGridCellValueChanged(DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0 || e.ColumnIndex < 0) return;
            var c = Grid.Columns[e.ColumnIndex].Tag as GridColumn;
            if (cellEditor != null) { GetProperty(c.FieldName)?.SetValue(GetRow(e.RowIndex), cellEditor.EditValue); cellEditor = null; Grid.InvalidateRow(e.RowIndex); }
            else CellValueChanged?.Invoke(this, new CellValueChangedEventArgs(e.RowIndex, c, GetRowCellValue(e.RowIndex, c)));
            HiddenEditor?.Invoke(this, EventArgs.Empty);
        }
        internal void OnGridRowValidating(DataGridViewCellCancelEventArgs e)
        {
            if (e.RowIndex < 0 || !Grid.IsCurrentRowDirty) return;
            var ve = new ValidateRowEventArgs(e.RowIndex, GetRow(e.RowIndex));
            ValidateRow?.Invoke(this, ve);
            if (!ve.Valid)
            {
                var ie = new InvalidRowExceptionEventArgs(e.RowIndex, ve.Row, ve.ErrorText, null);
                InvalidRowException?.Invoke(this, ie);
                if (ie.ExceptionMode != ExceptionMode.NoAction && ie.ExceptionMode != ExceptionMode.Ignore) e.Cancel = true;
                if (ie.ExceptionMode == ExceptionMode.DisplayError) Grid.Rows[e.RowIndex].ErrorText = ve.ErrorText;
                return;
            }
            Grid.Rows[e.RowIndex].ErrorText = "";
            RowUpdated?.Invoke(this, new RowObjectEventArgs(e.RowIndex, ve.Row));
        }
        internal virtual void OnGridMouseDown(MouseEventArgs e) => RaiseMouseDown(e);
        /// <summary>A view that shows editors on mouse up asks for the clicked cell's editor then, as the real grid does.</summary>
        internal virtual void OnGridMouseUp(MouseEventArgs e)
        {
            RaiseMouseUp(e);
            if (e.Button == MouseButtons.Left && OptionsBehavior.EditorShowMode == EditorShowMode.MouseUp && !IsEditing && Grid?.HitTest(e.X, e.Y).Type == DataGridViewHitTestType.Cell) ShowEditor();
        }

        internal virtual void OnCellFormatting(DataGridViewCellFormattingEventArgs e)
        {
            if (e.RowIndex < 0 || e.ColumnIndex < 0 || !(Grid.Columns[e.ColumnIndex].Tag is GridColumn c)) return;
            if (c.IsUnbound) e.Value = GetRowCellValue(e.RowIndex, c);
            if (!(Grid.Columns[e.ColumnIndex] is DataGridViewCheckBoxColumn))
            {
                var value = c.IsUnbound ? e.Value : GetRowCellValue(e.RowIndex, c);
                if (!string.IsNullOrEmpty(c.DisplayFormat.FormatString) && value is IFormattable f && CustomColumnDisplayText == null)
                    e.Value = f.ToString(c.DisplayFormat.FormatString.Trim('{', '}').Replace("0:", ""), CultureInfo.CurrentCulture);
                else e.Value = GetDisplayText(e.RowIndex, c, value);
                e.FormattingApplied = true;
            }
            var app = new AppearanceObject();
            app.Assign(c.AppearanceCell);
            OnRowCellStyle(e.RowIndex, c, app);
            if (app.Options.UseBackColor) e.CellStyle.BackColor = app.BackColor;
            if (app.Options.UseForeColor) e.CellStyle.ForeColor = app.ForeColor;
            if (app.Options.UseFont) e.CellStyle.Font = app.Font;
        }
        protected virtual void OnRowCellStyle(int rowHandle, GridColumn column, AppearanceObject appearance) { }

        internal virtual void OnCellPainting(DataGridViewCellPaintingEventArgs e)
        {
            if (e.RowIndex < 0 || e.ColumnIndex < 0 || CustomDrawCell == null || !(Grid.Columns[e.ColumnIndex].Tag is GridColumn c)) return;
            var app = new AppearanceObject { BackColor = e.CellStyle.BackColor, ForeColor = e.CellStyle.ForeColor, Font = e.CellStyle.Font };
            var args = new RowCellCustomDrawEventArgs(new GraphicsCache(e.Graphics), e.RowIndex, c, GetRowCellValue(e.RowIndex, c), Convert.ToString(e.FormattedValue), e.CellBounds, app);
            CustomDrawCell(this, args);
            e.Handled = args.Handled;
        }

        // ---- export ----
        public override void ExportToCsv(string path)
        {
            var cols = VisibleColumns.ToList();
            var sb = new StringBuilder();
            sb.AppendLine(string.Join(";", cols.Select(c => Csv(c.GetCaption()))));
            for (int i = 0; i < RowCount; i++) sb.AppendLine(string.Join(";", cols.Select(c => Csv(GetRowCellDisplayText(i, c)))));
            File.WriteAllText(path, sb.ToString(), Encoding.UTF8);
        }
        static string Csv(string s) => s != null && (s.Contains(";") || s.Contains("\"") || s.Contains("\n")) ? "\"" + s.Replace("\"", "\"\"") + "\"" : s;

        /// <summary>Writes the shown rows as a one-sheet Office Open XML workbook (inline strings).</summary>
        public override void ExportToXlsx(string path) => GridXlsxWriter.Write(path, VisibleColumns.Select(c => c.GetCaption()).ToList(),
            Enumerable.Range(0, RowCount).Select(i => VisibleColumns.Select(c => GetRowCellValue(i, c)).ToList()));
        /// <summary>
        /// This overload and the options overloads below ignore their options argument, which
        /// DevExpress applies to the export.
        /// </summary>
        public void ExportToXlsx(string path, object options) => ExportToXlsx(path);
        /// <summary>
        /// Writes an xlsx package even for an XLS export in this stub; DevExpress writes the older
        /// binary XLS format here.
        /// </summary>
        public void ExportToXls(string path) => ExportToXlsx(path);
        public void ExportToXls(string path, object options) => ExportToXlsx(path);
        public void ExportToCsv(string path, object options) => ExportToCsv(path);
        /// <summary>
        /// The PDF, HTML and text exports all write the semicolon-separated CSV of ExportToCsv in
        /// this stub; DevExpress writes each in its own named format.
        /// </summary>
        public void ExportToPdf(string path) => ExportToCsv(path);
        public void ExportToHtml(string path) => ExportToCsv(path);
        public void ExportToText(string path) => ExportToCsv(path);

        // ---- layout (de)serialisation: columns are found by name (or created), then sort and filter are applied again ----
        protected internal object XtraFindColumnsItem(DevExpress.Utils.Serializing.XtraItemEventArgs e)
        {
            var name = Convert.ToString(e.Item?.ChildProperties["Name"]?.Value);
            var field = Convert.ToString(e.Item?.ChildProperties["FieldName"]?.Value);
            return (string.IsNullOrEmpty(name) ? null : Columns.ColumnByName(name)) ?? (string.IsNullOrEmpty(field) ? null : Columns.ColumnByFieldName(field));
        }
        protected internal object XtraCreateColumnsItem(DevExpress.Utils.Serializing.XtraItemEventArgs e)
        {
            if (!OptionsLayout.Columns.AddNewColumns) return null;
            var c = CreateColumnCore();
            Columns.Add(c);
            return c;
        }
        protected override void OnLayoutRestored()
        {
            SortInfo.BeginUpdate();
            SortInfo.Clear();
            foreach (var c in Columns.Where(c => c.SortOrder != ColumnSortOrder.None).OrderBy(c => c.RestoredSortIndex < 0 ? int.MaxValue : c.RestoredSortIndex)) SortInfo.Add(c, c.SortOrder);
            SortInfo.EndUpdate();
            SyncColumns();
            ApplyFilterAndSort();
        }
    }

    /// <summary>The view's active filter: column filters plus the free filter string.</summary>
    public class ViewFilter : IEnumerable<ColumnFilterInfo>
    {
        readonly ColumnView view;
        internal ViewFilter(ColumnView view) { this.view = view; }
        public int Count => view.Columns.Count(c => !c.FilterInfo.IsEmpty);
        public bool IsEmpty => Count == 0 && string.IsNullOrEmpty(view.ActiveFilterString);
        public string NonColumnFilter { get => view.ActiveFilterString; set => view.ActiveFilterString = value; }
        public string Expression => view.FilterString;
        public DevExpress.Data.Filtering.CriteriaOperator Criteria => view.ActiveFilterCriteria;
        public void Clear() => view.ClearColumnsFilter();
        public void Add(GridColumn column, ColumnFilterInfo info) => column.FilterInfo = info;
        public void Remove(GridColumn column) => column.FilterInfo = ColumnFilterInfo.Empty;
        /// <summary>The filter criteria of one column (null when it has none).</summary>
        public DevExpress.Data.Filtering.CriteriaOperator GetCriteria(GridColumn column) => column?.FilterInfo.FilterCriteria;
        public IEnumerator<ColumnFilterInfo> GetEnumerator() => view.Columns.Where(c => !c.FilterInfo.IsEmpty).Select(c => c.FilterInfo).GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    /// <summary>Writes a minimal xlsx package (one sheet) with System.IO.Packaging.</summary>
    internal static class GridXlsxWriter
    {
        public static void Write(string path, IList<string> headers, IEnumerable<IList<object>> rows)
        {
            XNamespace ns = "http://schemas.openxmlformats.org/spreadsheetml/2006/main";
            XNamespace rel = "http://schemas.openxmlformats.org/officeDocument/2006/relationships";
            var data = new XElement(ns + "sheetData");
            int r = 1;
            data.Add(Row(ns, r++, headers.Cast<object>().ToList()));
            foreach (var row in rows) data.Add(Row(ns, r++, row));
            if (File.Exists(path)) File.Delete(path);
            using (var pkg = System.IO.Packaging.Package.Open(path, FileMode.Create))
            {
                var wbUri = new Uri("/xl/workbook.xml", UriKind.Relative);
                var shUri = new Uri("/xl/worksheets/sheet1.xml", UriKind.Relative);
                var wb = pkg.CreatePart(wbUri, "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet.main+xml");
                pkg.CreateRelationship(wbUri, System.IO.Packaging.TargetMode.Internal, "http://schemas.openxmlformats.org/officeDocument/2006/relationships/officeDocument");
                var sh = pkg.CreatePart(shUri, "application/vnd.openxmlformats-officedocument.spreadsheetml.worksheet+xml");
                var relShip = wb.CreateRelationship(new Uri("worksheets/sheet1.xml", UriKind.Relative), System.IO.Packaging.TargetMode.Internal, "http://schemas.openxmlformats.org/officeDocument/2006/relationships/worksheet");
                using (var s = wb.GetStream())
                    new XDocument(new XElement(ns + "workbook", new XAttribute(XNamespace.Xmlns + "r", rel),
                        new XElement(ns + "sheets", new XElement(ns + "sheet", new XAttribute("name", "Sheet1"), new XAttribute("sheetId", 1), new XAttribute(rel + "id", relShip.Id))))).Save(s);
                using (var s = sh.GetStream()) new XDocument(new XElement(ns + "worksheet", data)).Save(s);
            }
        }
        static XElement Row(XNamespace ns, int r, IList<object> values)
        {
            var row = new XElement(ns + "row", new XAttribute("r", r));
            for (int i = 0; i < values.Count; i++)
            {
                var v = values[i];
                var cell = new XElement(ns + "c", new XAttribute("r", ColName(i) + r));
                if (v == null || v is DBNull) { }
                else if (v is IConvertible && !(v is string) && !(v is DateTime) && !(v is bool) && !(v is char))
                    cell.Add(new XElement(ns + "v", Convert.ToString(v, CultureInfo.InvariantCulture)));
                else { cell.Add(new XAttribute("t", "inlineStr")); cell.Add(new XElement(ns + "is", new XElement(ns + "t", Convert.ToString(v, CultureInfo.CurrentCulture)))); }
                row.Add(cell);
            }
            return row;
        }
        static string ColName(int i) { var s = ""; i++; while (i > 0) { int m = (i - 1) % 26; s = (char)('A' + m) + s; i = (i - 1) / 26; } return s; }
    }
}
