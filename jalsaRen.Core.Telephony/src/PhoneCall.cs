/*
 * Base wrapper around one library call that subclasses give a PhoneNumber. State and disconnect
 * mode are mapped to the local enums by numeric value.
 */
using System;
using Traysoft.AddTapi;

namespace jalsaRen.Core.Telephony
{
	public abstract class PhoneCall
	{
		protected TapiCall tapiCall;

		public string PhoneNumber { get; set; }
		/// <summary>
		/// Enum.ToObject does not validate, so an unmatched value becomes an unnamed enum value.
		/// </summary>
		public CallState CallState => (CallState)Enum.ToObject(typeof(CallState), tapiCall.State);
        public DisconnectedReason DisconnectedReason => (DisconnectedReason)Enum.ToObject(typeof(DisconnectedReason), tapiCall.DisconnectMode);

		public PhoneCall(TapiCall tapiCall)
		{
			if(tapiCall == null)
			{
				throw new ArgumentNullException("tapiCall");
			}
            this.tapiCall = tapiCall;
		}

		public void Disconnect()
		{
			tapiCall.Disconnect();
		}
	}
}
