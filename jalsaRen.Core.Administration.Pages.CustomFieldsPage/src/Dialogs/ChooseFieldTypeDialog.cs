/*
 * A fixed-size dialog listing every AdditionalFieldType value with its description. The first
 * entry starts selected, OK or a double-click closes with OK, and FieldType reads the key of the
 * selected entry afterwards. The title is the resource string followed by the target folder in
 * parentheses.
 */
using System;
using System.Linq;
using System.Windows.Forms;

using jalsaRen.Core.Administration.AdministrationPage;
using jalsaRen.Core.Administration.AdministrationPage.Dialogs;
using jalsaRen.Core.Data;
using jalsaRen.Core.Extensions;

namespace jalsaRen.Core.Administration.Pages.CustomFieldsPage.Dialogs
{
	/// <summary>
	/// First step of adding a custom field to a module: the user picks the kind of field.
	/// </summary>
	public class ChooseFieldTypeDialog : DialogBase
	{
		private readonly ListBox lstFieldTypes;

		public ChooseFieldTypeDialog(IAdministrationInterface administrationInterface, string targetFolder)
		{
			Icon = administrationInterface.GetCurrentModuleIcon();
			// The folder name in the title tells the user which module the new field will go to.
			Text = this.GetResourceString("ChooseFieldType") + " (" + targetFolder + ")";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterParent;
			MinimizeBox = MaximizeBox = false;
			ClientSize = new System.Drawing.Size(300, 250);

			lstFieldTypes = new ListBox { DisplayMember = "Value" };
			// Each entry is a key/description pair, and DisplayMember "Value" shows the
			// description; the order follows Enum.GetValues, which sorts by underlying value.
			lstFieldTypes.Items.AddRange(Enum.GetValues(typeof(AdditionalFieldType)).Cast<AdditionalFieldType>()
				.Select(x => (object)new System.Collections.Generic.KeyValuePair<AdditionalFieldType, string>(x, AdditionalFieldsHelper.GetAdditionalFieldTypeDescription(x)))
				.ToArray());
			// Preselecting the first entry gives FieldType an item to unbox even if the user picks
			// nothing.
			lstFieldTypes.SelectedIndex = 0;
			lstFieldTypes.SetBounds(12, 12, 276, 190);
			// Setting DialogResult on the modal dialog closes it, so a double-click acts like OK.
			lstFieldTypes.DoubleClick += (s, e) => { DialogResult = DialogResult.OK; };

			var btnOk = new Button { Text = "OK", DialogResult = DialogResult.OK };
			// Falls back to "Cancel" when the resource string is missing.
			var btnCancel = new Button { Text = this.GetResourceString("Cancel") ?? "Cancel", DialogResult = DialogResult.Cancel };
			btnOk.SetBounds(132, 215, 75, 23);
			btnCancel.SetBounds(213, 215, 75, 23);
			Controls.AddRange(new Control[] { lstFieldTypes, btnOk, btnCancel });
			AcceptButton = btnOk;
			CancelButton = btnCancel;
		}

		/// <summary>
		/// The chosen kind of field.
		/// </summary>
		public AdditionalFieldType FieldType => ((System.Collections.Generic.KeyValuePair<AdditionalFieldType, string>)lstFieldTypes.SelectedItem).Key;
	}
}
