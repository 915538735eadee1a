namespace jalsaRen.Core.Enums
{
  /// <summary>
  /// Specifies how the goods are assigned to cart.
  /// </summary>
  public enum CartEditationType
  {
    /// <summary>
    /// Editation with new rows.
    /// </summary>
    EditOrAddNew,
    /// <summary>
    /// Editation by replacing old rows.
    /// </summary>
    EditOrReplace
  }
}
