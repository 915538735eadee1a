/*
 * Windows service that starts a client update whenever it receives a custom command. A shared
 * installation status entry acts as the running flag: a failed update start sets it to "-1", and
 * service start clears it only when no ClientUpdater process exists.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.ServiceProcess;
using System.Threading;
using jalsaRen.Core;
using jalsaRen.Core.Enums;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Setup;

namespace jalsaRen.UpdateService
{
	public class UpdateService : ServiceBase
	{
		private IContainer components = null;



		public UpdateService()
		{
			this.InitializeComponent();
		}

		protected override void OnStart(String[] args)
		{
			Logger.LogDebug("jalsaRenUpdateService started");
			// Queued to the thread pool so OnStart returns without waiting; a running
			// ClientUpdater keeps its status in place.
			ThreadPool.QueueUserWorkItem(
				x =>
				{
					if (Process.GetProcessesByName("ClientUpdater").IsEmpty())
					{
						InstallationStatusLogger.Clear();
					}
				});
		}

		protected override void OnStop()
		{
			Logger.LogDebug("jalsaRenUpdateService stopped");
		}

		/// <summary>
		/// Every command value triggers the same update, and errors are logged instead of reaching
		/// the service host.
		/// </summary>
		protected override void OnCustomCommand(int command)
		{
			try
			{
				Logger.LogDebug($"Command '{command}' received");

				if (!this.IsUpdating())
				{
					this.Update();
				}
				else
				{
					Logger.LogWarning("Update is already running");
				}
			}
			catch (Exception exception)
			{
				Logger.LogError($"Unable to process command '{command}'", exception);
			}
		}

		private bool IsUpdating()
		{
			// Any stored status counts as updating, including "-1" from a failed attempt, until a
			// service start clears it.
			var status = InstallationStatusLogger.GetInformation(InstallationStatusType.InstallationStatus);

			return status != null;
		}

		private void Update()
		{
			Logger.LogDebug("Update process started");

			try
			{
				string updateFolderPath = InstallationStatusLogger.UpdateFolderPath;
				var version = InstallationStatusLogger.GetInformation(InstallationStatusType.AvailableVersion);
				var updaterStarter = new ClientUpdaterStarter();
				updaterStarter.UpdateToVersion(updateFolderPath, version);
			}
			catch (Exception)
			{
				// Recorded before rethrowing; being non-null, it blocks further commands until the
				// next service start.
				InstallationStatusLogger.SetInformation(InstallationStatusType.InstallationStatus, "-1");
				throw;
			}
		}

		protected override void Dispose(Boolean disposing)
		{
			if (disposing && (this.components != null))
			{
				this.components.Dispose();
			}

			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();

			// Service
			this.ServiceName = "jalsaRenUpdateService";
		}
	}
}
