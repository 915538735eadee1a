/*
 * Looks up localized strings on behalf of a component. GetResourceString searches the resources of
 * the assembly that defines the component's runtime type, so a subclass declared in another
 * assembly uses that assembly; GetSharedResourceString ignores the instance and reads the shared
 * resources.
 */
using System.ComponentModel;
using jalsaRen.Core.Resources;

namespace jalsaRen.Core.Extensions
{
    public static class ComponentExtensions
    {
        public static string GetResourceString(this Component instance, string translateKey)
        {
            return StaticCachedResourceStringManager.GetResourceString(instance.GetType().Assembly, translateKey);
        }

        public static string GetSharedResourceString(this Component instance, string translateKey)
        {
            return StaticCachedResourceStringManager.GetSharedResourceString(translateKey);
        }
    }
}
