/*
 * Fills a relation grid with marketing items linked to the grid's parent item. When both the
 * parent and the table view are set, it builds a MarketingGridDataProvider over the parent's item
 * store and asks for items related to the parent's GUID and folder. The first table of the result
 * is then wrapped in an IndexedDataView keyed on the _ID column.
 */
using jalsaRen.Core.Data;
using jalsaRen.Core.GUI.EventArgs;
using jalsaRen.Core.GUI.Grid;
using DataLoadEventArgs = jalsaRen.Core.GUI.Grid.DataLoadEventArgs;

namespace EFMarketing.Controls.Grids
{
    internal class MarketingRelationDataGrid : jalsaRenRelationDataGrid
    {
        private readonly string relatedTable;

        public MarketingRelationDataGrid(string relatedTable)
        {
            this.relatedTable = relatedTable;
        }

        protected override bool IsLinkWithMenuItemSupported => true;

        protected override object ProvideDataInternal(DataLoadEventArgs args)
        {
            // Until both the parent and the table view are available, the grid receives null
            // instead of data.
            if (RelationGridParent == null || TableView == null) return null;

            var dataProvider = new MarketingGridDataProvider(RelationGridParent.ItemStore, TableView);
            var resultsDataSet = dataProvider.GetMarketingRelatedItems(GetParticipantItemIdentificator());

            return new IndexedDataView(resultsDataSet.Tables[0], "_ID");
        }

        private ItemIdentificator GetParticipantItemIdentificator()
        {
            return new ItemIdentificator(RelationGridParent.ItemGuid, RelationGridParent.FolderName);
        }
    }
}
