/*
 * Handles a contact row whose company column names no existing company. When the container asks
 * for companies to be created during a contact import, it checks create rights on Companies and
 * builds a new company item named after the column value. It copies the contact's business address
 * and web page onto that company, queues it for creation and links the contact to it with a
 * COMPANY relation. Otherwise it only stores the name as text in the contact's Company field.
 */
using jalsaRen.Core.Data;
using jalsaRen.Core.Data.Helpers;
using jalsaRen.Core.Data.Permissions;
using jalsaRen.Core.DataImporter.Data;
using jalsaRen.Core.DataImporter.Exceptions;
using jalsaRen.Core.DataImporter.Helpers;
using jalsaRen.Core.DataImporter.ImportItemResults;
using jalsaRen.Core.DataImporter.ImportServices;
using jalsaRen.Core.DataImporter.Interfaces;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Helpers;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Interfaces.DataImport;
using ModulePermission = jalsaRen.Core.Data.Permissions.ModulePermission;

namespace jalsaRen.Core.DataImporter.ImportProcessors
{
	internal class CompanyFieldProcessor : CreateRelationsToCompaniesProcessor
	{
		public CompanyFieldProcessor(IUserLicenseLocalItemStore itemStore, ContactFieldsProvider contactFieldsProvider)
			: base(itemStore, contactFieldsProvider.GetCompanyColumn())
		{
		}

		/// <summary>
		/// Both branches end in a successful result, so a company that is not found never fails the
		/// row, unless the permission check throws.
		/// </summary>
		protected override IImportItemProcessorResult OnRelatedItemNotFound(ImportItemContainer itemContainer, ImportFieldDefinition relationField)
		{
			var companyName = itemContainer.GetOriginalDataValue(relationField);

			if (itemContainer.CreateCompanyWhileImportingContacts)
			{
				if (!PermissionsManager.Create(itemStore).CanCreateItemsInModule("Companies"))
				{
					throw new InsufficientPermissionsException("Companies", ModulePermission.mpCreate);
				}

				var createCompanyItem = new OutlookItem("Companies") { OwnerGuid = itemStore.UserGuid };
				createCompanyItem.SetString("FileAs", companyName);
				createCompanyItem.SetString("CompanyName", companyName);


				// The company's address field names are this prefix plus a suffix such as Street,
				// while the values are always read from the contact's fixed BusinessAddress
				// fields.
				var addressPrefix = CopyAddressHelperBase.GetSourceAddressPrefix(itemStore, createCompanyItem.FolderName);
				SetInformationOnCompanyItem(createCompanyItem, itemContainer, addressPrefix + "Street", "BusinessAddressStreet");
				SetInformationOnCompanyItem(createCompanyItem, itemContainer, addressPrefix + "City", "BusinessAddressCity");
				SetInformationOnCompanyItem(createCompanyItem, itemContainer, addressPrefix + "State", "BusinessAddressState");
				SetInformationOnCompanyItem(createCompanyItem, itemContainer, addressPrefix + "PostalCode", "BusinessAddressPostalCode");
				SetInformationOnCompanyItem(createCompanyItem, itemContainer, addressPrefix + "CountryEn", "BusinessAddressCountryEn");
				SetInformationOnCompanyItem(createCompanyItem, itemContainer, addressPrefix + "POBox", "BusinessAddressPOBox");
				SetInformationOnCompanyItem(createCompanyItem, itemContainer, "WebPage", "WebPage");

				itemContainer.AddItemToCreate(createCompanyItem);

				// The relation uses the ItemGuid of the company just queued, so the contact points
				// at the company being created.
				var createdRelation = CreateUniqueRelation(itemContainer.Item, createCompanyItem.ItemGuid, createCompanyItem.FolderName, itemStore.UserGuid, "COMPANY");
				itemContainer.AddRelation(createdRelation);
			}
			else
			{
				itemContainer.Item.SetString("Company", companyName);
			}

			return new ImportItemSuccessfulResult(itemContainer);
		}
		private void SetInformationOnCompanyItem(OutlookItem companyItem, ImportItemContainer itemContainer, string targetFieldName, string sourceFieldName)
		{
			var importedItem = itemContainer.Item;
			// Absent or null source fields are skipped, so the company field is left unset; a
			// present value is written with the source field's type.
			if (!importedItem.ContainsField(sourceFieldName))
			{
				return;
			}

			var value = importedItem[sourceFieldName];
			if (value == null)
			{
				return;
			}

			companyItem.SetFieldValue(targetFieldName, importedItem.GetField(sourceFieldName).Type, value);
		}
	}
}
