/*
 * Maps a field that stores the ItemGUID of an item in another table to and from a readable value
 * taken from that item. GetFieldValue follows the stored key into RelatedTable and returns that
 * row's RelatedTableReferenceValueField. SetFieldValue works the other way: it finds the row whose
 * reference field equals the incoming value and stores that row's ItemGUID in FieldName.
 * MissingValueHandlingType decides what a write does when no row matches.
 */
using System;
using System.Data;
using jalsaRen.Core.Api.Pohoda.Enumerations;
using jalsaRen.Core.Api.Pohoda.Interfaces;
using jalsaRen.Core.Data;
using jalsaRen.Core.Exceptions;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core.Api.Pohoda.Data.OutlookItems.SynchronizationFields
{
    public class ForeignKeyField : ISynchronizationField
    {
        public string FieldName { get; private set; }

        public string RelatedTable { get; private set; }

        public string RelatedTableReferenceValueField { get; private set; }

        internal ReferencedValueMissingHandlingType MissingValueHandlingType { get; private set; }

        /// <summary>
        /// All three names must be non-empty. An empty string is rejected with
        /// ArgumentNullException exactly like null.
        /// </summary>
        internal ForeignKeyField(
            string fieldName,
            string relatedTable,
            string relatedTableReferenceValueField,
            ReferencedValueMissingHandlingType missingValueHandlingType)
        {
            if (string.IsNullOrEmpty(fieldName))
            {
                throw new ArgumentNullException(nameof (fieldName));
            }
            if (string.IsNullOrEmpty(relatedTable))
            {
                throw new ArgumentNullException(nameof (relatedTable));
            }
            if (string.IsNullOrEmpty(relatedTableReferenceValueField))
            {
                throw new ArgumentNullException(nameof (relatedTableReferenceValueField));
            }

            FieldName = fieldName;
            RelatedTable = relatedTable;
            RelatedTableReferenceValueField = relatedTableReferenceValueField;
            MissingValueHandlingType = missingValueHandlingType;
        }

        /// <summary>
        /// A null key returns null without querying. Otherwise the key is matched against the
        /// store's primary-key column, and only the reference field of the matching row is
        /// selected.
        /// </summary>
        internal object GetFieldValue(IItemStore itemStore, object foreignKeyFieldValue)
        {
            if (foreignKeyFieldValue == null)
            {
                return null;
            }

            var primaryKeyColumnName = itemStore.GetPrimaryKeyColumnName();
            // The key travels as the @ItemGUID parameter; only column names are built into the
            // condition text.
            DataSet itemsDataSet = itemStore.SearchItemsIntoDataSet(
                primaryKeyColumnName + " = @ItemGUID",
                RelatedTable,
                new[] { new DbQueryParameter("@ItemGUID", foreignKeyFieldValue) },
                null,
                new[] { RelatedTableReferenceValueField });

            // A key that points at no row throws, unlike the null-key case.
            if (!itemsDataSet.DataSetHasData())
            {
                throw new InvalidOperationException("Foreign key value referenced item cannot be found");
            }

            // If several rows matched, the first row's normalized value is returned.
            return itemsDataSet.GetFirstRow().GetColumnValueNormalized(RelatedTableReferenceValueField);
        }

        /// <summary>
        /// Convert.ToString turns null into an empty string, so both null and "" clear FieldName
        /// without any lookup.
        /// </summary>
        internal void SetFieldValue(object value, IItemStore itemStore, SynchronizationOulookItemBase item)
        {
            string fieldValue = Convert.ToString(value);
            if (string.IsNullOrEmpty(fieldValue))
            {
                item.SetFieldWithNullValue(FieldName);
                return;
            }

            // The query parameter is the original value, not its string form, and only ItemGUID is
            // fetched.
            DataSet itemsDataSet = itemStore.SearchItemsIntoDataSet(
                RelatedTableReferenceValueField + " = @Value",
                RelatedTable,
                new[] { new DbQueryParameter("@Value", value) },
                null,
                new[] { "ItemGUID" });

            if (!itemsDataSet.DataSetHasData())
            {
                // AssignNullValue clears the field and returns. ThrowException raises
                // PohodaMissingValueException naming the field, the value and the table.
                switch (MissingValueHandlingType)
                {
                    case ReferencedValueMissingHandlingType.AssignNullValue:
                        item.SetFieldWithNullValue(FieldName);
                        return;
                    case ReferencedValueMissingHandlingType.CreateNewValue:
                        throw new NotImplementedException();
                    case ReferencedValueMissingHandlingType.ThrowException:
                        throw new Exceptions.PohodaMissingValueException($"Item with {RelatedTableReferenceValueField} = '{value}' is missing in table '{RelatedTable}'");
                }
            }

            // The GUID is written without further processing and typed as Guid. If several rows
            // share the value, the first one wins.
            item.SetFieldValueWithoutProcessing(FieldName, typeof (Guid), itemsDataSet.GetFirstRow().GetGuid("ItemGUID").Value);
        }
    }
}
