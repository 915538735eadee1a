/*
 * Names of messages posted to or from a browser window; each value equals its constant's name and
 * is compared as exact text.
 */
namespace jalsaRen.Core.Constants
{
    public static class BrowserPostMessages
    {
        public const string DoWindowMove = "DoWindowMove";
        public const string BoundObjectInitializationFailed = "BoundObjectInitializationFailed";
        public const string UserAgent = "UserAgent";
        public const string WindowClose = "WindowClose";
        public const string CheckoutCompleted = "CheckoutCompleted";
    }
}
