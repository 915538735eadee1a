/*
 * Wraps a licence response that must carry CurrentUserLicenseInfo and turns that info's feature
 * list into a Feature-to-Edition lookup. Each restriction query passes that lookup to the matching
 * LicenseRestrictions method, together with a module folder name, a functionality or a global
 * setting name. The overloads without an out parameter discard the restriction detail and return
 * only the flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using jalsaRen.Core.jalsaRenWS;
using jalsaRen.Core.Licence.Enumerations;
using jalsaRen.Core.Licence.Restrictions;

namespace jalsaRen.Core.Licence
{
	public class UserLicenseKeyManager : LicenseKeyManager
	{
		public CurrentUserInfo CurrentUserInfo { get; }
		public IReadOnlyDictionary<Feature, Edition> CurrentFeaturesAndEditions { get; }

		public UserLicenseKeyManager(LicenseResponse licenseResponse):base(licenseResponse)
		{
			// By this point the base constructor has already received the response.
			if (licenseResponse == null)
				throw new ArgumentNullException(nameof(licenseResponse));

			if (licenseResponse.CurrentUserLicenseInfo == null)
				throw new ArgumentException($"{nameof(licenseResponse.CurrentUserLicenseInfo)} cannot be null when using LicenseKeyLocalManager.", nameof(licenseResponse.CurrentUserLicenseInfo));

			CurrentUserInfo = licenseResponse.CurrentUserLicenseInfo;
			// A null Features list gives an empty map. A Feature that appears twice makes
			// ToDictionary throw ArgumentException, which fails construction.
			CurrentFeaturesAndEditions =
				licenseResponse.CurrentUserLicenseInfo.Features?.ToDictionary(
					fe => fe.Feature,
					fe => fe.Edition) ??
				new Dictionary<Feature, Edition>();
		}

		public bool IsModuleRestrictedByLicense(string folderName, out LicenseRestriction restriction)
			=> LicenseRestrictions.IsModuleRestrictedByLicense(CurrentFeaturesAndEditions, folderName, out restriction);
		public bool IsFunctionalityRestrictedByLicense(Functionality functionality)
			=> IsFunctionalityRestrictedByLicense(functionality, out var restriction);
		public bool IsFunctionalityRestrictedByLicense(Functionality functionality, out LicenseRestriction restriction)
			=> LicenseRestrictions.IsFunctionalityRestrictedByLicense(CurrentFeaturesAndEditions, functionality, out restriction);
		public bool IsGlobalSettingRestrictedByLicense(string globalSettingName)
			=> IsGlobalSettingRestrictedByLicense(globalSettingName, out var restriction);
		public bool IsGlobalSettingRestrictedByLicense(string globalSettingName, out LicenseRestriction restriction)
			=> LicenseRestrictions.IsGlobalSettingRestrictedByLicense(CurrentFeaturesAndEditions, globalSettingName, out restriction);
	}
}
