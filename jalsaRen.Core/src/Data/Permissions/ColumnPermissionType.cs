namespace jalsaRen.Core.Data.Permissions
{
  /// <summary>
  /// Enumeration of column permission types.
  /// </summary>
  public enum ColumnPermissionType
  {
    /// <summary>
    /// Plain values, not flags; None is 0 and All is 1.
    /// </summary>
    None,
    /// <summary>
    /// It's disabled, when user want to verify, that column has all permission. Use ColumnPermissions.IsSet instead.
    /// </summary>
    All,
    Own,
    Readonly,
    Invisible
  }
}
