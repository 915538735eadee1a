using System.Data;
using System.Windows.Forms;

using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Filtering;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;

namespace jalsaRen.Core.GUI.Common.Dialogs
{
    /// <summary>
    /// Edits a filter over the columns of a data set: the filter control works over a (hidden) grid
    /// whose columns are those of the data set's first table, so derived dialogs can give the
    /// columns their editors. OK keeps the filter in FilterString.
    /// </summary>
    public class FilterDialog : XtraForm
    {
        protected SimpleButton btnOK;
        protected SimpleButton btnCancel;
        protected FilterControl filter;
        protected GridControl gridControl;
        protected GridView gridView;

        public FilterDialog()
        {
            btnOK = new SimpleButton { Text = "OK", DialogResult = DialogResult.OK, Anchor = AnchorStyles.Bottom | AnchorStyles.Right, Size = new System.Drawing.Size(75, 23) };
            btnCancel = new SimpleButton { Text = "Cancel", DialogResult = DialogResult.Cancel, Anchor = AnchorStyles.Bottom | AnchorStyles.Right, Size = new System.Drawing.Size(75, 23) };
            filter = new FilterControl { Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right };
            gridView = new GridView();
            gridControl = new GridControl { MainView = gridView, Visible = false };
            gridView.GridControl = gridControl;

            Controls.Add(btnOK);
            Controls.Add(btnCancel);
            Controls.Add(filter);
            Controls.Add(gridControl);
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            StartPosition = FormStartPosition.CenterParent;
        }

        /// <summary>
        /// The filter in the grid's criteria language.
        /// </summary>
        public string FilterString
        {
            get => filter.FilterString;
            set => filter.FilterString = value;
        }

        /// <summary>
        /// Offers the columns of the data set's first table to the filter.
        /// </summary>
        protected void Initialize(DataSet dataSet)
        {
            DataTable table = dataSet.Tables[0];
            gridControl.DataSource = table;
            gridView.Columns.Clear();
            foreach (DataColumn column in table.Columns)
            {
                gridView.Columns.Add(new GridColumn { FieldName = column.ColumnName, Caption = column.Caption, Visible = true });
            }

            filter.SourceControl = gridControl;
        }
    }
}
