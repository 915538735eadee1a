/*
 * Defines a serializable exception that carries a message, an optional inner cause, and can be
 * rebuilt from serialized data.
 */
namespace jalsaRen.StandardEdition.Synchronization
{
    #region

    using System;
    using System.Runtime.Serialization;

    #endregion

    [Serializable()]
    public class SynchronizationException : Exception
    {
        #region Constructors and Destructors

        public SynchronizationException(string message, Exception ex)
            : base(message, ex)
        {
        }

        /// <summary>
        /// Passes null as the inner exception, so InnerException stays empty.
        /// </summary>
        public SynchronizationException(string message)
            : base(message, null)
        {
        }

        /// <summary>
        /// Called during deserialization to restore the message and inner exception from stored
        /// data.
        /// </summary>
        public SynchronizationException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        #endregion
    }
}
