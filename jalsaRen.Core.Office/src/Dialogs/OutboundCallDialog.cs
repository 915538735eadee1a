using System;
using System.Drawing;
using System.Windows.Forms;
using jalsaRen.Core.Data;
using jalsaRen.Core.GUI.Dialogs;
using jalsaRen.Core.GUI.Telephony;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Telephony;

namespace jalsaRen.Core.Office
{
	/// <summary>
	/// Call window for a call placed by the user, the counterpart of the incoming call window. The busy tone
	/// plays when the other side is busy, a journal for the called item is opened at once when asked, and the
	/// window closes itself once the call state reaches Closed.
	/// </summary>
	public class OutboundCallDialog : TelephonyCallDialogBase
	{
		private readonly bool createNewJournal;

		public OutboundCallDialog(IUserLicenseLocalItemStore itemStore, OutgoingCall outgoingCall, OutlookItem parentItem, bool createNewJournal)
			: base(itemStore, outgoingCall, parentItem)
		{
			this.createNewJournal = createNewJournal;

			SuspendLayout();
			callButtons.CallButtonsType = CallButtonsType.OutboundCall;
			AutoScaleMode = AutoScaleMode.Font;
			ClientSize = new Size(385, 261);
			MinimumSize = new Size(385, 261);
			ControlBox = false;
			FormBorderStyle = FormBorderStyle.None;
			Name = "OutboundCallDialog";
			ShowIcon = false;
			ShowInTaskbar = false;
			ResumeLayout(false);
		}

		protected override void OnDialogFirstActivation()
		{
			base.OnDialogFirstActivation();

			if (phoneCall.CallState == CallState.Disconnected)
			{
				soundPlayer.PlayBusyTone();
			}
			if (createNewJournal)
			{
				CreateNewJournal(false, callerItem);
			}
		}

		protected override void CheckCallStatus()
		{
			if (phoneCall.CallState != CallState.Idle) return;
			Close();
		}
	}
}
