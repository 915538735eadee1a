/*
 * Collects the items related to a source item within one folder and turns each into a
 * CopyItemRelationInfo that records the folder, the relation type to use on the copy and whether
 * the related item is the child. The public wrappers fix the folder and relation types and pass
 * them to GetRelationsToCopyFromModule. That method looks items up through a new RelationsManager
 * built on the ItemStore held by CopyRelationManager. The returned lists match what the inherited
 * CopyRelations takes, which saves each entry against a target item.
 */
using System;
using System.Collections.Generic;
using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core.Data.Copying
{
    public class CopyManager<TItem, TItemStore> : CopyRelationManager<TItemStore>
        where TItem : IItemIdentificator
        where TItemStore : IItemStore
    {
        /// <summary>
        /// Set once in the constructor and not null-checked here, so a null source item fails only
        /// when its ItemGuid is read during a lookup.
        /// </summary>
        protected TItem SourceItem { get; }

        public CopyManager(TItemStore itemStore, PermissionsManager permissionsManager, TItem sourceItem)
            : base(itemStore, permissionsManager)
        {
            SourceItem = sourceItem;
        }

        public List<CopyItemRelationInfo> GetUsersRelationsToCopy(string relationType, string newRelationType = null)
        {
            // A null newRelationType keeps relationType on the copy.
            return GetRelationsToCopyFromModule("Users", relationType, newRelationType);
        }

        public List<CopyItemRelationInfo> GetCompaniesRelationsToCopy(string relationTypesToCopy = "GENERAL", string filter = null)
        {
            // Relations of whichever types are filtered in are all saved on the copy as GENERAL.
            return GetRelationsToCopyFromModule("Companies", relationTypesToCopy, "GENERAL", false, filter);
        }

        public List<CopyItemRelationInfo> GetContactsRelationsToCopy(string relationTypesToCopy = "GENERAL", string filter = null)
        {
            return GetRelationsToCopyFromModule("Contacts", relationTypesToCopy, "GENERAL", false, filter);
        }

        public List<CopyItemRelationInfo> GetGroupsGroupRelationsToCopy()
        {
            return GetRelationsToCopyFromModule("Groups", "GROUP");
        }

        public List<CopyItemRelationInfo> GetDocumentsCommonRelationsToCopy()
        {
            return GetCommonRelationsToCopy("Documents");
        }

        public List<CopyItemRelationInfo> GetEmailsCommonRelationsToCopy()
        {
            return GetCommonRelationsToCopy("Emails");
        }

        public List<CopyItemRelationInfo> GetCartsCartRelationsToCopy(string newRelationType = null)
        {
            // The direction comes from the new type and is used both for the lookup and on every
            // entry, which sets the order of items when the relation is saved.
            var isChildInRelationship = Relation.IsRelationTypeDirectional(newRelationType);
            return GetRelationsToCopyFromModule("Carts", "CART", newRelationType,
                isChildInRelationship);
        }

        public List<CopyItemRelationInfo> GetJournalsCommonRelationsToCopy(bool copySystemJournals = false)
        {
            // Unless system journals are requested, rows with [System] set to 1 are filtered out.
            var searchFilter = copySystemJournals ? null : "[System] <> 1";
            return GetCommonRelationsToCopy("Journal", searchFilter);
        }

        protected List<CopyItemRelationInfo> GetRelationsToCopyFromModule(string folderName,
            string originalRelationType = null, string newRelationType = null,
            bool isChildInRelationship = false, string searchFilter = null)
        {
            var relationsToCopy = new List<CopyItemRelationInfo>();

            // The new type falls back to the original one; with both empty there is no type to
            // save, so the call throws.
            if (string.IsNullOrEmpty(newRelationType))
            {
                if (string.IsNullOrEmpty(originalRelationType))
                {
                    throw new InvalidOperationException("newRelationType must be specified when originalRelationType is null");
                }

                newRelationType = originalRelationType;
            }

            // A null original type matches relations of any type in the folder; otherwise the
            // lookup filters by type and direction.
            var guids = originalRelationType == null
                ? new RelationsManager(ItemStore).GetAnyRelationRelatedItemIdentifiers(SourceItem.ItemGuid, folderName, searchFilter)
                : new RelationsManager(ItemStore).GetRelatedFilteredItemIdentifiers(SourceItem.ItemGuid, folderName, originalRelationType, searchFilter, isChildInRelationship);
            // A null lookup result gives an empty list rather than null.
            if (guids == null)
            {
                return relationsToCopy;
            }

            foreach (var guid in guids)
            {
                relationsToCopy.Add(new CopyItemRelationInfo(guid, folderName, newRelationType, isChildInRelationship));
            }

            return relationsToCopy;
        }

        protected List<CopyItemRelationInfo> GetCommonRelationsToCopy(string folderName, string searchFilter = null)
        {
            // Common relations are taken regardless of type, saved as GENERAL and never marked as
            // child.
            return GetRelationsToCopyFromModule(folderName, null, "GENERAL", searchFilter: searchFilter);
        }
    }
}
