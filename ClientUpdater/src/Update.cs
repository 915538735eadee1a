/*
 * Installs a client bundle taken from a per-version folder under the updates path. It first
 * uninstalls when no bundle is registered, or when the target version is older than the current
 * one. DoWork always writes an InstallationStatus at the end: 1 on success and -1 otherwise. On
 * failure it also stores the installer exit code when one caused the failure.
 */
namespace ClientUpdater
{
  using System;
  using System.Diagnostics;
  using System.IO;

  using jalsaRen.Core;
  using jalsaRen.Core.Enums;
  using jalsaRen.Core.Setup;

  internal class Update
  {
    private readonly string updatesFolderPath;

    private readonly string availableVersion;

    private readonly bool isDowngrade;

    public Update(string updatesFolderPath, string availableVersion)
    {
      if (string.IsNullOrEmpty(updatesFolderPath))
        throw new ArgumentNullException(nameof(updatesFolderPath));

      if (string.IsNullOrEmpty(availableVersion))
        throw new ArgumentNullException(nameof(availableVersion));

      this.updatesFolderPath = updatesFolderPath;
      this.availableVersion = availableVersion;

      // System.Version compares component by component, so a current 2.1.0 against an available
      // 2.0.5 gives 1 and marks a downgrade; a malformed version string throws here, before
      // DoWork.
      this.isDowngrade = new System.Version(ApplicationSettings.Version).CompareTo(new System.Version(availableVersion)) > 0;
    }

    public void DoWork()
    {
      int? result = null;
      // Stays -1 unless every step, including the registry import, completes.
      int currentStatus = -1;
      try
      {
        Logger.LogDebug($"ClientUpdater loaded in '{Path.GetDirectoryName(this.GetType().Assembly.Location)}'");
        if (!File.Exists(this.SetupFilePath))
          throw new InvalidOperationException($"Update package '{this.SetupFilePath}' is not available.");

        if (this.isDowngrade)
          Logger.LogDebug(
            $"We are going to downgrade from '{ApplicationSettings.Version}' to '{this.availableVersion}'");

        var registrySettings = new SetupRegistrySettings();
        if (!registrySettings.IsBundleInstalled(out string bundleCachePath))
        {
          // In this branch a nonzero uninstall exit code is only logged, so installation still
          // proceeds.
          result = Installer.UninstallClient(registrySettings.GetUninstallArgs());
          if (result != 0)
          {
            Logger.LogError(
              $"Uninstallation of jalsaRen-CRM wasn't successful, exit code = '{result}'");
          }
        }
        else if (this.isDowngrade)
        {
          if (string.IsNullOrEmpty(bundleCachePath))
            throw new InvalidOperationException("BundleCachePath is not defined");

          // The cached bundle removes the newer installed version before the older one is
          // installed; any nonzero exit aborts the update.
          result = Installer.RunProcess(new ProcessStartInfo(bundleCachePath, "/uninstall /quiet"));
          if (result != 0)
          {
            throw new InvalidOperationException(
              $"Uninstallation of jalsaRen-CRM wasn't successful, exit code = '{result}'");
          }
        }

        result = Installer.InstallBundle(this.SetupFilePath);
        if (result != 0)
        {
          throw new InvalidOperationException(
            $"Installation of jalsaRen-CRM wasn't successful, exit code = '{result}'");
        }

        // Cleared so that a failing registry import records no exit code, because the installer
        // itself succeeded.
        result = null;
        Logger.LogDebug("Importing registry");
        registrySettings.ImportLayoutAndSettings();

        currentStatus = 1;
      }
      catch (Exception ex)
      {
        Logger.LogError("Update failed", ex);

        if (result != null)
          InstallationStatusLogger.SetInformation(InstallationStatusType.InstallationExitCode, result.ToString());
      }
      finally
      {
        InstallationStatusLogger.SetInformation(InstallationStatusType.InstallationStatus, currentStatus.ToString());
      }
    }

    private string SetupFilePath
    {
      get
      {
        // For example, updates folder Updates and version 2.0.5 give Updates\2.0.5\bundle.exe.
        return Path.Combine(
          Path.Combine(this.updatesFolderPath, this.availableVersion),
          "bundle.exe");
      }
    }
  }
}
