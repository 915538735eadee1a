/*
 * Builds the XML for a cart exported as a proposal, on top of WmlXmlGeneratorBase. The constructor
 * resolves the related items once. The parent comes through the "CART" relation. The customer and
 * contact are looked up on the cart, then on the parent, with a new item as fallback. The cart's
 * goods are loaded ordered by Rank. WriteItemData then writes, in order, the cart's own fields
 * through a name-to-value callback, its additional fields, a Goods block per parent node, the
 * nested goods sets, the customer fields and the contact fields. GetSystemVariables exposes the
 * resolved parent, customer and contact to the transformation.
 */
using jalsaRen.Core.Data;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace jalsaRen.Core.Transformations.Wml
{
	public class ProposalXmlGenerator : WmlXmlGeneratorBase
	{
		/// <summary>
		/// Item related to the cart through the "CART" relation; the constructor replaces a missing
		/// one with the customer.
		/// </summary>
		private readonly OutlookItem itemParent;
		private readonly OutlookItem itemCustomer;
		private readonly OutlookItem itemContact;

		private readonly OutlookItem[] itemGoods;

		private const string ROOT_ELEMENT_NAME = "Proposal";

		public ProposalXmlGenerator(IUserLicenseLocalItemStore itemStore, string transformation, OutlookItem cartItem)
			: base(itemStore, transformation, ROOT_ELEMENT_NAME, cartItem, "Carts")
		{
			var relationsManager = new Core.Data.RelationsManager(itemStore);
			itemParent = relationsManager.GetSingleRelatedItem(cartItem.ItemGuid, "CART");
			// Customer and contact are looked up with the parent as found, before the fallback
			// below, so a parent copied from the customer does not feed into these lookups.
			itemCustomer = GetCustomer(itemStore, cartItem.ItemGuid, itemParent);
			itemContact = GetContact(itemStore, cartItem.ItemGuid, itemParent);
			// GetCustomer returns an item on every path, so after this step itemParent is not
			// null, and the ParentItem fields and the PARENT variable read from an item.
			if (itemParent == null)
			{
				itemParent = itemCustomer;
			}

			// Loaded once, unfiltered and ordered by Rank; WriteGoodsInCart writes this same list
			// for every parent node.
			itemGoods = GetGoodsInCart(null, "Rank ASC");
		}

		protected override void WriteItemData(XmlWriter writer, string namespacePrefix)
		{
			// Resolved once before the callback, so the enum lookup is not repeated inside it.
			var currency = GetEnumValue(Item, "CurrencyEn", "Currency");

			// Maps template field names to text for WriteElement. Company fields come from
			// GlobalSettingsManager, cart fields from Item and owner fields from ItemOwner. Names
			// not listed yield null.
			Func<string, string> getValue = fieldName =>
			{
				switch (fieldName)
				{
					case "MyCompanyCity":
						return GlobalSettingsManager.MyCompanyCity;

					case "MyCompanyId":
						return GlobalSettingsManager.MyCompanyID;

					case "MyCompanyName":
						return GlobalSettingsManager.MyCompanyName;

					case "MyCompanyStreet":
						return GlobalSettingsManager.MyCompanyStreet;

					case "MyCompanyState":
						return GlobalSettingsManager.MyCompanyState;

					case "MyCompanyCountry":
						return GlobalSettingsManager.MyCompanyCountry;
					
					case "MyCompanyVatNumber":
						return GlobalSettingsManager.MyCompanyVAT;

					case "MyCompanyZip":
						return GlobalSettingsManager.MyCompanyZIP;

					case "MyCompanyIDVAT":
						return GlobalSettingsManager.MyCompanyIDVAT;

					case "MyCompanyRegister":
						return GlobalSettingsManager.MyCompanyRegister;

					case "EffectiveFrom":
						return GetDate(Item.GetDateTime("EffectiveFrom"));

					case "ValidUntil":
						return GetDate(Item.GetDateTime("ValidUntil"));

					case "GeneratedDate":
						return GetDate(DateTime.Now);

					case "ID":
						return GetFieldValue(Item, "ID");

					case "Name":
						return GetFieldValue(Item, "FileAs");

					case "Owner":
						return GetFieldValue(ItemOwner, "FileAs");

					case "PriceTotal":
						return GetFormattedCurrency(Item, "PriceTotal");

					case "Currency":
						return currency;

					case "ForPayment":
						return GetFormattedCurrency(Item, "ForPayment");

					case "Paid":
						return GetFormattedCurrency(Item, "Paid");

					case "VAT" :
						return GetFormattedCurrency(Item, "VAT");

					case "PriceTotalExcludingVAT" :
						return GetFormattedCurrency(Item, "PriceTotalExcludingVAT");

					case "Note":
						// The cart note is converted from markdown to plain text, unlike the goods
						// note, which is written as stored.
						return GetMarkdownFieldValueAsPlainText(Item, "Note");

					case "UniqueId":
						return UniqueId;

					case "OwnerMobilePhone":
						return GetFieldValue(ItemOwner, "MobilePhoneNumber");

					case "OwnerBusinessPhone":
						return GetFieldValue(ItemOwner, "BusinessPhoneNumber");

					case "ParentItemFileAs":
						return GetFieldValue(itemParent, "FileAs");

					case "ParentItemId":
						return GetFieldValue(itemParent, "HID");
				}

				return null;
			};

			WriteElement(writer, true, getValue, namespacePrefix);

			WriteAdditionalFields(writer, Item, AdditionalFieldsManager.GetFields("Carts"), namespacePrefix);

			// Each parent node gets its own Goods element holding the full cart list, with the
			// node passed on as the parent path.
			var nodes = GetGoodsParentNodes(namespacePrefix);
			foreach (var node in nodes)
			{
				WriteGoodsInCart(writer, namespacePrefix, node);
			}

			WriteGoodsSets(writer, namespacePrefix);

			WriteCustomerInfo(writer, namespacePrefix);

			WriteContactInfo(writer, namespacePrefix);
		}

		private OutlookItem[] GetGoodsInCart(string filter, string order)
		{
			var relationsManager = new Core.Data.RelationsManager(ItemStore);
			return relationsManager.GetRelatedItemsAsOutlookItems(
				ItemGuid, "GoodsInCart", "GOODSINCART", filter, order);
		}

		private void WriteGoodsSets(XmlWriter writer, string namespacePrefix)
		{
			// Selects top-level set items, whose HierarchyInSet equals their own Code. For
			// example, an item with Code "S1" and HierarchyInSet "S1" is a set, and items with
			// HierarchyInSet "S1/2" are its members.
			const string filterSetGoods = "HierarchyInSet = Code";

			var highLevelGoodsInCart = GetGoodsInCart(filterSetGoods, "Rank ASC");
			// With no set items, no GoodsSets element is written.
			if (highLevelGoodsInCart.IsEmpty())
			{
				return;
			}

			writer.WriteStartElement("GoodsSets"); // <GoodsSets>

			// Path to item name
			var itemPath = "Goods/" + namespacePrefix + ":Item";

			// Set items and their members are both written with itemPath as the parent path; with
			// prefix "w" that is "Goods/w:Item".
			foreach (var highLevelGoodsInCartItem in highLevelGoodsInCart)
			{
				writer.WriteStartElement("Item"); // <Item>
				WriteGoodsInCartItem(writer, namespacePrefix, highLevelGoodsInCartItem, itemPath);

				// goods in cart linked to high level goods in cart
				var nestedGoodsInCart = GetGoodsInCart(
					"HierarchyInSet LIKE '" + Utility.EscapeStringForSQLQuery(highLevelGoodsInCartItem.GetString("Code")) + "/%'",
					"Rank ASC");
				// The member query matches a HierarchyInSet that starts with the set's escaped
				// Code and a slash, ordered by Rank. A set without members is written without a
				// Goods child.
				if (!nestedGoodsInCart.IsEmpty())
				{
					writer.WriteStartElement("Goods"); // <Goods>
					foreach (var nestedGoodsInCartItem in nestedGoodsInCart)
					{
						writer.WriteStartElement("Item"); // <Item>
						WriteGoodsInCartItem(writer, namespacePrefix, nestedGoodsInCartItem, itemPath);
						writer.WriteEndElement(); // </Item>
					}
					writer.WriteEndElement(); // </Goods>
				}

				writer.WriteEndElement(); // </Item>
			}

			writer.WriteEndElement(); // </GoodsSets>
		}

		private void WriteGoodsInCart(XmlWriter writer, string namespacePrefix, string parentNode)
		{
			if (itemGoods.IsEmpty())
			{
				return;
			}

			writer.WriteStartElement("Goods"); // <Goods>

			foreach (var goodsInCartItem in itemGoods)
			{
				writer.WriteStartElement("Item"); // <Item>
				WriteGoodsInCartItem(writer, namespacePrefix, goodsInCartItem, parentNode);
				writer.WriteEndElement(); // </Item>
			}

			writer.WriteEndElement(); // </Goods>
		}

		private void WriteGoodsInCartItem(XmlWriter writer, string namespacePrefix, OutlookItem item, string parentNode)
		{
			// Reads the item's SaleCurrencyEn field as a Currency enum value, used for both
			// Currency and PriceTotalCurrency.
			string GetItemCurrency(OutlookItem currencyItem)
			{
				return GetEnumValue(currencyItem, "SaleCurrencyEn", "Currency");
			}

			// Same callback pattern as for the cart fields. Price reads SalePrice and
			// PriceExcludingVAT reads SalePriceExcludingVAT, and names not listed yield null.
			Func<string, string> getValue = fieldName =>
			{
				switch (fieldName)
				{
					case "Code":
						return GetFieldValue(item, "Code");

					case "Name":
						return GetFieldValue(item, "FileAs");

					case "Price":
						return GetFormattedCurrency(item, "SalePrice");

					case "Currency":
						return GetItemCurrency(item);

					case "Quantity":
						return GetFormattedNumber(item, "Quantity");

					case "Unit":
						return GetEnumValue(item, "UnitEn", "Units");

					case "Note":
						return GetFieldValue(item, "Note");

					case "PriceTotal":
						return GetFormattedCurrency(item, "PriceTotal");

					case "PriceTotalCurrency":
						return GetItemCurrency(item);

					case "Discount":
						return GetPercentage(item, "Discount");

					case "ListPrice":
						return GetFormattedCurrency(item, "ListPrice");
					
					case "Description":
						return GetFieldValue(item, "Description");

					case "Rank":
						return GetFieldValue(item, "Rank");

					case "PriceExcludingVAT":
						return GetFormattedCurrency(item, "SalePriceExcludingVAT");

					case "PriceTotalExcludingVAT":
						return GetFormattedCurrency(item, "PriceTotalExcludingVAT");

					case "VATRate":
						return GetPercentage(item, "VATRate");
					
					case "VAT":
						return GetFormattedCurrency(item, "VAT");

					case "VATTotal":
						return GetFormattedCurrency(item, "VATTotal");
				}

				return null;
			};

			WriteElement(writer, true, getValue, namespacePrefix, parentNode);

			// Additional field definitions come from the goods item's own folder, unlike the cart,
			// which uses the "Carts" definitions.
			WriteAdditionalFields(writer, item, AdditionalFieldsManager.GetFields(item.FolderName), namespacePrefix, parentNode);
		}

		private void WriteCustomerInfo(XmlWriter writer, string namespacePrefix)
		{
			// Reads from itemCustomer, which GetCustomer fills in every case, so a customer
			// missing from the relations gives the fields of a new Companies item.
			Func<string, string> getValue = fieldName => 
			{
				switch (fieldName)
				{
					case "Customer":
						return GetFieldValue(itemCustomer, "FileAs");
					
					case "CustomerCity":
						return GetFieldValue(itemCustomer, "Address1City");
					
					case "CustomerStreet":
						return GetFieldValue(itemCustomer, "Address1Street");
					
					case "CustomerZip":
						return GetFieldValue(itemCustomer, "Address1PostalCode");

					case "CustomerId":
						return GetFieldValue(itemCustomer, "IdentificationNumber");

					case "CustomerVatNumber":
						return GetFieldValue(itemCustomer, "VatNumber");

					case "CustomerCountry":
						return GetEnumValue(itemCustomer, "Address1CountryEn", "CountryCode");
					
					case "CustomerState":
						return GetFieldValue(itemCustomer, "Address1State");
				}

				return null;			
			};
			WriteElement(writer, true, getValue, namespacePrefix);
		}

		/// <summary>
		/// Takes the CUSTOMER company related to the cart, else the one related to the parent, else
		/// a new Companies item; it never returns null.
		/// </summary>
		private OutlookItem GetCustomer(ILocalItemStore itemStore, Guid cartGuid, OutlookItem parentItem = null)
		{
			if (itemStore == null)
			{
				throw new ArgumentNullException("itemStore");
			}

			var relationsManager = new Core.Data.RelationsManager(itemStore);

			// Get customer company from the cart
			var customer = relationsManager.GetSingleRelatedItem(cartGuid, "Companies", "CUSTOMER");
			if (customer != null)
			{
				return customer;
			}

			// Get customer company from project or lead company
			if (parentItem != null)
			{
				customer = relationsManager.GetSingleRelatedItem(parentItem.ItemGuid, "Companies", "CUSTOMER");
				if (customer != null)
				{
					return customer;
				}
			}

			customer = new OutlookItem("Companies");
			// When the parent is a lead, the new company copies the lead's Customer, City, Street
			// and Zip into its name and first address.
			if (parentItem != null && parentItem.FolderName == "Leads")
			{
				// copy information from lead
				customer["FileAs"] = GetFieldValue(parentItem, "Customer");
				customer["Address1City"] = GetFieldValue(parentItem, "City");
				customer["Address1Street"] = GetFieldValue(parentItem, "Street");
				customer["Address1PostalCode"] = GetFieldValue(parentItem, "Zip");
			}

			return customer;
		}

		private void WriteContactInfo(XmlWriter writer, string namespacePrefix)
		{
			Func<string, string> getValue = fieldName =>
			{
				switch (fieldName)
				{
					case "ContactPerson":
						return GetFieldValue(itemContact, "FileAs");

					case "ContactPersonCity":
						return GetFieldValue(itemContact, "BusinessAddressCity");

					case "ContactPersonStreet":
						return GetFieldValue(itemContact, "BusinessAddressStreet");

					case "ContactPersonZip":
						return GetFieldValue(itemContact, "BusinessAddressPostalCode");

					case "ContactPersonCountry":
						return GetFieldValue(itemContact, "BusinessAddressCountryEn", "CountryCode");

					case "ContactPersonState":
						return GetFieldValue(itemContact, "BusinessAddressState");
				}

				return null;
			};
			WriteElement(writer, true, getValue, namespacePrefix);
		}

		/// <summary>
		/// Same lookup order as GetCustomer, using the CONTACTPERSON relation and falling back to a
		/// new Contacts item; it never returns null.
		/// </summary>
		private OutlookItem GetContact(ILocalItemStore itemStore, Guid cartGuid, OutlookItem parentItem = null)
		{
			if (itemStore == null)
			{
				throw new ArgumentNullException("itemStore");
			}
			var relationsManager = new Core.Data.RelationsManager(itemStore);

			// Get contact person from the cart
			var contact = relationsManager.GetSingleRelatedItem(cartGuid, "Contacts", "CONTACTPERSON");
			if (contact != null)
			{
				return contact;
			}

			// Get contact person from project or lead
			if (parentItem != null)
			{
				contact = relationsManager.GetSingleRelatedItem(parentItem.ItemGuid, "Contacts", "CONTACTPERSON");
				if (contact != null)
				{
					return contact;
				}
			}

			contact = new OutlookItem("Contacts");
			// These keys are the contact fields WriteContactInfo reads, so they appear under
			// ContactPerson elements.
			if (parentItem != null && parentItem.FolderName == "Leads")
			{
				// copy information from lead
				contact["FileAs"] = GetFieldValue(parentItem, "Customer");
				contact["BusinessAddressCity"] = GetFieldValue(parentItem, "City");
				contact["BusinessAddressStreet"] = GetFieldValue(parentItem, "Street");
				contact["BusinessAddressPostalCode"] = GetFieldValue(parentItem, "Zip");
			}

			return contact;
		}

		protected override string GetExportToWordFileNameSetting()
		{
			return GlobalSettingsManager.CartsExportToWordFileName;
		}

		protected override Dictionary<string, OutlookItem> GetSystemVariables()
		{
			// Extends the base variables; the three keys set here replace any entries of the same
			// name from the base.
			var variables = base.GetSystemVariables();
			variables["PARENT"] = itemParent;
			variables["CUSTOMER"] = itemCustomer;
			variables["CONTACTPERSON"] = itemContact;
			return variables;
		}
	}
}
