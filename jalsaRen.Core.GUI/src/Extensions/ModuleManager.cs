/*
 * Layout-side helpers for licensing, relation grids and field permissions. The licence helpers
 * open the upgrade dialog with the restriction found and report whether access was blocked.
 * GetTableDefinition asks the module manager first and falls back to the form manager. The public
 * SetControlVisibility turns a field-permission check into a layout visibility value. The private
 * overload then applies it to the control's layout item and recomputes the parent group's
 * visibility from its items.
 */
using System;
using System.Linq;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;
using jalsaRen.Core.Data;
using jalsaRen.Core.GUI.Extensions;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Licence;
using jalsaRen.Core.Licence.Restrictions;
using jalsaRen.Core.Xml.TableDefinition;


namespace jalsaRen.Core.GUI.Extensions
{
    public static class UserLicenseLocalHelperExtensions
    {
        /// <summary> Shows upgrade licence dialog when license does not grant access to given functionality. </summary>
        /// <returns> True when functionality is restricted, false otherwise. </returns>
        public static bool ShowUpgradeLicenceWhenFunctionalityIsRestricted(this UserLicenseHelper licenseHelper, jalsaRen.Core.Licence.Enumerations.Functionality functionality)
        {
            // The restriction filled in by the check is what the dialog shows.
            if (!licenseHelper.IsFunctionalityRestrictedByLoadedLicense(functionality, out LicenseRestriction restriction))
                return false;

            Dialogs.UpgradeUserLicenseDialog.Show(restriction, null);

            return true;
        }

        /// <summary> Shows upgrade licence dialog when license does not grant access to given global setting. </summary>
        /// <returns> True when functionality is restricted, false otherwise. </returns>
        public static bool ShowUpgradeLicenceWhenGlobalSettingIsRestricted(this UserLicenseHelper licenseHelper, string globalSettingName)
        {
            if (!licenseHelper.IsGlobalSettingRestrictedByLoadedLicense(globalSettingName, out LicenseRestriction restriction))
                return false;

            Dialogs.UpgradeUserLicenseDialog.Show(restriction, null);

            return true;
        }
    }
}

namespace jalsaRen.Core.GUI.Extensions
{
    public static class RelationItemExtensions
    {
        public static TableDefinition GetTableDefinition(this Xml.Base.RelationItem relationItem, IRelationGridParent gridParent)
        {
            // Context handed to the module lookup: the item store, the grid parent itself and the
            // relation item.
            System.Collections.Hashtable parameters =    new System.Collections.Hashtable
                                                          {
                                                              { "ItemStore" , gridParent.ItemStore},
                                                              { "ParentOutlookForm" , gridParent},
                                                              { "RelationItem" , relationItem}
                                                          };


            // Because of the as cast, a module result of any other type is treated the same as no
            // result.
            TableDefinition tableDefinition = Core.Modules.ModuleManager.GetSupportForFunctionality(relationItem.TableName, "GetRelationGridTableDefinition", parameters) as TableDefinition;

            if (tableDefinition == null)
            {
                // The fallback looks up by ProjectName, using a PermissionsManager built from the
                // grid's item store, while the error message reports TableName.
                tableDefinition = gridParent.FormManager.GetTableDefinitionByModuleName(gridParent.ItemStore,
                    PermissionsManager.Create(gridParent.ItemStore), gridParent.ItemStore.UserLicenseHelper, relationItem.ProjectName);
                if (tableDefinition == null)
                {
                    throw new InvalidOperationException("Cannot find table definition for table name " + relationItem.TableName + ".");
                }
            }

            return tableDefinition;
        }
    }
}

namespace jalsaRen.Core.GUI.Extensions
{
    public static class IPermissionEnabledControlExtensions
    {
        public static void SetControlVisibility(this IPermissionEnabledControl permissionControl, jalsaRen.Core.Interfaces.IUserLicenseLocalItemStore itemStore, OutlookItem item)
        {
            if (itemStore == null)
            {
                throw new System.ArgumentNullException(nameof(itemStore));
            }

            if (item == null)
            {
                throw new System.ArgumentNullException(nameof(item));
            }

            // Visibility comes from the field permission keyed by the item's folder name and the
            // control's PermissionKey.
            bool visible = new ControlPermissions(itemStore).IsFieldVisible(item.FolderName, permissionControl.PermissionKey);

            // Wokflow View has the Area Visible = EditAreaVisible
            if (permissionControl is jalsaRenWorkflowView wV)
            {
                permissionControl.IsEditAreaVisible = visible;
                return;
            }

            // A hidden field maps to OnlyInCustomization, not Never, because these are the only
            // two values the private overload accepts.
            LayoutVisibility layoutVisibility = visible ? LayoutVisibility.Always : LayoutVisibility.OnlyInCustomization;


            // A relation control that accepts only related values is hidden when no related folder
            // is accessible, even if the field itself is visible.
            if (permissionControl is IRelationControl ctrl)
            if (!ctrl.AllowAddNonRelationValue)
                if (!ctrl.IsAnyRelatedFolderAccessible(itemStore, item))
            {
                    layoutVisibility = LayoutVisibility.OnlyInCustomization;
            }


            permissionControl.SetControlVisibility(layoutVisibility);
        }

        private static void SetControlVisibility(this IPermissionEnabledControl permissionControl, LayoutVisibility visibility)
        {
            LayoutControlItem layoutControlItem = (permissionControl as System.Windows.Forms.Control).GetLayoutControlItem();
            if (layoutControlItem == null)
            {
                throw new InvalidOperationException("Unable to find LayoutControlItem for '" + permissionControl.PermissionKey + "'");
            }

            // Both supported values share one path; any other value throws.
            switch (visibility)
            {
                // Always visible: controls are set to visible when user has permission to read the field
                case LayoutVisibility.Always:

                // Controls that are shown only in customization mode do not really exist in Window controls tree hierarchy
                case LayoutVisibility.OnlyInCustomization:
                    layoutControlItem.Visibility = visibility;
                    permissionControl.IsEditAreaVisible = visibility == LayoutVisibility.Always;
                    // The parent group is recomputed only after the item's own visibility is set,
                    // since the group reads its items' values.
                    if (layoutControlItem.Parent is LayoutControlGroup layoutControlGroup) {
                        UpdateParentGroupVisibility(layoutControlGroup);
                    }
                    if (visibility == LayoutVisibility.OnlyInCustomization) {
                        // Runs after the group update, so the group's value reflects the item's
                        // new visibility.
                        layoutControlItem.HideToCustomization();
                    }

                    break;

                default:
                    throw new ArgumentException("Only LayoutVisibility.Always and LayoutVisibility.OnlyInCustomization is supported", "visibility");
            }

        }

        private static void UpdateParentGroupVisibility(LayoutControlGroup group)
        {
            // Only direct items count, and the result does not propagate to higher groups. For
            // example, items set to OnlyInCustomization and Always make the group Always, while
            // all OnlyInCustomization makes the group OnlyInCustomization.
            group.Visibility = group.Items.Any(x => x.Visibility == LayoutVisibility.Always) ? LayoutVisibility.Always : LayoutVisibility.OnlyInCustomization;
        }
    }
}
