/*
 * Day flags with one bit per day, Sunday as bit 0 (0x01) up to Saturday as bit 6 (0x40).
 */
namespace jalsaRen.Core.Enums
{
  /// <summary>
  /// Days of week.
  /// </summary>
  [System.Flags]
  public enum RecurrenceDaysOfWeek
  {
    None = 0x0000,
    Sunday = 0x0001,
    Monday = 0x0002,
    Tuesday = 0x0004,
    Wednesday = 0x0008,
    Thursday = 0x0010,
    Friday = 0x0020,
    Saturday = 0x0040,
    /// <summary>
    /// 0x41 = Sunday 0x01 | Saturday 0x40.
    /// </summary>
    Weekend = 0x0041,
    /// <summary>
    /// 0x3e = Monday 0x02 + Tuesday 0x04 + Wednesday 0x08 + Thursday 0x10 + Friday 0x20.
    /// </summary>
    Weekdays = 0x003e,
    /// <summary>
    /// 0x7f = Weekend 0x41 | Weekdays 0x3e, all seven bits.
    /// </summary>
    EveryDay = 0x7f
  }
}
