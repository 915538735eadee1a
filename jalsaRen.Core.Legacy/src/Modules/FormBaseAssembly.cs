/*
 * Wraps a module assembly and, on construction, creates an instance of its first type that
 * implements IFormModuleBase, matched by the interface's full name. An assembly with no such type
 * throws InvalidOperationException.
 */
using System.Reflection;
using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core.Modules
{
	public class FormBaseAssembly : ModuleAssembly
	{
		public FormBaseAssembly(Assembly assembly) : base(assembly)
		{
			_FormModule = null;
			// take the first type implementing jalsaRen.Core.Interfaces.IFormModuleBase
			foreach (System.Type type in assembly.GetTypes())
			{
				if (type.GetInterface("jalsaRen.Core.Interfaces.IFormModuleBase") !=  null)
				{
					
					// If the created object does not cast to IFormModuleBase, the field stays
					// null, the loop stops, and the check below throws.
					_FormModule = Assembly.CreateInstance(type.FullName) as IFormModuleBase;
					break;
				}
			}
			if (_FormModule == null)
				throw new System.InvalidOperationException(assembly.CodeBase + " is not an form module.\nModule class must implemented jalsaRen.Core.Interfaces.IFormModuleBase interface!");
		}

		private IFormModuleBase _FormModule;
		public IFormModuleBase FormModule { get { return _FormModule; } }

		/// <summary>
		/// Read from the module instance on each access.
		/// </summary>
		public FormInformation FormInformation { get { return FormModule.Information; } }
	}
}
