/*
 * Builds a dictionary that maps a respondent's name, email, phone and address onto a common set of
 * keys, picking the source fields by the respondent's folder: Companies, Contacts or Leads.
 * Contacts take the first non-null of several email and telephone fields. Leads take the contact
 * person and company from related items found through a RelationsManager, fall back to the lead's
 * own text fields, and split the contact name into first and last names. Any other folder throws
 * NotImplementedException.
 */
using System;
using System.Collections.Generic;
using jalsaRen.Core;
using jalsaRen.Core.Data;
using RelationsManager = jalsaRen.Core.Data.RelationsManager;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;

namespace VelreTra.Helpers
{
	class CopyRespondentHelper
	{
		readonly ILocalItemStore itemStore;
		readonly OutlookItem respondent;
		readonly RelationsManager relationsManager;
		public CopyRespondentHelper(ILocalItemStore itemStore, OutlookItem respondent)
		{
			// Both arguments are required. The relations manager is built over the same store so
			// related items come from it.
			if (itemStore == null)
				throw new ArgumentNullException("itemStore");
			if (respondent == null)
				throw new ArgumentNullException("respondent");

			this.itemStore = itemStore;
			this.respondent = respondent;
			this.relationsManager = new RelationsManager(this.itemStore);
		}

		public Dictionary<string, object> GetCopyRespondentFields()
		{
			var fields = new Dictionary<string, object>();
			// Each branch adds its own fixed set of keys, and keys a folder lacks are simply
			// absent. For example, Companies add no FirstName or LastName, and Contacts add no
			// Company.
			switch (respondent.FolderName)
			{
				case "Companies":
					fields.Add("Company", respondent["FileAs"]);
					fields.Add("Email1Address", respondent["Email"]);
					fields.Add("Phone", respondent["Phone"]);
					fields.Add("AddressStreet", respondent["Address1Street"]);
					fields.Add("AddressPostalCode", respondent["Address1PostalCode"]);
					fields.Add("AddressCity", respondent["Address1City"]);
					break;
				case "Contacts":
					fields.Add("Contact", respondent["FileAs"]);
					fields.Add("FirstName", respondent["FirstName"]);
					fields.Add("LastName", respondent["LastName"]);
					fields.Add("Email1Address", GetContactEmailAddress());
					fields.Add("Phone", GetContactTelephoneNumber());
					fields.Add("AddressStreet", respondent["BusinessAddressStreet"]);
					fields.Add("AddressPostalCode", respondent["BusinessAddressPostalCode"]);
					fields.Add("AddressCity", respondent["BusinessAddressCity"]);
					break;
				case "Leads":
					var contactPerson = GetLeadContactPersonName();
					// Parses whichever name was resolved, either from a related item's FileAs or
					// from the lead's ContactPerson text.
					var contactPersonParser = new ContactNameParser(contactPerson);

					fields.Add("Contact", contactPerson);
					fields.Add("FirstName", contactPersonParser.FirstName);
					fields.Add("LastName", contactPersonParser.LastName);
					fields.Add("Company", GetLeadCompanyName());
					fields.Add("Email1Address", respondent["Email"]);
					fields.Add("Phone", respondent["Phone"]);
					fields.Add("AddressStreet", respondent["Street"]);
					fields.Add("AddressPostalCode", respondent["Zip"]);
					fields.Add("AddressCity", respondent["City"]);
					break;
				default:
					throw new NotImplementedException("Unknown respondent parent type '" + respondent.FolderName + "'");
			}

			return fields;
		}

		object GetContactEmailAddress()
		{
			var emailFields = new[] { "Email1Address", "Email2Address", "Email3Address" };

			// With Email1Address null and Email2Address set, Email2Address is returned. If all
			// three are null, the result is null.
			return GetFirstNotNullFieldValue(emailFields);
		}

		object GetContactTelephoneNumber()
		{
			var telephoneFields = new[] { "TelephoneNumber1", "TelephoneNumber2", "TelephoneNumber3", "TelephoneNumber4" };

			return GetFirstNotNullFieldValue(telephoneFields);
		}

		string GetLeadContactPersonName()
		{
			var contactPerson = GetRespondentSingleRelatedItem("CONTACTPERSON");
			// A lead with no CONTACTPERSON relation falls back to its own ContactPerson text.
			if (contactPerson == null)
				return respondent.GetString("ContactPerson");

			return contactPerson.FileAs;
		}

		string GetLeadCompanyName()
		{
			// Uses the same fallback pattern for the CUSTOMER relation and the lead's Customer
			// text.
			var company = GetRespondentSingleRelatedItem("CUSTOMER");
			if (company == null)
				return respondent.GetString("Customer");

			return company.FileAs;
		}

		OutlookItem GetRespondentSingleRelatedItem(string relationType)
		{
			return relationsManager.GetSingleRelatedItem(respondent.ItemGuid, relationType);
		}

		object GetFirstNotNullFieldValue(params string[] fieldNames)
		{
			foreach (var fieldName in fieldNames)
			{
				var value = respondent[fieldName];
				// Only a null reference is skipped; any other value, including an empty string, is
				// returned as found.
				if (value != null)
					return value;
			}
			return null;
		}
	}
}
