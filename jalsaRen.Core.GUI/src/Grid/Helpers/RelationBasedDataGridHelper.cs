/*
 * Decides whether the relations between a grid row's item and the parent form's item may be
 * removed, and removes them. Both entry points first read the Relations rows that link the two
 * items through GetRelationTypesWithDirections, which yields (relation type, direction) pairs.
 * DeleteRelation removes a UniqueRelation built from each pair. CanBeRelationDeleted runs each
 * directional pair through lock, remove-rule, permission, mandatory-field and table-specific
 * checks. For module-backed tables, the removal and the final enable check go to ModuleManager
 * through a Hashtable of named arguments. DeleteRelation does not clear form controls itself; it
 * appends actions to the caller's list, to be run after the delete.
 */
using jalsaRen.Core.Data;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI.Extensions;
using jalsaRen.Core.GUI.Helpers;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Modules;
using jalsaRen.Core.Workflow;
using jalsaRen.Core.Xml.Base;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using jalsaRen.Core.Data.Permissions;

namespace jalsaRen.Core.GUI.Grid.Helpers
{
    /// <summary>
    /// Provides some util methods for DataGrid which uses relation feature
    /// </summary>
    internal class RelationBasedDataGridHelper
    {
        /// <summary>
        /// Deletes a relation between containing guid and relation item.
        /// </summary>
        /// <returns><c>true</c> if item was successfully deleted; otherwise, <c>false</c></returns>
        internal static bool DeleteRelation(ILocalItemStore itemStore, Xml.TableDefinition.DataSourceType dataSourceType, RelationItem relation,
                                  string tableName, Guid itemGuid, IRelationGridParent parentOutlookForm, ref List<Action> actionsOnAfterDeleteItem)
        {
            // Only Database and Module sources are handled; any other source type reaches the
            // final return false.
            switch (dataSourceType)
            {
                case Xml.TableDefinition.DataSourceType.Database:
                    bool deleted = false;

                    // The query matches the row item as ItemGUID2 and the parent form item as
                    // ItemGUID1, so the Direction column of each hit says which side is the
                    // parent.
                    var relationTypesWithDirections = RelationBasedDataGridHelper.GetRelationTypesWithDirections(itemStore, itemGuid, parentOutlookForm.ItemGuid);

                    if (relationTypesWithDirections.IsEmpty())
                    {
                        return false;
                    }

                    foreach (var relationTypeDir in relationTypesWithDirections)
                    {
                        var relationType = relationTypeDir.Item1;
                        var direction = relationTypeDir.Item2;

                        // For ParentToChild the parent form item is side 1, with its folder;
                        // otherwise the row item is side 1, with tableName. Example: parent P in
                        // "Projects", row R in "Tasks", ParentToChild gives (P, R, "Projects",
                        // "Tasks"); any other direction gives (R, P, "Tasks", "Projects").
                        var folderName1 = direction == (int)jalsaRen.Core.Enums.RelationDirection.ParentToChild ? parentOutlookForm.ItemGuid : itemGuid;
                        var folderName2 = direction == (int)jalsaRen.Core.Enums.RelationDirection.ParentToChild ? itemGuid : parentOutlookForm.ItemGuid;
                        var tableName1 = direction == (int)jalsaRen.Core.Enums.RelationDirection.ParentToChild ? parentOutlookForm.FolderName : tableName;
                        var tableName2 = direction == (int)jalsaRen.Core.Enums.RelationDirection.ParentToChild ? tableName : parentOutlookForm.FolderName;

                        var r = new UniqueRelation(folderName1, folderName2, tableName1, tableName2, itemStore.UserGuid, relationType);

                        // The compound |= evaluates its right side every time, so every relation
                        // type is attempted, and one successful removal is enough to make the
                        // result true.
                        deleted |= r.RemoveRelation(itemStore);
                    }

                    // When nothing was removed, no control-clearing actions are queued.
                    if (!deleted)
                    {
                        return false;
                    }

                    // Only directional relations in which the parent form item was the parent side
                    // have a field on the parent form that shows the removed link.
                    var relationsTypesAndDirectionsWhichCanBeUnset = relationTypesWithDirections.Where(x => Relation.IsRelationTypeDirectional(x.Item1) && x.Item2 == (int)jalsaRen.Core.Enums.RelationDirection.ParentToChild);
                    if (!relationsTypesAndDirectionsWhichCanBeUnset.IsEmpty())
                    {
                        var relationControls = DataItemContainerHelper.GetRelationControls<IRelationControl>(parentOutlookForm);
                        foreach (var relationTypeDir in relationsTypesAndDirectionsWhichCanBeUnset)
                        {
                            var relationType = relationTypeDir.Item1;

                            if (Relation.IsRelationTypeDirectional(relationType))
                            {
                                // The permission key ties the parent folder and the relation type
                                // to form controls; an empty key means no control is bound, so
                                // nothing is queued.
                                var permissionKey = RelationTypeToPermissionKeyMappings.GetPermissionKey(parentOutlookForm.FolderName, relationType);

                                if (!String.IsNullOrEmpty(permissionKey))
                                {
                                    var affectedRelationControls = relationControls.Where(x => x.PermissionKey == permissionKey);

                                    foreach (var relationControl in affectedRelationControls)
                                    {
                                        // The foreach variable is fresh in each iteration, so each
                                        // queued lambda clears its own control. The lambda runs
                                        // only when the caller executes the list, after the
                                        // delete.
                                        actionsOnAfterDeleteItem.Add(() => OutlookItemContainerHelper.SetControlValue(relationControl, null, true));
                                    }
                                }
                            }
                        }
                    }

                    return true;

                case Xml.TableDefinition.DataSourceType.Module:
                    // The module receives the store, the parent form and the selected item id
                    // under fixed string keys.
                    Hashtable hash = new Hashtable
                    {
                        { "ItemStore", itemStore },
                        { "ParentOutlookForm", parentOutlookForm },
                        { "SelectedItemId", itemGuid }
                    };
                    object support = ModuleManager.GetSupportForFunctionality(tableName, "RemoveRelationItem", hash);
                    // A null or non-bool answer falls through the break to return false.
                    if (support is bool)
                        return (bool)support;
                    break;
            }

            return false;
        }

        /// <summary>
        /// Determines whether the specified relation can be deleted.
        /// </summary>
        internal static bool CanBeRelationDeleted(IUserLicenseLocalItemStore itemStore, IDataGrid dataGrid, Xml.TableDefinition.TableView tableView, RelationItem relation, IRelationGridParent parentOutlookForm,
                                                  int[] selectedDataRowHandles, out bool optionalMandatoryRelationOccured)
        {
            // The out value must be assigned before any of the early returns below.
            optionalMandatoryRelationOccured = false;

            // Both the view's context menu and the relation definition must allow removal before
            // any per-row check runs.
            if (!tableView.ContextMenu.RemoveItem)
                return false;

            if (!relation.RemoveRelation)
                return false;

            var permissionsManager = PermissionsManager.Create(itemStore);
            var controlPermissions = new ControlPermissions(itemStore);

            // Every selected row is checked, and one failing relation on any row makes the whole
            // selection non-removable; rows without an item GUID are skipped.
            foreach (var rowHandle in selectedDataRowHandles)
            {
                Guid? itemGuid = dataGrid.GetDataRowItemGuid(rowHandle);
                
                if (itemGuid != null)
                {
                    var relationTypesWithDirections = RelationBasedDataGridHelper.GetRelationTypesWithDirections(itemStore, itemGuid.Value, parentOutlookForm.ItemGuid);
                    
                    if (!relationTypesWithDirections.IsEmpty())
                    {
                        foreach (var relationTypeDir in relationTypesWithDirections)
                        {
                            var relationType = relationTypeDir.Item1;

                            // Non-directional relation types skip every check below.
                            if (!Relation.IsRelationTypeDirectional(relationType))
                            {
                                continue;
                            }

                            var direction = relationTypeDir.Item2;

                            // relatedItem is the item whose field holds the link: the parent form
                            // item for ParentToChild, otherwise the row item in
                            // relation.TableName. Locks and permissions are checked on this item.
                            var relatedItem = direction == (int)jalsaRen.Core.Enums.RelationDirection.ParentToChild ? parentOutlookForm.DataItem : new ItemIdentificator(itemGuid.Value, relation.TableName);

                            if (direction == (int)jalsaRen.Core.Enums.RelationDirection.ParentToChild)
                            {
                                // Check uni-di relation remove rule
                                var unid = ModuleManager.GetRelationItemsDefinition(relation.TableName).Items.FirstOrDefault(x => x.TableName == parentOutlookForm.FolderName && x.AddNewRelationRelationType == relationType);
                                // A missing definition gives null, which ?? turns into true, so
                                // only a matching definition with RemoveRelation false blocks the
                                // removal.
                                if (!(unid?.RemoveRelation ?? true))
                                {
                                    return false;
                                }
                            }

                            if (BasicWorkflowManager.IsItemLocked(itemStore, relatedItem.ItemGuid))
                                return false;

                            if (!RelationTypeToPermissionKeyMappings.CanRemoveRelation(relatedItem.FolderName, relationType))
                            {
                                return false;
                            }

                            var permissonKey = RelationTypeToPermissionKeyMappings.GetPermissionKey(relatedItem.FolderName, relationType);

                            // A null key returns early from this iteration, so the editability,
                            // field-lock, table-specific and mandatory checks below are skipped
                            // for that relation type.
                            if (permissonKey == null)
                            {
                                // With no permission key mapped, the field checks for this
                                // relation type are skipped.
                                continue;
                            }

                            // The item is loaded because field editability and the table rules
                            // need its values, not just its identity.
                            var relatedItemAsItem = itemStore.LoadItem(relatedItem);
                            if (!controlPermissions.IsFieldEditable(relatedItemAsItem, permissonKey))
                            {
                                return false;
                            }

                            if (BasicWorkflowManager.IsFieldLocked(itemStore, relatedItem.ItemGuid, permissonKey))
                            {
                                return false;
                            }

                            if (!CanRemoveRelationOnSpecificItem(direction == (int)jalsaRen.Core.Enums.RelationDirection.ParentToChild ? new ItemIdentificator(itemGuid.Value, relation.TableName) : parentOutlookForm.DataItem, relatedItemAsItem, relationType, direction))
                            {
                                return false;
                            }

                            // Check mandatory property
                            var mKeyType = permissionsManager.RequestColumnMandatoryType(relatedItem.FolderName, permissonKey);
                            // A Mandatory or Unique field cannot be left empty by removing its
                            // relation.
                            if (mKeyType == ColumnMandatoryType.Mandatory || mKeyType == ColumnMandatoryType.Unique)
                            {
                                return false;
                            }
                            optionalMandatoryRelationOccured = mKeyType == ColumnMandatoryType.Optional;
                        }
                    }
                }
            }

            // Runs only after every row has passed; the module then gets a last say over the whole
            // menu item.
            Hashtable hash = new Hashtable
            {
                { "ItemStore", itemStore },
                { "ParentOutlookForm", parentOutlookForm }
            };
            object support = ModuleManager.GetSupportForFunctionality(dataGrid.TableName, "CanEnableRemoveMenuItem", hash);
            // A null answer means the module has no opinion; only an explicit false blocks
            // removal.
            if (support != null && !(bool)support)
            {
                return false;
            }

            // A parent form whose item has not been created yet gives false, whatever the checks
            // above found.
            return parentOutlookForm.DataItemCreated ? parentOutlookForm.IsEditable() : false;
        }

        /// <summary>
        /// Determines whether the relation can be removed on the specific item.
        /// </summary>
        private static bool CanRemoveRelationOnSpecificItem(ItemIdentificator item, OutlookItem relatedItem, string relationType, byte direction)
        {
            // The rules depend on the related item's table. A Journal item with System set blocks
            // removal, and a null flag counts as false. A Tasks item linked to a Tasks item blocks
            // only TASKPARENT in the ChildToParent direction. Every other table allows removal.
            var relatedTable = relatedItem.FolderName;

            switch (relatedTable)
            {
                // Nesmí odebrat vazbu rmail z uzavřeného journalu.
                case "Journal":
                    {
                        return !(relatedItem.GetBoolean("System") ?? false);
                    }
                case "Tasks":
                    {
                        // A task linked to an item from another table returns true here; only
                        // task-to-task pairs reach the TASKPARENT rule.
                        if (item.FolderName != "Tasks")
                        {
                            return true;
                        }
                        break;
                    }
                default:
                    {
                        return true;
                    }
            }

            // Example: a Tasks item with relationType "TASKPARENT" and ChildToParent gives false;
            // the same type with ParentToChild gives true.
            return !(relationType == "TASKPARENT" && direction == (int)jalsaRen.Core.Enums.RelationDirection.ChildToParent);
        }

        /// <summary>
        /// Gets the relation types with directions.
        /// </summary>
        /// <param name="itemStore">The item store.</param>
        /// <param name="itemGuid">The item GUID.</param>
        /// <param name="relatedItemGuid">The related item GUID.</param>
        /// <param name="filter">Additional filter for relation query</param>
        private static IEnumerable<Tuple<string, byte>> GetRelationTypesWithDirections(ILocalItemStore itemStore, Guid itemGuid, Guid relatedItemGuid, string filter = null)
        {
            // An extra filter is appended after " AND ". A null filter concatenates a null string,
            // which adds nothing.
            string filterString = "ItemGUID2 = @ItemGUID AND ItemGUID1 = @RelatedItemGUID" + (filter != null ? " AND " + filter : null);
            var parameters = new DbQueryParameter[] { new DbQueryParameter("@ItemGUID", itemGuid), new DbQueryParameter("@RelatedItemGUID", relatedItemGuid) };
            var columnsToQuery = new[] { "RelationType", "Direction" };
            DataSet res = itemStore.SearchItemsIntoDataSet(filterString, "Relations", parameters, null, columnsToQuery);

            // No rows gives null, not an empty sequence.
            if (!res.DataSetHasData())
            {
                return null;
            }

            // The result is lazy: rows become tuples only when a caller enumerates it, and .Value
            // expects a non-null Direction in every row.
            return res.GetDataTable().Select().Select(x => new Tuple<string, byte>(x.GetString("RelationType"), x.GetByte("Direction").Value));
        }
    }
}
