namespace ClientUpdater
{
  using System;
  using System.IO;
  using System.ServiceProcess;
  using System.Threading;
  using System.Windows.Forms;

  using jalsaRen.Core;
  using jalsaRen.Core.Enums;
  using jalsaRen.Core.GUI.Common;
  using jalsaRen.Core.GUI.Common.Dialogs;
  using jalsaRen.Core.Setup;
  using jalsaRen.Core.WmiWrapper;

  using ResourceManager = jalsaRen.Core.GUI.Common.ResourceManager;

  /// <summary>
  /// Class Notificator.
  /// </summary>
  public class Notificator
  {
    /// <summary>
    /// Mutex Name
    /// </summary>
    private const string MUTEX_NAME = "jalsaRen-CRM_ClientUpdater_Notificator";

    /// <summary>
    /// Max wait time for process closing (5 minutes).
    /// </summary>
    private const int MAX_PROCESS_WAIT_TIME = 5 * 60 * 1000;

    /// <summary>
    /// The installation status
    /// </summary>
    private string installationStatus;

    /// <summary>
    /// True if there was a triggered update
    /// </summary>
    private bool hasTriggeredUpdate;

    #region Methods

    /// <summary>
    /// Starts this instance.
    /// </summary>
    public void Start()
    {
      using (ProgressDialog progressDialog = new ProgressDialog())
      {
        progressDialog.StartPosition = FormStartPosition.CenterScreen;
        progressDialog.Text = ResourceManager.Instance.GetString("ProgressDialog_Updating");
        progressDialog.Operation = StartUpdateAndWait;
        progressDialog.ShowInTaskbar = true;
        progressDialog.Icon = jalsaRen.Resources.ResourceManager.Instance.GetIcon("jalsaRen");
        progressDialog.ShowDialog();
        // A null Result lets the flow continue; only an explicit false from StartUpdateAndWait
        // ends here without restarting Outlook or reporting.
        if (progressDialog.Result != null && !progressDialog.Result.Value)
          return;
      }

      // The status is "1" only when the updater process wrote success; any other value, including
      // "-1" or an unparsable text, is treated as a failure.
      if (this.installationStatus == "1")
      {
        // The status file is cleared only when this instance started the update, so a run that
        // merely waited on an update already in progress leaves it for its owner.
        if (this.hasTriggeredUpdate)
          InstallationStatusLogger.Clear();

        OfficeUtils.StartOutlook(null);
        return;
      }

      // Installation status error
      CommonMessageBoxHelper.ShowError(ResourceManager.Instance.GetString("INSTALLATION_FAILED"));
      
      // Display error end dialog
      string errorType = InstallationStatusLogger.GetInformation(InstallationStatusType.InstallationExitCode, null);
      // The error code is passed only when the stored error text parses as an integer; otherwise
      // the dialog is shown without a code.
      using (var form = errorType != null && int.TryParse(errorType, out int errorCode)
                          ? new ErrorEndDialog(errorCode)
                          : new ErrorEndDialog(null))
      {
        form.ShowDialog();
      }
    }

    /// <summary>
    /// Checks for Outlook process and calls update
    /// </summary>
    /// <param name="argument">Passed in frm. progress dialog via delegate</param>
    /// <returns><c>true</c> if update was triggered correctly.</returns>
    private bool StartUpdateAndWait(object argument)
    {
      // Outlook and the agent must be closed before installing, since the package replaces files
      // they hold open.
      OutlookRestarter.CloseAgentAndOutlook(MAX_PROCESS_WAIT_TIME);
      this.CheckForbiddenProcessesAreNotRunning();
      // When the service cannot be started this returns false and the dialog's Result ends Start
      // without touching Outlook.
      if (!this.TriggerUpdate())
        return false;
      // The watcher is disposed as soon as the status is known, so no further change events update
      // installationStatus afterwards.
      using (this.InitializeStatusChangeWatcher())
      {
        this.OnInstallationStatusChanged();
        this.WaitUntilStatusChanged();
      }

      return true;
    }

    private void CheckForbiddenProcessesAreNotRunning()
    {
      string forbiddenProcesses = null;
      // Loops until no forbidden process remains; the user is asked again after every message box,
      // so the update waits as long as one keeps running.
      while (!Installer.CheckForbiddenProcessesAreNotRunning(out forbiddenProcesses))
      {
        // The checker fills forbiddenProcesses with a resource key, which is looked up to get the
        // message text.
        CommonMessageBoxHelper.Inform(ResourceManager.Instance.GetString(forbiddenProcesses));
      }
    }

    /// <summary>
    /// Triggers the update
    /// </summary>
    /// <returns>Value indication whether the update was invoked</returns>
    private bool TriggerUpdate()
    {
      // The named mutex serialises the check and the trigger across processes, so two notificators
      // cannot both find no status and both start an update.
      Mutex mutex = jalsaRen.Core.Threading.Mutex.GetNamedMutex(MUTEX_NAME);
      if (!mutex.WaitOne())
        throw new InvalidOperationException("Unable to check whether an update can be started");

      try
      {
        // When an installation is already in progress nothing is triggered, but true is still
        // returned so the caller waits for that installation's result.
        if (this.CanStartUpdateProcess())
        {
          // We don't want to start Outlook if nothing will be updated
          this.hasTriggeredUpdate = true;

          // We don't trigger an update, if the update service isn't running
          using (ServiceController updateService = this.GetUpdateServiceController())
          {
            if (updateService == null)
              throw new InvalidOperationException("jalsaRenUpdateService is not installed");

            // Refresh status
            updateService.Refresh();

            // Refresh above is needed because Status is otherwise cached from when the controller
            // was created.
            if (updateService.Status != ServiceControllerStatus.Running)
            {
              try
              {
                // Service isn't running, let's start it
                new ServiceStarter(updateService.ServiceName).Start();
              }
              catch (Exception ex)
              {
                Logger.LogError("Unable to start jalsaRen-CRM Update Service", ex);

                CommonMessageBoxHelper.Warn(
                  ResourceManager.Instance.GetString("INSTALLATION_UPDATE_SERVICE_NOT_RUNNING"));
                return false;
              }
            }

            // Firstly we need to copy current update into folder update-in-progress
            // If we do not do that, update (progressing) would be never finished
            // becuause we prepared next update (new update would override old update
            // available in update-in-progress)
            this.PrepareUpdateData(ApplicationSettings.AvailableVersion);

            // The data must be copied before the command is sent, or the service could start on a
            // folder that is not yet complete.
            this.TriggerUpdate(updateService);
          }
        }

        return true;
      }
      finally
      {
        // Released in finally so an exception from the service lookup or the copy does not leave
        // other notificators blocked on the mutex.
        mutex.ReleaseMutex();
      }
    }

    /// <summary>
    /// Calculates if an update can be made
    /// </summary>
    /// <returns>Value indication whether the update process can be started</returns>
    private bool CanStartUpdateProcess()
    {
      // Any stored status, including "0" written by a running updater, counts as in progress.
      bool installationIsInProgress =
        InstallationStatusLogger.GetInformation(InstallationStatusType.InstallationStatus, null) != null;
      return !installationIsInProgress;
    }

    /// <summary>
    /// Prepares update for client
    /// </summary>
    /// <param name="availableVersion">
    /// availableVersion in format x.x.x
    /// </param>
    private void PrepareUpdateData(string availableVersion)
    {
      InstallationStatusLogger.SetInformation(
        InstallationStatusType.AvailableVersion,
        ApplicationSettings.AvailableVersion);

      // Content of folder specified by availableVersion has to be copied
      // into folder UpdateInProgress
      // ReSharper disable once AssignNullToNotNullAttribute
      string updateFilesSource = Path.Combine(ApplicationSettings.UpdatesFolderPath, availableVersion);
      string updateFilesTarget = Path.Combine(InstallationStatusLogger.UpdateFolderPath, availableVersion);
      // Existing files in the target are overwritten, so a partial copy from an earlier run is
      // refreshed rather than causing a failure.
      this.CopyDirectory(updateFilesSource, updateFilesTarget);
    }

    private void CopyDirectory(string sourceDirectory, string targetDirectory)
    {
      if (!Directory.Exists(targetDirectory))
        Directory.CreateDirectory(targetDirectory);

      foreach (string fileName in Directory.GetFiles(sourceDirectory))
        File.Copy(fileName, Path.Combine(targetDirectory, Path.GetFileName(fileName)), true);

      foreach (string subdirectory in Directory.GetDirectories(sourceDirectory))
        this.CopyDirectory(subdirectory, Path.Combine(targetDirectory, Path.GetFileName(subdirectory)));
    }

    /// <summary>
    /// Triggers the update
    /// </summary>
    /// <param name="jalsaRenUpdateService">The jalsaRen update service.</param>
    private void TriggerUpdate(ServiceController jalsaRenUpdateService)
    {
      // Custom service commands must lie in the range 128 to 255; 128 is the value the service
      // handles as the update trigger.
      const int SERVICE_TRIGGER_UPDATE = 128;
      jalsaRenUpdateService.ExecuteCommand(SERVICE_TRIGGER_UPDATE);
    }

    /// <summary>
    /// Initializes the status change watcher.
    /// </summary>
    /// <returns>FileSystemWatcher</returns>
    private FileSystemWatcher InitializeStatusChangeWatcher()
    {
      // The whole update folder is watched, so a change to any file in it re-reads the status.
      var watcher = new FileSystemWatcher(InstallationStatusLogger.UpdateFolderPath);
      watcher.Changed += this.OnFileWatcherChanged;
      watcher.EnableRaisingEvents = true;
      watcher.NotifyFilter = NotifyFilters.Size | NotifyFilters.LastWrite | NotifyFilters.LastAccess;

      return watcher;
    }

    /// <summary>
    /// Waits the until status changed.
    /// </summary>
    private void WaitUntilStatusChanged()
    {
      // Waiting until status is changed
      const int InstallationStatusUnknown = 0;

      // Polls once a second with no timeout; it returns only once the status becomes non-zero, so
      // an updater that never writes a result keeps the dialog open.
      while (this.GetInstallationStatus() == InstallationStatusUnknown)
        Thread.Sleep(1000);
    }

    /// <summary>
    /// Gets the installation status.
    /// </summary>
    /// <returns>
    /// Installation status
    /// </returns>
    private int GetInstallationStatus()
    {
      // No status yet counts as 0, meaning still running.
      if (string.IsNullOrEmpty(this.installationStatus))
        return 0;

      if (int.TryParse(this.installationStatus, out int codeState))
        return codeState;

      // A text that is not a number ends the wait and is later reported as a failure.
      return -1;
    }

    /// <summary>
    /// Gets the update service controller.
    /// </summary>
    /// <returns><see cref="ServiceController"/> of the Update service or <c>null</c> if the service wasn't found</returns>
    private ServiceController GetUpdateServiceController()
    {
      foreach (ServiceController serviceController in ServiceController.GetServices())
      {
        if (serviceController.ServiceName == "jalsaRenUpdateService")
          return serviceController;
      }

      return null;
    }

    /// <summary>
    /// Called when installation status was changed.
    /// </summary>
    private void OnInstallationStatusChanged()
    {
      // The default "0" keeps the wait going while the status entry is absent.
      this.installationStatus = InstallationStatusLogger.GetInformation(
        InstallationStatusType.InstallationStatus,
        "0");
    }

    /// <summary>
    /// Called when one of observed file was changed.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="FileSystemEventArgs" /> instance containing the event data.</param>
    private void OnFileWatcherChanged(object sender, FileSystemEventArgs e)
    {
      this.OnInstallationStatusChanged();
    }

    #endregion
  }
}
