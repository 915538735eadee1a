/*
 * Keeps the client's process-wide settings in one static class. Most members are thin properties
 * that read and write named values through RegistrySettings on every access, and the *LastUpdate
 * timestamps live in Cache instead. The static constructor runs once per app domain and fixes the
 * culture, version, title, web address and server mode from the stored values, so later changes to
 * those stored values reach the get-only results only in a new app domain. Four flags and the
 * connection string are memoised in nullable fields, and the getters trust those fields only
 * inside the add-in app domain; ResetStaticCache clears them. Folder paths hang off a per-user
 * data folder that CreateApplicationDataFolders builds and migrates, and several mail, contact,
 * task and calendar options are further limited by the loaded licence through
 * UserLicenseLocalHelper.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using jalsaRen.Core.Enums;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Licence;
using jalsaRen.Core.Licence.Enumerations;
using jalsaRen.Core.Licence.Restrictions;
using jalsaRen.Core.jalsaRenWS;
using log4net;

namespace jalsaRen.Core
{
    public static class ApplicationSettings
    {
        /// <summary>
        /// Passed as the default value to the registry read in
        /// MaximumSupportedSelectedOutlookItemsCount; being private, other code sees this number
        /// only through that property.
        /// </summary>
        private const int MAXIMUM_SUPPORTED_SELECTED_OUTLOOK_ITEMS_COUNT = 100;

        public const string AGENT_APPLICATION_FILENAME = "jalsaRenAgent.exe";
        public const string AGENT_APPLICATION_ASSEMBLYNAME = "jalsaRenAgent";
        public const string OUTLOOK_ADDIN_INTERNAL_NAME = "jalsaRenAddin.Connect";
        public const string REGISTRY_KEY_SETTINGS = @"Software\Memos\jalsaRen Outlook Client\jalsaRenSettings";
        public const string SHOW_COMMERCIAL_OFFER_BUTTON_REGISTRY_KEY = "ShowCommercialOfferButton";
        public const string COMPANY_NAME = "Example Vendor s.r.o.";
        public const string LOCAL_SERVER_NAME = "localhost";
        public const string ADMIN_USERNAME = "admin";

        public static readonly Guid ADMIN_GUID = new Guid("38f18212-0540-4100-a0eb-5df51d30330f");
        public static readonly Guid UNBOUND_ITEM_GUID = new Guid("3153c6bc-7fb6-4257-8fa6-07956eb74d44");
        public const int MAX_LISTENER_CREATION_ATTEMPTS = 3;
        public const string JALSAREN_PROTOCOL_PREFIX = "jalsaren://";
        public const int DEFAULT_RECENT_ITEMS_COUNT = 5;
        public const int DEFAULT_MY_ATTENDANCE_DAYS = 7;
        public const string JALSAREN_PREMIUM_EDITION_NAME = "Premium";
        public const string DEFAULT_SQL_INSTANCE_NAME = "EWAYSQL";
        public const string DATABASE_PASSWORD = "<DATABASE_PASSWORD>";
        public const string DATABASE_USER = "sa";

        public const string KNOWLEDGE_BASE_URL = "https://kb.vendor.example/";
        public const int RESPONSE_TIMEOUT = 100000; // 100 sec, 1 min 40 sec
        public const string DEFAULT_LANGUAGE_CODE = "en";

        public const string APPLICATION_TITLE = "jalsaRen-CRM";

        public const string OUTLOOK_CLIENT_ID = "olc";
        public const string ADMIN_APP_CLIENT_ID = "AdministrationApp";
        public const string LICENSE_FILE_NAME = "license.jalsaren";

        /// <summary>
        /// Stored as a DWORD under SuppressComponentsPreInitializationAfterStart and cast back, so
        /// the numbers 0, 1 and 2 must stay fixed; a stored number outside them still casts to a
        /// ComponentType that has no named member.
        /// </summary>
        public enum ComponentType
        {
            None = 0,
            WPF = 1,
            All = 2,
        }

        /// <summary>
        /// The static constructor fixes these values. _basePath is the program's folder and is used
        /// as the InstallPath fallback, _defaultCulture is the two-letter default for Culture,
        /// _applicationVersion is the two-part version in ApplicationName, and _versionTitle is the
        /// edition text. LoopbackAddress fills _localhostIpAddress lazily.
        /// </summary>
        private static string _basePath;
        private static string _localhostIpAddress;
        private static string _defaultCulture;
        private static string _applicationVersion;
        private static string _versionTitle;

        public static string ApplicationTitle { get; private set; }
        public static string ApplicationUrl { get; }

        /// <summary>
        /// Lazily filled caches for the path properties further down. Once set they are never
        /// reset, not even by ResetStaticCache, so later reads in the same app domain keep the
        /// first computed path.
        /// </summary>
        private static string installPath;
        private static string uploadPath;
        private static string cefCachePath;
        private static string documentsPath;
        private static string exportsPath;
        private static string offlineDataPath;
        private static string emailPath;
        private static string updatesPath;
        private static string registryPath;
        /// <summary>
        /// A public, non-readonly field. Static field initialisers run in textual order before the
        /// static constructor body, and ApplicationDataPath only reads the environment, so the
        /// value is ready there. CreateApplicationDataFolders creates this folder together with the
        /// others.
        /// </summary>
        public static string LicenseFolderPath = Path.Combine(ApplicationDataPath, "License");

        static ApplicationSettings()
        {
            // A visual style chosen for the next start waits in
            // ApplicationVisualStyleAfterRestart. Here it is copied into ApplicationVisualStyle
            // and the pending value is removed, so the switch happens once, at the first use of
            // this class in an app domain. This is the only caller of ApplicationVisualStyle's
            // private setter.
            var visualStyle = ApplicationVisualStyleAfterRestart;
            if (visualStyle != null)
            {
                ApplicationVisualStyle = visualStyle.Value;
                ApplicationVisualStyleAfterRestart = null;
            }

            Version appVersion = typeof(ApplicationSettings).Assembly.GetName().Version;
            // This must come before Culture is read below, because the Culture getter passes
            // _defaultCulture as its default. When no culture is stored, the thread culture
            // decides; for example nb-NO gives "no".
            _defaultCulture = GetDefaultCulture();
            AssemblyVersion = appVersion.ToString();
            _applicationVersion = appVersion.ToString(2);
            // Culture can hold a full name such as "de-DE". It is reduced to a supported
            // two-letter code, which is "de" when that language is installed and "en" otherwise.
            // CreateSpecificCulture then expands it again, so "de" yields de-DE. An unknown stored
            // name makes CultureInfo throw here, and that fails the whole type initialisation.
            CurrentCultureString = GetTwoLetterCultureString(Culture);
            CurrentUICulture = CultureInfo.CreateSpecificCulture(CurrentCultureString);
            // The program's own folder (under Mono the process's main module is the runtime itself).
            _basePath = Path.GetDirectoryName(Assembly.GetEntryAssembly()?.Location ?? Process.GetCurrentProcess().MainModule.FileName);

            // This depends on CurrentUICulture, so it must follow the line above. ServerMode and
            // the title are also first set here, and ServerMode is never set again; a later
            // registry change has no effect until a new app domain loads this class.
            ApplicationUrl = GetApplicationUrl(CurrentUICulture);
            ServerMode = RegistrySettings.GetDWordUserSetting("ServerMode", 0, REGISTRY_KEY_SETTINGS) == 1;
            SetApplicationTitle();
        }

        /// <summary>
        /// Builds the edition text from BusinessType and then the localised title. A Trial business
        /// type yields "Premium Trial", and any other gives the enum member name, such as "Basic".
        /// It runs from the static constructor and from the BusinessType setter. A later
        /// SetCurrentUICulture does not rebuild the title.
        /// </summary>
        private static void SetApplicationTitle()
        {
            if (BusinessType == BusinessType.Trial)
            {
                _versionTitle = JALSAREN_PREMIUM_EDITION_NAME + " " + BusinessType;
            }
            else
            {
                _versionTitle = BusinessType.ToString();
            }

            ApplicationTitle = GetApplicationTitle(CurrentUICulture, _versionTitle);
        }

        /// <summary>
        /// Parameters left null fall back to the stored user name and database id. The result for
        /// user "jan" and id "abc1" is "jalsaren_jan_abc1". An empty value after the fallback
        /// throws rather than produce a name like "jalsaren__abc1".
        /// </summary>
        public static string GetDatabaseName(string userName = null, string databaseUniqueId = null)
        {
            // Only null triggers the fallback; an explicit empty string is kept and then rejected
            // below. The stored user name comes back trimmed, so " jan " in the registry still
            // gives jalsaren_jan_abc1.
            if (userName == null)
            {
                userName = UserName;
            }

            if (databaseUniqueId == null)
            {
                databaseUniqueId = UniqueId;
            }

            if (string.IsNullOrEmpty(userName) || string.IsNullOrEmpty(databaseUniqueId))
            {
                throw new InvalidOperationException("UserName or UniqueId not defined");
            }

            return "jalsaren_" + userName + "_" + databaseUniqueId;
        }

        /// <summary>
        /// Accepts a culture name such as "cs-CZ" or "cs". The CultureInfo constructor throws for a
        /// null or unknown name, and that exception reaches the caller unchanged.
        /// </summary>
        public static string GetTwoLetterCultureString(string culture)
        {
            var cultureInfo = new CultureInfo(culture);
            return GetSupportedTwoLetterCultureString(cultureInfo);
        }

        /// <summary>
        /// Maps any culture to one of the languages the application offers. Norwegian Bokmål "nb"
        /// is rewritten to "no" before the installed check, so "no" is returned without asking
        /// Languages. Other codes are kept only when Languages reports them installed; anything
        /// else, for example "ja" when it is not reported, falls back to "en".
        /// </summary>
        public static string GetSupportedTwoLetterCultureString(CultureInfo culture)
        {
            if (culture.TwoLetterISOLanguageName == "nb")
            {
                return "no";
            }

            if (Languages.IsLanguageInstalled(culture.TwoLetterISOLanguageName))
            {
                return culture.TwoLetterISOLanguageName;
            }

            return DEFAULT_LANGUAGE_CODE;
        }

        /// <summary>
        /// Uses the thread's formatting culture, not its UI culture, so the regional settings
        /// decide the default language.
        /// </summary>
        private static string GetDefaultCulture()
        {
            return GetSupportedTwoLetterCultureString(Thread.CurrentThread.CurrentCulture);
        }

        /// <summary>
        /// Only Czech gets the title with the registered mark. The edition is appended after a
        /// space, for example "jalsaRen-CRM Premium Trial".
        /// </summary>
        private static string GetApplicationTitle(CultureInfo cultureInfo, string versionTitle)
        {
            string result;
            if (GetSupportedTwoLetterCultureString(cultureInfo) == "cs")
            {
                result = "jalsaRen-CRM®";
            }
            else
            {
                result = APPLICATION_TITLE;
            }

            return result + " " + versionTitle;
        }

        /// <summary>
        /// Returns a bare host name with no scheme. Czech and Russian each get their own host, and
        /// every other language gets the default one. The code is normalised first, so an
        /// unsupported culture also lands on the default host.
        /// </summary>
        private static string GetApplicationUrl(CultureInfo cultureInfo)
        {
            switch (GetSupportedTwoLetterCultureString(cultureInfo))
            {
                case "cs":
                    return "www.vendor-cz.example";
                case "ru":
                    return "www.vendor-ru.example";
                default:
                    return "www.vendor.example";
            }
        }

        public static string TwoLetterLangCode => GetTwoLetterCultureString(Culture);

        /// <summary>
        /// Czech and Slovak share the Czech support page. All other languages, including those that
        /// fell back to "en", get the general resources page. A null culture means the current UI
        /// culture.
        /// </summary>
        public static string GetHelpUrl(CultureInfo culture = null)
        {
            culture = culture ?? CurrentUICulture;

            switch (GetSupportedTwoLetterCultureString(culture))
            {
                case "cs":
                case "sk":
                    return "https://www.vendor.example/cs/podpora/";
                default:
                    return "https://www.vendor.example/resources/";
            }
        }

        /// <summary>
        /// Uses the same language split as GetHelpUrl: "cs" and "sk" go to the Czech feedback site
        /// and every other code goes to the general one.
        /// </summary>
        public static string GetUserFeedbackUrl(CultureInfo culture = null)
        {
            var cultureLanguageCode = GetSupportedTwoLetterCultureString(culture ?? CurrentUICulture);

            if (cultureLanguageCode == "cs" || cultureLanguageCode == "sk")
            {
                return "https://ol.feedback.vendor-cz.example/";
            }

            return "https://ol.feedback.vendor.example/";
        }

        /// <summary>
        /// Builds KNOWLEDGE_BASE_URL, then a path, then a set_language query. Czech and Slovak
        /// default to the path "dokumentace" with cs, and everything else defaults to
        /// "documentation" with en. For a Slovak culture and no path, the base address is followed
        /// by dokumentace?set_language=cs. The path is appended exactly as given, with no escaping.
        /// </summary>
        public static string GetKnowledgeBaseUrl(string path = null, CultureInfo culture = null)
        {
            culture = culture ?? CurrentUICulture;

            string urlLang;
            string cultureLanguageCode = GetSupportedTwoLetterCultureString(culture);
            if (cultureLanguageCode == "sk" || cultureLanguageCode == "cs")
            {
                path = path ?? "dokumentace";
                urlLang = "cs";
            }
            else
            {
                path = path ?? "documentation";
                urlLang = "en";
            }

            return KNOWLEDGE_BASE_URL + path + "?set_language=" + urlLang;
        }

        /// <summary>
        /// Picks the administration section in the user's language. For Russian the path is null,
        /// and GetKnowledgeBaseUrl replaces it with "documentation" and pairs it with en, because
        /// ru is neither cs nor sk. A Russian user therefore lands on the English documentation
        /// root.
        /// </summary>
        public static string GetAdminKnowledgeBaseUrl()
        {
            string path;
            switch (GetSupportedTwoLetterCultureString(CurrentUICulture))
            {
                case "sk":
                case "cs":
                    path = "dokumentace/5-administracni-rozhrani";
                    break;
                case "ru":
                    path = null;
                    break;
                default:
                    path = "documentation/5-administration-application";
                    break;
            }

            return GetKnowledgeBaseUrl(path);
        }

        private static string GetLocalhostIpAddress()
        {
            try
            {
                var pingSender = new Ping();

                if (pingSender.Send(IPAddress.Loopback, 100).Status == IPStatus.Success)
                {
                    return IPAddress.Loopback.ToString();
                }

                if (pingSender.Send(IPAddress.IPv6Loopback, 100).Status == IPStatus.Success)
                {
                    return IPAddress.IPv6Loopback.ToString();
                }
            }
            catch (Exception ex)
            {
                Logger.LogError("Unable to get loopback ip address", ex);
            }

            return IPAddress.Loopback.ToString();
        }

        /// <summary>
        /// Joins the title and the two-part version, for example "jalsaRen-CRM Basic 2.4".
        /// FullVersion below uses the full Version string instead.
        /// </summary>
        public static string ApplicationName => ApplicationTitle + " " + _applicationVersion;

        /// <summary>
        /// Reading still returns any value already stored. The setter accepts only null: a non-null
        /// value throws before anything is written, and null is passed on to
        /// SavePasswordToRegistry. That public method writes whatever string it is given.
        /// </summary>
        public static string Password
        {
            get => RegistrySettings.GetStringUserSetting("Password", null, "Software\\Memos\\jalsaRen Outlook Client", false);
            set
            {
                if (value != null)
                {
                    throw new InvalidOperationException("We do not allow to store Password anymore");
                }

                SavePasswordToRegistry(value);
            }
        }

        public static string SignUpPassword
        {
            get => RegistrySettings.GetStringUserSetting("SignUpPassword", null, "Software\\Memos\\jalsaRen Outlook Client", true);
            set => RegistrySettings.SaveUserSetting("SignUpPassword", value, "Software\\Memos\\jalsaRen Outlook Client", true);
        }

        public static void SavePasswordToRegistry(string encryptedPassword)
        {
            RegistrySettings.SaveUserSetting("Password", encryptedPassword, "Software\\Memos\\jalsaRen Outlook Client", false);
        }

        public static string AccessToken
        {
            get => RegistrySettings.GetStringUserSetting("AccessToken", null, "Software\\Memos\\jalsaRen Outlook Client", true);
            set => RegistrySettings.SaveUserSetting("AccessToken", value, "Software\\Memos\\jalsaRen Outlook Client", true);
        }

        /// <summary>
        /// Stored as the GUID's string form, and assigning null passes null to SaveUserSetting. How
        /// the string is parsed on read is left to ToNullableGuid.
        /// </summary>
        public static Guid? SessionId
        {
            get => RegistrySettings.GetStringUserSetting("SID", null, "Software\\Memos\\jalsaRen Outlook Client", true).ToNullableGuid();
            set => RegistrySettings.SaveUserSetting("SID", value == null ? null : value.ToString(), "Software\\Memos\\jalsaRen Outlook Client", true);
        }

        /// <summary>
        /// Guid.Empty is rejected, but null passes the check, because a lifted comparison of null
        /// with Guid.Empty is false. Convert.ToString of the boxed null then writes an empty
        /// string.
        /// </summary>
        public static Guid? UserGuid
        {
            get => RegistrySettings.GetStringUserSetting("UserGuid", null, "Software\\Memos\\jalsaRen Outlook Client", false).ToNullableGuid();
            set
            {
                if (value == Guid.Empty)
                {
                    throw new InvalidOperationException(nameof(Guid) + "." + nameof(Guid.Empty) + " is not allowed for " + nameof(UserGuid));
                }

                RegistrySettings.SaveUserSetting("UserGuid", Convert.ToString(value), "Software\\Memos\\jalsaRen Outlook Client", false);
            }
        }

        /// <summary>
        /// Trimmed only on read. The setter stores the value as given, so surrounding spaces stay
        /// in the registry but never reach callers such as GetDatabaseName.
        /// </summary>
        public static string UserName
        {
            get => RegistrySettings.GetStringUserSetting("Username", null, "Software\\Memos\\jalsaRen Outlook Client", false)?.Trim();
            set => RegistrySettings.SaveUserSetting("Username", value, "Software\\Memos\\jalsaRen Outlook Client", false);
        }

        public static string UserNameChangeRequest
        {
            get => RegistrySettings.GetStringUserSetting("UserNameChangeRequest", null, "Software\\Memos\\jalsaRen Outlook Client", false)?.Trim();
            set => RegistrySettings.SaveUserSetting("UserNameChangeRequest", value, "Software\\Memos\\jalsaRen Outlook Client", false);
        }

        /// <summary>
        /// With ServerDomainName "CORP" and user "jan" this gives CORP\jan; with an empty domain it
        /// is just the user name.
        /// </summary>
        public static string UserNameWithDomain => (string.IsNullOrEmpty(ServerDomainName) ? UserName : (ServerDomainName + "\\" + UserName));

        public static string UniqueId
        {
            get => RegistrySettings.GetStringUserSetting("DatabaseUniqueId", null, "Software\\Memos\\jalsaRen Outlook Client", false);
            set => RegistrySettings.SaveUserSetting("DatabaseUniqueId", value, "Software\\Memos\\jalsaRen Outlook Client", false);
        }

        /// <summary>
        /// Uses the stored database id when it is non-empty and the machine name otherwise.
        /// </summary>
        public static string MessageIdDomainPart
        {
            get
            {
                var uniqueIdDomainTag = UniqueId;
                if (string.IsNullOrEmpty(uniqueIdDomainTag))
                {
                    return Environment.MachineName;
                }

                return uniqueIdDomainTag;
            }
        }

        /// <summary>
        /// Available jalsaRen Outlook client version
        /// </summary>
        public static string AvailableVersion
        {
            // Only SetAvailableVersion writes this, together with the URL and the checksum.
            // LatestUpdateFilePath and IsCurrentVersionUpToDate read it.
            get => RegistrySettings.GetStringUserSetting("AvailableVersion", null, "Software\\Memos\\jalsaRen Outlook Client", false);
            private set => RegistrySettings.SaveUserSetting("AvailableVersion", value, "Software\\Memos\\jalsaRen Outlook Client", false);
        }

        /// <summary>
        /// Available jalsaRen Outlook client installation URL
        /// </summary>
        public static string AvailableVersionUrl
        {
            get => RegistrySettings.GetStringUserSetting("AvailableVersionUrl", null, "Software\\Memos\\jalsaRen Outlook Client", false);
            private set => RegistrySettings.SaveUserSetting("AvailableVersionUrl", value, "Software\\Memos\\jalsaRen Outlook Client", false);
        }

        /// <summary>
        /// Checksum of available jalsaRen Outlook client installation
        /// </summary>
        public static string AvailableVersionChecksum
        {
            get => RegistrySettings.GetStringUserSetting("AvailableVersionChecksum", null, "Software\\Memos\\jalsaRen Outlook Client", false);
            private set => RegistrySettings.SaveUserSetting("AvailableVersionChecksum", value, "Software\\Memos\\jalsaRen Outlook Client", false);
        }

        /// <summary>
        /// Sets available version with url and checksum
        /// </summary>
        public static void SetAvailableVersion(string availableVersion, string availableVersionChecksum, string availableVersionUrl)
        {
            if (string.IsNullOrEmpty(availableVersion))
            {
                throw new ArgumentNullException(nameof(availableVersion));
            }

            if (string.IsNullOrEmpty(availableVersionChecksum))
            {
                throw new ArgumentNullException(nameof(availableVersionChecksum));
            }

            if (string.IsNullOrEmpty(availableVersionUrl))
            {
                throw new ArgumentNullException(nameof(availableVersionUrl));
            }

            AvailableVersion = availableVersion;
            AvailableVersionUrl = availableVersionUrl;
            AvailableVersionChecksum = availableVersionChecksum;
        }

        public static string WhatIsNewNotificationDisplayedForVersion
        {
            get => RegistrySettings.GetStringUserSetting("WhatIsNewNotificationDisplayedForVersion", null, "Software\\Memos\\jalsaRen Outlook Client", false);
            set => RegistrySettings.SaveUserSetting("WhatIsNewNotificationDisplayedForVersion", value, "Software\\Memos\\jalsaRen Outlook Client", false);
        }

        /// <summary>
        /// The getter names the registry key explicitly, while the setter calls the overload
        /// without a key. Many flag properties below share this split.
        /// </summary>
        public static int OutlookProcessId
        {
            get => RegistrySettings.GetDWordUserSetting("OutlookProcessId", 0, "Software\\Memos\\jalsaRen Outlook Client");
            set => RegistrySettings.SaveUserSetting("OutlookProcessId", value);
        }

        /// <summary>
        /// Stored as DateTime ticks in a string. Assigning null is ignored, so once written the
        /// value cannot be cleared through this property. The DateTime built on read has Kind
        /// Unspecified, whatever kind was written. A non-numeric stored string makes
        /// Convert.ToInt64 throw.
        /// </summary>
        public static DateTime? LastImportedEmailCreationTime
        {
            get
            {
                var ticks = RegistrySettings.GetStringUserSetting("LastImportedEmailCreationTime", null, "Software\\Memos\\jalsaRen Outlook Client", false);
                return string.IsNullOrEmpty(ticks) ? (DateTime?)null : new DateTime(Convert.ToInt64(ticks));
            }
            set
            {
                if (value != null)
                {
                    RegistrySettings.SaveUserSetting("LastImportedEmailCreationTime", value.Value.Ticks.ToString(), "Software\\Memos\\jalsaRen Outlook Client", false);
                }
            }
        }

        public static string UserProfileGuid
        {
            // InitializeDefaultRegistryValues fills this with a new GUID string when it is empty.
            get => RegistrySettings.GetStringUserSetting("UserProfileGuid", null, "Software\\Memos\\jalsaRen Outlook Client", false);
            set => RegistrySettings.SaveUserSetting("UserProfileGuid", value, "Software\\Memos\\jalsaRen Outlook Client", false);
        }

        public static string InternalVersion => OUTLOOK_CLIENT_ID.ToUpperInvariant() + Version;
        public static string AdminAppInternalVersion => $"{ADMIN_APP_CLIENT_ID} v{Assembly.GetExecutingAssembly().GetName().Version}";
        public static string AssemblyVersion { get; }

        /// <summary>
        /// A Version value in the registry overrides the assembly version from the static
        /// constructor. It is read with GetStringSetting rather than the user-setting call most
        /// properties here use.
        /// </summary>
        public static string Version => RegistrySettings.GetStringSetting("Version", AssemblyVersion, "Software\\Memos\\jalsaRen Outlook Client", false);

        public static string FullVersion => ApplicationTitle + " " + Version;

        /// <summary>
        /// Null is stored as "N/A", the same text as the read default, so a missing value and a
        /// cleared one look the same to callers.
        /// </summary>
        public static string CompanyName
        {
            get => RegistrySettings.GetStringUserSetting("CompanyName", "N/A", "Software\\Memos\\jalsaRen Outlook Client", false);
            set => RegistrySettings.SaveUserSetting("CompanyName", value ?? "N/A", "Software\\Memos\\jalsaRen Outlook Client", false);
        }

        public static string SupportMail
        {
            get => RegistrySettings.GetStringUserSetting("SupportMail", "support@vendor.example", "Software\\Memos\\jalsaRen Outlook Client", false);
            set => RegistrySettings.SaveUserSetting("SupportMail", value ?? string.Empty, "Software\\Memos\\jalsaRen Outlook Client", false);
        }

        /// <summary>
        /// Changing this only updates the registry. CurrentCultureString and CurrentUICulture were
        /// computed from it in the static constructor and stay as they are, while TwoLetterLangCode
        /// re-reads it on every access.
        /// </summary>
        public static string Culture
        {
            get => RegistrySettings.GetStringUserSetting("Culture", _defaultCulture, "Software\\Memos\\jalsaRen Outlook Client", false);
            set => RegistrySettings.SaveUserSetting("Culture", value, "Software\\Memos\\jalsaRen Outlook Client", false);
        }

        public static CultureInfo CurrentUICulture { get; private set; }
        public static string CurrentCultureString { get; }

        /// <summary>
        /// Kept as a decimal string. -1 is the default passed to the read, and Convert.ToInt64
        /// throws for a stored value that is not a number.
        /// </summary>
        public static long LastChangeId
        {
            get => Convert.ToInt64(RegistrySettings.GetStringUserSetting("LastChangeID", "-1", "Software\\Memos\\jalsaRen Outlook Client", false));
            set => RegistrySettings.SaveUserSetting("LastChangeID", value.ToString(), "Software\\Memos\\jalsaRen Outlook Client", false);
        }

        /// <summary>
        /// This and every *LastUpdate property down to QueuedJobsLastUpdate are kept in Cache
        /// rather than the registry. Each getter and setter pair uses the same key string, and the
        /// two must stay identical.
        /// </summary>
        public static long LastSynchronized
        {
            get => Cache.GetLastUpdateValue("LastSynchronized");
            set => Cache.SetLastUpdateValue("LastSynchronized", value);
        }

        public static long LastUpdate
        {
            get => Cache.GetLastUpdateValue("LastUpdate");
            set => Cache.SetLastUpdateValue("LastUpdate", value);
        }

        /// <summary>
        /// Stores the current UTC time as ticks; DateTime.Now.ToUniversalTime() yields the same
        /// instant as DateTime.UtcNow.
        /// </summary>
        public static void RefreshLastUpdate()
        {
            LastUpdate = DateTime.Now.ToUniversalTime().Ticks;
        }

        public static long LastDatabaseMaintenance
        {
            get => Cache.GetLastUpdateValue("LastDatabaseMaintenance");
            set => Cache.SetLastUpdateValue("LastDatabaseMaintenance", value);
        }

        public static long XsltTransformationsLastUpdate
        {
            get => Cache.GetLastUpdateValue("XsltTransformationsLastUpdate");
            set => Cache.SetLastUpdateValue("XsltTransformationsLastUpdate", value);
        }

        public static long FeaturesLastUpdate
        {
            get => Cache.GetLastUpdateValue("FeaturesLastUpdate");
            set => Cache.SetLastUpdateValue("FeaturesLastUpdate", value);
        }

        public static long GlobalSettingsLastUpdate
        {
            get => Cache.GetLastUpdateValue("GlobalSettingsLastUpdate");
            set => Cache.SetLastUpdateValue("GlobalSettingsLastUpdate", value);
        }

        public static long GroupsLastUpdate
        {
            get => Cache.GetLastUpdateValue("GroupsLastUpdate");
            set => Cache.SetLastUpdateValue("GroupsLastUpdate", value);
        }

        public static long UsersLastUpdate
        {
            get => Cache.GetLastUpdateValue("UsersLastUpdate");
            set => Cache.SetLastUpdateValue("UsersLastUpdate", value);
        }

        public static long ColumnPermissionsLastUpdate
        {
            get => Cache.GetLastUpdateValue("ColumnPermissionsLastUpdate");
            set => Cache.SetLastUpdateValue("ColumnPermissionsLastUpdate", value);
        }

        public static long ModulePermissionsLastUpdate
        {
            get => Cache.GetLastUpdateValue("ModulePermissionsLastUpdate");
            set => Cache.SetLastUpdateValue("ModulePermissionsLastUpdate", value);
        }

        public static long UserSettingsLastUpdate
        {
            get => Cache.GetLastUpdateValue("UserSettingsLastUpdate");
            set => Cache.SetLastUpdateValue("UserSettingsLastUpdate", value);
        }

        public static long UserGroupsLastUpdate
        {
            get => Cache.GetLastUpdateValue("UserGroupsLastUpdate");
            set => Cache.SetLastUpdateValue("UserGroupsLastUpdate", value);
        }

        public static long EnumerationsLastUpdate
        {
            get => Cache.GetLastUpdateValue("EnumerationsLastUpdate");
            set => Cache.SetLastUpdateValue("EnumerationsLastUpdate", value);
        }

        public static long ObjectTypesLastUpdate
        {
            get => Cache.GetLastUpdateValue("ObjectTypesLastUpdate");
            set => Cache.SetLastUpdateValue("ObjectTypesLastUpdate", value);
        }

        public static long AdditionalFieldsLastUpdate
        {
            get => Cache.GetLastUpdateValue("AdditionalFieldsLastUpdate");
            set => Cache.SetLastUpdateValue("AdditionalFieldsLastUpdate", value);
        }

        public static long ReportsLastUpdate
        {
            get => Cache.GetLastUpdateValue("ReportsLastUpdate");
            set => Cache.SetLastUpdateValue("ReportsLastUpdate", value);
        }

        public static long LayoutsLastUpdate
        {
            get => Cache.GetLastUpdateValue("LayoutsLastUpdate");
            set => Cache.SetLastUpdateValue("LayoutsLastUpdate", value);
        }

        public static long LayoutsModelsLastUpdate
        {
            get => Cache.GetLastUpdateValue("LayoutsModelsLastUpdate");
            set => Cache.SetLastUpdateValue("LayoutsModelsLastUpdate", value);
        }

        public static long TasksRemindersLastUpdate
        {
            get => Cache.GetLastUpdateValue("TasksRemindersLastUpdate");
            set => Cache.SetLastUpdateValue("TasksRemindersLastUpdate", value);
        }

        public static long QueuedJobsLastUpdate
        {
            get => Cache.GetLastUpdateValue("QueuedJobsLastUpdate");
            set => Cache.SetLastUpdateValue("QueuedJobsLastUpdate", value);
        }

        /// <summary>
        /// Stored as a tick string and read through ConvertTicksToDateTime. The private setter
        /// reads value.Value, which throws for null. SetLastErrorEncountered is the setter's only
        /// caller here and passes the local time.
        /// </summary>
        public static DateTime? LastErrorEncountered
        {
            get => ConvertTicksToDateTime(RegistrySettings.GetStringUserSetting("LastErrorEncountered", null, "Software\\Memos\\jalsaRen Outlook Client", false));
            private set => RegistrySettings.SaveUserSetting("LastErrorEncountered", value.Value.Ticks.ToString(), "Software\\Memos\\jalsaRen Outlook Client", false);
        }

        /// <summary>
        /// The default of 30 * 6 * 24 is 4320 hours, which is 180 days. The value is a plain hour
        /// count with no unit stored beside it.
        /// </summary>
        public static int UserFeedbackRequestPostponementFromLastErrorEncountered
        {
            get => RegistrySettings.GetDWordUserSetting("UserFeedbackRequestPostponementFromLastErrorEncountered", 30 * 6 * 24 /* 6 months in hours */, "Software\\Memos\\jalsaRen Outlook Client");
            set => RegistrySettings.SaveUserSetting("UserFeedbackRequestPostponementFromLastErrorEncountered", value);
        }

        /// <summary>
        /// Both the setter and the getter truncate to midnight, so only the calendar day counts.
        /// PostponeUserFeedbackRequestNextCheck is the only writer here; with its default of one
        /// day it stores tomorrow's midnight.
        /// </summary>
        public static DateTime? UserFeedbackRequestNextCheckDate
        {
            get => ConvertTicksToDateTime(RegistrySettings.GetStringUserSetting("UserFeedbackRequestNextCheckDate", null, "Software\\Memos\\jalsaRen Outlook Client", false))
                ?.Date;
            private set => RegistrySettings.SaveUserSetting("UserFeedbackRequestNextCheckDate", value.Value.Date.Ticks.ToString(), "Software\\Memos\\jalsaRen Outlook Client", false);
        }

        public static bool UserFeedbackRequestShow
        {
            get => RegistrySettings.GetDWordUserSetting("UserFeedbackRequestShow", 0, "Software\\Memos\\jalsaRen Outlook Client") == 1;
            set => RegistrySettings.SaveUserSetting("UserFeedbackRequestShow", Convert.ToInt32(value));
        }

        /// <summary>
        /// Read once and cached in installPath for the life of the app domain. A registry
        /// InstallPath wins over the program folder in _basePath. If the read returns null, the
        /// field stays null and the next access reads again.
        /// </summary>
        public static string InstallPath => installPath ?? (installPath = RegistrySettings.GetStringSetting("InstallPath", _basePath, "Software\\Memos\\jalsaRen Outlook Client", false));

        /// <summary>
        /// This and the other Inspector*ToolBar* properties keep toolbar placement under the
        /// Layouts subkey. They return int? from GetNullableDWordUserSetting and pass int? back to
        /// SaveUserSetting, so callers must handle null.
        /// </summary>
        public static int? InspectorToolBarLeft
        {
            get => RegistrySettings.GetNullableDWordUserSetting("InspectorToolBarLeft", @"Software\Memos\jalsaRen Outlook Client\Layouts");
            set => RegistrySettings.SaveUserSetting("InspectorToolBarLeft", value, @"Software\Memos\jalsaRen Outlook Client\Layouts");
        }

        public static int? InspectorToolBarTop
        {
            get => RegistrySettings.GetNullableDWordUserSetting("InspectorToolBarTop", @"Software\Memos\jalsaRen Outlook Client\Layouts");
            set => RegistrySettings.SaveUserSetting("InspectorToolBarTop", value, @"Software\Memos\jalsaRen Outlook Client\Layouts");
        }

        public static int? InspectorToolBarRowIndex
        {
            get => RegistrySettings.GetNullableDWordUserSetting("InspectorToolBarRowIndex", @"Software\Memos\jalsaRen Outlook Client\Layouts");
            set => RegistrySettings.SaveUserSetting("InspectorToolBarRowIndex", value, @"Software\Memos\jalsaRen Outlook Client\Layouts");
        }

        public static int? InspectorToolBarPosition
        {
            get => RegistrySettings.GetNullableDWordUserSetting("InspectorToolBarPosition", @"Software\Memos\jalsaRen Outlook Client\Layouts");
            set => RegistrySettings.SaveUserSetting("InspectorToolBarPosition", value, @"Software\Memos\jalsaRen Outlook Client\Layouts");
        }

        public static int? InspectorMailToolBarLeft
        {
            get => RegistrySettings.GetNullableDWordUserSetting("InspectorMailToolBarLeft", @"Software\Memos\jalsaRen Outlook Client\Layouts");
            set => RegistrySettings.SaveUserSetting("InspectorMailToolBarLeft", value, @"Software\Memos\jalsaRen Outlook Client\Layouts");
        }

        public static int? InspectorMailToolBarTop
        {
            get => RegistrySettings.GetNullableDWordUserSetting("InspectorMailToolBarTop", @"Software\Memos\jalsaRen Outlook Client\Layouts");
            set => RegistrySettings.SaveUserSetting("InspectorMailToolBarTop", value, @"Software\Memos\jalsaRen Outlook Client\Layouts");
        }

        public static int? InspectorMailToolBarRowIndex
        {
            get => RegistrySettings.GetNullableDWordUserSetting("InspectorMailToolBarRowIndex", @"Software\Memos\jalsaRen Outlook Client\Layouts");
            set => RegistrySettings.SaveUserSetting("InspectorMailToolBarRowIndex", value, @"Software\Memos\jalsaRen Outlook Client\Layouts");
        }

        public static int? InspectorMailToolBarPosition
        {
            get => RegistrySettings.GetNullableDWordUserSetting("InspectorMailToolBarPosition", @"Software\Memos\jalsaRen Outlook Client\Layouts");
            set => RegistrySettings.SaveUserSetting("InspectorMailToolBarPosition", value, @"Software\Memos\jalsaRen Outlook Client\Layouts");
        }

        public static int? InspectorCalendarToolBarLeft
        {
            get => RegistrySettings.GetNullableDWordUserSetting("InspectorCalendarToolBarLeft", @"Software\Memos\jalsaRen Outlook Client\Layouts");
            set => RegistrySettings.SaveUserSetting("InspectorCalendarToolBarLeft", value, @"Software\Memos\jalsaRen Outlook Client\Layouts");
        }

        public static int? InspectorCalendarToolBarTop
        {
            get => RegistrySettings.GetNullableDWordUserSetting("InspectorCalendarToolBarTop", @"Software\Memos\jalsaRen Outlook Client\Layouts");
            set => RegistrySettings.SaveUserSetting("InspectorCalendarToolBarTop", value, @"Software\Memos\jalsaRen Outlook Client\Layouts");
        }

        public static int? InspectorCalendarToolBarRowIndex
        {
            get => RegistrySettings.GetNullableDWordUserSetting("InspectorCalendarToolBarRowIndex", @"Software\Memos\jalsaRen Outlook Client\Layouts");
            set => RegistrySettings.SaveUserSetting("InspectorCalendarToolBarRowIndex", value, @"Software\Memos\jalsaRen Outlook Client\Layouts");
        }

        public static int? InspectorCalendarToolBarPosition
        {
            get => RegistrySettings.GetNullableDWordUserSetting("InspectorCalendarToolBarPosition", @"Software\Memos\jalsaRen Outlook Client\Layouts");
            set => RegistrySettings.SaveUserSetting("InspectorCalendarToolBarPosition", value, @"Software\Memos\jalsaRen Outlook Client\Layouts");
        }

        public static int? InspectorContactToolBarLeft
        {
            get => RegistrySettings.GetNullableDWordUserSetting("InspectorContactToolBarLeft", @"Software\Memos\jalsaRen Outlook Client\Layouts");
            set => RegistrySettings.SaveUserSetting("InspectorContactToolBarLeft", value, @"Software\Memos\jalsaRen Outlook Client\Layouts");
        }

        public static int? InspectorContactToolBarTop
        {
            get => RegistrySettings.GetNullableDWordUserSetting("InspectorContactToolBarTop", @"Software\Memos\jalsaRen Outlook Client\Layouts");
            set => RegistrySettings.SaveUserSetting("InspectorContactToolBarTop", value, @"Software\Memos\jalsaRen Outlook Client\Layouts");
        }

        public static int? InspectorContactToolBarRowIndex
        {
            get => RegistrySettings.GetNullableDWordUserSetting("InspectorContactToolBarRowIndex", @"Software\Memos\jalsaRen Outlook Client\Layouts");
            set => RegistrySettings.SaveUserSetting("InspectorContactToolBarRowIndex", value, @"Software\Memos\jalsaRen Outlook Client\Layouts");
        }

        public static int? InspectorContactToolBarPosition
        {
            get => RegistrySettings.GetNullableDWordUserSetting("InspectorContactToolBarPosition", @"Software\Memos\jalsaRen Outlook Client\Layouts");
            set => RegistrySettings.SaveUserSetting("InspectorContactToolBarPosition", value, @"Software\Memos\jalsaRen Outlook Client\Layouts");
        }

        public static int? InspectorTaskToolBarLeft
        {
            get => RegistrySettings.GetNullableDWordUserSetting("InspectorTaskToolBarLeft", @"Software\Memos\jalsaRen Outlook Client\Layouts");
            set => RegistrySettings.SaveUserSetting("InspectorTaskToolBarLeft", value, @"Software\Memos\jalsaRen Outlook Client\Layouts");
        }

        public static int? InspectorTaskToolBarTop
        {
            get => RegistrySettings.GetNullableDWordUserSetting("InspectorTaskToolBarTop", @"Software\Memos\jalsaRen Outlook Client\Layouts");
            set => RegistrySettings.SaveUserSetting("InspectorTaskToolBarTop", value, @"Software\Memos\jalsaRen Outlook Client\Layouts");
        }

        public static int? InspectorTaskToolBarRowIndex
        {
            get => RegistrySettings.GetNullableDWordUserSetting("InspectorTaskToolBarRowIndex", @"Software\Memos\jalsaRen Outlook Client\Layouts");
            set => RegistrySettings.SaveUserSetting("InspectorTaskToolBarRowIndex", value, @"Software\Memos\jalsaRen Outlook Client\Layouts");
        }

        public static int? InspectorTaskToolBarPosition
        {
            get => RegistrySettings.GetNullableDWordUserSetting("InspectorTaskToolBarPosition", @"Software\Memos\jalsaRen Outlook Client\Layouts");
            set => RegistrySettings.SaveUserSetting("InspectorTaskToolBarPosition", value, @"Software\Memos\jalsaRen Outlook Client\Layouts");
        }

        /// <summary>
        /// The stored number is cast straight to FolderViewType, so a number with no matching
        /// member still comes back as that number rather than failing; 0 is the default.
        /// </summary>
        public static FolderViewType UsersLastViewType
        {
            get => (FolderViewType)RegistrySettings.GetDWordUserSetting("UsersLastViewType", 0, @"Software\Memos\jalsaRen Outlook Client\Layouts");
            set => RegistrySettings.SaveUserSetting("UsersLastViewType", (int)value, @"Software\Memos\jalsaRen Outlook Client\Layouts");
        }

        public static FolderViewType ProjectsLastViewType
        {
            get => (FolderViewType)RegistrySettings.GetDWordUserSetting("ProjectsLastViewType", 0, @"Software\Memos\jalsaRen Outlook Client\Layouts");
            set => RegistrySettings.SaveUserSetting("ProjectsLastViewType", (int)value, @"Software\Memos\jalsaRen Outlook Client\Layouts");
        }

        /// <summary>
        /// Each folder path below is built under ApplicationDataPath on first access and then
        /// cached in its field; CreateApplicationDataFolders creates them on disk.
        /// </summary>
        public static string UploadPath => uploadPath ?? (uploadPath = Path.Combine(ApplicationDataPath, "Upload"));

        public static string OfflineData => offlineDataPath ?? (offlineDataPath = Path.Combine(ApplicationDataPath, "OfflineData"));

        public static string DocumentsFolderPath => documentsPath ?? (documentsPath = Path.Combine(ApplicationDataPath, "Documents"));

        public static string EmailsFolderPath => emailPath ?? (emailPath = Path.Combine(ApplicationDataPath, "Email"));

        public static string UpdatesFolderPath => updatesPath ?? (updatesPath = Path.Combine(ApplicationDataPath, "Updates"));

        public static string RegistryFolderPath => registryPath ?? (registryPath = Path.Combine(ApplicationDataPath, "Registry"));

        public static string CefCachePath => cefCachePath ?? (cefCachePath = Path.Combine(ApplicationDataPath, "CefCache"));

        public static string ExportsFolderPath => exportsPath ?? (exportsPath = Path.Combine(ApplicationDataPath, "Exports"));

        /// <summary>
        /// Null when no update has been announced. Otherwise, for example,
        /// Updates\jalsaRenCRM-2.4.0.0.zip under the data folder.
        /// </summary>
        public static string LatestUpdateFilePath
        {
            get
            {
                string availableVersion = AvailableVersion;
                if (string.IsNullOrEmpty(availableVersion))
                {
                    return null;
                }

                return Path.Combine(UpdatesFolderPath, "jalsaRenCRM-" + availableVersion + ".zip");
            }
        }

        private static string _databaseConnectionString;

        /// <summary>
        /// The cached string is used only when it is non-empty and Utility.IsInsideAddinAppDomain()
        /// is true. In any other domain, every read goes back to the registry and refreshes the
        /// field. The setter updates the field and the registry together, and ResetStaticCache
        /// clears the field.
        /// </summary>
        public static string DatabaseConnectionString
        {
            get
            {
                // Current DB connection sting is shared by application domains in Outlook
                if (!string.IsNullOrEmpty(_databaseConnectionString) && Utility.IsInsideAddinAppDomain())
                {
                    return _databaseConnectionString;
                }

                _databaseConnectionString = RegistrySettings.GetStringUserSetting("DatabaseConnectionString", null, "Software\\Memos\\jalsaRen Outlook Client", true);
                return _databaseConnectionString;
            }
            set
            {
                _databaseConnectionString = value;
                RegistrySettings.SaveUserSetting("DatabaseConnectionString", value, "Software\\Memos\\jalsaRen Outlook Client", true);
            }
        }

        /// <summary>
        /// Returns false as soon as any check fails, in this order: no connection string, a pending
        /// database recreation, a welcome screen still to show. Only after those does it return the
        /// stored DatabaseStructureCreated flag. Each check reads the registry unless its value is
        /// cached.
        /// </summary>
        public static bool IsDatabaseStructureReady
        {
            get
            {
                if (string.IsNullOrEmpty(DatabaseConnectionString))
                {
                    return false;
                }

                if (RecreateDatabase)
                {
                    return false;
                }

                if (ShowWelcomeScreenDialog)
                {
                    return false;
                }

                return DatabaseStructureCreated;
            }
        }

        /// <summary>
        /// Synchronized is evaluated first, and the structure checks run only when it is true.
        /// </summary>
        public static bool IsDatabaseReady => Synchronized && IsDatabaseStructureReady;

        /// <summary>
        /// Caches for Synchronized, ShowWelcomeScreenDialog, RecreateDatabase and
        /// DatabaseStructureCreated, where null means not read yet. The setters fill them in every
        /// app domain, but the getters trust them only inside the add-in app domain.
        /// </summary>
        private static bool? _synchronized;
        private static bool? _showWelcomeScreenDialog;
        private static bool? _recreateDatabase;

        private static bool? _databaseStructureCreated;

        /// <summary>
        /// Stored as DWORD 1 or 0; any other stored number reads as false.
        /// </summary>
        public static bool DatabaseStructureCreated
        {
            // Application settings are shared by application domains in Outlook
            get
            {
                if (_databaseStructureCreated != null && Utility.IsInsideAddinAppDomain())
                {
                    return _databaseStructureCreated.Value;
                }

                _databaseStructureCreated = RegistrySettings.GetDWordUserSetting("DatabaseStructureCreated", 0, "Software\\Memos\\jalsaRen Outlook Client") == 1;
                return _databaseStructureCreated.Value;
            }
            set
            {
                _databaseStructureCreated = value;
                RegistrySettings.SaveUserSetting("DatabaseStructureCreated", Convert.ToInt32(value));
            }
        }

        public static string LastBackup
        {
            get => RegistrySettings.GetStringUserSetting("LastBackup", string.Empty, "Software\\Memos\\jalsaRen Outlook Client", false);
            set => RegistrySettings.SaveUserSetting("LastBackup", value, "Software\\Memos\\jalsaRen Outlook Client", false);
        }

        /// <summary>
        /// Stored as a string with default "1" and cast to LogEntryType. A non-numeric string makes
        /// Convert.ToInt32 throw FormatException.
        /// </summary>
        public static LogEntryType DebugLevel => (LogEntryType)Convert.ToInt32(RegistrySettings.GetStringUserSetting("DebugLevel", "1", "Software\\Memos\\jalsaRen Outlook Client", false));

        public static DefaultCurrencyType DefaultCurrencyType
        {
            get => (DefaultCurrencyType)RegistrySettings.GetDWordUserSetting("DefaultCurrencyType", (int)DefaultCurrencyType.SetByWindows, REGISTRY_KEY_SETTINGS);
            set => RegistrySettings.SaveUserSetting("DefaultCurrencyType", (int)value, REGISTRY_KEY_SETTINGS);
        }

        public static string DefaultMailBox => RegistrySettings.GetStringUserSetting("DefaultMailbox", string.Empty, REGISTRY_KEY_SETTINGS, false);

        public static string DefaultMailBoxStore => RegistrySettings.GetStringUserSetting("DefaultMailboxStore", string.Empty, REGISTRY_KEY_SETTINGS, false);

        /// <summary>
        /// Picks the folder a document picker opens in. A stored folder that still exists is used
        /// as is, and a stored file path gives its folder, so a file under C:\Docs yields C:\Docs.
        /// An empty or vanished path falls back to My Documents. The folder check runs before the
        /// file check.
        /// </summary>
        public static string DocumentSelect_InitPath
        {
            get
            {
                string defaultPath = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);

                string path = RegistrySettings.GetStringUserSetting("DocumentSelect_InitPath", null, "Software\\Memos\\jalsaRen Outlook Client", false);
                if (string.IsNullOrEmpty(path))
                {
                    return defaultPath;
                }

                if (Directory.Exists(path))
                {
                    return path;
                }

                if (File.Exists(path))
                {
                    return Path.GetDirectoryName(path);
                }

                return defaultPath;
            }
            set => RegistrySettings.SaveUserSetting("DocumentSelect_InitPath", value, "Software\\Memos\\jalsaRen Outlook Client", false);
        }

        public static bool EnableProfiler
        {
            get => RegistrySettings.GetDWordUserSetting("EnableProfiler", 0, "Software\\Memos\\jalsaRen Outlook Client") == 1;
            set => RegistrySettings.SaveUserSetting("EnableProfiler", Convert.ToInt32(value));
        }

        public static bool DisableExceptions
        {
            get => RegistrySettings.GetDWordUserSetting("DisableExceptions", 0, "Software\\Memos\\jalsaRen Outlook Client") == 1;
            set => RegistrySettings.SaveUserSetting("DisableExceptions", Convert.ToInt32(value));
        }

        public static bool DomainLoginUsed
        {
            get => RegistrySettings.GetDWordUserSetting("DomainLoginUsed", 0, "Software\\Memos\\jalsaRen Outlook Client") == 1;
            set => RegistrySettings.SaveUserSetting("DomainLoginUsed", Convert.ToInt32(value), "Software\\Memos\\jalsaRen Outlook Client");
        }

        /// <summary>
        /// Null is stored as an empty string, which UserNameWithDomain treats as no domain.
        /// </summary>
        public static string ServerDomainName
        {
            get => RegistrySettings.GetStringUserSetting("ServerDomainName", string.Empty, "Software\\Memos\\jalsaRen Outlook Client", false);
            set => RegistrySettings.SaveUserSetting("ServerDomainName", value ?? string.Empty, "Software\\Memos\\jalsaRen Outlook Client", false);
        }

        /// <summary>
        /// Marketing campaign is running now
        /// </summary>
        public static bool MarketingCampaignRunning
        {
            get => RegistrySettings.GetDWordUserSetting("MarketingCampaignRunning", 0, "Software\\Memos\\jalsaRen Outlook Client") == 1;

            set => RegistrySettings.SaveUserSetting("MarketingCampaignRunning", value ? 1 : 0);
        }

        /// <summary>
        /// A registry value can raise or lower the limit of 100 from
        /// MAXIMUM_SUPPORTED_SELECTED_OUTLOOK_ITEMS_COUNT; no bounds are applied to the value read.
        /// </summary>
        public static int MaximumSupportedSelectedOutlookItemsCount => RegistrySettings.GetDWordUserSetting(
            "MaximumSupportedSelectedOutlookItemsCount",
            MAXIMUM_SUPPORTED_SELECTED_OUTLOOK_ITEMS_COUNT,
            REGISTRY_KEY_SETTINGS);

        public static bool UseEkTestApi
        {
            get => RegistrySettings.GetDWordUserSetting("UseEkTestApi", 0, "Software\\Memos\\jalsaRen Outlook Client") == 1;

            set => RegistrySettings.SaveUserSetting("UseEkTestApi", value ? 1 : 0);
        }

        public static bool UseSignUpDevPage
        {
            get => RegistrySettings.GetDWordUserSetting("UseSignUpDevPage", 0, "Software\\Memos\\jalsaRen Outlook Client") == 1;

            set => RegistrySettings.SaveUserSetting("UseSignUpDevPage", value ? 1 : 0);
        }

        public static bool UseFeedbackFormDevPage
        {
            get => RegistrySettings.GetDWordUserSetting("UseFeedbackFormDevPage", 0, "Software\\Memos\\jalsaRen Outlook Client") == 1;

            set => RegistrySettings.SaveUserSetting("UseFeedbackFormDevPage", value ? 1 : 0);
        }

        public static int SynchronizationSuspendCounter
        {
            get => RegistrySettings.GetDWordUserSetting("SynchronizationSuspendCounter", 0, "Software\\Memos\\jalsaRen Outlook Client");
            set => RegistrySettings.SaveUserSetting("SynchronizationSuspendCounter", value);
        }

        /// <summary>
        /// A fixed 4, unlike the registry-backed properties around it.
        /// </summary>
        public static int MaximumItemsToProcessWithoutConfirmation => 4;

        /// <summary>
        /// Defaults to on, while ShowConnectionNotification below defaults to off.
        /// </summary>
        public static bool ShowOtherNotifications
        {
            get => RegistrySettings.GetDWordUserSetting("ShowOtherNotifications", 1, "Software\\Memos\\jalsaRen Outlook Client") == 1;
            set => RegistrySettings.SaveUserSetting("ShowOtherNotifications", Convert.ToInt32(value));
        }

        public static bool ShowConnectionNotification
        {
            get => RegistrySettings.GetDWordUserSetting("ShowConnectionNotification", 0, "Software\\Memos\\jalsaRen Outlook Client") == 1;
            set => RegistrySettings.SaveUserSetting("ShowConnectionNotification", Convert.ToInt32(value));
        }

        /// <summary>
        /// Follows the same cache rule as DatabaseStructureCreated: inside the add-in app domain
        /// the first read sticks until the setter or ResetStaticCache changes it.
        /// </summary>
        public static bool Synchronized
        {
            // Application settings are shared by application domains in Outlook
            get
            {
                if (_synchronized != null && Utility.IsInsideAddinAppDomain())
                {
                    return _synchronized.Value;
                }

                _synchronized = RegistrySettings.GetDWordUserSetting("Synchronized", 0, "Software\\Memos\\jalsaRen Outlook Client") == 1;
                return _synchronized.Value;
            }
            set
            {
                _synchronized = value;
                RegistrySettings.SaveUserSetting("Synchronized", Convert.ToInt32(value));
            }
        }

        /// <summary>
        /// Callers may only keep or lower this counter. Raising it throws, and the only way up is
        /// SynchronizeAllData, which bumps the private backing property by one. With a stored 3,
        /// assigning 2 or 3 is accepted and assigning 4 throws.
        /// </summary>
        public static int SynchronizeAllRequestedCounter
        {
            get => SynchronizeAllRequestedCounterInternal;
            set
            {
                if (SynchronizeAllRequestedCounterInternal < value)
                {
                    throw new InvalidOperationException("SynchronizeAllRequestedCounter cannot be incresed directly, use SynchronizeAllData method call instead.");
                }

                SynchronizeAllRequestedCounterInternal = value;
            }
        }

        private static int SynchronizeAllRequestedCounterInternal
        {
            get => RegistrySettings.GetDWordUserSetting("SynchronizeAllRequestedCounter", 0, "Software\\Memos\\jalsaRen Outlook Client");
            set => RegistrySettings.SaveUserSetting("SynchronizeAllRequestedCounter", value);
        }

        public static bool EnableConstraintsRequested
        {
            get => RegistrySettings.GetDWordUserSetting("EnableConstraintsRequested", 0, "Software\\Memos\\jalsaRen Outlook Client") == 1;
            set => RegistrySettings.SaveUserSetting("EnableConstraintsRequested", Convert.ToInt32(value));
        }

        public static bool UpdateFullNameRelatedFieldsRequested
        {
            get => RegistrySettings.GetDWordUserSetting("UpdateFullNameRelatedFieldsRequested", 0, "Software\\Memos\\jalsaRen Outlook Client") == 1;
            set => RegistrySettings.SaveUserSetting("UpdateFullNameRelatedFieldsRequested", Convert.ToInt32(value));
        }

        public static bool WorkOffline
        {
            get => RegistrySettings.GetDWordUserSetting("WorkOffline", 0, "Software\\Memos\\jalsaRen Outlook Client") == 1;
            set => RegistrySettings.SaveUserSetting("WorkOffline", Convert.ToInt32(value));
        }

        /// <summary>
        /// Cached in _localhostIpAddress after the first non-empty result and never reset, not even
        /// by ResetStaticCache. GetLocalhostIpAddress is evaluated as the default argument before
        /// the registry is read, so the loopback pings run on first access even when a
        /// LoopbackAddress value is stored.
        /// </summary>
        public static string LoopbackAddress
        {
            get
            {
                if (!string.IsNullOrEmpty(_localhostIpAddress))
                {
                    return _localhostIpAddress;
                }

                _localhostIpAddress = RegistrySettings.GetStringSetting("LoopbackAddress", GetLocalhostIpAddress(), "Software\\Memos\\jalsaRen Outlook Client", false);
                return _localhostIpAddress;
            }
        }

        public static string LoopbackUrlAddress
        {
            get
            {
                if (!IPAddress.TryParse(LoopbackAddress, out var parsedIpAddress))
                {
                    return LoopbackAddress; // no IP address (most sure localhost);
                }

                if (parsedIpAddress.AddressFamily == AddressFamily.InterNetworkV6)
                {
                    return "[" + LoopbackAddress + "]";
                }

                return LoopbackAddress;
            }
        }

        /// <summary>
        /// Read by IsDatabaseStructureReady. While this is true, the structure is reported as not
        /// ready regardless of DatabaseStructureCreated.
        /// </summary>
        public static bool RecreateDatabase
        {
            // Application settings are shared by application domains in Outlook
            get
            {
                if (_recreateDatabase != null && Utility.IsInsideAddinAppDomain())
                {
                    return _recreateDatabase.Value;
                }

                _recreateDatabase = RegistrySettings.GetDWordUserSetting("RecreateDatabase", 0, "Software\\Memos\\jalsaRen Outlook Client") == 1;
                return _recreateDatabase.Value;
            }
            set
            {
                _recreateDatabase = value;
                RegistrySettings.SaveUserSetting("RecreateDatabase", Convert.ToInt32(value));
            }
        }

        /// <remarks>
        /// Method GetDynamicPort cannot prevents the dynamic port being close to the IIS listening port and it would cause a
        /// dns issue (for Ipv6 loopback dns resolving it waits 3s on failed DNS ipv6 query) bug #24880
        /// </remarks>
        public static string RemotingAddress => LoopbackAddress + ":" + RemotingPort;

        public static int RemotingPort
        {
            get => RegistrySettings.GetDWordUserSetting("RemotingPort", -1, "Software\\Memos\\jalsaRen Outlook Client");
            set => RegistrySettings.SaveUserSetting("RemotingPort", value);
        }

        public static int WebServerPort
        {
            get => RegistrySettings.GetDWordUserSetting("WebServerPort", -1, "Software\\Memos\\jalsaRen Outlook Client");

            set => RegistrySettings.SaveUserSetting("WebServerPort", value);
        }

        public static string WebServerAddress => "http://" + LoopbackUrlAddress + ":" + WebServerPort;

        /// <summary>
        /// A registry value overrides WebService.Connection.WEBSERVICE_TIMEOUT. ResponseTimeout
        /// below does the same with RESPONSE_TIMEOUT, counted in milliseconds.
        /// </summary>
        public static int WebServiceCallTimeout => RegistrySettings.GetDWordUserSetting("WebServiceCallTimeout", WebService.Connection.WEBSERVICE_TIMEOUT, REGISTRY_KEY_SETTINGS);

        public static int ResponseTimeout => RegistrySettings.GetDWordUserSetting("ResponseTimeout", RESPONSE_TIMEOUT, REGISTRY_KEY_SETTINGS); // 1 min 40 sec

        public static bool ForceDirectXPaint
        {
            get => RegistrySettings.GetDWordUserSetting("ForceDirectXPaint", 0, REGISTRY_KEY_SETTINGS) == 1;
            set => RegistrySettings.SaveUserSetting("ForceDirectXPaint", Convert.ToInt32(value), REGISTRY_KEY_SETTINGS);
        }

        public static bool ForceUsingFindOverRestrictOnOutlookItems
        {
            get => RegistrySettings.GetDWordUserSetting("ForceUsingFindOverRestrictOnOutlookItems", 0, REGISTRY_KEY_SETTINGS) == 1;
            set => RegistrySettings.SaveUserSetting("ForceUsingFindOverRestrictOnOutlookItems", Convert.ToInt32(value), REGISTRY_KEY_SETTINGS);
        }

        public static string ForceSkinName => RegistrySettings.GetStringUserSetting("ForceSkinStyleName", null, REGISTRY_KEY_SETTINGS, false);

        public static bool OpenActiveXOutsideOutlook
        {
            get => RegistrySettings.GetDWordUserSetting("OpenActiveXOutsideOutlook", 0, REGISTRY_KEY_SETTINGS) == 1;
            set => RegistrySettings.SaveUserSetting("OpenActiveXOutsideOutlook", Convert.ToInt32(value), REGISTRY_KEY_SETTINGS);
        }

        /// <summary>
        /// The default depends on Utility.Is32Bit(): All when it returns true and WPF otherwise. A
        /// stored DWORD replaces either one.
        /// </summary>
        public static ComponentType SuppressComponentsPreInitializationAfterStart
        {
            get
            {
                return (ComponentType)RegistrySettings.GetDWordUserSetting("SuppressComponentsPreInitializationAfterStart", Utility.Is32Bit() ? (int)ComponentType.All : (int)ComponentType.WPF, REGISTRY_KEY_SETTINGS);
            }
        }

        /// <summary>
        /// Defaults to on when Utility.Is32Bit() returns true and to off otherwise; only a stored 1
        /// counts as on.
        /// </summary>
        public static bool OptimizeRemoteConnectionPerformance
        {
            get
            {
                return RegistrySettings.GetDWordUserSetting("OptimizeRemoteConnectionPerformance", Utility.Is32Bit() ? 1 : 0, REGISTRY_KEY_SETTINGS) == 1;
            }
        }

        public static bool SuppressAnimationsDrawingOptimizations => RegistrySettings.GetDWordUserSetting("SuppressAnimationsDrawingOptimizations", 0, REGISTRY_KEY_SETTINGS) == 1;

        /// <summary>
        /// Defaults to Modern. The setter is private and is called only from the static
        /// constructor, so a style chosen at run time goes through
        /// ApplicationVisualStyleAfterRestart and takes effect at the next start.
        /// </summary>
        public static ApplicationVisualStyle ApplicationVisualStyle
        {
            get => (ApplicationVisualStyle)RegistrySettings.GetDWordUserSetting("ApplicationVisualStyle", (int)ApplicationVisualStyle.Modern, REGISTRY_KEY_SETTINGS);
            private set => RegistrySettings.SaveUserSetting("ApplicationVisualStyle", (int)value, REGISTRY_KEY_SETTINGS);
        }
        /// <summary>
        /// -1 is the sentinel for no pending style. Assigning null deletes the registry value
        /// instead of writing -1, and a non-null value is stored as its DWORD number.
        /// </summary>
        public static ApplicationVisualStyle? ApplicationVisualStyleAfterRestart
        {
            get
            {
                var value = RegistrySettings.GetDWordUserSetting("ApplicationVisualStyleAfterRestart", -1, REGISTRY_KEY_SETTINGS);
                if (value == -1)
                {
                    return null;
                }

                return (ApplicationVisualStyle)value;
            }
            set
            {
                if (value == null)
                {
                    RegistrySettings.RemoveUserSetting(REGISTRY_KEY_SETTINGS, "ApplicationVisualStyleAfterRestart");
                    return;
                }

                RegistrySettings.SaveUserSetting("ApplicationVisualStyleAfterRestart", (int)value.Value, REGISTRY_KEY_SETTINGS);
            }
        }

        /// <summary>
        /// Set once in the static constructor; it is true when the ServerMode DWORD equals 1.
        /// </summary>
        public static bool ServerMode { get; }

        public static bool SendErrorInformation
        {
            // Defaults to on, so error information is sent unless a 0 is stored.
            get => RegistrySettings.GetDWordUserSetting("SendErrorInformation", 1, REGISTRY_KEY_SETTINGS) == 1;
            set => RegistrySettings.SaveUserSetting("SendErrorInformation", Convert.ToInt32(value), REGISTRY_KEY_SETTINGS);
        }

        public static bool RememberLastParameters
        {
            get => RegistrySettings.GetDWordUserSetting("RememberLastParameters", 0, REGISTRY_KEY_SETTINGS) == 1;
            set => RegistrySettings.SaveUserSetting("RememberLastParameters", Convert.ToInt32(value), REGISTRY_KEY_SETTINGS);
        }
        public static bool DisableGlobalHotkeys
        {
            get => RegistrySettings.GetDWordUserSetting("DisableGlobalHotkeys", 0, REGISTRY_KEY_SETTINGS) == 1;
            set => RegistrySettings.SaveUserSetting("DisableGlobalHotkeys", Convert.ToInt32(value), REGISTRY_KEY_SETTINGS);
        }

        /// <summary>
        /// Trimmed on read, like Server below; the setter stores the value untrimmed.
        /// </summary>
        public static string OutlookProfileName
        {
            get => RegistrySettings.GetStringUserSetting("OutlookProfileName", string.Empty, "Software\\Memos\\jalsaRen Outlook Client", false).Trim();
            set => RegistrySettings.SaveUserSetting("OutlookProfileName", value, "Software\\Memos\\jalsaRen Outlook Client", false);
        }

        public static bool TrackingRuleCreated
        {
            get => RegistrySettings.GetDWordUserSetting("TrackingRuleCreated", 0, "Software\\Memos\\jalsaRen Outlook Client") == 1;
            set => RegistrySettings.SaveUserSetting("TrackingRuleCreated", Convert.ToInt32(value));
        }

        public static string Server
        {
            get => RegistrySettings.GetStringUserSetting("Server", string.Empty, "Software\\Memos\\jalsaRen Outlook Client", false).Trim();
            set => RegistrySettings.SaveUserSetting("Server", value, "Software\\Memos\\jalsaRen Outlook Client", false);
        }

        /// <summary>
        /// 128 here, 65536 for DownloadItemVersionsBatchSize and 16 for OutlookGarbageCollectRange
        /// are the defaults passed to the reads. The setters call the overload without a key.
        /// </summary>
        public static int DownloadBatchSize
        {
            get => RegistrySettings.GetDWordUserSetting("DownloadBatchSize", 128, "Software\\Memos\\jalsaRen Outlook Client");
            set => RegistrySettings.SaveUserSetting("DownloadBatchSize", value);
        }

        public static int DownloadItemVersionsBatchSize
        {
            get => RegistrySettings.GetDWordUserSetting("DownloadItemVersionsBatchSize", 65536, "Software\\Memos\\jalsaRen Outlook Client");
            set => RegistrySettings.SaveUserSetting("DownloadItemVersionsBatchSize", value);
        }

        public static int OutlookGarbageCollectRange
        {
            get => RegistrySettings.GetDWordUserSetting("OutlookGarbageCollectRange", 16, "Software\\Memos\\jalsaRen Outlook Client");
            set => RegistrySettings.SaveUserSetting("OutlookGarbageCollectRange", value);
        }

        /// <summary>
        /// The per-user data root, a .jalsaRen-CRM folder in the user profile. It is computed anew
        /// on every access, and most folder and file paths in this class derive from it.
        /// </summary>
        public static string ApplicationDataPath => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile)
            ?? string.Empty, ".jalsaRen-CRM");

        /// <summary>
        /// A machine-wide folder named after APPLICATION_TITLE; SetupLogPath places SetupLog.txt
        /// inside it.
        /// </summary>
        public static string CommonApplicationDataPath => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), APPLICATION_TITLE);

        public static string SetupLogPath => Path.Combine(CommonApplicationDataPath, "SetupLog.txt");

        public static string LogPath => Path.Combine(ApplicationDataPath, "Log.txt");

        public static string CefLogPath => Path.Combine(ApplicationDataPath, "CefLog.txt");

        /// <summary>
        /// Read as a 64-bit QWORD with -1 as the default, unlike the DWORD settings around it.
        /// </summary>
        public static long TelephonyLineId
        {
            get => RegistrySettings.GetQWordUserSetting("TelephonyLineId", -1, REGISTRY_KEY_SETTINGS);
            set => RegistrySettings.SaveUserSetting("TelephonyLineId", value, REGISTRY_KEY_SETTINGS);
        }

        public static string TelephonyLineName
        {
            get => RegistrySettings.GetStringUserSetting("TelephonyLineName", null, REGISTRY_KEY_SETTINGS, false);
            set => RegistrySettings.SaveUserSetting("TelephonyLineName", value, REGISTRY_KEY_SETTINGS, false);
        }

        public static bool ApplyWindowsDialingRules
        {
            get => RegistrySettings.GetDWordUserSetting("ApplyWindowsDialingRules", 0, "Software\\Memos\\jalsaRen Outlook Client") == 1;
            set => RegistrySettings.SaveUserSetting("ApplyWindowsDialingRules", Convert.ToInt32(value));
        }

        public static bool PlayTelephoneSounds
        {
            get => RegistrySettings.GetDWordUserSetting("PlayTelephoneSounds", 1, "Software\\Memos\\jalsaRen Outlook Client") == 1;
            set => RegistrySettings.SaveUserSetting("PlayTelephoneSounds", Convert.ToInt32(value));
        }

        /// <summary>
        /// The licence check comes first. While EmailsAutomaticTracking is restricted, the getter
        /// returns false whatever is stored, yet the setter still writes, so a stored 1 takes
        /// effect again once the licence no longer restricts it. All six Saving*Enable* flags
        /// follow this rule.
        /// </summary>
        public static bool SavingOutgoingMailsEnableToCompanies
        {
            get
            {
                if (UserLicenseLocalHelper.Instance.IsFunctionalityRestrictedByLoadedLicense(Functionality.EmailsAutomaticTracking))
                {
                    return false;
                }

                return RegistrySettings.GetDWordUserSetting("SavingOutgoingMailsEnableToCompanies", 0, REGISTRY_KEY_SETTINGS) == 1;
            }
            set => RegistrySettings.SaveUserSetting("SavingOutgoingMailsEnableToCompanies", Convert.ToInt32(value), REGISTRY_KEY_SETTINGS);
        }

        public static bool SavingOutgoingMailsEnableToContacts
        {
            get
            {
                if (UserLicenseLocalHelper.Instance.IsFunctionalityRestrictedByLoadedLicense(Functionality.EmailsAutomaticTracking))
                {
                    return false;
                }

                return RegistrySettings.GetDWordUserSetting("SavingOutgoingMailsEnableToContacts", 0, REGISTRY_KEY_SETTINGS) == 1;
            }
            set => RegistrySettings.SaveUserSetting("SavingOutgoingMailsEnableToContacts", Convert.ToInt32(value), REGISTRY_KEY_SETTINGS);
        }

        public static bool SavingOutgoingMailsEnableToUsers
        {
            get
            {
                if (UserLicenseLocalHelper.Instance.IsFunctionalityRestrictedByLoadedLicense(Functionality.EmailsAutomaticTracking))
                {
                    return false;
                }

                return RegistrySettings.GetDWordUserSetting("SavingOutgoingMailsEnableToUsers", 0, REGISTRY_KEY_SETTINGS) == 1;
            }
            set => RegistrySettings.SaveUserSetting("SavingOutgoingMailsEnableToUsers", Convert.ToInt32(value), REGISTRY_KEY_SETTINGS);
        }

        /// <summary>
        /// Null is stored as an empty string; the two filter strings after this one do the same.
        /// </summary>
        public static string SavingIncomingMailsFromCompaniesFilterString
        {
            get => RegistrySettings.GetStringUserSetting("SavingIncomingMailsFromCompaniesFilterString", string.Empty, REGISTRY_KEY_SETTINGS, true);
            set => RegistrySettings.SaveUserSetting("SavingIncomingMailsFromCompaniesFilterString", value ?? string.Empty, REGISTRY_KEY_SETTINGS, true);
        }

        public static string SavingIncomingMailsFromUsersFilterString
        {
            get => RegistrySettings.GetStringUserSetting("SavingIncomingMailsFromUsersFilterString", string.Empty, REGISTRY_KEY_SETTINGS, true);
            set => RegistrySettings.SaveUserSetting("SavingIncomingMailsFromUsersFilterString", value ?? string.Empty, REGISTRY_KEY_SETTINGS, true);
        }

        public static string SavingIncomingMailsFromContactsFilterString
        {
            get => RegistrySettings.GetStringUserSetting("SavingIncomingMailsFromContactsFilterString", string.Empty, REGISTRY_KEY_SETTINGS, true);
            set => RegistrySettings.SaveUserSetting("SavingIncomingMailsFromContactsFilterString", value ?? string.Empty, REGISTRY_KEY_SETTINGS, true);
        }

        public static bool SavingIncomingMailsEnableAutoFromCompanies
        {
            get
            {
                if (UserLicenseLocalHelper.Instance.IsFunctionalityRestrictedByLoadedLicense(Functionality.EmailsAutomaticTracking))
                {
                    return false;
                }

                return RegistrySettings.GetDWordUserSetting("SavingIncomingMailsEnableAutoFromCompanies", 0, REGISTRY_KEY_SETTINGS) == 1;
            }
            set => RegistrySettings.SaveUserSetting("SavingIncomingMailsEnableAutoFromCompanies", Convert.ToInt32(value), REGISTRY_KEY_SETTINGS);
        }

        public static bool SavingIncomingMailsEnableAutoFromContacts
        {
            get
            {
                if (UserLicenseLocalHelper.Instance.IsFunctionalityRestrictedByLoadedLicense(Functionality.EmailsAutomaticTracking))
                {
                    return false;
                }

                return RegistrySettings.GetDWordUserSetting("SavingIncomingMailsEnableAutoFromContacts", 0, REGISTRY_KEY_SETTINGS) == 1;
            }
            set => RegistrySettings.SaveUserSetting("SavingIncomingMailsEnableAutoFromContacts", Convert.ToInt32(value), REGISTRY_KEY_SETTINGS);
        }

        public static bool SavingIncomingMailsEnableAutoFromUsers
        {
            get
            {
                if (UserLicenseLocalHelper.Instance.IsFunctionalityRestrictedByLoadedLicense(Functionality.EmailsAutomaticTracking))
                {
                    return false;
                }

                return RegistrySettings.GetDWordUserSetting("SavingIncomingMailsEnableAutoFromUsers", 0, REGISTRY_KEY_SETTINGS) == 1;
            }
            set => RegistrySettings.SaveUserSetting("SavingIncomingMailsEnableAutoFromUsers", Convert.ToInt32(value), REGISTRY_KEY_SETTINGS);
        }

        public static bool CategorizeSavedCalendarsAutomatically
        {
            get => RegistrySettings.GetDWordUserSetting("CategorizeSavedCalendarsAutomatically", 0, REGISTRY_KEY_SETTINGS) == 1;
            set => RegistrySettings.SaveUserSetting("CategorizeSavedCalendarsAutomatically", Convert.ToInt32(value), REGISTRY_KEY_SETTINGS);
        }

        public static bool CategorizeSavedTasksAutomatically
        {
            get => RegistrySettings.GetDWordUserSetting("CategorizeSavedTasksAutomatically", 0, REGISTRY_KEY_SETTINGS) == 1;
            set => RegistrySettings.SaveUserSetting("CategorizeSavedTasksAutomatically", Convert.ToInt32(value), REGISTRY_KEY_SETTINGS);
        }

        public static bool AutomaticallyLoadAdditionalInformationFromSuperiorItem
        {
            get => RegistrySettings.GetDWordUserSetting("AutomaticallyLoadAdditionalInformationFromSuperiorItem", 1, REGISTRY_KEY_SETTINGS) == 1;
            set => RegistrySettings.SaveUserSetting("AutomaticallyLoadAdditionalInformationFromSuperiorItem", Convert.ToInt32(value), REGISTRY_KEY_SETTINGS);
        }

        public static bool CategorizeSavedMailsEnableAuto
        {
            get => RegistrySettings.GetDWordUserSetting("CategorizeSavedMailsEnableAuto", 0, REGISTRY_KEY_SETTINGS) == 1;
            set => RegistrySettings.SaveUserSetting("CategorizeSavedMailsEnableAuto", Convert.ToInt32(value), REGISTRY_KEY_SETTINGS);
        }

        /// <summary>
        /// Kept as a comma-separated list of GUID strings. An empty or missing value reads back as
        /// null rather than an empty array, and an empty array written here also reads back as
        /// null. Empty entries are skipped, but a malformed one makes new Guid throw
        /// FormatException. The task and mail category properties use the same format.
        /// </summary>
        public static Guid[] CategorizedSavedCalendarCategories
        {
            get
            {
                string categories = RegistrySettings.GetStringUserSetting("CategorizedSavedCalendarCategories", string.Empty, REGISTRY_KEY_SETTINGS, false);

                if (string.IsNullOrEmpty(categories))
                {
                    return null;
                }

                return categories.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(x => new Guid(x)).ToArray();
            }

            set
            {
                if ((value == null) || (value.Length == 0))
                {
                    RegistrySettings.SaveUserSetting("CategorizedSavedCalendarCategories", string.Empty, REGISTRY_KEY_SETTINGS, false);
                }
                else
                {
                    RegistrySettings.SaveUserSetting("CategorizedSavedCalendarCategories", String.Join(",", value.Select(x => x.ToString()).ToArray()), REGISTRY_KEY_SETTINGS, false);
                }
            }
        }

        public static Guid[] CategorizedSavedTaskCategories
        {
            get
            {
                string categories = RegistrySettings.GetStringUserSetting("CategorizedSavedTaskCategories", string.Empty, REGISTRY_KEY_SETTINGS, false);

                if (string.IsNullOrEmpty(categories))
                {
                    return null;
                }

                return categories.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(x => new Guid(x)).ToArray();
            }

            set
            {
                if ((value == null) || (value.Length == 0))
                {
                    RegistrySettings.SaveUserSetting("CategorizedSavedTaskCategories", string.Empty, REGISTRY_KEY_SETTINGS, false);
                }
                else
                {
                    RegistrySettings.SaveUserSetting("CategorizedSavedTaskCategories", String.Join(",", value.Select(x => x.ToString()).ToArray()), REGISTRY_KEY_SETTINGS, false);
                }
            }
        }

        public static Guid[] CategorizedSavedMailCategories
        {
            get
            {
                string categories = RegistrySettings.GetStringUserSetting("CategorizedSavedMailCategories", string.Empty, REGISTRY_KEY_SETTINGS, false);

                if (string.IsNullOrEmpty(categories))
                {
                    return null;
                }

                return categories.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(x => new Guid(x)).ToArray();
            }

            set
            {
                if ((value == null) || (value.Length == 0))
                {
                    RegistrySettings.SaveUserSetting("CategorizedSavedMailCategories", string.Empty, REGISTRY_KEY_SETTINGS, false);
                }
                else
                {
                    RegistrySettings.SaveUserSetting("CategorizedSavedMailCategories", String.Join(",", value.Select(x => x.ToString()).ToArray()), REGISTRY_KEY_SETTINGS, false);
                }
            }
        }

        /// <summary>
        /// An empty array is the read default here, whereas TrackedCalendarFolders and
        /// TrackedTaskFolders default to null.
        /// </summary>
        public static string[] PickedMailBoxes
        {
            get => RegistrySettings.GetMultiStringUserSetting("PickedMailBoxes", new string[0], REGISTRY_KEY_SETTINGS);
            set => RegistrySettings.SaveUserSetting("PickedMailBoxes", value, REGISTRY_KEY_SETTINGS);
        }

        /// <summary>
        /// Trims the stored folders to the licence limit for CalendarSynchronizationWithOutlook and
        /// keeps DefaultCalendarFolder first. With no restriction, no limit, or a limit at least
        /// the folder count, the stored list comes back unchanged. For stored [A, B, C], default
        /// Main and limit 2, the result is [Main, A]. A limit of 1, or 0 since Take with a negative
        /// count yields nothing, returns only the default, even when it is null. The setter always
        /// stores the full list.
        /// </summary>
        public static string[] TrackedCalendarFolders
        {
            get
            {
                var folders = RegistrySettings.GetMultiStringUserSetting("TrackedCalendarFolders", null, REGISTRY_KEY_SETTINGS);
                if (folders == null)
                {
                    return folders;
                }

                LicenseRestriction restriction;
                int? limit;
                if (!UserLicenseLocalHelper.Instance.IsFunctionalityRestrictedByLoadedLicense(Functionality.CalendarSynchronizationWithOutlook, out restriction)
                    || (limit = restriction.CurrentLimit) == null || limit >= folders?.Length)
                {
                    return folders;
                }

                var defaultIpmFolder = DefaultCalendarFolder;
                if (restriction.CurrentLimit == 1)
                {
                    return new[] { defaultIpmFolder };
                }

                return (new[] { defaultIpmFolder }).Union(folders.Where(x => x != defaultIpmFolder).Take(restriction.CurrentLimit.Value - 1)).ToArray();
            }

            set => RegistrySettings.SaveUserSetting("TrackedCalendarFolders", value, REGISTRY_KEY_SETTINGS);
        }

        /// <summary>
        /// Unlike TrackedCalendarFolders, no licence limit is applied on read.
        /// </summary>
        public static string[] TrackedTaskFolders
        {
            get => RegistrySettings.GetMultiStringUserSetting("TrackedTaskFolders", null, REGISTRY_KEY_SETTINGS);
            set => RegistrySettings.SaveUserSetting("TrackedTaskFolders", value, REGISTRY_KEY_SETTINGS);
        }

        /// <summary>
        /// Parsed with the invariant culture and NumberStyles.Any, so "8.25" gives 8.25. A comma
        /// counts as a group separator, so "8,25" gives 825. With nothing stored, CompactMode
        /// supplies "8.25"; otherwise the null default fails to parse and the result is null.
        /// </summary>
        public static float? DefaultFontSize
        {
            get
            {
                float parsedValue;
                if (float.TryParse(RegistrySettings.GetStringUserSetting("DefaultFontSize",
                    CompactMode ? "8.25" : null, REGISTRY_KEY_SETTINGS, false), NumberStyles.Any, CultureInfo.InvariantCulture, out parsedValue))
                {
                    return parsedValue;
                }

                return null;
            }
        }

        public static bool CompactMode => RegistrySettings.GetDWordUserSetting("CompactMode", 0, REGISTRY_KEY_SETTINGS) == 1;

        public static string DefaultCalendarFolder
        {
            get => RegistrySettings.GetStringUserSetting("DefaultCalendarFolder", null, REGISTRY_KEY_SETTINGS, false);
            set => RegistrySettings.SaveUserSetting("DefaultCalendarFolder", value, REGISTRY_KEY_SETTINGS, false);
        }

        public static string DefaultTaskFolder
        {
            get => RegistrySettings.GetStringUserSetting("DefaultTaskFolder", null, REGISTRY_KEY_SETTINGS, false);
            set => RegistrySettings.SaveUserSetting("DefaultTaskFolder", value, REGISTRY_KEY_SETTINGS, false);
        }

        public static bool RemoveeWayContacts
        {
            get => RegistrySettings.GetDWordUserSetting("RemoveeWayContacts", 0, REGISTRY_KEY_SETTINGS) == 1;
            set => RegistrySettings.SaveUserSetting("RemoveeWayContacts", Convert.ToInt32(value), REGISTRY_KEY_SETTINGS);
        }

        public static bool RemoveOutlookContacts
        {
            get => RegistrySettings.GetDWordUserSetting("RemoveOutlookContacts", 0, REGISTRY_KEY_SETTINGS) == 1;
            set => RegistrySettings.SaveUserSetting("RemoveOutlookContacts", Convert.ToInt32(value), REGISTRY_KEY_SETTINGS);
        }

        public static bool RemoveeWayTasks
        {
            get => RegistrySettings.GetDWordUserSetting("RemoveeWayTasks", 0, REGISTRY_KEY_SETTINGS) == 1;
            set => RegistrySettings.SaveUserSetting("RemoveeWayTasks", Convert.ToInt32(value), REGISTRY_KEY_SETTINGS);
        }

        public static bool RemoveOutlookTasks
        {
            get => RegistrySettings.GetDWordUserSetting("RemoveOutlookTasks", 0, REGISTRY_KEY_SETTINGS) == 1;
            set => RegistrySettings.SaveUserSetting("RemoveOutlookTasks", Convert.ToInt32(value), REGISTRY_KEY_SETTINGS);
        }

        /// <summary>
        /// The stored flag is checked first and the licence only when the flag is 1, the reverse
        /// order of the Saving* mail flags. The result is the same: false unless both allow it.
        /// AutomaticTaskSynchronization repeats this with its own functionality.
        /// </summary>
        public static bool AutomaticContactSynchronization
        {
            get
            {
                if (RegistrySettings.GetDWordUserSetting("AutomaticContactSynchronization", 0, REGISTRY_KEY_SETTINGS) != 1)
                {
                    return false;
                }

                return !UserLicenseLocalHelper.Instance.IsFunctionalityRestrictedByLoadedLicense(Functionality.ContactsAutomaticSynchronizationWithOutlook);
            }
            set => RegistrySettings.SaveUserSetting("AutomaticContactSynchronization", Convert.ToInt32(value), REGISTRY_KEY_SETTINGS);
        }

        public static bool AutomaticTaskSynchronization
        {
            get
            {
                if (RegistrySettings.GetDWordUserSetting("AutomaticTaskSynchronization", 0, REGISTRY_KEY_SETTINGS) != 1)
                {
                    return false;
                }

                return !UserLicenseLocalHelper.Instance.IsFunctionalityRestrictedByLoadedLicense(Functionality.TasksAutomaticSynchronizationWithOutlook);
            }
            set => RegistrySettings.SaveUserSetting("AutomaticTaskSynchronization", Convert.ToInt32(value), REGISTRY_KEY_SETTINGS);
        }

        public static bool CategorizeContactsFromOutlook
        {
            get => RegistrySettings.GetDWordUserSetting("CategorizeContactsFromOutlook", 0, REGISTRY_KEY_SETTINGS) == 1;
            set => RegistrySettings.SaveUserSetting("CategorizeContactsFromOutlook", Convert.ToInt32(value), REGISTRY_KEY_SETTINGS);
        }

        /// <summary>
        /// True only when automatic contact synchronisation is on and licensed, and synchronisation
        /// on start is off.
        /// </summary>
        public static bool IsFullAutomaticSynchronizationAllowed => AutomaticContactSynchronization && !SynchronizeContactsOnStart;

        public static bool DoNotSyncPrivateContacts
        {
            get => RegistrySettings.GetDWordUserSetting("DoNotSyncPrivateContacts", 0, REGISTRY_KEY_SETTINGS) == 1;
            set => RegistrySettings.SaveUserSetting("DoNotSyncPrivateContacts", Convert.ToInt32(value), REGISTRY_KEY_SETTINGS);
        }

        public static bool DoNotSyncNewContactsFromOutlook
        {
            get => RegistrySettings.GetDWordUserSetting("DoNotSyncNewContactsFromOutlook", 0, REGISTRY_KEY_SETTINGS) == 1;
            set => RegistrySettings.SaveUserSetting("DoNotSyncNewContactsFromOutlook", Convert.ToInt32(value), REGISTRY_KEY_SETTINGS);
        }

        public static bool SynchronizationContactsWithCondition
        {
            get => RegistrySettings.GetDWordUserSetting("SynchronizationContactsWithCondition", 0, REGISTRY_KEY_SETTINGS) == 1;
            set => RegistrySettings.SaveUserSetting("SynchronizationContactsWithCondition", Convert.ToInt32(value), REGISTRY_KEY_SETTINGS);
        }

        public static string SynchronizationContactsConditionString
        {
            get => RegistrySettings.GetStringUserSetting("SynchronizationContactsConditionString", string.Empty, REGISTRY_KEY_SETTINGS, true);
            set => RegistrySettings.SaveUserSetting("SynchronizationContactsConditionString", value ?? string.Empty, REGISTRY_KEY_SETTINGS, true);
        }

        /// <summary>
        /// With no display text stored, the condition string itself is the default, so callers see
        /// the raw condition rather than an empty text.
        /// </summary>
        public static string SynchronizationContactsConditionDisplayText
        {
            get
            {
                var defaultValue = SynchronizationContactsConditionString;
                return RegistrySettings.GetStringUserSetting("SynchronizationContactsConditionDisplayText", defaultValue, REGISTRY_KEY_SETTINGS, true);
            }
            set => RegistrySettings.SaveUserSetting("SynchronizationContactsConditionDisplayText", value ?? string.Empty, REGISTRY_KEY_SETTINGS, true);
        }

        public static bool SynchronizeContactsOnStart
        {
            get => RegistrySettings.GetDWordUserSetting("SynchronizeContactsOnStart", 0, REGISTRY_KEY_SETTINGS) == 1;
            set => RegistrySettings.SaveUserSetting("SynchronizeContactsOnStart", Convert.ToInt32(value), REGISTRY_KEY_SETTINGS);
        }

        public static bool SynchronizeTasksOnStart
        {
            get => RegistrySettings.GetDWordUserSetting("SynchronizeTasksOnStart", 0, REGISTRY_KEY_SETTINGS) == 1;
            set => RegistrySettings.SaveUserSetting("SynchronizeTasksOnStart", Convert.ToInt32(value), REGISTRY_KEY_SETTINGS);
        }

        /// <summary>
        /// This and the three Enable*Addin properties below default to 1, so each add-in part is on
        /// unless a 0 is stored.
        /// </summary>
        public static bool EnableContactsAddin => RegistrySettings.GetDWordUserSetting("EnableContactsAddin", 1, REGISTRY_KEY_SETTINGS) == 1;

        public static bool EnableCalendarAddin => RegistrySettings.GetDWordUserSetting("EnableCalendarAddin", 1, REGISTRY_KEY_SETTINGS) == 1;
        public static bool EnableTasksAddin => RegistrySettings.GetDWordUserSetting("EnableTasksAddin", 1, REGISTRY_KEY_SETTINGS) == 1;

        public static bool EnableEmailsAddin => RegistrySettings.GetDWordUserSetting("EnableEmailsAddin", 1, REGISTRY_KEY_SETTINGS) == 1;

        /// <summary>
        /// Joins with a literal backslash instead of Path.Combine, so the result uses Windows
        /// separators.
        /// </summary>
        public static string GetLocalStorage()
        {
            return ApplicationDataPath + @"\localstore.mdb";
        }

        /// <summary>
        /// Creates the folder on demand, so the returned path exists when the method returns.
        /// </summary>
        public static string GetOptimizationProfilesPath()
        {
            string path = Path.Combine(ApplicationDataPath, "OptimizationProfiles");
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }

            return path;
        }

        /// <summary>
        /// The only way to raise SynchronizeAllRequestedCounter. The reason is appended after a
        /// space, so "schema changed" logs "Synchronization all data is being requested. schema
        /// changed". A null or empty reason adds nothing, because concatenating null gives an empty
        /// string.
        /// </summary>
        public static void SynchronizeAllData(string reason)
        {
            Logger.LogWarning("Synchronization all data is being requested." + (!string.IsNullOrEmpty(reason) ? " " + reason : null));
            SynchronizeAllRequestedCounterInternal++;
        }

        /// <summary>
        /// Applies the cached CurrentUICulture to the calling thread only; other threads keep their
        /// own.
        /// </summary>
        public static void SetCurrentUICulture()
        {
            Thread.CurrentThread.CurrentUICulture = CurrentUICulture;
        }

        /// <summary>
        /// A name such as "cs" is expanded by CreateSpecificCulture to cs-CZ and becomes both the
        /// thread's UI culture and CurrentUICulture. An unknown name throws, and null does nothing
        /// and returns null. CurrentCultureString, ApplicationTitle and ApplicationUrl keep the
        /// values from the static constructor.
        /// </summary>
        public static CultureInfo SetCurrentUICulture(string cultureInfo)
        {
            if (cultureInfo != null)
            {
                var culture = CultureInfo.CreateSpecificCulture(cultureInfo);
                Thread.CurrentThread.CurrentUICulture = culture;
                CurrentUICulture = culture;
                return culture;
            }

            return null;
        }

        public static void SetLastErrorEncountered()
        {
            LastErrorEncountered = DateTime.Now;
        }

        public static void PostponeUserFeedbackRequestNextCheck(int days = 1)
        {
            UserFeedbackRequestNextCheckDate = DateTime.Today.AddDays(days);
        }

        /// <summary>
        /// This and OfflineWorkWithDocumentsEnabled use GetDWordSetting rather than the
        /// user-setting read, and both default to enabled.
        /// </summary>
        public static bool OfflineWorkWithEmailsEnabled => RegistrySettings.GetDWordSetting("EmailOffline", 1, "Software\\Memos\\jalsaRen Outlook Client") == 1;

        public static bool OfflineWorkWithDocumentsEnabled => RegistrySettings.GetDWordSetting("DocOffline", 1, "Software\\Memos\\jalsaRen Outlook Client") == 1;

        /// <summary>
        /// Data from the old roaming location under AppData\Memos\jalsaRen is copied into the
        /// profile folder and then deleted, so the move runs only once.
        /// </summary>
        public static void CreateApplicationDataFolders()
        {
            string path = Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) ?? "", "Memos"), "jalsaRen");
            if (Directory.Exists(path))
            {
                FileSystem.CopyDirectory(path, ApplicationDataPath, true);
                Directory.Delete(path, true);
            }

            #region Folders

            if (!Directory.Exists(ApplicationDataPath))
            {
                Directory.CreateDirectory(ApplicationDataPath);
            }

            // Temp is an older folder that now maps to Upload. If Upload already exists, Temp is
            // deleted only when it is empty; otherwise Temp is renamed to Upload so its files
            // survive. isUploadExists is captured before the rename, so the CreateDirectory below
            // still runs after a move and simply finds the folder already there.
            string tempPath = Path.Combine(ApplicationDataPath, "Temp");
            bool isUploadExists = Directory.Exists(UploadPath);
            if (Directory.Exists(tempPath))
            {
                if (isUploadExists)
                {
                    if (!Directory.EnumerateFileSystemEntries(tempPath).Any())
                    {
                        Directory.Delete(tempPath);
                    }
                }
                else
                {
                    Directory.Move(tempPath, UploadPath);
                }
            }

            if (!isUploadExists)
            {
                Directory.CreateDirectory(UploadPath);
            }

            // Creates each remaining folder only when it is missing. LicenseFolderPath is the
            // public field set at type initialisation, not a cached property.
            string[] folders = { DocumentsFolderPath, EmailsFolderPath, UpdatesFolderPath, RegistryFolderPath, CefCachePath, OfflineData, LicenseFolderPath, ExportsFolderPath };
            foreach (string folder in folders)
            {
                if (!Directory.Exists(folder))
                {
                    Directory.CreateDirectory(folder);
                }
            }

            #endregion
        }

        /// <summary>
        /// Fills values still at their defaults: a -1 port gets a random dynamic port, and a
        /// missing profile GUID gets a new one. Values already stored are kept, so repeated calls
        /// do not change them.
        /// </summary>
        public static void InitializeDefaultRegistryValues()
        {
            if (RemotingPort == -1)
            {
                RemotingPort = GetDynamicPort();
            }

            if (WebServerPort == -1)
            {
                WebServerPort = GetDynamicPort();
            }

            if (string.IsNullOrEmpty(UserProfileGuid))
            {
                UserProfileGuid = Guid.NewGuid().ToString();
            }
        }

        /// <summary>
        /// Resolves the name localhost through DNS and returns the first address. It falls back to
        /// the IPv4 loopback only when the lookup returns no addresses; a failing lookup throws
        /// from Dns.GetHostEntry.
        /// </summary>
        private static string GetLocalIpAddress()
        {
            IPHostEntry localIpEntry = Dns.GetHostEntry(LOCAL_SERVER_NAME);
            if (localIpEntry == null || localIpEntry.AddressList == null || localIpEntry.AddressList.Length == 0)
            {
                return IPAddress.Loopback.ToString();
            }

            return localIpEntry.AddressList[0].ToString();
        }

		/// <remarks>
		/// Method GetDynamicPort cannot prevents the dynamic port being close to the IIS listening port and it would cause a
		/// dns issue (for Ipv6 loopback dns resolving it waits 3s on failed DNS ipv6 query) bug #24880
		/// </remarks>
		public static int GetDynamicPort()
        {
            // Random.Next excludes its upper bound, so the port falls between 49152 and 65534,
            // which is the IANA dynamic range without its last port.
            var random = new Random();
            return random.Next(49152, 65535);
        }

        public static bool IsCurrentVersionUpToDate()
        {
            if (string.IsNullOrEmpty(Version) || string.IsNullOrEmpty(AvailableVersion))
            {
                return true;
            }

            var avaialableVersion = new Version(AvailableVersion);
            var currentVersion = new Version(Version);

            return currentVersion.CompareTo(avaialableVersion) == 0;
        }

        public static bool ShowCommercialOfferButton
        {
            get => RegistrySettings.GetDWordUserSetting(SHOW_COMMERCIAL_OFFER_BUTTON_REGISTRY_KEY, 0, "Software\\Memos\\jalsaRen Outlook Client") == 1;
            set => RegistrySettings.SaveUserSetting(SHOW_COMMERCIAL_OFFER_BUTTON_REGISTRY_KEY, value ? 1 : 0);
        }

        public static bool ShowFeaturesRestrictedByCurrentLicence
        {
            get => RegistrySettings.GetDWordUserSetting("ShowFeaturesRestrictedByCurrentLicence", 1, "Software\\Memos\\jalsaRen Outlook Client") == 1;
            set => RegistrySettings.SaveUserSetting("ShowFeaturesRestrictedByCurrentLicence", value ? 1 : 0);
        }

        /// <summary>
        /// The getter and setter call the overloads without a key. Setting the value also rebuilds
        /// ApplicationTitle, because the edition text is part of the title.
        /// </summary>
        public static BusinessType BusinessType
        {
            get => (BusinessType)RegistrySettings.GetDWordUserSetting("BusinessType", (int)BusinessType.Basic);
            set
            {
                RegistrySettings.SaveUserSetting("BusinessType", (int)value);
                SetApplicationTitle();
            }
        }

        /// <summary>
        /// Cached the same way as DatabaseStructureCreated; while this is true,
        /// IsDatabaseStructureReady reports false.
        /// </summary>
        public static bool ShowWelcomeScreenDialog
        {
            get
            {
                if (_showWelcomeScreenDialog != null && Utility.IsInsideAddinAppDomain())
                {
                    return _showWelcomeScreenDialog.Value;
                }

                _showWelcomeScreenDialog = RegistrySettings.GetDWordUserSetting("ShowWelcomeScreenDialog", 0, "Software\\Memos\\jalsaRen Outlook Client") == 1;
                return _showWelcomeScreenDialog.Value;
            }
            set
            {
                _showWelcomeScreenDialog = value;
                RegistrySettings.SaveUserSetting("ShowWelcomeScreenDialog", Convert.ToInt32(value));
            }
        }

        public static bool ShowFeedbackForm => RegistrySettings.GetDWordUserSetting("ShowFeedbackForm", 0, "Software\\Memos\\jalsaRen Outlook Client") == 1;

        public static bool UseLegacyWelcomeScreenDialog
        {
            get => RegistrySettings.GetDWordUserSetting("UseLegacyWelcomeScreenDialog", 0, "Software\\Memos\\jalsaRen Outlook Client") == 1;
            set => RegistrySettings.SaveUserSetting("UseLegacyWelcomeScreenDialog", Convert.ToInt32(value));
        }

        public static bool AllowImportDuringWelcomeScreenSignIn
        {
            get => RegistrySettings.GetDWordUserSetting("AllowImportDuringWelcomeScreenSignIn", 0, "Software\\Memos\\jalsaRen Outlook Client") == 1;
            set => RegistrySettings.SaveUserSetting("AllowImportDuringWelcomeScreenSignIn", Convert.ToInt32(value));
        }

        public static bool AllowShowDevTools => RegistrySettings.GetDWordUserSetting("AllowShowDevTools", 0, REGISTRY_KEY_SETTINGS) == 1;
        /// <summary>
        /// Defaults to 1, so acceleration is disabled unless a 0 is stored.
        /// </summary>
        public static bool DisableGpuAcceleration => RegistrySettings.GetDWordUserSetting("DisableGpuAcceleration", 1, REGISTRY_KEY_SETTINGS) == 1;

        public static string TrustedCertificatePublicKey
        {
            get => RegistrySettings.GetStringUserSetting("TrustedCertificatePublicKey", null, "Software\\Memos\\jalsaRen Outlook Client", false);
            set => RegistrySettings.SaveUserSetting("TrustedCertificatePublicKey", value, "Software\\Memos\\jalsaRen Outlook Client", false);
        }

        public static OfficeVersionType OfficeVersion
        {
            get => (OfficeVersionType)RegistrySettings.GetDWordUserSetting("OfficeVersion", (int)OfficeVersionType.Office2016, "Software\\Memos\\jalsaRen Outlook Client");
            set => RegistrySettings.SaveUserSetting("OfficeVersion", (int)value, "Software\\Memos\\jalsaRen Outlook Client");
        }

        /// <summary>
        /// Removes the value through the single-argument overload of RemoveUserSetting; which key
        /// that targets is decided by RegistrySettings.
        /// </summary>
        public static void RemoveUserNameChangeRequest()
        {
            RegistrySettings.RemoveUserSetting("UserNameChangeRequest");
        }

        /// <summary>
        /// Clears the five values memoised for the add-in app domain, so the next reads go to the
        /// registry. The path caches, InstallPath and the loopback address are not cleared.
        /// </summary>
        public static void ResetStaticCache()
        {
            _databaseConnectionString = null;
            _synchronized = null;
            _recreateDatabase = null;
            _showWelcomeScreenDialog = null;
            _databaseStructureCreated = null;
        }

        /// <summary>
        /// A notification is suppressed only when its entry exists and its date is today or later,
        /// so a date of today suppresses for the rest of that day. A missing or unparseable list
        /// yields false through the null-coalescing default. Reading the list also prunes expired
        /// entries.
        /// </summary>
        public static bool IsUnpaidInvoiceNotificationSuppressed(string notificationIdentifier)
        {
            DateTime expirationDate = default;
            return (GetSuppressUnpaidInvoicesNotificationsList()?.TryGetValue(notificationIdentifier, out expirationDate) ?? false) && expirationDate >= DateTime.Today;
        }

        /// <summary>
        /// Adds or replaces the entry, with today as the default date, and rewrites the whole list.
        /// When the stored list cannot be parsed, the getter returns null and this starts from an
        /// empty dictionary, so the rewrite replaces the unreadable data with just this entry.
        /// </summary>
        public static void SuppressUnpaidInvoicesNotificationTillDate(string notificationIdentifier, DateTime? date = null)
        {
            var sequence = GetSuppressUnpaidInvoicesNotificationsList() ?? new Dictionary<string, DateTime>();
            if (sequence.ContainsKey(notificationIdentifier))
            {
                sequence[notificationIdentifier] = date ?? DateTime.Today;
            }
            else
            {
                sequence.Add(notificationIdentifier, date ?? DateTime.Today);
            }

            SetSuppressUnpaidInvoicesNotificationsList(sequence);
        }

        /// <summary>
        /// Parses the stored key-value sequence and reads each value as a yyyy-MM-dd date. Entries
        /// dated before today are removed and the shorter list is written straight back, so a read
        /// can change the registry. A missing value, an invalid sequence, a bad date or a duplicate
        /// key, which makes ToDictionary throw, all give null; only exceptions are logged.
        /// </summary>
        private static IDictionary<string, DateTime> GetSuppressUnpaidInvoicesNotificationsList()
        {
            var sequence = RegistrySettings.GetStringUserSetting(
                    "SuppressUnpaidInvoicesNotificationsList",
                    null, "Software\\Memos\\jalsaRen Outlook Client", false);
            if (sequence == null)
            {
                return null;
            }

            var parser = new KeyValueSequenceBuilder();
            if (!parser.IsValidKeyValueSequence(sequence))
            {
                return null;
            }

            try
            {
                var result = parser
                    .ParseKeyValueSequence(sequence)
                    .ToDictionary(
                        x => x.Key,
                        y => DateTime.ParseExact(
                            y.Value, "yyyy-MM-dd", CultureInfo.InvariantCulture));

                if (result.Any(x => x.Value < DateTime.Today))
                {
                    result.RemoveAll(x => x.Value < DateTime.Today);

                    SetSuppressUnpaidInvoicesNotificationsList(result);
                }

                return result;
            }
            catch
            {
                Logger.LogError("Could not parse SuppressUnpaidInvoicesNotificationsList data");
            }

            return null;
        }

        /// <summary>
        /// Dates are written in the same invariant yyyy-MM-dd format the reader expects, so any
        /// time part is dropped.
        /// </summary>
        private static void SetSuppressUnpaidInvoicesNotificationsList(IDictionary<string, DateTime> suppressedUnpaidInvoicesNotifications)
        {
            var sequenceString = new KeyValueSequenceBuilder().ComposeKeyValueSequence(
                suppressedUnpaidInvoicesNotifications.ToDictionary(
                    x => x.Key,
                    y => y.Value.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture)), false);

            RegistrySettings.SaveUserSetting("SuppressUnpaidInvoicesNotificationsList", sequenceString, "Software\\Memos\\jalsaRen Outlook Client", false);
        }

        /// <summary>
        /// Null gives null. Any other text must parse as an Int64 or an InvalidOperationException
        /// is thrown, and that includes an empty string. "0" gives DateTime.MinValue.
        /// </summary>
        private static DateTime? ConvertTicksToDateTime(string input)
        {
            if (input == null)
            {
                return null;
            }

            if (!Int64.TryParse(input, out var output))
            {
                throw new InvalidOperationException(input + " colud not be converted to Int64");
            }

            return new DateTime(output);
        }
    }
}
