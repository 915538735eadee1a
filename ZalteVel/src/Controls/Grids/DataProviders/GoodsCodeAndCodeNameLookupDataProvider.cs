using jalsaRen.Core.Data;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Xml.TableDefinition;
using System.Collections.Generic;
using System.Text;

namespace ZalteVel.Controls.Grids.DataProviders
{
    /// <summary>
    /// Data provider for data grid control of Table with info about goods based on GUI.jalsaRenDataGrid.
    /// </summary>
    public class GoodsCodeAndCodeNameLookupDataProvider : GridDataProvider
    {
        private readonly System.Guid customerGuid;
        public GoodsCodeAndCodeNameLookupDataProvider(ILocalItemStore itemStore, TableView tableView, System.Guid customerGuid, bool isServerMode = false) : base(itemStore, tableView, isServerMode)
        {
            this.customerGuid = customerGuid;
        }
        /// <summary>
        /// Builds the goods lookup with sale price and currency taken per customer.
        /// </summary>
        public override string GetListFolderQuery(string folderName, out List<DbQueryParameter> usedSqlQueryParameters, string sortByColumn = null, bool ascendingSortOrder = true, string filterSql = null)
        {
            var queryBuilder = new StringBuilder();
            queryBuilder.Append(GetTableListSql("Goods", out _, out string fullTextSearchTables));
            // Filtering and full-text search are not supported here and throw.
            if (!string.IsNullOrEmpty(filterSql) || !string.IsNullOrEmpty(fullTextSearchTables)) throw new System.NotImplementedException("Filter is not implemented");
            usedSqlQueryParameters = new List<DbQueryParameter>()
            {
                new DbQueryParameter("@ItemGUID", customerGuid)
            };
            // The customer GUID drives the discount function, so prices differ by the company in
            // the cart.
            queryBuilder.AppendLine(" LEFT JOIN [dbo].[GetGoodsDiscounts] (@ItemGUID, NULL) Discounts ON Discounts.ItemID = [Goods].[ItemID]");
            // Excludes goods in item state 3.
            queryBuilder.Append("WHERE [Goods].[ItemState] <> 3");

            //QJ-4121 - Values of the columns [SalePrice] and [SaleCurrencyEn] should be used from the table function (SP) [dbo].[GetGoodsDiscounts], because the price should depend on the customer (Company) which is selected in the Cart
            var columnNameMappingsToSqlFunction = new Dictionary<string, string>();
            columnNameMappingsToSqlFunction.Add("[Goods].[SalePrice]", "[Discounts].[SalePrice]");
            columnNameMappingsToSqlFunction.Add("[Goods].[SaleCurrencyEn]", "[Discounts].[SaleCurrencyEn]");
            // Rewrites the column references already in the query so price and currency come from
            // the discount function, not the base table.
            foreach (var columnMapping in columnNameMappingsToSqlFunction)
            {
                queryBuilder.Replace(columnMapping.Key, columnMapping.Value);
            }
            return queryBuilder.ToString();
        }
    }
}
