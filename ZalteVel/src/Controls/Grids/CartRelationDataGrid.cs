using jalsaRen.Core.Data;
using jalsaRen.Core.GUI;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Xml.Base;
using jalsaRen.Core.Xml.TableDefinition;

namespace ZalteVel.Controls.Grids
{
    /// <summary>
    /// Data grid control for Carts.
    /// </summary>
    internal class CartRelationDataGrid : jalsaRen.Core.GUI.Grid.jalsaRenRelationDataGrid
    {
        #region Methods

        /// <summary>
        /// Creates the grid data provider.
        /// </summary>
        /// <param name="itemStore">Current ItemStore.</param>
        protected override RelatedGridDataProvider OnCreateGridDataProvider(ILocalItemStore itemStore)
        {
            // The store is taken from the parent item rather than the argument, so the grid must
            // already have a RelationGridParent.
            return new DataProviders.CartGridDataProvider(RelationGridParent.ItemStore, TableView, RelationGridParent.ItemGuid, Relation, IsServerModeSupported);
        }

        #endregion Methods

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the CartRelationDataGrid class.
        /// </summary>
        public CartRelationDataGrid()
        {
        }

        #endregion Constructors
    }
}
