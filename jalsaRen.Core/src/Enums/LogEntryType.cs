using System;


namespace jalsaRen.Core.Enums
{
  /// <summary>
  /// Severity levels of log entries.
  /// </summary>
  [Serializable]
  public enum LogEntryType
  {
    /// <summary>
    /// leTrace is 9, the highest value, though leDebug, leWarning and leError run 0 to 2.
    /// </summary>
    leTrace = 9,
    leDebug = 0,
    leWarning = 1,
    leError = 2,
    // The same levels under the names that the synchronization code uses (information is logged as debug).
    Debug = leDebug,
    Information = leDebug,
    Warning = leWarning,
    Error = leError
  }
}
