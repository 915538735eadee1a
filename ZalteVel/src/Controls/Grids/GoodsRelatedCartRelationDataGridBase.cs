/*
 * Base grid listing goods-related cart rows for a company, project or lead parent. The table view
 * name picks both the parent object type and its relation type codes. These, with the parent GUID
 * and the "Carts" table, go to GoodsRelatedCartGridDataProvider. The first returned table is
 * wrapped in an IndexedDataView keyed on "_ID".
 */
using jalsaRen.Core.GUI.Grid;

namespace ZalteVel.Controls.Grids
{
    /// <summary>
    /// Base data grid control for goods related to Carts.
    /// </summary>
    internal abstract class GoodsRelatedCartRelationDataGridBase : jalsaRenRelationDataGrid
    {
        #region Methods

        /// <summary>
        /// Provides data to the grid.
        /// </summary>
        /// <param name="args">Data load arguments.</param>
        protected override object ProvideDataInternal(DataLoadEventArgs args)
        {
            // Without a parent item or table view there is nothing to query, so the grid gets
            // null.
            if (RelationGridParent is null || TableView is null) return null;
            var gridDataProvider = new DataProviders.GoodsRelatedCartGridDataProvider(
                RelationGridParent.ItemStore,
                this.TableView);
            // Arguments are evaluated left to right, so an unknown view name makes
            // GetRelationTypes throw before the provider is queried.
            var dataReader = gridDataProvider.GetGoodsRelatedItems(
                RelationGridParent.ItemGuid, 
                "Carts",
                GetObjectTypeByTableViewName(TableView.Name), 
                GetRelationTypes(TableView.Name)
                );
            return new jalsaRen.Core.Data.IndexedDataView(
                dataReader.Tables[0],
                "_ID");
        }

        /// <summary>
        /// Example: "CartsProjectsView" maps to "Projects", giving { "CART", "GENERAL" }.
        /// </summary>
        public static string[] GetRelationTypes(string tableViewName)
        {
            if (string.IsNullOrEmpty(tableViewName)) throw new System.ArgumentNullException(nameof(tableViewName));
            switch (GetObjectTypeByTableViewName(tableViewName))
            {
                case "Companies":
                    return new[] { "CUSTOMER" };
                case "Projects":
                    return new[] { "CART", "GENERAL" };
                case "Leads":
                    return new[] { "CART" };
                default:
                    // Reached for unknown view names, because the mapping below returns null for
                    // them.
                    throw new System.NotImplementedException();
            }
        }

        /// <summary>
        /// Unknown names return null instead of throwing.
        /// </summary>
        public static string GetObjectTypeByTableViewName(string tableViewName)
        {
            switch (tableViewName)
            {
                case "CartsCompaniesView":
                    return "Companies";
                case "CartsProjectsView":
                    return "Projects";
                case "CartsLeadsView":
                    return "Leads";
                default:
                    return null;
            }
        }

        #endregion Methods

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the GoodsRelatedCartRelationDataGridBase class.
        /// </summary>
        protected GoodsRelatedCartRelationDataGridBase()
        {
        }

        #endregion Constructors
    }
}
