/*
 * Module manager for IModule that loads module assemblies from the application's base directory
 * and wraps each one in ModuleAssembly<IModule>; form commands throw here.
 */
using System.Collections;
using jalsaRen.Core.Enums;
using jalsaRen.Core.Modules.Interfaces;
using jalsaRen.Core.Xml.Base;
using jalsaRen.Core.Xml.TableDefinition;

namespace jalsaRen.Core.Modules
{
    public class BasicModuleManager : GenericModuleManager<IModule>
    {
        /// <summary>
        /// The base constructor registers this object as the shared ModuleManager instance, so
        /// creating a second one in the same AppDomain throws.
        /// </summary>
        public BasicModuleManager()
            : base(System.AppDomain.CurrentDomain.BaseDirectory, typeof (ModuleAssembly<IModule>))
        {
        }

        public override object ExecuteFormCommand(RemoteCommands command, Hashtable parameters)
        {
            throw new System.NotImplementedException();
        }
    }
}
