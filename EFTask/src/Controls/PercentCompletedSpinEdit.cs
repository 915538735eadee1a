/*
 * A spin editor for task completion that stores a fraction from 0 to 1, shows it as a percentage
 * and plugs into the item-form framework. InitializeOutlookControl has to run first, because
 * InitUserPermissions reads ItemStore and, for an enabled field, SetMandatoryState reads
 * OutlookItemContainer. The resulting Permission then decides whether LoadItem and SaveIntoItem
 * read and write the decimal under Field. Each value change sets IsChanged and recolors the
 * control by the mandatory rule. Loading, saving and MakeNotChanged clear the flag. A private
 * repository item fixes the range, the 0.25 step and the percent mask, and it also parses values
 * for SetControlValue.
 */
namespace EFTask.Controls
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using DevExpress.LookAndFeel;
    using DevExpress.Skins;
    using DevExpress.Utils;
    using DevExpress.Utils.Drawing;
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Controls;
    using DevExpress.XtraEditors.Mask;
    using DevExpress.XtraEditors.Repository;
    using DevExpress.XtraEditors.ViewInfo;
    using jalsaRen.Core.Data;
    using jalsaRen.Core.Data.Permissions;
    using jalsaRen.Core.Extensions;
    using jalsaRen.Core.GUI;
    using jalsaRen.Core.GUI.Common.Lang;
    using jalsaRen.Core.GUI.Enums;
    using jalsaRen.Core.GUI.Helpers;
    using jalsaRen.Core.GUI.Interfaces;
    using jalsaRen.Core.Interfaces;

    /// <summary>
    /// Represents a <see cref="SpinEdit"/> control for value with percents.
    /// </summary>
    public class PercentCompletedSpinEdit : DevExpress.XtraEditors.SpinEdit,
        IFieldControl, IOutlookControl, IPermissionEnabledControl, IPrintableFieldControl
    {
        public PercentCompletedSpinEdit()
        {
        }

        #region Events

        /// <summary>
        /// Raised from OnEditValueChanging with the same arguments before the base handling;
        /// subscribers can read SuppressWorkflowStatusChanging to tell SetControlValue assignments
        /// apart from other changes.
        /// </summary>
        internal event ChangingEventHandler EditValueChanging;

        /// <summary>
        /// Note: Dummy event, has no execution target.
        /// </summary>
        public event EventHandler MandatoryTypeChanged
        {
            add		{	throw new NotImplementedException();	}
            remove
            {
                // Dummy event, nothing to do
            }
        }

        /// <summary>
        /// Note: Dummy event, has no execution target.
        /// </summary>
        public event EventHandler<bool> ItemLocked
        {
            add		{	throw new NotImplementedException();	}
            remove
            {
                // Dummy event, nothing to do
            }
        }

        /// <summary>
        /// Routes the interface's event to the editor's own EditValueChanged, so interface
        /// subscribers are notified along with direct ones.
        /// </summary>
        event EventHandler ISimpleFieldControl.EditValueChanged
        {
            add
            {
                base.EditValueChanged += value;
            }
            remove
            {
                base.EditValueChanged -= value;
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// True only while SetControlValue assigns EditValue; a finally block resets it.
        /// </summary>
        internal bool SuppressWorkflowStatusChanging { get; set; }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IOutlookItemContainer OutlookItemContainer { get; private set; }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IResourcesProvider ResourcesProvider { get; private set; }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IUserLicenseLocalItemStore ItemStore { get; private set; }

        /// <summary>
        /// Keeps its previous value when InitUserPermissions gets no Field or no item; LoadItem and
        /// SaveIntoItem act on it.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ControlPermissionType Permission { get; private set; }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ColumnMandatoryType MandatoryType { get; private set; }

        #endregion

        #region IOutlookControl Properties

        /// <summary>
        /// Gets or sets the data field name to which the internal control binds.
        /// </summary>
        [Browsable(true), Category("jalsaRen"), Description("Data field name")]
        public string Field { get; set; } = "PercentCompleteDecimal";

        /// <summary>
        /// Gets or sets the visibility of editing area control.
        /// </summary>
        public bool IsEditAreaVisible { get; set; } = true;

        /// <summary>
        /// Set by every value change, including those that LoadItem and SetControlValue cause;
        /// LoadItem, SaveIntoItem on an enabled control, and MakeNotChanged clear it.
        /// </summary>
        [Browsable(false)]
        public bool IsChanged { get; private set; }

        bool IOutlookControl.Visible
        {
            get
            {
                return this.Visible;
            }
        }

        #endregion

        #region IFieldControl Properties

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string PermissionKey
        {
            get
            {
                return this.Field;
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsFilled
        {
            get
            {
                // Zero counts as empty, so 0 % is unfilled and PrintText returns null for it.
                return this.Value != 0;
            }
        }

        public bool IsEditable
        {
            get
            {
                // The ReadOnly flag that LockItem sets also makes the control non-editable here.
                return this.Enabled && !this.Properties.ReadOnly;
            }
        }

        bool IFieldControl.Enabled
        {
            get
            {
                return this.Enabled;
            }
            set
            {
                this.Enabled = value;
            }
        }

        #endregion

        #region Interfaces Implementation

        public string GetStringValue()
        {
            // Formats the raw fraction in the current culture, so 0.25 yields 0.25 and not the
            // masked 25 %.
            return this.Value.ToString();
        }

        /// <summary>
        /// Must come before InitUserPermissions and SetMandatoryState, because both use these
        /// references.
        /// </summary>
        public void InitializeOutlookControl(IUserLicenseLocalItemStore itemStore, IOutlookItemContainer outlookItemContainer, IResourcesProvider resourcesProvider)
        {
            this.ItemStore = itemStore;
            this.OutlookItemContainer = outlookItemContainer;
            this.ResourcesProvider = resourcesProvider;
        }

        public void InitUserPermissions(OutlookItem item, bool isNew)
        {
            // Without a field name or an item, the earlier Permission is kept and only applied
            // again.
            if (!string.IsNullOrEmpty(this.Field) && item != null)
            {
                var controlPermissions = new ControlPermissions(this.ItemStore);
                this.Permission = controlPermissions.GetControlPermissionType(item, this.Field, isNew);
            }

            // Read-only keeps the value visible but locked; disabled drops the mask display format
            // and disables the control; enabled resolves the mandatory state; any other value
            // throws.
            switch (this.Permission)
            {
                case ControlPermissionType.ReadOnly:
                    this.Properties.ReadOnly = true;
                    break;

                case ControlPermissionType.Disabled:
                    this.Properties.Mask.UseMaskAsDisplayFormat = false;
                    this.Enabled = false;
                    break;

                case ControlPermissionType.Enabled:
                    this.SetMandatoryState();
                    break;

                default:
                    throw new NotImplementedException(string.Format("Unknown type of the permission '{0}'", this.Permission));
            }
        }

        public void LoadItem(OutlookItem item, bool isUpdating)
        {
            // A disabled control is not loaded, so it keeps its current value.
            if (this.Permission == ControlPermissionType.Disabled)
            {
                return;
            }

            // Passes 0 as the fallback to GetDecimal.
            this.EditValue = item.GetDecimal(this.Field, 0);
            // Assigning EditValue above raised OnEditValueChanged, which set IsChanged; a freshly
            // loaded value must not count as an edit.
            this.IsChanged = false;
        }

        public void LockItem(bool performLockAction = true)
        {
            // Passing false unlocks the control; the background is then recomputed through the
            // mandatory rule for the new state.
            this.Properties.ReadOnly = performLockAction;
            ControlValidationHelper.UpdateControlBackColorByMandatoryRule(this, this.ItemStore);
        }

        void IIsChanged.MakeNotChanged()
        {
            this.IsChanged = false;
        }

        public bool SaveAdditionalData(OutlookItem item)
        {
            return true;
        }

        public bool SaveIntoItem(OutlookItem item)
        {
            // Only an enabled control writes back; read-only and disabled ones report success
            // without touching the item or IsChanged.
            if (this.Permission != ControlPermissionType.Enabled)
            {
                return true; // Not need to save into the item
            }

            if (!string.IsNullOrEmpty(this.Field) && item != null)
            {
                // Stores the decimal fraction, e.g. 0.75 for 75 %.
                item[this.Field] = this.Value;
            }

            this.IsChanged = false;
            return true;
        }

        public void SetControlBackColor(Color color)
        {
            this.BackColor = color;
        }

        public void SetControlValue(object value)
        {
            try
            {
                this.SuppressWorkflowStatusChanging = true;
                // The value goes through the repository item's own parsing before assignment; the
                // flag stays set during the change events this raises and is cleared even if
                // parsing throws.
                this.EditValue = ((RepositoryItemIntegerSpinEdit)this.Properties).DoParseEditValue(value);
            }
            finally
            {
                this.SuppressWorkflowStatusChanging = false;
            }
        }

        public void SetControlValueFromString(string value)
        {
            // The text is first converted to a nullable decimal, then parsed like any other value.
            this.SetControlValue(value.ToNullableDataType(typeof(decimal)));
        }

        public void SetDefaultValue()
        {
            this.Value = 0;
        }

        public void SetMandatoryState(ColumnMandatoryType? forcedMandatoryType = null)
        {
            // An explicit mandatory type wins; otherwise the type is looked up by the container
            // item's folder name and Field, which requires OutlookItemContainer and its DataItem.
            this.MandatoryType = forcedMandatoryType ?? ControlValidationHelper.GetControlMandatoryState(this.ItemStore, this.OutlookItemContainer.DataItem.FolderName, this.Field);
            ControlValidationHelper.UpdateControlBackColorByMandatoryRule(this, this.ItemStore);
        }

        #endregion

        #region Overriding

        protected override void CreateRepositoryItem()
        {
            this.fProperties = new RepositoryItemIntegerSpinEdit();
            ((RepositoryItemIntegerSpinEdit)this.fProperties).SetOwnerEdit(this);
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            // The mouse wheel spins the value only while the control has focus; the repository
            // item starts with the wheel off, so scrolling a form past the control leaves the
            // value alone.
            this.Properties.AllowMouseWheel = true;
        }

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            this.Properties.AllowMouseWheel = false;
        }

        protected override void OnEditValueChanging(ChangingEventArgs e)
        {
            // Subscribers to the internal event see the arguments before the base handling runs.
            this.EditValueChanging?.Invoke(this, e);

            base.OnEditValueChanging(e);
        }

        protected override void OnEditValueChanged()
        {
            // Set before the base handling so EditValueChanged subscribers already see the change
            // flagged; the recolor afterwards reflects the new value.
            this.IsChanged = true;

            base.OnEditValueChanged();
            jalsaRen.Core.GUI.Helpers.ControlValidationHelper.UpdateControlBackColorByMandatoryRule(this, this.ItemStore);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            // A field hint gets the key first. Ctrl+C then copies the displayed text, such as "25
            // %", and is consumed even when nothing is copied, because Clipboard.SetText rejects
            // an empty string. All other keys reach the base editor.
            var hintHelper = new FieldHintHelper(this.OutlookItemContainer, this);
            if (hintHelper.ShowHint(e))
            {
                e.Handled = true;
            }
            else if (e.Control && (e.KeyCode == Keys.C))
            {
                if (!string.IsNullOrEmpty(this.Text))
                    Clipboard.SetText(this.Text);
                e.Handled = true;
            }
            else
            {
                base.OnKeyDown(e);
            }
        }

        #endregion

        #region IPrintableTextBox Properties

        public string PrintText
        {
            get
            {
                // Nothing is printed for 0; otherwise the masked display text is used.
                if (!this.IsFilled)
                {
                    return null;
                }

                return this.Text;
            }
        }

        #endregion

        #region Private Classes

        /// <summary>
        /// Editing rules: values from 0 to 1 in steps of 0.25, so spinning up from 0 passes 0, 25,
        /// 50, 75 and 100 %.
        /// </summary>
        private class RepositoryItemIntegerSpinEdit : RepositoryItemSpinEdit
        {
            public RepositoryItemIntegerSpinEdit()
            {
                this.MinValue = 0;
                this.MaxValue = 1;
                this.Increment = 0.25m;
                // The percent sign in the numeric format scales the value by 100 for display, so a
                // stored 0.25 shows as 25 %.
                this.Mask.EditMask = "##0 %";
                this.Mask.MaskType = MaskType.Numeric;
                this.Mask.UseMaskAsDisplayFormat = true;
                this.AllowMouseWheel = false;
            }

            /// <summary>
            /// Int wrappers hidden from the designer; the 0 and 1 bounds survive the cast
            /// unchanged.
            /// </summary>
            [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
            public new int MinValue
            {
                get
                {
                    return (int)base.MinValue;
                }
                set
                {
                    base.MinValue = value;
                }
            }

            [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
            public new int MaxValue
            {
                get
                {
                    return (int)base.MaxValue;
                }
                set
                {
                    base.MaxValue = value;
                }
            }

            [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
            public new decimal Increment
            {
                get
                {
                    return base.Increment;
                }
                set
                {
                    base.Increment = value;
                }
            }

            public new void SetOwnerEdit(BaseEdit edit)
            {
                base.SetOwnerEdit(edit);
            }

            /// <summary>
            /// Exposes the base parsing so SetControlValue converts incoming values the same way
            /// the editor does.
            /// </summary>
            internal new object DoParseEditValue(object value)
            {
                return base.DoParseEditValue(value);
            }
        }

        #endregion
    }
}
