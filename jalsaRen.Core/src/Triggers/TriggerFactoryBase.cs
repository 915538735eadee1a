/*
 * Creates the trigger object for a definition according to its action type. Only the Class type is
 * supported, and it produces a ClassTrigger; any other type throws NotImplementedException.
 */
using jalsaRen.Core.Triggers.Configuration;
using jalsaRen.Core.Xml;
using System;

namespace jalsaRen.Core.Triggers
{
    public static class TriggerFactoryBase
    {
        public static Interfaces.ITrigger Create(TriggerDefinition triggerDefinition)
        {
            Interfaces.ITrigger trigger = null;
            if (triggerDefinition.Action.ActionType == ActionType.Class)
            {
                trigger = new ClassTrigger(triggerDefinition);
            }
            else
            {
                throw new NotImplementedException(string.Format("Unknown action type '{0}'", triggerDefinition.Action.ActionType));
            }
            return trigger;
        }
    }
}
