/*
 * Keeps the local item store's relation records in step with Outlook calendar appointments. New
 * appointments are imported only if they originated locally and name a superior item and folder.
 * Duplicated item GUIDs are detected across all calendar folders and reassigned. After each create
 * or change, every recipient's e-mail is matched against stored Users, Companies and Contacts. A
 * meeting-status relation is written per match, and relations to items no longer among the
 * recipients are removed.
 */
using System;
using System.Data;
using System.Linq;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using jalsaRen.Core.Data;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.OutlookAccess;
using jalsaRen.Core.OutlookAccess.Extensions;
using jalsaRen.Core.Extensions;
using Microsoft.Office.Interop.Outlook;
using jalsaRen.Core.OutlookAccess.Interfaces;
using Application = jalsaRen.Core.OutlookAccess.Application;
using AppointmentItem = jalsaRen.Core.OutlookAccess.AppointmentItem;

namespace jalsaRen.Core.Office.ItemManagers
{
	/// <summary>
	/// Two-way synchronization and folder removals are passed to the base class only for
	/// appointments that originated locally; other appointments are left untouched.
	/// </summary>
	[ComVisible(false)]
	public class CalendarItemManager : ItemManagerBase
	{
		/// <summary>
		/// Contacts match on any of their three e-mail fields, users on two, and companies on a
		/// single field.
		/// </summary>
		private const string ContactsFilterFormat	= @"[Email1Address] = @EmailAddress OR [Email2Address] = @EmailAddress OR [Email3Address] = @EmailAddress";
		private const string UsersFilterFormat		= @"([Email1Address] = @EmailAddress OR [Email2Address] = @EmailAddress) AND [ItemID] <> @ForbiddenItemID";
		private const string CompaniesFilterFormat	= @"[Email] = @EmailAddress";

		/// <summary>
		/// Read through the FormManager singleton on every access rather than cached, so it
		/// reflects the permissions manager's current user.
		/// </summary>
		private static Guid UserGuid => FormManager.Instance.PermissionsManager.UserGuid;

		public override OlItemType FolderItemType => OlItemType.olAppointmentItem;

		public override OlDefaultFolders DefaultFolders => OlDefaultFolders.olFolderCalendar;


		public CalendarItemManager(Application outlookApplication, OutlookWindowsManager windowManager)
			: base(outlookApplication, windowManager)
		{
		}


		protected override bool IsSynchronizationFunctionalityAllowed()
		{
			return true;
		}


		/// <summary>
		/// Rejects anything that is not an AppointmentItem or lacks a SuperiorItemGuid or
		/// SuperiorFolderName. Both values are later dereferenced by OnAfterItemCreated's
		/// TASKPARENT relation.
		/// </summary>
		protected override bool OnBeforeNewItemImport(ItemBase item)
		{
			if (!base.OnBeforeNewItemImport(item))
				return false;

			AppointmentItem appointmentItem = item as AppointmentItem;

			if (appointmentItem == null)
				return false;

			if (!appointmentItem.SuperiorItemGuid.HasValue || appointmentItem.SuperiorFolderName == null)
				return false;

			return item.ItemLocallyOriginated;
		}

        protected override bool OnItemAddedValidation(IItemBase item)
        {
            if (!base.OnItemAddedValidation(item))
                return false;

            AppointmentItem appointmentItem = item as AppointmentItem;

            if (appointmentItem == null)
                throw new ArgumentException("Object given as parameter should implement IAppointmentItem interface", nameof(item));

            // When the GUID already appears on more than one appointment across the calendar
            // folders, this item's relation data is stripped and it receives a fresh GUID.
            // Returning false then stops the base add handling.
            if (appointmentItem.ItemGuid != null)
            {
                if (IsAppointmentItemDuplicated(appointmentItem.ItemGuid.Value))
                {
                    RemoveRelatedItemInformationAndAssignNewItemGuid(appointmentItem, null);
                    return false;
                }
            }

            return true;
        }

		protected override void OnAfterItemCreated(ILocalItemStore itemStore, ItemBase item)
		{
			base.OnAfterItemCreated(itemStore, item);

			AppointmentItem appointmentItem = item as AppointmentItem;

			if (appointmentItem == null)
				return;

			// Requires ItemGuid to have a value; Nullable.Value throws InvalidOperationException
			// otherwise.
			CreateGeneralRelationWithCurrentUser(itemStore, appointmentItem);
			CreateRelationsWithParticipants(itemStore, item as AppointmentItem);

			// A null property is treated as an empty string, so the TASKPARENT relation to the
			// superior item is saved unless the property is exactly "TASKPARENT".
			if (((item as IItemBase).GetStringUserProperty("LinkWithNew-RelationType") ?? string.Empty).Equals("TASKPARENT"))
				return;

			new UniqueRelation(appointmentItem.ItemGuid.Value, appointmentItem.SuperiorItemGuid.Value , "Calendar", appointmentItem.SuperiorFolderName, CalendarItemManager.UserGuid, "TASKPARENT")
			.SaveRelation(itemStore);


		}


		private void CreateGeneralRelationWithCurrentUser(ILocalItemStore itemStore, AppointmentItem appointmentItem)
		{
			new Relation(appointmentItem.ItemGuid.Value, CalendarItemManager.UserGuid, "Calendar", "Users", CalendarItemManager.UserGuid, "GENERAL")
			.SaveRelation(itemStore);
		}

		protected override void OnAfterItemChanged(ILocalItemStore itemStore, ItemBase item)
		{
			base.OnAfterItemChanged(itemStore, item);

			CreateRelationsWithParticipants(itemStore, item as AppointmentItem);
		}


		/// <summary>
		/// Shared by create and change. Each call recomputes participant relations from the current
		/// recipient list, so it can be repeated on every change.
		/// </summary>
		private static void CreateRelationsWithParticipants(ILocalItemStore itemStore, AppointmentItem appointmentItem)
		{
			IList<RecipientInfo>	recipientList		= appointmentItem.Recipients;
			Guid					appointmentGuid		= appointmentItem.ItemGuid.Value;
			Guid					userGuid			= CalendarItemManager.UserGuid;

			// Lists of items currently related through folder joins; each recipient match is
			// removed from them, and whatever remains is treated as a dropped participant.
			List<Guid> usersToRemove		= GetRelatedItems(itemStore, appointmentGuid, "Users");
			List<Guid> companiesToRemove	= GetRelatedItems(itemStore, appointmentGuid, "Companies");
			List<Guid> contactsToRemove		= GetRelatedItems(itemStore, appointmentGuid, "Contacts");


			// Snapshots taken before the loop: CreateRelations must know which items were related
			// originally, even after the lists above have been shrunk by earlier recipients.
			Guid[] usersToRemoveArray		= usersToRemove.ToArray();
			Guid[] companiesToRemoveArray	= companiesToRemove.ToArray();
			Guid[] contactsToRemoveArray	= contactsToRemove.ToArray();

			foreach (RecipientInfo recipient in recipientList)
			{
				DbQueryParameter emailParameter		= new DbQueryParameter("@EmailAddress", recipient.Email);
				DbQueryParameter forbiddenItemParameter	= new DbQueryParameter("@ForbiddenItemID", userGuid);

				// The three searches are independent, so one address can match a user, a company
				// and a contact, and each gets its own relation.
				ItemVersion[] users = itemStore.SearchItemsIdentifiers(CalendarItemManager.UsersFilterFormat, "Users", new DbQueryParameter[] { emailParameter, forbiddenItemParameter });

				if (!users.IsEmpty())
				{
					CreateRelations(itemStore, users, appointmentGuid, usersToRemoveArray, recipient);
					Array.ForEach(users, user =>
					{
						usersToRemove.Remove(user.ItemGuid);
					});
				}

				ItemVersion[] companies = itemStore.SearchItemsIdentifiers(CalendarItemManager.CompaniesFilterFormat, "Companies", new DbQueryParameter[] { emailParameter });
				
				if (!companies.IsEmpty())
				{
					CreateRelations(itemStore, companies, appointmentGuid, companiesToRemoveArray, recipient);
					Array.ForEach(companies, company =>
					{
						companiesToRemove.Remove(company.ItemGuid);
					});
				}

				ItemVersion[] contacts	= itemStore.SearchItemsIdentifiers(CalendarItemManager.ContactsFilterFormat, "Contacts", new DbQueryParameter[] { emailParameter });
			
				if (!contacts.IsEmpty())
				{
					CreateRelations(itemStore, contacts, appointmentGuid, contactsToRemoveArray, recipient);
					Array.ForEach(contacts, contact =>
					{
						contactsToRemove.Remove(contact.ItemGuid);
					});
				}
			}

			//	Remove relations that no longer exist
			RemoveRelations(itemStore, usersToRemove, appointmentGuid);
			// Removal runs only after all recipients are processed, so an item matched by any
			// recipient survives even if another recipient did not match it.
			RemoveRelations(itemStore, companiesToRemove, appointmentGuid);
			RemoveRelations(itemStore, contactsToRemove, appointmentGuid);
        }

        private static List<System.Guid> GetRelatedItems(ILocalItemStore itemStore, Guid itemGuid, string folderName)
        {
            // The folder name is inserted as the joined table name, so only a table of that name
            // gives results. ItemGUID1 <> @UserID excludes the case where the appointment GUID
            // equals the current user's GUID.
            string query = string.Format(@"SELECT DISTINCT ItemGUID2
                FROM Relations rel INNER JOIN {0} t ON t.ItemID = rel.ItemGUID2
                WHERE ItemGUID1 = @ItemID AND ItemGUID1 <> @UserID AND RelationTypeID IN (1, {1}, {2}, {3}, {4})",
                folderName, 3, 4, 6, 5);

            DbQueryParameter[] parameters = new DbQueryParameter[] { new DbQueryParameter("@ItemID", itemGuid), new DbQueryParameter("@UserID", CalendarItemManager.UserGuid) };
            DataSet queryResult = itemStore.SearchItemsIntoDataSet(query, parameters);

            return GenericDataSetUtility<Guid>.GetValuesFromDataSet(queryResult, "ItemGUID2");
        }

        private static void CreateRelations(ILocalItemStore itemStore, ItemVersion[] items, Guid appointmentGuid, Guid[] existingItems, RecipientInfo recipient)
        {
        	if (items == null || items.Length == 0) 
        		return;

        	Data.RelationsManager relationsManager = new Data.RelationsManager(itemStore);

            // Throws KeyNotFoundException if the recipient's response status is missing from the
            // dictionary.
            string localRelationType = ResponseStatususRelations[recipient.ResponseStatus];

        	foreach (var user in items)
        	{
                // Already-related items keep their relation when it already has the current status
                // type. Otherwise their other meeting-status relations are collected and removed
                // before the new one is saved. For example, an ACCEPTED relation gives way to
                // DECLINED after the recipient declines.
                if (Array.IndexOf(existingItems, user.ItemGuid) != -1)
                {
                    //remved existing olny if differ from the current relation
                    if (itemStore.IsRelationPresent(appointmentGuid, user.ItemGuid, localRelationType, true))
                        continue;

                    List<OutlookItem> relationsToRemove = new List<OutlookItem>();
                    //else remove all other relations
                    foreach (string relationType in CalendarItemManager.CalendarItemRelations)
                        if (!localRelationType.Equals(relationType) && itemStore.IsRelationPresent(appointmentGuid, user.ItemGuid, relationType, true))
                            relationsToRemove.AddRange(relationsManager.GetRelationItems(appointmentGuid, user.ItemGuid, relationType, false));

                    // remove  anyway: calendar or users are always the first
                    relationsManager.RemoveRelations(relationsToRemove.ToArray());
                }
                // Saved both for newly matched items and for existing ones whose status changed.
                new UniqueRelation(appointmentGuid, user.ItemGuid, "Calendar", user.FolderName, CalendarItemManager.UserGuid, localRelationType)
				    .SaveRelation(itemStore);
        	}
        }

        /// <summary>
        /// Checks each stale item against all four meeting-status types, removing whatever relation
        /// records exist for each.
        /// </summary>
        private static void RemoveRelations(ILocalItemStore itemStore, IList<Guid> itemsToRemove, Guid parentItemGuid)
        {
        	if (itemsToRemove == null || itemsToRemove.Count == 0) 
        		return;

        	Data.RelationsManager relationsManager = new Data.RelationsManager(itemStore);

            foreach (Guid itemToRemoveGuid in itemsToRemove)
            {
                foreach(string relationType in CalendarItemManager.CalendarItemRelations)
                {
                    OutlookItem[] outlookItems = relationsManager.GetRelationItems(parentItemGuid, itemToRemoveGuid, relationType, true);

                    if (!outlookItems.IsEmpty())
        			relationsManager.RemoveRelations(outlookItems);
        	    }
            }
        }

		protected override bool OnBeforeItem2eWaySynchronization(OutlookItemDescriptor itemDescriptor, ItemBase item)
		{
			bool canSynchronize = base.OnBeforeItem2eWaySynchronization(itemDescriptor, item);

			if (canSynchronize && !item.ItemLocallyOriginated)
				canSynchronize = false;

			return canSynchronize;
		}

		protected override void OnFolderItemRemoved(OutlookItemDescriptor itemDescriptor, ItemBase itemBase)
		{
			if (itemBase.ItemLocallyOriginated)
				base.OnFolderItemRemoved(itemDescriptor, itemBase);
		}

		/// <summary>
		/// Counts appointments whose BillingInformation holds the GUID, summed across folders. With
		/// one match in each of two folders, the running total reaches 2 after the second folder
		/// and returns true without scanning further.
		/// </summary>
		private bool IsAppointmentItemDuplicated(Guid itemGuid)
		{
			int foundItemsCount = 0;

			foreach (KeyValuePair<string, string> folder in OutlookApplicationManager.Instance.GetCalendarFolders())
			{
				using (OutlookAccess.Folders.FolderBase folderBase = Application.GetFolder(folder.Key, folder.Value))
				{
					using (ItemBaseCollection<ItemBase> outlookItems = folderBase.FindAll<ItemBase>($"[BillingInformation] = '{itemGuid}'"))
					{
						foundItemsCount += outlookItems.Count();
					}
				}

				if (foundItemsCount > 1)
					return true;
			}

			return false;
		}

		/// <summary>
		/// Six Outlook statuses collapse to four relation types; None, NotResponded and Organized
		/// all map to MEETING_NONE.
		/// </summary>
		private static readonly Dictionary<OlResponseStatus, string> ResponseStatususRelations = new Dictionary<OlResponseStatus, string>() {
			{OlResponseStatus.olResponseAccepted,	"MEETING_ACCEPTED"},
			{OlResponseStatus.olResponseDeclined,	"MEETING_DECLINED"},
			{OlResponseStatus.olResponseTentative,	"MEETING_TENTATIVE"},
			{OlResponseStatus.olResponseNone,		"MEETING_NONE"},
			{OlResponseStatus.olResponseNotResponded,"MEETING_NONE"},
			{OlResponseStatus.olResponseOrganized,	"MEETING_NONE"},
																										};

		/// <summary>
		/// Exactly the distinct values of ResponseStatususRelations; CreateRelations and
		/// RemoveRelations iterate it to clear old status relations.
		/// </summary>
		private static readonly string[] CalendarItemRelations = new string[]
																																{
																																	"MEETING_ACCEPTED",
																																	"MEETING_DECLINED",
																																	"MEETING_TENTATIVE",
																																	"MEETING_NONE"
																																};
	}
}
