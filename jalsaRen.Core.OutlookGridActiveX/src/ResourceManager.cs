/*
 * Gives this assembly one cached string-resource lookup. It is created once by the static
 * constructor and reached only through Instance.
 */
using jalsaRen.Core.Resources.Base;
using System.Runtime.InteropServices;
namespace jalsaRen.Core.OutlookGridActiveX
{
    [ComVisible(false)]
    internal class ResourceManager : CachedResourceStringManagerBase
    {
        public static ResourceManager Instance { get; private set; }

        static ResourceManager()
        {
            Instance = new ResourceManager();
        }

        private ResourceManager() : base(typeof(ResourceManager).Assembly){}
    }

}
