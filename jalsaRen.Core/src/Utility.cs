using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Net;
using System.Reflection;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Xml;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace jalsaRen.Core
{
    /// <summary>
    /// Small helpers about the running environment and about strings.
    /// </summary>
    public static class Utility
    {
        public const string OUTLOOK_PROCESS_NAME = "OUTLOOK.EXE";
        public const string OUTLOOK_PROCESS_NAME_SHORT = "OUTLOOK";

        /// <summary>
        /// Range of the SQL smalldatetime type: 1.1.1900 to 6.6.2079 23:59.
        /// </summary>
        public static readonly DateTime SmallDateTimeMinValue = new DateTime(1900, 1, 1);
        public static readonly DateTime SmallDateTimeMaxValue = new DateTime(2079, 6, 6, 23, 59, 0);

        /// <summary>
        /// Earliest value a date column of the given SQL type holds (datetime starts 1.1.1753).
        /// </summary>
        public static DateTime GetMinimumDateTimeValue(Enums.DateTimeDataType dataType)
        {
            return dataType == Enums.DateTimeDataType.Date ? DateTime.MinValue : dataType == Enums.DateTimeDataType.SmallDateTime ? SmallDateTimeMinValue : System.Data.SqlTypes.SqlDateTime.MinValue.Value;
        }

        /// <summary>
        /// Latest value a date column of the given SQL type holds.
        /// </summary>
        public static DateTime GetMaximumDateTimeValue(Enums.DateTimeDataType dataType)
        {
            return dataType == Enums.DateTimeDataType.Date ? DateTime.MaxValue.Date : dataType == Enums.DateTimeDataType.SmallDateTime ? SmallDateTimeMaxValue : System.Data.SqlTypes.SqlDateTime.MaxValue.Value;
        }

        /// <summary>
        /// Friendly name of the application domain the Outlook add-in runs in.
        /// </summary>
        private const string ADDIN_APP_DOMAIN_NAME = "jalsaRen-CRM Outlook Addin";

        public static bool IsInsideAddinAppDomain()
        {
            return AppDomain.CurrentDomain.FriendlyName == ADDIN_APP_DOMAIN_NAME;
        }

        /// <summary>
        /// True inside Outlook or inside the agent program (jalsaRenAgent.exe).
        /// </summary>
        public static bool IsInsideOutlookOrAgent()
        {
            using (var process = Process.GetCurrentProcess())
            {
                return string.Equals(process.ProcessName, OUTLOOK_PROCESS_NAME_SHORT, StringComparison.OrdinalIgnoreCase)
                    || string.Equals(process.ProcessName, Path.GetFileNameWithoutExtension(ApplicationSettings.AGENT_APPLICATION_FILENAME), StringComparison.OrdinalIgnoreCase);
            }
        }

        /// <summary>
        /// True inside the Outlook process.
        /// </summary>
        public static bool IsInsideOutlook()
        {
            using (var process = Process.GetCurrentProcess())
            {
                return string.Equals(process.ProcessName, OUTLOOK_PROCESS_NAME_SHORT, StringComparison.OrdinalIgnoreCase);
            }
        }

        /// <summary>
        /// True on Windows 11 (Windows NT 10.0 from build 22000 on).
        /// </summary>
        public static bool IsWindows11()
        {
            var version = Environment.OSVersion;
            return version.Platform == PlatformID.Win32NT && version.Version.Major >= 10 && version.Version.Build >= 22000;
        }

        /// <summary>
        /// Joins the two parts, or gives emptyValue when either part is empty.
        /// </summary>
        public static string IsNullOrEmpty(string emptyValue, string part1, string part2)
        {
            return string.IsNullOrEmpty(part1) || string.IsNullOrEmpty(part2) ? emptyValue : part1 + part2;
        }

        /// <summary>
        /// True inside the web service (an ASP.NET hosted application).
        /// </summary>
        public static bool IsInsideWebService()
        {
            return System.Web.Hosting.HostingEnvironment.IsHosted;
        }

        /// <summary>
        /// True inside the server's timer program (its entry assembly is named after the timer).
        /// </summary>
        public static bool IsInsideTimer()
        {
            var entryAssembly = Assembly.GetEntryAssembly();
            return entryAssembly != null && entryAssembly.GetName().Name.IndexOf("Timer", StringComparison.OrdinalIgnoreCase) >= 0;
        }

        /// <summary>
        /// True when the exception, or one of its inner exceptions, is an HTTP 401 answer.
        /// </summary>
        public static bool IsAuthenticationException(Exception exception)
        {
            for (var ex = exception; ex != null; ex = ex.InnerException)
            {
                if ((ex as WebException)?.Response is HttpWebResponse response && response.StatusCode == HttpStatusCode.Unauthorized)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// True for a Guid and for a text that parses as one.
        /// </summary>
        public static bool IsGuid(object value)
        {
            return value is Guid || (value is string text && Guid.TryParse(text, out _));
        }

        /// <summary>
        /// True when the process runs under the current user's account; a process whose owner
        /// cannot be read (another user's) counts as not owned.
        /// </summary>
        public static bool IsCurrentUserProcessOwner(Process process)
        {
            IntPtr token = IntPtr.Zero;
            try
            {
                if (!OpenProcessToken(process.Handle, TOKEN_QUERY, out token))
                {
                    return false;
                }
                using (var owner = new WindowsIdentity(token))
                using (var current = WindowsIdentity.GetCurrent())
                {
                    return owner.User != null && owner.User.Equals(current.User);
                }
            }
            catch (Exception ex) when (ex is Win32Exception || ex is InvalidOperationException || ex is UnauthorizedAccessException)
            {
                return false;
            }
            finally
            {
                if (token != IntPtr.Zero)
                {
                    CloseHandle(token);
                }
            }
        }

        private const uint TOKEN_QUERY = 0x0008;

        [DllImport("advapi32.dll", SetLastError = true)]
        private static extern bool OpenProcessToken(IntPtr processHandle, uint desiredAccess, out IntPtr tokenHandle);

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool CloseHandle(IntPtr handle);

        /// <summary>
        /// Drops the characters XML cannot hold and shortens the text to maxLength (see Trim).
        /// </summary>
        public static string FormatStringForXml(string text, int maxLength, bool trimWhiteSpaces)
        {
            if (text == null)
            {
                return null;
            }
            var valid = new string(text.Where(XmlConvert.IsXmlChar).ToArray());
            return Trim(valid, maxLength, trimWhiteSpaces, false);
        }

        /// <summary>
        /// Starts OutlookRestarter.exe from the install folder and does not wait; that program closes
        /// Outlook and opens it again (it is not part of this code base).
        /// </summary>
        public static void RestartOutlook(string installPath)
        {
            using (Process.Start(new ProcessStartInfo(Path.Combine(installPath, "OutlookRestarter.exe")) { UseShellExecute = false }))
            {
            }
        }

        /// <summary>
        /// Starts the process with administrator rights (the system may ask the user).
        /// </summary>
        public static Process RunEvaluated(ProcessStartInfo startInfo)
        {
            startInfo.UseShellExecute = true;
            startInfo.Verb = "runas";
            return Process.Start(startInfo);
        }

        /// <summary>
        /// Drops the characters XML cannot hold, lone surrogate halves included.
        /// </summary>
        public static string RemoveInvalidCodePointsAndXmlCharacters(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return text;
            }

            var result = new StringBuilder(text.Length);
            for (var i = 0; i < text.Length; i++)
            {
                if (char.IsHighSurrogate(text[i]) && i + 1 < text.Length && char.IsLowSurrogate(text[i + 1]))
                {
                    result.Append(text[i]).Append(text[++i]);
                }
                else if (XmlConvert.IsXmlChar(text[i]))
                {
                    result.Append(text[i]);
                }
            }
            return result.ToString();
        }

        public static bool IsInsideNUnit()
        {
            return AppDomain.CurrentDomain.GetAssemblies()
                .Any(a => a.FullName.StartsWith("nunit.framework", StringComparison.OrdinalIgnoreCase));
        }

        public static bool IsInsideVisualStudio()
        {
            using (var process = Process.GetCurrentProcess())
            {
                return string.Equals(process.ProcessName, "devenv", StringComparison.OrdinalIgnoreCase);
            }
        }

        /// <summary>
        /// A development build is one compiled without optimizations (a debug build).
        /// </summary>
        public static bool IsDevVersion()
        {
            var debuggable = (DebuggableAttribute)Attribute.GetCustomAttribute(typeof(Utility).Assembly, typeof(DebuggableAttribute));
            return debuggable != null && debuggable.IsJITOptimizerDisabled;
        }

        public static bool Is64Bit()
        {
            return Environment.Is64BitProcess;
        }

        public static bool Is32Bit()
        {
            return !Is64Bit();
        }

        /// <summary>
        /// A culture is supported when the application is translated into its language.
        /// </summary>
        public static bool IsCultureSupported(CultureInfo culture)
        {
            return culture != null && Languages.LANGUAGES.Contains(culture.TwoLetterISOLanguageName);
        }

        public static string GetFirtsNotEmptyValueOrEmptyString(params string[] values)
        {
            return values?.FirstOrDefault(value => !string.IsNullOrEmpty(value)) ?? string.Empty;
        }

        /// <summary>
        /// Replaces every run of white space by one space.
        /// </summary>
        public static string NormalizeWhiteSpaces(string text)
        {
            return text == null ? null : Regex.Replace(text, @"\s+", " ");
        }

        /// <summary>
        /// Doubles single quotes so the text can stand inside a quoted SQL literal.
        /// </summary>
        public static string EscapeStringForSQLQuery(string text)
        {
            return text?.Replace("'", "''");
        }

        /// <summary>
        /// Bracketed, comma separated column list; no columns select all ("*").
        /// </summary>
        public static string GetColumnsForSelect(string[] fields)
        {
            if (fields == null || fields.Length == 0)
            {
                return "*";
            }
            return string.Join(", ", fields.Select(field => "[" + field + "]"));
        }

        /// <summary>
        /// Removes the text between each pair of delimiters, keeping the delimiters.
        /// </summary>
        public static string RemoveTextBetweenDelimiters(string text, char delimiter)
        {
            if (string.IsNullOrEmpty(text))
            {
                return text;
            }

            var result = new StringBuilder(text.Length);
            var inside = false;
            foreach (var c in text)
            {
                if (c == delimiter)
                {
                    inside = !inside;
                    result.Append(c);
                }
                else if (!inside)
                {
                    result.Append(c);
                }
            }
            return result.ToString();
        }

        /// <summary>
        /// Shortens the text to at most maxLength characters, without trimming white space or adding "...".
        /// </summary>
        public static string Trim(string text, int maxLength)
        {
            return Trim(text, maxLength, false, false);
        }

        /// <summary>
        /// Shortens the text to at most maxLength characters; optionally trims white space first
        /// and ends a shortened text with "...".
        /// </summary>
        public static string Trim(string text, int maxLength, bool trimWhiteSpaces, bool addEllipsis)
        {
            if (text == null)
            {
                return null;
            }
            if (trimWhiteSpaces)
            {
                text = text.Trim();
            }
            if (text.Length <= maxLength)
            {
                return text;
            }
            return addEllipsis && maxLength > 3
                ? text.Substring(0, maxLength - 3) + "..."
                : text.Substring(0, maxLength);
        }

        /// <summary>
        /// Opens the page in the default web browser.
        /// </summary>
        public static void DisplayWebPage(string url)
        {
            if (string.IsNullOrEmpty(url))
                return;

            Process.Start(new ProcessStartInfo(url) { UseShellExecute = true });
        }

        /// <summary>
        /// Address of a knowledge base article: the short code after the knowledge base address.
        /// </summary>
        public static string GetKbUrl(string shortCode) => ApplicationSettings.KNOWLEDGE_BASE_URL + shortCode;

        /// <summary>Opens the knowledge base article with this short code in the browser.</summary>
        public static void GoToKbUrl(string shortCode) => DisplayWebPage(GetKbUrl(shortCode));

        /// <summary>
        /// The text cut to at most maxLength characters at the last word boundary (a single word longer
        /// than that is cut inside it); a shorter text is returned as it is.
        /// </summary>
        public static string CropByWords(string text, int maxLength)
        {
            if (text == null || text.Length <= maxLength)
                return text;

            int end = text.LastIndexOf(' ', maxLength);
            return (end > 0 ? text.Substring(0, end) : text.Substring(0, maxLength)).TrimEnd();
        }

        /// <summary>Ends the agent program (jalsaRenAgent.exe) started from the install folder.</summary>
        public static void KillAgent(string installPath)
        {
            foreach (Process process in Process.GetProcessesByName(ApplicationSettings.AGENT_APPLICATION_ASSEMBLYNAME))
            {
                using (process)
                {
                    try
                    {
                        if (string.IsNullOrEmpty(installPath) || process.MainModule.FileName.StartsWith(installPath, StringComparison.OrdinalIgnoreCase))
                            process.Kill();
                    }
                    catch (Exception ex)
                    {
                        Logger.LogWarning("Unable to end the agent: " + ex.Message);
                    }
                }
            }
        }

        /// <summary>Signs in under the user name that the server renamed the user to.</summary>
        public static void ChangeUserName(string newUserName)
        {
            ApplicationSettings.UserName = newUserName;
        }

        /// <summary>
        /// Address of a page of the web administration beside the web service: the page path, the
        /// given query and the signed-in user (and session, when there is one) as query parameters.
        /// </summary>
        public static string GetAdministrationPortalUrl(string server, string userName, Guid userGuid, string page, string urlParams, Guid? sessionId)
        {
            var query = new System.Collections.Generic.List<string>();
            if (!string.IsNullOrEmpty(urlParams))
                query.Add(urlParams);
            query.Add("user=" + Uri.EscapeDataString(userName ?? string.Empty));
            query.Add("userGuid=" + userGuid);
            if (sessionId.HasValue)
                query.Add("sessionId=" + sessionId.Value);

            return server.TrimEnd('/') + "/" + (page ?? string.Empty).TrimStart('/') + "?" + string.Join("&", query);
        }

        /// <summary>
        /// True for null and for a database null.
        /// </summary>
        public static bool IsNullOrDbNull(object value)
        {
            return value == null || value is DBNull;
        }

        /// <summary>
        /// Handle of the main window of the current process (Outlook, the agent or the program).
        /// </summary>
        public static IntPtr GetMainWindowHandle()
        {
            using (var process = Process.GetCurrentProcess())
            {
                return process.MainWindowHandle;
            }
        }

        /// <summary>
        /// True on Windows 10 version 1607 (build 14393) or newer.
        /// </summary>
        public static bool IsWindows10V1607OrNewer()
        {
            var version = Environment.OSVersion;
            return version.Platform == PlatformID.Win32NT && version.Version.Major >= 10 && version.Version.Build >= 14393;
        }

        /// <summary>
        /// True inside the administration program.
        /// </summary>
        public static bool IsInsideAdminApp()
        {
            return IsInsideProcess("AdministrationApp");
        }

        /// <summary>
        /// True inside Word (the Word add-in).
        /// </summary>
        public static bool IsInsideWordApp()
        {
            return IsInsideProcess("WINWORD");
        }

        /// <summary>
        /// True inside Excel (the Excel add-in).
        /// </summary>
        public static bool IsInsideExcelApp()
        {
            return IsInsideProcess("EXCEL");
        }

        private static bool IsInsideProcess(string processName)
        {
            using (var process = Process.GetCurrentProcess())
            {
                return string.Equals(process.ProcessName, processName, StringComparison.OrdinalIgnoreCase);
            }
        }

        /// <summary>
        /// The colour mode of Windows apps, read from the user's personalization settings (light when unset).
        /// </summary>
        public static Enums.WindowsColorMode GetCurrentWindowsColorMode()
        {
            using (var key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Themes\Personalize"))
            {
                return key?.GetValue("AppsUseLightTheme") is int useLightTheme && useLightTheme == 0
                    ? Enums.WindowsColorMode.DarkMode
                    : Enums.WindowsColorMode.LightMode;
            }
        }

        /// <summary>
        /// Splits "DOMAIN\user" or "user@domain" into the user name (returned) and the domain (empty when none).
        /// </summary>
        public static string GetUserNameAndDomain(string userNameWithDomain, out string domain)
        {
            domain = string.Empty;
            if (string.IsNullOrEmpty(userNameWithDomain))
                return userNameWithDomain;

            int backslash = userNameWithDomain.IndexOf('\\');
            if (backslash >= 0)
            {
                domain = userNameWithDomain.Substring(0, backslash);
                return userNameWithDomain.Substring(backslash + 1);
            }

            int at = userNameWithDomain.IndexOf('@');
            if (at >= 0)
            {
                domain = userNameWithDomain.Substring(at + 1);
                return userNameWithDomain.Substring(0, at);
            }

            return userNameWithDomain;
        }

        private static readonly string[] FullNameColorCodes =
        {
            "#D13438", "#CA5010", "#986F0B", "#498205", "#038387", "#0078D4", "#8764B8", "#C239B3", "#7A7574", "#004E8C"
        };

        /// <summary>
        /// HTML colour code of the avatar background for a name: the same name always gives the same colour.
        /// </summary>
        public static string GetColorCodeByFullName(string fullName)
        {
            int hash = 0;
            foreach (char c in fullName ?? string.Empty)
                hash = unchecked(hash * 31 + char.ToUpperInvariant(c));

            return FullNameColorCodes[(hash & int.MaxValue) % FullNameColorCodes.Length];
        }

        /// <summary>
        /// Converts the text value of a table definition entry to the given type (the text itself when no type is given).
        /// </summary>
        public static object GetObject(string value, Type type)
        {
            if (type == null || type == typeof(string))
                return value;
            if (type == typeof(Guid))
                return new Guid(value);
            if (type.IsEnum)
                return Enum.Parse(type, value);

            return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }

        private static readonly Regex UniqueSuffix = new Regex(@"^(?<value>.*) \((?<number>\d+)\)$");

        /// <summary>
        /// The first e-mail address a user item holds, or null.
        /// </summary>
        public static string GetUserEmail(jalsaRen.Core.Data.OutlookItem user)
        {
            if (user == null)
                return null;

            return new[] { user["Email1Address"] as string, user["Email2Address"] as string }.FirstOrDefault(x => !string.IsNullOrEmpty(x));
        }

        /// <summary>
        /// "Value" becomes "Value (1)", "Value (1)" becomes "Value (2)".
        /// </summary>
        public static string AppendOrIncreaseUniqueSuffix(string value)
        {
            var match = UniqueSuffix.Match(value);
            return match.Success
                ? string.Format("{0} ({1})", match.Groups["value"].Value, long.Parse(match.Groups["number"].Value) + 1)
                : value + " (1)";
        }

        /// <summary>
        /// Composes the FileAs of every contact and user of the synchronized folders again (after the
        /// full name format changed) and saves those that differ; then the request is cleared.
        /// </summary>
        public static void UpdateFullNameRelatedFields(jalsaRen.Core.Interfaces.IItemStore itemStore, System.Collections.Generic.IEnumerable<jalsaRen.Core.Xml.SynchronizationSettings.SynchronizationItem> items)
        {
            foreach (var folder in items.Select(x => x.Folder).Where(x => x == "Contacts" || x == "Users"))
            {
                foreach (var item in itemStore.SearchItems("ItemState <> " + (int)jalsaRen.Core.Data.ItemState.isRemoved, folder))
                {
                    var fullName = NamingStandards.ComposeFullName(itemStore, item);
                    if (fullName != item["FileAs"] as string)
                    {
                        item["FileAs"] = fullName;
                        itemStore.SaveItem(item);
                    }
                }
            }

            ApplicationSettings.UpdateFullNameRelatedFieldsRequested = false;
        }
    }
}
