/*
 * Lease bundle whose key is a LicenceKeyLease, so it carries both a licence count and a validation
 * date. LicenseLease is the public, serializable view of the protected License that the base hides
 * from XML.
 */
using System;
using jalsaRen.LicenceServer.Licence.Products;
using jalsaRen.Core.Data;

namespace jalsaRen.LicenceServer.Licence.Bundles
{
	/// <summary>
	/// Represents bundle of licences ready to rent (lease)
	/// </summary>
	/// <remarks>
	/// Use base class' License property to store lease term and overlying license key
	/// </remarks>
	[Serializable]
	public class LicenseLeaseBundle : LicenseBundle<LicenceKeyLease>
	{
		protected LicenseLeaseBundle()
		{
		}

		public LicenseLeaseBundle(
			LicenceKeyLease licenseKey,
			string code,
			TranslatableString name,
			bool containsOutlook,
			bool containsWeb,
			bool containsMobile)
			: base(licenseKey, code, name, containsOutlook, containsWeb, containsMobile)
		{
		}

		public LicenceKeyLease LicenseLease 
		{
			get { return base.License; }
			// The setter accepts null; only the constructor checks the key.
			set { base.License = value; }
		}
	}
}
