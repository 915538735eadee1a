/*
 * Applies the per-table row count limit, read from the grid view's PermissionsManager on each
 * call, to an ISelectTopNDataController's visible rows. A limit of zero or less turns both public
 * operations into no-ops. MoveUnboundItemInListSourceToTop moves the row whose ItemID equals the
 * unbound item GUID to the first visible position. DoFilterTopNRows cuts the visible rows down to
 * the limit, so calling the move first keeps that row inside the retained range. Both operations
 * need VisibleListSourceRows to be a SelectTopNVisibleListSourceRowCollection and throw
 * InvalidOperationException otherwise.
 */
using DevExpress.Data;
using DevExpress.XtraGrid.Columns;
using System;

namespace jalsaRen.Core.GUI.Base.Filtering
{
    internal class DataControllerHelper
    {
        private readonly GridViewBase gridView;
        private readonly ISelectTopNDataController dataController;

        public DataControllerHelper(GridViewBase gridView, ISelectTopNDataController dataController)
        {
            if (gridView == null)
                throw new ArgumentNullException("gridView");
            if (dataController == null)
                throw new ArgumentNullException("dataController");
            this.gridView = gridView;
            this.dataController = dataController;
        }

        public void MoveUnboundItemInListSourceToTop()
        {
            if (GetRowCountRestriction() <= 0)
            {
                return;
            }
            VisibleListSourceRowCollection visibleListSourceRows = this.dataController.VisibleListSourceRows;
            // With zero or one visible row there is nothing to reorder.
            if (visibleListSourceRows.VisibleRowCount <= 1)
            {
                return;
            }

            int unboundItemListSourceRow = -1;
            // Scans in visible order and stops at the first match; a match already at position 0
            // ends the method without changes.
            for (int visibleRow = 0; visibleRow < visibleListSourceRows.VisibleRowCount; ++visibleRow)
            {
                if (ApplicationSettings.UNBOUND_ITEM_GUID.Equals((Guid)this.dataController.GetValueEx(visibleRow, "ItemID")))
                {
                    if (visibleRow == 0)
                    {
                        return;
                    }

                    // MoveRowToTop takes a list source row, so the visible index is translated
                    // first.
                    unboundItemListSourceRow = visibleListSourceRows.GetListSourceRow(visibleRow);
                    break;
                }
            }

            // No unbound item among the visible rows, so nothing is moved.
            if (unboundItemListSourceRow == -1)
            {
                return;
            }

            SelectTopNVisibleListSourceRowCollection visibleListSourceRowsForReorder
                = visibleListSourceRows as SelectTopNVisibleListSourceRowCollection;
            if (visibleListSourceRowsForReorder == null)
                throw new System.InvalidOperationException("visibleListSourceRows have to be type of SelectTopNVisibleListSourceRowCollection type");
            visibleListSourceRowsForReorder.MoveRowToTop(unboundItemListSourceRow);
        }

        /// <summary>
        /// The out flag reports whether truncation was applied; SelectTopNGridDataController keeps
        /// it and clears its filter cache on the next refresh when it is true.
        /// </summary>
        public void DoFilterTopNRows(out bool isListSourceAffectedByRestriction)
        {
            isListSourceAffectedByRestriction = false;

            int rowCountRestriction = this.GetRowCountRestriction();
            if (rowCountRestriction <= 0)
            {
                return;
            }

            VisibleListSourceRowCollection visibleListSourceRowsForRestriction =
                this.GetVisibleListSourceRowsForRestriction();
            // A null collection means the row count is already within the limit.
            if (visibleListSourceRowsForRestriction == null)
            {
                return;
            }
            isListSourceAffectedByRestriction = true;

            if (!(dataController.VisibleListSourceRows is SelectTopNVisibleListSourceRowCollection))
                throw new System.InvalidOperationException("DataController VisibleListSourcesRows is not type of SelectTopNVisibleListSourceRowCollection");
            ((SelectTopNVisibleListSourceRowCollection)dataController.VisibleListSourceRows).ApplyRowRestriction(rowCountRestriction);
        }

        private VisibleListSourceRowCollection GetVisibleListSourceRowsForRestriction()
        {
            VisibleListSourceRowCollection visibleListSourceRows = dataController.VisibleListSourceRows;
            // If nothing is visible yet, the full list source count is used instead. Example:
            // limit 100, 0 visible rows and 250 list source rows gives 250 > 100, so the
            // collection is returned; 80 visible rows gives null.
            return (visibleListSourceRows.VisibleRowCount == 0 ? dataController.ListSourceRowCount : visibleListSourceRows.VisibleRowCount) <= this.GetRowCountRestriction()
                ? null : visibleListSourceRows;
        }

        private int GetRowCountRestriction()
        {
            return gridView.PermissionsManager.GetRowCountRestriction(gridView.ViewDefinition.TableName);
        }
    }
}
