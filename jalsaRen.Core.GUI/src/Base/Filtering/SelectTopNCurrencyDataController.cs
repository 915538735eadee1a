/*
 * A currency data controller that takes over filtering and refresh when its grid view checks
 * permissions, the restriction is not suspended, and the permissions manager reports a non-zero
 * row count restriction for the view's table. In that case, OnRefresh runs its own pipeline:
 * filter, sort, DataControllerHelper.DoFilterTopNRows, group, summary and summary sort. The filter
 * cache is reused through clones of SelectTopNVisibleListSourceRowCollection. When any of those
 * conditions fails, the base behaviour applies. The explicit ISelectTopNDataController members
 * give the helper access to protected members of the controller.
 */
using System;

using DevExpress.Data;
using DevExpress.Data.Filtering;

namespace jalsaRen.Core.GUI.Base.Filtering
{
    /// <summary>
    /// Extends CurrencyDataController with row count restriction support
    /// </summary>
    public class SelectTopNCurrencyDataController : CurrencyDataController, ISelectTopNDataController
    {
        private readonly GridViewBase gridView;
        private readonly DataControllerHelper dataControllerHelper;
        /// <summary>
        /// Set through the out parameter of DoFilterTopNRows. When it is true at the next
        /// restricted refresh, the filter cache is cleared before filtering.
        /// </summary>
        private bool isListSourceAffectedByRestriction;

        public SelectTopNCurrencyDataController(GridViewBase gridView)
        {
            if (gridView == null)
            {
                throw new ArgumentNullException(nameof(gridView));
            }

            this.gridView = gridView;
            this.dataControllerHelper = new DataControllerHelper(gridView, this);
            // Replacing the collection in the constructor is what lets the casts to
            // SelectTopNVisibleListSourceRowCollection in DoFilterRows and SaveFilterCache
            // succeed.
            this.SetVisibleListSourceRows(new SelectTopNVisibleListSourceRowCollection(this));
        }

        /// <summary>
        /// When set to true, GridView will not get data according to row count restrictions in the Global Settings
        /// </summary> 
        public bool SuspendRowCountRestriction { get; set; }

        public VisibleListSourceRowCollection VisibleListSourceRows => base.VisibleListSourceRows;

        protected override void DoFilterRows()
        {
            // The cache handling below applies only while the row count restriction is active;
            // otherwise only the base filtering runs.
            if (gridView.CheckPermissions && ! SuspendRowCountRestriction && this.IsRowCountRestrictionSet())
            {
                VisibleListSourceRowCollection cache = GetVisibleListSourceRowsFilterCache();

                if (ByPassFilter)
                {
                    // When ByPassFilter is set or no filter is active, the method returns without
                    // the base filtering pass.
                    return;
                }

                if (!IsFiltered)
                {
                    return;
                }

                // The cache counts only when both the filter expression and the HasUserFilter flag
                // match the current ones.
                bool cacheValid = cache != null && cache.AppliedFilterExpression == FilterExpression && cache.HasUserFilter == HasUserFilter;
                if (cacheValid)
                {
                    // For example, a cache holding 100 visible rows is reused while the list
                    // source has 100 or more rows. With 80 rows the cache is cleared and the rows
                    // are filtered again.
                    if (ListSourceRowCount >= cache.VisibleRowCount)
                    {
                        // A clone is installed so that the cached collection itself stays
                        // unchanged for later reuse.
                        this.SetVisibleListSourceRows(((SelectTopNVisibleListSourceRowCollection)cache).Clone());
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
            if (!gridView.CheckPermissions || SuspendRowCountRestriction || !IsRowCountRestrictionSet())
            {
                // The flag is reset so that a later restricted refresh does not clear the cache
                // because of an earlier run.
                isListSourceAffectedByRestriction = false;

                base.OnRefresh(useRowsKeeper);
                return;
            }

            DetailEmptyHash.Clear();
            ClearVisibleInfoOnRefresh();
            if (isListSourceAffectedByRestriction)
            {
                // clear cached row count restriction read of ISelectTopNDataController
                ClearFilterCache();
            }

            // The top-N step runs after filtering and sorting and before grouping and summaries,
            // so the later steps work on the rows it leaves.
            DoFilterRows();
            DoSortRows();
            dataControllerHelper.DoFilterTopNRows(out isListSourceAffectedByRestriction);
            base.DoGroupRows();
            CalcSummary();
            DoSortSummary();
        }

        protected override void SaveFilterCache()
        {
            // A clone is stored so that later changes to the visible rows do not alter the cache.
            this.SetVisibleListSourceRowsFilterCache(((SelectTopNVisibleListSourceRowCollection)VisibleListSourceRows).Clone());
        }

        private bool IsRowCountRestrictionSet()
        {
            // A restriction of zero means that the table is not restricted.
            return gridView.PermissionsManager.GetRowCountRestriction(gridView.ViewDefinition.TableName) != 0;
        }

        /// <summary>
        /// These explicit interface members forward to protected members of the base controller.
        /// </summary>
        int ISelectTopNDataController.ListSourceRowCount => ListSourceRowCount;

        string ISelectTopNDataController.FilterExpression
        {
            get => FilterExpression;
            set => FilterExpression = value;
        }

        object ISelectTopNDataController.GetValueEx(int controllerRow, string columnName)
        {
            return GetValueEx(controllerRow, columnName);
        }

        void ISelectTopNDataController.DoRefresh()
        {
            DoRefresh();
        }
    }
}
