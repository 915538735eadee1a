namespace jalsaRen.Core.Enums
{
  /// <summary>
  /// Contains types of source for project resources planning calculations.
  /// </summary>
  public enum ProjectsResourcesPlanningType
  {
    /// <summary>
    /// ManuallyEntered is 0, so it is the default planning source.
    /// </summary>
    ManuallyEntered,
    UsingCalendar
  }
}
