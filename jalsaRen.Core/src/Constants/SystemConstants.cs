namespace jalsaRen.Core.Constants
{
  /// <summary>
  /// System application constants.
  /// </summary>
  public static class SystemConstants
  {
    /// <summary>
    /// Prefix used with system columns which are cached on the server.
    /// </summary>
    public const char CachedColumnNamePrefix = '_';

    /// <summary>
    /// Literal placeholder text for an unavailable value, not a null or empty string.
    /// </summary>
    public const string NotAvailableValue = "N/A";
  }
}
