using System.Reflection;
using jalsaRen.Core.Resources.Base;

namespace jalsaRen.Core.OutlookStub
{
    /// <summary>
    /// Resource manager bound to this assembly; the constructor is private so the static Instance
    /// is the only one created.
    /// </summary>
    internal class CachedResourceManager : CachedResourceStringManagerBase
    {
        
        #region Constructure

        /// <summary>
        /// Initializes a new instance of the <see cref="CachedResourceManager" /> class.
        /// </summary>
        /// <param name="assembly">An assembly this class is located in.</param>
        private CachedResourceManager(Assembly assembly)
            : base(assembly)
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets a singleton instance of the <see cref="CachedResourceManager"/>.
        /// </summary>
        public static CachedResourceManager Instance { get; } = new CachedResourceManager(typeof(CachedResourceManager).Assembly);

        #endregion
    }
}
