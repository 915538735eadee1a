/*
 * Grid column configured from a TableColumn definition. Caption, field name, DPI-scaled widths,
 * fixed side, filter and column options, and cell alignment are copied from the definition when
 * the column is constructed. The stored definition also supplies the column type whenever the
 * bound data reports only object. When the layout is reset, sort mode, filter mode and group
 * interval are carried across the reset, and the width is kept for the column that matches the
 * view's primaryColumn.
 */
using System;
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using jalsaRen.Core.GUI.Base;
using jalsaRen.Core.GUI.Common.Helpers;
using jalsaRen.Core.Xml.TableDefinition;

namespace jalsaRen.Core.GUI.Grid
{
    public class TypeAwareGridColumn : GridColumn
    {
        private readonly TableColumn columnDefinition;

        /// <summary>
        /// Initializes a new instance of the <see cref="TypeAwareGridColumn" /> class.
        /// </summary>
        /// <param name="columnDefinition">The column definition.</param>
        /// <param name="enableFiltering">Determines if filtering is enabled.</param>
        /// <param name="columnWidth">Columns width.</param>
        /// <exception cref="System.ArgumentNullException">columnDefinition - argument is null</exception>
        public TypeAwareGridColumn(TableColumn columnDefinition, bool enableFiltering = true, int? columnWidth = null)
        {
            if (columnDefinition == null)
            {
                throw new ArgumentNullException("columnDefinition");
            }

            this.columnDefinition = columnDefinition;
            this.SetCommonColumnProperties(columnDefinition, enableFiltering, columnWidth);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TypeAwareGridColumn"/> class.
        /// </summary>
        /// <param name="columnDefinition">The column definition.</param>
        /// <exception cref="System.ArgumentNullException">columnDefinition - argument is null</exception>
        public TypeAwareGridColumn(TableColumn columnDefinition)
        {
            if (columnDefinition == null)
            {
                throw new ArgumentNullException("columnDefinition");
            }

            this.columnDefinition = columnDefinition;
            // Same setup as the other constructor, with filtering on and the definition's own
            // width.
            this.SetCommonColumnProperties(columnDefinition);
        }

        public override Type ColumnType
        {
            get
            {
                // The base type wins unless it is object. For example, a column whose data reports
                // object takes its type from the definition's DataType instead.
                Type columnType = base.ColumnType;
                if (columnType != typeof(object))
                {
                    return columnType;
                }

                return this.columnDefinition.DataType;
            }
        }

        /// <summary>
        /// Called when the the serialization properties are reset via the ResetLayout method.
        /// </summary>
        /// <param name="options">The options.</param>
        protected override void OnResetSerializationProperties(OptionsLayoutBase options)
        {
            // Serialization removes these settings for some reason :(

            DevExpress.XtraGrid.ColumnSortMode sortMode = this.SortMode;
            DevExpress.XtraGrid.ColumnFilterMode filterMode = this.FilterMode;
            DevExpress.XtraGrid.ColumnGroupInterval columnGroupInterval = this.GroupInterval;

            GridViewBase gridViewBase = this.View as GridViewBase;
            // isPrimaryColumn is true when the view is not a GridViewBase or the field differs
            // from primaryColumn; the width is then recorded as 0 and not restored. Only the
            // column whose FieldName equals primaryColumn keeps its current width.
            bool isPrimaryColumn = gridViewBase == null || this.FieldName != gridViewBase.primaryColumn;
            int width = isPrimaryColumn ? 0 : this.Width;

            // The three values read above are written back after the base reset so that it does
            // not change them.
            base.OnResetSerializationProperties(options);
            this.SortMode = sortMode;
            this.FilterMode = filterMode;
            this.GroupInterval = columnGroupInterval;

            // Fix for bug https://support.devexpress.com/UnauthenticatedURLandId/ViewIssueDirectLink/?SubscriptionID=Q161484&IssueID=Q369497&IsFromTracking=true
            if (!isPrimaryColumn)
            {
                this.Width = width;
            }
        }

        private void SetCommonColumnProperties(TableColumn columnDefinition, bool enableFiltering = true, int? columnWidth = null)
        {
            this.Caption = columnDefinition.Caption;
            this.FieldName = columnDefinition.ColumnName;
            this.Name = columnDefinition.ColumnName;
            // An explicit columnWidth overrides the definition's Width; the chosen width and
            // MinimumWidth are both passed through DPI scaling.
            this.Width = DevExpressGuiHelper.GetDpiScaledSize(columnWidth ?? columnDefinition.Width);
            this.MinWidth = DevExpressGuiHelper.GetDpiScaledSize(columnDefinition.MinimumWidth);
            // Fixed must be a FixedStyle name in matching case, otherwise Enum.Parse throws
            // ArgumentException and construction fails; the same holds for HorizAlignment parsed
            // into HorzAlignment below.
            this.Fixed = (FixedStyle)Enum.Parse(typeof(FixedStyle), columnDefinition.Fixed);

            // Options filter settings
            this.OptionsFilter.AllowAutoFilter = enableFiltering;
            this.OptionsFilter.AllowFilter = enableFiltering;
            // Filtering follows enableFiltering, but the user cannot change the filter mode, and
            // input in the auto-filter row matches with Contains.
            this.OptionsFilter.AllowFilterModeChanging = DefaultBoolean.False;
            this.OptionsFilter.AutoFilterCondition = AutoFilterCondition.Contains;
            this.OptionsFilter.FilterPopupMode = FilterPopupMode.List;

            // Options column settings
            this.OptionsColumn.AllowEdit = columnDefinition.Editable;
            // Boolean flags map to DefaultBoolean.True or False, never Default, so the
            // definition's value is always set explicitly rather than inherited from the view.
            this.OptionsColumn.AllowMerge = columnDefinition.AllowMerge ? DefaultBoolean.True : DefaultBoolean.False;
            this.OptionsColumn.AllowMove = columnDefinition.AllowMove;
            this.OptionsColumn.AllowShowHide = columnDefinition.AllowShowHide;
            this.OptionsColumn.AllowSize = columnDefinition.AllowSize;
            this.OptionsColumn.ShowInCustomizationForm = columnDefinition.ShowInCustomizationForm;
            this.OptionsColumn.AllowGroup = columnDefinition.AllowGroup ? DefaultBoolean.True : DefaultBoolean.False;
            this.OptionsColumn.AllowSort = columnDefinition.AllowSort ? DefaultBoolean.True : DefaultBoolean.False;

            // Options settings
            this.AppearanceCell.TextOptions.HAlignment = (HorzAlignment)Enum.Parse(typeof(HorzAlignment), columnDefinition.HorizAlignment);
        }
    }
}
