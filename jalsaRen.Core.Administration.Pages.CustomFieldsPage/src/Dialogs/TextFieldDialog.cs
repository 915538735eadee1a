/*
 * Edits text-type custom fields and adds an edit-mask box to the base dialog's fields. The mask is
 * saved under "EditMask", Base64-encoded, and read back into the box when an existing field is
 * shown. The field type comes from the caller.
 */
using System.Collections.Generic;
using System.Windows.Forms;

using DevExpress.XtraEditors;
using jalsaRen.Core.Administration.AdministrationPage;
using jalsaRen.Core.Data;
using jalsaRen.Core.Extensions;

namespace jalsaRen.Core.Administration.Pages.CustomFieldsPage.Dialogs
{
	public partial class TextFieldDialog : FieldDialogBase
	{
		/// <summary>
		/// Builds the controls only and passes no arguments to the base constructor.
		/// </summary>
		protected TextFieldDialog()
		{
			InitializeComponent();
		}

		public TextFieldDialog(IAdministrationInterface administrationInterface, int moduleId, List<AdditionalFieldItem> existingAdditionalFields, OutlookItem additionalFieldItem, AdditionalFieldType fieldType)
			: base(administrationInterface, moduleId, existingAdditionalFields, additionalFieldItem, fieldType)
		{
			InitializeComponent();
		}

		protected override bool EncodeDataInBase64
		{
			get { return true; }
		}

		protected override void SaveEditableFields(OutlookItem item)
		{
			base.SaveEditableFields(item);
			string editMask = txtEditMask.Text;
			// An empty box is stored as an empty string.
			SetDataValue("EditMask", editMask);
		}

		protected override void SetSelectedValues(OutlookItem additionalField)
		{
			base.SetSelectedValues(additionalField);
			txtEditMask.Text = GetDataValue("EditMask");
		}
	}
}
