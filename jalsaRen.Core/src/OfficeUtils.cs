using System;
using System.Globalization;
using System.IO;
using System.Diagnostics;
using Microsoft.Win32;
using System.Reflection;
using jalsaRen.Core.Enums;

namespace jalsaRen.Core
{
    /// <summary>
    ///  Класс с функционалом, взаимодействует с офисом.
    /// </summary>
    public static class OfficeUtils
    {
        /// <summary>
        /// Значение, что параметр необязателен
        /// </summary>
        /// <remarks>
        ///  При использовании COM, если они объявлены, как object и они не обязательны - используется Type.Missing. При этом приходится каждый раз объявлять его.
        ///  Вместо этого можно применять это поле: оно делает тоже самое, что и Type.Missing, но не нужно дополнительно объявлять переменную.
        /// </remarks>
        public static readonly object MissingValue;

        /// <summary>
        ///  Значение Истина
        /// </summary>
        public static readonly object TRUE;

        /// <summary>
        /// Значение ложь
        /// </summary>
        public static readonly object FALSE;

        /// <summary>
        /// Версия Outlook 2003 (var 11.0)
        /// </summary>
        private const string OUTLOOK_2003_VERSION = "11.0";

        /// <summary>
        /// Версия Outlook 2007 (var 12.0)
        /// </summary>
        private const string OUTLOOK_2007_VERSION = "12.0";

        /// <summary>
        /// Версия Outlook 2010 (var 14.0)
        /// </summary>
        private const string OUTLOOK_2010_VERSION = "14.0";

        /// <summary>
        /// Версия Outlook 2013 (var 15.0)
        /// </summary>
        private const string OUTLOOK_2013_VERSION = "15.0";

        /// <summary>
        /// Версия Outlook 2016 (var 16.0)
        /// </summary>
        private const string OUTLOOK_2016_VERSION = "16.0";

        /// <summary>
        ///  Инициализирует статический экземпляр класса OfficeUtils.
        /// </summary>
        static OfficeUtils()
        {
            // The Is-flags are computed first because GetOfficeMajorVersion reads them; moving
            // these lines after it would always yield the 2003 values.
            IsOffice2003 = IsOutlookInstalled(OUTLOOK_2003_VERSION);
            IsOffice2007 = IsOutlookInstalled(OUTLOOK_2007_VERSION);
            IsOffice2010 = IsOutlookInstalled(OUTLOOK_2010_VERSION);
            IsOffice2013 = IsOutlookInstalled(OUTLOOK_2013_VERSION);
            IsOffice2016 = IsOutlookInstalled(OUTLOOK_2016_VERSION);

            OfficeSkinVersion currentOfficeStyle;
            // This preliminary OfficeVersion is needed by GetOutlookVersion, which finds the
            // executable through the InstallRoot key for that version.
            OfficeVersion = GetOfficeMajorVersion(out currentOfficeStyle);
            // SetOfficeVersion then replaces OfficeVersion with the value from the file version;
            // "11.0" is used when the executable cannot be found.
            SetOfficeVersion(GetOutlookVersion() ?? OUTLOOK_2003_VERSION);

            // These are assigned after the version detection, so code run from the calls above
            // must not read them yet.
            MissingValue = Missing.Value;
            TRUE = true;
            FALSE = false;

            // Office 2019 определяется по номеру билда пакета 16.0
            if (currentOfficeStyle == OfficeSkinVersion.Office2016 && OfficeBuild > 11001)
            {
                CurrentOfficeSkinVersion = OfficeSkinVersion.Office2019;
            }
            else
            {
                CurrentOfficeSkinVersion = currentOfficeStyle;
            }
        }

        /// <summary>
        ///  Задает OfficeVersion, OfficeMajorVersion, OfficeBuild, OfficeVersionType
        /// </summary>
        /// <remarks>
        ///  Данные значения берутся из versionString 
        /// </remarks>
        /// <param name="versionString">Строка в формате 11.0.6559.0000.</param>
        public static void SetOfficeVersion(string versionString)
        {
            if (string.IsNullOrEmpty(versionString))
            {
                throw new ArgumentNullException("versionString");
            }

            // Throws if the string is not a valid two- to four-part version.
            Version version = new Version(versionString);
            // Keeps only major.minor, e.g. "16.0.11001.20108" becomes "16.0", the form used in the
            // Office registry paths.
            OfficeVersion = version.ToString(2);
            OfficeMajorVersion = version.Major;
            // When Build is 0 the Revision is taken instead; e.g. "16.0.0.4266" yields 4266. For
            // "16.0" both are -1, so OfficeBuild becomes -1.
            OfficeBuild = version.Build > 0 ? version.Build : version.Revision;
            OfficeVersionType = GetOfficeVersionType(OfficeVersion);
        }

        /// <summary>
        /// Получение url страницы Outlook Today
        /// </summary>
        /// <returns> url начальной страницы.</returns>
        public static string GetOutlookTodayUrl()
        {
            // The language folder is the numeric LCID, e.g. 1033, combined under the Outlook
            // install path; a missing install path makes Path.Combine throw.
            return string.Format("res://{0}\\OUTLWVW.DLL/outlook.htm", Path.Combine(GetOutlookInstallationPath(OfficeVersion), GetOutlookLanguageCode().ToString()));
        }

        /// <summary>
        /// Gets or sets the версия оформления офиса
        /// </summary>
        /// <value> Версия оформления офиса.</value>
        public static OfficeSkinVersion CurrentOfficeSkinVersion { get; set; }

        /// <summary>
        /// Gets a value indicating whether the версия офиса is 2003
        /// </summary>
        /// <value> Значение версии офиса 2003.</value>
        public static bool IsOffice2003 { get; }

        /// <summary>
        /// Gets a value indicating whether the версия офиса is 2007
        /// </summary>
        /// <value> Значение версии офиса 2007.</value>
        public static bool IsOffice2007 { get; }

        /// <summary>
        /// Gets a value indicating whether the версия офиса is 2010
        /// </summary>
        /// <value> Значение версии офиса 2010.</value>
        public static bool IsOffice2010 { get; }

        /// <summary>
        /// Gets a value indicating whether the версия офиса is 2013
        /// </summary>
        /// <value> Значение версии офиса 2013.</value>
        public static bool IsOffice2013 { get; }

        /// <summary>
        /// Gets a value indicating whether the версия офиса is 2016
        /// </summary>
        /// <value> Значение версии офиса 2016.</value>
        public static bool IsOffice2016 { get; }

        /// <summary>
        /// Gets a value indicating whether the офиса is 64 bit
        /// </summary>
        /// <value> Значение открывается ли офис в 64-битном режиме.</value>
        public static bool IsOffice64Bit
        {
            get
            {
                // A Bitness value is only looked up for major version 14 and above; older versions
                // are always reported as 32-bit.
                if (OfficeMajorVersion >= 14)
                {
                    return IsOutlook64Bit(OfficeVersion);
                }

                return false;
            }
        }

        private static string GetOfficeMajorVersion(out OfficeSkinVersion officeStyle)
        {
            // Checked newest first, so when several versions are installed the highest one wins.
            if (IsOffice2016)
            {
                officeStyle = OfficeSkinVersion.Office2016;
                return OUTLOOK_2016_VERSION;
            }

            if (IsOffice2013)
            {
                officeStyle = OfficeSkinVersion.Office2013;
                return OUTLOOK_2013_VERSION;
            }

            if (IsOffice2010)
            {
                officeStyle = OfficeSkinVersion.Office2010;
                return OUTLOOK_2010_VERSION;
            }

            if (IsOffice2007)
            {
                officeStyle = OfficeSkinVersion.Office2007;
                return OUTLOOK_2007_VERSION;
            }

            officeStyle = OfficeSkinVersion.Office2003;
            return OUTLOOK_2003_VERSION;
        }

        /// <summary>
        ///  Версия офиса (2 цифры)
        /// </summary>
        public static string OfficeVersion { get; private set; }

        /// <summary>
        ///  Мажорная версия офиса (1 цифра)
        /// </summary>
        public static int OfficeMajorVersion { get; private set; }

        /// <summary>
        ///  Билд версия офиса
        /// </summary>
        public static int OfficeBuild { get; private set; }

        /// <summary>
        ///  Enumerator тип версии Outlook
        /// </summary>
        /// <value> Тип версии офиса.</value>
        public static OfficeVersionType OfficeVersionType { get; private set; }

		public static string GetOutlookExecutablePath()
		{
			string outlookInstallationPath = GetOutlookInstallationPath();
			if (String.IsNullOrEmpty(outlookInstallationPath))
			{
				return null;
			}

			return Path.Combine(outlookInstallationPath, Utility.OUTLOOK_PROCESS_NAME);
		}

		/// <summary>
		///  Получение версии офиса.
		/// </summary>
		/// <returns> Полная версия офиса.</returns>
		public static string GetOutlookVersion()
        {
			var executablePath = GetOutlookExecutablePath();
	        if (String.IsNullOrEmpty(executablePath))
	        {
		        return null;
	        }

	        if (!File.Exists(executablePath))
	        {
		        return null;
	        }

			return FileVersionInfo.GetVersionInfo(executablePath).ProductVersion;
		}

        /// <summary>
        ///  Получение пути до этого Outlook'а.
        /// </summary>
        /// <returns> Путь до Outlook.</returns>
        public static string GetOutlookInstallationPath()
        {
            return GetOutlookInstallationPath(OfficeVersion);
        }

        /// <summary>
        ///  Проверка, доступен ли список категорий Outlook в реестре текущего пользователя.
        /// </summary>
        /// <returns> True, если доступно.</returns>
        public static bool IsCategoryListAvailable()
        {
            var key = @"Software\Microsoft\Office\" + OfficeVersion + @"\Outlook\Categories";
            using (var categories = Registry.CurrentUser.OpenSubKey(key, false))
            {
                return categories != null;
            }
        }

        /// <summary>
        ///  Получает путь ключа реестра и имя настройки темы офиса для текущей версии
        /// </summary>
        /// <param name="path"> Путь ключа реестра.</param>
        /// <param name="keyName"> Имя ключа.</param>
        public static void GetOfficeThemeSettingRegistryKeyPathAndName(out string path, out string keyName)
        {
            GetOfficeThemeRegistryPathAndSettingName(OfficeVersionType, out path, out keyName);
        }

        /// <summary>
        ///  Получение реестра и имя настроек реестра
        /// </summary>
        /// <param name="version"> Enumerator версия офиса к которому относится.</param>
        /// <param name="path"> Путь ключа реестра.</param>
        /// <param name="keyName"> Имя ключа.</param>
        public static void GetOfficeThemeRegistryPathAndSettingName(OfficeVersionType version, out string path, out string keyName)
        {
            // The enum value is used as the major version number, e.g. 15 gives
            // "Software\Microsoft\Office\15.0\Common".
            path = string.Format(@"Software\Microsoft\Office\{0}.0\Common", (int)version);
            // Versions 15 and above store the theme under "UI Theme", older ones under "Theme".
            keyName = version >= OfficeVersionType.Office2013 ? "UI Theme" : "Theme";
        }

        /// <summary>
        ///  Получение темы офиса.
        /// </summary>
        /// <param name="version">Версия офиса.</param>
        /// <returns> Значение темы или null, если оно не задано.</returns>
        public static int? GetOfficeTheme(OfficeVersionType version)
        {
	        string path;
	        string keyName;
	        GetOfficeThemeRegistryPathAndSettingName(version, out path, out keyName);

			using (var key = Registry.CurrentUser.OpenSubKey(path))
			{
				if (key == null)
				{
					return null;
				}

				var value = key.GetValue(keyName);
				if (value == null)
				{
					return null;
				}

				// Convert.ToInt32 throws if the stored value is not numeric.
				return Convert.ToInt32(value);
			}
        }

        /// <summary>
        ///  Запускает outlook.
        /// </summary>
        /// <param name="path">Путь к открываемому файлу.</param>
        /// <exception cref="System.InvalidOperationException">Невозможно запустить Outlook.</exception>
        public static void StartOutlook(string path = null)
        {
	        var executablePath = GetOutlookExecutablePath();
	        if (String.IsNullOrEmpty(executablePath))
	        {
		        Logger.LogWarning("Unable to get full path of Outlook '" + OfficeVersion + "'");
				// Falls back to a bare file name, which is then resolved through the normal
				// process search path.
				executablePath = "OUTLOOK.EXE";
			}

            try
            {
                ProcessStartInfo psi = new ProcessStartInfo(executablePath);
                // With shell execute off, the file must be an executable; a document path cannot
                // be started directly.
                psi.UseShellExecute = false;
                if (!string.IsNullOrEmpty(path))
                {
                    string commandLineSwitch = string.Empty;
                    // .msg files are opened with "/f" and .eml files with "/eml"; any other path
                    // is passed with no switch.
                    if (path.EndsWith(".msg", StringComparison.InvariantCultureIgnoreCase))
                    {
                        commandLineSwitch = "/f";
                    }
                    else if (path.EndsWith(".eml", StringComparison.InvariantCultureIgnoreCase))
                    {
                        commandLineSwitch = "/eml";
                    }

                    // The path is quoted so spaces survive; Trim removes the leading space when no
                    // switch is used.
                    psi.Arguments = (commandLineSwitch + " \"" + path + "\"").Trim();
                }

                Process.Start(psi);
            }
            catch (Exception ex)
            {
                throw new InvalidOperationException("Unable to start Outlook '" + executablePath + "' with parameters '" + path + "'", ex);
            }
        }

        /// <summary>
        ///  Получение enumerator типа версии офиса из строки.
        /// </summary>
        /// <remarks>
        ///  Берет мажорную версию.
        /// </remarks>
        /// <param name="version">Строковый тип версии офиса.</param>
        /// <returns> Enumerator типа версии офиса.</returns>
        public static OfficeVersionType GetOfficeVersionType(string version)
        {
            if (string.IsNullOrEmpty(version))
            {
                throw new ArgumentNullException("version");
            }

            return GetOfficeVersionType(new Version(version));
        }

        /// <summary>
        ///  Получение enumerator типа версии офиса из класса тип версии офиса.
        /// </summary>
        /// <param name="version">Класс тип версии офиса.</param>
        /// <returns> Enumerator типа версии офиса.</returns>
        public static OfficeVersionType GetOfficeVersionType(Version version)
        {
            // The major number is cast directly, so a version that has no matching enum member
            // still yields an undefined enum value rather than an error.
            return (OfficeVersionType)version.Major;
        }

        /// <summary>
        /// Get two letter ISO name of outlook localization
        /// </summary>
        /// <returns>
        /// Returns the two-letter ISO language name of outlook version set in current user registry
        /// </returns>
        public static string GetOutlookTwoLetterISOLanguageCode()
        {
            // Throws if the LCID read from the registry is not a known culture.
            return new CultureInfo(GetOutlookLanguageCode()).TwoLetterISOLanguageName;
        }

        /// <summary>
        ///  Установка url страницы Outlook Today.
        /// </summary>
        /// <param name="url">Новое значение. Если пустое - значение удаляется.</param>
        /// <param name="previousUrl">Предыдущее значение.</param>
        /// <returns> True, если значение установлено.</returns>
        public static bool TrySetOutlookTodayUrl(string url, out string previousUrl)
        {
            previousUrl = null;
            string regPath = "SOFTWARE\\Microsoft\\Office\\" + OfficeVersion + @"\Outlook\Today";
            try
            {
                // CreateSubKey creates the Today key if it is missing, so previousUrl is null on
                // the first call.
                using (RegistryKey key = Registry.CurrentUser.CreateSubKey(regPath))
                {
                    if (key == null)
                    {
                        return false;
                    }

                    // The cast throws when URL is stored as a non-string kind; the catch below
                    // then reports failure.
                    previousUrl = (string)key.GetValue("URL");
                    if (string.IsNullOrEmpty(url))
                    {
                        // Passing false means a missing URL value is not an error.
                        key.DeleteValue("URL", false);
                    }
                    else
                    {
                        key.SetValue("URL", url);
                    }

                    return true;
                }
            }
            catch (Exception ex)
            {
                Logger.LogWarning("Unable to set outlook today url '" + regPath + "'", ex);
                return false;
            }
        }

        private static int GetOutlookLanguageCode()
        {
            string path = "Software\\Microsoft\\Office\\" + OfficeVersion;

            RegistryKey key = null;
            object result = null;

            // The per-user UI language comes first, then the machine SKU language, then 1033 (US
            // English).
            using (key = Registry.CurrentUser.OpenSubKey(path + "\\Outlook", false))
            {
                if (key != null)
                {
                    result = key.GetValue("LastUILanguage");
                    if (result != null)
                    {
                        return Convert.ToInt32(result);
                    }
                }
            }

            using (key = Registry.LocalMachine.OpenSubKey(path + "\\Common\\LanguageResources", false))
            {
                if (key != null)
                {
                    result = key.GetValue("SKULanguage");
                    if (result != null)
                    {
                        return Convert.ToInt32(result);
                    }
                }
            }

            return 1033;
        }

        private static string GetOutlookInstallationPath(string version)
        {
            // The install path is read from HKLM only; a missing key or empty Path both count as
            // "not installed".
            using (RegistryKey rootKey = Registry.LocalMachine.OpenSubKey(String.Format(@"Software\Microsoft\Office\{0}\Outlook\InstallRoot", version)))
            {
                if (rootKey == null)
                {
                    return null;
                }

                string path = rootKey.GetValue("Path") as string;
                if (!String.IsNullOrEmpty(path))
                {
                    return path;
                }
            }

            return null;
        }

        private static bool IsOutlookInstalled(string version)
        {
            return !string.IsNullOrEmpty(GetOutlookInstallationPath(version));
        }

        private static bool IsOutlook64Bit(string version)
        {
            RegistryKey outlookClientKey = null;
            bool is64Bit;
            try
            {
                outlookClientKey = Registry.LocalMachine.OpenSubKey("Software\\Microsoft\\Office\\" + version + "\\Outlook", false);
                if (outlookClientKey == null) 
                {
                    return false;
                }

                string bitness = (string)outlookClientKey.GetValue("Bitness");
                if (string.IsNullOrEmpty(bitness))
                {
                    return false;
                }

                // The comparison is case-sensitive, so only the exact text "x64" counts as 64-bit.
                is64Bit = string.Compare(bitness, "x64") == 0;
            }
            catch (Exception ex)
            {
                // The key is still closed by the finally block when this exception is raised.
                throw new Exception($"Cannot read Outlook bitness from the registry.", ex);
            }
            finally
            {
                if (outlookClientKey != null)
                {
                    outlookClientKey.Close();
                }
            }

            return is64Bit;
        }
    }
}
