namespace jalsaRen.Core.Enums
{
  /// <summary>
  /// Edit mode for EnumTypeAdmin.
  /// </summary>
  public enum EnumTypeAdminEditMode
  {
    /// <summary>
    /// Dialog contains all items. They are checked for which can be edited and editation set accordingly.
    /// </summary>
    Readonly,
    /// <summary>
    /// Only attributes with a given Rank and Default set can be edited. Cannot be removed or renamed.
    /// </summary>
    VisibleRankDefaultOnly,
    /// <summary>
    /// All items are editable.
    /// </summary>
    Editable
  }
}
