/*
 * Grid data controller for in-memory data that enforces the table's row count limit on the visible
 * rows. The constructor replaces the private visible rows collection with a
 * SelectTopNVisibleListSourceRowCollection so DataControllerHelper can reorder and truncate it.
 * When permissions are checked, the restriction is not suspended and a limit is set, OnRefresh
 * runs its own pipeline: clear visible info, filter, sort, optionally move the unbound item to the
 * top, truncate, group, and summarize. DoFilterRows reuses a clone of the filter cache when it
 * still matches. SaveFilterCache stores a clone so later truncation does not change the cached
 * rows.
 */
using DevExpress.Data;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using System;

namespace jalsaRen.Core.GUI.Base.Filtering
{
    internal class SelectTopNGridDataController : GridDataController, ISelectTopNDataController
    {
        private readonly GridViewBase gridView;
        private readonly DataControllerHelper dataControllerHelper;
        private readonly RepositoryItemSearchLookUpEdit relatedGridLookUpEdit;

        /// <summary>
        /// Written by DoFilterTopNRows on each restricted refresh and read at the start of the next
        /// one.
        /// </summary>
        private bool isListSourceAffectedByRestriction;

        public SelectTopNGridDataController(GridViewBase gridView, RepositoryItemSearchLookUpEdit relatedGridLookUpEdit = null)
        {
            if (gridView == null)
                throw new ArgumentNullException("gridView");
            this.gridView = gridView;
            this.relatedGridLookUpEdit = relatedGridLookUpEdit;
            this.dataControllerHelper = new DataControllerHelper(gridView, this);

            ((ISelectTopNDataController)this).SetVisibleListSourceRows(new SelectTopNVisibleListSourceRowCollection(this));
        }


        /// <summary>
        /// When true, both the refresh and filtering overrides fall back to base behaviour.
        /// </summary>
        public bool SuspendRowCountRestriction { get; set; }

        public new VisibleListSourceRowCollection VisibleListSourceRows => base.VisibleListSourceRows;

        #region Override DataController methods

        protected override void DoFilterRows()
        {
            if (gridView.CheckPermissions && SuspendRowCountRestriction == false && IsRowCountRestrictionSet())
            {
                VisibleListSourceRowCollection tempVisibleListSourceRowsFilterCache = ((ISelectTopNDataController)this).GetVisibleListSourceRowsFilterCache();
                
                // In the restricted path, when the filter is bypassed or no filter is set, the
                // method returns without calling base.DoFilterRows.
                if (ByPassFilter)
                {
                    return;
                }
                if (!IsFiltered)
                {
                    return;
                }

                // The cache counts as current only if its filter expression and user filter flag
                // both match the controller's.
                if (tempVisibleListSourceRowsFilterCache != null
                    && tempVisibleListSourceRowsFilterCache.AppliedFilterExpression == FilterExpression
                    && tempVisibleListSourceRowsFilterCache.HasUserFilter == HasUserFilter)
                {
                    // A clone of the cache is reused only if the list source has at least as many
                    // rows as the cache holds; otherwise the cache is cleared and filtering runs
                    // again.
                    if (ListSourceRowCount >= tempVisibleListSourceRowsFilterCache.VisibleRowCount)
                    {
                        ((ISelectTopNDataController)this).SetVisibleListSourceRows((tempVisibleListSourceRowsFilterCache as SelectTopNVisibleListSourceRowCollection).Clone());
                        return;
                    }

                    ClearFilterCache();
                }
                else
                {
                    ClearFilterCache();
                }
            }
            base.DoFilterRows();
        }

        protected override void OnRefresh(bool useRowsKeeper)
        {
            // Any of these conditions skips the restricted pipeline, and the truncation flag is
            // reset.
            if (!gridView.CheckPermissions || SuspendRowCountRestriction || !IsRowCountRestrictionSet())
            {
                isListSourceAffectedByRestriction = false;
                base.OnRefresh(useRowsKeeper);
            }
            else
            {
                DetailEmptyHash.Clear();
                ClearVisibleInfoOnRefresh();

                // If the previous refresh truncated rows, the filter cache is cleared before
                // filtering again.
                if (isListSourceAffectedByRestriction)
                {
                    ClearFilterCache();
                }

                // Calls the base filter directly, bypassing this class's cache-reuse override.
                base.DoFilterRows();

                DoSortRows();

                // Runs only when the related lookup editor's value is the unbound item GUID, and
                // before truncation so the moved row is kept.
                if (relatedGridLookUpEdit != null && ApplicationSettings.UNBOUND_ITEM_GUID.Equals(relatedGridLookUpEdit.OwnerEdit.EditValue))
                {
                    dataControllerHelper.MoveUnboundItemInListSourceToTop();
                }

                // Truncation comes after sorting so the first rows in sort order are the ones
                // kept.
                dataControllerHelper.DoFilterTopNRows(out isListSourceAffectedByRestriction);

                base.DoGroupRows();
                base.CalcSummary();
                DoSortSummary();
            }
        }

        protected override void SaveFilterCache()
        {
            ((ISelectTopNDataController)this).SetVisibleListSourceRowsFilterCache((VisibleListSourceRows as SelectTopNVisibleListSourceRowCollection).Clone());
        }

        #endregion

        private bool IsRowCountRestrictionSet()
        {
            // Any nonzero value counts as set here, while DataControllerHelper treats limits of
            // zero or less as no limit.
            return gridView.PermissionsManager.GetRowCountRestriction(gridView.ViewDefinition.TableName) != 0;
        }

        #region ISelectTopNDataController

        /// <summary>
        /// These explicit interface members expose the protected base members to
        /// DataControllerHelper.
        /// </summary>
        int ISelectTopNDataController.ListSourceRowCount => base.ListSourceRowCount;

        string ISelectTopNDataController.FilterExpression
        {
            get { return base.FilterExpression; }
            set { base.FilterExpression = value; }
        }

        object ISelectTopNDataController.GetValueEx(int controllerRow, string columnName)
        {
            return base.GetValueEx(controllerRow, columnName);
        }

        void ISelectTopNDataController.DoRefresh()
        {
            base.DoRefresh();
        }

        #endregion
    }
}
