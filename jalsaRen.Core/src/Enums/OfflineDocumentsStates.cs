namespace jalsaRen.Core.Enums
{
  /// <summary>
  /// Used to switch off-line document state.
  /// </summary>
  public enum OfflineDocumentsStates
  {
    /// <summary>
    /// No local file found.
    /// </summary>
    FILE_NOT_FOUND,
    /// <summary>
    /// Off-line.
    /// </summary>
    OFFLINE,
    /// <summary>
    /// Off-line but revision differs.
    /// </summary>
    OUT_OF_DATE
  }
}
