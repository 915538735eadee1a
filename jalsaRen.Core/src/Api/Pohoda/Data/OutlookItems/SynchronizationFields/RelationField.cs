/*
 * Synchronizes a field whose value comes from items linked to the current item through relations
 * of one RelationType across one or more RelatedTables. Reading collects related identifiers with
 * GetRelatedItems, loads those items, and returns the referenced field of the first one, or of all
 * of them joined when MultipleItemsDelimiter is set. Writing splits the incoming value and
 * resolves each part to an item through LoadOrCreateRelatedItem. It queues relations that don't
 * exist yet into the caller's list and reports existing relations that are no longer wanted
 * through the caller's callback. Subclasses can change the referenced field per folder, the
 * comparison operator and the check on found items.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using jalsaRen.Core.Api.Pohoda.Enumerations;
using jalsaRen.Core.Api.Pohoda.Exceptions;
using jalsaRen.Core.Api.Pohoda.Interfaces;
using jalsaRen.Core.Data;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core.Api.Pohoda.Data.OutlookItems.SynchronizationFields
{
    using RelationsManager = jalsaRen.Core.Data.RelationsManager;

    public class RelationField : ISynchronizationField
    {
        public string FieldName { get; }

        public string RelationType { get; }

        public string[] RelatedTables { get; }

        public virtual string ReferencedFieldName { get; }

        internal ReferencedValueMissingHandlingType MissingValueHandlingType { get; }

        /// <summary>
        /// When set, the field holds several related items as one string joined by this delimiter.
        /// Null or empty means a single related item.
        /// </summary>
        public string MultipleItemsDelimiter { get; }

        /// <summary>
        /// Single-table form. By default it references Server_PohodaId and assigns null when a
        /// value can't be found.
        /// </summary>
        internal RelationField(string fieldName, string relatedTable, string relationType, string relatedTableReferencedFieldName = "Server_PohodaId",
            Pohoda.Enumerations.ReferencedValueMissingHandlingType missingValueHandlingType = Pohoda.Enumerations.ReferencedValueMissingHandlingType.AssignNullValue, string multipleItemsDelimiter = null)
            :this(fieldName, new [] { relatedTable }, relationType, relatedTableReferencedFieldName, missingValueHandlingType, multipleItemsDelimiter)
        {
        }

        /// <summary>
        /// relatedTables is checked only for null. An empty array passes, and lookups then simply
        /// find nothing.
        /// </summary>
        internal RelationField(string fieldName, string[] relatedTables, string relationType, string relatedTableReferencedFieldName,
            Pohoda.Enumerations.ReferencedValueMissingHandlingType missingValueHandlingType, string multipleItemsDelimiter = null)
        {
            if (string.IsNullOrEmpty(fieldName))
            {
                throw new ArgumentNullException(nameof (fieldName));
            }

            if (relatedTables == null)
            {
                throw new ArgumentNullException(nameof (relatedTables));
            }

            if (string.IsNullOrEmpty(relationType))
            {
                throw new ArgumentNullException(nameof (relationType));
            }

            if (string.IsNullOrEmpty(relatedTableReferencedFieldName))
            {
                throw new ArgumentNullException(nameof (relatedTableReferencedFieldName));
            }

            // CreateNewValue is rejected here for several tables because LoadOrCreateRelatedItem
            // creates new items only in RelatedTables.First().
            if (relatedTables.Length > 1 && missingValueHandlingType == Pohoda.Enumerations.ReferencedValueMissingHandlingType.CreateNewValue)
            {
                throw new InvalidOperationException("ReferencedValueMissingHandlingType cannot be of type CreateNewValue when there is more than one related table");
            }

            FieldName = fieldName;
            RelatedTables = relatedTables;
            RelationType = relationType;
            ReferencedFieldName = relatedTableReferencedFieldName;
            MultipleItemsDelimiter = multipleItemsDelimiter;
            MissingValueHandlingType = missingValueHandlingType;
        }

        /// <summary>
        /// The base version ignores folderName. It is called with loaded items' folder names when
        /// reading and with table names when searching, so overrides see both as the same key.
        /// </summary>
        public virtual string GetReferencedFieldName(string folderName)
        {
            return ReferencedFieldName;
        }

        protected virtual string FindRelatedItemByValueOperator => "=";

        protected internal virtual object GetFieldValue(IItemStore itemStore, SynchronizationOulookItemBase item)
        {
            var relatedItems = GetRelatedItems(item.ItemGuid, new RelationsManager(itemStore));

            // No related items gives null rather than an empty string.
            if (relatedItems.IsEmpty())
            {
                return null;
            }

            OutlookItem[] loadedRelatedItems = itemStore.LoadItems(relatedItems);

            if (!string.IsNullOrEmpty(MultipleItemsDelimiter))
            {
                // Example: with delimiter ";" and loaded items whose referenced values are "A" and
                // "B", the result is "A;B", in the order LoadItems returned them.
                return string.Join(MultipleItemsDelimiter, loadedRelatedItems.Select(x => x.GetString(GetReferencedFieldName(x.FolderName))).ToArray());
            }

            // Without a delimiter only the first loaded item counts, even when several relations
            // exist.
            string referencedField = GetReferencedFieldName(loadedRelatedItems.First().FolderName);
            object fieldValue = loadedRelatedItems.First()[referencedField];

            // A null Server_PohodaId is logged as an unsynchronized related item, and null is
            // still returned.
            if (fieldValue == null && referencedField == "Server_PohodaId" )
            {
                var firstRelatedItem = loadedRelatedItems.First();
                Logger.LogWarning($"Related item '{firstRelatedItem.FileAs}' (ItemGUID = '{firstRelatedItem.ItemGuid}', FolderName = {firstRelatedItem.FolderName}) is not synchronized with Pohoda.");
            }

            return fieldValue;
        }

        /// <summary>
        /// New relations are only collected into relationsToCreate for the caller to save. Removal
        /// is left to onRemoveRelationToItem, and the only thing this method may create itself is a
        /// new related item under CreateNewValue.
        /// </summary>
        protected internal virtual void SetFieldValue(object value, IItemStore itemStore, SynchronizationOulookItemBase item, List<UniqueRelation> relationsToCreate, Action<RelationField, ItemIdentificator> onRemoveRelationToItem)
        {
            RelationsManager itemGraph = new RelationsManager(itemStore);

            // The list starts as every current relation. Each resolved value that matches one is
            // struck off, and whatever remains at the end is reported for removal.
            var relatedItemsToBeRemoved = GetRelatedItems(item.ItemGuid, itemGraph).ToList(); //ToList, because removeAll is executed on list
            // A null value skips resolution entirely, so every existing relation is reported for
            // removal.
            if (value != null)
            {
                object[] values = { value };
                // Splitting happens only when the string form is non-empty; otherwise the raw
                // value is used once. Example: "A;;B" with ";" gives "A", "" and "B", and the
                // empty part is skipped below.
                if (!string.IsNullOrEmpty(MultipleItemsDelimiter))
                {
                    string stringValue = Convert.ToString(value);
                    if (!string.IsNullOrEmpty(stringValue))
                    {
                        values = stringValue.Split(new[] { MultipleItemsDelimiter }, StringSplitOptions.None);
                    }
                }

                foreach (object curValue in values)
                {
                    if (curValue is string && string.IsNullOrEmpty((string)curValue))
                    {
                        continue;
                    }
                    ItemIdentificator relatedItem = LoadOrCreateRelatedItem(itemStore, item, curValue);
                    // A RemoveAll result of 0 means no current relation points at this item, so a
                    // new one is queued. A null relatedItem, from a value not found under
                    // AssignNullValue, is ignored. A value repeated in the input queues the same
                    // relation again, because matches are struck only from existing relations.
                    if (relatedItem != null && relatedItemsToBeRemoved.RemoveAll(x => x.ItemGuid == relatedItem.ItemGuid) <= 0)
                    {
                        var newRelation = new UniqueRelation(item.ItemGuid, relatedItem.ItemGuid, item.FolderName, relatedItem.FolderName,itemStore.UserGuid, RelationType);
                        relationsToCreate.Add(newRelation);
                    }
                }
            }

            foreach (ItemIdentificator relatedItemToBeRemoved in relatedItemsToBeRemoved)
            {
                onRemoveRelationToItem(this, relatedItemToBeRemoved);
            }
        }

        /// <summary>
        /// Tables are queried in RelatedTables order. For a directional relation type the scan
        /// stops at the first table with results; otherwise results from all tables are combined.
        /// Example: with tables X and Y both matching, a directional type returns only X's items,
        /// and a non-directional type returns X's items followed by Y's.
        /// </summary>
        protected ItemIdentificator[] GetRelatedItems(Guid itemGuid, RelationsManager relationsManager)
        {
            List<ItemIdentificator> relatedItems = new List<ItemIdentificator>();
            foreach (string relatedTable in RelatedTables)
            {
                ItemIdentificator[] loadedRelatedItems = relationsManager.GetRelatedItemIdentificators(itemGuid, RelationType, relatedTable);
                if (!loadedRelatedItems.IsEmpty())
                {
                    relatedItems.AddRange(loadedRelatedItems);
                    if (Relation.IsRelationTypeDirectional(RelationType))
                    {
                        break;
                    }
                }
            }
            
            return relatedItems.ToArray();
        }

        /// <summary>
        /// The first item found by FindRelatedItemByValue is returned. MissingValueHandlingType
        /// applies only when nothing matched.
        /// </summary>
        protected ItemIdentificator LoadOrCreateRelatedItem(IItemStore itemStore, SynchronizationOulookItemBase item, object value)
        {
            ItemVersion[] itemsToBeRelated = FindRelatedItemByValue(itemStore, item, value);

            if (!itemsToBeRelated.IsEmpty())
            {
                return itemsToBeRelated[0];
            }

            switch (MissingValueHandlingType)
            {
                case Pohoda.Enumerations.ReferencedValueMissingHandlingType.AssignNullValue:
                    return null;
                case Pohoda.Enumerations.ReferencedValueMissingHandlingType.ThrowException:
                    throw new PohodaMissingValueException($"'{value}' value cannot be found in '{string.Join(", ", RelatedTables)}'");
                case Pohoda.Enumerations.ReferencedValueMissingHandlingType.CreateNewValue:
                    if (RelatedTables.Length > 1)
                    {
                        throw new InvalidOperationException("ReferencedValueMissingHandlingType CreateNewValue is not supported when there is more than one related table");
                    }
                    var stringValue = Convert.ToString(value);
                    var itemFolderName = RelatedTables.First();

                    OutlookItem newItem = new OutlookItem(itemFolderName);
                    ItemManager.SetCreatedItemCompulsoryFields(newItem, itemStore.UserGuid);
                    newItem["ItemVersion"] = 1; //always new item
                    newItem["FileAs"] = stringValue;

                    // Only the Groups folder can receive new items. Any other folder throws after
                    // the item is built but before it is saved.
                    if (itemFolderName == "Groups")
                    {
                        newItem["GroupName"] = stringValue;
                        // A created group is a plain category that is not admin, system or role.
                        newItem["IsAdmin"] = newItem["System"] = newItem["IsRole"] = false;
                        newItem["IsCategory"] = true;
                    }
                    else
                    {
                        throw new InvalidOperationException($"Creating new items in folder name '{itemFolderName}' is not supported");
                    }

                    // A failed save throws instead of returning null, so callers never receive an
                    // identifier for an unsaved item.
                    if (itemStore.SaveItem(newItem))
                    {
                        return new ItemIdentificator(newItem.ItemGuid, newItem.FolderName);
                    }
                    throw new InvalidOperationException($"Group with name '{value}' item could not be created");
                default:
                    throw new InvalidOperationException($"{MissingValueHandlingType} is unknown type of ReferencedValueMissingHandlingType");
            }
        }

        protected ItemVersion[] FindRelatedItemByValue(IItemStore itemStore, SynchronizationOulookItemBase item, object value)
        {
            var valueParameter = new DbQueryParameter("@Value", value);
            foreach (string relatedTable in RelatedTables)
            {
                string referencedFieldName = GetReferencedFieldName(relatedTable);
                ItemVersion[] itemsToBeRelated = itemStore.SearchItemsIdentifiers(referencedFieldName + " " + FindRelatedItemByValueOperator + " "
                    + valueParameter.Name, relatedTable, valueParameter.ConvertToArray(), null);
                // This hook lets subclasses inspect each table's matches before they are used. The
                // base implementation does nothing.
                CheckItemsToBeRelated(itemsToBeRelated, relatedTable, referencedFieldName, value);

                if (!itemsToBeRelated.IsEmpty())
                {
                    return itemsToBeRelated;
                }
            }

            return null;
        }

        protected virtual void CheckItemsToBeRelated(ItemVersion[] itemsToBeRelated, string relatedTable, string referencedFieldName, object value)
        {
        }
    }
}
