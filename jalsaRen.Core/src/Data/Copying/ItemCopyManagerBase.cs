/*
 * Builds the list of relations to copy when a new item is created from a parent item, based on the
 * parent's folder and the folder of the new form. GetNewItemCopyRelationInfo only dispatches. For
 * each supported pair it creates a CopyManager over the same store, permissions and parent, then
 * concatenates the lists returned by its Get...RelationsToCopy calls in a fixed order. Unsupported
 * pairs return null and an Emails parent throws, so callers must handle both outcomes.
 */
using System;
using System.Collections.Generic;
using jalsaRen.Core.Constants;

namespace jalsaRen.Core.Data.Copying
{
    public class ItemCopyManagerBase<TItem, TItemStore> where TItem : Interfaces.IItemIdentificator where TItemStore : Interfaces.IItemStore
    {
        protected TItem ParentDataItem { get; }
        protected TItemStore ItemStore { get; }
        protected PermissionsManager PermissionsManager { get; }

        /// <summary>
        /// All three arguments are required. The parent item is kept for the object's lifetime and
        /// drives every later result.
        /// </summary>
        public ItemCopyManagerBase(TItem parentDataItem, TItemStore itemStore, PermissionsManager permissionsManager)
        {
            if (parentDataItem == null) throw new ArgumentNullException("parentDataItem");
            if (itemStore == null) throw new ArgumentNullException("itemStore");
            if (permissionsManager == null) throw new ArgumentNullException("permissionsManager");

            ParentDataItem = parentDataItem;
            ItemStore = itemStore;
            PermissionsManager = permissionsManager;
        }

        /// <summary>
        /// Returns null, not an empty list, for any parent and target pair not handled here: Leads
        /// with a target other than Companies or Contacts, GoodsInCart with a target other than
        /// Goods, and every other parent folder. An Emails parent throws whatever the target.
        /// </summary>
        public List<CopyItemRelationInfo> GetNewItemCopyRelationInfo(string newFormFolderName)
        {
            switch (ParentDataItem.FolderName)
            {
                case "Leads":
                    switch (newFormFolderName)
                    {
                        case "Companies":
                            return GetNewLeadsCopyRelationInfoForCompanies();
                        case "Contacts":
                            return GetNewLeadsCopyRelationInfoForContacts();
                    }
                    break;
                case "Emails":
                    throw new NotImplementedException(
                        "Getting relations copy info of parent folder Emails is not implemented in ItemCopyManagerBase. Use ItemCopyManager.GetNewItemCopyInfo instead.");
                case "GoodsInCart":
                    // Only the general company relations and the journal relations are copied, a
                    // subset of what a lead passes on.
                    if (newFormFolderName == "Goods")
                    {
                        var copyManager = new CopyManager<TItem, Interfaces.IItemStore>(ItemStore, PermissionsManager, ParentDataItem);
                        var relations = copyManager.GetCompaniesRelationsToCopy(RelationTypes.GENERAL);
                        relations.AddRange(copyManager.GetJournalsCommonRelationsToCopy(false));
                        return relations;
                    }
                    break;
            }

            return null;
        }

        private List<CopyItemRelationInfo> GetNewLeadsCopyRelationInfoForCompanies()
        {
            var copyManager = new CopyManager<TItem, Interfaces.IItemStore>(ItemStore, PermissionsManager, ParentDataItem);
            // The list returned here is the one extended and returned, so the order is companies,
            // journals, emails, documents, groups, then carts. Only this lead-to-company path
            // copies carts, under the CUSTOMER relation type.
            var relations = copyManager.GetCompaniesRelationsToCopy(RelationTypes.GENERAL);
            relations.AddRange(copyManager.GetJournalsCommonRelationsToCopy(false));
            relations.AddRange(copyManager.GetEmailsCommonRelationsToCopy());
            relations.AddRange(copyManager.GetDocumentsCommonRelationsToCopy());
            relations.AddRange(copyManager.GetGroupsGroupRelationsToCopy());
            relations.AddRange(copyManager.GetCartsCartRelationsToCopy(RelationTypes.CUSTOMER));
            return relations;
        }

        private List<CopyItemRelationInfo> GetNewLeadsCopyRelationInfoForContacts()
        {
            var relations = new List<CopyItemRelationInfo>();
            // The customer step runs only if the parent can be read by field name. Otherwise the
            // list starts empty.
            var indexableDataItem = ParentDataItem as Interfaces.IIndexableDataItem;
            if (indexableDataItem != null)
            {
                var customerItemValue = indexableDataItem["Customer"];
                // A null customer or a string value (for example, text typed in place of a linked
                // item) is skipped without error. Any other type that is not an ItemIdentificator
                // throws below.
                if (customerItemValue != null && !(customerItemValue is string))
                {
                    ItemIdentificator customerItemIdentificator = customerItemValue as ItemIdentificator;
                    if (customerItemIdentificator != null)
                    {
                        // The lead's customer becomes a COMPANY relation of the new contact. It
                        // comes first, ahead of all relations gathered by the copy manager.
                        relations.Add(new CopyItemRelationInfo(customerItemIdentificator, RelationTypes.COMPANY, false));
                    }
                    else
                    {
                        throw new InvalidOperationException("Field 'Customer' returns value of unexpected data type");
                    }
                }
            }

            var copyManager = new CopyManager<TItem, Interfaces.IItemStore>(ItemStore, PermissionsManager, ParentDataItem);
            // Same sequence as for companies, but with no cart relations.
            relations.AddRange(copyManager.GetCompaniesRelationsToCopy(RelationTypes.GENERAL));
            relations.AddRange(copyManager.GetJournalsCommonRelationsToCopy(false));
            relations.AddRange(copyManager.GetEmailsCommonRelationsToCopy());
            relations.AddRange(copyManager.GetDocumentsCommonRelationsToCopy());
            relations.AddRange(copyManager.GetGroupsGroupRelationsToCopy());
            return relations;
        }
    }
}
