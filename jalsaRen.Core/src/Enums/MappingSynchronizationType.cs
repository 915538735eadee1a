namespace jalsaRen.Core.Enums
{
  /// <summary>
  /// Contains types of software with which Pohoda bridge synchronizes
  /// </summary>
  public enum MappingSynchronizationType
  {
    /// <summary>
    /// Pohoda Demo
    /// </summary>
    Pohoda,
    /// <summary>
    /// MoneyS3
    /// </summary>
    MoneyS3
  }
}
