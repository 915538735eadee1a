/*
 * Signals a pending Pohoda upgrade. Only internal code can raise it, and users always see the same
 * localized text whatever the technical message.
 */
using jalsaRen.Core.Exceptions;
using jalsaRen.Core.Resources;


namespace jalsaRen.Core.Api.Pohoda.Exceptions
{
	public class PohodaUpgradePendingException : UserFriendlyMessageExceptionBase
	{
		internal PohodaUpgradePendingException(string message)
			: base(message)
		{ }

		public override string UserFriendlyMessage
		{
			get
			{
				return StaticCachedResourceStringManager.GetSharedResourceString("PohodaUpgradePending");
			}
		}
	}
}
