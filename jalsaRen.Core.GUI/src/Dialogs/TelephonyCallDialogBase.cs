using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using jalsaRen.Core.Data;
using jalsaRen.Core.GUI.Telephony;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Telephony;

namespace jalsaRen.Core.GUI.Dialogs
{
	/// <summary>
	/// Base of the call windows: shows the call buttons, checks the call's state twice a second
	/// while the window is open, and answers, ends or records (as a new journal) the call on request.
	/// </summary>
	public class TelephonyCallDialogBase : jalsaRenDialog
	{
		protected IContainer components;
		protected CallButtons callButtons;
		protected readonly TelephonySoundPlayer soundPlayer = new TelephonySoundPlayer();
		protected readonly IUserLicenseLocalItemStore itemStore;
		protected readonly PhoneCall phoneCall;

		/// <summary>
		/// The contact, company, lead or user the call is with, when known.
		/// </summary>
		protected readonly OutlookItem callerItem;

		private Timer callStatusTimer;
		private bool activated;

		/// <summary>
		/// For the designer only.
		/// </summary>
		protected TelephonyCallDialogBase()
		{
			InitializeComponent();
		}

		protected TelephonyCallDialogBase(IUserLicenseLocalItemStore itemStore, PhoneCall phoneCall, OutlookItem callerItem)
			: this()
		{
			this.itemStore = itemStore ?? throw new ArgumentNullException(nameof(itemStore));
			this.phoneCall = phoneCall ?? throw new ArgumentNullException(nameof(phoneCall));
			this.callerItem = callerItem;

			callButtons.Initialize(PermissionsManager.Create(itemStore));
			callButtons.OnAnswerRequest += (sender, e) => OnAnswerCallRequest();
			callButtons.OnDisconnectCallRequest += (sender, e) => OnDisconnectCallRequest();
			callButtons.OnNewJournalRequest += (sender, e) => CreateNewJournal(false, callerItem);
			callStatusTimer.Tick += (sender, e) => OnCallStatusTimerTick();
		}

		public void AnswerCall()
		{
			callButtons.InvokeAnswerButtonClick();
		}

		public void DisconnectCall()
		{
			callButtons.InvokeDisconnectButtonClick();
		}

		/// <summary>
		/// Opens a new journal for the call, with the phone number, the call's start and the item
		/// the call is with; closeDialog also closes the call window.
		/// </summary>
		public void CreateNewJournal(bool closeDialog, OutlookItem relatedItem)
		{
			var parameters = new Hashtable
			{
				{ "FolderName", "Journal" },
				{ "ParentId", "Journal" },
				{ "PhoneNumber", phoneCall.PhoneNumber },
				{ "CallStart", callButtons.CallStart ?? DateTime.Now }
			};
			if (relatedItem != null)
			{
				parameters.Add("RelatedItemId", relatedItem.ItemGuid);
				parameters.Add("RelatedFolderName", relatedItem.FolderName);
			}
			jalsaRen.Core.Remoting.RemoteObjectCaller.ExecuteCommand(jalsaRen.Core.Enums.RemoteCommands.NewRecord, parameters);

			if (closeDialog)
			{
				Close();
			}
		}

		protected virtual void OnDialogFirstActivation()
		{
			callStatusTimer.Start();
		}

		protected virtual void OnAnswerCallRequest()
		{
		}

		protected virtual void OnDisconnectCallRequest()
		{
			soundPlayer.Stop();
			phoneCall.Disconnect();
			callButtons.OnCallDisconnected();
		}

		/// <summary>
		/// Called on every state check; a call window closes itself here when its call has ended.
		/// </summary>
		protected virtual void CheckCallStatus()
		{
		}

		protected override void OnActivated(System.EventArgs e)
		{
			base.OnActivated(e);
			if (!activated && phoneCall != null)
			{
				activated = true;
				OnDialogFirstActivation();
			}
		}

		protected override void OnFormClosed(FormClosedEventArgs e)
		{
			callStatusTimer.Stop();
			soundPlayer.Stop();
			base.OnFormClosed(e);
		}

		private void OnCallStatusTimerTick()
		{
			if (phoneCall.CallState == CallState.Connected && callButtons.CallStart == null)
			{
				soundPlayer.Stop();
				callButtons.OnCallConnected();
			}
			CheckCallStatus();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				soundPlayer.Dispose();
				components?.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			components = new Container();
			callButtons = new CallButtons { Dock = DockStyle.Bottom };
			callStatusTimer = new Timer(components) { Interval = 500 };
			SuspendLayout();
			Controls.Add(callButtons);
			StartPosition = FormStartPosition.CenterScreen;
			TopMost = true;
			ResumeLayout(false);
		}
	}
}
