/*
 * Binds a multi-line text editor to one named field of an OutlookItem, with permission-dependent
 * editing and mandatory-field highlighting. InitializeOutlookControl stores the item store and
 * container, which permission checks, mandatory state, background colouring and key hints later
 * dereference. InitUserPermissions then sets Permission and the read-only, disabled or mandatory
 * state. LoadItem fills the text without marking it changed, edits set IsChanged, and SaveIntoItem
 * writes the text back untrimmed unless permission forbids it.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraRichEdit;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.GUI.Common.Editors;
using jalsaRen.Core.Data.Permissions;
using jalsaRen.Core.Data;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.GUI.Helpers;
using System.ComponentModel;
using System.Drawing;

namespace jalsaRen.Core.GUI
{
    /// <summary>
    /// Memo field control: every load goes through SetControlValue, and IsChanged tracks user edits
    /// between LoadItem and SaveIntoItem.
    /// </summary>
    [ToolboxItem(true)]
    [ToolboxBitmap(typeof(jalsaRenMemoEdit))]
    public class jalsaRenMemoEdit : MemoEditBase, IOutlookControl, IFieldControl
    {
        private ColumnMandatoryType mandatoryType;

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ControlPermissionType Permission { get; protected set; } = ControlPermissionType.Enabled;


		/// <inheritdoc />
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool IsEditAreaVisible { get; set; } = true;

        public jalsaRenMemoEdit()
        {
            #region PACH
            this.MinimumSize = new Size(60, 20);
            #endregion
        }
        public event EventHandler? MandatoryTypeChanged;
        public event EventHandler<bool>? ItemLocked;

        [Category("jalsaRen"), Description("Data field name"), Browsable(true)]
        public string? Field { get; set; }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string? PermissionKey => Field;

        /// <summary>
        /// Whitespace-only content counts as not filled; for example, "  " trims to length 0.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsFilled => EditValue is not null && EditValue.ToString().Trim().Length >= 1;


        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ColumnMandatoryType MandatoryType
        {
            get
            {
                return mandatoryType;
            }

            protected set
            {
                if (mandatoryType == value)
                {
                    return;
                }

                mandatoryType = value;
                // Raised only on a real change, so repeating the same mandatory type raises no
                // event.
                MandatoryTypeChanged?.Invoke(this, System.EventArgs.Empty);
            }
        }

        /// <inheritdoc />
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IUserLicenseLocalItemStore? ItemStore { get; private set; }


		/// <inheritdoc />
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IResourcesProvider? ResourcesProvider { get; private set; }

        /// <inheritdoc />
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IOutlookItemContainer? OutlookItemContainer { get; private set; }


		/// <inheritdoc />
		[Browsable(false)]
		public bool IsChanged { get; private set; }


		/// <inheritdoc />
		public bool IsEditable => Enabled && !Properties.ReadOnly;


		/// <inheritdoc />
		void IIsChanged.MakeNotChanged()
        {
            IsChanged = false;
        }


		/// <inheritdoc />
		public void InitializeOutlookControl(IUserLicenseLocalItemStore itemStore, IOutlookItemContainer outlookItemContainer, IResourcesProvider resourcesProvider)
        {
            ItemStore = itemStore;
            OutlookItemContainer = outlookItemContainer;
            ResourcesProvider = resourcesProvider;
        }


		/// <inheritdoc />
		public virtual void InitUserPermissions(OutlookItem? diItem, bool isNew)
        {
            // Checks Field, which PermissionKey returns unchanged. With no field or no item,
            // Permission stays at its Enabled default.
            if (string.IsNullOrEmpty(Field) || diItem == null) return;

            ControlPermissionType permissionType =
                new ControlPermissions(ItemStore!).GetControlPermissionType(diItem, PermissionKey!, isNew);

            Permission = permissionType;
            // Only Enabled computes the mandatory state; any other value is recorded without
            // changing the control.
            switch (permissionType)
            {
                case ControlPermissionType.ReadOnly:
                    Properties.ReadOnly = true;
                    break;
                case ControlPermissionType.Disabled:
                    Enabled = false;
                    break;
                case ControlPermissionType.Enabled:
                    SetMandatoryState();
                    break;
            }
        }


		/// <inheritdoc />
		public virtual void LoadItem(OutlookItem? diItem, bool isUpdating)
        {
            object? value = string.IsNullOrEmpty(Field) || (diItem == null) ? null : diItem[Field];
            SetControlValue(value);
            // Cleared after SetControlValue, which sets it, so loading does not count as an edit.
            IsChanged = false;
        }


		/// <inheritdoc />
        public virtual bool SaveIntoItem(OutlookItem? diItem)
        {
            // A disabled or read-only control writes nothing but still reports success.
            if (Permission == ControlPermissionType.Disabled || 
                Permission == ControlPermissionType.ReadOnly) 
                return true;

            if (!string.IsNullOrEmpty(Field) && diItem != null)
            {
                // The text is stored as typed, whitespace included.
                diItem[Field] = Text;
            }
            IsChanged = false;
            return true;
        }

        /// <inheritdoc />
        public bool SaveAdditionalData(OutlookItem item) => true;

        /// <inheritdoc />
        public void SetMandatoryState(ColumnMandatoryType? forcedMandatoryType = null)
        {
            // A forced type bypasses the lookup, which needs ItemStore, OutlookItemContainer and
            // Field to be set.
            MandatoryType = forcedMandatoryType ?? ControlValidationHelper.GetControlMandatoryState(ItemStore!, OutlookItemContainer!.FolderName, Field!);

            ControlValidationHelper.UpdateControlBackColorByMandatoryRule(this, ItemStore!);

        }

		/// <inheritdoc />
		public void SetControlValue(object? value)
        {
            if (Permission == ControlPermissionType.Disabled)
            {
                // A disabled control shows the placeholder text and leaves IsChanged untouched.
                Text = ControlPermissions.DISABLED_CONTROL_TEXT;
            }
            else
            {
                // Null becomes an empty string. This path applies no MaxLength limit.
                Text = (value ?? string.Empty).ToString();
				IsChanged = true;
            }
        }


		/// <inheritdoc />
		public void SetControlValueFromString(string? value)
        {
			#region PACH
            // Bypasses SetControlValue, so neither the disabled placeholder nor the explicit
            // IsChanged flag applies. A positive MaxLength routes the value through Utility.Trim;
            // zero or less keeps it unchanged.
            Text = Properties.MaxLength <= 0 ? value : Utility.Trim(value, this.Properties.MaxLength);
			#endregion
		}


		/// <inheritdoc />
		public void SetDefaultValue()
        {
            SetControlValue(null);
        }


		/// <inheritdoc />
		public void SetControlBackColor(Color color)
        {
			BackColor = color;
        }

        /// <inheritdoc />
        public virtual string GetStringValue()
        {
            return Text;
        }

		/// <inheritdoc />
        protected override void OnEditValueChanged()
        {
            // Placeholder text on a disabled control does not mark it changed.
            if (Permission != ControlPermissionType.Disabled)
            {
                IsChanged = true;
            }

            base.OnEditValueChanged();

            // Recolours after each edit so the mandatory highlight follows IsFilled.
            ControlValidationHelper.UpdateControlBackColorByMandatoryRule(this, ItemStore!);
        }

		/// <inheritdoc />
		public string PrintText => Text;


		/// <inheritdoc />
		public void LockItem(bool performLockAction = true)
        {
            // Permission stays the same, so SaveIntoItem still writes the field while the control
            // is locked.
            Properties.ReadOnly = performLockAction;
            ItemLocked?.Invoke(this, performLockAction);
            ControlValidationHelper.UpdateControlBackColorByMandatoryRule(this, ItemStore!);
        }

		/// <inheritdoc />
		protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            // Shows the field hint after the base has handled the key; OutlookItemContainer must
            // be set.
            new FieldHintHelper(OutlookItemContainer!, this).ShowHint(e);
        }


		/// <summary>
		/// Forwards the interface members to the control's own Enabled, EditValueChanged and
		/// Visible.
		/// </summary>
		bool IFieldControl.Enabled
        {
            get => Enabled;
            set => Enabled = value;
        }
        event EventHandler ISimpleFieldControl.EditValueChanged
        {
            add { EditValueChanged += value; }
            remove { EditValueChanged -= value; }
        }


		bool IOutlookControl.Visible => Visible;
    }
}
