/*
 * Gives a single shared System.Resources.ResourceManager for this assembly's
 * "jalsaRen.Core.GUI.Common.Resource" strings, created once in the static constructor.
 */
using System.Reflection;

namespace jalsaRen.Core.GUI.Common
{
    public static class ResourceManager
    {
        static ResourceManager()
        {
            Instance = new System.Resources.ResourceManager("jalsaRen.Core.GUI.Common.Resource", Assembly.GetExecutingAssembly());
        }

        public static System.Resources.ResourceManager Instance { get; private set; }
    }
}
