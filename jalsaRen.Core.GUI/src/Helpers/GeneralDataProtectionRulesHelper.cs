/*
 * Decides whether the GDPR flag can be edited for an Outlook mail item and whether the GDPR option
 * is shown for a folder's items. For mail, an email already stored under the same hash needs edit
 * permission on that email and field edit rights judged for its owner. A mail not yet stored needs
 * import rights and field edit rights for the store's current user. For a folder, its object type
 * must support GDPR, global settings must apply the rules, and the GDPR field must be visible.
 */
using System;
using jalsaRen.Core.Data;
using jalsaRen.Core.Data.Helpers;
using jalsaRen.Core.Data.Permissions;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Helpers;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Modules;
using jalsaRen.Core.OutlookAccess;
using ModulePermission = jalsaRen.Core.Data.Permissions.ModulePermission;

namespace jalsaRen.Core.GUI.Helpers
{
	/// <summary>
	/// This class is used for logic related to general data protection rules - GDPR (globally known as "zpracování osobních údajů" in Czech)
	/// </summary>
	public class GeneralDataProtectionRulesHelper : GeneralDataProtectionRulesHelperBase
	{
		/// <summary>
		/// Determines whether [is GDPR enabled for email item] [the specified item store].
		/// </summary>
		/// <param name="itemStore">The item store.</param>
		/// <param name="permissionsManager">The permissions manager.</param>
		/// <param name="controlPermissions">The control permissions.</param>
		/// <param name="item">The item.</param>
		/// <returns>
		///   <c>true</c> if [is GDPR enabled for email item] [the specified item store]; otherwise, <c>false</c>.
		/// </returns>
		public static bool IsGdprEnabledForEmailItem(ILocalItemStore itemStore, PermissionsManager permissionsManager, ControlPermissions controlPermissions, MailItem item)
		{
			var emailHelper = new EmailsHelper(itemStore);
			// A hash match means the message is already stored, so that email's rights decide
			// instead of import rights.
			Guid? emailGuid = emailHelper.GetStoredMailGuidByHash(item.Hash);

			if (emailGuid.HasValue)
			{
				var email = itemStore.LoadItem(emailGuid.Value, "Emails");

				if(!permissionsManager.RequestModulePermission(ModulePermission.Edit, email))
				{
					return false;
				}

				// Editability is judged against the stored email's owner, not the current user.
				if(!controlPermissions.IsFieldEditable("Emails", "GDPR",  email.GetGuid("OwnerGUID").Value))
				{
					return false;
				}

				return true;
			}

			if(!item.CanImport(permissionsManager))
			{
				return false;
			}

			// With no stored email, editability is checked for the store's current user.
			if(!controlPermissions.IsFieldEditable("Emails", "GDPR", itemStore.UserGuid))
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Determines whether [is GDPR option visible for item] [the specified item store].
		/// </summary>
		/// <param name="itemStore">The item store.</param>
		/// <param name="controlPermissions">The control permissions.</param>
		/// <param name="folderName">Name of the folder.</param>
		/// <returns>
		///   <c>true</c> if [is GDPR option visible for item] [the specified item store]; otherwise, <c>false</c>.
		/// </returns>
		public static bool IsGdprOptionVisibleForItem(IItemStore itemStore, ControlPermissions controlPermissions, string folderName)
		{
			// Each check returns false on its own, so all three must pass before the field's
			// visibility is asked.
			var objectTypeItem = ObjectTypeItem.GetObjectTypeItem(itemStore, folderName);

			if(!objectTypeItem.Gdpr)
			{
				return false;
			}

			var globalSettingsManager = new GlobalSettingsManager(itemStore);

			if(!globalSettingsManager.ApplyGeneralDataProtectionRules)
			{
				return false;
			}

			// Is Gdpr flag visible?
			return controlPermissions.IsFieldVisible(folderName, "GDPR");
		}
	}
}
