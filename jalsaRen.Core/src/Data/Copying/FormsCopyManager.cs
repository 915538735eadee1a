using jalsaRen.Core.Data.Helpers;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;
using log4net;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace jalsaRen.Core.Data.Copying
{
    /// <summary>
    /// Manager class for copying item information.
    /// Expected generic parameters are jalsaRen.Core.Interfaces.IIndexableDataItem and jalsaRen.Core.Interfaces.IUserLicenseLocalItemStore.
    /// </summary>
    public class FormsCopyManager : CopyManager<IIndexableDataItem, IUserLicenseLocalItemStore>
    {
        private readonly AdditionalFieldsManager additionalFieldsManager;
        private readonly EnumerationsManager enumerationsManager;

        /// <summary>
        /// Initializes a new instance of the <see cref="FormsCopyManager"/> class.
        /// Expects the <paramref name="sourceItem"/> to be an item loaded from the given <paramref name="itemStore"/>.
        /// </summary>
        /// <param name="itemStore">Item store which the returned item was loaded from.</param>
        /// <param name="sourceItem">The source item to copy the relations from.</param>
        public FormsCopyManager(IUserLicenseLocalItemStore itemStore, IIndexableDataItem sourceItem)
            : base(itemStore, PermissionsManager.Create(itemStore), sourceItem)
        {
            this.additionalFieldsManager = new AdditionalFieldsManager(itemStore);
            this.enumerationsManager = new EnumerationsManager(itemStore, true, null);
        }

        /// <summary>
        /// Copies the additional field values of the source item to the target item.
        /// </summary>
        /// <param name="targetItem">The destination item.</param>
        /// <returns>
        /// The relations to be copied for the relation additional fields.
        /// </returns>
        public List<CopyItemRelationInfo> CopyAdditionalFields(IDataItem targetItem)
        {
            // Walks the source folder's custom fields and copies only those with an associated
            // field in the target folder.
            var fields = additionalFieldsManager.GetFields(this.SourceItem.FolderName);
            var result = new List<CopyItemRelationInfo>();
            if (fields.IsEmpty()) { return result; }
            foreach (var additionalField in fields)
            {
                var sourceColumnId = additionalField.Id;
                var sourceFieldName = additionalField.ColumnName;
                var associatedField = additionalFieldsManager.GetAssociatedAdditionalField(SourceItem.FolderName, sourceColumnId, targetItem.FolderName);
                if (associatedField == null) continue;
                var destinationFieldName = associatedField.ColumnName;
                switch (associatedField.Type)
                {
                    case AdditionalFieldType.TextBox:
                    case AdditionalFieldType.NumericBox:
                    case AdditionalFieldType.CheckBox:
                    case AdditionalFieldType.LinkTextBox:
                    case AdditionalFieldType.DateEdit:
                    case AdditionalFieldType.MemoBox:
                        // Null source values are skipped so existing target values stay.
                        if (SourceItem[sourceFieldName] != null)
                            ((IIndexableDataItem)targetItem)[destinationFieldName] = SourceItem[sourceFieldName];
                        break;
                    case AdditionalFieldType.MultiSelectComboBox:
                        // Multi-select values live in relations that need an OutlookItem target,
                        // so other targets get nothing for these fields.
                        if (targetItem is OutlookItem)
                        {
                            CopyMultiSelectComboBoxAdditionalFieldsValues((OutlookItem)targetItem, sourceFieldName, destinationFieldName);
                        }
                        break;
                    case AdditionalFieldType.Relation:
                        // Relation fields are not written here; they are returned for the caller
                        // to save with CopyRelations.
                        CopyRelationAdditionalFieldsValues(result, associatedField.GetRelatedTable(),
                            sourceFieldName, destinationFieldName);
                        break;
                    case AdditionalFieldType.ComboBox:
                        CopyComboBoxAdditionalFieldsValues(targetItem, sourceFieldName, destinationFieldName);
                        break;
                }
            }

            return result;
        }

        private void CopyMultiSelectComboBoxAdditionalFieldsValues(OutlookItem targetItem, string sourceFieldName, string destinationFieldName)
        {
            var relations = EnumValuesRelationsHelper.GetEnumValuesRelations(this.ItemStore, SourceItem, sourceFieldName);
            if (relations.IsEmpty()) return;
            var enumValueIds = relations.Select(x => x.GetGuid("EnumValueGUID").Value).ToArray();
            // The enum name is the field name without its first character, upper-cased.
            var sourceEnumName = sourceFieldName.Substring(1).ToUpperInvariant();
            var destinationEnumName = destinationFieldName.Substring(1).ToUpperInvariant();
            //Obtain new enum values using values
            var enumValuesId = new List<Guid>();
            foreach (var enumValueId in enumValueIds)
            {
                // Values are matched between enums by their value rather than by GUID; values with
                // no match in the target enum are dropped.
                var enumValue = this.enumerationsManager.GetEnumValue(enumValueId, sourceEnumName);
                var enumValueItem = this.enumerationsManager.GetEnumValueItemByValue(enumValue, destinationEnumName);
                if (enumValueItem == null) continue;
                enumValuesId.Add(enumValueItem.ItemGuid);
            }

            if (enumValuesId.IsEmpty()) return;
            EnumValuesRelationsHelper.SetEnumValuesRelations(this.ItemStore, destinationFieldName, targetItem, enumValuesId.ToArray());
            //Update combobox
            var orderedEnumValues = this.ItemStore.SearchItemsIntoDataSet(this.ItemStore.GetPrimaryKeyColumnName() + " IN ('" + string.Join("', '", enumValuesId) + "')", "EnumValues", null, "Rank ASC", new[] { ApplicationSettings.TwoLetterLangCode });
            if (!orderedEnumValues.DataSetHasData()) return;
            targetItem[destinationFieldName] = string.Join(", ", orderedEnumValues.Get<string>(ApplicationSettings.TwoLetterLangCode));
        }

        private void CopyRelationAdditionalFieldsValues(List<CopyItemRelationInfo> relations, string relatedTable, string sourceFieldName,
            string destinationFieldName)
        {
            var sourceFieldNameUpper = sourceFieldName.ToUpperInvariant();
            if (string.IsNullOrEmpty(relatedTable)) return;
            // The relation type equals the upper-cased source field name; only one related item is
            // copied.
            var relationItemGuid = new RelationsManager(this.ItemStore).GetSingleRelatedItemIdentificator(this.SourceItem.ItemGuid, sourceFieldNameUpper, relatedTable);
            if (relationItemGuid == null) return;
            // The copied relation takes the upper-cased destination field name as its type.
            relations.Add(new CopyItemRelationInfo(relationItemGuid.ItemGuid, relatedTable, destinationFieldName.ToUpperInvariant()));
        }

        private void CopyComboBoxAdditionalFieldsValues(IDataItem targetItem, string sourceFieldName, string destinationFieldName)
        {
            // The combo value is stored as an enum value GUID and is mapped by value, as for
            // multi-select.
            var sourceEnumValueId = (Guid?)SourceItem[sourceFieldName];
            if (!sourceEnumValueId.HasValue) return;
            var sourceEnumValue = this.enumerationsManager.GetEnumValue(sourceEnumValueId.Value, sourceFieldName.ToUpperInvariant());
            if (string.IsNullOrEmpty(sourceEnumValue)) return;
            var destinationEnumValueItem = this.enumerationsManager.GetEnumValueItemByValue(sourceEnumValue, destinationFieldName.ToUpperInvariant());
            if (destinationEnumValueItem == null) return;
            ((IIndexableDataItem)targetItem)[destinationFieldName] = destinationEnumValueItem.ItemGuid;

        }

        /// <summary>
        /// Gets the relations of the specified folder.
        /// </summary>
        /// <param name="folderName">Name of the folder.</param>
        /// <param name="originalRelationType">The original relation type in the source item.</param>
        /// <param name="newRelationType">The new relation type to be used.</param>
        /// <param name="isChildInRelationship">if set to <c>true</c> the <paramref name="folderName"/> module is the child element of the relationship.</param>
        /// <returns>
        /// A list of relations that can be copied.
        /// </returns>
        public List<CopyItemRelationInfo> GetRelationsToCopy(string folderName, string originalRelationType, string newRelationType = null, bool isChildInRelationship = false, string searchFilter = null)
        {
            // Unlike the base method, an original relation type is required here, so lookups over
            // relations of any type are not possible.
            if (string.IsNullOrEmpty(folderName)) throw new ArgumentNullException(nameof(folderName));
            if (string.IsNullOrEmpty(originalRelationType)) throw new ArgumentNullException(nameof(originalRelationType));
            return GetRelationsToCopyFromModule(folderName, originalRelationType, newRelationType, isChildInRelationship, searchFilter);
        }
    }
}
