using jalsaRen.Core.DataImporter.Data;
using jalsaRen.Core.DataImporter.ImportItemResults;
using jalsaRen.Core.DataImporter.Interfaces;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core.DataImporter.ImportProcessors
{
	/// <summary>
	/// Gets or creates relation to additional contact into table "Contact" specified in additional
	/// columns "Contact" and "Contact biografical ID" and optionally creates modifications for
	/// create if related to additional contact not found.
	/// For every non-empty additional column "Contact" related relation to additional
	/// contact handled separately per column.
	/// </summary>
	internal class ContactPersonFieldProcessor : CreateRelationsProcessor
	{
		public ContactPersonFieldProcessor(
			IUserLicenseLocalItemStore itemStore,
			IContactPersonFieldsProvider fieldsProvider)
			: base(itemStore, fieldsProvider.GetContactPersonField())
		{
		}

		/// <summary>
		/// An unmatched contact is not an error: the imported text is kept in ContactPerson and the
		/// item still succeeds.
		/// </summary>
		protected override IImportItemProcessorResult OnRelatedItemNotFound(
			ImportItemContainer itemContainer,
			ImportFieldDefinition relationField)
		{
			var contactPerson = itemContainer.GetOriginalDataValue(relationField);
			itemContainer.Item.SetString("ContactPerson", contactPerson);
			return new ImportItemSuccessfulResult(itemContainer);
		}

		protected override string GetRelatedTable(ImportFieldDefinition fieldDefinition)
		{
			return "Contacts";
		}

		protected override string GetRelationType(string folderName, ImportFieldDefinition fieldDefinition)
		{
			// Relations made here are always of type CONTACTPERSON, which keeps them apart from
			// the CONTACT relations made by ContactFieldProcessor.
			return "CONTACTPERSON";
		}
	}
}
