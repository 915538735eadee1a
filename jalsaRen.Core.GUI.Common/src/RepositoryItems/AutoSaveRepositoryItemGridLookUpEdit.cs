/*
 * Grid lookup repository item that commits popup selections to the grid at once, using the same
 * close-up flag and EditValueChanged post. It also sets EditValue to null when a keystroke would
 * delete the whole text.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid;

namespace jalsaRen.Core.GUI.Common.RepositoryItems
{
    public class AutoSaveRepositoryItemGridLookUpEdit : InnerSearchRepositoryItemGridLookUpEdit
    {
        private bool saveValue;
        
        public AutoSaveRepositoryItemGridLookUpEdit()
        {
            KeyDown += AutoSaveRepositoryItemGridLookUpEdit_KeyDown;
            CloseUp += AutoSaveRepositoryItemGridLookUpEdit_CloseUp;
            EditValueChanged += AutoSaveRepositoryItemGridLookUpEdit_EditValueChanged;
        }

        private void AutoSaveRepositoryItemGridLookUpEdit_EditValueChanged(object sender, EventArgs e)
        {
            if (!saveValue)
            {
                return;
            }

            // The flag is reset first, so one accepted close-up posts at most once, and a later
            // typed change does not post.
            saveValue = false;

            if (!(sender is GridLookUpEdit edit))
            {
                return;
            }

            if (!(edit.Parent is GridControl parent))
            {
                return;
            }

            parent.MainView.PostEditor();
        }

        void AutoSaveRepositoryItemGridLookUpEdit_CloseUp(object sender, CloseUpEventArgs e)
        {
            if (!e.AcceptValue)
            {
                return;
            }

            saveValue = true;
        }

        void AutoSaveRepositoryItemGridLookUpEdit_KeyDown(object sender, KeyEventArgs e)
        {
            if (!(sender is GridLookUpEdit edit))
            {
                return;
            }

            // Example: text Alpha fully selected plus Delete clears the value, and so does text A
            // with the caret at 1 plus Backspace or at 0 plus Delete. Text AB with the caret at 2
            // plus Backspace does not clear it.
            if ((edit.Text == edit.SelectedText && (e.KeyCode == Keys.Back || e.KeyCode == Keys.Delete))
                || (edit.Text.Length == 1 && ((edit.SelectionStart == 1 && e.KeyCode == Keys.Back) || (edit.SelectionStart == 0 && e.KeyCode == Keys.Delete))))
            {
                edit.EditValue = null;
            }
        }
    }
}
