/*
 * Base for grid state keepers working on a GridViewBase, keyed by the _ID column unless another
 * primary key column is given. Expanded rows are restored through the view's
 * RestoreExpandedRowsFromRegistry, but this keeper never saves them.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraLayout;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI.Base;
using jalsaRen.Core.GUI.Common.DataGrid;

namespace jalsaRen.Core.GUI.Grid
{
    public abstract class GridUserStateKeeperBase<T> : GenericGridUserStateKeeper<T>
    {
        public GridUserStateKeeperBase(GridViewBase gridView, string primaryKeyColumnName = "_ID") : base(gridView, primaryKeyColumnName)
        {
        }

        protected GridViewBase GridView
        {
            get
            {
                return (GridViewBase)gridView;
            }
        }

        protected override void SaveExpandedRows()
        {
            // Save expanded rows not supported at the moment
        }

        protected override void RestoreExpandedRows()
        {
            GridView.RestoreExpandedRowsFromRegistry();
        }
    }
}
