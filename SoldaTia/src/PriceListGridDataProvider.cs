/*
 * Builds and runs the SQL behind the price-list relation grid and its record count. The row query
 * starts from the base table's list SQL, then left-joins the individual discounts tied to the
 * parent item, the parent record and the GetGoodsDiscounts function. The base query's condition is
 * appended last. The parent GUID is the single parameter @ItemGUID. The count query counts
 * distinct base-table ItemIDs without joins or parameters.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data.SqlClient;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Data;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Xml.TableDefinition;

namespace SoldaTia
{
    class PriceListGridDataProvider : GridDataProvider
    {
        public PriceListGridDataProvider(ILocalItemStore itemStore, TableView tableView)
            : base(itemStore, tableView)
        {
        }

        public DataSet GetRelatedItems(string baseTable, string relatedTable, Guid? itemGuid = null)
        {
            var queryParameters = new List<DbQueryParameter>();
            var dbQuery = GetTableListSql(baseTable, relatedTable, out queryParameters, itemGuid);

            return itemStore.SearchItemsIntoDataSet(dbQuery, queryParameters);
        }

        public int GetCountRelatedItems(string baseTable, string relatedTable, Guid? filter = null)
        {
            List<DbQueryParameter> queryParameters = new List<DbQueryParameter>();
            var query = GetTableListSql(baseTable, relatedTable, out queryParameters, filter, true);

            DataSet result = itemStore.SearchItemsIntoDataSet(query, queryParameters);
            // The result is the single value of the Count column aliased in the count query.
            return GenericDataSetUtility<int>.GetValueFromDataSet(result, "Count");
        }

        /// <summary>
        /// Creates sql query for getting items
        /// </summary>
        /// <param name="baseTable">Table name which defines base of query</param>
        /// <param name="relatedTable">Table name which defines source of information about price list</param>
        /// <param name="usedQueryParameters">Output parameter which contains used query paremeters. If getRowCount param is true, this variable is null</param>
        /// <param name="itemGuid">Id of parent record</param>
        /// <param name="getRowCount">Flag which shows if query should select all the items or count of items</param>
        private string GetTableListSql(string baseTable, string relatedTable, out List<DbQueryParameter> usedQueryParameters, Guid? itemGuid = null, bool getRowCount = false)
        {
            var builder = new StringBuilder();
            usedQueryParameters = new List<DbQueryParameter>();

            string fieldNames;
            if (!getRowCount)
            {
                string tableNames;
                // The base overload supplies the SELECT and FROM part, and through fieldNames a
                // condition that is appended as WHERE at the end.
                builder.Append(GetTableListSql(baseTable, out tableNames, out fieldNames));
            }
            else
            {
                usedQueryParameters = null;
                fieldNames = "COUNT(DISTINCT " + baseTable + ".ItemID) AS Count";
                return builder.Append("SELECT " + fieldNames + " FROM " + baseTable + " ").ToString();
            }

            usedQueryParameters.Add(new DbQueryParameter("@ItemGUID", itemGuid));
            // ISNULL(x, @ItemGUID) = @ItemGUID holds when the discount's parent-side reference is
            // null or equals the parent, so discounts bound to no specific parent also match.
            builder.AppendFormat(" LEFT JOIN {0}"
                         + " ON [{0}].[{1}_INDIVIDUALDISCOUNT] = [{1}].[ItemID] AND ISNULL({0}.{2}_INDIVIDUALDISCOUNT, @ItemGUID) = @ItemGUID AND [{0}].[ItemState] <> 3 AND [{0}].[PriceListGroupGUID] IS NULL",
                 "IndividualDiscounts", baseTable, relatedTable);
            
            // The parent row joins through the discount's reference, or through @ItemGUID when
            // there is none. So base rows without a discount still carry the parent record's
            // columns.
            builder.AppendFormat(" LEFT JOIN {0} ON ISNULL([{1}].[{0}_INDIVIDUALDISCOUNT], @ItemGUID) = [{0}].[ItemID]",
                relatedTable, "IndividualDiscounts");

            // For relatedTable "Goods" the call is GetGoodsDiscounts(NULL, @ItemGUID); otherwise
            // it is GetGoodsDiscounts(@ItemGUID, NULL). The join uses both [Companies] and
            // [Goods], which are present because base and related tables are these two.
            builder.AppendFormat(" LEFT JOIN [dbo].[GetGoodsDiscounts] ({0}) Discounts ON Discounts.CompanyItemID = [Companies].[ItemID] AND Discounts.ItemID = [Goods].[ItemID]",
                relatedTable == "Goods" ? "NULL, @ItemGUID" : "@ItemGUID, NULL");

            if (!string.IsNullOrEmpty(fieldNames))
            {
                builder.AppendFormat(" WHERE ({0})", fieldNames);
            }
            return builder.ToString();
        }
    }
}
