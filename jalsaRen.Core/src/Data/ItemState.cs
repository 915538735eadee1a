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
    isNew,
    /// <summary>
    /// Marked locally for deletion on the server without going to the trash first.
    /// </summary>
    ForceDelete,

    // The same states under the names that the newer code uses ("ItemState <> 3" marks a
    // removed item in the SQL of both).
    Synchronized = isUpdated,
    Updated = isChanged,
    Deleted = isRemoved,
    Trash = isRemoved,
    History = isRemoved,
    New = isNew
  }
}
