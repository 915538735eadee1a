/*
 * Builds a lead from a mail as a list of field values and relation descriptors, which
 * ConvertToLeadOrProjectHelperBase.TryCreateItems loads into a new item and saves. The title comes
 * from the caller's value or the subject. The contact person and company found for the mail's
 * address become relations, or, when none exist, their names are written as text fields. The
 * contact's phone and the company's address fields are copied in as well.
 */
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Interfaces.Office;
using System;
using System.Collections.Generic;
using System.Linq;
using jalsaRen.Core.Data;
using jalsaRen.Core.Data.Helpers;

namespace jalsaRen.Core.Helpers.ConvertTo
{
	public class ConvertToLeadHelper : ConvertToLeadOrProjectHelperBase
	{
		public ConvertToLeadHelper(IItemStore itemStore, PermissionsManager permissionsManager) : base(itemStore, permissionsManager)
		{ }

		protected override string ConvertToFolderName => "Leads";

		public override bool IsGdprRelevant => true;

		public override void GetCopyItemInfo(IOfficeMailItem mailItem, out CopyItemInfo[] copyItemInfo, out CopyItemRelationInfo[] copyItemRelationInfo, Guid? mailGuid = null, string senderControlValue = null)
		{
			var copyInfoList = new List<CopyItemInfo>();
			var copyItemRelationInfoList = new List<CopyItemRelationInfo>();
			// May be null, in which case no Email value is set and no contact or company is looked
			// up.
			var contactPersonAddressItem = GetContactPersonAddressItem(mailItem);
			if (contactPersonAddressItem != null)
			{
				copyInfoList.Add(new CopyItemInfo("Email", contactPersonAddressItem.SmtpAddress));
			}
			// A null or empty senderControlValue falls back to the subject.
			copyInfoList.Add(new CopyItemInfo("FileAs", string.IsNullOrEmpty(senderControlValue) ? mailItem.Subject : senderControlValue));
			// The receive date is set only for a mail that has been sent.
			if (mailItem.Sent)
			{
				copyInfoList.Add(new CopyItemInfo("ReceiveDate", mailItem.SentOn));
			}

			var enumerationsManager = new EnumerationsManager(itemStore);
			// The origin is looked up by name; if that enumeration value is absent the field is
			// left out.
			var enumValueItem = enumerationsManager.GetEnumValueItemByName(@"LeadOrigin - Email", "LeadOrigin");
			if (enumValueItem != null)
			{
				copyInfoList.Add(new CopyItemInfo("LeadOriginEn", (Guid?)enumValueItem.ItemGuid));
			}

			// The current user is linked with a GENERAL relation on every lead built here.
			copyItemRelationInfoList.Add(new CopyItemRelationInfo(permissionsManager.UserGuid, "Users", "GENERAL", false));
			ProcessContactPersonAndCompany(contactPersonAddressItem, copyInfoList, copyItemRelationInfoList, out var contactPerson, out var company);
			ProcessContactInformation(contactPerson, company, copyInfoList);
			// Mail relations are added only when the caller passes the mail's guid, as
			// TryCreateItems does.
			if (mailGuid.HasValue)
			{
				ProcessRelations(mailGuid.Value, contactPerson?.ItemGuid, company?.ItemGuid, copyItemRelationInfoList);
			}

			copyItemInfo = copyInfoList.ToArray();
			copyItemRelationInfo = copyItemRelationInfoList.ToArray();
		}

		private void ProcessContactInformation(OutlookItem contactPerson, OutlookItem company, List<CopyItemInfo> copyItemInfo)
		{
			if (contactPerson != null)
			{
				var phone = ContactsHelper.GetPhoneFromContact(contactPerson);
				if (!string.IsNullOrEmpty(phone))
				{
					copyItemInfo.Add(new CopyItemInfo("Phone", phone));
				}
			}

			if (company != null)
			{
				// Each company address field is copied to the lead field of the same row, with
				// CountryEn typed as a Guid and the rest as strings; fields whose value is null
				// are skipped.
				foreach (var item in new[]
						 {
					new { SourceField = "Address1City", TargetField = "City", Type = typeof(string) },
					new { SourceField = "Address1Street", TargetField = "Street", Type = typeof(string) },
					new { SourceField = "Address1PostalCode", TargetField = "Zip", Type = typeof(string) },
					new { SourceField = "Address1State", TargetField = "State", Type = typeof(string) },
					new { SourceField = "Address1CountryEn", TargetField = "CountryEn", Type = typeof(Guid) },
					new { SourceField = "Address1POBox", TargetField = "POBox", Type = typeof(string) }
				})
				{
					var value = company[item.SourceField];
					if (value != null)
					{
						copyItemInfo.Add(new CopyItemInfo(item.TargetField, value, item.Type));
					}
				}
			}
		}

		protected override void ProcessContactPerson(AddressItem addressItem, OutlookItem contactPerson, List<CopyItemInfo> copyItemInfo, List<CopyItemRelationInfo> relations)
		{
			if (contactPerson != null)
			{
				relations.Add(new CopyItemRelationInfo(contactPerson.ItemGuid, "Contacts", "CONTACTPERSON", false));
				relations.Add(new CopyItemRelationInfo(contactPerson.ItemGuid, "Contacts", "GENERAL", false));
				return;
			}

			// With no existing contact, the lead holds only a name: the display name, or one
			// derived from the address when the name is empty or contains @ past index 0.
			var contactName = string.IsNullOrEmpty(addressItem.Name) || addressItem.Name.IndexOf("@") > 0 ? NamingStandards.GetContactNameFromEmail(addressItem.SmtpAddress) : addressItem.Name;
			copyItemInfo.Add(new CopyItemInfo("ContactPerson", contactName));
		}

		protected override void ProcessCompany(AddressItem addressItem, OutlookItem company, List<CopyItemInfo> copyItemInfo, List<CopyItemRelationInfo> relations)
		{
			if (company != null)
			{
				relations.Add(new CopyItemRelationInfo(company.ItemGuid, "Companies", "CUSTOMER", false));
				relations.Add(new CopyItemRelationInfo(company.ItemGuid, "Companies", "GENERAL", false));
				return;
			}

			// With no existing company, a company name derived from the address goes into Customer
			// as plain text.
			copyItemInfo.Add(new CopyItemInfo("Customer", NamingStandards.GetCompanyNameFromEmail(addressItem.SmtpAddress)));
		}
	}
}
