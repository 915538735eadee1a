using System.Reflection;

using jalsaRen.Core.Resources.Base;

namespace jalsaRen.Core.Synchronization
{
    /// <summary>
    /// Provider for localized strings.
    /// </summary>
    public class CachedResourceManager : CachedResourceStringManagerBase
    {
        /// <summary>
        /// Created once per process from this assembly's resources and shared by every caller.
        /// </summary>
        private static CachedResourceManager _instance = new CachedResourceManager(typeof(CachedResourceManager).Assembly);

        private CachedResourceManager(Assembly assembly)
            : base(assembly)
        {
        }

        /// <summary>
        /// Gets the instance of <see cref="CachedResourceManager"/>.
        /// </summary>
        public static CachedResourceManager Instance
        {
            get
            {
                return _instance;
            }
        }
    }
}
