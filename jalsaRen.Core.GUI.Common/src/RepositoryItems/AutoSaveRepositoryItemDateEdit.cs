/*
 * Date editor repository item that commits a value picked from the drop-down to its grid at once.
 * An accepted CloseUp arms a flag, and the next EditValueChanged posts the editor through the
 * grid's MainView.
 */
using System;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;

namespace jalsaRen.Core.GUI.Common.RepositoryItems
{
    public class AutoSaveRepositoryItemDateEdit : RepositoryItemDateEdit
    {
        private bool saveValue;
        
        public AutoSaveRepositoryItemDateEdit()
        {
            CloseUp += AutoSaveRepositoryItemDateEdit_CloseUp;
            EditValueChanged += AutoSaveRepositoryItemDateEdit_EditValueChanged;
        }

        void AutoSaveRepositoryItemDateEdit_EditValueChanged(object sender, EventArgs e)
        {
            if (!saveValue)
            {
                return;
            }

            // The flag is cleared before the type checks, so one accepted close-up yields at most
            // one post, even when the editor is not hosted in a grid.
            saveValue = false;

            if (!(sender is DateEdit edit))
            {
                return;
            }

            if (!(edit.Parent is GridControl parent))
            {
                return;
            }

            parent.MainView.PostEditor();
        }

        void AutoSaveRepositoryItemDateEdit_CloseUp(object sender, CloseUpEventArgs e)
        {
            // Closing the popup without accepting leaves the flag unset, so the change that
            // follows is not posted.
            if (!e.AcceptValue)
            {
                return;
            }

            saveValue = true;
        }
    }
}
