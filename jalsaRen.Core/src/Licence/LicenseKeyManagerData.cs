/*
 * Immutable bundle of license key contents that checks its inputs once in the constructor and then
 * exposes them through get-only properties.
 */
using System;
using jalsaRen.Core.jalsaRenWS;

namespace jalsaRen.Core.Licence
{
	internal class LicenseKeyManagerData
	{
		internal LicenseKeyManagerData(LicenseKeyProductsV2 licenseProducts, FeaturesLicenseBundle[] licenseBundles, BusinessType businessType, LicenseExpiration expiration, LicenseKeyInvoices invoices, DateTimeOffset generatedDate, string customerName)
		{
			// Products are mandatory; bundles, expiration and invoices may be null.
			if (licenseProducts == null)
				throw new ArgumentNullException("licenseProducts");

			if (licenseBundles != null)
			{
				foreach (FeaturesLicenseBundle bundle in licenseBundles)
				{
					// One bundle with a negative count rejects the whole set, and the message
					// names that bundle; a count of zero passes.
					if (bundle.NumberOfLicenses < 0)
						throw new ArgumentException(string.Format("Number of licenses in lease bundle '{0}' is negative.", bundle.Name), "licenseBundles");
				}
			}

			if (expiration != null)
			{
				// A time-of-day part on the expiration only logs a warning, and only when either
				// Utility check reports true; the value is still stored unchanged.
				if (expiration.ExpiresOn.TimeOfDay.Ticks != 0
					&& (Utility.IsInsideTimer() || Utility.IsInsideWebService()))
				{
					Logger.LogWarning(string.Format("The license expiration datetime should contain only the date part on the server. The expiration is '{0}/{1}'.",
						expiration.ExpiresOn, expiration.ExpiresOn.Kind));
				}
			}

			LicenseProducts = licenseProducts;
			// A null bundle array becomes an empty one, so readers of LicenseBundles need no null
			// check.
			LicenseBundles = licenseBundles ?? new FeaturesLicenseBundle[0];
			BusinessType = businessType;
			Expiration = expiration;
			Invoices = invoices;
			CustomerName = customerName;
			GeneratedDate = generatedDate;
		}

		internal LicenseKeyProductsV2 LicenseProducts { get; }

		internal FeaturesLicenseBundle[] LicenseBundles { get; }

		internal BusinessType BusinessType { get; }

		internal LicenseExpiration Expiration { get; }

		internal LicenseKeyInvoices Invoices { get; }

		internal DateTimeOffset GeneratedDate { get; }

		internal string CustomerName { get; }
	}
}
