using System;


using System.ComponentModel;

using System.Drawing;


using System.Linq;

using System.Windows.Forms;



using DevExpress.Utils;

using DevExpress.XtraEditors.Controls;

using DevExpress.XtraEditors.Repository;



using jalsaRen.Core.Data;

using jalsaRen.Core.Data.Permissions;

using jalsaRen.Core.Enums;

using jalsaRen.Core.Exceptions;

using jalsaRen.Core.Extensions;


using static jalsaRen.Core.GUI.Common.Editors.DateEditBase;

using jalsaRen.Core.GUI.Enums;

using jalsaRen.Core.GUI.Helpers;

using jalsaRen.Core.GUI.Interfaces;




using jalsaRen.Core.Interfaces;




namespace jalsaRen.Core.GUI

{
    /// <summary>

    /// Implementation of extended and updated standard DateEdit.

    /// </summary>

    [ToolboxItem(true)]

    [ToolboxBitmap(typeof(jalsaRenDateEdit))]

    public class jalsaRenDateEdit : Base.jalsaRenDateEditBase, IOutlookControl, IIsChanged, IFieldControl, ISimpleFieldControl, IPermissionEnabledControl, IPrintableTextBox

    {

        #region [====== Fields ======]



        /// <summary>
        /// Counter rather than flag so nested suppressions (LoadItem calling SetInitValue) stay in
        /// force until the outermost scope ends; OnEditValueChanged only marks a change when it is
        /// zero.
        /// </summary>
        protected int suppressValueChangeEvent;



        private DateTimeDataType dateTimeDataType;

        #endregion



        #region [====== Constructor ======]



        public jalsaRenDateEdit()

        {

            // Starting with null for both the current and the previous edit value makes a freshly
            // created control read as empty, so IsFilled is false until a value is loaded or
            // picked.
            fEditValue = null;

            fOldEditValue = null;

        }

        #endregion



        #region [====== Properties ======]



        /// <summary>

        /// DateTime DataType

        /// </summary>

        [Category("jalsaRen"), Description("DateTime data type"), DefaultValue(DateTimeDataType.DateTime)]

        public DateTimeDataType DateTimeDataType

        {

            get { return dateTimeDataType; }

            set

            {

                // Skipping an unchanged type avoids a needless BeginUpdate/EndUpdate cycle and a
                // recalculation of the limits.
                if (dateTimeDataType == value)

                {

                    return;

                }



                dateTimeDataType = value;



                // Both limits are set within one update block, so the editor never sees a new
                // minimum paired with the previous type's maximum.
                Properties.BeginUpdate();

                try

                {

                    // When setting the non-FullDateTime type, we have to limit possible Values for given data type

                    Properties.MinValue = Utility.GetMinimumDateTimeValue(value);

                    Properties.MaxValue = Utility.GetMaximumDateTimeValue(value);

                }

                finally

                {

                    Properties.EndUpdate();

                }

            }

        }



        #region [====== InitValue ======]



        /// <summary>

        /// Initial control value

        /// </summary>

        [Category("jalsaRen"), Description("Initial control value"), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible), DefaultValue(DateTimePickerInitValueType.None)]

        public DateTimePickerInitValueType InitValue { get; set; }



        #endregion



        #region [====== Field ======]



        /// <summary>

        /// Outlook item data field name

        /// </summary>

        [Category("jalsaRen"), Description("Data field name"), Browsable(true)]

        public string Field { get; set; }



        #endregion



        /// <summary>

        /// Permission key

        /// </summary>

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]

        public string PermissionKey

        {

            // Permissions are looked up by the field name, so a control with no Field never gets a
            // permission and keeps the RW default.
            get { return Field; }

        }



        #region [====== IsFilled ======]

        /// <summary>

        /// Checks if control is properly filled

        /// </summary>

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]

        public bool IsFilled

        {

            // Emptiness is judged by EditValue rather than by DateTime, because an empty control
            // may still hold DateTime.MinValue internally.
            get { return EditValue != null; }

        }

        #endregion



        #region [====== MandatoryType ======]



        /// <summary>

        /// Gets / sets control mandatory state

        /// </summary>

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]

        public ColumnMandatoryType MandatoryType

        {

            get { return mandatoryType; }

            protected set

            {

                // Raising MandatoryTypeChanged only on a real change keeps repeated
                // SetMandatoryState calls from repainting or revalidating listeners.
                if (mandatoryType == value)

                {

                    return;

                }

                mandatoryType = value;

                if (MandatoryTypeChanged != null)

                {

                    MandatoryTypeChanged(this, System.EventArgs.Empty);

                }

            }

        }

        /// <summary>

        /// Control mandatory back color changed event

        /// </summary>

        public event EventHandler MandatoryTypeChanged;

        private ColumnMandatoryType mandatoryType;

        #endregion



        #region [====== Permission ======]



        /// <summary>

        /// Gets / sets control permission type

        /// </summary>

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]

        public ControlPermissionType Permission { get; protected set; } = ControlPermissionType.Enabled;

        #endregion



        #region [====== ItemStore ======]



        /// <summary>

        /// Gets / sets store of items

        /// </summary>

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]

        public IUserLicenseLocalItemStore ItemStore { get; private set; }

        #endregion



        #region [====== ResourcesProvider ======]



        /// <summary>

        /// Gets / sets resources provider

        /// </summary>

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]

        public IResourcesProvider ResourcesProvider { get; private set; }

        #endregion



        #region [====== OutlookItemContainer ======]

        /// <summary>

        /// Gets parent outlookItemContainer

        /// </summary>

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]

        public IOutlookItemContainer OutlookItemContainer

        {

            get { return outlookItemContainer; }

            private set

            {

                if (outlookItemContainer == value)

                {

                    return;

                }

                outlookItemContainer = value;

            }

        }



        private IOutlookItemContainer outlookItemContainer;

        #endregion



        #region [====== IsChanged ======]



        /// <summary>

        /// Gets true if control value is changed, otherwise false.

        /// </summary>

        [Browsable(false)]

        public bool IsChanged { get; private set; }



        #endregion



        #region [====== IsEditable ======]

        /// <summary>

        /// Is editable

        /// </summary>

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]

        public bool IsEditable

        {

            // A control counts as editable only while it is both enabled and not read-only,
            // covering the Hidden permission (disabled) and the Visible permission or lock
            // (read-only).
            get { return Enabled && !Properties.ReadOnly; }

        }

        #endregion



        #region [===== IsEditAreaVisible =====]

        /// <summary>

        /// Returns true if the control is part of expanded jalsaRen control (on external windows) or if the control is part of view part of jalsaRen control (on Outlook Form).

        /// </summary>

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]

        public bool IsEditAreaVisible { get; set; } = true;

        #endregion

        #endregion



        #region [====== IIsChanged implementation ======]



        /// <summary>

        /// Sets control as not changed

        /// </summary>

        void IIsChanged.MakeNotChanged()

        {

            IsChanged = false;

        }



        #endregion



        #region [===== IOutlookControl implementation =====]



        /// <summary>

        /// Initializes control - should be always called after OutlookView created

        /// </summary>

        public void InitializeOutlookControl(IUserLicenseLocalItemStore itemStore, IOutlookItemContainer outlookItemContainer, IResourcesProvider resourcesProvider)

        {

            ItemStore = itemStore;

            OutlookItemContainer = outlookItemContainer;

            ResourcesProvider = resourcesProvider;

        }



        /// <summary>

        /// Initializes user permissions - handles both RW/RO and visibility

        /// </summary>

        public virtual void InitUserPermissions(OutlookItem diItem, bool isNew)

        {

            // Without a permission key or an item the permission stays RW, and the mandatory state
            // is then not set here.
            if (string.IsNullOrEmpty(PermissionKey) || diItem == null)

            {

                return;

            }



            Permission = new ControlPermissions(ItemStore).GetControlPermissionType(diItem, PermissionKey, isNew);



            // Visible and Hidden both skip SetMandatoryState, so only RW controls get a mandatory
            // back color from this path.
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



        /// <summary>

        /// Loads fields from item value and initializes ControlValueChanged event handlers

        /// </summary>

        /// <param name="item">Item to load control's value from</param>

        /// <param name="isUpdating">Tells if the item is in updating mode</param>

        public void LoadItem(OutlookItem item, bool isUpdating)

        {

            // Loading must not count as a user change; the counter is restored in finally even
            // when the method returns early.
            suppressValueChangeEvent++;



            try

            {

                // A hidden field never shows its stored date; the placeholder text is displayed
                // through NullText and the value is cleared.
                if (Permission == ControlPermissionType.Disabled)

                {

                    Properties.NullText = ControlPermissions.DISABLED_CONTROL_TEXT;

                    EditValue = null;

                    return;

                }



                if (!string.IsNullOrEmpty(Field) && item != null)

                {

                    // Null and values whose string form is empty are both treated as an empty
                    // field.
                    if (item[Field] != null && item[Field].ToString() != "")

                    {

                        SetControlValue(item[Field]);

                    }

                    else

                    {

                        // When called ICreateOutlookItemForm instance, then forced usage of InitalDateTime everytime.

                        if (OutlookItemContainer.IsNewItem ||

                            OutlookItemContainer.ForceToUseInitialOrDefaultFieldValueOnLoadWhenEmpty ||

                            Properties.AllowNullInput == DefaultBoolean.False

                            )

                        {

                            // A SetInitialState subscriber replaces the InitValue rule completely;
                            // SetInitValue is then not called.
                            if (this.SetInitialState != null)

                            {

                                SetInitialState.Invoke(this, new System.EventArgs());

                            }

                            else

                            {

                                SetInitValue();

                            }

                        }

                        else

                        {

                            // This check is always true here because the outer condition already
                            // excluded new items; an existing item with an empty field is
                            // explicitly cleared.
                            if (!OutlookItemContainer.IsNewItem)

                            {

                                SetControlValue(null);

                            }

                        }

                    }



                    return;

                }

            }

            finally

            {

                suppressValueChangeEvent--;

            }

        }



        /// <summary>

        /// Sets control's value from value param - it sets visual representation of value to the user

        /// </summary>

        /// <param name="value"></param>

        public virtual void SetControlValue(object value)

        {

            // Only DateTime or null is accepted, so values from item fields of other types fail
            // loudly instead of being converted.
            if (value != null && !(value is DateTime))

            {

                throw new ArgumentException("Invalid type of the parameter", "value");

            }



            if (value != null)

            {

                // Only the date part is kept, so 14:35 on some day is shown and saved as midnight
                // of that day.
                DateTime = Convert.ToDateTime(value).Date;

            }

            else

            {

                EditValue = null;

            }

        }



        /// <summary>

        /// Sets control's value from value param as string representation of value - it sets visual representation of value to the user.

        /// Converts value with ControlsValuesFormat;

        /// </summary>

        /// <param name="value"></param>

        public void SetControlValueFromString(string value)

        {

            // Both null and "" clear the control instead of being parsed.
            if (string.IsNullOrEmpty(value))

            {

                SetControlValue(null);

                return;

            }



            SetControlValue(value.ToNullableDataType(typeof(DateTime)));

        }



        /// <summary>

        /// Sets the control value with defaul value from Outlook

        /// </summary>

        public void SetDefaultValue()

        {

            SetControlValue(null);

        }



        /// <summary>

        /// Sets background color of the control.

        /// </summary>

        public void SetControlBackColor(Color color)

        {

            BackColor = color;

        }



        /// <summary>

        /// Saves control value into (typically) OutlookItem

        /// </summary>

        /// <param name="diItem">Where to sets the control's property or field value</param>

        public bool SaveIntoItem(OutlookItem diItem)

        {

            // Read-only and hidden fields are never written back, so a value shown to the user
            // cannot overwrite the stored one; the call still reports success.
            if (this.Permission == ControlPermissionType.Disabled || this.Permission == ControlPermissionType.ReadOnly)

            {

                return true;

            }



            if (!string.IsNullOrEmpty(this.Field) && diItem != null)

            {

                // MinValue stands for "no date" here, so such a value is written to the field as a
                // typed null rather than as that date.
                if (DateTime != DateTime.MinValue)

                {

                    diItem[this.Field] = DateTime;

                }

                else

                {

                    diItem.SetFieldValue(this.Field, typeof(DateTime), null);

                }

            }

            // Reached even when nothing was written (no Field or no item), so the control always
            // ends up marked as unchanged after a save.
            IsChanged = false;

            return true;

        }



        /// <summary>

        /// Not used method

        /// </summary>

        /// <param name="item">OutlookItem where store this field</param>

        /// <returns></returns>

        public bool SaveAdditionalData(OutlookItem item)

        {

            return true;

        }



        #endregion



        #region [===== IFieldControl implementation =====]



        /// <summary>

        /// Sets the control's mandatory state

        /// </summary>

        /// <param name="forcedMandatoryType">If not null forcedMandatoryType value is used for setting control mandatory state.</param>

        public void SetMandatoryState(ColumnMandatoryType? forcedMandatoryType = null)

        {

            // A forced mandatory type wins; otherwise the mandatory state is looked up by folder
            // and field. OutlookItemContainer must already be set at this point.
            MandatoryType = forcedMandatoryType ?? ControlValidationHelper.GetControlMandatoryState(ItemStore, OutlookItemContainer.FolderName, Field);

            ControlValidationHelper.UpdateControlBackColorByMandatoryRule(this, ItemStore);

        }



        /// <summary>

        /// Returns string representation of control's value

        /// </summary>

        /// <returns></returns>

        public string GetStringValue()

        {

            // Gives DateTime.MinValue formatted as text when the control is empty, not an empty
            // string.
            return DateTime.ToString();

        }

        #endregion



        #region [===== ISimpleControl implementation =====]



        /// <summary>

        /// Raised instead of setting the initial value when an empty field is loaded.

        /// </summary>

        public event EventHandler SetInitialState;



        /// <summary>

        /// Marks the control as changed when the value is changed outside of loading and updates the mandatory back color.

        /// </summary>

        protected override void OnEditValueChanged()

        {

            // In this case the value is changed

            if (OutlookItemContainer != null && OutlookItemContainer.IsLoadingControls == false && suppressValueChangeEvent == 0)

            {

                IsChanged = true;

            }



            base.OnEditValueChanged();



            // Update the control

            ControlValidationHelper.UpdateControlBackColorByMandatoryRule(this, ItemStore);

        }



        #endregion



        #region [===== Private methods =====]



        /// <summary>

        /// Sets the control's value based on InitValue

        /// </summary>

        private void SetInitValue()

        {

            suppressValueChangeEvent++;

            try

            {

                switch (InitValue)

                {

                    case DateTimePickerInitValueType.CurrentDate:

                        DateTime = DateTime.Today;

                        break;

                    case DateTimePickerInitValueType.CurrentTime:

                        // This editor holds dates only, so a time-based initial value is rejected
                        // as a setup error.
                        throw new InvalidOperationException("DateEdit does not support time, use CurrentDate instead");

                    case DateTimePickerInitValueType.NextDay:

                        DateTime = DateTime.Today.AddDays(+1);

                        break;

                    case DateTimePickerInitValueType.PriorDay:

                        DateTime = DateTime.Today.AddDays(-1);

                        break;

                    case DateTimePickerInitValueType.None:

                    default:

                        // Both are reset so the internal date and the displayed value agree that
                        // the control is empty.
                        DateTime = DateTime.MinValue;

                        EditValue = null;

                        break;

                }

            }

            finally

            {

                suppressValueChangeEvent--;

            }

        }

        #endregion



        #region [====== IPrintableTextBox implementation ======]



        /// <summary>

        /// Gets printed text

        /// </summary>

        public string PrintText => IsFilled ? Text : null;

        #endregion



        #region [====== Operations ======]



        /// <summary>

        /// Locks an item so it is not possible to add any next items

        /// </summary>

        public void LockItem(bool performLockAction = true)

        {

            Properties.ReadOnly = performLockAction;

            // The lock event is raised after ReadOnly is set, so handlers see the new state.
            ItemLocked?.Invoke(this, performLockAction);

            ControlValidationHelper.UpdateControlBackColorByMandatoryRule(this, ItemStore);

        }



        /// <summary>

        /// Event is invoked when item is locked

        /// </summary>

        public event EventHandler<bool> ItemLocked;

        #endregion



        #region [====== KeyDown ======]



        /// <summary>

        /// Key down interception

        /// </summary>

        /// <param name="e">KeyDown data</param>

        protected override void OnKeyDown(KeyEventArgs e)

        {

            base.OnKeyDown(e);

            if (this.OutlookItemContainer != null)

            {

                FieldHintHelper fieldHintHelper = new FieldHintHelper(this.OutlookItemContainer, this);

                fieldHintHelper.ShowHint(e);

            }

        }

        #endregion



        #region [====== Explicit interface implementation ======]



        bool IFieldControl.Enabled

        {

            get { return Enabled; }

            set { Enabled = value; }

        }



        event EventHandler ISimpleFieldControl.EditValueChanged

        {

            add { base.EditValueChanged += value; }

            remove { base.EditValueChanged -= value; }

        }



        bool IOutlookControl.Visible

        {

            get { return Visible; }

        }

        #endregion

        #region [====== Control creation ======]



        /// <summary>

        /// Creates new corresponding repository item

        /// </summary>

        protected override void CreateRepositoryItem()

        {

            // Replaces the default repository item so that the Min/Max limits follow this owner's
            // DateTimeDataType.
            fProperties = new DateMinAndDateMaxAwareRepositoryItemDateEdit(this);

        }



        private class DateMinAndDateMaxAwareRepositoryItemDateEdit : AllowMouseWheelOnFocusRepositoryItemDateEdit

        {

            #region [====== Constructor ======]

            /// <summary>

            /// Constructor with owner of this repository item

            /// </summary>

            /// <param name="owner"></param>

            public DateMinAndDateMaxAwareRepositoryItemDateEdit(jalsaRenDateEdit owner)

            {

                // Set before anything else, so the property changes made during construction do
                // not start the delayed EditValueChanged timer.
                suppressEditValueChanges = true;

                EditValueChangedFiringMode = EditValueChangedFiringMode.Buffered;



                BeginUpdate();

                try

                {

                    VistaDisplayMode = DefaultBoolean.False;



                    Appearance.TextOptions.HAlignment = HorzAlignment.Center;



                    ShowWeekNumbers = true;

                    ShowToday = true;



                    base.MinValue = Utility.GetMinimumDateTimeValue(owner.DateTimeDataType);

                    base.MaxValue = Utility.GetMaximumDateTimeValue(owner.DateTimeDataType);

                }

                finally

                {

                    EndUpdate();



                    // The owner is stored before SetOwnerEdit, because later MinValue/MaxValue
                    // setters read owner.DateTimeDataType.
                    SetOwnerEdit(this.owner = owner);

                }

            }

            #endregion



            #region [====== MaxValue ======]

            /// <summary>

            /// Limits the maximum value to the one allowed by the owner's DateTimeDataType.

            /// </summary>

            public new DateTime MaxValue

            {

                get => base.MaxValue;

                set

                {

                    DateTime maximumDateTimeValue = Utility.GetMaximumDateTimeValue(owner.DateTimeDataType);

                    // Values are clamped to the type's range: a wider maximum is cut down to the
                    // type's maximum, and a narrower one is kept as it is.
                    base.MaxValue = value > maximumDateTimeValue ? maximumDateTimeValue : value;

                }

            }

            #endregion



            #region [====== MinValue ======]

            /// <summary>

            /// Limits the minimum value to the one allowed by the owner's DateTimeDataType.

            /// </summary>

            public new DateTime MinValue

            {

                get => base.MinValue;

                set

                {

                    DateTime minimumDateTimeValue = Utility.GetMinimumDateTimeValue(owner.DateTimeDataType);

                    base.MinValue = value < minimumDateTimeValue ? minimumDateTimeValue : value;

                }

            }

            #endregion



            #region [====== AllowMouseWheel ======]



            /// <summary>

            /// If set true, allows to work with date by mouse wheel.

            /// </summary>

            public override bool AllowMouseWheel

            {

                get => base.AllowMouseWheel;

                set => base.AllowMouseWheel = value;

            }

            #endregion



            #region [====== RaiseClosed ======]

            protected override void RaiseClosed(DevExpress.XtraEditors.Controls.ClosedEventArgs e)

            {

                base.RaiseClosed(e);

                // A cancelled popup keeps the old value; any other close commits the chosen date
                // right away.
                switch (e.CloseMode)

                {

                    case DevExpress.XtraEditors.PopupCloseMode.Cancel:

                        return;

                    default:

                        OwnerEdit?.CompleteChanges();

                        break;

                }

            }

            #endregion

            #region [====== PostponeDelayedEditValueTimer ======]

            /// <summary>

            /// Prevents the underlying BaseProperties.RaiseEditValueChanged event to be raised.

            /// </summary>

            protected override bool PostponeDelayedEditValueTimer => suppressEditValueChanges;

            #endregion



            private readonly jalsaRenDateEdit owner;



            private bool suppressEditValueChanges;

        }

        #endregion

    }

}
