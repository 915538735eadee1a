namespace jalsaRen.Core.Enums
{
  /// <summary>
  /// Contains available installation status types for machines.
  /// </summary>
  public enum InstallationStatusType
  {
    /// <summary>
    /// Explicit values 0 to 2 keep numbers stable if members move.
    /// </summary>
    AvailableVersion = 0,
    InstallationStatus = 1,
    InstallationExitCode = 2
  }
}
