using jalsaRen.Core.Resources.Base;
using System.Reflection;

namespace jalsaRen.Core
{
	internal class CachedResourceManager : CachedResourceStringManagerBase
	{
		/// <summary>
		/// One shared instance serves the strings of this assembly under the "jalsaRen.Core" base name.
		/// </summary>
		private static CachedResourceManager _instance = new CachedResourceManager(typeof(CachedResourceManager).Assembly);

		public static CachedResourceManager Instance
		{
			get { return _instance; }
		}

		private CachedResourceManager(Assembly assembly)
			: base(assembly, "jalsaRen.Core")
		{ }
	}
}
