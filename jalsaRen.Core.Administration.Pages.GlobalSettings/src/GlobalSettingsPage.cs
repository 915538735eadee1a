/*
 * Shows every global setting in a grid grouped by category and lets the user edit a setting by
 * double-clicking its row. LoadPage reads the category names and the settings from the item store.
 * The settings are kept both in a list, which the grid binds to, and in a dictionary by item id,
 * and both hold the same GlobalSetting objects. Editing loads a fresh copy of the item and hands
 * it to the editor chosen by the setting's name. After an OK result, the settings are reloaded
 * while the grid's focus and view state are kept.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

using jalsaRen.Core.Administration.AdministrationPage;
using jalsaRen.Core.Administration.Pages.GlobalSettings.Dialogs;
using jalsaRen.Core.Data;
using jalsaRen.Core.Enums;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI.Common;
using MessageBoxHelper = jalsaRen.Core.Administration.AdministrationPage.MessageBoxHelper;
using jalsaRen.Core.GUI.Common.DataGrid;
using jalsaRen.Core.GUI.Common.Dialogs;
using jalsaRen.Core.Resources;

namespace jalsaRen.Core.Administration.Pages.GlobalSettings
{
	public partial class GlobalSettingsPage : AdministrationPageBase
	{
		/// <summary>
		/// Lookup by item id into the same objects that globalSettingsList holds.
		/// </summary>
		Dictionary<Guid, GlobalSetting> globalSettings = new Dictionary<Guid, GlobalSetting>();
		List<GlobalSetting> globalSettingsList = new List<GlobalSetting>();
		/// <summary>
		/// Category id and localized name pairs used by the category lookup editor to show names in
		/// place of ids.
		/// </summary>
		List<KeyValuePair<Guid, string>> categories = new List<KeyValuePair<Guid, string>>();

		public GlobalSettingsPage()
		{
			InitializeComponent();

			// Bit settings store "1" for on; the value cell shows a check mark for "1" and a cross
			// for any other value. Group rows are skipped because they have no GlobalSetting
			// behind them.
			gridView.CustomDrawCell += (sender, e) =>
			{
				if ((e.Column.FieldName != "DisplayText") ||
					!((ColumnView)gridView).IsDataRow(e.RowHandle))
					return;

				var globalSetting = (GlobalSetting)((BaseView)gridView).GetRow(e.RowHandle);

				if (globalSetting.Type != GlobalSettingsType.Bit) return;
				e.DisplayText = (string)e.CellValue == "1" ? "✓" : "✕";
			};
		}

		public override AdminPageEditAbilityEnum EditAbility
		{
			// The page can only be edited when connected to the jalsaRen server.
			get { return AdminPageEditAbilityEnum.Edit; }
		}

		public override int Index
		{
			get { return 2; }
		}

		public override void InitUserInterface()
		{
			// The grid is unbound while the page loads, so it never shows a list that is being
			// cleared and refilled.
			grdGlobalSettings.DataSource = null;
		}

		public override void EndInitUserInterface()
		{
			// categories is replaced by LoadPage, so this binding picks up the loaded names only
			// if it runs after LoadPage.
			lueCategory.DataSource = categories;
			((ColumnView)gridView).Columns["Category"].Group();

			grdGlobalSettings.DataSource = globalSettingsList;
		}

		public override void LoadPage()
		{
			LoadCategoriesFromEnumValues();
			LoadSettings();
		}

		void LoadCategoriesFromEnumValues()
		{
			const string enumValuesFolder = "EnumValues";
			var categoryType = AdministrationInterface.ItemStore.SearchItems(
				"EnumName = 'GlobalSettingsCategory'", "EnumTypes").First().ItemGuid;
			var filter = $"EnumType = '{categoryType}'";
			var enumValueItems = AdministrationInterface.ItemStore.SearchItems(filter, enumValuesFolder);
			// Each pair takes the key from ItemID and the text from the field named by the current
			// two-letter language code.
			categories = new OutlookItemCollectionMaker<Guid, string>(enumValueItems)
			   .GetListOfPairsFromArray("ItemID", TwoLetterLangCode);
		}

		void LoadSettings()
		{
			// The list is cleared in place rather than replaced, so the grid's data source stays
			// the same list object across reloads.
			globalSettingsList.Clear();
			globalSettings.Clear();

			var globalSettingsOutlookItems = AdministrationInterface.ItemStore.GetGlobalSettings();
			if (globalSettingsOutlookItems != null)
			{
				foreach (var item in globalSettingsOutlookItems)
				{
					var ret = new GlobalSetting(item, TwoLetterLangCode);
					// Dictionary.Add throws if two stored items share an item id.
					globalSettings.Add(item.ItemGuid, ret);
					globalSettingsList.Add(ret);
				}
			}
		}

		void RefreshSettings()
		{
			gridView.BeginDataUpdate();

			try
			{
				// The grid's focus and view state are captured by ItemID before the rows are
				// rebuilt and restored afterwards, so the focused setting stays focused after an
				// edit.
				var saver = new GlobalSettingsGridUserStateKeeper(gridView);
				saver.SaveGridUserState();
				LoadSettings();
				gridView.RefreshData();
				saver.RestoreGridUserState();
			}
			finally
			{
				gridView.EndDataUpdate();
			}
		}

		public override void OnEdit()
		{
			try
			{
				var globalSettingsID = gridView.FocusedItemGuid;
				// No focused data row, for example on a group row or an empty grid, means there is
				// nothing to edit.
				if (!globalSettingsID.HasValue) return;

				// The item is loaded fresh from the store, so the editor works on the stored data
				// rather than on the grid row.
				var globalSettingItem = AdministrationInterface.ItemStore.LoadItem(globalSettingsID.Value, "GlobalSettings");

				if (globalSettingItem != null)
				{
					if (DialogResult.OK != ShowGlobalSettingDialog(globalSettingItem))
					{
						return; // canceled, nothing to save
					}
					globalSettings[globalSettingsID.Value].DisplayText = GlobalSettingsItemHelper.GetDisplayText(globalSettingItem);
					RefreshSettings();
				}
				else
				{
					MessageBoxHelper.Show(this.GetResourceString("WarnGlobalSettingDoesNotExists"), this);
				}
			}
			finally
			{
				Cursor = Cursors.Default;
			}
		}

		private DialogResult ShowGlobalSettingDialog(OutlookItem item)
		{
			if (item == null) throw new ArgumentNullException(nameof(item));

			return GlobalSettingsEditorsFactory
				.GetEditor(Convert.ToString(item["Name"]))
				.ShowEditor(AdministrationInterface, item);
		}

		private void grdGlobalSettings_RowDoubleClick(object sender, EventArgs e)
		{
			OnEdit();
		}
	}

	/// <summary>
	/// Keeps grid user state using the ItemID column as the row key.
	/// </summary>
	internal class GlobalSettingsGridUserStateKeeper : GenericGridUserStateKeeper<Guid>
	{
		public GlobalSettingsGridUserStateKeeper(GridView gridView)
			: base(gridView, "ItemID")
		{

		}
	}
}
