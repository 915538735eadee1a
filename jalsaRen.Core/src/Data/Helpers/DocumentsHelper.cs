using jalsaRen.Core.Enums;
using System;
using System.Collections.Generic;
using System.Linq;
using jalsaRen.Core.Interfaces;


namespace jalsaRen.Core.Data.Helpers
{
    /// <summary>
    /// Class providing methods necessary when dealing with Documents
    /// </summary>
    public class DocumentsHelper : ItemWithSuperiorItemRelationsHelperBase
    {
        #region Constructors
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="itemStore">Item store</param>
        public DocumentsHelper(IItemStore itemStore)
            : base(itemStore, Constants.Tables.Documents)
        {
        }
        #endregion

        /// <summary>
        /// Gets superior relations that the document should have with superior item and related company and contact
        /// </summary>
        /// <param name="userGuid">Logged user's item guid</param>
        /// <param name="documentGuid">Guid of current document</param>
        /// <param name="superiorItem">Superior item for a document</param>
        /// <returns>Relations between superior item and the document it will be saved within</returns>
        public UniqueRelation[] GetSuperiorRelations(Guid userGuid, Guid documentGuid, ItemIdentificator superiorItem)
        {
            if (superiorItem == null)
            {
                throw new ArgumentNullException("superiorItem");
            }

            var relations = new List<UniqueRelation>();

            Guid? relatedCompanyGuid = null;
            Guid? relatedContactGuid = null;
            string documentToSuperiorRelationType;

            // The document's relation to the superior item and the extra company or contact
            // relations depend on the superior item's folder.
            switch (superiorItem.FolderName)
            {
                case Constants.Tables.Projects:
                case Constants.Tables.Leads:
                    documentToSuperiorRelationType = RelationType.SUPERIORITEM.ToString();

                    var relationsManager = new RelationsManager(itemStore);

                    // Projects and leads point to their company and contact through CUSTOMER and
                    // CONTACTPERSON relations, not through the folder-based relation types used
                    // below.
                    relatedCompanyGuid = relationsManager.GetSingleRelatedItemGuid(superiorItem.ItemGuid, "CUSTOMER", Constants.Tables.Companies);
                    relatedContactGuid = relationsManager.GetSingleRelatedItemGuid(superiorItem.ItemGuid, "CONTACTPERSON", Constants.Tables.Contacts);
                    break;

                // Marketing items get only the superior-item relation, with no company or contact.
                case Constants.Tables.Marketing:
                    documentToSuperiorRelationType = RelationType.SUPERIORITEM.ToString();
                    break;

                case Constants.Tables.Companies:
                    documentToSuperiorRelationType = RelationType.COMPANY.ToString();
                    break;

                case Constants.Tables.Contacts:
                    documentToSuperiorRelationType = RelationType.CONTACT.ToString();

                    // A contact superior item already supplies the contact, so only its company is
                    // added.
                    relatedCompanyGuid = new ContactsHelper(itemStore).GetRelatedCompanyGuid(superiorItem.ItemGuid);
                    break;

                // the rest of the folders have related Companies and Contacts, so we can add them here
                case Constants.Tables.Carts:
                case Constants.Tables.Journal:
                case Constants.Tables.Tasks:
                    documentToSuperiorRelationType = "GENERAL";
                    var relationsHelper = new RelationsManager(itemStore);
                    relatedCompanyGuid = relationsHelper.GetSingleRelatedItemGuid(superiorItem.ItemGuid, Relation.GetCompanyRelationType(superiorItem.FolderName), Constants.Tables.Companies);
                    relatedContactGuid = relationsHelper.GetSingleRelatedItemGuid(superiorItem.ItemGuid, Relation.GetContactRelationType(superiorItem.FolderName), Constants.Tables.Contacts);

                    // For a task the parent is looked up through the top-level project relation;
                    // carts and journal use their folder's own superior relation type.
                    var superiorItemType = superiorItem.FolderName == Constants.Tables.Tasks
                                       ? RelationType.TOPLEVELPROJECT.ToString()
                                       : Relation.GetSuperiorItemRelationType(superiorItem.FolderName);
                    var parentSuperiorItem = relationsHelper.GetSingleRelatedItemIdentificator(superiorItem.ItemGuid, superiorItemType);
                    if (parentSuperiorItem != null)
                    {
                        // The document is also linked to the superior item's own parent, so it
                        // shows up there as well.
                        relations.Add(new UniqueRelation(documentGuid, parentSuperiorItem.ItemGuid, Constants.Tables.Documents, parentSuperiorItem.FolderName, userGuid, RelationType.SUPERIORITEM.ToString()));
                    }

                    break;

                default:
                    // Unsupported folders yield null, which TryCreateSuperiorRelations reports as
                    // false with nothing saved.
                    return null;
            }

            // add a superior item relationship
            relations.Add(new UniqueRelation(documentGuid, superiorItem.ItemGuid, Constants.Tables.Documents, superiorItem.FolderName, userGuid, documentToSuperiorRelationType));

            // add a company relationship where applicable
            if (relatedCompanyGuid.HasValue)
            {
                relations.Add(new UniqueRelation(documentGuid, relatedCompanyGuid.Value, Constants.Tables.Documents, Constants.Tables.Companies, userGuid, RelationType.COMPANY.ToString()));
            }

            // add a contact relationship where applicable
            if (relatedContactGuid.HasValue)
            {
                relations.Add(new UniqueRelation(documentGuid, relatedContactGuid.Value, Constants.Tables.Documents, Constants.Tables.Contacts, userGuid, RelationType.CONTACT.ToString()));
            }

            // The first relation is always the one to the superior item itself; company and
            // contact follow only when found.
            return relations.ToArray();
        }

        /// <summary>
        /// Obtains and tries to save superior item relations for a document.
        /// </summary>
        /// <param name="userGuid">Logged user's item guid</param>
        /// <param name="documentGuid">Guid of current document</param>
        /// <param name="superiorItemIdentificator">Superior item for a document</param>
        /// <returns>True if relations were created.</returns>
        public bool TryCreateSuperiorRelations(Guid userGuid, Guid documentGuid, ItemIdentificator superiorItemIdentificator)
        {
            var relations = GetSuperiorRelations(userGuid, documentGuid, superiorItemIdentificator);
            if (relations == null)
            {
                return false;
            }

            foreach (var relation in relations)
            {
                // Relations are saved one at a time, so a failure partway leaves the earlier ones
                // stored.
                relation.SaveRelation(itemStore);
            }

            return true;
        }
    }
}
