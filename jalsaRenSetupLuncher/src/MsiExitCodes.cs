/*
 * Named exit codes that the launcher compares setup process results against.
 */
namespace jalsaRenSetupLuncher
{
    internal static class MsiExitCodes
    {
        public const int ErrorUnk = -1;
        public const int Success = 0;
        public const int Error_Install_UserExit = 1602;

    }
}
