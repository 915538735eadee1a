/*
 * Serves item-detail header definitions per folder from a JSON resource embedded in the assembly.
 * Each public call first runs LoadItemDetailHeaderElements, which parses the resource once into a
 * dictionary keyed by FolderName. The dictionary is built in a local variable and only then
 * published to the volatile field, so readers without the lock see either the empty starting
 * dictionary or a complete one.
 */
using System.Collections.Generic;
using System.IO;
using jalsaRen.Core.Json.ItemDetailHeader.DataObjects;
using Newtonsoft.Json;

namespace jalsaRen.Core.Json.ItemDetailHeader
{
    public static class ItemDetailHeaderElementsService
    {
        private static volatile Dictionary<string, Module> _modules = new Dictionary<string, Module>();
        private static readonly object _modulesLock = new object();

        public static Module GetItemDetailHeaderElements(string folderName)
        {
            LoadItemDetailHeaderElements();

            Module module;
            // An unknown folder is logged as an error and yields null;
            // ContainsItemDetailHeaderElements checks without logging.
            if (_modules.TryGetValue(folderName, out module))
            {
                return module;
            }

            Logger.LogError("Header elements definition is missing for folder name = '" + folderName + "'");
            return null;
        }

        public static bool ContainsItemDetailHeaderElements(string folderName)
        {
            LoadItemDetailHeaderElements();
            return _modules.ContainsKey(folderName);
        }

        public static void LoadItemDetailHeaderElements()
        {
            // Fast path without the lock; if the resource holds no modules, Count stays 0 and
            // every call parses it again.
            if (_modules.Count > 0)
            {
                return;
            }

            lock (_modulesLock)
            {
                // Rechecked under the lock because another thread may have finished loading while
                // this one waited.
                if (_modules.Count > 0)
                {
                    return;
                }

                using (var resourceStream = typeof(ItemDetailHeaderElementsService).Assembly.GetManifestResourceStream("jalsaRen.Core.Json.ItemDetailHeader.ItemDetailHeaderElements.json"))
                using (var sr = new StreamReader(resourceStream))
                {
                    var serializer = new JsonSerializer();
                    // A folder name repeated in the resource makes Add throw, and the entries
                    // added before it are discarded.
                    var modulesArray = serializer.Deserialize(sr, typeof(Module[])) as Module[];
                    var modules = new Dictionary<string, Module>();

                    foreach (var module in modulesArray)
                    {
                        // Keys compare case-sensitively, and a module with no FolderName makes Add
                        // throw ArgumentNullException.
                        modules.Add(module.FolderName, module);
                    }

                    _modules = modules;
                }
            }
        }
    }
}
