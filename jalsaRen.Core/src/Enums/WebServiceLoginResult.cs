namespace jalsaRen.Core.Enums
{
  /// <summary>
  /// Result of login to e-ware web service.
  /// </summary>
  public enum WebServiceLoginResult
  {
    /// <summary>
    /// Success is 0 and the default; the rest run 1 to 12 in order.
    /// </summary>
    Success,
    NotActivated,
    Failed,
    VersionNotUpToDate,
    WrongClientVersion,
    LicenceError,
    LicenceExpired,
    ServiceNotAvailable,
    LicenceOrPermissionNotAssigned,
    AccountLocked,
    ChangePasswordForced,
    BadAccesToken,
    OAuthRequired
  }
}
