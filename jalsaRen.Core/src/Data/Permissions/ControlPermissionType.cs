namespace jalsaRen.Core.Data.Permissions
{
  /// <summary>
  /// Enumeration of control permission types.
  /// </summary>
  public enum ControlPermissionType
  {
    /// <summary>
    /// Disabled is 0, so an unset value means disabled, not enabled.
    /// </summary>
    Disabled,
    Enabled,
    ReadOnly
  }
}
