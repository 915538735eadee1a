/*
 * Carries the client's connection and user settings across a reinstall and builds the msiexec
 * arguments for it. The constructor takes a snapshot of ApplicationSettings values;
 * ExportLayoutAndSettings saves two registry subkeys to .reg files, and ImportLayoutAndSettings
 * writes the snapshot back and re-imports those files. CreateArguments and CreateUpdateArguments
 * turn the snapshot into msiexec properties, while IsBundleInstalled and GetUninstallArgs search
 * the machine's Uninstall registry entries.
 */
using Microsoft.Win32;
using System;
using System.Text;

namespace jalsaRen.Core.Setup
{
    public class SetupRegistrySettings : RegistrySettings
    {
        private const string UNINSTALL_SUB_KEY = @"Software\Microsoft\Windows\CurrentVersion\Uninstall";

        public Guid? UserGuid { get; private set; }
        public String UserName { get; private set; }
        public String Password { get; private set; }
        public String DbConnectionString { get; private set; }
        public String Server { get; private set; }
        public String Culture { get; private set; }
        public String InstallPath { get; private set; }
        public String DatabaseUniqueId { get; private set; }
        public Boolean DomainLoginUsed { get; private set; }
        public String ServerDomainName { get; private set; }
        public String CompanyName { get; private set; }
        public String SupportMail { get; private set; }
        public Boolean Synchronized { get; private set; }
        public long LastChangeId { get; private set; }

        /// <summary>
        /// The snapshot is taken here, so the object must be created while ApplicationSettings
        /// still holds the values to keep.
        /// </summary>
        public SetupRegistrySettings()
        {
            this.UserGuid = ApplicationSettings.UserGuid;
            this.UserName = ApplicationSettings.UserName;
            this.Password = ApplicationSettings.Password;
            this.Server = ApplicationSettings.Server;
            this.DbConnectionString = ApplicationSettings.DatabaseConnectionString;
            this.Culture = ApplicationSettings.Culture;
            this.DatabaseUniqueId = ApplicationSettings.UniqueId;
            this.DomainLoginUsed = ApplicationSettings.DomainLoginUsed;
            this.ServerDomainName = ApplicationSettings.ServerDomainName;
            this.CompanyName = ApplicationSettings.CompanyName;
            this.SupportMail = ApplicationSettings.SupportMail;
            this.Synchronized = ApplicationSettings.Synchronized;
            this.LastChangeId = ApplicationSettings.LastChangeId;
            this.InstallPath = ApplicationSettings.InstallPath;
        }

        public void ExportLayoutAndSettings()
        {
            this.ExportRegistryFolder("Layouts", "Layouts.reg");
            this.ExportRegistryFolder("jalsaRenSettings", "jalsaRenSettings.reg");
        }

        public void ImportLayoutAndSettings()
        {
            // InstallPath is not written back; it is used only for the update arguments.
            ApplicationSettings.UserGuid = this.UserGuid;
            ApplicationSettings.UserName = this.UserName;
            ApplicationSettings.Password = this.Password;
            ApplicationSettings.Server = this.Server;
            ApplicationSettings.DatabaseConnectionString = this.DbConnectionString;
            ApplicationSettings.Culture = this.Culture;
            ApplicationSettings.UniqueId = this.DatabaseUniqueId;
            ApplicationSettings.DomainLoginUsed = this.DomainLoginUsed;
            ApplicationSettings.ServerDomainName = this.ServerDomainName;
            ApplicationSettings.CompanyName = this.CompanyName;
            ApplicationSettings.SupportMail = this.SupportMail;
            ApplicationSettings.Synchronized = this.Synchronized;
            ApplicationSettings.LastChangeId = this.LastChangeId;

            // The names match the files written by ExportLayoutAndSettings; each file is deleted
            // after import, so a second call finds nothing and does nothing.
            this.ImportRegistryFolder("Layouts.reg");
            this.ImportRegistryFolder("jalsaRenSettings.reg");
        }

        public string CreateArguments()
        {
            // Only five of the snapshot values become properties; each is skipped when empty and
            // begins with a space. Example: a UserName of a"b gives WS_USERNAME="a""b".
            var arguments = new StringBuilder();

            if (!string.IsNullOrEmpty(this.UserName))
            {
                arguments.AppendFormat(" WS_USERNAME=\"{0}\"", EscapeArgumentValue(UserName));
            }

            if (!string.IsNullOrEmpty(this.Password))
            {
                // The doubled-quote form is what Installer.MaskSecrets expects when it hides the
                // password in logs.
                arguments.AppendFormat(" WS_PASSWORD=\"{0}\"", EscapeArgumentValue(Password));
            }

            if (!string.IsNullOrEmpty(this.DbConnectionString))
            {
                arguments.AppendFormat(" CONN_STRING=\"{0}\"", EscapeArgumentValue(DbConnectionString));
            }

            if (!string.IsNullOrEmpty(this.Server))
            {
                arguments.AppendFormat(" SERVER_NAME=\"{0}\"", EscapeArgumentValue(Server));
            }

            if (!string.IsNullOrEmpty(this.Culture))
            {
                arguments.AppendFormat(" CULTURE=\"{0}\"", EscapeArgumentValue(Culture));
            }

            return arguments.ToString();
        }

        public string CreateUpdateArguments()
        {
            string arguments = CreateArguments();
            // When Utility.Is64Bit returns true and InstallPath is C:\App, the result ends with
            // INSTALLLOCATION64="C:\App"; InstallPath is appended without quote doubling.
            string installLocationParameterName = Utility.Is64Bit() ? "INSTALLLOCATION64" : "INSTALLLOCATION";
            return arguments + " " + installLocationParameterName + "=\"" + this.InstallPath + "\"";
        }

        public bool IsBundleInstalled(out string bundleCachePath)
        {
            bundleCachePath = null;

            // The default registry view is searched first; on a 64-bit system the 32-bit view,
            // where 32-bit installers register, is searched as well.
            using (var openedKey = Registry.LocalMachine.OpenSubKey(UNINSTALL_SUB_KEY, false))
            {
                if (IsBundleInstalled(openedKey, out bundleCachePath))
                {
                    return true;
                }
            }

            if (Utility.Is64Bit())
            {
                using (RegistryKey hkml = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32))
                using (RegistryKey newKey = hkml.OpenSubKey(UNINSTALL_SUB_KEY))
                {
                    if (IsBundleInstalled(newKey, out bundleCachePath))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// A bundle is an entry whose DisplayName starts with "jalsaRen-CRM" and that has a
        /// BundleVersion. Convert.ToString turns a missing value into an empty string.
        /// </summary>
        private bool IsBundleInstalled(RegistryKey key, out string bundleCachePath)
        {
            bundleCachePath = null;

            // The first matching subkey wins; bundleCachePath is empty when that entry has no
            // BundleCachePath value.
            foreach (string subKeyName in key.GetSubKeyNames())
            {
                using (RegistryKey subKey = key.OpenSubKey(subKeyName, false))
                {
                    string displayName = Convert.ToString(subKey.GetValue("DisplayName"));
                    string bundleVersion = Convert.ToString(subKey.GetValue("BundleVersion"));

                    if (displayName.StartsWith("jalsaRen-CRM") && !string.IsNullOrEmpty(bundleVersion))
                    {
                        bundleCachePath = Convert.ToString(subKey.GetValue("BundleCachePath"));
                        return true;
                    }
                }
            }

            return false;
        }

        public string GetUninstallArgs()
        {
            using (RegistryKey openedKey = Registry.LocalMachine.OpenSubKey(UNINSTALL_SUB_KEY, false))
            {
                foreach (string subKeyName in openedKey.GetSubKeyNames())
                {
                    using (RegistryKey subKey = openedKey.OpenSubKey(subKeyName, false))
                    {
                        string displayName = Convert.ToString(subKey.GetValue("DisplayName"));
                        string displayVersion = Convert.ToString(subKey.GetValue("DisplayVersion"));
                        string bundleVersion = Convert.ToString(subKey.GetValue("BundleVersion"));

                        // Bundle entries are skipped, so only a product entry without
                        // BundleVersion can match.
                        if (!string.IsNullOrEmpty(bundleVersion))
                        {
                            continue;
                        }

                        // A match needs a name containing "jalsaRen" and a DisplayVersion equal to
                        // the running version, so entries for other installed versions are
                        // ignored.
                        if (!string.IsNullOrEmpty(displayName) && displayName.Contains("jalsaRen") && ApplicationSettings.Version.CompareTo(displayVersion) == 0)
                        {
                            string uninstallString = Convert.ToString(subKey.GetValue("UninstallString"));

                            if (uninstallString != null)
                            {
                                return ComposeUninstallString(uninstallString);
                            }
                        }
                    }
                }
            }

            // Null when no entry matches; Installer.UninstallClient throws on null arguments.
            return null;
        }

        private string ComposeUninstallString(string uninstallString)
        {
            // Removes the executable name so the rest can be passed to msiexec as arguments;
            // "MsiExec.exe /X{...}" becomes " /X{...} UNINSTALL_FROM_LAUNCHER=1
            // MSIRESTARTMANAGERCONTROL=DisableShutdown /quiet ". Replace is case-sensitive, so
            // other spellings of the name stay in place.
            return uninstallString.Replace("MsiExec.exe", string.Empty) + " UNINSTALL_FROM_LAUNCHER=1 MSIRESTARTMANAGERCONTROL=DisableShutdown /quiet ";
        }

        private static string EscapeArgumentValue(string value)
        {
            // Doubles each quote so the value stays intact inside the surrounding quotes of an
            // msiexec property.
            return value.Replace("\"", "\"\"");
        }
    }
}
