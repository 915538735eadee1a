namespace jalsaRen.Core.Enums
{
  /// <summary>
  /// Client types who are loging to the service.
  /// </summary>
  /// <remarks>
  /// All new service clients who aren't using any webservice client classes should register expclicitly their type using the agent with type eServices.
  /// They should use conventions: "Client - [GroupName] - [ClientName]" or "[ClientName]".
  /// </remarks>
  public enum ClientTypes
  {
    OutlookClient,
    WebAccess,
    WebService,
    AdministrationApp,
    PHPClient,
    UnitTests,
    /// <summary>
    /// Explicit 7 skips the value 6; members below count on from it, e.g. PowerBI is 8 and
    /// AdministrationWebApp is 19.
    /// </summary>
    IdentityServer = 7,
    PowerBI,
    Other,
    QuickBooks,
    Office365OutlookAddin,
    ThreeCX,
    Zapier,
    TimeClock,
    WordPressContactForm7,
    SignUp,
    iPhoneApp,
    AndroidApp,
    AdministrationWebApp
  }
}
