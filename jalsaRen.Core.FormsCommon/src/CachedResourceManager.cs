/*
 * Exposes one resource string manager, created eagerly for this assembly, as a shared instance;
 * the private constructor means every caller uses that same instance.
 */
using System.Reflection;

using jalsaRen.Core.Resources.Base;

namespace jalsaRen.Core.FormsCommon
{
    public class CachedResourceManager : CachedResourceStringManagerBase
    {
        private static CachedResourceManager _instance = new CachedResourceManager(typeof(CachedResourceManager).Assembly);
        private CachedResourceManager(Assembly assembly) : base(assembly)
        {
        }
        public static CachedResourceManager Instance
        {
            get { return _instance; }
        }
    }
}
