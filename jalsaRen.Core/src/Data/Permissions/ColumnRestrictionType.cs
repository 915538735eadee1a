namespace jalsaRen.Core.Data.Permissions
{
  /// <summary>
  /// Contains restriction types.
  /// </summary>
  /// <remarks>
  /// Struct should be used, because it's not possible to name attribute of enum type.
  /// </remarks>
  public struct ColumnRestrictionType
  {
    /// <summary>
    /// Permission's text is "Type", not "Permission"; keep the attribute name as written.
    /// </summary>
    public const string Permission = @"Type";
    public const string Mandatory = @"Mandatory";
  }
}
