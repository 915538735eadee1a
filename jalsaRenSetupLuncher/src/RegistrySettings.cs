/*
 * Keeps a snapshot of per-user values under the HKCU jalsaRen key. The constructor reads each
 * value once, Save writes the snapshot back to the same key, and CreateArguments turns the
 * non-empty values into quoted msiexec properties. Registry errors are logged when a logger was
 * given and otherwise ignored.
 */
using System;

using Microsoft.Win32;
using log4net;

namespace jalsaRenSetupLuncher
{
    class RegistrySettings
    {
        /// <summary>
        /// Path relative to HKEY_CURRENT_USER, used for both reading and writing.
        /// </summary>
        public const string REGISTRY_KEY = @"Software\Memos\jalsaRen Outlook Client";

        private ILog logger;

        // Registry values
        private string username;
        private string password;
        private string dbConnectionString;
        private string server;
        private string lastChangedId;
        private string culture;
        /// <summary>
        /// Stays 0 when the Synchronized value is missing or not a number.
        /// </summary>
        private int isSynchronized;

        // Restore values from registry when start.
        // Save values to registry after MSI installation finish

        private string getRegistryValue(string name)
        {
            // A missing key, a missing value or any exception gives an empty string, so no field
            // is null after the constructor.
            try
            {
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(REGISTRY_KEY, false))
                {
                    if (key == null)
                    {
                        return string.Empty;
                    }
                    if (key.GetValue(name) == null)
                    {
                        return string.Empty;
                    }
                    return key.GetValue(name).ToString();
                }
            }
            catch (Exception e)
            {
                if (logger != null)
                    logger.Error(e);
                return string.Empty;
            }
        }

        /// <summary>
        /// SetValue picks the registry kind from the object, so the int Synchronized becomes a
        /// DWORD and strings become string values. A missing key means nothing is written and
        /// nothing is logged.
        /// </summary>
        private void setRegistryValue(string name, object value)
        {
            try
            {
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(REGISTRY_KEY, true))
                {
                    if (key == null)
                    {
                        return;
                    }
                    key.SetValue(name, value);
                }
            }
            catch (Exception e)
            {
                if (logger != null)
                    logger.Error(e);
            }
        }

        public string Username
        {
            get
            {
                return username;
            }
        }

        public string Password
        {
            get
            {
                return password;
            }
        }

        public string DbConnectionString
        {
            get
            {
                return dbConnectionString;
            }
        }

        public string Server
        {
            get
            {
                return server;
            }
        }

        public string LastChangedId
        {
            get
            {
                return lastChangedId;
            }
        }

        public string Culture
        {
            get
            {
                return culture;
            }
        }

        public int IsSynchronized
        {
            get
            {
                return isSynchronized;
            }
        }

        public RegistrySettings(ILog logger)
        {
            this.logger = logger;
            username = getRegistryValue("Username");
            password = getRegistryValue("Password");
            server = getRegistryValue("Server");
            dbConnectionString = getRegistryValue("DatabaseConnectionString");
            culture = getRegistryValue("Culture");
            lastChangedId = getRegistryValue("LastChangeId");
            isSynchronized = 0;
            // TryParse sets isSynchronized to 0 when the text is empty or not a number.
            int.TryParse(getRegistryValue("Synchronized"), out isSynchronized);
        }

        public void Save()
        {
            // Every string field is written, so a value missing before the install comes back as
            // an empty string.
            setRegistryValue("Username", username);
            setRegistryValue("Password", password);
            setRegistryValue("Server", server);
            setRegistryValue("DatabaseConnectionString", dbConnectionString);
            setRegistryValue("Culture", culture);
            // LastChangeId is restored only when Synchronized was 1.
            if (isSynchronized == 1)
            {
                setRegistryValue("LastChangeId", lastChangedId);
            }
            setRegistryValue("Synchronized", isSynchronized);
        }

        private static string quoteArgument(string value)
        {
            // Doubles embedded quotes and wraps the value in quotes, e.g. ab"c becomes "ab""c".
            return "\"" + value.Replace("\"", "\"\"") + "\"";
        }

        /// <summary>
        /// Empty values are skipped; values are quoted. Example: username "user1" and culture "cs-CZ" give "
        /// WS_USERNAME="user1" CULTURE="cs-CZ"".
        /// </summary>
        public string CreateArguments()
        {
            // Each property starts with a space, so a non-empty result begins with one, and an
            // empty string is returned when all five values are empty. Server maps to SERVER_NAME
            // and the connection string to CONN_STRING.
            string result = string.Empty;
            if (!string.IsNullOrEmpty(username))
            {
                result += " WS_USERNAME=" + quoteArgument(username);
            }
            if (!string.IsNullOrEmpty(password))
            {
                result += " WS_PASSWORD=" + quoteArgument(password);
            }
            if (!string.IsNullOrEmpty(dbConnectionString))
            {
                result += " CONN_STRING=" + quoteArgument(dbConnectionString);
            }
            if (!string.IsNullOrEmpty(server))
            {
                result += " SERVER_NAME=" + quoteArgument(server);
            }
            if (!string.IsNullOrEmpty(culture))
            {
                result += " CULTURE=" + quoteArgument(culture);
            }
            return result;
        }
    }
}
