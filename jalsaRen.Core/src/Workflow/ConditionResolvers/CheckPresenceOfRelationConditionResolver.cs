using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using jalsaRen.Core.Data;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Xml.Actions;
using Action = jalsaRen.Core.Xml.Actions.Action;

namespace jalsaRen.Core.Workflow.ConditionResolvers
{
    using RelationsManager = jalsaRen.Core.Data.RelationsManager;
	/// <summary>
	/// Pressence of relations condition resolver type.
	/// </summary>
	internal class CheckPresenceOfRelationConditionResolver : BaseConditionResolver
	{
		/// <summary>
		/// Initializes new instance of the <see cref="CheckPresenceOfRelationConditionResolver"/> class. 
		/// </summary>
		/// <param name="itemStore"><see cref="ILocalItemStore"/> instance that is to be used to access local items.</param>
		public CheckPresenceOfRelationConditionResolver(ILocalItemStore itemStore) : base(itemStore) {}

		/// <summary>
		/// Evaluates provided condition against the provided context.
		/// </summary>
		/// <param name="condition">Condition to evaluate.</param>
		/// <param name="context"><see cref="EvaluationContext"/> instance on which the evaluation is to be performed.</param>
		/// <returns><c>True</c> if condition is met (i.e. it evaluates as true), <c>false</c> otherwise.</returns>
		public override bool Evaluate(Action condition, EvaluationContext context)
		{
			if (condition == null) throw new ArgumentNullException(nameof(condition));
			if (condition.Type != "CheckPresenceOfRelation") throw new ArgumentException(
				$"This condition resolver cannot evaluate condition of type '{condition.Type}'.");

			if (context == null) throw new ArgumentNullException(nameof(context));

			// The direct link field name joins table and relation type, e.g. "Contacts" and
			// "OWNER" give "Contacts_OWNER".
			string link = $"{condition.RelatedTable}_{condition.RelationType}";

			// The filter is built before the branches, so an empty expression value throws even
			// when the direct link is null and the result would be false.
			string filter = BuildFilter(condition.RelatedConditions, condition.RelatedTable, context);

			// Relation types other than GENERAL that have a link field on the item are resolved
			// through that field instead of the relation tables.
			if (condition.RelationType != "GENERAL" && context.Item.GetField(link) != null)
			{
				// An unset link means no related item, so the condition fails regardless of the
				// filter.
				if (context.Item.GetField(link).Value == null) return false;
				// With no related conditions, a set link alone satisfies the condition.
				if (filter == null) return true;

				Guid itemId = (Guid) context.Item.GetField(link).Value;
				// Matches only the linked record, and only if it also satisfies the filter.
				return !((IItemStore) ItemStore).SearchItemsIdentifiers("[" + ItemStore.GetPrimaryKeyColumnName() +
					"] = @ItemID AND ( " + filter + " )", condition.RelatedTable,
					new[] { new DbQueryParameter("@ItemID", itemId) }, null).IsEmpty();
			}

			// A related field check ignores RelatedConditions and compares one field against one
			// resolved value.
			if (!string.IsNullOrEmpty(condition.RelatedField))
			{
				Dictionary<string, OutlookItem> contextItems = GetContextItems(context);
                // Single quotes are doubled so the value stays inside the SQL string literal, e.g.
                // O'Neil becomes O''Neil.
                string fldValue = ActionHandler.GetParameterValue(condition.RelatedFieldValue, contextItems, ItemStore).Replace("'", "''");
			    return !new RelationsManager(ItemStore).GetRelatedItemVersions(context.Item.ItemGuid, condition.RelatedTable,
					condition.RelationType, condition.RelatedField + " = '" + fldValue + "'", null, false).IsEmpty();
            }

			RelationsManager relationsManager = new RelationsManager(ItemStore);

		    // An empty relation type searches across all relation types.
		    if (string.IsNullOrEmpty(condition.RelationType))
		        return !relationsManager.GetAnyRelationRelatedItemIdentifiers(context.Item.ItemGuid, condition.RelatedTable, filter).IsEmpty();
		    
            return !relationsManager.GetRelatedItemVersions(context.Item.ItemGuid, condition.RelatedTable,
                condition.RelationType, filter, null, false).IsEmpty();
		}

		/// <summary>
		/// Builds a valid filter based on the provided related conditions and context.
		/// </summary>
		/// <param name="relatedConditions">Related conditions, i.e. conditions on the related item.</param>
		/// <param name="relatedTable">Name of the related table.</param>
		/// <param name="context">Current evaluation context.</param>
		/// <returns>Valid filter usable in the SELECT DB query.</returns>
		private string BuildFilter(string relatedConditions, string relatedTable, EvaluationContext context)
		{
			// Null means no restriction, which callers treat differently from an empty filter.
			if (string.IsNullOrEmpty(relatedConditions)) return null;

			IDictionary<string, string> condList = new KeyValueSequenceBuilder().ParseKeyValueSequence(relatedConditions);
			if (condList == null || condList.Count == 0) return null;

			Dictionary<string, OutlookItem> contextItems = GetContextItems(context);

			StringBuilder filterBuilder = new StringBuilder();

			foreach (string key in condList.Keys)
			{
				string fieldValue = ActionHandler.GetParameterValue(condList[key], contextItems, ItemStore);

				// An empty value would produce a comparison against an empty string, so it is
				// rejected instead of silently matching nothing.
				if (String.IsNullOrEmpty(fieldValue))
					throw new InvalidOperationException(String.Concat(
						"Unable to compare field '", key, "' value against nothing. Expression '", condList[key],
						"' has yielded an empty result."));

				// Keys are inserted unquoted as column names; each entry becomes "key = 'value'
				// AND ".
				filterBuilder.AppendFormat("{0} = '{1}' AND ", key, fieldValue.Replace("'", "''"));
			}

			// Removes the last "AND " of the trailing " AND ", leaving one trailing space, e.g. "A
			// = '1' AND B = '2' ".
			if (filterBuilder.Length > 0) filterBuilder.Remove(filterBuilder.Length - 4, 4);

			return filterBuilder.ToString();
		}
	}
}
