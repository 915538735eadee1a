/*
 * Starts the agent process and chooses a path by its arguments. With no arguments, it opens
 * Outlook if Outlook is not running. A single argument that does not start with "-" is treated as
 * a URL and handled on a new thread behind a wait form. Any other arguments are parsed as options,
 * where -d asks the running agent to defragment indexes. Startup exceptions are logged, and later
 * unhandled exceptions are dumped through ErrorForm.
 */
using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using CommandLine;
using jalsaRen.Core;
using jalsaRen.Core.Enums;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI.Common;
using jalsaRen.Core.GUI.Common.Helpers;
using jalsaRen.Core.GUI.Forms;
using jalsaRen.Core.GUI.Helpers;
using jalsaRen.Core.Helpers;
using jalsaRen.Core.Net;
using jalsaRen.Core.Remoting;
using jalsaRen.Core.Resources;
using jalsaRen.Core.Threading;
using jalsaRen.Core.WmiWrapper;
using DevExpress.XtraSplashScreen;

namespace jalsaRen.Applications.Agent {
	public class CommandLineOptions {
		[Option('d', "defragmentIndexes")]
		public bool DefragmentIndexes { get; set; }
	}

	public abstract class MainClass {
		[STAThread]
		[LoaderOptimization(LoaderOptimization.MultiDomain)]
		private static void Main(string[] args) {
			AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;
			Application.ThreadException += Application_ThreadException;
			try {
				var piasResolver = new PiasResolver();
				new DomainSetupHelper().SetUp(true, true);
				if (!Directory.Exists(ApplicationSettings.ApplicationDataPath)) {
					ApplicationSettings.CreateApplicationDataFolders();
				}

				if (args.IsEmpty()) {
					if (!OutlookRestarter.IsOutlookRunning()) {
						try {
							OutlookRestarter.OpenOutlook("/select outlook:today");
						}
						catch (InvalidOperationException ex) {
							Logger.LogError("Unable to start Outlook", ex);
							MessageBoxHelper.Inform(String.Format(ResourceManager.GetResourceString("OutlookNotInstalled"), Utility.Is32Bit() ? "32" : "64"), MessageBoxButtons.OK);
						}
					}
					return;
				}

				if (args.Length == 1 && !args[0].StartsWith("-")) {
					// Application.Run keeps the message loop alive until the wait form closes. The
					// worker thread closes the form through SafeInvoke because it does not run on
					// the UI thread.
					Application.Run(DemoWaitFormHelper.CreateWaitForm((waitForm) => jalsaRen.Core.Threading.Thread.RunInNewThread(() => {
						void CloseWaitForm() {
							ISynchronizeInvokeExtensions.SafeInvoke(waitForm, new MethodInvoker(() => waitForm.Close()));
						}

						try {
							var url = new UrlBuilder(args[0]);
							// For a URL whose path is "/users", the admin application gets
							// "users". A bare "/" passes null.
							if (url.Host == "adminapp") {
								AdminAppHelper.StartAdministrationApplication(url.Path.Length > 1 ? url.Path.Substring(1) : null, waitForm, false);
								CloseWaitForm();
								return;
							}
							if (!ProcessManagement.IsOutlookRunning()) {
								OfficeUtils.StartOutlook(null);
							}
							// Outlook may have just been started, so this waits for remoting
							// before sending the link. If remoting is not ready, it returns
							// without notifying the agent.
							if (!EnableRemotingClient(waitForRemotingInitialization: true)) {
								return;
							}
							AgentNotifier.NotifyExistingAgent(url.Url);
						}
						finally {
							// Runs on every exit path, including the early return, so the wait
							// form closes and Application.Run ends.
							CloseWaitForm();
						}
					})));
				}
				else {
					var result = Parser.Default.ParseArguments<CommandLineOptions>(args);
					result.WithParsed(o => {
						if (o.DefragmentIndexes) {
							Logger.LogDebug("Defragmentation of indexes has been requested");
							// Does not wait for remoting here, so the defragmentation command is
							// sent as soon as the client is registered.
							EnableRemotingClient(waitForRemotingInitialization: false);
							AgentNotifier.RequestDefragmentationOfIndexes();
						}
					});
				}
			}
			catch (Exception ex) {
				Logger.LogError("Agent failed to start", ex);
			}
		}

		/// <summary>
		/// Registers this process as a remoting client. Only when waiting is requested does it
		/// return false if CheckRemoting fails within 20000.
		/// </summary>
		internal static bool EnableRemotingClient(bool waitForRemotingInitialization) {
			new Configurator().RegisterClient();
			if (waitForRemotingInitialization && !WindowManager.CheckRemoting(20000)) {
				return false;
			}
			return true;
		}

		private static void Application_ThreadException(object sender, ThreadExceptionEventArgs e) {
			ErrorForm.DumpException("Unhandled exception", e.Exception);
		}

		private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e) {
			ErrorForm.DumpException("Unhandled exception", e.ExceptionObject as Exception);
		}
	}

	/// <summary>
	/// Looks up keys in this assembly's resources, so the agent's own strings are used rather than
	/// those of jalsaRen.Core.GUI.ResourceManager.
	/// </summary>
	public class ResourceManager {
		public static string GetResourceString(string key) {
			return StaticCachedResourceStringManager.GetResourceString(Assembly.GetAssembly(typeof(ResourceManager)), key);
		}
	}
}
