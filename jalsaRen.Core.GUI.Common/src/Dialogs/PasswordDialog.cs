/*
 * Shows a DevExpress dialog where a user sets a new password on a server, optionally after typing
 * the current one. The constructor takes the server and user from ApplicationSettings when none
 * are given. OK first checks the fields locally. SetPassword then sends both passwords through
 * Security.Encrypt to the web service, and ProcessChangeUserPasswordResult turns the return code
 * into a success flag and a warning. The dialog closes with OK only on success. The Check, Show
 * and Remember properties resize the form by the height of whatever they show or hide.
 */
namespace jalsaRen.Core.GUI.Common.Dialogs
{
  public class PasswordDialog : DevExpress.XtraEditors.XtraForm
  {
    #region Fields

    private readonly string serverUrlAddress;
    private readonly string userName;
    private System.ComponentModel.Container components;
    private jalsaRen.Core.GUI.Common.Lang.LangLabel lblNewPassword;
    private jalsaRen.Core.GUI.Common.Lang.LangButton btnOK;
    private jalsaRen.Core.GUI.Common.Lang.LangButton btnCancel;
    private jalsaRen.Core.GUI.Common.Lang.LangCheckBox cbRememberPassword;
    private jalsaRen.Core.GUI.Common.Controls.jalsaRenBannerControl banner;
    private jalsaRen.Core.GUI.Common.Lang.LangLabel lblCurrentPassword;
    private jalsaRen.Core.GUI.Common.Controls.PasswordBox txtCurrentPassword;
    private jalsaRen.Core.GUI.Common.Controls.PasswordStrengthBar ctlPasswordStrength;
    protected jalsaRen.Core.GUI.Common.Controls.PasswordBox txtPassword;

    #endregion

    #region Constructors

    /// <summary>Initializes a new instance of the <see cref="PasswordDialog"/> class.</summary>
    public PasswordDialog(string serverUrlAddress = null, string userName = null, string currentPassword = null, int? minPasswordLength = null)
    {
      // Both values are fixed for the dialog's lifetime and are used only when SetPassword calls
      // the web service.
      this.serverUrlAddress = serverUrlAddress ?? ApplicationSettings.Server;
      this.userName = userName ?? ApplicationSettings.UserName;

      InitializeComponent();

      // InitializeComponent sets the untranslated key as the caption, so this runs after it to
      // replace that key with the translated text.
      Text = GetResourceString("CreateNewPassword");
      Icon = jalsaRen.Resources.ResourceManager.Instance.GetIcon("Private");

      // With no length given, the minimum is 5.
      txtPassword.MinPasswordLength = minPasswordLength ?? 5;
      ctlPasswordStrength.UserName = this.userName;

      // With no current password, the field stays empty and the remember box stays unchecked.
      if (string.IsNullOrEmpty(currentPassword))
      {
        return;
      }

      txtCurrentPassword.Text = currentPassword;
      cbRememberPassword.Checked = true;
    }

    #endregion

    #region Properties

    /// <summary>Gets or sets a value indicating whether to check the current password.</summary>
    public bool CheckCurrentPassword
    {
      get
      {
        return txtCurrentPassword.Visible;
      }
      set
      {
        txtCurrentPassword.Visible  = lblCurrentPassword.Visible = value;
        // The height changes relative to the current height on every set, not to a fixed layout.
        // For example, a 20-pixel field with a bottom margin of 3 and a top margin of 3 grows or
        // shrinks the form by 26.
        Height += (value ? 1 : -1) * (txtCurrentPassword.Height + txtCurrentPassword.Margin.Bottom + txtPassword.Margin.Top);
      }
    }

    [System.ComponentModel.Category("jalsaRen")]
    [System.ComponentModel.Description("Value indicating whether jalsaRen banner will be shown.")]
    [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Visible)]
    [System.ComponentModel.DefaultValue(true)]
    public bool ShowBanner
    {
      get
      {
        return banner.Visible;
      }
      set
      {
        banner.Visible = value;
        // Hiding the 60-pixel banner docked at the top shrinks the form by 60.
        Height += (value ? 1 : -1) * banner.Height;
      }
    }

    [System.ComponentModel.Category("jalsaRen")]
    [System.ComponentModel.Description("Value indicating whether remember password option should be displayed.")]
    [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Visible)]
    [System.ComponentModel.DefaultValue(true)]
    public bool ShowRememberPassword
    {
      get
      {
        return cbRememberPassword.Visible;
      }
      set
      {
        cbRememberPassword.Visible = value;
        // The offset is negative when showing and positive when hiding. Because the fields are
        // bottom-anchored, a change in height moves them with the bottom edge. The loop shifts
        // every control with a TabIndex below the checkbox's 8, except the docked banner, back by
        // the offset, so only the checkbox's space and the buttons move.
        var offset = (value ? -1 : 1) * (cbRememberPassword.Height + txtPassword.Margin.Bottom + cbRememberPassword.Margin.Top);
        Height -= offset;
        foreach (System.Windows.Forms.Control control in Controls)
        {
          if (control.TabIndex < cbRememberPassword.TabIndex && control != banner)
          {
            control.Top += offset;
          }
        }
      }
    }

    public string CurrentPassword
    {
      get
      {
        return txtCurrentPassword.Text;
      }
    }

    /// <summary>Gets the password.</summary>
    /// <returns>password</returns>
    public string Password
    {
      get
      {
        return txtPassword.Text;
      }
    }

    /// <summary>Gets a value indicating whether [remember password].</summary>
    /// <value><c>true</c> if [remember password]; otherwise, <c>false</c>.</value>
    public bool RememberPassword
    {
      get
      {
        return cbRememberPassword.Checked;
      }
    }

    #endregion

    #region Methods

    /// <summary>Sets the password.</summary>
    protected virtual bool SetPassword()
    {
      string processFailedMessage;
      var result = ProcessChangeUserPasswordResult(WebService.Connection.ChangeUserPassword(serverUrlAddress, userName, Security.Encrypt(CurrentPassword), Security.Encrypt(Password)), out processFailedMessage);
      // A message exists for every code except success, so a warning appears on any failure.
      if (!string.IsNullOrEmpty(processFailedMessage))
      {
        MessageBoxHelper.Warn(processFailedMessage);
      }
      return result;
    }

    /// <summary>
    /// This method is static and public, so other callers can map a code without opening the
    /// dialog. On success the message stays null, and an unexpected code is logged by its enum
    /// name.
    /// </summary>
    public static bool ProcessChangeUserPasswordResult(jalsaRenWS.enReturnCode result, out string processFailedMessage)
    {
      processFailedMessage = null;
      switch (result)
      {
        case jalsaRenWS.enReturnCode.rcSuccess:
          return true;
        case jalsaRenWS.enReturnCode.UserPassIsNotCorrect:
          processFailedMessage = GetResourceString("WarnCurrentPasswordIsNotCorrect");
          return false;
        case jalsaRenWS.enReturnCode.UserOldPasswordLengthIsIncorrect:
          processFailedMessage = GetResourceString("WarnInsufficientPasswordLength");
          return false;
        case jalsaRenWS.enReturnCode.UserNewPasswordLengthIsIncorrect:
          // This one message comes from the shared resources; the others come from this assembly.
          processFailedMessage = Resources.StaticCachedResourceStringManager.GetSharedResourceString("WarnPasswordWeak");
          return false;
        default:
          Logger.LogError("ChangeUserPassword method call ends with unexpected result : '" + System.Enum.GetName(typeof(jalsaRenWS.enReturnCode), result) + "'");
          processFailedMessage = GetResourceString("UnknownErrorOccured");
          return false;
      }
    }

    /// <summary>
    /// Looks the key up in the resources of the assembly that holds PasswordDialog.
    /// </summary>
    private static string GetResourceString(string translateKey)
    {
      return Resources.StaticCachedResourceStringManager.GetResourceString(typeof(PasswordDialog).Assembly, translateKey);
    }

    private void btnOK_Click(object sender, System.EventArgs e)
    {
      // An empty current password is rejected only while the field is visible; when it is hidden,
      // the check is skipped.
      if (CheckCurrentPassword && txtCurrentPassword.Text.Length == 0)
      {
        MessageBoxHelper.Warn(this, GetResourceString("WarnCurrentPasswordIsNotCorrect"));
        return;
      }
      
      string errorMessage;
      // The new password is validated against the current one, and errorMessage explains any
      // rejection.
      if (!txtPassword.Validate(CurrentPassword, out errorMessage))
      {
        MessageBoxHelper.Warn(this, errorMessage);
        return;
      }

      // SetPassword has already warned on failure, so the dialog stays open for another try.
      if (!SetPassword())
      {
        return;
      }

      // DialogResult is set before Close so that ShowDialog returns OK. Cancel returns Cancel
      // through btnCancel's own DialogResult.
      DialogResult = System.Windows.Forms.DialogResult.OK;
      Close();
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
    /// Most controls are bottom-anchored so that the size changes above keep them in place.
    /// ShowRememberPassword relies on the TabIndex order set here.
    /// </summary>
    private void InitializeComponent()
    {
      txtPassword = new jalsaRen.Core.GUI.Common.Controls.PasswordBox();
      lblNewPassword = new jalsaRen.Core.GUI.Common.Lang.LangLabel();
      btnOK = new jalsaRen.Core.GUI.Common.Lang.LangButton();
      btnCancel = new jalsaRen.Core.GUI.Common.Lang.LangButton();
      cbRememberPassword = new jalsaRen.Core.GUI.Common.Lang.LangCheckBox();
      banner = new jalsaRen.Core.GUI.Common.Controls.jalsaRenBannerControl();
      lblCurrentPassword = new jalsaRen.Core.GUI.Common.Lang.LangLabel();
      txtCurrentPassword = new jalsaRen.Core.GUI.Common.Controls.PasswordBox();
      ctlPasswordStrength = new jalsaRen.Core.GUI.Common.Controls.PasswordStrengthBar();
      ((System.ComponentModel.ISupportInitialize)(txtPassword.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(cbRememberPassword.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(txtCurrentPassword.Properties)).BeginInit();
      SuspendLayout();
      // 
      // txtPassword
      // 
      txtPassword.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right;
      txtPassword.EditValue = "";
      txtPassword.Location = new System.Drawing.Point(107, 100);
      txtPassword.Name = "txtPassword";
      txtPassword.Size = new System.Drawing.Size(261, 20);
      txtPassword.TabIndex = 3;
      // 
      // lblNewPassword
      // 
      lblNewPassword.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
      lblNewPassword.Location = new System.Drawing.Point(12, 104);
      lblNewPassword.Name = "lblNewPassword";
      lblNewPassword.Size = new System.Drawing.Size(67, 13);
      lblNewPassword.TabIndex = 2;
      lblNewPassword.Text = "NewPassword";
      lblNewPassword.Translate = "NewPassword";
      // 
      // btnOK
      // 
      btnOK.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
      btnOK.Location = new System.Drawing.Point(212, 185);
      btnOK.Name = "btnOK";
      btnOK.Size = new System.Drawing.Size(75, 23);
      btnOK.TabIndex = 9;
      btnOK.Text = "OK";
      btnOK.Translate = "OK";
      btnOK.Click += new System.EventHandler(btnOK_Click);
      // 
      // btnCancel
      // 
      btnCancel.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
      btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      btnCancel.Location = new System.Drawing.Point(293, 185);
      btnCancel.Name = "btnCancel";
      btnCancel.Size = new System.Drawing.Size(75, 23);
      btnCancel.TabIndex = 10;
      btnCancel.Text = "Cancel";
      btnCancel.Translate = "Cancel";
      // 
      // cbRememberPassword
      // 
      cbRememberPassword.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right;
      cbRememberPassword.Location = new System.Drawing.Point(107, 152);
      cbRememberPassword.Name = "cbRememberPassword";
      cbRememberPassword.Properties.AppearanceDisabled.ForeColor = System.Drawing.Color.FromArgb(32, 31, 53);
      cbRememberPassword.Properties.AppearanceDisabled.Options.UseForeColor = true;
      cbRememberPassword.Properties.AppearanceReadOnly.ForeColor = System.Drawing.Color.FromArgb(32, 31, 53);
      cbRememberPassword.Properties.AppearanceReadOnly.Options.UseForeColor = true;
      cbRememberPassword.Properties.Caption = "RememberPassword";
      cbRememberPassword.Size = new System.Drawing.Size(192, 19);
      cbRememberPassword.TabIndex = 8;
      cbRememberPassword.Translate = "RememberPassword";
      // 
      // banner
      // 
      banner.Dock = System.Windows.Forms.DockStyle.Top;
      banner.Location = new System.Drawing.Point(0, 0);
      banner.Name = "banner";
      banner.Padding = new System.Windows.Forms.Padding(8, 0, 14, 0);
      banner.Size = new System.Drawing.Size(380, 60);
      banner.TabIndex = 11;
      banner.TitleTranslationKey = "ChangePassword";
      // 
      // lblCurrentPassword
      // 
      lblCurrentPassword.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
      lblCurrentPassword.Location = new System.Drawing.Point(12, 78);
      lblCurrentPassword.Name = "lblCurrentPassword";
      lblCurrentPassword.Size = new System.Drawing.Size(83, 13);
      lblCurrentPassword.TabIndex = 0;
      lblCurrentPassword.Text = "CurrentPassword";
      lblCurrentPassword.Translate = "CurrentPassword";
      // 
      // txtCurrentPassword
      // 
      txtCurrentPassword.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right;
      txtCurrentPassword.EditValue = "";
      txtCurrentPassword.Location = new System.Drawing.Point(107, 74);
      txtCurrentPassword.Name = "txtCurrentPassword";
      txtCurrentPassword.ShowGenerateNewPasswordButton = false;
      txtCurrentPassword.Size = new System.Drawing.Size(261, 20);
      txtCurrentPassword.TabIndex = 1;
      // 
      // ctlPasswordStrength
      // 
      ctlPasswordStrength.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right;
      ctlPasswordStrength.Location = new System.Drawing.Point(107, 126);
      ctlPasswordStrength.Name = "ctlPasswordStrength";
      ctlPasswordStrength.PasswordBox = txtPassword;
      ctlPasswordStrength.Size = new System.Drawing.Size(261, 20);
      ctlPasswordStrength.TabIndex = 7;
      // 
      // PasswordDialog
      // 
      AcceptButton = btnOK;
      AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      CancelButton = btnCancel;
      ClientSize = new System.Drawing.Size(380, 220);
      Controls.Add(ctlPasswordStrength);
      Controls.Add(lblCurrentPassword);
      Controls.Add(txtCurrentPassword);
      Controls.Add(banner);
      Controls.Add(cbRememberPassword);
      Controls.Add(btnCancel);
      Controls.Add(btnOK);
      Controls.Add(lblNewPassword);
      Controls.Add(txtPassword);
      FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
      KeyPreview = true;
      MaximizeBox = false;
      MinimizeBox = false;
      Name = "PasswordDialog";
      StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      Text = "CreateNewPassword";
      ((System.ComponentModel.ISupportInitialize)(txtPassword.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(cbRememberPassword.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(txtCurrentPassword.Properties)).EndInit();
      ResumeLayout(false);
      PerformLayout();
    }

    #endregion
  }
}
