namespace jalsaRen.Core.Data
{
  /// <summary>
  /// States of outlook item.
  /// </summary>
  public enum ItemState
  {
    /// <summary>
    /// isUnavailable is 0, so it is the default of an unset ItemState.
    /// </summary>
    isUnavailable,
    isUpdated,
    isChanged,
    isRemoved,
    isNew
  }
}
