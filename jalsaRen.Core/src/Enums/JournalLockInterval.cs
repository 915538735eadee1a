namespace jalsaRen.Core.Enums
{
  /// <summary>
  /// Interval for lockup in journal data.
  /// </summary>
  public enum JournalLockInterval
  {
    /// <summary>
    /// No interval, no lock in journal.
    /// </summary>
    NoInterval = 0,
    /// <summary>
    /// Journal is locked to until end of week.
    /// </summary>
    Weekly = 1,
    /// <summary>
    /// Journal is locked to until end of month.
    /// </summary>
    Monthly = 2
  }
}
