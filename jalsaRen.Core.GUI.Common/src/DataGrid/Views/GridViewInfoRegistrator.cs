/*
 * Registers the jalsaRenGridView view type with DevExpress: it creates the application's GridView
 * and GridHandler, and picks a view info class by licence at the moment the view info is created.
 * Both view info classes resize the group panel's column headers to a fixed, DPI-scaled height in
 * the Modern visual style. The height is cached and recomputed after a skin change. The restricted
 * variant also checks the licence again for each row before it computes conditional formatting
 * rules.
 */
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Drawing;
using DevExpress.XtraGrid.Registrator;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Base.Handler;
using DevExpress.XtraGrid.Views.Base.ViewInfo;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using jalsaRen.Core.Enums;
using jalsaRen.Core.GUI.Common.Helpers;
using jalsaRen.Core.Licence.Enumerations;
using jalsaRen.Core.Licence;
using System.Drawing;
using System.Linq;
using System;

namespace jalsaRen.Core.GUI.Common.DataGrid.Views
{
    /// <summary>
    /// Registers jalsaRenGridView. The view info is chosen from the licence when the view is
    /// created.
    /// </summary>
    public class GridViewInfoRegistrator : GridInfoRegistrator
    {
        public override string ViewName => "jalsaRenGridView";
        /// <summary>
        /// Both casts resolve to this application's GridControl and GridView, so a plain DevExpress
        /// grid or view is passed on as null.
        /// </summary>
        public override BaseView CreateView(DevExpress.XtraGrid.GridControl grid) => new GridView(grid as GridControl);
        public override BaseViewHandler CreateHandler(BaseView view) => new GridHandler(view as GridView);
        public override BaseViewInfo CreateViewInfo(BaseView view)
        {
            // The licence is read once here. A licence loaded later affects only view infos
            // created after it.
            if (UserLicenseLocalHelper.Instance.IsFunctionalityRestrictedByLoadedLicense(Functionality.GridConditionalFormating))
            {
                return new RestrictedFormatRulesGridViewInfo((GridView)view);
            }

            return new CompactGroupPanelGridViewInfo((GridView)view);
        }

        private class RestrictedFormatRulesGridViewInfo : CompactGroupPanelGridViewInfo
        {
            public RestrictedFormatRulesGridViewInfo(GridView gridView)
                : base(gridView) { }

            protected override bool CalcRulesCore(int rowHandle, IRowConditionFormatProvider provider)
            {
                // Checked again for every row, so rule calculation follows the licence loaded at
                // that moment.
                if (UserLicenseLocalHelper.Instance.IsFunctionalityRestrictedByLoadedLicense(Functionality.GridConditionalFormating))
                {
                    return false;
                }

                return base.CalcRulesCore(rowHandle, provider);
            }
        }

        private class CompactGroupPanelGridViewInfo : GridViewInfo
        {
            /// <summary>
            /// Null means not computed yet; -1 means the Classic style, where headers keep their
            /// base size.
            /// </summary>
            private int? columnHeaderHeight;

            public CompactGroupPanelGridViewInfo(GridView gridView)
                : base(gridView)
            {
                // A skin change clears the cached height and invalidates the group panel, so the
                // next layout computes the height again.
                gridView.VisualStyleChanged += (sender, e) =>
                {
                    columnHeaderHeight = null;
                    gridView.InvalidateGroupPanel();
                };
            }

            protected override GroupPanelRow CalcGroupPanelRowDrawInfo(Rectangle bounds, bool showCaption, bool lineStyle)
            {
                var result = base.CalcGroupPanelRowDrawInfo(bounds, showCaption, lineStyle);
                // The height is worked out once and reused until the cache is cleared.
                var height = columnHeaderHeight ?? GetColumnHeaderHeight();
                columnHeaderHeight = height;             

                // A Classic height of -1 or an empty panel keeps the base layout unchanged.
                if (height > 0 && result.ColumnsInfo.Any())
                {
                    foreach (GridColumnInfoArgs item in result.ColumnsInfo)
                    {
                        // Only the height changes; the painter then recomputes each header's inner
                        // bounds.
                        item.Bounds = new Rectangle(item.Bounds.X, item.Bounds.Y, item.Bounds.Width, height);
                        Painter.ElementsPainter.Column.CalcObjectBounds(item);
                    }
                    var firstColumn = result.ColumnsInfo.First();
                    var lastColumn = result.ColumnsInfo.Last();

                    // The panel height becomes the last header's bottom plus the first header's
                    // top offset. Example: first Y 4, last Y 40, height 32 gives 40 + 32 + 4 = 76.
                    result.Bounds = new Rectangle(
                        result.Bounds.X,
                        result.Bounds.Y,
                        result.Bounds.Width, lastColumn.Bounds.Y + lastColumn.Bounds.Height + firstColumn.Bounds.Y
                    );
                }

                return result;
            }

            private int GetColumnHeaderHeight()
            {         
                switch (ApplicationSettings.ApplicationVisualStyle)
                {
                    case ApplicationVisualStyle.Classic:
                        return -1;
                    case ApplicationVisualStyle.Modern:
                        return DevExpressGuiHelper.GetDpiScaledSize(32);
                    default:
                        // Any visual style other than Classic and Modern throws
                        // InvalidOperationException during group panel layout.
                        throw new InvalidOperationException();
                }
            }
        }  
    }
}
