using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

using jalsaRen.Core.Administration.AdministrationPage;
using jalsaRen.Core.Administration.AdministrationPage.Dialogs;
using jalsaRen.Core.Data;
using jalsaRen.Core.Enums;
using jalsaRen.Core.Extensions;

namespace jalsaRen.Core.Administration.Pages.GlobalSettings.Dialogs
{
	/// <summary>
	/// Edits the Value of one global setting with a control fitting its type (check box for a bit,
	/// list for a combo box, text otherwise) and saves the item when closed with OK.
	/// </summary>
	public class GlobalSettingsDialogBase : DialogBase
	{
		private readonly GlobalSettingsType type;
		private readonly Control editor;
		private readonly IDictionary<string, string> availableValues;

		public GlobalSettingsDialogBase(GlobalSettingsType type, IAdministrationInterface administrationInterface, OutlookItem globalSettingsItem)
		{
			this.type = type;
			GlobalSettingsItem = globalSettingsItem;
			ItemStore = administrationInterface.ItemStore;

			string name = globalSettingsItem.GetString("Name");
			string value = globalSettingsItem.GetString("Value");
			// Without a title of its own in the table, the dialog is titled as the list names the setting (its text in the UI language).
			Text = this.GetResourceString("GlobalSetting" + name) ?? globalSettingsItem.GetString(AdministrationPageBase.TwoLetterLangCode) ?? name;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterParent;
			MinimizeBox = MaximizeBox = false;
			ClientSize = new System.Drawing.Size(360, 90);

			switch (type)
			{
				case GlobalSettingsType.Bit:
					editor = new CheckBox { Text = Text, Checked = value == "1" };
					break;
				case GlobalSettingsType.ComboBox:
					availableValues = globalSettingsItem.GetString("AvailableValues").GetItemDataList() ?? new Dictionary<string, string>();
					var comboBox = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
					comboBox.Items.AddRange(availableValues.Values.Select(x => GlobalSettingsItemHelper.GetTranslatedComboBoxValue(name, x)).ToArray<object>());
					comboBox.SelectedIndex = availableValues.Keys.ToList().IndexOf(value);
					editor = comboBox;
					break;
				default:
					editor = new TextBox { Text = value, Multiline = type == GlobalSettingsType.MultiString };
					break;
			}

			editor.SetBounds(12, 12, 336, type == GlobalSettingsType.MultiString ? 40 : 22);
			var btnOk = new Button { Text = "OK", DialogResult = DialogResult.OK };
			var btnCancel = new Button { Text = this.GetResourceString("Cancel") ?? "Cancel", DialogResult = DialogResult.Cancel };
			btnOk.SetBounds(192, 58, 75, 23);
			btnCancel.SetBounds(273, 58, 75, 23);
			Controls.AddRange(new[] { editor, btnOk, btnCancel });
			AcceptButton = btnOk;
			CancelButton = btnCancel;
		}

		public OutlookItem GlobalSettingsItem { get; }

		public jalsaRenWSManagementStore ItemStore { get; }

		/// <summary>
		/// The value as it is stored: "1"/"0" for a bit, the key of the chosen entry for a combo box.
		/// </summary>
		public object Value
		{
			get
			{
				switch (editor)
				{
					case CheckBox checkBox:
						return checkBox.Checked ? "1" : "0";
					case ComboBox comboBox:
						return comboBox.SelectedIndex < 0 ? null : availableValues.Keys.ElementAt(comboBox.SelectedIndex);
					default:
						return editor.Text;
				}
			}
		}

		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			// Handlers (validating editors) run first and may keep the dialog open.
			base.OnFormClosing(e);
			if (e.Cancel || DialogResult != DialogResult.OK)
				return;

			GlobalSettingsItem["Value"] = Value;
			ItemStore.SaveItem(GlobalSettingsItem);
		}
	}
}
