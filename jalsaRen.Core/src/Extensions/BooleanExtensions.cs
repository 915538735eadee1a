/*
 * Turns a bool into the localized text stored under the "YES" or "NO" resource key.
 */
using jalsaRen.Core.Resources;

namespace jalsaRen.Core.Extensions
{
    public static class BooleanExtensions
    {
        public static string ToYesNoString(this bool value)
        {
            return CachedResourceManager.Instance.GetResourceString(value ? "YES" : "NO");
        }
    }
}
