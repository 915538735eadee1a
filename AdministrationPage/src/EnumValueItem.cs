/*
 * Wraps OutlookItem records for list display, showing each one's "en" value as its text and
 * exposing its ItemID. GetCategoriesList searches "EnumValues" for items whose EnumType belongs to
 * an enum type with the given name, and it wraps each hit.
 */
using System;
using jalsaRen.Core.DataInterface;
using jalsaRen.Shared;
using System.Collections.Generic;
using jalsaRen.Core.WSDataInterface;

namespace AdministrationPage
{
	
	public class EnumValueItem
	{
		private OutlookItem _categoryItem;

		public string ItemID
		{
			get{return this._categoryItem.ItemID;}
		}

		public EnumValueItem( OutlookItem categoryItem )
		{
			this._categoryItem = categoryItem;
		}

		public override string ToString()
		{
			return this._categoryItem["en"].ToString();
		}


		public static List<EnumValueItem> GetCategoriesList(jalsaRenItemStore connection, string enumName)
		{
			List<EnumValueItem> categoryItems = new List<EnumValueItem>();

			string safeEnumName = enumName == null ? null : enumName.Replace("'", "''");
			string paramter = "EnumType IN ( Select ItemGUID from EWD_EnumTypes where EnumName='" + safeEnumName + "')";
			OutlookItem[] categories = connection.SearchItems(paramter, "EnumValues");
			// A null or empty search result gives an empty list, not null.
			if ((categories != null) && (categories.Length > 0))
			{
				foreach (OutlookItem categoryItem in categories )
				{
					categoryItems.Add( new EnumValueItem( categoryItem ) );						
				}
			}

			return categoryItems;
		}
	}
}
