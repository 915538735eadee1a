/*
 * Builds and runs a SQL count of the items related to a parent item, across the supported folder
 * tables. The public constructor narrows the folder list to the tables that actually occur in the
 * relation items. That one list then drives the FROM joins, the WHERE filter and the parameter
 * list. These three must stay in step, because each folder contributes an "@<folder>ObjectTypeId"
 * parameter that the generated SQL references. GetHubViewDataCount puts SELECT COUNT, FROM and
 * WHERE together and runs them through the item store. The protected builders let derived classes
 * reuse the same joins for other queries.
 */
using System;
using System.CodeDom;
using System.Linq;
using System.Collections.Generic;
using System.Data;
using System.Text;
using jalsaRen.Core.Data;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI.Data;
using jalsaRen.Core.GUI.Grid.Helpers;
using jalsaRen.Core.GUI.Helpers;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Xml.Base;
using jalsaRen.Core.Constants;

namespace jalsaRen.Core.GUI.Grid.Data
{
	public class HubViewGridDataProviderBase
	{
		/// <summary>
		/// Starts as every supported folder name. The protected constructor keeps this full list,
		/// and the public constructor replaces it with a filtered copy.
		/// </summary>
		protected readonly string[] relatedFolderNames = HubHelper.SupportedFolderNames;
		protected readonly IUserLicenseLocalItemStore itemStore;
		protected readonly Guid? parentItemGuid;

		public HubViewGridDataProviderBase(IUserLicenseLocalItemStore itemStore, Guid parentItemGuid, RelationItem[] relationItems)
			: this(itemStore)
		{
			if (relationItems == null)
			{
				throw new ArgumentNullException(nameof(relationItems));
			}

			// Keeps only the supported folder names found in the relation items, each once, in
			// first-seen order. An empty result turns the OR lists in the FROM and WHERE clauses
			// into conditions that match no rows.
			this.parentItemGuid = parentItemGuid;

			// Keeps only supported folder names that appear in the relation items, once each in
			// first-seen order; an empty result turns the OR lists in the FROM and WHERE clauses
			// into a condition that matches no rows.
			relatedFolderNames = relationItems
				.Where(x => relatedFolderNames.Contains(x.TableName))
				.Select(x => x.TableName)
				.Distinct()
				.ToArray();
		}

		protected HubViewGridDataProviderBase(IUserLicenseLocalItemStore itemStore)
		{
			if (itemStore == null)
			{
				throw new ArgumentNullException(nameof(itemStore));
			}

			this.itemStore = itemStore;
		}

		public int GetHubViewDataCount()
		{
			// The alias Count is the column name that the result lookup below reads back.
			StringBuilder queryBuilder = new StringBuilder("SELECT COUNT(*) Count ");
			AppendFromClause(queryBuilder);
			AppendWhereClause(queryBuilder);

			DataSet resultDataSet = itemStore.SearchItemsIntoDataSet(queryBuilder.ToString(), GetQueryParameters());

			// A result set with no data counts as zero instead of failing in the lookup.
			if (!resultDataSet.DataSetHasData())
			{
				return 0;
			}

			return GenericDataSetUtility<int>.GetValueFromDataSet(resultDataSet, "Count");
		}

		protected List<DbQueryParameter> GetQueryParameters()
		{
			// @ItemGUID is added even when the parent GUID is null. The SQL only references it
			// when a parent is set.
			List<DbQueryParameter> queryParameters = new List<DbQueryParameter>
			{
				new DbQueryParameter("@ItemGUID", parentItemGuid)
			};

			foreach (string folderName in relatedFolderNames)
			{
				// Each folder gets its object type ID under the same name that
				// GetObjectTypeIdParameterName produces inside the SQL. If a folder were missing
				// here, the query would reference an undefined parameter.
				queryParameters.Add(new DbQueryParameter(GetObjectTypeIdParameterName(folderName), jalsaRen.Core.Data.ObjectTypeItem.ObjectTypeId(itemStore, folderName)));
			}

			return queryParameters;
		}

		protected void AppendFromClause(StringBuilder queryBuilder, bool joinGroupsByGroupRelation = false)
		{
			queryBuilder.AppendLine();

			queryBuilder.AppendLine("FROM (");
			// The inner subquery collects distinct related items and their object types, leaving
			// out relations whose ItemState is 3. Without a parent GUID, the WHERE clause begins
			// directly with the ItemState test.
			queryBuilder.AppendLine($"SELECT DISTINCT ItemGUID2 ItemGUID, ObjectTypeID2 ObjectTypeID\r\n" +
				$"\tFROM Relations\r\n\tWHERE {(parentItemGuid.HasValue ? "ItemGUID1 = @ItemGUID AND" : "")}\r\n\t\tItemState <> 3\r\n\t\tAND (");

			// Tracks whether a condition has already been written, so that "OR" goes only between
			// conditions and never before the first one.
			bool addOr = false;

			foreach (string folderName in relatedFolderNames)
			{
				if (addOr)
				{
					queryBuilder.Append("OR ");
				}

				switch (folderName)
				{
					// Carts and Tasks add relation-type restrictions on top of the object type
					// match. Every other folder matches on object type alone.
					case Tables.Carts:
						queryBuilder.AppendLine("ObjectTypeID2 = " + GetObjectTypeIdParameterName(Tables.Carts) +
							" " + "AND (RelationTypeID IN (9, 1, 12, 10))");
						break;
					case Tables.Tasks:
						queryBuilder.AppendLine("ObjectTypeID2 = " + GetObjectTypeIdParameterName(Tables.Tasks) +
							" " + "AND (RelationTypeID <> 38 OR RelationTypeID = 38 AND Direction = 2)");
						break;
					default:
						queryBuilder.AppendLine("ObjectTypeID2 = " + GetObjectTypeIdParameterName(folderName));
						break;
				}
				addOr = true;
			}

			// With no folders, "1 = 0" keeps the parenthesised condition valid SQL that matches
			// nothing.
			if (!addOr)
			{
				queryBuilder.AppendLine("1 = 0");
			}

			queryBuilder.AppendLine(")");

			// For carts, a UNION adds carts reached through GoodsInCart rows. The IS NOT NULL test
			// on the left-joined relation keeps only the goods that have a matching relation of
			// type 22. When there is no parent, any such relation qualifies.
			if (relatedFolderNames.Contains(Tables.Carts))
			{
				queryBuilder.AppendLine("UNION");
				queryBuilder.AppendLine($@"
    SELECT DISTINCT GoodsInCartCartRelations.ItemGUID2, GoodsInCartCartRelations.ObjectTypeID2
	FROM GoodsInCart
		INNER JOIN Relations GoodsInCartCartRelations
			ON GoodsInCartCartRelations.RelationTypeID = 15
			AND GoodsInCartCartRelations.ItemGUID1 = GoodsInCart.ItemID
			AND GoodsInCartCartRelations.ItemState <> 3
		LEFT OUTER JOIN Relations ProjectGoodsInCartRelations 
			ON ProjectGoodsInCartRelations.RelationTypeID = 22
			{(parentItemGuid.HasValue ? "AND ProjectGoodsInCartRelations.ItemGUID1 = @ItemGUID" : "")}
			AND ProjectGoodsInCartRelations.ItemGUID2 = GoodsInCart.ItemID
			AND ProjectGoodsInCartRelations.ItemState <> 3
	WHERE ProjectGoodsInCartRelations.ItemID IS NOT NULL");
			}
			// The derived table is aliased Relations, and the joins below refer to it under that
			// name.
			queryBuilder.AppendLine(") Relations");

			foreach (string folderName in relatedFolderNames)
			{
				// Each folder table is left-joined only on rows whose object type equals that
				// folder's ID. A row therefore fills the columns of its own folder table, and the
				// other folder tables stay NULL.
				queryBuilder.AppendLine($"LEFT OUTER JOIN {folderName} ON {folderName}.ItemID = Relations.ItemGUID AND ObjectTypeId = " + GetObjectTypeIdParameterName(folderName));
			}

			if (relatedFolderNames.Contains(Tables.Tasks))
			{
				// Tasks.StateEn can be referenced here because the Tasks table is guaranteed to
				// have been joined by the loop above.
				queryBuilder.AppendLine("LEFT OUTER JOIN EnumValues ItemStatus ON Tasks.StateEn = ItemStatus.ItemID");
			}

			string[] enumValuesRequiringFolderNames = { Tables.Journal, Tables.Documents, Tables.WorkReports, Tables.Carts };
			if (enumValuesRequiringFolderNames.Any(x => relatedFolderNames.Contains(x)))
			{
				// The CASE chooses the enum column per row by object type. For example, a
				// Documents row joins on Documents.DocTypeEn, a WorkReports row on WorkReportEn,
				// and the remaining folders on TypeEn.
				queryBuilder.AppendLine("LEFT OUTER JOIN EnumValues ItemType ON CASE ObjectTypeID");

				foreach (string folderName in relatedFolderNames.Where(x => enumValuesRequiringFolderNames.Contains(x)))
				{
					queryBuilder.Append("WHEN " + GetObjectTypeIdParameterName(folderName) + " THEN ");

					switch (folderName)
					{
						case Tables.Documents:
							queryBuilder.AppendLine($"Documents.DocTypeEn");
							break;
						case Tables.WorkReports:
							queryBuilder.AppendLine($"WorkReports.WorkReportEn");
							break;
						default:
							queryBuilder.AppendLine($"{folderName}.TypeEn");
							break;
					}
				}
				queryBuilder.AppendLine($"END = ItemType.ItemID");
			}

			string[] itemOwnerRequiringFolderNames = { Tables.Calendar, Tables.Journal, Tables.Documents, Tables.Carts };
			if (itemOwnerRequiringFolderNames.Any(x => relatedFolderNames.Contains(x)))
			{
				// The owner and creator joins follow the same CASE pattern, each over its own
				// subset of folders.
				queryBuilder.AppendLine("LEFT OUTER JOIN Users ItemOwner ON CASE ObjectTypeID");

				foreach (string folderName in relatedFolderNames.Where(x => itemOwnerRequiringFolderNames.Contains(x)))
				{
					queryBuilder.AppendLine("WHEN " + GetObjectTypeIdParameterName(folderName) + " THEN " + $"{folderName}.OwnerGUID");
				}
				queryBuilder.AppendLine("END = ItemOwner.ItemID");
			}

			string[] itemCreatorRequiringFolderNames = { Tables.Journal, Tables.Documents, Tables.WorkReports, Tables.Carts };
			if (itemCreatorRequiringFolderNames.Any(x => relatedFolderNames.Contains(x)))
			{
				queryBuilder.AppendLine("LEFT OUTER JOIN Users ItemCreator ON CASE ObjectTypeID");

				foreach (string itemResultFolderName in relatedFolderNames.Where(x => itemCreatorRequiringFolderNames.Contains(x)))
				{
					queryBuilder.AppendLine("WHEN " + GetObjectTypeIdParameterName(itemResultFolderName) + " THEN " + $"{itemResultFolderName}.CreatedByGUID");
				}
				queryBuilder.AppendLine("END = ItemCreator.ItemID");
			}

			// A left join of category groups yields one row per matching group relation. An item
			// with several category groups can therefore appear more than once.
			if (joinGroupsByGroupRelation)
			{
				queryBuilder.AppendLine("LEFT OUTER JOIN Relations GroupRelations ON CASE ObjectTypeID");

				foreach (string itemResultFolderName in relatedFolderNames)
				{
					queryBuilder.AppendLine("WHEN " + GetObjectTypeIdParameterName(itemResultFolderName) + " THEN " + $"{itemResultFolderName}.ItemID");
				}
				queryBuilder.AppendLine("END = GroupRelations.ItemGUID1 AND GroupRelations.RelationTypeID = 2 AND GroupRelations.ObjectTypeID2 = dbo.GetObjectTypeID('Groups') AND GroupRelations.ItemState <> 3");
				queryBuilder.AppendLine("LEFT JOIN Groups ON GroupRelations.ItemGUID2 = Groups.ItemID AND Groups.IsCategory = 1");
			}
		}

		protected void AppendWhereClause(StringBuilder queryBuilder)
		{
			queryBuilder.AppendLine("WHERE ");
			// Left-joined folder tables that did not match give NULL, and NULL <> 3 is not true.
			// Rows are kept only when at least one folder table matched and its ItemState is not
			// 3.
			AppendFilter(queryBuilder, folderName => $"{folderName}.ItemState <> 3");
		}

		/// <summary>
		/// Writes a parenthesised OR of filterExpression applied to each folder name. With no
		/// folders it writes "1 = 0".
		/// </summary>
		private void AppendFilter(StringBuilder queryBuilder, Func<string, string> filterExpression)
		{
			queryBuilder.AppendLine("(");
			bool addOr = false;

			foreach (string folderName in relatedFolderNames)
			{
				if (addOr)
				{
					queryBuilder.Append("OR ");
				}

				queryBuilder.AppendLine(filterExpression.Invoke(folderName));

				addOr = true;
			}

			if (!addOr)
			{
				queryBuilder.AppendLine("1 = 0");
			}

			queryBuilder.AppendLine(")");
		}

		protected string GetObjectTypeIdParameterName(string folderName)
		{
			// For example, "Tasks" becomes "@TasksObjectTypeId".
			return "@" + folderName + "ObjectTypeId";
		}
	}
}
