/*
 * Sets the process-wide ServicePointManager protocols, starting from Tls alone and OR-ing in later
 * protocols according to how many names SecurityProtocolType has. The finally block logs the
 * resulting set even if an exception escapes.
 */
using System;
using System.Net;

namespace jalsaRen.Core
{
	public static class SecuritySettings
	{
		public static void InitializeSecurityDefaults()
		{
			try
			{
				int numberOfSecurityProtocols = Enum.GetNames(typeof(SecurityProtocolType)).Length;

				ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls;

				if (numberOfSecurityProtocols == 2)
				{
					return;
				}

				TryAddAnotherProtocol(SecurityProtocolType.Tls11);
				TryAddAnotherProtocol(SecurityProtocolType.Tls12);

				if (numberOfSecurityProtocols <= 5)
				{
					return;
				}

				TryAddAnotherProtocol((SecurityProtocolType)12288); // Added support for TLS v.1.3 by enum value cause we have references to .NET 4.5.
			}
			finally
			{
				Logger.LogDebug($"The following security protocols will be supported: {ServicePointManager.SecurityProtocol}");
			}
		}

		private static void TryAddAnotherProtocol(SecurityProtocolType protocolType)
		{
			try
			{
				// A protocol the runtime refuses raises NotSupportedException, which is only
				// logged, so the protocols already set stay in place.
				ServicePointManager.SecurityProtocol |= protocolType;
			}
			catch (NotSupportedException)
			{
				Logger.LogDebug($"Security protocol '{protocolType}' is not supported");
			}
		}
	}
}
