/*
 * Edits one of the three Pohoda VAT rate settings in a dialog that can only be closed with OK once
 * the new rate differs from the other two. The closing handler reads the dialog's value and
 * compares it with the stored values of the two other settings. If any of them match, it shows a
 * warning and cancels the close, so the user stays in the dialog. For example, setting
 * PohodaLowVAT to 21 while PohodaHighVAT is stored as 21 keeps the dialog open.
 */
using System;
using System.Linq;
using System.Windows.Forms;

using jalsaRen.Core.Administration.AdministrationPage;
using jalsaRen.Core.Administration.Pages.GlobalSettings.Dialogs;
using jalsaRen.Core.Data;
using jalsaRen.Core.Enums;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI.Common;
using MessageBoxHelper = jalsaRen.Core.Administration.AdministrationPage.MessageBoxHelper;

namespace jalsaRen.Core.Administration.Pages.GlobalSettings.GlobalSettingsEditors
{
	class PohodaVatRateValidatingEditor : BasicGlobalSettingsEditor
	{
		const string POHODA_HIGH_VAT = "PohodaHighVAT";
		const string POHODA_LOW_VAT = "PohodaLowVAT";
		const string POHODA_THIRD_VAT = "PohodaThirdVAT";

		/// <summary>
		/// The names compared against one another; the setting being edited is left out of its own
		/// comparison.
		/// </summary>
		string[] globalSettingsNames = new string[]
		{
			POHODA_HIGH_VAT,
			POHODA_LOW_VAT,
			POHODA_THIRD_VAT
		};

		/// <summary>
		/// This does not call base.ShowEditor, because it has to hook the dialog's closing event
		/// before the dialog is shown.
		/// </summary>
		public override DialogResult ShowEditor(Administration.AdministrationPage.IAdministrationInterface administrationInterface, OutlookItem editItem)
		{
			GlobalSettingsType type = (GlobalSettingsType)editItem.GetByte("Type").Value;

			using (GlobalSettingsDialogBase editorDialog = GetEditorDialog(type, administrationInterface, editItem))
			{
				// FormClosing is used because setting e.Cancel there keeps the modal dialog open
				// instead of returning OK with a duplicate value.
				editorDialog.FormClosing += OnEditorDialogClosing;

				return editorDialog.ShowDialog();
			}
		}

		private void OnEditorDialogClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			GlobalSettingsDialogBase editorDialog = (GlobalSettingsDialogBase)sender;

			if (editorDialog.DialogResult == System.Windows.Forms.DialogResult.OK)
			{
				if (!ValidateGlobalSettingsValue(editorDialog))
				{
					e.Cancel = true;
				}
			}
		}

		private bool ValidateGlobalSettingsValue(GlobalSettingsDialogBase editorDialog)
		{
			var settingName = (string)editorDialog.GlobalSettingsItem["Name"];
			if (settingName != POHODA_HIGH_VAT && settingName != POHODA_LOW_VAT && settingName != POHODA_THIRD_VAT)
			{
				// Only the three Pohoda names are accepted, so an editor registered under any
				// other name fails when the user presses OK.
				throw new InvalidOperationException(settingName + " is unknown Pohoda VAT rate setting name");
			}
			return CheckIfValueIsUnique(editorDialog.ItemStore, settingName, Convert.ToInt32(editorDialog.Value));
		}

		private bool CheckIfValueIsUnique(jalsaRenWSManagementStore itemStore, string settingName, int value)
		{
			foreach (var pohodaValue in globalSettingsNames.Where(x => x != settingName))
			{
				if (GetSettingValue(itemStore, pohodaValue) == value)
				{
					MessageBoxHelper.ShowWarning(this.GetResourceString("WarnPohodaVatRatesCannotBeSame"), null);
					return false;
				}
			}
			return true;
		}

		private int GetSettingValue(jalsaRenWSManagementStore itemStore, string settingName)
		{
			// Each check makes a new manager and reads the stored value. A missing setting falls
			// back to "-1", and a value that is not an integer also becomes -1.
			var value = new GlobalSettingsManager(itemStore, null).GetSetting(settingName, "-1", false);
			if (!int.TryParse(value, out int intValue))
			{
				return -1;
			}
			return intValue;
		}
	}
}
