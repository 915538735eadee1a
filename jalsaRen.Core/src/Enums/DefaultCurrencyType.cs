namespace jalsaRen.Core.Enums
{
  /// <summary>
  /// Determines language based on which we select default currency symbol.
  /// </summary>
  public enum DefaultCurrencyType
  {
    /// <summary>
    /// SetByEW is 0 and therefore the default currency source.
    /// </summary>
    SetByEW = 0,
    SetByWindows = 1
  }
}
