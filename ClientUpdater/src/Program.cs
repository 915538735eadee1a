namespace ClientUpdater
{
  using System;
  using System.Windows.Forms;

  using jalsaRen.Core;
  using jalsaRen.Core.Enums;
  using jalsaRen.Core.Setup;

  internal static class Program
  {
    /// <summary>
    /// The main entry point for the application.
    /// </summary>
    /// <param name="args">The arguments.</param>
    [STAThread, LoaderOptimization(LoaderOptimization.MultiDomain)]
    private static void Main(string[] args)
    {
      AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;

      SetupLogConfigurator.Configure();

      Application.EnableVisualStyles();
      ApplicationSettings.SetCurrentUICulture();

      // With no arguments this is the user-facing notifier; with arguments it is the installer run
      // by the service.
      if (args.Length == 0)
        new Notificator().Start();
      else
        Update(args);
    }

    private static void Update(string[] args)
    {
      string updatesFolderPath = ApplicationSettings.UpdatesFolderPath;
      string availableVersion = ApplicationSettings.AvailableVersion;

      // Update updates folder path and available version
      // This is required when installer has to restart
      if (args.Length == 2)
      {
        // Exactly two arguments override the folder and version; any other count falls back to the
        // stored settings.
        updatesFolderPath = args[0];
        availableVersion = args[1];
      }

      // Writing "0" marks the installation as in progress before any work, so notificators wait
      // instead of triggering another update.
      InstallationStatusLogger.SetInformation(
        InstallationStatusType.InstallationStatus,
        "0");

      Update update;
      try
      {
        update = new Update(updatesFolderPath, availableVersion);
      }
      catch
      {
        // An empty or invalid version fails before DoWork, whose finally would record the
        // failure, so it is recorded here; otherwise notificators would wait on "0" forever.
        InstallationStatusLogger.SetInformation(InstallationStatusType.InstallationStatus, "-1");
        throw;
      }

      update.DoWork();
    }

    private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
    {
      Logger.LogError("Unhandled exception in ClientUpdater", (Exception)e.ExceptionObject);
    }
  }
}
