/*
 * Turns a mail into new contacts: the sender, or each To recipient when the current user sent the
 * mail, keyed by address. For each address, an existing matching contact is only recorded in
 * duplicatedContacts, which DuplicatedItems reports. Otherwise a contact is built from the parsed
 * display name, saved, and linked to the company found for the address, to the mail and to the
 * mail's categories. The COMPANY relation written here is the one ConvertToLeadOrProjectHelperBase
 * follows to find a contact's company.
 */
using jalsaRen.Core.Data;
using jalsaRen.Core.Data.Helpers;
using jalsaRen.Core.Enums;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Interfaces.Office;
using System;
using System.Collections.Generic;
using System.Linq;

namespace jalsaRen.Core.Helpers.ConvertTo
{
	public class ConvertToContactHelper : ConvertEmailHelperBase
	{
		private readonly EnumerationsManager enumerationsManager;

		/// <summary>
		/// Existing contacts matched during the latest TryCreateItems call, keyed by their guid so
		/// a contact matched from two addresses appears once; the value is the details text from
		/// the duplicate check.
		/// </summary>
		protected readonly Dictionary<Guid, string> duplicatedContacts = new Dictionary<Guid, string>();

		public ConvertToContactHelper(IItemStore itemStore, PermissionsManager permissionsManager) : base(itemStore, permissionsManager)
		{
			enumerationsManager = new EnumerationsManager(itemStore);
		}

		protected override string ConvertToFolderName => "Contacts";

		public override bool IsGdprRelevant => true;

		protected override IEnumerable<ItemIdentificator> DuplicatedItems => duplicatedContacts.Select(x => new ItemIdentificator(x.Key, "Contacts"));

		protected override bool TryCreateItems(IOfficeMailItem mailItem, Guid mailGuid, out IEnumerable<ItemIdentificator> convertedItems)
		{
			var items = new List<OutlookItem>();
			// Cleared on each call so DuplicatedItems reports only this mail's matches.
			duplicatedContacts.Clear();
			var contacts = GetContactFromMail(mailItem);
			foreach (var kv in contacts)
			{
				var contact = new OutlookItem("Contacts");
				contact.SetString("Email1Address", kv.Key);
				if (new ContactsHelper(itemStore).IsContactDuplicate(contact, out var existingContactDetails, out var existingContactGuid))
				{
					if (!duplicatedContacts.ContainsKey(existingContactGuid.Value))
					{
						duplicatedContacts.Add(existingContactGuid.Value, existingContactDetails);
					}
				}
				else
				{
					var parser = new ContactNameParser(kv.Value);
					contact.SetString("FirstName", parser.FirstName);
					contact.SetString("LastName", parser.LastName);
					contact.SetString("MiddleName", parser.MiddleName);

					// Prefix and suffix are kept only when they map to an enumeration value;
					// parsed text with no matching entry is left off the contact.
					var prefixEnValueGuid = GetEnumerationValueGuid(parser.Prefix, "PrefixType");
					var suffixEnValueGuid = GetEnumerationValueGuid(parser.Suffix, "SuffixType");

					if (prefixEnValueGuid != null)
					{
						contact.SetString("Prefix", parser.Prefix);
						contact.SetGuid("PrefixEn", prefixEnValueGuid);
					}

					if (suffixEnValueGuid != null)
					{
						contact.SetString("Suffix", parser.Suffix);
						contact.SetGuid("SuffixEn", suffixEnValueGuid);
					}

					// Composed after the name parts are set, since the full name is built from the
					// contact's own fields.
					contact.SetString("FileAs", NamingStandards.ComposeFullName(itemStore, contact));
					OutlookItem company = GetCompanyByEmail(kv.Key);

					// The contact must be saved before the company relation and e-mail relation,
					// which both use its ItemGuid; a contact that cannot be saved is left out.
					if (!MandatoryUniqueFieldsHelper.SaveItemAndResolveUniqueFieldsDuplicatedValues(itemStore, permissionsManager, contact))
					{
						continue;
					}

					if (company != null)
					{
						var rel = new UniqueRelation(contact.ItemGuid, company.ItemGuid, contact.FolderName, "Companies", permissionsManager.UserGuid, "COMPANY");
						rel.SaveRelation(itemStore);
					}

					// Only newly saved contacts are returned; matched duplicates are reported
					// through DuplicatedItems instead.
					items.Add(contact);
					CreateEmailGeneralRelation(mailGuid, contact.ItemGuid, "Contacts");
					CreateCategoriesRelations(mailItem, contact);
				}
			}

			convertedItems = items;
			return true;
		}

		private Dictionary<string, string> GetContactFromMail(IOfficeMailItem mailItem)
		{
			// When the current user sent the mail, each To recipient becomes a candidate;
			// otherwise only the sender does.
			if (mailItem.IsCurrentUserEmailSender())
			{
				return mailItem.GetRecipientsAddressItems(RecipientType.To).Select(x => GetRecipientNameAndAddress(x.Name, x.SmtpAddress)).ToDictionary(y => y.Key, y => y.Value);
			}
			var kv = GetRecipientNameAndAddress(mailItem.SenderName, mailItem.SenderEmailAddress);
			return new Dictionary<string, string> { { kv.Key, kv.Value } };
		}

		private KeyValuePair<string, string> GetRecipientNameAndAddress(string name, string emailAddress)
		{
			if (string.IsNullOrEmpty(name) || name.IndexOf("@") > 0)
			{
				name = NamingStandards.GetContactNameFromEmail(emailAddress);
			}

			return new KeyValuePair<string, string>(emailAddress, name);
		}

		/// <summary>
		/// Returns null for empty text or for a value with no entry of that enumeration type, so
		/// the caller can skip the field.
		/// </summary>
		private Guid? GetEnumerationValueGuid(string enumValue, string enumType)
		{
			if (string.IsNullOrEmpty(enumValue))
			{
				return null;
			}
			var enumValueItem = enumerationsManager.GetEnumValueItemByValue(enumValue, enumType, false);
			if (enumValueItem == null)
			{
				return null;
			}
			return enumValueItem.ItemGuid;
		}
	}
}
