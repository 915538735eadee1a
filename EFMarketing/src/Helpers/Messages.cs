/*
 * Shows message boxes whose text is looked up by key in this assembly's resource strings. Only Ask
 * passes the window on as owner; the Inform, Error and Warn overloads that take a window ignore it
 * and behave like the overloads without one.
 */
using System.Reflection;
using System.Windows.Forms;
using jalsaRen.Core.GUI.Common;
using jalsaRen.Core.Resources;

namespace EFMarketing.Helpers
{
    public static class Messages
    {
        public static void Inform(IWin32Window window, string resourceKey)
        {
            MessageBoxHelper.Inform(GetResourceString(resourceKey));
        }
        
        public static void Inform(string resourceKey)
        {
            MessageBoxHelper.Inform(GetResourceString(resourceKey));
        }

        public static void Error(IWin32Window window, string resourceKey)
        {
            MessageBoxHelper.Error(GetResourceString(resourceKey));
        }
        
        public static void Error(string resourceKey)
        {
            MessageBoxHelper.Error(GetResourceString(resourceKey));
        }

        public static void Warn(IWin32Window window, string resourceKey)
        {
            MessageBoxHelper.Warn(GetResourceString(resourceKey));
        }
        
        public static void Warn(string resourceKey)
        {
            MessageBoxHelper.Warn(GetResourceString(resourceKey));
        }

        public static DialogResult Ask(IWin32Window window, string resourceKey)
        {
            return MessageBoxHelper.Ask(window, GetResourceString(resourceKey));
        }

        internal static DialogResult Ask(string resourceKey)
        {
            return MessageBoxHelper.Ask(GetResourceString(resourceKey));
        }

        private static string GetResourceString(string resourceKey)
        {
            // Uses the executing assembly, so each key must exist in this assembly's resources
            // whatever the caller's assembly is.
            return StaticCachedResourceStringManager.GetResourceString(Assembly.GetExecutingAssembly(), resourceKey);
        }
    }
}
