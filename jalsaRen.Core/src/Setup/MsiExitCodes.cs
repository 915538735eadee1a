/*
 * Names the numeric exit codes of a Windows Installer run so results can be compared by name;
 * ErrorUnk is -1.
 */
namespace jalsaRen.Core.Setup
{
  // https://docs.microsoft.com/en-us/windows/desktop/Msi/error-codes
  public enum MsiExitCodes
  {
    ErrorUnk = -1,
    Successful = 0,
    InvalidParameter = 87,
    UserCanceled = 1602,
    FatalError = 1603,
    InstallationIncomplete = 1604,
    AnotherInstallationInProgress = 1618,
    InstallationIsForbidden = 1625,
    AnotherVersionIsAlreadyInstalled = 1638,
  }
}
