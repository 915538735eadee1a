/*
 * Describes the contact module and creates its form, detail layouts and copy-rule resource name.
 * Other code reaches extra features by name through GetSupportForFunctionality, which answers
 * "GetContactInformation" with a dataset queried from contacts, their linked company and enum
 * labels, and hands other names to the base class. GetEmailAddress gives the base a contact's
 * first filled email column.
 */
using System;
using System.Collections;
using System.Drawing;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.FormsCommon;
using jalsaRen.Core.FormsCommon.Controls;
using jalsaRen.Core.GUI.Base;
using jalsaRen.Core.GUI.Forms;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Modules;
using jalsaRen.Core.Modules.Interfaces;

namespace EFContact
{

	public class EFContactModule : EmailAddressProvidingFormModuleBase<EFContactForm>, IFormModule, IModule
	{
		#region IModule Overrides

		protected override ModuleInformation CreateModuleInformation()
		{
			// The HTML bitmap is loaded as a resource embedded next to the EFContactForm type, and
			// "MarketingList" is named as the one related module.
			return new ModuleInformation()
			{
				Folder = "Contacts",
				Name = "EFContact",
				TableDefinitionFileName = "Contacts.xml",
				HelpUrlShortCode = "AMPxJ",
				HTMLBitmap = new Bitmap(typeof (EFContactForm), "Contact_HTML.gif"),
				RelatedModules = new[]
                                 {
                                     "MarketingList"
                                 }
			};
		}

		#endregion

		#region IFormModule Overrides

		public OutlookForm CreateForm(IUserLicenseLocalItemStore itemStore, IFormManager formManager, Hashtable parameters = null, Guid? itemGuid = null, bool isPrintOnly = false)
		{
			return new EFContactForm(itemStore, formManager, parameters, itemGuid, isPrintOnly);
		}

		protected override string CopyItemRulesResourceName => "EFContact.CopyItemRules.xml";

		protected override ItemDetailContainerBase ClassicItemDetailLayoutLayer => new Layout.ClassicItemDetailContainer();

		protected override ItemDetailContainerBase ModernItemDetailLayoutLayer => new Layout.ModernItemDetailContainer();

		public override object GetSupportForFunctionality(string name, Hashtable parameters)
		{
			// A null name returns null here without reaching the base implementation.
			if (name == null)
			{
				return null;
			}

			if (name == "GetContactInformation")
			{
				return GetContactInformation(parameters);
			}

			return base.GetSupportForFunctionality(name, parameters);
		}

		public bool ExecuteFunctionality(string name, Hashtable parameters)
		{
			// Only "IsImportSupported" yields true; any other name, null included, yields false.
			if (name == "IsImportSupported")
				return true;

			return false;
		}

		private object GetContactInformation(Hashtable parameters)
		{
            var itemStore = (ILocalItemStore)parameters["ItemStore"];
            var itemGuids = (Guid[])parameters["ItemGuids"];

            // With no GUIDs there is nothing to select, so null is returned instead of an empty
            // dataset.
            if (itemGuids.IsEmpty())
            {
                return null;
            }

			// Chooses which column of each EnumValues join supplies the label, e.g. "en" reads
			// Prefix.en.
			var twoLetterIsoLanguageCode = jalsaRen.Core.ApplicationSettings.TwoLetterLangCode;

            // Left outer joins keep contacts lacking a company, prefix, suffix or country, leaving
            // those columns null; a contact with several COMPANY relations as ItemGUID1 yields one
            // row per company. Each GUID is quoted, so g1 and g2 become ('g1','g2').
            string query = $@"SELECT Contacts.ItemID, Prefix.{twoLetterIsoLanguageCode} AS Prefix, FirstName, MiddleName AS MiddleName, LastName , Suffix.{twoLetterIsoLanguageCode} AS Suffix, Companies.CompanyName,
                    BusinessAddressStreet AS AddressStreet, BusinessAddressPostalCode AS AddressPostalCode, BusinessAddressCity AS AddressCity, Country.{twoLetterIsoLanguageCode} AS AddressCountry 
                FROM Contacts
                    LEFT OUTER JOIN Relations ContactCompanyRelation
                        ON ContactCompanyRelation.ItemGUID1 = Contacts.ItemID
                        AND ContactCompanyRelation.RelationType = 'COMPANY'
                    LEFT OUTER JOIN Companies
                        ON Companies.ItemID = ContactCompanyRelation.ItemGUID2
	                LEFT OUTER JOIN EnumValues Prefix ON Prefix.ItemID = Contacts.PrefixEn
	                LEFT OUTER JOIN EnumValues Suffix ON Suffix.ItemID = Contacts.SuffixEn
	                LEFT OUTER JOIN EnumValues Country ON Country.ItemID = Contacts.BusinessAddressCountryEn
                WHERE Contacts.ItemID IN ('{string.Join("','", itemGuids)}')
                ORDER BY LastName";

            return itemStore.SearchItemsIntoDataSet(query);
		}

		protected override string GetEmailAddress(ILinkWithNewDataProvider itemDataProvider, ILocalItemStore itemStore)
		{
			// Columns are tried in order and the first non-empty value wins: with Email1Address
			// empty and Email2Address set, Email2Address is returned; if all three are null or
			// empty, null is returned.
			var emailAddressColumns = new[] { "Email1Address", "Email2Address", "Email3Address" };

			foreach (var emailAddressColumn in emailAddressColumns)
			{
				var emailAddress = itemDataProvider.GetString(emailAddressColumn, null);

				if (!string.IsNullOrEmpty(emailAddress))
				{
					return emailAddress;
				}
			}

			return null;
		}

		#endregion
	}
}
