/*
 * Defines the form module for company items: it supplies the module's folder, table definition,
 * copy rules and related modules, creates the company form, and picks the classic or modern detail
 * layout. Callers send named requests to GetSupportForFunctionality. It answers a
 * contact-information lookup and clearing of a sale price link itself, and passes any other name
 * to the base class. The email address used by the base class comes from the item's "Email" field.
 */
using jalsaRen.Core;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.FormsCommon;
using jalsaRen.Core.GUI;
using jalsaRen.Core.GUI.Enums;
using jalsaRen.Core.GUI.Forms;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Modules;
using jalsaRen.Core.Modules.Interfaces;
using EFCompany.Layout;
using ItemManager = jalsaRen.Core.FormsCommon.ItemManager;

// ReSharper disable SuggestBaseTypeForParameter

namespace EFCompany
{
	public class EFCompanyModule : EmailAddressProvidingFormModuleBase<EFCompanyForm>, IFormModule
    {
        protected override ModuleInformation CreateModuleInformation()
        {
            return new ModuleInformation
                {
                    Folder = "Companies",
                    Name = "EFCompany",
                    TableDefinitionFileName = "Companies.xml",
                    RelatedModules = new[] { "IndividualDiscounts", "MarketingList" },
                    HelpUrlShortCode = "cK140"
                };
        }

        public OutlookForm CreateForm(IUserLicenseLocalItemStore itemStore, IFormManager formManager, System.Collections.Hashtable parameters = null, System.Guid? itemGuid = null, bool isPrintOnly = false)
        {
            return new EFCompanyForm(itemStore, formManager, parameters, itemGuid, isPrintOnly);
        }
        
        protected override string CopyItemRulesResourceName => "EFCompany.CopyItemRules.xml";

        protected override jalsaRen.Core.GUI.Base.ItemDetailContainerBase ClassicItemDetailLayoutLayer => new ClassicItemDetailContainer();

        protected override jalsaRen.Core.GUI.Base.ItemDetailContainerBase ModernItemDetailLayoutLayer => new ModernItemDetailContainer();

        /// <summary>
        /// A null name returns null at once; without that check it would fall to the default branch
        /// and reach the base class. Names that are not handled here also go to the base class.
        /// </summary>
        public override object GetSupportForFunctionality(string name, System.Collections.Hashtable parameters)
        {
            if (name == null) return null;
            switch (name)
            {
                case "GetContactInformation":
                    return GetContactInformation(parameters);
                case "RemoveRelatedItems":
                    RemoveRelatedItems(parameters);
                    return null;
                default:
                    return base.GetSupportForFunctionality(name, parameters);
            }
        }

        /// <summary>
        /// The parameters must hold ItemStore, FolderName and ItemId; if ItemId is missing,
        /// unboxing null to Guid throws. Only removals from the SalePrices folder do anything; the
        /// id, the Companies table and the SalePriceGUID column are passed to
        /// ItemManager.ClearColumnValues.
        /// </summary>
        private static void RemoveRelatedItems(System.Collections.Hashtable parameters)
        {
            var store = parameters["ItemStore"] as IUserLicenseLocalItemStore;
            var folderName = (string)parameters["FolderName"];
            var id = (System.Guid) parameters["ItemId"];

            if (folderName == "SalePrices")
            {
                ItemManager.ClearColumnValues(store, id, "Companies", new[] { "SalePriceGUID" });
            }
        }

        /// <summary>
        /// Only "IsImportSupported" returns true; every other name, null included, returns false.
        /// </summary>
        public bool ExecuteFunctionality(string name, System.Collections.Hashtable parameters)
        {
            if (name == "IsImportSupported")
            {
                return true;
            }
            return false;
        }

        private object GetContactInformation(System.Collections.Hashtable parameters)
        {
            var itemStore = (ILocalItemStore) parameters["ItemStore"];
            var itemGuids = (System.Guid[]) parameters["ItemGuids"];
            // An empty GUID list returns null before any query is built.
            if (itemGuids.IsEmpty()) return null;
			
            // The two-letter code picks which EnumValues column holds the country name, so "en"
            // selects Country.en.
            var lang = ApplicationSettings.TwoLetterLangCode;
            // The name-part columns are empty literals, so each row has the full column set with
            // only CompanyName filled. Two GUIDs a and b become IN ('a','b'). The left join keeps
            // companies that have no country, with a null AddressCountry.
            var sqlCommandText = $@"SELECT Companies.ItemID, '' AS Prefix, '' AS FirstName , '' AS MiddleName, '' AS LastName , '' AS Suffix, CompanyName, 
                    Address1Street AS AddressStreet, Address1PostalCode AS AddressPostalCode, Address1City AS AddressCity, Country.{lang} as AddressCountry
                FROM Companies
	                LEFT OUTER JOIN EnumValues Country ON Country.ItemID = Companies.Address1CountryEn
                WHERE Companies.ItemID IN ('{string.Join("','", itemGuids)}')
                ORDER BY CompanyName";

            return itemStore.SearchItemsIntoDataSet(sqlCommandText);
        }

        protected override string GetEmailAddress(ILinkWithNewDataProvider itemDataProvider, ILocalItemStore itemStore)
        {
            return itemDataProvider.GetString("Email");
        }
    }
}
