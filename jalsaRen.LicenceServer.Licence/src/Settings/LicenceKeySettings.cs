/*
 * Fixed licence-key constants: fingerprint length 28 and hash algorithm name SHA1, the same hash
 * that RSAPublicCryptography uses.
 */
using jalsaRen.Core.Data;
using jalsaRen.LicenceServer.Licence.Products;
using jalsaRen.LicenceServer.Licence.Security;

namespace jalsaRen.LicenceServer.Licence.Settings
{
	public static class LicenceKeySettings
	{
		public static int FingerPrintLength => 28;

		public static string HashAlgorithm => "SHA1";
	}
}
