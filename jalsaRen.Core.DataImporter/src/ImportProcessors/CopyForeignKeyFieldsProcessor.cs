using System;

using jalsaRen.Core.DataImporter.Data;
using jalsaRen.Core.DataImporter.ImportItemResults;
using jalsaRen.Core.DataImporter.Interfaces;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Data;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Interfaces.DataImport;

namespace jalsaRen.Core.DataImporter.ImportProcessors
{
	/// <summary>
	/// Sets entered Guids to fields that copy data directly.
	/// </summary>
	public class CopyForeignKeyFieldsProcessor : ImportProcessorBase<Guid?>
	{
		#region Constructors.

		public CopyForeignKeyFieldsProcessor(IUserLicenseLocalItemStore itemStore,
			IImportFieldsProvider fieldsProvider)
			: base(itemStore, GetUnreserved(fieldsProvider.GetForeignKeyFields()))
		{
		}

		#endregion

		#region Relation processor methods.

		/// <summary>
		/// Sets entered Guids to fields that copy data directly.
		/// </summary>
		/// <param name="itemContainer">Representation of data containing object for saving data from Excel.</param>
		/// <param name="fieldDefinition">Field from ImportItem which contains Guids.</param>
		protected override void ProcessField(ImportItemContainer itemContainer,
			ImportFieldDefinition fieldDefinition,
			Action<ImportProcessFailedResultBase> onProcessOperationFailed)
		{
			// An empty cell still goes through TrySetValue with null, so clearing the field
			// follows the same permission and validation path as a real value.
			string value = itemContainer.GetOriginalDataValue(fieldDefinition);

			if (string.IsNullOrEmpty(value))
			{
				IImportItemProcessorResult trySetResult;
				if (!TrySetValue(itemContainer, fieldDefinition, out trySetResult, null))
				{
					onProcessOperationFailed(trySetResult as ImportProcessFailedResultBase);
				}
			}
			else
			{
				var foreignTable = fieldDefinition.ForeignKeyTable;
				// The cell text is matched against FileAs of the foreign table; the escape keeps
				// quotes in the text from ending the N'...' literal.
				string searchQuery = $"FileAs = N'{Utility.EscapeStringForSQLQuery(value)}'";
				
				var searchResult = itemStore.SearchItemsIdentifiers(searchQuery, foreignTable);

				if (searchResult.IsEmpty())
				{
					// No match in the foreign table is reported per field and nothing is written
					// to it.
					onProcessOperationFailed(new ValueNotFoundInTheModuleResult(itemContainer, fieldDefinition, value, foreignTable));
					return;
				}

				IImportItemProcessorResult trySetResult;
				// When several records share the same FileAs, the first identifier returned is
				// used without reporting ambiguity.
				if (!TrySetValue(itemContainer, fieldDefinition, out trySetResult, searchResult[0].ItemGuid))
				{
					onProcessOperationFailed(trySetResult as ImportProcessFailedResultBase);
				}
			}
		}

		/// <summary>
		/// Try to set a value for field.
		/// </summary>
		/// <param name="value">String value which contain guid.</param>
		/// <param name="fieldDefinition">Definition for field.</param>
		/// <param name="formatedValue">Guid requested from string.</param>
		/// <returns>True if success else false.</returns>
		public override bool TryParseValue(string value, ImportFieldDefinition fieldDefinition, out Guid? formatedValue)
		{
			// Empty input parses to null and succeeds, so an empty cell means "no reference"
			// rather than a format error.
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

		#endregion
	}
}
