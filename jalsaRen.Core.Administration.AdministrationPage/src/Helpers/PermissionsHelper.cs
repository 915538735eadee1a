/*
 * Copies one user group's module or column permission records onto another group, and creates new
 * blank permission records, through the jalsaRenWSManagementStore given at construction. The
 * permissionObjectType fixed in the constructor picks the field list, the store calls and the
 * caption in every switch. CopyPermission asks the user to confirm, then runs the copy inside the
 * wait-cursor call. Target records with no source counterpart are deleted first. Each source
 * record is then compared field by field with the matching target record, and only missing or
 * differing records are created or updated and saved.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using jalsaRen.Core.Data;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI.Common;

namespace jalsaRen.Core.Administration.AdministrationPage.Helpers
{
  public class PermissionsHelper
  {
    /// <summary>
    /// Fields copied and compared for column permissions; the record keys ObjectTypeID and
    /// ColumnName are matched separately and are never overwritten from the source.
    /// </summary>
    private static readonly string[] columnPermissionFields = new string[]
    {
      "Type", 
      "Mandatory"
    };

    /// <summary>
    /// Fields copied and compared for module permissions; History is not listed, so a copy neither
    /// compares nor overwrites it.
    /// </summary>
    private static readonly string[] modulePermissionFields = new string[]
    {
      "View",
      "Edit",
      "Delete",
      "Create",
      "Export",
      "RowsRestriction"
    };

    private readonly jalsaRenWSManagementStore itemStore;
    /// <summary>
    /// Fixed for the life of the helper and checked in the constructor to be one of the two
    /// supported tables, so the default branches of the switches below are not taken.
    /// </summary>
    private readonly string permissionObjectType;   //ModulePermissions, ColumnPermissions

    public PermissionsHelper(jalsaRenWSManagementStore itemStore, string permissionObjectType)
    {
      if (itemStore == null)
      {
        throw new ArgumentNullException(nameof(itemStore));
      }

      if (string.IsNullOrEmpty(permissionObjectType))
      {
        throw new ArgumentNullException(nameof(permissionObjectType));
      }

      // Any other table name is rejected here, which lets PermissionFields and the copy routines
      // assume exactly two cases.
      if (permissionObjectType != Constants.Tables.ModulePermissions &&
          permissionObjectType != Constants.Tables.ColumnPermissions)
      {
        throw new ArgumentException($"'{permissionObjectType}' is not supported object type", nameof(permissionObjectType));
      }

      this.itemStore = itemStore;
      this.permissionObjectType = permissionObjectType;
    }

    /// <summary>
    /// Returns false when the user declines the overwrite prompt; otherwise returns the copy
    /// result, which both copy routines report as true once they finish without throwing.
    /// </summary>
    public bool CopyPermission(Guid sourceGroupGuid, string sourceGroupName, Guid targetGroupGuid, string targetGroupName, IWin32Window parentWindow)
    {
      // The prompt format receives the permission caption, the target group name and the source
      // group name as arguments 0, 1 and 2.
      string text = string.Format(this.GetResourceString("PromptPermissionGroupRewrite"), GetPermissionCaption(), targetGroupName, sourceGroupName);
      DialogResult result = MessageBoxHelper.Ask(text, window: parentWindow,
                        defaultButton: MessageBoxDefaultButton.Button1, icon: MessageBoxIcon.Question);
      if (result != DialogResult.Yes)
      {
        return false;
      }

      bool copyResult = false;
      // copyResult is captured by the lambda and stays false unless the copy assigns it.
      GUI.Common.Design.DisplayWaitCursor(() =>
      {
        copyResult = CopyPermissions(sourceGroupGuid, targetGroupGuid);
      });
      return copyResult;
    }

    /// <summary>
    /// Returns the shared static array, not a copy; it drives both the comparison in
    /// ArePermissionItemsDifferent and the field copy in the copy routines.
    /// </summary>
    public string[] PermissionFields
    {
      get
      {
        switch (permissionObjectType)
        {
          case Constants.Tables.ColumnPermissions:
            return columnPermissionFields;
          case Constants.Tables.ModulePermissions:
            return modulePermissionFields;
          default:
            return null;
        }
      }
    }

    /// <summary>
    /// Builds an unsaved record with ItemVersion 1 and creation and change times set to now. Column
    /// permissions require columnName and start with type All and mandatory None. Module
    /// permissions start with no view, edit, create or delete rights, full export and history
    /// rights and no row limit. Saving is left to the caller, as the copy routines do after filling
    /// in the source fields.
    /// </summary>
    public OutlookItem CreateNewPermissionItem(Guid groupGuid, int objectTypeId, string columnName = null)
    {
      if (this.permissionObjectType == Constants.Tables.ColumnPermissions)
      {
        if (String.IsNullOrEmpty(columnName))
            throw new InvalidOperationException("columnName cannot be null when creating new column permission");
      }

      // The current store user is recorded as owner, creator and last modifier.
      Guid managerGuid = this.itemStore.UserItem.ItemGuid;

      OutlookItem newItem = new OutlookItem(permissionObjectType);
      newItem["ItemVersion"] = 1;
      newItem["OwnerGUID"] = managerGuid;
      newItem["CreatedByGUID"] = managerGuid;
      newItem["ModifiedByGUID"] = managerGuid;
      newItem["ItemCreated"] = DateTimeOffset.Now;
      newItem["ItemChanged"] = DateTimeOffset.Now;
      newItem["GroupGUID"] = groupGuid;
      newItem["ObjectTypeID"] = objectTypeId;

      if (this.permissionObjectType == Constants.Tables.ColumnPermissions)
      {
        newItem["ColumnName"] = columnName;
        newItem["Type"] = (int)Data.Permissions.ColumnPermissionType.All;
        newItem["Mandatory"] = (int)Data.Permissions.ColumnMandatoryType.None;
      }
      else
      {
        newItem["View"] = ItemPermissions.NONE;
        newItem["Edit"] = ItemPermissions.NONE;
        newItem["Create"] = ItemPermissions.NONE;
        newItem["Delete"] = ItemPermissions.NONE;
        newItem["Export"] = ItemPermissions.ALL;
        newItem["History"] = ItemPermissions.ALL;
        newItem["RowsRestriction"] = 0; // no limit on the number of rows
      }
      
      return newItem;
    }

    private bool CopyPermissions(Guid sourceGroupGuid, Guid targetGroupGuid)
    {
      switch (permissionObjectType)
      {
        case Constants.Tables.ColumnPermissions:
          return CopyColumnPermissions(sourceGroupGuid, targetGroupGuid);
        case Constants.Tables.ModulePermissions:
          return CopyModulePermissions(sourceGroupGuid, targetGroupGuid);
        default:
          return false;
      }
    }

    /// <summary>
    /// Mirrors the source group's column permissions onto the target group, identifying a record by
    /// ObjectTypeID plus ColumnName.
    /// </summary>
    private bool CopyColumnPermissions(Guid sourceGroupGuid, Guid targetGroupGuid)
    {
      // A null source result is treated as an empty set, so every target record then qualifies for
      // deletion.
      OutlookItem[] sourceItems = this.itemStore.GetColumnPermissions(sourceGroupGuid) ?? new OutlookItem[0];
      OutlookItem[] targetItems = this.itemStore.GetColumnPermissions(targetGroupGuid);

      // Collects target records whose ObjectTypeID and ColumnName pair has no match in the source;
      // for example, a target rule on object type 5, column Price is removed when the source only
      // has a rule for type 5, column Name.
      var itemsToDelete = targetItems?.Where(x => !sourceItems.Any(y =>
        y.GetInteger("ObjectTypeID") == x.GetInteger("ObjectTypeID") &&
        y.GetString("ColumnName") == x.GetString("ColumnName")));

      // Deletion runs before the save loop, so afterwards the target holds records only for keys
      // present in the source.
      if (!itemsToDelete.IsEmpty())
      {
        itemStore.DeleteColumnPermissions(itemsToDelete.Select(x => x.ItemGuid).ToArray());
      }

      if (!sourceItems.IsEmpty())
      {
        foreach (OutlookItem sourceItem in sourceItems)
        {
          // Value assumes every source record carries an ObjectTypeID.
          int objectTypeId = sourceItem.GetInteger("ObjectTypeID").Value;
          string columnName = sourceItem.GetString("ColumnName");

          OutlookItem targetItem = itemStore.GetColumnPermission(targetGroupGuid, objectTypeId, columnName);
          // Records that already match on every field in PermissionFields are skipped, so
          // unchanged rules are not rewritten and keep their version.
          if (ArePermissionItemsDifferent(sourceItem, targetItem))
          {
            //Create new permission
            if (targetItem == null)
            {
              targetItem = CreateNewPermissionItem(targetGroupGuid, objectTypeId, columnName);
            }
            else
            {
              // An existing record's version goes up by one, e.g. 3 becomes 4; new records start
              // at 1 from CreateNewPermissionItem.
              targetItem["ItemVersion"] = targetItem.ItemVersion + 1;
            }

            // Only the listed permission fields are copied; the target's key, ownership and
            // timestamp fields stay as they were or as newly created.
            Array.ForEach(this.PermissionFields, x => { targetItem[x] = sourceItem[x]; });
            itemStore.SaveColumnPermission(targetItem);
          }
        }
      }

      return true;
    }

    /// <summary>
    /// Follows the same steps as the column copy, but a module permission is identified by
    /// ObjectTypeID alone, and the store is queried with false as its second argument.
    /// </summary>
    private bool CopyModulePermissions(Guid sourceGroupGuid, Guid targetGroupGuid)
    {
      OutlookItem[] sourceItems = itemStore.GetModulePermissions(sourceGroupGuid, false) ?? new OutlookItem[0];
      OutlookItem[] targetItems = itemStore.GetModulePermissions(targetGroupGuid, false);

      // Any target module record whose object type has no source record is deleted.
      var itemsToDelete = targetItems?.Where(x => !sourceItems.Any(y =>
        y.GetInteger("ObjectTypeID") == x.GetInteger("ObjectTypeID")));

      if (!itemsToDelete.IsEmpty())
      {
        itemStore.DeleteModulePermissions(itemsToDelete.Select(x => x.ItemGuid).ToArray());
      }

      if (!sourceItems.IsEmpty())
      {
        foreach (OutlookItem sourceItem in sourceItems)
        {
          int objectTypeId = sourceItem.GetInteger("ObjectTypeID").Value;

          OutlookItem targetItem = itemStore.GetModulePermission(targetGroupGuid, objectTypeId);
          if (ArePermissionItemsDifferent(sourceItem, targetItem))
          {
            //Create new permission
            if (targetItem == null)
            {
              targetItem = CreateNewPermissionItem(targetGroupGuid, objectTypeId);
            }
            else
            {
              targetItem["ItemVersion"] = targetItem.ItemVersion + 1;
            }

            Array.ForEach(this.PermissionFields, x => { targetItem[x] = sourceItem[x]; });
            itemStore.SaveModulePermission(targetItem);
          }
        }
      }

      return true;
    }

    /// <summary>
    /// Reports a difference when the second record is missing or when any field in PermissionFields
    /// differs; the first record must not be null. Values are compared with object.Equals, so boxed
    /// numbers match only when both type and value match, e.g. int 1 and long 1 count as different.
    /// </summary>
    private bool ArePermissionItemsDifferent(OutlookItem permissionItemA, OutlookItem permissionItemB)
    {
      if (permissionItemA == null)
      {
        throw new ArgumentNullException(nameof(permissionItemA));
      }

      if (permissionItemB == null)
      {
        return true;
      }

      foreach (string key in PermissionFields)
      {
        if (!Equals(permissionItemA[key], permissionItemB[key]))
        {
          return true;
        }
      }

      return false;
    }

    /// <summary>
    /// Resource caption inserted into the confirmation prompt as its first argument.
    /// </summary>
    private string GetPermissionCaption()
    {
      switch (permissionObjectType)
      {
        case Constants.Tables.ColumnPermissions:
          return this.GetResourceString("ColumnPermissionCaption");
        case Constants.Tables.ModulePermissions:
          return this.GetResourceString("ModulePermissionCaption");
        default:
          return null;
      }
    }
  }
}
