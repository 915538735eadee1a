using System;
using System.Data;

using jalsaRen.Core.DataImporter.Data;
using jalsaRen.Core.DataImporter.ImportItemResults;
using jalsaRen.Core.DataImporter.Interfaces;
using jalsaRen.Core.Data;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Interfaces.DataImport;

namespace jalsaRen.Core.DataImporter.ImportProcessors
{
	/// <summary>
	/// Copies data from a cell in Excel file to a ImportItem field
	/// containing an Enum.
	/// </summary>
	public class CopyEnumerationFieldsData : ImportProcessorBase<Guid?>
	{
		private readonly EnumerationsManager enumerationsProvider;

		#region Ctors
		public CopyEnumerationFieldsData(IUserLicenseLocalItemStore itemStore, IImportFieldsProvider fieldsProvider)
			: this(itemStore, GetUnreserved(fieldsProvider.GetEnumerationFields()))
		{ }

		protected CopyEnumerationFieldsData(IUserLicenseLocalItemStore itemStore, IImportFieldDefinition[] importFieldsDefinition)
			: base(itemStore, importFieldsDefinition)
		{
			this.enumerationsProvider = new EnumerationsManager(itemStore);
		}
		#endregion

		/// <summary>
		/// Determine if processor can set value to the given field definition.
		/// </summary>
		/// <param name="itemContainer">Container for item to process.</param>
		/// <param name="fieldDefinition">Definition of a field to set a value to.</param>
		/// <returns>True if field definition has recognized type else false.</returns>
		protected override bool CheckEditPermissions(ImportItemContainer itemContainer, ImportFieldDefinition fieldDefinition)
		{
			// Unmapped fields skip the permission check here; ProcessField checks permissions
			// itself before setting a default.
			if(!this.IsFieldMappedToExcelData(itemContainer, fieldDefinition))
			{
				return true;
			}

			return base.CheckEditPermissions(itemContainer, fieldDefinition);
		}

		/// <summary>
		/// Determine if processor can set value to field definitions of data table.
		/// </summary>
		/// <param name="dataColumns">Collection of dataColumns that contain columns to process</param>
		/// <param name="isNewItem">Whether the item is new.</param>
		public override bool SatisfiedBy(DataColumnCollection dataColumns, bool isNewItem)
		{
			return base.SatisfiedBy(dataColumns, isNewItem);
		}

		/// <summary>
		/// Copies data to a field containing an Enum.
		/// It will look for a name in a field for a related item
		/// and use this guid as the enter value for the field.
		/// </summary>
		/// <param name="itemContainer">Representation of item to be imported.</param>
		/// <param name="field">Field of the item to be set.</param>
		protected override void ProcessField(ImportItemContainer itemContainer, ImportFieldDefinition field, Action<ImportProcessFailedResultBase> onProcessOperationFailed)
		{
			Guid? enumGuid;

			//It means that field is not mapped to the excel data
			//that's why we cannot make a correct validation for single-select enumeration
			//which is mapped but left empty in Excel file
			//we just should try to set default enumeration value for this field type.
			if (!this.IsFieldMappedToExcelData(itemContainer, field))
			{
				// Only new items get the default enumeration value, so updating an existing item
				// never overwrites its value with a default.
				if (itemContainer.Item.IsNewItem && base.CheckEditPermissions(itemContainer, field))
				{
					//if this is a new item we should set a default enumeration value (if possible).
					enumGuid = enumerationsProvider.GetDefaultEnumValueItem(GetEnumerationType(field))?.ItemGuid;
				}
				else
				{
					return; //or do nothing if item is not new or the field cannot be edited.
				}
			}
			else
			{
				var enumerationValue = itemContainer.GetOriginalDataValue(field);

				if (string.IsNullOrEmpty(enumerationValue))
				{
					IImportItemProcessorResult trySetResult;
					if (!TrySetValue(itemContainer, field, out trySetResult, null))
					{
						onProcessOperationFailed(trySetResult as ImportProcessFailedResultBase);
					}
					return;
				}

				// The cell holds the enumeration value's text, not its Guid, so it is looked up by
				// value within the field's enumeration type.
				enumGuid = enumerationsProvider.GetEnumValueItemByValue(enumerationValue, GetEnumerationType(field))?.ItemGuid;

				if (!enumGuid.HasValue)
				{
					Logger.LogWarning("Unable to find '" + enumerationValue + "' in '" + field.EnumerationType + "'");
					onProcessOperationFailed(CreateInvalidFormatResult(
						itemContainer, field, GetResourceString("Reasons_ConversionToEnumerationFailed")));
					return;
				}
			}

			IImportItemProcessorResult processorResult;
			if (!TrySetValue(itemContainer, field, out processorResult, enumGuid))
			{
				onProcessOperationFailed(processorResult as ImportProcessFailedResultBase);
			}
		}

		/// <inheritdoc/>
		public override bool TryParseValue(string value, ImportFieldDefinition fieldDefinition, out Guid? formatedValue)
		{
			formatedValue = null;

			if (string.IsNullOrEmpty(value))
			{
				return true;
			}

			if (!Utility.IsGuid(value))
			{
				return false;
			}

			formatedValue = value.ToNullableGuid();
			return true;
		}

		protected override bool HasFieldDefaultValue(ImportFieldDefinition importItemField)
		{
			if (base.HasFieldDefaultValue(importItemField))
			{
				return true;
			}

			//perhaps enumerations field does not have a mapped Excel column
			//but still having one default enumeration value can be used.
			return this.enumerationsProvider.GetDefaultEnumValueItem(GetEnumerationType(importItemField)) != null;
		}

		protected virtual string GetEnumerationType(ImportFieldDefinition field)
		{
			return field.EnumerationType;
		}
	}
}
