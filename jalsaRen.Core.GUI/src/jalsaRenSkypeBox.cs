/*
 * A composite field control that pairs a jalsaRenTextBox holding a contact name with call and
 * message buttons. Field-control work such as loading, saving, permissions, mandatory state and
 * values is forwarded to the text box, while the buttons pass the text box's current text to the
 * Wrapper. At runtime, OnCreateControl initialises the wrapper and subscribes to its call events,
 * which keep a flag that decides whether the call button dials or hangs up. Each edit or focus
 * loss asks the wrapper for the contact's status, and SetButtonStatus turns that status into the
 * buttons' enabled state. Dispose detaches the handlers and disposes the wrapper.
 */
using System;
using System.ComponentModel;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using jalsaRen.Core.Data.Permissions;
using jalsaRen.Core.GUI.Base;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Skype;
using SkypeStatusEnum = jalsaRen.Core.Skype.SkypeStatusEnum;
using jalsaRen.Resources;

namespace jalsaRen.Core.GUI
{
  /// <summary>
  /// Composite field control: the text box holds the contact name and every field operation is
  /// forwarded to it, while the two buttons act on that name through the wrapper.
  /// </summary>
  public class jalsaRenSkypeBox : OutlookUserControl, ISkipChildControls, IOutlookControl
  {
    /// <summary>
    /// Only the wrapper's CallStarted and CallEnded handlers change this flag. It starts false, so
    /// the first click on the call button dials.
    /// </summary>
    private bool calling;
    private ToolTipController toolTipController;
    private System.ComponentModel.IContainer components;
    private NotPrintablePanelControl notPrintablePanelControl;
    private SimpleButton btnMessage;
    private SimpleButton btnCall;
    private jalsaRenTextBox txtSkype;
    /// <summary>
    /// The wrapper is created with the control, even in the designer, but InitializeSkype runs only
    /// from OnCreateControl at runtime.
    /// </summary>
    private Wrapper skypeWrapper = new Wrapper();

    //Skype user status controlll

    public jalsaRenSkypeBox()
    {
      this.InitializeComponent();
      // The images are assigned after InitializeComponent because the button fields are created
      // there.
      this.btnCall.Image = (System.Drawing.Image) ResourceManager.Instance.GetIconAsBitmap("Call", IconSizes.Size16);
      this.btnMessage.Image = (System.Drawing.Image) ResourceManager.Instance.GetIconAsBitmap("Message", IconSizes.Size16);
    }

    /// <summary>
    /// Subscribing throws, so callers must not attach to ItemLocked on this control; removing is a
    /// silent no-op.
    /// </summary>
    public override event EventHandler<bool> ItemLocked
    {
      add { throw new NotSupportedException(); }
      remove { }
    }

    #region ISkipChildControls implementation
    public bool SkipChildControls
    {
      get { return true; }
    }
    #endregion

    #region Properties
    [Category("jalsaRen")]
    [Description("Data field name")]
    [Browsable(true)]
    [System.ComponentModel.DefaultValue("Skype")]
    public string Field
    {
      // InitializeComponent sets the text box field to "Skype", which matches the DefaultValue
      // attribute, so the designer does not serialise an unchanged value.
      get { return this.txtSkype.Field; }
      set { this.txtSkype.Field = value; }
    }

    /// <summary>
    /// There is no setter, so the permission key is whatever the inner text box reports.
    /// </summary>
    public string PermissionKey
    {
      get { return this.txtSkype.PermissionKey; }
    }

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public bool IsEditAreaVisible
        {
      get { return this.txtSkype.IsEditAreaVisible; }
      set { this.txtSkype.IsEditAreaVisible = value; }
    }

    public override bool IsFilled
    {
      get { return this.txtSkype.IsFilled; }
    }

    public override bool IsEditable
    {
      get { return this.txtSkype.IsEditable; }
    }

    public override bool IsChanged
    {
      get { return this.txtSkype.IsChanged; }
      // IsChanged is derived from the text box, so setting it here is not supported.
      protected set { throw new NotSupportedException(); }
    }

    public string PrintText
    {
      get { return this.txtSkype.PrintText; }
    }

    #endregion


    #region Event handling
    protected override void OnCreateControl()
    {
      base.OnCreateControl();
      if (!this.DesignMode)
      {
        // Buttons start disabled until a status is known, so a wrapper that fails to initialise
        // leaves them off rather than clickable.
        this.SetButtonStatus(SkypeStatusEnum.UserClientError);
        this.InitializeSkype();
        // Handlers are attached only at runtime so the designer never touches the wrapper; they
        // are detached again in Dispose.
        this.skypeWrapper.CallEnded += new EventHandler(this.SkypeWrapperInterface_CallEnded);
        this.skypeWrapper.CallStarted += new EventHandler(this.SkypeWrapperInterface_CallStarted);
      }
    }
    #endregion

    #region Skype state control
    /// <summary>
    /// Offline, error and empty statuses all disable both buttons; every other listed status
    /// enables both. A status value added to the enum without a case here throws.
    /// </summary>
    private void SetButtonStatus(SkypeStatusEnum status)
    {
      bool messageButtonIsEnabled;
      bool callButtonIsEnabled;

      switch (status)
      {
        case SkypeStatusEnum.Online:
        case SkypeStatusEnum.Away:
        case SkypeStatusEnum.DoNotDisturb:
        case SkypeStatusEnum.Invisible:
        case SkypeStatusEnum.NotAuthorized:
        case SkypeStatusEnum.Unknown:
          messageButtonIsEnabled = true;
          callButtonIsEnabled = true;
          break;
        case SkypeStatusEnum.Offline:
          messageButtonIsEnabled = false;
          callButtonIsEnabled = false;
          break;
        case SkypeStatusEnum.UserClientError:
        case SkypeStatusEnum.Error:
        case SkypeStatusEnum.EmptyValue:
          messageButtonIsEnabled = false;
          callButtonIsEnabled = false;
          break;
        default:
          throw new ArgumentException(string.Format("Unknown SkypeStatusEnum {0}.", status));
      }

      this.EnableMessageButton(messageButtonIsEnabled);
      this.EnableCallButton(callButtonIsEnabled);
    }

    private void EnableMessageButton(bool enabled)
    {
      this.btnMessage.Enabled = enabled;
    }

    private void EnableCallButton(bool enabled)
    {
      this.btnCall.Enabled = enabled;
    }

    private void SkypeWrapperInterface_CallEnded(object sender, System.EventArgs e)
    {
      // This flag is the only state btnCall_Click reads. If the wrapper never raises CallEnded,
      // the next click hangs up instead of dialling.
      this.calling = false;
    }

    private void SkypeWrapperInterface_CallStarted(object sender, System.EventArgs e)
    {
      this.calling = true;
    }
    #endregion

    #region Event handlers
    /// <summary>
    /// Status is refreshed on every edit and again on focus loss, so the buttons follow the name as
    /// typed.
    /// </summary>
    private void txtSkype_EditValueChanged(object sender, System.EventArgs e)
    {
      this.GetUserStatus();
    }

    /// <summary>
    /// The call button toggles: it calls when no call is known to be active and hangs up otherwise,
    /// using the flag the wrapper's CallStarted and CallEnded events keep.
    /// </summary>
    private void btnCall_Click(object sender, System.EventArgs e)
    {
      if (!this.calling)
      {
        this.Call();
      }
      else
      {
        this.HangUp();
      }
    }

    private void btnMessage_Click(object sender, System.EventArgs e)
    {
      this.SendMessage();
    }

    private void txtSkype_LostFocus(object sender, System.EventArgs e)
    {
      this.GetUserStatus();
    }

    #endregion

    #region Skype control functions

    private void Call()
    {
      // The name comes from the text box's current Text, not from the saved item, so an unsaved
      // edit is dialled exactly as typed.
      this.skypeWrapper.CallUser(this.txtSkype.Text);
    }

    private void HangUp()
    {
      this.skypeWrapper.HangUp();
    }

    private void SendMessage()
    {
      this.skypeWrapper.SendMessage(this.txtSkype.Text);
    }

    private void GetUserStatus()
    {
      // The status is fetched on every call and mapped straight onto the buttons. A status that
      // SetButtonStatus does not list throws out of the edit or focus handler that called this.
      this.SetButtonStatus(this.skypeWrapper.GetSkypeUserStatus(this.txtSkype.Text));
    }

    private void InitializeSkype()
    {
      this.skypeWrapper.InitializeSkype();
    }
    #endregion

    #region Implementation of OutlookUserControl

    /// <summary>
    /// Base and inner text box both need the stores, because LockItem below reads ItemStore from
    /// this control.
    /// </summary>
    public override void InitializeOutlookControl(IUserLicenseLocalItemStore itemStore, IOutlookItemContainer outlookItemContainer, IResourcesProvider resourcesProvider)
    {
      base.InitializeOutlookControl(itemStore, outlookItemContainer, resourcesProvider);
      this.txtSkype.InitializeOutlookControl(itemStore, outlookItemContainer, resourcesProvider);
    }

    /// <summary>
    /// Unlike InitializeOutlookControl, this forwards only to the text box, so the permission state
    /// lives there and IsEditable and IsFilled read it back from the text box.
    /// </summary>
    public override void InitUserPermissions(Core.Data.OutlookItem diItem, bool isNew)
    {
      this.txtSkype.InitUserPermissions(diItem, isNew);
    }

    public override void LoadItem(Core.Data.OutlookItem diItem, bool isUpdating)
    {
      this.txtSkype.LoadItem(diItem, isUpdating);
    }

    public override bool SaveIntoItem(Core.Data.OutlookItem diItem)
    {
      return this.txtSkype.SaveIntoItem(diItem);
    }

    public override bool SaveAdditionalData(Core.Data.OutlookItem item)
    {
      return this.txtSkype.SaveAdditionalData(item);
    }

    /// <summary>
    /// Sealed so derived controls cannot bypass the forwarding to the text box.
    /// </summary>
    public sealed override void SetMandatoryState(ColumnMandatoryType? forcedMandatoryType = null)
    {
      // The mandatory state is kept by the text box. LockItem later recolours this outer control
      // from the same mandatory rule.
      this.txtSkype.SetMandatoryState(forcedMandatoryType);
    }

    public override void SetControlValue(object value)
    {
      this.txtSkype.SetControlValue(value);
    }

    public override void SetControlValueFromString(string value)
    {
      this.txtSkype.SetControlValueFromString(value);
    }

    public override void SetControlBackColor(System.Drawing.Color color)
    {
      this.txtSkype.SetControlBackColor(color);
    }

    public override string GetStringValue()
    {
      return this.txtSkype.GetStringValue();
    }

    public override void LockItem(bool performLockAction = true)
    {
      this.txtSkype.LockItem(performLockAction);
      // Back colour is recomputed after locking, since locking can change how the mandatory rule
      // colours the control.
      Helpers.ControlValidationHelper.UpdateControlBackColorByMandatoryRule(this, this.ItemStore);
    }

    #endregion

    #region clean

    /// <summary>
    /// components holds the tooltip controller created in InitializeComponent, so disposing the
    /// container disposes it as well.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        if (this.skypeWrapper != null)
        {
          // Handlers are removed before the wrapper is disposed and nulled, so no event reaches a
          // disposed control; the null check keeps a second Dispose harmless.
          this.skypeWrapper.CallEnded -= new EventHandler(this.SkypeWrapperInterface_CallEnded);
          this.skypeWrapper.CallStarted -= new EventHandler(this.SkypeWrapperInterface_CallStarted);
          this.skypeWrapper.Dispose();
          this.skypeWrapper = null;
        }
        if (this.components != null)
        {
          this.components.Dispose();
        }
      }

      // The base class is disposed last, after the wrapper and components have been released.
      base.Dispose(disposing);
    }
    #endregion

    #region Component Designer generated code
    /// <summary>
    /// The layout fills 320 pixels: the text box spans 0 to 266, the call button sits at 272 and
    /// the message button at 298, each 22 wide. The buttons are anchored right and the text box
    /// left and right, so resizing stretches only the text box. Both buttons start disabled, which
    /// matches the runtime default, and AllowFocus is false, so clicking a button does not take
    /// focus away from the text box.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      this.toolTipController = new ToolTipController(this.components);
      this.notPrintablePanelControl = new NotPrintablePanelControl();
      this.btnMessage = new SimpleButton();
      this.btnCall = new SimpleButton();
      this.txtSkype = new jalsaRenTextBox();
      ((System.ComponentModel.ISupportInitialize)(this.notPrintablePanelControl)).BeginInit();
      this.notPrintablePanelControl.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.txtSkype.Properties)).BeginInit();
      this.SuspendLayout();
      // 
      // toolTipController
      // 
      this.toolTipController.ToolTipType = ToolTipType.SuperTip;
      // 
      // notPrintablePanelControl
      // 
      this.notPrintablePanelControl.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
      this.notPrintablePanelControl.Controls.Add(this.btnMessage);
      this.notPrintablePanelControl.Controls.Add(this.btnCall);
      this.notPrintablePanelControl.Controls.Add(this.txtSkype);
      this.notPrintablePanelControl.Dock = System.Windows.Forms.DockStyle.Fill;
      this.notPrintablePanelControl.Location = new System.Drawing.Point(0, 0);
      this.notPrintablePanelControl.Name = "notPrintablePanelControl";
      this.notPrintablePanelControl.Size = new System.Drawing.Size(320, 20);
      this.notPrintablePanelControl.TabIndex = 0;
      this.notPrintablePanelControl.UseTransparentBackground = true;
      // 
      // btnMessage
      // 
      this.btnMessage.AllowFocus = false;
      this.btnMessage.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
      this.btnMessage.Appearance.BackColor = System.Drawing.Color.Transparent;
      this.btnMessage.Appearance.Options.UseBackColor = true;
      this.btnMessage.Enabled = false;
      this.btnMessage.ImageLocation = ImageLocation.MiddleCenter;
      this.btnMessage.Location = new System.Drawing.Point(298, 0);
      this.btnMessage.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.UltraFlat;
      this.btnMessage.LookAndFeel.UseDefaultLookAndFeel = false;
      this.btnMessage.Name = "btnMessage";
      this.btnMessage.Size = new System.Drawing.Size(22, 20);
      this.btnMessage.TabIndex = 4;
      this.btnMessage.Click += new EventHandler(this.btnMessage_Click);
      // 
      // btnCall
      // 
      this.btnCall.AllowFocus = false;
      this.btnCall.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
      this.btnCall.Appearance.BackColor = System.Drawing.Color.Transparent;
      this.btnCall.Appearance.Options.UseBackColor = true;
      this.btnCall.Enabled = false;
      this.btnCall.ImageLocation = ImageLocation.MiddleCenter;
      this.btnCall.Location = new System.Drawing.Point(272, 0);
      this.btnCall.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.UltraFlat;
      this.btnCall.LookAndFeel.UseDefaultLookAndFeel = false;
      this.btnCall.Name = "btnCall";
      this.btnCall.Size = new System.Drawing.Size(22, 20);
      this.btnCall.TabIndex = 3;
      this.btnCall.Click += new EventHandler(this.btnCall_Click);
      // 
      // txtSkype
      // 
      this.txtSkype.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
      this.txtSkype.EditValue = "";
      this.txtSkype.Field = "Skype";
      this.txtSkype.Location = new System.Drawing.Point(0, 0);
      this.txtSkype.MinimumSize = new System.Drawing.Size(46, 20);
      this.txtSkype.Name = "txtSkype";
      this.txtSkype.Properties.MaxLength = 256;
      this.txtSkype.Size = new System.Drawing.Size(266, 20);
      this.txtSkype.TabIndex = 2;
      this.txtSkype.EditValueChanged += new EventHandler(this.txtSkype_EditValueChanged);
      this.txtSkype.LostFocus += new EventHandler(this.txtSkype_LostFocus);
      // 
      // jalsaRenSkypeBox
      // 
      this.Appearance.BackColor = System.Drawing.Color.Transparent;
      this.Appearance.Options.UseBackColor = true;
      this.Controls.Add(this.notPrintablePanelControl);
      this.MinimumSize = new System.Drawing.Size(100, 20);
      this.Name = "jalsaRenSkypeBox";
      this.Size = new System.Drawing.Size(320, 20);
      this.UseTransparentBackground = true;
      ((System.ComponentModel.ISupportInitialize)(this.notPrintablePanelControl)).EndInit();
      this.notPrintablePanelControl.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.txtSkype.Properties)).EndInit();
      this.ResumeLayout(false);
    }
    #endregion


    #region implementace IOutlookControl
    /// <summary>
    /// Callers that use the IOutlookControl interface get the base control's Visible value through
    /// this explicit implementation.
    /// </summary>
    bool Interfaces.IOutlookControl.Visible
    {
      get { return base.Visible; }
    }
    #endregion
  }
}
