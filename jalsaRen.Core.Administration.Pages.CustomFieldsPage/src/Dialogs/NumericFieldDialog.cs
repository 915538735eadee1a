/*
 * Lets the user edit a numeric custom field, adding a format choice and a summary choice to the
 * common field dialog. The constructor builds both option arrays once. OnLoad fills the combos and
 * preselects Double. SetSelectedValues maps stored "FormatType" and "SummaryType" data values back
 * onto the combos. SaveEditableFields writes the current selections back under those keys,
 * removing a key when nothing applies.
 */
using System.Linq;
using jalsaRen.Core.Extensions;

namespace jalsaRen.Core.Administration.Pages.CustomFieldsPage.Dialogs
{
	public class NumericFieldDialog : FieldDialogBase
	{
		#region Fields

		/// <summary>
		/// Shared by LoadFormatTypes and SetSelectedValues, so a selection found here is the same
		/// instance that was added to the combo.
		/// </summary>
		private readonly FormatType[] formatTypes;
		/// <summary>
		/// Unlike formatTypes this array is not sorted, so its declaration order is the order shown
		/// in the combo.
		/// </summary>
		private readonly SummaryType[] summaryTypes;
		private System.ComponentModel.IContainer components;
		protected jalsaRen.Core.GUI.Common.Lang.LangLabel lblSummaryType;
		private DevExpress.XtraEditors.ComboBoxEdit cmbSummaryType;
		protected jalsaRen.Core.GUI.Common.Lang.LangLabel lblFormatType;
		private DevExpress.XtraEditors.ComboBoxEdit cmbFormatType;

		#endregion //Fields

		#region Constructors

		/// <summary>
		/// The field type is fixed to NumericBox here, so callers pass only the module, the
		/// existing fields and the item being edited.
		/// </summary>
		public NumericFieldDialog(AdministrationPage.IAdministrationInterface administrationInterface, int moduleId, System.Collections.Generic.List<Data.AdditionalFieldItem> existingAdditionalFields, Data.OutlookItem additionalFieldItem)
			: base(administrationInterface, moduleId, existingAdditionalFields, additionalFieldItem, Data.AdditionalFieldType.NumericBox)
		{
			this.InitializeComponent();
			// Every validator type except None (plain text) becomes a choice, sorted by its localized display
			// text using the culture-aware comparer shared with the administration pages.
			this.formatTypes = [.. ((Enums.ValidatorTypes[])(System.Enum.GetValues(typeof(Enums.ValidatorTypes)))).Where(x => x != Enums.ValidatorTypes.None).Select(x => new FormatType(x)).OrderBy(x => x.ToString(), AdministrationPage.AdministrationPageBase.CurrentCultureStringComparer)];
			// These names are stored verbatim under "SummaryType" and also build the
			// "SummarizationType" resource keys, so renaming one orphans saved values.
			this.summaryTypes =
			[
				new SummaryType("Sum"),
				new SummaryType("Min"),
				new SummaryType("Max"),
				new SummaryType("Count"),
				new SummaryType("Average")
			];
		}

		#endregion //Constructors

		#region Methods

		/// <summary>
		/// The base class saves the common fields first, then this adds the two numeric-specific
		/// keys. For example, Integer and Average are written as "Integer" and "Average".
		/// </summary>
		protected override void SaveEditableFields(Data.OutlookItem item)
		{
			base.SaveEditableFields(item);

			// With nothing selected the field is saved as Double, matching the default applied on
			// load.
			var formatType = ((FormatType)this.cmbFormatType.SelectedItem)?.Type
				?? Enums.ValidatorTypes.Double;
			// None is filtered out of formatTypes, so this branch only runs if the combo holds
			// an item from outside that list.
			if (formatType == Enums.ValidatorTypes.None)
			{
				this.RemoveDataValue("FormatType");
			}
			else
			{
				// The enum name is stored, not its number, so SetSelectedValues can read it back
				// with Enum.TryParse.
				this.SetDataValue("FormatType", System.Enum.GetName(typeof(Enums.ValidatorTypes), formatType));
			}

			var summaryType = ((SummaryType)this.cmbSummaryType.SelectedItem)?.Type;
			// No summary selected removes the key instead of storing an empty string, so
			// SetSelectedValues leaves the combo empty on reload.
			if (string.IsNullOrEmpty(summaryType))
			{
				this.RemoveDataValue("SummaryType");
			}
			else
			{
				this.SetDataValue("SummaryType", summaryType);
			}
		}

		/// <summary>
		/// The base applies the common fields first, then the format and summary combos are set
		/// from the stored data values.
		/// </summary>
		protected override void SetSelectedValues(Data.OutlookItem additionalField)
		{
			base.SetSelectedValues(additionalField);

			// A missing stored value falls back to "Double", and an unparsable one is also mapped
			// to Double, so an edited field always resolves to a format.
			if (!System.Enum.TryParse<Enums.ValidatorTypes>(
				this.GetDataValue("FormatType") ?? "Double",
				out var formatType))
			{
				formatType = Enums.ValidatorTypes.Double;
			}

			// If no entry matches, FirstOrDefault yields null and the combo is cleared rather than
			// left on the Double default set in LoadFormatTypes.
			this.cmbFormatType.SelectedItem = this.formatTypes.FirstOrDefault(x => x.Type == formatType);

			var summaryType = this.GetDataValue("SummaryType");
			// An empty or missing summary leaves the combo's current selection untouched rather
			// than clearing it.
			if (!string.IsNullOrEmpty(summaryType))
			{
				// Stored names are matched case-insensitively, so "sum" and "Sum" both select the
				// Sum entry.
				this.cmbSummaryType.SelectedItem = this.summaryTypes.FirstOrDefault(x => x.Type.Equals(summaryType, System.StringComparison.OrdinalIgnoreCase));
			}
		}

		/// <summary>
		/// Both combos are filled after the base load, so every FormatType and SummaryType instance
		/// is present in its combo.
		/// </summary>
		protected override void OnLoad()
		{
			base.OnLoad();
			this.LoadFormatTypes();
			this.LoadSummaryTypes();
		}

		private void LoadFormatTypes()
		{
			// The try/finally resumes layout even if adding items throws.
			this.cmbFormatType.SuspendLayout();
			try
			{
				this.cmbFormatType.Properties.Items.AddRange(this.formatTypes);
				// Double is the default format before any stored value is applied.
				this.cmbFormatType.SelectedItem = this.formatTypes.FirstOrDefault(x => x.Type == Enums.ValidatorTypes.Double);
			}
			finally
			{
				this.cmbFormatType.ResumeLayout();
			}
		}

		private void LoadSummaryTypes()
		{
			this.cmbSummaryType.SuspendLayout();
			try
			{
				// No default is chosen here, so a new field starts with no summary, and the
				// designer's AllowNullInput lets the user clear it again.
				this.cmbSummaryType.Properties.Items.AddRange(this.summaryTypes);
			}
			finally
			{
				this.cmbSummaryType.ResumeLayout();
			}
		}

		/// <summary>
		/// Pairs a ValidatorTypes value with its localized text. ToString returns that text, which
		/// the combo displays and the constructor sorts by.
		/// </summary>
		private class FormatType
		{
			#region Constructors

			public FormatType(jalsaRen.Core.Enums.ValidatorTypes validatorType)
			{
				this.Type = validatorType;
				// The resource key is "FormatType" plus the enum name, for example
				// "FormatTypeDouble".
				this.DisplayText = this.GetResourceString("FormatType" + System.Enum.GetName(typeof(Enums.ValidatorTypes), validatorType));
			}

			#endregion //Constructors

			#region Properties

			public Enums.ValidatorTypes Type { get; private set; }
			private string DisplayText { get; set; }

			#endregion //Properties

			#region Methods

			public override string ToString()
			{
				return this.DisplayText;
			}

			#endregion //Methods
		}

		/// <summary>
		/// Pairs a stored summary name with its localized text. For example, "Average" is looked up
		/// as "SummarizationTypeAverage".
		/// </summary>
		private class SummaryType
		{
			#region Constructors

			public SummaryType(string summaryType)
			{
				this.Type = summaryType;
				this.DisplayText = this.GetResourceString("SummarizationType" + summaryType);
			}

			#endregion //Constructors

			#region Properties

			public string Type { get; private set; }
			private string DisplayText { get; set; }

			#endregion //Properties

			#region Methods

			public override string ToString()
			{
				return this.DisplayText;
			}

			#endregion //Methods
		}

		#region Dispose

		/// <summary>
		/// The designer container is disposed before the base dialog.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#endregion //Dispose

		#region Designer Generated Code

		/// <summary>
		/// Places the format row just above the summary row, below the general-section checkbox.
		/// Tab indexes 9 to 12 put both rows between that checkbox (8) and OK (13). HideTextEditor
		/// means values can only be picked from the list, never typed.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NumericFieldDialog));
            this.lblSummaryType = new jalsaRen.Core.GUI.Common.Lang.LangLabel();
            this.cmbSummaryType = new DevExpress.XtraEditors.ComboBoxEdit();
            this.lblFormatType = new jalsaRen.Core.GUI.Common.Lang.LangLabel();
            this.cmbFormatType = new DevExpress.XtraEditors.ComboBoxEdit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFieldName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFieldComment.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkShowInGeneralSection.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbCategory.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbSummaryType.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbFormatType.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // lblFieldName
            // 
            this.lblFieldName.Appearance.Options.UseTextOptions = true;
            this.lblFieldName.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            // 
            // lblComment
            // 
            this.lblComment.Appearance.Options.UseTextOptions = true;
            this.lblComment.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(168, 175);
            this.btnOk.TabIndex = 13;
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(249, 175);
            this.btnCancel.TabIndex = 14;
            // 
            // chkShowInGeneralSection
            // 
            this.chkShowInGeneralSection.Location = new System.Drawing.Point(115, 87);
            this.chkShowInGeneralSection.Properties.Appearance.Options.UseTextOptions = true;
            this.chkShowInGeneralSection.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.chkShowInGeneralSection.Properties.AppearanceDisabled.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(32)))), ((int)(((byte)(31)))), ((int)(((byte)(53)))));
            this.chkShowInGeneralSection.Properties.AppearanceDisabled.Options.UseForeColor = true;
            this.chkShowInGeneralSection.Properties.AppearanceReadOnly.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(32)))), ((int)(((byte)(31)))), ((int)(((byte)(53)))));
            this.chkShowInGeneralSection.Properties.AppearanceReadOnly.Options.UseForeColor = true;
            this.chkShowInGeneralSection.TabIndex = 8;
            // 
            // lblCategory
            // 
            this.lblCategory.Appearance.Options.UseTextOptions = true;
            this.lblCategory.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            // 
            // lblShowInGeneralSection
            // 
            this.lblShowInGeneralSection.Appearance.Options.UseTextOptions = true;
            this.lblShowInGeneralSection.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblShowInGeneralSection.Location = new System.Drawing.Point(12, 90);
            this.lblShowInGeneralSection.TabIndex = 7;
            // 
            // lblEditCategories
            // 
            this.lblEditCategories.TabIndex = 6;
            // 
            // lblSummaryType
            // 
            this.lblSummaryType.AutoEllipsis = true;
            this.lblSummaryType.Location = new System.Drawing.Point(12, 142);
            this.lblSummaryType.Name = "lblSummaryType";
            this.lblSummaryType.Size = new System.Drawing.Size(93, 13);
            this.lblSummaryType.TabIndex = 11;
            this.lblSummaryType.Text = "SummarizationType";
            this.lblSummaryType.Translate = "SummarizationType";
            // 
            // cmbSummaryType
            // 
            this.cmbSummaryType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbSummaryType.Location = new System.Drawing.Point(116, 139);
            this.cmbSummaryType.Name = "cmbSummaryType";
            this.cmbSummaryType.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
            this.cmbSummaryType.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cmbSummaryType.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.cmbSummaryType.Size = new System.Drawing.Size(208, 20);
            this.cmbSummaryType.TabIndex = 12;
            // 
            // lblFormatType
            // 
            this.lblFormatType.AutoEllipsis = true;
            this.lblFormatType.Location = new System.Drawing.Point(12, 116);
            this.lblFormatType.Name = "lblFormatType";
            this.lblFormatType.Size = new System.Drawing.Size(58, 13);
            this.lblFormatType.TabIndex = 9;
            this.lblFormatType.Text = "FormatType";
            this.lblFormatType.Translate = "FormatType";
            // 
            // cmbFormatType
            // 
            this.cmbFormatType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbFormatType.Location = new System.Drawing.Point(116, 113);
            this.cmbFormatType.Name = "cmbFormatType";
            this.cmbFormatType.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
            this.cmbFormatType.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cmbFormatType.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.cmbFormatType.Size = new System.Drawing.Size(208, 20);
            this.cmbFormatType.TabIndex = 10;
            // 
            // NumericFieldDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(336, 210);
            this.Controls.Add(this.lblFormatType);
            this.Controls.Add(this.cmbFormatType);
            this.Controls.Add(this.lblSummaryType);
            this.Controls.Add(this.cmbSummaryType);
            this.IconOptions.Icon = ((System.Drawing.Icon)(resources.GetObject("NumericFieldDialog.IconOptions.Icon")));
            this.Name = "NumericFieldDialog";
            this.Controls.SetChildIndex(this.cmbSummaryType, 0);
            this.Controls.SetChildIndex(this.lblSummaryType, 0);
            this.Controls.SetChildIndex(this.lblFieldName, 0);
            this.Controls.SetChildIndex(this.lblComment, 0);
            this.Controls.SetChildIndex(this.txtFieldName, 0);
            this.Controls.SetChildIndex(this.txtFieldComment, 0);
            this.Controls.SetChildIndex(this.lblEditCategories, 0);
            this.Controls.SetChildIndex(this.btnCancel, 0);
            this.Controls.SetChildIndex(this.btnOk, 0);
            this.Controls.SetChildIndex(this.cmbCategory, 0);
            this.Controls.SetChildIndex(this.lblCategory, 0);
            this.Controls.SetChildIndex(this.lblShowInGeneralSection, 0);
            this.Controls.SetChildIndex(this.chkShowInGeneralSection, 0);
            this.Controls.SetChildIndex(this.cmbFormatType, 0);
            this.Controls.SetChildIndex(this.lblFormatType, 0);
            ((System.ComponentModel.ISupportInitialize)(this.txtFieldName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFieldComment.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkShowInGeneralSection.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbCategory.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbSummaryType.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbFormatType.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}

		#endregion //Designer Generated Code

		#endregion //Methods
	}
}
