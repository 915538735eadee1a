/*
 * Drives installs and uninstalls of the client through msiexec or a setup bundle, and runs the
 * checks made before installing. The public install methods build an argument string and all
 * funnel into RunProcess, which starts the process without a window, captures stderr, waits, and
 * returns the exit code, or -1 when anything throws. The checks read the registry for .NET
 * Framework versions and a pending Windows Update reboot, measure free space on the system drive,
 * and scan running processes for other installers or for applications that must be closed first.
 * Arguments are logged through MaskSecrets so a WS_PASSWORD value never reaches the log.
 */
using jalsaRen.Core.Extensions;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;

namespace jalsaRen.Core.Setup
{
    public static class Installer
    {
        public static int UninstallClient(string arguments)
        {
            // An empty argument string would start msiexec with nothing to do, so it is rejected
            // before any process starts.
            if (string.IsNullOrEmpty(arguments))
            {
                throw new ArgumentException("Not specified arguments for uninstalling jalsaRen.");
            }

            Logger.LogDebug("Start uninstalling jalsaRen.");

            return RunMsiexec(arguments);
        }

        public static int InstallNewClient(string jalsaRenSetupFilePath)
        {
            // Unlike the upgrade path, no /qb switch is added here, so msiexec runs with its
            // default UI level.
            string arguments = GeteWayInstallArguments(jalsaRenSetupFilePath);

            return InstallJalsaren(arguments);
        }

        public static int InstallUpgradeJalsaren(string jalsaRenSetupFilePath, string arguments)
        {
            string installArgs = GetUpgradeInstallArgs(jalsaRenSetupFilePath, arguments);

            return InstallJalsaren(installArgs);
        }

        public static int InstallBundle(string setupFilePath)
        {
            const string INSTALL_ARGS_PATTERN = "/quiet /log \"{0}\"";

            // The bundle runs silently and writes its own log to the setup log path; its exit code
            // is returned unchanged.
            string bundleInstallArgs = string.Format(INSTALL_ARGS_PATTERN, ApplicationSettings.SetupLogPath);

            return RunProcess(CreateProcessStartInfo(bundleInstallArgs, setupFilePath));
        }

        public static int InstallMsiPackage(string path, string arguments)
        {
            return RunProcess(CreateProcessStartInfo(arguments, path));
        }

        public static bool CheckDiskSpace(bool checkPrerequisites, out string errorMessage)
        {
            errorMessage = null;

            int diskSpaceRequired;
            if (CheckDiskSpace(checkPrerequisites, out diskSpaceRequired))
            {
                return true;
            }

            // diskSpaceRequired is in MB; from 1000 upward it is shown in GB with one decimal, so
            // 2548 gives "2.5 GB" while 500 gives "500 MB".
            string requiredMB = diskSpaceRequired < 1000 ?
                diskSpaceRequired + " MB" :
                Math.Round(Convert.ToDecimal(diskSpaceRequired) / 1000, 1) + " GB";

            // The message key depends only on which kind of check ran, not on which part of the
            // requirement was missing.
            string resourceKey = checkPrerequisites ? "PREREQUISITES_DISK_IS_FULL" : "UPDATE_DISK_IS_FULL";
            errorMessage = string.Format(CachedResourceManager.Instance.GetResourceString(resourceKey), requiredMB);

            return false;
        }

        public static bool CheckDiskSpace(bool checkPrerequisites, out int diskSpaceRequired)
        {
            // The base requirement is 500 MB; when prerequisites are checked and .NET 4 is
            // missing, 2048 MB is added, giving 2548.
            diskSpaceRequired = 500;

            if (checkPrerequisites && !IsNetFramework4Installed())
            {
                diskSpaceRequired += 2 * 1024;
            }

            // Space is measured on the drive that holds the Windows system directory, whatever
            // drive the setup file is on.
            var drive = new DriveInfo(Path.GetPathRoot(Environment.SystemDirectory));
            // Dividing bytes twice by 1024 gives whole MB; free space must be strictly greater
            // than the requirement, so an exactly equal amount fails.
            if (drive.TotalFreeSpace / 1024 / 1024 - diskSpaceRequired > 0)
            {
                return true;
            }

            return false;
        }

        public static bool IsNetFramework4Installed()
        {
            const string REGISTRY_SUB_KEY = @"Software\Microsoft\NET Framework Setup\NDP\v4\Full";
            var requiredFramework4Version = new Version("4.0.30129");

            using (RegistryKey framework4RegistryKey = Registry.LocalMachine.OpenSubKey(REGISTRY_SUB_KEY))
            {
                if (framework4RegistryKey == null)
                {
                    return false;
                }

                // A missing or empty Version value counts as not installed, so the Version
                // constructor is never given an empty string.
                string runtimeVersion = (string)framework4RegistryKey.GetValue("Version");
                if (string.IsNullOrEmpty(runtimeVersion))
                {
                    return false;
                }

                var actualFramework4Version = new Version(runtimeVersion);
                return actualFramework4Version >= requiredFramework4Version;
            }
        }

        public static bool IsNetFramework452Installed(out int? release)
        {
            release = null;

            const string REGISTRY_SUB_KEY = @"Software\Microsoft\NET Framework Setup\NDP\v4\Full";

            using (RegistryKey framework4RegistryKey = Registry.LocalMachine.OpenSubKey(REGISTRY_SUB_KEY))
            {
                if (framework4RegistryKey == null)
                {
                    return false;
                }

                // The cast expects Release to be stored as a DWORD; a missing value gives null and
                // false, and release still hands back what was read.
                release = (int?)framework4RegistryKey.GetValue("Release");
                return release.HasValue && release.Value >= 379893; // 379893 is for .NET Framework 4.5.2
            }
        }

        public static bool IsWindowsUpdateRebootRequired()
        {
            using (RegistryKey openedKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\WindowsUpdate\Auto Update\RebootRequired", false))
            {
                // Only the existence of the RebootRequired key matters, not any of its values.
                return openedKey != null;
            }
        }

        public static bool IsAnotherInstallationRunning()
        {
            var processes = new List<string>
            {
                "setup",
                "isetup",
                "ikernel",
                "msiexec",
                "idriver",
                "IsUninst",
                "IsUn16",
                "Uninst",
                "Uninst16"
            };

            Process[] procs = Process.GetProcesses();
            for (var i = 0; i < procs.Length; i++)
            {
                Process proc = procs[i];
                bool processNameMatches = false;

                // An msiexec process counts only when it has a main window, so windowless msiexec
                // instances do not block installation; every other process name is compared
                // case-insensitively against the list.
                if (!proc.ProcessName.Equals("msiexec", StringComparison.InvariantCultureIgnoreCase) ||
                    proc.MainWindowHandle != IntPtr.Zero)
                {
                    // On some servers msiexec is running all the time and "processes" list include this process.
                    // But 95% of msiexec processes have MainWindow instance set to null and ProcessName is msiexec.
                    try
                    {
                        processNameMatches = processes.Exists(x => string.Compare(proc.ProcessName, x, StringComparison.InvariantCultureIgnoreCase) == 0);
                    }
                    catch (System.ComponentModel.Win32Exception ex)
                    {
                        // Native error code 5 skips this process and moves on to the next one; any
                        // other Win32 error propagates to the caller.
                        if (ex.NativeErrorCode == 5)
                        {
                            continue;
                        }

                        throw;
                    }
                }

                if (processNameMatches)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Every check runs, and for Word, Excel, the admin app and procexp only the first running
        /// one is recorded. A later hit overwrites an earlier key, so the priority is: Word chain,
        /// then jalsaRenAgent, then Outlook.
        /// </summary>
        public static bool CheckForbiddenProcessesAreNotRunning(out string checkFailedResourceKey)
        {
            // Null means every check passed; any other value is the resource key describing the
            // application that blocks installation.
            checkFailedResourceKey = null;

            if (!CheckProcessIsNotRunning(Utility.OUTLOOK_PROCESS_NAME_SHORT))
            {
                checkFailedResourceKey = "INSTALLATION_OUTLOOK_RUNNING";
            }

            if (!CheckProcessIsNotRunning("jalsaRenAgent"))
            {
                checkFailedResourceKey = "INSTALLATION_JALSAREN_RUNNING";
            }

            if (!CheckProcessIsNotRunning("WINWORD"))
            {
                checkFailedResourceKey = "INSTALLATION_WORD_RUNNING";
            }
            else if (!CheckProcessIsNotRunning("EXCEL"))
            {
                checkFailedResourceKey = "INSTALLATION_EXCEL_RUNNING";
            }
            else if (!CheckProcessIsNotRunning("AdministrationApp"))
            {
                checkFailedResourceKey = "INSTALLATION_ADMINAPP_RUNNING";
            }
            else if (!CheckProcessIsNotRunning("procexp"))
            {
                checkFailedResourceKey = "INSTALLATION_PROCEXP_RUNNING";
            }

            return checkFailedResourceKey == null;
        }

        private static int InstallJalsaren(string arguments)
        {
            // Shared by the new-install and upgrade paths, so both reject empty arguments the same
            // way.
            if (string.IsNullOrEmpty(arguments))
            {
                throw new ArgumentException("Not specified arguments for installing jalsaRen.");
            }

            Logger.LogDebug("Start installing jalsaRen.");

            return RunMsiexec(arguments);
        }

        private static string GetUpgradeInstallArgs(string jalsarenSetupFilePath, string arguments)
        {
            string installArgs = GeteWayInstallArguments(jalsarenSetupFilePath);

            if (!string.IsNullOrEmpty(arguments))
            {
                // Extra arguments go after the base ones, and /qb is prepended only in that case;
                // with null or empty extras the base string is returned as is.
                installArgs = string.Format("/qb {0} {1}", installArgs, arguments);
            }

            return installArgs;
        }

        private static string GeteWayInstallArguments(string jalsaRenSetupFilePath)
        {
            // Example: with setupLanguage "de" and that language installed, the result is /i
            // "path" SKIP_SQL_DIALOG=1 JALSAREN_LANGUAGE=de TRANSFORMS=de.mst.
            string setupLanguage = ApplicationSettings.GetSupportedTwoLetterCultureString(CultureInfo.CurrentUICulture);

            string arguments = string.Format("/i \"{0}\" SKIP_SQL_DIALOG=1 JALSAREN_LANGUAGE={1}", jalsaRenSetupFilePath, setupLanguage);

            // English never gets a transform; any other language gets one only when Languages
            // reports it as installed.
            if (setupLanguage != "en" && Languages.IsLanguageInstalled(setupLanguage))
            {
                arguments += string.Format(" TRANSFORMS={0}.mst", setupLanguage);
            }

            return arguments;
        }

        private static ProcessStartInfo CreateMsiexecStartInfo(string arguments)
        {
            return CreateProcessStartInfo(arguments, "msiexec.exe");
        }

        private static ProcessStartInfo CreateProcessStartInfo(string arguments, string fileName)
        {
            // UseShellExecute must be false for RedirectStandardError to work, and CreateNoWindow
            // keeps the child from opening a console window.
            return new ProcessStartInfo(fileName)
            {
                ErrorDialog = false,
                CreateNoWindow = true,
                UseShellExecute = false,
                RedirectStandardError = true,
                WindowStyle = ProcessWindowStyle.Normal,
                Arguments = arguments
            };
        }

        private static int RunMsiexec(string arguments)
        {
            return RunProcess(CreateMsiexecStartInfo(arguments));
        }

        public static int RunProcess(ProcessStartInfo startInfo)
        {
            // Stays -1 when the process cannot be started or any later step throws, since the
            // catch only logs.
            int resultCode = -1;

            try
            {
                Logger.LogDebug("Run process.");

                // Start the process with the info we specified.
                // Call WaitForExit and then the using statement will close.
                using (Process process = Process.Start(startInfo))
                {
                    Logger.LogDebug(string.Format("Waiting for process '{0}'. Arguments: '{1}'", startInfo.FileName, MaskSecrets(startInfo.Arguments)));

                    // Stderr is drained before waiting for exit, so a child that fills the pipe
                    // buffer keeps running.
                    string errorMessage = process.StartInfo.RedirectStandardError ? process.StandardError.ReadToEnd() : null;

                    process.WaitForExit();

                    resultCode = process.ExitCode;

                    Logger.LogDebug(string.Format("Process exited with code = '{0}'", resultCode));

                    // Any stderr text is logged as an error after the exit code, whatever that
                    // code is.
                    if (!string.IsNullOrEmpty(errorMessage))
                    {
                        Logger.LogError(errorMessage);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.LogError(string.Format("Failed to start process. FileName='{0}', Args='{1}', WorkDir='{2}'", startInfo.FileName, MaskSecrets(startInfo.Arguments), startInfo.WorkingDirectory), ex);
            }

            return resultCode;
        }

        private static string MaskSecrets(string arguments)
        {
            if (string.IsNullOrEmpty(arguments))
            {
                return arguments;
            }

            // Matches a quoted value that may contain doubled quotes, the form
            // SetupRegistrySettings.EscapeArgumentValue produces; for example WS_PASSWORD="a""b"
            // becomes WS_PASSWORD="***", and other arguments pass through untouched.
            return Regex.Replace(arguments, "WS_PASSWORD=\"(?:[^\"]|\"\")*\"", "WS_PASSWORD=\"***\"");
        }

        private static bool CheckProcessIsNotRunning(string processName)
        {
            // True when no process with exactly this name, given without the .exe extension, is
            // running on the local machine.
            return Process.GetProcessesByName(processName).IsEmpty();
        }
    }
}
