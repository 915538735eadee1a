namespace jalsaRen.Core.Enums
{
  /// <summary>
  /// Types of Add relation functionality.
  /// </summary>
  public enum AddRelationsToNonEditableItemsTypes
  {
    /// <summary>
    /// Values are not in declaration order: Disallow is 0 and thus the default.
    /// </summary>
    Allow = 1,
    Disallow = 0,
    PartiallyDisallow = 2
  }
}
