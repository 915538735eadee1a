/*
 * A numeric combo box for a percentage rate, stored as a decimal fraction. Its items are the texts
 * of the enumeration named by EnumType, sorted by Rank. The host calls InitializeOutlookControl
 * first, because permissions, loading, saving and validation all use the store and container it
 * sets. After that come InitUserPermissions, LoadItem and SaveIntoItem. Typed values must pass the
 * container's BusinessObject validation before they are accepted. IsChanged records edits made
 * outside of loading.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraEditors.Repository;
using jalsaRen.Core.Data;
using jalsaRen.Core.Data.Permissions;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI.Data.BusinessObjects;
using jalsaRen.Core.GUI.EventArgs;
using jalsaRen.Core.GUI.Helpers;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core.FormsCommon.Controls
{
    public class VatRateComboBox : ComboBoxEdit, IOutlookControl, IIsChanged, IFieldControl, ISimpleFieldControl, IPermissionEnabledControl, IPermissionEnabledControlBase
    {
        /// <summary>
        /// Keeps its default until InitUserPermissions is given both a Field and an item.
        /// </summary>
        protected ControlPermissionType permission;
        private bool isChanged;

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsEditAreaVisible { get; set; } = true;

        public VatRateComboBox()
        {
            Properties.Sorted = false;
            Properties.Mask.MaskType = MaskType.Numeric;
            // The mask's percent sign shows the stored fraction multiplied by 100, so 0.2 is
            // displayed as 20.0 %.
            Properties.Mask.EditMask = "##0.0# %";
            Properties.Mask.UseMaskAsDisplayFormat = true;
            Properties.Appearance.TextOptions.HAlignment = HorzAlignment.Far;
            MinimumSize = new Size(60, MinimumSize.Height);

            // Typed text is validated through this handler before the value changes.
            EditValueChanging += CartVatRate_EditValueChanging;
        }

        [Category("jalsaRen")]
        [Description("Name of the EnumType.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DefaultValue(null)]
        public string EnumType { get; set; }

        public bool IsEditable
        {
            get
            {
                // When this is false, SaveIntoItem writes nothing.
                return Enabled && !Properties.ReadOnly;
            }
        }

        public override object EditValue
        {
            get
            {
                return base.EditValue;
            }
            set
            {
                // A null value converts to 0. A non-numeric string throws here, and a numeric
                // string is parsed with the current culture.
                decimal newValue = Convert.ToDecimal(value);

                // Values above 1 are read as percentages: 20 becomes 0.2, while 0.2 and 1 are kept
                // as they are.
                if (newValue > 1m)
                {
                    newValue /= 100;
                }

                base.EditValue = newValue;
            }
        }

        private void FillItems()
        {
            // Without EnumType, the existing items are left untouched.
            if (EnumType == null)
            {
                return;
            }

            Properties.Items.Clear();
            Properties.Items.AddRange(GetDataSource());
        }

        private string[] GetDataSource()
        {
            // An empty enumeration yields no items, and SetDefaultValue then does nothing.
            EnumValueItem[] enumValueItems = new EnumerationsManager(ItemStore, true).LoadEnumeration(EnumType, true);

            return enumValueItems.IsEmpty() ?
                new string[0] :
                enumValueItems
                .OrderBy(x => x.Rank)
                .Select(x => x.Text)
                .ToArray();
        }

        private decimal GetDecimalValue()
        {
            if (this.EditValue is decimal)
            {
                return (decimal)this.EditValue;
            }

            // Because the setter always stores a decimal, the branch above is the usual one; null
            // gives 0.
            return this.EditValue == null ? 0m : Convert.ToDecimal(this.EditValue.ToString());
        }

        private decimal? GetDecimalValueFromText(string textValue)
        {
            decimal decValue;

            // Parsing uses the invariant culture, so "20.5" parses while "20,5" gives null.
            return !decimal.TryParse(textValue, System.Globalization.NumberStyles.Float, CultureInfo.InvariantCulture, out decValue) ?
                null :
                (decimal?)decValue;
        }

        public string GetStringValue()
        {
            return Text;
        }

        public void InitUserPermissions(OutlookItem diItem, bool isNew)
        {
            // Without a Field or an item, the permission already stored is reused.
            if (!string.IsNullOrEmpty(Field) && diItem != null)
            {
                permission = new ControlPermissions(ItemStore).GetControlPermissionType(diItem, Field, isNew);
            }

            // ReadOnly locks editing, Disabled shows the disabled placeholder as null text, and
            // Enabled applies the mandatory colouring. Any other value changes nothing.
            switch (permission)
            {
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

        public void InitializeOutlookControl(IUserLicenseLocalItemStore itemStore, IOutlookItemContainer outlookItemContainer, IResourcesProvider resourcesProvider)
        {
            ItemStore = itemStore;
            OutlookItemContainer = outlookItemContainer;
            ResourcesProvider = resourcesProvider;
        }

        [Browsable(false)]
        public virtual bool IsChanged
        {
            get
            {
                return isChanged;
            }
            protected set
            {
                // Writes are dropped while there is no container or while controls are loading, so
                // loaded values do not count as edits.
                if (OutlookItemContainer == null || OutlookItemContainer.IsLoadingControls)
                {
                    return;
                }

                isChanged = value;
            }
        }

        public IUserLicenseLocalItemStore ItemStore
        {
            get;
            private set;
        }

        public IOutlookItemContainer OutlookItemContainer
        {
            get;
            private set;
        }

        public IResourcesProvider ResourcesProvider
        {
            get;
            private set;
        }

        public ControlPermissionType Permission
        {
            get
            {
                return permission;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ColumnMandatoryType MandatoryType { get; private set; }

        public void LoadItem(OutlookItem diItem, bool isUpdating)
        {
            // The items are refilled on every load, before the value is set.
            FillItems();

            var isNewItem = OutlookItemContainer.IsNewItem || OutlookItemContainer.ForceToUseInitialOrDefaultFieldValueOnLoadWhenEmpty;
            // This reads as (field set and value present) or not new. So an existing item always
            // takes the stored value, and a null value becomes 0 through the setter.
            if (!string.IsNullOrEmpty(Field) && diItem[Field] != null || !isNewItem)
            {
                SetControlValue(diItem[Field]);
            }
            else if (IsEditable && (OutlookItemContainer.IsNewItem || isNewItem))
            {
                SetDefaultValue();
            }
            else
            {
                this.EditValue = 0d;
            }

            IsChanged = false;
        }

        public void SetControlValue(object value)
        {
            EditValue = value;
        }

        public void SetDefaultValue()
        {
            if (Properties.Items.IsEmpty())
            {
                return;
            }

            EnumValueItem defaultItem = new EnumerationsManager(ItemStore, true).GetDefaultEnumValueItem(EnumType);
            var resetEditValueOnComboBoxWhenDefaultValueIsNull =
                new GlobalSettingsManager(ItemStore).ResetEditValueOnComboBoxWhenDefaultValueIsNull;
            // With no default and the setting off, the current value stays. With the setting on,
            // null is passed and the setter turns it into 0. A default text such as "20" becomes
            // 0.2.
            if (defaultItem == null && !resetEditValueOnComboBoxWhenDefaultValueIsNull)
            {
                return;
            }

            SetControlValue(defaultItem?.Text);
        }

        public void SetControlBackColor(Color color)
        {
            this.BackColor = color;
        }

        public bool SaveIntoItem(OutlookItem diItem)
        {
            // A non-editable control reports success without writing anything and leaves IsChanged
            // as it is.
            if (!IsEditable)
            {
                return true;
            }

            if (!string.IsNullOrEmpty(Field) && diItem != null)
            {
                // The field is written as a fraction, and null is written as 0.
                diItem.SetFieldValue(Field, typeof(decimal), GetDecimalValue());
            }

            IsChanged = false;

            return true;
        }

        public bool SaveAdditionalData(OutlookItem item)
        {
            return true;
        }

        public void SetMandatoryState(ColumnMandatoryType? forcedMandatoryType = null)
        {
            // A forced type wins; otherwise the type is looked up by the container item's folder
            // name and the Field.
            MandatoryType = forcedMandatoryType ?? ControlValidationHelper.GetControlMandatoryState(ItemStore, OutlookItemContainer.DataItem.FolderName, Field);
            ControlValidationHelper.UpdateControlBackColorByMandatoryRule(this, ItemStore);
        }

        [Category("jalsaRen")]
        [Description("Data field name")]
        [Browsable(true)]
        [DefaultValue(null)]
        public string Field { get; set; }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string PermissionKey
        {
            get
            {
                return Field;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsFilled
        {
            get
            {
                return EditValue != null;
            }
        }

        public void SetControlValueFromString(string value)
        {
        }

        protected override void OnEditValueChanged()
        {
            // The flag is set before the base raises the event, so handlers already see the
            // change; the colour is refreshed afterwards.
            IsChanged = true;
            base.OnEditValueChanged();
            ControlValidationHelper.UpdateControlBackColorByMandatoryRule(this, ItemStore);
        }

        private void CartVatRate_EditValueChanging(object sender, DevExpress.XtraEditors.Controls.ChangingEventArgs e)
        {
            int controlType = 100;

            // Decimal values come from the EditValue setter and skip validation; only typed text
            // goes on.
            if (e.NewValue is decimal)
            {
                return;
            }

            // The text is divided by 100 to match the stored fraction: "20" becomes 0.2.
            // Unparsable text gives null, and null / 100 falls back to 0.
            decimal val = GetDecimalValueFromText(e.NewValue?.ToString()) / controlType ?? 0;

            // Throws when the container's item is not a BusinessObject.
            var businessObject = this.OutlookItemContainer.DataItem as BusinessObject;
            if (businessObject == null)
            {
                throw new InvalidOperationException("DataItem instance of type 'BusinessObject' is expected");
            }

            // The |= operator keeps any cancel already set; the change is also rejected when
            // validating the field with val fails.
            e.Cancel |= !businessObject.Validate(((IFieldControl)sender).Field, val);
        }

        bool IFieldControl.Enabled
        {
            get
            {
                return Enabled;
            }
            set
            {
                Enabled = value;
            }
        }

        event EventHandler ISimpleFieldControl.EditValueChanged
        {
            add { this.EditValueChanged += value; }
            remove { this.EditValueChanged -= value; }
        }

        public void LockItem(bool performLockAction = true)
        {
            // Passing false unlocks the control. The colour is refreshed because it depends on the
            // read-only state.
            this.Properties.ReadOnly = performLockAction;
            ControlValidationHelper.UpdateControlBackColorByMandatoryRule(this, ItemStore);
        }

        public void MakeNotChanged()
        {
            // Writes the field directly, bypassing the loading guard in the IsChanged setter, so
            // this works during loading too.
            isChanged = false;
        }

        public event EventHandler MandatoryTypeChanged
        {
            // Subscriptions are accepted and discarded, so handlers added here are never called.
            add { }
            remove { }
        }

        public event EventHandler<bool> ItemLocked
        {
            add { }
            remove { }
        }

        bool IOutlookControl.Visible
        {
            get
            {
                return Visible;
            }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            // After the base key handling, FieldHintHelper shows the hint for the pressed key.
            new FieldHintHelper(OutlookItemContainer, this).ShowHint(e);
        }
    }
}
