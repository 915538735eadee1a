/*
 * Builds and runs SQL that lists or counts rows of a base table linked to a given goods item
 * through chains of relations. Both public methods go through the private GetTableListSql, which
 * starts from the base class's table-view query and adds joins through the Relations table plus
 * the item filter. It hands back the query parameters, and itemStore runs the query with them.
 * With getRowCount set, the same query is wrapped in an outer COUNT, so the count and the list
 * agree.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using jalsaRen.Core;
using jalsaRen.Core.Constants;
using jalsaRen.Core.Data;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Xml.TableDefinition;

namespace ZalteVel.Controls.Grids.DataProviders
{
	internal class GoodsRelatedCartGridDataProvider : GridDataProvider
	{

		public GoodsRelatedCartGridDataProvider(ILocalItemStore itemStore,
			TableView tableView)
			: base(itemStore, tableView, false)
		{
		}

		public int GetCountGoodsRelatedItems(Guid itemGuid,
			string baseTable,
			string relatedTable,
			string[] relationTypes)
		{
			// Passing true selects the COUNT wrapper, whose column alias "Count" is the name read
			// back below.
			string commandText = GetTableListSql(
				itemGuid,
				baseTable,
				relatedTable,
				relationTypes,
				out IEnumerable<DbQueryParameter> usedQueryParameters,
				true);


			DataSet dataSet = itemStore.SearchItemsIntoDataSet(commandText, usedQueryParameters);
			return GenericDataSetUtility<int>.GetValueFromDataSet(dataSet, "Count");
		}

		public DataSet GetGoodsRelatedItems(
			Guid itemGuid,
			string baseTable,
			string relatedTable,
			string[] relationTypes)
		{
			string commandText = GetTableListSql(
				itemGuid,
				baseTable,
				relatedTable,
				relationTypes,
				out IEnumerable<DbQueryParameter> usedQueryParameters);

			DataSet dataSet = itemStore.SearchItemsIntoDataSet(commandText, usedQueryParameters);

			// A result with no tables comes back as null, not as an empty DataSet, so callers must
			// check for null.
			if (!dataSet.DataSetHasTables())
			{
				return null;
			}

			return dataSet;
		}

		protected override bool EnsureRowsAreUnique()
		{
			return true;
		}

		private string GetTableListSql(
			Guid itemGuid,
			string baseTable,
			string relatedTable,
			string[] relationTypes,
			out IEnumerable<DbQueryParameter> usedQueryParameters,
			bool getRowCount = false)
		{
			StringBuilder sbConditions = new StringBuilder();
			List<DbQueryParameter> queryParameters = new List<DbQueryParameter>();

			// Получаем условие Where из настроек отображения таблицы
			string commandTailContactCondition = null;
			// The list variant uses the base query as is; the tail condition it returns is added
			// to the WHERE clause further down.
			if (!getRowCount)
			{
				sbConditions.Append(base.GetTableListSql(
					baseTable,
					out _,
					out commandTailContactCondition));
			}
			else
			{
				// The count variant counts the list query as a derived table (closed below), so the
				// table-view joins and WHERE tail narrow the count as they narrow the listed rows.
				// DISTINCT stops a cart linked several ways from counting twice.
				sbConditions.Append("SELECT COUNT(DISTINCT [ItemID]) AS Count FROM (").Append(base.GetTableListSql(
					baseTable,
					out _,
					out commandTailContactCondition));
			}

			// Only these three values are bound as parameters; the requested relation type ids and
			// the excluded ItemState value are put into the SQL text.
			queryParameters.Add(new DbQueryParameter("@ItemGUID", itemGuid));
			queryParameters.Add(new DbQueryParameter("@GoodsInCartRelationTypeID", 15));
			queryParameters.Add(new DbQueryParameter("@GoodsInfoRelationTypeID", 16));

			// The chain is base row to relatedTable through any requested type with Direction 1,
			// then base row to cart relation, then to info relation, whose ItemGUID2 must equal
			// the item guid.
			sbConditions.AppendFormat(
				" INNER JOIN Relations AS ItemRel ON {0}.ItemID = ItemRel.ItemGUID1 AND ItemRel.RelationTypeID IN ({1}) AND ItemRel.Direction = 1 AND ItemRel.ItemState <> {2}",
				baseTable,
				GetRelationsTypesIdsString(relationTypes),
				3);
			sbConditions.AppendFormat(" INNER JOIN {0} ON ItemRel.ItemGUID2 = {0}.ItemID", relatedTable);
			sbConditions.AppendFormat(
				" INNER JOIN Relations AS RelGoodsInCart ON {0}.ItemID = RelGoodsInCart.ItemGUID1 AND RelGoodsInCart.RelationTypeID = @GoodsInCartRelationTypeID AND RelGoodsInCart.ItemState <> {1}",
				baseTable,
				3);
			sbConditions.AppendFormat(
				" INNER JOIN Relations AS RelGoodsInfo ON RelGoodsInCart.ItemGUID2 = RelGoodsInfo.ItemGUID1 AND RelGoodsInfo.RelationTypeID = @GoodsInfoRelationTypeID AND RelGoodsInfo.ItemState <> {0}",
				3);
			// The same excluded ItemState value is applied to the base row as to each relation
			// join.
			sbConditions.AppendFormat(" WHERE RelGoodsInfo.ItemGUID2 = @ItemGUID AND {0}.ItemState <> {1}",
				baseTable,
				3);

			if (!string.IsNullOrEmpty(commandTailContactCondition))
			{
				// The parentheses keep an OR inside the tail condition from escaping the AND.
				sbConditions.AppendFormat(" AND ({0})", commandTailContactCondition);
			}
			if (getRowCount)
			{
				// Closes the derived table opened in the count branch and names it after the base
				// table.
				sbConditions.AppendFormat(") AS [{0}]", baseTable);
			}

			usedQueryParameters = queryParameters;
			return sbConditions.ToString();
		}

		/// <summary>
		/// Turns relation type names into a comma-separated id list; for example, types mapping to
		/// 4 and 7 give "4, 7, " and then "4, 7" once the trailing separator is cut off.
		/// </summary>
		private string GetRelationsTypesIdsString(string[] relationTypes)
		{
			StringBuilder relTypesStringBuilder = new StringBuilder();
			foreach (string relationType in relationTypes)
			{
				relTypesStringBuilder.AppendFormat("{0}, ", RelationTypes.GetRelationTypeId(relationType));
			}
			// Убираем последние 2 символа (, ) чтобы получить строку с последовательностью айди типов без последней запятой после них
			relTypesStringBuilder.Remove(relTypesStringBuilder.Length - 2, 2);

			return relTypesStringBuilder.ToString();
		}
	}
}
