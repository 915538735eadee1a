namespace jalsaRen.Core.Enums
{
  /// <summary>
  /// Predefined types for due date or start date.
  /// </summary>
  public enum TaskFollowUpType
  {
    /// <summary>
    /// Today is 0, so an unset follow-up type means Today, not NoDate.
    /// </summary>
    Today,
    Tomorrow,
    ThisWeek,
    NextWeek,
    NoDate,
    Complete,
    Custom
  }
}
