/*
 * Shows an incoming phone call in a borderless dialog without a taskbar entry, with its call
 * buttons set up for inbound calls. It plays the ring tone on first activation while the call is
 * still offering, answers only an offering call, and closes itself once CheckCallStatus finds the
 * call disconnected; the call and the sound player come from the base class.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraRichEdit;

using jalsaRen.Core.Data;
using jalsaRen.Core.GUI.Telephony;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Modules;
using jalsaRen.Core.Remoting;
using jalsaRen.Core.Telephony;
using jalsaRen.Resources;


namespace jalsaRen.Core.GUI.Dialogs {
  public class InboundCallDialog : TelephonyCallDialogBase {

    public InboundCallDialog() {
      InitializeComponent();
    }

    public InboundCallDialog(IUserLicenseLocalItemStore itemStore, IncomingCall incomingCall) : base(itemStore, incomingCall, null) {

      if (itemStore == null) {
        throw new ArgumentNullException("itemStore");
      }
      if (incomingCall == null) {
        throw new ArgumentNullException("incomingCall");
      }

      InitializeComponent();
    }

    protected override void OnDialogFirstActivation() {
      base.OnDialogFirstActivation();

      // The tone plays only if the call has not been answered or dropped before the dialog first
      // activates.
      if (phoneCall.CallState == CallState.Offering) {
        soundPlayer.PlayRingoutTone();
      }
    }

    protected override void OnAnswerCallRequest() {
      // An answer request for a call that is no longer offering is ignored.
      if (phoneCall.CallState == CallState.Offering) {
        ((IncomingCall)phoneCall).Answer();
      }
    }

    protected override void CheckCallStatus() {
      // Any state other than Disconnected keeps the dialog open.
      if (phoneCall.CallState != CallState.Disconnected) return;
      Close();
    }

    protected override void Dispose(bool disposing) {
      if (disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent() {
      ComponentResourceManager resources = new ComponentResourceManager(typeof(InboundCallDialog));
      this.SuspendLayout();

      this.callButtons.CallButtonsType = CallButtonsType.InboundCall;
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new Size(385, 261);
      this.ControlBox = false;
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
      this.MinimumSize = new Size(385, 261);
      this.Name = "InboundCallDialog";
      this.ShowIcon = false;
      this.ShowInTaskbar = false;

      this.ResumeLayout(false);
    }

    private IContainer components;

  }
}
