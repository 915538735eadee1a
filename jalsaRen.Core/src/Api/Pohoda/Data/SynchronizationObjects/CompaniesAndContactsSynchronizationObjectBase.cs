/*
 * Maps Outlook contact and company items onto a Pohoda address-book import document and keeps the
 * pairing between the two folders consistent. CreateNewPohodaItemForImport builds a DataPack whose
 * AddressBook is an Update when the item carries a Server_PohodaId and a Create otherwise.
 * SetPohodaFieldValueInternal then fills that AddressBook one Pohoda column at a time, so it needs
 * the pack that CreateNewPohodaItemForImport built. GetOutlookItem checks every item that already
 * has a Pohoda ID against the item holding the same ID in the opposite folder. If their "COMPANY"
 * relation is missing or points elsewhere, it detaches a contact and re-imports the bound item.
 */
using System;
using jalsaRen.Core.Api.Pohoda.Data.OutlookItems;
using jalsaRen.Core.Api.Pohoda.Enumerations;
using jalsaRen.Core.Api.Pohoda.Helpers;
using jalsaRen.Core.Api.Pohoda.Interfaces;
using jalsaRen.Core.Api.Pohoda.Models;
using jalsaRen.Core.Api.Pohoda.Models.Extensions;
using jalsaRen.Core.Api.Pohoda.Services;
using jalsaRen.Core.Data;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;
using Reference = jalsaRen.Core.Api.Pohoda.Models.Types.Reference;

namespace jalsaRen.Core.Api.Pohoda.Data.SynchronizationObjects
{
	using RelationsManager = jalsaRen.Core.Data.RelationsManager;

	/// <summary>
	/// Shared by the contact and company synchronization objects, which pass in their own folder
	/// name and order through the constructor.
	/// </summary>
	public abstract class CompaniesAndContactsSynchronizationObjectBase : SynchronizationObjectBase
	{
		/// <summary>
		/// Built over the base class item store and used by CheckBoundItemRelation to read an
		/// item's "COMPANY" relation.
		/// </summary>
		protected readonly RelationsManager relationsManager;

		/// <summary>
		/// Returned through IgnoredPohodaSynchronizationFields. None of these names has a case in
		/// SetPohodaFieldValueInternal, so if one reached it, the default case would throw.
		/// </summary>
		private readonly string[] ignoredPohodaSynchronizationFields = { "RelCR", "RelPohl", "RelTpIo", "RelPkFP", "RelTpDPHFP", "RelTpKVDPHFP", "RelPkFV", "RelTpDPHFV", "RelTpKVDPHFV", "RefUcetFV", "RefOsoba" };

		internal CompaniesAndContactsSynchronizationObjectBase(SynchronizationObject synchronizationObject, string synchronizationFolderName, int synchronizationOrder, PohodaSynchronizationSettingsProviderBase settingsProvider, IPohodaDataProvider dataProvider)
			: base(synchronizationObject, synchronizationFolderName, synchronizationOrder, settingsProvider, dataProvider)
		{
			// itemStore comes from the base class, so it is already set once the base constructor
			// has run.
			relationsManager = new RelationsManager(itemStore);
		}

		protected override string[] IgnoredPohodaSynchronizationFields
		{
			get { return ignoredPohodaSynchronizationFields; }
		}

		protected override SynchronizationOulookItemBase GetOutlookItem(IItemIdentificator itemIdentificator)
		{
			var item = base.GetOutlookItem(itemIdentificator);

		    // Items not yet linked to Pohoda have no ID to compare and are returned without the
		    // bound-item check.
		    var pohodaId = item.GetInteger("Server_PohodaId");
            
            if (pohodaId == null)
            {
                return item;
            }

		    // This call may change the item before it is returned. For a contact it can clear
		    // Server_PohodaId and start an import of the bound company.
		    CheckBoundItemRelation(item, pohodaId.Value);
			return item;
		}

		protected override DataPack CreateNewPohodaItemForImport(OutlookItem outlookItem)
		{
			// Each call creates a pack tagged with a fresh GUID, keyed to the company
			// identification number from the settings.
			var dataPack = new DataPack(settingsProvider.CompanyIdentificationNumber)
			{
				DataPackItem = new DataPackItem(Guid.NewGuid().ToString())
			};

            //Contact updating
            var pohodaId = outlookItem.GetInteger("Server_PohodaId");

		    // An item with Server_PohodaId 42 produces an Update of record 42, and an item without
		    // the field produces a Create.
		    var addressBook = pohodaId != null
		        ? new AddressBook(ImportActionType.Update, pohodaId.Value)
		        : new AddressBook(ImportActionType.Create);

		    // The field cases below write into Identity.Address and Identity.ShipToAddress, so
		    // Identity has to exist before any field is set. The Pohoda ID passed here may be null
		    // for new records.
		    addressBook.AddressbookHeader.Identity = new Models.Types.Identity(settingsProvider.FillDeliveryAddressWhenIsSameAsMainAddress, dataProvider, pohodaId);
			// The account item is created up front so the "Ucet" and "KodBanky" cases can assign
			// to it directly.
			addressBook.AddressbookAccount = new AddressbookHeaderAccount { AccountItem = new AccountItem() };
			dataPack.DataPackItem.AddressBook = addressBook;
			return dataPack;
		}

		protected override CustomParametersObjectBase GetCustomParametersContainerObject(DataPack dataPack)
		{
			// Custom parameters for address-book records are attached to the header.
			return dataPack.DataPackItem.AddressBook.AddressbookHeader;
		}

		/// <summary>
		/// Works on the AddressBook created by CreateNewPohodaItemForImport. Read-only columns are
		/// reported through OnSetValueOnReadOnlyField, and any column name not listed throws.
		/// </summary>
		protected override void SetPohodaFieldValueInternal(DataPack dataPack, OutlookItem outlookItem, string fieldName, object value)
		{
			var addressBook = dataPack.DataPackItem.AddressBook;

			switch (fieldName)
			{
				case "ID":
					OnSetValueOnReadOnlyField(fieldName);
					break;
				case "Sel":
					OnSetValueOnReadOnlyField(fieldName);
					break;
				case "Cislo":
					addressBook.AddressbookHeader.Number = new Models.Types.NumberType { NumberRequested = GetValueAsString(value) };
					break;
				case "CompanyName":
					var companyName = GetValueAsNotNullString(value);
					// A required value: an empty or null company name is replaced with
					// DefaultTextForRequiredFields from the settings.
					addressBook.AddressbookHeader.Identity.Address.Company = !String.IsNullOrEmpty(companyName)
						? companyName
						: settingsProvider.DefaultTextForRequiredFields;
					break;
				case "Utvar":
					addressBook.AddressbookHeader.Identity.Address.Division = GetValueAsNotNullString(value);
					break;
				case "Jmeno":
					// The incoming value is ignored. The name is composed from the whole Outlook
					// item using the NameReplaceFormat setting.
					addressBook.AddressbookHeader.Identity.Address.Name = ContactNameFormatter.CreateFormattedName(outlookItem, settingsProvider.NameReplaceFormat);
					break;
				case "Ulice":
					addressBook.AddressbookHeader.Identity.Address.Street = GetValueAsNotNullString(value);
					break;
				case "PSC":
					addressBook.AddressbookHeader.Identity.Address.Zip = GetValueAsNotNullString(value);
					break;
				case "Obec":
					var city = GetValueAsString(value);
					// City is required as well, so an empty or null value falls back to
					// DefaultTextForRequiredFields.
					addressBook.AddressbookHeader.Identity.Address.City = !String.IsNullOrEmpty(city)? city : settingsProvider.DefaultTextForRequiredFields;
					break;
				case "RefZeme":
					// The country is resolved through the data provider rather than stored as the
					// raw value.
					addressBook.AddressbookHeader.Identity.Address.SetCountry(dataProvider, value);
					break;
				case "Okres":
					addressBook.AddressbookHeader.Region = GetValueAsNotNullString(value);
					break;
				case "ICO":
					addressBook.AddressbookHeader.Identity.Address.Ico = GetValueAsNotNullString(value);
					break;
				case "DIC":
					addressBook.AddressbookHeader.Identity.Address.Dic = GetValueAsNotNullString(value);
					break;
				case "ICDPH":
					addressBook.AddressbookHeader.Identity.Address.IcDph = GetValueAsNotNullString(value);
					break;
				case "Firma2":
					addressBook.AddressbookHeader.Identity.ShipToAddress.Company = GetValueAsNotNullString(value);
					break;
				case "Utvar2":
					addressBook.AddressbookHeader.Identity.ShipToAddress.Division = GetValueAsNotNullString(value);
					break;
				case "Jmeno2":
					addressBook.AddressbookHeader.Identity.ShipToAddress.Name = GetValueAsNotNullString(value);
					break;
				case "Ulice2":
					addressBook.AddressbookHeader.Identity.ShipToAddress.Street = GetValueAsNotNullString(value);
					break;
				case "PSC2":
					addressBook.AddressbookHeader.Identity.ShipToAddress.Zip = GetValueAsNotNullString(value);
					break;
				case "Obec2":
					addressBook.AddressbookHeader.Identity.ShipToAddress.City = GetValueAsNotNullString(value);
					break;
				case "RefZeme2":
					addressBook.AddressbookHeader.Identity.ShipToAddress.SetCountry(dataProvider, value);
					break;
				case "Tel2":
					addressBook.AddressbookHeader.Identity.ShipToAddress.Phone = GetValueAsNotNullString(value);
					break;
				case "Email2":
					addressBook.AddressbookHeader.Identity.ShipToAddress.Email = GetValueAsNotNullString(value);
					break;
				case "Ucet":
					addressBook.AddressbookAccount.AccountItem.AccountNumber = GetValueAsNotNullString(value);
					break;
				case "KodBanky":
					addressBook.AddressbookAccount.AccountItem.BankCode = GetValueAsNotNullString(value);
					break;
				case "Tel":
					addressBook.AddressbookHeader.Phone = GetValueAsNotNullString(value);
					break;
				case "Fax":
					addressBook.AddressbookHeader.Fax = GetValueAsNotNullString(value);
					break;
				case "GSM":
					addressBook.AddressbookHeader.Mobil = GetValueAsNotNullString(value);
					break;
				case "Email":
					addressBook.AddressbookHeader.Email = GetValueAsNotNullString(value);
					break;
				case "WWW":
					addressBook.AddressbookHeader.Web = GetValueAsNotNullString(value);
					break;
				case "Skype":
					addressBook.AddressbookHeader.Skype = GetValueAsNotNullString(value);
					break;
				case "ICQ":
					addressBook.AddressbookHeader.Icq = GetValueAsNotNullString(value);
					break;
				case "GPS":
					addressBook.AddressbookHeader.Gps = GetValueAsNotNullString(value);
					break;
				case "Splatno":
				case "ADSplat":
					// Both columns feed Maturity. A null from either one leaves the current value
					// alone, so it never clears a value the other column already set.
					if (value == null)
					{
						break;
					}
					addressBook.AddressbookHeader.Maturity = ConvertToNullableShort(value);
					break;
				case "ADToler":
					addressBook.AddressbookHeader.ToleranceMaturity = ConvertToNullableShort(value);
					break;
				case "ADKredit":
					addressBook.AddressbookHeader.Credit = ConvertToNullableDecimal(value);
					break;
				case "Skupina":
					// GetValueAsNotNullString is backed by an empty string, so Group is assigned a
					// non-null string here.
					addressBook.AddressbookHeader.Group = GetValueAsNotNullString(value) ?? string.Empty;
					break;
				case "Klic":
					addressBook.AddressbookHeader.Key = GetValueAsNotNullString(value);
					break;
				case "P1":
					// Direct casts: the value must be a boxed bool or null, and any other type
					// throws InvalidCastException. The same applies to P2 through P6.
					addressBook.AddressbookHeader.P1 = (bool?)value;
					break;
				case "P2":
					addressBook.AddressbookHeader.P2 = (bool?)value;
					break;
				case "P3":
					addressBook.AddressbookHeader.P3 = (bool?)value;
					break;
				case "P4":
					addressBook.AddressbookHeader.P4 = (bool?)value;
					break;
				case "P5":
					addressBook.AddressbookHeader.P5 = (bool?)value;
					break;
				case "P6":
					addressBook.AddressbookHeader.P6 = (bool?)value;
					break;
				case "Ost1":
					addressBook.AddressbookHeader.Other = GetValueAsNotNullString(value);
					break;
				case "Ost2":
					addressBook.AddressbookHeader.Other2 = GetValueAsNotNullString(value);
					break;
				case "Zprava":
					addressBook.AddressbookHeader.Message = GetValueAsNotNullString(value);
					break;
				case "Smlouva":
					addressBook.AddressbookHeader.Agreement = GetValueAsNotNullString(value);
					break;
				case "Funkce":
					addressBook.AddressbookHeader.Function = GetValueAsNotNullString(value);
					break;
				case "RodCisl":
					addressBook.AddressbookHeader.PersonalIdentificationNumber = GetValueAsNotNullString(value);
					break;
				case "Osloveni":
					addressBook.AddressbookHeader.Salutation = GetValueAsNotNullString(value);
					break;
				case "DatNar":
					// The value must be a DateTime or null for this cast to succeed.
					addressBook.AddressbookHeader.DateOfBirth = (DateTime?)value;
					break;
				case "CisloZAK":
					addressBook.AddressbookHeader.SetProject(dataProvider, value);
					break;
				case "Pozn":
					addressBook.AddressbookHeader.Note = GetValueAsNotNullString(value);
					break;
				case "Pozn2":
					addressBook.AddressbookHeader.NoteInternal = GetValueAsNotNullString(value);
					break;
				case "IoID":
					OnSetValueOnReadOnlyField(fieldName);
					break;
				case "sZeme.IDS":
					// Each of the three sZeme cases assigns Address.Country from a lookup on a
					// different code column ("IDS", "SText" or "Kod"). Whichever of them runs last
					// wins.
					addressBook.AddressbookHeader.Identity.Address.Country = dataProvider.GetPohodaCountry(GetValueAsString(value), "IDS");
					break;
				case "sZeme.SText":
					addressBook.AddressbookHeader.Identity.Address.Country = dataProvider.GetPohodaCountry(GetValueAsString(value), "SText");
					break;
				case "sZeme.Kod":
					addressBook.AddressbookHeader.Identity.Address.Country = dataProvider.GetPohodaCountry(GetValueAsString(value), "Kod");
					break;
				case "sZeme.KodVATEU":
				case "sZeme.KodOSN":
					OnSetValueOnReadOnlyField(fieldName);
					break;
				case "sZeme2.IDS":
					// Same lookups as above, applied to the delivery address country.
					addressBook.AddressbookHeader.Identity.ShipToAddress.Country = dataProvider.GetPohodaCountry(GetValueAsString(value), "IDS");
					break;
				case "sZeme2.SText":
					addressBook.AddressbookHeader.Identity.ShipToAddress.Country = dataProvider.GetPohodaCountry(GetValueAsString(value), "SText");
					break;
				case "sZeme2.Kod":
					addressBook.AddressbookHeader.Identity.ShipToAddress.Country = dataProvider.GetPohodaCountry(GetValueAsString(value), "Kod");
					break;
				case "sZeme2.KodVATEU":
				case "sZeme2.KodOSN":
					OnSetValueOnReadOnlyField(fieldName);
					break;
				// "FormaUhrady" is treated as an IDS code. "RelForUh" further down also sets
				// PaymentType, so whichever of these runs last decides the value.
				case "FormaUhrady":
				case "sFormUh.IDS":
					addressBook.AddressbookHeader.PaymentType = dataProvider.GetPohodaPaymentType(GetValueAsString(value), "IDS");
					break;
				case "sFormUh.SText":
					addressBook.AddressbookHeader.PaymentType = dataProvider.GetPohodaPaymentType(GetValueAsString(value), "SText");
					break;
				case "sFormUh.Hodnota":
					OnSetValueOnReadOnlyField(fieldName);
					break;
				case "sStr.IDS":
					addressBook.AddressbookHeader.Centre = dataProvider.GetPohodaCentre(GetValueAsString(value), "IDS");
					break;
				case "sStr.SText":
					addressBook.AddressbookHeader.Centre = dataProvider.GetPohodaCentre(GetValueAsString(value), "SText");
					break;
				case "sCIN.IDS":
					addressBook.AddressbookHeader.Activity = dataProvider.GetPohodaActivity(GetValueAsString(value), "IDS");
					break;
				case "sCIN.SText":
					addressBook.AddressbookHeader.Activity = dataProvider.GetPohodaActivity(GetValueAsString(value), "SText");
					break;
				case "CenyIDS":
					// "CenyIDS" stores the code as given. The SkCeny cases look up the price list
					// and store its Code, or null when the lookup returns nothing.
					addressBook.AddressbookHeader.SalePrice = GetValueAsNotNullString(value);
					break;
				case "SkCeny.ID":
					addressBook.AddressbookHeader.SalePrice = dataProvider.GetPohodaSalePrice(GetValueAsString(value), "ID")?.Code;
					break;
				case "SkCeny.SText":
					addressBook.AddressbookHeader.SalePrice = dataProvider.GetPohodaSalePrice(GetValueAsString(value), "SText")?.Code;
					break;
				case "RelForUh":
					addressBook.AddressbookHeader.PaymentType = new Models.Types.PaymentType { Id = GetValueAsString(value) };
					break;
				case "RefAD":
					OnSetValueOnReadOnlyField(fieldName);
					break;
				case "RefStr":
					// Centre and Activity can also be set by a bare ID reference, which overrides
					// an earlier sStr or sCIN lookup.
					addressBook.AddressbookHeader.Centre = new Reference { Id = GetValueAsString(value) };
					break;
				case "RefCin":
					addressBook.AddressbookHeader.Activity = new Reference { Id = GetValueAsString(value) };
					break;
				case "UsrOrder":
				case "Labels":
				case "DataBox":
				case "KcObrat":
				case "KcObrat2":
				case "mPohoda":
					OnSetValueOnReadOnlyField(fieldName);
					break;
				case "Oznacil":
				case "Ucetni":
                case ITEM_CREATED_POHODA_ITEM_FIELD_NAME:
                case LAST_CHANGE_POHODA_ITEM_FIELD_NAME:
                case "NullCheck_Cislo":
					OnSetValueOnReadOnlyField(fieldName);
					break;
				case "Creator":
					OnSetValueOnReadOnlyField(fieldName);
					break;
				// Accepted without effect; the main address company is written by the
				// "CompanyName" case.
				case "Firma":
					break;
				default:
					throw new InvalidOperationException($"'{fieldName}' is unknown Pohoda field");
			}
		}

		/// <summary>
		/// Pairs Contacts with Companies in both directions; any other folder throws. The check
		/// stops when the opposite folder's synchronization is inactive or holds no item with the
		/// same Pohoda ID. It also stops when the item's "COMPANY" relation already points at that
		/// item.
		/// </summary>
		private void CheckBoundItemRelation(OutlookItem outlookItem, int pohodaId)
		{
			string boundFolderName;

			switch (outlookItem.FolderName)
			{
				case "Contacts":
					boundFolderName = "Companies";
					break;
				case "Companies":
					boundFolderName = "Contacts";
					break;
				default:
					throw new InvalidOperationException($"'{outlookItem.FolderName}' is unsupported folder name");
			}

			// The setting value is cast straight to bool, so it must be stored as a bool.
			if (!(bool)settingsProvider.GetSynchronizationObjectGlobalSettingValue(boundFolderName, SynchronizationObjectGlobalSettingNames.Active, true))
			{
				return;
			}
			
			var boundItemIdentificator = SynchronizationHelper.GetItemIdentificatorByPohodaId(itemStore, boundFolderName, pohodaId);
			
			if(boundItemIdentificator == null)
			    return;
			    
			// An item with no "COMPANY" relation yields null here, which does not equal the bound
			// item's GUID, so it goes on to the removal handling.
			var relatedBoundfItemGuid = relationsManager.GetSingleRelatedItem(outlookItem.ItemGuid, "COMPANY")?.ItemGuid;

			if (relatedBoundfItemGuid == boundItemIdentificator.ItemGuid)
			{
				return;
			}

			OnBoundItemRelationBeingRemoved(outlookItem, boundItemIdentificator);
		}

		/// <summary>
		/// Only a contact is detached: its Pohoda system fields are reset and its Server_PohodaId
		/// cleared, while a company keeps its ID. In both cases the bound item is then imported
		/// again through its own synchronization object.
		/// </summary>
		private void OnBoundItemRelationBeingRemoved(OutlookItem outlookItem, ItemIdentificator boundItemIdentificator)
		{
			if (outlookItem.FolderName == "Contacts")
			{
				SynchronizationHelper.ResetPohodaSystemFieldsOnItem(settingsProvider, outlookItem);
				outlookItem["Server_PohodaId"] = null;
			}

			var boundedItemSynchronizationObject = GetBoundedItemSynchronizationObject(boundItemIdentificator.FolderName);
            // Initialize runs before ImportToPohoda on the freshly created object.
            boundedItemSynchronizationObject.Initialize();
            boundedItemSynchronizationObject.ImportToPohoda(boundItemIdentificator);
		}

		private SynchronizationObjectBase GetBoundedItemSynchronizationObject(string folderName)
		{
			// Returns a new instance on every call, built from the same settings and data
			// providers.
			switch (folderName)
			{
				case "Contacts":
					return new ContactsSynchronizationObject(settingsProvider, dataProvider);
				case "Companies":
					return new CompaniesSynchronizationObject(settingsProvider, dataProvider);
				default:
					throw new InvalidOperationException($"'{folderName}' is unsupported folder name");
			}
		}
	}
}
