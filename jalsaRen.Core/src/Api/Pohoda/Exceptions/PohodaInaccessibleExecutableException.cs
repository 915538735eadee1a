/*
 * Wraps a failure to reach the Pohoda executable, reusing the inner exception's message as its own
 * while showing users a fixed localized text.
 */
using System;
using jalsaRen.Core.Exceptions;
using jalsaRen.Core.Resources;


namespace jalsaRen.Core.Api.Pohoda.Exceptions
{
	public class PohodaInaccessibleExecutableException : UserFriendlyMessageExceptionBase
	{
		public PohodaInaccessibleExecutableException(Exception innerException)
			: base(innerException.Message, innerException)
		{ }

		public override string UserFriendlyMessage
		{
			get { return StaticCachedResourceStringManager.GetSharedResourceString("PohodaExecutableIsInaccessible"); }
		}
	}
}
