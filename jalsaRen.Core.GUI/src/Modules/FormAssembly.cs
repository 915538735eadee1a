using System.Reflection;
using jalsaRen.Core.GUI.Base;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.Modules;

namespace jalsaRen.Core.GUI.Modules
{
	/// <summary>
	/// A loaded form module assembly (EF*, ...) and the one IFormModule it declares; the form
	/// managers create one for each module file they load.
	/// </summary>
	public class FormAssembly : ModuleAssembly<IFormModule>
	{
		public FormAssembly(Assembly assembly)
			: base(assembly)
		{
		}

		public IFormModule FormModule => Module;

		public FormInformation FormInformation => (Module as FormModuleBase)?.Information;
	}
}
