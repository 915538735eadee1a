/*
 * Stores and edits rows in the enum values relations table, each linking one item and field name
 * to one chosen enumeration value item. GetEnumValuesRelations is the single query the other
 * members go through; its id column and removed-row filter depend on whether the store is a client
 * database. SetEnumValuesRelations compares the existing rows with the wanted guids, saving
 * missing rows and deleting extra ones. The copy methods read rows from one or more sources, group
 * them by field name and pass each group to SetEnumValuesRelations for the target. The cached
 * column helpers turn a guid set into comma-separated value texts and parse such text back into
 * guids.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core.Data.Helpers
{
    public static class EnumValuesRelationsHelper
    {
        /// <summary>
        /// Column and SQL parameter names used to build the parameterized where clause in
        /// GetEnumValuesRelations and to fill new relation rows.
        /// </summary>
        private const string FIELD_NAME = "FieldName";
        private const string RELATED_ITEM_GUID_COLUMN_NAME = "RelatedItemGUID";
        private const string PARAMETER_RELATED_ITEM_GUID = "@RelatedItemGUID";
        private const string PARAMETER_FIELD_NAME = "@FieldName";

        /// <summary>
        /// Reads every relation of the source with no field filter, so each row carries its field
        /// name, then sets the target field by field. Target fields that have no rows on the source
        /// are left untouched, because SetEnumValuesRelations runs only for field names found on
        /// the source.
        /// </summary>
        public static void CopyEnumValuesRelations(IItemStore itemStore, OutlookItem sourceItem, OutlookItem targetItem)
        {
            if (itemStore == null)
            {
                throw new ArgumentNullException("itemStore");
            }
            if (sourceItem == null)
            {
                throw new ArgumentNullException("sourceItem");
            }
            if (targetItem == null)
            {
                throw new ArgumentNullException("targetItem");
            }
            // Throws only when the folder names differ and the source is not Goods and the target
            // is not GoodsInCart. A pair whose source is Goods, or whose target is GoodsInCart,
            // passes whatever the other folder is.
            if (sourceItem.FolderName != targetItem.FolderName && sourceItem.FolderName != Constants.Tables.Goods && targetItem.FolderName != Constants.Tables.GoodsInCart)
            {
                throw new InvalidOperationException("sourceItem and targetItem has to be of same FolderName");
            }

            var enumValuesRelations = GetEnumValuesRelations(itemStore, sourceItem);
            if (enumValuesRelations.IsEmpty())
            {
                return;
            }

            // Grouping needs the FieldName column, which GetEnumValuesRelations selects only when
            // called without a field name, as it is here.
            var fieldNamedGroups = enumValuesRelations.GroupBy(x => x.GetString(FIELD_NAME));
            foreach (var fieldNamedGroup in fieldNamedGroups)
            {
                var enumValueItemsGuids = fieldNamedGroup.Select(x => x.GetGuid(Constants.Column.EnumValueGuid).Value);
                SetEnumValuesRelations(itemStore, fieldNamedGroup.Key, targetItem, enumValueItemsGuids);
            }
        }

        /// <summary>
        /// Merges the relations of several sources: rows from all of them are pooled, grouped by
        /// field name, and each field's distinct guids are set on the target. Example: source 1 has
        /// Colour {A} and source 2 has Colour {A, B} and Size {C}; the target ends with Colour {A,
        /// B} and Size {C}, and its other fields stay as they were.
        /// </summary>
        public static void CopyAndMergeEnumValuesRelations(IItemStore itemStore, OutlookItem[] sourceItems, OutlookItem targetItem)
        {
            if (itemStore == null)
            {
                throw new ArgumentNullException("itemStore");
            }
            if (targetItem == null)
            {
                throw new ArgumentNullException("targetItem");
            }

            if (sourceItems.IsEmpty())
            {
                return;
            }
            
            var relationsToCopyAndMerge = new List<DataRow>();

            // A source with no relations is skipped; the return only ends the current lambda call,
            // not the method.
            sourceItems.ForEach(x =>
            {
                var enumValuesRelations = GetEnumValuesRelations(itemStore, x);
                if (enumValuesRelations.IsEmpty())
                {
                    return;
                }

                relationsToCopyAndMerge.AddRange(enumValuesRelations);
            });

            if (relationsToCopyAndMerge.IsEmpty())
            {
                return;
            }

            var fieldNamedGroups = relationsToCopyAndMerge.GroupBy(x => x.GetString(FIELD_NAME));
            foreach (var fieldNamedGroup in fieldNamedGroups)
            {
                // Distinct keeps a value shared by several sources from being saved twice on the
                // target. ToArray fixes the set, which SetEnumValuesRelations enumerates more than
                // once.
                var enumValueItemsGuids = fieldNamedGroup.Select(x => x.GetGuid(Constants.Column.EnumValueGuid).Value).Distinct().ToArray();
                SetEnumValuesRelations(itemStore, fieldNamedGroup.Key, targetItem, enumValueItemsGuids);
            }
        }

        /// <summary>
        /// Returns the value guids linked to one item and field. When the item has no such
        /// relations, the result is null, not an empty array.
        /// </summary>
        public static Guid[] GetRelatedEnumValueItemsIdentifiers(IItemStore itemStore, IItemIdentificator relatedItemIdentificator, string fieldName)
        {
            if (itemStore == null)
            {
                throw new ArgumentNullException("itemStore");
            }
            if (relatedItemIdentificator == null)
            {
                throw new ArgumentNullException("relatedItemIdentificator");
            }
            if (string.IsNullOrEmpty(fieldName))
            {
                throw new ArgumentNullException("fieldName");
            }

            var enumValuesRelations = GetEnumValuesRelations(itemStore, relatedItemIdentificator, fieldName);
            if (enumValuesRelations == null)
            {
                return null;
            }

            return enumValuesRelations.Select(x => x.GetGuid(Constants.Column.EnumValueGuid).Value).ToArray();
        }

        /// <summary>
        /// Sets enumeration values relations.
        /// This will create new enumeration values relations if there is no existing relations and will delete existing relations if they are not among the checked values of <paramref name="value"/>.
        /// </summary>
        public static void SetEnumValuesRelations(IItemStore itemStore, EnumValuesRelations value)
        {
            SetEnumValuesRelations(itemStore, value.FieldName, value.RelatedItem, value.CheckedValues);
        }

        /// <summary>
        /// Sets enumeration values relations.
        /// This will create new enumeration values relations if there is no existing relations and will delete existing relations if they are not in param <paramref name="enumValueItemsIdentifiers"/>.
        /// </summary>
        public static void SetEnumValuesRelations(IItemStore itemStore, string fieldName, IItemIdentificator relatedItem, IEnumerable<Guid> enumValueItemsIdentifiers)
        {
            if (itemStore == null)
            {
                throw new ArgumentNullException("itemStore");
            }
            if (string.IsNullOrEmpty(fieldName))
            {
                throw new ArgumentNullException("fieldName");
            }
            if (relatedItem == null)
            {
                throw new ArgumentNullException("relatedItem");
            }
            if (enumValueItemsIdentifiers == null)
            {
                throw new ArgumentNullException("enumValueItemsIdentifiers");
            }

            // Matches the id column that GetEnumValuesRelations selects for this store type, so
            // the deletion below can read each row's own identifier.
            var itemIdColumnName = itemStore.IsClientDatabase ? "ItemID" : "ItemGUID";

            // Read before anything is created, so rows saved in the loop below are absent from
            // this snapshot and can't be chosen for deletion. Null when the item has no relations
            // for the field, hence the null-conditional operators.
            var existingEnumValuesRelations = GetEnumValuesRelations(itemStore, relatedItem, fieldName);

            // CREATION of missing enum values relations
            foreach (var enumValueItemGuid in enumValueItemsIdentifiers)
            {
                // A value that is already linked is skipped, so repeating a call with the same
                // guids adds no rows.
                if (existingEnumValuesRelations?.FirstOrDefault(x => x.GetGuid(Constants.Column.EnumValueGuid).Value == enumValueItemGuid) != null)
                {
                    continue;
                }

                SaveNewEnumValuesRelation(itemStore, fieldName, relatedItem, enumValueItemGuid);
            }

            // DELETION of not-existing enum values relations
            var notExistingEnumValuesRelations = existingEnumValuesRelations?.Where(x => !enumValueItemsIdentifiers.Contains(x.GetGuid(Constants.Column.EnumValueGuid).Value));
            // Example: existing {A, B} and requested {B, C}. The loop above saved C, A is the only
            // row left here to delete, and B is kept.
            if (notExistingEnumValuesRelations.IsEmpty())
            {
                return;
            }

            foreach (var enumValuesRelation in notExistingEnumValuesRelations)
            {
                // Each extra row is removed through the store by its own id: ItemID on a client
                // database, ItemGUID otherwise.
                itemStore.DeleteItemWithRelations(enumValuesRelation.GetGuid(itemIdColumnName).Value, Constants.Tables.EnumValuesRelations);
            }
        }

        /// <summary>
        /// Builds one relation row and saves it at once. The row holds the field name, the object
        /// type id resolved from the related item's folder, the related item guid and the value
        /// guid.
        /// </summary>
        private static void SaveNewEnumValuesRelation(
            IItemStore itemStore,
            string fieldName,
            IItemIdentificator relatedItem,
            Guid enumValueItemGuid)
        {
            var newEnumValuesRelation = new OutlookItem(Constants.Tables.EnumValuesRelations);

            newEnumValuesRelation.SetString(FIELD_NAME, fieldName);
            newEnumValuesRelation.SetByte(Constants.Column.ObjectTypeId, ObjectTypeItem.ObjectTypeId(itemStore, relatedItem.FolderName));
            newEnumValuesRelation.SetGuid(RELATED_ITEM_GUID_COLUMN_NAME, relatedItem.ItemGuid);
            newEnumValuesRelation.SetGuid(Constants.Column.EnumValueGuid, enumValueItemGuid);

            itemStore.SaveItem(newEnumValuesRelation);
        }

        /// <summary>
        /// Filters by related item guid and, when fieldName is given, by field name, both passed as
        /// query parameters. On a client database it drops removed rows and selects ItemID and
        /// ItemState; otherwise it selects ItemGUID. FieldName is returned only when it isn't
        /// filtered on. The result is null when the search finds no data, otherwise every row of
        /// the result table.
        /// </summary>
        public static DataRow[] GetEnumValuesRelations(IItemStore itemStore, IItemIdentificator relatedItem, string fieldName = null)
        {
            var whereClause = RELATED_ITEM_GUID_COLUMN_NAME + " = " + PARAMETER_RELATED_ITEM_GUID;
            var queryParameters = new List<DbQueryParameter> { new DbQueryParameter(PARAMETER_RELATED_ITEM_GUID, relatedItem.ItemGuid) };

            if (fieldName != null)
            {
                whereClause += $" AND {FIELD_NAME} = {PARAMETER_FIELD_NAME}";
                queryParameters.Add(new DbQueryParameter(PARAMETER_FIELD_NAME, fieldName));
            }
            
            string[] resultFields;
            if (itemStore.IsClientDatabase)
            {
                whereClause += $" AND {Constants.CommonSystemFields.ItemState} <> {(int) ItemState.isRemoved}";
                resultFields = fieldName != null
                    ? new[] { "ItemID", Constants.CommonSystemFields.ItemState, Constants.Column.EnumValueGuid }
                    : new[] { "ItemID", Constants.CommonSystemFields.ItemState, Constants.Column.EnumValueGuid, FIELD_NAME };
            }
            else
            {
                resultFields = fieldName != null
                    ? new[] { "ItemGUID", Constants.Column.EnumValueGuid }
                    : new[] { "ItemGUID", Constants.Column.EnumValueGuid, FIELD_NAME };
            }
            var enumValueRelations = itemStore.SearchItemsIntoDataSet(whereClause, Constants.Tables.EnumValuesRelations, queryParameters, null, resultFields);
            if (!enumValueRelations.DataSetHasData())
            {
                return null;
            }

            return enumValueRelations.GetDataTable().Select();
        }

        /// <summary>
        /// Gets cached value used in columns: EnumNormal, EnumSmall, EnumBig
        /// </summary>
        public static string GetCachedColumnValue(ILocalItemStore itemStore, IEnumerable<Guid> enumValues)
        {
            if (itemStore == null)
            {
                throw new ArgumentNullException("itemStore");
            }

            if (enumValues.IsEmpty())
            {
                return string.Empty;
            }

            // Texts are joined in the order of enumValues with a comma and a space: values with
            // texts Red and Blue give "Red, Blue". An empty set gives an empty string.
            var enumerationsManager = new EnumerationsManager(itemStore, true);
            return string.Join(", ", enumValues
                    .Select(x => enumerationsManager.GetEnumValueItem(x).Text)
                    .ToArray());
        }

        /// <summary>
        /// Reverses GetCachedColumnValue for one enumeration type by finding each value's text in
        /// enumOriginalValue and collecting its guid. notParsedValues gets back whatever text
        /// matched no value. An empty input is returned as it is, with null as the result, and an
        /// enumeration with no values also yields null.
        /// </summary>
        public static HashSet<Guid> GetIdentifiersFromCachedColumnValue(ILocalItemStore itemStore, string enumOriginalValue, string enumerationType, out string notParsedValues)
        {
            if (string.IsNullOrEmpty(enumerationType))
            {
                throw new ArgumentNullException("enumerationType");
            }

            notParsedValues = enumOriginalValue;
            if (string.IsNullOrEmpty(enumOriginalValue))
            {
                return null;
            }

            var enumerationsManager = new EnumerationsManager(itemStore, true);
            var allEnumValues = enumerationsManager.LoadEnumeration(enumerationType, false);
            if (allEnumValues.IsEmpty())
            {
                return null;
            }

            var resultSet = new HashSet<Guid>();
            // Longest texts are tried first, so a short text inside a longer one can't split it.
            // Example: "Dark Red, Red" with values Dark Red and Red. Dark Red goes first and
            // leaves ", Red"; Red then leaves ", ", which counts as fully parsed. Trying Red first
            // would leave "Dark , ", and Dark Red would no longer match.
            foreach (var enumValue in allEnumValues
                .OrderBy(x => x.Text.Length*-1)) // Value with lower character length should be substracted at the end.
            {
                // Stops as soon as only commas and whitespace remain.
                if (string.IsNullOrEmpty(notParsedValues.Replace(",", null).Trim()))
                {
                    break; // All values are parsed
                }

                var currentValuePosition = notParsedValues.IndexOf(enumValue.Text);
                if (currentValuePosition > -1)
                {
                    // Replace removes every occurrence of the text, so a value listed twice is
                    // consumed in one step and added to the set once.
                    notParsedValues = notParsedValues.Replace(enumValue.Text, null);
                    resultSet.Add(enumValue.ItemGuid);
                }
            }

            return resultSet;
        }
    }
}
