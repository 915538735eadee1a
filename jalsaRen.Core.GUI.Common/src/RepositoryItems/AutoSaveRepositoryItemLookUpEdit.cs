/*
 * Lookup repository item that posts a value chosen in the drop-down straight to the hosting grid.
 * An accepted CloseUp sets saveValue, and the EditValueChanged that follows posts through the
 * grid's MainView and clears the flag.
 */
using System;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;

namespace jalsaRen.Core.GUI.Common.RepositoryItems
{
    public class AutoSaveRepositoryItemLookUpEdit : RepositoryItemLookUpEdit
    {
        private bool saveValue;
        
        public AutoSaveRepositoryItemLookUpEdit()
        {
            CloseUp += AutoSaveRepositoryItemLookUpEdit_CloseUp;
            EditValueChanged += AutoSaveRepositoryItemLookUpEdit_EditValueChanged;
        }

        private void AutoSaveRepositoryItemLookUpEdit_EditValueChanged(object sender, EventArgs e)
        {
            if (!saveValue)
            {
                return;
            }

            // The flag is cleared before any check, so an editor outside a grid does not carry it
            // over to a later change.
            saveValue = false;

            if (!(sender is LookUpEdit edit))
            {
                return;
            }

            // An editor outside a GridControl changes nothing beyond clearing the flag.
            if (!(edit.Parent is GridControl parent))
            {
                return;
            }

            parent.MainView.PostEditor();
        }

        void AutoSaveRepositoryItemLookUpEdit_CloseUp(object sender, CloseUpEventArgs e)
        {
            if (!e.AcceptValue)
            {
                return;
            }

            saveValue = true;
        }
    }
}
