using jalsaRen.Core.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Licence.Enumerations;

namespace jalsaRen.Core.Data.Helpers
{
    public class ContactsHelper
    {
        #region Fields
        private readonly IItemStore itemStore;
        #endregion Fields

        #region Constructor

        public ContactsHelper(IItemStore itemStore)
        {
            if (itemStore == null)
            {
                throw new ArgumentNullException(nameof(itemStore));
            }

            this.itemStore = itemStore;
        }

        #endregion Constructor

        #region Public methods

        public Guid? GetRelatedCompanyGuid(Guid contactGuid)
        {
            var relationManager = new RelationsManager(this.itemStore);
            return relationManager.GetSingleRelatedItemGuid(contactGuid, "COMPANY");
        }

        public static string GetMailFromContact(OutlookItem contact)
        {
            // This indexer cast assumes each address field holds a string or null. Any other
            // stored type makes the cast throw.
            return jalsaRen.Core.Utility.GetFirtsNotEmptyValueOrEmptyString(
                    (string)contact[Constants.Column.Email1Address],
                    (string)contact[Constants.Column.Email2Address],
                    (string)contact[Constants.Column.Email3Address]);
        }

        public static string GetPhoneFromContact(OutlookItem contact)
        {
            // The order of fields sets the priority: TelephoneNumber3 wins over 1, then 2, then 4.
            // This makes the field that CreateCompanyFromContact copies to Mobile the preferred
            // one.
            return jalsaRen.Core.Utility.GetFirtsNotEmptyValueOrEmptyString(
                        (string)contact["TelephoneNumber3"],
                        (string)contact["TelephoneNumber1"],
                        (string)contact["TelephoneNumber2"],
                        (string)contact["TelephoneNumber4"]);
        }

        /// <summary>
        /// Checks if contact's e-mail addresses are duplicity with another existing contact.
        /// </summary>
        /// <param name="contact">
        /// Contact to check.
        /// </param>
        /// <param name="conflictedEmail">
        /// Out parameter. Will contain most probably duplicate e-mail address if the contact is duplicate.
        /// </param>
        /// <param name="conflictedGuid">
        /// Out parameter.Will contain the guid of the conflicted contact in database.
        /// </param>
        /// <returns>True if duplicity e-mail is found; false otherwise.</returns>
        public bool IsContactDuplicate(OutlookItem contact, out string conflictedEmail, out Guid? conflictedGuid)
        {
            var email1 = (string)contact[Constants.Column.Email1Address];
            var email2 = (string)contact[Constants.Column.Email2Address];
            var email3 = (string)contact[Constants.Column.Email3Address];

            return this.IsContactDuplicate(email1, email2, email3, out conflictedEmail, out conflictedGuid, contact.ItemGuid);
        }

        /// <summary>
        /// Checks if e-mail addresses are duplicity with another existing contact. Can take in account also ignored contact guid.
        /// </summary>
        /// <param name="email1">First e-mail address to check.</param>
        /// <param name="email2">Second e-mail address to check.</param>
        /// <param name="email3">Third e-mail address to check.</param>
        /// <param name="conflictedEmail">
        /// Out parameter. Will contain most probably duplicity e-mail address if the contact is duplicate.
        /// </param>
        /// <param name="conflictedGuid">
        /// Out parameter. Will contain the guid of the conflicted contact in database.
        /// </param>
        /// <param name="ignoredContactGuid">
        /// Guid of contact, that will be ignored.
        /// </param>
        /// <returns>True if duplicity e-mail is found; false otherwise.</returns>
        public bool IsContactDuplicate(string email1, string email2, string email3, out string conflictedEmail, out Guid? conflictedGuid, Guid? ignoredContactGuid = null)
        {
            // The out values are assigned before every early return, so callers always get
            // string.Empty and null when no duplicate is reported.
            conflictedEmail = string.Empty;
            conflictedGuid = null;

            var globalSettingsManager = new GlobalSettingsManager(this.itemStore);
            // The duplicate check can be switched off in global settings. In that case no query is
            // run.
            if (!globalSettingsManager.IsContactDuplicityCheckEnabled)
            {
                return false;
            }

            // A store carrying a user licence is checked against the loaded licence. Any other
            // store is checked against the global licence key. Either way, a restricted
            // DuplicityChecker returns false rather than failing.
            var userLicenseItemStore = this.itemStore as IUserLicenseLocalItemStore;
            if (userLicenseItemStore != null)
            {
                if (userLicenseItemStore.UserLicenseHelper.IsFunctionalityRestrictedByLoadedLicense(Functionality.DuplicityChecker))
                {
                    return false;
                }
            }
            else
            {
                if (this.itemStore.GetLicenseKeyManager().IsFunctionalityGloballyRestrictedByLicense(Functionality.DuplicityChecker))
                {
                    return false;
                }
            }

            var filterText = new StringBuilder();
            var filterParameters = new List<DbQueryParameter>();
            
            if (ignoredContactGuid.HasValue)
            {
                // The primary key of the contact being checked is excluded so a saved contact is
                // not reported as a duplicate of itself. The trailing " AND " relies on the
                // address filter always being appended after it.
                filterText.AppendFormat("{0} <> @ContactItemGUID AND ", itemStore.GetPrimaryKeyColumnName());
                filterParameters.Add(new DbQueryParameter("@ContactItemGUID", ignoredContactGuid));
            }

            IList<DbQueryParameter> addressParametersList;
            string addressesFilter;
            // If no address is usable there is nothing to compare, so the contact counts as not
            // duplicate. The out values keep the empty string and null set at the top.
            if (!TryGetFindContactsByEmailFilter(
                new[] { email1, email2, email3 },
                out addressParametersList,
                out addressesFilter))
            {
                return false;
            }

            filterParameters.AddRange(addressParametersList);
            filterText.Append(addressesFilter);
            
            var existingContacts = this.itemStore.SearchItems(
                filterText.ToString(),
                Constants.Tables.Contacts,
                filterParameters);

            if (existingContacts.IsEmpty())
            {
                return false;
            }

            // Only the first matching contact is reported, even when several share an address. The
            // order is whatever SearchItems returns.
            var conflictedContact = existingContacts.First();
            // The address chosen here is the first of email1..email3 that the matched record also
            // holds. It is not necessarily the one the query matched first.
            conflictedEmail = FindConflictedEmail(email1, email2, email3, conflictedContact);
            conflictedGuid = (Guid)conflictedContact[this.itemStore.GetPrimaryKeyColumnName()];

            return true;
        }

        /// <summary>
        /// Find contacts with a matching address
        /// </summary>
        /// <param name="addresses">Emails collection</param>
        /// <returns>
        /// returns: Guids for a contact collection
        /// </returns>
        public Guid[] GetContactsByEmail(IEnumerable<string> addresses)
        {
            IList<DbQueryParameter> filterParametersList;
            string addressFilters;
            if (!TryGetFindContactsByEmailFilter(addresses, out filterParametersList, out addressFilters))
            {
                return null;
            }

            var contacts =
                this.itemStore.SearchItemsIdentifiers(
                    addressFilters,
                    Constants.Tables.Contacts,
                    filterParametersList,
                    "Contacts.ItemCreated");

            // An empty result is turned into null, not an empty array. Callers must check for null
            // both here and when there were no usable addresses.
            if (contacts.IsEmpty())
            {
                return null;
            }

            return contacts.Select(x => x.ItemGuid).ToArray();
        }

        internal static bool TryGetEmailFilterParameterList(
            IEnumerable<string> addresses,
            out IList<DbQueryParameter> filterParameters,
            out string parameterList)
        {
            filterParameters = new List<DbQueryParameter>();
            parameterList = null;

            // Parameter names are numbered only for addresses that survive trimming. Input {"a@x",
            // "", "b@x"} yields @EmailAddress1 and @EmailAddress2, with no gap.
            int parameterIndex = 1;
            foreach (var address in addresses)
            {
                // This is called on each element before any null test. The null check after it
                // covers only what RemoveWhiteSpaces returns.
                string currentAddress = address.RemoveWhiteSpaces();
                if (!string.IsNullOrEmpty(currentAddress))
                {
                    const string addressParameterName = "@EmailAddress";
                    var addressParameter = addressParameterName + parameterIndex;
                    filterParameters.Add(new DbQueryParameter(addressParameter, currentAddress));
                    ++parameterIndex;
                }
            }

            // Every address was null, empty or whitespace. With no parameters the IN list would be
            // empty and the SQL invalid, so callers must treat false as "nothing to search".
            if (filterParameters.IsEmpty())
            {
                // No valid email adddress was found
                return false;
            }

            // This joins the parameter names, not the values, into the text of the SQL IN list,
            // for example "@EmailAddress1,@EmailAddress2". The addresses themselves only travel as
            // query parameters.
            parameterList = string.Join(",", filterParameters.Select(x => x.Name).ToArray());
            return true;
        }

        private bool TryGetFindContactsByEmailFilter(
            IEnumerable<string> addresses,
            out IList<DbQueryParameter> filterParameters,
            out string filter)
        {
            filter = null;
            string addressParameterList;
            if (!TryGetEmailFilterParameterList(addresses, out filterParameters, out addressParameterList))
            {
                return false;
            }

            var filterBuilder = new StringBuilder();
            
            filterBuilder.AppendFormat("ItemState <> {0} AND ", (int)ItemState.isRemoved);
            filterBuilder.AppendFormat("(REPLACE(Email1Address, ' ', '') COLLATE Latin1_General_CI_AS IN ({0}) OR ", addressParameterList);
            filterBuilder.AppendFormat("REPLACE(Email2Address, ' ', '') COLLATE Latin1_General_CI_AS IN ({0}) OR ", addressParameterList);
            filterBuilder.AppendFormat("REPLACE(Email3Address, ' ', '') COLLATE Latin1_General_CI_AS IN ({0}))", addressParameterList);

            filter = filterBuilder.ToString();
            return true;
        }

        /// <summary>
        /// Finds the first e-mail address that is same as in some contact.
        /// </summary>
        /// <param name="email1">First e-mail address to check.</param>
        /// <param name="email2">Second e-mail address to check.</param>
        /// <param name="email3">Third e-mail address to check.</param>
        /// <param name="conflictedContact">Contact to compare with.</param>
        /// <returns>First e-mail address to conflict other contact e-mail address.</returns>
        private static string FindConflictedEmail(string email1, string email2, string email3, OutlookItem conflictedContact)
        {
            // The inputs are normalised the same way as the SQL filter, so a pair matched in the
            // database also matches here.
            email1 = email1 == null ? string.Empty : email1.RemoveWhiteSpaces(); // email1 in ignoredContact still could not have whitespace removed but only trimmed
            email2 = email2 == null ? string.Empty : email2.RemoveWhiteSpaces();
            email3 = email3 == null ? string.Empty : email3.RemoveWhiteSpaces();

            var email1InBdCompare = conflictedContact.GetString(Constants.Column.Email1Address, string.Empty).RemoveWhiteSpaces();
            var email2InBdCompare = conflictedContact.GetString(Constants.Column.Email2Address, string.Empty).RemoveWhiteSpaces();
            var email3InBdCompare = conflictedContact.GetString(Constants.Column.Email3Address, string.Empty).RemoveWhiteSpaces();

            if (!string.IsNullOrEmpty(email1) && (email1.EqualsIgnoreCase(email1InBdCompare) ||
                                                  email1.EqualsIgnoreCase(email2InBdCompare) ||
                                                  email1.EqualsIgnoreCase(email3InBdCompare)))
            {
                return email1;
            }
            
            if (!string.IsNullOrEmpty(email2) && (email2.EqualsIgnoreCase(email1InBdCompare) ||
                                                  email2.EqualsIgnoreCase(email2InBdCompare) ||
                                                  email2.EqualsIgnoreCase(email3InBdCompare)))
            {
                return email2;
            }
            
            if (!string.IsNullOrEmpty(email3) && (email3.EqualsIgnoreCase(email1InBdCompare) ||
                                                  email3.EqualsIgnoreCase(email2InBdCompare) ||
                                                  email3.EqualsIgnoreCase(email3InBdCompare)))
            {
                return email3;
            }

            // This is reached only when the in-memory comparison disagrees with the database
            // match, for example if EqualsIgnoreCase and the Latin1_General_CI_AS collation treat
            // some characters differently.
            throw new InvalidOperationException(
                $"At least one e-mail address from ('{email1}', '{email2}', '{email3}') has to conflict with e-mail address in ('{email1InBdCompare}', '{email2InBdCompare}', '{email3InBdCompare}')!");
        }

        /// <summary>
        /// Gets the first non empty e-mail address from contact.
        /// </summary>
        /// <param name="contact">Contact to evaluate.</param>
        /// <returns>The first non empty e-mail address.</returns>
        public static string GetContactEmail(OutlookItem contact)
        {
            if (contact == null)
            {
                throw new ArgumentNullException(nameof(contact));
            }

            // Only items from the contacts folder are accepted, because the e-mail field names
            // belong to contacts.
            if (contact.FolderName != Constants.Tables.Contacts)
            {
                throw new ArgumentException("Invalid OutlookItem ObjectType");
            }

            return jalsaRen.Core.Utility.GetFirtsNotEmptyValueOrEmptyString(
                contact.GetString(Constants.Column.Email1Address),
                contact.GetString(Constants.Column.Email2Address),
                contact.GetString(Constants.Column.Email3Address));
        }

        /// <summary>
        /// Gets the first non empty e-mail address for specified contact.
        /// </summary>
        /// <param name="contactGuid">Guid of contact to evaluate.</param>
        /// <returns>The first non empty e-mail address.</returns>
        public string GetContactEmail(Guid contactGuid)
        {
            // A missing contact returns null rather than throwing. The static overload never
            // returns null for a valid contact; it returns an empty string.
            var contact = this.itemStore.LoadItem(contactGuid, Constants.Tables.Contacts);
            if (contact == null)
            {
                return null;
            }

            return GetContactEmail(contact);
        }

        /// <summary>
        /// Creates a new company from a contact.
        /// </summary>
        /// <param name="companyName">Name of the new company. Cannot be null or empty.</param>
        /// <param name="contactItem">Contact item</param>
        /// <returns>New company item</returns>
        public OutlookItem CreateCompanyFromContact(string companyName, OutlookItem contactItem)
        {
            // Whitespace-only names are rejected too, because the name is trimmed before the empty
            // check.
            if (string.IsNullOrEmpty(companyName?.Trim()))
            {
                throw new ArgumentException("'companyName' cannot be null or empty.", nameof(companyName));
            }

            // Create company and copy neccessary values from contact
            var newCompany = new OutlookItem(Constants.Tables.Companies);
            newCompany.SetFieldValue(Constants.Column.FileAs, typeof(string), companyName);
            newCompany.SetFieldValue(Constants.Column.CompanyName, typeof(string), companyName);

            // The company's address field names are built from this prefix, for example prefix +
            // "Street". The business address of the contact is copied into whichever address block
            // the prefix selects for companies.
            var prefix = CopyAddressHelperBase.GetSourceAddressPrefix(this.itemStore, Constants.Tables.Companies);

            newCompany.SetString(prefix + "Street", contactItem.GetString(Constants.Column.BusinessAddressStreet));
            newCompany.SetString(prefix + "City", contactItem.GetString(Constants.Column.BusinessAddressCity));
            newCompany.SetString(prefix + "State", contactItem.GetString(Constants.Column.BusinessAddressState));
            newCompany.SetGuid(
                prefix + "CountryEn",
                contactItem.GetGuid(Constants.Column.BusinessAddressCountryEn));
            newCompany.SetString(prefix + "PostalCode", contactItem.GetString(Constants.Column.BusinessAddressPostalCode));
            newCompany.SetString(prefix + "POBox", contactItem.GetString(Constants.Column.BusinessAddressPOBox));
            newCompany.SetString(Constants.Column.WebPage, contactItem.GetString(Constants.Column.WebPage));
            // TelephoneNumber1 becomes the company Phone, TelephoneNumber3 becomes Mobile, and
            // TelephoneNumber6 becomes Fax. Fax is stored as a plain string, not through
            // SetPhoneNumber.
            newCompany.SetPhoneNumber(Constants.Column.Phone, contactItem.GetString("TelephoneNumber1"));
            newCompany.SetPhoneNumber(Constants.Column.Mobile, contactItem.GetString("TelephoneNumber3"));
            newCompany.SetString(Constants.Column.Fax, contactItem.GetString("TelephoneNumber6"));
            // Only the first address slot is copied, even when it is empty and a later slot is
            // filled.
            newCompany.SetString(Constants.Column.Email, contactItem.GetString(Constants.Column.Email1Address));
            newCompany.SetString(Constants.Column.Note, contactItem.GetString(Constants.Column.Note));
            
            var userGuid = this.itemStore.UserGuid;
            // Created and changed fields are both stamped with the current store user. The item is
            // only built here; it is returned without being saved.
            ItemManager.SetCreatedItemCompulsoryFields(newCompany, userGuid);
            ItemManager.SetChangedItemCompulsoryFields(newCompany, userGuid);

            return newCompany;
        }

        #endregion Public methods
    }
}
