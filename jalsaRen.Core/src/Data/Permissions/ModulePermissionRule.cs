namespace jalsaRen.Core.Data.Permissions
{
  /// <summary>
  /// Contains rules for combination of permissions and access rights.
  /// </summary>
  public enum ModulePermissionRule
  {
    /// <summary>
    /// No access right
    /// </summary>
    mprNone,
    /// <summary>
    /// Access to own records only
    /// </summary>
    mprOwn,
    /// <summary>
    /// Access among related records only
    /// </summary>
    mprRelated,
    /// <summary>
    /// Access among own and subordinates' records
    /// </summary>
    mprGroup,
    /// <summary>
    /// Access in a same way including backups
    /// </summary>
    mprInherited,
    /// <summary>
    /// Access to all records
    /// </summary>
    mprAll
  }
}
