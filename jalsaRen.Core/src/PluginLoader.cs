/*
 * Lazily finds, loads and caches one plugin implementation per service interface by scanning DLLs
 * in a Plugins subfolder of a configured path. Initialize must set that path before any service is
 * first requested. Each public property calls its Initialize method, which takes the shared lock
 * and calls LoadAssemblyByInterface only while the cached field is still null, so a found instance
 * is reused afterward. When nothing is found, the field stays null, the property returns null, and
 * the next access scans the folder again.
 */
using System;
using System.Data.SqlClient;
using jalsaRen.Core.Generic;
using System.IO;
using System.Reflection;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Threading;

namespace jalsaRen.Core
{
    public abstract class PluginLoader
    {
        /// <summary>
        /// One lock guards all the cached fields, so loading one plugin holds up requests for every
        /// other plugin until that scan finishes.
        /// </summary>
        private static readonly SyncLock synchronizationObject = new SyncLock("PluginLoaderLock");

        /// <summary>
        /// Root folder set by Initialize; plugins are searched for in its Plugins subfolder.
        /// </summary>
        private static string PluginsPath;
        private static IFileStore FileStore;
        private static IPermissionManager PermissionManager;
        private static IEnumerations Enumerations;
        private static IWorkflow Workflow;
        private static IActions Actions;
        private static ISettings GlobalSettings;
        private static ICategorizedSettings _userSettings;
        private static ICategorizedSettings _registrySettings;
        
        /// <summary>
        /// Synchronous property
        /// </summary>
        public static IFileStore FileStoreInterface
        {
            get
            {
                InitializeFileStoreInterface();
                return FileStore;
            }
        }

        /// <summary>
        /// Synchronous method
        /// </summary>
        public static void InitializeFileStoreInterface()
        {
            using (MiscUtil.Threading.LockToken lockToken = synchronizationObject.Lock())
            {
                // Checking for null inside the lock means concurrent first callers load the plugin
                // only once; the as-cast stores null if the created object does not implement
                // IFileStore.
                if (FileStore == null)
                {
                    FileStore = PluginLoader.LoadAssemblyByInterface
                        ("jalsaRen.Core.Interfaces.IFileStore", "*.Synchronization.dll") as IFileStore;
                }
            }
        }

        public static IPermissionManager PermissionManagerInterface
        {
            get
            {
                InitializePermissionManagerInterface();
                return PermissionManager;
            }
        }

        public static void InitializePermissionManagerInterface()
        {
            using (MiscUtil.Threading.LockToken lockToken = synchronizationObject.Lock())
            {
                if (PermissionManager == null)
                {
                    PermissionManager = PluginLoader.LoadAssemblyByInterface
                        ("jalsaRen.Core.Interfaces.IPermissionManager", "*.Permissions.dll") as IPermissionManager;
                }
            }
        }

        public static IEnumerations EnumerationsInterface
        {
            get
            {
                InitializeEnumerationsInterface();
                return Enumerations;
            }
        }

        public static void InitializeEnumerationsInterface()
        {
            using (MiscUtil.Threading.LockToken lockToken = synchronizationObject.Lock())
            {
                if (Enumerations == null)
                {
                    Enumerations = PluginLoader.LoadAssemblyByInterface
                        ("jalsaRen.Core.Interfaces.IEnumerations", "*.Enumerations.dll") as IEnumerations;
                }
            }
        }

        public static IWorkflow WorkflowInterface
        {
            get
            {
                InitializeWorkflowInterface();
                return Workflow;
            }
        }

        public static void InitializeWorkflowInterface()
        {
            using (MiscUtil.Threading.LockToken lockToken = synchronizationObject.Lock())
            {
                if (Workflow == null)
                {
                    Workflow = PluginLoader.LoadAssemblyByInterface
                        ("jalsaRen.Core.Interfaces.IWorkflow", "*.Workflow.dll") as IWorkflow;
                }
            }
        }

        public static IActions ActionsInterface
        {
            get
            {
                InitializeActionsInterface();
                return Actions;
            }
        }

        public static void InitializeActionsInterface()
        {
            using (MiscUtil.Threading.LockToken lockToken = synchronizationObject.Lock())
            {
                if (Actions == null)
                {
                    Actions = PluginLoader.LoadAssemblyByInterface
                        ("jalsaRen.Core.Interfaces.IActions", "*.Actions.dll") as IActions;
                }
            }
        }

        public static ISettings GlobalSettingsInterface
        {
            get
            {
                InitializeGlobalSettings();
                return GlobalSettings;
            }
        }

        public static void InitializeGlobalSettings()
        {
            using (MiscUtil.Threading.LockToken lockToken = synchronizationObject.Lock())
            {
                if (GlobalSettings == null)
                {
                    GlobalSettings = PluginLoader.LoadAssemblyByInterface
                        ("jalsaRen.Core.Interfaces.ISettings", "*.GlobalSettings.dll") as ISettings;
                }
            }
        }

        public static ICategorizedSettings UserSettingsInterface
        {
            get
            {
                InitializeUserSettings();
                return _userSettings;
            }
        }

        public static void InitializeUserSettings()
        {
            using (MiscUtil.Threading.LockToken lockToken = synchronizationObject.Lock())
            {
                if (_userSettings == null)
                {
                    // User and registry settings share the ICategorizedSettings interface, so only
                    // the file pattern, *.UserSettings.dll here versus *.RegistrySettings.dll
                    // below, decides which assembly supplies each.
                    _userSettings = PluginLoader.LoadAssemblyByInterface
                        ("jalsaRen.Core.Interfaces.ICategorizedSettings", "*.UserSettings.dll") as ICategorizedSettings;
                }
            }
        }

        public static ICategorizedSettings RegistrySettingsInterface
        {
            get
            {
                InitializeRegistrySettings();
                return _registrySettings;
            }
        }

        public static void InitializeRegistrySettings()
        {
            using (MiscUtil.Threading.LockToken lockToken = synchronizationObject.Lock())
            {
                if (_registrySettings == null)
                {
                    _registrySettings = PluginLoader.LoadAssemblyByInterface
                       ("jalsaRen.Core.Interfaces.ICategorizedSettings", "*.RegistrySettings.dll") as ICategorizedSettings;
                }
            }
        }

        /// <summary>
        /// Only stores the path and loads nothing; a later call changes where any plugins not yet
        /// cached are searched for.
        /// </summary>
        public static void Initialize(string path)
        {
            PluginsPath = path;
        }

        /// <summary>
        /// Loads each assembly the given one references, by full name and one level deep; the
        /// references of those assemblies are not followed.
        /// </summary>
        public static void LoadReferencedAssemblies(Assembly source)
        {
            AssemblyName[] names = source.GetReferencedAssemblies();
            foreach (AssemblyName reference in names)
            {
                Assembly.Load(reference.FullName);
            }
        }

        /// <summary>
        /// Returns an instance of the first type found that implements the named interface, or null
        /// when the Plugins folder is missing or no type matches.
        /// </summary>
        public static object LoadAssemblyByInterface(string interfaceName, string fileSearchWildchar)
        {
            if (false == Directory.Exists(PluginsPath + @"\Plugins"))
                return null;

            // A null or empty pattern falls back to every DLL in the folder.
            if (null == fileSearchWildchar || fileSearchWildchar.Length == 0)
                fileSearchWildchar = "*.dll";

            // Files are scanned in the order Directory.GetFiles returns them and the search stops
            // at the first match, so if two DLLs match, whichever comes first wins.
            foreach (string asmPath in Directory.GetFiles(PluginsPath + @"\Plugins", fileSearchWildchar))
            {
                Assembly asm = Assembly.LoadFile(asmPath);

                foreach (Type type in asm.GetTypes())
                {
                    // GetInterface matches implemented interfaces by name, including those
                    // inherited through a base type; CreateInstance then needs a public
                    // parameterless constructor on the matched type.
                    if (null != type.GetInterface(interfaceName))
                        return asm.CreateInstance(type.FullName);
                }
            }
            return null;
        }
    }
}
