using jalsaRen.Core.Resources.Base;

namespace jalsaRen.Core.GUI.Common
{
    /// <summary>
    /// Cached resource string manager of this assembly.
    /// </summary>
    internal class CachedResourceStringManager : CachedResourceStringManagerBase
    {
        /// <summary>
        /// The static constructor builds the single instance before first use; the private
        /// constructor prevents other instances.
        /// </summary>
        static CachedResourceStringManager()
        {
            Instance = new CachedResourceStringManager();
        }

        /// <summary>
        /// Resources are looked up in this assembly under the given base name.
        /// </summary>
        private CachedResourceStringManager()
            : base(typeof(CachedResourceStringManager).Assembly, "jalsaRen.Core.GUI.Common")
        {
        }

        /// <summary>
        /// Gets the single instance of the manager.
        /// </summary>
        public static CachedResourceStringManager Instance { get; private set; }
    }
}
