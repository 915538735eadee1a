namespace jalsaRen.Core.Telephony
{
	//
	// Summary:
	//     The TapiCallState enumeration defines flags used to describe the possible
	//     states of a Traysoft.AddTapi.TapiCall.
	public enum CallState
	{
		//
		// Summary:
		//     Call state is not known
		Unknown = 0,
		//
		// Summary:
		//     Call is offered to destination location but is not yet accepted
		Offering = 1,
		//
		// Summary:
		//     Call is being dialed
		Dialing = 2,
		//
		// Summary:
		//     Call is connected media ready
		Connected = 3,
		//
		// Summary:
		//     Call is disconnected, waiting for remote disconnect to complete
		Disconnected = 4,
		//
		// Summary:
		//     Call is idle
		Idle = 5,
		//
		// Summary:
		//     Call is accepted but not yet answered
		Accepted = 6,
		//
		// Summary:
		//     Call has been answered and is ready to receive and send tones
		DialTone = 7,
		//
		// Summary:
		//     Call is proceeding, waiting for it to be connected
		Proceeding = 8,
		//
		// Summary:
		//     Call is waiting for ringback
		Ringback = 9,
		//
		// Summary:
		//     Call is on hold
		OnHold = 10,
		//
		// Summary:
		//     Call is on hold pending a conference call
		OnHoldPendingConference = 11,
		//
		// Summary:
		//     Call is on hold pending a call transfer
		OnHoldPendingTransfer = 12,
		//
		// Summary:
		//     Call is a conference call
		Conferenced = 13
	}

	//
	// Summary:
	//     The TapiDisconnectMode enumeration defines flags for the reasons that a Traysoft.AddTapi.TapiCall
	//     may be disconnected.
	public enum DisconnectedReason
	{
		//
		// Summary:
		//     Disconnect reason is unknown
		Unknown = 0,
		//
		// Summary:
		//     Call rejected for an uncategorized reason
		Normal = 1,
		//
		// Summary:
		//     Remote end busy
		Busy = 2,
		//
		// Summary:
		//     Remote end did not answer
		NoAnswer = 3,
		//
		// Summary:
		//     No dial tone
		NoDialTone = 4,
		//
		// Summary:
		//     Other error
		Error = 5,
		//
		// Summary:
		//     Unreachable phone number
		OutOfOrder = 6,
		//
		// Summary:
		//     Call was forwarded
		Forwarded = 7,
		//
		// Summary:
		//     Call was picked up from another phone
		Pickup = 8,
		//
		// Summary:
		//     Call was cancelled (call was answered)
		Cancelled = 9,
		//
		// Summary:
		//     Bad or incomplete address
		BadAddress = 10
	}
}
