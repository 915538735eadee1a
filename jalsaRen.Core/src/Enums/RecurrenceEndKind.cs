namespace jalsaRen.Core.Enums
{
  /// <summary>
  /// How occurence end.
  /// </summary>
  public enum RecurrenceEndKind
  {
    /// <summary>
    /// NoEnd is 0, so an unset end kind means no end.
    /// </summary>
    NoEnd,
    /// <summary>
    /// UnitsUntilEnd contains number of occurences.
    /// </summary>
    EndAfterNOccurrences,
    /// <summary>
    /// BaseDate is used as end.
    /// </summary>
    EndByDate
  }
}
