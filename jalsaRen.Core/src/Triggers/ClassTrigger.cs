/*
 * Builds a trigger whose action is an object created by reflection from the assembly and class
 * named in the trigger definition, and runs that object's Execute when the trigger executes. The
 * one-argument constructor resolves the assembly path against the running executable's folder and
 * passes the definition itself as the only constructor argument. The three-argument constructor
 * loads the assembly, creates the instance, checks that it implements ITriggerAction and stores
 * it.
 */
using System;
using System.IO;
using System.Reflection;
using jalsaRen.Core.Triggers.Configuration;
using jalsaRen.Core.Triggers.Interfaces;
using System.Security.Policy;

namespace jalsaRen.Core.Triggers
{
    public class ClassTrigger : TriggerBase
    {
        protected readonly ITriggerAction triggerAction;
        /// <summary>
        /// Computed once, from the main executable's path, so relative assembly names resolve
        /// against the program's folder rather than the current working directory.
        /// </summary>
        private static readonly string _moduleDirectory = Path.GetDirectoryName(System.Diagnostics.Process.GetCurrentProcess().MainModule.FileName);

        public ClassTrigger(TriggerDefinition triggerDefinition) : this(triggerDefinition, _moduleDirectory, new object[] { triggerDefinition })
        {
        }

        public ITriggerAction TriggerAction
        {
            get { return triggerAction; }
        }

        public ClassTrigger(TriggerDefinition triggerDefinition, string baseFolder, object[] constructorParameters) : base(triggerDefinition)
        {
            var relativePathToAssembly = triggerDefinition.Action.ClassAction.AssemblyName;
            if(string.IsNullOrEmpty(relativePathToAssembly))
            {
                throw new InvalidOperationException("AssemblyName has to be defined");
            }

            var fullPathToAssembly = Path.Combine(baseFolder, relativePathToAssembly);
            var loadedTriggerAssembly = Assembly.Load(ReflectionHelper.GetAssemblyName(fullPathToAssembly));
            if (loadedTriggerAssembly == null)
            {
                throw new InvalidOperationException("Unable to load assembly '" + fullPathToAssembly + "'");
            }

            // The type name is matched case-sensitively (ignoreCase is false), and the constructor
            // chosen is the one matching constructorParameters; a type name that isn't found gives
            // null.
            var unwrappedObject = loadedTriggerAssembly.CreateInstance(triggerDefinition.Action.ClassAction.ClassName, false, BindingFlags.Default, null, constructorParameters, null, null);
            if (unwrappedObject == null)
            {
                throw new InvalidOperationException("Instance of '" + triggerDefinition.Action.ClassAction.ClassName + "' could not be created, because the class was not found");
            }

            if (!(unwrappedObject is ITriggerAction))
            {
                throw new NotSupportedException("Action class should implement ITriggerAction interface");
            }

            var action = (ITriggerAction)unwrappedObject;
            triggerAction = action;
        }

        public override void Execute()
        {
            triggerAction.Execute();
        }
    }
}
