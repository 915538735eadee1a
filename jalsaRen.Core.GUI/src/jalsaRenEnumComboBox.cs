/*
 * Presents the items of a named enumeration in a DevExpress lookup editor and stores the chosen
 * item's Guid in one field of an OutlookItem. InitializeOutlookControl supplies the item store,
 * container and resources. InitUserPermissions then turns the user's rights into read-only,
 * disabled or mandatory styling. LoadItem fills the list and picks either the stored value or an
 * initial or default one. SaveIntoItem writes the Guid back, and only when the control is enabled.
 * LoadItem, SetMandatoryState and OnEditValueChanged read OutlookItemContainer, so
 * InitializeOutlookControl is expected to run before them.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using jalsaRen.Core.Data;
using jalsaRen.Core.Data.Permissions;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI.Common.Editors.ClearableControls;
using jalsaRen.Core.GUI.Common.RepositoryItems;
using jalsaRen.Core.GUI.EventArgs;
using jalsaRen.Core.GUI.Extensions;
using jalsaRen.Core.GUI.Helpers;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.Interfaces;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace jalsaRen.Core.GUI
{
    /// <summary>
    /// Appears in the designer toolbox; the attributes below hide runtime-only state from the
    /// property grid and from designer serialization.
    /// </summary>
    [ToolboxItem(true)]
    [ToolboxBitmap(typeof(jalsaRenEnumComboBox))]
    public class jalsaRenEnumComboBox :
        ClearableLookUpEdit,
        IOutlookControl,
        IIsChanged,
        IFieldControl,
        IPrintableFieldControl
    {
        /// <summary>
        /// Stays Enabled unless InitUserPermissions computes another value; SaveIntoItem writes
        /// nothing for any other value.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ControlPermissionType Permission
        {
            get;
            protected set;
        } = ControlPermissionType.Enabled;

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsEditAreaVisible
        {
            get;
            set;
        } = true;

        /// <summary>
        /// Remembers the popup size the user leaves behind, so CalcPopupFormSize can restore it on
        /// the next open.
        /// </summary>
        private readonly IFieldPopupFormSizeHelper popupFormSizeHelper;

        public jalsaRenEnumComboBox()
        {
            popupFormSizeHelper = new IFieldPopupFormSizeHelper(this);

            // The popup gets the same minimum as the control, 60 by 20, so it can never be
            // narrower than the editor.
            MinimumSize = new Size(60, 20);
            Properties.PopupFormMinSize = MinimumSize;

            // Saving on both QueryCloseUp and CloseUp keeps the popup size stored however the
            // dropdown is closed.
            QueryCloseUp += (sender, e) => ClosingCombo();
            CloseUp += (sender, e) => ClosingCombo();
        }

        public event EventHandler MandatoryTypeChanged;
        public event EventHandler<bool> ItemLocked;

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public new ClearableRepositoryItemLookUpEdit Properties => base.Properties;

        [Category("jalsaRen")]
        [Description("Name of the EnumType.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)] // Needed for the field containment
        [DefaultValue(null)]
        public string EnumType
        {
            get;
            set;
        }

        /// <summary>
        /// Binding values to ItemGuid makes EditValue a Guid or null, which SaveIntoItem and
        /// OnEditValueChanged both rely on.
        /// </summary>
        protected virtual string ValueMember => "ItemGuid";

        protected virtual string DisplayMember => "Text";

        /// <summary>
        /// Returns null when no list row matches, even if EditValue still holds a value that is not
        /// among the loaded items.
        /// </summary>
        public object SelectedKey
        {
            get
            {
                if (ItemIndex == -1)
                {
                    return null;
                }

                return EditValue;
            }
        }

        [Category("jalsaRen")]
        [Description("Data field name")]
        [Browsable(true)]
        [DefaultValue(null)]
        public string Field
        {
            get;
            set;
        }

        /// <summary>
        /// With no Field set, the key is empty and InitUserPermissions leaves the control
        /// untouched.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string PermissionKey => Field;

        #region IField
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsFilled => EditValue != null;

        private ColumnMandatoryType mandatoryType;

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ColumnMandatoryType MandatoryType
        {
            get => mandatoryType;
            // Raises MandatoryTypeChanged only on a real change; assigning the current value again
            // does nothing.
            private set
            {
                if (mandatoryType == value)
                {
                    return;
                }

                mandatoryType = value;
                MandatoryTypeChanged?.Invoke(this, System.EventArgs.Empty);
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IUserLicenseLocalItemStore ItemStore { get; private set; }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IResourcesProvider ResourcesProvider { get; private set; }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual IOutlookItemContainer OutlookItemContainer { get; private set; }
        #endregion IField

        #region IIsChanged
        private bool isChanged;

        [Browsable(false)]
        public virtual bool IsChanged
        {
            get { return isChanged; }
            // Assignments are dropped while no container is set or the container is loading
            // controls, so values set during loading never mark the control as changed.
            protected set
            {
                if (OutlookItemContainer == null || OutlookItemContainer.IsLoadingControls)
                {
                    return;
                }

                isChanged = value;
            }
        }

        void IIsChanged.MakeNotChanged()
        {
            IsChanged = false;
        }
        #endregion IIsChanged

        public void InitializeOutlookControl(
            IUserLicenseLocalItemStore itemStore,
            IOutlookItemContainer outlookItemContainer,
            IResourcesProvider resourcesProvider)
        {
            ItemStore = itemStore;
            OutlookItemContainer = outlookItemContainer;
            ResourcesProvider = resourcesProvider;
        }

        /// <summary>
        /// An empty key or null item returns early, leaving Permission at its current value and
        /// skipping the mandatory-state setup.
        /// </summary>
        public virtual void InitUserPermissions(OutlookItem diItem, bool isNew)
        {
            if (string.IsNullOrEmpty(PermissionKey) || diItem == null)
            {
                return;
            }

            Permission = new ControlPermissions(ItemStore).GetControlPermissionType(diItem, PermissionKey, isNew);

            UpdateControlByPermissions();
        }

        /// <summary>
        /// Unknown permission values change nothing; Disabled also shows the shared disabled text
        /// as the empty-value placeholder; only Enabled evaluates mandatory rules.
        /// </summary>
        internal void UpdateControlByPermissions()
        {
            switch (Permission)
            {
                default:
                    return;
                case ControlPermissionType.ReadOnly:
                    Properties.ReadOnly = true;
                    break;
                case ControlPermissionType.Disabled:
                    Enabled = false;
                    Properties.NullText = ControlPermissions.DISABLED_CONTROL_TEXT;
                    break;
                case ControlPermissionType.Enabled:
                    SetMandatoryState();
                    break;
            }
        }

        private void ClosingCombo()
        {
            popupFormSizeHelper.SavePopupFormSize(this);
        }

        #region IDataItemDetailFormControl
        /// <summary>
        /// The list is filled with the stored value first, so a deactivated item can still be
        /// shown; the cast needs the field to hold a Guid or null.
        /// </summary>
        public virtual void LoadItem(OutlookItem diItem, bool isUpdating)
        {
            FillItem((Guid?)diItem[Field]);

            // With the global reset setting on, a present field that holds null is copied as null
            // unless the container forces initial values. When the field is absent, the value is
            // initialized only for new items or when forced. With the setting off, any null or
            // missing value is initialized.
            if (new Core.Data.GlobalSettingsManager(ItemStore).ResetEditValueOnComboBoxWhenDefaultValueIsNull)
            {
                bool forceToOverwriteWithNullValue = OutlookItemContainer.ForceToUseInitialOrDefaultFieldValueOnLoadWhenEmpty;

                if (!string.IsNullOrEmpty(Field) && diItem.ContainsField(Field))
                {
                    if (diItem[Field] != null || !forceToOverwriteWithNullValue)
                    {
                        SetControlValue(diItem[Field]);
                    }
                    else if (OutlookItemContainer.IsNewItem || forceToOverwriteWithNullValue)
                    {
                        InitialzeControlValue();
                    }
                }
                else if (OutlookItemContainer.IsNewItem || forceToOverwriteWithNullValue)
                {
                    InitialzeControlValue();
                }
            }
            else if (!string.IsNullOrEmpty(Field) && diItem[Field] != null)
            {
                SetControlValue(diItem[Field]);
            }
            else
            {
                InitialzeControlValue();
            }

            // Takes effect only after loading ends; during loading the IsChanged setter ignores
            // it.
            IsChanged = false;
        }

        public virtual void SetControlValue(object value) => EditValue = value;

        /// <summary>
        /// Null clears the value; any other string must be a Guid, otherwise an
        /// InvalidOperationException is thrown.
        /// </summary>
        public void SetControlValueFromString(string value)
        {
            if (value == null)
            {
                SetControlValue(null);
            }
            else if (Utility.IsGuid(value))
            {
                SetControlValue(new Guid(value));
            }
            else
            {
                throw new InvalidOperationException($"Unable to parse '{value}' as Guid");
            }
        }

        public void SetControlBackColor(Color color)
        {
            BackColor = color;
        }

        /// <summary>
        /// Read-only or disabled controls report success without writing, so locked fields keep
        /// their stored value.
        /// </summary>
        public virtual bool SaveIntoItem(OutlookItem diItem)
        {
            if (Permission != ControlPermissionType.Enabled)
            {
                return true;
            }

            if (!string.IsNullOrEmpty(Field) && diItem != null)
            {
                diItem.SetFieldValue(Field, typeof(Guid), EditValue);
            }

            IsChanged = false;
            return true;
        }

        /// <summary>
        /// Holds no data beyond the single field and always reports success.
        /// </summary>
        public bool SaveAdditionalData(OutlookItem item)
        {
            return true;
        }
        #endregion IDataItemDetailFormControl

        #region IField
        /// <summary>
        /// A forced type overrides the rule looked up by folder name and Field; the back colour is
        /// then refreshed to match.
        /// </summary>
        public void SetMandatoryState(ColumnMandatoryType? forcedMandatoryType = null)
        {
            MandatoryType = forcedMandatoryType ?? ControlValidationHelper.GetControlMandatoryState(ItemStore, OutlookItemContainer.FolderName, Field);
            ControlValidationHelper.UpdateControlBackColorByMandatoryRule(this, ItemStore);
        }

        public string GetStringValue() => Text;
        #endregion IField

        #region IEnumerationComboBox
        public event EventHandler SetInitialState;

        /// <summary>
        /// Does nothing when the list is empty; when there is no default item, the value is cleared
        /// only if the global reset setting is on, otherwise it is kept.
        /// </summary>
        public virtual void SetDefaultValue()
        {
            if (Items.Count() == 0)
            {
                return;
            }

            var defaultItem = new EnumerationsManager(ItemStore).GetDefaultEnumValueItem(EnumType);

            if (defaultItem == null &&
                !new GlobalSettingsManager(ItemStore).ResetEditValueOnComboBoxWhenDefaultValueIsNull)
            {
                return;
            }

            EditValue = defaultItem?.ItemGuid;
        }

        /// <summary>
        /// Adding items from current enum to combo box
        /// </summary>
        /// <param name="currentValue"></param>
        protected virtual void FillItem(Guid? currentValue = null)
        {
            // EndUpdate sits in finally so an exception while loading the enumeration cannot leave
            // the editor stuck in update mode.
            if (EnumType == null)
            {
                return;
            }

            try
            {
                BeginUpdate();

                Properties.DataSource = GetDataSource(EnumType, currentValue);
                Properties.DisplayMember = DisplayMember;
                Properties.ValueMember = ValueMember;

                Properties.Columns.Clear();
                // Shows only the text column in the dropdown, even though rows are bound by
                // ItemGuid.
                Properties.Columns.Add(new LookUpColumnInfo(DisplayMember));
            }
            finally
            {
                EndUpdate();
            }

            // Applies the new data source and column setup now, so an EditValue assigned right
            // after can be resolved to a row.
            Properties.ForceInitialize();
        }

        /// <summary>
        /// Null when the data source is not a List&lt;EnumValueItem&gt;, for example before
        /// FillItem has run.
        /// </summary>
        public List<EnumValueItem> Items => Properties.DataSource as List<EnumValueItem>;

        /// <summary>
        /// Get data source from the enumeration's items list
        /// </summary>
        /// <param name="enumName">Name of the enum type</param>
        /// <returns>Enumeration's item list</returns>
        protected virtual List<EnumValueItem> GetDataSource(string enumName, Guid? currentValue = null)
        {
            // A new manager is built on each call, so the enumeration is loaded from the item
            // store every time the list is filled.
            var enumsManager = new EnumerationsManager(ItemStore);
            var valueEnums = enumsManager.LoadEnumeration(enumName);
            var enumSource = new List<EnumValueItem>();

            if (valueEnums.IsEmpty())
            {
                return enumSource;
            }

            // For example, with active items A and B and a current value C, the flag stays false
            // and C is looked up and appended, giving A, B, C.
            bool exists = false;
            foreach (var item in valueEnums)
            {
                if (currentValue == item.ItemGuid)
                {
                    exists = true;
                }

                enumSource.Add(item);
            }

            // item has been deactivated => it doesn't exist in Items
            if (!exists && currentValue != null)
            {
                enumSource.Add(enumsManager.GetEnumValueItem(currentValue.Value, EnumType));
            }

            return enumSource;
        }
        #endregion IEnumerationComboBox

        /// <summary>
        /// Starts from the size DevExpress computes and lets the helper replace it with a saved
        /// size when one exists.
        /// </summary>
        protected override Size CalcPopupFormSize()
        {
            var baseSize = base.CalcPopupFormSize();
            var savedSize = new SizeEventArgs { Width = baseSize.Width, Height = baseSize.Height };

            popupFormSizeHelper.LoadPopupFormSize(savedSize);

            return new Size(savedSize.Width, savedSize.Height);
        }

        protected override void OnEditValueChanged()
        {
            // Programmatic changes to a locked or disabled control do not count as user edits.
            if (IsEditable)
            {
                IsChanged = true;
            }

            base.OnEditValueChanged();

            ControlValidationHelper.UpdateControlBackColorByMandatoryRule(this, ItemStore);

            // Notifies the detail form only outside loading and only when the Guid really differs,
            // so repeating the same value raises nothing.
            if (!OutlookItemContainer.IsLoadingControls &&
                previousValue != (Guid?)EditValue)
            {
                OutlookItemContainer.ParentItemDetailForm
                    .InvokeValueChanged(this);
            }

            // Updated during loading too, so the first user edit is compared with the loaded value
            // rather than an older one.
            previousValue = (Guid?)EditValue;
        }

        private Guid? previousValue;

        /// <summary>
        /// Gets the text displayed by the control.
        /// </summary>
        public string PrintText => Text;

        /// <summary>
        /// Explicit interface members forward to the WinForms Enabled, EditValueChanged and Visible
        /// members.
        /// </summary>
        bool IFieldControl.Enabled
        {
            get => Enabled;
            set => Enabled = value;
        }

        event EventHandler ISimpleFieldControl.EditValueChanged
        {
            add => EditValueChanged += value;
            remove => EditValueChanged -= value;
        }

        bool IOutlookControl.Visible => Visible;

        /// <summary>
        /// Used both to decide whether an edit marks the control changed and to pick the initial
        /// value in InitialzeControlValue.
        /// </summary>
        public bool IsEditable => Enabled && !Properties.ReadOnly;

        /// <summary>
        /// Locks/unlocks outlook item control depends on what <paramref name="performLockAction"/> parameter is set to.
        /// </summary>
        public virtual void LockItem(bool performLockAction = true)
        {
            // Subscribers to ItemLocked learn the new lock state, then the colour is recalculated
            // because mandatory styling depends on editability.
            ReadOnly = performLockAction;
            ItemLocked?.Invoke(this, performLockAction);
            ControlValidationHelper.UpdateControlBackColorByMandatoryRule(this, ItemStore);
        }

        /// <summary>
        /// Sets initial state of the control
        /// </summary>
        private void InitialzeControlValue()
        {
            // A SetInitialState subscriber takes over completely; otherwise a non-editable control
            // that allows empty values is cleared, and any other control falls back to the
            // enumeration default.
            if (SetInitialState != null)
            {
                SetInitialState(this, new System.EventArgs());
            }
            else if (!IsEditable && EmptyValueAllowed)
            {
                EditValue = null;
            }
            else
            {
                SetDefaultValue();
            }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);

            // Runs after the base handling, so the hint reflects the key press the editor has
            // already processed.
            new FieldHintHelper(OutlookItemContainer, this).ShowHint(e);
        }
    }
}
