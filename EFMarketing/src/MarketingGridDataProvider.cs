using jalsaRen.Core.Data;
using jalsaRen.Core.Data.Helpers;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Xml.TableDefinition;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using jalsaRen.Core.Extensions;
using System.Data;

namespace EFMarketing
{
	/// <summary>
	/// Builds the list or count query of campaigns related to a company, contact or lead.
	/// </summary>
	internal class MarketingGridDataProvider : GridDataProvider
	{					 

		#region Constructors

		public MarketingGridDataProvider(ILocalItemStore itemStore, TableView tableView)
			: base(itemStore, tableView, false)
		{

		}

		/// <summary>
		/// Rows may be duplicated because one campaign can match through both joins.
		/// </summary>
		protected override bool EnsureRowsAreUnique() => true;

		#endregion

		#region Publics

		public int GetCountMarketingRelatedItems(ItemIdentificator participantItem)
		{
			// Count mode counts DISTINCT ItemID over the list query, so a campaign reached by both
			// joins is counted once.
			string sSQL = GetTableListSql(participantItem , out IEnumerable<DbQueryParameter> queryParameters,true);

			DataSet ds = itemStore.SearchItemsIntoDataSet(sSQL, queryParameters);

			return GenericDataSetUtility<int>.GetValueFromDataSet(ds, "Count");
		}

		public DataSet GetMarketingRelatedItems(ItemIdentificator participantItem)
		{
			
			string sSQL = GetTableListSql(participantItem, out IEnumerable<DbQueryParameter> queryParameters);

			DataSet ds = itemStore.SearchItemsIntoDataSet(sSQL, queryParameters);

			// Null means the query produced no tables; an empty table is still returned.
			if (!ds.DataSetHasTables()) return null;   
			
			return ds;
		}

		#endregion

		#region Privates

		private string GetTableListSql(ItemIdentificator participantItem , out IEnumerable<DbQueryParameter> usedQueryParameters ,bool getRowCount = false)
		{
			string folderName = "Marketing";
			StringBuilder sb = new StringBuilder();
			string columnSql = null;
			string joinSql = null;

			List<DbQueryParameter> queryParameters;

			if (!getRowCount)
			{
				sb.Append(base.GetTableListSql(folderName, out columnSql, out joinSql));
			}
			else
			{
				// The list query is counted as a derived table (closed below), so its joins and the
				// view's filter in joinSql narrow the count as they narrow the list.
				sb.Append("SELECT COUNT(DISTINCT [ItemID]) AS Count FROM (").Append(base.GetTableListSql(folderName, out columnSql, out joinSql));
			}				

			//joins
			queryParameters = new List<DbQueryParameter>() { new DbQueryParameter("@ItemGUID", participantItem.ItemGuid) };

			//kontaktni osoby v marketingu ktere jsou propojene pomoci participantu
			sb.AppendFormat(" LEFT OUTER JOIN [MarketingList] ON [MarketingList].[MarketingGUID] = [{0}].[ItemID]", folderName);
			// The participant column depends on the parent folder, e.g. a contact matches its own
			// column in MarketingList.
			sb.AppendFormat(" AND [MarketingList].[{0}] = @ItemGUID",  MarketingListHelper.GetParticipantColumnName(participantItem.FolderName));

			//kontaktni osoby v marketingu ktere jsou kopledne pomoci relation
			sb.AppendFormat(" LEFT OUTER JOIN [Relations] ON [Relations].[ItemGUID2] = [{0}].[ItemID]", folderName);
			sb.Append(" AND [Relations].[ItemGUID1] = @ItemGUID");
					   
			// A NULL state from an unmatched outer join is replaced by Deleted, so a campaign
			// qualifies only if at least one join found a live row.
			sb.AppendFormat(" WHERE (ISNULL([MarketingList].[ItemState], {0}) <> {0} OR ISNULL([Relations].[ItemState], {0}) <> {0})", (int)ItemState.isRemoved);
			sb.AppendFormat(" AND [{0}].[ItemState] <> {1}", folderName, (int)ItemState.isRemoved);

			if (!String.IsNullOrEmpty(joinSql))
			{
				sb.AppendFormat(" AND ({0})", joinSql);
			}
			if (getRowCount)
			{
				sb.AppendFormat(") AS [{0}]", folderName);
			}
			usedQueryParameters = queryParameters;
			return sb.ToString();
		}

		#endregion
	}
}
