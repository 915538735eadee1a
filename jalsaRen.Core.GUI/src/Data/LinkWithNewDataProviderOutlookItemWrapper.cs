/*
 * Wraps an Outlook item as a read-only source of values keyed by field name or permission key. The
 * indexer decides, key by key, where each value comes from. Keys mapped to a relation type for the
 * item's folder, and additional-field columns of relation type, are looked up through a
 * RelationsManager by the item's GUID. Every other key reads the item's field directly. Assigning
 * any value throws.
 */
using System;

using jalsaRen.Core.Data;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI.Data.BusinessObjects;

namespace jalsaRen.Core.GUI.Data
{
    [Serializable]
    public class LinkWithNewDataProviderOutlookItemWrapper : ILinkWithNewDataProvider
    {
        private readonly OutlookItem item;
        private readonly ILocalItemStore itemStore;

        public LinkWithNewDataProviderOutlookItemWrapper(OutlookItem item, ILocalItemStore itemStore)
        {
            if (item == null) throw new ArgumentNullException("item");
            if (itemStore == null) throw new ArgumentNullException("itemStore");

            // A business object is unwrapped to its underlying Outlook item, so field reads,
            // ItemGuid and FolderName all come from that item.
            var bo = (object)item as BusinessObject;
            if (bo != null)
                this.item = bo.GetOutlookItem();
            else
                this.item = item;

            this.itemStore = itemStore;
        }

        #region LinkWithNewDataProviderOutlookItemWrapper Members

        public object this[string fieldNameOrPermissionKey]
        {
            get
            {
                string relationType;
                if (IsRelationField(fieldNameOrPermissionKey, out relationType))
                {
                    var relationsManager = new jalsaRen.Core.Data.RelationsManager(itemStore);
                    // If no related item is stored yet but the item holds the key as a field, the
                    // field's string is returned instead. Otherwise the lookup result is returned,
                    // which may be null.
                    var related = relationsManager.GetSingleRelatedItemIdentificator(ItemGuid, relationType);
                    if (related == null && item.ContainsField(fieldNameOrPermissionKey))
                        return item.GetString(fieldNameOrPermissionKey); // unsaved item has it in fields instead of relations (e.g. Task.Contact)
                    else
                        return related;
                }
                else
                    return item[fieldNameOrPermissionKey];
            }
            set
            {
                throw new NotImplementedException("This object is not designed for modifying fields values");
            }
        }

        public Guid ItemGuid
        {
            get { return item.ItemGuid; }
        }

        public string FolderName
        {
            get { return item.FolderName; }
        }

        /// <summary>
        /// Returns true with the relation type for two kinds of key: a permission key mapped for
        /// this folder, or an additional-field column defined as a relation. Permission-key
        /// mappings are checked first. On false, relationType stays null.
        /// </summary>
        private bool IsRelationField(string fieldNameOrPermissionKey, out string relationType)
        {
            relationType = null;

            if (RelationTypeToPermissionKeyMappings.CheckPermissionKeyPresence(FolderName, fieldNameOrPermissionKey))
            {
                relationType = RelationTypeToPermissionKeyMappings.GetRelationType(FolderName, fieldNameOrPermissionKey);
                return true;
            }

            // This column-name test runs before any AdditionalFieldsManager is created, so
            // ordinary field names never trigger a definition lookup.
            if (!AdditionalFieldsManager.IsAdditionalFieldColumn(fieldNameOrPermissionKey))
                return false;

            var afm = new AdditionalFieldsManager(itemStore);
            AdditionalFieldItem fieldItem = afm.GetAdditionalFieldItem(FolderName, fieldNameOrPermissionKey);
            if (fieldItem.Type != AdditionalFieldType.Relation)
                return false;

            relationType = fieldItem.RelationType;
            return true;
        }

        #endregion
    }
}
