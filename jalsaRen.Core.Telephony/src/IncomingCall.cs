/*
 * Wraps an inbound call, taking its phone number from the caller id and letting it be answered.
 */
using Traysoft.AddTapi;

namespace jalsaRen.Core.Telephony
{
	public class IncomingCall : PhoneCall
	{
		public IncomingCall(TapiCall incomingCall) : base(incomingCall)
		{
			PhoneNumber = tapiCall.CallerID;
		}

		public void Answer()
		{
			tapiCall.Answer();
		}
	}
}
