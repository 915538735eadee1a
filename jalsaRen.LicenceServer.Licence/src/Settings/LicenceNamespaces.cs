/*
 * XML namespace constants for version-one data contracts and licence keys; LICENCE_KEY_NAMESPACE
 * equals the NS constant in LicenseKeyInvoice.
 */
using jalsaRen.LicenceServer.Licence.Products;
using jalsaRen.LicenceServer.Licence.Security;

namespace jalsaRen.LicenceServer.Licence.Settings
{
	public static class LicenceNamespaces
	{
		public const string DATA_CONTRACT_V1_NAMESPACE = "http://crm-vendor.example/jalsaRen/LicenceServer/Web/WebService/2013/06";
		public const string LICENCE_KEY_NAMESPACE = "http://crm-vendor.example/jalsaRen/LicenceServer/Core/LicenceKey/";
	}
}
