/*
 * A grid view handler that moves the context menu check for the right mouse button from press to
 * release. A right press sets a flag that skips the next DoCheckShowMenu call once. A right
 * release that the base handler does not consume then calls DoCheckShowMenu itself and reports the
 * event as handled.
 */
using jalsaRen.Core.GUI.Common.DataGrid.Views;
using DevExpress.XtraGrid.Views.Grid.Handler;
using System.Windows.Forms;

namespace jalsaRen.Core.GUI.Common.DataGrid
{
    public class GridHandler : DevExpress.XtraGrid.Views.Grid.Handler.GridHandler
    {
        private bool ignoreDoCheckShowMenu;

        public GridHandler(GridView gridView) : base(gridView)
        {
        }

        protected override void DoCheckShowMenu()
        {
            if (ignoreDoCheckShowMenu)
            {
                // The flag resets as soon as it is used, so it skips only one call.
                ignoreDoCheckShowMenu = false;
                return;
            }

            base.DoCheckShowMenu();
        }

        protected override bool OnMouseDown(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                ignoreDoCheckShowMenu = true;
            }

            return base.OnMouseDown(e);
        }

        protected override bool OnMouseUp(MouseEventArgs e)
        {
            if (base.OnMouseUp(e))
            {
                return true;
            }

            if (e.Button == MouseButtons.Right)
            {
                DoCheckShowMenu();
                return true;
            }

            return false;
        }
    }
}
