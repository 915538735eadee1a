/*
 * Builds a project from a mail as field values and relation descriptors for
 * ConvertToLeadOrProjectHelperBase to save. The name and title come from the caller's value or the
 * subject, the start is the current local time, and the origin is the enumeration value "email" if
 * it exists. An existing contact person and company become CONTACTPERSON, CUSTOMER and GENERAL
 * relations; unlike leads, a missing one leaves no text field.
 */
using jalsaRen.Core.Data;
using jalsaRen.Core.Data.Helpers;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Interfaces.Office;
using System.Collections.Generic;

namespace jalsaRen.Core.Helpers.ConvertTo
{
	public class ConvertToProjectHelper : ConvertToLeadOrProjectHelperBase
	{
		public ConvertToProjectHelper(IItemStore itemStore, PermissionsManager permissionsManager) : base(itemStore, permissionsManager)
		{ }

		protected override string ConvertToFolderName => @"Projects";

		public override bool IsGdprRelevant => true;

		public override void GetCopyItemInfo(IOfficeMailItem mailItem, out CopyItemInfo[] copyItemInfo, out CopyItemRelationInfo[] copyItemRelationInfo, System.Guid? mailGuid = null, string senderControlValue = null)
		{
			var copyInfoList = new List<CopyItemInfo>();
			var copyItemRelationInfoList = new List<CopyItemRelationInfo>();
			var contactPersonAddressItem = GetContactPersonAddressItem(mailItem);
			// A null or empty senderControlValue makes the subject serve as both ProjectName and
			// FileAs.
			var projectName = string.IsNullOrEmpty(senderControlValue) ? mailItem.Subject : senderControlValue;
			copyInfoList.Add(new CopyItemInfo("ProjectName", projectName));
			copyInfoList.Add(new CopyItemInfo("FileAs", projectName));
			copyInfoList.Add(new CopyItemInfo("ProjectStart", System.DateTime.Now));

			var enumerationsManager = new EnumerationsManager(itemStore);
			// Looked up by value, whereas the lead origin is looked up by name; when absent the
			// field is left out.
			var enumValueItem = enumerationsManager.GetEnumValueItemByValue("email", "ProjectOrigin", false);
			if (enumValueItem != null)
			{
				copyInfoList.Add(new CopyItemInfo("ProjectOriginEn", (System.Guid?)enumValueItem.ItemGuid));
			}

			ProcessContactPersonAndCompany(contactPersonAddressItem, copyInfoList, copyItemRelationInfoList, out var contactPerson, out var company);
			// Mail relations are added only when the caller passes the mail's guid.
			if (mailGuid.HasValue)
			{
				ProcessRelations(mailGuid.Value, contactPerson?.ItemGuid, company?.ItemGuid, copyItemRelationInfoList);
			}

			copyItemInfo = copyInfoList.ToArray();
			copyItemRelationInfo = copyItemRelationInfoList.ToArray();
		}

		protected override void ProcessContactPerson(AddressItem addressItem, OutlookItem contactPerson, List<CopyItemInfo> copyItemInfo, List<CopyItemRelationInfo> relations)
		{
			// No text fallback here: without an existing contact nothing is added.
			if (contactPerson == null)
			{
				return;
			}
			relations.Add(new CopyItemRelationInfo(contactPerson.ItemGuid, "Contacts", "CONTACTPERSON", false));
			relations.Add(new CopyItemRelationInfo(contactPerson.ItemGuid, "Contacts", "GENERAL", false));
		}

		protected override void ProcessCompany(AddressItem addressItem, OutlookItem company, List<CopyItemInfo> copyItemInfo, List<CopyItemRelationInfo> relations)
		{
			// Without an existing company nothing is added, not even a Customer name.
			if (company == null)
			{
				return;
			}

			relations.Add(new CopyItemRelationInfo(company.ItemGuid, "Companies", "CUSTOMER", false));
			relations.Add(new CopyItemRelationInfo(company.ItemGuid, "Companies", "GENERAL", false));
		}
	}
}
