/*
 * Copies a source item's additional fields into a target form during item copy. For each
 * additional field of the source folder, it looks up the field associated with it in the target
 * folder. A field is skipped when it has no association or when CanCopyAdditionalField rejects it.
 * Simple field types copy the raw column value, while multi-select fields copy the identifiers of
 * the related enum values. An unknown field type throws midway, and fields already set on the
 * target keep their new values.
 */
using System;
using jalsaRen.Core.Data;
using jalsaRen.Core.GUI.Forms;
using jalsaRen.Core.GUI.Extensions;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Data.Helpers;

namespace ObmeRex
{
    internal class ProjectsCopyManager : FormCopyManager
    {
        public ProjectsCopyManager(IUserLicenseLocalItemStore itemStore) : base(itemStore)
        {
        }

        /// <summary>
        /// preventValueChanged is passed unchanged to every SetControlValue call.
        /// </summary>
        public void CopyAddtionalFields(IIndexableDataItem parentItemDataProvider, IOutlookItemContainer targetForm,
            bool preventValueChanged)
        {
            AdditionalFieldItem[] additionalFields =
                additionalFieldsManager.GetFields(parentItemDataProvider.FolderName);
            foreach (var sourceField in additionalFields)
            {
                var destinationField =
                    additionalFieldsManager.GetAssociatedAdditionalField(parentItemDataProvider.FolderName,
                        sourceField.Id, targetForm.FolderName);
                if (destinationField != null && CanCopyAdditionalField(targetForm, destinationField))
                {
                    var columnName = destinationField.ColumnName;


                    switch (sourceField.Type)
                    {
                        case AdditionalFieldType.CheckBox:
                        case AdditionalFieldType.DateEdit:
                        case AdditionalFieldType.LinkTextBox:
                        case AdditionalFieldType.NumericBox:
                        case AdditionalFieldType.MemoBox:
                        case AdditionalFieldType.TextBox:
                            // The value is read under the source field's column name but written
                            // under the destination field's column name, because the two folders
                            // may name their columns differently.
                            var value  = parentItemDataProvider[sourceField.ColumnName];
                            targetForm.SetControlValue(columnName, value, preventValueChanged);
                            break;
                        case AdditionalFieldType.MultiSelectComboBox:
                            var enumValueIdentifiers =
                                EnumValuesRelationsHelper.GetRelatedEnumValueItemsIdentifiers(itemStore,
                                    parentItemDataProvider, sourceField.ColumnName);
                            // An empty selection leaves the target control as it was instead of
                            // clearing it.
                            if (!enumValueIdentifiers.IsEmpty())
                            {
                                targetForm.SetControlValue(columnName, enumValueIdentifiers, preventValueChanged);
                            }

                            break;
                        default:
                            // The message starts with the enum member's name, for example "X is
                            // unsupported AdditionalFieldType." for a type named X.
                            throw new InvalidOperationException(Enum.GetName(typeof(AdditionalFieldType),
                                sourceField.Type) + " is unsupported AdditionalFieldType.");
                    }
                }
            }
        }
    }
}
