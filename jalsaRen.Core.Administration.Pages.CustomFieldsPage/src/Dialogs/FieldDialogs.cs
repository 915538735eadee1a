using System.Collections.Generic;

using jalsaRen.Core.Administration.AdministrationPage;
using jalsaRen.Core.Data;

namespace jalsaRen.Core.Administration.Pages.CustomFieldsPage.Dialogs
{
	/// <summary>Drop-down field: one value from its own list of choices.</summary>
	public class EnumFieldDialog : EnumFieldDialogBase
	{
		public EnumFieldDialog(IAdministrationInterface administrationInterface, int moduleId, List<AdditionalFieldItem> existingAdditionalFields, OutlookItem additionalFieldItem)
			: base(AdditionalFieldType.ComboBox, administrationInterface, moduleId, existingAdditionalFields, additionalFieldItem)
		{
		}
	}

	/// <summary>Multi-select drop-down field: several values from its own list of choices.</summary>
	public class MultiEnumValuesFieldDialog : EnumFieldDialogBase
	{
		public MultiEnumValuesFieldDialog(IAdministrationInterface administrationInterface, int moduleId, List<AdditionalFieldItem> existingAdditionalFields, OutlookItem additionalFieldItem)
			: base(AdditionalFieldType.MultiSelectComboBox, administrationInterface, moduleId, existingAdditionalFields, additionalFieldItem)
		{
		}
	}

	/// <summary>Link field: a text box holding an address, with the text field's edit mask.</summary>
	public class LinkTextBoxDialog : TextFieldDialog
	{
		public LinkTextBoxDialog(IAdministrationInterface administrationInterface, int moduleId, List<AdditionalFieldItem> existingAdditionalFields, OutlookItem additionalFieldItem)
			: base(administrationInterface, moduleId, existingAdditionalFields, additionalFieldItem, AdditionalFieldType.LinkTextBox)
		{
		}
	}

	/// <summary>Memo field: name, comment and category only.</summary>
	public class MemoFieldDialog : FieldDialogBase
	{
		public MemoFieldDialog(IAdministrationInterface administrationInterface, int moduleId, List<AdditionalFieldItem> existingAdditionalFields, OutlookItem additionalFieldItem)
			: base(administrationInterface, moduleId, existingAdditionalFields, additionalFieldItem, AdditionalFieldType.MemoBox)
		{
		}
	}

	/// <summary>Date field: name, comment and category only.</summary>
	public class DateTimeFieldDialog : FieldDialogBase
	{
		public DateTimeFieldDialog(IAdministrationInterface administrationInterface, int moduleId, List<AdditionalFieldItem> existingAdditionalFields, OutlookItem additionalFieldItem)
			: base(administrationInterface, moduleId, existingAdditionalFields, additionalFieldItem, AdditionalFieldType.DateEdit)
		{
		}
	}
}
