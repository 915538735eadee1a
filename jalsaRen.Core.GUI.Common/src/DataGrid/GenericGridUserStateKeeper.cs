/*
 * Captures the user's view of a DevExpress GridView (selected and focused data rows, sort and
 * group settings, the top visible row and expanded group rows) and puts it back later.
 * SaveGridUserState and RestoreGridUserState work as a pair over state held in this instance's
 * fields, so one instance serves one view. Rows are remembered as DataRowDescriptor values, not
 * row handles. Each descriptor holds the primary key cast to T and, while grouping is active, the
 * grouped column values, so a row can be found again by value. Restore applies sorting first, then
 * group expansion, then selection, focus and scroll position.
 */
using System.Collections.Generic;
using jalsaRen.Core.Data;
using jalsaRen.Core.GUI.Common.Interfaces;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using System.Data;
using jalsaRen.Core.Extensions;
using System.Text;

namespace jalsaRen.Core.GUI.Common.DataGrid
{
    /// <summary>
    /// T must be the exact runtime type stored in the primary key column, because each descriptor
    /// unboxes the cell straight to T.
    /// </summary>
    public class GenericGridUserStateKeeper<T> : IGridUserStateKeeper
    {
        /// <summary>
        /// Default key column name, used when the constructor is given none.
        /// </summary>
        protected const string PRIMARY_KEY_COLUMN = "_ID";
        private readonly string primaryKeyColumn;
        protected readonly GridView gridView;

        /// <summary>
        /// Restore tests membership with Contains, so matching a group depends on ExpandedRow
        /// equality between a saved and a freshly built instance.
        /// </summary>
        private readonly HashSet<ExpandedRow> expandedRows = new();
        private readonly List<DataRowDescriptor> selectedDataRowsDescriptors = new();
        /// <summary>
        /// Stays null when no data row could be described; restore then leaves focus alone.
        /// </summary>
        private DataRowDescriptor focusedRowDescriptor;
        private readonly List<GridColumnSortInfo> sortInfo = new();
        /// <summary>
        /// Number of leading SortInfo entries that are grouping columns, restored together with the
        /// sort list.
        /// </summary>
        private int groupCount;
        private int topRowIndex;

        public GenericGridUserStateKeeper(GridView gridView, string primaryKeyColumnName = PRIMARY_KEY_COLUMN)
        {
            primaryKeyColumn = primaryKeyColumnName;
            this.gridView = gridView;
        }

        public virtual void SaveGridUserState()
        {
            // Selection, focus and expanded groups are rebuilt on every save.
            selectedDataRowsDescriptors.Clear();
            focusedRowDescriptor = null;

            // Group rows are skipped because they have no DataRow to describe.
            if (gridView.SelectedRowsCount > 0)
            {
                foreach (var selectedRowHandle in gridView.GetSelectedRows())
                {
                    if (!gridView.IsGroupRow(selectedRowHandle)
                        && TryGetSelectedRowDescriptor(selectedRowHandle, out var descriptor))
                    {
                        selectedDataRowsDescriptors.Add(descriptor);
                    }
                }
            }

            // One selected row becomes the focus. With zero or several selected rows, focus comes
            // from the focused handle, but only if that handle is a data row. Example: three rows
            // selected and a group row focused gives three descriptors and a null focus.
            if (selectedDataRowsDescriptors.Count == 1)
            {
                focusedRowDescriptor = selectedDataRowsDescriptors[0];
            }
            else if (gridView.IsDataRow(gridView.FocusedRowHandle))
            {
                // The bool result is ignored; a handle without a DataRow leaves the focus null.
                TryGetSelectedRowDescriptor(gridView.FocusedRowHandle, out focusedRowDescriptor);
            }

            SaveTopRowIndex();
            SaveSortInfo();
            SaveExpandedRows();
        }

        protected virtual void SaveExpandedRows()
        {
            expandedRows.Clear();
            // Group row handles are negative and count down from -1. With three group rows, -1, -2
            // and -3 are checked, and -4 fails IsValidRowHandle and ends the loop.
            for (var groupRowHandle = -1; gridView.IsValidRowHandle(groupRowHandle); groupRowHandle--)
            {
                if (gridView.GetRowExpanded(groupRowHandle))
                {
                    expandedRows.Add(new ExpandedRow(gridView, groupRowHandle));
                }
            }
        }

        private void SaveSortInfo()
        {
            sortInfo.Clear();
            groupCount = gridView.GroupCount;

            // Entries are copied into this list, so a later Clear of gridView.SortInfo does not
            // empty the saved sort.
            foreach (GridColumnSortInfo de in gridView.SortInfo)
            {
                sortInfo.Add(de);
            }
        }
        private void SaveTopRowIndex()
        {
            topRowIndex = gridView.TopRowIndex;
        }

        public virtual void RestoreGridUserState()
        {
            // Sorting and grouping must exist before expansion and row lookup, since group row
            // handles and grouped values depend on them.
            RestoreSortInfo();
            RestoreExpandedRows();

            // Clearing first means only the saved rows end up selected.
            gridView.ClearSelection();

            // A single saved row is not selected here; it was saved as the focus and is selected
            // in the focus step below.
            if (selectedDataRowsDescriptors.Count > 1)
            {
                foreach (var rowDescriptor in selectedDataRowsDescriptors)
                {
                    var handleInGrid = rowDescriptor.FindRowInGrid(gridView);
                    if (handleInGrid == null)
                    {
                        Logger.LogWarning(string.Format("Data row could not be found by : {0}", rowDescriptor));
                        // A row that cannot be found is skipped and the remaining rows are still
                        // selected.
                        continue;
                    }
                    gridView.SelectRow(handleInGrid.Value);
                }
            }

            if (focusedRowDescriptor != null)
            {
                var handleInGrid = focusedRowDescriptor.FindRowInGrid(gridView);
                if (handleInGrid != null)
                {
                    // The focused row is also selected, so a lone saved selection comes back both
                    // focused and selected.
                    gridView.FocusedRowHandle = handleInGrid.Value;
                    gridView.SelectRow(handleInGrid.Value);
                }
            }

            // Applied last, because focusing a row can scroll the view.
            RestoreTopRowIndex();
        }

        private void RestoreSortInfo()
        {
            // The saved sort is applied only when the grid currently has none, so a sort already
            // present on the grid wins.
            if ((gridView.SortInfo.Count == 0) && (sortInfo.Count > 0))
            {
                gridView.SortInfo.AddRange(sortInfo.ToArray());
                gridView.SortInfo.GroupCount = groupCount;
            }
        }
        protected virtual void RestoreExpandedRows()
        {
            // Groups whose saved twin is found are expanded. Other groups keep their current state
            // and are not collapsed.
            for (var groupRowHandle = -1; gridView.IsValidRowHandle(groupRowHandle); groupRowHandle--)
            {
                var rowToExpand = new ExpandedRow(gridView, groupRowHandle);
                if (expandedRows.Contains(rowToExpand))
                {
                    gridView.ExpandGroupRow(groupRowHandle);
                }
            }
        }

        /// <summary>
        /// Returns false when the handle has no DataRow. Otherwise it builds a descriptor that
        /// includes the view's grouped columns.
        /// </summary>
        protected virtual bool TryGetSelectedRowDescriptor(int selectedRowHandle, out DataRowDescriptor rowDescriptor)
        {
            rowDescriptor = null;
            DataRow dataRow = gridView.GetDataRow(selectedRowHandle);

            if (dataRow == null)
            {
                return false;
            }

            rowDescriptor = new DataRowDescriptor(dataRow, primaryKeyColumn, gridView.GroupedColumns);
            return true;
        }

        private void RestoreTopRowIndex()
        {
            gridView.TopRowIndex = topRowIndex;
        }

        protected internal class DataRowDescriptor
        {
            private readonly Dictionary<string, object> columnValues;

            internal DataRowDescriptor(DataRow dataRow, string primaryKeyColumn, GridColumnReadOnlyCollection groupedColumns = null)
            {
                // A key whose boxed type is not exactly T throws InvalidCastException here, during
                // save.
                RowIdentificator = (T)dataRow[primaryKeyColumn];

                // Without grouped columns, columnValues stays null and the row is found by key
                // alone.
                if (groupedColumns?.Count > 0)
                {
                    // The key is stored with the group values so FindRowByValues matches one row,
                    // not just its group.
                    columnValues = new Dictionary<string, object> { { primaryKeyColumn, RowIdentificator } };

                    foreach (GridColumn column in groupedColumns)
                    {
                        var value = dataRow.GetColumnValueNormalized(column.FieldName);
                        // Grouping by the key column itself adds its name twice, which makes
                        // Dictionary.Add throw ArgumentException.
                        columnValues.Add(column.FieldName, value);
                    }
                }
            }

            private T RowIdentificator { get; }

            internal int? FindRowInGrid(GridView gridView)
            {
                // With grouping, all stored values must match. Without it, lookup goes through the
                // key index.
                if (columnValues.IsEmpty())
                {
                    return FindRowByRowIdentificator(gridView);
                }
                
                return gridView.DataController.FindRowByValues(columnValues);
            }

            private int? FindRowByRowIdentificator(GridView gridView)
            {
                // Key lookup needs an IndexedDataView source; any other source logs a warning and
                // yields null, so nothing is found.
                if (gridView.DataSource is not IndexedDataView data)
                {
                    Logger.LogWarning("GridView DataSource supposed to be of IndexedDataView type, focus will not be restored.");
                    return null;
                }
                
                // Find locates the key in the data source, and GetRowHandle turns that data source
                // position into a grid row handle.
                return gridView.GetRowHandle(data.Find(RowIdentificator));
            }

            /// <summary>
            /// Builds log text: just 'key' when there is no grouping, else pairs such as '_ID' =
            /// '5', 'City' = 'Oslo', with null shown as NULL.
            /// </summary>
            public override string ToString()
            {
                if (columnValues == null)
                {
                    return $"'{RowIdentificator}'";
                }

                var output = new StringBuilder();

                foreach (var columnValue in columnValues)
                {
                    if (output.Length > 0)
                    {
                        output.Append(", ");
                    }

                    output.AppendFormat("'{0}' = '{1}'", columnValue.Key, columnValue.Value ?? "NULL");
                }

                return output.ToString();
            }
        }
    }
}
