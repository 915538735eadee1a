// Stand-in for DevExpress XtraGrid menus (not the real library): plain WinForms written from what this project calls.
using System;
using System.Drawing;
using DevExpress.Utils.Menu;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace DevExpress.XtraGrid.Menu
{
    /// <summary>A popup menu of a view, shown over its grid control.</summary>
    public class ViewMenu : DXPopupMenu
    {
        public ViewMenu(BaseView view) { View = view; }
        public BaseView View { get; }
        public object InitObject { get; private set; }
        /// <summary>
        /// Init here only stores the object and calls CreateItems, which no menu below overrides,
        /// so every grid menu starts with no items, unlike DevExpress, whose column menu fills in
        /// its standard sort, group and column commands.
        /// </summary>
        public virtual void Init(object data) { InitObject = data; CreateItems(); }
        protected virtual void CreateItems() { }
        public virtual void Show(Point pos) { if (View?.GridControl != null) ShowPopup(View.GridControl, pos); }
        public void Remove(DXMenuItem item) => Items.Remove(item);
        public void Remove(DevExpress.XtraGrid.Localization.GridStringId id) { var text = DevExpress.XtraGrid.Localization.GridLocalizer.Active.GetLocalizedString(id); foreach (var i in System.Linq.Enumerable.ToList(Items)) if (i.Caption == text) Items.Remove(i); }
    }

    public class GridViewMenu : ViewMenu
    {
        public GridViewMenu(GridView view) : base(view) { }
        public new GridView View => (GridView)base.View;
        public GridMenuType MenuType => GridMenuType.User;
        public GridColumn Column => InitObject as GridColumn;
        public GridHitInfo HitInfo => InitObject as GridHitInfo;
    }

    public class GridViewColumnMenu : GridViewMenu
    {
        public GridViewColumnMenu(GridView view) : base(view) { }
    }
    public class GridViewFooterMenu : GridViewMenu
    {
        public GridViewFooterMenu(GridView view) : base(view) { }
    }
    public class GridViewGroupPanelMenu : GridViewMenu
    {
        public GridViewGroupPanelMenu(GridView view) : base(view) { }
    }
    public class GridViewRowMenu : GridViewMenu
    {
        public GridViewRowMenu(GridView view) : base(view) { }
    }
}
