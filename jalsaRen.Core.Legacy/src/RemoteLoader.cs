/*
 * Searches the plugins folder under the install path for the first assembly type that implements a
 * named interface and creates it as a MarshalByRefObject. A static list makes each interface name
 * get at most one search per application domain.
 */
using System;
using System.Collections.Specialized;
using System.IO;
using System.Reflection;
using jalsaRen.Core.Data;
using jalsaRen.Core.Resources;

namespace jalsaRen.Core
{
    internal class RemoteLoader : MarshalByRefObject
    {
        /// <summary>
        /// Shared by all instances; names are recorded before the search, so a second call for the
        /// same interface returns null even when the first found nothing.
        /// </summary>
        private static StringCollection LoadedInterfaces = new StringCollection();

        public RemoteLoader()
        {
        }

        public MarshalByRefObject LoadAssemblyByInterface(string interfaceName, string fileSearchWildchar)
        {
            if (LoadedInterfaces.Contains(interfaceName))
            {
                return null;
            }

            LoadedInterfaces.Add(interfaceName);
            if (!Directory.Exists(ApplicationSettings.InstallPath + "\\plugins"))
            {
                return null;
            }

            if (string.IsNullOrEmpty(fileSearchWildchar))
            {
                fileSearchWildchar = "*.dll";
            }

            string[] files = Directory.GetFiles(ApplicationSettings.InstallPath + "\\plugins", fileSearchWildchar);

            foreach (string file in files)
            {
                try
                {
                    // Loaded by the simple name taken from the file, so resolution follows normal
                    // assembly probing rather than the file path.
                    Assembly assembly = Assembly.Load(Path.GetFileNameWithoutExtension(file));
                    foreach (Type type in assembly.GetTypes())
                    {
                        if (type.GetInterface(interfaceName) != null)
                        {
                            return (MarshalByRefObject)assembly.CreateInstance(type.FullName);
                        }
                    }
                }
                catch (Exception exception)
                {
                    // Any failure, including a type that is not a MarshalByRefObject, stops the
                    // scan and is rethrown with the file name.
                    throw new Exception(string.Format("Cannot load module {0}.", file), exception);
                }
            }

            return null;
        }
    }
}
