/*
 * A grid that shows the items of one table from a local item store and lets a subscriber intercept
 * row double-clicks. InitializeDataGrid must be called before use; it checks its arguments and
 * passes them to the base class together with a fixed layout subkey. On a double-click,
 * GridViewDoubleClick is raised first, and the base behaviour runs only when no subscriber has set
 * Handled.
 */
namespace jalsaRen.Core.GUI.Grid
{
    using System;
    using System.ComponentModel;
    using jalsaRen.Core.Data;
    using jalsaRen.Core.Interfaces;

    public class LinkWithExistingGrid : jalsaRenOutlookGrid
    {
        /// <summary>
        /// Fixed subkey passed to the base initialization as the layout storage key for this grid.
        /// </summary>
        private const string LAYOUT_REGISTRY_SUBKEY = "LinkWithExistingGrid";

        public event EventHandler<HandledEventArgs> GridViewDoubleClick;

        public void InitializeDataGrid(IUserLicenseLocalItemStore itemStore, string tableName)
        {
            if (itemStore == null)
            {
                throw new ArgumentNullException("itemStore");
            }

            if (string.IsNullOrEmpty(tableName))
            {
                throw new ArgumentNullException("tableName");
            }

            InitializeSingleTypeDataGrid(itemStore, tableName, LAYOUT_REGISTRY_SUBKEY, true);
        }

        protected override void OnGridViewRowDoubleClick(ItemIdentificator itemIdentificator)
        {
            if (this.GridViewDoubleClick != null)
            {
                HandledEventArgs doubleClickEventArgs = new HandledEventArgs();
                this.GridViewDoubleClick(this, doubleClickEventArgs);

                // A subscriber that sets Handled suppresses the base double-click handling; with
                // no subscribers, the base handling always runs.
                if (doubleClickEventArgs.Handled)
                {
                    return;
                }
            }

            base.OnGridViewRowDoubleClick(itemIdentificator);
        }
    }
}
