/*
 * Holds, through getter-only properties, a field name, an array of checked GUID values and a
 * related item identifier. The constructor throws ArgumentNullException when the name is null or
 * empty or either other argument is null.
 */
using System;

namespace jalsaRen.Core.Data
{
    public class EnumValuesRelations
    {
        public EnumValuesRelations(string fieldName, Guid[] checkedValues, ItemIdentificator relatedItem)
        {
            if (string.IsNullOrEmpty(fieldName))
            {
                throw new ArgumentNullException(nameof(fieldName));
            }

            // An empty array is accepted; only null is rejected.
            if (checkedValues == null)
            {
                throw new ArgumentNullException(nameof(checkedValues));
            }

            if (relatedItem == null)
            {
                throw new ArgumentNullException(nameof(relatedItem));
            }

            FieldName = fieldName;
            CheckedValues = checkedValues;
            RelatedItem = relatedItem;
        }

        public string FieldName { get; }

        public Guid[] CheckedValues { get; }

        public ItemIdentificator RelatedItem { get; }
    }
}
