/*
 * Reads and writes values under the client's HKCU key and moves whole subkeys to and from .reg
 * files with REG EXPORT and REG IMPORT run through cmd.exe. Both file operations work in the
 * registry folder path, and import deletes its file once the command has finished. Most failures
 * are logged rather than thrown, so callers see a missing value as an empty string and a failed
 * command as no effect.
 */
using Microsoft.Win32;
using System;
using System.Diagnostics;
using System.IO;

namespace jalsaRen.Core.Setup
{
    public class RegistrySettings
    {
        private const string REGISTRY_KEY = @"Software\Memos\jalsaRen Outlook Client";

        public void ExportRegistryFolder(string registryFolder, string exportedFileName)
        {
            ExportRegistryFolder(ApplicationSettings.RegistryFolderPath, registryFolder, exportedFileName);
        }

        public void ImportRegistryFolder(string fileName)
        {
            ImportRegistryFolder(ApplicationSettings.RegistryFolderPath, fileName);
        }

        protected void SetRegistryValue(string name, object value)
        {
            try
            {
                using (RegistryKey openRegistryKey = Registry.CurrentUser.OpenSubKey(REGISTRY_KEY, true))
                {
                    // A missing key is not created, so the write is silently skipped.
                    if (openRegistryKey == null)
                    {
                        return;
                    }

                    openRegistryKey.SetValue(name, value);
                }
            }
            catch (Exception ex)
            {
                Logger.LogError(string.Format("Unable to set registry value for '{0}'", name), ex);
            }
        }

        protected string GetRegistryValue(string name)
        {
            try
            {
                using (RegistryKey openRegistryKey = Registry.CurrentUser.OpenSubKey(REGISTRY_KEY, false))
                {
                    // A missing key, a missing value and any exception all return an empty string,
                    // so callers cannot tell them apart.
                    if (openRegistryKey == null || openRegistryKey.GetValue(name) == null)
                    {
                        return string.Empty;
                    }

                    return openRegistryKey.GetValue(name).ToString();
                }
            }
            catch (Exception ex)
            {
                Logger.LogError(string.Format("Unable to get value for '{0}' registry key", name), ex);
                return string.Empty;
            }
        }

        protected void RunProcess(ProcessStartInfo psi)
        {
            try
            {
                // Start the process with the info we specified.
                // Call WaitForExit and then the using statement will close.
                using (Process process = Process.Start(psi))
                {
                    Logger.LogDebug(string.Format("Waiting for process '{0}'. Arguments: '{1}'", psi.FileName, psi.Arguments));
                    // The exit code is only logged; callers get no sign of whether the command
                    // succeeded.
                    process.WaitForExit();
                    Logger.LogDebug("Process exited with code = " + process.ExitCode);
                }
            }
            catch (Exception ex)
            {
                Logger.LogError(string.Format("Failed to start process. FileName='{0}', Args='{1}', WorkDir='{2}'", psi.FileName, psi.Arguments, psi.WorkingDirectory), ex);
            }
        }

        private void RunUsingCommandLine(string command)
        {
            // /C makes cmd exit after the command, so WaitForExit in RunProcess returns once REG
            // has finished.
            var psi = new ProcessStartInfo("cmd.exe", "/C " + command);
            psi.WindowStyle = ProcessWindowStyle.Hidden;
            RunProcess(psi);
        }

        private void ImportRegistryFolder(string jalsaRenRegDirectory, string fileName)
        {
            if (!Directory.Exists(jalsaRenRegDirectory))
            {
                // A missing folder or file means there is nothing to import, and the method
                // returns quietly.
                return;
            }

            string regPath = jalsaRenRegDirectory + @"\" + fileName;

            if (!File.Exists(regPath))
            {
                return;
            }

            string fullCommand = string.Format("REG IMPORT \"{0}\"", regPath);

            // RunProcess waits for REG IMPORT to exit, so the file is deleted only after it has
            // been read.
            RunUsingCommandLine(fullCommand);

            try
            {
                File.Delete(regPath);
            }
            catch (UnauthorizedAccessException ex)
            {
                Logger.LogWarning("Unable to remove temporary registry file", ex);
            }
        }

        private void ExportRegistryFolder(string jalsaRenRegDirectory, string registryFolder, string exportedFileName)
        {
            if (!Directory.Exists(jalsaRenRegDirectory))
            {
                Directory.CreateDirectory(jalsaRenRegDirectory);
            }

            // Builds HKCU\Software\Memos\jalsaRen Outlook Client\ followed by the subkey name, for
            // example "Layouts".
            string regPath = "HKCU" + @"\" + REGISTRY_KEY + @"\" + registryFolder;
            string fileName = jalsaRenRegDirectory + @"\" + exportedFileName;
            if (File.Exists(fileName))
            {
                // Any previous export is removed first, so REG EXPORT writes a new file.
                File.Delete(fileName);
            }

            string fullCommand = string.Format("REG EXPORT \"{0}\" \"{1}\"", regPath, fileName);

            RunUsingCommandLine(fullCommand);
        }
    }
}
