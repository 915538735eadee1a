using jalsaRen.Core.Interfaces;
using System;
using System.IO;
using System.Linq;
using jalsaRen.Core.Data.Permissions;
using System.Net.Mime;
using ICSharpCode.SharpZipLib;
using jalsaRen.Core.Exceptions;
using jalsaRen.Core.Licence.Enumerations;
using ModulePermission = jalsaRen.Core.Data.Permissions.ModulePermission;

namespace jalsaRen.Core.Data
{
    /// <summary>
    /// Decides whether form fields are visible, editable, mandatory or exportable for the current
    /// user. It combines column permissions, module permissions, licence restrictions and global
    /// settings. It derives from MarshalByRefObject so it can be used across AppDomain boundaries.
    /// </summary>
    public class ControlPermissions : MarshalByRefObject
    {
        private readonly PermissionsManager permissionsManager;
        private readonly GlobalSettingsManager globalSettingsManager;

        /// <summary>
        /// The managers are built in the chained call before the null check below runs. A null
        /// store therefore fails inside PermissionsManager.Create or the GlobalSettingsManager
        /// constructor before ArgumentNullException can be thrown.
        /// </summary>
        public ControlPermissions(IUserLicenseLocalItemStore itemStore)
            : this(PermissionsManager.Create(itemStore), new GlobalSettingsManager(itemStore, null))
        {
            if (itemStore == null)
                throw new ArgumentNullException("itemStore");
        }

        public ControlPermissions(IItemStore itemStore, PermissionsManager permissionsManager)
            : this(permissionsManager, new GlobalSettingsManager(itemStore, null))
        {
            if (itemStore == null)
                throw new ArgumentNullException("itemStore");
        }

        /// <summary>
        /// Both managers are required. Every public check delegates to them.
        /// </summary>
        public ControlPermissions(PermissionsManager permissionsManager, GlobalSettingsManager globalSettingsManager)
        {
            if (permissionsManager == null)
                throw new ArgumentNullException("permissionsManager");
            if (globalSettingsManager == null)
                throw new ArgumentNullException("globalSettingsManager");

            this.permissionsManager = permissionsManager;
            this.globalSettingsManager = globalSettingsManager;
        }

        /// <summary>
        /// Throwns <see cref="ArgumentNullException"/> when <paramref name="folderName"/> or <paramref name="columnName"/> is null.
        /// </summary>
        public bool IsFieldVisible(string folderName, string columnName)
        {
            if (string.IsNullOrEmpty(folderName)) throw new ArgumentNullException("folderName");
            if (string.IsNullOrEmpty(columnName)) throw new ArgumentNullException("columnName");

            // Licence restrictions come first, so a column hidden by the licence stays hidden
            // whatever its column permission says.
            if (IsFieldHiddenByLicenceRestriction(folderName, columnName))
                return false;

            var columnPermissionType = permissionsManager.RequestColumnPermission(folderName, columnName);
            // Invisible and None both hide the field. The editability checks treat them
            // differently: Invisible counts as Enabled and None as Disabled.
            if ((columnPermissionType == ColumnPermissionType.Invisible) || (columnPermissionType == ColumnPermissionType.None))
                return false;

            return true;
        }

        /// <summary>
        /// Determines whether provided <see cref="OutlookItem"/> have permissions on PERSON column which will be represented by <paramref name="relationType"/> column of <see cref="RowItem"/>.
        /// </summary>
        /// <param name="isNew">Specifies whether is item new or not</param>
        /// <param name="relatedFolderName">Name of folder this PERSON column points to</param>
        /// <exception cref="InvalidOperationException" />
        public bool IsRelationFieldEditable(OutlookItem item, string relatedFolderName, string relationType, bool isNew)
        {
            string permKey;
            return IsRelationFieldEditable(item, relatedFolderName, relationType, isNew, out permKey);
        }

        /// <summary>
        /// Determines whether provided <see cref="OutlookItem"/> have permissions on PERSON column which will be represented by <paramref name="relationType"/> column of <see cref="RowItem"/>.
        /// </summary>
        /// <param name="isNew">Specifies whether is item new or not</param>
        /// <param name="relatedFolderName">Name of folder this PERSON column points to</param>
        /// <param name="permissionsKey">Permissions key used to determine item's permissions</param>        
        /// <exception cref="InvalidOperationException">Unable to find permissions mapping for <paramref name="relatedFolderName"/> and <paramref name="relationType"/></exception>
        public bool IsRelationFieldEditable(OutlookItem item, string relatedFolderName, string relationType, bool isNew, out string permissionsKey)
        {
            // A missing mapping is a configuration error, so it throws instead of returning false.
            permissionsKey = RelationTypeToPermissionKeyMappings.GetPermissionKey(relatedFolderName, relationType);
            if (permissionsKey == null)
                throw new InvalidOperationException("There is no PermissionKey mapping for FolderName = '" + relatedFolderName + "' and RelationType = '" + relationType + "'");

            // The permission key is used in place of a column name for the column permission
            // lookup.
            return IsFieldEditable(item, permissionsKey, isNew);
        }

        /// <summary>
        /// Throws <see cref="ArgumentNullException"/> when either <paramref name="item"/>, <paramref name="columnName"/> is null.
        /// </summary>
        public bool IsFieldEditable(IPermissionItem item, string columnName, bool isNew)
        {
            if (item == null) throw new ArgumentNullException("item");
            if (string.IsNullOrEmpty(columnName)) throw new ArgumentNullException("columnName");

            // Only Enabled counts as editable; ReadOnly and Disabled both return false.
            return GetControlPermissionType(item, columnName, isNew) == ControlPermissionType.Enabled;
        }

        /// <summary>
        /// The same for an item that is already stored (the grids and relation helpers ask about stored items).
        /// </summary>
        public bool IsFieldEditable(IPermissionItem item, string columnName)
        {
            return IsFieldEditable(item, columnName, false);
        }

        /// <summary>
        /// Throws <see cref="ArgumentNullException"/> when either <paramref name="folderName"/>, <paramref name="columnName"/> is null.
        /// </summary>
        public bool IsFieldEditable(string folderName, string columnName, Guid ownerGuid)
        {
            if (string.IsNullOrEmpty(folderName)) throw new ArgumentNullException("folderName");
            if (string.IsNullOrEmpty(columnName)) throw new ArgumentNullException("columnName");

            return GetControlPermissionType(folderName, columnName, ownerGuid) == ControlPermissionType.Enabled;
        }

        /// <summary>
        /// Throws <see cref="ArgumentNullException"/> when either <paramref name="folderName"/>, <paramref name="columnName"/> is null.
        /// </summary>
        public bool IsFieldDisabled(string folderName, string columnName, Guid ownerGuid)
        {
            if (string.IsNullOrEmpty(folderName)) throw new ArgumentNullException("folderName");
            if (string.IsNullOrEmpty(columnName)) throw new ArgumentNullException("columnName");

            return GetControlPermissionType(folderName, columnName, ownerGuid) == ControlPermissionType.Disabled;
        }

        /// <summary>
        /// Consider possible additional constrains: <see cref="GlobalSettingsManager.MaxItemsToExportFromTheSystem"/>
        /// </summary>
        public bool IsExportEnabled(string folderName, int selectedItemsCount)
        {
            // Full export permission ignores the count. Without it, export is allowed only up to
            // the global limit.
            if (IsExportEnabled(folderName))
                return true;

            var limit = globalSettingsManager.MaxItemsToExportFromTheSystem;
            // The limit is inclusive. With a limit of 100, 100 selected items are allowed and 101
            // are refused.
            if (selectedItemsCount > limit)
                return false;

            return true;
        }

        /// <summary>
        /// No additonal constrains are considered.
        /// </summary>
        public bool IsExportEnabled(string folderName)
        {
            // Only the "all" rule allows export here; every other rule returns false.
            if (permissionsManager.RequestModulePermissionRule(ModulePermission.mpExport, folderName) == ModulePermissionRule.mprAll)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Determines whether control is enabled or disabled.
        /// </summary>
        public ControlPermissionType GetControlPermissionType(IPermissionItem item, string columnName, bool newItem)
        {
            bool canEdit;

            // New items check the right to create in the module. Existing items check the edit
            // right on that item.
            if (newItem)
            {
                canEdit = permissionsManager.CanCreateItemsInModule(item.FolderName);
            }
            else
            {
                canEdit = permissionsManager.RequestModulePermission(ModulePermission.mpEdit, item);
            }

            var columnPermissionType = GetControlPermissionType(item.FolderName, columnName, item.OwnerGuid);

            // The module right can only lower the result. An Enabled column becomes ReadOnly
            // without edit or create rights, while Disabled and ReadOnly stay as they are.
            if ((columnPermissionType == ControlPermissionType.Enabled) && (!canEdit))
            {
                columnPermissionType = ControlPermissionType.ReadOnly;
            }

            return columnPermissionType;
        }

        /// <summary>
        /// Determines whether control is enabled or disabled when item is new.
        /// </summary>
        public ControlPermissionType GetNewItemControlPermissionType(string folder, string columnName)
        {
            if (string.IsNullOrEmpty(folder)) throw new ArgumentNullException("folder");
            if (string.IsNullOrEmpty(columnName)) throw new ArgumentNullException("columnName");

            var canCreateItems = permissionsManager.CanCreateItemsInModule(folder);

            // For a new item the current user is treated as its owner, so Own columns come out
            // Enabled.
            var columnPermissionType = GetControlPermissionType(folder, columnName, permissionsManager.UserGuid);

            if ((columnPermissionType == ControlPermissionType.Enabled) && (!canCreateItems))
            {
                columnPermissionType = ControlPermissionType.ReadOnly;
            }

            return columnPermissionType;
        }

        /// <param name="ownerGuid">Is required if <paramref name="folderName"/> and <paramref name="columnName"/> are passed </param>
        private ControlPermissionType GetControlPermissionType(string folderName, string columnName, Guid? ownerGuid = null)
        {
            var columnPermissionType = permissionsManager.RequestColumnPermission(folderName, columnName);
            if (columnPermissionType == ColumnPermissionType.None)
                return ControlPermissionType.Disabled;

            switch (columnPermissionType)
            {
                case ColumnPermissionType.All:
                case ColumnPermissionType.Invisible:
                    return ControlPermissionType.Enabled;

                case ColumnPermissionType.Own:
                    // Own columns need an owner to compare against the current user; without one
                    // the call throws.
                    if (ownerGuid == null)
                        throw new InvalidOperationException("OwnerGUID cannot be null");

                    // Any owner other than the current user disables the control.
                    if (ownerGuid != permissionsManager.UserGuid)
                        return ControlPermissionType.Disabled;
                    else
                        return ControlPermissionType.Enabled;

                case ColumnPermissionType.Readonly:
                    return ControlPermissionType.ReadOnly;

                // A new ColumnPermissionType value must be added here, or this throws at run time.
                default:
                    throw new NotImplementedException(string.Format("Unknown ControlPermissionType {0}.", columnPermissionType));
            }
        }

        public ColumnMandatoryType GetControlMandatoryType(string folderName, string columnName)
        {
            if (string.IsNullOrEmpty(folderName)) throw new ArgumentNullException("folderName");
            if (string.IsNullOrEmpty(columnName)) throw new ArgumentNullException("columnName");

            // System mandatory fields are mandatory in every folder, whatever the permission
            // settings say.
            if (_systemMandatoryFields.Contains(columnName))
                return ColumnMandatoryType.Mandatory;

            return permissionsManager.RequestColumnMandatoryType(folderName, columnName);
        }

        public bool IsFieldMandatoryOrUnique(string folderName, string fieldName)
        {
            if (string.IsNullOrEmpty(folderName)) throw new ArgumentNullException("folderName");
            if (string.IsNullOrEmpty(fieldName)) throw new ArgumentNullException("fieldName");

            var result = GetControlMandatoryType(folderName, fieldName);

            // Unique fields count here too, because they also need a value.
            return (result == ColumnMandatoryType.Mandatory) || (result == ColumnMandatoryType.Unique);
        }

        /// <summary>
        /// Only the listed folder and column pairs can be hidden by the licence; every other pair
        /// returns false.
        /// </summary>
        private bool IsFieldHiddenByLicenceRestriction(string folderName, string columnName)
        {
            switch (folderName)
            {
                case "Projects":
                    if (columnName == "SuperiorProject")
                        return permissionsManager.IsFunctionalityRestrictedByLoadedLicense(Functionality.SubProjects);

                    break;

                case "Tasks":
                    if (columnName == "Reminder" || columnName == "ReminderDate")
                        return permissionsManager.IsFunctionalityRestrictedByLoadedLicense(Functionality.TasksReminders);

                    break;
            }

            return false;
        }

        /// <summary>
        /// The match is exact and case-sensitive; "OwnerGUID" is checked before the permissions
        /// manager is asked.
        /// </summary>
        private static readonly string[] _systemMandatoryFields = new[] { "OwnerGUID" };

        /// <summary>
        /// Is displayed as value of disabled control instead of real value.
        /// </summary>
        public static readonly string DISABLED_CONTROL_TEXT = "N/A";
    }
}
