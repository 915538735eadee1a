/*
 * Answers whether the loaded license restricts a functionality, module or global setting, in both
 * a per-user and a global form, by delegating to whatever key manager the derived class supplies
 * through Manager. Each of the six checks comes as three overloads: the shorter ones discard out
 * values and forward to the full one, which does the work. When Manager is null every check
 * reports not restricted, a null restriction and isLicenseLoaded false, so callers that must tell
 * an unrestricted feature from a missing license use the overload with isLicenseLoaded.
 */
using System;
using System.Collections.Generic;

using jalsaRen.Core.jalsaRenWS;
using jalsaRen.Core.Licence.Restrictions;

namespace jalsaRen.Core.Licence
{
	/// <summary>
	/// Derives from MarshalByRefObject, so callers across an app domain boundary hold a proxy to
	/// one instance rather than a copy.
	/// </summary>
	public abstract class UserLicenseHelper : MarshalByRefObject
	{
		/// <summary>
		/// Unlike the checks below, this reads Manager with no fallback for a missing key manager.
		/// </summary>
		public IReadOnlyDictionary<Feature, Edition> CurrentFeaturesAndEditions => Manager.CurrentFeaturesAndEditions;

		/// <summary>
		/// Supplied by derived classes; null means no license is loaded and makes every check below
		/// fall back to not restricted.
		/// </summary>
		public abstract UserLicenseKeyManager Manager { get; }

		public bool IsFunctionalityRestrictedByLoadedLicense(Core.Licence.Enumerations.Functionality functionality)
		{
			return IsFunctionalityRestrictedByLoadedLicense(functionality, out _);
		}

		public bool IsFunctionalityRestrictedByLoadedLicense(Core.Licence.Enumerations.Functionality functionality, out LicenseRestriction restriction)
		{
			return IsFunctionalityRestrictedByLoadedLicense(functionality, out restriction, out _);
		}

		public bool IsFunctionalityRestrictedByLoadedLicense(Core.Licence.Enumerations.Functionality functionality, out LicenseRestriction restriction, out bool isLicenseLoaded)
		{
			// Manager is read once into a local so the null test and the call use the same
			// instance even if the property's value changes between reads.
			UserLicenseKeyManager keyManager = Manager;
			if (keyManager != null)
			{
				isLicenseLoaded = true;
				// isLicenseLoaded is true whenever a manager exists, whatever the manager answers
				// about the restriction.
				return keyManager.IsFunctionalityRestrictedByLicense(functionality, out restriction);
			}

			restriction = null;
			isLicenseLoaded = false;
			return false;
		}

		// Modules
		public bool IsModuleRestrictedByLoadedLicense(string folderName)
		{
			return IsModuleRestrictedByLoadedLicense(folderName, out _, out _);
		}

		public bool IsModuleRestrictedByLoadedLicense(string folderName, out LicenseRestriction restriction)
		{
			return IsModuleRestrictedByLoadedLicense(folderName, out restriction, out _);
		}

		public bool IsModuleRestrictedByLoadedLicense(string folderName, out LicenseRestriction restriction, out bool isLicenseLoaded)
		{
			UserLicenseKeyManager keyManager = Manager;
			if (keyManager != null)
			{
				isLicenseLoaded = true;
				// Modules are identified by folder name, passed unchanged to the manager.
				return keyManager.IsModuleRestrictedByLicense(folderName, out restriction);
			}

			restriction = null;
			isLicenseLoaded = false;
			return false;
		}

		// Global settings.
		public bool IsGlobalSettingRestrictedByLoadedLicense(string globalSettingName)
		{
			return IsGlobalSettingRestrictedByLoadedLicense(globalSettingName, out _);
		}

		public bool IsGlobalSettingRestrictedByLoadedLicense(string globalSettingName, out LicenseRestriction restriction)
		{
			return IsGlobalSettingRestrictedByLoadedLicense(globalSettingName, out restriction, out _);
		}

		public bool IsGlobalSettingRestrictedByLoadedLicense(string globalSettingName, out LicenseRestriction restriction, out bool isLicenseLoaded)
		{
			UserLicenseKeyManager keyManager = Manager;
			if (keyManager != null)
			{
				isLicenseLoaded = true;
				// Global setting names are passed unchanged; how they are matched is up to the
				// manager.
				return keyManager.IsGlobalSettingRestrictedByLicense(globalSettingName, out restriction);
			}

			restriction = null;
			isLicenseLoaded = false;
			return false;
		}

		// Global
		public bool IsFunctionalityGloballyRestrictedByLoadedLicense(Core.Licence.Enumerations.Functionality functionality)
		{
			return IsFunctionalityGloballyRestrictedByLoadedLicense(functionality, out _);
		}

		public bool IsFunctionalityGloballyRestrictedByLoadedLicense(Core.Licence.Enumerations.Functionality functionality, out LicenseRestriction restriction)
		{
			return IsFunctionalityGloballyRestrictedByLoadedLicense(functionality, out restriction, out _);
		}

		public bool IsFunctionalityGloballyRestrictedByLoadedLicense(Core.Licence.Enumerations.Functionality functionality, out LicenseRestriction restriction, out bool isLicenseLoaded)
		{
			// The global checks are reached through the manager's LicenseKeyManager type, whereas
			// the per-user checks above call UserLicenseKeyManager directly.
			LicenseKeyManager keyManager = Manager;
			if (keyManager != null)
			{
				isLicenseLoaded = true;
				return keyManager.IsFunctionalityGloballyRestrictedByLicense(functionality, out restriction);
			}

			restriction = null;
			isLicenseLoaded = false;
			return false;
		}

		// Modules
		public bool IsModuleGloballyRestrictedByLoadedLicense(string folderName)
		{
			return IsModuleGloballyRestrictedByLoadedLicense(folderName, out _, out _);
		}

		public bool IsModuleGloballyRestrictedByLoadedLicense(string folderName, out LicenseRestriction restriction)
		{
			return IsModuleGloballyRestrictedByLoadedLicense(folderName, out restriction, out _);
		}

		public bool IsModuleGloballyRestrictedByLoadedLicense(string folderName, out LicenseRestriction restriction, out bool isLicenseLoaded)
		{
			LicenseKeyManager keyManager = Manager;
			if (keyManager != null)
			{
				isLicenseLoaded = true;
				return keyManager.IsModuleGloballyRestrictedByLicense(folderName, out restriction);
			}

			restriction = null;
			isLicenseLoaded = false;
			return false;
		}

		// Global settings.
		public bool IsGlobalSettingGloballyRestrictedByLoadedLicense(string globalSettingName)
		{
			return IsGlobalSettingGloballyRestrictedByLoadedLicense(globalSettingName, out _);
		}

		public bool IsGlobalSettingGloballyRestrictedByLoadedLicense(string globalSettingName, out LicenseRestriction restriction)
		{
			return IsGlobalSettingGloballyRestrictedByLoadedLicense(globalSettingName, out restriction, out _);
		}

		public bool IsGlobalSettingGloballyRestrictedByLoadedLicense(string globalSettingName, out LicenseRestriction restriction, out bool isLicenseLoaded)
		{
			// Same single read of Manager and same fallback as the other full overloads.
			LicenseKeyManager keyManager = Manager;
			if (keyManager != null)
			{
				isLicenseLoaded = true;
				return keyManager.IsGlobalSettingGloballyRestrictedByLicense(globalSettingName, out restriction);
			}

			restriction = null;
			isLicenseLoaded = false;
			return false;
		}
	}
}
