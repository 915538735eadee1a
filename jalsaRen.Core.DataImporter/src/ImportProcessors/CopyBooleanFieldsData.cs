/*
 * Converts the raw cell text of each boolean field into a bool and stores it on the import item.
 * ProcessField reads the text, TryParseValue converts it, and the inherited TrySetValue writes it.
 * Any failure, whether in conversion or in the setter, goes to the onProcessOperationFailed
 * callback instead of being thrown. An empty cell is written as null, not as false.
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
	/// Copies data from a cell in Excel file to a ImportItem field containing a bool.
	/// </summary>
	public class CopyBooleanFieldsData : ImportProcessorBase<bool>
	{
		/// <summary>
		/// Upper-case words matched after the input is upper-cased, so any casing is accepted:
		/// "wahr" becomes "WAHR" and yields true.
		/// </summary>
		private const string TRUE_CZ_LOCALIZATION = "PRAVDA";
		private const string TRUE_DE_LOCALIZATION = "WAHR";
		private const string TRUE_NO_LOCALIZATION = "SANN";
		private const string TRUE_RU_LOCALIZATION = "ИСТИНА";

		private const string FALSE_CZ_LOCALIZATION = "NEPRAVDA";
		private const string FALSE_DE_LOCALIZATION = "FALSCH";
		private const string FALSE_NO_LOCALIZATION = "USANN";
		private const string FALSE_RU_LOCALIZATION = "ЛОЖЬ";

		#region Constructors

		/// <summary>
		/// Takes the provider's boolean fields after passing them through GetUnreserved.
		/// </summary>
		public CopyBooleanFieldsData(IUserLicenseLocalItemStore itemStore, IImportFieldsProvider fieldsProvider) :
			base(itemStore, GetUnreserved(fieldsProvider.GetBooleanFields()))
		{ }

		protected CopyBooleanFieldsData(IUserLicenseLocalItemStore itemStore, IImportFieldDefinition importFieldDefinition) :
			base(itemStore, importFieldDefinition)
		{ }

		#endregion

		#region Copy data methods
		protected override void ProcessField(ImportItemContainer importItem, ImportFieldDefinition booleanField, Action<ImportProcessFailedResultBase> onProcessOperationFailed)
		{
			string data = importItem.GetOriginalDataValue(booleanField);

			// An empty cell clears the field by passing null, so it never reaches the parser.
			if (string.IsNullOrEmpty(data))
			{
				IImportItemProcessorResult trySetResult;
				if (!TrySetValue(importItem, booleanField, out trySetResult, null))
				{
					onProcessOperationFailed(trySetResult as ImportProcessFailedResultBase);
				}
			}
			else
			{
				bool value;
				if (TryParseValue(data, booleanField, out value))
				{
					IImportItemProcessorResult trySetResult;
					if (!TrySetValue(importItem, booleanField, out trySetResult, value))
					{
						onProcessOperationFailed(trySetResult as ImportProcessFailedResultBase);
					}
				}
				else
				{
					onProcessOperationFailed(CreateInvalidFormatResult(importItem, booleanField));
				}
			}
		}

		public override bool TryParseValue(string value, ImportFieldDefinition fieldDefinition, out bool formatedValue)
		{
            switch (value.ToUpper())
            {
				case TRUE_CZ_LOCALIZATION:
				case TRUE_DE_LOCALIZATION:
				case TRUE_NO_LOCALIZATION:
				case TRUE_RU_LOCALIZATION:
					formatedValue = true;
					return true;
                case FALSE_CZ_LOCALIZATION:
                case FALSE_DE_LOCALIZATION:
                case FALSE_NO_LOCALIZATION:
                case FALSE_RU_LOCALIZATION:
                    formatedValue = false;
                    return true;
            }

            // bool.TryParse accepts "True" or "false" in any case. If it fails, the 0/1 integer
            // form is tried. For example, "1" fails bool.TryParse and TryParseFromInteger gives
            // true, while "2" fails both and ProcessField reports an invalid format.
            return bool.TryParse(value, out formatedValue) || this.TryParseFromInteger(value, out formatedValue);
		}

		private bool TryParseFromInteger(string value, out bool result)
		{
			result = false;
			int intValue;

			if (!int.TryParse(value, out intValue))
				return false;

			// Only 0 and 1 are accepted; other integers such as -1 or 2 are a format error, not a
			// truthy value.
			if (intValue < 0 || intValue > 1)
			{
				return false;
			}

			result = intValue == 1;

			return true;
		}
		#endregion
	}
}
