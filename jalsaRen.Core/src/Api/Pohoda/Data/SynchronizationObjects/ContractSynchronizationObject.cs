/*
 * Exports Outlook project and lead items to Pohoda as contracts; importing from Pohoda is turned
 * off. Items from both "Projects" and "Leads" run under one object whose folder name is "Common".
 * Filter expressions written against [Common] columns are rewritten to the item's real folder, and
 * references to the other folder's columns become NULL. An item is skipped when Pohoda already
 * holds a contract with its number. Otherwise CreateNewPohodaItemForImport builds a Contract pack
 * that SetPohodaFieldValueInternal fills, taking the partner from an explicit RefAD ID or from the
 * item's related contact and company.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using jalsaRen.Core.Api.Pohoda.Constants;
using jalsaRen.Core.Api.Pohoda.Data.OutlookItems;
using jalsaRen.Core.Api.Pohoda.Enumerations;
using jalsaRen.Core.Api.Pohoda.Helpers;
using jalsaRen.Core.Api.Pohoda.Interfaces;
using jalsaRen.Core.Api.Pohoda.Models;
using jalsaRen.Core.Api.Pohoda.Models.Extensions;
using jalsaRen.Core.Data;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core.Api.Pohoda.Data.SynchronizationObjects
{
	using RelationsManager = jalsaRen.Core.Data.RelationsManager;

	public class ContractSynchronizationObject : SynchronizationObjectBase
	{
		/// <summary>
		/// The folders whose items this object accepts, checked by CanPerformImportToPohodaOnItem
		/// and CheckItemFolderName.
		/// </summary>
		public static string[] SynchronizedFolderNames = { "Projects", "Leads" };
		/// <summary>
		/// Passed to the base class as the synchronization folder name. Its value matches
		/// COMMON_FIELDS_PREFIX, the table prefix rewritten in filter expressions.
		/// </summary>
		public const string CONTRACT_FOLDER_NAME = "Common";
		public const string COMMON_FIELDS_PREFIX = "Common";

		private readonly RelationsManager relationsManager;

		private readonly string[] ignoredPohodaSynchronizationFields = { "RelCR", "RefPzdJ", "RefOsoba", "RefStav" };

		public ContractSynchronizationObject(PohodaSynchronizationSettingsProviderBase settingsProvider, IPohodaDataProvider dataProvider)
			: base(SynchronizationObject.Contracts, CONTRACT_FOLDER_NAME, 17, settingsProvider, dataProvider)
		{
			relationsManager = new RelationsManager(itemStore);
		}

		public override string Name
		{
			// Reported as "Projects" even though the folder name given to the base class is
			// "Common".
			get { return "Projects"; }
		}

		public override bool CanImportFromPohoda
		{
			get { return false; }
		}

		protected override string[] IgnoredPohodaSynchronizationFields
		{
			get { return ignoredPohodaSynchronizationFields; }
		}

		public override void GetAdditionalSynchronizationFields(out Dictionary<string, ISynchronizationField> additionalSynchronizationFields, out string[] ignoredFields)
		{
			// Leads use the additional field definitions of "Projects" as well.
			SynchronizationOutlookItemsFactory.GetAdditionalSynchronizationFields("Projects", out additionalSynchronizationFields, out ignoredFields);
		}

		public override DataTable PreviewDataForImportToPohoda(string sqlFilterString)
		{
			// The preview rewrites the filter for "Projects" and searches only that folder, so
			// leads never appear in it.
			sqlFilterString = ReplaceCommonTablePrefixWithFolderName(sqlFilterString, "Projects");
			return ((IItemStore)settingsProvider.ItemStore).SearchItemsIntoDataSet(sqlFilterString, "Projects", null, null, null).GetDataTable();
		}

		internal override bool CanPerformImportToPohodaOnItem(IItemIdentificator itemIdentificator)
		{
			if (!CanImportToPohoda || !IsImportToPohodaActive)
			{
				return false;
			}

			// Only items from "Projects" or "Leads" pass, and only while export is both possible
			// and active.
			return SynchronizedFolderNames.Contains(itemIdentificator.FolderName);
		}

		protected override bool CheckSynchronizationFilterCriterias(IItemIdentificator itemIdentificator, string filter)
		{
			// The stored filter names [Common] columns, so it is rewritten for this item's folder
			// before the base class evaluates it.
			filter = ReplaceCommonTablePrefixWithFolderName(filter, itemIdentificator.FolderName);
			return base.CheckSynchronizationFilterCriterias(itemIdentificator, filter);
		}

		protected override string TranslateFilterExpression(string filterExpression, IItemIdentificator importingItemIdentificator = null)
		{
			// Without an importing item, the expression is translated as if for "Projects".
			var folderName = importingItemIdentificator?.FolderName ?? "Projects";

			filterExpression = ReplaceCommonTablePrefixWithFolderName(filterExpression, folderName);
			// Once the right columns are in place, every table prefix is stripped so the base
			// translation sees bare column names.
			filterExpression = filterExpression.Replace($"[{COMMON_FIELDS_PREFIX}].", null).Replace("[Projects].", null).Replace("[Leads].", null);

			return base.TranslateFilterExpression(filterExpression, importingItemIdentificator);
		}

		protected override bool CheckItemFolderName(IItemIdentificator itemIdentificator)
		{
			if (SynchronizedFolderNames.Contains(itemIdentificator.FolderName))
			{
				return true;
			}

			return base.CheckItemFolderName(itemIdentificator);
		}

		protected override bool IsItemValidForImport(OutlookItem item)
		{
		    // The contract number is read from whichever field the item's folder maps to the
		    // CisloZak column.
		    var number = item.GetString(ProjectsOutlookItem.GetCisloZakMappedField(itemStore, item.FolderName));
		    var exist = dataProvider.CheckPohodaItemExistence(SynchronizationObject.Contracts, number, "Cislo");

            // An existing contract with the same "Cislo" makes the item invalid, so the export
            // never creates a second contract with that number.
            if (exist)
		    {
                return false;
		    }
            
            return true;
		}

		protected override DataPack CreateNewPohodaItemForImport(OutlookItem outlookItem)
		{
			var dataPack = new DataPack(settingsProvider.CompanyIdentificationNumber);
			var id = Guid.NewGuid();

			// Each pack gets a fresh GUID. The contract is built with the delivery-address
			// setting, which prepares the PartnerIdentity that the field cases fill.
			dataPack.DataPackItem = new DataPackItem(id.ToString())
			{
				Contract = new Contract(settingsProvider.FillDeliveryAddressWhenIsSameAsMainAddress)
			};
			
			return dataPack;
		}

		protected override CustomParametersObjectBase GetCustomParametersContainerObject(DataPack dataPack)
		{
			// Custom parameters for contracts are attached to ContractDesc.
			return dataPack.DataPackItem.Contract.ContractDesc;
		}

		/// <summary>
		/// Works on the Contract created by CreateNewPohodaItemForImport. Read-only columns are
		/// reported, bookkeeping columns further down are silently skipped, and any unlisted name
		/// throws.
		/// </summary>
		protected override void SetPohodaFieldValueInternal(DataPack dataPack, OutlookItem outlookItem, string fieldName, object value)
		{
			var contract = dataPack.DataPackItem.Contract;

			switch (fieldName)
			{
				case "ID":
					OnSetValueOnReadOnlyField(fieldName);
					break;
				case "Sel":
				case "Labels":
					OnSetValueOnReadOnlyField(fieldName);
					break;
				case "RefAD":
					// An empty RefAD does not clear the partner. SetCustomer then falls back to
					// the item's related contact and company.
					SetCustomer(contract, outlookItem, GetValueAsString(value));
					break;
				case "RefADdod":
					OnSetValueOnReadOnlyField(fieldName);
					break;
				case "Cislo":
					contract.ContractDesc.Number = new Models.Types.NumberType { NumberRequested = Convert.ToString(value) };
					break;
				case "SText":
					contract.ContractDesc.Text = GetValueAsNotNullString(value);
					break;
				case "PlZahaj":
					// Date columns must arrive as a DateTime or null for the cast to succeed.
					contract.ContractDesc.DatePlanStart = (DateTime?)value;
					break;
				case "PlPredani":
					contract.ContractDesc.DatePlanDelivery = (DateTime?)value;
					break;
				case "Zahajeni":
					contract.ContractDesc.DateStart = (DateTime?)value;
					break;
				case "Predani":
					contract.ContractDesc.DateDelivery = (DateTime?)value;
					break;
				case "Zaruka":
					contract.ContractDesc.DateWarranty = (DateTime?)value;
					break;
				case "Firma":
					contract.ContractDesc.PartnerIdentity.Address.Company = GetValueAsNotNullString(value);
					break;
				case "Utvar":
					contract.ContractDesc.PartnerIdentity.Address.Division = GetValueAsNotNullString(value);
					break;
				case "Jmeno":
					contract.ContractDesc.PartnerIdentity.Address.Name = GetValueAsNotNullString(value);
					break;
				case "Ulice":
					contract.ContractDesc.PartnerIdentity.Address.Street = GetValueAsNotNullString(value);
					break;
				case "PSC":
					contract.ContractDesc.PartnerIdentity.Address.Zip = GetValueAsNotNullString(value);
					break;
				case "Obec":
					contract.ContractDesc.PartnerIdentity.Address.City = GetValueAsNotNullString(value);
					break;
				case "RefZeme":
					contract.ContractDesc.PartnerIdentity.Address.SetCountry(dataProvider, value);
					break;
				case "Email":
					contract.ContractDesc.PartnerIdentity.Address.Email = GetValueAsNotNullString(value);
					break;
				case "Tel":
					contract.ContractDesc.PartnerIdentity.Address.Phone = GetValueAsNotNullString(value);
					break;
				case "ICO":
					contract.ContractDesc.PartnerIdentity.Address.Ico = GetValueAsNotNullString(value);
					break;
				case "DIC":
					contract.ContractDesc.PartnerIdentity.Address.Dic = GetValueAsNotNullString(value);
					break;
				case "ICDPH":
					contract.ContractDesc.PartnerIdentity.Address.IcDph = GetValueAsNotNullString(value);
					break;
				case "Firma2":
					contract.ContractDesc.PartnerIdentity.ShipToAddress.Company = GetValueAsNotNullString(value);
					break;
				case "Utvar2":
					contract.ContractDesc.PartnerIdentity.ShipToAddress.Division = GetValueAsNotNullString(value);
					break;
				case "Jmeno2":
					contract.ContractDesc.PartnerIdentity.ShipToAddress.Name = GetValueAsNotNullString(value);
					break;
				case "Ulice2":
					contract.ContractDesc.PartnerIdentity.ShipToAddress.Street = GetValueAsNotNullString(value);
					break;
				case "PSC2":
					contract.ContractDesc.PartnerIdentity.ShipToAddress.Zip = GetValueAsNotNullString(value);
					break;
				case "Obec2":
					contract.ContractDesc.PartnerIdentity.ShipToAddress.City = GetValueAsNotNullString(value);
					break;
				case "RefZeme2":
					contract.ContractDesc.PartnerIdentity.ShipToAddress.SetCountry(dataProvider, value);
					break;
				case "Tel2":
					contract.ContractDesc.PartnerIdentity.ShipToAddress.Phone = GetValueAsNotNullString(value);
					break;
				case "Email2":
					contract.ContractDesc.PartnerIdentity.ShipToAddress.Email = GetValueAsNotNullString(value);
					break;
				case "Ost1":
					contract.ContractDesc.Ost1 = GetValueAsNotNullString(value);
					break;
				case "Ost2":
					contract.ContractDesc.Ost2 = GetValueAsNotNullString(value);
					break;
				case "Pozn":
					contract.ContractDesc.Note = GetValueAsNotNullString(value);
					break;
				case "Oznacil":
				case "Ucetni":
				case "Creator":
                case ITEM_CREATED_POHODA_ITEM_FIELD_NAME:
                case LAST_CHANGE_POHODA_ITEM_FIELD_NAME:
				case "NullCheck_Cislo":
					// Unlike the address-book mapping, these columns are accepted silently here
					// and not reported as read-only.
					break;
				default:
					throw new InvalidOperationException($"'{fieldName}' is unknown Pohoda field");
			}
		}

		/// <summary>
		/// An explicit partner ID takes priority over relations. Without one, the partner is filled
		/// from the "CONTACTPERSON" contact and the "CUSTOMER" company, and either of those may be
		/// null.
		/// </summary>
		private void SetCustomer(Contract contract, OutlookItem item, string value)
		{
			if (!string.IsNullOrEmpty(value))
			{
				contract.ContractDesc.PartnerIdentity.Id = Convert.ToString(value);
			}
			else
			{
				var contact = relationsManager.GetSingleRelatedItem(item.ItemGuid, FolderNameConstants.Contacts, "CONTACTPERSON");
				var company = relationsManager.GetSingleRelatedItem(item.ItemGuid, FolderNameConstants.Companies, "CUSTOMER");

				// With neither relation present, only a warning is logged and the contract's
				// partner identity is left as created.
				if (contact == null && company == null)
				{
					Logger.LogWarning($"Partner identity could not be set, relation between item from {item.FolderName} with ItemGUID = '{item.ItemGuid}' and customer or contact person is missing. " +
						              "And partner identity ID was not explicitly specified.");
					return;
				}

				contract.ContractDesc.PartnerIdentity.Fill(contact, company);
			}
		}

		/// <summary>
		/// Null or empty expressions are returned unchanged. For folder "Projects", "[Leads].[X] =
		/// 1 AND [Common].[Cislo] = 5" becomes "NULL = 1 AND [Projects].[Cislo] = 5". For other
		/// folders only the [Common] prefix is replaced.
		/// </summary>
		private string ReplaceCommonTablePrefixWithFolderName(string expression, string folderName)
		{
			if (string.IsNullOrEmpty(expression))
			{
				return expression;
			}

			switch (folderName)
			{
				case "Leads":
                    // The lazy match ends at the first closing bracket after the table name, so
                    // "[Projects].[Col]" is replaced as a single unit.
                    expression = Regex.Replace(expression, "\\[Projects](.*?)\\]", "NULL");
					break;
                case "Projects":
					expression = Regex.Replace(expression, "\\[Leads](.*?)\\]", "NULL");
					break;
			}

			return expression.Replace($"[{COMMON_FIELDS_PREFIX}]", $"[{folderName}]");
		}
	}
}
