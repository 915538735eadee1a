namespace jalsaRen.Core.Enums
{
  /// <summary>
  /// How base date is moved on each occurrence.
  /// </summary>
  public enum RecurrenceType
  {
    /// <summary>
    /// Daily is 0 and therefore the default recurrence type.
    /// </summary>
    Daily,
    Weekly,
    Monthly,
    Yearly
  }
}
