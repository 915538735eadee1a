using System.Collections;
using jalsaRen.Core.Data;
using jalsaRen.Core.Enums;
using jalsaRen.Core.Modules;
using jalsaRen.Core.Modules.Interfaces;
using jalsaRen.Core.Licence;
using jalsaRen.Core.Xml.Base;
using jalsaRen.Core.Xml.TableDefinition;

namespace jalsaRen.Core.Interfaces
{
    /// <summary>
    /// Implemented both in-process and by the cross-domain proxy, so every argument and result must
    /// be able to cross a domain boundary.
    /// </summary>
    public interface IModuleManager
    {
        /// <summary>
        /// Gets TableDefinition of module
        /// </summary>
        /// <param name="itemStore">
        /// Where to look for properties restrictions.
        /// </param>
        /// <param name="folderName">Table name</param>
        /// <param name="xmlFileName">Optional. XML definition file name. Might be null.</param>
        /// <returns>TableDefinition of found module</returns>
        TableDefinition GetTableDefinition(IItemStore itemStore, PermissionsManager permissionsManager, UserLicenseHelper userLicenseHelper, string folderName, string xmlFileName = null);
        /// <summary>
        /// The module name is the assembly file name without extension, not the table name.
        /// </summary>
        TableDefinition GetTableDefinitionByModuleName(IItemStore itemStore, PermissionsManager permissionsManager, UserLicenseHelper userLicenseHelper, string moduleName);
        RelationItems GetRelationItemsDefinition(string folderName);
        ModuleInformation GetModuleInformation(string folderName);
        string GetModuleResourceString(string folderName, string resourceKey);
        object GetSupportForFunctionality(string folderName, string functionality, Hashtable parameters);
        bool ExecuteFunctionality(string folderName, string functionality, Hashtable parameters);
        string[] GetRelatedModules(string folderName);

        /// <summary>
        /// Only some implementations handle this; the basic manager always throws.
        /// </summary>
        object ExecuteFormCommand(RemoteCommands command, Hashtable parameters);
    }
}
