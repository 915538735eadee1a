/*
 * Keeps the local item store's relations for Outlook appointments in step with the appointments.
 * After an appointment is created, it links the appointment to matching attendees. Unless the
 * appointment came from "Link with New", it also saves a TASKPARENT relation to its superior item.
 * After a change, only the attendee links are rebuilt. CreateRelationsWithParticipants loads the
 * current GENERAL relations per folder, lets CreateRelations strike out those still matched by an
 * attendee email, and hands what is left to RemoveOldRelations for deletion.
 */
using System;
using System.Collections.Generic;
using Microsoft.Office.Interop.Outlook;
using welmeVia.ItemManagers;
using jalsaRen.Core.OutlookAccess;
using welmeVia;
using jalsaRen.Core.DataInterface;
using jalsaRen.Core.Data;

using welmeVia.jalsaRenCustomUI;
using jalsaRen.Core.OutlookStub;

using welmeVia.Wrappers;
using jalsaRen.Core;
using jalsaRen.Core.Remoting;
using Application = jalsaRen.Core.OutlookAccess.Application;
using AppointmentItem = jalsaRen.Core.OutlookAccess.AppointmentItem;

namespace brataLio.ItemManagers
{
    public class CalendarItemManager : ItemManagerBase
    {
        public CalendarItemManager(Application outlookApplication, OutlookWindowsManager windowManager)
            : base(outlookApplication, windowManager)
        {
        }

        protected override void OnImportFailed(ImportResult importResult)
        {
            Logger.LogEntry(String.Format("Failed to import new appointment into jalsaRen. ImportResult={0}", importResult), jalsaRen.Core.LogEntryType.Error);
        }

        public override OlItemType FolderItemType
        {
            get
            {
                return OlItemType.olAppointmentItem;
            }
        }

        public override OlDefaultFolders DefaultFolders
        {
            get { return OlDefaultFolders.olFolderCalendar; }
        }

        protected override void OnAfterItemCreated(ILocalItemStore itemStore, ItemBase item)
        {
            AppointmentItem appointmentItem = item as AppointmentItem;
            // Items that are not appointments skip the base handling as well as the relation work.
            if (appointmentItem == null) return;
            base.OnAfterItemCreated(itemStore, item);            
            CreateRelationsWithParticipants(itemStore, item as AppointmentItem);

            // When the "Link with New" property is present, the parent link is handled elsewhere,
            // so only a plain new appointment gets its TASKPARENT relation here.
            if (appointmentItem.GetOutlookItemUserPropertyValue("LinkWithNew-ItemId") == null)
            {                
                // The relation runs from the appointment to its SuperiorItemId, which lives in the
                // folder named by SuperiorFolderName.
                UniqueRelation relation = new UniqueRelation(
                itemStore,
                appointmentItem.ItemId,
                appointmentItem.SuperiorItemId,
                    "Calendar",
                    appointmentItem.SuperiorFolderName);
                relation.RelationType = "TASKPARENT";
                relation.UserId = new PluginManager().PermissionManagerInterface.UserItem.ItemID;
                relation.SaveRelation();
            }
        }

        protected override void OnAfterItemChanged(ILocalItemStore itemStore, ItemBase item)
        {
            base.OnAfterItemChanged(itemStore, item);
            CreateRelationsWithParticipants(itemStore, item as AppointmentItem);
        }

        private void CreateRelationsWithParticipants(ILocalItemStore itemStore, AppointmentItem appointmentItem)
        {
            IList<string> attendees = appointmentItem.Attendees;
            // Equal counts do not prove equal attendees, so the rebuild is skipped only when
            // there were and still are no attendees.
            int numberOfRecipients = attendees.Count;

            //nothing changed
            if (appointmentItem.NumberOfRecipients == 0 &&
                numberOfRecipients == 0)
                return;

            //initialize new attendees relations
            List<Guid> users = GetRelatedItems(itemStore, appointmentItem.ItemId, "Users");
            //old users in this list will be removed
            List<Guid> companies = GetRelatedItems(itemStore, appointmentItem.ItemId, "Companies");
            //old companies in this list will be removed
            List<Guid> contacts = GetRelatedItems(itemStore, appointmentItem.ItemId, "Contacts");
            //old contacts in this list will be removed            
            users.Remove(new Guid(new PluginManager().PermissionManagerInterface.UserItem.ItemID));

            // For example, with existing user relations [A, B] and attendees matching B and C: B
            // is struck from the list and kept, a new relation to C is saved, and A is then
            // deleted by RemoveOldRelations.
            foreach (string strAttendee in attendees)
            {
                // Single quotes are doubled so the email stays inside the quoted filter, e.g.
                // o'hara@x becomes o''hara@x.
                string attendee = strAttendee == null ? null : strAttendee.Replace("'", "''");
                //create relations for new users
                CreateRelations(itemStore, itemStore.SearchItems(String.Format(@"[Email1Address] = '{0}' OR [Email2Address] = '{0}'", attendee), "Users"), appointmentItem.ItemId, users);
                CreateRelations(itemStore, itemStore.SearchItems(String.Format(@"[Email] = '{0}'", attendee), "Companies"), appointmentItem.ItemId, companies);
                CreateRelations(itemStore, itemStore.SearchItems(String.Format(@"[Email1Address] = '{0}' OR [Email2Address] = '{0}' OR [Email3Address] = '{0}'", attendee), "Contacts"), appointmentItem.ItemId, contacts);
            }

            //remove old relations            
            RemoveOldRelations(itemStore, appointmentItem.ItemId, users);
            RemoveOldRelations(itemStore, appointmentItem.ItemId, companies);
            RemoveOldRelations(itemStore, appointmentItem.ItemId, contacts);

            // The stored count lets the next call return early when the appointment had no
            // recipients before and still has none.
            appointmentItem.NumberOfRecipients = numberOfRecipients;
        }

        /// <summary>
        /// Lists the ids of items in the given table that this item already points to through a
        /// GENERAL relation; folderName is used directly as the joined table name.
        /// </summary>
        private List<Guid> GetRelatedItems(ILocalItemStore itemStore, string itemId, string folderName)
        {
            //retrieves all related items in a folder
            string sqlText = String.Format(@"
                SELECT
                    ItemGUID2
                FROM
                    Relations rel INNER JOIN
                    {1} t ON t.ItemID = rel.ItemGUID2
                WHERE
                    ItemGUID1 = '{0}' AND RelationType = 'GENERAL'
                ", itemId, folderName);

            // Every returned ItemGUID2 value becomes a Guid, so the lists can be matched against
            // item ids parsed the same way in CreateRelations.
            return DataSetUtility<Guid>.GetValuesFromDataSet(itemStore.SearchItemsIntoDataSet(sqlText), "ItemGUID2");
        }

        /// <summary>
        /// Called after CreateRelations has pruned the list, so each id left here had no matching
        /// attendee.
        /// </summary>
        private void RemoveOldRelations(ILocalItemStore itemStore, string itemId, List<Guid> existingItems)
        {
            //all remaining items in the list are old relations, therefore they are removed
            foreach (Guid id in existingItems)
            {
                string itemId2 = id.ToString();
                // For each remaining id, all GENERAL relation items between the appointment and
                // that item are fetched and removed together.
                OutlookItem[] relationItems = RelationsManager.GetRelationItems(itemStore, itemId, itemId2, "GENERAL");
                RelationsManager.RemoveRelations(itemStore, relationItems);
            }
        }

        private void CreateRelations(ILocalItemStore itemStore, OutlookItem[] items, string itemId, List<Guid> existingItems)
        {
            // A search with no hits leaves both the list and the store unchanged.
            if (items == null || items.Length == 0) return;
            // The owner is looked up once per call and stamped on every relation saved in the
            // loop.
            string ownerId = new PluginManager().PermissionManagerInterface.UserItem.ItemID;

            foreach (OutlookItem item in items)//foreach contact found
            {
                // Matching is by Guid value, so an id string in a different case still matches.
                int index = -1;
                //checks if there is already relation with the contact (if it exists it will not be added as a new relation)
                if ((index = existingItems.IndexOf(new Guid(item.ItemID))) != -1)
                {
                    //remove contact from the list of remaining items, thus it will not be removed later
                    existingItems.RemoveAt(index);
                    continue;
                }
                else
                {
                    // An item missing from the list may still have a GENERAL relation row, so the
                    // count check keeps the relation from being saved twice.
                    int count = itemStore.CountItems(string.Format("ItemGUID1 = '{0}' AND ItemGUID2 = '{1}' AND RelationType = 'GENERAL'", itemId, item.ItemID), "Relations");

                    if (count == 0) //if there is no such relation, add it
                    {
                        // The relation is filed under "Calendar", with the related item's own
                        // parent folder as the target folder.
                        UniqueRelation relation = new UniqueRelation(itemStore, itemId, item.ItemID, "Calendar", item.ParentID);
                        relation.UserId = ownerId;
                        relation.SaveRelation();
                    }
                }
            }
        }

        protected override bool OnBeforeItem2eWaySynchronization(OutlookItemDescriptor itemDescriptor, ItemBase item)
        {
            // Two-way synchronization proceeds only when the base allows it and the item was
            // created locally.
            bool bbase = base.OnBeforeItem2eWaySynchronization(itemDescriptor, item);

            if (bbase && !item.ItemLocalyOriginated)
                bbase = false;

            return bbase;
        }

    }
}
