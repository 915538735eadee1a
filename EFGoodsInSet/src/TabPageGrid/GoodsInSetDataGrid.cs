/*
 * The grid lists the set rows of one parent goods item on a tab page. It creates a
 * GoodsInSetGridDataProvider bound to that item's guid. When the grid loads, the provider's first
 * result table is wrapped in an IndexedDataView keyed by ItemID. Opening a row looks it up in that
 * view by ItemID and opens the Goods item named in the row's ChildGUID instead of the set row
 * itself. Row count changes and hyperlink clicks are raised as events for the hosting tab page,
 * and the menu item factories supply no entries.
 */
using DevExpress.Utils;
using DevExpress.Utils.Menu;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using jalsaRen.Core.Data;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI;
using jalsaRen.Core.GUI.EventArgs;
using jalsaRen.Core.GUI.Grid;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Xml.TableDefinition;
using System;
using System.Linq;
using System.Windows.Forms;
using DataLoadEventArgs = jalsaRen.Core.GUI.Grid.DataLoadEventArgs;

namespace EFGoodsInSet.TabPageGrid
{
    internal class GoodsInSetDataGrid : OutlookFolderGridBase<GoodsInSetGridDataProvider>, 
        IGridTabPageDataGrid
    {
        /// <summary>
        /// This is the parent goods item whose set rows the grid shows; it is fixed when the grid
        /// is constructed.
        /// </summary>
        private readonly Guid goodItemGuid;

        #region [ Event ]
        public event EventHandler RowsCountChanged;

        public event EventHandler<HyperlinkItemColumnEventArgs> HyperlinkColumnClick;

        #endregion


        public GoodsInSetDataGrid(
            IUserLicenseLocalItemStore itemStore, 
            TableView tableView,
            Guid goodItemGuid)
        {
            // The guid is stored before InitGridInternal, so it is already set for anything the
            // initialization triggers, such as creating the provider.
            this.goodItemGuid = goodItemGuid;

            InitGridInternal(itemStore, tableView, true);
        }

        public override bool IsUserViewsSupported => false;
        public override string LayoutStorageSubKey => "GoodsInSetDataGrid";

        public override void LoadData()
        {
            LoadData(false);
        }

        protected override GoodsInSetGridDataProvider CreateGridDataProvider(ILocalItemStore itemStore)
        {
            // The provider gets this grid's TableView, the parent guid and the server-mode flag.
            return new GoodsInSetGridDataProvider(itemStore, TableView, goodItemGuid, IsServerModeSupported);
        }

        protected override object ProvideDataInternal(DataLoadEventArgs args)
        {
            var dataSet = GridDataProvider.GetData();

            // The result is indexed by ItemID so GetGoodItemIdentifier can find a row by its guid;
            // a data set with no tables yields null.
            return dataSet.DataSetHasTables()
                ? new IndexedDataView(dataSet.Tables[0], "ItemID")
                : null;
        }

        protected override int ProvideDataCountInternal()
        {
            throw new NotImplementedException();
        }

        protected override void RowsCountChangedInternal()
        {
            // The base handling runs first, then subscribers such as the tab page are notified.
            base.RowsCountChangedInternal();
            RowsCountChanged?.Invoke(this, EventArgs.Empty);
        }

        protected override void GridViewHyperlinkColumnClickInternal(HyperlinkItemColumnEventArgs e)
        {
            // Subscribers get the click first; if one sets Handled, the base handling is skipped.
            HyperlinkColumnClick?.Invoke(this, e);
 
            if (e.Handled)
                return;
 
            base.GridViewHyperlinkColumnClickInternal(e);
        }

        protected override void OpenItems(jalsaRen.Core.Data.ItemIdentificator[] itemIdentificators, bool forceOpenDetail, bool forceOpenAttachment)
        {
            // A selected set row with ItemID A and ChildGUID B becomes the identifier ("Goods",
            // B), so the component goods item opens.
            var itemIdentificatorArray = 
                itemIdentificators.Select(
                    x => GetGoodItemIdentifier(x.ItemGuid)).ToArray();

            base.OpenItems(itemIdentificatorArray, forceOpenDetail, forceOpenAttachment);
        }

        private void LoadData(bool async)
        {
            // In server mode the async request is ignored and LoadDataInternal receives false,
            // true; otherwise the async flag passes through with false.
            if (IsServerModeSupported)
            {
                LoadDataInternal(false, true);
                return;
            }

            LoadDataInternal(async, false);
        }

        private jalsaRen.Core.Data.ItemIdentificator GetGoodItemIdentifier(Guid itemGuid)
        {
            // This relies on DataSource being the IndexedDataView built in ProvideDataInternal,
            // and Single throws unless exactly one row has this ItemID.
            return new jalsaRen.Core.Data.ItemIdentificator(
                (Guid)((IndexedDataView) DataSource).FindRows(itemGuid).Single()["ChildGUID"],
                "Goods");
        }

        public override void LoadDataAsync()
        {
            LoadData(true);
        }

        public void HideCustomizationForm()
        {
            gridView.HideCustomization();
        }

        public void GetDataForPrint(out System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, string>> visibleColumns, out object[][] rows)
        {
            // Print data is taken from the inner dataGrid control.
            dataGrid.GetDataForPrint(out visibleColumns, out rows);
        }


        #region Overrides of OutlookFolderGridBase<GoodsInSetGridDataProvider>

        /// <summary>
        /// This and the following menu factories return null, so the grid supplies none of these
        /// menu entries.
        /// </summary>
        public override DXSubMenuItem CreateCategoriesMenuItem()
        {
            return null;
        }

        public override DXSubMenuItem CreateConvertCalendarMenuItem()
        {
            return null;
        }

        public override DXMenuItem CreateCopyRecordMenuItem()
        {
            return null;
        }

        public override DXMenuItem CreateExistingMenuItem()
        {
            return null;
        }

        public override DXMenuItem CreateExtendedNewMenuItem()
        {
            return null;
        }

        public override DXMenuItem CreateImport2OutlookMenuItem()
        {
            return null;
        }

        public override DXSubMenuItem CreateImportMenuItem()
        {
            return null;
        }

        public override DXMenuItem CreateNewMenuItem()
        {
            return null;
        }

        public override DXMenuItem CreateOpenIneWayMenuItem()
        {
            return null;
        }

        public override DXMenuItem CreateOpenProjectMenuItem()
        {
            return null;
        }

        public override DXMenuItem CreateOpenSynchronizedItemInOutlookMenuItem()
        {
            return null;
        }

        public override DXMenuItem CreateRefreshMenuItem()
        {
            return null;
        }

        public override DXMenuItem CreateRemoveMenuItem()
        {
            return null;
        }

        public override DXSubMenuItem CreateReportsMenuItem()
        {
            return null;
        }

        public override DXMenuItem CreateSaveToDiskMenuItem()
        {
            return null;
        }

        public override DXMenuItem CreateSendCalendarInvitationMenuItem()
        {
            return null;
        }

        public override DXMenuCheckItem CreateSynchronizeWithOutlookMenuItem()
        {
            return null;
        }

        public override DXMenuCheckItem CreateToggleItemsOfflineStateMenuItem()
        {
            return null;
        }

        #endregion

        #region Implementation of IGridTabPageDataGrid

        /// <summary>
        /// The interface's Name maps straight onto the control's own Name.
        /// </summary>
        string IGridTabPageDataGrid.Name
        {
            get { return Name; }
            set { Name = value; }
        }

        #endregion
    }
}
