/*
 * Defines call animation kinds and the button sets for inbound, outbound and ongoing calls.
 */
namespace jalsaRen.Core.GUI.Telephony
{
	public enum AnimationType
	{
		Ringing,
		Connected
	}
	public enum CallButtonsType
	{
		InboundCall,
		OutboundCall,
		OngoingCall
	}
}
