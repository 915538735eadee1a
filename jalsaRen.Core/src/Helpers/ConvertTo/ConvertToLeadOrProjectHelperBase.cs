/*
 * Shared flow for turning a mail into a lead or project item. A mail is converted only when
 * nothing in the target folder is yet linked to it through OUTLOOKPROJECT. TryCreateItems asks the
 * subclass's GetCopyItemInfo for field values and relations, loads them into a new item, saves it,
 * and only then copies the relations onto it. The subclasses' ProcessContactPerson and
 * ProcessCompany decide how a found or missing contact and company are recorded, and projects also
 * get a default team.
 */
using jalsaRen.Core.Data;
using jalsaRen.Core.Data.Copying;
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
    using RelationsManager = jalsaRen.Core.Data.RelationsManager;
	public abstract class ConvertToLeadOrProjectHelperBase : ConvertEmailHelperBase
	{
		public abstract void GetCopyItemInfo(IOfficeMailItem mailItem, out CopyItemInfo[] copyItemInfo, out CopyItemRelationInfo[] copyItemRelationInfo, Guid? mailGuid = null, string senderControlValue = null);

		protected abstract void ProcessCompany(AddressItem addressItem, OutlookItem company, List<CopyItemInfo> copyItemInfo, List<CopyItemRelationInfo> relations);

		protected abstract void ProcessContactPerson(AddressItem addressItem, OutlookItem contactPerson, List<CopyItemInfo> copyItemInfo, List<CopyItemRelationInfo> relations);

		public ConvertToLeadOrProjectHelperBase(IItemStore itemStore, PermissionsManager permissionsManager) : base(itemStore, permissionsManager) { }

		protected override bool ShouldEmailBeConverted(Guid mailGuid, string folderName, out IEnumerable<ItemIdentificator> existingItems)
		{
			// existingItems is set in both cases, so callers also get the items the mail was
			// already converted to.
			existingItems = relationManager.GetRelatedItemIdentificators(mailGuid, "OUTLOOKPROJECT", folderName, null);
			return existingItems.IsEmpty();
		}

		protected override bool TryCreateItems(IOfficeMailItem mailItem, Guid mailGuid, out IEnumerable<ItemIdentificator> convertedItems)
		{
			// The mail guid is passed so the copy info includes the mail relations.
			GetCopyItemInfo(mailItem, out var copyItemInfo, out var copyItemRelationInfo, mailGuid);
			var item = new OutlookItem(ConvertToFolderName);
			item.LoadCopyItemInfo(copyItemInfo);
			new CurrencyExchangeRateHelper(itemStore, false).SetEmptyPriceChangedFields(item);
			if (!MandatoryUniqueFieldsHelper.SaveItemAndResolveUniqueFieldsDuplicatedValues(itemStore, permissionsManager, item))
			{
				convertedItems = null;
				return false;
			}

			convertedItems = new ItemIdentificator[] { item };
			// Relations are copied only after a successful save, once the item has its ItemGuid; a
			// failed save returns false with none copied.
			new CopyRelationManager<IItemStore>(itemStore, permissionsManager).CopyRelations(item, copyItemRelationInfo);
			// Only projects get a default team; leads skip this step.
			if (item.FolderName == "Projects")
			{
				new ProjectsHelper(itemStore).CreateDefaultTeam(item.ItemGuid, permissionsManager);
			}

			CreateCategoriesRelations(mailItem, item);
			return true;
		}

		/// <summary>
		/// The mail becomes this item's OUTLOOKPROJECT relation only if the mail has none yet;
		/// otherwise it is linked as GENERAL. The mail-to-contact and mail-to-company relations are
		/// created at once rather than queued in the list, so they exist before the new item is
		/// saved.
		/// </summary>
		protected void ProcessRelations(Guid emailGuid, Guid? contactPersonGuid, Guid? companyGuid, List<CopyItemRelationInfo> relations)
		{
			if (!itemStore.IsRelationPresent(emailGuid, "OUTLOOKPROJECT"))
			{
				relations.Add(new CopyItemRelationInfo(emailGuid, "Emails", "OUTLOOKPROJECT", true));
			}
			else
			{
				relations.Add(new CopyItemRelationInfo(emailGuid, "Emails", "GENERAL", false));
			}

			if (contactPersonGuid.HasValue)
			{
				CreateEmailGeneralRelation(emailGuid, contactPersonGuid.Value, "Contacts");
			}

			if (companyGuid.HasValue)
			{
				CreateEmailGeneralRelation(emailGuid, companyGuid.Value, "Companies");
			}
		}

		/// <summary>
		/// Finds the contact person and the company of the address and adds what they give; a mail
		/// sent by the current user to no To recipient (no address) gives neither.
		/// </summary>
		protected void ProcessContactPersonAndCompany(AddressItem addressItem, List<CopyItemInfo> copyItemInfo, List<CopyItemRelationInfo> relations, out OutlookItem contactPerson, out OutlookItem company)
		{
			contactPerson = null;
			company = null;
			if (addressItem == null)
			{
				return;
			}

			// The contact is looked up first because the company search starts from it.
			contactPerson = GetContactPerson(addressItem);
			ProcessContactPerson(addressItem, contactPerson, copyItemInfo, relations);
			company = GetCompany(addressItem, contactPerson);
			ProcessCompany(addressItem, company, copyItemInfo, relations);
		}

		protected OutlookItem GetCompany(AddressItem addressItem, OutlookItem contactPerson)
		{
			// A company linked to the contact through COMPANY takes precedence; the address lookup
			// is the fallback, and the only path when no contact was found.
			var company = GetCompanyByContactPersonRelation(contactPerson);

			if (company != null)
			{
				return company;
			}

			return GetCompanyByEmail(addressItem);
		}

		private OutlookItem GetCompanyByContactPersonRelation(OutlookItem contactPerson)
		{
			if (contactPerson == null)
			{
				return null;
			}

			return relationManager.GetSingleRelatedItem(contactPerson.ItemGuid, "COMPANY");
		}

		private OutlookItem GetCompanyByEmail(AddressItem addressItem)
		{
			return GetCompanyByEmail(addressItem.SmtpAddress);
		}

		protected OutlookItem GetContactPerson(AddressItem addressItem)
		{
			// Matches the address against any of the three e-mail fields and excludes removed
			// contacts; the state is formatted in as its integer, while the address is passed as a
			// query parameter. When several contacts match, the first one returned is used.
			const string query = @"(Email1Address = @ContactEmailAddress OR Email2Address = @ContactEmailAddress OR Email3Address = @ContactEmailAddress) AND ItemState <> {0}";
			var queryParameters = new[] { new DbQueryParameter("@ContactEmailAddress", addressItem.SmtpAddress) };
			var companyPersonItem = itemStore.SearchItems(string.Format(query, (int)ItemState.isRemoved), "Contacts", queryParameters);
			if (companyPersonItem == null)
			{
				return null;
			}

			return companyPersonItem.FirstOrDefault();
		}
	}
}
