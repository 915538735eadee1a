/*
 * A DevExpress text editor bound to one named field of an OutlookItem, with permission, mandatory
 * and change tracking around that binding. The expected order is InitializeOutlookControl to store
 * the item store and container, then InitUserPermissions to apply the field's permission, then
 * LoadItem to show the value and SaveIntoItem to write the trimmed text back. The isChanged flag
 * is shared state: value changes set it, and loading or saving clears it. SetMandatoryState reads
 * OutlookItemContainer.FolderName, so the container has to be set before permissions resolve to
 * Enabled.
 */
using DevExpress.Data.Mask;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraEditors.ViewInfo;
using jalsaRen.Core.Data;
using jalsaRen.Core.Data.Permissions;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.GUI.Common.Editors;
using jalsaRen.Core.GUI.Helpers;
using jalsaRen.Core.GUI.Interfaces;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace jalsaRen.Core.GUI
{
    [ToolboxItem(true), ToolboxBitmap(typeof (jalsaRenTextBox))]
    public class jalsaRenTextBox : TextEditBase, IOutlookControl, IIsChanged, IPrintableTextBox, IPrintableFieldControl, ISimpleFieldControl, IFieldControl
    {
        /// <summary>
        /// Set by SetControlValue and OnEditValueChanged unless the control is Disabled, and
        /// cleared by LoadItem, SaveIntoItem and IIsChanged.MakeNotChanged.
        /// </summary>
        protected bool isChanged;
        private ColumnMandatoryType mandatoryType;

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsEditAreaVisible { get; set; } = true;

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ControlPermissionType Permission { get; protected set; } = ControlPermissionType.Enabled;

        public jalsaRenTextBox()
        {
            MinimumSize = new Size(60, 20);
            // This limit also drives the truncation in the Text setter.
            Properties.MaxLength = 256;
            EditValueChanged += jalsaRenTextBox_EditValueChanged;
        }

        public event EventHandler MandatoryTypeChanged;

        public event EventHandler<bool> ItemLocked;
        
        /// <inheritdoc />
        protected override MaskManager CreateMaskManager(MaskProperties mask)
        {
            // An invalid edit mask makes the base call throw ArgumentException, so the error is
            // logged, the mask on Properties is cleared, and a manager is built again from
            // Properties.Mask rather than from the passed mask.
            try
            {
                return base.CreateMaskManager(mask);
            }
            catch (ArgumentException ex)
            {
                Logger.LogError("Mask '" + mask.EditMask + "' is not valid", ex);
                Properties.Mask.EditMask = null;
                return base.CreateMaskManager(Properties.Mask);
            }
        }

        [Category("jalsaRen"), Description("Data field name"), Browsable(true)]
        public string Field { get; set; }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string PermissionKey => Field;

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsFilled
        {
            get
            {
                // Whitespace-only values count as empty, so "   " trims to length 0 and gives
                // false.
                return EditValue != null && !(EditValue.ToString().Trim().Length < 1);
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ColumnMandatoryType MandatoryType
        {
            get => mandatoryType;
            protected set
            {
                // The event fires only on a real change, so setting the same type twice raises it
                // once.
                if (mandatoryType == value)
                    return;
                mandatoryType = value;
                this.MandatoryTypeChanged?.Invoke(this, System.EventArgs.Empty);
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
        public IOutlookItemContainer OutlookItemContainer { get; private set; }

        [Browsable(false)]
        public bool IsChanged => isChanged;

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual bool IsEditable => Enabled && !Properties.ReadOnly;

        void IIsChanged.MakeNotChanged()
        {
            isChanged = false;
        }

        public virtual void InitializeOutlookControl(
            IUserLicenseLocalItemStore itemStore,
            IOutlookItemContainer outlookItemContainer,
            IResourcesProvider resourcesProvider)
        {
            ItemStore = itemStore;
            OutlookItemContainer = outlookItemContainer;
            ResourcesProvider = resourcesProvider;
        }

        public virtual void InitUserPermissions(OutlookItem diItem, bool isNew)
        {
            // Without a field or an item, Permission keeps its current value (Enabled by default)
            // and no mandatory state is applied.
            if (string.IsNullOrEmpty(Field) || diItem == null)
                return;
            Permission = new ControlPermissions(ItemStore).GetControlPermissionType(diItem, PermissionKey, isNew);
            // Only the Enabled case refreshes the mandatory state, so ReadOnly and Disabled
            // controls keep whatever MandatoryType they had before.
            switch (Permission)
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

        public virtual void LoadItem(OutlookItem diItem, bool isUpdating)
        {
            object value = string.IsNullOrEmpty(Field)
                ? null
                : diItem?[Field];
            SetControlValue(value);
            // SetControlValue marks the control changed, so the flag is cleared afterwards and a
            // freshly loaded value does not count as a user edit.
            isChanged = false;
        }

        public virtual bool SaveIntoItem(OutlookItem diItem)
        {
            // Returning true without writing means the placeholder text shown for Disabled
            // controls, and unchanged read-only values, never reach the item.
            if (Permission == ControlPermissionType.Disabled || Permission == ControlPermissionType.ReadOnly)
                return true;
            if (!string.IsNullOrEmpty(Field) && diItem != null)
                diItem[Field] = Text?.Trim();
            isChanged = false;
            return true;
        }

        public bool SaveAdditionalData(OutlookItem item)
        {
            return true;
        }

        public virtual void SetMandatoryState(ColumnMandatoryType? forcedMandatoryType = null)
        {
            // A forced type wins over the lookup by folder name and field, and the back color is
            // then refreshed to match the new type.
            MandatoryType = forcedMandatoryType ?? ControlValidationHelper.GetControlMandatoryState(ItemStore, OutlookItemContainer.FolderName, Field);
            ControlValidationHelper.UpdateControlBackColorByMandatoryRule(this, ItemStore);
        }

        public virtual void SetControlValue(object value)
        {
            // A Disabled control shows the placeholder whatever value is passed in and does not
            // mark itself changed.
            if (Permission == ControlPermissionType.Disabled)
            {
                Text = ControlPermissions.DISABLED_CONTROL_TEXT;
            }
            else
            {
                // A null value becomes an empty string, which is also how SetDefaultValue clears
                // the box.
                Text = value != null ? value.ToString() : string.Empty;
                isChanged = true;
            }
        }

        public virtual void SetControlValueFromString(string value)
        {
            Text = value;
        }

        public void SetDefaultValue()
        {
            SetControlValue(null);
        }

        public virtual void SetControlBackColor(Color color)
        {
            BackColor = color;
        }

        public virtual string GetStringValue()
        {
            return Text;
        }

        protected override void OnEditValueChanged()
        {
            // Changes made while Disabled, such as writing the placeholder text, do not count as
            // edits.
            if (Permission != ControlPermissionType.Disabled)
                isChanged = true;
            base.OnEditValueChanged();
        }

        public override string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                // When MaxLength is positive, the value goes through Utility.Trim with that limit,
                // and when it is zero or less the value is stored as given.
                base.Text = Properties.MaxLength > 0 ? Utility.Trim(value, Properties.MaxLength, false, false) : value;
            }
        }

        public string PrintText => Text;

        protected internal new ButtonEditViewInfo ViewInfo => base.ViewInfo;

        public void LockItem(bool performLockAction = true)
        {
            // Passing false unlocks the box, and subscribers to ItemLocked receive the same flag
            // before the back color is refreshed.
            Properties.ReadOnly = performLockAction;
            this.ItemLocked?.Invoke(this, performLockAction);
            ControlValidationHelper.UpdateControlBackColorByMandatoryRule(this, ItemStore);
        }

        private void jalsaRenTextBox_EditValueChanged(object sender, System.EventArgs e)
        {
            // The back color is recomputed on every value change, so the mandatory highlight
            // follows what is typed.
            ControlValidationHelper.UpdateControlBackColorByMandatoryRule(this, ItemStore);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            // The base key handling runs first, and a new FieldHintHelper is then built for each
            // key press to show a hint for it.
            new FieldHintHelper(OutlookItemContainer, this).ShowHint(e);
        }

        bool IFieldControl.Enabled
        {
            get => Enabled;
            set => Enabled = value;
        }

        /// <summary>
        /// The interface event forwards to the base EditValueChanged, so subscribers through either
        /// path receive the same notifications.
        /// </summary>
        event EventHandler ISimpleFieldControl.EditValueChanged
        {
            add => base.EditValueChanged += value;
            remove => base.EditValueChanged -= value;
        }

        bool IOutlookControl.Visible => Visible;
    }
}
