using jalsaRen.Core.Data;
using jalsaRen.Core.Interfaces;
using RelationType = jalsaRen.Core.Enums.RelationType;
using jalsaRen.Core.Xml.Base;
using jalsaRen.Core.Xml.TableDefinition;
using System;
using System.Text;

namespace ZalteVel.Controls.Grids.DataProviders
{
    /// <summary>
    /// Data provider for data grid control of CartRelationDataGrid GUI.jalsaRenRelationDataGrid.
    /// </summary>
    internal class CartGridDataProvider : RelatedGridDataProvider
    {
        public CartGridDataProvider(ILocalItemStore itemStore, TableView tableView, Guid itemGuid, RelationItem relation, bool isServerMode = false)
            : base(itemStore, tableView, itemGuid, relation, isServerMode) { }

        /// <summary>
        /// Filters are not supported; any non-empty filter throws before SQL is built.
        /// </summary>
        protected override void BuildGetCountRelatedItemsCommand(StringBuilder sqlQueryStringBuilder, string relatedTable, string filter)
        {
            if (!string.IsNullOrEmpty(filter)) throw new System.NotImplementedException();
            // DISTINCT is needed because the outer joins can yield several rows for one cart.
            sqlQueryStringBuilder.AppendFormat("SELECT COUNT(DISTINCT {0}.ItemID) AS Count FROM {0} ", relatedTable);
            // Reuses the joins and WHERE of the list query so count and list always agree.
            BuildGetRelatedItemsCommand(sqlQueryStringBuilder, relatedTable, filter);
        }

        protected override void BuildGetRelatedItemsCommand(StringBuilder sqlQueryStringBuilder, string relatedTable, string filter)
        {
            // Filters are not supported by this query.
            if (!string.IsNullOrEmpty(filter)) throw new System.NotImplementedException();
            sqlQueryStringBuilder.AppendFormat(
                // Direct relation to the Cart through the "Relations" table
                $@" LEFT OUTER JOIN Relations AS ProjectsToCartsRelations ON {relatedTable}.ItemID = ProjectsToCartsRelations.ItemGUID2 
                    AND ProjectsToCartsRelations.ItemGUID1 = @ItemGUID 
                    AND ProjectsToCartsRelations.ItemState <> {(int)ItemState.isRemoved} ");
            // Second path: carts reached through goods that belong to the project.
            sqlQueryStringBuilder.AppendFormat(
                // Indirect relation to the Cart, all goods of the Project are in shared Carts specific for each Project
                //              - Get GoodsInCart that have the relation with Cart
                $@" LEFT OUTER JOIN Relations GoodsInCartToCartRelations ON GoodsInCartToCartRelations.ItemGUID2 = {relatedTable}.ItemID 
                    AND GoodsInCartToCartRelations.RelationTypeID = {(int)RelationType.GOODSINCART}
                    AND GoodsInCartToCartRelations.ItemState <> {(int)ItemState.isRemoved} ");
            // Keeps only goods-in-cart rows whose project relation points at @ItemGUID.
            sqlQueryStringBuilder.AppendFormat(
                // Indirect relation to the Cart, all goods of the Project are in shared Carts specific for each Project
                //              - Get the relation between the GoodInCart and Custom
                $@" LEFT OUTER JOIN Relations ProjectToGoodsInCartRelation ON ProjectToGoodsInCartRelation.ItemGUID2 = GoodsInCartToCartRelations.ItemGUID1 
					AND ProjectToGoodsInCartRelation.ItemGUID1 = @ItemGUID
                    AND ProjectToGoodsInCartRelation.RelationTypeID = {(int)RelationType.PROJECT}
                    AND ProjectToGoodsInCartRelation.ItemState <> {(int)ItemState.isRemoved} ");
            // A cart is kept if either the direct or the goods path matched; deleted carts are
            // excluded.
            sqlQueryStringBuilder.AppendFormat(
                $@"WHERE {relatedTable}.ItemState <> {(int)ItemState.isRemoved} AND (ProjectsToCartsRelations.ItemID IS NOT NULL OR ProjectToGoodsInCartRelation.ItemID IS NOT NULL)");
            // Replaces every occurrence of the alias in the builder, including text appended
            // before this call.
            sqlQueryStringBuilder.Replace("ProjectsToCartsRelations", "Relations");
        }
    }
}
