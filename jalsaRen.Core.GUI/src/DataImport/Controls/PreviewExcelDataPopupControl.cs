/*
 * Popup content that shows, in a read-only grid, the Excel source row behind the record focused in
 * an InvalidDataPageGridView. UpdateContent runs on each popup opening: it loads the row, sizes
 * the columns, sizes and centres the popup form on the editor button, and stores a preferred size.
 * Afterwards, when the horizontal scroll bar is shown or hidden, a deferred UpdatePopupSize adds
 * or removes the bar's height. suppressPopupSizeUpdating keeps that handler quiet until the first
 * UpdateContent finishes and while any later one runs.
 */
namespace jalsaRen.Core.GUI.DataImport.Controls
{
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;
    using DevExpress.Skins;
    using DevExpress.Utils;
    using DevExpress.Utils.Win;
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Controls;
    using DevExpress.XtraEditors.Popup;
    using DevExpress.XtraGrid.Columns;
    using DevExpress.XtraGrid.Scrolling;
    using DevExpress.XtraGrid.Views.Base;
    using DevExpress.XtraGrid.Views.Grid;
    using DevExpress.XtraGrid.Views.Grid.ViewInfo;
    using jalsaRen.Core.DataImporter;
    using jalsaRen.Core.DataImporter.ImportItemResults;
    using jalsaRen.Core.Extensions;
    using jalsaRen.Core.GUI.Common.Helpers;
    using jalsaRen.Core.GUI.Controls;

    internal class PreviewExcelDataPopupControl : PopupContainerControl
    {
        public PreviewExcelDataPopupControl()
        {
            this.InitializeComponent();
            // The grid view's constructor set an unscaled height, so it is scaled here once.
            this.gridView.RowHeight = this.gridView.RowHeight.GetDpiScaledSize();
            this.gridControl.Dock = DockStyle.Fill;
        }

        internal PreviewExcelDataPopupControl(InvalidDataPageGridView invalidDataPageGridView)
            : this()
        {
            this.InvalidDataPageGridView = invalidDataPageGridView;

            // The bar must be one of the grid control's child controls. More than one makes
            // SingleOrDefault throw, and none raises the exception below.
            this.gridViewHorizontalScrollBar = this.gridControl.Controls.OfType<FluentDesignGridView.FluentDesignGridViewScrollInfo.FluentDesignHorizontalScrollBar>().SingleOrDefault();
            if (this.gridViewHorizontalScrollBar == null)
            {
                throw new InvalidOperationException("Grid view horizontal scroll bar could not be obtained.");
            }

            this.gridViewHorizontalScrollBar.VisibleChanged += this.OnHorizontalScrollBarVisibleChanged;
        }

        private const int MIN_COLUMN_WIDTH = 30;

        private CopySingleCellGridControl gridControl;
        private FluentDesignGridView gridView;
        private FluentDesignGridView.FluentDesignGridViewScrollInfo.FluentDesignHorizontalScrollBar gridViewHorizontalScrollBar;
        private DataTable previewGridDataSource;
        private Size preferedSize = Size.Empty;
        /// <summary>
        /// Starts true so scroll bar changes before the first UpdateContent are ignored.
        /// </summary>
        private bool suppressPopupSizeUpdating = true;

        private InvalidDataPageGridView InvalidDataPageGridView { get; }

        internal void UpdateContent(Controls.InvalidDataPageGridView.PreviewExcelDataPopupEditor editor)
        {
            this.suppressPopupSizeUpdating = true;
            try
            {
                this.SetPreviewDataSource();

                foreach (GridColumn gridColumn in this.gridView.Columns)
                {
                    if (gridColumn.FieldName == ExcelDataReader.RowNumberColumnName)
                    {
                        // Fixed width for the row number column: at a scale factor of 1.5, 45 ×
                        // 1.5 = 67.5, and Convert.ToInt32 gives 68.
                        gridColumn.Width = Convert.ToInt32(45 * DpiProvider.Default.DpiScaleFactor);
                    }
                    else
                    {
                        var bestCellWidth = this.gridView.CalcColumnBestWidth(gridColumn);
                        var bestHeaderWidth = this.gridView.GetColumnHeaderBestWidth(gridColumn);
                        // Widest of cell content, header and the 30-pixel floor; e.g. cells 22 and
                        // header 25 give 30.
                        gridColumn.Width = Math.Max(Math.Max(bestCellWidth, bestHeaderWidth), MIN_COLUMN_WIDTH);
                    }
                }

                var popupWindow = (PopupContainerForm)((IPopupControl)editor).PopupWindow;
                var contentSize = this.GetPreferedContentSize();
                // Window size minus this control's size is the popup chrome, added to the content
                // size: content 500×120, window 480×260 and control 470×250 give 510×130.
                var maxSize = new Size(
                    contentSize.Width + popupWindow.Width - this.Width,
                    contentSize.Height + popupWindow.Height - this.Height);

                popupWindow.MaximumSize = maxSize;
                // Minimum and maximum heights match, so only the width can be resized, and it is
                // capped to the parent form's width.
                popupWindow.MinimumSize = new Size(0, maxSize.Height);
                popupWindow.Size = new Size(Math.Min(this.GetParentForm().Size.Width, maxSize.Width), maxSize.Height);

                this.CenterPopupContainerFormOnEditorButton(popupWindow, editor);

                // With the bar visible, its height is taken off, so UpdatePopupSize can add it
                // back only while the bar shows: 130 with a 24-pixel bar stores 106.
                this.preferedSize = this.gridViewHorizontalScrollBar.Visible
                    ? new Size(maxSize.Width, maxSize.Height - this.gridViewHorizontalScrollBar.Height)
                    : maxSize;
            }
            finally
            {
                this.suppressPopupSizeUpdating = false;
            }
        }

        private void UpdatePopupSize()
        {
            /* I couldn't get suppressed scroll bar height from the DO. From experience, I know it's only included when there are horizontal scrollbar suppressed. */
            var popupControl = (Control)(this.Parent as PopupContainerForm) ??
                throw new InvalidOperationException("Could not obtain popup container form");

            var height = this.preferedSize.Height + (this.gridViewHorizontalScrollBar.Visible ? this.gridViewHorizontalScrollBar.Height : 0);
            popupControl.MaximumSize = new Size(popupControl.MaximumSize.Width, height);
            popupControl.MinimumSize = new Size(popupControl.MinimumSize.Width, height);
            popupControl.Height = height;
        }

        private void CenterPopupContainerFormOnEditorButton(PopupContainerForm popupWindow, InvalidDataPageGridView.PreviewExcelDataPopupEditor previewExcelDataPopupEditor)
        {
            Rectangle calculatedPopupFormBounds = previewExcelDataPopupEditor.GetCalculatedPopupFormBounds();
            // editLeft holds the editor's right edge in screen coordinates. posX puts the popup's
            // centre on the button's centre, e.g. right edge 500, button 20 and popup width 400
            // give 500 - 10 - 200 = 290.
            var editLeft = previewExcelDataPopupEditor.PointToScreen(Point.Empty).X + previewExcelDataPopupEditor.Width;
            var editButtonWidth = previewExcelDataPopupEditor.Properties.Buttons[0].Width;
            var posX = editLeft - editButtonWidth / 2 - calculatedPopupFormBounds.Width / 2;
            popupWindow.Location = new Point(posX, calculatedPopupFormBounds.Location.Y);
        }

        private void SetPreviewDataSource()
        {
            // Throws unless the focused row of the parent grid is an
            // ImportProcessFailedResultBase.
            var excelRecord = (this.InvalidDataPageGridView.GetFocusedRow() as ImportProcessFailedResultBase) ?? throw new InvalidOperationException("Unexpected data in parent grid");
            DataRow row = excelRecord.ExcelData;
            // First call only: the empty table takes the source row's schema and becomes the
            // grid's data source, the '#' column is hidden, and the row number column is moved to
            // the front.
            if (this.previewGridDataSource == null)
            {
                this.previewGridDataSource = row.Table.Clone();
                this.gridControl.DataSource = this.previewGridDataSource;
                var column = this.gridView.Columns.FirstOrDefault(x => x.CustomizationSearchCaption == "#");
                if (column != null)
                {
                    column.Visible = false;
                }

                this.gridView.Columns[ExcelDataReader.RowNumberColumnName].VisibleIndex = 0;
            }

            // Skipped when the single loaded row already has the same row number as the new one.
            if (!this.previewGridDataSource.IsEmpty() && object.Equals(row[ExcelDataReader.RowNumberColumnName], this.previewGridDataSource.Rows[0][ExcelDataReader.RowNumberColumnName]))
            {
                return;
            }

            this.gridControl.BeginUpdate();
            try
            {
                // The table is emptied before each import, so it holds at most one row.
                if (!this.previewGridDataSource.Rows.IsEmpty())
                {
                    this.previewGridDataSource.Clear();
                }

                this.previewGridDataSource.ImportRow(row);
            }
            finally
            {
                this.gridControl.EndUpdate();
            }
        }

        private Size GetPreferedContentSize()
        {
            var parentFormSize = this.GetParentForm().Size;
            var viewinfo = this.gridView.GetViewInfo() as GridViewInfo;
            var width = viewinfo.ViewRects.ColumnTotalWidth + viewinfo.ViewRects.IndicatorWidth;
            // Height is the view height computed for the parent form's bounds, capped at that
            // form's height.
            var viewInfoHeight = viewinfo.CalcRealViewHeight(new Rectangle(new Point(0, 0), parentFormSize), true);
            var height = Math.Min(viewInfoHeight, parentFormSize.Height);
            return new Size(width, height);
        }

        private Control GetParentForm()
        {
            Control parent = this.OwnerEdit;
            // Walks up from the owning editor to the first Form; the editor must sit inside a
            // Form.
            while (!(parent is Form))
            {
                parent = parent.Parent;
            }

            return parent;
        }

        private void OnHorizontalScrollBarVisibleChanged(object sender, System.EventArgs e)
        {
            // Ignored until the first UpdateContent completes and while one is running, since
            // UpdateContent sets the size itself.
            if (this.suppressPopupSizeUpdating)
            {
                return;
            }

            /* HScrollBar gets hidden after resizing is done - to avoid duplicate resizing popup */
            this.BeginInvoke((MethodInvoker)(() => this.UpdatePopupSize()));
        }

        /// <summary>
        /// Designer setup: the grid is read-only with sorting, filtering, column moving and menus
        /// off. ColumnAutoWidth is off so the widths set by UpdateContent stay as set.
        /// </summary>
        private void InitializeComponent()
        {
            this.gridControl = new CopySingleCellGridControl();
            this.gridView = new FluentDesignGridView();
            ((ISupportInitialize)this.gridControl).BeginInit();
            ((ISupportInitialize)this.gridView).BeginInit();
            ((ISupportInitialize)this).BeginInit();
            this.SuspendLayout();
            // 
            // gridControl
            // 
            this.gridControl.Location = new Point(0, 3);
            this.gridControl.MainView = this.gridView;
            this.gridControl.Name = "gridControl";
            this.gridControl.Size = new Size(465, 251);
            this.gridControl.TabIndex = 0;
            this.gridControl.ViewCollection.AddRange(new BaseView[] { this.gridView });
            // 
            // gridView
            // 
            this.gridView.ActiveFilterEnabled = false;
            this.gridView.BorderStyle = BorderStyles.NoBorder;
            this.gridView.GridControl = this.gridControl;
            this.gridView.Name = "gridView";
            this.gridView.OptionsBehavior.AllowAddRows = DefaultBoolean.False;
            this.gridView.OptionsBehavior.AllowDeleteRows = DefaultBoolean.False;
            this.gridView.OptionsBehavior.Editable = false;
            this.gridView.OptionsCustomization.AllowColumnMoving = false;
            this.gridView.OptionsCustomization.AllowFilter = false;
            this.gridView.OptionsCustomization.AllowQuickHideColumns = false;
            this.gridView.OptionsCustomization.AllowSort = false;
            this.gridView.OptionsFilter.AllowColumnMRUFilterList = false;
            this.gridView.OptionsFilter.AllowFilterEditor = false;
            this.gridView.OptionsFilter.AllowFilterIncrementalSearch = false;
            this.gridView.OptionsFilter.AllowMRUFilterList = false;
            this.gridView.OptionsFilter.AllowMultiSelectInCheckedFilterPopup = false;
            this.gridView.OptionsFilter.ShowCustomFunctions = DefaultBoolean.False;
            this.gridView.OptionsMenu.EnableColumnMenu = false;
            this.gridView.OptionsMenu.EnableFooterMenu = false;
            this.gridView.OptionsMenu.EnableGroupPanelMenu = false;
            this.gridView.OptionsView.ColumnAutoWidth = false;
            this.gridView.OptionsView.ColumnHeaderAutoHeight = DefaultBoolean.False;
            this.gridView.OptionsView.ShowGroupPanel = false;
            this.gridView.OptionsView.ShowIndicator = false;
            // 
            // PreviewExcelDataPopupControl
            // 
            this.Controls.Add(this.gridControl);
            ((ISupportInitialize)this.gridControl).EndInit();
            ((ISupportInitialize)this.gridView).EndInit();
            ((ISupportInitialize)this).EndInit();
            this.ResumeLayout(false);
        }
    }
}
