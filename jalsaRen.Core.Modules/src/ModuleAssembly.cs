/*
 * Wraps a loaded module assembly for module type T and exposes the module's ModuleInformation
 * directly, so callers need not go through Module.
 */
using System.Reflection;
using jalsaRen.Core.Modules.Interfaces;

namespace jalsaRen.Core.Modules
{
	/// <summary>
	/// Module instance
	/// </summary>
	public class ModuleAssembly<T> : AssemblyBase<T>
        where T : IModule
	{
	    public ModuleAssembly(Assembly assembly)
            : base(assembly)
	    {
	    }

	    /// <summary>
		/// Returns module informations
		/// </summary>
		public ModuleInformation ModuleInformation
		{
			get
			{
				return Module.ModuleInformation;
			}
		}
    }
}
