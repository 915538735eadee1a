/*
 * Pairs a numeric box for the amount with a currency enum picker and presents them as one field
 * control. Field, text, edit value, permission, mandatory state and back color go to the numeric
 * box only, while loading, saving, locking, permission setup and change tracking go to both
 * children. When DisplayCurrencyEnum is false the picker is hidden, the numeric box fills the
 * panel, the loaded currency text becomes its Unit and the currency is not saved. EditValueChanged
 * reports amount changes and CurrencyValueChanged reports currency changes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraEditors.Repository;
using jalsaRen.Core.Data;
using jalsaRen.Core.Data.Permissions;
using jalsaRen.Core.Enums;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI.Base;
using jalsaRen.Core.GUI.Enums;
using jalsaRen.Core.GUI.Helpers;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core.GUI;

[ToolboxItem(true)]
public class jalsaRenCurrencyBox : OutlookUserControl, IFieldControl, ISimpleFieldControl, IIsChanged, IOutlookControl, IPermissionEnabledControl, IPermissionEnabledControlBase, ISkipChildControls, IPrintableTextBox, IPrintableControl
{
    private IContainer components;

    private NotPrintablePanelControl notPrintablePanelControl;

    protected jalsaRenNumericBox nbCurrencyValue;

    protected jalsaRenCurrencyEnum cbCurrencyType;

    private bool displayCurrencyEnum = true;

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public bool IsEditAreaVisible { get; set; } = true;


    public bool TrackDateChanged
    {
        get
        {
            return nbCurrencyValue.TrackDateChanged;
        }
        set
        {
            nbCurrencyValue.TrackDateChanged = value;
        }
    }

    /// <summary>
    /// Returns the mask set in InitializeComponent, "###,###,###,###,##0.00", unless it is changed
    /// later.
    /// </summary>
    public string EditMask => nbCurrencyValue.Properties.Mask.EditMask;

    [Category("jalsaRen")]
    [Description("Gets or sets whether currency may not be specified.")]
    [Browsable(true)]
    [DefaultValue(true)]
    public bool EmptyCurrencyTypeAllowed
    {
        get
        {
            return cbCurrencyType.EmptyValueAllowed;
        }
        set
        {
            cbCurrencyType.EmptyValueAllowed = value;
        }
    }

    [Category("jalsaRen")]
    [Description("Field name for currency part of the value.")]
    [Browsable(true)]
    public string CurrencyField
    {
        get
        {
            return cbCurrencyType.Field;
        }
        set
        {
            cbCurrencyType.Field = value;
        }
    }

    /// <summary>
    /// Only the numeric box's permission counts here; the picker's own permission is checked
    /// separately in InitUserPermissions.
    /// </summary>
    public override ControlPermissionType Permission => nbCurrencyValue.Permission;

    public override sealed ColumnMandatoryType MandatoryType
    {
        get
        {
            return nbCurrencyValue.MandatoryType;
        }
        protected set
        {
            base.MandatoryType = value;
        }
    }

    public bool SkipChildControls => true;

    public jalsaRenCurrencyBox()
    {
        InitializeComponent();
        // Inside a ModernLayoutControl the numeric box is made 8 px narrower, the picker moves 8
        // px left, and both minimum widths grow by 8. For example, the control's minimum goes from
        // 120 to 128 and the picker's from 60 to 68.
        ParentChanged += delegate(object _, System.EventArgs _)
        {
            if (base.Parent is jalsaRen.Core.GUI.WPF.ModernLayoutControl)
            {
                SuspendLayout();
                int widthOffset = 8;
                nbCurrencyValue.Width -= widthOffset;
                cbCurrencyType.Left -= widthOffset;
                cbCurrencyType.MinimumSize = new Size(cbCurrencyType.MinimumSize.Width + widthOffset, cbCurrencyType.MinimumSize.Height);
                base.MinimumSize = new Size(base.MinimumSize.Width + widthOffset, base.MinimumSize.Height);
                ResumeLayout(false);
            }
        };
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public override Size MinimumSize
    {
        get
        {
            return base.MinimumSize;
        }
        set
        {
            base.MinimumSize = value;
        }
    }

    /// <summary>
    /// Resets both children, to match IsChanged, which reports a change in either one.
    /// </summary>
    void IIsChanged.MakeNotChanged()
    {
        ((IIsChanged)cbCurrencyType).MakeNotChanged();
        ((IIsChanged)nbCurrencyValue).MakeNotChanged();
    }

    public override bool IsChanged
    {
        get
        {
            return nbCurrencyValue.IsChanged || cbCurrencyType.IsChanged;
        }
        // IsChanged is always derived from the children, so any attempt to set it throws.
        protected set
        {
            throw new InvalidOperationException("Value cannot be set");
        }
    }

    /// <summary>
    /// The base is initialized first, then both children with the same store, container and
    /// provider.
    /// </summary>
    public override void InitializeOutlookControl(IUserLicenseLocalItemStore itemStore, IOutlookItemContainer outlookItemContainer, IResourcesProvider resourcesProvider)
    {
        base.InitializeOutlookControl(itemStore, outlookItemContainer, resourcesProvider);
        nbCurrencyValue.InitializeOutlookControl(itemStore, outlookItemContainer, resourcesProvider);
        cbCurrencyType.InitializeOutlookControl(itemStore, outlookItemContainer, resourcesProvider);
    }

    public override void InitUserPermissions(OutlookItem item, bool isNew)
    {
        nbCurrencyValue.InitUserPermissions(item, isNew);
        cbCurrencyType.InitUserPermissions(item, isNew);
        // A picker with no permission key is not checked. If its field is hidden for the item's
        // folder, the picker and its edit area are hidden, and UpdateControlSizes then sets the
        // numeric box's docking from DisplayCurrencyEnum.
        if (cbCurrencyType.PermissionKey != null && !new ControlPermissions(ItemStore).IsFieldVisible(item.FolderName, cbCurrencyType.PermissionKey))
        {
            cbCurrencyType.IsEditAreaVisible = (cbCurrencyType.Visible = false);
            UpdateControlSizes();
        }
    }

    /// <summary>
    /// The amount is loaded before the currency. Currency loading is virtual so derived controls
    /// can replace it.
    /// </summary>
    public override void LoadItem(OutlookItem diItem, bool isUpdating)
    {
        nbCurrencyValue.LoadItem(diItem, isUpdating);
        LoadCurrencyInfo(diItem, isUpdating);
    }

    public virtual void LoadCurrencyInfo(OutlookItem diItem, bool isUpdating)
    {
        cbCurrencyType.LoadItem(diItem, isUpdating);
        // When the picker is hidden, the currency is still loaded and its text is shown as the
        // numeric box's unit.
        if (!DisplayCurrencyEnum && cbCurrencyType.EditValue != null)
        {
            nbCurrencyValue.Unit = cbCurrencyType.Text;
        }
    }

    /// <summary>
    /// Stops at the first failure. When the picker is hidden only the amount is written, and the
    /// result depends on the amount alone.
    /// </summary>
    public override bool SaveIntoItem(OutlookItem diItem)
    {
        if (!nbCurrencyValue.SaveIntoItem(diItem))
        {
            return false;
        }
        if (!DisplayCurrencyEnum)
        {
            return true;
        }
        return cbCurrencyType.SaveIntoItem(diItem);
    }

    public override sealed void SetMandatoryState(ColumnMandatoryType? forcedMandatoryType = null)
    {
        nbCurrencyValue.SetMandatoryState(forcedMandatoryType);
    }

    [Category("jalsaRen")]
    [Description("Field name for numeric part of the value.")]
    [Browsable(true)]
    public string Field
    {
        get
        {
            return nbCurrencyValue.Field;
        }
        set
        {
            nbCurrencyValue.Field = value;
        }
    }

    /// <summary>
    /// Uses the amount's field name; the picker's separate key is used only in InitUserPermissions.
    /// </summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public string PermissionKey => Field;

    /// <summary>
    /// An empty currency does not make the control count as unfilled.
    /// </summary>
    public override bool IsFilled => nbCurrencyValue.IsFilled;

    public override string Text
    {
        get
        {
            return nbCurrencyValue.Text;
        }
        set
        {
            nbCurrencyValue.Text = value;
        }
    }

    [DefaultValue(null)]
    public virtual object EditValue
    {
        // While the numeric box is disabled the getter returns the DISABLED_CONTROL_TEXT constant
        // instead of the amount, and writes are ignored. Otherwise null is stored as 0m.
        get
        {
            if (nbCurrencyValue.Permission == ControlPermissionType.Disabled)
            {
                return ControlPermissions.DISABLED_CONTROL_TEXT;
            }
            return nbCurrencyValue.EditValue;
        }
        set
        {
            if (nbCurrencyValue.Permission != ControlPermissionType.Disabled)
            {
                nbCurrencyValue.EditValue = value ?? 0m;
            }
        }
    }

    /// <summary>
    /// Uses the Enabled defined below, which reads the numeric box; the picker's read-only state
    /// does not matter here.
    /// </summary>
    public override bool IsEditable => Enabled && !nbCurrencyValue.Properties.ReadOnly;

    [DefaultValue(CurrencyBoxReadOnlyType.None)]
    public CurrencyBoxReadOnlyType ReadOnly
    {
        // Whole requires both parts to be read-only. A read-only picker with an editable amount
        // reports None.
        get
        {
            if (nbCurrencyValue.Properties.ReadOnly && cbCurrencyType.Properties.ReadOnly)
            {
                return CurrencyBoxReadOnlyType.Whole;
            }
            if (nbCurrencyValue.Properties.ReadOnly)
            {
                return CurrencyBoxReadOnlyType.NumericPart;
            }
            return CurrencyBoxReadOnlyType.None;
        }
        set
        {
            switch (value)
            {
            case CurrencyBoxReadOnlyType.None:
                nbCurrencyValue.Properties.ReadOnly = false;
                cbCurrencyType.Properties.ReadOnly = false;
                break;
            case CurrencyBoxReadOnlyType.NumericPart:
                nbCurrencyValue.Properties.ReadOnly = true;
                cbCurrencyType.Properties.ReadOnly = false;
                break;
            case CurrencyBoxReadOnlyType.Whole:
                nbCurrencyValue.Properties.ReadOnly = true;
                cbCurrencyType.Properties.ReadOnly = true;
                break;
            default:
                // Any value outside the three cases throws.
                throw new ArgumentException("'" + Enum.GetName(typeof(CurrencyBoxReadOnlyType), value) + "' is invalid ReadOnlyType");
            }
        }
    }

    /// <summary>
    /// Hides Control.Enabled. The setter changes both children but not this control itself, and the
    /// getter reads only the numeric box.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public new bool Enabled
    {
        get
        {
            return nbCurrencyValue.Enabled;
        }
        set
        {
            nbCurrencyValue.Enabled = (cbCurrencyType.Enabled = value);
        }
    }

    [DefaultValue(true)]
    public bool DisplayCurrencyEnum
    {
        get
        {
            return displayCurrencyEnum;
        }
        // The field and the picker's visibility are changed together, and then the numeric box is
        // re-docked.
        set
        {
            cbCurrencyType.Visible = (displayCurrencyEnum = value);
            UpdateControlSizes();
        }
    }

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public Guid? SelectedCurrencyKey
    {
        get
        {
            // Returns null when the picker's value is not a Guid.
            return cbCurrencyType.EditValue as Guid?;
        }
        set
        {
            cbCurrencyType.EditValue = value;
        }
    }

    public string SelectedCurrencyValue => cbCurrencyType.Text;

    public decimal NumericValue => nbCurrencyValue.NumericValue;

    private void cbCurrencyType_EditValueChanged(object sender, System.EventArgs e)
    {
        OnCurrencyChanged();
    }

    protected virtual void OnCurrencyChanged()
    {
        this.CurrencyValueChanged?.Invoke(this, System.EventArgs.Empty);
    }

    /// <summary>
    /// Handlers of EditValueChanged run before the background is recolored by the mandatory rule.
    /// </summary>
    private void nbCurrencyValue_EditValueChanged(object sender, System.EventArgs e)
    {
        OnEditValueChanged();
        ControlValidationHelper.UpdateControlBackColorByMandatoryRule(this, ItemStore);
    }

    protected virtual void OnEditValueChanged()
    {
        this.EditValueChanged?.Invoke(this, System.EventArgs.Empty);
    }

    public event EventHandler EditValueChanged;

    public event EventHandler CurrencyValueChanged;

    /// <summary>
    /// With no amount the result is null even if a currency is set. Otherwise the currency is added
    /// after a space, such as "1,234.50" followed by the picker text, but only when the picker is
    /// displayed and its text is not empty.
    /// </summary>
    public string PrintText
    {
        get
        {
            if (string.IsNullOrEmpty(nbCurrencyValue.PrintText))
            {
                return null;
            }
            if (!DisplayCurrencyEnum || string.IsNullOrEmpty(cbCurrencyType.PrintText))
            {
                return nbCurrencyValue.PrintText;
            }
            return nbCurrencyValue.PrintText + " " + cbCurrencyType.PrintText;
        }
    }

    public override bool UseTransparentBackground
    {
        get
        {
            return base.UseTransparentBackground;
        }
        set
        {
            base.UseTransparentBackground = value;
            notPrintablePanelControl.UseTransparentBackground = value;
        }
    }

    /// <summary>
    /// Saves nothing extra and never fails.
    /// </summary>
    public override bool SaveAdditionalData(OutlookItem item)
    {
        return true;
    }

    /// <summary>
    /// Only null or decimal are accepted. The value goes through EditValue, so null becomes 0m and
    /// writes are dropped while the amount is disabled.
    /// </summary>
    public override void SetControlValue(object value)
    {
        if (value != null && !(value is decimal))
        {
            throw new ArgumentException("Invalid type of the parameter", "value");
        }
        EditValue = value;
    }

    public override void SetControlValueFromString(string value)
    {
        // The string is converted to a nullable decimal before the type check in SetControlValue.
        SetControlValue(value.ToNullableDataType(typeof(decimal)));
    }

    /// <summary>
    /// Only the amount's background is changed, so mandatory highlighting shows on the numeric
    /// part.
    /// </summary>
    public override void SetControlBackColor(Color color)
    {
        nbCurrencyValue.BackColor = color;
    }

    public override void ResetBackColor()
    {
        nbCurrencyValue.ResetBackColor();
    }

    /// <summary>
    /// While the amount is disabled this returns the disabled-control text.
    /// </summary>
    public override string GetStringValue()
    {
        return EditValue.ToString();
    }

    public override event EventHandler<bool> ItemLocked;

    /// <summary>
    /// Both children are locked before recoloring, and ItemLocked is raised last with the same
    /// flag.
    /// </summary>
    public override void LockItem(bool performLockAction = true)
    {
        nbCurrencyValue.LockItem(performLockAction);
        cbCurrencyType.LockItem(performLockAction);
        ControlValidationHelper.UpdateControlBackColorByMandatoryRule(this, ItemStore);
        ItemLocked?.Invoke(this, performLockAction);
    }

    internal jalsaRenCurrencyEnum GetCurrencyControl()
    {
        return cbCurrencyType;
    }

    /// <summary>
    /// Fill when the picker is hidden; with the picker shown, the numeric box is not docked and
    /// relies on its anchors.
    /// </summary>
    private void UpdateControlSizes()
    {
        nbCurrencyValue.Dock = (DisplayCurrencyEnum ? DockStyle.None : DockStyle.Fill);
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Lays out a 200x20 panel that fills the control. The numeric box is 132 px wide at x=0 and
    /// anchored on all sides; the picker is 60 px wide at x=140 and docked right, which leaves an 8
    /// px gap. It also sets the right-aligned numeric mask, wires both EditValueChanged handlers
    /// and sets a 120x20 minimum size.
    /// </summary>
    private void InitializeComponent()
    {
        notPrintablePanelControl = new NotPrintablePanelControl();
        nbCurrencyValue = new jalsaRenNumericBox();
        cbCurrencyType = new jalsaRenCurrencyEnum();
        ((ISupportInitialize)notPrintablePanelControl).BeginInit();
        notPrintablePanelControl.SuspendLayout();
        ((ISupportInitialize)nbCurrencyValue.Properties).BeginInit();
        SuspendLayout();
        notPrintablePanelControl.BorderStyle = BorderStyles.NoBorder;
        notPrintablePanelControl.Controls.Add(nbCurrencyValue);
        notPrintablePanelControl.Controls.Add(cbCurrencyType);
        notPrintablePanelControl.Dock = DockStyle.Fill;
        notPrintablePanelControl.Location = new Point(0, 0);
        notPrintablePanelControl.Name = "notPrintablePanelControl";
        notPrintablePanelControl.Size = new Size(200, 20);
        notPrintablePanelControl.TabIndex = 0;
        nbCurrencyValue.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        nbCurrencyValue.Field = null;
        nbCurrencyValue.Location = new Point(0, 0);
        nbCurrencyValue.MinimumSize = new Size(54, 20);
        nbCurrencyValue.Name = "nbCurrencyValue";
        nbCurrencyValue.Properties.Appearance.Options.UseTextOptions = true;
        nbCurrencyValue.Properties.Appearance.TextOptions.HAlignment = HorzAlignment.Far;
        nbCurrencyValue.Properties.Mask.EditMask = "###,###,###,###,##0.00";
        nbCurrencyValue.Properties.Mask.MaskType = MaskType.Numeric;
        nbCurrencyValue.Properties.Mask.UseMaskAsDisplayFormat = true;
        nbCurrencyValue.Size = new Size(132, 20);
        nbCurrencyValue.TabIndex = 0;
        nbCurrencyValue.ValidatorType = ValidatorTypes.Decimal;
        nbCurrencyValue.EditValueChanged += nbCurrencyValue_EditValueChanged;
        cbCurrencyType.Dock = DockStyle.Right;
        cbCurrencyType.EnumType = "Currency";
        cbCurrencyType.Location = new Point(140, 0);
        cbCurrencyType.MinimumSize = new Size(60, 20);
        cbCurrencyType.Name = "cbCurrencyType";
        cbCurrencyType.Size = new Size(60, 20);
        cbCurrencyType.TabIndex = 1;
        cbCurrencyType.EditValueChanged += cbCurrencyType_EditValueChanged;
        Appearance.BackColor = Color.Transparent;
        Appearance.Options.UseBackColor = true;
        Controls.Add(notPrintablePanelControl);
        MinimumSize = new Size(120, 20);
        Name = "jalsaRenCurrencyBox";
        Size = new Size(200, 20);
        ((ISupportInitialize)notPrintablePanelControl).EndInit();
        notPrintablePanelControl.ResumeLayout(false);
        ((ISupportInitialize)nbCurrencyValue.Properties).EndInit();
        ResumeLayout(false);
    }

    /// <summary>
    /// Explicitly reports the base visibility to IOutlookControl callers.
    /// </summary>
    bool IOutlookControl.Visible => base.Visible;
}
