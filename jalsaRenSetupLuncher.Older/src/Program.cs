/*
 * Drives a chained product installation from the folder holding the executable: it runs the main
 * setup.msi through msiexec, and on exit code 0 it reads values the msi left in the current user's
 * registry key. It then either runs the bundled SQL setup or builds a connection string for an
 * existing instance, and finally installs the Outlook add-in msi and the ReportViewer setup. Each
 * child process goes through RunProcess and is waited on in turn, so the steps never overlap.
 * Failures end in a message box, and a failed SQL setup uninstalls the main msi again. Process
 * handles are shared with Main's finally block, which closes any still referenced.
 */
using System;
using System.Configuration;
using System.Diagnostics;
using System.Windows.Forms;
using System.ServiceProcess;
using log4net;

namespace jalsaRenSetupLuncher
{
	static class MsiExitCodes
	{
		public const int ErrorUnk = -1;
		public const int Success = 0;
		/// <summary>
		/// Exit code 1602 means the user cancelled the msi, so Main shows no error dialog for it.
		/// </summary>
		public const int Error_Install_UserExit = 1602;
	}

	static class Program
	{
		private static readonly ILog log = LogManager.GetLogger("setup");
		/// <summary>
		/// Setup files are resolved against the executable's own folder rather than the working
		/// directory, so the launcher works when started from elsewhere.
		/// </summary>
		private static readonly string _moduleDirectory = System.IO.Path.GetDirectoryName(System.Diagnostics.Process.GetCurrentProcess().MainModule.FileName);


		/// <summary>
		/// Set by "-SVR" in ParseParameters and read by GeteWaySetupArguments, so arguments must be
		/// parsed before the msi command line is built.
		/// </summary>
		private static bool singleVersion = false;

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main(string[] parameters)
		{
			System.Diagnostics.Process processJalsarenSetup = null;
			System.Diagnostics.Process processMsSqlSetup = null;
			System.Diagnostics.Process processJalsarenSetupAddInJ = null;
			System.Diagnostics.Process processJalsarenSetupAddInS = null;

			// Runs before any log call; without a config file log4net stays unconfigured and the
			// log calls produce no output.
			InitLog4net();

			log.Debug("Setup start!");

			try
			{
				ParseParameters(parameters);

				// A registry read error here is rethrown wrapped and reaches the outer catch,
				// which shows the generic error dialog.
				bool isOffice2007Installed = IsOffice2007Installed();

				string language = ConfigurationManager.AppSettings["Language"];

				string jalsaRenSetupFilePath = System.IO.Path.Combine(_moduleDirectory, @"setup.msi");
				string mssqlServerSetupFileName = System.IO.Path.Combine(_moduleDirectory, ConfigurationManager.AppSettings["MsSqlSetupFileName"]);
				string mssqlServerCmdLineArg = ConfigurationManager.AppSettings["MsSqlSetupCommandLineArguments"];
				string msSqlInstalledInstanceConnString = ConfigurationManager.AppSettings["MsSqlInstalledInstanceConnectionString"];
				string reportViewerSetupFileName = System.IO.Path.Combine(_moduleDirectory, ConfigurationManager.AppSettings["ReportViewerSetupFileName"]);
				string reportViewerCmdLineArg = ConfigurationManager.AppSettings["ReportViewerCommandLineArguments"];

				if (!System.IO.File.Exists(jalsaRenSetupFilePath))
					throw new System.IO.FileNotFoundException("Missing jalsaRenSetup msi file", jalsaRenSetupFilePath);
				log.Debug(jalsaRenSetupFilePath);

				if (!System.IO.File.Exists(mssqlServerSetupFileName))
					throw new System.IO.FileNotFoundException("Missing MSSQL server setup file", mssqlServerSetupFileName);
				log.Debug(mssqlServerSetupFileName);

				ProcessStartInfo psiJalsaRen       = new ProcessStartInfo("msiexec.exe");
				psiJalsaRen.ErrorDialog            = false;
				psiJalsaRen.UseShellExecute        = false;
				psiJalsaRen.WindowStyle            = ProcessWindowStyle.Normal;
				psiJalsaRen.Arguments              = GeteWaySetupArguments(jalsaRenSetupFilePath);

				// Stays -1 if msiexec could not be started, so that case also ends in the error
				// dialog below.
				int exitCode = -1;
				processJalsarenSetup = RunProcess(psiJalsaRen);
				if (processJalsarenSetup != null)
				{
					log.Debug("Waiting for jalsaRen setup msi to exit");
					processJalsarenSetup.WaitForExit();
					exitCode = processJalsarenSetup.ExitCode;
					processJalsarenSetup.Close();
					// Nulled after closing so the finally block skips this handle.
					processJalsarenSetup = null;
					log.DebugFormat("jalsaRen setup msi exited with code {0}", exitCode);
				}

				if (exitCode == 0)
				{
					// try to write sql "User Id" to the registry (update of 'DatabaseConnectionString')
					using (Microsoft.Win32.RegistryKey jalsaRenKey =
						Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"Software\Memos\jalsaRen Outlook Client", true))
					{
						if (jalsaRenKey != null)
						{
							string username = jalsaRenKey.GetValue("Username") as string;
							string sqlServerNotInstalled = jalsaRenKey.GetValue("SqlServerNotInstalled") as string;

							// The string "0" selects installing the bundled SQL setup; any other
							// value takes the else branch, which treats it as an instance name.
							if (sqlServerNotInstalled != null && sqlServerNotInstalled.Equals("0"))
							{
								// mssql not installed yet, setting mssql during jalsaRen insallation
								try
								{
									ProcessStartInfo psiMsSqlServer = new ProcessStartInfo(mssqlServerSetupFileName);
									psiMsSqlServer.ErrorDialog = false;
									psiMsSqlServer.UseShellExecute = false;
									psiMsSqlServer.WindowStyle = ProcessWindowStyle.Normal;
									psiMsSqlServer.Arguments = mssqlServerCmdLineArg;

									exitCode = -1;
									processMsSqlSetup = RunProcess(psiMsSqlServer);
									if (processMsSqlSetup != null)
									{
										log.Debug("Waiting for MsSql setup to exit");
										processMsSqlSetup.WaitForExit();
										exitCode = processMsSqlSetup.ExitCode;
										log.DebugFormat("MsSql setup exited with code {0}", processMsSqlSetup.ExitCode);
										processMsSqlSetup.Close();
									}
								}
								catch (Exception ex)
								{
									// A throwing SQL setup counts as a failure, so the main msi is
									// uninstalled below.
									exitCode = -1;
									log.Error("Exception caught while installing mssql express.", ex);
								}

								if (exitCode == 0)
								{
									ServiceController service = null;
									try
									{
										service = new ServiceController("MSSQL$EWAYSQL");
										// Starts the service only when it is neither running nor
										// starting; a start failure is only warned about and the
										// connection string is still written.
										if(service.Status != ServiceControllerStatus.Running && service.Status != ServiceControllerStatus.StartPending)
											service.Start();
									}
									catch (Exception ex)
									{
										log.Warn("Failed to start MSSQL$EWAYSQL service", ex);
									}
									finally
									{
										if (service != null) service.Close();
									}
									// The configured string's {0} placeholder receives the
									// registry user name before the result is encrypted and
									// stored.
									msSqlInstalledInstanceConnString = string.Format(msSqlInstalledInstanceConnString, username);
									jalsaRenKey.SetValue("DatabaseConnectionString", jalsaRen.Core.Security.Encrypt(msSqlInstalledInstanceConnString));
								}
								else
								{
									log.Error("Installation of mssql express failed.");
									// Unlike the generic dialog, this one shows the SQL setup's
									// exit code; the main msi is then removed and return leaves
									// via the finally block.
									ShowErrorEndDialogMsSql(exitCode);
									// jalsaren nebylo nainstalováno -> odinstalovat msi (Registr.)
									UninstalleJalsaren(jalsaRenSetupFilePath);
									return;
								}
							}
							else
							{
								log.Debug("MsSql server will be not installed");

								string dbConnectionString = null;
								// The value read here is embedded as the password and then
								// overwritten by the new string built from it.
								dbConnectionString = jalsaRenKey.GetValue("DatabaseConnectionString") as string;

								string useInstance = "";
								if (sqlServerNotInstalled != "MSSQLSERVER")
								{
									// Drops the first six characters, so "MSSQL$EWAYSQL" gives
									// "\EWAYSQL" and the server becomes ".\EWAYSQL"; the default
									// "MSSQLSERVER" keeps useInstance empty and the server ".".
									useInstance = "\\" + sqlServerNotInstalled.Substring(6);
								}

								// With the default instance and username "u1" this gives
								// "Server=.;Database=jalsaren_u1;Uid=sa;Pwd=<old value>;".
								string dbConnStr4eWay = string.Format("Server=.{0};Database=jalsaren_{1};Uid=sa;Pwd={2};", useInstance, username, dbConnectionString);

								// to registry HKEY_CURRENT_USER v Software\Memos\jalsaRen Outlook Client, DatabaseConnectionString
								jalsaRenKey.SetValue("DatabaseConnectionString", jalsaRen.Core.Security.Encrypt(dbConnStr4eWay));

							} //  jalsaRenKey.GetValue("SqlServerNotInstalled").Equals("0")

							// instalace addinu do outlooku
							string jalsaRenSetupAddInFileName = System.IO.Path.Combine(_moduleDirectory, isOffice2007Installed ? @"o2007pia.msi" : @"o2003pia.msi");

							// The add-in msi is the 2007 one when the Outlook 12.0 InstallRoot key
							// has a Path, otherwise the 2003 one; its exit code is only logged and
							// setup continues regardless.
							ProcessStartInfo psiJalsaRenAddIn = new ProcessStartInfo("msiexec.exe");
							psiJalsaRenAddIn.ErrorDialog = false;
							psiJalsaRenAddIn.UseShellExecute = false;
							psiJalsaRenAddIn.WindowStyle = ProcessWindowStyle.Normal;
							psiJalsaRenAddIn.Arguments =
								"/i " + "\"" + jalsaRenSetupAddInFileName + "\"";

							exitCode = -1;
							processJalsarenSetupAddInJ = RunProcess(psiJalsaRenAddIn);
							if (processJalsarenSetupAddInJ != null)
							{
								log.Debug("Waiting for Office setup to exit");
								processJalsarenSetupAddInJ.WaitForExit();
								log.DebugFormat("Office setup exited with code {0}", processJalsarenSetupAddInJ.ExitCode);
								processJalsarenSetupAddInJ.Close();
							}
							// instalace ReportViewera

							ProcessStartInfo psiReportViewerSetup = new ProcessStartInfo(reportViewerSetupFileName);
							psiReportViewerSetup.ErrorDialog = false;
							psiReportViewerSetup.UseShellExecute = false;
							psiReportViewerSetup.WindowStyle = ProcessWindowStyle.Normal;
							psiReportViewerSetup.Arguments = reportViewerCmdLineArg;

							// As with the add-in, the ReportViewer exit code is only logged, so
							// the success dialog below follows whatever these two setups return.
							exitCode = -1;
							processJalsarenSetupAddInS = RunProcess(psiReportViewerSetup);
							if (processJalsarenSetupAddInS != null)
							{
								log.Debug("Waiting for ReportViewer setup to exit");
								processJalsarenSetupAddInS.WaitForExit();
								log.DebugFormat("ReportViewer setup exited with code {0}", processJalsarenSetupAddInS.ExitCode);
								processJalsarenSetupAddInS.Close();
							}
							// instalace eswaysetupu byla provedena úspìšnì zobrazit završeno
							ShowNiceEndDialog();
						}
						else
						{
							// A missing key only logs; no dialog is shown and the return below
							// ends setup.
							log.Info("Can't open 'HKLM\\Software\\Memos\\jalsaRen Outlook Client' registry key");
							log.Info("jalsaRen was probably not installed");
						} //  Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"Software\Memos\jalsaRen Outlook Client"
					}
					// Every path after a successful main msi returns here, so the error-dialog
					// check below runs only for a non-zero main exit code.
					return;
				}

				if(exitCode != MsiExitCodes.Error_Install_UserExit)
					ShowErrorEndDialog(exitCode);
			}
			catch (Exception exMain)
			{
				// Catches missing setup files, registry failures and any other exception from the
				// steps above.
				log.Fatal("Setup failed", exMain);
				ShowErrorEndDialog(-1);
			}
			finally
			{
				log.Debug("Setup finish!");

				// Closes handles still referenced when setup ends, including those left when an
				// exception interrupted a wait.
				if (processJalsarenSetup != null)
					processJalsarenSetup.Close();

				if (processMsSqlSetup != null)
					processMsSqlSetup.Close();

				if (processJalsarenSetupAddInJ != null)
					processJalsarenSetupAddInJ.Close();

				if (processJalsarenSetupAddInS != null)
					processJalsarenSetupAddInS.Close();
			}
		}

		private static string GeteWaySetupArguments(string jalsaRenSetupFilePath)
		{
			// For "<dir>\setup.msi" with -SVR given this yields /i "<dir>\setup.msi"
			// SINGLE_VERSION=1; without it only the quoted /i part.
			string arguments = "/i " + "\"" + jalsaRenSetupFilePath + "\"";

			if (singleVersion)
			{
				arguments += " SINGLE_VERSION=1";
			}

			return arguments;
		}

		private static void ParseParameters(string[] parameters)
		{
			foreach (string s in parameters)
			{
				// Only "-SVR" is recognised; an unknown argument writes a message and calls
				// Application.Exit, and the loop still goes on through the remaining arguments.
				switch (s)
				{
					case "-SVR":
						singleVersion = true;
						break;
					default:
						Console.WriteLine("Unknown parameter '{0}'.", s);
						Application.Exit(new System.ComponentModel.CancelEventArgs(true));
						break;
				}
			}
		}

		/// <summary>
		/// Uninstalluje jalsaren
		/// </summary>
		private static void UninstalleJalsaren(string jalsaRenSetupFilePath)
		{
			ProcessStartInfo psiJalsaRenReInstall = new ProcessStartInfo("msiexec.exe");
			psiJalsaRenReInstall.ErrorDialog = false;
			psiJalsaRenReInstall.UseShellExecute = false;
			psiJalsaRenReInstall.WindowStyle = ProcessWindowStyle.Normal;
			// Uses the same msi path as the install so msiexec removes that product; the exit code
			// is only logged.
			psiJalsaRenReInstall.Arguments =
				"/uninstall " + "\"" + jalsaRenSetupFilePath + "\"";

			System.Diagnostics.Process processJalsarenSetup2 = RunProcess(psiJalsaRenReInstall);
			if (processJalsarenSetup2 != null)
			{
				log.Debug("Waiting for jalsaRen setup msi to exit uninstalling");
				processJalsarenSetup2.WaitForExit();
				log.Debug("Uninstalling jalsaRen exited with code=" + processJalsarenSetup2.ExitCode);
				processJalsarenSetup2.Close();
			}
		}

		/// <summary>
		/// Returns null instead of throwing when the process cannot start, after logging file,
		/// arguments and working directory; callers then keep exit code -1.
		/// </summary>
		private static System.Diagnostics.Process RunProcess(ProcessStartInfo psi)
		{
			System.Diagnostics.Process proc = null;
			try
			{
				proc = System.Diagnostics.Process.Start(psi);
			}
			catch (Exception ex)
			{
				log.Error(string.Format("Failed to start process. FileName='{0}', Args='{1}', WorkDir='{2}'",
					psi.FileName, psi.Arguments, psi.WorkingDirectory), ex);
				return null;
			}

			return proc;
		}

		private static bool IsOffice2007Installed()
		{
			//Check for office 12
			Microsoft.Win32.RegistryKey rk = null;
			try
			{
				// Opened read-only; true only when both the key and its Path value exist.
				rk = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Office\12.0\Outlook\InstallRoot", false);
				if (rk == null)
					return false;

				if (rk.GetValue("Path") == null)
					return false;

				return true;
			}
			catch (Exception exReg)
			{
				// Any registry exception is wrapped with a readable message, and the finally block
				// still closes the key.
				throw new Exception(string.Format("Cannot read Outlook version from the registry."), exReg);
			}
			finally
			{
				if (rk != null) rk.Close();
			}
		}

		static void ShowNiceEndDialog()
		{
			string caption = "jalsaRen installation wizard";
			string message = "Installation succeeded.";

			MessageBox.Show(message, caption, MessageBoxButtons.OK, MessageBoxIcon.Information);
		}

		/// <summary>
		/// errCode is not shown; the message is the same for every failure.
		/// </summary>
		static void ShowErrorEndDialog(int errCode)
		{
			MessageBox.Show(string.Format("Sorry, but installation failed."),
				"jalsaRen installation wizard", MessageBoxButtons.OK, MessageBoxIcon.Error);
		}

		static void ShowErrorEndDialogMsSql(int errCode)
		{
			MessageBox.Show(string.Format("Sorry, but installation failed. Microsoft SQL server installation returned this error: {0}", errCode),
				"jalsaRen installation wizard", MessageBoxButtons.OK, MessageBoxIcon.Error);
		}

		private static void InitLog4net()
		{
			string executableFileName = System.Diagnostics.Process.GetCurrentProcess().MainModule.FileName;
			// The log4net settings are read from the executable's .config file, the same file
			// ConfigurationManager reads the app settings from.
			string configFileName = executableFileName + ".config";
			System.IO.FileInfo configFile = new System.IO.FileInfo(configFileName);
			if (!configFile.Exists)
			{
				// logging off when no config file
				return;
			}

			// configure logging
			log4net.Config.XmlConfigurator.Configure(configFile);
		}
	}
}
