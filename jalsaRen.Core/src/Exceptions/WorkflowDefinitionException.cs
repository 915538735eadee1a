/*
 * StoreException subtype for errors in a workflow definition. ReturnCode stays null, because none
 * of these constructors pass one.
 */
using System;
using System.Runtime.Serialization;

namespace jalsaRen.Core.Exceptions
{
    [Serializable]
    public class WorkflowDefinitionException : StoreException
    {
        public WorkflowDefinitionException(string message) : base(message)
        {
        }

        public WorkflowDefinitionException(string message, Exception ex) : base(message, ex)
        {
        }

        public WorkflowDefinitionException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
