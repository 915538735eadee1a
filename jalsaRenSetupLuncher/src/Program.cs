/*
 * Installs or upgrades the jalsaRen Outlook client from setup.msi beside this executable, then
 * runs follow-up installers. Main parses switches and checks HKLM for an existing installation. If
 * the user accepts the update, it snapshots per-user HKCU values in RegistrySettings and then
 * removes the old package through its registered uninstall string. After msiexec succeeds, the
 * snapshot is written back and, when the HKCU key exists, SQL Server Express may be installed or a
 * connection string written, followed by the Office PIA and report viewer installers. The static
 * singleVersion and settings fields carry state from these early steps into the msiexec argument
 * builders.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using System.Resources;

using Microsoft.Win32;
using System.Configuration;
using ServiceProcess = System.ServiceProcess;

using jalsaRen.Core;
using System.ServiceProcess;

namespace jalsaRenSetupLuncher
{
    static class Program
    {
        // ReSharper disable StringLiteralTypo
        // ReSharper disable IdentifierTypo
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger("setup");
        /// <summary>
        /// Directory of this assembly; setup.msi, the SQL and report viewer setups and both PIA
        /// packages are resolved against it, not against the current working directory.
        /// </summary>
        private static readonly string _moduleDirectory = Path.GetDirectoryName(typeof(Program).Assembly.Location);

        /// <summary>
        /// Set by the -SVR switch in ParseParameters; GeteWayInstallArguments then appends
        /// SINGLE_VERSION=1 to the msiexec install command line.
        /// </summary>
        static bool singleVersion;
        /// <summary>
        /// Created only after the user accepts an update. On a fresh install it stays null, so
        /// nothing is saved back, the upgrade arguments stay bare and the custom connection string
        /// counts as empty.
        /// </summary>
        static RegistrySettings settings;

        // ReSharper restore StringLiteralTypo
        // ReSharper restore IdentifierTypo

        private static ResourceManager resourceMan;
        /// <summary>
        /// Builds the resource manager on first use for the embedded
        /// "jalsaRenSetupLuncher.Resources" table; GetString returns null for a key that table
        /// lacks.
        /// </summary>
        private static ResourceManager ResManager
        {
            get
            {
                if (resourceMan == null)
                {
                    ResourceManager temp = new ResourceManager("jalsaRenSetupLuncher.Resources", System.Reflection.Assembly.GetExecutingAssembly());
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        private static void Main(string[] parameters)
        {
            // Logging is configured first so that the later steps can be logged.
            InitLog4net();
            log.Debug("Setup start!");

            Process jalsaRenProcess = null;
            Process sqlProcess = null;
            Process reportViewerProcess = null;
            Process OfficeProcess = null;
            try
            {
                ParseParameters(parameters);
                bool isInstalled = IsJalsarenInstalled();
                if (isInstalled)
                {
                    DialogResult dr = MessageBox.Show(ResManager.GetString("UPDATE_MESSAGE_BOX"),
                                         ResManager.GetString("UPDATE_MESSAGE_BOX_TITLE"),
                                         MessageBoxButtons.YesNo,
                                         MessageBoxIcon.Question,
                                         MessageBoxDefaultButton.Button1);

                    // On Yes the per-user values are read now, before UninstalleJalsaren runs, so
                    // Save can later write back what existed before the old package was removed.
                    // On No the method returns without installing anything.
                    if (dr == DialogResult.Yes)
                    {
                        settings = new RegistrySettings(log);
                    }
                    else
                    {
                        return;
                    }
                }


                // IsOffice2007Installed throws on registry errors, which the outer catch turns
                // into the generic error dialog before any installer has run.
                Boolean is_o2007_installed = IsOffice2007Installed();
                var appLanguage = ConfigurationManager.AppSettings["Language"];
                string jalsaRenSetupFilePath = Path.Combine(_moduleDirectory, "setup.msi");
                // A missing MsSqlSetupFileName or ReportViewerSetupFileName setting yields null,
                // and Path.Combine then throws ArgumentNullException, which also ends in the
                // generic error dialog.
                string sqlSetupFilePath = Path.Combine(_moduleDirectory, ConfigurationManager.AppSettings["MsSqlSetupFileName"]);
                string sqlSetupArguments = ConfigurationManager.AppSettings["MsSqlSetupCommandLineArguments"];
                string sqlConnString = ConfigurationManager.AppSettings["MsSqlInstalledInstanceConnectionString"];
                string reportViewerFilePath = Path.Combine(_moduleDirectory, ConfigurationManager.AppSettings["ReportViewerSetupFileName"]);
                string reportViewerArgs = ConfigurationManager.AppSettings["ReportViewerCommandLineArguments"];

                // Only setup.msi and the SQL setup are checked here; a missing report viewer or
                // PIA file shows up later as a start failure that RunProcess logs, and the
                // sequence goes on.
                if (!File.Exists(jalsaRenSetupFilePath))
                    throw new FileNotFoundException("Missing jalsaRenSetup msi file", jalsaRenSetupFilePath);
                log.Debug(jalsaRenSetupFilePath);
                if (!File.Exists(sqlSetupFilePath))
                    throw new FileNotFoundException("Missing MSSQL server setup file", sqlSetupFilePath);
                log.Debug(sqlSetupFilePath);

                // The old copy is removed only after the upgrade was accepted and both files were found.
                if (isInstalled)
                    UninstalleJalsaren(jalsaRenSetupFilePath);

                int exitCode = InstallJalsaren(jalsaRenSetupFilePath, isInstalled);
                // Exit code 0 continues the sequence; 1602, the Windows Installer code for a user
                // cancel, ends silently; any other code, including the -1 returned when msiexec
                // could not start, shows the failure dialog with that code.
                if (exitCode == MsiExitCodes.Success)
                {
                    // Save runs only after a successful install; if the HKCU key does not exist it
                    // writes nothing.
                    if (settings != null)
                        settings.Save();

                    // Opened writable because the branches below store DatabaseConnectionString in
                    // it. When the key is absent, no further installer runs and no end dialog
                    // appears.
                    using (RegistryKey regKeyAppRoot = Registry.CurrentUser.OpenSubKey("Software\\Memos\\jalsaRen Outlook Client", true))
                    {
                        if (regKeyAppRoot != null)
                        {
                            string userName = regKeyAppRoot.GetValue("Username") as string;
                            string sqlServerNotInstalled = regKeyAppRoot.GetValue("SqlServerNotInstalled") as string;
                            // Non-empty only on an update whose snapshot held a
                            // DatabaseConnectionString; then neither branch below runs and the
                            // value restored by Save is kept.
                            string CustomConn_str = settings != null ? settings.DbConnectionString : string.Empty;
                            //Install MSSQLEWAYSQL only if server_name is not specified.

                            if (sqlServerNotInstalled != null && sqlServerNotInstalled == "0" && CustomConn_str == String.Empty)
                            {
                                try
                                {
                                    // SQLSERVER installation
                                    ProcessStartInfo sqlExecInfo = new ProcessStartInfo(sqlSetupFilePath);
                                    sqlExecInfo.ErrorDialog = false;
                                    sqlExecInfo.UseShellExecute = false;
                                    sqlExecInfo.WindowStyle = ProcessWindowStyle.Normal;
                                    sqlExecInfo.Arguments = sqlSetupArguments;
                                    // Reset to -1 so that a setup RunProcess could not start,
                                    // returning null, counts as a failure below.
                                    exitCode = -1;
                                    sqlProcess = RunProcess(sqlExecInfo);
                                    if (sqlProcess != null)
                                    {
                                        log.Debug("Waiting for MsSql setup to exit");
                                        // Blocks with no timeout until the SQL setup process ends.
                                        sqlProcess.WaitForExit();
                                        exitCode = sqlProcess.ExitCode;
                                        log.DebugFormat("MsSql setup exited with code {0}", sqlProcess.ExitCode);
                                        sqlProcess.Close();
                                    }
                                }
                                catch (Exception ex)
                                {
                                    exitCode = -1;
                                    log.Error("Exception caught while installing mssql express.", ex);
                                }

                                if (exitCode == MsiExitCodes.Success)
                                {
                                    ServiceController sc = null;
                                    try
                                    {//Ensure service is running.
                                        // A failure to start the service is only logged; the
                                        // connection string below is written regardless, and Start
                                        // returns without waiting for the service to reach
                                        // Running.
                                        sc = new ServiceController("MSSQL$EWAYSQL");
                                        if (sc.Status != ServiceProcess.ServiceControllerStatus.Running
                                            && sc.Status != ServiceProcess.ServiceControllerStatus.StartPending)
                                        {
                                            sc.Start();
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        log.Warn("Failed to start MSSQL$EWAYSQL service", ex);
                                    }
                                    finally
                                    {
                                        if (sc != null)
                                            sc.Close();
                                    }
                                    // The configured connection string is used as a format string:
                                    // each {0} becomes the HKCU Username, and a null Username
                                    // leaves it empty. The result is stored after passing through
                                    // Security.Encrypt.
                                    sqlConnString = string.Format(sqlConnString, userName);
                                    regKeyAppRoot.SetValue("DatabaseConnectionString", Security.Encrypt(sqlConnString));
                                }
                                else
                                { //Display Failure dialog box
                                    // Shows the SQL failure dialog with the exit code, removes the
                                    // jalsaRen package just installed through its registered
                                    // uninstall string, and returns, so the PIA and report viewer
                                    // setups are skipped.
                                    log.Error("Installation of mssql express failed.");
                                    ShowErrorEndDialogMsSql(exitCode);
                                    UninstalleJalsaren(jalsaRenSetupFilePath);
                                    return;
                                }
                            }
                            else if (CustomConn_str == String.Empty)  // no sql server installed locally, but exist.
                            {
                                // Reached when SqlServerNotInstalled is missing or not "0" and no
                                // custom connection string exists.
                                log.Debug("MsSql server will be not installed, but values will be written in registry");
                                Object pass = null;
                                // Holds the current DatabaseConnectionString value, or null when
                                // it is absent or not a string; string.Format renders null as
                                // empty.
                                pass = regKeyAppRoot.GetValue("DatabaseConnectionString") as string;
                                string instanceName = string.Empty;
                                // "MSSQLSERVER" selects the default instance, so instanceName
                                // stays empty and the server is just "."; any other value loses
                                // its first six characters and gets a backslash prefix. A value
                                // shorter than six characters makes Substring throw, which ends in
                                // the outer catch.
                                if (sqlServerNotInstalled != null && sqlServerNotInstalled != "MSSQLSERVER")
                                {
                                    instanceName = "\\" + sqlServerNotInstalled.Substring(6);
                                }

                                // Example: instance "\SQLEXPRESS" and user "user1" give
                                // "Server=.\SQLEXPRESS;Database=jalsaren_user1;Uid=sa;Pwd=...;".
                                string connString = string.Format("Server=.{0};Database=jalsaren_{1};Uid=sa;Pwd={2};", instanceName, userName, pass);
                                regKeyAppRoot.SetValue("DatabaseConnectionString", Security.Encrypt(connString));
                            }



                            // INstall Office PIA
                            string setupMsiFileName = Path.Combine(_moduleDirectory, is_o2007_installed ? "o2007pia.msi" : "o2003pia.msi");
                            // The package was chosen by IsOffice2007Installed; its exit code is
                            // only logged and never changes the outcome.
                            ProcessStartInfo pmsiExecInfo = new ProcessStartInfo("msiexec.exe");
                            pmsiExecInfo.ErrorDialog = false;
                            pmsiExecInfo.UseShellExecute = false;
                            pmsiExecInfo.WindowStyle = ProcessWindowStyle.Normal;
                            pmsiExecInfo.Arguments = "/i " + "\"" + setupMsiFileName + "\"";
                            exitCode = -1;
                            OfficeProcess = RunProcess(pmsiExecInfo);
                            if (OfficeProcess != null)
                            {
                                log.Debug("Waiting for Office setup to exit");
                                OfficeProcess.WaitForExit();
                                log.DebugFormat("Office setup exited with code {0}", OfficeProcess.ExitCode);
                                OfficeProcess.Close();
                            }

                            // Install Report Viewer
                            ProcessStartInfo info = new ProcessStartInfo(reportViewerFilePath);
                            // As with the PIA, the report viewer exit code is only logged.
                            info.ErrorDialog = false;
                            info.UseShellExecute = false;
                            info.WindowStyle = ProcessWindowStyle.Normal;
                            info.Arguments = reportViewerArgs;
                            exitCode = -1;
                            reportViewerProcess = RunProcess(info);
                            if (reportViewerProcess != null)
                            {
                                log.Debug("Waiting for ReportViewer setup to exit");
                                reportViewerProcess.WaitForExit();
                                log.DebugFormat("ReportViewer setup exited with code {0}", reportViewerProcess.ExitCode);
                                reportViewerProcess.Close();
                            }

                            // Shown once the follow-up setups have run, whatever the PIA and
                            // report viewer setups returned.
                            ShowNiceEndDialog();
                        }
                        else
                        {
                            log.Info("Can't open 'HKLM\\Software\\Memos\\jalsaRen Outlook Client' registry key");
                            log.Info("jalsaRen was probably not installed");
                        }
                    }

                }
                else if (exitCode != MsiExitCodes.Error_Install_UserExit)
                {
                    ShowErrorEndDialog(exitCode);
                }
            }
            catch (Exception ex)
            {
                // Every exception from the steps above, including missing files, missing settings
                // and registry errors, ends here with the generic dialog and code -1.
                log.Fatal("Setup failed", ex);

                ShowErrorEndDialog(MsiExitCodes.ErrorUnk);
            }
            finally
            {
                log.Debug("Setup finish!");
                // Closed here as well in case an exception left a process open between start and
                // Close.
                if (jalsaRenProcess != null)
                {
                    jalsaRenProcess.Close();
                }
                if (sqlProcess != null)
                {
                    sqlProcess.Close();
                }
                if (reportViewerProcess != null)
                {
                    reportViewerProcess.Close();
                }
                if (OfficeProcess != null)
                {
                    OfficeProcess.Close();
                }
            }
        }

        /// <summary>
        /// Starts msiexec for setup.msi and blocks until it ends. Returns the exit code, or -1 when
        /// msiexec could not be started. On an upgrade, the saved settings are added as MSI
        /// properties.
        /// </summary>
        private static int InstallJalsaren(string jalsaRenSetupFilePath, bool upgrade)
        {
            Process jalsaRenProcess = null;
            try
            {
                ProcessStartInfo jalsaRenExecInfo = new ProcessStartInfo("msiexec.exe");
                jalsaRenExecInfo.ErrorDialog = false;
                jalsaRenExecInfo.UseShellExecute = false;
                jalsaRenExecInfo.WindowStyle = ProcessWindowStyle.Normal;
                if (upgrade)
                {
                    //upgrade
                    jalsaRenExecInfo.Arguments = GetUpgradeInstallArgs(jalsaRenSetupFilePath, settings);
                }
                else
                {
                    //install
                    jalsaRenExecInfo.Arguments = GeteWayInstallArguments(jalsaRenSetupFilePath);
                }

                // The upgrade command line carries the saved username, password and connection
                // string, so only the base arguments are logged.
                log.Debug("msi package has following arguments: " + (upgrade ? GeteWayInstallArguments(jalsaRenSetupFilePath) + " (saved settings omitted)" : jalsaRenExecInfo.Arguments));

                var exitCode = -1;
                jalsaRenProcess = RunProcess(jalsaRenExecInfo);
                if (jalsaRenProcess != null)
                {
                    log.Debug("Waiting for jalsaRen setup msi to exit");
                    jalsaRenProcess.WaitForExit();
                    exitCode = jalsaRenProcess.ExitCode;
                    // Closed and nulled so the finally block does not close it again; the finally
                    // covers an exception thrown between start and close.
                    jalsaRenProcess.Close();
                    jalsaRenProcess = null;
                    log.DebugFormat("jalsaRen setup msi exited with code {0}", exitCode);
                }

                return exitCode;
            }
            finally
            {
                if (jalsaRenProcess != null)
                {
                    jalsaRenProcess.Close();
                }
            }
        }

        /// <summary>
        /// Example: C:\Setup\setup.msi with -SVR gives /i "C:\Setup\setup.msi" SINGLE_VERSION=1
        /// followed by a trailing space; without -SVR only the quoted /i part is returned.
        /// </summary>
        private static string GeteWayInstallArguments(string jalsaRenSetupFilePath)
        {
            var args = "/i " + "\"" + jalsaRenSetupFilePath + "\"";
            if (singleVersion) args += " SINGLE_VERSION=1 ";
            return args;
        }

        /// <summary>
        /// Appends the quoted property list from CreateArguments to the base install arguments;
        /// with null settings the base arguments come back unchanged.
        /// </summary>
        private static string GetUpgradeInstallArgs(string jalsarenSetupFilePath, RegistrySettings settings)
        {
            string args = GeteWayInstallArguments(jalsarenSetupFilePath);
            var newArgs = args;
            if (settings != null)
                newArgs += (" " + settings.CreateArguments());

            return newArgs;
        }

        /// <summary>
        /// Only the exact, case-sensitive "-SVR" is recognised. Any other argument is written to
        /// the console and Application.Exit is called, and the loop goes on through the rest.
        /// </summary>
        private static void ParseParameters(string[] parameters)
        {
            foreach (string parameter in parameters)
            {
                switch (parameter)
                {
                    case "-SVR":
                        singleVersion = true;
                        break;
                    default:
                        Console.WriteLine("Unknown parameter '{0}'.", parameter);
                        Application.Exit(new System.ComponentModel.CancelEventArgs(true));
                        break;
                }
            }
        }

        /// <summary>
        /// Runs msiexec with the uninstall arguments from the HKLM uninstall entries plus /passive
        /// and waits for it. Its exit code is only logged. When no uninstall string is found, the
        /// method logs and returns, so Main continues either way.
        /// </summary>
        private static void UninstalleJalsaren(string jalsaRenSetupFilePath)
        {
            string uninstallArgs = GetJalsarenUninstallArgs();
            if (string.IsNullOrEmpty(uninstallArgs))
            {
                log.Error("Uninstall argument from registry is empty. Jalsaren can not be uninstalled");
                return;
            }

            ProcessStartInfo jalsaRenExecInfo = new ProcessStartInfo("msiexec.exe");
            jalsaRenExecInfo.ErrorDialog = false;
            jalsaRenExecInfo.UseShellExecute = false;
            jalsaRenExecInfo.WindowStyle = ProcessWindowStyle.Normal;
            // Example: "MsiExec.exe /X{ID}" in the registry becomes " /X{ID} /passive " here.
            jalsaRenExecInfo.Arguments = uninstallArgs + " /passive ";

            Process p = RunProcess(jalsaRenExecInfo);
            if (p != null)
            {
                log.Debug("Waiting for jalsaRen setup msi to exit uninstalling. Arguments:" + jalsaRenExecInfo.FileName + " " + jalsaRenExecInfo.Arguments);
                p.WaitForExit();
                log.Debug("Uninstalling jalsaRen exited with code=" + p.ExitCode);
                p.Close();
            }
            return;
        }

        /// <summary>
        /// Scans the machine-wide uninstall entries. The first entry whose DisplayName starts with
        /// "jalsaren outlook client", in any case, and has an UnInstallString wins. Errors are logged
        /// and give an empty string.
        /// </summary>
        private static string GetJalsarenUninstallArgs()
        {
            string uninstallString = string.Empty;

            try
            {
                // A missing Uninstall key leaves regInstalledPrograms null; the exception that
                // follows is caught below and gives an empty string.
                using (RegistryKey regInstalledPrograms = Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Uninstall", false))
                {
                    foreach (string productKeyName in regInstalledPrograms.GetSubKeyNames())
                    {
                        RegistryKey regProductKey = regInstalledPrograms.OpenSubKey(productKeyName, false);
                        object displayName = regProductKey.GetValue("DisplayName");
                        if (displayName != null && displayName.ToString().ToLower().StartsWith("jalsaren outlook client"))
                        {
                            // "as string" turns a non-string value into null, and the scan moves
                            // on to later entries.
                            uninstallString = regProductKey.GetValue("UnInstallString") as string;
                            if (uninstallString != null)
                            {
                                return ParseUninstallString(uninstallString);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                log.Error("Error while getting uninstall string." + ex.ToString());
            }
            return string.Empty;
        }
        /// <summary>
        /// Removes only the exact-case text "MsiExec.exe", so "MsiExec.exe /X{ID}" gives " /X{ID}";
        /// other casing such as "msiexec.exe" stays in the string.
        /// </summary>
        private static string ParseUninstallString(string uninstallString)
        {
            return uninstallString.Replace(@"MsiExec.exe", string.Empty);
        }

        /// <summary>
        /// Exceptions from Process.Start, such as for a missing file, are logged with the file name
        /// and working directory and turned into null; every caller checks for null before waiting.
        /// </summary>
        private static Process RunProcess(ProcessStartInfo psi)
        {
            Process process = null;
            try
            {
                process = Process.Start(psi);
            }
            catch (Exception ex)
            {
                log.Error(string.Format("Failed to start process. FileName='{0}', WorkDir='{1}'",
                    psi.FileName, psi.WorkingDirectory), ex);
                return null;
            }
            return process;
        }

        /// <summary>
        /// Method for checkup existing Outlook application.
        /// </summary>
        /// <exception cref="Exception">If the registry with the Outlook
        /// installation path can't be read.</exception>
        /// <returns>True if Outlook 2007 is installed, otherwise false.</returns>
        private static bool IsOffice2007Installed()
        {
            RegistryKey regOfficeInstallRoot = null;
            try
            {
                // Outlook 2007 counts as installed only when this HKLM key exists and has a Path
                // value; Main uses the result to choose the 2007 or 2003 PIA package.
                regOfficeInstallRoot = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Office\12.0\Outlook\InstallRoot", false);
                if (regOfficeInstallRoot == null)
                {
                    return false;
                }
                if (regOfficeInstallRoot.GetValue("Path") == null)
                {
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("Cannot read Outlook version from the registry."), ex);
            }
            finally
            {
                if (regOfficeInstallRoot != null)
                {
                    regOfficeInstallRoot.Close();
                }
            }
        }

        /// <summary>
        /// Mehtod for checkup instalation jalsaRen application
        /// </summary>
        private static bool IsJalsarenInstalled()
        {
            RegistryKey regKeyAppRoot = null;
            try
            {
                // Counts as installed only when this HKLM key, its InstallPath, that directory and
                // jalsarenAgent.exe all exist. Any exception counts as not installed.
                regKeyAppRoot = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Memos\jalsaRen Outlook Client", false);
                if (regKeyAppRoot == null)
                {
                    return false;
                }
                if (regKeyAppRoot.GetValue("InstallPath") == null)
                {
                    return false;
                }
                string installPath = regKeyAppRoot.GetValue("InstallPath").ToString();
                if (!Directory.Exists(installPath))
                {
                    return false;
                }
                if (!File.Exists(Path.Combine(installPath, "jalsarenAgent.exe")))
                {
                    return false;
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
            finally
            {
                if (regKeyAppRoot != null)
                {
                    regKeyAppRoot.Close();
                }
            }
        }

        private static void ShowNiceEndDialog()
        {//Installation succeeded.

            string Caption = "jalsaRen installation wizard";
            string Message = "Installation succeeded.";

            MessageBox.Show(Message, Caption, MessageBoxButtons.OK,
                MessageBoxIcon.Asterisk);

        }

        /// <summary>
        /// The INSTALLATION_FAILED resource text is a format string whose {0} receives the exit
        /// code, e.g. 1603 or -1.
        /// </summary>
        private static void ShowErrorEndDialog(int errCode)
        {
            MessageBox.Show(
                String.Format(ResManager.GetString("INSTALLATION_FAILED"), errCode),
                "jalsaRen installation wizard",
                MessageBoxButtons.OK,
                MessageBoxIcon.Hand);
        }

        /// <summary>
        /// Same pattern with INSTALLATION_MSSQL_FAILED, shown only when the SQL Server setup fails
        /// or cannot start.
        /// </summary>
        private static void ShowErrorEndDialogMsSql(int errCode)
        {
            MessageBox.Show(
                String.Format(ResManager.GetString("INSTALLATION_MSSQL_FAILED"), errCode),
                "jalsaRen installation wizard",
                MessageBoxButtons.OK,
                MessageBoxIcon.Hand);
        }

        /// <summary>
        /// Reads log4net settings from the executable's own config file: "C:\Setup\Launcher.exe"
        /// gives "C:\Setup\Launcher.exe.config". When that file is absent, this method leaves
        /// log4net unconfigured.
        /// </summary>
        static void InitLog4net()
        {
            string configPath = typeof(Program).Assembly.Location + ".config";
            var filePath = new FileInfo(configPath);
            if (!filePath.Exists)
                return;
            log4net.Config.XmlConfigurator.Configure(filePath);
        }
    }
}
