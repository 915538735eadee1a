/*
 * Wraps the licence data from a web-service LicenseResponse and works out the licensing answers
 * the rest of the program needs: the expiry and grace-period state, licence slots per access
 * channel, bundles merged by code with used and free slots, the best edition per feature, and
 * whether a functionality, module or global setting is restricted. Both constructors build one
 * LicenseKeyManagerData held in a readonly field, and every member reads from it. Only the
 * feature-to-edition map is built once, on first use, and then cached. A user's bundle assignment
 * travels as a comma-separated code string, read by GetAssignedBundlesFromString and written,
 * sorted, by GetAssignedBundlesString. The nested Bundle types are data contracts returned to
 * callers, and Map converts their string-typed features to and from the service's enum-typed
 * features.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Threading;
using jalsaRen.Core.Data;
using jalsaRen.Core.jalsaRenWS;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Licence.Enumerations;
using jalsaRen.Core.Licence.Restrictions;

namespace jalsaRen.Core.Licence
{
    public class LicenseKeyManager
    {
        #region Constants

        /// <summary>
        /// Length of the grace period after ExpiresOn during which the system still works;
        /// NumberOfDaysToLockSystem counts down through it.
        /// </summary>
        public const int EXPIRE_TIME_DAYS = 10;
        /// <summary>
        /// How many of the first grace days count as silent in
        /// IsLicenceKeyInSilentExpireTimePeriod.
        /// </summary>
        public const int LICENCE_SILENT_DAYS = 3;
        /// <summary>
        /// Delimiter that GetAssignedBundlesString joins with; the parser uses a literal ',' that
        /// must stay equal to it.
        /// </summary>
        public const char BUNDLES_STRING_DELIMITER = ',';

        #endregion

        #region Private Data

        /// <summary>
        /// Holds every licence value; it is assigned only in the main constructor.
        /// </summary>
        private readonly LicenseKeyManagerData licenseData;

        #endregion

        #region Public Properties

        /// <summary>
        /// Null until GlobalFeaturesAndEditions is first read, and never reset after that.
        /// </summary>
        private IReadOnlyDictionary<Feature, Edition> globalFeaturesAndEditionsCache;
        private IReadOnlyDictionary<Feature, Edition> GlobalFeaturesAndEditions
        {
            get
            {
                if (this.globalFeaturesAndEditionsCache != null)
                {
                    return this.globalFeaturesAndEditionsCache;
                }
                else
                {
                    // Double-checked locking on the instance: the outer check skips the lock once
                    // the cache is set, and the inner check stops two threads that both missed the
                    // cache from building it twice.
                    lock (this)
                    {
                        if (this.globalFeaturesAndEditionsCache != null)
                        {
                            return this.globalFeaturesAndEditionsCache;
                        }
                        else
                        {
                            // GetOverallFeatures returns null when there are no bundles or
                            // features, so an empty dictionary is cached in its place; callers
                            // never get null and the empty case is not recomputed.
                            this.globalFeaturesAndEditionsCache = GetOverallFeatures()?.ToDictionary(fe => fe.Feature, fe => fe.Edition) ?? new Dictionary<Feature, Edition>(0);
                            return this.globalFeaturesAndEditionsCache;
                        }
                    } // Lock.
                } // Double-check.
            } // Getter
        } // GlobalFeaturesAndEditions'

        /// <summary>
        /// Reading Value is safe because the expire-period check requires HasValue and
        /// short-circuits first. Example: 10, 9 or 8 days left give 0, 1 or 2, all below 3, so
        /// silent; 7 days left gives 3, so not silent.
        /// </summary>
        public bool IsLicenceKeyInSilentExpireTimePeriod
            => this.IsLicenceKeyInExpireTimePeriod && (EXPIRE_TIME_DAYS - NumberOfDaysToLockSystem.Value) < LICENCE_SILENT_DAYS;

        /// <summary>
        /// True only while the countdown is between 1 and EXPIRE_TIME_DAYS inclusive.
        /// </summary>
        public Boolean IsLicenceKeyInExpireTimePeriod
            => NumberOfDaysToLockSystem.HasValue && 0 < NumberOfDaysToLockSystem.Value && NumberOfDaysToLockSystem.Value <= EXPIRE_TIME_DAYS;

        /// <summary>
        /// Once the grace end has passed, NumberOfDaysToLockSystem is null, the expire-period check
        /// fails, and this becomes true for any past ExpiresOn.
        /// </summary>
        public Boolean IsLicenseKeyExpiredAndSystemLocked
            => this.ExpirationDate.HasValue && this.ExpirationDate < DateTime.Today && !this.IsLicenceKeyInExpireTimePeriod;

        public Int32? NumberOfDaysToLockSystem
        {
            get
            {
                if (this.licenseData.Expiration == null)
                {
                    return null;
                }

                // Example with dates at midnight: ExpiresOn on day D gives an unlocking date of
                // D+10. On D the result is 10+1=11, which is outside the period; on D+1 it is 10;
                // on D+10 it is 1; from D+11 on it is null.
                DateTime unlockingDate = this.licenseData.Expiration.ExpiresOn.AddDays(LicenseKeyManager.EXPIRE_TIME_DAYS);

                // The +1 makes the last grace day count as 1 rather than 0, so the range check
                // above still treats that day as in the period.
                return unlockingDate < DateTime.Today
                    ? (Int32?)null
                    : GetDaysDifference(unlockingDate, DateTime.Now) + 1;
            }
        }

        /// <summary>
        /// Return amount of Outlook Plugin Licences(slots)
        /// </summary>
        public int OutlookAccessLicences
            => this.licenseData.LicenseBundles?.Where(b => b.ContainsOutlook).Sum(b => b.NumberOfLicenses) ?? 0;

        /// <summary>
        /// Date when license key expire
        /// </summary>
        public DateTime? ExpirationDate
            => this.licenseData.Expiration?.ExpiresOn;

        /// <summary>
        /// Taken from the same expiration record as ExpirationDate; null when there is no record.
        /// </summary>
        public ExpirationReason? ExpirationReason
            => this.licenseData.Expiration?.Reason;

        /// <summary>
        /// Return amount of Web users's slots
        /// </summary>
        public int WebAccessLicences
            => this.licenseData.LicenseBundles?.Where(b => b.ContainsWeb).Sum(b => b.NumberOfLicenses) ?? 0;

        /// <summary>
        /// Return amount of Mobile API Access Bundles's slots
        /// </summary>
        public int MobileAccessLicences
            => this.licenseData.LicenseBundles?.Where(b => b.ContainsMobile).Sum(b => b.NumberOfLicenses) ?? 0;

        /// <summary>
        /// Return True if Pohoda licensed
        /// </summary>
        public Boolean IsPohodaLicensed
            => this.licenseData.LicenseProducts.PohodaSync?.IsEnabled ?? false;

        /// <summary>
        /// Return True if QuickBooks licensed
        /// </summary>
        public Boolean IsQuickBooksLicensed
            => this.licenseData.LicenseProducts.QuickBooksSync?.IsEnabled ?? false;

        /// <summary>
        /// Licensed database capacity in megabytes.
        /// </summary>
        public Int32? DatabaseLicensedMegabytes
            => this.licenseData.LicenseProducts.DatabaseCapacity?.IsCapacityLimitationEnabled == true
                ? this.licenseData.LicenseProducts.DatabaseCapacity.TotalMegabytes
                : (Int32?)null;

        public String CustomerName
            => this.licenseData.CustomerName;

        public BusinessType BusinessType
            => this.licenseData.BusinessType;

        /// <summary>
        /// The constructor marks the source DateTime as UTC before storing it.
        /// </summary>
        public DateTimeOffset GeneratedDate
            => this.licenseData.GeneratedDate;

        /// <summary>
        /// Merges bundles that share a code into one entry whose Quantity is their sum. For
        /// example, two bundles coded A with 5 and 3 licences give one A with 8. Name and Features
        /// come from the first bundle seen with that code. A new array is built on every read.
        /// </summary>
        public LicenseKeyManager.AvailableBundle[] AvailableBundles
        {
            get
            {
                int bundlesCount = this.licenseData.LicenseBundles?.Length ?? 0;

                // Covers both a null and an empty bundle array.
                if (bundlesCount == 0)
                {
                    return new LicenseKeyManager.AvailableBundle[0];
                }

                Dictionary<String, AvailableBundle> budlesSpecifications
                    = new Dictionary<String, AvailableBundle>(capacity: bundlesCount);

                void AddBundle(AvailableBundle availableBundle)
                {
                    // Codes are matched here with the dictionary's default case-sensitive
                    // comparer.
                    if (budlesSpecifications.ContainsKey(availableBundle.Code))
                    {
                        AvailableBundle existingBundle = budlesSpecifications[availableBundle.Code];

                        if (existingBundle.ContainsOutlook != availableBundle.ContainsOutlook
                            || existingBundle.ContainsWeb != availableBundle.ContainsWeb
                            || existingBundle.ContainsMobile != availableBundle.ContainsMobile)
                        {
                            // Bundles that share a code must grant the same Outlook, Web and
                            // Mobile access, or the whole property read fails.
                            throw new System.InvalidOperationException(
                                $"There are two bundles '{availableBundle.Code}' with not matching their products specifications");
                        }
                        else
                        {
                            // The stored entry is the same object as existingBundle, so the sum is
                            // written into that entry in place.
                            budlesSpecifications[availableBundle.Code].Quantity =
                                existingBundle.Quantity + availableBundle.Quantity;
                        }
                    }
                    else
                    {
                        budlesSpecifications.Add(availableBundle.Code, availableBundle);
                    }
                }

                if (this.licenseData.LicenseBundles != null)
                {
                    foreach (FeaturesLicenseBundle bundle in this.licenseData.LicenseBundles)
                    {
                        AddBundle(
                            new AvailableBundle
                                {
                                    Code = bundle.Code,
                                    Name = Map(bundle.Name),
                                    Quantity = bundle.NumberOfLicenses,
                                    ContainsOutlook = bundle.ContainsOutlook,
                                    ContainsWeb = bundle.ContainsWeb,
                                    ContainsMobile = bundle.ContainsMobile,
                                    Features = Map(bundle.Features)
                                });
                    }
                }

                return budlesSpecifications.Values.ToArray();
            }
        }
        
        /// <summary>
        /// Null when the licence carries no invoices.
        /// </summary>
        public LicenseKeyInvoice[] UnpaidInvoices
            => this.licenseData.Invoices?.UnpaidInvoices;

        #endregion // Public Properties

        #region Methods

        /// <summary>
        /// Each string in usersAssignment is one user's comma-separated codes, and each available
        /// bundle it matches adds one used slot. Example: bundle A with quantity 2 and assignments
        /// "A,B" and "a" gives A two used slots and no free ones. The match ignores case, B is not
        /// available so it is ignored, and "A,A" in one string counts only once.
        /// </summary>
        public LicenseKeyManager.CapacityAvailableBundle[] GetAvailableBundlesWithCapacities(IEnumerable<String> usersAssignment)
        {
            if (usersAssignment == null)
            {
                throw new ArgumentNullException(nameof(usersAssignment));
            }

            // Read once into a local, because the property rebuilds the array on every access.
            LicenseKeyManager.AvailableBundle[] availableBundles = this.AvailableBundles;
            Dictionary<String, Int32> spent = new Dictionary<String, Int32>(capacity: availableBundles.Length);

            void increment(String code)
            {
                if (spent.ContainsKey(code))
                {
                    spent[code]++;
                }
                else
                {
                    spent.Add(code, 1);
                }
            }

            foreach (String structure in usersAssignment)
            {
                foreach (String code in GetAssignedBundleCodesFromString(structure, availableBundles))
                {
                    increment(code);
                }
            }

            // The result keeps the order of availableBundles and has one entry per bundle,
            // including unused ones with zero slots used.
            LicenseKeyManager.CapacityAvailableBundle[] result = new CapacityAvailableBundle[availableBundles.Length];

            for (int i = 0; i < availableBundles.Length; i++)
            {
                result[i] = new CapacityAvailableBundle
                                {
                                    Code = availableBundles[i].Code,
                                    ContainsMobile = availableBundles[i].ContainsMobile,
                                    ContainsOutlook = availableBundles[i].ContainsOutlook,
                                    ContainsWeb = availableBundles[i].ContainsWeb,
                                    Features = availableBundles[i].Features,
                                    Name = availableBundles[i].Name,
                                    Quantity = availableBundles[i].Quantity,
                                    UsedSlotsCount = spent.ContainsKey(availableBundles[i].Code)
                                        ? spent[availableBundles[i].Code]
                                        : 0
                                };
            }

            return result;
        }

        /// <summary>
        /// SpecifyKind only marks generatedDateUtc as UTC; it does not shift its value.
        /// </summary>
        public LicenseKeyManager(
            LicenseKeyProductsV2 licenseProducts,
            FeaturesLicenseBundle[] licenseBundles,
            String customerName,
            BusinessType businessType,
            DateTime generatedDateUtc,
            LicenseExpiration expiration,
            LicenseKeyInvoices invoices)
        {
            this.licenseData
                = new LicenseKeyManagerData(
                    licenseProducts,
                    licenseBundles,
                    businessType,
                    expiration,
                    invoices,
                    generatedDate: DateTime.SpecifyKind(value: generatedDateUtc, kind: DateTimeKind.Utc),
                    customerName: customerName);
        }

        /// <summary>
        /// Passes the fields of the service response to the main constructor.
        /// </summary>
        public LicenseKeyManager(LicenseResponse licenseResponse)
            : this(
                licenseResponse.Products,
                licenseResponse.Bundles,
                licenseResponse.CustomerName,
                licenseResponse.BusinessType,
                licenseResponse.GeneratedDateUtc,
                licenseResponse.Expiration,
                licenseResponse.Invoices)
        {
            if (licenseResponse == null)
            {
                throw new ArgumentNullException(nameof(licenseResponse));
            }

            // The data is already stored by this point. Only a response whose ReturnCode is rcSuccess
            // is accepted.
            if (licenseResponse.ReturnCode != enReturnCode.rcSuccess)
            {
                throw new ArgumentException("The response is not generated by a successful request (return code dennotes it).");
            }
        }

        /// <summary>
        /// Gets the features from the current configuration.
        /// </summary>
        /// <returns>Uniquely specified features from bundles or null if there are no bundles.</returns>
        public FeatureWithEdition[] GetOverallFeatures()
        {
            // Gives null when IsEmpty reports no bundles; GlobalFeaturesAndEditions turns that
            // into an empty map.
            if (this.licenseData.LicenseBundles.IsEmpty())
            {
                return null;
            }

            // Bundles with null Features are dropped before their features are flattened into one
            // sequence.
            return GetOverallFeatures(
                sourceFeaturesMix: this.licenseData.LicenseBundles.Where(bundle => bundle.Features != null)
                    .SelectMany(bundle => bundle.Features));
        }

        /// <summary>
        /// Turns string-typed bundle features back into service enums through Map, which throws if
        /// a name is not a member of Feature or Edition. A null bundle sequence passes on as null.
        /// </summary>
        public static FeatureWithEdition[] GetOverallFeatures(IEnumerable<LicenseKeyManager.Bundle> budles)
        {
            return GetOverallFeatures(
                budles?.Where(bundle => bundle.Features != null).SelectMany(bundle => Map(bundle.Features)));
        }

        /// <summary>
        /// Keeps, for each feature, the highest edition found, as judged by IsHigherEditionThan.
        /// Example: feature X arriving first with E1 and then with a higher E2 ends up as X with
        /// E2. Returns null for empty input.
        /// </summary>
        public static FeatureWithEdition[] GetOverallFeatures(
            IEnumerable<FeatureWithEdition> sourceFeaturesMix)
        {
            if (sourceFeaturesMix.IsEmpty())
            {
                return null;
            }

            Dictionary<Feature, Edition> featuresAndEditionsMap = new Dictionary<Feature, Edition>(
                    // Since the function GetValues is heavyweight, we set this capacity to avoid reallocations.
                    capacity: Enum.GetValues(typeof(Feature)).Length);

            foreach (FeatureWithEdition fe in sourceFeaturesMix)
            {
                Edition edition;

                if (featuresAndEditionsMap.TryGetValue(fe.Feature, out edition))
                {
                    if (fe.Edition.IsHigherEditionThan(edition))
                    {
                        featuresAndEditionsMap[fe.Feature] = fe.Edition;
                    }
                }
                else
                {
                    featuresAndEditionsMap.Add(fe.Feature, fe.Edition);
                }
            }

            if (featuresAndEditionsMap.Count == 0)
            {
                return null;
            }

            return featuresAndEditionsMap.Select(kv => new FeatureWithEdition {Feature = kv.Key, Edition = kv.Value })
                .ToArray<FeatureWithEdition>();
        }

        /// <summary>
        /// Each flag is true when at least one bundle grants that channel. An empty sequence leaves
        /// all three false, and a null one throws.
        /// </summary>
        public static void GetOverallAccesses(
            IEnumerable<Bundle> budles,
            out bool outlookAccess,
            out bool webAccess,
            out bool mobileAccess)
        {
            if (budles == null)
            {
                throw new ArgumentNullException(nameof(budles));
            }

            outlookAccess = false;
            webAccess = false;
            mobileAccess = false;

            foreach (Bundle bundle in budles)
            {
                if (!outlookAccess && bundle.ContainsOutlook)
                {
                    outlookAccess = true;
                }

                if (!webAccess && bundle.ContainsWeb)
                {
                    webAccess = true;
                }

                if (!mobileAccess && bundle.ContainsMobile)
                {
                    mobileAccess = true;
                }
            }
        }

        /// <summary>
        /// Convenience overload that discards the restriction details.
        /// </summary>
        public Boolean IsFunctionalityGloballyRestrictedByLicense(Functionality functionality)
        {
            LicenseRestriction restriction;
            return this.IsFunctionalityGloballyRestrictedByLicense(functionality, out restriction);
        }

        /// <summary>
        /// Uses the cached global feature map, so the first check of any kind builds it.
        /// </summary>
        public Boolean IsFunctionalityGloballyRestrictedByLicense(Functionality functionality, out LicenseRestriction restriction)
        {
            return LicenseRestrictions.IsFunctionalityRestrictedByLicense(this.GlobalFeaturesAndEditions, functionality, out restriction);
        }

        public Boolean IsModuleGloballyRestrictedByLicense(String folderName)
        {
            LicenseRestriction restriction;
            return this.IsModuleGloballyRestrictedByLicense(folderName, out restriction);
        }

        /// <summary>
        /// A null or empty folder name is rejected before the lookup.
        /// </summary>
        public Boolean IsModuleGloballyRestrictedByLicense(String folderName, out LicenseRestriction restriction)
        {
            if (String.IsNullOrEmpty(folderName))
            {
                throw new ArgumentException("'" + nameof(folderName) + "' cannot be null or empty.", nameof(folderName));
            }

            return LicenseRestrictions.IsModuleRestrictedByLicense(this.GlobalFeaturesAndEditions, folderName, out restriction);
        }

        public Boolean IsGlobalSettingGloballyRestrictedByLicense(String name)
        {
            LicenseRestriction restriction;
            return this.IsGlobalSettingGloballyRestrictedByLicense(name, out restriction);
        }

        /// <summary>
        /// A null or empty setting name is rejected before the lookup.
        /// </summary>
        public Boolean IsGlobalSettingGloballyRestrictedByLicense(String name, out LicenseRestriction restriction)
        {
            if (String.IsNullOrEmpty(name))
            {
                throw new ArgumentException("'" + nameof(name) + "' cannot be null or empty.", nameof(name));
            }

            return LicenseRestrictions.IsGlobalSettingRestrictedByLicense(this.GlobalFeaturesAndEditions, name, out restriction);
        }

        /// <summary>
        /// Drops empty entries, so "A,,B," gives A and B. Whitespace is not trimmed, so "A, B"
        /// gives " B", which matches no code.
        /// </summary>
        private static String[] GetAssignedBundlesFromString(String assignedBundles)
        {
            if (String.IsNullOrEmpty(assignedBundles))
            {
                return new String[0];
            }

            return assignedBundles.Split(','.ToString().ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
        }

        /// <summary>
        /// The codes come back spelled as in availableBundles, not as typed in the assignment
        /// string.
        /// </summary>
        public static IEnumerable<string> GetAssignedBundleCodesFromString(string assignedBundles,
            AvailableBundle[] availableBundles)
        {
            if (availableBundles.Length == 0)
            {
                return new string[0];
            }

            return GetAssignedBundlesFromString(assignedBundles, availableBundles).Select(b => b.Code);
        }

        /// <summary>
        /// Filters availableBundles by the parsed codes, ignoring case and unknown codes. The
        /// result follows the order of availableBundles, and each bundle appears at most once even
        /// if its code repeats in the string.
        /// </summary>
        public static Bundle[] GetAssignedBundlesFromString(String assignedBundles, AvailableBundle[] availableBundles)
        {
            if (availableBundles.Length == 0)
            {
                return new LicenseKeyManager.Bundle[0];
            }

            String[] codes = LicenseKeyManager.GetAssignedBundlesFromString(assignedBundles);
            Bundle[] result
                = availableBundles.Where(
                        bundle => codes.Contains(bundle.Code, StringComparer.InvariantCultureIgnoreCase))
                    .ToArray();
            return result;
        }

        /// <summary>
        /// Builds the stored form: codes sorted with the default string comparer and joined by the
        /// delimiter, so B and A give "A,B". Null or empty input gives null, any null or empty code
        /// throws, and duplicates are kept.
        /// </summary>
        public static String GetAssignedBundlesString(IEnumerable<String> bundleCodes)
        {
            if (bundleCodes == null || !bundleCodes.Any())
            {
                return null;
            }

            if (bundleCodes.Any(String.IsNullOrEmpty))
            {
                throw new ArgumentException(
                    "One or more bundle codes are empty or null.", nameof(bundleCodes));
            }

            return String.Join(BUNDLES_STRING_DELIMITER.ToString(), bundleCodes.OrderBy(code => code));
        }

        /// <summary>
        /// Compares calendar dates only, so the time of day is ignored. Example: the 12th at 00:00
        /// minus the 10th at 23:59 gives 2.
        /// </summary>
        private static Int32 GetDaysDifference(DateTime dt1, DateTime dt2)
        {
            TimeSpan daysDifference = (dt1.Date - dt2.Date);
            return (int)daysDifference.TotalDays;
        }

        /// <summary>
        /// Copies each language field into the Data type; a null input maps to null.
        /// </summary>
        private static Data.TranslatableString Map(jalsaRenWS.TranslatableString translatableString)
        {
            if (translatableString == null)
            {
                return null;
            }

            return new Data.TranslatableString
                       {
                           Cs = translatableString.Cs,
                           De = translatableString.De,
                           En = translatableString.En,
                           No = translatableString.No,
                           Ru = translatableString.Ru,
                           Sk = translatableString.Sk
                       };
        }

        /// <summary>
        /// Writes each enum value as its name through ToString; a null array maps to null.
        /// </summary>
        public static LicenseKeyManager.Bundle.FeatureWithEdition[] Map(jalsaRenWS.FeatureWithEdition[] features)
        {
            if (features == null)
            {
                return null;
            }

            LicenseKeyManager.Bundle.FeatureWithEdition[] result
                = new LicenseKeyManager.Bundle.FeatureWithEdition[features.Length];

            for (int i = 0; i < features.Length; i++)
            {
                result[i]
                    = new LicenseKeyManager.Bundle.FeatureWithEdition
                          {
                              Feature = features[i].Feature.ToString(),
                              Edition = features[i].Edition.ToString()
                          };
            }

            return result;
        }

        /// <summary>
        /// Reverses the mapping above. Enum.Parse throws ArgumentException for a name that is not a
        /// defined member, and the comparison is case-sensitive.
        /// </summary>
        public static jalsaRenWS.FeatureWithEdition[] Map(LicenseKeyManager.Bundle.FeatureWithEdition[] features)
        {
            if (features == null)
            {
                return null;
            }

            jalsaRenWS.FeatureWithEdition[] result = new jalsaRenWS.FeatureWithEdition[features.Length];

            for (int i = 0; i < features.Length; i++)
            {
                result[i]
                    = new FeatureWithEdition
                          {
                              Feature = (Feature)Enum.Parse(typeof(Feature), features[i].Feature),
                              Edition = (Edition)Enum.Parse(typeof(Edition), features[i].Edition)
                          };
            }

            return result;
        }

        #endregion Methods

        /// <summary>
        /// The KnownType attributes let the serializer accept AvailableBundle and
        /// CapacityAvailableBundle where a Bundle is declared. Apart from Features, the setters are
        /// internal, so only this assembly fills these values.
        /// </summary>
        [DataContract]
        [System.Runtime.Serialization.KnownType(typeof(AvailableBundle))]
        [System.Runtime.Serialization.KnownType(typeof(CapacityAvailableBundle))]
        public class Bundle
        {
            [DataMember]
            public String Code { get; internal set; }

            [DataMember]
            public Data.TranslatableString Name { get; internal set; }

            [DataMember]
            public Boolean ContainsOutlook { get; internal set; }

            [DataMember]
            public Boolean ContainsWeb { get; internal set; }

            [DataMember]
            public Boolean ContainsMobile { get; internal set; }

            [DataMember]
            public FeatureWithEdition[] Features { get; set; }

            /// <summary>
            /// Holds features as names rather than enums; Map converts between the two forms.
            /// </summary>
            [DataContract]
            public class FeatureWithEdition
            {
                [DataMember]
                public String Feature { get; set; }

                [DataMember]
                public String Edition { get; set; }
            }
        }

        [DataContract]
        public class AvailableBundle : Bundle
        {
            /// <summary>
            /// Sum of the licences of all bundles that share this code.
            /// </summary>
            [DataMember]
            public Int32 Quantity { get; internal set; }
        }

        [DataContract]
        public class CapacityAvailableBundle : AvailableBundle
        {
            /// <summary>
            /// Number of user assignments that include this bundle; it can exceed Quantity.
            /// </summary>
            [DataMember]
            public Int32 UsedSlotsCount { get; internal set; }

            [DataMember]
            public Int32 FreeSlotsCount
            {
                // Clamped at zero when a bundle is over-assigned: quantity 3 with 5 used gives 0,
                // not -2. The empty private setter lets the serializer treat this as a data
                // member; any incoming value is ignored and the count is always recomputed.
                get => Math.Max(val1: (this.Quantity - this.UsedSlotsCount), val2: 0);
                private set
                {
                }
            }
        }
    }
}
