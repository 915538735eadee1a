/*
 * A read-only field control built on a DevExpress label that displays one field of an OutlookItem
 * as text and fills the IFieldControl contract with members that take no input. The host hands
 * over the item store and other services through InitializeOutlookControl, then calls
 * InitUserPermissions, which resolves Permission from that store, then LoadItem, which writes Text
 * through SetText. A Disabled permission swaps the value for the permission placeholder text and
 * disables the control. The save methods return true, the value setters throw, and subscribing to
 * its change events throws NotSupportedException.
 */
using System;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using jalsaRen.Core.Data;
using jalsaRen.Core.Data.Permissions;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.Interfaces;
using System.ComponentModel;
using DevExpress.Skins;
using DevExpress.LookAndFeel;
using System.Windows.Forms;
using System.Drawing;

namespace jalsaRen.Core.GUI
{
  [ToolboxItem(true)]
  [ToolboxBitmap(typeof(jalsaRenStaticBox))]
  public class jalsaRenStaticBox : LabelControl, IFieldControl

  {
    /// <summary>
    /// Shown instead of an empty string when the loaded value is null or empty, so the label still
    /// shows a visible mark.
    /// </summary>
    protected const string NULL_TEXT = "-";

    public jalsaRenStaticBox()
    {
      this.Appearance.TextOptions.VAlignment = VertAlignment.Center;
      this.Appearance.TextOptions.HAlignment = HorzAlignment.Default;
      SkinElement textBoxSkin = EditorsSkins.GetSkin(UserLookAndFeel.Default)[EditorsSkins.SkinTextBox];
      // Adds the skin's text-box content margins to fixed offsets so the label's vertical spacing
      // follows a skinned text box; for example, margins of 2 and 2 give a top padding of 5 and a
      // bottom padding of 6.
      this.Padding = new Padding(0, 3 + textBoxSkin.ContentMargins.Top, 0, 4 + textBoxSkin.ContentMargins.Bottom);
    }

    #region Properties

    [Category("jalsaRen")]
    [Description("Data field name")]
    [Browsable(true)]
    public string Field { get; set; }

    /// <summary>
    /// Permissions are looked up under the field name itself.
    /// </summary>
    public string PermissionKey
    {
      get { return this.Field; }
    }

    /// <summary>
    /// Returns the displayed text, so after a load it holds NULL_TEXT or the disabled placeholder
    /// rather than null.
    /// </summary>
    public object EditValue { get { return this.Text; } }

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public ColumnMandatoryType MandatoryType { get { return ColumnMandatoryType.None; } }

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public ControlPermissionType Permission { get; protected set; } = ControlPermissionType.Enabled;

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public IUserLicenseLocalItemStore ItemStore { get; private set; }

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public IResourcesProvider ResourcesProvider { get; private set; }

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public IOutlookItemContainer OutlookItemContainer { get; private set; }

    public bool IsFilled { get { return true; } }

    [Browsable(false)]
    public bool IsChanged { get; private set; }

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public bool IsEditable
    {
      // True only for Enabled; any other permission value makes the control non-editable.
      get { return this.Permission == ControlPermissionType.Enabled; }
    }

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public bool IsEditAreaVisible { get; set; } = true;

    #region IFieldControl Enabled replacement
    /// <summary>
    /// Explicit implementation that forwards to the Windows Forms Enabled property.
    /// </summary>
    bool IFieldControl.Enabled
    {
      get { return this.Enabled; }
      set { this.Enabled = value; }
    }
    #endregion

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Browsable(false)]
    public new System.Windows.Forms.Padding Padding
    {
      get { return base.Padding; }
      set { base.Padding = value; }
    }
    #endregion

    #region IUserControl members
    public void InitializeOutlookControl(IUserLicenseLocalItemStore itemStore, IOutlookItemContainer outlookItemContainer, IResourcesProvider resourcesProvider)
    {
      this.ItemStore = itemStore;
      this.OutlookItemContainer = outlookItemContainer;
      this.ResourcesProvider = resourcesProvider;
    }

    /// <summary>
    /// With no field name or no item, no lookup runs and Permission keeps its current value, which
    /// starts as Enabled.
    /// </summary>
    public virtual void InitUserPermissions(OutlookItem diItem, bool isNew)
    {
      //Nejdeme do DB, pokud je this.Field nebo diItem prázdný, protože se jedná o samotný objekt - BUG4936
      if (!string.IsNullOrEmpty(this.Field) && diItem != null)
        this.Permission = new ControlPermissions(this.ItemStore).GetControlPermissionType(diItem, this.PermissionKey, isNew);

      // This step only disables the control; other permission results leave Enabled as it was.
      if (this.Permission == ControlPermissionType.Disabled) this.Enabled = false;
    }

    public virtual void LoadItem(OutlookItem diItem, bool isUpdating)
    {
      // Disabled shows the placeholder and skips reading the field, so a restricted value is never
      // put into Text.
      if (this.Permission == ControlPermissionType.Disabled)
      {
        this.Text = ControlPermissions.DISABLED_CONTROL_TEXT;
        return;
      }

      // A missing field name or a null item passes null, which SetText turns into NULL_TEXT.
      this.SetText(string.IsNullOrEmpty(this.Field) || diItem == null ? null : diItem[this.Field]);
    }

    public virtual bool SaveIntoItem(OutlookItem diItem)
    {
      // There is nothing to write back, so saving reports success.
      return true;
    }

    public bool SaveAdditionalData(OutlookItem item)
    {
      return true;
    }

    public void SetMandatoryState(ColumnMandatoryType? forcedMandatoryType = null)
    {
    }

    /// <summary>
    /// Metoda se nedělá. I když se jedná o Read-Only control, pokud logika dotváří pouze editační control a tento se tedy pouze zobrazí.
    /// </summary>
    public virtual void SetControlValue(object value)
    {
      // Throws on every call, so callers must fill this control through LoadItem.
      throw new InvalidOperationException("This control is ReadOnly");
    }

    /// <summary>
    /// Metoda se nedělá. I když se jedná o Read-Only control, pokud logika dotváří pouze editační control a tento se tedy pouze zobrazí.
    /// </summary>
    public void SetControlValueFromString(string value)
    {
      throw new InvalidOperationException("This control is ReadOnly");
    }

    public void SetDefaultValue()
    {
    }

    public void SetControlBackColor(Color color)
    {
      this.BackColor = color;
    }

    public virtual string GetStringValue()
    {
      return this.Text;
    }

    protected virtual void SetText(object value)
    {
      // Repeats the Disabled guard because derived classes can call this protected method outside
      // LoadItem.
      if (this.Permission == ControlPermissionType.Disabled)
        return;

      //BUG25242: Pokud je hodnota v textbox prázdná, neměla by se prázdná hodnota nastavit. Místo EMPTY varoval je NULL_TEXT
      var val = value != null ? value.ToString() : null;
      // A value of 0 becomes "0", while a null value or an empty string becomes "-".
      this.Text = !string.IsNullOrEmpty(val) ? val : NULL_TEXT;
    }
    #endregion

    #region Print functionality
    public string PrintText
    {
      get { return this.Text; }
    }
    #endregion

    #region Lock

    public void LockItem(bool performLockAction = true)
    {
      // LockItem(true) disables the control and LockItem(false) enables it again.
      this.Enabled = !performLockAction;
    }
    #endregion

    #region IIsChanged members

    void IIsChanged.MakeNotChanged()
    {
    }

    public event EventHandler EditValueChanged
    {
      // Adding a handler throws while removing one is ignored, so callers must not subscribe to
      // these events.
      add { throw new NotSupportedException(); }
      remove { }
    }

    public event EventHandler MandatoryTypeChanged
    {
      add { throw new NotSupportedException(); }
      remove { }
    }

    public event EventHandler<bool> ItemLocked
    {
      add { throw new NotSupportedException(); }
      remove { }
    }
    #endregion

    #region implementace IOutlookControl
    bool Interfaces.IOutlookControl.Visible
    {
      // Reports the base Control visibility through the interface.
      get { return base.Visible; }
    }
    #endregion
  }
}
