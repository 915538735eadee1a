/*
 * Counts licence usage for a set of user records: how many users have Outlook, web and mobile
 * access, and how many users have each licensing bundle assigned. The bundle tally is built once
 * in the constructor from each user's Server_LicensingBundles string, resolved against the licence
 * key manager's available bundles. The access counts are recomputed over the whole user array on
 * every property read.
 */
using System;
using System.Collections.Generic;
using jalsaRen.Core.Data;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Licence;

namespace jalsaRen.Core.Administration.AdministrationPage.Licences
{
    public class UserActiveLicences
    {
        private readonly OutlookItem[] users;
        private readonly IDictionary<string, int> usedBundles;
        /// <summary>
        /// User names skipped by the access counts; the comparison is case-insensitive, so Admin
        /// and ADMIN are skipped too.
        /// </summary>
        private readonly string[] outlookAccessIgnoredUsers = new string[] { "admin" };
        private readonly string[] webAccessIgnoredUsers = new string[] { "admin" };
        private readonly string[] mobileAccessIgnoredUsers = new string[] { "admin" };

        /// <summary>
        /// Includes the ignored admin user, unlike the access counts.
        /// </summary>
        public int NumberOfAllActiveUsers => users.Length;

        public int NumberOfCustomerActiveOutlookAccessLicence
        {
            get
            {
                var number = 0;
                foreach (OutlookItem user in users)
                {
                    string username = (string)user["UserName"];
                    if (Array.Exists(outlookAccessIgnoredUsers, x => string.Compare(x, username, true) == 0))
                        continue;

                    // The unboxing cast requires each counted user to hold a boolean in
                    // Server_OutlookAccess; the web and mobile counts below rely on the same rule
                    // for their fields.
                    var hasOutlookAccess = (bool)user["Server_OutlookAccess"];
                    if (hasOutlookAccess)
                        number++;
                }

                return number;
            }
        }

        public int NumberOfCustomerActiveWebAccessLicence
        {
            get
            {
                var number = 0;
                foreach (OutlookItem user in users)
                {
                    string username = (string)user["UserName"];
                    if (Array.Exists(webAccessIgnoredUsers, x => string.Compare(x, username, true) == 0))
                        continue;

                    var hasWebAccess = (bool)user["Server_WebAccess"];
                    if (hasWebAccess)
                        number++;
                }

                return number;
            }
        }

        public int NumberOfCustomerActiveMobileAccessLicence
        {
            get
            {
                var number = 0;
                foreach (OutlookItem user in users)
                {
                    string username = (string) user["UserName"];
                    if (Array.Exists(mobileAccessIgnoredUsers, x => string.Compare(x, username, true) == 0))
                        continue;

                    var hasMobileAccess = (bool) user["Server_MobileAccess"];
                    if (hasMobileAccess)
                        number++;
                }

                return number;
            }
        }

        public UserActiveLicences(OutlookItem[] users, LicenseKeyManager licenceKeyManager)
        {
            if (licenceKeyManager == null)
            {
                throw new ArgumentNullException(nameof(licenceKeyManager));
            }

            this.users = users ?? throw new ArgumentNullException(nameof(users));

            // Tallies users per bundle code; e.g. one user with bundles X and Y and another with X
            // give X = 2 and Y = 1. Unlike the access counts, admin users are included.
            usedBundles = new Dictionary<string, int>();
            foreach (OutlookItem ui in users)
            {
                var userBundles = LicenseKeyManager.GetAssignedBundleCodesFromString(ui.GetString("Server_LicensingBundles"), licenceKeyManager.AvailableBundles);
                foreach (var bundle in userBundles)
                {
                    if (usedBundles.ContainsKey(bundle))
                    {
                        usedBundles[bundle] = usedBundles[bundle] + 1;
                    }
                    else
                    {
                        usedBundles.Add(bundle, 1);
                    }
                }
            }
        }

        /// <summary>
        /// Returns 0 for a bundle no user has; the lookup uses the dictionary's default
        /// case-sensitive string comparison.
        /// </summary>
        public int GetNumberOfUsedBundle(string bundleCode)
        {
            if (usedBundles.ContainsKey(bundleCode))
            {
                return usedBundles[bundleCode];
            }
            return 0;
        }
    }
}
