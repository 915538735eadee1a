/*
 * Decides whether the user must have email tracking forced by matching the user's group values
 * against a semicolon-separated list taken from global settings.
 */
using jalsaRen.Core.Data;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;
using System;
using System.Linq;

namespace jalsaRen.Core.Helpers
{
    public class EmailsTrackingHelper
    {
        public static bool IsEmailTrackingForced(IUserLicenseLocalItemStore itemStore)
        {
            // If the loaded license restricts this setting, forcing is off and the settings are
            // not read.
            if (itemStore.UserLicenseHelper.IsGlobalSettingRestrictedByLoadedLicense("ForcedEmailTrackingGroups"))
                return false;

            var forcedEmailTrackingGroups = new GlobalSettingsManager(itemStore).ForcedEmailTrackingGroups?.Split(';');
            if (forcedEmailTrackingGroups.IsEmpty())
                return false;

            // Matching is exact and case-sensitive; for example, "Sales;Support" forces tracking
            // for a user whose group value is Support.
            return PermissionsManager.Create(itemStore).UserGroups.Any(x => forcedEmailTrackingGroups.Contains(x.Value));
        }
    }
}
