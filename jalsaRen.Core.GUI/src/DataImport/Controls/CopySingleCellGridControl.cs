/*
 * Makes Ctrl+C copy only the focused cell of the default grid view as Unicode text and mark the
 * key as handled.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;

namespace jalsaRen.Core.GUI.DataImport.Controls
{
    internal class CopySingleCellGridControl : GridControl
    {
        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.Control && e.KeyCode == Keys.C)
            {
                var gridView = (GridView)this.DefaultView;
                // Convert.ToString turns a null cell value into an empty string. The true argument
                // keeps the text on the clipboard after the application exits.
                Clipboard.SetDataObject(new DataObject(DataFormats.UnicodeText, Convert.ToString(gridView.GetRowCellValue(gridView.FocusedRowHandle, gridView.FocusedColumn))), true);
                e.Handled = true;
            }
            base.OnKeyDown(e);
        }
    }
}
