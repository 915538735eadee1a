/*
 * Decides whether GDPR history removal applies to a folder and whether a user may remove such
 * history for an item. Only Contacts, Companies and Leads items are concerned. For them, removal
 * is enabled when the global ApplyGeneralDataProtectionRules setting is on. The permission check
 * passes at once for items in any other folder.
 */
using System;
using System.Linq;
using jalsaRen.Core.Data;
using jalsaRen.Core.Data.Permissions;
using jalsaRen.Core.Interfaces;
using ModulePermission = jalsaRen.Core.Data.Permissions.ModulePermission;


namespace jalsaRen.Core.Helpers
{
    using RelationsManager = jalsaRen.Core.Data.RelationsManager;
	public class GeneralDataProtectionRulesHelperBase
	{
		public static readonly string[] _gdprRemovingHistoryRelatedFolderNames = {"Contacts", "Companies", "Leads"};
		private static readonly string[] _inheritedDeletePermissionRequiringFolderNames = { "Calendar", "Documents", "Emails", "Journal", "Tasks"};

		public static bool IsGdprRemoveHistoryEnabled(IItemStore itemStore, string folderName)
		{
			if (!_gdprRemovingHistoryRelatedFolderNames.Contains(folderName))
			{
				return false;
			}

			var globalSettingsManager = new GlobalSettingsManager(itemStore, null);
			return globalSettingsManager.ApplyGeneralDataProtectionRules;
		}

		public static bool CheckRemoveGdprHistoryPermission(IUserLicenseLocalItemStore itemStore, IItemIdentificator item)
		{
			// Builds a permissions manager from the store and delegates to the overload below.
			return CheckRemoveGdprHistoryPermission(itemStore,
					PermissionsManager.Create(itemStore), item);
		}

		public static bool CheckRemoveGdprHistoryPermission(ILocalItemStore itemStore, PermissionsManager permissionsManager, IItemIdentificator item)
		{
			if (!_gdprRemovingHistoryRelatedFolderNames.Contains(item.FolderName))
			{
				return true;
			}

			// Each object type flagged GdprHistory is checked in turn. The user needs full view
			// permission there. They also need full delete permission, an inherited delete
			// permission in one of the listed folders, or no items of that type related to the
			// item. Failing any of these denies removal.
			var folderNames = itemStore.GetObjectTypes().Where(x => x.GdprHistory).Select(x => x.FolderName);
			var relationManager = new RelationsManager(itemStore);
			foreach (var folderName in folderNames)
			{
				if (permissionsManager.RequestModulePermissionRule(ModulePermission.mpView, folderName) != ModulePermissionRule.mprAll)
				{
					return false;
				}					

				var deleteModulePermissionRule = permissionsManager.RequestModulePermissionRule(ModulePermission.mpDelete, folderName);
				if (deleteModulePermissionRule == ModulePermissionRule.mprAll)
				{
					continue;
				}

				// In the folders listed above an inherited delete permission is enough, so the
				// folder is skipped.
				if (deleteModulePermissionRule == ModulePermissionRule.mprInherited && _inheritedDeletePermissionRequiringFolderNames.Contains(folderName))
				{
					continue;
				}

				if (relationManager.GetCountRelatedItems(item.ItemGuid, (int)ObjectTypeItem.ObjectTypeId(itemStore, folderName)) != 0)
				{
					// user has no permission to delete related items of protected folders
					return false;
				}
			}

			return true;
		}
	}
}
