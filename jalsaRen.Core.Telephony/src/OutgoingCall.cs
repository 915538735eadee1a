/*
 * Wraps an outbound call, taking its phone number from the called id.
 */
using Traysoft.AddTapi;

namespace jalsaRen.Core.Telephony
{
	public class OutgoingCall : PhoneCall
	{
		public OutgoingCall(TapiCall incomingCall) : base(incomingCall)
		{
			PhoneNumber = tapiCall.CalledID;
		}
	}
}
