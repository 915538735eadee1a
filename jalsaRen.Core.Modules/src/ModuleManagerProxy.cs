/*
 * Implements IModuleManager by forwarding each call, by assembly, type and method name, to the
 * static ModuleManager methods in an AppDomain managed by DomainProxyBase, and casting the
 * returned object back. Each forwarder builds an argument array and a matching Type array. The
 * types choose among ModuleManager's overloads, so their order must match the target signature
 * exactly. SetupAppDomain uses DoCallBack to run SetupDomain inside that domain and set its UI
 * style.
 */
using System;
using System.Collections;
using jalsaRen.Core.Data;
using jalsaRen.Core.Enums;
using jalsaRen.Core.GUI.Common;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Modules.Interfaces;
using jalsaRen.Core.Proxy;
using jalsaRen.Core.Licence;
using jalsaRen.Core.Xml.Base;
using jalsaRen.Core.Xml.TableDefinition;

namespace jalsaRen.Core.Modules
{
    /// <summary>
    /// Wraps all methods in ModuleManager into new application domain
    /// </summary>
    public class ModuleManagerProxy : DomainProxyBase, IModuleManager
    {
        public ModuleManagerProxy()
            : base("jalsaRen-CRM Outlook Addin")
        {
        }

        #region IModuleManager members

        public TableDefinition GetTableDefinition(IItemStore itemStore, PermissionsManager permissionsManager,
            UserLicenseHelper userLicenseHelper, string folderName, string xmlFileName = null)
        {
                // xmlFileName goes into the array even when null, so the argument count matches
                // the five types.
                var parameters = new object[] { itemStore, permissionsManager, userLicenseHelper, folderName, xmlFileName };
            // These five types select the full GetTableDefinition overload; ModuleManager also has
            // a three-parameter overload taking IUserLicenseLocalItemStore, so a lookup by name
            // alone would be ambiguous.
            var types = new[] { typeof(IItemStore), typeof(PermissionsManager), typeof(UserLicenseHelper), typeof(string), typeof(string) };
            return (TableDefinition) InvokeMethod("jalsaRen.Core.Modules", "jalsaRen.Core.Modules.ModuleManager", "GetTableDefinition", parameters, types, true);
        }

        public TableDefinition GetTableDefinitionByModuleName(IItemStore itemStore, PermissionsManager permissionsManager,
            UserLicenseHelper userLicenseHelper, string moduleName)
        {
            var parameters = new object[] { itemStore, permissionsManager, userLicenseHelper, moduleName };
            // Selects the four-parameter overload over the two-parameter
            // IUserLicenseLocalItemStore one.
            var types = new[] { typeof(IItemStore), typeof(PermissionsManager), typeof(UserLicenseHelper), typeof(string) };
            return (TableDefinition) InvokeMethod("jalsaRen.Core.Modules", "jalsaRen.Core.Modules.ModuleManager", "GetTableDefinitionByModuleName", parameters, types, true);
        }

        public RelationItems GetRelationItemsDefinition(string folderName)
        {
            var parameters = new object[] { folderName };
            var types = new[] { typeof(string) };
            // A cast of a null result yields null.
            return (RelationItems)InvokeMethod("jalsaRen.Core.Modules", "jalsaRen.Core.Modules.ModuleManager", "GetRelationItemsDefinition", parameters, types, true);
        }

        public ModuleInformation GetModuleInformation(string folderName)
        {
            var parameters = new object[] { folderName };
            var types = new[] { typeof(string) };
            // The ModuleInformation comes back from the other domain; ModuleInformation marks its
            // Bitmap and context-menu fields NonSerialized.
            return (ModuleInformation) InvokeMethod("jalsaRen.Core.Modules", "jalsaRen.Core.Modules.ModuleManager", "GetModuleInformation", parameters, types, true);
        }

        public string GetModuleResourceString(string folderName, string resourceKey)
        {
            var parameters = new object[] { folderName, resourceKey };
            var types = new[] { typeof(string), typeof(string) };
            return (string) InvokeMethod("jalsaRen.Core.Modules", "jalsaRen.Core.Modules.ModuleManager", "GetModuleResourceString", parameters, types, true);
        }

        public object GetSupportForFunctionality(string folderName, string functionality, Hashtable functionalityParameters)
        {
            var parameters = new object[] { folderName, functionality, functionalityParameters};
            // Three types select the Hashtable overload rather than the two-string one, which
            // would substitute an empty table.
            var types = new[] { typeof(string), typeof(string), typeof(Hashtable)};
            return InvokeMethod("jalsaRen.Core.Modules", "jalsaRen.Core.Modules.ModuleManager", "GetSupportForFunctionality", parameters, types, true);
        }

        public bool ExecuteFunctionality(string folderName, string functionality, Hashtable functionalityParameters)
        {
            var parameters = new object[] { folderName, functionality, functionalityParameters };
            var types = new[] { typeof(string), typeof(string), typeof(Hashtable) };
            // Unboxing cast to bool, so a null result would throw NullReferenceException.
            return (bool) InvokeMethod("jalsaRen.Core.Modules", "jalsaRen.Core.Modules.ModuleManager", "ExecuteFunctionality", parameters, types, true);
        }

        public string[] GetRelatedModules(string folderName)
        {
            var parameters = new object[] { folderName };
            var types = new[] { typeof(string) };
            return (string[]) InvokeMethod("jalsaRen.Core.Modules", "jalsaRen.Core.Modules.ModuleManager", "GetRelatedModules", parameters, types, true);
        }

        public object ExecuteFormCommand(RemoteCommands command, Hashtable parameters)
        {
            // RemoteCommands is listed as its enum type, so the Type array matches
            // ModuleManager.ExecuteFormCommand's signature.
            return InvokeMethod("jalsaRen.Core.Modules", "jalsaRen.Core.Modules.ModuleManager", "ExecuteFormCommand", new object[]{command, parameters}, new []{typeof(RemoteCommands), typeof(Hashtable)}, true);
        }

        #endregion

        #region DomainProxyBase implementation

        protected override void SetupAppDomain(AppDomain appDomain)
        {
            // DoCallBack runs SetupDomain inside appDomain, not in the calling domain, so the
            // style takes effect where the modules run.
            appDomain.DoCallBack(SetupDomain);
        }

        /// <summary>
        /// Static, so DoCallBack can run it in the other domain without marshaling a proxy
        /// instance.
        /// </summary>
        private static void SetupDomain()
        {
            Design.SetCurrentStyle(false);
        }
        #endregion
    }
}
