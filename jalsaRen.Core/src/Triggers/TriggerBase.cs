/*
 * Common base for triggers: it keeps the non-null definition given at construction, takes the
 * trigger's Name from the definition's ToString, and leaves Execute to subclasses.
 */
using System;
using jalsaRen.Core.Triggers.Configuration;
using jalsaRen.Core.Triggers.Interfaces;

namespace jalsaRen.Core.Triggers
{
    public abstract class TriggerBase : ITrigger, ITriggerAction
    {
        public abstract void Execute();

        public TriggerDefinition Definition { get; }

        protected TriggerBase(TriggerDefinition definition)
        {
            if (definition == null)
            {
                throw new ArgumentNullException("definition");
            }

            Definition = definition;
        }

        public string Name
        {
            get
            {
                return Definition.ToString();
            }
        }
    }
}
