/*
 * Decides whether a parent item may receive a relation to an item of a given folder, either an
 * existing item or one about to be created. Every check first requires the parent to be saved,
 * unless the caller turns that check off. Folder-specific rules then apply for leads, projects and
 * users, and any other folder gets a shared permission check. That shared check combines module
 * create permission, a caller-supplied relation flag, a global setting that can allow relations on
 * non-editable items, the parent's workflow lock and its edit permission. The lock state is looked
 * up lazily and cached for the life of the helper.
 */
namespace jalsaRen.Core.GUI.Helpers
{
    using System;

    using jalsaRen.Core.Data;
    using jalsaRen.Core.Data.Permissions;
    using jalsaRen.Core.GUI.Data.BusinessObjects;
    using jalsaRen.Core.Interfaces;
    using jalsaRen.Core.Workflow;
    using jalsaRen.Core.Xml.Base;

    using Enums;
    using jalsaRen.Core.Constants;
    using ModulePermission = jalsaRen.Core.Data.Permissions.ModulePermission;

    /// <summary>
    /// Helps with linking of jalsaRen items. Contains logic to determine if 
    /// two items can be linked with one another.
    /// </summary>
    internal class LinkWithItemHelper
    {
        #region Fields

        /// <summary>
        /// Null means the lock state has not been looked up yet; IsParentItemLocked fills it on
        /// first use unless the constructor was given a value.
        /// </summary>
        private bool? isParentItemLocked;

        /// <summary>
        /// Object which usually implements 'Add Existing' action.
        /// </summary>
        private readonly OutlookItem parentItem;

        /// <summary>
        /// Item store used.
        /// </summary>
        private readonly IUserLicenseLocalItemStore itemStore;

        /// <summary>
        /// Indicates whether the parent item is saved in the database.
        /// </summary>
        private readonly bool isParentItemExistingInDatabase;

        private readonly PermissionsManager permissionsManager;

        private readonly GlobalSettingsManager globalSettingsManager;

        /// <summary>
        /// When false, relations are evaluated even for a parent not yet stored in the database.
        /// </summary>
        private readonly bool checkParentItemIsSaved;
        #endregion

        public LinkWithItemHelper(OutlookItem parentItem, IUserLicenseLocalItemStore itemStore, bool isParentItemExistingInDatabase, bool? isParentItemLocked = null, bool checkParentItemIsSaved = true)
        {
            if (parentItem == null)
            {
                throw new ArgumentNullException("parentItem");
            }

            if (itemStore == null)
            {
                throw new ArgumentNullException("itemStore");
            }

            this.parentItem = parentItem;
            this.itemStore = itemStore;
            this.isParentItemExistingInDatabase = isParentItemExistingInDatabase;
            this.checkParentItemIsSaved = checkParentItemIsSaved;
            this.isParentItemLocked = isParentItemLocked;

            // Both managers are built once per helper from the same item store and are reused by
            // every check.
            this.permissionsManager = PermissionsManager.Create(itemStore);
            this.globalSettingsManager = new GlobalSettingsManager(itemStore, permissionsManager);            
        }

        /// <summary>
        /// Whether the parent exists in the database is derived from the business object: a new
        /// item counts as unsaved, so with the save check forced on every query for it returns
        /// false.
        /// </summary>
        public LinkWithItemHelper(BusinessObject parentItem, IUserLicenseLocalItemStore itemStore, bool? isParentItemLocked = null)
            : this(parentItem, itemStore, !parentItem.IsNewItem, isParentItemLocked:isParentItemLocked, checkParentItemIsSaved: true)
        {
        }

        private bool IsParentItemLocked
        {
            get
            {
                // Only the first access queries the workflow; the result is cached, so a lock
                // applied later is not seen by this helper instance.
                if (this.isParentItemLocked == null)
                {
                    bool value = BasicWorkflowManager.IsItemLocked(itemStore, parentItem.ItemGuid);

                    this.isParentItemLocked = value;
                    return value;
                }

                return this.isParentItemLocked.Value;
            }
        }

        #region Public Methods

        public bool CanAddRelationsWith(RelationItem relationItemInfo, bool targetIsNewItem = false)
        {
            // A new target uses the relation item's AddNewRelation flag and an existing one its
            // AddExistRelation flag. For example, targetIsNewItem true with AddNewRelation false
            // yields false.
            var canAddRelation = targetIsNewItem ? relationItemInfo.AddNewRelation : relationItemInfo.AddExistRelation;
            return CanAddRelationsWith(relationItemInfo.TableName, canAddRelation, targetIsNewItem);
        }

        public bool CanAddRelationsWith(string folderName, bool targetIsNewItem)
        {
            // This overload treats the relation as allowed by configuration, leaving only the
            // permission and lock checks.
            return CanAddRelationsWith(folderName, true, targetIsNewItem);
        }

        private bool CanAddRelationsWith(string folderName, bool canAddRelation, bool targetIsNewItem)
        {
            // Order matters here. A new target first needs create permission in its module, then
            // the relation flag must allow it. The global Allow setting skips both the lock and
            // edit checks; otherwise a locked parent refuses, and the result is the parent's Edit
            // permission.
            bool CanAddRelations()
            {
                if (targetIsNewItem && !permissionsManager.CanCreateItemsInModule(folderName))
                {
                    return false;
                }

                if (!canAddRelation)
                {
                    return false;
                }

                if (globalSettingsManager.AllowAddRelationsToNonEditableItems == jalsaRen.Core.Enums.AddRelationsToNonEditableItemsTypes.Allow)
                {
                    return true;
                }

                if (IsParentItemLocked)
                {
                    return false;
                }

                return permissionsManager.RequestModulePermission(ModulePermission.Edit, this.parentItem);
            }

            // 1. Cannot add relation if parent item doesn't exists in database and enabled check
            if (checkParentItemIsSaved && !isParentItemExistingInDatabase)
            {
                return false;
            }

            // Rules are chosen by the parent's folder; the Lead and Project cases return true once
            // their extra rule passes.
            switch (this.parentItem.FolderName)
            {
                // 2. Lead converted to project - cannot add relation to cart
                case Tables.Leads:
                    if (!CanAddRelations())
                    {
                        return false;
                    }

                    // A lead that has been converted may not be linked to carts, even when
                    // permissions allow it.
                    if (folderName == Tables.Carts)
                    {
                        if (IsLeadConverted(this.parentItem))
                        {
                            {
                                return false;
                            }
                        }
                    }

                    break;
                case Tables.Projects:
                    if (!CanAddRelations())
                    {
                        return false;
                    }

                    if (folderName == Tables.WorkReports)
                    {
                        // A work report can not be added to an unsaved project. 
                        if (this.isParentItemExistingInDatabase)
                        {
                            // For a saved project, a work report needs a row for the project in
                            // the vw_ProjectLead view; no row means false.
                            if (this.itemStore.CountItems($"ItemID = '{parentItem.ItemGuid}'", "vw_ProjectLead") == 0)
                            {
                                return false;
                            }
                        }
                    }

                    break;

                case Tables.Users:
                    {
                        if (folderName == Tables.WorkReports)
                        {
                            // Administrators may link work reports to users without the lock, edit
                            // or global setting checks; everyone else gets the shared check.
                            if (PermissionsManager.Create(itemStore).IsInAdminGroup)
                            {
                                return true;
                            }
                        }

                        return CanAddRelations();
                    }
                // 3. Default - base check
                default:

                    return CanAddRelations();
            }

            return true;
        }

        private bool IsLeadConverted(OutlookItem parentItem)
        {
            // A lead without an HID value is never treated as converted.
            if (parentItem["HID"] == null || parentItem["HID"] == DBNull.Value)
                return false;

            // A project carrying the same HID as the lead marks the lead as converted.
            if (this.itemStore.CountItems(
                    string.Format("[HID] = {0}", (int)parentItem["HID"]),
                    Tables.Projects) > 0)
            {
                return true;
            }

            var globalSettingsManager = new GlobalSettingsManager(itemStore);
            // Otherwise the lead counts as converted when its state enum value is the one named by
            // the LeadsCompletedState setting. If either the setting or the lead's state is empty,
            // it does not.
            var completedState = globalSettingsManager.LeadsCompletedState;
            var leadStateEn = parentItem["StateEn"] == null
                                  ? null
                                  : Convert.ToString(parentItem["StateEn"]);

            if (string.IsNullOrEmpty(completedState) || string.IsNullOrEmpty(leadStateEn))
                return false;

            // Single quotes are doubled inside the filter literals, so a completed state named
            // Won't start appears as 'Won''t start'. The query matches an EnumValues row whose
            // ItemId is the lead's state and whose FileAs is that name.
            var query = "[ItemId] = '" + leadStateEn.Replace("'", "''") + "' AND [FileAs] = '" + completedState.Replace("'", "''") + "'";
            var sequrityLevelisConvertedStatusCount = itemStore.CountItems(query, Tables.EnumValues);

            return sequrityLevelisConvertedStatusCount > 0;
        }

        #endregion
        
    }
}
