/*
 * Converts the raw cell text of each numeric field into a decimal and stores it on the import
 * item. Empty text writes null, and unparsable text is reported as an invalid format.
 * TryParseValue first strips a unit sign when the field's NumericFormat ends in " %" or " B" and
 * the text contains that sign, then parses the rest with decimal.TryParse.
 */
using System;

using jalsaRen.Core.DataImporter.Data;
using jalsaRen.Core.DataImporter.ImportItemResults;
using jalsaRen.Core.DataImporter.Interfaces;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Interfaces.DataImport;

namespace jalsaRen.Core.DataImporter.ImportProcessors
{
	/// <summary>
	/// Copies data from a cell in Excel file to ImportItem field which directly
	/// contains a numeric value.
	/// </summary>
	public class CopyNumericFieldsData : ImportProcessorBase<decimal>
	{
		#region Constructors
		public CopyNumericFieldsData(IUserLicenseLocalItemStore itemStore, IImportFieldsProvider fieldsProvider) :
			base(itemStore, GetUnreserved(fieldsProvider.GetNumericFields()))
		{ }

		public CopyNumericFieldsData(IUserLicenseLocalItemStore itemStore, IImportFieldDefinition[] ImportFieldDefinitions) :
			base(itemStore, ImportFieldDefinitions)
		{ }
		#endregion

		#region Copy data methods

		protected override void ProcessField(ImportItemContainer itemContainer, ImportFieldDefinition numericField, Action<ImportProcessFailedResultBase> onProcessOperationFailed)
		{
			string data = itemContainer.GetOriginalDataValue(numericField);
			if (string.IsNullOrEmpty(data))
			{
				IImportItemProcessorResult trySetResult;
				if (!TrySetValue(itemContainer, numericField, out trySetResult, null))
				{
					onProcessOperationFailed(trySetResult as ImportProcessFailedResultBase);
				}
				return;
			}

			decimal result;
			if (TryParseValue(data, numericField, out result))
			{
				IImportItemProcessorResult trySetResult;
				if (!TrySetValue(itemContainer, numericField, out trySetResult, result))
				{
					onProcessOperationFailed(trySetResult as ImportProcessFailedResultBase);
				}
			}
			else
			{
				onProcessOperationFailed(CreateInvalidFormatResult(itemContainer, numericField));
			}
		}

		/// <inheritdoc/>
		public override bool TryParseValue(string data, ImportFieldDefinition fieldDefinition, out decimal formatedValue)
		{
			// Percent handling needs both a format ending in " %" and a "%" in the text. A bare
			// number in a percent field is kept as is, so "15" stays 15.
			bool percentageFormat =
				!string.IsNullOrEmpty(data) &&
				fieldDefinition.NumericFormat.EndsWith(" %") &&
				data.Contains("%");

			if (percentageFormat)
			{
				percentageFormat = true;
				data = data.Replace("%", string.Empty).Trim();
			}
			else if(!string.IsNullOrEmpty(data) &&
				fieldDefinition.NumericFormat.EndsWith(" B") &&
				data.Contains("B"))
			{
				// For a format ending in " B", every "B" is removed, so "12 B" parses as 12 with
				// no scaling.
				data = data.Replace("B", string.Empty).Trim();
			}

            if (decimal.TryParse(data, out formatedValue))
			{
				if (percentageFormat)
				{
					// Percent values are stored as fractions: "15 %" becomes "15", parses to 15
					// and is stored as 0.15.
					formatedValue = formatedValue / 100;
				}

				return true;
			}

			return false;
		}
		#endregion
	}
}
