/*
 * Converts the raw cell text of each DateTime field into a DateTime and stores it on the import
 * item. Empty text writes null, text that no parser accepts is reported as an invalid format, and
 * setter failures are passed to the callback.
 */
using System;

using jalsaRen.Core.DataImporter.Data;
using jalsaRen.Core.DataImporter.ImportItemResults;
using jalsaRen.Core.DataImporter.Interfaces;
using jalsaRen.Core.Data;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Interfaces.DataImport;

namespace jalsaRen.Core.DataImporter.ImportProcessors
{
	/// <summary>
	/// Copies data from a cell in Excel file to ImportItem field which directly
	/// contains a DateTime value.
	/// </summary>
	public class CopyDateTimeFieldsData : ImportProcessorBase<DateTime>
	{
		#region Constructors

		public CopyDateTimeFieldsData(IUserLicenseLocalItemStore itemStore, IImportFieldsProvider fieldsProvider) :
			base(itemStore, GetUnreserved(fieldsProvider.GetDateTimeFields()))
		{ }

		public CopyDateTimeFieldsData(IUserLicenseLocalItemStore itemStore, IImportFieldDefinition fieldsDefinition) :
			base(itemStore, fieldsDefinition)
		{ }
		#endregion

		#region Copy data methods

		protected override void ProcessField(ImportItemContainer itemContainer, ImportFieldDefinition dateTimeField, Action<ImportProcessFailedResultBase> onProcessOperationFailed)
		{
			string data = itemContainer.GetOriginalDataValue(dateTimeField);

			if (string.IsNullOrEmpty(data))
			{
				IImportItemProcessorResult trySetResult;
				if (!TrySetValue(itemContainer, dateTimeField, out trySetResult, null))
				{
					onProcessOperationFailed(trySetResult as ImportProcessFailedResultBase);
				}
			}
			else
			{
				DateTime result;
				if (TryParseValue(data, dateTimeField, out result))
				{
					IImportItemProcessorResult trySetResult;
					if (!TrySetValue(itemContainer, dateTimeField, out trySetResult, result))
					{
						onProcessOperationFailed(trySetResult as ImportProcessFailedResultBase);
					}
				}
				else
				{
					onProcessOperationFailed(CreateInvalidFormatResult(itemContainer, dateTimeField));
				}
			}
		}

		public override bool TryParseValue(string data, ImportFieldDefinition fieldDefinition, out DateTime formatedValue)
		{
			// Parsers are tried in order, and the first that accepts the text wins.
			// DateTime.TryParse uses the current culture's formats.
			if (DateTime.TryParse(data, out formatedValue))
			{
				return true;
			}

			DateTimeOffset dateTimeOffset;
			if (DateTimeOffset.TryParse(data, out dateTimeOffset))
			{
				// Reached only for text that DateTime.TryParse rejects. The DateTime property
				// keeps the clock time as written and drops the offset.
				formatedValue = dateTimeOffset.DateTime;
				return true;
			}

			double oleAutomationDate;
			// A plain number is read as an OLE Automation date, the serial form Excel stores dates
			// in. The integer part counts days and the fraction is the time of day, so 1.5 is noon
			// one day after the base date.
			if (double.TryParse(data, out oleAutomationDate))
			{
				formatedValue = DateTime.FromOADate(oleAutomationDate);
				return true;
			}

			return false;
		}

		#endregion
	}
}
