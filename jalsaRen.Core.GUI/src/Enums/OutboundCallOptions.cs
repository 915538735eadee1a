/*
 * Outbound call choice: a plain call, or a call with a new journal.
 */
namespace jalsaRen.Core.GUI.Enums
{
	internal enum OutboundCallOptions
	{
		Call,
		CallWithNewJournal
	}
}
