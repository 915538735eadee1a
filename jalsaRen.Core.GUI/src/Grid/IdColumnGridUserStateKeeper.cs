using DevExpress.Data;
using DevExpress.Xpo;
using jalsaRen.Core.GUI.Base;

namespace jalsaRen.Core.GUI.Grid {
    /// <summary> 
    /// User state keeper based on primary key column access.
    /// </summary>
    public class IdColumnGridUserStateKeeper : GridUserStateKeeperBase<long> {

        /// <summary>
        /// Initializes a new instance of the IdColumnGridUserStateKeeper class.
        /// </summary> 
        public IdColumnGridUserStateKeeper(GridViewBase gridView)
            : base(gridView, "_ID") { }

        /// <summary>
        /// Restores previously stored grid user state.
        /// 
        /// This method uses some DevExpress properties to make state restoring work with instant feed back source.
        /// </summary>
        public override void RestoreGridUserState() {
            try {
                // Opening the layout-restore bracket before the base restore, and closing it in
                // finally, keeps the grid out of the restoring state even when the base restore
                // throws.
                GridView.BeginLayoutRestore();
                base.RestoreGridUserState();
            } finally {
                // Runs on both success and failure so every BeginLayoutRestore call is matched.
                GridView.EndLayoutRestore();
            }
        }
    }
}
