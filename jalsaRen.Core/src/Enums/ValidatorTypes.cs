namespace jalsaRen.Core.Enums
{
  /// <summary>
  /// Contains types of validators improved by the jalsaRen component.
  /// </summary>
  public enum ValidatorTypes
  {
    /// <summary>
    /// None is 0 and therefore the default validator type.
    /// </summary>
    None,
    Double,
    Currency,
    Int,
    Percent,
    FileSize
  }
}
