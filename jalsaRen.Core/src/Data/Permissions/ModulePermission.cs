namespace jalsaRen.Core.Data.Permissions
{
  /// <summary>
  /// Contains module based permissions.
  /// </summary>
  public enum ModulePermission
  {
    /// <summary>
    /// View permission
    /// </summary>
    mpView,
    /// <summary>
    /// Create permission
    /// </summary>
    mpCreate,
    /// <summary>
    /// Edit permission
    /// </summary>
    mpEdit,
    /// <summary>
    /// Delete permission
    /// </summary>
    mpDelete,
    /// <summary>
    /// Export permission
    /// </summary>
    mpExport,
    /// <summary>
    /// History permission
    /// </summary>
    mpHistory,

    // The same permissions under the names that the import, GUI and cache code use.
    View = mpView,
    Create = mpCreate,
    Edit = mpEdit,
    Delete = mpDelete
  }
}
