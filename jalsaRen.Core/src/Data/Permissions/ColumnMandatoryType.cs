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
    Unique,
    /// <summary>
    /// Mandatory only in some states of the item (e.g. workflow states).
    /// </summary>
    MandatoryBasedOnItemState,

    // The same types under the names that the import code uses: mandatory in forms only, in forms
    // and on the stored object, and unique as well.
    No = None,
    FormOnly = Optional,
    FormAndObject = Mandatory,
    UniqueFormAndObject = Unique
  }
}
