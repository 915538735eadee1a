using System;
using System.Data;
using System.Collections;
using jalsaRen.Shared;

using jalsaRen.Core;
using jalsaRen.Core.Data;
using jalsaRen.Core.DataInterface;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Exceptions;

namespace jalsaRen.StandardEdition.Workflow
{
	/// <summary>
	/// Workflow
	/// </summary>
	public class Workflow : IWorkflow, ICacheable
	{
		#region variables
		/// <summary>
		/// Cache keyed by workflow name. Holds a copy of each model, and hits return a fresh copy,
		/// so callers never share or mutate the cached instance.
		/// </summary>
		private readonly Hashtable models = new Hashtable(10);
		/// <summary>
		/// Cache keyed by flow item GUID, holding copies of each flow's action. Hits are returned
		/// as copies for the same reason as models.
		/// </summary>
		private readonly Hashtable actions = new Hashtable(10);
		#endregion

		#region private methods
		/// <summary>
		/// Doubles single quotes so a value can sit inside a quoted filter literal, e.g. O'Neil
		/// becomes O''Neil. Null passes through as null.
		/// </summary>
		private static string EscapeValue(string value)
		{
			return value == null ? null : value.Replace("'", "''");
		}

		private OutlookItem[] SearchFlows(ILocalItemStore itemStore, string filter)
		{
			return itemStore.SearchItems(filter, GlobalItemTypeNames.Flows);
		}

		/// <summary>
		/// Returns null when the model is missing. Otherwise, for a null status it returns the
		/// start statuses, the flows with no parent. For a non-null status it returns the status
		/// itself, then roundtrip parents, then children. Duplicates are not removed.
		/// </summary>
		private string[] GetAvailableStatusIdentifiers(ILocalItemStore itemStore, string workflowName, string statusId)
		{
			OutlookItem model = GetWorkflowModel(itemStore, workflowName);
			if (model == null)
			{
				Logger.LogEntry(string.Format("Model with name {0} was not found.", workflowName), LogEntryType.Error);
				return null;
			}
			
			ArrayList statusIdentifiers = new ArrayList(10);
			// The current status always counts as available, so staying put passes
			// IsStatusItemAvailable.
			if (statusId != null)
			{
				statusIdentifiers.Add(statusId);
				// Roundtrip flows also allow moving back from the child to its parent status. The
				// model's ItemID is inserted without escaping, unlike statusId.
				OutlookItem[] parentStatusItems = SearchFlows(itemStore, string.Format("(ModelGUID = '{1}' AND Roundtrip = 1 AND ChildStatusGUID = '{0}')", EscapeValue(statusId), model.ItemID));
				if (parentStatusItems != null)
					foreach (OutlookItem parentStatusItem in parentStatusItems)
						if (parentStatusItem[GlobalFieldNames.ParentStatusGUID] != null)
							statusIdentifiers.Add(parentStatusItem[GlobalFieldNames.ParentStatusGUID].ToString());
			}

			// Format placeholders are swapped in the second branch: {1} is the model and {0} is
			// the status.
			string filter = statusId == null ?
				string.Format("ModelGUID = '{0}' AND ParentStatusGUID Is Null", model.ItemID) :
				string.Format("ModelGUID = '{1}' AND ParentStatusGUID = '{0}'", EscapeValue(statusId), model.ItemID);
			OutlookItem[] childStatusItems = SearchFlows(itemStore, filter);

			if (childStatusItems != null)
				foreach (OutlookItem childStatusItem in childStatusItems)
					if (childStatusItem[GlobalFieldNames.ChildStatusGUID] != null)
						statusIdentifiers.Add(childStatusItem[GlobalFieldNames.ChildStatusGUID].ToString());

			return (string[])statusIdentifiers.ToArray(typeof(string));
		}

		#endregion

		#region public members

		/// <summary>
		/// Gets all flows.
		/// </summary>
		/// <param name="itemStore">The source item store.</param>
		/// <param name="modelId">Workflow GUID.</param>
		/// <returns>OutlookItem[].</returns>
		public OutlookItem[] GetFlows(ILocalItemStore itemStore, string modelId)
		{
			return SearchFlows(itemStore, string.Format("ModelGUID = '{0}'", EscapeValue(modelId)));
		}

		/// <summary>
		/// Gets the flow with specified status identifiers.
		/// </summary>
		/// <param name="itemStore">The source item store.</param>
		/// <param name="parentStatusId">Parent status item GUID.</param>
		/// <param name="childStatusId">Child status item GUID.</param>
		/// <returns>array of OutlookItem</returns>
		public OutlookItem[] GetFlows(ILocalItemStore itemStore, string parentStatusId, string childStatusId)
		{
			// Exactly one GUID may be null. The null side is matched with Is Null rather than
			// being ignored.
			if (parentStatusId == null && childStatusId != null)
				return SearchFlows(itemStore, string.Format("ParentStatusGUID Is Null AND ChildStatusGUID = '{0}'", EscapeValue(childStatusId)));

			if (childStatusId == null && parentStatusId != null)
				return SearchFlows(itemStore, string.Format("ChildStatusGUID Is Null AND ParentStatusGUID = '{0}'", EscapeValue(parentStatusId)));

			if (childStatusId != null && parentStatusId != null)
				return SearchFlows(itemStore, string.Format("ParentStatusGUID = '{0}' AND ChildStatusGUID = '{1}'", EscapeValue(parentStatusId), EscapeValue(childStatusId)));

			// Reached only when both GUIDs are null.
			throw new NotImplementedException("ParentStatusGUID and ChildStatusGUID cannot be null.");
		}

		/// <summary>
		/// Gets the workflow model.
		/// </summary>
		/// <param name="itemStore">The source item store.</param>
		/// <param name="workflowName">Workflow enumeration type name.</param>
		/// <returns>work flow model</returns>
		public OutlookItem GetWorkflowModel(ILocalItemStore itemStore, string workflowName)
		{
			// The lookup and insert happen under one lock, so concurrent callers cannot both add
			// the same key. Without it, Hashtable.Add would throw on the duplicate.
			lock (models)
			{
				if (models.ContainsKey(workflowName))
					return ((OutlookItem)models[workflowName]).Copy();

				OutlookItem[] enumTypes = itemStore.SearchItems(string.Format("EnumName = '{0}'", EscapeValue(workflowName)), GlobalItemTypeNames.EnumTypes);
				// Requires exactly one matching enum type and exactly one model. Zero or several
				// matches give null, and nothing is cached, so later calls search again.
				if (enumTypes != null && enumTypes.Length == 1)
				{
					OutlookItem[] modelItems = itemStore.SearchItems(string.Format("EnumTypeGUID = '{0}'", enumTypes[0].ItemID), GlobalItemTypeNames.Models);
					if (modelItems != null && modelItems.Length == 1)
					{
						OutlookItem model = modelItems[0];
						// The cache keeps its own copy, and the caller gets the fetched instance.
						models.Add(workflowName, model.Copy());
						return model;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Gets the flow action.
		/// </summary>
		/// <param name="itemStore">The source item store.</param>
		/// <param name="flowId">Flow item GUID.</param>
		/// <returns>attached workflow action</returns>
		public OutlookItem GetFlowAction(ILocalItemStore itemStore, string flowId)
		{
			lock (actions)
			{
				if (actions.ContainsKey(flowId))
					return ((OutlookItem)actions[flowId]).Copy();

				OutlookItem action = RelationsManager.GetSingleRelatedItem(itemStore, flowId, GlobalItemTypeNames.Actions, "WORKFLOWACTION");
				// A missing action is not cached, so later calls query the relation again.
				if (action != null)
				{
					actions.Add(flowId, action.Copy());
					return action;
				}
			}
			return null;
		}

		/// <summary>
		/// Gets the available status items.
		/// </summary>
		/// <param name="itemStore">The source item store.</param>
		/// <param name="workflowName">Workflow enumeration type name.</param>
		/// <param name="statusId">Status item GUID.</param>
		/// <returns>array of available status items</returns>
		public OutlookItem[] GetAvailableStatusItems(ILocalItemStore itemStore, string workflowName, string statusId)
		{
			string[] statusIdentifiers = GetAvailableStatusIdentifiers(itemStore, workflowName, statusId);
			// An empty list is reported as null instead of an empty array, to avoid loading
			// nothing.
			if (statusIdentifiers == null || statusIdentifiers.Length == 0) return null;
			return itemStore.LoadItems(statusIdentifiers, GlobalItemTypeNames.EnumValues);
		}

		/// <summary>
		/// Determines whether status item is available.
		/// </summary>
		/// <param name="itemStore">The source item store.</param>
		/// <param name="workflowName">Workflow enumeration type name.</param>
		/// <param name="currentStatusId">Currrent status item GUID.</param>
		/// <param name="statusId">Status item GUID.</param>
		/// <returns>True if available; False otherwise.</returns>
		public bool IsStatusItemAvailable(ILocalItemStore itemStore, string workflowName, string currentStatusId, string statusId)
		{
			// A null current status checks against the start statuses only.
			string[] statusIdentifiers = GetAvailableStatusIdentifiers(itemStore, workflowName, currentStatusId);
			if (statusIdentifiers == null) return false;
			// The comparison is exact, ordinal and case-sensitive on the GUID strings.
			if (Array.IndexOf(statusIdentifiers, statusId) == -1) return false;
			return true;
		}

		/// <summary>
		/// Changes the workflow status.
		/// </summary>
		/// <param name="itemStore">The source item store.</param>
		/// <param name="parentItem">The item to be changed.</param>
		/// <param name="userId">The user identifier.</param>
		/// <param name="previousStatusId">Item GUID of previous status.</param>
		/// <param name="currentStatusId">Item GUID of currrent status.</param>
		public void WorkflowStatusChanged(ILocalItemStore itemStore, OutlookItem parentItem, string userId, string previousStatusId, string currentStatusId)
		{
			// The history item must be saved before the relation is built, because the relation
			// uses its ItemID.
			OutlookItem item = new OutlookItem();
			item.ParentID = GlobalItemTypeNames.WorkflowHistory;
			ItemManager.SetCreatedItemCompulsoryFields(item, userId);
			ItemManager.SetChangedItemCompulsoryFields(item, userId);
			item[GlobalFieldNames.ParentStatusGUID] = previousStatusId;
			item[GlobalFieldNames.ChildStatusGUID] = currentStatusId;
			itemStore.SaveItem(item);

			Relation relation = new Relation(itemStore, item.ItemID, parentItem.ItemID, ObjectTypeItem.ObjectTypeId(itemStore, item.ParentID),
				ObjectTypeItem.ObjectTypeId(itemStore, parentItem.ParentID));
			// The relation's user is the logged-in user, not the userId parameter that is stamped
			// on the history item.
			relation.UserId = PluginManager.PermissionManagerInterface.UserItem.ItemID;
			relation.SaveRelation();
		}

		/// <summary>
		/// Gets the name of the work flow.
		/// </summary>
		/// <param name="itemStore">The item store.</param>
		/// <param name="parentType">Type of the parent.</param>
		public string GetWorkFlowName(ILocalItemStore itemStore, string parentType)
		{
			if (string.IsNullOrEmpty(parentType))
				return string.Empty;

			try
			{
				string sqlppl = string.Format("SELECT Models.ParentType, EnumTypes.EnumName FROM Models INNER JOIN EnumTypes ON Models.EnumTypeGUID = EnumTypes.ItemID WHERE (Models.ParentType = '{0}')", EscapeValue(parentType));
				DataSet wdata = itemStore.SearchItemsIntoDataSet(sqlppl);
				// Takes EnumName from row 0, or an empty string when there is none. If several
				// models share the parent type, the first row wins.
				return DataSetUtility<string>.GetValueFromDataSet(wdata, GlobalFieldNames.EnumName, 0, string.Empty);
			}
			catch (Exception ex)
			{
				// Any failure is rewrapped, with the original kept as the inner exception.
				throw new jalsaRenGeneralException(ex.Message, ex);
			}
		}
			#endregion public members
			#region ICacheable Members

		/// <summary>
		/// Each cache is cleared under its own lock, matching the locks used by the readers.
		/// </summary>
		public void PurgeCache()
		{
			lock (models) { models.Clear(); }
			lock (actions) { actions.Clear(); }
		}
		#endregion
	}
}
