using System;
using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core.Exceptions
{
    /// <summary>
    /// User don't have required permissions to perform an action.
    /// </summary>
    [Serializable]
    public class NotEnoughPermissionsException : Exception
    {
        /// <summary>
        /// Thrown when the current user lacks a permission. The parameterless form uses the default
        /// framework message.
        /// </summary>
        public NotEnoughPermissionsException()
        {
        }

        public NotEnoughPermissionsException(string message) : base(message)
        {
        }
    }
}
