using System.Collections;
using jalsaRen.Core.Data;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Licence;
using jalsaRen.Core.Xml.TableDefinition;

namespace jalsaRen.Core.Modules.Interfaces
{
	/// <summary>
	/// Module interface
	/// </summary>
	public interface IModule
	{
		/// <summary>
		/// Returns module informations
		/// </summary>
		ModuleInformation ModuleInformation { get; }

		/// <summary>
		/// Gets TableDefinition of module
		/// </summary>
		/// <param name="itemStore">
		/// Where to look for properties restrictions.
		/// </param>
		/// <param name="xmlFileName">Optional. XML definition file name. Might be null.</param>
		/// <returns>TableDefinition of found module</returns>
        TableDefinition GetTableDefinition(IItemStore itemStore, PermissionsManager permissionsManager, UserLicenseHelper userLicenseHelper, string xmlFileName = null);

        /// <summary>
        /// Functionality supported?
        /// </summary>
        object GetSupportForFunctionality(string name, Hashtable parameters);

        /// <summary>
        /// Executes Functionality
        /// </summary>
        bool ExecuteFunctionality(string name, Hashtable parameters);
	}
}
