/*
 * Loads a module from an assembly: the first type, in GetTypes order, that implements interface T
 * (matched by T's full name) is instantiated through its public parameterless constructor and
 * exposed as Module next to the Assembly. If no type yields a module, the constructor throws
 * InvalidOperationException naming the assembly and the expected interface.
 */
namespace jalsaRen.Core.Modules
{
    using System;
    using System.Reflection;

    public class AssemblyBase<T>
    {
        public AssemblyBase(Assembly assembly)
        {
            Assembly = assembly;
            Module = default(T);

            foreach (var type in assembly.GetTypes())
            {
                if (type.GetInterface(typeof(T).ToString()) != null)
                {
                    Module = (T)Assembly.CreateInstance(type.FullName);
                    break;
                }
            }

            if (Module == null)
            {
                throw new InvalidOperationException(string.Format("{0} is not an form module.\nModule class must implemented {1} interface!", assembly.CodeBase, typeof(T)));
            }
        }

        public Assembly Assembly { get; private set; }

        public T Module { get; private set; }
    }

}
