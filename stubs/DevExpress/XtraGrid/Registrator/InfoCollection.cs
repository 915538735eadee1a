// Stand-in for DevExpress XtraGrid view registration (not the real library): plain .NET written from what this project calls.
using System.Collections;
using System.Linq;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Base.Handler;
using DevExpress.XtraGrid.Views.Base.ViewInfo;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.Handler;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace DevExpress.XtraGrid.Registrator
{
    /// <summary>Knows how to make one kind of view by its name.</summary>
    public abstract class BaseInfoRegistrator
    {
        public abstract string ViewName { get; }
        public abstract BaseView CreateView(GridControl grid);
        public virtual BaseViewInfo CreateViewInfo(BaseView view) => new BaseViewInfo(view);
        public virtual BaseViewHandler CreateHandler(BaseView view) => new BaseViewHandler(view);
        public virtual bool IsImplementView(BaseView view) => view?.BaseInfoName == ViewName;
    }

    public class GridInfoRegistrator : BaseInfoRegistrator
    {
        public override string ViewName => "GridView";
        public override BaseView CreateView(GridControl grid) => new GridView(grid);
        public override BaseViewInfo CreateViewInfo(BaseView view) => new GridViewInfo((GridView)view);
        public override BaseViewHandler CreateHandler(BaseView view) => new GridHandler((GridView)view);
    }
    /// <summary>
    /// The banded registrators replace only the name and the view, so a banded view gets a plain
    /// GridViewInfo and GridHandler from GridInfoRegistrator, where DevExpress uses its banded view
    /// info and banded handler classes.
    /// </summary>
    public class BandedGridInfoRegistrator : GridInfoRegistrator
    {
        public override string ViewName => "BandedGridView";
        public override BaseView CreateView(GridControl grid) => new DevExpress.XtraGrid.Views.BandedGrid.BandedGridView(grid);
    }
    public class AdvBandedGridInfoRegistrator : GridInfoRegistrator
    {
        public override string ViewName => "AdvBandedGridView";
        public override BaseView CreateView(GridControl grid) => new DevExpress.XtraGrid.Views.BandedGrid.AdvBandedGridView(grid);
    }

    public class InfoCollection : CollectionBase
    {
        public BaseInfoRegistrator this[int index] => (BaseInfoRegistrator)List[index];
        public BaseInfoRegistrator this[string viewName] => InnerList.Cast<BaseInfoRegistrator>().LastOrDefault(r => r.ViewName == viewName);
        public void Add(BaseInfoRegistrator info) => List.Add(info);
        public void Remove(BaseInfoRegistrator info) => List.Remove(info);
    }
}

namespace DevExpress.XtraGrid.Views.Base.Handler
{
    /// <summary>Reacts to mouse and keys for a view.</summary>
    public class BaseViewHandler
    {
        public BaseViewHandler(BaseView view) { View = view; }
        public BaseView View { get; }
        /// <summary>
        /// Each mouse and key hook here does nothing and returns false, and GridHandler adds none,
        /// unlike the DevExpress handlers, which focus rows and cells, resize and drag columns and
        /// open editors from these events.
        /// </summary>
        protected virtual bool OnMouseDown(System.Windows.Forms.MouseEventArgs e) => false;
        protected virtual bool OnMouseUp(System.Windows.Forms.MouseEventArgs e) => false;
        protected virtual bool OnMouseMove(System.Windows.Forms.MouseEventArgs e) => false;
        protected virtual bool OnKeyDown(System.Windows.Forms.KeyEventArgs e) => false;
        protected virtual void DoCheckShowMenu() { }
        internal bool MouseDown(System.Windows.Forms.MouseEventArgs e) => OnMouseDown(e);
        internal bool MouseUp(System.Windows.Forms.MouseEventArgs e) { var r = OnMouseUp(e); if (e.Button == System.Windows.Forms.MouseButtons.Right) DoCheckShowMenu(); return r; }
    }
}

namespace DevExpress.XtraGrid.Views.Grid.Handler
{
    public class GridHandler : DevExpress.XtraGrid.Views.Base.Handler.BaseViewHandler
    {
        public GridHandler(GridView gridView) : base(gridView) { }
        public new GridView View => (GridView)base.View;
    }
}
