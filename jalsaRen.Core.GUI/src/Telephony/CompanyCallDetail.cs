/*
 * Lists a company's street, city and country name as detail rows, and throws ArgumentException for
 * an item from any folder other than Companies; an empty field adds no row.
 */
using jalsaRen.Core.Data;
using jalsaRen.Core.Interfaces;
using System;

namespace jalsaRen.Core.GUI.Telephony
{
	public partial class CompanyCallDetail : CallDetailBase
	{
		public CompanyCallDetail() { // for designer only
			InitializeComponent();
		}

		public CompanyCallDetail(ILocalItemStore itemStore, OutlookItem companyItem, System.Windows.Forms.MouseEventHandler mouseEventHandler) : base(itemStore, mouseEventHandler)
		{
			InitializeComponent();
			if (companyItem.FolderName != "Companies")
				throw new ArgumentException("'" + companyItem.FolderName + "' is invalid FolderName", nameof(companyItem));

			AddDetail(companyItem, nameof(FieldNames.Company.Address1Street));
			AddDetail(companyItem, nameof(FieldNames.Company.Address1City));
			AddCountryDetail(companyItem, nameof(FieldNames.Company.Address1CountryEn));
		}
	}
}
