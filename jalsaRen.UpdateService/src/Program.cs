/*
 * Runs the update Windows service by handing a single UpdateService instance to the service
 * control manager, with logging set up before Main runs.
 */
using System;
using System.ServiceProcess;
using jalsaRen.Core;
using jalsaRen.Core.Setup;

namespace jalsaRen.UpdateService
{
	internal static class Program
	{
		static Program()
		{
			// Subscribed in the static constructor so unhandled exceptions from Main onward are
			// logged.
			AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;
			SetupLogConfigurator.Configure();
		}

		private static void Main()
		{
			ServiceBase.Run(new ServiceBase[] { new UpdateService() });
		}

		private static void CurrentDomain_UnhandledException(
			Object sender,
			UnhandledExceptionEventArgs e)
		{
			Logger.LogError(
				"Unhandled exception in UpdateService",
				(Exception)e.ExceptionObject);
		}
	}
}
