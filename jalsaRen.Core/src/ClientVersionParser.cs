/*
 * Maps client version strings to ClientTypes values by a case-insensitive prefix match against a
 * static table, and resolves display names through shared resource strings.
 * GetClientTypeFriendlyName tries three sources in order. First, an exact match on the name of a
 * const field of ClientVersions, found by reflection and cached. Next, the resource for the parsed
 * ClientTypes name. Last, the raw input.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using jalsaRen.Core.Constants;
using jalsaRen.Core.Enums;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Resources;

namespace jalsaRen.Core
{
    public class ClientVersionParser
    {
        /// <summary>
        /// ParseToClientType returns the first entry, in enumeration order, whose value starts the
        /// input. An input that begins with more than one listed prefix resolves to whichever entry
        /// comes first.
        /// </summary>
        public static readonly Dictionary<ClientTypes, string> CLIENT_TYPES_PREFIXES = new Dictionary<ClientTypes, string>
        {
            {ClientTypes.OutlookClient, "olc"},
            {ClientTypes.WebAccess, "web access"},
            {ClientTypes.AdministrationApp, "AdministrationApp"},
            {ClientTypes.AdministrationWebApp, "AdministrationWebApp"},
            {ClientTypes.PHPClient, "php"},
            {ClientTypes.UnitTests, "unittests"},
            {ClientTypes.AndroidApp, "MobileAndroid"},
            {ClientTypes.iPhoneApp, "MobileiPhone"},
            {ClientTypes.IdentityServer, "identityserver"},
            {ClientTypes.PowerBI, "PowerBI"},
            {ClientTypes.QuickBooks, "QuickBooksConnector"},
            {ClientTypes.Office365OutlookAddin, "app.office.outlook"},
            {ClientTypes.ThreeCX, "CRM_Lookup_3CX"},
            {ClientTypes.Zapier, "ZapierConnector"},
            {ClientTypes.TimeClock, "TIMECLOCK"},
            {ClientTypes.WordPressContactForm7, "CF7EW"},
            {ClientTypes.SignUp, "registration-page-v2"},
        };

        private static string[] _knownClientVersions;
        private static string[] KnownClientVersions
        {
            get
            {
                // Filled lazily on first access, without locking. Concurrent first calls may each
                // build the array, but they produce the same contents.
                if (_knownClientVersions == null)
                {
                    // IsLiteral && !IsInitOnly keeps only const fields. Only their identifiers are
                    // stored, not their values, so the lookup matches a constant's name.
                    _knownClientVersions = typeof(ClientVersions).GetFields(System.Reflection.BindingFlags.Static
                                                                       | System.Reflection.BindingFlags.Public
                                                                       | System.Reflection.BindingFlags.FlattenHierarchy)
                                                                       .Where(x => x.IsLiteral && !x.IsInitOnly)
                                                                       .Select(x => x.Name).ToArray();
                }
                return _knownClientVersions;
            }
        }

        public static ClientTypes ParseToClientType(string clientVersion)
        {
            // An empty string is rejected with ArgumentNullException, the same as null.
            if (string.IsNullOrEmpty(clientVersion))
            {
                throw new ArgumentNullException("clientVersion", "VersionType must be specified");
            }

            foreach (KeyValuePair<ClientTypes, string> item in CLIENT_TYPES_PREFIXES)
            {
                // Only the start is compared. "OLC 5.0" and "olcSync" both map to OutlookClient,
                // because "olc" matches either case.
                if (clientVersion.StartsWith(item.Value, StringComparison.InvariantCultureIgnoreCase))
                {
                    return item.Key;
                }
            }

            return ClientTypes.Other;
        }

        public static string GetClientTypePrefixLowerCase(ClientTypes clientType)
        {
            string result = null;
            // For a type with no entry, such as Other, TryGetValue leaves result null, and null is
            // returned.
            CLIENT_TYPES_PREFIXES.TryGetValue(clientType, out result);
            return result;
        }
        
        public static string GetClientTypeFriendlyName(string clientVersion)
        {
            // string[] Contains uses default, case-sensitive equality, so only the exact constant
            // name qualifies.
            if (KnownClientVersions.Contains(clientVersion))
            {
                return StaticCachedResourceStringManager.GetSharedResourceString("ClientType" + clientVersion);
            }

            // Example: "php 7" is not a constant name, so it parses to PHPClient and the key
            // becomes "ClientTypePHPClient". Unmatched input produces "ClientTypeOther".
            string result = StaticCachedResourceStringManager.GetSharedResourceString("ClientType" + Enum.GetName(typeof(ClientTypes), ParseToClientType(clientVersion)));
            if (string.IsNullOrEmpty(result))
            {
                return clientVersion;
            }

            return result;
        }
    }
}
