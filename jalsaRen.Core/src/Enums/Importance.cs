namespace jalsaRen.Core.Enums
{
  /// <summary>
  /// Represents importance type of the task.
  /// </summary>
  public enum Importance
  {
    /// <summary>
    /// Low is 0, so an unset Importance reads as Low, not Normal.
    /// </summary>
    Low,
    Normal,
    High
  }
}
