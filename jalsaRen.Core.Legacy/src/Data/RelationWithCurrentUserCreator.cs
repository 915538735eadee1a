/*
 * Saves a relation between the current user and an item, taking the relation settings from the
 * table definition of the item's folder.
 */
using System;
using jalsaRen.Core.Data.Permissions;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Modules;
using jalsaRen.Core.Xml.TableDefinition;

namespace jalsaRen.Core.Data
{
	public class RelationWithCurrentUserCreator
	{
		const string GENERAL = "GENERAL";

		readonly IUserLicenseLocalItemStore itemStore;

		public RelationWithCurrentUserCreator(IUserLicenseLocalItemStore itemStore)
		{
			if (itemStore == null)
			{
				throw new ArgumentNullException("itemStore");
			}

			this.itemStore = itemStore;
		}

		public void Create(OutlookItem item)
		{
			Create(item.ItemGuid, item.FolderName);
		}

		public void Create(Guid itemGuid, string folderName)
		{
			string relationType = GENERAL;
			TableDefinition tableDefinition = ModuleManager.GetTableDefinition(itemStore, folderName);

			// A missing CurrentUserRelation still creates a GENERAL relation; only one that exists
			// and is disabled skips creation, and a set RelationType replaces GENERAL.
			if (tableDefinition.CurrentUserRelation != null && !tableDefinition.CurrentUserRelation.Enabled)
			{
				return;
			}

			if (tableDefinition.CurrentUserRelation != null && tableDefinition.CurrentUserRelation.RelationType != null)
			{
				relationType = tableDefinition.CurrentUserRelation.RelationType;
			}

			Guid userGuid = PermissionsManager.Create(itemStore).UserGuid;
			new UniqueRelation(userGuid, itemGuid, "Users", folderName, userGuid, relationType).SaveRelation(itemStore);
		}
	}
}
