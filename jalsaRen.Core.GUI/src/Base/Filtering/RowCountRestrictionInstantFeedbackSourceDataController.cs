/*
 * Async server-mode data controller for instant feedback sources that caps the row count it
 * reports at the table's permitted limit. CreateHelper chooses one of two nested helpers depending
 * on whether a list source exists. Both helpers override Count and pass the base count through
 * GetRowsCountWithRowCountRestrictionApplied. That method also records in
 * IsRowCountRestrictionActive whether the cap cut rows off. Filter values for Guid columns are
 * converted before criteria are built.
 */
using DevExpress.Data;
using DevExpress.Data.Filtering;
using DevExpress.Data.Helpers;
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;
using System;

namespace jalsaRen.Core.GUI.Base.Filtering
{
    internal class RowCountRestrictionInstantFeedbackSourceDataController : AsyncServerModeDataController
    {
        private readonly GridViewBase gridView;

        public RowCountRestrictionInstantFeedbackSourceDataController(GridViewBase gridView)
        {
            if (gridView == null)
                throw new ArgumentNullException("gridView");
            this.gridView = gridView;
        }

        /// <summary>
        /// Updated only when permissions are checked and a positive limit exists; in other cases it
        /// keeps its previous value.
        /// </summary>
        internal bool IsRowCountRestrictionActive { get; private set; }

        private int GetRowsCountWithRowCountRestrictionApplied(int rowsCount)
        {
            if (gridView.CheckPermissions)
            {
                int rowCountRestriction = gridView.PermissionsManager.GetRowCountRestriction(gridView.ViewDefinition.TableName);
                if (rowCountRestriction > 0)
                {
                    // Example: a limit of 500 with 1200 rows sets the flag to true and reports
                    // 500; with 300 rows the flag is false and 300 is reported.
                    IsRowCountRestrictionActive = rowsCount > rowCountRestriction;
                    return Math.Min(rowCountRestriction, rowsCount);
                }
            }
            return rowsCount;
        }

        #region Override controller methods

        protected sealed override BaseDataControllerHelper CreateHelper()
        {
            // Without a list source the plain base helper variant is used; otherwise the
            // list-based variant is used. Both apply the same cap.
            if (base.ListSource == null)
                return new RowCountRestrictionBaseDataControllerHelper(this);
            else
                return new RowCountRestrictionListDataControllerHelper(this);
        }

        public override CriteriaOperator CalcColumnFilterCriteriaByValue(string fieldName, object columnValue, bool equal, bool roundDateTime, IFormatProvider provider)
        {
            DataColumnInfo columnInfo = Columns[fieldName];
            // A value whose type differs from a Guid column's type is converted first; if
            // conversion fails, null is returned and no criteria is produced for that value.
            if (columnInfo.Type == typeof(Guid) && columnValue != null && columnValue.GetType() != columnInfo.Type)
            {
                if (FilterHelperBase.TryCorrectFilterValueType(columnInfo.Type, columnValue, provider, ref columnValue) == false)
                {
                    return null;
                }
            }
            return base.CalcColumnFilterCriteriaByValue(fieldName, columnValue, equal, roundDateTime, provider);
        }

        #endregion

        #region Controller helpers

        private class RowCountRestrictionBaseDataControllerHelper : BaseDataControllerHelper
        {
            private readonly RowCountRestrictionInstantFeedbackSourceDataController controller;

            public RowCountRestrictionBaseDataControllerHelper(RowCountRestrictionInstantFeedbackSourceDataController controller)
            : base(controller)
            {
                this.controller = controller;
            }

            public override int Count
            {
                get
                {
                    // Every Count read goes through the cap, which also refreshes
                    // IsRowCountRestrictionActive.
                    return controller.GetRowsCountWithRowCountRestrictionApplied(base.Count);
                }
            }
        }

        private class RowCountRestrictionListDataControllerHelper : ListDataControllerHelper
        {
            private readonly RowCountRestrictionInstantFeedbackSourceDataController controller;

            public RowCountRestrictionListDataControllerHelper(RowCountRestrictionInstantFeedbackSourceDataController controller)
            : base(controller)
            {
                this.controller = controller;
            }

            public override int Count
            {
                get
                {
                    return controller.GetRowsCountWithRowCountRestrictionApplied(base.Count);
                }
            }
        }

        #endregion
    }
}
