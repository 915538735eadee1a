/*
 * A checked combo box bound to one field of an Outlook item, listing the values of the enumeration
 * named by EnumType, each keyed by its ItemGuid and shown by its Text. Until the list is first
 * loaded, on popup or when a value must be resolved, the control holds only the field's cached
 * display text. LoadItems then checks the identifiers stored for this item and field, or, if none
 * are stored, those parsed from that text. InitializeOutlookControl must run first, since most
 * members use the store and container it sets. The isChanged flag decides whether
 * SaveAdditionalData rewrites the relations, while SaveIntoItem writes only the display text.
 */
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using jalsaRen.Core.Data;
using jalsaRen.Core.Data.Permissions;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI.Common.Editors.ClearableControls;
using jalsaRen.Core.GUI.EventArgs;
using jalsaRen.Core.GUI.Grid.Helpers;
using jalsaRen.Core.GUI.Helpers;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.Interfaces;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace jalsaRen.Core.GUI
{
  public class jalsaRenCheckedComboBoxEdit : ClearableCheckedComboBoxEdit, 
    ISimpleFieldControl, 
    IFieldControl, 
    IPermissionEnabledControl, 
    IOutlookControl, 
    IIsChanged, 
    jalsaRen.Core.Interfaces.IPrintableFieldControl
  {
    /// <summary>
    /// Set once LoadItems has filled Properties.Items and never reset to false; while it is false,
    /// the methods below set Text directly instead of resolving values against the list.
    /// </summary>
    private bool isEnumerationItemsLoaded;
    /// <summary>
    /// True when both the old and the new value are empty, so the following OnEditValueChanged does
    /// not mark the control changed for an empty-to-empty transition.
    /// </summary>
    private bool suppresIsChangedValueChanging;
    /// <summary>
    /// Set by value edits and list changes, cleared by LoadItem, SaveAdditionalData and
    /// MakeNotChanged; SaveAdditionalData skips an existing data item while it is false.
    /// </summary>
    protected bool isChanged;
    private ColumnMandatoryType mandatoryType;
    private readonly IFieldPopupFormSizeHelper popupFormSizeHelper;

    [Category("jalsaRen")]
    [Description("Name of the EnumType.")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
    [DefaultValue(null)]
    public string EnumType { get; set; }

    [Category("jalsaRen")]
    [Description("Data field name")]
    [Browsable(true)]
    public string Field { get; set; }

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public ControlPermissionType Permission { get; protected set; } = ControlPermissionType.Enabled;

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public bool IsFilled => this.EditValue != null && this.EditValue.ToString().Trim().Length >= 1;

    public event EventHandler MandatoryTypeChanged;

    public event EventHandler<bool> ItemLocked;

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public virtual bool IsEditable => this.Enabled && !this.Properties.ReadOnly;

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public bool IsEditAreaVisible { get; set; } = true;

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public IOutlookItemContainer OutlookItemContainer { get; private set; }

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public IResourcesProvider ResourcesProvider { get; private set; }

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public IUserLicenseLocalItemStore ItemStore { get; private set; }

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public ColumnMandatoryType MandatoryType
    {
      get => this.mandatoryType;
      protected set
      {
        // Setting the same value is a no-op, so MandatoryTypeChanged fires only on a real change.
        if (this.mandatoryType == value)
          return;
        this.mandatoryType = value;
        EventHandler mandatoryTypeChanged = this.MandatoryTypeChanged;
        if (mandatoryTypeChanged == null)
          return;
        mandatoryTypeChanged(this, System.EventArgs.Empty);
      }
    }

    private void SavePopupFormSize()
    {
      this.popupFormSizeHelper.SavePopupFormSize(this);
    }

    protected override System.Drawing.Size CalcPopupFormSize()
    {
      // The base size goes into the event args, and the helper may replace Width and Height with a
      // stored size before they are read back.
      System.Drawing.Size size = base.CalcPopupFormSize();
      SizeEventArgs e = new SizeEventArgs()
      {
        Width = size.Width,
        Height = size.Height
      };
      this.popupFormSizeHelper.LoadPopupFormSize(e);
      return new System.Drawing.Size(e.Width, e.Height);
    }

    [Browsable(false)]
    public bool IsChanged => this.isChanged;

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public string PermissionKey => !this.Field.StartsWith("_") ? this.Field : this.Field.Substring(1);

    public jalsaRenCheckedComboBoxEdit()
    {
      this.popupFormSizeHelper = new IFieldPopupFormSizeHelper((IFieldControl) this);
      this.MinimumSize = new System.Drawing.Size(60, 20);
      // An item change marks the control changed only after the list is loaded, while it is
      // editable, and when the resulting Text differs from the stored field value, a null value
      // counting as empty; an unchanged selection never sets the flag here, but an earlier true
      // value is kept.
      this.Properties.Items.ListChanged += (sender, e) =>
      {
        if (e.ListChangedType != ListChangedType.ItemChanged || !this.IsEditable || !this.isEnumerationItemsLoaded || (this.OutlookItemContainer.DataItem.GetString(this.Field, null) ?? string.Empty) == this.Text)
          return;
        this.isChanged = true;
      };
      // Loads the list on the first popup, checking the items related to this item or parsed from
      // the displayed text; a read-only or disabled control never loads it this way.
      this.QueryPopUp += (sender, e) =>
      {
        if (!this.IsEditable || this.isEnumerationItemsLoaded)
          return;
        this.LoadItems(this.GetCheckedItemsFromDatabase(this.Text));
      };
      this.QueryCloseUp += (sender, e) => this.SavePopupFormSize();
      this.CloseUp += (sender, e) => this.SavePopupFormSize();
      // Item values are enumeration ItemGuids, which the checked-item queries and
      // SetCheckedStateOnItems cast to and compare as Guid.
      this.Properties.ValueMember = "ItemGuid";
      this.Properties.DisplayMember = "Text";
      this.Properties.ForceUpdateEditValue = DevExpress.Utils.DefaultBoolean.True;
    }

    public virtual string GetStringValue() => this.Text;

    public virtual void InitializeOutlookControl(
      IUserLicenseLocalItemStore itemStore,
      IOutlookItemContainer outlookItemContainer,
      IResourcesProvider resourcesProvider)
    {
      this.ItemStore = itemStore;
      this.OutlookItemContainer = outlookItemContainer;
      this.ResourcesProvider = resourcesProvider;
    }

    public void InitUserPermissions(OutlookItem diItem, bool isNew)
    {
      // Permission keeps its previous value when there is no key or no item.
      if (string.IsNullOrEmpty(this.PermissionKey) || diItem == null)
        return;
      this.Permission = new ControlPermissions(this.ItemStore).GetControlPermissionType((IPermissionItem) diItem, this.PermissionKey, isNew);
      // Neither case resets ReadOnly or Enabled, so a stricter state set earlier persists; only
      // Enabled evaluates the mandatory state.
      switch (this.Permission)
      {
        case ControlPermissionType.ReadOnly:
          this.Properties.ReadOnly = true;
          break;
        case ControlPermissionType.Disabled:
          this.Enabled = false;
          break;
        case ControlPermissionType.Enabled:
          this.SetMandatoryState();
          break;
      }
    }

    public void LoadItem(OutlookItem item, bool isUpdating)
    {
      // When the container forces initial or default values, a null field value is treated like a
      // missing field and gets the default.
      bool valueWhenEmpty = this.OutlookItemContainer.ForceToUseInitialOrDefaultFieldValueOnLoadWhenEmpty;
      if (!string.IsNullOrEmpty(this.Field) && item.ContainsField(this.Field) && (item[this.Field] != null || !valueWhenEmpty))
      {
        // Before the list is loaded only the cached text is shown; afterwards the list is cleared
        // first because LoadItems appends, so check states match the newly loaded item.
        if (!this.isEnumerationItemsLoaded)
        {
          this.Text = (string) item[this.Field];
        }
        else
        {
          this.Properties.Items.Clear();
          this.LoadItems(this.GetCheckedItemsFromDatabase((string) item[this.Field]));
        }
      }
      else if (this.OutlookItemContainer.IsNewItem || valueWhenEmpty)
        this.SetDefaultValue();
      // Loading always ends unchanged, whatever EditValue events the assignments above raised.
      this.isChanged = false;
    }

    public void LockItem(bool performLockAction = true)
    {
      // Passing false unlocks the control; the back color is refreshed because the mandatory
      // coloring depends on the read-only state.
      this.Properties.ReadOnly = performLockAction;
      EventHandler<bool> itemLocked = this.ItemLocked;
      if (itemLocked != null)
        itemLocked(this, performLockAction);
      ControlValidationHelper.UpdateControlBackColorByMandatoryRule((IOutlookControl) this, this.ItemStore);
    }

    public bool SaveAdditionalData(OutlookItem item)
    {
      // Nothing is written when the user cannot edit, or when the data item already exists and
      // nothing changed; while DataItemCreated is false the relations are written even without
      // changes.
      if (this.Permission == ControlPermissionType.Disabled || this.Permission == ControlPermissionType.ReadOnly || this.OutlookItemContainer.DataItemCreated && !this.isChanged)
        return true;
      // If the list was never opened, the checked set is rebuilt from the stored relations or the
      // field text so the save reflects the current value.
      if (!this.isEnumerationItemsLoaded && !this.EditValue.IsNullOrEmptyOrDefault())
        this.LoadItems(this.GetCheckedItemsFromDatabase((string) item[this.Field]));
      IEnumerable<Guid> source = ((IEnumerable<CheckedListBoxItem>) this.Properties.Items).Where<CheckedListBoxItem>(x => x.CheckState == CheckState.Checked).Select<CheckedListBoxItem, Guid>(x => (Guid) x.Value);
      // Falls back to parsing Text when nothing is checked but text exists.
      if (source.IsEmpty<Guid>() && !string.IsNullOrEmpty(this.Text))
        source = (IEnumerable<Guid>) this.GetIdentifiersFromText(this.Text).ToList<Guid>();
      jalsaRen.Core.Data.Helpers.EnumValuesRelationsHelper.SetEnumValuesRelations((IItemStore) this.ItemStore, this.Field, (IItemIdentificator) this.OutlookItemContainer.DataItem, source);
      this.isChanged = false;
      return true;
    }

    private IEnumerable<Guid> GetIdentifiersFromText(string cachedColumnValue)
    {
      string wildCardFieldName;
      // Only the identifiers are used; the wildcard field name output is discarded.
      return (IEnumerable<Guid>) jalsaRen.Core.Data.Helpers.EnumValuesRelationsHelper.GetIdentifiersFromCachedColumnValue((ILocalItemStore) this.ItemStore, cachedColumnValue, this.EnumType, out wildCardFieldName);
    }

    public virtual bool SaveIntoItem(OutlookItem diItem)
    {
      if (this.Permission == ControlPermissionType.Disabled || this.Permission == ControlPermissionType.ReadOnly)
        return true;
      if (diItem != null)
        diItem[this.Field] = this.Text;
      return true;
    }

    public virtual void SetControlBackColor(System.Drawing.Color color) => this.BackColor = color;

    public void SetControlValue(object value)
    {
      // Checks run in order: a disabled control shows the fixed disabled text whatever the value;
      // null or an empty string clears both Text and EditValue; a string before the list is loaded
      // is taken as display text as is; anything else is resolved against the loaded list.
      if (this.Permission == ControlPermissionType.Disabled)
      {
        this.Text = ControlPermissions.DISABLED_CONTROL_TEXT;
      }
      else if (value == null || value is string && string.IsNullOrEmpty((string) value))
      {
        this.EditValue = (this.Text = (string) null);
      }
      else if (value is string && !this.isEnumerationItemsLoaded)
      {
        this.Text = (string) value;
      }
      else
      {
        switch (value)
        {
          case string text:
            this.SetControlValueFromString(text);
            break;
          case Guid key1:
            this.SetCheckedStateOnItems(new Guid[1]
            {
              key1
            });
            break;
          case Guid[] keys:
            this.SetCheckedStateOnItems(keys);
            break;
          case object[] sourceArray:
            // Each element must pass Utility.IsGuid, otherwise the call fails like any other
            // unsupported type.
            if (!((IEnumerable<object>) sourceArray).All<object>(x => Utility.IsGuid(x)))
              throw new ArgumentException("Invalid type of the parameter", nameof (value));
            this.SetCheckedStateOnItems(((IEnumerable) sourceArray).OfType<Guid>().ToArray<Guid>());
            break;
          default:
            throw new ArgumentException("Invalid type of the parameter", nameof (value));
        }
      }
    }

    public virtual void SetControlValueFromString(string value)
    {
      // Empty or null clears both Text and EditValue to the given value.
      if (string.IsNullOrEmpty(value))
      {
        this.EditValue = (this.Text = value);
      }
      else
      {
        if (!this.isEnumerationItemsLoaded)
          this.LoadItems();
        // An enumeration with no values leaves EditValue untouched.
        if (this.Properties.Items.Count == 0)
          return;
        // Tries a single GUID first, then a comma-separated list whose every part is a GUID,
        // stored lowercased, then item descriptions.
        if (Utility.IsGuid(value))
        {
          this.EditValue = value.ToNullableGuid();
        }
        else if (value.Split(',').All<string>(x => Utility.IsGuid(x)))
        {
          this.EditValue = value.ToLower();
        }
        else
        {
          this.EditValue = string.Empty;
          IEnumerable<CheckedListBoxItem> items = (IEnumerable<CheckedListBoxItem>) this.Properties.Items;
          // The whole string is matched first, so an item whose text itself contains ", " is found
          // before splitting.
          CheckedListBoxItem matchingItem = items.FirstOrDefault<CheckedListBoxItem>(x => x.Description == value);
          if (matchingItem != null)
          {
            this.EditValue = matchingItem.Value;
            return;
          }
          // Each ", "-separated part with a matching description appends that item's value,
          // separated by ", "; unmatched parts are skipped, so "Red, Blue" with both listed gives
          // "<Red guid>, <Blue guid>".
          foreach (string stringValue in value.Split(new string[1] { ", " }, StringSplitOptions.None))
          {
            matchingItem = items.FirstOrDefault<CheckedListBoxItem>(x => x.Description == stringValue);
            if (matchingItem != null)
              this.EditValue = (this.EditValue?.ToString() + string.Format("{0}{1}", string.IsNullOrEmpty(this.EditValue.ToString()) ? "" : ", ", matchingItem.Value));
          }
        }
      }
    }

    public void SetDefaultValue()
    {
      // Sets only Text from the enumeration's default item; with no default the control is left as
      // it is.
      EnumValueItem defaultEnumValueItem = new EnumerationsManager((IItemStore) this.ItemStore, true, (string) null).GetDefaultEnumValueItem(this.EnumType);
      if (defaultEnumValueItem == null)
        return;
      this.Text = defaultEnumValueItem.Text;
    }

    public void SetMandatoryState(ColumnMandatoryType? forcedMandatoryType = null)
    {
      ColumnMandatoryType? nullable = forcedMandatoryType;
      // A forced type overrides the one looked up by folder name and permission key, and the back
      // color is refreshed even when the type is unchanged.
      this.MandatoryType = nullable ?? ControlValidationHelper.GetControlMandatoryState(this.ItemStore, this.OutlookItemContainer.FolderName, this.PermissionKey);
      ControlValidationHelper.UpdateControlBackColorByMandatoryRule((IOutlookControl) this, this.ItemStore);
    }

    public string PrintText => this.Text;

    protected override void OnEditValueChanging(ChangingEventArgs e)
    {
      // Convert.ToString makes null and "" both empty, so a change from null to "" is not counted
      // as an edit.
      this.suppresIsChangedValueChanging = string.IsNullOrEmpty(Convert.ToString(e.NewValue)) && string.IsNullOrEmpty(Convert.ToString(e.OldValue));
      try
      {
        base.OnEditValueChanging(e);
      }
      catch
      {
        // The flag is reset if the base handler throws, so later changes are not silently
        // ignored; otherwise OnEditValueChanged reads and resets it.
        this.suppresIsChangedValueChanging = false;
        throw;
      }
    }

    protected override void OnEditValueChanged()
    {
      // A disabled control never becomes changed, since its text is the disabled placeholder.
      if (this.Permission != ControlPermissionType.Disabled && !this.suppresIsChangedValueChanging)
        this.isChanged = true;
      this.suppresIsChangedValueChanging = false;
      base.OnEditValueChanged();
      ControlValidationHelper.UpdateControlBackColorByMandatoryRule((IOutlookControl) this, this.ItemStore);
    }

    protected override void OnKeyDown(KeyEventArgs e)
    {
      // A shown field hint consumes the key; otherwise Ctrl+C copies the displayed text rather
      // than the identifiers and is marked handled even when there is nothing to copy.
      if (new FieldHintHelper(this.OutlookItemContainer, (IFieldControl) this).ShowHint(e))
      {
        e.Handled = true;
      }
      else
      {
        if (e.Control && e.KeyCode == Keys.C)
        {
          if (!string.IsNullOrEmpty(this.Text))
            Clipboard.SetText(this.Text);
          e.Handled = true;
        }
        else
          base.OnKeyDown(e);
      }
    }

    private void LoadItems(IEnumerable<Guid> checkedItemsIndetifiers = null)
    {
      // With no EnumType nothing is loaded and the loaded flag stays false, so later calls try
      // again.
      if (this.EnumType == null)
        return;
      try
      {
        this.BeginUpdate();
        EnumValueItem[] enumValueItemArray = new EnumerationsManager((IItemStore) this.ItemStore, true, (string) null).LoadEnumeration(this.EnumType, true);
        // An empty enumeration still marks the list as loaded.
        if (!((IEnumerable<EnumValueItem>) enumValueItemArray).IsEmpty<EnumValueItem>())
        {
          // Items are appended in ascending Rank and checked when their ItemGuid is in the given
          // set; with no set all start unchecked.
          foreach (EnumValueItem enumValueItem in ((IEnumerable<EnumValueItem>) enumValueItemArray).OrderBy<EnumValueItem, int>(x => x.Rank))
          {
            CheckState state = checkedItemsIndetifiers == null || !checkedItemsIndetifiers.Contains<Guid>(enumValueItem.ItemGuid) ? CheckState.Unchecked : CheckState.Checked;
            this.Properties.Items.Add((object) enumValueItem.ItemGuid, enumValueItem.Text, state, true);
          }
        }
        this.isEnumerationItemsLoaded = true;
      }
      finally
      {
        // EndUpdate runs even when loading throws, keeping BeginUpdate and EndUpdate paired.
        this.EndUpdate();
      }
    }

    private void SetCheckedStateOnItems(Guid[] values)
    {
      // Before loading, the values become the initial check states; afterwards every existing item
      // is set, so items not in values are unchecked.
      if (!this.isEnumerationItemsLoaded)
      {
        this.LoadItems((IEnumerable<Guid>) values);
      }
      else
      {
        ((IEnumerable<CheckedListBoxItem>) this.Properties.Items).ForEach<CheckedListBoxItem>(x => x.CheckState = ((IEnumerable<Guid>) values).Contains<Guid>((Guid) x.Value) ? CheckState.Checked : CheckState.Unchecked);
      }
    }

    private IEnumerable<Guid> GetCheckedItemsFromDatabase(string cachedColumnValue)
    {
      DbQueryParameter[] dbQueryParameterArray = new DbQueryParameter[2]
      {
        new DbQueryParameter("@RelatedItemGUID", (object) this.OutlookItemContainer.ItemGuid),
        new DbQueryParameter("@FieldName", (object) this.Field)
      };
      // The query filters on the item GUID and the field name as parameters and leaves out rows
      // with one ItemState value.
      string conditionStatement = string.Format("RelatedItemGUID = @RelatedItemGUID AND FieldName = @FieldName AND ItemState <> {0}", 3);
      IEnumerable<Guid> source = this.ItemStore.SearchItemsIntoDataSet(conditionStatement, "EnumValuesRelations", (IEnumerable<DbQueryParameter>) dbQueryParameterArray, null, new string[1]
      {
        "EnumValueGUID"
      }).GetDataTable().Select().Select<DataRow, Guid>(x => (Guid) x[0]);
      // The text is parsed only when no relation rows exist and cached text was given; otherwise
      // the rows are used, even if empty.
      return !source.IsEmpty<Guid>() || string.IsNullOrEmpty(cachedColumnValue) ? source : (IEnumerable<Guid>) this.GetIdentifiersFromText(cachedColumnValue).ToList<Guid>();
    }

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

    /// <summary>
    /// Clears the flag without touching the value.
    /// </summary>
    void IIsChanged.MakeNotChanged() => this.isChanged = false;
  }
}
