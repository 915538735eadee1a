using System;

namespace jalsaRen.Core.Interfaces
{
  /// <summary>
  /// Severity levels are plain values from 0 to 3, not bit flags, so do not combine them.
  /// </summary>
  public enum NotifyInfoFlags : int
  {
    /// <summary>No notification</summary>
    None = 0x0000,
    /// <summary>Information (blue)</summary>
    Info = 0x0001,
    /// <summary>Warning (yellow)</summary>
    Warning = 0x0002,
    /// <summary>Error (red)</summary>
    Error = 0x0003,
    /// <summary>The same as Error, under the name that the synchronization code uses</summary>
    Critical = Error
  }
  /// <summary>
  /// The callback action may be invoked when the user acts on the notification.
  /// </summary>
  public delegate void NotificationEvent(string notificationText, NotifyInfoFlags flags, Action onCallBackEventHandler);
}
