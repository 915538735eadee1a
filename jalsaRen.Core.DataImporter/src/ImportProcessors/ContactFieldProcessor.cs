using jalsaRen.Core.DataImporter.Data;
using jalsaRen.Core.DataImporter.ImportServices;
using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core.DataImporter.ImportProcessors
{
	/// <summary>
	/// Gets or creates relation to additional contact into table "Contact" specified in
	/// additional columns "Contact" and "Contact biografical ID" and optionally creates
	/// modifications for create if related to additional contact not found.
	/// For every non-empty additional column "Contact" related relation to additional contact handled separately per column.
	/// </summary>
	internal class ContactFieldProcessor : CreateRelationsProcessor
	{
		public ContactFieldProcessor(IUserLicenseLocalItemStore itemStore, JournalFieldsProvider journalFieldsProvider)
			: base(itemStore, journalFieldsProvider.GetContactPersonField())
		{
		}

		/// <summary>
		/// Related items for this column are always looked up in Contacts.
		/// </summary>
		protected override string GetRelatedTable(ImportFieldDefinition fieldDefinition)
		{
			return "Contacts";
		}

		/// <summary>
		/// Relations made here are always of type CONTACT, whatever the folder or field.
		/// </summary>
		protected override string GetRelationType(string folderName, ImportFieldDefinition fieldDefinition)
		{
			return "CONTACT";
		}
	}
}
