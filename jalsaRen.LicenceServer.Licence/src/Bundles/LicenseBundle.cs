/*
 * LicenseBundleBase stores the bundle code, translatable name and three product flags without
 * validating them. LicenseBundle adds a licence key whose type is limited to LicenceKeyPurchase or
 * a subclass such as LicenceKeyLease. The generic constructor requires at least one product flag
 * and a non-null key. The key is hidden from XML, so each subclass publishes it through a property
 * of its own.
 */
using System;
using jalsaRen.Core.Data;
using jalsaRen.LicenceServer.Licence.Products;

namespace jalsaRen.LicenceServer.Licence.Bundles
{
	[Serializable]
	public abstract class LicenseBundleBase
	{
		protected LicenseBundleBase()
		{
		}

		public LicenseBundleBase(
			string code,
			TranslatableString name,
			bool containsOutlook,
			bool containsWeb,
			bool containsMobile)
		{
			this.Code = code;
			this.Name = name;
			this.ContainsOutlook = containsOutlook;
			this.ContainsWeb = containsWeb;
			this.ContainsMobile = containsMobile;
		}

		public string Code { get; set; }

		public TranslatableString Name { get; set; }

		public bool ContainsOutlook { get; set; }

		public bool ContainsWeb { get; set; }

		public bool ContainsMobile { get; set; }
	}

	[Serializable]
	public abstract class LicenseBundle<TLicenseKey> : LicenseBundleBase where TLicenseKey : LicenceKeyPurchase
	{
		protected LicenseBundle()
		{
		}

		public LicenseBundle(
			TLicenseKey licenseKey,
			string code,
			TranslatableString name,
			bool containsOutlook,
			bool containsWeb,
			bool containsMobile)
			: base(code, name, containsOutlook, containsWeb, containsMobile)
		{
			// Runs after the base constructor has copied the values; if all three flags are false
			// it throws, naming containsOutlook as the parameter.
			if (!containsOutlook && !containsWeb && !containsMobile) {
				throw new ArgumentException("At least one of the products must be licensed by this bundle '" + code + "'", "containsOutlook");
			}
			License = licenseKey ?? throw new ArgumentNullException("licenseKey");
		}

		[System.Xml.Serialization.XmlIgnore]
		protected TLicenseKey License { get; set; }
	}
}
