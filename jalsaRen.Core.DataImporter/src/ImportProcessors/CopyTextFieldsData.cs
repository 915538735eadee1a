/*
 * Copies the raw cell text of each text field onto the import item unchanged, after one check. For
 * additional fields, the text must match the edit-mask regex of the matching additional field
 * item, found by the item's folder name and the field's internal name. Empty text writes null, a
 * mask mismatch is reported as an invalid format with the edit-mask reason, and setter failures go
 * to the callback.
 */
using System;
using System.Text.RegularExpressions;

using jalsaRen.Core.DataImporter.Data;
using jalsaRen.Core.DataImporter.ImportItemResults;
using jalsaRen.Core.DataImporter.Interfaces;
using jalsaRen.Core.Data;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Interfaces.DataImport;

namespace jalsaRen.Core.DataImporter.ImportProcessors
{
	/// <summary>
	/// Copies data from a cell in Excel file to a ImportItem field
	/// containing a string.
	/// </summary>
	public class CopyTextFieldsData : ImportProcessorBase<string>
	{
		/// <summary>
		/// Chains to the array constructor with the provider's text fields filtered by
		/// GetUnreserved.
		/// </summary>
		public CopyTextFieldsData(IUserLicenseLocalItemStore itemStore, IImportFieldsProvider fieldsProvider)
			: this(itemStore, GetUnreserved(fieldsProvider.GetTextFields()))
		{ }

		public CopyTextFieldsData(IUserLicenseLocalItemStore itemStore, IImportFieldDefinition[] importFieldDefinitions)
			: base(itemStore, importFieldDefinitions)
		{ }

		public CopyTextFieldsData(IUserLicenseLocalItemStore itemStore, IImportFieldDefinition importFieldDefinition)
			: base(itemStore, importFieldDefinition)
		{ }

		protected override void ProcessField(ImportItemContainer itemContainer, ImportFieldDefinition textField, Action<ImportProcessFailedResultBase> onProcessOperationFailed)
		{
			string data = itemContainer.GetOriginalDataValue(textField);
			if (string.IsNullOrEmpty(data))
			{
				IImportItemProcessorResult trySetResult;
				if (!TrySetValue(itemContainer, textField, out trySetResult, null))
				{
					onProcessOperationFailed(trySetResult as ImportProcessFailedResultBase);
				}
			}
			else
			{
				IImportItemProcessorResult trySetResult;

				// The mask is checked before anything is written, so a mismatch leaves the field
				// as it was.
				if (!this.CheckEditMask(itemContainer, textField))
				{
					onProcessOperationFailed(CreateInvalidFormatResult(itemContainer, textField, GetResourceString("Reasons_EditMaskMatchFailed")));
					return;
				}

				if (!TrySetValue(itemContainer, textField, out trySetResult, data))
				{
					onProcessOperationFailed(trySetResult as ImportProcessFailedResultBase);
				}
			}
		}
		/// <summary>
		/// Tries to set a value.
		/// </summary>
		/// <param name="value">Data value to parse in string format.</param>
		/// <param name="fieldDefinition">Definition for the field.</param>
		/// <param name="formatedValue">Value of a field after parying.</param>
		/// <returns>True if parsing was successful else false.</returns>
		public override bool TryParseValue(string value, ImportFieldDefinition fieldDefinition, out string formatedValue)
		{
			// Any text is valid here; text format rules live in CheckEditMask, which ProcessField
			// runs separately.
			formatedValue = value;
			return true;
		}

		private bool CheckEditMask(ImportItemContainer itemContainer, ImportFieldDefinition fieldDefinition)
		{
			// Only additional fields carry an edit mask; other fields pass straight through.
			if (!fieldDefinition.IsAdditionalField)
				return true;

			string value = itemContainer.GetOriginalDataValue(fieldDefinition);

			if (string.IsNullOrEmpty(value))
				return true;

			string folderName = itemContainer.Item.FolderName;
			string propertyName = fieldDefinition.InternalName;

			var additionalFieldsManager = new AdditionalFieldsManager(itemStore);
			var additionalFieldItem = additionalFieldsManager.GetAdditionalFieldItem(folderName, propertyName);

			// A missing additional field item or an empty mask means no constraint, so the value
			// passes.
			if (additionalFieldItem == null)
				return true;


			string editMask = additionalFieldItem.GetEditMask();

			if (string.IsNullOrEmpty(editMask))
				return true;

			// IsMatch is unanchored, so the mask must use ^ and $ to constrain the whole value.
			// For example, the mask "\d+" accepts "a1".
			var regEx = new Regex(editMask);
			return regEx.IsMatch(value);
		}
	}
}
