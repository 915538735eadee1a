namespace jalsaRen.Core.Enums
{
  /// <summary>
  /// Available pages on welcome screen.
  /// </summary>
  public enum WelcomeScreenPages
  {
    /// <summary>
    /// Explicit numbers 1 to 19 without gaps; 0 names no page, yet an unset value holds it.
    /// </summary>
    WelcomePage = 1,
    SignInPage = 2,

    /* Sign Up pages and their context */
    SignUpSelectPage = 3,
    SignUpInfoPage = 4,
    DatabaseSelectionPage = 5,

    BusinessTypePage = 6,
    FeaturesPage = 7,
    CustomizeSettingsPage = 8,

    /* Final Success pages */
    FinalizationPage = 9,
    FinalizationSignUpSuccessfulPage = 10,
    FinalizationSignInSuccessfulPage = 11,

    /* Final Failure pages */
    FinalizationFailedPage = 12,
    CloudStorageFullPage = 13,
    ForcePasswordChangePage = 14,

    /* Notifications */
    FreeVersionNotification = 15,
    UpdateRequiredNotification = 16,
    OfflineNotification = 17,
    WhatIsNewNotification = 18,
    /// <summary>
    /// Despite its Page suffix it sits among the notifications.
    /// </summary>
    CloudStorageIsAlmostFullPage = 19
  }
}
