/*
 * Keeps and restores a jalsaRen grid view's user state keyed by each row's Guid in the ItemID
 * column, wrapping the restore in a layout-restore bracket.
 */
using System;

namespace jalsaRen.Core.GUI.Grid
{
    public class ItemIdColumnGridUserStateKeeper : GridUserStateKeeperBase<Guid>
    {
        #region Constructors

        public ItemIdColumnGridUserStateKeeper(jalsaRenGridView gridView)
            : base(gridView, "ItemID")
        {
        }
        #endregion

        #region Public Methods

        public override void RestoreGridUserState()
        {
            try
            {
                GridView.BeginLayoutRestore();
                base.RestoreGridUserState();
            }
            finally
            {
                // Runs in finally so the bracket closes even when restoring throws.
                GridView.EndLayoutRestore();
            }
        }
        #endregion
    }
}
