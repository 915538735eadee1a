namespace jalsaRen.Core.Enums
{
  /// <summary>
  /// Recipient Types.
  /// </summary>
  public enum RecipientType
  {
    /// <summary>
    /// All is -1, outside the range 0 to 3 of the specific recipient types.
    /// </summary>
    All = -1,
    Originator = 0,
    To = 1,
    CC = 2,
    BCC = 3
  }
}
