/*
 * Keeps a grid's multi-row selection when the user clicks into a row that is already selected to
 * start editing it. MouseDown stores the selected row handles only when the clicked row is one of
 * them, and ShownEditor later selects those rows again and clears the store. The two handlers
 * therefore share the selectedRows field and rely on the mouse-down coming before the editor is
 * shown. Each handler throws if the view is not set to row-select multi-selection or to mouse-up
 * editor show mode.
 */
using System;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace jalsaRen.Core.GUI.Base
{
    public class KeepSelectionOnEditHelper
    {
        private readonly GridView view;

        /// <summary>
        /// Row handles captured at mouse down; null means there is nothing to restore.
        /// </summary>
        private int[] selectedRows;

        /// <summary>
        /// Number of selected rows. This is for support for multiple objects lookup item in grid and preservation of multiple selection.
        /// </summary>
        public int SelectedRowsCount
        {
            get
            {
                return selectedRows?.Length ?? 0;
            }
        }

        public KeepSelectionOnEditHelper(GridView view)
        {
            this.view = view;

            this.view.ShownEditor += ShownEditor;
            this.view.MouseDown += MouseDown;
        }

        private void ShownEditor(object sender, System.EventArgs e)
        {
            var multiSelectMode = view.OptionsSelection.MultiSelectMode;

            if (multiSelectMode != GridMultiSelectMode.RowSelect)
            {
                throw new InvalidOperationException($"Grid {nameof(view.OptionsSelection.MultiSelectMode)} {multiSelectMode} is not supported");
            }

            if (selectedRows == null)
            {
                return;
            }

            foreach (int selectedRow in selectedRows)
            {
                // The focused row is skipped because it is the row whose editor was just shown.
                if (selectedRow != view.FocusedRowHandle)
                {
                    view.SelectRow(selectedRow);
                }
            }

            // Cleared so that a later editor, shown without a preceding click on a selected row,
            // restores nothing.
            selectedRows = null;
        }

        private void MouseDown(object sender, MouseEventArgs e)
        {
            var editorShowMode = view.OptionsBehavior.EditorShowMode;

            if (editorShowMode != EditorShowMode.MouseUp)
            {
                throw new InvalidOperationException($"Grid {nameof(view.OptionsBehavior.EditorShowMode)} {editorShowMode} is not supported");
            }

            var hitInfo = view.CalcHitInfo(e.Location);
            // Stored before the check below, which either keeps it or clears it again.
            selectedRows = view.GetSelectedRows();

            // A click outside the current selection clears the store, so the grid's normal
            // selection handling applies.
            foreach (int selectedRow in selectedRows)
            {
                if (selectedRow == hitInfo.RowHandle)
                {
                    return;
                }
            }

            // weird gesture -> keep default selection functionality
            selectedRows = null;
        }
    }
}
