/*
 * Lets the user create or edit one additional field record for a module. The constructor takes the
 * store, module, sibling fields and record, and turns the record's Data column into a key/value
 * dictionary. The Load handler copies the stored values into the editors. Saving runs from OK or
 * Return and goes through validation, then writing the editors and the dictionary onto the record,
 * then a store save only when something changed. A reload of the record follows each save.
 * Subclasses reach the Data dictionary only through the Get, Set and RemoveDataValue helpers.
 */
using jalsaRen.Core.Administration.AdministrationPage;
using jalsaRen.Core.Administration.Pages.CustomFieldsPage.Controls;
using jalsaRen.Core.Administration.Pages.EnumsPage;
using jalsaRen.Core.Data;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI.Common.Editors;
using jalsaRen.Core.GUI.Common.Lang;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace jalsaRen.Core.Administration.Pages.CustomFieldsPage.Dialogs
{
	/// <summary>
	/// Dialog for creating or editing one additional field of a module; a null field item in the
	/// public constructor means create mode. Subclasses extend it through SaveEditableFields,
	/// ValidateField, SetSelectedValues and the extra key/value data.
	/// </summary>
	public class FieldDialogBase : BaseForm
	{
		protected LangLabel lblFieldName;
		protected DevExpress.XtraEditors.TextEdit txtFieldName;
		protected DevExpress.XtraEditors.TextEdit txtFieldComment;
		protected LangLabel lblComment;
		protected LangButton btnOk;
		protected LangButton btnCancel;
		protected CheckEdit chkShowInGeneralSection;
		protected LangLabel lblCategory;
		protected CategoryComboBox cmbCategory;
		protected LangLabel lblShowInGeneralSection;
		protected LangHyperLinkLabelControl lblEditCategories;

		/// <summary>
		/// Null in create mode until the first save, after which SaveAdditionalField replaces it
		/// with the copy reloaded from the store.
		/// </summary>
		protected OutlookItem additionalFieldItem;
		/// <summary>
		/// Extra settings kept in the field's "Data" column; they start empty for a new field and
		/// are replaced by the parsed stored data when editing.
		/// </summary>
		private readonly IDictionary<string, string> dataValues = new Dictionary<string, string>();
		protected readonly int moduleId;
		/// <summary>
		/// Read only by ValidateField for the duplicate-name check; each entry's Id is compared
		/// with this record's FieldID.
		/// </summary>
		private readonly List<AdditionalFieldItem> existingAdditionalFields;
		protected readonly AdministrationPage.jalsaRenWSManagementStore itemStore;
		protected readonly AdditionalFieldType fieldType;
		/// <summary>
		/// Set once in the constructor and not updated when a save gives additionalFieldItem a
		/// value.
		/// </summary>
		private bool isNew;

		private Container components = null;

		protected FieldDialogBase()
		{
			InitializeComponent();
		}

		public FieldDialogBase(IAdministrationInterface administrationInterface, int moduleId, List<AdditionalFieldItem> existingAdditionalFields, OutlookItem additionalFieldItem, AdditionalFieldType fieldType)
			: this()
		{
			Icon = administrationInterface.GetCurrentModuleIcon();
			itemStore = administrationInterface.ItemStore;
			this.moduleId = moduleId;
			this.existingAdditionalFields = existingAdditionalFields;
			this.additionalFieldItem = additionalFieldItem;
			this.isNew = additionalFieldItem == null;
			this.fieldType = fieldType;
			// Modules that cannot show a general section get the box unchecked and disabled;
			// SetSelectedValues may later overwrite the checked state from the stored item.
			chkShowInGeneralSection.Checked = chkShowInGeneralSection.Enabled = CustomFieldsModule.IsGeneralSectionAbleModule(itemStore, moduleId);

			if (!this.isNew)
			{
				// A stored value that is not a valid key/value sequence yields an empty
				// dictionary, so the old settings are dropped on the next save.
				this.dataValues = GetDataValues(this.additionalFieldItem.GetString("Data"));
			}

			cmbCategory.Initialize(itemStore);
		}

		protected override void OnLoad(EventArgs e)
		{
			// At 150% scaling the checkbox is moved to the label's top so the two stay aligned.
			if (IsDpi150())
			{
				chkShowInGeneralSection.Top = lblShowInGeneralSection.Top;
			}

			base.OnLoad(e);
		}

		/// <summary>
		/// Throws if the loaded item has no FieldID, so only use it for an existing field.
		/// </summary>
		protected int FieldId
		{
			get { return additionalFieldItem.GetInteger("FieldID").Value; }
		}

		/// <summary>
		/// Passed as the encoding flag to ComposeKeyValueSequence when Data is written; the base
		/// dialog writes without it.
		/// </summary>
		protected virtual bool EncodeDataInBase64
		{
			get { return false; }
		}

		/// <summary>
		/// Returns true on every path, including a null item and an unchanged item, and SaveItem
		/// ignores the result, so a failure only shows as an exception from the store.
		/// </summary>
		private bool SaveAdditionalField(OutlookItem item)
		{
			if (item != null)
			{
				item.ListenChanges();

				SaveEditableFields(item);

				SaveDataValues(item);

				// ListenChanges must come before the writes so that IsChanged reflects only edits
				// made in this dialog; an unchanged item skips the save.
				if (!item.IsChanged)
				{
					return true;
				}

				itemStore.SaveAdditionalField(item);
				// The item is reloaded after saving so later edits start from the stored state,
				// including the new field's ID.
				additionalFieldItem = itemStore.LoadItem(item.ItemGuid, item.FolderName);
			}

			return true;
		}

		/// <summary>
		/// Builds an unsaved record in the AdditionalFields folder carrying the module id, the
		/// field type and version 0, with the created and changed stamps set to the current user's
		/// item.
		/// </summary>
		private OutlookItem GetNewAdditionalFieldAsOutlookItem()
		{
			var newAdditionalField = new OutlookItem("AdditionalFields")
			{
				["ObjectTypeID"] = moduleId,
				["Type"] = (int)fieldType,
				["ItemVersion"] = 0
			};

			ItemManager.SetCreatedItemCompulsoryFields(newAdditionalField, this.itemStore.UserItem.ItemGuid);
			ItemManager.SetChangedItemCompulsoryFields(newAdditionalField, this.itemStore.UserItem.ItemGuid);

			return newAdditionalField;
		}

		/// <summary>
		/// Name and FileAs both get the trimmed name, and GeneralSection takes the checkbox's edit
		/// value as it stands.
		/// </summary>
		protected virtual void SaveEditableFields(OutlookItem item)
		{
			item["Name"] = txtFieldName.Text.Trim();
			item["FileAs"] = txtFieldName.Text.Trim();
			item["Comment"] = txtFieldComment.Text.Trim();
			item["GeneralSection"] = chkShowInGeneralSection.EditValue;

			Guid? categoryGuid = cmbCategory.GetSelectedItemGuid();
			// A new field leaves Category unset when nothing is chosen; an existing field always
			// gets it written so a cleared choice also clears the stored category.
			if (categoryGuid.HasValue || !isNew)
			{
				item["Category"] = categoryGuid;
			}
		}

		/// <summary>
		/// For example, with an existing field {Id 5, "Cost"}, renaming field 5 to "cost" passes,
		/// while creating a new "Cost" shows the duplicate warning.
		/// </summary>
		protected virtual bool ValidateField()
		{
			if (txtFieldName.Text == null || txtFieldName.Text.Trim().Length == 0)
			{
				MessageBoxHelper.ShowWarning(this.GetResourceString("WarnFieldCannotBeEmpty"), this);
				return false;
			}

			string newFieldName = txtFieldName.Text.Trim();
			// -1 stands for a new field, so every existing field with the same name counts as a
			// duplicate; when editing, the field itself is excluded.
			int updatedFieldId = additionalFieldItem != null ? additionalFieldItem.GetInteger("FieldID", -1).Value : -1;
			// Names compare case-insensitively in the current culture after trimming, so "Cost"
			// and "cost " clash.
			bool isAdditionalFieldSpecifiedOneExisting = existingAdditionalFields
				.FindAll(x => x.Name.Equals(newFieldName, StringComparison.CurrentCultureIgnoreCase)
					&& x.Id != updatedFieldId)
				.Count > 0;

			if (isAdditionalFieldSpecifiedOneExisting)
			{
				MessageBoxHelper.ShowWarning(this.GetResourceString("WarnFieldNameAlreadyExists"), this);
				return false;
			}

			return true;
		}

		private void btnOk_Click(object sender, EventArgs e)
		{
			if (!SaveItem())
			{
				// None keeps the dialog open after a failed validation, even though btnOk is set
				// to OK.
				DialogResult = DialogResult.None;
			}
		}

		/// <summary>
		/// The parameterless OnLoad hook runs before the stored values are shown, so any editor
		/// values it sets are overwritten by SetSelectedValues for an existing record.
		/// </summary>
		private void Field_Load(object sender, EventArgs e)
		{
			OnLoad();

			if (DesignMode)
			{
				return;
			}

			if (additionalFieldItem != null)
			{
				SetSelectedValues(additionalFieldItem);
			}

			// Replaces the designer title with the description of the field type, in both create
			// and edit mode.
			Text = AdditionalFieldsHelper.GetAdditionalFieldTypeDescription(fieldType);
		}

		/// <summary>
		/// Hook for subclasses, separate from the Form's OnLoad(EventArgs) override above.
		/// </summary>
		protected virtual void OnLoad()
		{
		}

		/// <summary>
		/// Comment or Name values that are not strings show as null text.
		/// </summary>
		protected virtual void SetSelectedValues(OutlookItem item)
		{
			if (item == null)
			{
				return;
			}

			txtFieldComment.Text = item["Comment"] as string;
			txtFieldName.Text = item["Name"] as string;
			this.cmbCategory.SelectEnumItem(item.GetGuid("Category"));
			// A stored item without GeneralSection shows as checked.
			this.chkShowInGeneralSection.EditValue = item.GetBoolean("GeneralSection", true).Value;
		}

		/// <summary>
		/// Validates and parses with two separate builder instances; null or malformed input yields
		/// an empty dictionary rather than an exception here.
		/// </summary>
		private IDictionary<string, string> GetDataValues(string fieldData)
		{
			if (!new KeyValueSequenceBuilder().IsValidKeyValueSequence(fieldData))
			{
				return new Dictionary<string, string>();
			}

			return new KeyValueSequenceBuilder().ParseKeyValueSequence(fieldData);
		}

		/// <summary>
		/// A missing key and a key stored with a null value both return null, so callers cannot
		/// tell them apart.
		/// </summary>
		protected string GetDataValue(string name)
		{
			string value;

			if (dataValues.TryGetValue(name, out value))
			{
				return value;
			}

			return null;
		}

		/// <summary>
		/// Adds or overwrites in memory only; the change reaches the record when SaveDataValues
		/// runs during the next save.
		/// </summary>
		protected void SetDataValue(string name, string value)
		{
			if (dataValues.ContainsKey(name))
			{
				dataValues[name] = value;
			}
			else
			{
				dataValues.Add(name, value);
			}
		}

		/// <summary>
		/// A missing key is ignored.
		/// </summary>
		protected void RemoveDataValue(string name)
		{
			if (dataValues.ContainsKey(name))
			{
				dataValues.Remove(name);
			}
		}

		/// <summary>
		/// The whole dictionary is recomposed and written on every save, including entries the
		/// dialog never touched.
		/// </summary>
		private void SaveDataValues(OutlookItem item)
		{
			item["Data"] = new KeyValueSequenceBuilder().ComposeKeyValueSequence(dataValues, EncodeDataInBase64);
		}

		private void Field_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return)
			{
				// Unlike the OK button, Return sets OK before saving and does not reset it when
				// validation fails.
				DialogResult = DialogResult.OK;
				SaveItem();
			}
			else if (e.KeyCode == Keys.Escape)
			{
				// Escape only sets Cancel; nothing is saved.
				DialogResult = DialogResult.Cancel;
			}
		}

		/// <summary>
		/// Returns false only when validation fails; exceptions from saving propagate, and the
		/// finally block still restores the cursor.
		/// </summary>
		private bool SaveItem()
		{
			Cursor = Cursors.WaitCursor;
			try
			{
				if (!ValidateField())
				{
					return false;
				}

				// In create mode this builds and saves a fresh item, and OnAfterNewItemCreated
				// runs only after that save.
				SaveAdditionalField(additionalFieldItem ?? GetNewAdditionalFieldAsOutlookItem());
				if (isNew)
				{
					OnAfterNewItemCreated();
				}
			}
			finally
			{
				Cursor = Cursors.Default;
			}
			return true;
		}

		/// <summary>
		/// Hook for subclasses, called by SaveItem after a create-mode save.
		/// </summary>
		protected virtual void OnAfterNewItemCreated()
		{
		}

		/// <summary>
		/// For example, a scale factor of 1.25 gives 120 and returns false.
		/// </summary>
		protected bool IsDpi150()
		{
			// 96 DPI times the scale factor; at 1.5 that gives 144, which is the only value
			// treated as 150%.
			int size = Convert.ToInt32(96 * DevExpress.Skins.DpiProvider.Default.DpiScaleFactor);
			return size == 144;
		}

		/// <summary>
		/// Looks up the EnumTypes record named CustomFieldCategory and throws
		/// InvalidOperationException if the database has none. Closing this modal dialog with no
		/// result set returns Cancel to its caller, so unsaved edits are dropped.
		/// </summary>
		private void lblEditCategories_Click(object sender, EventArgs e)
		{
			var enumTypeName = "CustomFieldCategory";
			var categoryEnumParam = new DbQueryParameter("@EnumName", enumTypeName).ConvertToArray();
			var categoryEnum = itemStore.SearchItems("EnumName = @EnumName", "EnumTypes", categoryEnumParam).FirstOrDefault();
			if (categoryEnum == null)
			{
				throw new InvalidOperationException("There is no EnumType named: " + enumTypeName + " in database.");
			}
			// A new field has no item yet, so the category editor keeps its own title; an
			// OK from the category editor also closes this dialog.
			using (var enumDialog = new EnumItemDialog(itemStore, this.Icon, categoryEnum, this.additionalFieldItem?.FileAs))
			{
				if (enumDialog.ShowDialog(this) == DialogResult.OK)
				{
					this.Close();
				}
			}
		}

		#region IDisposable interface implementation

		/// <summary>
		/// The designer code adds nothing to components, so it stays null and the check skips the
		/// dispose.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}

			base.Dispose(disposing);
		}

		#endregion

		#region Windows Form Designer generated code

		/// <summary>
		/// Designer layout. btnOk carries DialogResult OK and is the AcceptButton, so the form
		/// closes after a click unless btnOk_Click resets the result. The handler names wired here
		/// must match the methods above.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FieldDialogBase));
			this.lblFieldName = new jalsaRen.Core.GUI.Common.Lang.LangLabel();
			this.txtFieldName = new DevExpress.XtraEditors.TextEdit();
			this.txtFieldComment = new DevExpress.XtraEditors.TextEdit();
			this.lblComment = new jalsaRen.Core.GUI.Common.Lang.LangLabel();
			this.btnOk = new jalsaRen.Core.GUI.Common.Lang.LangButton();
			this.btnCancel = new jalsaRen.Core.GUI.Common.Lang.LangButton();
			this.chkShowInGeneralSection = new jalsaRen.Core.GUI.Common.Editors.CheckEdit();
			this.lblCategory = new jalsaRen.Core.GUI.Common.Lang.LangLabel();
			this.cmbCategory = new jalsaRen.Core.Administration.Pages.CustomFieldsPage.Controls.CategoryComboBox();
			this.lblShowInGeneralSection = new jalsaRen.Core.GUI.Common.Lang.LangLabel();
			this.lblEditCategories = new jalsaRen.Core.GUI.Common.Lang.LangHyperLinkLabelControl();
			((System.ComponentModel.ISupportInitialize)(this.txtFieldName.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtFieldComment.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.chkShowInGeneralSection.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cmbCategory.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// lblFieldName
			// 
			this.lblFieldName.AutoEllipsis = true;
			this.lblFieldName.Location = new System.Drawing.Point(12, 12);
			this.lblFieldName.Name = "lblFieldName";
			this.lblFieldName.Size = new System.Drawing.Size(49, 13);
			this.lblFieldName.TabIndex = 0;
			this.lblFieldName.Text = "FieldName";
			this.lblFieldName.Translate = "FieldName";
			// 
			// txtFieldName
			// 
			this.txtFieldName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.txtFieldName.EditValue = "";
			this.txtFieldName.Location = new System.Drawing.Point(116, 9);
			this.txtFieldName.Name = "txtFieldName";
			this.txtFieldName.Properties.MaxLength = 256;
			this.txtFieldName.Size = new System.Drawing.Size(208, 20);
			this.txtFieldName.TabIndex = 1;
			// 
			// txtFieldComment
			// 
			this.txtFieldComment.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.txtFieldComment.EditValue = "";
			this.txtFieldComment.Location = new System.Drawing.Point(116, 35);
			this.txtFieldComment.Name = "txtFieldComment";
			this.txtFieldComment.Properties.MaxLength = 256;
			this.txtFieldComment.Size = new System.Drawing.Size(208, 20);
			this.txtFieldComment.TabIndex = 3;
			// 
			// lblComment
			// 
			this.lblComment.AutoEllipsis = true;
			this.lblComment.Location = new System.Drawing.Point(12, 38);
			this.lblComment.Name = "lblComment";
			this.lblComment.Size = new System.Drawing.Size(45, 13);
			this.lblComment.TabIndex = 2;
			this.lblComment.Text = "Comment";
			this.lblComment.Translate = "Comment";
			// 
			// btnOk
			// 
			this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOk.Location = new System.Drawing.Point(168, 123);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(75, 23);
			this.btnOk.TabIndex = 9;
			this.btnOk.Text = "Ok";
			this.btnOk.Translate = "Ok";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(249, 123);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Padding = new System.Windows.Forms.Padding(10, 0, 10, 0);
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 10;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Translate = "Cancel";
			// 
			// chkShowInGeneralSection
			// 
			this.chkShowInGeneralSection.EditValue = true;
			this.chkShowInGeneralSection.Location = new System.Drawing.Point(115, 88);
			this.chkShowInGeneralSection.Name = "chkShowInGeneralSection";
			this.chkShowInGeneralSection.Properties.AppearanceDisabled.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(40)))), ((int)(((byte)(40)))));
			this.chkShowInGeneralSection.Properties.AppearanceDisabled.Options.UseForeColor = true;
			this.chkShowInGeneralSection.Properties.AppearanceReadOnly.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(40)))), ((int)(((byte)(40)))));
			this.chkShowInGeneralSection.Properties.AppearanceReadOnly.Options.UseForeColor = true;
			this.chkShowInGeneralSection.Properties.Caption = "";
			this.chkShowInGeneralSection.ShowToolTips = false;
			this.chkShowInGeneralSection.Size = new System.Drawing.Size(17, 20);
			this.chkShowInGeneralSection.TabIndex = 8;
			// 
			// lblCategory
			// 
			this.lblCategory.AutoEllipsis = true;
			this.lblCategory.Location = new System.Drawing.Point(12, 64);
			this.lblCategory.Name = "lblCategory";
			this.lblCategory.Size = new System.Drawing.Size(45, 13);
			this.lblCategory.TabIndex = 4;
			this.lblCategory.Text = "Category";
			this.lblCategory.Translate = "Category";
			// 
			// cmbCategory
			// 
			this.cmbCategory.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.cmbCategory.Location = new System.Drawing.Point(116, 61);
			this.cmbCategory.Name = "cmbCategory";
			this.cmbCategory.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.False;
			this.cmbCategory.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.cmbCategory.Properties.Sorted = true;
			this.cmbCategory.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
			this.cmbCategory.Size = new System.Drawing.Size(172, 20);
			this.cmbCategory.TabIndex = 5;
			// 
			// lblShowInGeneralSection
			// 
			this.lblShowInGeneralSection.AutoEllipsis = true;
			this.lblShowInGeneralSection.Location = new System.Drawing.Point(12, 91);
			this.lblShowInGeneralSection.Name = "lblShowInGeneralSection";
			this.lblShowInGeneralSection.Size = new System.Drawing.Size(108, 13);
			this.lblShowInGeneralSection.TabIndex = 7;
			this.lblShowInGeneralSection.Text = "ShowInGeneralSection";
			this.lblShowInGeneralSection.Translate = "ShowInGeneralSection";
			// 
			// lblEditCategories
			// 
			this.lblEditCategories.Cursor = System.Windows.Forms.Cursors.Hand;
			this.lblEditCategories.Location = new System.Drawing.Point(294, 64);
			this.lblEditCategories.Name = "lblEditCategories";
			this.lblEditCategories.Size = new System.Drawing.Size(18, 13);
			this.lblEditCategories.TabIndex = 6;
			this.lblEditCategories.TabStop = true;
			this.lblEditCategories.Text = "Edit";
			this.lblEditCategories.Translate = "Edit";
			this.lblEditCategories.Click += new System.EventHandler(this.lblEditCategories_Click);
			// 
			// FieldDialogBase
			// 
			this.AcceptButton = this.btnOk;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(336, 158);
			this.Controls.Add(this.lblEditCategories);
			this.Controls.Add(this.chkShowInGeneralSection);
			this.Controls.Add(this.lblShowInGeneralSection);
			this.Controls.Add(this.lblCategory);
			this.Controls.Add(this.cmbCategory);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.txtFieldComment);
			this.Controls.Add(this.txtFieldName);
			this.Controls.Add(this.lblComment);
			this.Controls.Add(this.lblFieldName);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.IconOptions.Icon = ((System.Drawing.Icon)(resources.GetObject("FieldDialogBase.IconOptions.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FieldDialogBase";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "FieldDetailDialogTitle";
			this.Translate = "FieldDetailDialogTitle";
			this.Load += new System.EventHandler(this.Field_Load);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Field_KeyDown);
			((System.ComponentModel.ISupportInitialize)(this.txtFieldName.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtFieldComment.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.chkShowInGeneralSection.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cmbCategory.Properties)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion
	}
}
