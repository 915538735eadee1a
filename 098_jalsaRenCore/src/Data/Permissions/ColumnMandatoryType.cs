namespace jalsaRen.Core.Data.Permissions
{
  /// <summary>
  /// Enumeration of column mandatory types.
  /// </summary>
  public enum ColumnMandatoryType
  {
    /// <summary>
    /// None is 0 and therefore the default when no mandatory type is set.
    /// </summary>
    None,
    Mandatory,
    Optional,
    Unique
  }
}
