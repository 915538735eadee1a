/*
 * Resolves workflow models, statuses, flows and their attached actions from an item store, records
 * status changes as workflow history items, and decides from a user's role groups whether workflow
 * actions lock a form or field or may be ignored. A model either uses flows, which are
 * parent-to-child status transitions each carrying an action, or runs in simple mode, where any
 * status of its enum type is reachable and actions hang directly on statuses. Lookups of model by
 * workflow name, action by flow and action by status are memoised in three static dictionaries,
 * each guarded by its own lock and emptied together by PurgeCache. History items, ordered by
 * creation time, are mapped back to their actions, and the OnSaved lock actions on those are
 * checked against the user's completion level.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using jalsaRen.Core.Data;
using jalsaRen.Core.Enums;
using jalsaRen.Core.Exceptions;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Xml.Actions;
using Action = jalsaRen.Core.Xml.Actions.Action;
using jalsaRen.Core.Xml.TableDefinition;
using ActionEventType = jalsaRen.Core.Enums.ActionEventType;
using static jalsaRen.Core.Data.PermissionsManager;

namespace jalsaRen.Core.Workflow
{
    using RelationsManager = jalsaRen.Core.Data.RelationsManager;
    public class BasicWorkflowManager
    {
        /// <summary>
        /// Public column name constants for the current and previous workflow state fields of an
        /// item.
        /// </summary>
        public const string ITEM_STATE_FIELD_NAME = "StateEn";

        public const string PREVIOUS_ITEM_STATE_FIELD_NAME = "PrevStateEn";

        /// <summary>
        /// Column in the Models table that marks a model as flow based; it is read by every model
        /// lookup and by the workflow name query.
        /// </summary>
        private const string IS_USING_FLOWS_FIELD_NAME = "IsUsingFlows";

        /// <summary>
        /// Cache from flow guid to its first action guid, filled by GetFlowAction; only found
        /// actions are stored, so a flow with no action is queried again on every call.
        /// </summary>
        private static readonly Dictionary<Guid, Guid?> _flowActions = new Dictionary<Guid, Guid?>();

        /// <summary>
        /// Cache from status guid to its first action guid, filled by GetStatusAction under the
        /// same rule of storing hits only.
        /// </summary>
        private static readonly Dictionary<Guid, Guid?> _statusActions = new Dictionary<Guid, Guid?>();

        /// <summary>
        /// Cache from workflow (enum) name to model guid and flow flag, filled by
        /// GetWorkflowModelGuid when a model is found.
        /// </summary>
        private static readonly Dictionary<string, WorkflowModel> _models = new Dictionary<string, WorkflowModel>();
        
        /// <summary>
        /// Each cache is cleared under its own lock, one after another, so the three are not
        /// emptied as a single step; a lookup running between two clears can still hit a stale
        /// entry in a cache not yet cleared.
        /// </summary>
        public static void PurgeCache()
        {
            lock (_models)
                _models.Clear();
            lock (_flowActions)
                _flowActions.Clear();
            lock (_statusActions)
                _statusActions.Clear();
        }


        /// <summary>
        /// Gets workflow model guid.
        /// </summary>
        /// <param name="itemStore">The local item store.</param>
        /// <param name="parentTypeGuid">Model parent type guid to find.</param>
        /// <param name="isUsingFlows">if set to <c>true</c> flows are used.</param>
        /// <returns>Workflow model guid or null.</returns>
        public static Guid? GetWorkflowModelByParentTypeGuid(IItemStore itemStore, Guid parentTypeGuid,
            out bool isUsingFlows)
        {
            // Reads only the primary key column and the flow flag of Models rows whose ParentType
            // matches; when several models share the parent type, the first returned row wins.
            if (itemStore == null)
                throw new ArgumentNullException("itemStore");
            var guidColumnName = itemStore.GetPrimaryKeyColumnName();
            var ds = itemStore.SearchItemsIntoDataSet("ParentType = @ParentTypeGuid", "Models",
                new[] { new DbQueryParameter("@ParentTypeGuid", parentTypeGuid) }, null,
                new[] { guidColumnName, IS_USING_FLOWS_FIELD_NAME });
            // No model for the type: the flag is reported as false and null is returned, which
            // IsWorkflowAttachedToItemType treats as not attached.
            if (!ds.DataSetHasData())
            {
                isUsingFlows = false;
                return null;
            }
            var row = ds.GetFirstRow();
            // A null IsUsingFlows value falls back to false.
            isUsingFlows = row.GetBoolean(IS_USING_FLOWS_FIELD_NAME, false).Value;
            return row.GetGuid(guidColumnName);
        }

        /// <summary>
        /// Resolves a workflow by its enum name in two steps, name to enum type guid in EnumTypes
        /// and then enum type to model, caching the result per name.
        /// </summary>
        internal static Guid? GetWorkflowModelGuid(IItemStore itemStore, string workflowName, out bool isUsingFlows)
        {
            if(itemStore == null)
                throw new ArgumentNullException("itemStore");
            if (String.IsNullOrEmpty(workflowName))
                throw new ArgumentNullException("workflowName");
            // The whole lookup, store queries included, runs inside the lock, so concurrent
            // callers for any workflow name wait on each other while the store is queried.
            lock (_models)
            {
                if (_models.ContainsKey(workflowName))
                {
                    var model = _models[workflowName];
                    isUsingFlows = model.IsUsingFlows;
                    return model.ItemGuid;
                }
                var ids = itemStore.SearchItemsIdentifiers("EnumName = @WorkflowName", "EnumTypes",
                    new[] {new DbQueryParameter("@WorkflowName", workflowName)}, null);
                // An unknown workflow name is not cached, so it is looked up again on every call.
                if (ids.IsEmpty())
                {
                    isUsingFlows = false;
                    return null;
                }
                // Only the first enum type found for the name is used.
                var modelGuid = GetWorkflowModelByEnumTypeGuid(itemStore, ids[0].ItemGuid, out isUsingFlows);
                // An enum type without a model is likewise left out of the cache; isUsingFlows was
                // already set to false by the called method.
                if (!modelGuid.HasValue)
                {
                    return null;
                }
                _models.Add(workflowName, new WorkflowModel(modelGuid.Value, isUsingFlows));
                return modelGuid.Value;
            }
        }

        /// <summary>
        /// Reports false both when the model is simple and when no model exists for the name, since
        /// the out flag defaults to false in every miss path.
        /// </summary>
        public static bool IsWorkflowUsingFlows(IItemStore itemStore, string workflowName)
        {
            bool isUsingFlows;
            GetWorkflowModelGuid(itemStore, workflowName, out isUsingFlows);
            return isUsingFlows;
        }

        /// <summary>
        /// Gets workflow model guid.
        /// </summary>
        /// <param name="itemStore">The local item store.</param>
        /// <param name="enumTypeGuid">Model enum type guid to find.</param>
        /// <param name="isUsingFlows">if set to <c>true</c> flows are used.</param>
        /// <returns>Workflow model guid or null.</returns>
        public static Guid? GetWorkflowModelByEnumTypeGuid(IItemStore itemStore, Guid enumTypeGuid,
            out bool isUsingFlows)
        {
            if (itemStore == null)
                throw new ArgumentNullException("itemStore");
            // Unlike the parent type lookup, the key column is read by the fixed name ItemID here
            // rather than from the store's primary key name.
            var ds = itemStore.SearchItemsIntoDataSet("EnumTypeGUID = @EnumTypeGuid", "Models",
                new[] { new DbQueryParameter("@EnumTypeGuid", enumTypeGuid) }, null,
                new[] { "ItemID", IS_USING_FLOWS_FIELD_NAME });
            if (!ds.DataSetHasData())
            {
                isUsingFlows = false;
                return null;
            }
            var row = ds.GetFirstRow();
            isUsingFlows = row.GetBoolean(IS_USING_FLOWS_FIELD_NAME, false).Value;
            return row.GetGuid("ItemID");
        }

        /// <summary>
        /// Finds the action fired when an item moves into childStatusGuid, optionally from
        /// parentStatusGuid, in a single query that handles both model kinds.
        /// </summary>
        public static Guid? GetWorkflowStepAction(IItemStore itemStore, Guid? parentStatusGuid, Guid childStatusGuid)
        {
            // A null parent status means the initial transition, so the flow must be matched with
            // IS NULL; an equality test against a null parameter would never match in SQL.
            var condition = parentStatusGuid.HasValue
                ? "Flows.[ParentStatusGUID] = @ParentStatusGUID AND Flows.[ChildStatusGUID] = @ChildStatusGUID"
                : "Flows.[ParentStatusGUID] IS NULL AND Flows.[ChildStatusGUID] = @ChildStatusGUID";
            DbQueryParameter[] parameters;
            // The parent parameter is only added when it appears in the condition, keeping the
            // parameter list in step with the placeholders used.
            if (parentStatusGuid.HasValue)
                parameters = new DbQueryParameter[]
                {
                    new DbQueryParameter("@ParentStatusGUID", parentStatusGuid),
                    new DbQueryParameter("@ChildStatusGUID", childStatusGuid)
                };
            else
                parameters = new DbQueryParameter[] {new DbQueryParameter("@ChildStatusGUID", childStatusGuid)};

            // The child status finds its model through its enum type; a flow-based model joins the
            // flow matching parent and child and takes the action bound to that flow, while a
            // simple model takes the action bound to the child status itself, both in the ON
            // clause of the Actions join.
            var selectQuery =
                $"SELECT Actions.[ItemGUID] FROM [EnumValues] ChildEV " +
                $" INNER JOIN [Models] Models ON Models.[EnumTypeGUID] = ChildEV.[EnumType] " +
                $" LEFT JOIN [Flows] Flows ON Models.[IsUsingFlows] = 1 AND {condition} " +
                $" INNER JOIN [Actions] Actions" +
                $"   ON (Models.[IsUsingFlows] = 1 AND Actions.[FlowGUID] IS NOT NULL AND Actions.[FlowGUID] = Flows.[ItemGUID])" +
                $"    OR (Models.[IsUsingFlows] = 0 AND Actions.[StatusGUID] IS NOT NULL AND Actions.[StatusGUID] = @ChildStatusGUID)" +
            $" WHERE ChildEV.[ItemGUID] = @ChildStatusGUID";

            // A local store can run the raw SQL directly and the first column of the first row is
            // the action guid; other stores only accept a condition, so the query is wrapped as an
            // IN subquery over Actions.
            if (itemStore is ILocalItemStore)
            {
                var ds = ((ILocalItemStore)itemStore).SearchItemsIntoDataSet(selectQuery, parameters);
                if (!ds.DataSetHasData())
                    return null;
                // With several matching actions, whichever row comes first is returned.
                return (Guid) ds.Tables[0].Rows[0][0];
            }
            return itemStore.SearchItemsIdentifiers($"[ItemGUID] IN ( {selectQuery} )", "Actions", parameters)
                .FirstOrDefault()?.ItemGuid;
        }

        /// <summary>
        /// Returns the first action whose FlowGUID is the given flow, using the shared cache; the
        /// lock covers the store query, so the check and the insert cannot race.
        /// </summary>
        public static Guid? GetFlowAction(IItemStore itemStore, Guid flowGuid)
        {
            lock (_flowActions)
            {
                Guid? actionGuid;
                if (_flowActions.TryGetValue(flowGuid, out actionGuid))
                {
                    return actionGuid;
                }
                var ids = itemStore.SearchItemsIdentifiers("FlowGUID = @FlowGUID", "Actions",
                    new[] { new DbQueryParameter("@FlowGUID", flowGuid) }, null);
                if (ids.IsEmpty())
                {
                    return null;
                }
                actionGuid = ids.First().ItemGuid;
                _flowActions.Add(flowGuid, actionGuid);
                return actionGuid;
            }
        }

        /// <summary>
        /// Same pattern as GetFlowAction, but keyed by StatusGUID and reading ItemID columns out of
        /// a data set instead of identifiers.
        /// </summary>
        public static Guid? GetStatusAction(IItemStore itemStore, Guid statusGuid)
        {
            lock (_statusActions)
            {
                Guid? actionGuid;
                if (_statusActions.TryGetValue(statusGuid, out actionGuid))
                {
                    return actionGuid;
                }
                var parameters = new[] { new DbQueryParameter("@StatusGUID", statusGuid) };
                DataSet ds = itemStore.SearchItemsIntoDataSet(
                    "StatusGUID = @StatusGUID", "Actions", parameters, null,
                    new[] { "ItemID" });
                if (!ds.DataSetHasData())
                {
                    return null;
                }
                var itemIDs = ds.Get<Guid>("ItemID");
                actionGuid = itemIDs.First();
                _statusActions.Add(statusGuid, actionGuid);
                return actionGuid;
            }
        }

        /// <summary>
        /// True only when statusGuid is in the set of statuses reachable from currentStatusGuid; an
        /// unknown workflow or an empty result both give false.
        /// </summary>
        public static bool IsStatusItemAvailable(ILocalItemStore itemStore, string workflowName, Guid? currentStatusGuid, Guid statusGuid)
        {
            if (itemStore == null)
                throw new ArgumentNullException("itemStore");
            var availableStatuses = GetAvailableStatusIdentifiers(itemStore, workflowName, currentStatusGuid);
            if (availableStatuses.IsEmpty())
                return false;
            return availableStatuses.Contains(statusGuid);
        }

        /// <summary>
        /// Same check as IsStatusItemAvailable, but the model is found through the item type guid;
        /// note the argument order, with the target status before the current one.
        /// </summary>
        public static bool IsStatusItemAvailableByParentTypeGuid(ILocalItemStore itemStore, Guid parentTypeGuid, Guid statusGuid, Guid? currentStatusGuid) 
        {
            var availableStatuses = GetAvailableStatusIdentifiersByParentTypeGuid(itemStore, parentTypeGuid, currentStatusGuid);
            if (availableStatuses.IsEmpty())
                return false;

            return availableStatuses.Contains(statusGuid);
        }

        /// <summary>
        /// Checks if workflow is attached to given item type.
        /// </summary>
        /// <param name="itemStore">The local item store.</param>
        /// <param name="itemTypeGuid">Item type to check.</param>
        /// <returns>True when attached otherwise false.</returns>
        public static bool IsWorkflowAttachedToItemType(IItemStore itemStore, Guid itemTypeGuid)
        {
            // Only whether a model exists matters here, so the flow flag is discarded.
            bool _;
            return GetWorkflowModelByParentTypeGuid(itemStore, itemTypeGuid, out _).HasValue;
        }

        /// <summary>
        /// The item's type comes from its TypeEn field; an item without a type has no workflow.
        /// </summary>
        public static bool IsWorkflowAttachedToItemType(IItemStore itemStore, OutlookItem taskItem)
        {
            var typeEn = taskItem.GetGuid("TypeEn");
            if (typeEn == null)
            {
                return false;
            }
            return IsWorkflowAttachedToItemType(itemStore, typeEn.Value);
        }

        /// <summary>
        /// Builds a history entry and its relation through the overload below, then saves the
        /// history item before the relation that points to it.
        /// </summary>
        public static void WorkflowStatusChanged(IItemStore itemStore, OutlookItem parentItem, Guid userGuid, Guid? previousStatusGuid, Guid currentStatusGuid)
        {
            // A transition to the same status is rejected, so history never holds a step whose
            // parent and child status are equal.
            if (previousStatusGuid == currentStatusGuid)
                throw new ArgumentException("previousStatusGuid and currentStatusGuid cannot be equal");

            OutlookItem workflowHistoryItem;
            UniqueRelation relation;
            WorkflowStatusChanged(parentItem, userGuid, previousStatusGuid, currentStatusGuid, out workflowHistoryItem, out relation);

            itemStore.SaveItem(workflowHistoryItem);
            relation.SaveRelation(itemStore);
        }


        /// <summary>
        /// Builds without saving a WorkflowHistory item holding the previous and new status plus a
        /// GENERAL relation from it to the parent item; the caller must save both, item first.
        /// </summary>
        public static void WorkflowStatusChanged(IItemIdentificator parentItem, Guid userGuid, Guid? previousStatusGuid, Guid currentStatusGuid, out OutlookItem workflowHistoryItem, out UniqueRelation relation)
        {
            if (previousStatusGuid == currentStatusGuid)
                throw new ArgumentException("previousStatusGuid and currentStatusGuid cannot be equal");

            workflowHistoryItem = new OutlookItem(Constants.Tables.WorkflowHistory);
            // Created and changed compulsory fields are both stamped with the same user, since the
            // item is new.
            ItemManager.SetCreatedItemCompulsoryFields(workflowHistoryItem, userGuid);
            ItemManager.SetChangedItemCompulsoryFields(workflowHistoryItem, userGuid);
            // A null previous status is stored as is and marks the first step of the item's
            // history.
            workflowHistoryItem.SetGuid("ParentStatusGUID", previousStatusGuid);
            workflowHistoryItem.SetGuid("ChildStatusGUID", currentStatusGuid);

            relation = new UniqueRelation(workflowHistoryItem.ItemGuid, parentItem.ItemGuid, workflowHistoryItem.FolderName, parentItem.FolderName, userGuid, nameof(RelationType.GENERAL));
        }

        /// <summary>
        /// Reads the workflow (enum) name bound to an item type via a join of Models and EnumTypes;
        /// any store error is rethrown wrapped in jalsaRenGeneralException with the same message.
        /// </summary>
        public static string GetWorkFlowName(ILocalItemStore itemStore, Guid parentTypeGuid, out bool isUsingFlows)
        {
            try
            {
                const string selectQuery = "SELECT EnumTypes.EnumName, Models.IsUsingFlows FROM Models " +
                                           "INNER JOIN EnumTypes ON Models.EnumTypeGUID = EnumTypes.ItemID " +
                                           "WHERE (Models.ParentType = @ModelParentTypeGUID)";
                DataSet dSet = itemStore.SearchItemsIntoDataSet(selectQuery, new[] { new DbQueryParameter("@ModelParentTypeGUID", parentTypeGuid) });

                if (!dSet.DataSetHasData())
                {
                    // Here a missing model, and a null flag, default isUsingFlows to true, unlike
                    // the model lookups which default it to false.
                    isUsingFlows = true;
                    return null;
                }
                var row = dSet.GetFirstRow();
                isUsingFlows = row.GetBoolean(IS_USING_FLOWS_FIELD_NAME, true).Value;
                return row.GetString("EnumName");
            }
            catch (Exception e)
            {
                throw new jalsaRenGeneralException(e.Message, e);
            }
        }

        /// <summary>
        /// Returns null when the type has no model and an empty array when the model has no
        /// reachable statuses, so callers need to handle both.
        /// </summary>
        public static Guid[] GetAvailableStatusIdentifiersByParentTypeGuid(ILocalItemStore itemStore,
            Guid parentTypeGuid, Guid? statusGuid)
        {
            bool isUsingFlows;
            var modelGuid = GetWorkflowModelByParentTypeGuid(itemStore, parentTypeGuid,
                out isUsingFlows);
            if (!modelGuid.HasValue)
                return null;
            return GetAvailableStatusIdentifiersByModelGuid(itemStore, modelGuid.Value, statusGuid, isUsingFlows);
        }

        /// <summary>
        /// Same as the parent type variant, with the model found by workflow name through the name
        /// cache.
        /// </summary>
        public static Guid[] GetAvailableStatusIdentifiers(ILocalItemStore itemStore, string workflowName, Guid? statusGuid)
        {
            bool isUsingFlows;
            var modelGuid = GetWorkflowModelGuid(itemStore, workflowName, out isUsingFlows);
            if(!modelGuid.HasValue)
                return null;
            return GetAvailableStatusIdentifiersByModelGuid(itemStore, modelGuid.Value, statusGuid, isUsingFlows);
        }

        /// <summary>
        /// Builds the set of statuses an item may move to from statusGuid; in flow mode this is the
        /// children of its outgoing flows, the parents of round-trip flows ending in it, and the
        /// current status itself, while simple mode returns every value of the model's enum type.
        /// </summary>
        private static Guid[] GetAvailableStatusIdentifiersByModelGuid(ILocalItemStore itemStore, Guid modelGuid, Guid? statusGuid, bool isUsingFlows)
        {
            string statusesSelect;
            if (isUsingFlows)
            {
                // Removed flows are skipped in both halves; when the current status is null only
                // parentless flows count, giving the workflow's start statuses. For example, with
                // flows A to B and round-trip C to A, from A the result is B and C, and then A is
                // added as the current status.
                statusesSelect = string.Format(@"
                -- Reverted flows
                SELECT ParentStatusGUID AS StatusItemGUID FROM {0} WHERE ModelGUID = @CurrentModelItemGUID AND Roundtrip = 1 AND ChildStatusGUID = @CurrentStatusItemGUID AND ItemState <> {1}
                UNION
                -- Flows
                SELECT ChildStatusGUID AS StatusItemGUID FROM {2} WHERE ModelGUID = @CurrentModelItemGUID AND (@CurrentStatusItemGUID IS NULL AND ParentStatusGUID IS NULL OR ParentStatusGUID = @CurrentStatusItemGUID) AND ItemState <> {3}", "Flows",
                    (int)ItemState.isRemoved, "Flows", (int)ItemState.isRemoved);
                // The current status is added so staying in place is allowed; UNION removes it if
                // a flow already returned it.
                if (statusGuid != null)
                {
                    statusesSelect += @"
                -- Current status
                UNION
                SELECT @CurrentStatusItemGUID AS StatusItemGUID";
                    
                }
            }
            else
            {
                // Simple mode ignores statusGuid and the flow table entirely, so every enum value
                // is reachable from any status.
                statusesSelect = @"
                SELECT EnumValues.ItemID StatusItemGUID
                FROM [Models] Models
	                INNER JOIN [EnumValues] EnumValues ON EnumValues.EnumType = Models.EnumTypeGUID
                WHERE Models.ItemID = @CurrentModelItemGUID";
            }

            // A null status is passed as DBNull so the SQL IS NULL test in the flow query sees a
            // real NULL.
            var parameters = new[]
            {
                new DbQueryParameter("@CurrentStatusItemGUID", (object)statusGuid ?? DBNull.Value),
                new DbQueryParameter("@CurrentModelItemGUID", modelGuid)
            };

            var ds = itemStore.SearchItemsIntoDataSet(statusesSelect, parameters);

            if (!ds.DataSetHasData())
            {
                return new Guid[] { };
            }

            return ds.Get<Guid>("StatusItemGUID").ToArray();
        }

        /// <summary>
        /// Locked when any action reached in the item's workflow history has an OnSaved form-lock
        /// action whose completion level for the current user is anything but DoNothing; the first
        /// such action decides and stops the scan.
        /// </summary>
        public static bool IsItemLocked(IUserLicenseLocalItemStore itemStore, Guid itemGuid)
        {
            var actions = GetPreviousActions(itemStore, itemGuid);
            if (actions.IsEmpty())
            {
                return false;
            }

            // Role groups come from the permissions of the store's user and are looked up once for
            // all actions.
            var userRoles = PermissionsManager.Create(itemStore).UserGroups;

            foreach (var actionGuid in actions)
            {
                // Action items that can no longer be loaded are skipped rather than treated as
                // locking.
                var actionItem = itemStore.LoadItem(actionGuid, Constants.Tables.Actions);
                if (actionItem == null)
                {
                    continue;
                }
                var workflowActions = CustomActions.Load(actionItem);
                var onSavedActions = workflowActions.GetActions(ActionEventType.OnSaved, true);

                foreach (var action in onSavedActions.Where(action => action.Type == Action.ActionTypeLockForm))
                {
                    var completionLevel = GetUserCompletionLevelForAction(action, userRoles, itemStore);
                    if (completionLevel != CompletionLevel.DoNothing)
                    {
                        //form has to be locked
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Same scan as IsItemLocked, but only item-lock actions naming this exact database field
        /// count; the name match is a case-sensitive string equality.
        /// </summary>
        public static bool IsFieldLocked(IUserLicenseLocalItemStore itemStore, Guid itemGuid, string fieldName)
        {
            var actions = GetPreviousActions(itemStore, itemGuid);
            if (actions.IsEmpty())
            {
                return false;
            }

            var userRoles = PermissionsManager.Create(itemStore).UserGroups;

            foreach (var actionGuid in actions)
            {
                var actionItem = itemStore.LoadItem(actionGuid, Constants.Tables.Actions);
                if (actionItem == null)
                {
                    continue;
                }
                var workflowActions = CustomActions.Load(actionItem);
                var onSavedActions = workflowActions.GetActions(ActionEventType.OnSaved, true);

                foreach (
                    var action in
                    onSavedActions.Where(action => action.Type == Action.ActionTypeLockItem)
                        .Where(action => action.LockDatabaseField == fieldName))
                {
                    var completionLevel = GetUserCompletionLevelForAction(action, userRoles, itemStore);
                    if (completionLevel != CompletionLevel.DoNothing)
                    {
                        //field has to be locked
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Returns the action guids of every history step of the item, oldest first, or null when
        /// it has no history; a step whose action cannot be found is dropped from the list.
        /// </summary>
        public static IEnumerable<Guid> GetPreviousActions(ILocalItemStore itemStore, Guid itemGuid, bool? isUsingFlows = null)
        {
            if (itemStore == null)
                throw new ArgumentNullException("itemStore");
            var historyItems = new RelationsManager(itemStore).GetRelatedItems(itemGuid, Constants.Tables.WorkflowHistory,
                new[] { "ParentStatusGUID", "ChildStatusGUID", "ItemCreated" }, nameof(RelationType.GENERAL));
            if (!historyItems.DataSetHasData())
            {
                return null;
            }

            var dt = historyItems.Tables[0];
            var list = new List<Guid>(dt.Rows.Count);
            // History rows are sorted by creation time so the actions come back in the order the
            // transitions happened.
            foreach (var dataRow in dt.Select(null, "ItemCreated ASC"))
            {
                var childStatusGuid = (Guid)dataRow["ChildStatusGUID"];
                Guid? actionGuid = null;
                // With isUsingFlows false the flow table is not consulted and each step maps
                // straight to its status action.
                if (isUsingFlows == false)
                {
                    actionGuid = GetStatusAction(itemStore, childStatusGuid);
                }
                else
                {
                    // For null or true the step is matched to the flow with the same parent and
                    // child status; a parent of DBNull becomes a null guid so initial steps match
                    // parentless flows.
                    var parentStatusGuid = dataRow.IsNull("ParentStatusGUID") ? (Guid?)null : (Guid)dataRow["ParentStatusGUID"];
                    var itemIdentificator = GetFlowItemIdentificator(itemStore, parentStatusGuid, childStatusGuid);
                    if (isUsingFlows == false)
                    {
                        if (itemIdentificator != null)
                            actionGuid = GetFlowAction(itemStore, itemIdentificator.ItemGuid);
                    }
                    else
                    {
                        // When no flow matches the step, the status action of the new status is
                        // used instead, so mixed histories still resolve.
                        actionGuid = itemIdentificator != null
                            ? GetFlowAction(itemStore, itemIdentificator.ItemGuid)
                            : GetStatusAction(itemStore, childStatusGuid);
                    }
                }
                if (actionGuid != null)
                {
                    list.Add(actionGuid.Value);
                }
            }

            return list;
        }

        /// <summary>
        /// Finds the one flow for a transition; null is returned when none exists, and more than
        /// one match throws NotImplementedException.
        /// </summary>
        public static ItemIdentificator GetFlowItemIdentificator(IItemStore itemStore, Guid? parentStatusGuid,
            Guid childStatusGuid)
        {
            if (itemStore == null)
                throw new ArgumentNullException("itemStore");
            // Equal statuses never form a flow, so that case is rejected up front.
            if(parentStatusGuid == childStatusGuid)
                throw new ArgumentException("parentStatusGuid and childStatusGuid cannot be equal");
            // As in GetWorkflowStepAction, a null parent must be matched with IS NULL and then
            // only the child parameter is sent.
            var condition = parentStatusGuid.HasValue
                ? "ParentStatusGUID = @ParentStatusGUID AND ChildStatusGUID = @ChildStatusGUID"
                : "ParentStatusGUID IS NULL AND ChildStatusGUID = @ChildStatusGUID";
            DbQueryParameter[] parameters;
            if (parentStatusGuid.HasValue)
                parameters = new[]
                {
                    new DbQueryParameter("@ParentStatusGUID", parentStatusGuid),
                    new DbQueryParameter("@ChildStatusGUID", childStatusGuid)
                };
            else
                parameters = new[] { new DbQueryParameter("@ChildStatusGUID", childStatusGuid) };

            var flowIds = itemStore.SearchItemsIdentifiers(condition, Constants.Tables.Flows, parameters);
            if (flowIds.Length > 1)
            {
                throw new NotImplementedException("Work with more flows with same parent and child status identifiers is not implemented.");
            }
            if (flowIds.IsEmpty())
            {
                Logger.LogDebug($"No flow for parentStatusId '{parentStatusGuid}' and childStatusId '{childStatusGuid}' found");
                return null;
            }
            return flowIds.Single();
        }

        /// <summary>
        /// Splits the action's role groups into DoNothing, CanIgnore and CannotIgnore lists and
        /// asks GetUserCompletionLevel which one applies to the user.
        /// </summary>
        public static CompletionLevel GetUserCompletionLevelForAction(Action action, Dictionary<Guid, string> userRoles, IItemStore itemStore)
        {
            if (action == null)
                throw new ArgumentNullException("action");
            if (userRoles == null)
                throw new ArgumentNullException("userRoles");
            if (itemStore == null)
                throw new ArgumentNullException("itemStore");

            var doNothing = new List<string>();
            var canIgnore = new List<string>();
            var cannotIgnore = new List<string>();
            // When the license restricts group-level workflow actions the action's own role
            // settings are ignored and every user gets CannotIgnore through the wildcard, since
            // IsUserInGroup skips the star.
            if (itemStore.GetLicenseKeyManager()?.IsFunctionalityGloballyRestrictedByLicense(Licence.Enumerations.Functionality.WorkflowGroupLevelActions) == true)
            {
                cannotIgnore.Add("*");
            }
            else
            {
                foreach (var actionRelevant in action.ActionRelevantList)
                {
                    switch (actionRelevant.CompletionLevel)
                    {
                        case CompletionLevel.CannotIgnore:
                            cannotIgnore.Add(actionRelevant.RoleGroup);
                            break;
                        case CompletionLevel.CanIgnore:
                            canIgnore.Add(actionRelevant.RoleGroup);
                            break;
                        case CompletionLevel.DoNothing:
                            doNothing.Add(actionRelevant.RoleGroup);
                            break;
                        default:
                            // Any completion level outside the three known values stops evaluation
                            // with an exception instead of being silently treated as one of them.
                            throw new NotImplementedException($"GroupRole {actionRelevant.RoleGroup} is not implemented.");
                    }
                }
            }

            return GetUserCompletionLevel(userRoles,
                doNothing.ToArray(),
                canIgnore.ToArray(),
                cannotIgnore.ToArray());
        }

        /// <summary>
        /// Deletes every WorkflowHistory item linked to the item through a GENERAL relation,
        /// together with those relations.
        /// </summary>
        public static void DeleteWorkflowHistory(IItemStore itemStore, Guid itemGuid)
        {
            if (itemStore == null)
                throw new ArgumentException("itemStore");
            var relationsManager = new RelationsManager(itemStore);
            var historyIds = relationsManager.GetRelatedItemIdentifiers(itemGuid, nameof(RelationType.GENERAL), Constants.Tables.WorkflowHistory, null);
            DeleteWorkflowHistory(itemStore, historyIds);
        }

        public static void DeleteWorkflowHistory(IItemStore itemStore, IEnumerable<Guid> workflowHistoryIdentifiers)
        {
            if (itemStore == null)
                throw new ArgumentException("itemStore");
            // A null identifier list is treated as nothing to delete.
            if (workflowHistoryIdentifiers == null)
                return;
            foreach (var historyId in workflowHistoryIdentifiers)
            {
                itemStore.DeleteItemWithRelations(historyId, Constants.Tables.WorkflowHistory);
            }
        }

        /// <summary>
        /// Calls the GetAllWorkflowStatesWithName table-valued function and returns the first
        /// column of each row as a guid, or an empty array when it returns nothing.
        /// </summary>
        public static Guid[] GetAllStatusesThruModelsByFileAs(IItemStore itemStore, string typeEnumName, string stateFileAs)
        {
            var states = itemStore.ExecuteTableValuedFunction("GetAllWorkflowStatesWithName", typeEnumName, stateFileAs);
            if (!states.DataSetHasData())
                return new Guid[] {};
            var guids = new Guid[states.Tables[0].Rows.Count];
            for (var i = 0; i < guids.Length; i++)
            {
                guids[i] = (Guid) states.Tables[0].Rows[i][0];
            }
            return guids;
        }

        /// <summary>
        /// True for DoNothing and CanIgnore, false for CannotIgnore; a user with no matching role
        /// group gets CannotIgnore by default and so cannot ignore the action.
        /// </summary>
        public static bool CanUserIgnoreAction(Action workflowAction, PermissionsManager permissionsManager, IItemStore itemStore)
        {
            if (workflowAction == null)
                throw new ArgumentNullException("workflowAction");
            if (permissionsManager == null)
                throw new ArgumentNullException("permissionsManager");
            if (itemStore == null)
                throw new ArgumentNullException("itemStore");
            var completionLevel = GetUserCompletionLevelForAction(workflowAction, permissionsManager.UserGroups, itemStore);
            switch (completionLevel)
            {
                case CompletionLevel.DoNothing:
                case CompletionLevel.CanIgnore:
                    return true;
                case CompletionLevel.CannotIgnore:
                    return false;
                default:
                    throw new NotImplementedException(string.Format("{0} is unknown {1}",completionLevel, "CompletionLevel"));
            }
        }

        /// <summary>
        /// Only folders whose object type supports workflows qualify, and the Vacation and Bonuses
        /// folders are always excluded even then.
        /// </summary>
        public static bool IsWorkflowTypeDependent(ILocalItemStore itemStore, string folderName)
        {
            if (itemStore == null)
                throw new ArgumentNullException("itemStore");
            if (String.IsNullOrEmpty(folderName))
                throw new ArgumentNullException("folderName");
            if (!ObjectTypeItem.GetObjectTypeItem(itemStore, folderName).IsWorkflowSupported)
                return false;
            return folderName != Constants.Tables.Vacation && folderName != Constants.Tables.Bonuses;
        }

        /// <summary>
        /// Computes the value a set-field-value action writes, resolving placeholders in its
        /// NewValue against system variables; the table definition must belong to the item's own
        /// folder.
        /// </summary>
        public static object GetSetFieldValueActionFieldValue(Action action, OutlookItem currentItem,
            IUserLicenseLocalItemStore itemStore, TableDefinition tableDefinition, Dictionary<string, OutlookItem> systemVariables = null)
        {
            if (action == null)
                throw new ArgumentNullException("action");
            if (currentItem == null)
                throw new ArgumentNullException("currentItem");
            if (itemStore == null)
                throw new ArgumentNullException("itemStore");
            if (tableDefinition == null)
                throw new ArgumentNullException("tableDefinition");
            if(tableDefinition.TableName != currentItem.FolderName)
                throw new InvalidOperationException($"Given {nameof(tableDefinition)} should be table definition of '" + currentItem.FolderName + "' folder");
            if(action.Type != Action.ActionTypeSetFieldValue)
                throw new InvalidOperationException("Action has to be of " + Action.ActionTypeSetFieldValue + " type");

            var column = tableDefinition.DefaultView.GetColumn(action.DatabaseFieldToUpdate);
            // Caller-supplied variables are used as given; otherwise the current user, item and
            // item owner are loaded, which costs several store reads per call.
            var replaceSystemVariables = systemVariables ?? GetReplaceSystemVariables(itemStore, currentItem);
            var columnType = column?.Type;
            // A field missing from the default view has no type and is treated as a single-value
            // field.
            if (columnType != null)
            {
                switch (columnType)
                {
                    // Multi-select combo box columns get a list of values, every other column type
                    // a single value.
                    case ColumnType.ctCachedMultiSelectComboBox:
                    case ColumnType.ctMultiSelectComboBox:
                        return ActionHandler.GetParameterValues(action.NewValue, replaceSystemVariables, itemStore);
                }
            }
            return ActionHandler.GetParameterValue(action.NewValue, replaceSystemVariables, itemStore);
        }

        /// <summary>
        /// Counts custom models whose parent type is a visible value of the named enumeration,
        /// split by mode; for example two simple and three flow models give out values 2 and 3 and
        /// a return of 5.
        /// </summary>
        public static int GetCustomWorkflowDefinitionsCount(string enumType, ILocalItemStore itemStore, 
            out int simpleWorkflowsCount, out int advancedWorkflowsCount)
        {
            // The out counts are zeroed first so every early return leaves them at zero.
            simpleWorkflowsCount = advancedWorkflowsCount = 0;

            var enumeration = new EnumerationsManager(itemStore, true, null).LoadEnumeration(enumType, true, null, false);
            // An empty enumeration returns before the aggregate query is run.
            if (enumeration.IsEmpty())
                return 0;
            
            var parameters = new[] {new DbQueryParameter("@EnumName", enumType)};
            var ds =
                itemStore.SearchItemsIntoDataSet(
                    "SELECT SUM(CASE WHEN IsUsingFlows = 0 THEN 1 ELSE 0 END) SimpleWorkflows, SUM(CASE WHEN IsUsingFlows = 1 THEN 1 ELSE 0 END) AdvancedWorkflows "+
                    "FROM Models Models " +
"INNER JOIN EnumValues EnumValues ON EnumValues.ItemID = Models.ParentType " +
"INNER JOIN EnumTypes EnumTypes ON EnumTypes.ItemID = EnumValues.EnumType " +
"WHERE Models.IsSystem = 0 AND EnumValues.Visible = 1 AND EnumTypes.EnumName = @EnumName", parameters);
            
            if(!ds.DataSetHasData())
                return 0;
            var row = ds.GetFirstRow();
            // SUM over no matching rows yields NULL, which the default of 0 turns into a zero
            // count.
            simpleWorkflowsCount = row.GetInteger("SimpleWorkflows", 0).Value;
            advancedWorkflowsCount = row.GetInteger("AdvancedWorkflows", 0).Value;
            return simpleWorkflowsCount + advancedWorkflowsCount;
        }

        /// <summary>
        /// Builds the CURRENT_USER, CURRENT_ITEM and CURRENT_ITEM_OWNER variables; the owner is
        /// loaded from the same folder as the current user's item and the item must carry an
        /// OwnerGUID value or the cast fails.
        /// </summary>
        private static Dictionary<string, OutlookItem> GetReplaceSystemVariables(IUserLicenseLocalItemStore itemStore, OutlookItem currentItem)
        {
            var userPermissions = PermissionsManager.Create(itemStore);
            var currentUserItem = itemStore.LoadItem(userPermissions.UserItem);
            var currentItemOwner = itemStore.LoadItem((Guid)currentItem["OwnerGUID"], currentUserItem.FolderName);
            return new Dictionary<string, OutlookItem> { { "CURRENT_USER", currentUserItem }, { "CURRENT_ITEM", currentItem }, { "CURRENT_ITEM_OWNER", currentItemOwner} };
        }

        /// <summary>
        /// Explicit group membership is checked first, in the order DoNothing, CanIgnore,
        /// CannotIgnore, then the star wildcard in the same order, and a user matched by nothing
        /// gets CannotIgnore. For example, role Managers with CanIgnore for Managers and
        /// CannotIgnore for star yields CanIgnore.
        /// </summary>
        private static CompletionLevel GetUserCompletionLevel(Dictionary<Guid, string> userRoles, string[] doNothing, string[] canIgnore, string[] cannotIgnore)
        {
            if (IsUserInGroup(userRoles, doNothing))
                return CompletionLevel.DoNothing;
            if (IsUserInGroup(userRoles, canIgnore))
                return CompletionLevel.CanIgnore;
            if (IsUserInGroup(userRoles, cannotIgnore))
                return CompletionLevel.CannotIgnore;
            //all roles
            if (doNothing != null && doNothing.Contains("*"))
                return CompletionLevel.DoNothing;
            if (canIgnore != null && canIgnore.Contains("*"))
                return CompletionLevel.CanIgnore;
            if (cannotIgnore != null && cannotIgnore.Contains("*"))
                return CompletionLevel.CannotIgnore;
            //no roles > protected by default
            return CompletionLevel.CannotIgnore;
        }

        /// <summary>
        /// Matches group names against the values of the role dictionary, not its keys; the star
        /// entry is skipped so wildcards are handled only by the caller.
        /// </summary>
        private static bool IsUserInGroup(Dictionary<Guid, string> userRoles, IEnumerable<string> groups)
        {
            if (groups == null)
                return false;
            foreach (var group in groups)
            {
                if (!group.Equals("*") && userRoles.ContainsValue(group))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Cache entry pairing a model guid with its flow flag, kept per workflow name in the
        /// models cache.
        /// </summary>
        private struct WorkflowModel
        {
            internal WorkflowModel(Guid itemGuid, bool isUsingFlows)
            {
                ItemGuid = itemGuid;
                IsUsingFlows = isUsingFlows;
            }

            internal Guid ItemGuid { get; }

            internal bool IsUsingFlows { get; }
        }
    }
}
