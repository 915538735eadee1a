/*
 * Shows the call buttons in a table panel and turns clicks into request events for the owner.
 * Setting CallButtonsType rebuilds the panel from scratch, and the answer and drop support read
 * once from LineManager decides which buttons appear. The owner reports progress through
 * OnCallConnected and OnCallDisconnected; connecting switches to the ongoing layout and starts the
 * timer that writes elapsed time onto the end-call button.
 */
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.ViewInfo;
using jalsaRen.Core.Data;
using System;
using System.Windows.Forms;

namespace jalsaRen.Core.GUI.Telephony
{
	public partial class CallButtons : UserControl
	{
		private CallButtonsType callButtonsType;
		/// <summary>
		/// Set when the call connects; callTimer_Tick reads its Value, so the timer must not run
		/// while this is null.
		/// </summary>
		private DateTime? callStart;
		/// <summary>
		/// Built from the end-call caption at the first tick and then kept, so later ticks format
		/// from the plain caption and not from one that already carries a time suffix.
		/// </summary>
		private string endCallText;

		/// <summary>
		/// Filled only at run time; in design mode the constructor returns first and both stay
		/// false.
		/// </summary>
		private readonly bool isAnswerSupported;
		private readonly bool isDropSupported;

		public event EventHandler OnAnswerRequest;
		public event EventHandler OnNewJournalRequest;
		public event EventHandler OnDisconnectCallRequest;

		public CallButtonsType CallButtonsType
		{
			get { return callButtonsType; }
			set
			{
				if (callButtonsType == value)
					return;

				callButtonsType = value;
				OnCallButtonsTypeChanged();
			}
		}

		public DateTime? CallStart
		{
			get { return callStart; }
		}

		public CallButtons() {
			InitializeComponent();

			if (DesignMode)
				return;

			isAnswerSupported = Core.Telephony.LineManager.IsCallFeatureSupported(Traysoft.AddTapi.TapiCallFeatures.Answer);
			isDropSupported = Core.Telephony.LineManager.IsCallFeatureSupported(Traysoft.AddTapi.TapiCallFeatures.Drop);

			OnCallButtonsTypeChanged();

			btnAnswer.Click += btnAnswer_Click;
			btnNewJournal.Click += btnNewJournal_Click;
			btnEndCall.Click += btnEndCall_Click;

			layoutPanel.MouseDown += LayoutPanel_MouseDown;
		}

		public void Initialize(PermissionsManager permissionsManager)
		{
			// A module that isn't accessible hides the journal button; an accessible one without
			// create rights leaves it shown but disabled.
			if (!permissionsManager.IsModuleAccessible("Journal", false))
			{
				btnNewJournal.Visible = false;
				return;
			}

			if (!permissionsManager.CanCreateItemsInModule("Journal"))
			{
				btnNewJournal.Enabled = false;
				return;
			}
		}

		public void InvokeAnswerButtonClick()
		{
			// Applies the same guard a user click meets, so no hidden or disabled button is
			// triggered; the handler receives null EventArgs.
			if (btnAnswer.Visible && btnAnswer.Enabled)
				btnAnswer_Click(this, null);
		}

		public void InvokeDisconnectButtonClick()
		{
			if (btnEndCall.Visible && btnEndCall.Enabled)
				btnEndCall_Click(this, null);
		}

		public void OnCallConnected()
		{
			btnAnswer.Enabled = false;
			CallButtonsType = CallButtonsType.OngoingCall;
			callStart = DateTime.Now;
			callTimer.Enabled = true;
		}

		public void OnCallDisconnected()
		{
			btnEndCall.Enabled = false;
			callTimer.Enabled = false;
		}

		private void OnCallButtonsTypeChanged()
		{
			layoutPanel.SuspendLayout();
			// Columns and cells are cleared and both call buttons hidden first, so each layout
			// method only adds and shows what its case needs.
			layoutPanel.ColumnStyles.Clear();
			layoutPanel.Controls.Clear();
			btnAnswer.Visible = false;
			btnEndCall.Visible = false;

			switch (callButtonsType) {
				case CallButtonsType.InboundCall:
					InitializeInboundCallButtons();
					break;
				case CallButtonsType.OngoingCall:
					InitializeOngoingCallButtons();
					break;
				case CallButtonsType.OutboundCall:
					InitializeOutboundCallButtons();
					break;
				default:
					throw new InvalidOperationException($"{callButtonsType} is invalid CallButtonsType");
			}

			// Must be invoked here because of proper translation
			btnNewJournal.SetCultureText();

			layoutPanel.ResumeLayout();
			ResumeLayout();
		}

		private void InitializeInboundCallButtons()
		{
			layoutPanel.ColumnCount = 3;
			layoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 33.33333F));
			layoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 33.33333F));
			layoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 33.33333F));

			layoutPanel.Controls.Add(btnNewJournal, 0, 0);
			// Without answer support the answer cell stays empty and the journal button only opens
			// a journal; the end-call button gets a cell only with drop support and stays hidden
			// in this layout.
			if (isAnswerSupported) {
				layoutPanel.Controls.Add(btnAnswer, 1, 0);
				btnAnswer.Visible = true;
				btnNewJournal.Translate = "AnswerWithNewJournal";
			} else {
				btnNewJournal.Translate = "NewJournal";
			}
			if (isDropSupported) {
				layoutPanel.Controls.Add(btnEndCall, 2, 0);
			}
		}

		private void InitializeOngoingCallButtons()
		{
			layoutPanel.ColumnCount = 2;
			layoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 33.33333F));
			layoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 66.66666F));

			layoutPanel.Controls.Add(btnNewJournal, 0, 0);
			layoutPanel.Controls.Add(btnEndCall, 1, 0);
			btnNewJournal.Translate = "NewJournal";
			if (isDropSupported) {
				btnEndCall.Visible = true;
			}
		}

		private void InitializeOutboundCallButtons()
		{
			layoutPanel.ColumnCount = 2;
			layoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 33.33333F));
			layoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 66.66666F));

			layoutPanel.Controls.Add(btnNewJournal, 0, 0);
			layoutPanel.Controls.Add(btnEndCall, 1, 0);
			btnNewJournal.Translate = "NewJournal";
		}

		private void btnAnswer_Click(object sender, System.EventArgs e)
		{
			OnCallConnected();
			OnAnswerRequest?.Invoke(sender, e);
		}

		private void btnNewJournal_Click(object sender, System.EventArgs e)
		{
			// In this case the caption reads AnswerWithNewJournal, so one click raises the answer
			// request and then the new-journal request.
			if (callButtonsType == CallButtonsType.InboundCall && isAnswerSupported) {
				OnAnswerRequest?.Invoke(sender, e);
			}
			OnNewJournalRequest?.Invoke(sender, e);
		}

		private void btnEndCall_Click(object sender, System.EventArgs e)
		{
			// Disabled at once so further clicks raise no second disconnect request.
			btnEndCall.Enabled = false;
			OnDisconnectCallRequest?.Invoke(sender, e);
		}

		private void callTimer_Tick(object sender, System.EventArgs e)
		{
			if (endCallText == null)
				endCallText = btnEndCall.Text + " ({0}:{1})";

			// Example: started at 10:00:05 and now 10:01:12 gives 00:01:07, shown as (1:07); only
			// the Minutes and Seconds components are used, with seconds padded to two digits.
			var callDuration = DateTime.Now.TimeOfDay.Add(-callStart.Value.TimeOfDay.Duration());
			btnEndCall.Text = string.Format(endCallText, callDuration.Minutes, callDuration.Seconds < 10 ? "0" + callDuration.Seconds : callDuration.Seconds.ToString());
			btnEndCall.Refresh();
		}

		private void LayoutPanel_MouseDown(object sender, MouseEventArgs e)
		{
			OnMouseDown(e);
		}
	}
}
