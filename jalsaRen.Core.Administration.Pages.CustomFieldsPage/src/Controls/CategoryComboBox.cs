/*
 * Provides a combo box of custom-field categories: Initialize puts one fixed not-categorized entry
 * first, then one entry per value of the CustomFieldCategory enumeration. Callers read the choice
 * back as a nullable Guid and restore a stored choice through SelectEnumItem, which can only find
 * non-null Guids after Initialize has filled the list.
 */
using System;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using jalsaRen.Core.Administration.AdministrationPage;
using jalsaRen.Core.Data;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core.Administration.Pages.CustomFieldsPage.Controls
{
	public class CategoryComboBox : ComboBoxEdit
	{
		/// <summary>
		/// This one instance is both added to the list and assigned by SelectEnumItem(null), so
		/// that selection points at an entry already in the list.
		/// </summary>
		private CategoryEnumItem notCategorizedEnumItem = new CategoryEnumItem(null, CategoryEnumItem.NotCategorizedLabel);

		public void Initialize(jalsaRenWSManagementStore connection)
		{
			Properties.Items.Add(notCategorizedEnumItem);

			EnumerationsManager enumerationsManager = new EnumerationsManager(connection, false);
			EnumValueItem[] categoryEnumValueItems = enumerationsManager.LoadEnumeration("CustomFieldCategory");

			// With no categories this returns before SelectedIndex = 0, so nothing is selected
			// even though the not-categorized entry is listed.
			if (categoryEnumValueItems.IsEmpty())
				return;

			foreach (EnumValueItem categoryEnumValueItem in categoryEnumValueItems)
			{
				Properties.Items.Add(new CategoryEnumItem(categoryEnumValueItem));
			}

			SelectedIndex = 0;
		}

		public Guid? GetSelectedItemGuid()
		{
			if (EditValue is CategoryEnumItem)
				return (EditValue as CategoryEnumItem).ItemGuid;
			else
				return null;
		}

		public void SelectEnumItem(Guid? itemGuid)
		{
			if (itemGuid == null)
			{
				EditValue = notCategorizedEnumItem;
				return;
			}

			foreach (object enumItem in Properties.Items)
			{
				if ((enumItem as CategoryEnumItem).ItemGuid == itemGuid)
				{
					EditValue = enumItem;
					return;
				}
			}

			// An unknown Guid throws rather than keeping the previous selection.
			throw new System.ArgumentException("ItemGuid");
		}
	}
}
