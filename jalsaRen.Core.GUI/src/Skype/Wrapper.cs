/*
 * Attaches once to a locally running Skype client through COM, then places calls, finishes them,
 * opens chats and maps a contact's presence onto SkypeStatusEnum. InitializeSkype must run first.
 * While skype is null, every other method either does nothing or returns UserClientError.
 * CallUser, HangUp and the CallStatus handler share activeCall: a call placed here, or any call
 * that reaches in-progress, becomes the active one, and a terminal status of that same call clears
 * it. Dispose only unhooks the handler and drops the client, so a later InitializeSkype can attach
 * again.
 */
using System;
using SKYPE4COMLib;

namespace jalsaRen.Core.Skype
{
	/// <summary>
	/// Talks to the locally running Skype client: contact status, calls, chats, and the start and
	/// end of the calls it placed.
	/// </summary>
	public class Wrapper : IDisposable
	{
		/// <summary>
		/// Passed as the protocol argument to Attach in InitializeSkype.
		/// </summary>
		private const int SKYPE_PROTOCOL = 8;

		private SKYPE4COMLib.Skype skype;
		/// <summary>
		/// The call that HangUp finishes. It is set by CallUser and by any call reaching
		/// in-progress, and cleared only when that same call ends.
		/// </summary>
		private Call activeCall;

		public event EventHandler CallStarted;

		public event EventHandler CallEnded;

		/// <summary>
		/// Attaches to the Skype client; without a running client the wrapper stays unattached.
		/// </summary>
		public void InitializeSkype()
		{
			// Once attached, repeated calls return here, so the CallStatus handler is never
			// subscribed twice.
			if (skype != null)
			{
				return;
			}

			var client = new SkypeClass();
			// With no running client skype stays null, so a later call can try again.
			if (!client.Client.IsRunning)
			{
				return;
			}

			// If Attach throws, the exception reaches the caller and skype is still null, because
			// the field is assigned only after the handler is wired.
			client.Attach(SKYPE_PROTOCOL, false);
			client.CallStatus += OnCallStatus;
			skype = client;
		}

		public SkypeStatusEnum GetSkypeUserStatus(string userName)
		{
			// The blank-name check comes before the client check, so an empty name gives
			// EmptyValue even when unattached.
			if (string.IsNullOrWhiteSpace(userName))
			{
				return SkypeStatusEnum.EmptyValue;
			}

			if (skype == null)
			{
				return SkypeStatusEnum.UserClientError;
			}

			try
			{
				// SkypeMe counts as Online and NotAvailable as Away. Any status not listed gives
				// Unknown, and a failed lookup is logged and gives Error.
				switch (skype.get_User(userName.Trim()).OnlineStatus)
				{
					case TOnlineStatus.olsOnline:
					case TOnlineStatus.olsSkypeMe:
						return SkypeStatusEnum.Online;
					case TOnlineStatus.olsOffline:
						return SkypeStatusEnum.Offline;
					case TOnlineStatus.olsAway:
					case TOnlineStatus.olsNotAvailable:
						return SkypeStatusEnum.Away;
					case TOnlineStatus.olsDoNotDisturb:
						return SkypeStatusEnum.DoNotDisturb;
					default:
						return SkypeStatusEnum.Unknown;
				}
			}
			catch (Exception ex)
			{
				Logger.LogError("Skype status of '" + userName + "' could not be read", ex);
				return SkypeStatusEnum.Error;
			}
		}

		public void CallUser(string userName)
		{
			if (skype == null || string.IsNullOrWhiteSpace(userName))
			{
				return;
			}
			activeCall = skype.PlaceCall(userName.Trim(), null, null, null);
		}

		public void HangUp()
		{
			activeCall?.Finish();
		}

		public void SendMessage(string userName)
		{
			if (skype == null || string.IsNullOrWhiteSpace(userName))
			{
				return;
			}
			skype.CreateChatWith(userName.Trim()).OpenWindow();
		}

		private void OnCallStatus(Call call, TCallStatus status)
		{
			switch (status)
			{
				case TCallStatus.clsInProgress:
					// Any call that reaches in-progress replaces activeCall, not only one placed
					// by CallUser.
					activeCall = call;
					CallStarted?.Invoke(this, EventArgs.Empty);
					break;
				case TCallStatus.clsFinished:
				case TCallStatus.clsMissed:
				case TCallStatus.clsRefused:
				case TCallStatus.clsBusy:
				case TCallStatus.clsCancelled:
				case TCallStatus.clsFailed:
					// CallEnded is raised for every terminal status, but activeCall is cleared
					// only when the ending call is the active one.
					if (call == activeCall)
					{
						activeCall = null;
					}
					CallEnded?.Invoke(this, EventArgs.Empty);
					break;
			}
		}

		public void Dispose()
		{
			if (skype != null)
			{
				skype.CallStatus -= OnCallStatus;
				skype = null;
			}
		}
	}
}
