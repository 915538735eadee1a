/*
 * Stands in as a module for the ProjectAssignments folder, supplying its folder, name and table
 * definition file but no forms or detail layouts. Its only working feature is the
 * "RemoveRelatedItems" request, which deletes the project assignments tied either to a project or
 * to one user on a project. Each assignment is checked for delete permission before it is deleted,
 * and a refusal throws.
 */
using System;
using System.Collections;
using jalsaRen.Core.Data;
using jalsaRen.Core.Data.Helpers;
using jalsaRen.Core.Data.Permissions;
using ModulePermission = jalsaRen.Core.Data.Permissions.ModulePermission;
using jalsaRen.Core.Exceptions;
using jalsaRen.Core.GUI.Base;
using jalsaRen.Core.GUI.Forms;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.GUI.Modules;
using jalsaRen.Core.Interfaces;

namespace ObmeRexAssignment;
/// <summary>
/// Represents the project assignments module.
/// </summary>
public class ObmeRexAssignmentModule : FormModuleBase, IFormModule
{
    /// <see cref="ModuleBase.ClassicItemDetailLayoutLayer" />
    protected override ItemDetailContainerBase ClassicItemDetailLayoutLayer
    {
        get { throw new NotImplementedException(); }
    }

    /// <see cref="ModuleBase.ModernItemDetailLayoutLayer" />
    protected override ItemDetailContainerBase ModernItemDetailLayoutLayer
    {
        get { throw new NotImplementedException(); }
    }

    protected override jalsaRen.Core.Modules.ModuleInformation CreateModuleInformation()
    {
        return new jalsaRen.Core.Modules.ModuleInformation
        {
            Folder = "ProjectAssignments",
            Name = "ObmeRexAssignment",
            TableDefinitionFileName = "ProjectAssignments.xml",
        };
    }

    public OutlookForm CreateForm(IUserLicenseLocalItemStore itemStore, IFormManager formManager, Hashtable parameters = null,
        Guid? itemGuid = null, bool isPrintOnly = false)
    {
        // The module has no form, so any attempt to open one throws.
        throw new NotImplementedException("ObmeRexAssignmentsModule is not actually real module.");
    }

    /// <see cref="ModuleBase.GetSupportForFunctionality" />
    public object GetSupportForFunctionality(string name, Hashtable parameters)
    {
        // The name must match exactly. Any other name yields null.
        if (name == "RemoveRelatedItems")
        {
            // The bool result is returned boxed as an object.
            return RemoveRelatedItems(parameters);
        }

        return null;
    }

    /// <see cref="ModuleBase.ExecuteFunctionality" />
    public bool ExecuteFunctionality(string name, Hashtable parameters)
    {
        // No functionality is executed here. Every request reports false.
        return false;
    }

    /// <summary>
    /// Returns false when "ItemId" or "ItemStore" is missing. Otherwise it returns true, even when
    /// nothing was deleted.
    /// </summary>
    private static bool RemoveRelatedItems(Hashtable parameters)
    {
        if (!parameters.Contains("ItemId"))
        {
            return false;
        }

        if (!parameters.Contains("ItemStore"))
        {
            return false;
        }

        // "as" yields null if the stored value is not an IUserLicenseLocalItemStore.
        var itemStore = parameters["ItemStore"] as IUserLicenseLocalItemStore;
        // The unboxing cast throws if "ItemId" holds anything other than a Guid.
        var itemId = (Guid)parameters["ItemId"];
        // A missing "RelatedItemId" key reads as null from the Hashtable, which selects the
        // project-wide removal.
        var relatedItemId = (Guid?)parameters["RelatedItemId"];
        if (relatedItemId == null)
        {
            RemoveProjectAssignmentRelatedItems(itemStore, itemId);
        }
        else
        {
            // Here itemId is the project and the related id is the user, so only that user's
            // assignments on the project are removed.
            RemoveUserProjectAssignmentRelatedItems(itemStore, itemId, relatedItemId.Value);
        }

        return true;
    }

    private static void RemoveProjectAssignmentRelatedItems(IUserLicenseLocalItemStore itemStore, Guid projectItemGuid)
    {
        var relationsManager = new RelationsManager(itemStore);
        var projectAssignmentIds = relationsManager.GetRelatedItemIdentifiers(projectItemGuid, "PROJECT_ASSIGNMENT_PROJECT", "ProjectAssignments", null);
        // With no linked assignments, it returns before a permissions manager is created.
        if (projectAssignmentIds == null || projectAssignmentIds.Length == 0)
        {
            return;
        }

        var permissionsManager = PermissionsManager.Create(itemStore);
        foreach (var projectAssignmentGuid in projectAssignmentIds)
        {
            // A refusal is reported against the project in the "Projects" folder.
            DeleteProjectAssignments(itemStore, permissionsManager, projectAssignmentGuid, projectItemGuid, "Projects");
        }
    }

    private static void RemoveUserProjectAssignmentRelatedItems(IUserLicenseLocalItemStore itemStore, Guid projectItemGuid,
        Guid userItemGuid)
    {
        var helper = new ProjectAssignmentHelper(itemStore);
        var projectAssignmentIds = helper.GetProjectAssignments(projectItemGuid, userItemGuid);
        // Only null is checked. An empty result simply runs the loop zero times.
        if (projectAssignmentIds == null)
        {
            return;
        }

        var permissionsManager = PermissionsManager.Create(itemStore);
        foreach (var projectAssignmentGuid in projectAssignmentIds)
        {
            // A refusal is reported against the user in the "Users" folder.
            DeleteProjectAssignments(itemStore, permissionsManager, projectAssignmentGuid, userItemGuid, "Users");
        }
    }

    private static void DeleteProjectAssignments(ILocalItemStore itemStore, PermissionsManager permissionsManager,
        Guid projectAssignmentGuid, Guid parentItemGuid, string parentItemFolderName)
    {
        var item = itemStore.LoadItem(projectAssignmentGuid, "ProjectAssignments");
        if (item == null)
        {
            // An assignment that no longer loads is skipped silently.
            return;
        }

        var hasProjectAssignmentPermissions = permissionsManager.RequestModulePermission(ModulePermission.mpDelete, item);
        if (!hasProjectAssignmentPermissions)
        {
            // The throw ends the caller's loop. Assignments deleted earlier stay deleted, and the
            // remaining ones are left untouched.
            throw new RemoveRelatedItemsForbiddenException(parentItemGuid, parentItemFolderName);
        }

        itemStore.DeleteItemWithRelations(projectAssignmentGuid, "ProjectAssignments");
    }
}
