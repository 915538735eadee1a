/*
 * Fills a DevExpress checked combo box with one item per module folder name, ordered by the
 * module's friendly name, and converts between the checked items and a semicolon-joined string of
 * folder names. Initialize must run first, because GetCheckedFolderNames and LoadFromData do
 * nothing useful while the item list is empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using jalsaRen.Core.Administration.AdministrationPage;
using jalsaRen.Core.Data;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Modules;

namespace jalsaRen.Core.Administration.Pages.ReportsPage.Controls
{
	public class FolderNamesCheckedComboBox : CheckedComboBoxEdit
	{
		public void Initialize(jalsaRenWSManagementStore connection)
		{
			// ToDictionary keys on FolderName, so each module's folder name must be distinct.
			// Ordering by the friendly name with the culture comparer lists items alphabetically
			// for the user's culture.
			foreach (var module in connection.GetModules(true).ToDictionary(x => (string)x["FolderName"], y => ModuleManager.GetModuleFriendlyName((string)y["FolderName"])).OrderBy(x => x.Value, AdministrationPageBase.CurrentCultureStringComparer))
			{
				Properties.Items.Add(new ModuleItem(module.Key, module.Value));
			}
		}

		public string GetCheckedFolderNames()
		{
			if (Properties.Items.IsEmpty())
				return null;

			var names = new List<string>();

			foreach (CheckedListBoxItem item in Properties.Items)
			{
				if (item.CheckState == CheckState.Checked)
				{
					names.Add(((ModuleItem)item.Value).FolderName);
				}
			}

			if (names.Count == 0)
				return null;

			// Sorting makes the text independent of list order, so the same checked set always
			// gives the same string: checking "B" and "A" gives "A;B".
			names.Sort();

			return string.Join(";", names.ToArray());
		}

		public void LoadFromData(OutlookItem reportItem)
		{
			var data = reportItem.GetString("Data");
			var checkedModules = data?.GetItemDataDisplayText("Modules");

			SetCheckedStateOnItems(checkedModules);
		}

		private void SetCheckedStateOnItems(string checkedModules)
		{
			// This only ever sets items to Checked, so items that are already checked stay
			// checked.
			if (string.IsNullOrEmpty(checkedModules) || Properties.Items.IsEmpty())
				return;

			var items = checkedModules.Split(';');
			foreach (var item in items)
			{
				foreach (CheckedListBoxItem listItem in Properties.Items)
				{
					// Names that match no item are ignored.
					if (((ModuleItem)listItem.Value).FolderName == item)
					{
						listItem.CheckState = CheckState.Checked;
						break;
					}
				}
			}
		}
	}
}
