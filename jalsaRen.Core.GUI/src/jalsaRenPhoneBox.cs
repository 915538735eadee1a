/*
 * Wraps a phone-number text editor and a call button in one user control, and forwards almost
 * every data, permission and state member to the inner editor. When an item is saved, it also
 * writes a normalized copy of the number to a column derived from the field name. Dialing goes
 * through the telephony line if one is open and the license allows it, and otherwise opens a
 * click-to-call link. The visual style decides whether the call action is a separate button
 * (Classic) or a glyph button inside the editor (Modern), and each style wires its own right-click
 * menu path.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.ViewInfo;

using jalsaRen.Core.Data;
using jalsaRen.Core.Data.Helpers;
using jalsaRen.Core.Data.Permissions;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI.Common.Helpers;
using jalsaRen.Core.GUI.Enums;
using jalsaRen.Core.GUI.Helpers;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.Telephony;

using Traysoft.AddTapi;

namespace jalsaRen.Core.GUI
{
  public partial class jalsaRenPhoneBox : jalsaRen.Core.GUI.Base.OutlookUserControl, ISkipChildControls, IPermissionEnabledControl, IPermissionEnabledControlBase, IOutlookControl, IIsChanged, jalsaRen.Core.Interfaces.IPrintableTextBox, jalsaRen.Core.Interfaces.IPrintableControl, IFieldControl, ISimpleFieldControl
  {
    /// <summary>
    /// Created in InitializeOutlookControl. OnContextMenuStripOpening reads it, so the menu needs
    /// that call to have run first.
    /// </summary>
    private PermissionsManager permissionsManager;
    private ControlVisualStyle controlVisualStyle = ControlVisualStyle.Classic;
    private bool showCallButton = true;

    public event EventHandler EditValueChanged;

    /// <summary>
    /// Subscribing to this event throws NotSupportedException, and unsubscribing does nothing.
    /// </summary>
    public override event EventHandler<bool> ItemLocked
    {
      add
      {
        throw new NotSupportedException();
      }
      remove
      { }
    }

    public object EditValue
    {
      get
      {
        return this.txtPhone.EditValue;
      }
      set
      {
        this.txtPhone.EditValue = value;
      }
    }

    [Category("jalsaRen")]
    [Description("Data field name")]
    [Browsable(true)]
    public string Field
    {
      get
      {
        return this.txtPhone.Field;
      }
      set
      {
        this.txtPhone.Field = value;
        // The derived column name is kept so that SaveIntoItem can write the normalized number
        // next to the raw value.
        this.NormalizedField = PhoneNumberHelper.GetNormalizedPhoneNumberColumnName(value);
      }
    }

    [Category("jalsaRen")]
    [Description("Value indicating whether call button will be visible")]
    [Browsable(true)]
    [DefaultValue(true)]
    public bool ShowCallButton
    {
      get
      {
        return showCallButton;
      }
      set
      {
        showCallButton = value;
        // Re-applies the layout at once, so toggling this in the designer or at runtime shows or
        // hides the call action straight away.
        UpdateVisualStyle();
      }
    }

    [Category("jalsaRen")]
    [Description("Control visual style.")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
    [DefaultValue(ControlVisualStyle.Classic)]
    public ControlVisualStyle ControlVisualStyle
    {
      get
      {
        return controlVisualStyle;
      }
      set
      {
        controlVisualStyle = value;
        UpdateVisualStyle();
      }
    }

    /// <summary>
    /// Gap in pixels kept between the editor's right edge and the Classic call button.
    /// </summary>
    private int SpaceBetweenButtonAndEditor
    {
      get
      {
        return 3;
      }
    }

    public bool ReadOnly
    {
      get
      { return this.txtPhone.Properties.ReadOnly; }
      set
      { this.txtPhone.Properties.ReadOnly = value; }
    }
    
    private string NormalizedField { get; set; }

    /// <summary>
    /// Returning true keeps callers from walking into the inner editor and panel as separate
    /// controls.
    /// </summary>
    public bool SkipChildControls
    {
      get
      {
        return true;
      }
    }
    
    public jalsaRenPhoneBox()
    {
      this.InitializeComponent();

      this.btnCall.Image = jalsaRen.Resources.ResourceManager.Instance.GetIconAsBitmap("Call", jalsaRen.Resources.IconSizes.Size16);
      // The Call and Call-with-journal menu is built only if a line is open and supports dialing
      // when the control is constructed. Otherwise the context menu stays empty.
      if (LineManager.IsLineOpen && LineManager.IsCallFeatureSupported(TapiCallFeatures.Dial))
      {
        this.CreateMenuItems();
      }
    }

    #region IIsChanged Members

    void IIsChanged.MakeNotChanged()
    {
      this.IsChanged = false;
    }

    #endregion

    #region OutlookUserControl Members
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public override bool IsFilled
    {
      get { return this.txtPhone.IsFilled; }
    }

    public override bool IsChanged
    {
      get { return this.txtPhone.IsChanged; }
    }

    public override bool IsEditable
    {
      get { return this.txtPhone.IsEditable; }
    }

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public override ControlPermissionType Permission
    {
      get { return this.txtPhone.Permission; }
    }

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public sealed override ColumnMandatoryType MandatoryType
    {
      get { return this.txtPhone.MandatoryType; }
      // Only the getter delegates to the editor. The setter stores into the base class, so a value
      // set here is not what the getter returns.
      protected set { base.MandatoryType = value; }
    }

    public override void InitializeOutlookControl(jalsaRen.Core.Interfaces.IUserLicenseLocalItemStore itemStore, IOutlookItemContainer outlookItemContainer, IResourcesProvider resourcesProvider)
    {
      base.InitializeOutlookControl(itemStore, outlookItemContainer, resourcesProvider);
      this.txtPhone.InitializeOutlookControl(itemStore, outlookItemContainer, resourcesProvider);
      // The permissions manager is built from the item store that the base call has just assigned,
      // so it must come after base.InitializeOutlookControl.
      this.permissionsManager = PermissionsManager.Create(this.ItemStore);
    }

    public override void InitUserPermissions(OutlookItem diItem, bool isNew)
    {
      this.txtPhone.InitUserPermissions(diItem, isNew);
    }

    public override void LoadItem(OutlookItem item, bool isUpdating)
    {
      this.txtPhone.LoadItem(item, isUpdating);
    }

    public override void LockItem(bool performLockAction = true)
    {
      this.txtPhone.LockItem(performLockAction);
      // Runs after the editor has locked, so the background colour reflects the editor's updated
      // mandatory and permission state.
      ControlValidationHelper.UpdateControlBackColorByMandatoryRule(this, this.ItemStore);
    }

    /// <summary>
    /// Saves the editor value first, then writes the normalized copy only when the call button is
    /// shown, the permission is neither Disabled nor ReadOnly, and a normalized column name
    /// exists. It always returns true, so a failed editor save is not reported.
    /// </summary>
    public override bool SaveIntoItem(OutlookItem item)
    {
      this.txtPhone.SaveIntoItem(item);

      if (!this.ShowCallButton)
      {
        return true;
      }

      if (this.Permission == ControlPermissionType.Disabled || this.Permission == ControlPermissionType.ReadOnly)
      {
        return true;
      }

      if (!string.IsNullOrEmpty(this.NormalizedField))
      {
        if (item != null)
        {
          // The normalized value is computed from the editor's current Text, not from the item's
          // stored raw value.
          item.SetString(this.NormalizedField, PhoneNumberHelper.GetNormalizedPhoneNumber(this.Text));
        }
      }

      return true;
    }

    public override bool SaveAdditionalData(OutlookItem item)
    {
      return this.txtPhone.SaveAdditionalData(item);
    }

    public sealed override void SetMandatoryState(ColumnMandatoryType? forcedMandatoryType = null)
    {
      this.txtPhone.SetMandatoryState(forcedMandatoryType);
    }

    public override void SetControlValue(object value)
    {
      this.txtPhone.SetControlValue(value);
    }
    public override void SetControlValueFromString(string value)
    {
      this.txtPhone.SetControlValueFromString(value);
    }

    public override void SetControlBackColor(System.Drawing.Color color)
    {
      this.txtPhone.SetControlBackColor(color);
    }

    public override void ResetBackColor()
    {
      this.txtPhone.ResetBackColor();
    }
    public override string GetStringValue()
    {
      return this.txtPhone.GetStringValue();
    }

    public override string Text
    {
      get
      {
        return this.txtPhone.Text;
      }
      set
      {
        this.txtPhone.Text = value;
      }
    }

    public string PermissionKey
    {
      get { return this.txtPhone.PermissionKey; }
    }
    #endregion

    #region IPrintableControl
    [Browsable(false)]
    [DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
    public bool IsEditAreaVisible
    {
      get { return this.txtPhone.IsEditAreaVisible; }
      set { this.txtPhone.IsEditAreaVisible = value; }
    }

    public string PrintText
    {
      get { return this.txtPhone.PrintText; }
    }

    /// <summary>
    /// Collapses the selection to the start of the text. Length is zeroed before moving the start
    /// so no selection remains.
    /// </summary>
    public void ClearSelection()
    {
      this.txtPhone.SelectionLength = 0;
      this.txtPhone.SelectionStart = 0;
    }
    #endregion

    #region sukromne metody
    /// <summary>
    /// Dials directly only when the license allows telephony and a line is open. In any other case
    /// it builds a URI from the configured click-to-call scheme plus the raw text and hands it to
    /// the hyperlink opener.
    /// </summary>
    private void OnCall()
    {
      if (!TelephonyHelper.IsFunctionalityRestrictedByLicense() && TelephonyHelper.IsLineOpen())
      {
        TelephonyHelper.Call(this.Text, OutlookItemContainer.DataItem, false);
      }
      else
      {
        HyperlinkHelper.Open(new GlobalSettingsManager(ItemStore).ClickToCallSchemeString + this.Text);
      }
    }

    private void OnCallWithNewJournal()
    {
      // Passes true as the last argument, the only difference from the direct call in OnCall. It
      // has no license or line check of its own.
      TelephonyHelper.Call(this.Text, OutlookItemContainer.DataItem, true);
    }

    private void CreateMenuItems()
    {
      // One menu item per OutboundCallOptions value. The enum value is stored in Tag so
      // OnMenuItemClick can tell the items apart without comparing captions.
      foreach (var option in Enum.GetValues(typeof(OutboundCallOptions)))
      {
        var item = new ToolStripMenuItem(GetResourceString(option.ToString()));
        item.Click += this.OnMenuItemClick;
        item.Tag = option;
        this.contextMenuStrip.Items.Add(item);
      }
    }

    protected override void ScaleControl(SizeF factor, BoundsSpecified specified)
    {
      base.ScaleControl(factor, specified);
      // Re-positions children only under higher-DPI scaling, where the docked button can drift
      // from the right edge.
      if (!DevExpressGuiHelper.IsHigherDpiScaledUsed())
        return;

      if (this.btnCall.Left + this.btnCall.Width != this.Width)
      {
        // Example: with Width 320 and a 22-pixel button, the button moves to Left 298 and the
        // editor width becomes 298 - 3 = 295.
        this.btnCall.Left = this.Width - this.btnCall.Width;
        this.txtPhone.Width = this.btnCall.Left - SpaceBetweenButtonAndEditor;
      }
    }

    private void UpdateVisualStyle()
    {
      switch (this.controlVisualStyle)
      {
        case ControlVisualStyle.Classic:
          // Removes any Modern glyph button, so switching back to Classic leaves no duplicate call
          // action.
          this.txtPhone.Properties.Buttons.Clear();

          this.btnCall.Visible = this.showCallButton; ;
          this.txtPhone.Dock = ShowCallButton ? DockStyle.None : DockStyle.Fill;
          if (ShowCallButton)
          {
            this.txtPhone.Width = this.btnCall.Left - SpaceBetweenButtonAndEditor;
          }
          // Unhooks the right-click handler that Modern added. In Classic the menu is attached to
          // btnCall itself.
          this.txtPhone.MouseUp -= OnPhoneEditorMouseUp;
          break;
        case ControlVisualStyle.Modern:
          // The IsEmpty guard means setting Modern repeatedly neither adds a second glyph nor
          // subscribes MouseUp twice.
          if (showCallButton && txtPhone.Properties.Buttons.IsEmpty())
          {
            var button = new DevExpress.XtraEditors.Controls.EditorButton();
            txtPhone.Properties.Buttons.Add(button);
            // Enabled state is seeded from the current text, because OnPhoneNumberChanged only
            // updates it on later edits.
            button.Enabled = PhoneNumberHelper.ValidatePhoneNumber(this.Text);
            button.Kind = ButtonPredefines.Glyph;
            button.ImageOptions.SvgImage = jalsaRen.Resources.ResourceManager.Instance.GetFluentUIScalableBitmap("Phone").SvgImage;
            button.ImageOptions.SvgImageSize = new Size(14, 14);
            button.Click += OnCallButtonClick;

            this.txtPhone.MouseUp += OnPhoneEditorMouseUp;
          }
          this.btnCall.Visible = false;
          this.txtPhone.Dock = DockStyle.Fill;
          break;
        default:
          // Any style other than Classic or Modern is rejected here and in OnPhoneNumberChanged.
          throw new NotSupportedException();
      }
    }

    private void ShowContextMenu()
    {
      // Opens at the mouse pointer rather than at the control, since in Modern mode the menu is
      // triggered from a point inside the editor.
      this.contextMenuStrip.Show(System.Windows.Forms.Cursor.Position);
    }

    private string GetResourceString(string key)
    {
      return ResourceManager.GetResourceString(key);
    }

    #endregion

    #region udalosti z GUI
    void OnCallButtonClick(object sender, System.EventArgs e)
    {
      this.OnCall();
    }

    void OnMenuItemClick(object sender, System.EventArgs e)
    {
      // Tag holds the boxed enum value set in CreateMenuItems, so this cast unboxes it back.
      var option = (OutboundCallOptions)(sender as ToolStripMenuItem).Tag;

      switch (option)
      {
        case OutboundCallOptions.Call:
          OnCall();
          break;
        case OutboundCallOptions.CallWithNewJournal:
          OnCallWithNewJournal();
          break;
        default:
          throw new InvalidOperationException(string.Format("'{0}' is unknown option", option));
      }
    }

    private void OnPhoneNumberChanged(object sender, System.EventArgs e)
    {
      // Validates on every edit and mirrors the result onto whichever call action the current
      // style shows.
      var isPhoneNumberValid = PhoneNumberHelper.ValidatePhoneNumber(this.Text);
      switch (ControlVisualStyle)
      {
        case ControlVisualStyle.Classic:
          btnCall.Enabled = isPhoneNumberValid;
          break;
        case ControlVisualStyle.Modern:
          txtPhone.Properties.Buttons.ForEach(button => { button.Enabled = isPhoneNumberValid; });
          break;
        default:
          throw new NotSupportedException();
      }


      if (this.EditValueChanged != null)
      {
        // Re-raised with the inner editor as sender, not this control.
        EditValueChanged(sender, e);
      }
    }

    private void OnContextMenuStripOpening(object sender, CancelEventArgs e)
    {
      // Every menu item is treated as a ToolStripMenuItem, which holds because CreateMenuItems
      // adds only that type.
      foreach (ToolStripMenuItem item in (sender as ContextMenuStrip).Items)
      {
        if (Equals(item.Tag, OutboundCallOptions.CallWithNewJournal))
        {
          // If the Journal module is not accessible, the journal item is hidden and the loop
          // stops.
          if (!permissionsManager.IsModuleAccessible("Journal", false))
          {
            item.Visible = false;
            return;
          }

          // Enabled only for an item that already exists and in a module where the user may create
          // items. A new, unsaved item always disables it.
          item.Enabled = !OutlookItemContainer.IsNewItem && permissionsManager.CanCreateItemsInModule("Journal");
        }
      }
    }

    private void OnPhoneEditorMouseUp(object sender, MouseEventArgs e)
    {
      // Only right-clicks open the menu. Left clicks reach the glyph button's own Click handler.
      if (e.Button != MouseButtons.Right)
      {
        return;
      }


      // Hit-testing the editor's view info finds which part was clicked, so the menu opens only
      // over the call glyph and not over the text area.
      var info = this.txtPhone.ViewInfo.CalcHitInfo(e.Location);
      if (info.HitTest == EditHitTest.Button)
      {
        var buttonInfo = info.HitObject as EditorButtonObjectInfoArgs;
        if (buttonInfo == null)
        {
          return;
        }

        var button = buttonInfo.Button;
        // A disabled glyph, meaning an invalid number, gets no context menu, just as the disabled
        // Classic button gets none.
        if (button == null || !button.Enabled)
        {
          return;
        }

        if (button.Kind == ButtonPredefines.Glyph)
        {
          ShowContextMenu();
        }
      }
    }

    /// <summary>
    /// Explicit implementation that reads and writes the control's own Enabled, not the inner
    /// editor's.
    /// </summary>
    bool jalsaRen.Core.GUI.Interfaces.IFieldControl.Enabled
    {
      get
      {
        return base.Enabled;
      }
      set
      {
        base.Enabled = value;
      }
    }
    #endregion

    #region IOutlookControl Members
    /// <summary>
    /// Exposes the control's own Visible through the interface, not the inner editor's.
    /// </summary>
    bool IOutlookControl.Visible
    {
      get
      {
        return base.Visible;
      }
    }


    #endregion

    protected override void Dispose(bool disposing)
    {
      // The container owns the tooltip controller and context menu, so disposing it releases both.
      if (disposing && (this.components != null))
      {
        this.components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Designer layout: a borderless panel fills the control and holds the editor on the left and a
    /// 22-pixel button docked to the right. The button starts disabled until a valid number is
    /// entered.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      this.toolTipController = new DevExpress.Utils.ToolTipController(this.components);
      this.notPrintablePanelControl = new NotPrintablePanelControl();
      this.btnCall = new DevExpress.XtraEditors.SimpleButton();
      this.contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
      this.txtPhone = new jalsaRenTextBox();
      ((System.ComponentModel.ISupportInitialize)(this.notPrintablePanelControl)).BeginInit();
      this.notPrintablePanelControl.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.txtPhone.Properties)).BeginInit();
      this.SuspendLayout();
      // 
      // toolTipController
      // 
      this.toolTipController.ToolTipType = DevExpress.Utils.ToolTipType.SuperTip;
      // 
      // notPrintablePanelControl
      // 
      this.notPrintablePanelControl.BorderStyle = BorderStyles.NoBorder;
      this.notPrintablePanelControl.Controls.Add(this.btnCall);
      this.notPrintablePanelControl.Controls.Add(this.txtPhone);
      this.notPrintablePanelControl.Dock = System.Windows.Forms.DockStyle.Fill;
      this.notPrintablePanelControl.Location = new System.Drawing.Point(0, 0);
      this.notPrintablePanelControl.Name = "notPrintablePanelControl";
      this.notPrintablePanelControl.Size = new System.Drawing.Size(320, 20);
      this.notPrintablePanelControl.TabIndex = 1;
      this.notPrintablePanelControl.UseTransparentBackground = true;

      // 
      // btnCall
      // 
      this.btnCall.AllowFocus = false;
      this.btnCall.Appearance.BackColor = System.Drawing.Color.Transparent;
      this.btnCall.Appearance.Options.UseBackColor = true;
      this.btnCall.ContextMenuStrip = this.contextMenuStrip;
      this.btnCall.Dock = System.Windows.Forms.DockStyle.Right;
      this.btnCall.Enabled = false;
      this.btnCall.ImageLocation = ImageLocation.MiddleCenter;
      this.btnCall.Location = new System.Drawing.Point(298, 0);
      this.btnCall.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.UltraFlat;
      this.btnCall.LookAndFeel.UseDefaultLookAndFeel = false;
      this.btnCall.Name = "btnCall";
      this.btnCall.Size = new System.Drawing.Size(22, 20);
      this.btnCall.TabIndex = 3;
      this.btnCall.Click += OnCallButtonClick;
      // 
      // contextMenuStrip
      // 
      this.contextMenuStrip.Name = "contextMenuStrip";
      this.contextMenuStrip.Size = new System.Drawing.Size(61, 4);
      this.contextMenuStrip.Opening += OnContextMenuStripOpening;
      // 
      // txtPhone
      // 
      this.txtPhone.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
      this.txtPhone.EditValue = "";
      this.txtPhone.Field = null;
      this.txtPhone.Location = new System.Drawing.Point(0, 0);
      this.txtPhone.MinimumSize = new System.Drawing.Size(54, 20);
      this.txtPhone.Name = "txtPhone";
      this.txtPhone.Properties.MaxLength = 256;
      this.txtPhone.Size = new System.Drawing.Size(294, 20);
      this.txtPhone.TabIndex = 2;
      this.txtPhone.EditValueChanged += OnPhoneNumberChanged;
      // 
      // jalsaRenPhoneBox
      // 
      this.Controls.Add(this.notPrintablePanelControl);
      this.MinimumSize = new System.Drawing.Size(80, 20);
      this.Name = "jalsaRenPhoneBox";
      this.Size = new System.Drawing.Size(320, 20);
      ((System.ComponentModel.ISupportInitialize)(this.notPrintablePanelControl)).EndInit();
      this.notPrintablePanelControl.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.txtPhone.Properties)).EndInit();
      this.ResumeLayout(false);

    }

    /// <summary>
    /// Created in the designer layout and owned by components.
    /// </summary>
    private DevExpress.Utils.ToolTipController toolTipController;
    private NotPrintablePanelControl notPrintablePanelControl;
    private DevExpress.XtraEditors.SimpleButton btnCall;
    /// <summary>
    /// Protected, so derived controls can reach the editor that nearly every member here forwards
    /// to.
    /// </summary>
    protected jalsaRenTextBox txtPhone;
    private ContextMenuStrip contextMenuStrip;

    /// <summary>
    /// Owns the non-control components created in InitializeComponent and is disposed in Dispose.
    /// </summary>
    private System.ComponentModel.IContainer components;
  }
}
