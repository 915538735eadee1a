using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using DevExpress.Data;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace VelreTra.Utilities
{
    /// <summary>
    /// Adds a check box column in front of a grid view; the rows whose box is checked are the
    /// selection. Rows are told apart by the value of the key column, so the marks survive a
    /// reload or a new filter.
    /// </summary>
    internal class GridCheckMarksSelection
    {
        private const string CHECK_MARK_FIELD_NAME = "CheckMarkSelection";

        private readonly GridView view;
        private readonly string keyFieldName;
        private readonly GridColumn checkMarkColumn;
        private readonly HashSet<object> selectedKeys = new HashSet<object>();

        public GridCheckMarksSelection(GridView view, string keyFieldName)
        {
            this.view = view;
            this.keyFieldName = keyFieldName;

            checkMarkColumn = view.Columns.AddField(CHECK_MARK_FIELD_NAME);
            checkMarkColumn.Caption = " ";
            checkMarkColumn.UnboundType = UnboundColumnType.Boolean;
            checkMarkColumn.ColumnEdit = new RepositoryItemCheckEdit();
            checkMarkColumn.OptionsColumn.AllowEdit = true;
            checkMarkColumn.VisibleIndex = 0;

            view.CustomUnboundColumnData += OnCustomUnboundColumnData;
        }

        /// <summary>
        /// The checked rows among the rows the view shows.
        /// </summary>
        public ReadOnlyCollection<DataRow> SelectedRows
        {
            get
            {
                var rows = new List<DataRow>();
                for (int rowHandle = 0; rowHandle < view.DataRowCount; rowHandle++)
                {
                    DataRow row = view.GetDataRow(rowHandle);
                    if (row != null && selectedKeys.Contains(row[keyFieldName]))
                    {
                        rows.Add(row);
                    }
                }
                return rows.AsReadOnly();
            }
        }

        /// <summary>
        /// Checks exactly the rows the view shows.
        /// </summary>
        public void SelectVisibleRows()
        {
            selectedKeys.Clear();
            for (int rowHandle = 0; rowHandle < view.DataRowCount; rowHandle++)
            {
                DataRow row = view.GetDataRow(rowHandle);
                if (row != null)
                {
                    selectedKeys.Add(row[keyFieldName]);
                }
            }
            view.RefreshData();
        }

        private void OnCustomUnboundColumnData(object sender, CustomColumnDataEventArgs e)
        {
            if (e.Column != checkMarkColumn)
            {
                return;
            }

            DataRow row = (e.Row as DataRowView)?.Row ?? e.Row as DataRow;
            if (row == null)
            {
                return;
            }

            object key = row[keyFieldName];
            if (e.IsGetData)
            {
                e.Value = selectedKeys.Contains(key);
            }
            else if (e.Value is bool isChecked && isChecked)
            {
                selectedKeys.Add(key);
            }
            else
            {
                selectedKeys.Remove(key);
            }
        }
    }
}
