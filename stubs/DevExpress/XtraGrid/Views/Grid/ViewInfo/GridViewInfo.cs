// Stand-in for DevExpress XtraGrid view infos and hit infos (not the real library): plain WinForms written from what this project calls.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Drawing;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Base.ViewInfo;

namespace DevExpress.XtraGrid.Views.Grid.ViewInfo
{
    public enum GridHitTest { None, Column, ColumnEdge, ColumnFilterButton, ColumnPanel, ColumnButton, RowCell, RowIndicator, Row, RowEdge, RowGroupButton, GroupPanel, GroupPanelColumn, EmptyRow, FilterPanel, Footer, RowFooter, VScrollBar, HScrollBar, MasterTabPageHeader, RowPreview, RowDetail, FixedLeftDiv, FixedRightDiv, CustomizationForm }

    public class GridHitInfo : BaseHitInfo
    {
        public GridHitTest HitTest { get; set; }
        public int RowHandle { get; set; } = GridControl.InvalidRowHandle;
        public GridColumn Column { get; set; }
        public bool InRow => RowHandle >= 0 && (HitTest == GridHitTest.RowCell || HitTest == GridHitTest.Row || HitTest == GridHitTest.RowIndicator);
        public bool InRowCell => HitTest == GridHitTest.RowCell;
        public bool InDataRow => InRow && RowHandle >= 0;
        /// <summary>
        /// Always false in this stub, which has no group rows; in DevExpress it is true when the
        /// point falls on a group row.
        /// </summary>
        public bool InGroupRow => false;
        public bool InColumn => HitTest == GridHitTest.Column || HitTest == GridHitTest.ColumnFilterButton || HitTest == GridHitTest.ColumnEdge;
        public bool InGroupPanel => HitTest == GridHitTest.GroupPanel || HitTest == GridHitTest.GroupPanelColumn;
        public bool IsValid => HitTest != GridHitTest.None;
    }

    public class GridCellInfo
    {
        public GridCellInfo(GridColumnInfoArgs column, GridDataRowInfo row, Rectangle bounds) { ColumnInfo = column; RowInfo = row; Bounds = bounds; }
        public GridColumnInfoArgs ColumnInfo { get; }
        public GridDataRowInfo RowInfo { get; }
        public GridColumn Column => ColumnInfo?.Column;
        public int RowHandle => RowInfo?.RowHandle ?? GridControl.InvalidRowHandle;
        public Rectangle Bounds { get; set; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public object ViewInfo { get; set; }
        public DevExpress.XtraEditors.Repository.RepositoryItem Editor => Column?.ColumnEdit;
        public object CellValue { get; set; }
        /// <summary>
        /// Always false here, and MergedCell is always null; in DevExpress these report a merged
        /// cell when cell merging is on.
        /// </summary>
        public bool IsMerged => false;
        public GridMergedCellInfo MergedCell => null;
    }

    public class GridRowInfo
    {
        public int RowHandle { get; set; }
        public Rectangle Bounds { get; set; }
        public Rectangle DataBounds { get; set; }
        public bool IsDataRow => RowHandle >= 0;
    }
    public class GridDataRowInfo : GridRowInfo
    {
        public GridCellInfoCollection Cells { get; } = new GridCellInfoCollection();
    }
    public class GridMergedCellInfo
    {
        public GridCellInfoCollection MergedCells { get; } = new GridCellInfoCollection();
        public GridCellInfo FirstCell => MergedCells.FirstOrDefault();
    }
    public class GridCellInfoCollection : List<GridCellInfo>
    {
        public GridCellInfo this[GridColumn column] => this.FirstOrDefault(c => c.Column == column);
    }
    public class GridRowInfoCollection : List<GridRowInfo>
    {
        public GridRowInfo FindRow(int rowHandle) => this.FirstOrDefault(r => r.RowHandle == rowHandle);
        public GridRowInfo GetInfoByHandle(int rowHandle) => FindRow(rowHandle);
    }
    public class GridColumnsInfo : List<GridColumnInfoArgs>
    {
        public GridColumnInfoArgs this[GridColumn column] => this.FirstOrDefault(c => c.Column == column);
    }

    public class GroupPanelRow
    {
        public Rectangle Bounds { get; set; }
        public List<GridColumnInfoArgs> ColumnsInfo { get; } = new List<GridColumnInfoArgs>();
    }

    public class GridViewRects
    {
        public Rectangle Bounds { get; set; }
        public Rectangle Client { get; set; }
        public Rectangle Rows { get; set; }
        public Rectangle ColumnPanel { get; set; }
        public Rectangle GroupPanel { get; set; }
        public Rectangle IndicatorBounds { get; set; }
        public Rectangle Footer { get; set; }
        public Rectangle FilterPanel { get; set; }
        public int ColumnTotalWidth { get; set; }
        public int ColumnPanelWidth => ColumnPanel.Width;
        public int IndicatorWidth => IndicatorBounds.Width;
    }

    /// <summary>What the view shows now: rows, cells and column headers with their bounds, read from the DataGridView.</summary>
    public class GridViewInfo : BaseViewInfo
    {
        public GridViewInfo(GridView gridView) : base(gridView) { }
        public new GridView View => (GridView)base.View;
        public GridViewRects ViewRects
        {
            get
            {
                var dgv = View.GridControl?.Grid;
                var r = new GridViewRects();
                if (dgv == null) return r;
                r.Bounds = r.Client = dgv.ClientRectangle;
                r.ColumnPanel = new Rectangle(0, 0, dgv.ClientSize.Width, dgv.ColumnHeadersVisible ? dgv.ColumnHeadersHeight : 0);
                r.Rows = new Rectangle(0, r.ColumnPanel.Bottom, dgv.ClientSize.Width, dgv.ClientSize.Height - r.ColumnPanel.Bottom);
                r.IndicatorBounds = new Rectangle(0, 0, dgv.RowHeadersVisible ? dgv.RowHeadersWidth : 0, dgv.ClientSize.Height);
                r.ColumnTotalWidth = dgv.Columns.GetColumnsWidth(DataGridViewElementStates.Visible);
                return r;
            }
        }
        /// <summary>
        /// Rebuilt from the DataGridView's displayed rows on every read, with each cell's value
        /// fetched through GetRowCellValue, unlike DevExpress, where it holds the rows that Calc
        /// last laid out.
        /// </summary>
        public GridRowInfoCollection RowsInfo
        {
            get
            {
                var list = new GridRowInfoCollection();
                var dgv = View.GridControl?.Grid;
                if (dgv == null) return list;
                var cols = ColumnsInfo;
                foreach (DataGridViewRow row in dgv.Rows)
                {
                    if (!row.Displayed) continue;
                    var b = dgv.GetRowDisplayRectangle(row.Index, true);
                    var ri = new GridDataRowInfo { RowHandle = row.Index, Bounds = b, DataBounds = b };
                    foreach (var c in cols) ri.Cells.Add(new GridCellInfo(c, ri, dgv.GetCellDisplayRectangle(c.Column.GridCol.Index, row.Index, true)) { CellValue = View.GetRowCellValue(row.Index, c.Column) });
                    list.Add(ri);
                }
                return list;
            }
        }
        public GridColumnsInfo ColumnsInfo
        {
            get
            {
                var list = new GridColumnsInfo();
                var dgv = View.GridControl?.Grid;
                if (dgv == null) return list;
                foreach (var c in View.VisibleColumns)
                    if (c.GridCol != null && c.GridCol.DataGridView == dgv)
                        list.Add(new GridColumnInfoArgs(null) { Column = c, Bounds = dgv.GetCellDisplayRectangle(c.GridCol.Index, -1, true), Caption = c.GetCaption() });
                return list;
            }
        }
        public GridCellInfo GetGridCellInfo(int rowHandle, GridColumn column) => (RowsInfo.FindRow(rowHandle) as GridDataRowInfo)?.Cells.FirstOrDefault(c => c.Column == column);
        public GridCellInfo GetGridCellInfo(GridHitInfo hi) => GetGridCellInfo(hi.RowHandle, hi.Column);
        public GridRowInfo GetGridRowInfo(int rowHandle) => RowsInfo.FindRow(rowHandle);
        public GridViewAppearances PaintAppearance => View.Appearance;
        public int CalcRealViewHeight(Rectangle viewRect, bool all)
        {
            var dgv = View.GridControl?.Grid;
            if (dgv == null) return viewRect.Height;
            int h = dgv.ColumnHeadersVisible ? dgv.ColumnHeadersHeight : 0;
            foreach (DataGridViewRow r in dgv.Rows) h += r.Height;
            return h + 2;
        }
        public int CalcRealViewHeight(Rectangle viewRect) => CalcRealViewHeight(viewRect, true);
        protected virtual GroupPanelRow CalcGroupPanelRowDrawInfo(Rectangle bounds, bool showCaption, bool lineStyle) => new GroupPanelRow { Bounds = bounds };
        protected virtual bool CalcRulesCore(int rowHandle, IRowConditionFormatProvider provider) => false;
        public GridPainter Painter { get; } = new GridPainter();
        /// <summary>
        /// Only stores the bounds in this stub; in DevExpress, Calc lays out the view's rows,
        /// columns and panels.
        /// </summary>
        public virtual void Calc(Graphics g, Rectangle bounds) { Bounds = bounds; }
    }

    public class GridPainter
    {
        public GridElementsPainter ElementsPainter { get; } = new GridElementsPainter();
    }
    public class GridElementsPainter
    {
        public DevExpress.Utils.Drawing.ObjectPainter Column { get; } = new GridColumnHeaderPainter();
    }
}

namespace DevExpress.XtraGrid.Views.Base.ViewInfo
{
    /// <summary>Gives the format rules that apply to a row.</summary>
    public interface IRowConditionFormatProvider { }

    public class BaseHitInfo
    {
        public Point HitPoint { get; set; }
        public BaseView View { get; set; }
    }
    public class BaseViewInfo
    {
        public BaseViewInfo(BaseView view) { View = view; }
        public BaseView View { get; }
        public Rectangle Bounds { get; set; }
        /// <summary>
        /// Always true in this stub; in DevExpress it stays false until the view info has been
        /// calculated.
        /// </summary>
        public bool IsReady => true;
    }
}

namespace DevExpress.XtraGrid.Drawing
{
    public class GridColumnInfoArgs : DevExpress.Utils.Drawing.ObjectInfoArgs
    {
        public GridColumnInfoArgs(DevExpress.Utils.Drawing.GraphicsCache cache) { Cache = cache; }
        public GridColumn Column { get; set; }
        public string Caption { get; set; }
        public AppearanceObject Appearance { get; set; } = new AppearanceObject();
        public DevExpress.Utils.Drawing.GraphicsCache Cache { get; set; }
        public DevExpress.Utils.Drawing.DrawElementInfoCollection InnerElements { get; } = new DevExpress.Utils.Drawing.DrawElementInfoCollection();
        public DevExpress.Data.ColumnSortOrder SortOrder => Column?.SortOrder ?? DevExpress.Data.ColumnSortOrder.None;
    }

    /// <summary>Paints a column header: its background, border and caption (its lines within the bounds, as its appearance aligns them).</summary>
    public class GridColumnHeaderPainter : DevExpress.Utils.Drawing.ObjectPainter
    {
        public override void DrawObject(DevExpress.Utils.Drawing.ObjectInfoArgs e)
        {
            var info = (GridColumnInfoArgs)e;
            info.Appearance.DrawBackground(info.Cache, info.Bounds);
            using (var pen = new Pen(info.Appearance.GetBorderColor())) info.Cache.DrawRectangle(pen, new Rectangle(info.Bounds.X, info.Bounds.Y, info.Bounds.Width - 1, info.Bounds.Height - 1));
            info.Appearance.DrawString(info.Cache, info.Caption, info.Bounds);
        }
    }
}
