/*
 * Grid control that raises RowDoubleClick when a left-button double click lands on a selected row
 * of its ColumnView main view; any other double click only gets the base handling.
 */
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using System;

namespace jalsaRen.Core.Administration.AdministrationPage.Controls
{
    public class PageGridControl : GridControl
    {
        /// <summary>
        /// Raised when selected row is double clicked
        /// </summary>
        public event EventHandler RowDoubleClick;

        /// <summary>
        /// Catches mouse double click
        /// </summary>
        /// <param name="e">Mouse arguments</param>
        protected override void OnMouseDoubleClick(System.Windows.Forms.MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);

            // Hit testing and row selection need a ColumnView, so any other main view is rejected
            // before the cast below.
            if (MainView == null || !(MainView is ColumnView))
                throw new InvalidOperationException("MainView must be of ColumnView type");

            var view = (ColumnView)MainView;
            var info = (GridHitInfo)view.CalcHitInfo(e.Location);

            // A double click on a header, an empty area or an unselected row does not hit a
            // selected row handle, so nothing is raised.
            if (!view.IsRowSelected(info.RowHandle))
                return;

            if (e.Button != System.Windows.Forms.MouseButtons.Left)
                return;

            RowDoubleClick?.Invoke(this, e);
        }
    }
}
