/*
 * Keeps relation-based fields of Outlook contacts in step with the local store when relation,
 * company or contact items change. Execute dispatches on the item's folder. A relation refreshes
 * the contact in its ItemGUID1, and a company refreshes every contact related to it by COMPANY. A
 * contact refreshes itself only when serverItem is null. Each path ends in UpdateContact, which
 * stops when contacts export is disabled, contacts sync on start, the Outlook contact is missing,
 * auto sync is off for it, or it is queued for removal. Otherwise every synchronized field that
 * has a related table is rewritten, and the contact is saved only if changed.
 */
using System;

using jalsaRen.Core.Data;
using jalsaRen.Core.OutlookAccess;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Xml.SynchronizationSettings;

using jalsaRen.Core.OutlookAccess.Interfaces;
using jalsaRen.Core.Triggers.Configuration;

using jalsaRen.Core.Extensions;

namespace jalsaRen.Core.CachedDataInterface.Triggers
{
	class SaveContactCompany: TriggerActionBase
	{
		public SaveContactCompany(TriggerDefinition triggerDefinition)
			: base(triggerDefinition)
		{ }

		public override void Execute(CachedItemStore itemStore, IRemoteItemStore remoteStore, OutlookItem item,
									IOutlookApplication outlookApplication, Boolean? serverItem, OutlookItem oldItem)
		{
			// Items from any other folder are ignored.
			switch (item.FolderName)
			{
				case "Relations":
					RelationsChange(itemStore, outlookApplication, item);
					break;

				case "Companies":
					CompaniesChange(itemStore, outlookApplication, item.ItemGuid);
					break;

				case "Contacts":
					// For contacts only a null serverItem triggers the update; true and false both
					// skip it.
					if (serverItem == null)
						UpdateContact(itemStore, outlookApplication, item);
					break;
			}
		}

		/// <summary>
		/// Updates company data (Data Interface item 'Name' and  'ItemGuid')
		/// in all contacts related to passed company.
		/// </summary>
		/// <param name="itemGuid">Guid of changed company.</param>
		/// <param name="outlookApplication">Current Outlook application</param>
		private void CompaniesChange(CachedItemStore itemStore, IOutlookApplication outlookApplication, Guid itemGuid)
		{
			var values = new jalsaRen.Core.Data.RelationsManager(itemStore).GetRelatedItemsAsOutlookItems(itemGuid, "Contacts", "COMPANY", null, null);
			if (values.IsEmpty())
				return;

			foreach (var contactItem in values)
				UpdateContact(itemStore, outlookApplication, contactItem);
		}

		/// <summary>
		/// Updates relation data (Data Interface item 'Name' and  'ItemGuid')
		/// in contact, related to item with specified guid.
		/// </summary>
		/// <param name="item">Relation item.</param>
		/// <param name="outlookApplication">Current Outlook application</param>
		private void RelationsChange(CachedItemStore itemStore, IOutlookApplication outlookApplication, OutlookItem item)
		{
			// ItemGUID1 is loaded from the Contacts folder; a null result ends the update without
			// error.
			var contactGuid = (Guid)item["ItemGUID1"];
			var contactItem = itemStore.LoadItem(contactGuid, "Contacts");
			if (contactItem == null)
				return;

			UpdateContact(itemStore, outlookApplication, contactItem);
		}

		private void UpdateContact(CachedItemStore itemStore, IOutlookApplication outlookApplication, OutlookItem contactItem)
		{
			var permissions = new ControlPermissions(itemStore);
			if (!permissions.IsExportEnabled("Contacts"))
			{
				// contacts export is not enabled for current user - return
				return;
			}
		
			// When contacts are synchronized on start, this trigger leaves Outlook contacts
			// untouched.
			if (ApplicationSettings.SynchronizeContactsOnStart)
				return;

			var itemGuid = contactItem.ItemGuid;

			using (ContactItem outlookCompanyItem = outlookApplication.GetItemByDescription(
				OutlookItemDescriptor.Create(itemGuid, "Contacts")) as ContactItem)
			{
				if (outlookCompanyItem == null)
					return;

				// Both switches must be off to skip, so a contact with auto sync disabled is still
				// updated when full automatic synchronization is allowed.
				if (outlookCompanyItem.IsAutoSyncEnabled == false && ApplicationSettings.IsFullAutomaticSynchronizationAllowed == false)
					return;

				if (itemStore.IsItemQueuedForRemove(contactItem.ItemGuid))
					return;

				ImportCompanyNameIntoOutlook(outlookApplication, outlookCompanyItem, contactItem, itemStore);
			}
		}

		private void ImportCompanyNameIntoOutlook(IOutlookApplication outlook, ContactItem outlookContactItem, OutlookItem contactItem, ILocalItemStore itemStore)
		{
			if (outlookContactItem == null)
				return;

			var syncSetting = XmlManager.SynchronizationSettings.GetOutlookSynchronizationSetting("Contacts");
			foreach (var outlookField in syncSetting.Fields)
			{
				// Fields without a related table do not come from relations and are left as they
				// are.
				if (String.IsNullOrEmpty(outlookField.RelatedTable))
					continue;

				Library.UpdateFieldFromRelation(contactItem, itemStore, outlookContactItem, outlookField);
			}

			if (outlookContactItem.IsChanged)
			{
				Library.SeteWayCoreChangedItem(outlookContactItem, true);

				outlookContactItem.Save();
			}
		}

		private OutlookItem ReturnOutlookContact(ILocalItemStore itemStore, Guid itemGuid)
		{
			OutlookItem[] outlookContactItems = itemStore.SearchItems(String.Format("ItemId = '{0}'", itemGuid), "Contacts");

			if (!outlookContactItems.IsEmpty())
				return outlookContactItems[0];

			return null;
		}
	}
}
