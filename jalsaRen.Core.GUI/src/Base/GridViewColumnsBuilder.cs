/*
 * Builds DevExpress grid columns from table column definitions and adds them to a single grid
 * view. Most Create methods go through CreateColumnInGridView, which builds a TypeAwareGridColumn
 * from the definition and a filtering flag and appends it to the view's column collection. Each
 * method then sets that column kind's editor from RepositoryItemBuilder, its position, and its
 * grouping, filtering and sorting options. The isServerMode flag decides between Default or Value
 * settings and DisplayText-based grouping and filtering. SetSummary copies a definition's summary
 * onto the column's footer item and then registers a matching group summary through the view.
 */
namespace jalsaRen.Core.GUI.Base
{
    using System.Drawing;
    using DataImporter;
    using DevExpress.Data;
    using DevExpress.Utils;
    using DevExpress.XtraEditors.Controls;
    using DevExpress.XtraEditors.Repository;
    using DevExpress.XtraGrid;
    using DevExpress.XtraGrid.Columns;
    using DevExpress.XtraGrid.Views.Base;
    using DevExpress.XtraGrid.Views.Grid;
    using DevExpress.XtraGrid.Views.Grid.ViewInfo;
    using GUI.Common.Helpers;
    using Grid;
    using Core.Interfaces;
    using RepositoryItems;
    using System;
    using Xml.TableDefinition;

    /// <summary>
    /// Each instance is bound to the grid control, view and item store given to its constructor,
    /// and every column it creates lands in that one view.
    /// </summary>
    public class GridViewColumnsBuilder
    {
        private readonly GridViewBase gridView;

        private readonly GridControl gridControl;

        /// <summary>
        /// Cached from gridView.Columns at construction, so columns are added to the collection the
        /// view had at that moment.
        /// </summary>
        private readonly GridColumnCollection columns;

        private readonly IUserLicenseLocalItemStore itemStore;

        /// <summary>
        /// When true, grouping uses ColumnGroupInterval.Default and lookup filtering uses Value.
        /// When false, both work on display text, so grouping and filtering follow the formatted
        /// text rather than the raw value.
        /// </summary>
        private readonly bool isServerMode;

        private readonly bool checkPermissions;

        /// <summary>
        /// A null gridControl, gridView or itemStore throws ArgumentNullException before any field
        /// is set; isServerMode defaults to false when omitted.
        /// </summary>
        public GridViewColumnsBuilder(GridControl gridControl, GridViewBase gridView, IUserLicenseLocalItemStore itemStore, bool checkPermissions, bool isServerMode = false)
        {
            if (gridControl == null)
            {
                throw new ArgumentNullException(nameof(gridControl));
            }

            if (gridView == null)
            {
                throw new ArgumentNullException(nameof(gridView));
            }

            if (itemStore == null)
            {
                throw new ArgumentNullException(nameof(itemStore));
            }

            this.gridView = gridView;
            this.gridControl = gridControl;
            this.itemStore = itemStore;
            this.columns = gridView.Columns;
            this.checkPermissions = checkPermissions;
            this.isServerMode = isServerMode;
        }

        /// <summary>
        /// Builds the row-marker column: caption "#", image index 0 centred, placed first, with
        /// fixed width from columnWidth, and it cannot be moved, resized, edited, sorted, filtered,
        /// hidden or searched.
        /// </summary>
        public GridColumn CreatePrimaryColumn(TableColumn columnDefinition, int columnWidth)
        {
            // Passes the view's EnableFiltering flag and the explicit width, whereas most other
            // definition-driven columns pass ActiveFilterEnabled and no width.
            TypeAwareGridColumn column = this.CreateColumnInGridView(columnDefinition, this.gridView.EnableFiltering, columnWidth);

            column.Caption = "#";
            column.ImageAlignment = StringAlignment.Center;
            column.ImageIndex = 0;
            column.VisibleIndex = 0;
            column.ShowButtonMode = ShowButtonModeEnum.ShowOnlyInEditor;
            column.OptionsColumn.ShowCaption = true;
            column.OptionsColumn.AllowMove = false;
            column.OptionsColumn.AllowSize = false;
            column.OptionsColumn.FixedWidth = true;
            column.OptionsColumn.AllowEdit = false;
            column.OptionsColumn.AllowIncrementalSearch = false;
            column.OptionsFilter.AllowAutoFilter = false;
            column.OptionsFilter.AllowFilter = false;
            column.OptionsColumn.AllowSort = DefaultBoolean.False;
            column.OptionsColumn.AllowShowHide = false;
            column.OptionsFilter.ShowBlanksFilterItems = DefaultBoolean.False;

            return column;
        }

        /// <summary>
        /// Unbound Boolean column with a check editor, 32 pixels wide scaled to the current DPI;
        /// the filter works on values, not display text.
        /// </summary>
        public GridColumn CreateCheckboxColumn(TableColumn columnDefinition)
        {
            TypeAwareGridColumn column = this.CreateColumnInGridView(columnDefinition, this.gridView.EnableFiltering);

            column.UnboundType = UnboundColumnType.Boolean;
            column.Width = DevExpressGuiHelper.GetDpiScaledSize(32);
            column.ColumnEdit = RepositoryItemBuilder.CreateRepositoryItemCheckEdit(columnDefinition, this.gridControl);
            column.OptionsColumn.AllowIncrementalSearch = false;
            column.FilterMode = ColumnFilterMode.Value;

            // With no caption the header shows image 0 centred instead of text, and header sorting
            // is turned off.
            if (string.IsNullOrEmpty(columnDefinition.Caption))
            {
                column.ImageIndex = 0;
                column.ImageAlignment = StringAlignment.Center;
                column.OptionsColumn.ShowCaption = false;
                column.OptionsColumn.AllowSort = DefaultBoolean.False;
            }

            return column;
        }

        /// <summary>
        /// A null visibleIndex keeps whatever index the freshly created column already has.
        /// </summary>
        public GridColumn CreateHyperLinkGridColumn(TableColumn columnDefinition, int? visibleIndex = null)
        {
            TableColumn definition = columnDefinition;
            var activeFilterEnabled = this.gridView.ActiveFilterEnabled;
            var column = this.CreateColumnInGridView(definition, activeFilterEnabled);

            column.ColumnEdit = RepositoryItemBuilder.CreateRepositoryItemHyperLinkEdit(this.gridControl);
            column.VisibleIndex = visibleIndex ?? column.VisibleIndex;
            // Editing in the grid cell stays off even for editable definitions; Editable only
            // switches the hyperlink editor to the standard text edit style.
            column.OptionsColumn.AllowEdit = false;
            column.OptionsFilter.AllowAutoFilter = this.gridView.EnableFiltering;
            column.OptionsFilter.AllowFilter = this.gridView.EnableFiltering;

            if (columnDefinition.Editable)
            {
                ((RepositoryItemHyperLinkEdit)column.ColumnEdit).TextEditStyle = TextEditStyles.Standard;
            }

            if (columnDefinition.Summary != null)
            {
                SetSummary(column, columnDefinition.Summary);
            }

            // Outside server mode, grouping is by the shown text, so cells that look the same fall
            // into one group.
            column.GroupInterval = this.isServerMode ? ColumnGroupInterval.Default : ColumnGroupInterval.DisplayText;

            return column;
        }

        /// <summary>
        /// Builds a plain GridColumn through columns.Add() rather than a TypeAwareGridColumn. The
        /// handler is attached to the shared repository item, so it fires for clicks in any cell of
        /// this column.
        /// </summary>
        public GridColumn CreateHyperLinkGridColumn(string caption, string fieldName, int width, string alignment, EventHandler clickEvent)
        {
            var hyperLink = RepositoryItemBuilder.CreateRepositoryItemHyperLinkEdit(this.gridControl);
            hyperLink.Click += clickEvent;
            var column = this.columns.Add();
            column.Caption = caption;
            column.Width = width;
            column.FieldName = fieldName;
            column.ColumnEdit = hyperLink;
            column.OptionsFilter.AllowAutoFilter = this.gridView.EnableFiltering;
            column.OptionsFilter.AllowFilter = this.gridView.EnableFiltering;

            return column;
        }

        /// <summary>
        /// Lookup column whose grid lookup editor is fed from the builder's item store.
        /// </summary>
        internal TypeAwareGridColumn CreateLookUpColumn(TableColumn column, int visibleIndex)
        {
            TypeAwareGridColumn gridColumn = this.CreateColumnInGridView(column, this.gridView.ActiveFilterEnabled);
            gridColumn.VisibleIndex = visibleIndex;
            gridColumn.ColumnEdit = RepositoryItemBuilder.CreateRepositoryItemGridLookUpEdit(column, this.itemStore, this.gridControl);

            // Only workflow-linked lookups get special handling: outside server mode they group
            // and filter by display text, and in server mode by default interval and value.
            if (!string.IsNullOrEmpty(column.WorkflowParentType))
            {
                gridColumn.GroupInterval = this.isServerMode ? ColumnGroupInterval.Default : ColumnGroupInterval.DisplayText;
                gridColumn.FilterMode = this.isServerMode ? ColumnFilterMode.Value : ColumnFilterMode.DisplayText;
            }

            return gridColumn;
        }

        /// <summary>
        /// Groups by calendar date, formats with the definition's Format string, matches
        /// auto-filter input by equality, and uses the Excel-style filter popup.
        /// </summary>
        public GridColumn CreateDateTimeGridColumn(TableColumn column, int visibleIndex)
        {
            TypeAwareGridColumn gridColumn = this.CreateColumnInGridView(column, this.gridView.ActiveFilterEnabled);

            gridColumn.ColumnEdit = RepositoryItemBuilder.CreateRepositoryItemDateEdit(column, this.gridControl);
            gridColumn.GroupInterval = ColumnGroupInterval.Date;
            gridColumn.VisibleIndex = visibleIndex;
            gridColumn.DisplayFormat.FormatType = FormatType.DateTime;
            gridColumn.DisplayFormat.FormatString = column.Format;
            gridColumn.OptionsFilter.AutoFilterCondition = AutoFilterCondition.Equals;
            gridColumn.OptionsFilter.FilterPopupMode = FilterPopupMode.Excel;

            // For time-only columns the auto-filter row applies as the user types instead of
            // waiting for the edit to be committed.
            if (column.Type == ColumnType.Time)
            {
                gridColumn.OptionsFilter.ImmediateUpdateAutoFilter = true;
            }

            return gridColumn;
        }

        /// <summary>
        /// Same setup as the date/time column, except the unbound data type is forced to DateTime
        /// and there is no time-only branch.
        /// </summary>
        public GridColumn CreateDateTimeOffsetGridColumn(TableColumn column, int visibleIndex)
        {
            TypeAwareGridColumn gridColumn = this.CreateColumnInGridView(column, this.gridView.ActiveFilterEnabled);

            gridColumn.UnboundDataType = typeof(DateTime);
            gridColumn.ColumnEdit = RepositoryItemBuilder.CreateRepositoryItemDateEdit(column, this.gridControl);
            gridColumn.GroupInterval = ColumnGroupInterval.Date;
            gridColumn.VisibleIndex = visibleIndex;
            gridColumn.DisplayFormat.FormatType = FormatType.DateTime;
            gridColumn.DisplayFormat.FormatString = column.Format;
            gridColumn.OptionsFilter.AutoFilterCondition = AutoFilterCondition.Equals;
            gridColumn.OptionsFilter.FilterPopupMode = FilterPopupMode.Excel;

            return gridColumn;
        }

        public GridColumn CreateGridColumn(TableColumn column, int visibleIndex)
        {
            TypeAwareGridColumn gridColumn = this.CreateColumnInGridView(column, this.gridView.ActiveFilterEnabled);

            // Text editor built from the definition and item store; its display format is copied
            // onto the column so cell display matches the editor.
            RepositoryItemTextEdit repositoryController = RepositoryItemBuilder.CreateRepositoryItemTextEdit(column, this.itemStore, this.gridControl);

            gridColumn.ColumnEdit = repositoryController;
            gridColumn.DisplayFormat.Assign(repositoryController.DisplayFormat);
            // sortmode.value mahdollistaa muut arvot kuin string ja näin esim. parantaa performanssia suuressa datamäärässä x10 time compared to sortmode.display
            gridColumn.SortMode = ColumnSortMode.Value;
            gridColumn.VisibleIndex = visibleIndex;

            if (column.Summary != null)
            {
                SetSummary(gridColumn, column.Summary);
            }

            // Double columns group by display text outside server mode, so values that differ only
            // beyond the shown precision share a group.
            if (column.Type == ColumnType.Double)
            {
                gridColumn.GroupInterval = this.isServerMode ? ColumnGroupInterval.Default : ColumnGroupInterval.DisplayText;
            }

            return gridColumn;
        }

        /// <summary>
        /// Memo column with text vertically centred and a Custom format type.
        /// </summary>
        public GridColumn CreateMemoBoxGridColumn(TableColumn column, int visibleIndex)
        {
            TypeAwareGridColumn gridColumn = this.CreateColumnInGridView(column, this.gridView.ActiveFilterEnabled);

            gridColumn.ColumnEdit = RepositoryItemBuilder.CreateRepositoryItemMemoEdit(column, this.gridControl);
            gridColumn.VisibleIndex = visibleIndex;
            gridColumn.AppearanceCell.TextOptions.VAlignment = VertAlignment.Center;
            gridColumn.DisplayFormat.FormatType = FormatType.Custom;

            // The definition's format string is applied only when FormatHelper.IsStandard accepts
            // it; otherwise the column has no format string.
            if (FormatHelper.IsStandard(column.Format))
            {
                gridColumn.DisplayFormat.FormatString = column.Format;
            }

            if (column.Summary != null)
            {
                SetSummary(gridColumn, column.Summary);
            }

            gridColumn.GroupInterval = this.isServerMode ? ColumnGroupInterval.Default : ColumnGroupInterval.DisplayText;

            return gridColumn;
        }

        public GridColumn CreateEnumGridColumn(TableColumn column, int visibleIndex)
        {
            // Table must be empty or exactly "EnumValues": a Table of "Customers" throws
            // InvalidOperationException, while null or empty passes.
            if (!string.IsNullOrEmpty(column.Table) && column.Table != "EnumValues")
            {
                throw new InvalidOperationException("Table name should be EnumValues");
            }

            TypeAwareGridColumn gridColumn = this.CreateLookUpColumn(column, visibleIndex);

            // Custom sort mode leaves ordering to the view's CustomColumnSort handling rather than
            // to value or text order.
            gridColumn.SortMode = ColumnSortMode.Custom;

            return gridColumn;
        }

        /// <summary>
        /// Picture column; sorting is turned off.
        /// </summary>
        public GridColumn CreateImageColumn(TableColumn column)
        {
            TypeAwareGridColumn gridColum = this.CreateColumnInGridView(column, this.gridView.ActiveFilterEnabled);

            gridColum.ColumnEdit = RepositoryItemBuilder.CreateRepositoryItemPictureEdit(this.gridControl);
            gridColum.OptionsColumn.AllowSort = DefaultBoolean.False;

            return gridColum;
        }

        public GridColumn CreatePhoneBoxGridColumn(TableColumn columnDefinition)
        {
            // Called with no visible index, so the column keeps the index it was given at
            // creation.
            GridColumn column = this.CreateHyperLinkGridColumn(columnDefinition);
            column.GroupInterval = this.isServerMode ? ColumnGroupInterval.Default : ColumnGroupInterval.DisplayText;
            return column;
        }

        /// <summary>
        /// Uses the itemStore passed in rather than the builder's own store to fill the
        /// multi-select combo; the filter popup is a checked list.
        /// </summary>
        internal GridColumn CreateMultiValuesComboBoxGridColumn(TableColumn columnDefinition, ILocalItemStore itemStore)
        {
            TypeAwareGridColumn column = this.CreateColumnInGridView(columnDefinition, this.gridView.ActiveFilterEnabled);
            column.OptionsFilter.FilterPopupMode = FilterPopupMode.CheckedList;

            RepositoryItemCheckedComboBoxEdit repository = RepositoryItemBuilder.CreateRepositoryItemMultiSelectComboBox(columnDefinition, itemStore, this.gridControl);

            column.ColumnEdit = repository;

            return column;
        }

        /// <summary>
        /// Category combo is fed from the builder's item store; its filter popup is a checked list.
        /// </summary>
        internal GridColumn CreateCategoriesCheckedComboBoxGridColumn(TableColumn columnDefinition)
        {
            TypeAwareGridColumn column = this.CreateColumnInGridView(columnDefinition, this.gridView.ActiveFilterEnabled);
            column.OptionsFilter.FilterPopupMode = FilterPopupMode.CheckedList;

            RepositoryItemCheckedComboBoxEdit repository = RepositoryItemBuilder.CreateRepositoryItemCategoriesComboBox(this.itemStore, this.gridControl);

            column.ColumnEdit = repository;

            return column;
        }

        /// <summary>
        /// Shared construction step: the definition, filtering flag and optional width go to the
        /// TypeAwareGridColumn constructor, and the column is appended to the view's collection
        /// before it is returned.
        /// </summary>
        private TypeAwareGridColumn CreateColumnInGridView(TableColumn tableColumn, bool enableFiltering, int? columnWidth = null)
        {
            var column = new TypeAwareGridColumn(tableColumn, enableFiltering, columnWidth);
            this.columns.Add(column);
            return column;
        }

        /// <summary>
        /// Turns on the footer when the view can show it, maps the definition's summary type onto
        /// the column's footer item, and then adds the same type and format as a group summary.
        /// </summary>
        public void SetSummary(GridColumn column, Summary summary)
        {
            if (this.gridView.CanShowFooterPanel)
            {
                ((GridView)this.gridView).OptionsView.ShowFooter = true;
            }

            GridSummaryItem item = column.SummaryItem;

            switch (summary.SummaryType)
            {
                case SummaryType.Min:
                    item.SummaryType = SummaryItemType.Min;
                    break;
                case SummaryType.Max:
                    item.SummaryType = SummaryItemType.Max;
                    break;
                case SummaryType.Count:
                    item.SummaryType = SummaryItemType.Count;
                    break;
                case SummaryType.Sum:
                    item.SummaryType = SummaryItemType.Sum;
                    break;
                case SummaryType.Average:
                    item.SummaryType = SummaryItemType.Average;
                    break;
                // Database summaries map to None, so the grid itself computes no value for them.
                case SummaryType.Database:
                    item.SummaryType = SummaryItemType.None;
                    break;
                case SummaryType.Custom:
                    item.SummaryType = SummaryItemType.Custom;
                    break;

                // Any summary type not listed here throws NotImplementedException before any
                // format or group summary is set.
                default:
                    throw new NotImplementedException("Unknown SummaryType");
            }

            // When a display format is given, the format string is summary.ToString(), not
            // DisplayFormat itself.
            if (!string.IsNullOrEmpty(summary.DisplayFormat))
            {
                column.SummaryItem.DisplayFormat = summary.ToString();
            }

            // Runs after the switch so the group summary gets the final type and format; with no
            // display format the item keeps its existing one.
            this.gridView.SetGridGroupSummary(column, column.SummaryItem.SummaryType, column.SummaryItem.DisplayFormat);
        }
    }
}
