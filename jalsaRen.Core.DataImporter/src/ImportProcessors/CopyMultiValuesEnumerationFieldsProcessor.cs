/*
 * Imports a multi-value enumeration column by turning the cell text into enumeration value IDs,
 * reconciling the item's stored value relations against them and rewriting the field's text from
 * those IDs. ProcessField reads the original cell and hands it to TrySetValue, which uses
 * TryParseValue and reports failures through the callback. Relations that are still named are
 * kept, new ones are added to the container and the rest are removed. The import therefore
 * replaces the previous selection rather than merging with it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using jalsaRen.Core.Data;
using jalsaRen.Core.Data.Helpers;
using jalsaRen.Core.DataImporter.Data;
using jalsaRen.Core.DataImporter.ImportItemResults;
using jalsaRen.Core.DataImporter.Interfaces;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Interfaces.DataImport;

namespace jalsaRen.Core.DataImporter.ImportProcessors
{
	/// <summary>
	/// Sets enumeration value to multivalues enumeration fields defined in additional import columns.
	/// </summary>
	public class CopyMultiValuesEnumerationFieldsProcessor : ImportProcessorBase<Guid[]>
	{
		/// <summary>
		/// The provider's multi-value enumeration fields are passed through GetUnreserved before
		/// reaching the base.
		/// </summary>
		public CopyMultiValuesEnumerationFieldsProcessor(
			IUserLicenseLocalItemStore itemStore,
			IImportFieldsProvider fieldsProvider)
			: this(itemStore, GetUnreserved(fieldsProvider.GetMultiValuesEnumerationFields()))
		{
		}

		public CopyMultiValuesEnumerationFieldsProcessor(
			IUserLicenseLocalItemStore itemStore,
			IImportFieldDefinition[] importFieldsDefinition)
			: base(itemStore, importFieldsDefinition)
		{
		}

		protected override void ProcessField(
			ImportItemContainer itemContainer,
			ImportFieldDefinition field,
			Action<ImportProcessFailedResultBase> onProcessOperationFailed)
		{
			var originalDataValue = itemContainer.GetOriginalDataValue(field);
			IImportItemProcessorResult result;

			if (!this.TrySetValue(itemContainer, field, out result, originalDataValue))
			{
				onProcessOperationFailed.Invoke((ImportProcessFailedResultBase)result);
			}
		}

		public override bool TrySetValue(ImportItemContainer itemContainer, ImportFieldDefinition fieldDefinition, out IImportItemProcessorResult result, object newValue = null)
		{
			// Only strings or null are accepted; null reaches the parser as an empty string
			// through Convert.ToString.
			if (newValue != null && !(newValue is string))
			{
				result = this.CreateInvalidFormatResult(itemContainer, fieldDefinition, null);
				return false;
			}

			Guid[] enumValuesIds;
            if (!this.TryParseValue(Convert.ToString(newValue), fieldDefinition, out enumValuesIds))
			{
				Logger.LogWarning($"Unable to find '{newValue}' values in '{fieldDefinition.EnumerationType}'");
				result = new ValueInvalidFormatResult(
					itemContainer,
					fieldDefinition,
					this.GetResourceString("Reasons_ConversionToEnumerationFailed"));
				return false;
			}

			var existingRelationValues = EnumValuesRelationsHelper.GetEnumValuesRelations(itemStore, itemContainer.Item, fieldDefinition.InternalName);
			var existingRelations = existingRelationValues?.Select(
				x => new EnumValuesRelation(itemStore, (Guid)x["EnumValueGUID"], itemContainer.Item, fieldDefinition.InternalName)).ToArray() ?? new EnumValuesRelation[0];

			// Starts as every existing relation, and each parsed ID that matches one by Equals
			// takes it off this list, so what is left are the relations the new value no longer
			// names. For example, with existing {A, B} and parsed {B, C}, B is kept, C is added
			// and A is removed.
			var newRelationsToRemove = existingRelations.ToList();

			if (enumValuesIds != null && !enumValuesIds.IsEmpty())
			{
				foreach (var enumValueId in enumValuesIds)
				{
					var newRelationToValue = new EnumValuesRelation(itemStore, enumValueId, itemContainer.Item, fieldDefinition.InternalName);
					var relationExists = false;

					foreach (var existingRelation in existingRelations)
					{
						if (newRelationToValue.Equals(existingRelation))
						{
							relationExists = true;
							newRelationsToRemove.Remove(existingRelation);
							break;
						}
					}

					if (!relationExists)
					{
						itemContainer.AddEnumValueRelation(newRelationToValue);
					}
				}
			}

			foreach (var relation in newRelationsToRemove)
			{
				itemContainer.RemoveEnumValueRelation(relation);
			}

			// The field text is rebuilt from the parsed IDs instead of being copied from the cell.
			var columnValue = EnumValuesRelationsHelper.GetCachedColumnValue(itemStore, enumValuesIds);

			itemContainer.Item.SetString(fieldDefinition.InternalName, columnValue);

			result = this.CreateSuccessfulResult(itemContainer);
			return result.Successful;
		}

		public override bool TryParseValue(string value, ImportFieldDefinition fieldDefinition, out Guid[] formatedValue)
		{
			string notFoundValues;

			var enumValueIds = EnumValuesRelationsHelper.GetIdentifiersFromCachedColumnValue(itemStore, value, fieldDefinition.EnumerationType, out notFoundValues);
			// Commas and spaces alone in the not-found list are ignored, so a leftover such as ",
			// ," still counts as fully parsed; any other leftover text fails the parse.
			if (notFoundValues != null && !notFoundValues.Replace(",", null).Trim().IsEmpty())
			{
				formatedValue = null;
				return false;
			}

			// A null ID list becomes an empty array, so a successful parse never returns null.
			formatedValue = enumValueIds?.ToArray() ?? new Guid[0];
			return true;
		}
	}
}
