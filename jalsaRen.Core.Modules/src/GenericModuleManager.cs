/*
 * Finds the module assembly for a table (folder) name or a module name, loading it on first
 * request and caching it in two dictionaries keyed by the Folder and Name that the loaded module
 * reports. Table-definition, relation, resource and functionality queries then go to the loaded
 * module or its assembly. Lookups by folder get the DLL file name from
 * TableNameToModuleNameMapping. Lookups by module name scan the Assemblies paths by file name and
 * fall back to that mapping. Both check the dictionaries without a lock and take a lock on
 * modulesByFolder to load. The constructor registers the object as ModuleManager._instance, so one
 * manager exists per AppDomain.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.IO;
using jalsaRen.Core.Data;
using jalsaRen.Core.Xml.Base;
using jalsaRen.Core.Enums;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Modules.Interfaces;
using jalsaRen.Core.Resources;
using jalsaRen.Core.Xml.TableDefinition;
using jalsaRen.Core.Licence;

namespace jalsaRen.Core.Modules
{
	/// <summary>
	/// Allows you modules.
	/// With this you can determine
	/// what data you want display in outlook and
	/// with what data you want your module to work.
	/// </summary>
	public abstract class GenericModuleManager<T> : AssemblyManager<ModuleAssembly<T>>, IModuleManager
        where T : IModule
	{
        public abstract object ExecuteFormCommand(RemoteCommands command, Hashtable parameters);

        /// <summary>
        /// Keyed by the Folder the loaded module reports, not by the mapping key that caused the
        /// load, so a table-name lookup only finds an entry when the two agree.
        /// </summary>
        protected readonly IDictionary<string, ModuleAssembly<T>> modulesByFolder = new Dictionary<string, ModuleAssembly<T>>();
        /// <summary>
        /// Keyed by the module's reported Name; CacheAssembly adds to this and to modulesByFolder
        /// in one step.
        /// </summary>
        protected readonly IDictionary<string, ModuleAssembly<T>> modulesByModuleName = new Dictionary<string, ModuleAssembly<T>>();
        /// <summary>
        /// Module paths that GetAssemblyByModuleName has already taken; later scans skip them.
        /// </summary>
        private readonly List<string> _cachedModulePaths = new List<string>();

	    protected GenericModuleManager(string directory, Type assemblyWrapper, string prefix = null) : base(directory, assemblyWrapper, prefix)
		{
            // A second manager in the same AppDomain throws here, so the static facade keeps
            // exactly one target.
            if (ModuleManager._instance != null) throw new InvalidOperationException("Single-ton instance already created");
            ModuleManager._instance = this;
		}

        /// <summary>
        /// Returns the cached assembly for a table name, or loads the DLL the mapping names and
        /// caches it, e.g. "Contacts" -&gt; "EFContact" -&gt; "EFContact.dll"; a table missing from
        /// the mapping throws NotImplementedException.
        /// </summary>
        protected ModuleAssembly<T> GetAssemblyByFolderName(string folderName)
        {
            // no lock for reading
            if (modulesByFolder.ContainsKey(folderName))
            {
                return modulesByFolder[folderName];
            }

            // Checked before locking, so an unmapped name fails without waiting on other loads.
            if (!TableNameToModuleNameMapping.COLLECTION.ContainsKey(folderName))
            {
                throw new NotImplementedException("Unknown table '" + folderName + "'");
            }

            // Double-checked: another thread may have loaded the same assembly between the
            // unlocked check and getting the lock.
            lock (modulesByFolder)
            {
                if (!modulesByFolder.ContainsKey(folderName))
                {
                    var file = TableNameToModuleNameMapping.COLLECTION[folderName] + ".dll";
                    var asmModule = LoadAssemblyByFileName(file);
                    // CacheAssembly uses Dictionary.Add, so a module whose Folder or Name is
                    // already cached throws ArgumentException.
                    CacheAssembly(asmModule);
                }
                // The module reports its own Folder; if it differs from the requested table name,
                // no entry is found and this throws, though the assembly stays cached under its
                // reported Folder.
                if (!modulesByFolder.ContainsKey(folderName))
                {
                    throw new InvalidOperationException("Unable to load assembly '" + folderName + "'");
                }
                return modulesByFolder[folderName];
            }
        }

        /// <summary>
        /// Resolves by module name, first from a file in Assemblies whose name without extension
        /// matches, then from any table that the mapping assigns to that module name.
        /// </summary>
        protected ModuleAssembly<T> GetAssemblyByModuleName(string moduleName)
        {
            // no lock for reading
            if (modulesByModuleName.ContainsKey(moduleName))
            {
                return modulesByModuleName[moduleName];
            }

            // Same lock object as GetAssemblyByFolderName, so loads by either key are serialized;
            // the nested GetAssemblyByFolderName call below re-enters this lock on the same
            // thread, which lock allows.
            lock (modulesByFolder)
            {
                if (!modulesByModuleName.ContainsKey(moduleName))
                {
                    foreach (var modulePath in Assemblies)
                    {
                        if (!_cachedModulePaths.Contains(modulePath))
                        {
                            // Example: a path ending in "EFContact.dll" matches moduleName
                            // "EFContact"; the string comparison is case-sensitive.
                            if (Path.GetFileNameWithoutExtension(modulePath) == moduleName)
                            {
                                // Recorded before loading, so this path is not scanned again.
                                _cachedModulePaths.Add(modulePath);
                                var moduleAssembly = LoadAssembly(modulePath);
                                CacheAssembly(moduleAssembly);
                                // Only the first matching path is loaded.
                                break;
                            }
                        }
                    }
                }
                // Also runs after a successful scan; the ContainsKey test then skips every entry.
                // Otherwise each table mapped to moduleName is loaded by folder until one caches
                // the name.
                foreach (var tableModule in TableNameToModuleNameMapping.COLLECTION)
                {
                    // A module whose file has no prefix (ZalteVel.dll, SoldaTia.dll, ...) is loaded as its table's module.
                    if (tableModule.Value == moduleName && !modulesByModuleName.ContainsKey(moduleName))
                    {
                        GetAssemblyByFolderName(tableModule.Key);
                    }
                }
                // Reached when no file matched and no table maps to the name, or when the loaded
                // module reports a different Name.
                if (!modulesByModuleName.ContainsKey(moduleName))
                {
                    throw new InvalidOperationException("Unable to load assembly '" + moduleName + "'");
                }
                return modulesByModuleName[moduleName];
            }
        }

        /// <summary>
        /// Indexes the assembly under the module's own Folder and Name; Add throws on a duplicate
        /// key, so the same module cannot be cached twice under either key.
        /// </summary>
        private void CacheAssembly(ModuleAssembly<T> assembly)
        {
            modulesByFolder.Add(assembly.Module.ModuleInformation.Folder, assembly);
            modulesByModuleName.Add(assembly.Module.ModuleInformation.Name, assembly);
        }

	    /// <summary>
	    /// Casts the shared ModuleManager._instance; a registered manager of another type, such as
	    /// ModuleManagerProxy, makes this cast throw InvalidCastException.
	    /// </summary>
	    protected static GenericModuleManager<T> Instance
	    {
            get { return (GenericModuleManager<T>) ModuleManager._instance; }
	    }

        public virtual ModuleInformation GetModuleInformation(string folderName)
	    {
            if (string.IsNullOrEmpty(folderName)) throw new ArgumentNullException("folderName");

            // Loads the module on first use; later calls read the cache.
            var asmModule = GetAssemblyByFolderName(folderName);
            return asmModule.Module.ModuleInformation;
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
        public virtual TableDefinition GetTableDefinition(IItemStore itemStore, PermissionsManager permissionsManager,
            UserLicenseHelper userLicenseHelper, string folderName, string xmlFileName = null)
	    {
            if (itemStore == null) throw new ArgumentNullException("itemStore");
            if (string.IsNullOrEmpty(folderName)) throw new ArgumentNullException("folderName");

            // An unmapped table name returns null here instead of the NotImplementedException that
            // GetAssemblyByFolderName would throw.
            return !TableNameToModuleNameMapping.COLLECTION.ContainsKey(folderName)
                ? null
                : GetTableDefinition(itemStore, permissionsManager, userLicenseHelper, GetAssemblyByFolderName(folderName).Module, xmlFileName);
	    }

        public virtual RelationItems GetRelationItemsDefinition(string folderName)
        {
            if (string.IsNullOrEmpty(folderName)) throw new ArgumentNullException("folderName");

            // Same null-for-unmapped rule; the relation items are read from the module's assembly,
            // not from the module object.
            return !TableNameToModuleNameMapping.COLLECTION.ContainsKey(folderName)
                ? null
                : RelationItems.LoadRelationItemsFromAssembly(GetAssemblyByFolderName(folderName).Assembly);
        }

        /// <summary>
        /// Gets TableDefinition of module
        /// </summary>
        /// <param name="itemStore">Where to look for properties restrictions.</param>
        /// <param name="moduleName">Table name</param>
        /// <returns>TableDefinition of found module</returns>
        public virtual TableDefinition GetTableDefinitionByModuleName(IItemStore itemStore,
            PermissionsManager permissionsManager, UserLicenseHelper userLicenseHelper, string moduleName)
	    {
            // No argument checks: a null name throws from the dictionary lookup, and an unknown
            // name throws InvalidOperationException from GetAssemblyByModuleName.
            return GetTableDefinition(itemStore, permissionsManager, userLicenseHelper, GetAssemblyByModuleName(moduleName).Module);
	    }

        public virtual string GetModuleResourceString(string folderName, string resourceKey)
        {
            if (string.IsNullOrEmpty(folderName)) throw new ArgumentNullException("folderName");
            if (string.IsNullOrEmpty(resourceKey)) throw new ArgumentNullException("resourceKey");

            var asmModule = GetAssemblyByFolderName(folderName);
            // Looks up resourceKey in the module's own assembly, passing the module's Name with
            // it.
            return StaticCachedResourceStringManager.GetResourceString(asmModule.Assembly, asmModule.Module.ModuleInformation.Name, resourceKey);
        }

        /// <summary>
        /// Unlike the other queries, folderName is not checked here; GetAssembly throws for unknown
        /// tables.
        /// </summary>
        public virtual object GetSupportForFunctionality(string folderName, string functionality, Hashtable parameters)
		{
            return GetAssembly(folderName).Module.GetSupportForFunctionality(functionality, parameters);
		}

        public virtual bool ExecuteFunctionality(string folderName, string functionality, Hashtable parameters)
        {
            return GetAssembly(folderName).Module.ExecuteFunctionality(functionality, parameters);
        }

        public virtual string[] GetRelatedModules(string folderName)
        {
            if (string.IsNullOrEmpty(folderName)) throw new ArgumentNullException("folderName");

            // Null unless the module set RelatedModules, since ModuleInformation gives that field
            // no initial value.
            return GetAssembly(folderName).Module.ModuleInformation.RelatedModules;
        }

        /// <summary>
        /// Gets module.
        /// </summary>
        public ModuleAssembly<T> GetAssembly(string folderName)
        {
            // Public route to GetAssemblyByFolderName, with the same load-on-demand behavior and
            // exceptions.
            return GetAssemblyByFolderName(folderName);
        }

	    /// <summary>
	    /// Shared tail of both table-definition paths: null for a null module, otherwise the module
	    /// builds the definition.
	    /// </summary>
	    private TableDefinition GetTableDefinition(IItemStore itemStore, PermissionsManager permissionsManager,
            UserLicenseHelper userLicenseHelper, IModule formModule, string xmlFileName = null)
        {
            if (formModule == null) return null;

	        return formModule.GetTableDefinition(itemStore, permissionsManager, userLicenseHelper, xmlFileName);
        }
    }
}
