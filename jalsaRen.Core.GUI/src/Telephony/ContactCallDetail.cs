/*
 * Lists a contact's details as rows: the related company's name as a clickable link, then the
 * department, then one address.
 */
using jalsaRen.Core.Data;
using jalsaRen.Core.Data.Helpers;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;
using System;

namespace jalsaRen.Core.GUI.Telephony
{
	public partial class ContactCallDetail : CallDetailBase
	{
		public ContactCallDetail() // for designer only
		{
			InitializeComponent();
		}
		public ContactCallDetail(ILocalItemStore itemStore, OutlookItem contactItem, System.Windows.Forms.MouseEventHandler mouseEventHandler) : base(itemStore, mouseEventHandler)
		{
			InitializeComponent();
			// Only items from the Contacts folder are accepted.
			if (contactItem.FolderName != "Contacts")
				throw new ArgumentException("'" + contactItem.FolderName + "' is invalid FolderName", nameof(contactItem));

			OutlookItem companyItem = GetRelatedCompany(contactItem.ItemGuid); // can be null
			if (companyItem is not null)
			{
				AddDetail(companyItem, nameof(FieldNames.Company.CompanyName), true);
			}
			// The company's department is passed as the second GetString argument; with no related
			// company that argument is null.
			AddDetail(contactItem.GetString(nameof(FieldNames.Contact.Department), companyItem?.GetString(nameof(FieldNames.Company.Department))));
			// The contact's business address is used when its street or city is set; otherwise the
			// company's Address1 is used, and with no related company no address rows appear.
			if (!string.IsNullOrEmpty(contactItem.GetString(nameof(FieldNames.Contact.BusinessAddressStreet))) || !string.IsNullOrEmpty(contactItem.GetString(nameof(FieldNames.Contact.BusinessAddressCity))))
			{
				AddDetail(contactItem, nameof(FieldNames.Contact.BusinessAddressStreet));
				AddDetail(contactItem, nameof(FieldNames.Contact.BusinessAddressCity));
				AddCountryDetail(contactItem, nameof(FieldNames.Contact.BusinessAddressCountryEn));
			}
			else
			{
				if (companyItem is not null)
				{
					AddDetail(companyItem, nameof(FieldNames.Company.Address1Street));
					AddDetail(companyItem, nameof(FieldNames.Company.Address1City));
					AddCountryDetail(companyItem, nameof(FieldNames.Company.Address1CountryEn));
				}
			}
		}

		private OutlookItem GetRelatedCompany(Guid contactGuid)
		{
			ContactsHelper contactsHelper = new (this.itemStore);
			Guid? companyGuid = contactsHelper.GetRelatedCompanyGuid(contactGuid);

			// When no related company GUID is found this returns null without loading; otherwise
			// the company is loaded from the Companies folder.
			return companyGuid is null ? null : this.itemStore.LoadItem(companyGuid.Value, "Companies");
		}
	}
}
