/*
 * Describes a bundle that grants feature and edition pairs for a set number of licences, on top of
 * the code, name and product flags kept by LicenseBundleBase. The public constructor checks the
 * count and the array, and ToString joins the pairs through FeatureWithEdition's own format.
 */
using System;
using jalsaRen.LicenceServer.Licence.Features;
using jalsaRen.Core.Data;

namespace jalsaRen.LicenceServer.Licence.Bundles
{
	[Serializable]
	public class FeaturesLicenseBundle : LicenseBundleBase
	{
		private FeaturesLicenseBundle()
		{
		}

		public FeaturesLicenseBundle(
			string code,
			TranslatableString name,
			bool containsOutlook,
			bool containsWeb,
            bool containsMobile,
            FeatureWithEdition[] features,
			int numberOfLicenses)
			: base(code, name, containsOutlook, containsWeb, containsMobile)
		{
			// Zero is rejected as well as negatives, so a bundle built here always holds at least
			// one licence.
			if (numberOfLicenses <= 0) {
				throw new ArgumentOutOfRangeException("numberOfLicenses", "Number of licenses must be positive.");
			}

			Features = features ?? throw new ArgumentNullException("features");
			NumberOfLicenses = numberOfLicenses;
		}

		[System.Xml.Serialization.XmlArray]
		[System.Xml.Serialization.XmlArrayItem(typeof(FeatureWithEdition))]
		public FeatureWithEdition[] Features { get; set; }

		public int NumberOfLicenses { get; set; }

		/// <summary>
		/// Example: code "A", 3 licences, one Sales@Basic pair and only the web flag set gives
		/// "FeaturesBundle('A', 3, [Sales@Basic], False, True, False)".
		/// </summary>
		public override string ToString() => $"FeaturesBundle('{Code}', {NumberOfLicenses}, [{string.Join(", ", Features)}], {ContainsOutlook}, {ContainsWeb}, {ContainsMobile})";
	}
}
