/*
 * Creates the trigger object for a trigger definition, choosing the implementation by the action
 * type.
 */
using System;
using System.IO;
using jalsaRen.Core.Triggers.Configuration;
using jalsaRen.Core.Triggers.Interfaces;

namespace jalsaRen.Core.Triggers
{
    public static class TriggerFactory
    {
        #region Private members

        /// <summary>
        /// Computed once when the class is first used: the assembly's CodeBase URI is turned into a
        /// local file path and its directory kept, and every class trigger receives that directory.
        /// </summary>
        private static readonly string _moduleDirectory = Path.GetDirectoryName(new Uri(typeof (TriggerFactory).Assembly.CodeBase).LocalPath);

        #endregion

        #region Public methods

        public static ITrigger Create(TriggerDefinition triggerDefinition)
        {
            // Only ActionType.Class is handled; any other type throws NotImplementedException
            // naming the type.
            switch (triggerDefinition.Action.ActionType)
            {
                case ActionType.Class:
                    {
                        // The definition is passed directly and again as the single element of the
                        // args array.
                        var args = new object[] {triggerDefinition};
                        return new ClassTrigger(triggerDefinition, _moduleDirectory, args);
                    }    
                    
                default:
                    throw new NotImplementedException(string.Format("Unknown action type '{0}'", triggerDefinition.Action.ActionType));
            }
        }

        #endregion
    }
}
