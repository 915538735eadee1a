/*
 * Check box that edits the boolean item field named by Field and takes part in permissions,
 * mandatory-field colouring, change tracking, hints and printing. InitializeOutlookControl must
 * supply the item store and container before InitUserPermissions or SetMandatoryState run, because
 * both read them. The permission chosen by InitUserPermissions controls the data flow: Disabled
 * skips both loading and saving, and ReadOnly skips only saving. IsChanged is set by edits and
 * cleared by loading, saving or MakeNotChanged.
 */
using jalsaRen.Core.Data;
using jalsaRen.Core.Data.Permissions;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI.Common;
using jalsaRen.Core.GUI.Common.Enums;
using jalsaRen.Core.GUI.Common.Lang;
using jalsaRen.Core.GUI.Helpers;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.Interfaces;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace jalsaRen.Core.GUI
{
  [ToolboxItem(true)]
  [ToolboxBitmap(typeof (jalsaRenCheckBox))]
  public class jalsaRenCheckBox : LangCheckBox, IOutlookControl, IIsChanged, IFieldControl, ISimpleFieldControl, IPermissionEnabledControl, IPermissionEnabledControlBase, IPrintableFieldControl, IPrintableTextBox, IPrintableControl
  {
    /// <summary>
    /// Starts as Enabled, so a control that never gets InitUserPermissions still loads and saves.
    /// </summary>
    protected ControlPermissionType permission = ControlPermissionType.Enabled;
    private ColumnMandatoryType mandatoryType;
    /// <summary>
    /// Records that SetControlBackColor replaced the foreground colour, so it can be reset later.
    /// </summary>
    private bool isForeColorChanged;

    /// <summary>
    /// Passes the assembly whose code creates the check box to the base constructor.
    /// </summary>
    public jalsaRenCheckBox()
      : base(Assembly.GetCallingAssembly())
    {
    }

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public bool IsEditAreaVisible { get; set; } = true;

    public event EventHandler MandatoryTypeChanged;

    public event EventHandler<bool> ItemLocked;

    [Category("jalsaRen")]
    [Description("Data field name")]
    [Browsable(true)]
    public string Field { get; set; }

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public virtual string PermissionKey => this.Field;

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public ControlPermissionType Permission => this.permission;

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public ColumnMandatoryType MandatoryType
    {
      get => this.mandatoryType;
      protected set
      {
        // MandatoryTypeChanged fires only on a real change, not when the same value is assigned
        // again.
        if (this.mandatoryType == value)
          return;
        this.mandatoryType = value;
        EventHandler mandatoryTypeChanged = this.MandatoryTypeChanged;
        if (mandatoryTypeChanged == null)
          return;
        mandatoryTypeChanged(this, System.EventArgs.Empty);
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
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public bool IsChanged { get; private set; }

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public bool IsEditable => this.Enabled && !this.Properties.ReadOnly;

    public void InitializeOutlookControl(
      IUserLicenseLocalItemStore itemStore,
      IOutlookItemContainer outlookItemContainer,
      IResourcesProvider resourcesProvider)
    {
      this.ItemStore = itemStore;
      this.OutlookItemContainer = outlookItemContainer;
      this.ResourcesProvider = resourcesProvider;
    }

    public virtual void InitUserPermissions(OutlookItem diItem, bool isNew)
    {
      // With no permission key or no item, the permission stays as it was. ReadOnly and Disabled
      // both disable the control. Any other result recomputes the mandatory state. Nothing here
      // re-enables a control that was disabled earlier.
      if (string.IsNullOrEmpty(this.PermissionKey) || diItem == null)
        return;
      this.permission = new ControlPermissions(this.ItemStore).GetControlPermissionType((IPermissionItem) diItem, this.PermissionKey, isNew);
      if (this.permission == ControlPermissionType.ReadOnly || this.permission == ControlPermissionType.Disabled)
      {
        this.Enabled = false;
      }
      else
      {
        ColumnMandatoryType? forcedMandatoryType = new ColumnMandatoryType?();
        this.SetMandatoryState(forcedMandatoryType);
      }
    }

    public void LoadItem(OutlookItem diItem, bool isUpdating)
    {
      if (this.permission == ControlPermissionType.Disabled)
        return;
      this.OnLoadItem(diItem);
      // Cleared after OnLoadItem because setting the value can mark the control changed through
      // OnEditValueChanged.
      this.IsChanged = false;
    }

    public bool SaveIntoItem(OutlookItem item)
    {
      // Reports success even when nothing is written, so a caller cannot tell a skipped save from
      // a real one.
      if (this.permission == ControlPermissionType.Disabled || this.permission == ControlPermissionType.ReadOnly)
        return true;
      this.OnSaveItem(item);
      this.IsChanged = false;
      return true;
    }

    public bool SaveAdditionalData(OutlookItem item) => true;

    public void SetMandatoryState(ColumnMandatoryType? forcedMandatoryType = null)
    {
      if (string.IsNullOrEmpty(this.Field))
        return;
      // A forced type wins. Otherwise the rule is looked up by the container's folder name and
      // Field, and the back colour is refreshed to match.
      this.MandatoryType = forcedMandatoryType ?? ControlValidationHelper.GetControlMandatoryState(this.ItemStore, ((IItemIdentificator) this.OutlookItemContainer).FolderName, this.Field);
      ControlValidationHelper.UpdateControlBackColorByMandatoryRule((IOutlookControl) this, this.ItemStore);
    }

    public string GetStringValue()
    {
      // Czech gives "Ano" or "Ne". Every other language gets bool.ToString, which is "True" or
      // "False".
      if (ApplicationSettings.TwoLetterLangCode != "cs")
        return this.Checked.ToString();
      return this.Checked ? "Ano" : "Ne";
    }

    public event EventHandler SetInitialState;

    public virtual void OnLoadItem(OutlookItem diItem)
    {
      if (string.IsNullOrEmpty(this.Field) || diItem == null)
        return;
      // A missing value is handed to SetInitialState subscribers. Only when there are none is the
      // box cleared.
      if (diItem[this.Field] != null)
      {
        this.SetControlValue(diItem[this.Field]);
      }
      else
      {
        EventHandler setInitialState = this.SetInitialState;
        if (setInitialState != null)
          setInitialState(this, new System.EventArgs());
        else
          this.Checked = false;
      }
    }

    public virtual void SetControlValue(object value)
    {
      // Null is accepted and becomes unchecked, because Convert.ToBoolean(null) returns false. Any
      // other non-bool throws.
      if (value != null && !(value is bool))
        throw new ArgumentException("Invalid type of the parameter", nameof (value));
      this.Checked = Convert.ToBoolean(value);
    }

    public void SetControlValueFromString(string value)
    {
      // If the conversion yields anything other than null or a bool, SetControlValue throws
      // ArgumentException.
      this.SetControlValue(value.ToNullableDataType(typeof (bool)));
    }

    public void SetDefaultValue() => this.SetControlValue((object) null);

    public void SetControlBackColor(Color color)
    {
      this.BackColor = color;
      // The foreground switches to the panel back colour only when the colour is a mandatory or
      // optional-mandatory colour and the scheme is Visual2008. In every other case, a foreground
      // replaced earlier is reset.
      if (!(color == ControlValidationHelper.MandatoryColor) && !(color == ControlValidationHelper.OptionalMandatoryColor) || Common.LookAndFeel.CurrentOfficeScheme != OfficeSchemes.Visual2008)
      {
        if (!this.isForeColorChanged)
          return;
        this.ResetForeColor();
      }
      else
      {
        this.ForeColor = LookAndFeel.GetPanelBackColor();
        this.isForeColorChanged = true;
      }
    }

    public override void ResetBackColor()
    {
      base.ResetBackColor();
      if (!this.isForeColorChanged)
        return;
      this.ResetForeColor();
      this.isForeColorChanged = false;
    }

    public virtual void OnSaveItem(OutlookItem diItem)
    {
      if (string.IsNullOrEmpty(this.Field) || diItem == null)
        return;
      // Always writes a non-null bool, so a saved item never goes back to the SetInitialState
      // path.
      diItem[this.Field] = this.Checked;
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public bool IsFilled => this.Checked;

    public string PrintText => this.Checked.ToYesNoString();

    public void LockItem(bool performLockAction = true)
    {
      // Sets ReadOnly, tells ItemLocked subscribers the new lock state, then refreshes the
      // mandatory colour for it.
      this.ReadOnly = performLockAction;
      EventHandler<bool> itemLocked = this.ItemLocked;
      if (itemLocked != null)
        itemLocked(this, performLockAction);
      ControlValidationHelper.UpdateControlBackColorByMandatoryRule((IOutlookControl) this, this.ItemStore);
    }

    void IIsChanged.MakeNotChanged() => this.IsChanged = false;

    protected override void OnEditValueChanged()
    {
      // A disabled control never counts as changed. The colour is refreshed after the base handler
      // runs.
      if (this.Permission != ControlPermissionType.Disabled)
        this.IsChanged = true;
      base.OnEditValueChanged();
      ControlValidationHelper.UpdateControlBackColorByMandatoryRule((IOutlookControl) this, this.ItemStore);
    }

    protected override void OnKeyDown(KeyEventArgs e)
    {
      base.OnKeyDown(e);
      // Hints need the container, so nothing is shown before InitializeOutlookControl.
      if (this.OutlookItemContainer == null)
        return;
      new FieldHintHelper(this.OutlookItemContainer, (IFieldControl) this).ShowHint(e);
    }

    /// <summary>
    /// The explicit interface members below forward to the control's own Enabled, EditValueChanged
    /// and Visible.
    /// </summary>
    bool IFieldControl.Enabled
    {
      get => this.Enabled;
      set => this.Enabled = value;
    }

    event EventHandler ISimpleFieldControl.EditValueChanged
    {
      add => this.EditValueChanged += value;
      remove => this.EditValueChanged -= value;
    }

    bool IOutlookControl.Visible => this.Visible;
  }
}
