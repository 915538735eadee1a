/*
 * Reports application errors. DumpException records that an error occurred, lets the common
 * exception handler show its own message box when it recognizes the exception, and logs everything
 * else. Only while a message loop runs and exceptions are not disabled does it show this form,
 * without blocking. The form's extra button builds an Outlook mail to the support address with the
 * error details as its body. After that attempt the form always closes, whether the mail succeeded
 * or not.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using jalsaRen.Core.OutlookAccess;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Resources;
using jalsaRen.Core.GUI.Common;
using jalsaRen.Core.GUI.Common.Dialogs;
using Application = System.Windows.Forms.Application;


namespace jalsaRen.Core.GUI.Forms {
  public class ErrorForm : ErrorDialog {
    /// <summary>
    /// Write-only; it sets the caption of the button that mails the error.
    /// </summary>
    public string ButtonRestartOutlookText { set { this.btnSendError.Text = value; } }

    public static void DumpException(IWin32Window owner, string message, Exception exception) {
      if (string.IsNullOrEmpty(message)) throw new ArgumentNullException("message");
      if (exception == null) throw new ArgumentNullException("exception");
      ApplicationSettings.SetLastErrorEncountered();
      // A recognized exception has already been shown to the user, so it is only logged as a
      // warning and no form appears.
      if (CommonExceptionHandler.DisplayMessageBox(owner, exception)) {
        Logger.LogWarning("An exception handled by CommonExceptionHandler has occured", exception);
        return;
      }
      Logger.LogError("An error occurred in application.", exception);
      // Without a running message loop the form could not process events, so the error stays only
      // in the log.
      if (!Application.MessageLoop) return;
      if (ApplicationSettings.DisableExceptions) return;
      ErrorForm form = new ErrorForm {
        ExceptionObject = exception,
        Title = ApplicationSettings.FullVersion,
        Description = message ?? StaticCachedResourceStringManager.GetResourceString(typeof(ErrorForm).Assembly, "ERR_OPERATION_FAILED"),
        ButtonRestartOutlookText = StaticCachedResourceStringManager.GetResourceString(typeof(ErrorForm).Assembly, "ERRFORM_BUTTON_SENDERROR")
      };
      // Show is non-modal, so DumpException returns at once and the caller carries on.
      if (owner != null)
        form.Show(owner);
      else
        form.Show();
    }

    public static void DumpException(string message, Exception ex) {
      DumpException(null, message, ex);
    }

    #region Instance

    private ErrorForm() {
      this.InitializeComponent();
    }

    #endregion
    #region Event handling

    private void btnSendError_Click(object sender, System.EventArgs e) {
      MailItem mailItem = null;
      try {
        mailItem = OutlookApplicationManager.Instance.CreateEmail();
        mailItem["To"] = ApplicationSettings.SupportMail;
        mailItem["Subject"] = string.Format(ResourceManager.GetResourceString("MESSAGE_ERROR_MAIL_SUBJECT"), ApplicationSettings.UserName);
        mailItem["Body"] = GetErrorMailBody();
        mailItem.Display();
      }
      catch (COMException cex) {
        // If a modal window blocks displaying the mail, it is sent without being shown, but only
        // after the user answers Yes.
        if (cex.IsModalWindowDisplayedException()) {
          if (MessageBoxHelper.Ask(string.Format(ResourceManager.GetResourceString("MESSAGE_ERROR_MAIL_SEND_ASK"), ApplicationSettings.SupportMail), MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) != DialogResult.Yes) return;
          mailItem.Send();
          MessageBoxHelper.Inform(ResourceManager.GetResourceString("MESSAGE_ERROR_MAIL_SEND_OK"), MessageBoxButtons.OK);
        } else {
          OnError(cex);
        }
      }
      catch (Exception ex) {
        OnError(ex);
      }
      finally {
        // mailItem is still null when CreateEmail itself fails. This block also runs after the
        // early return when the user declines.
        if (mailItem != null) mailItem.Dispose();
        Close();
      }
    }

    private void OnError(Exception ex) {
      Logger.LogError("Unable to create e-mail message with error information", ex);
      MessageBoxHelper.Error(ResourceManager.GetResourceString("MESSAGE_UNABLE_TO_SEND_ERROR_MAIL"));
    }
    private string GetErrorMailBody() {
      // The body is the resource text, a blank line, then the contents of the details text box.
      return ResourceManager.GetResourceString("MESSAGE_LOG_BODY") + Environment.NewLine + Environment.NewLine + this.tbErrorDetails.Text;
    }
    #endregion

    #region Designer
    private System.ComponentModel.IContainer components = null;
    private Button btnSendError;

    protected override void Dispose(bool disposing) {
      if (disposing && (components != null))
        components.Dispose();
      base.Dispose(disposing);
    }
    /// <summary>
    /// Adds only the send button to the inherited controls. Its tab index of 3 places it before
    /// Continue, and the form is kept top-most.
    /// </summary>
    private void InitializeComponent() {
            this.btnSendError = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.pbxError)).BeginInit();
            this.SuspendLayout();
            // 
            // lblDescription
            // 
            this.lblDescription.TabIndex = 0;
            // 
            // btnContinue
            // 
            this.btnContinue.TabIndex = 4;
            // 
            // hlShowErrorDetails
            // 
            this.hlShowErrorDetails.TabIndex = 1;
            // 
            // tbErrorDetails
            // 
            this.tbErrorDetails.TabIndex = 2;
            // 
            // btnSendError
            // 
            this.btnSendError.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSendError.Location = new System.Drawing.Point(188, 83);
            this.btnSendError.Name = "btnSendError";
            this.btnSendError.Size = new System.Drawing.Size(140, 24);
            this.btnSendError.TabIndex = 3;
            this.btnSendError.Text = "Send error by e-mail";
            this.btnSendError.Click += new System.EventHandler(this.btnSendError_Click);
            // 
            // ErrorForm
            // 
            this.AcceptButton = null;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(446, 118);
            this.Controls.Add(this.btnSendError);
            this.MinimizeBox = true;
            this.Name = "ErrorForm";
            this.TopMost = true;
            this.Controls.SetChildIndex(this.tbErrorDetails, 0);
            this.Controls.SetChildIndex(this.lblDescription, 0);
            this.Controls.SetChildIndex(this.pbxError, 0);
            this.Controls.SetChildIndex(this.btnSendError, 0);
            this.Controls.SetChildIndex(this.hlShowErrorDetails, 0);
            this.Controls.SetChildIndex(this.btnContinue, 0);
            ((System.ComponentModel.ISupportInitialize)(this.pbxError)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    #endregion
  }
}
