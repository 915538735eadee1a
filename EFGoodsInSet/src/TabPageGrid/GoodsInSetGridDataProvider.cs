/*
 * The data provider builds and runs the SQL that lists the set rows of one parent goods item.
 * GetSelectDataQuery starts from the base class's table list SQL for GoodsInSet. It joins Goods on
 * ChildGUID and keeps rows whose ParentGUID matches the parent, where neither the set row nor the
 * goods item is marked removed. GetData runs that query with its parameters. GetDataCount uses a
 * simpler ParentGUID condition through CountItems.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using jalsaRen.Core.Data;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Xml.TableDefinition;

namespace EFGoodsInSet.TabPageGrid
{
    internal class GoodsInSetGridDataProvider : GridDataProviderBase
    {
        private Guid parentGoodItemGuid;
        public GoodsInSetGridDataProvider(
            ILocalItemStore itemStore, 
            TableView tableView, 
            Guid parentGoodItemGuid,
            bool isServerMode = false) 
            : base(itemStore, tableView, isServerMode)
        {
            // TableName is a get-only property, so it can only be assigned here from the table
            // view.
            TableName = tableView.TableName;
            this.parentGoodItemGuid = parentGoodItemGuid;
        }

        public override string TableName { get; }

        public override bool IsSingleObjectTypeDataSource => true;

        public override string GetSelectDataQuery(out List<DbQueryParameter> usedQueryParameters, string filter = null)
        {
            usedQueryParameters = new List<DbQueryParameter>();
            var query = new StringBuilder();

            string outputColumns;
            string localFilter;

            query.Append(base.GetTableListSql("GoodsInSet", out outputColumns, out localFilter));

            // The parameter name must match the @ItemGUID placeholder written into the WHERE
            // clause below.
            usedQueryParameters.Add(new DbQueryParameter("@ItemGUID", parentGoodItemGuid));

            // The local filter is combined with the caller filter when one exists; with an empty
            // caller filter the local filter is applied on its own.
            if (!string.IsNullOrEmpty(filter) && !string.IsNullOrEmpty(localFilter))
            {
                // With filter "X=1" and local filter "Y=2" this gives "X=1 AND (Y=2)", which is
                // later appended as " AND (X=1 AND (Y=2))".
                filter = filter + string.Format(" AND ({0})", localFilter);
            }
            else if (!string.IsNullOrEmpty(localFilter))
            {
                filter = localFilter;
            }


            // The removed state is written into the SQL as its integer value, and the inner join
            // drops set rows whose goods item no longer exists.
            query.Append(
                " INNER JOIN [Goods] ON [Goods].[ItemID] = [GoodsInSet].[ChildGUID] " +
                $"WHERE [GoodsInSet].[ParentGUID] = @ItemGUID AND [GoodsInSet].[ItemState] <> {(int)ItemState.isRemoved} " +
                $"AND [Goods].[ItemState] <> {(int)ItemState.isRemoved}");

            // The filter is appended as SQL text, so it must be valid against the GoodsInSet and
            // Goods columns.
            if (!string.IsNullOrEmpty(filter))
                query.AppendFormat(" AND ({0})", filter);

            return query.ToString();
        }

        
        internal DataSet GetData()
        {
            List<DbQueryParameter> usedQueryParameters;

            // The parameter list filled by GetSelectDataQuery is passed with the query it belongs
            // to.
            return itemStore.SearchItemsIntoDataSet(GetSelectDataQuery(out usedQueryParameters), usedQueryParameters);
        }

        internal int GetDataCount()
        {
            var parameters = new[]
                {
                    new DbQueryParameter("@ItemGUID", parentGoodItemGuid)
                };

            const string wherePart = "ParentGUID = @ItemGUID";

            // Only ParentGUID is tested, so this count does not apply the removed-state conditions
            // or the Goods join used by GetSelectDataQuery.
            return itemStore.CountItems(wherePart, "GoodsInSet", parameters);
        }
    }
}
