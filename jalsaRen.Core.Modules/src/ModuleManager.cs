/*
 * Static entry point for module queries: each call runs through MethodRunner, which creates the
 * single IModuleManager on first use and then forwards to it. Initialize chooses the
 * implementation by looking for EF*.dll in the base directory. If any are present,
 * BasicModuleManager loads the modules in this AppDomain. Otherwise ModuleManagerProxy forwards
 * each call by name to this class's methods in another AppDomain. Friendly-name helpers fall back
 * to core resources for tables that no module handles. Failures are logged and rethrown.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using jalsaRen.Core;
using jalsaRen.Core.Data;
using jalsaRen.Core.Enums;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI.Common;
using jalsaRen.Core.Modules;
using jalsaRen.Core.Modules.Interfaces;
using jalsaRen.Core.Licence;
using jalsaRen.Core.Resources;
using jalsaRen.Core.Xml.Base;
using jalsaRen.Core.Xml.TableDefinition;
using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core.Modules
{
    public static class ModuleManager
    {
        public const string FRIENDLY_MODULE_NAME_RESOURCE_KEY = "FOLDER_OUTLOOK_CAPTION";
        public const string FRIENDLY_ITEM_NAME_RESOURCE_KEY = "ITEM_OUTLOOK_CAPTION";
        public const string NEW_ITEM_INITIAL_TITLE = "NewItemInitialTitle";
        /// <summary>
        /// Set by GenericModuleManager's constructor or by Initialize; read by every forwarding
        /// method and by GenericModuleManager.Instance.
        /// </summary>
        internal static IModuleManager _instance;

        /// <summary>
        /// Gets TableDefinition of module
        /// </summary>
        /// <param name="itemStore">
        /// Where to look for properties restrictions.
        /// </param>
        /// <param name="folderName">Table name</param>
        /// <returns>TableDefinition of found module</returns>
        /// <param name="xmlFileName">Optional. XML definition file name. Might be null.</param>
        public static TableDefinition GetTableDefinition(IUserLicenseLocalItemStore itemStore, string folderName, string xmlFileName = null)
        {
            // Builds a PermissionsManager from the store and takes the store's UserLicenseHelper,
            // then calls the full overload.
            return GetTableDefinition(itemStore, PermissionsManager.Create(itemStore), itemStore.UserLicenseHelper, folderName, xmlFileName);
        }

        /// <summary>
        /// Gets TableDefinition of module
        /// </summary>
        /// <param name="itemStore">
        /// Where to look for properties restrictions.
        /// </param>
        /// <param name="folderName">Table name</param>
        /// <param name="xmlFileName">Optional. XML definition file name. Might be null.</param>
        /// <returns>TableDefinition of found module</returns>
        public static TableDefinition GetTableDefinition(IItemStore itemStore, PermissionsManager permissionsManager, UserLicenseHelper userLicenseHelper, string folderName, string xmlFileName = null)
        {
            // The delegate defers reading _instance until MethodRunner has run Initialize; reading
            // it outside the delegate on a first call would find null.
            return MethodRunner<TableDefinition>.RunMethod(delegate { return _instance.GetTableDefinition(itemStore, permissionsManager, userLicenseHelper, folderName, xmlFileName); });
        }

        /// <summary>
        /// Gets TableDefinition of module
        /// </summary>
        /// <param name="itemStore">Where to look for properties restrictions.</param>
        /// <param name="moduleName">Table name</param>
        /// <returns>TableDefinition of found module</returns>
        public static TableDefinition GetTableDefinitionByModuleName(IUserLicenseLocalItemStore itemStore, string moduleName)
        {
            // Same expansion of the store into permissions and license helper as
            // GetTableDefinition.
            return GetTableDefinitionByModuleName(itemStore, PermissionsManager.Create(itemStore), itemStore.UserLicenseHelper, moduleName);
        }

        /// <summary>
        /// Gets TableDefinition of module
        /// </summary>
        /// <param name="itemStore">Where to look for properties restrictions.</param>
        /// <param name="moduleName">Table name</param>
        /// <returns>TableDefinition of found module</returns>
        public static TableDefinition GetTableDefinitionByModuleName(IItemStore itemStore,
            PermissionsManager permissionsManager, UserLicenseHelper userLicenseHelper, string moduleName)
        {
            return MethodRunner<TableDefinition>.RunMethod(delegate { return _instance.GetTableDefinitionByModuleName(itemStore, permissionsManager, userLicenseHelper, moduleName); });
        }

        public static RelationItems GetRelationItemsDefinition(string folderName)
        {
            return MethodRunner<RelationItems>.RunMethod(delegate { return _instance.GetRelationItemsDefinition(folderName); });
        }

        /// <summary>
        /// Gets module resource string
        /// </summary>
        public static string GetModuleResourceString(string folderName, string resourceKey)
        {
            return MethodRunner<string>.RunMethod(delegate { return _instance.GetModuleResourceString(folderName, resourceKey); });
        }
        
        /// <summary>
        /// Functionality supported?
        /// </summary>
        public static object GetSupportForFunctionality(string folderName, string functionality)
        {
            // Passes an empty Hashtable, so the module receives a non-null parameter table.
            return GetSupportForFunctionality(folderName, functionality, new Hashtable());
        }
         /// <summary>
        /// Functionality supported?
        /// </summary>
        public static object GetSupportForFunctionality(string folderName, string functionality, Hashtable parameters)
        {
            return MethodRunner<object>.RunMethod(delegate { return _instance.GetSupportForFunctionality(folderName, functionality, parameters); });
        }

        /// <summary>
        /// Executes Functionality
        /// </summary>
        public static bool ExecuteFunctionality(string folderName, string functionality)
        {
            // Passes an empty Hashtable, as GetSupportForFunctionality does.
            return ExecuteFunctionality(folderName, functionality, new Hashtable());
        }

        /// <summary>
        /// Executes Functionality
        /// </summary>
        public static bool ExecuteFunctionality(string folderName, string functionality, Hashtable parameters)
        {
            return MethodRunner<bool>.RunMethod(delegate { return _instance.ExecuteFunctionality(folderName, functionality, parameters); });
        }

        public static string[] GetRelatedModules(string folderName)
        {
            return MethodRunner<string[]>.RunMethod(delegate { return _instance.GetRelatedModules(folderName); });
        }

        public static ModuleInformation GetModuleInformation(string folderName)
        {
            return MethodRunner<ModuleInformation>.RunMethod(delegate { return _instance.GetModuleInformation(folderName); });
        }

        public static object ExecuteFormCommand(RemoteCommands command, Hashtable parameters)
        {
            return MethodRunner<object>.RunMethod(delegate { return _instance.ExecuteFormCommand(command, parameters); });
        }

        /// <summary>
        /// Mapped tables read FOLDER_OUTLOOK_CAPTION from the module's resources; other names read
        /// "&lt;folderName&gt;DisplayName" from the core assembly, e.g. "Accounts" -&gt;
        /// "AccountsDisplayName".
        /// </summary>
        public static string GetModuleFriendlyName(string folderName)
        {
            // Dictionary.ContainsKey throws ArgumentNullException for a null folderName.
            if (TableNameToModuleNameMapping.COLLECTION.ContainsKey(folderName))
                return GetModuleResourceString(folderName, FRIENDLY_MODULE_NAME_RESOURCE_KEY);

            return StaticCachedResourceStringManager.GetResourceString(typeof(StaticCachedResourceStringManager).Assembly,
                "jalsaRen.Core", folderName + "DisplayName");
        }

        /// <summary>
        /// Gets user friendly name of the item.
        /// </summary>
        public static string GetItemFriendlyName(string folderName)
        {
            // Same split as GetModuleFriendlyName, using ITEM_OUTLOOK_CAPTION or the
            // "<folderName>SingularFormDisplayName" core key.
            if (TableNameToModuleNameMapping.COLLECTION.ContainsKey(folderName))
                return GetModuleResourceString(folderName, FRIENDLY_ITEM_NAME_RESOURCE_KEY);

            return StaticCachedResourceStringManager.GetResourceString(typeof(StaticCachedResourceStringManager).Assembly,
                "jalsaRen.Core", folderName + "SingularFormDisplayName");
        }

        public static string GetNewItemInitialTitle(string folderName)
        {
            if (TableNameToModuleNameMapping.COLLECTION.ContainsKey(folderName))
                return GetModuleResourceString(folderName, NEW_ITEM_INITIAL_TITLE);

            // Tables without a module have no initial title and throw NotImplementedException.
            throw new NotImplementedException();
        }

        public static string GetColumnFriendlyName(IUserLicenseLocalItemStore itemStore, string folderName,
            string columnName)
        {
            return GetColumnFriendlyName(itemStore, PermissionsManager.Create(itemStore),
                itemStore.UserLicenseHelper, folderName, columnName);
        }

        public static string GetColumnFriendlyName(IItemStore itemStore, PermissionsManager permissionsManager,
            UserLicenseHelper userLicenseHelper, string folderName,
            string columnName)
        {
            // Uses the module's default XML definition, since no xmlFileName is passed.
            var tableDefinition = GetTableDefinition(itemStore, permissionsManager, userLicenseHelper, folderName);
            // Takes the first column whose ColumnName matches exactly; with no match the method
            // returns null and does not throw.
            var column = tableDefinition.Columns.FirstOrDefault(x => x.ColumnName == columnName);
            return column == null ? null : column.Caption;
        }

        /// <summary>
        /// Lazy setup called before every forwarded call; once an instance exists it returns at
        /// once.
        /// </summary>
        private static void Initialize()
        {
            if (_instance != null) return;

            // Inside the add-in AppDomain the manager must be created through FormManager; the
            // stack trace is logged at debug level to locate the caller.
            if (Utility.IsInsideAddinAppDomain())
            {
                if (Logger.IsDebugLevel)
                    Logger.LogDebug(Logger.AppendStackTraceToMessage("ModuleManager initialized from invalid domain, current AppDomain is " + System.AppDomain.CurrentDomain.FriendlyName, true));
                throw new InvalidOperationException("ModuleManager should be initialized using FormManager");
            }

            // Any EF*.dll next to the application, e.g. EFContact.dll, means module assemblies can
            // be loaded in this domain; with none, calls go through the proxy.
            var efFiles = Directory.GetFiles(System.AppDomain.CurrentDomain.BaseDirectory, "EF*.dll");
            // BasicModuleManager's constructor also sets _instance, so both writes store the same
            // object.
            _instance = efFiles.IsEmpty() ? (IModuleManager)new ModuleManagerProxy() : new BasicModuleManager();
        }

        /// <summary>
        /// One nested class per return type, so each facade method returns its own type without
        /// casting.
        /// </summary>
        private static class MethodRunner<T>
        {
            public delegate T RunMethodDelegate();

            public static T RunMethod(RunMethodDelegate action)
            {
                try
                {
                    // Runs before each action, so any static entry point can be the first call.
                    Initialize();
                    return action();
                }
                catch (System.Threading.ThreadAbortException)
                {
                    return default(T);
                }
                catch (Exception e)
                {
                    Logger.LogError("Unable to run method", e);
                    // A bare throw keeps the original stack trace for callers.
                    throw;
                }
            }
        }
    }
}
