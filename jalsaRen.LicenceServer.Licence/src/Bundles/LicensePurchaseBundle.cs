/*
 * Purchase bundle whose key is a LicenceKeyPurchase. LicensePurchase reads and writes the
 * protected License that the base excludes from XML, so this property is the one that gets
 * serialized.
 */
using System;
using jalsaRen.LicenceServer.Licence.Products;
using jalsaRen.Core.Data;

namespace jalsaRen.LicenceServer.Licence.Bundles
{
	/// <summary>
	/// Represents bundle of licences ready to buy (purchase)
	/// </summary>
	/// <remarks>
	/// Use base class' License property to store overlying license key
	/// </remarks>
	[Serializable]
	public class LicensePurchaseBundle : LicenseBundle<LicenceKeyPurchase>
	{
		protected LicensePurchaseBundle() { }

		public LicensePurchaseBundle(
			LicenceKeyPurchase licenseKey,
			string code,
			TranslatableString name,
			bool containsOutlook,
			bool containsWeb,
			bool containsMobile)
			: base(licenseKey, code, name, containsOutlook, containsWeb, containsMobile) { }

		/// <summary>
		/// Typed as the base key class, so a LicenceKeyLease can be assigned here as well; null is
		/// accepted on set.
		/// </summary>
		public LicenceKeyPurchase LicensePurchase 
		{
			get { return base.License; }
			set { base.License = value; }
		}
	}
}
